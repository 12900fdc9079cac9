/*
 * Base for every table of a data model: it keeps the owning model, a table name and a description,
 * and declares the counting, column, date and serialisation members each table must supply.
 * WriteCSV runs the export in a fixed order: semicolon delimiters first, then the subclass's CSV
 * text, then a file named from the owner's model name and the table name. RemoveFirstLine is a
 * helper for subclasses that need to strip a header line from serialised text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Common_Journal.General.StatusReporting;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.General
{
    /// <summary>
    /// Abstract class for IDEADescriptionStandard-Tables. Each table is a csv-file containing alle columns of the table
    /// </summary>
    public abstract class AIDEADescriptionTable : AStatusReportingComponent
    {
        public AIDEADescriptionModel Owner { get; set; }
        public string TableName { get; set; }
        public string Description { get; set; }

        public virtual AIDEADescriptionRowList Rows { get; set; }

        protected AIDEADescriptionTable(string pName, string pDescription, AIDEADescriptionModel pOwner)
        {
            Owner = pOwner;
            TableName = pName;
            Description = pDescription;
        }

        /// <summary>
        /// Removes every occurrence of the first line plus its newline, not only the first one: for
        /// "a;b\nx\na;b\n" the result is "x\n". Text without '\n' comes back unchanged, because
        /// lines[0] + '\n' then never occurs in it.
        /// </summary>
        protected static string RemoveFirstLine(string pCSVDataAsString)
        {
            var lines = pCSVDataAsString.Split('\n');

            if (!lines.Any())
            {
                return pCSVDataAsString;
            }
            var lineToBeReplaced = lines[0]+'\n';

            pCSVDataAsString = pCSVDataAsString.Replace(lineToBeReplaced, "");
            return pCSVDataAsString;
        }

        public abstract int GetRowCount();

        public abstract List<PropertyInfo> GetAllVisibleColumns();



        public abstract bool ColumnExists(string pName);




        /// <summary>
        /// CsvConfig holds static ServiceStack.Text settings, so the semicolons stay in force for
        /// any later CSV serialisation in the process, not just for this table.
        /// </summary>
        protected void SetCSVConfig()
        {
            CsvConfig.ItemDelimiterString = ";";
            CsvConfig.ItemSeperatorString = ";";
        }



        /// <summary>
        /// Writes the table to "&lt;dir&gt;\&lt;model&gt;_&lt;TableName&gt;.csv" and returns that
        /// file. Serialiser and file system errors reach the caller, and no file is written when
        /// serialisation fails.
        /// </summary>
        public FileInfo WriteCSV(string pDirectoryName)
        {
            SetCSVConfig();
            string data = "";
            try
            {
                data = SerializeToCSVString();
            }
            catch (Exception)
            {
                throw;
            }


            try
            {
                var fi = CreateFile(pDirectoryName);
                File.WriteAllText(fi.FullName, data);

                return fi;
            }
            catch (Exception)
            {
                throw;
            }
            
        }

        protected abstract string SerializeToCSVString();



        public abstract DateTime GetEndDate();

        public abstract DateTime GetStartDate();

        protected FileInfo CreateFile(string pDirectoryName)
        {
            string fileName = GetFilename();
            // FileInfo only describes the path, and the file itself appears when WriteAllText
            // creates or overwrites it. Example: directory out, model M and table lines give
            // out\M_lines.csv.
            FileInfo fi = new FileInfo(pDirectoryName + "\\" + fileName);
            return fi;
        }

        private string GetFilename()
        {
            return Owner.GetDataModelName() + "_" + TableName + ".csv";
        }

        public override string ToString()
        {
            // Name and description on two lines, with a space before the line break.
            string res = TableName + " \n";
            res += Description;
            return res;
        }
    }
}
