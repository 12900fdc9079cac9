/*
 * Shows the files of a TAR container export as a paged list, with details for the selected file.
 * The model stays whole, and InitViewModel wraps only the entries between two indices in
 * TarContainerFileVM objects, replacing the previous page's items. Selecting a file hides both
 * detail panels, then shows either a parsed log message or the container's certificate list,
 * depending on the file's kind. Metadata is computed from the model once, on first read.
 * GetLogMessageBySignatureCounter parses a log message on demand.
 */
using System;
using System.Collections.Generic;
using CytaNex.Certificate;
using CytaNex.Helper.TarContainer;
using CytaNex.LogMessages;
using TSE_GUICommon.Certificate;
using TSE_GUICommon.Export.TarContainer.Metadata;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using TSE_GUICommon.LogMessages;

namespace TSE_GUICommon.Export.TarContainer
{
    public class TarContainerFileListVM : PagedListVM<TarContainerFileVM>,
        IConvertableViewModel<TarContainerFileList>
    {
        #region private Member

        private LogMessageVM mLogMessage;
        private CertificateListVM mCertificates;
        private TarContainerMetadataVM mMetadata;

        #endregion // private Member

        /// <summary>
        /// pModel.Count is read in the base call before SetValues runs, so a null model throws
        /// NullReferenceException here. The value 25 and the file count are handed to PagedListVM.
        /// </summary>
        public TarContainerFileListVM(TarContainerFileList pModel) : base(25, pModel.Count)
        {
            // The model is stored before the current page is filled, because InitViewModel adds
            // nothing while Model is null. The selection handler is attached only afterwards.
            SetValues(pModel);
            SetCurrentPageItems();
            SelectedItemChanged += SelectedFileChangedHandler;
        }

        #region Command handler

        private void SelectedFileChangedHandler(object pSender, ListVM<TarContainerFileVM>.SelectedItemChangedEventArgs pArgs)
        {
            var selectedItem = this.SelectedItem;
            if (selectedItem == null || selectedItem.Model == null)
                return;

            var file = selectedItem.Model;
            
            // Both panels are hidden first, so only the panel for the new file shows. A file that
            // is neither a log message nor a certificate file leaves both panels hidden.
            if (this.LogMessage != null)
                this.LogMessage.SetInvisible();
            if (this.Certificates != null)
                this.Certificates.SetInvisible();

            if (file.IsLogMessage())
            {
                // A new LogMessageVM is parsed from the file content on every selection, and
                // assigning it raises the LogMessage change notification.
                var logMessage = new LogMessage(file.Content);
                this.LogMessage = new LogMessageVM(logMessage);
                this.LogMessage.SetVisible(true);
            }
            else if (file.IsCertificateFile())
            {
                if(this.Model == null)
                    return;

                // The certificates come from the whole container model, not from the selected
                // file's content, so every certificate file shows the same list.
                var certList = this.Model.GetCertificates();
                this.Certificates = new CertificateListVM(certList);
                this.Certificates.SetVisible(true);
            }
        }

        #endregion // Command handler

        #region Metadata

        public TarContainerMetadataVM Metadata
        {
            get
            {
                // Built only once. With a null model it stays hidden with default values, and
                // later model changes are not reflected unless Metadata is set to null so that the
                // next read recomputes it.
                if(this.mMetadata == null)
                {
                    this.mMetadata = new TarContainerMetadataVM();
                    this.mMetadata.SetInvisible();
                    if (this.Model != null)
                    {
                        this.mMetadata.MaxDate = this.Model.GetMaxDate();
                        this.mMetadata.MaxSigCounter = this.Model.GetMaxSignatureCounter();
                        this.mMetadata.MaxTransactionID = this.Model.GetMaxTransactionID();
                        this.mMetadata.FileCount = this.Model.Count;
                        this.mMetadata.SetVisible(true);
                    }
                }

                return this.mMetadata;
            }
            set
            {
                this.mMetadata = value;
                this.ThrowPropertyChangedEvent(nameof(Metadata));
            }
        }

        #endregion // Metadata

        #region Certificates

        public CertificateListVM Certificates
        {
            get
            {
                // The getter never returns null: a missing list is replaced by an empty hidden
                // one, so bindings always find an object.
                if (this.mCertificates == null)
                {
                    this.mCertificates = new CertificateListVM();
                    this.mCertificates.SetInvisible();
                }

                return this.mCertificates;
            }
            set
            {
                this.mCertificates = value;
                this.ThrowPropertyChangedEvent(nameof(Certificates));
            }
        }

        #endregion // Certificates

        #region LogMessage

        public LogMessageVM LogMessage
        {
            get
            {
                if (this.mLogMessage == null)
                {
                    // A hidden LogMessageVM built from null stands in until a log-message file is
                    // selected.
                    this.mLogMessage = new LogMessageVM(null);
                    this.mLogMessage.SetInvisible();
                }
                
                return this.mLogMessage;
            }
            set
            {
                this.mLogMessage = value;
                this.ThrowPropertyChangedEvent(nameof(LogMessage));
            }
        }

        #endregion // LogMessage

        #region IModel

        public TarContainerFileList Model { get; set; }

        public void SetValues(TarContainerFileList pModel)
        {
            this.Model = pModel;
        }

        public TarContainerFileList ToDataTransferObject()
        {
            return this.Model;
        }

        #endregion // IModel

        #region List related

        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            // Clear runs first, so each call replaces the page. The end index is inclusive, so
            // indices 0 to 24 add 25 files.
            this.Clear();

            if (this.Model != null)
            {
                for (int i = pStartIndex; i <= pEndIndex; i++)
                {
                    var file = this.Model[i];
                    this.Add(new TarContainerFileVM(file));
                }
            }
        }

        #endregion // List related

        public LogMessageVM GetLogMessageBySignatureCounter(long pSigCounter)
        {
            // Returns null when there is no model or no file with that signature counter.
            // Otherwise the file content is parsed into a new view model on every call.
            if (this.Model == null)
                return null;

            var file = this.Model.GetFileBySignatureCounter(pSigCounter);
            if (file == null)
                return null;

            var logMessage = new LogMessage(file.Content);
            return new LogMessageVM(logMessage);
        }
    }
}
