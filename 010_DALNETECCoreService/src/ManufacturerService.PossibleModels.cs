using System.Collections.Generic;
using MiriRex.DTO.Cashregister.ECRModel;

namespace DALNETEC_Core.Service
{
    public partial class ManufacturerService
    {
        /// <summary>
        /// The models of the catalogue from the same manufacturer as pModel (all models when pModel
        /// is null), without the unknown ones.
        /// </summary>
        public List<CashregisterModelMetadata> GetPossibleModels(CashregisterModelMetadata pModel)
        {
            var result = new List<CashregisterModelMetadata>();
            foreach (var model in GetAllModel())
            {
                if (model != null && model.Metadata != null && (pModel == null || model.Metadata.Manufacturer == pModel.Manufacturer))
                {
                    result.Add(model.Metadata);
                }
            }
            return FilterUnknown(result);
        }
    }
}
