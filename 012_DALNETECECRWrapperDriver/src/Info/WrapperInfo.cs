/*
 * Holds which register models and firmware versions the wrapper supports, as two settable
 * properties with no defaults.
 */
using Common_Journal.General.Enumerals;
using MiriRex.Enum;
using MiriRex.Helper;
using Helper_Versioning.DataTypes;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace DALNETEC_ECRWrapper.Driver.Info 
{
    public class WrapperInfo 
    {        
        public List<ECRModel> SupportedModels { get;set; }
        public SoftwareVersionNumberList SupportedFirmwareVersions { get; set; }
    }
}
