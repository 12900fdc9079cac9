/*
 * Presents a Swissbit TSE as a removable drive storage and loads its security data.
 * LoadSecurityData raises scanning started and asks QuickConnectTse to connect. When the
 * connection attempt finishes, the handler hides the connect panel, exports the device data into a
 * temporary tar file, wraps it as SecurityData and raises SecurityDataLoaded with it and the TSE.
 * TSE and QuickConnectTse are both built on demand from Model.TSE, so Model must be set before
 * either is read.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.Storage.TSE;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.GetData;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.DataItems;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.JournalFiles;
using GUI_Common_Journal.JournalModels.Security;
using GUI_Common_Journal.Storage.LocalFileSystem.RemovableDrive;
using BribeLix;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.QuickConnect;
using TSE_GUICommon.Commands.ComposedCommands.QuickConnect;
using TSE_GUICommon.SpecificTSE.Swissbit;

namespace GUI_Common_Journal.Storage.TSE
{
    public class SwissbitStorageVM : RemovableDriveStorageVM, IConvertableViewModel<SwissbitStorage>
    {
        public SwissbitStorageVM(SwissbitStorage pModel) : base(pModel)
        {
            // Overrides the removable drive icon the base constructor set.
            Icon = new BitmapImage(new Uri("pack://application:,,,/GUI_Common_Journal;component/Images/swissbit.png"));
            // Fills the Model that hides the inherited ones; QuickConnectTse and TSE read it.
            SetValues(pModel);
        }
        #region attributes

        private SwissbitTSEVM mTSE;
        private BSITarVM mSecurityData;
        private QuickConnectTSEVM mQuickConnectTse;

        #endregion

        #region constructors

        #endregion

        #region properties

        public QuickConnectTSEVM QuickConnectTse
        {
            get
            {
                if (mQuickConnectTse == null)
                {
                    // Needs Model to be set because it reads Model.TSE; the finished handler is
                    // attached once, when the instance is created.
                    mQuickConnectTse = new QuickConnectTSEVM(Model.TSE, (ConnectCommandParameter)null, true);
                    mQuickConnectTse.ConnectionAttemptFinished += TSEConnectionAttemptFinishHandler;
                }

                return mQuickConnectTse;
            }
            set
            {
                mQuickConnectTse = value;
                ThrowPropertyChangedEvent(nameof(QuickConnectTse));
            }
        }

        public BSITarVM SecurityData
        {
            get { return mSecurityData; }
            set
            {
                mSecurityData = value;
                ThrowPropertyChangedEvent("SecurityData");
            }
        }

        public SwissbitTSEVM TSE
        {
            get
            {
                // Stays null while Model is null, which Connect2SwissbitDeviceAndLoadData turns
                // into an exception.
                if (mTSE == null && Model != null)
                    mTSE = new SwissbitTSEVM(Model.TSE);
                return mTSE;
            }
            set
            {
                mTSE = value;
                ThrowPropertyChangedEvent("TSE");
            }
        }

        #endregion

        #region methods

        public void LoadSecurityData()
        {
            // Listeners receive null event arguments here.
            OnScanningStarted(this, null);
            Connect2SwissbitDeviceAndLoadData();
        }
        #endregion

        #region private members

        private void Connect2SwissbitDeviceAndLoadData()
        {
            Log.Info($"Connecting with swissbit and loading data");

            if (TSE == null)
            {
                throw new Exception("TSE not set");
            }

            if (QuickConnectTse != null)
            {
                // Data is not loaded here but in TSEConnectionAttemptFinishHandler, which runs
                // when the attempt finishes.
                QuickConnectTse.SetVisible(true);
                QuickConnectTse.Connect();
            }
        }

        private void TSEConnectionAttemptFinishHandler(object pSender,
            QuickConnectTSEVM.ConnectionAttemptFinishedEventArgs pArgs)
        {
            // Apart from this null check the handler does not look at pArgs, so it exports after
            // every finished attempt.
            if (pArgs == null)
                return;

            if (QuickConnectTse != null) { 
                QuickConnectTse.SetInvisible();
            }

            // Exports the device data into SecurityData through its setter before passing it on.
            SecurityData = ExportSecurityDataToMemory();
            // SecurityData may be null here when the export could not run or returned no result.
            OnSecurityDataLoaded(this, new SecurityDataLoadedEventArgs(SecurityData, TSE));
        }


        private BSITarVM ExportSecurityDataToMemory()
        {
            if (TSE == null)
                return null;

            var sbTse = TSE.Model;
            if (sbTse == null)
                return null;

            // A leftover file from an earlier export is deleted so the export writes a fresh
            // archive.
            string tempFilePath = Path.GetTempPath() + "\\TSEData.tar";
            if (File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }

            var expParameter = new ExportParameter(tempFilePath);
            ExportResult exportResult = sbTse.Export(expParameter);
            
            // Any of the null checks in this method yields null, which the caller passes on as
            // SecurityData.
            if (exportResult == null)
                return null;

            var sbTar = new BsiTar();
            
            // The exported tar file is loaded into a BsiTar, which the view model wraps.
            sbTar.SetFiles(exportResult.TarFile, true);
            return new BSITarVM(sbTar);
        }

        #endregion

        // EVENTS

        #region Event SecurityDataLoadedEvent
        public delegate void SecurityDataLoadedEvent(object pSender, SecurityDataLoadedEventArgs pArgs);

        public class SecurityDataLoadedEventArgs
        {
            public SecurityDataLoadedEventArgs(BSITarVM pSecurityData, SwissbitTSEVM pTse)
            {
                SecurityData = pSecurityData;
                TSE = pTse;
            }

            public SwissbitTSEVM TSE { get; set; }
            public BSITarVM SecurityData { get; set; }
        }

        public event SecurityDataLoadedEvent SecurityDataLoaded;

        protected virtual void OnSecurityDataLoaded(object pSender, SecurityDataLoadedEventArgs pArgs)
        {
            // Copying the delegate first means a handler removed after the null check cannot make
            // the call fail.
            SecurityDataLoadedEvent handler = SecurityDataLoaded;
            if (handler != null)
            {
                handler(pSender, pArgs);
            }
        }
        #endregion

        public SwissbitStorage Model { get; set; }

        public void SetValues(SwissbitStorage pModel)
        {
            // A null model is ignored, leaving Model and Caption unchanged.
            if(pModel == null)
                return;

            Model = pModel;
            // A storage named A becomes "A (Swissbit TSE)".
            Caption = $"{pModel.Name} (Swissbit TSE)";
        }

        public SwissbitStorage ToDataTransferObject()
        {
            return Model;
        }
    }

}
