using System;
using System.Diagnostics;
using System.IO;
using CytaNex.Commands.BaseCommands.Export;
using System.Windows.Forms;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export
{
    /// <summary>
    /// VM for export command request parameter.
    /// </summary>
    public class ExportParameterVM : ACommandParameterVM, IConvertableViewModel<ExportParameter>
    {
        // Filter view model
        private ExportFilterListVM mFilters;
        // Directory to export to
        private String mOutputDirectory;
        // Toggles whether to write a .tar-file
        private Boolean mWriteTarContainer;
        // Toggles wether to write single files (single LogEntries without containers)
        private Boolean mWriteSingleFiles;
        // Toggles whether to use TSE through API or dll-import
        private Boolean mUseApi;
        // Command to open directory dialog
        private RelayCommand mSelectDirectoryCommand;
        // Command to open a given directory using file explorer
        private RelayCommand mOpenOutputDirectory;

        /// <summary>
        /// Parameterized c-tor.
        /// </summary>
        public ExportParameterVM(ExportParameter pModel) : base(pModel)
        {
            // SetValues runs before Caption is set and replaces a null model, so the Filters
            // getter can build its list from Model.Filter.
            SetValues(pModel);
            Caption = "ExportParameter";
        }

        /// <summary>
        /// Gets and sets whether to use TSE with API or direct dll-import
        /// </summary>
        public Boolean UseAPI
        {
            get { return mUseApi; }
            set
            {
                mUseApi = value;
                ThrowPropertyChangedEvent("UseAPI");
            }
        }

        /// <summary>
        /// Gets and sets the export directory
        /// </summary>
        public String OutputDirectory
        {
            get { return mOutputDirectory; }
            set
            {
                mOutputDirectory = value;
                ThrowPropertyChangedEvent("OutputDirectory");
            }
        }

        /// <summary>
        /// Gets and sets the selected filters.
        /// </summary>
        public ExportFilterListVM Filters
        {
            get 
            {
                // The filter list is created lazily on first read and only once a model exists; a
                // value set from outside is kept and never rebuilt.
                if (mFilters == null && Model !=null) 
                {
                    mFilters = new ExportFilterListVM(Model.Filter);
                }
                return mFilters; 
            }
            set
            {
                mFilters = value;
                ThrowPropertyChangedEvent("Filters");
            }
        }

        /// <summary>
        /// Command to open a directory by user interface element
        /// </summary>
        public RelayCommand OpenOutputDirectory
        {
            get
            {
                if (mOpenOutputDirectory == null) 
                {
                    // The command is created on first access and the same instance is reused, so
                    // bindings see one stable command.
                    mOpenOutputDirectory = new RelayCommand(OpenDirectoryCommandExecute, OpenDirectoryCommandCanExecute);
                }
                return mOpenOutputDirectory; 
            }
        }

        /// <summary>
        /// Executes the open directory command.
        /// </summary>
        private void OpenDirectoryCommandExecute(object pObj) 
        {
            OpenDirectory();
        }

        /// <summary>
        /// Sets whether the Open Directory command can be executed.
        /// </summary>
        private Boolean OpenDirectoryCommandCanExecute(object pObj) 
        {
            // Checked on each CanExecute query, so the button stays disabled until the chosen
            // folder exists on disk.
            return Directory.Exists(OutputDirectory);
        }

        /// <summary>
        /// Opens the OutputDirectory in the file explorer, given it exists.
        /// </summary>
        private void OpenDirectory()
        {
            // Checked again at run time because the folder can be removed between CanExecute and
            // Execute.
            if (!Directory.Exists(OutputDirectory)) return;
            // Process.Start on a folder path opens it in the shell's file explorer.
            Process.Start(OutputDirectory);
        }

        /// <summary>
        /// Command to open file selection dialog.
        /// </summary>
        public RelayCommand SelectDirectoryCommand
        {
            get 
            {
                if(mSelectDirectoryCommand == null)
                {
                    mSelectDirectoryCommand = new RelayCommand(SelectDirectoryCommandExecute, SelectDirectoryCommandCanExecute);
                }
                return mSelectDirectoryCommand; 
            }
        }

        /// <summary>
        /// Executes the SelectDirectoryCommand.
        /// </summary>
        private void SelectDirectoryCommandExecute(object pObj) 
        {
            ChooseFolder();
        }

        /// <summary>
        /// Sets whether the SelectDirectoryCommand can be executed.
        /// </summary>
        private Boolean SelectDirectoryCommandCanExecute(object pObj) 
        {
            return true;
        }

        /// <summary>
        /// Opens folder selection dialog.
        /// </summary>
        public void ChooseFolder()
        {
            // Runs modally; cancelling the dialog leaves OutputDirectory as it was.
            FolderBrowserDialog oFolderBrowserDialog = new FolderBrowserDialog();
            if (oFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                OutputDirectory = oFolderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Clearing user input is not supported.
        /// </summary>
        public override void Clear()
        {
            throw new NotSupportedException();
        }

        #region IConvertableViewModel Implementation

        /// <summary>
        /// Underlying data model.
        /// </summary>
        public ExportParameter Model { get; set; }

        /// <summary>
        /// Sets the ViewModel values using the underlying data model.
        /// </summary>
        public void SetValues(ExportParameter pModel)
        {
            // SetValues only stores the model; OutputDirectory and UseAPI are not read back from
            // it, so they start at null and false.
            if (pModel == null)
            {
                pModel = new ExportParameter();
            }
            Model = pModel;
        }

        /// <summary>
        /// Gets the underlying data model after converting ViewModel values.
        /// </summary>
        public ExportParameter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ExportParameter();
            }
            // Filters is read through its getter, so the filter list is created here if no one has
            // shown it yet.
            if (Filters != null)
            {
                Model.Filter = Filters.ToDataTransferObject();
            }
            // With no folder chosen, OutputFilename is left as the model already had it.
            if (OutputDirectory != null) 
            {
                // The archive name is fixed; e.g. "C:\Export" gives "C:\Export\TSE_TAR.tar". A
                // path already ending in a backslash gets a doubled separator.
                String oExportFilename = OutputDirectory + @"\TSE_TAR.tar";              
                Model.OutputFilename = oExportFilename;
            }
            // UseAPI is always copied, even when the directory and filters were skipped.
            Model.UseAPI = UseAPI;
            return Model;
        }
        #endregion
    }
}
