/*
 * Wraps a cloud storage model for the UI and exposes Setup and Disconnect commands bound to it.
 * Both commands read the model through base.Model, cast it to ACloudStorage, and do nothing when
 * it is another kind of storage. Disconnect is enabled exactly when Setup is not, so the pair
 * toggles on the model's IsSetup state.
 */
using Common_Journal.Storage.GenericStorages.Cloud;
using Common_Journal.Storage.General;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.Storage.Cloud
{
    public abstract class ACloudStorageVM : AStorageVM, IConvertableViewModel<ACloudStorage>
    {
        protected ACloudStorageVM(AStorage pModel) : base(pModel)
        {
            base.SetValues(pModel);
        }

        #region Command

        private RelayCommand mSetupCommand;
        /// <summary>
        /// Created on first access and reused, so every binding sees the same command instance.
        /// </summary>
        public RelayCommand SetupCommand
        {
            get {
                if (mSetupCommand == null)
                {
                    mSetupCommand = new RelayCommand(SetupCommandExecute, SetupCommandCanExecute);
                }

                return mSetupCommand;
            }
        }


        private void SetupCommandExecute(object pObj)
        {
            var storage = GetModelFrombase();
            if (storage is ACloudStorage)
                (storage as ACloudStorage)?.Setup();
        }

        private bool SetupCommandCanExecute(object pObj)
        {
            var storage = GetModelFrombase();
            // Enabled only for a cloud storage that IsSetup reports as not yet set up.
            return storage is ACloudStorage && !(storage as ACloudStorage).IsSetup();
        }


        private AStorage GetModelFrombase()
        {
            return base.Model;
        }
        #endregion

        #region Command

        private RelayCommand mDisconnectCommand;
        public RelayCommand DisconnectCommand
        {
            get {
                if (mDisconnectCommand == null)
                {
                    mDisconnectCommand = new RelayCommand(DisconnectCommandExecute, DisconnectCommandCanExecute);
                }

                return mDisconnectCommand;
            }
        }


        private void DisconnectCommandExecute(object pObj)
        {
            var storage = GetModelFrombase();
            if (storage is ACloudStorage)
                (storage as ACloudStorage)?.Disconnect();
        }

        private bool DisconnectCommandCanExecute(object pObj)
        {
            // Passing null works because the Setup check ignores its argument.
            return !(SetupCommandCanExecute(null));
        }

        #endregion
        /// <summary>
        /// Set only through SetValues; the constructor calls the base SetValues, and the commands
        /// above do not read this property.
        /// </summary>
        public ACloudStorage Model { get; set; }

        public void SetValues(ACloudStorage pModel)
        {
            Model = pModel;
        }

        public ACloudStorage ToDataTransferObject()
        {
            return Model;
        }
    }
}
