/*
 * View model for a BribelixTSE device: the constructor builds a caption from the device's drive
 * name and marks unsupported devices in it, and the communication log view model is created on
 * first access with this instance as its owner.
 */
using System;
using CytaNex.IF;
using BribeLix.Files;
using TSE_GUICommon.General;
using TSE_GUICommon.SpecificTSE.Swissbit.FileMonitor;

namespace TSE_GUICommon.SpecificTSE.Swissbit
{
    public class SwissbitTSEVM : ATSEVM, IConvertableViewModel<BribeLix.BribelixTSE>
    {
        private FileCommunicationLogVM mFileCommunicationLog;
        public FileCommunicationLogVM FileCommunicationLog
        {
            get
            {
                if (mFileCommunicationLog == null)
                {
                    mFileCommunicationLog = new FileCommunicationLogVM(this);
                }

                return mFileCommunicationLog;
            }
            set
            {
                mFileCommunicationLog = value;
                ThrowPropertyChangedEvent(nameof(FileCommunicationLog));
            }
        }

        /// <summary>
        /// SetValues runs before the caption is built because the caption reads Model.DriveInfo, so
        /// pModel must not be null. For an unsupported device the version text comes from
        /// GetBribelixInfo(false); when that returns null, nothing appears between "Version " and "
        /// not supported!".
        /// </summary>
        public SwissbitTSEVM(BribeLix.BribelixTSE pModel) : base(pModel)
        {
            SetValues(pModel);
            Caption = "Swissbit TSE on " + Model.DriveInfo.Name;

            if (!pModel.Supported)
            {
                Caption += " (Version " + pModel.GetBribelixInfo(false)?.ToString() + " not supported!)";
            }
        }

        public BribeLix.BribelixTSE Model { get; set; }

        public void SetValues(BribeLix.BribelixTSE pModel)
        {
            Model = pModel;
        }
        /// <summary>
        /// Returns the caption, so showing the object as text shows the device caption.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }

        public BribeLix.BribelixTSE ToDataTransferObject()
        {
            return Model;
        }
    }
}
