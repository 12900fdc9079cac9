/*
 * Function classification values numbered 0 to 30: fifteen plain groups at 0 to 14, All at 15,
 * then fifteen prefixed names at 16 to 30.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum FunctionClassificationType
    {
        Navigation,
        PaymentType,
        Information,
        Change,
        Discount,
        Cancel,
        KeyboardLevelShift,
        PriceLevelShift,
        Lists,
        PayInOut,
        Tip,
         Currency,
        DirectBooking,
        Other,
        TableFunction,
        All,
        FunctionClassificationTypes_ArticlePriceSwitches,
        FunctionClassificationTypes_Clerk,
        FunctionClassificationTypes_Currency,
        FunctionClassificationTypes_ECRAssigned,
        FunctionClassificationTypes_ECRAssigned_2,
        FunctionClassificationTypes_FixedKeys,
        FunctionClassificationTypes_FreeFunctions,
        FunctionClassificationTypes_Functions,
        FunctionClassificationTypes_FunctionsWithoutReports,
        /// <summary>
        /// FunctionClassificationTypes_None is 25, not 0; the default value is Navigation.
        /// </summary>
        FunctionClassificationTypes_None,
        FunctionClassificationTypes_PayInPayOut,
        FunctionClassificationTypes_Payment,
        FunctionClassificationTypes_PriceInput,
        FunctionClassificationTypes_RevokeFunctions,
        FunctionClassificationTypes_Tip
    }
}
