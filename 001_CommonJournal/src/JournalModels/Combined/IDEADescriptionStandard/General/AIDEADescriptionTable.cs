/*
 * Defines the common base for description-standard tables: it builds or looks up the table's
 * metadata, reaches the row list of a derived table by reflection, and writes the table as a CSV
 * file. The constructor first takes the owner's index-file entry for the table name and otherwise
 * builds one from the name, description and date range. Row access, counting and adding all go
 * through a public "Rows" list property on the derived type unless the members are overridden.
 * Writing a file applies the ';' CSV settings, asks the derived table for its CSV text and stores
 * it under the metadata URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Common_Journal.General.FileOperations.Parser;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;
using Common_Journal.JournalModels.General.Validation;
using Table = Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Table;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General
{
    public abstract class AIDEADescriptionTable : AStatusReportingComponent
    {
        /// <summary>
        /// May stay null when the short constructor is used; AddKeyAttribute creates the key list
        /// on first use, but the other two lists are never created here.
        /// </summary>
        public List<string> RequiredFieldNames { get; set; }
        public List<string> KeyAttributeNames { get; set; }
        public List<string> RecommendedAttributeNames { get; set; }
        public TableClass TableClass { get; set; }

        /// <summary>
        /// "Generic" Constructor, which all deriving constructors use
        /// </summary>
        protected AIDEADescriptionTable(String pName, String pDescription, AIDEADescriptionModel pOwner)
            : this(pName, pDescription, pOwner, null, null, null)
        {
        }

        /// <summary>
        /// Owner is assigned before the metadata lookup because GetColumnDescriptions reads it.
        /// GenerateTableMetadata calls the overrides of GetStartDate and GetEndDate while the base
        /// constructor is still running, so those overrides must not rely on state that the
        /// deriving constructor sets.
        /// </summary>
        protected AIDEADescriptionTable(String pName, String pDescription, AIDEADescriptionModel pOwner,
            List<string> pRequiredFieldNames, List<string> pKeyAttributes, List<string> pRecommendedAttributes,
            TableClass pTableClass = TableClass.None )
        {

            if (pOwner == null)
                throw new ArgumentNullException("pOwner");
            Owner = pOwner;

            if (String.IsNullOrEmpty(pName))
                throw new ArgumentNullException("pName");
            TableClass = pTableClass;
            RequiredFieldNames = pRequiredFieldNames;
            KeyAttributeNames = pKeyAttributes;
            RecommendedAttributeNames = pRecommendedAttributes;
            if (String.IsNullOrEmpty(pDescription))
                throw new ArgumentNullException("pDescription");

            // When the owner's index file has no entry for the name, the table describes itself.
            TableMetadata = GetColumnDescriptions(pName);
            if (TableMetadata == null)
                GenerateTableMetadata(null, pName, pDescription);
        }

        protected void AddKeyAttribute(String pAttribute)
        {
            if (KeyAttributeNames == null)
                KeyAttributeNames = new List<string>();
            KeyAttributeNames.Add(pAttribute);
        }

        /// <summary>
        /// Returns null when the owner chain is incomplete or the lookup throws, so the constructor
        /// falls back to generating metadata instead of failing.
        /// </summary>
        private Table GetColumnDescriptions(String pName)
        {
            try
            {
                if (Owner == null ||
                    Owner.IndexFile == null ||
                    Owner.IndexFile.DataSet == null ||
                    Owner.IndexFile.DataSet.Media == null)
                {
                    return null;
                }
                return Owner.IndexFile.DataSet.Media.GetTableByName(pName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The list held by the table's own Rows property; tables that keep their rows elsewhere
        /// override the members below.
        /// </summary>
        private System.Collections.IList RowList
        {
            get
            {
                // Matches only public properties named exactly "Rows". The result is null when
                // there is no such property, its value is null or it is not an IList.
                PropertyInfo xRows = GetType().GetProperties().FirstOrDefault(p => p.Name == "Rows");
                return xRows == null ? null : xRows.GetValue(this) as System.Collections.IList;
            }
        }

        public virtual List<AIDEADescriptionRow> GetRows()
        {
            var xList = RowList;
            // Items that are not AIDEADescriptionRow are dropped, so the result can be shorter
            // than GetRowCount.
            return xList == null ? new List<AIDEADescriptionRow>() : xList.OfType<AIDEADescriptionRow>().ToList();
        }

        public virtual AIDEADescriptionRow GetRowByIndex(long pSelectedIndex)
        {
            var xRows = GetRows();
            // The bounds check comes before the cast to int, so a negative or too-large index
            // returns null instead of throwing.
            return pSelectedIndex >= 0 && pSelectedIndex < xRows.Count ? xRows[(int)pSelectedIndex] : null;
        }

        /// <summary>
        /// Tables without an amount column have no control sum.
        /// </summary>
        public virtual Decimal GetControlSum()
        {
            return 0;
        }

        public virtual int GetRowCount()
        {
            var xList = RowList;
            return xList == null ? 0 : xList.Count;
        }


        public abstract List<PropertyInfo> GetAllExportableColumns();
        public abstract DateTime GetEndDate();


        public abstract DateTime GetStartDate();

        /// <summary>
        /// Adds the row when it is of the table's row type; other rows are ignored.
        /// </summary>
        public virtual void AddRow(ADSFinVKRow pRow)
        {
            var xList = RowList;
            Type xRowType = RowType(xList);
            if (pRow != null && xRowType != null && xRowType.IsInstanceOfType(pRow))
                xList.Add(pRow);
        }

        /// <summary>
        /// Parses one CSV line into a new row of the table's row type and adds it.
        /// </summary>
        public virtual void AddCSVLine(String pCSVLine)
        {
            var xList = RowList;
            Type xRowType = RowType(xList);
            if (xRowType == null || String.IsNullOrEmpty(pCSVLine))
                return;
            // The row type needs a public constructor that accepts this table; the new row parses
            // the line itself before it is appended.
            var xRow = (AIDEADescriptionRow)Activator.CreateInstance(xRowType, this);
            xRow.AddCSVLine(pCSVLine);
            xList.Add(xRow);
        }

        /// <summary>
        /// Walks up the base types until it reaches a constructed List&lt;T&gt; and returns T. A
        /// subclass of List&lt;X&gt; therefore resolves to X. A list that is not derived from
        /// List&lt;T&gt; gives null, and rows are then neither added nor parsed.
        /// </summary>
        private static Type RowType(System.Collections.IList pList)
        {
            if (pList == null) return null;
            for (Type xType = pList.GetType(); xType != null; xType = xType.BaseType)
                if (xType.IsGenericType && xType.GetGenericTypeDefinition() == typeof(List<>))
                    return xType.GetGenericArguments()[0];
            return null;
        }


        private AIDEADescriptionModel Owner { get; set; }

        protected abstract String SerializeToCSVString();

        public Table TableMetadata { get; set; }

        public AIDEADescriptionModel GetOwner()
        {
            return Owner;
        }

        private static bool PropertyHasAnyAttribute(PropertyInfo pPropertyInfo)
        {
            if (pPropertyInfo == null)
                return false;
            return pPropertyInfo.GetCustomAttributes(true).Length > 0;
        }

        /// <summary>
        /// Keeps only the public properties of the type that carry no custom attributes at all.
        /// Only this selection is supported, so passing false throws.
        /// </summary>
        protected static List<PropertyInfo> GetAllPropertiesByType(Type pType, bool pUnannotated = true)
        {
            if (!pUnannotated)
                throw new NotImplementedException();
            if (pType == null)
                throw new ArgumentNullException();
            List<PropertyInfo> xResult = new List<PropertyInfo>();
            var xProperties = pType.GetProperties();
            foreach (var xProperty in xProperties)
            {
                if (!PropertyHasAnyAttribute(xProperty))
                {
                    xResult.Add(xProperty);
                }
            }
            return xResult;
        }

        /// <summary>
        /// The name comparison is ordinal and case-sensitive against the derived table's exportable
        /// columns.
        /// </summary>
        public bool ColumnExists(String pName)
        {
            var xColumns = GetAllExportableColumns();
            if (xColumns != null)
            {
                foreach (var xProperty in xColumns)
                {
                    if (xProperty != null && xProperty.Name == pName)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the first line (the header) of the CSV data
        /// </summary>
        protected static string RemoveFirstLine(String pCSVDataAsString)
        {
            if (String.IsNullOrEmpty(pCSVDataAsString))
            {
                return "";
            }

            // If the text has no '\n', the first element is the whole string and the StartsWith
            // test below fails, so the text is returned unchanged. For "h1;h2\r\n1;2" the removed
            // prefix is "h1;h2\r\n" and "1;2" remains.
            var xLinesArray = pCSVDataAsString.Split('\n');

            //No lines existent
            if (!xLinesArray.Any())
            {
                return pCSVDataAsString;
            }
            var firstLineWithN = xLinesArray[0] + "\n";

            //Remove the first line
            if (pCSVDataAsString.StartsWith(firstLineWithN, StringComparison.Ordinal))
            {
                pCSVDataAsString = pCSVDataAsString.Substring(firstLineWithN.Length);
            }

            return pCSVDataAsString;
        }


        /// <summary>
        /// The constructor passes null for the column descriptions, so VariableLength stays null on
        /// that path.
        /// </summary>
        private void GenerateTableMetadata(VariableLength pColumnDescriptions, string pName, string pDescription)
        {
            if (Owner == null)
            {
                return;
            }

            String xPrefix = Owner.GetDataModelName();
            String xURL = "";
            // For a model named M and a table T the URL is "M_T.csv"; AKO tables get just "T.csv".
            // The URL is also used as the output file name.
            if (!(this is AAudiconAKOTable))
            {
                //We do not need the prefix for akointernet accounts
                xURL += xPrefix + "_";
            }
            xURL += pName + ".csv";

            TableMetadata = new Table(pName, pDescription, xURL);

            //Extra
            DateTime pStartDate = GetStartDate();
            DateTime pEndDate = GetEndDate();

            // A validity range is written only when at least one of the dates is set. Both ends
            // are stored as eight-digit strings and the format is recorded as "YYYYMMDD".
            if (pStartDate != DateTime.MinValue || pEndDate != DateTime.MinValue)
            {
                string xStartDate = pStartDate.ToString("yyyyMMdd");
                string xEndDate = pEndDate.ToString("yyyyMMdd");

                Validity xValidity = new Validity
                {
                    Format = "yyyyMMdd".ToUpper(),
                    Range = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table.Range()
                    {
                        From = xStartDate,
                        To = xEndDate
                    }
                };
                if (TableMetadata != null)
                {
                    TableMetadata.Validity = xValidity;
                }
            }


            if (TableMetadata == null)
                return;

            //Extra - especially for the email. We should not get these properties through an index file in a later version as they are fixed
            TableMetadata.DecimalSymbol = ".";
            TableMetadata.DigitGroupingSymbol = ",";
            TableMetadata.VariableLength = pColumnDescriptions;
        }


        /// <summary>
        /// These are static ServiceStack.Text settings, so they change CSV output for the whole
        /// process and not only for this table.
        /// </summary>
        protected void SetCSVConfig()
        {
            ServiceStack.Text.CsvConfig.ItemDelimiterString = ";";
            ServiceStack.Text.CsvConfig.ItemSeperatorString = ";";
        }

        public FileInfo SerializeToCSVFile(string pDirectoryName)
        {
            String xCSVString = "";

            // Must run before SerializeToCSVString so that the derived serializer uses ';' between
            // items.
            SetCSVConfig();

            try
            {
                // A serialization failure is passed on to the caller and no file is written.
                xCSVString = SerializeToCSVString();
            }
            catch (Exception )
            {
                throw;
            }

            // The path is the directory joined with the metadata URL by a backslash. WriteAllText
            // without an encoding argument writes UTF-8 without a byte order mark and replaces any
            // existing file.
            var xFile = CreateFile(pDirectoryName);
            if (xFile != null)
            {
                //ATTENTION! Encoding might be different!
                File.WriteAllText(xFile.FullName, xCSVString);
            }
            
            return xFile;
        }

        protected FileInfo CreateFile(string pDirectoryName)
        {
            var xFileName = GetFilename();
            return new FileInfo(pDirectoryName + "\\" + xFileName);
        }

        private string GetFilename()
        {
            if (TableMetadata != null)
            {
                return TableMetadata.URL;
            }
            return null;
        }

        
        /// <summary>
        /// Gives the table name and description separated by " \n", or an empty string when there
        /// is no metadata.
        /// </summary>
        public override string ToString()
        {

            String xResult = "";

            if (TableMetadata != null)
            {
                xResult += TableMetadata.Name + " \n";
                xResult += TableMetadata.Description;
            }


            return xResult;
        }

    }
}
