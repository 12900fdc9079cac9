/*
 * Wraps a TSEProcessList as a GUI list, holding a TSEProcessVM for each process in the model.
 * Items are copied once when the list is built, and Add wraps later processes the same way.
 */
using CytaNex.TSE.CashregisterTSE;
using System;
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.Host.TSECommunication.TransactionBuffer
{
    public class TSEProcessListVM : ListVM<TSEProcessVM>, TSE_GUICommon.General.IConvertableViewModel<TSEProcessList>
    {
        public TSEProcessListVM(TSEProcessList pModel)
        {
            // With a null model the list starts empty and Model stays null.
            this.SetValues(pModel);
        }

        public TSEProcessList Model { get; set; }

        /// <summary>
        /// Set the values of the vm
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(TSEProcessList pModel)
        {
            this.Model = pModel;
            if (pModel != null)
            {
                foreach (AProcess item in pModel)
                {
                    base.Add(new TSEProcessVM(item));
                }
            }
        }

        /// <summary>
        /// Convert to model
        /// </summary>
        /// <returns></returns>
        public TSEProcessList ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Wraps the raw process so that callers can add model objects directly; Model itself is
        /// not changed.
        /// </summary>
        public void Add(AProcess pProcess)
        {
            base.Add(new TSEProcessVM(pProcess));
        }
    }
}
