/*
 * Shared base for IDEA description models, their tables' rows and two helper collections. The
 * model owns the table list, the index file and an integration log. SerializeCSV ensures the
 * target directory exists, lets every table write its own CSV file, and writes the index file
 * last. Rows keep a reference to their table and map delimited text onto public properties by the
 * column order in that table's metadata. They convert values by reflection and send conversion
 * problems to the log reached through Owner.GetOwner(). AIDEADescriptionTableList finds tables by
 * metadata name or exact type, and NoteList groups text notes by sender.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Common_Journal.Converter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General
{
    public abstract class AIDEADescriptionModel : ACashregisterJournalModel
    {
        private AIDEADescriptionTableList mTables;

        protected AIDEADescriptionModel(
            FiscalDataModel pModelName, string pSchemeVersion, AValidator pValidator,
            AJournalModelSearcher pSearcher, ACashregisterJournalAnalyzer pAnalyzer,
            JournalConverterList pConverter)
            : base(pModelName, pSchemeVersion, pValidator, pSearcher, pAnalyzer, pConverter)
        {
            // The log exists from construction; AddMessageToIntegrationLog still recreates it if
            // it is later set to null.
            IntegrationLog = new IntegrationLog.IntegrationLog();
        }

        /// <summary>
        /// Returns the first table whose metadata name equals pMediaTableName exactly
        /// (case-sensitive), skipping null tables and tables without metadata; null when none
        /// matches.
        /// </summary>
        protected AIDEADescriptionTable GetTableByName(string pMediaTableName)
        {
            if (Tables != null)
            {
                foreach (var table in Tables)
                {
                    if (table != null)
                    {
                        if (table.TableMetadata != null)
                        {
                            if (table.TableMetadata.Name == pMediaTableName)
                            {
                                return table;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        ///     Export in Einzeldateien je Tabelle im Verzeichnis, dazu die Indexdatei.
        /// </summary>
        /// <param name="pDir"></param>
        /// <returns>Liste der geschriebenen Dateien</returns>
        public override List<FileInfo> SerializeCSV(string pDir)
        {
            // Order matters: the directory must exist before tables write into it, and the index
            // file is written after all tables. The returned list has the table files first and
            // the index file last. IndexFile must be assigned beforehand, since Write is called on
            // it directly.
            var ret = new List<FileInfo>();

            // Only creates a missing directory; files already in it stay.
            CreateAndEmptyDirectory(pDir);
            ret.AddRange(WriteDataTablesToCSV(pDir));
            ret.Add(IndexFile.Write(pDir));

            return ret;
        }

        protected IEnumerable<FileInfo> WriteDataTablesToCSV(string pDir)
        {
            var ret = new List<FileInfo>();
            // Each entry must be non-null here, unlike in the name lookups, and tables are written
            // in list order.
            foreach (var table in Tables)
            {
                var tableFile = table.SerializeToCSVFile(pDir);
                ret.Add(tableFile);
            }

            return ret;
        }

        public IntegrationLog.IntegrationLog IntegrationLog { get; set; }

        /// <summary>
        ///     Vorhandene Tabellen einer Retail-Datei
        /// </summary>
        public AIDEADescriptionTableList Tables
        {
            // Created on first access; assigning null makes the next read return a new empty list.
            get { return mTables ?? (mTables = new AIDEADescriptionTableList()); }
            set { mTables = value; }
        }

        /// <summary>
        /// Not created by this class; SerializeCSV needs it assigned.
        /// </summary>
        public MetadataIndexFile IndexFile { get; set; }

        /// <summary>
        /// </summary>
        /// <param name="pMessage"></param>
        protected void AddMessageToIntegrationLog(IntegrationMessageType pType, string pMessage)
        {
            // Recreates the log if it was set to null, so the message has a log to go to, unlike
            // the row-level helpers.
            if (IntegrationLog == null)
            {
                IntegrationLog = new IntegrationLog.IntegrationLog();
            }
            IntegrationLog.AddMessage(pType, pMessage);
        }

        /// <summary>
        ///     Verzeichnis anlegen, falls es fehlt
        /// </summary>
        protected static void CreateAndEmptyDirectory(string pPath)
        {
            // A null or empty path throws ArgumentNullException before any directory is touched.
            if (string.IsNullOrEmpty(pPath))
            {
                throw new System.ArgumentNullException("pPath");
            }
            // Erstellen eines DirectoryInfo-Objekts mit dem angegebenen Pfad
            var di = new DirectoryInfo(pPath);
            if (!di.Exists)
            {
                System.IO.Directory.CreateDirectory(di.FullName);
            }
        }
    }


    /// <summary>
    ///     Basisklasse für Zeilen der Tabellen
    /// </summary>
    [System.Serializable]
    public abstract class AIDEADescriptionRow 
    {
        protected AIDEADescriptionRow(AIDEADescriptionTable pOwner)
        {
            Owner = pOwner;
        }

        /// <summary>
        /// Kept out of XML serialization so a row does not carry its table back reference.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected AIDEADescriptionTable Owner { get; set; }

        public AIDEADescriptionTable GetOwnerTable()
        {
            return Owner;
        }

        /// <summary>
        ///     Metadaten lesen
        /// </summary>
        /// <param name="pIndex"></param>
        /// <returns></returns>
        protected VariableColumn GetColumnByIndexFromMetadata(int pIndex)
        {
            // Returns null when any link from owner to column list is missing or pIndex is past
            // the end. For example, three metadata columns with pIndex 3 gives null.
            if (Owner == null || Owner.TableMetadata == null || Owner.TableMetadata.VariableLength == null ||
                Owner.TableMetadata.VariableLength.VariableColumn == null)
            {
                return null;
            }

            if (Owner.TableMetadata.VariableLength.VariableColumn.Count <= pIndex)
            {
                return null;
            }

            return Owner.TableMetadata.VariableLength.VariableColumn[pIndex];
        }

        /// <summary>
        ///     Hinzufügen einer Nachricht zur Datei (nach einem einlesen)
        /// </summary>
        /// <returns></returns>
        public virtual void AddCSVLine(string pCSVAsString)
        {
            if (string.IsNullOrEmpty(pCSVAsString))
                return;
            // Falls back to ';' when the owner, its metadata or its delimiter is missing or empty.
            string xDelimiter = Owner?.TableMetadata?.VariableLength?.ColumnDelimiter;
            // StringSplitOptions.None keeps empty fields so positions still line up with the
            // metadata columns. Splitting ignores quotes, so a delimiter inside a quoted value
            // splits that value too.
            string[] xFields = pCSVAsString.Split(new[] { string.IsNullOrEmpty(xDelimiter) ? ";" : xDelimiter }, System.StringSplitOptions.None);
            // Example with ';': the line "A";"12,5"; gives three fields. After quote removal,
            // column 0 gets A, column 1 gets 12,5, and column 2 gets an empty value, which becomes
            // 0 for int or decimal properties. Fields beyond the metadata column count are
            // skipped.
            for (int i = 0; i < xFields.Length; i++)
            {
                VariableColumn xColumn = GetColumnByIndexFromMetadata(i);
                if (xColumn != null)
                    SetPropertyByName(xColumn.Name, xFields[i].Replace("\"", ""));
            }
        }

        /// <summary>
        ///     Die Schlüsselwerte.
        /// </summary>
        /// <returns></returns>
        public virtual string GetKeyAttributesValuesAsString()
        {
            // Base rows have no key, so ContainsKeyAttributes with an empty string is true for any
            // row that does not override this.
            return "";
        }

        /// <summary>
        ///     Ist der Schlüssel gleich?
        /// </summary>
        /// <param name="pKeyAttribute"></param>
        /// <returns></returns>
        public bool ContainsKeyAttributes(string pKeyAttribute)
        {
            return GetKeyAttributesValuesAsString() == pKeyAttribute;
        }

        /// <summary>
        ///     prüft bei einem Property, ob es entweder NULL oder eine EMpty ist.
        /// </summary>
        /// <param name="pPropertyName"></param>
        /// <returns></returns>
        public bool PropertyHasValue(string pPropertyName)
        {
            try
            {
                // True only for a non-empty ToString result. An int holding 0 counts as having a
                // value, a null or empty string does not, and an unknown name gives false.
                return (!string.IsNullOrEmpty(GetPropValueByName(pPropertyName)));
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        ///     liest einen Property Wert aus
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        public string GetPropValueByName(string pName)
        {
            try
            {
                if (string.IsNullOrEmpty(pName))
                {
                    return ("");
                }
                var type = this.GetType();
                // Matches public property names exactly and case-sensitively, and a null value
                // keeps the loop going. An unknown name, an empty name, a null value or any
                // exception all yield an empty string.
                foreach (var prop in type.GetProperties())
                {
                    if (prop.Name == pName)
                    {
                        var value = prop.GetValue(this, null);
                        if (value != null)
                        {
                            return value.ToString();
                        }
                    }
                }
                return ("");
            }
            catch (System.Exception ex)
            {
            }

            return "";
        }

        /// <summary>
        /// Sets a decimal property directly. For other property types it formats with a decimal
        /// comma, then converts through the string overload.
        /// </summary>
        public void SetPropertyByName(string pName, decimal pValue)
        {
            // Only a writable public instance decimal property takes the value unchanged; every
            // other case goes through the string path.
            var decimalProperty = string.IsNullOrEmpty(pName) ? null : this.GetType().GetProperty(pName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (decimalProperty != null && decimalProperty.CanWrite && decimalProperty.PropertyType == typeof(decimal))
            {
                decimalProperty.SetValue(this, pValue, null);
                return;
            }
            string pValueAsString = pValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Example: 12.5m becomes 12.5 and then 12,5. The string overload converts that with
            // the current culture, so for non-decimal numeric targets the result depends on that
            // culture's separators.
            pValueAsString = pValueAsString.Replace(".", ",");
            SetPropertyByName(pName, pValueAsString);
        }

        public void SetPropertyByName(string pName, string pValue)
        {
            if (string.IsNullOrEmpty(pName))
            {
                // An empty name throws instead of being logged, and AddCSVLine lets the exception
                // propagate.
                throw new System.ArgumentNullException();
            }
            var pi = this.GetType().GetProperty(pName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if ((null != pi) && pi.CanWrite)
            {
                try
                {
                    if (string.IsNullOrEmpty(pValue))
                    {
                        // Only int and decimal targets get 0 for empty input, with a warning. An
                        // empty value for long, bool or DateTime fails in ChangeType and is logged
                        // as an error, while string targets keep it as given.
                        if (pi.PropertyType == typeof(int) || pi.PropertyType == typeof(decimal))
                        {
                            string zeroValue = "0";
                            AddWarningToIntegrationLog("changed value from empty to standard-value. Old: " + pValue + " new: " + zeroValue + " name: " + pName);
                            pValue = zeroValue;
                        }
                    }
                    // Convert.ChangeType needs an IConvertible target, so enum or nullable
                    // property types end in the catch below rather than being set.
                    var value = System.Convert.ChangeType(pValue, pi.PropertyType);
                    pi.SetValue(this, value, null);
                }
                catch (System.Exception ex)
                {
                    // Conversion failures are logged with name, value and target type and are not
                    // rethrown, so one bad field does not stop the rest of a line.
                    string strMessage = "could not convert dataType: " + ex.Message + "name: " + pName + " value: " + pValue + " target-type: " + pi.PropertyType?.ToString();
                    AddExceptionToIntegrationLog(strMessage);
                }
            }
            else
            {
                // Also reached for read-only properties, which are reported as not found.
                string strName = "unknown";
                if (Owner?.TableMetadata != null)
                {
                    strName = Owner.TableMetadata.Name;
                }
                string strMessage = "property with name: " + pName + " not found in " + GetType().Name + " table: " + strName;
                AddExceptionToIntegrationLog(strMessage);
            }
        }

        protected void AddWarningToIntegrationLog(string pMessage)
        {
            try
            {
                // Any failure here, such as a null Owner or a null link in the GetOwner() chain,
                // is swallowed and the message is lost. The error and info helpers below behave
                // the same way.
                Owner.GetOwner().IntegrationLog.AddMessage(IntegrationMessageType.Warning, pMessage);
            }
            catch (System.Exception ex)
            {
            }
        }

        protected void AddExceptionToIntegrationLog(string pMessage)
        {
            try
            {
                Owner.GetOwner().IntegrationLog.AddMessage(IntegrationMessageType.Error, pMessage);
            }
            catch (System.Exception ex)
            {
            }
        }

        protected void AddInfoToIntegrationLog(string pMessage)
        {
            try
            {
                Owner.GetOwner().IntegrationLog.AddMessage(IntegrationMessageType.Info, pMessage);
            }
            catch (System.Exception ex)
            {
            }
        }
    }

    public class AIDEADescriptionTableList : List<AIDEADescriptionTable>
    {
        /// <summary>
        /// Returns the first table with an exactly equal metadata name, skipping null entries and
        /// entries without metadata; null when nothing matches.
        /// </summary>
        public AIDEADescriptionTable GetByName(string pTableName)
        {
            foreach (var aideaDescriptionTable in this)
            {
                if (aideaDescriptionTable != null && aideaDescriptionTable.TableMetadata != null)
                {
                    if (aideaDescriptionTable.TableMetadata.Name == pTableName)
                    {
                        return aideaDescriptionTable;
                    }
                }
            }

            return null;
        }

        public AIDEADescriptionTable GetByTableType(System.Type pTableType)
        {
            foreach (var aideaDescriptionTable in this)
            {
                // Matches the exact runtime type only, so asking for a base type does not find its
                // subclasses; entries must be non-null.
                if (aideaDescriptionTable.GetType() == pTableType)
                {
                    return aideaDescriptionTable;
                }
            }

            return null;
        }
    }

    /// <summary>
    ///     Basistabelle für die Tabellen AgenturKassen
    /// </summary>
    public abstract class AMDIdeaTable : AIDEADescriptionTable
    {
        /// <summary>
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pOwner"></param>
        protected AMDIdeaTable(string pName, string pDescription, AIDEADescriptionModel pOwner) : base(pName, pDescription,
            pOwner)
        {
        }
    }

    public class NoteList : Dictionary<NoteSender, List<string>>
    {
        public override string ToString()
        {
            string ret = "";
            // An empty list renders as "no notes" instead of an empty string.
            if (this.Count == 0)
            {
                return "no notes";
            }
            int index = 1;
            // Example: sender A with messages m1 and m2 and sender B with none yields "1: A", m1,
            // m2 each on its own line, then a blank line, then "2: B". There is a blank line
            // between groups but none after the last, and group order follows dictionary
            // enumeration.
            foreach (var keyAndValue in this)
            {
                var key = keyAndValue.Key;
                var messages = keyAndValue.Value;
                ret += index.ToString() + ": " + key.ToString() + "\n";
                if (messages != null)
                {
                    foreach (var message in messages)
                    {
                        ret += message + "\n";
                    }
                }
                if (this.Count != index)
                {
                    ret += "\n";
                }
                index++;
            }
            return ret;
        }

        /// <summary>
        ///     adds a note of a sender.
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pMessage"></param>
        public void AddNote(NoteSender pSender, string pMessage)
        {
            // A sender key that is present with a null list gets a new list first; duplicate
            // messages are appended, not merged.
            if (this.ContainsKey(pSender))
            {
                if (this[pSender] == null)
                {
                    this[pSender] = new List<string>();
                }
                this[pSender].Add(pMessage);
            }
            else
            {
                this.Add(pSender, new List<string>() { pMessage });
            }
        }
    }
}
