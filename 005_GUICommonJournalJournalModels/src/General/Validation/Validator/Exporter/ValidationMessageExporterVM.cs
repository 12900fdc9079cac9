using System.IO;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Messages;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Validation.Validator.Exporter
{
    /// <summary>
    /// Writes the messages of every test of a validator as CSV files into a folder, one file per
    /// test and message class.
    /// </summary>
    public class ValidationMessageExporterVM : ABaseVM
    {
        private string mExportPath;
        private RelayCommand mExportCommand;

        public ValidationMessageExporterVM(JournalModelValidatorVM pOwner)
        {
            Owner = pOwner;
        }

        public JournalModelValidatorVM Owner { get; set; }

        public string ExportPath
        {
            get => mExportPath;
            set
            {
                mExportPath = value;
                ThrowPropertyChangedEvent();
            }
        }

        public RelayCommand ExportCommand =>
            mExportCommand ?? (mExportCommand = new RelayCommand(pObj => Export(new DirectoryInfo(ExportPath)),
                pObj => !string.IsNullOrEmpty(ExportPath) && Owner?.Tests?.Model != null));

        /// <summary>
        /// Returns the number of files written.
        /// </summary>
        public int Export(DirectoryInfo pDir)
        {
            int count = 0;
            if (!pDir.Exists)
            {
                // Also creates any missing parent folders.
                pDir.Create();
            }
            foreach (AValidationTest test in Owner.Tests.Model)
            {
                if (test?.Messages == null)
                {
                    // Tests without messages are skipped.
                    continue;
                }
                foreach (var group in test.Messages)
                {
                    // Null or empty groups write no file and are not counted.
                    if (group.Value != null && group.Value.Count > 0)
                    {
                        // The name joins the test's class name and the group key with "_", for
                        // example TestClass_Key.
                        group.Value.WriteCSV(pDir, test.GetType().Name + "_" + group.Key);
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
