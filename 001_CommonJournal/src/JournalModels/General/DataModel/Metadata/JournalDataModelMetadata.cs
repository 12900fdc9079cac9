/*
 * Describes one journal data model: its name, version and capabilities, the file formats it can be
 * written to and the models it can be converted into. Name and NameAsString mirror each other.
 * Only NameAsString is included in serialization, because Name is excluded from XML and
 * data-contract output. Both lists are created on first read, so callers never see null from them.
 * Transformable and Writeable are computed from how full those lists are.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.General.DataModel.Metadata
{
    [Serializable]
    public class JournalDataModelMetadata
    {
        public SoftwareVersionNumber Version { get; set; }
        private FiscalDataModel mName;
        private List<ExportDataFormat> mExport_data_format;

        /// <summary>
        /// Setting Name also writes its text form, so the two properties stay in step.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public FiscalDataModel Name
        {
            get { return mName; }
            set
            {
                NameAsString = value.ToString();
                mName = value;
            }
        }

        private string mName_as_string;
        /// <summary>
        /// Parses the text into Name. If parsing fails, the exception is swallowed, Name keeps its
        /// previous value, and the raw text is still stored.
        /// </summary>
        public string NameAsString
        {
            get { return mName_as_string; }
            set
            {
                try
                {
                    mName = (FiscalDataModel)Enum.Parse(typeof(FiscalDataModel), value);
                }

                catch (System.Exception)
                { }
                mName_as_string = value;
            }
        }

		/// <summary>
		/// The list is created empty on first read. It is excluded from serialization, so a
		/// deserialized instance starts empty and Writeable reads false.
		/// </summary>
		[IgnoreDataMember]
        [XmlIgnore]
        public List<ExportDataFormat> SupportedFileFormats
        {
            get
            {
                if (mExport_data_format == null)
                {
                    mExport_data_format = new List<ExportDataFormat>();
                }
                return mExport_data_format;
            }
            set { mExport_data_format = value; }
        }

        [IgnoreDataMember]
        [XmlIgnore]
        public List<JournalDataModelMetadata> ConvertableTo
        {
            get
            {
                if (mConvertable_to == null)
                {
                    mConvertable_to = new List<JournalDataModelMetadata>();
                }

                return mConvertable_to;
            }
            set { mConvertable_to = value; }
        }

        private List<JournalDataModelMetadata> mConvertable_to;

        public string Description { get; set; }

        public string VersionPostFix { get; set; }

        private bool mWriteable;
        private bool mTransformable;

        #region capabilities

        /// <summary>
        /// True only when ConvertableTo holds at least one entry.
        /// </summary>
        public bool Transformable
        {
            get { return ConvertableTo != null && ConvertableTo.Count > 0; }

            set { mTransformable = value; }
        }

	    public bool Readable
	    {
		    get;
		    set;
	    }

        /// <summary>
        /// True only when SupportedFileFormats holds at least one entry.
        /// </summary>
        public bool Writeable
        {
            get { return SupportedFileFormats != null && SupportedFileFormats.Count > 0; }

            set { mWriteable = value; }
        }

        public bool Validateable { get; set; }

        public bool Searchable { get; set; }

        public bool Analyzable { get; set; }

        public bool Showable { get; set; }
        #endregion

        /// <summary>
        /// Set the software version from a string. Format is M.m.p
        /// </summary>
        /// <param name="pSchemeVersion">String of the form M.m.p</param>
        /// <seealso cref="SoftwareVersionNumber"/>
        public void SetVersionByString(string pSchemeVersion)
        {
            if (string.IsNullOrEmpty(pSchemeVersion))
                throw new ArgumentNullException("pSchemeVersion");

            var vers = pSchemeVersion.Split('.');

            if (vers.Length != 3)
            {
                throw new ArgumentException("Version-format is unknown: " + pSchemeVersion);
            }

            Version = new SoftwareVersionNumber(pSchemeVersion);
        }

        /// <summary>
        /// Returns the software version as string. Output is M.m.p
        /// </summary>
        /// <returns>M.m.p</returns>
        /// <seealso cref="SoftwareVersionNumber"/>
        public string GetVersionAsString()
        {
            return Version.ToString();
        }

        /// <summary>
        /// Two instances match on Name and Version alone. Description, capabilities and lists are
        /// ignored.
        /// </summary>
        public bool Equals(JournalDataModelMetadata pOther)
        {
            if (Name != pOther.Name)
                return false;

            if (!Version.Equals(pOther.Version))
                return false;

            return true;
        }

        public override string ToString()
        {
            return NameAsString + " v " + GetVersionAsString();
        }



        /// <summary>
        /// Builds a nested listing. Each target appears on its own line, and when that target is
        /// itself transformable, "\n-&gt;" and its own listing follow. A non-transformable model
        /// gives an empty string.
        /// </summary>
        public string ConvertableToAsString()
        {
            var retVal = "";
            if (!Transformable)
                return retVal;

            foreach (var metaData in ConvertableTo)
            {
                retVal += "\n" + metaData;
                if(metaData.Transformable)
                    retVal += "\n->" + metaData.ConvertableToAsString();
            }

            return retVal;
        }
    }
}
