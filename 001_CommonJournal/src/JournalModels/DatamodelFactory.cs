using System.Collections.Generic;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels
{
    /// <summary>
    /// Describes the known data models: name, scheme version and author. Models and
    /// converters ask for their metadata here; an empty version gives the model's current one.
    /// </summary>
    public static class DatamodelFactory
    {
        // Current scheme version per model: the version each model class passes to its base.
        private static readonly Dictionary<FiscalDataModel, string> CurrentVersions = new Dictionary<FiscalDataModel, string>
        {
            { FiscalDataModel.IDEA, "2.0.4" },
            { FiscalDataModel.IXNOVIK, "1.0.0" },
            { FiscalDataModel.EJALL, "1.0.0" },
            { FiscalDataModel.StandardJournal, "0.1.0" },
            { FiscalDataModel.Taxonomie, "1.0.0" },
            { FiscalDataModel.AKO, "1.0.5" },
            { FiscalDataModel.BSITar, "1.0.0" },
            { FiscalDataModel.DSFinVK, "2.0.0" },
            { FiscalDataModel.SwissbitTSE, "1.0.0" },
            { FiscalDataModel.SecurityStandardJournal, "1.0.0" },
            { FiscalDataModel.AudiconAKODK, "1.0.5" },
            { FiscalDataModel.Insika, "1.0.0" },
            { FiscalDataModel.InsikaDebug, "1.0.0" },
            { FiscalDataModel.Sam4POSJournal, "0.0.1" },
        };

        // Other names of the models above, as the DALNETEC parts ask for them.
        private static readonly Dictionary<FiscalDataModel, FiscalDataModel> OtherNames = new Dictionary<FiscalDataModel, FiscalDataModel>
        {
            { FiscalDataModel.DataModel4, FiscalDataModel.StandardJournal },
            { FiscalDataModel.MDMGSECRJournal, FiscalDataModel.DSFinVK },
            { FiscalDataModel.EAM, FiscalDataModel.EJALL },
            { FiscalDataModel.UserPasswords, FiscalDataModel.IXNOVIK },
        };

        /// <summary>
        /// The model that another name stands for; any other value is returned as it is.
        /// </summary>
        public static FiscalDataModel ModelOf(FiscalDataModel pName)
        {
            FiscalDataModel model;
            return OtherNames.TryGetValue(pName, out model) ? model : pName;
        }

        private static Manufacturer GetAuthor(FiscalDataModel pModel)
        {
            switch (pModel)
            {
                case FiscalDataModel.EJALL: return Manufacturer.Sam4s;
                case FiscalDataModel.IXNOVIK: return Manufacturer.Sampos;
                case FiscalDataModel.SwissbitTSE: return Manufacturer.Swissbit;
                case FiscalDataModel.DSFinVK: return Manufacturer.DFKA;
                case FiscalDataModel.IDEA: return Manufacturer.FinancialAuthorities;
                case FiscalDataModel.AKO:
                case FiscalDataModel.AudiconAKODK: return Manufacturer.Audicon;
                default: return Manufacturer.Unknown;
            }
        }

        /// <summary>
        /// A fresh metadata object per call, so a model may change its flags without touching
        /// others; another name gives the metadata of its model. Null for Unknown.
        /// </summary>
        public static JournalDataModelMetadata GetMetadataByType(FiscalDataModel pModel, string pVersion = "")
        {
            string current;
            pModel = ModelOf(pModel);
            if (!CurrentVersions.TryGetValue(pModel, out current))
            {
                return null;
            }
            return new JournalDataModelMetadata
            {
                Name = pModel,
                Version = new SoftwareVersionNumber(string.IsNullOrEmpty(pVersion) ? current : pVersion),
                Author = GetAuthor(pModel)
            };
        }

        /// <summary>
        /// The current version of every known model.
        /// </summary>
        public static JournalModelMetadataList GetAllMetadata()
        {
            var ret = new JournalModelMetadataList();
            foreach (var model in CurrentVersions.Keys)
            {
                ret.Add(GetMetadataByType(model));
            }
            return ret;
        }
    }
}
