/*
 * Base view model for a description-standard journal model: it keeps the model and lazily builds
 * view models for its integration log, index-file metadata and table list. A row selected in any
 * table raises the table list's AnyRowSelected, which starts a BackgroundWorker asking the model
 * for rows that refer to it. On completion those rows fill a fresh ReferencedTables list and
 * RowReferencesBuilt is raised. RowReferencesLoadingVisibility is visible while a load runs and
 * collapsed afterwards.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.IntegrationLog;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Metadata;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General
{
    public abstract class AIDEADescriptionModelVM : ACashregisterJournalModelVM, IConvertableViewModel<AIDEADescriptionModel>
    {
        #region Constructors

        protected AIDEADescriptionModelVM(AIDEADescriptionModel pModel) : base(pModel)
        {
            this.SetValues(pModel);

            // Starts hidden; only a reference load makes the indicator visible.
            RowReferencesLoadingVisibility = Visibility.Collapsed;
        }

        #endregion
        #region IntegrationLog

        private IntegrationLogVM mIntegrationLog;
        public IntegrationLogVM IntegrationLog
        {
            get
            {
                // Stays null while Model is null; once built it is reused until the setter
                // replaces it.
                if(mIntegrationLog == null && Model != null)
                {
                    mIntegrationLog = new IntegrationLogVM(Model.IntegrationLog);
                }

                return mIntegrationLog;
            }
            set
            {
                mIntegrationLog = value;

                ThrowPropertyChangedEvent(nameof(IntegrationLog));
            }
        }

        #endregion
        #region Metadata

        private EVVAVEXMetadataVM mMetadata;
        public EVVAVEXMetadataVM Metadata
        {
            get
            {
                // Built from the model's IndexFile and, unlike the log and tables, not refreshed
                // by RunAfterInterpretingAction.
                if (mMetadata == null && Model != null)
                {
                    mMetadata = new EVVAVEXMetadataVM(Model.IndexFile);
                }

                return mMetadata;
            }
            set
            {
                mMetadata = value;

                ThrowPropertyChangedEvent(nameof(Metadata));
            }
        }

        #endregion
        #region Tables

        private IDEADescriptionTableListVM mTables;
        public IDEADescriptionTableListVM Tables
        {
            get
            {
                if (mTables == null && Model != null)
                {
                    // Only lists created by this getter are subscribed, tying selection in any
                    // table to the reference loader.
                    mTables = new IDEADescriptionTableListVM(Model.Tables, this);

                    mTables.AnyRowSelected += RowSelectedHandler;
                }

                return mTables;
            }
            set
            {
                mTables = value;

                ThrowPropertyChangedEvent(nameof(Tables));
            }
        }

        #endregion

        #region ReferenceTables

        private IDEADescriptionTableListVM mReferencedTables;
        public IDEADescriptionTableListVM ReferencedTables
        {
            get
            {
                if (mReferencedTables == null)
                {
                    // Starts as an empty list with no model, so bindings have an object before any
                    // references are loaded.
                    mReferencedTables = new IDEADescriptionTableListVM(null, this);
                }

                return mReferencedTables;
            }
            set
            {
                mReferencedTables = value;

                ThrowPropertyChangedEvent(nameof(ReferencedTables));
            }
        }

        private BackgroundWorker mRowReferenceLoader;
        public BackgroundWorker RowReferenceLoader
        {
            get
            {
                if(mRowReferenceLoader == null)
                {
                    // Created once with both handlers attached, so each run goes through
                    // LoadRowReferencesBackground and then LoadRowReferencesBackgroundComplete.
                    mRowReferenceLoader = new BackgroundWorker();

                    mRowReferenceLoader.DoWork += LoadRowReferencesBackground;
                    mRowReferenceLoader.RunWorkerCompleted += LoadRowReferencesBackgroundComplete;
                }

                return mRowReferenceLoader;
            }
        }

        /// <summary>
        /// Runs after the worker ends; the previous reference list is always replaced by a new
        /// empty one, and rows are added only when the work ended without error and produced a
        /// list.
        /// </summary>
        private void LoadRowReferencesBackgroundComplete(object pSender, RunWorkerCompletedEventArgs pE)
        {
            if (pE == null) return;

            ReferencedTables = new IDEADescriptionTableListVM(null, this);

            // An exception in the worker, or a model that is not DSFinVK, leaves references null:
            // the list stays empty and RowReferencesBuilt is not raised.
            List<ADSFinVKRow> references = pE.Error == null ? pE.Result as List<ADSFinVKRow> : null;

            if (references != null)
            {
                foreach(var subRef in references)
                {
                    ReferencedTables.AddRow(subRef);
                }

                OnRowReferencesBuilt(this, new RowReferencesBuiltEventArgs(references));
            }

            // Hidden in every case once the worker ends, including after errors.
            RowReferencesLoadingVisibility = Visibility.Collapsed;
        }

        private void LoadRowReferencesBackground(object pSender, DoWorkEventArgs pE)
        {
            // A missing argument returns with Result unset, which the completion handler treats
            // like having no references.
            if (pE == null || pE.Argument == null) return;

            RowReferencesLoadingVisibility = Visibility.Visible;

            var selectedRow = pE.Argument as ADSFinVKRow;

            pE.Result = BuildRowReferences(selectedRow);
        }

        #region RowReferencesLoadingVisibility

        private Visibility mRowReferencesLoadingVisibility;

        public Visibility RowReferencesLoadingVisibility
        {
            get { return mRowReferencesLoadingVisibility; }
            set { mRowReferencesLoadingVisibility = value;

                ThrowPropertyChangedEvent(nameof(RowReferencesLoadingVisibility));
            }
        }


        #endregion

        /// <summary>
        /// Runs whenever any table reports a selection; only ADSFinVKRow selections start a load.
        /// </summary>
        private void RowSelectedHandler(object pSender, IDEADescriptionTableListVM.AnyRowSelectedEventArgs pArgs)
        {
            if (pArgs == null || pArgs.SelectedRow == null) return;

            ADSFinVKRow selectedRow = pArgs.SelectedRow as ADSFinVKRow;

            if (selectedRow == null) return;

            // BackgroundWorker cannot start a second run while busy, so a selection made during a
            // load is ignored rather than queued and its references are not loaded.
            if(RowReferenceLoader != null && !RowReferenceLoader.IsBusy)
            {
                RowReferenceLoader.RunWorkerAsync(selectedRow);
            }
        }

        /// <summary>
        /// Only a DSFinVK model can resolve references; for any other model type the result is
        /// null.
        /// </summary>
        private List<ADSFinVKRow> BuildRowReferences(AIDEADescriptionRow pRow)
        {
            Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK descModel = Model as Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK;

            if (descModel == null) return null;

            return descModel.GetRowReferences(pRow);
        }

        public delegate void RowReferencesBuiltEvent(object pSender, RowReferencesBuiltEventArgs pArgs);

        public event RowReferencesBuiltEvent RowReferencesBuilt;

        /// <summary>
        /// The delegate is copied first so a handler removed between the null check and the call
        /// cannot cause a null invocation.
        /// </summary>
        protected virtual void OnRowReferencesBuilt(object pSender, RowReferencesBuiltEventArgs pArgs)
        {
            var handler = RowReferencesBuilt;

            if(handler != null)
            {
                handler(pSender, pArgs);
            }
        }

        #region RowReferencesBuiltArgs

        /// <summary>
        /// Carries the same list whose rows were just added to ReferencedTables.
        /// </summary>
        public class RowReferencesBuiltEventArgs
        {
            public RowReferencesBuiltEventArgs(List<ADSFinVKRow> pRowReferences)
            {
                References = pRowReferences;
            }

            public List<ADSFinVKRow> References { get; set; }
        }

        #endregion

        #endregion

        #region IConvertableViewModel

        public AIDEADescriptionModel Model { get; set; }

        public void SetValues(AIDEADescriptionModel pModel)
        {
            this.Model = pModel;
        }

        public AIDEADescriptionModel ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Rebuilds the log from the model and sets Tables to null; the setter's notification makes
        /// bindings read the getter again, which builds a new list from Model.Tables and subscribes
        /// it to selection.
        /// </summary>
        public override void RunAfterInterpretingAction()
        {
            if (Model != null)
            {
                IntegrationLog = new IntegrationLogVM(Model.IntegrationLog);

                Tables = null;
            }
        }

        #endregion
    }
}
