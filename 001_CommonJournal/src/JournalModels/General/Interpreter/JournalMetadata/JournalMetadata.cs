/*
 * Describes a journal and the data models it uses. JournalMetadata groups producers, a time span
 * and number ranges, but only NumberRanges is kept by XML or data-contract serialization.
 * JournalModelMetadataList looks up a model description by enum, optionally together with a
 * version. JournalDataModelMetadata keeps the model name both as an enum and as text, so the
 * serializable text form can be read back into the enum.
 */
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Helper_Versioning.DataTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.General.Interpreter.JournalMetadata
{
    [Serializable]
    public class JournalMetadata
    {
        [IgnoreDataMember]
        [XmlIgnore]
        public DataProducerList DataProducerInfo { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public TimeRange TimeRange { get; set; }

        public NumberRanges NumberRanges { get; set; }

        public override string ToString()
        {
            string erg = "";

            // DataProducerList.ToString puts one producer per line, so this result spans several
            // lines.
            erg += "DataProducer(s): " + DataProducerInfo;

            return erg;
        }
    }

    public class JournalModelMetadataList : List<JournalDataModelMetadata>
    {
        /// <summary>
        /// Returns the first match in list order and skips null items. It returns null when nothing
        /// matches, so callers must check the result.
        /// </summary>
        public JournalDataModelMetadata GetByEnum(FiscalDataModel pModel)
        {
            foreach (JournalDataModelMetadata metadata in this)
            {
                if ((metadata != null) &&
                    (metadata.Name == pModel))
                {
                    return metadata;
                }
            }

            return null;
        }

        /// <summary>
        /// Requires both the name and the version to match and returns the first such item in list
        /// order, or null when there is none.
        /// </summary>
        public JournalDataModelMetadata GetByEnum(FiscalDataModel pModel, SoftwareVersionNumber pVersion)
        {
            foreach (JournalDataModelMetadata metadata in this)
            {
                if ((metadata.Name == pModel) &&
                    (metadata.Version.Equals(pVersion)))
                {
                    return metadata;
                }
            }

            return null;
        }
    }

    [Serializable]
    public class JournalDataModelMetadata
    {
        public SoftwareVersionNumber Version { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public Manufacturer Author { get; set; }

        /// <summary>
        /// Name and NameAsString share this field, and each setter keeps the two in step.
        /// </summary>
        private FiscalDataModel mName;

        [IgnoreDataMember]
        [XmlIgnore]
        public FiscalDataModel Name
        {
            get { return mName; }
            set
            {
                // Setting the enum also sets the text, which parses it back into mName, and then
                // mName is assigned directly.
                NameAsString = value.ToString(); mName = value;
            }
        }

        private string mNameAsString;

        public string NameAsString
        {
            get { return mNameAsString; }
            set
            {
                // Text that is not a FiscalDataModel member is still stored, but mName keeps its
                // previous value, so Name and NameAsString can then disagree.
                try
                {
                    mName = ((FiscalDataModel)Enum.Parse(typeof(FiscalDataModel), value));
                }
                catch (Exception)
                {
                    // Do nothing
                }
                mNameAsString = value;
            }

        }

        public string Description { get; set; }
        public string VersionPostFix { get; set; }

        public bool Validateable { get; set; }
        public bool Searchable { get; set; }
        public bool Analyzable { get; set; }

        /// <summary>
        /// Only three dot-separated parts are accepted, for example "1.2.3". "1.2" throws
        /// ArgumentException and null or empty throws ArgumentNullException; in both cases Version
        /// is left unchanged.
        /// </summary>
        public void SetVersionByString(string pSchemeVersion)
        {
            if (string.IsNullOrEmpty(pSchemeVersion))
            {
                throw new ArgumentNullException("pSchemeVersion");
            }

            if (pSchemeVersion.Split('.').Length != 3)
            {
                throw new ArgumentException("Version-format is unknown: " + pSchemeVersion);
            }

            Version = new SoftwareVersionNumber(pSchemeVersion);
        }

        public string GetVersionAsString()
        {
            if (Version == null) return "";
            return Version.ToString();
        }

        /// <summary>
        /// Two descriptions are equal when their enum names and versions match; Description,
        /// VersionPostFix and the flags are ignored.
        /// </summary>
        public bool Equals(JournalDataModelMetadata pOther)
        {
            if (Name != pOther.Name)
            {
                return false;
            }
            if (!Version.Equals(pOther.Version))
            {
                return false;
            }
            return true;
        }

        public override string ToString()
        {
            return NameAsString + " v " + GetVersionAsString();
        } 
    }
}
