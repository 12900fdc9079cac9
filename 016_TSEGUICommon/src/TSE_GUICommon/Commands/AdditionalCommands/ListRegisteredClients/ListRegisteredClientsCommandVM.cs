/*
 * Defines the command view model for listing registered clients and the matching result view
 * model. The command class only forwards its command to the shared base. The result class hands
 * its model to the base and assigns it to the inherited Model. On first read of ClientIDs it
 * builds an observable collection from the model's client IDs and caches it.
 */
using System.Collections.ObjectModel;
using CytaNex.Commands.AdditionalCommands.ListRegisteredClients;
using TSE_GUICommon.Commands.General;
using System;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.ListRegisteredClients
{
    public class ListRegisteredClientsCommandVM : ACommandVM
    {
        public ListRegisteredClientsCommandVM(ListRegisteredClientsCommand pCommandVM) : base(pCommandVM)
        {

        }
    }



    public class ListRegisteredClientsResultVM : AResultVM
    {
        #region constructors

        public ListRegisteredClientsResultVM(ListRegisteredClientsResult pModel) : base(pModel)
        {
            Model = pModel;
        }

        #endregion

        #region component attributes

        ObservableCollection<string> mClientIDs;

        #endregion
        public ObservableCollection<string> ClientIDs
        {
            get
            {
                if (mClientIDs == null)
                {
                    mClientIDs = new ObservableCollection<string>();

                    // A Model that is not a ListRegisteredClientsResult leaves the collection
                    // empty. When it is one, its ClientIDs list is iterated directly, so that list
                    // must be set.
                    ListRegisteredClientsResult lModel = Model as ListRegisteredClientsResult;
                    if (lModel != null)
                    {
                        foreach (String lClientID in lModel.ClientIDs)
                        {

                            mClientIDs.Add(lClientID);

                        }
                    }
                }
                return mClientIDs;
            }
            set
            {
                mClientIDs = value;
                ThrowPropertyChangedEvent("ClientIDs");
            }
        }
    }
}
