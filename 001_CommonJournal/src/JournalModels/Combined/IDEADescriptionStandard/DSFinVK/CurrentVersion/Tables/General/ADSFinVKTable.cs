/*
 * Keeps a typed list of rows for one table and connects it to the untyped row interface of the
 * base description table. Rows come in either as T or as ADSFinVKRow values, which are kept only
 * when their runtime type is T. The list is created on the first add, so a null Rows always means
 * an empty table. Export reads the column list from TableMetadata to build a semicolon-separated
 * header and quoted rows. Lookups and grouping compare Z_NR, Z_ERSTELLUNG and Z_KASSE_ID, the
 * three names the constructor always passes to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using Common_Journal.General.Countries;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;
using CsvHelper.Configuration.Attributes;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General
{
    /// <summary>
    /// T has no constraint, so items that are not AIDEADescriptionRow or ADSFinVKRow stay in Rows
    /// but are skipped by GetRows, the key lookups and grouping.
    /// </summary>
    public abstract class ADSFinVKTable<T> : AIDEADescriptionTable
    {
        /// <summary>
        /// The three Z_ key names are always inserted as the base's second name list, between the
        /// required and recommended names, so subclasses list only their own columns.
        /// </summary>
        protected ADSFinVKTable(string pName, string pDescription, 
            AIDEADescriptionModel pOwner, 
            List<string> pRequiredFieldNames,
            List<string> pRecommendedFieldNames,
            TableClass pTableClass = TableClass.None) : base(pName, 
            pDescription, 
            pOwner, 
            pRequiredFieldNames, 
            new List<string>() { "Z_KASSE_ID",
                "Z_NR",
                "Z_ERSTELLUNG"},
            pRecommendedFieldNames, 
            pTableClass)
        {
        }
        /// <summary>
        /// Null until the first AddRow unless assigned directly; every reader here checks for null
        /// and treats it as no rows.
        /// </summary>
        public List<T> Rows { get; set; }

        public override List<AIDEADescriptionRow> GetRows()
        {
            List<AIDEADescriptionRow> rows = new List<AIDEADescriptionRow>();
            if (Rows != null)
            {
                foreach (T transaction in Rows)
                {
                    // Items that are not AIDEADescriptionRow are dropped, so this list can be
                    // shorter than GetRowCount.
                    if (transaction is AIDEADescriptionRow)
                    {
                        rows.Add(transaction as AIDEADescriptionRow);
                    }
                }
            }
            return rows;
        }



        /// <summary>
        /// Creates the list on first use; duplicates are accepted without checks.
        /// </summary>
        public void AddRow(T pRow)
        {
            if (Rows == null)
            {
                this.Rows = new List<T>();
            }
            Rows.Add(pRow);
        }

        /// <summary>
        /// Joins the metadata column names in order, with ";" after every column for which
        /// IsLastColumn is false, then appends CRLF; columns A, B, C give "A;B;C\r\n". Without
        /// column metadata the header is just "\r\n".
        /// </summary>
        protected string WriteTableHeader()
        {
            Table TableDescription = this.TableMetadata;

            string header = "";

            if (TableDescription != null && TableDescription.VariableLength != null && TableDescription.VariableLength.VariableColumn != null)
            {
                foreach (VariableColumn column in TableDescription.VariableLength.VariableColumn)
                {
                    header = header + column.Name;
                    if (!TableDescription.VariableLength.IsLastColumn(column))
                    {
                        header += ";";
                    }
                }
            }
            header = header + "\r\n";
            return header;
        }

        protected string SerializeRowToCSV(ADSFinVKRow pRow)
        {
            string serializedRow = "";
            // A null row yields an empty string with no line terminator, so it adds nothing to the
            // table output.
            if (pRow == null)
            {
                return serializedRow;
            }
            Table TableDescription = this.TableMetadata;

            if (TableDescription == null
                || TableDescription.VariableLength == null
                || TableDescription.VariableLength.VariableColumn == null)
            {
                // Without column metadata the whole row goes to ServiceStack's CsvSerializer, so
                // neither the quoting nor the CRLF below is applied to it.
                return ServiceStack.Text.CsvSerializer.SerializeToString<ADSFinVKRow>(pRow);
            }

            foreach (VariableColumn currentColumn in TableDescription.VariableLength.VariableColumn)
            {
                // Values are fetched by column name, so field order follows the metadata, not the
                // IndexAttribute numbers on the row properties.
                string TransactionDataValue = pRow.GetPropValueByName(currentColumn.Name);

                // Every value is wrapped in double quotes; embedded quotes are doubled.
                TransactionDataValue = EncloseWithBrackets(TransactionDataValue);

                serializedRow = serializedRow + TransactionDataValue;
                if (!TableDescription.VariableLength.IsLastColumn(currentColumn))
                {
                    serializedRow = serializedRow + ";";
                }
            }

            serializedRow = serializedRow + "\r\n";

            return serializedRow;
        }

        /// <summary>
        /// Quotes one value and doubles inner quotes: ab"c becomes "ab""c". A null value gives ""
        /// (two quote characters), because the null-conditional yields null and concatenation
        /// treats it as empty.
        /// </summary>
        private static string EncloseWithBrackets(string pValue)
        {
            return "\"" + pValue?.Replace("\"", "\"\"") + "\"";
        }

        public override void AddRow(ADSFinVKRow pRow)
        {
            // Rows whose runtime type is not T are silently ignored. A null pRow fails the type
            // test and is also ignored.
            if (pRow is T)
            {
                T row = (T)Convert.ChangeType(pRow, typeof(T));
                if (row == null)
                {
                    return;
                }
                if (this.Rows == null)
                {
                    this.Rows = new List<T>();
                }
                this.Rows.Add(row);
            }
        }

        /// <summary>
        /// A null list is ignored. Each element goes through the ADSFinVKRow overload, so elements
        /// of the wrong type are dropped.
        /// </summary>
        public void AddRows(List<ADSFinVKRow> pRows)
        {
            if (pRows != null)
            {
                foreach (ADSFinVKRow row in pRows)
                {
                    AddRow(row);
                }
            }
        }

        /// <summary>
        /// Counts every stored item, including any that GetRows would skip.
        /// </summary>
        public override int GetRowCount()
        {
            if (Rows == null)
            {
                return 0;
            }

            return Rows.Count;
        }

        /// <summary>
        /// Collect all different key combinations
        /// </summary>
        private List<string> KeyAttributes()
        {
            // Distinct key strings in first-seen order. List.Contains makes this quadratic in the
            // number of rows.
            List<string> result = new List<string>();
            if (Rows != null)
            {
                foreach (T transaction in Rows)
                {
                    if (transaction is ADSFinVKRow transactionRow)
                    {
                        string currentKeyValue = transactionRow.GetKeyAttributesValuesAsString();
                        if (!result.Contains(currentKeyValue))
                        {
                            result.Add(currentKeyValue);
                        }
                    }
                }
            }
            return result;
        }

        public bool ContainsKeys(string pZKasseID, string pErstellung, string pZNr)
        {
            if (Rows != null)
            {
                foreach (T transaction in Rows)
                {
                    // Plain string equality on all three keys, so a null parameter matches only a
                    // null key value.
                    if (transaction is ADSFinVKRow transactionRow 
                        && transactionRow.Z_NR == pZNr
                        && transactionRow.Z_ERSTELLUNG == pErstellung
                        && transactionRow.Z_KASSE_ID == pZKasseID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a dictionary with the keys being keyValues and the values being the transactions containing the key values
        /// </summary>
        public Dictionary<string, List<T>> GetRowsAggregatedByKeyAttributes()
        {
            Dictionary<string, List<T>> dict = new Dictionary<string, List<T>>();
            // Each key string triggers a full pass over Rows. Membership is decided by
            // ContainsKeyAttributes rather than by equality with the row's own key string, so a
            // row can land under more than one key. Rows keep their list order within each group.
            List<string> keyValues = KeyAttributes();
            if (keyValues != null && Rows != null)
            {
                foreach (string keyValue in keyValues)
                {
                    List<T> transactionsWithSameForeignKey = new List<T>();

                    foreach (T transaction in Rows)
                    {
                        if (transaction is ADSFinVKRow transactionRow
                            && transactionRow.ContainsKeyAttributes(keyValue))
                        {
                            transactionsWithSameForeignKey.Add(transaction);
                        }
                    }

                    // Keys from KeyAttributes are already distinct, so each key is added once and
                    // its list holds every matching row.
                    if (dict.ContainsKey(keyValue))
                    {
                        List<T> value = dict[keyValue];
                        if (value == null)
                        {
                            value = new List<T>();
                        }
                        value.AddRange(transactionsWithSameForeignKey);
                    }
                    else
                    {
                        dict.Add(keyValue, transactionsWithSameForeignKey);
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Return all transactions which match the transactions Primary Key values
        /// </summary>
        public List<ADSFinVKRow> GetRowsByForeignKeys(string pZNr, string pErstellung, string pZKasseID)
        {
            // Same match as ContainsKeys, but it returns every matching row. Note that the
            // parameter order here is ZNr, Erstellung, KasseID, while ContainsKeys takes KasseID,
            // Erstellung, ZNr.
            List<ADSFinVKRow> ret = new List<ADSFinVKRow>();
            if (Rows != null)
            {
                foreach (T transaction in Rows)
                {
                    if (transaction is ADSFinVKRow transactionRow 
                        && transactionRow.Z_NR == pZNr
                        && transactionRow.Z_ERSTELLUNG == pErstellung
                        && transactionRow.Z_KASSE_ID == pZKasseID)
                    {
                        ret.Add(transaction as ADSFinVKRow);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Return all transactions which match the transactions Primary Key values
        /// </summary>
        public List<ADSFinVKRow> GetRowsByForeignKeys(ADSFinVKRow pRow)
        {
            // pRow must not be null; its key fields are read without a check.
            return GetRowsByForeignKeys(pRow.Z_NR, pRow.Z_ERSTELLUNG, pRow.Z_KASSE_ID);
        }





    }
}
