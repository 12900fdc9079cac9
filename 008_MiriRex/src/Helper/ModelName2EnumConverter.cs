using System;
using Common_Journal.General.Enumerals;

namespace MiriRex.Helper {
    /// <see cref="ECRModel"/>
    public static class ModelName2EnumConverter {
        /// <summary>
        /// Matching is by case-insensitive substring, checked in this order, so the first listed
        /// model found anywhere in the name wins. Null, empty or unknown names give ECRModel.Unknown.
        /// </summary>
        public static ECRModel Convert(string pModelNameAsString) {
            if (!String.IsNullOrEmpty(pModelNameAsString)) {
                string lModelNameAsLower = pModelNameAsString.ToLower();
                if(lModelNameAsLower.Contains("er-900"))  return ECRModel.ER900;
                if(lModelNameAsLower.Contains("nr-500")) return ECRModel.NR5x;
                if(lModelNameAsLower.Contains("nr-400")) return ECRModel.NR420;
                if(lModelNameAsLower.Contains("ecr120")) return ECRModel.ECR120;
                if(lModelNameAsLower.Contains("ecr220")) return ECRModel.ECR220;
            }
            return ECRModel.Unknown;
        }
    }
}
