/*
 * Base for DSFinVK row types: it holds the three Z keys at CsvHelper indexes 0 to 2 and parses one
 * delimited CSV line into properties. AddCSVLine splits the line, maps each field position to a
 * column through GetColumnByIndexFromMetadata and sets the property of that name, logging each
 * step instead of stopping on errors. Key text and ToString use the owner table's key attribute
 * names. Key matching and copying work on the Z fields.
 */
using System;
using CsvHelper;
using CsvHelper.Configuration.Attributes;
using CsvHelper.TypeConversion;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General
{
    public abstract class ADSFinVKRow : AIDEADescriptionRow
    {
        #region ZER

        [Index(0)]
        public string Z_KASSE_ID { get; set; }

        [Index(1)]
        public string Z_ERSTELLUNG { get; set; }

        [Index(2)]
        public string Z_NR { get; set; }

        #endregion //ZER

        #region Constructor

        protected ADSFinVKRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        #endregion //Constructor

        public override string GetKeyAttributesValuesAsString()
        {
            // Each key attribute value is followed by "|", including the last; for names POS_ZEILE
            // and BON_ID with values "3" and "17" the result is "3|17|". No owner or no key names
            // gives an empty string.
            string rResult = "";
            if ((Owner != null) && (Owner.KeyAttributeNames != null))
            {
                foreach (string keyAttributeName in Owner.KeyAttributeNames)
                {
                    string attrValue = GetPropValueByName(keyAttributeName) + "|";
                    rResult += attrValue;
                }
            }
            

            return rResult;
        }

        #region Get*

        public DateTime GetDateTime()
        {

            // Any parse failure, including a null Z_ERSTELLUNG that makes ParseExact throw,
            // returns DateTime.MinValue instead of an exception, so callers see MinValue for a
            // missing or malformed value.
            string erstellung = Z_ERSTELLUNG;
            DateTime rResult = DateTime.MinValue;
            try
            {
                rResult = DateTime.ParseExact(erstellung, DSFinVKTimeFormats.Normal, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }

            return rResult;
        }

        #endregion //Get*

        #region Contains?

        /// <summary>
        /// Parameters come in the order Z_KASSE_ID, Z_ERSTELLUNG, Z_NR, and all three are compared
        /// with ordinal string equality.
        /// </summary>
        public bool ContainsKeys(string pZKasseID, string pErstellung, string pZNr)
        {
            if (
                (this.Z_NR == pZNr)
                && (this.Z_ERSTELLUNG == pErstellung)
                && (this.Z_KASSE_ID == pZKasseID)
            )
            {
                return true;
            }

            return false;
        }
        public bool ContainsKeys(StammabschlussRow pCPCRow)
        {
            // A null pCPCRow throws NullReferenceException here.
            return this.ContainsKeys(pCPCRow.Z_KASSE_ID, pCPCRow.Z_ERSTELLUNG, pCPCRow.Z_NR);
        }


        #endregion //Contains?

        #region Set*

        public void SetCashpointClosingKeys(ADSFinVKRow pRow)
        {
            // Copies the three Z fields from pRow, so that ContainsKeys on this row then matches
            // the same values as pRow; a null pRow throws before any field changes.
            Z_ERSTELLUNG = pRow.Z_ERSTELLUNG;
            Z_NR = pRow.Z_NR;
            Z_KASSE_ID = pRow.Z_KASSE_ID;
        }

        #endregion //Set*

        #region Add*

        public override void AddCSVLine(string pCSVAsString)
        {
            if(string.IsNullOrEmpty(pCSVAsString))
            {
                return;
            }

            Type thisType = this.GetType();
            // The delimiter comes from the owner's variable-length metadata when every link in
            // that chain is present and the value is non-empty; otherwise ";" is used.
            string columnDelimiter = "";
            if (
                (this.Owner != null)
                && (this.Owner.TableMetadata != null)
                && (this.Owner.TableMetadata.VariableLength != null)
            )
            {
                columnDelimiter = this.Owner.TableMetadata.VariableLength.ColumnDelimiter;
            }
            if (string.IsNullOrEmpty(columnDelimiter))
            {
                columnDelimiter = ";";
            }


            if (thisType == typeof(TSE_Transaktionen.Row.TSETransaktionenRow))
            {
                Console.WriteLine();
            }

            // StringSplitOptions.None keeps empty fields, so positions stay aligned with the
            // columns: "a;;c" gives three fields and index 1 is empty.
            string[] stringArray = pCSVAsString.Split(new string[] { columnDelimiter }, StringSplitOptions.None);

            for (int columnIndex = 0; columnIndex < stringArray.Length; columnIndex++)
            {
                string currentValueToParse = stringArray[columnIndex];
                // Every double quote in a non-empty field is removed, not only enclosing ones;
                // empty fields are passed on unchanged.
                if (!String.IsNullOrEmpty(currentValueToParse))
                {
                    //Entferne Anführungszeichen falls vorhanden
                    currentValueToParse = currentValueToParse.Replace("\"", "");
                }
                // Mapping is by field position through GetColumnByIndexFromMetadata, not by the
                // CsvHelper Index attributes.
                VariableColumn infoColumn = this.GetColumnByIndexFromMetadata(columnIndex);
                if ((infoColumn != null))
                {
                    string infoMessage = "Try to map column to property: index: " + columnIndex + " name: " + infoColumn.Name + " value: " + currentValueToParse;
                    AddInfoToIntegrationLog(infoMessage);

                    #region Try to set value & do some common converting
                    // If SetPropertyByName throws, the error is logged and the loop continues, so
                    // one bad field leaves that property unset while later columns are still
                    // filled.
                    try
                    {
                        this.SetPropertyByName(infoColumn.Name, currentValueToParse);

                    }
                    catch (Exception e)
                    {
                        string warnMessage = "value (" + currentValueToParse + ") could not be set in " + GetType().Name + ". Exception: " + e.Message;
                        AddExceptionToIntegrationLog(warnMessage);
                    }
                    #endregion //Try to set value & do some common converting
                }
                else
                {
                    // Positions for which GetColumnByIndexFromMetadata returns no column are
                    // logged as warnings and skipped.
                    string warnMessage = "No column defined in index.xml for index: "+ columnIndex +" rowType: " + GetType().Name + " value is: " + currentValueToParse;
                    AddWarningToIntegrationLog(warnMessage);
                }
            }
        }

        #endregion //Add*

        #region Overrides of Object

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            return "" + GetKeyAttributesValuesAsString();
        }

        #endregion //Overrides of Object

    }
}
