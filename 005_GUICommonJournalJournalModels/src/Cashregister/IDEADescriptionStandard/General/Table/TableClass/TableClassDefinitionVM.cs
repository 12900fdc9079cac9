/*
 * Maps each table class to a description and a display color for the UI. TableClassDefinitionsVM
 * fills itself with six fixed definitions on construction and answers color lookups by class. Each
 * TableClassDefinitionVM holds one class, its description, its color and a brush made from that
 * color. It raises a change notification whenever one of these properties is set.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System.Windows.Media;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table.TableClass
{
    public class TableClassDefinitionsVM : ListVM<TableClassDefinitionVM>
    {
        public TableClassDefinitionsVM()
        {
            Init();
        }

        public Color GetColorByClass(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass pClass)
        {
            // Linear search that returns the first definition whose class matches; since Init adds
            // each class once, the order of the list does not affect lookups.
            if (Items != null)
            {
                foreach (TableClassDefinitionVM def in Items)
                {
                    if (def != null && def.Class == pClass)
                    {
                        return def.Color;
                    }
                }
            }
            // Fallback for an empty list or a class not added in Init; White is also the color of
            // None, so unknown classes look unclassified.
            return System.Windows.Media.Colors.White;
        }

        private void Init()
        {
            // One entry per class; a TableClass value without an entry here falls back to White in
            // GetColorByClass.
            this.Add(new TableClassDefinitionVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass.None, "Unclassified table", System.Windows.Media.Colors.White));
            this.Add(new TableClassDefinitionVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass.Security, "Table, that contain security data to secure information in other tables", System.Windows.Media.Colors.Orange));
            this.Add(new TableClassDefinitionVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass.AccountableData, "Table, that is aggregating the transactions and transactionDetails for easier accounting (like a z-report)", System.Windows.Media.Colors.CadetBlue));
            this.Add(new TableClassDefinitionVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass.RootData, "General information about the cashregister in its environment", System.Windows.Media.Colors.Aquamarine));
            this.Add(new TableClassDefinitionVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass.Transaction, "Transaction-data without any details of its content. Values should be declared in the transactionDetails-Tables", System.Windows.Media.Colors.DarkOliveGreen));
            this.Add(new TableClassDefinitionVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass.TransactionDetails, "TransactionDetails of every single transaction", System.Windows.Media.Colors.ForestGreen));
        }
    }

    public class TableClassDefinitionVM: ABaseVM
    {
        public TableClassDefinitionVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass pClass, string pDescription, System.Windows.Media.Color pColor)
        {
            Class = pClass;
            Description = pDescription;
            Color = pColor;
            // The brush is built once from the constructor's color; setting Color later does not
            // update SolidColorBrush, so both must be set to change what a brush binding shows.
            SolidColorBrush = new SolidColorBrush(pColor);
        }
        private Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass mClass;
        private string mDescription;
        private Color mColor;
        private SolidColorBrush mSolidColorBrush;

        /// <summary>
        /// Kept separate from Color because brush-typed properties such as Background bind to a
        /// Brush, not a Color.
        /// </summary>
        public SolidColorBrush SolidColorBrush
        {
            get { return mSolidColorBrush; }
            set { mSolidColorBrush = value; ThrowPropertyChangedEvent("SolidColorBrush"); }
        }

        public System.Windows.Media.Color Color
        {
            get { return mColor; }
            set { mColor = value; ThrowPropertyChangedEvent("Color"); }
        }

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; ThrowPropertyChangedEvent("Description"); }
        }

        public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.TableClass Class
        {
            get { return mClass; }
            set { mClass = value; this.ThrowPropertyChangedEvent("Class"); }
        }
    }
}
