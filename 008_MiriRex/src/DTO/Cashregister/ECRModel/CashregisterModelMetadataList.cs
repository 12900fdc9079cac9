/*
 * A plain list of CashregisterModelMetadata entries with no members of its own; all behaviour,
 * including Remove and Contains, comes from List<T>.
 */
using System.Collections.Generic;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.KeyboardType;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.ExternalTools;
using MiriRex.DTO.Configuration.Metadata;
using Helper_Versioning.DataTypes;
using MiriRex.DTO.Cashregister.Images;

namespace MiriRex.DTO.Cashregister.ECRModel
{
    public class CashregisterModelMetadataList : List<CashregisterModelMetadata>
    {

    }
}
