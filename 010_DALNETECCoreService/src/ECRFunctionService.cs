/*
 * Attaches display metadata (classification, colour brush, icon path and description text) to
 * function DTOs by looking up each function's name in four fixed in-memory tables. The name
 * selects a classification, that classification selects a brush, and the same name separately
 * selects an icon path and a description. Both overloads funnel into the name lookup, which builds
 * a fresh metadata object per call; the single-DTO overload then stores it on the DTO in place.
 * The tables are filled once at construction and only read afterwards, so all calls on one
 * instance share the same brush objects.
 */
#region

using System;
using System.Collections.Generic;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.System.Functions;
using DALNETEC_Core.Service.ServiceContract;
using System.Windows.Media;
using MiriRex.Helper;
using MiriRex.Enum.SoftwareSwitches;
#endregion

namespace DALNETEC_Core.Service
{
    /// <summary>
    /// Holds no state besides the four read-only lookup tables, and no method writes to them after
    /// construction. Because the tables are instance fields rather than static, each new instance
    /// builds its own dictionaries and its own brush objects, so brushes from two instances are
    /// never the same object. Construction throws ArgumentException if any table initializer
    /// repeats a key, since a collection initializer calls Dictionary.Add for every entry; adding a
    /// name that is already present must replace the existing line, not add a second one.
    /// </summary>
    public class ECRFunctionService : IECRFunctionService
    {
        #region Methods

        /// <summary>
        /// Builds a new metadata object for one function name. The three lookups are independent,
        /// so a name can be found in some tables and missing from others, and it receives only the
        /// parts it is found in. Lookups use the dictionaries' default string comparer, which is
        /// exact and case-sensitive: "Function_card" matches nothing and yields only the fallback
        /// classification. A null name makes the first ContainsKey throw ArgumentNullException. An
        /// unknown name does not throw; it returns a metadata object carrying the fallback
        /// classification and nothing else set by this method.
        /// </summary>
        public FunctionMetaDataDTO GetFunctionMetadataByFunctionName(string pFunctionName)
        {

            // This starting classification is the fallback for names absent from the type table.
            // For example, "Function_EJView" has a description but no type entry, so it comes back
            // as ECRAssigned with its description and no colour assigned here. "Function_EAN" is
            // listed as ECRAssigned in the type table, so it also gets the dark gray brush. Two
            // functions can therefore report the same classification and still differ in whether a
            // colour was set, so a caller cannot infer the presence of a colour from the
            // classification alone.
            FunctionMetaDataDTO metaData = new FunctionMetaDataDTO()
            {
                FunctionClassificationType = FunctionClassificationType.FunctionClassificationTypes_ECRAssigned
            };

            // Classification and colour are set together, and only inside this branch. Color is
            // therefore assigned only for names present in the type table; any other name keeps
            // whatever Color a new metadata object starts with.
            if (mNameToTypeMapping.ContainsKey(pFunctionName))
            {
                // The name table decides the classification. For example, "Function_Card" maps to
                // Payment, "Function_PickUp" maps to PayInPayOut and "Function_x/time" maps to
                // PriceInput. The stored value overwrites the fallback set at construction, even
                // when both are ECRAssigned.
                metaData.FunctionClassificationType = mNameToTypeMapping[pFunctionName];
                // This is a plain indexer lookup with no ContainsKey guard. It relies on every
                // classification used in the name table having an entry in the colour table, which
                // holds for all current entries. A classification added to the name table without
                // a colour entry would make this line throw KeyNotFoundException for every
                // function of that classification. Continuing the example, Payment yields the gold
                // brush and PayInPayOut the aquamarine brush. The same brush object is handed out
                // for every function of one classification, so changing a brush through one result
                // changes it for all of them.
                metaData.Color = mTypeToColorMapping[metaData.FunctionClassificationType];
            }

            // The icon lookup ignores the classification. "Function_NoFunction",
            // "Function_RA_Loan", "Function_PO_Pickup" and "Function_PickUp" are in the type table
            // but not in the icon table, so they come back with a classification and a colour but
            // no icon path set here.
            if (mNameToIconMapping.ContainsKey(pFunctionName))
            {
                // Every value in the icon table is the same resource URI, so the icon path does
                // not currently tell one function from another. Giving a function its own image
                // means editing only that function's entry; neither this method nor the other
                // tables need to change.
                metaData.IconPath = mNameToIconMapping[pFunctionName];
            }

            // The description lookup is also independent of the other two. "Function_RA_Loan",
            // "Function_PO_Pickup" and "Function_PickUp" have no description entry.
            // "Function_EJView" has a description but neither a type nor an icon entry, so it is
            // the only name that reaches this line without having matched either earlier branch.
            if(mNameToDescriptionMapping.ContainsKey(pFunctionName))
            {
                // The description is copied exactly as stored, German text included. No
                // translation, trimming or formatting happens here, so any change to the wording
                // shown to users is made in the description table.
                metaData.Description = mNameToDescriptionMapping[pFunctionName];
            }

            // Each call returns a newly created object, never one shared with earlier calls, so a
            // caller may modify the returned metadata without affecting later lookups. The
            // exception is the Color brush, which is the same object for every function of a
            // classification.
            return metaData;

        }

        /// <summary>
        /// Fills in metadata for each DTO in the list by delegating to the single-DTO overload, and
        /// returns the same list instance it was given, not a copy. The order and count of the list
        /// are unchanged, and an empty list is returned untouched. A null list throws
        /// NullReferenceException at Count, and a null element throws when the single overload
        /// reads its FunctionName. If an exception occurs part way through, earlier elements keep
        /// their new metadata and later ones are left as they were.
        /// </summary>
        public List<FunctionDTO> GetFunctionMetadata(List<FunctionDTO> pFunctions)
        {
            // Count is read again on every pass, and each index from 0 to Count - 1 is visited
            // once, in order. An index loop is used so that each slot can be written back by
            // position.
            for (int i = 0; i < pFunctions.Count; i++)
            {
                // The single overload returns the same DTO object it received, so this assignment
                // stores the same reference back into its slot. The visible change is the replaced
                // FunctionMetadata on that DTO, which any other holder of the DTO also sees.
                pFunctions[i] = GetFunctionMetadata(pFunctions[i]);
            }

            // Callers holding the original list reference already see every update, so this return
            // value is that same reference and can be ignored.
            return pFunctions;

        }

        /// <summary>
        /// Mutates the given DTO in place. Any FunctionMetadata it already had is replaced, not
        /// merged, so colour, icon or description values set on it by hand are lost. Calling it
        /// twice gives equal values but a different metadata object each time. A null DTO throws
        /// NullReferenceException, and a null FunctionName throws ArgumentNullException from the
        /// name lookup.
        /// </summary>
        public FunctionDTO GetFunctionMetadata(FunctionDTO pFunction)
        {
            // FunctionName is the only property of the DTO read here; no other DTO property
            // influences which metadata is produced.
            pFunction.FunctionMetadata = GetFunctionMetadataByFunctionName(pFunction.FunctionName);
            // Returns the same object that was passed in, which is what lets the list overload
            // write the result back into the slot it came from.
            return pFunction;
        }

        #endregion

        #region fields

        /// <summary>
        /// This classification table decides which names receive a classification and a colour.
        /// Payment covers Function_Check, Function_Card, Function_Coupon, Function_Credit1 to
        /// Function_Credit5 and Function_NoSale. ECRAssigned_2 covers Function_TableSplit,
        /// Function_TableGather, Function_TableChange, Function_ClerkTableChange,
        /// Function_TableNumber_NewBalance and Function_ChangePaymentTypeForTableInvoice. Several
        /// keys, including Function_NoFunction and Function_EAN, map explicitly to ECRAssigned, the
        /// same value used as the fallback. The key "Function_x/time" must be matched literally,
        /// slash included. Keys must be unique, and every value used here needs an entry in the
        /// colour table.
        /// </summary>
        private readonly Dictionary<String, FunctionClassificationType> mNameToTypeMapping = new Dictionary
            <String, FunctionClassificationType>
        {
            {"Function_NoFunction", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_ClerkNumber", FunctionClassificationType.FunctionClassificationTypes_Clerk},
            {"Function_NoSale", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Check", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Card", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Coupon", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Credit1", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Credit2", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Credit3", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Credit4", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Credit5", FunctionClassificationType.FunctionClassificationTypes_Payment},
            {"Function_Currency", FunctionClassificationType.FunctionClassificationTypes_Currency},
            {"Function_Offert", FunctionClassificationType.FunctionClassificationTypes_FreeFunctions},
            {"Function_Tip", FunctionClassificationType.FunctionClassificationTypes_Tip},
            {"Function_Payin", FunctionClassificationType.FunctionClassificationTypes_PayInPayOut},
            {"Function_Payout", FunctionClassificationType.FunctionClassificationTypes_PayInPayOut},
            {"Function_Loan", FunctionClassificationType.FunctionClassificationTypes_PayInPayOut},
            {"Function_RA_Loan", FunctionClassificationType.FunctionClassificationTypes_PayInPayOut},
            {"Function_PO_Pickup", FunctionClassificationType.FunctionClassificationTypes_PayInPayOut},
            {"Function_PickUp", FunctionClassificationType.FunctionClassificationTypes_PayInPayOut},
            {"Function_Percent1", FunctionClassificationType.FunctionClassificationTypes_FreeFunctions},
            {"Function_Percent2", FunctionClassificationType.FunctionClassificationTypes_FreeFunctions},
            {"Function_PlusMinus1", FunctionClassificationType.FunctionClassificationTypes_FreeFunctions},
            {"Function_PlusMinus2", FunctionClassificationType.FunctionClassificationTypes_FreeFunctions},
            {"Function_InstantCancel", FunctionClassificationType.FunctionClassificationTypes_RevokeFunctions},
            {"Function_Cancel", FunctionClassificationType.FunctionClassificationTypes_RevokeFunctions},
            {"Function_ReceiptCancel", FunctionClassificationType.FunctionClassificationTypes_RevokeFunctions},
            {"Function_Return", FunctionClassificationType.FunctionClassificationTypes_RevokeFunctions},
            {"Function_DepartmentShift", FunctionClassificationType.FunctionClassificationTypes_FunctionsWithoutReports},
            {"Function_DepartmentFixedKey", FunctionClassificationType.FunctionClassificationTypes_FixedKeys},
            {"Function_PluFixedKey", FunctionClassificationType.FunctionClassificationTypes_FixedKeys},
            {"Function_PluKey", FunctionClassificationType.FunctionClassificationTypes_FixedKeys},
            {"Function_Price", FunctionClassificationType.FunctionClassificationTypes_PriceInput},
            {"Function_PluLevel1", FunctionClassificationType.FunctionClassificationTypes_FunctionsWithoutReports},
            {"Function_PluLevel2", FunctionClassificationType.FunctionClassificationTypes_FunctionsWithoutReports},
            {"Function_PluLevel3", FunctionClassificationType.FunctionClassificationTypes_FunctionsWithoutReports},
            {"Function_KeyLevelChange", FunctionClassificationType.FunctionClassificationTypes_FunctionsWithoutReports},
            {"Function_Price1", FunctionClassificationType.FunctionClassificationTypes_ArticlePriceSwitches},
            {"Function_Price2", FunctionClassificationType.FunctionClassificationTypes_ArticlePriceSwitches},
            {"Function_Price3", FunctionClassificationType.FunctionClassificationTypes_ArticlePriceSwitches},
            {"Function_PriceChange", FunctionClassificationType.FunctionClassificationTypes_ArticlePriceSwitches},
            {"Function_EAN", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_AddPlu", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_PriceQuery", FunctionClassificationType.FunctionClassificationTypes_PriceInput},
            {"Function_Pint1", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_Pint2", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_Pint3", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_Pint4", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_Pint5", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_PartialReceipt", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_SecondTableNumber", FunctionClassificationType.FunctionClassificationTypes_Clerk},
            {"Function_NewBalance", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_CancelAfterBalance", FunctionClassificationType.FunctionClassificationTypes_RevokeFunctions},
            {"Function_PartialInvoice", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_TableSplit", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned_2},
            {"Function_TableGather", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned_2},
            {"Function_TableChange", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned_2},
            {"Function_ClerkTableChange", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned_2},
            {"Function_TableNumber_NewBalance", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned_2},
            {"Function_Pub", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_Outside", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_ExtraInvoice", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_ReceiptOnOff", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_ReceiptEntertainmentExpenses", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_ChangePaymentTypeForTableInvoice", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned_2},
            {"Function_BottleReturn", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_Memo", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_ExternalInvoicePrint", FunctionClassificationType.FunctionClassificationTypes_ECRAssigned},
            {"Function_Function1", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function2", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function3", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function4", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function5", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function6", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function7", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function8", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function9", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_Function10", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList1", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList2", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList3", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList4", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList5", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList6", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList7", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList8", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList9", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpList10", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu1", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu2", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu3", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu4", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu5", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu6", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu7", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu8", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu9", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu10", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu11", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu12", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu13", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu14", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu15", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu16", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu17", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu18", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu19", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu20", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu21", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu22", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu23", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu24", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu25", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu26", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu27", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu28", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu29", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu30", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu31", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu32", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu33", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu34", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu35", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu36", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu37", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu38", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu39", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_PopUpPlu40", FunctionClassificationType.FunctionClassificationTypes_Functions},
            {"Function_x/time", FunctionClassificationType.FunctionClassificationTypes_PriceInput},
        };

        /// <summary>
        /// This icon table maps names to WPF pack URIs that point into the running application's
        /// own resources, so a path only resolves inside that application. Every value is the same
        /// URI. Its keys are the classification table's keys minus Function_NoFunction,
        /// Function_RA_Loan, Function_PO_Pickup and Function_PickUp. A name added to the other
        /// tables but not to this one simply gets no icon path; no error is raised.
        /// </summary>
        private readonly Dictionary<String,String> mNameToIconMapping = new Dictionary<string, string>()
        {
            {"Function_ClerkNumber", @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_NoSale",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Check",       @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Card",        @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Coupon",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Credit1",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Credit2",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Credit3",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Credit4",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Credit5",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Currency" ,    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Offert" ,    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Tip",          @"pack://application:,,,/Image/FunctionIcons/dummy.jpg"},
            {"Function_Payin" ,    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },     
            {"Function_Payout",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },     
            {"Function_Loan",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Percent1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Percent2" ,    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PlusMinus1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PlusMinus2",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_InstantCancel" ,    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Cancel",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_ReceiptCancel",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Return",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_DepartmentShift",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_DepartmentFixedKey",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PluFixedKey",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PluKey",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Price",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PluLevel1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PluLevel2" ,    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PluLevel3",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_KeyLevelChange",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Price1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Price2",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Price3",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PriceChange",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_EAN",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_AddPlu",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PriceQuery",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Pint1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Pint2",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Pint3",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Pint4",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Pint5",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PartialReceipt",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_SecondTableNumber",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_NewBalance",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_CancelAfterBalance",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PartialInvoice",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_TableSplit",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_TableGather",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_TableChange",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_ClerkTableChange",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_TableNumber_NewBalance",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Pub",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Outside",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_ExtraInvoice",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_ReceiptOnOff",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_ReceiptEntertainmentExpenses",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_ChangePaymentTypeForTableInvoice",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_BottleReturn",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Memo",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_ExternalInvoicePrint",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function2",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function3",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function4",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function5",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function6",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function7",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function8",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function9",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_Function10",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList2",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList3",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList4",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList5",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList6",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList7",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList8",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList9",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpList10",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu1",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu2",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu3",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu4",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu5",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu6",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu7",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu8",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu9",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu10",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu11",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu12",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu13",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu14",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu15",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu16",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu17",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu18",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu19",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu20",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu21",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu22",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu23",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu24",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu25",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu26",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu27",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu28",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu29",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu30",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu31",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu32",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu33",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu34",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu35",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu36",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu37",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu38",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu39",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_PopUpPlu40",    @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" },
            {"Function_x/time",      @"pack://application:,,,/Image/FunctionIcons/dummy.jpg" }
        };

        /// <summary>
        /// This description table holds German user-facing text keyed by function name. It contains
        /// Function_EJView, which is in neither of the other tables, and lacks Function_RA_Loan,
        /// Function_PO_Pickup and Function_PickUp. For any N from 1 to 10, Function_FunctionN and
        /// Function_PopUpListN carry identical text, the same classification (Functions) and the
        /// same icon path. The metadata built for those two names is therefore equal in every
        /// field, and only the DTO's FunctionName tells them apart.
        /// </summary>
        private readonly Dictionary<String, String> mNameToDescriptionMapping = new Dictionary<string, string>
        {
            {"Function_NoFunction",@"Deaktiviert die Taste (keine Funktion)"},
            {"Function_ClerkNumber", @"Bediener An-und Abmeldung"},
            {"Function_NoSale", @"Öffnet die Schublade / Eingabe einer manuellen 14 stelligen Nummer"},
            {"Function_Check", @"Schließt den Bon mit einer Scheckzahlung ab"},
            {"Function_Card",  @"Schließt den Bon mit einer Kartenzahlung ab"},
            {"Function_Coupon",@"Schließt den Bon mit der Coupon-Zahlung ab"},
            {"Function_Credit1",@"Schließt den Bon mit der Kredit1-Zahlung ab"},
            {"Function_Credit2",@"Schließt den Bon mit der Kredit2-Zahlung ab"},
            {"Function_Credit3",@"Schließt den Bon mit der Kredit3-Zahlung ab" },
            {"Function_Credit4",@"Schließt den Bon mit der Kredit4-Zahlung ab" },
            {"Function_Credit5",@"Schließt den Bon mit der Kredit5-Zahlung ab" },
            {"Function_Currency",@"Funktion um Währungsumrechungen zu machen" },
            {"Function_Offert",@"Vorschalttaste Gratis (Artikel wird mit null Preis verkauft)" },
            { "Function_Tip",@"Eingabe Trinkgeld"},
            {"Function_EJView",@"Zeigt das elektronische Journal im Kassendisplay an" },
            { "Function_Payin",@"Führt eine Bareinzahlung in die Kasse durch" },     
            {"Function_Payout",@"Führt eine Barauszahlung aus der Kasse durch"  },     
            {"Function_Loan",@"Eingabe Wechselgeld" },
            { "Function_Percent1",@"Gibt einen Prozentualen Rabatt auf den Gesamtbetrag mit der Prozent 1 Funktion" },
            { "Function_Percent2",@"Gibt einen Prozentualen Rabatt auf den Gesamtbetrag mit der Prozent 2 Funktion" },
            { "Function_PlusMinus1",@"Gibt einen festen Rabatt auf den Gesamtbetrag mit der +-1 Funktion" },
            { "Function_PlusMinus2",@"Gibt einen festen Rabatt auf den Gesamtbetrag mit der +-2 Funktion" },
            { "Function_InstantCancel",@"Sofortstorno-Funktion" },
            { "Function_Cancel",@"Stornofunktion" },
            { "Function_ReceiptCancel",@"Bonstorno-Funktion" },
             {"Function_Return",@"Rücknahme Funktion" },
            {"Function_DepartmentShift",@"Führt einen Ebenenwechsel für die Warengruppentasten durch" },
            { "Function_DepartmentFixedKey",@"Buchung einer festen Warengruppe" },
            {"Function_PluFixedKey",@"Buchung eines festen Artikels" },
            { "Function_PluKey",@"Funktion um einen Artikel über die Nummerntasten zu buchen"},
            { "Function_Price",  @"Eingabe Preis für offene Artikel"},
            {"Function_PluLevel1", @"Artikelebenenwechsel auf die Ebene 1"},
            { "Function_PluLevel2",@"Artikelebenenwechsel auf die Ebene 2"},
            { "Function_PluLevel3",@"Artikelebenenwechsel auf die Ebene 3"},
            {"Function_KeyLevelChange", @"Allgemeiner Tastaturebenen-Wechsel" },
            {"Function_Price1",@"Wechselt die Preisebene auf Ebene 1" },
            {"Function_Price2",@"Wechselt die Preisebene auf Ebene 2"},
            { "Function_Price3",@"Wechselt die Preisebene auf Ebene 3"},
            {"Function_PriceChange", @"Preisebene-Wechsel 1-3 auf Tastendruck"},
            {"Function_EAN"    ,@"Eingabe Preiscode manuell" },
            { "Function_AddPlu",@"Anlegen neuer Artikel im Registriemodus"},
            { "Function_PriceQuery",@"Führt eine Preisanfrage für einen Artikel durch" },
            { "Function_Pint1",@"Halbe-Mengen-Funktion 1"},
            { "Function_Pint2",@"Halbe-Mengen-Funktion 2"},
            { "Function_Pint3",@"Halbe-Mengen-Funktion 3"},
            { "Function_Pint4",@"Halbe-Mengen-Funktion 4"},
            { "Function_Pint5",@"Halbe-Mengen-Funktion 5"},
            { "Function_PartialReceipt",@"Berechnet eine Zwischensumme im laufenden Vorgang"},
            { "Function_SecondTableNumber",@"Eingabe einer zweiten manuellen Tischnummer"},
            {"Function_NewBalance", @"Speichert den offenen Tisch mit Saldo ab"},
            {"Function_CancelAfterBalance",@"Artikel im offenen Tisch stornieren"},
            {"Function_PartialInvoice",@"Ausdruck einer Zwischenrechnung" },
            { "Function_TableSplit",@"Führt eine Tischtrennung durch"},
            { "Function_TableGather",@"Führt mehrere Tische zusammen" },
            { "Function_TableChange",@"Ändert den Tisch" },
            { "Function_ClerkTableChange",@"Bediener-Tischwechsel"},
            {"Function_TableNumber_NewBalance", @"Öffnen und schließen eines Tischspeichers" },
            { "Function_Pub",@"Tischzwang aufheben" },
            { "Function_Outside", @"Ausser Haus Verkauf" },
            {"Function_ExtraInvoice", @"Druckt eine extra Rechnung" },
            {"Function_ReceiptOnOff",@"Stellt den internen Bondrucker an oder aus" },
            {"Function_ReceiptEntertainmentExpenses",@"Druckt einene Bewirtungsbeleg" },
            { "Function_ChangePaymentTypeForTableInvoice", @"ändert die Zahlart für eine Tischrechnung"},
            { "Function_BottleReturn", @"Startet das Pfandrückgabeprogramm" },
            { "Function_Memo",@"Notizfunktion" },
            { "Function_ExternalInvoicePrint",@"Druckt die Rechnung auf einen externen Drucker" },
            { "Function_Function1",@"Ruft eine Aufklappliste (Aufklappliste 1) für Funktionen auf" },
            {"Function_Function2", @"Ruft eine Aufklappliste (Aufklappliste 2) für Funktionen auf" },
            { "Function_Function3",@"Ruft eine Aufklappliste (Aufklappliste 3) für Funktionen auf" },
            { "Function_Function4",@"Ruft eine Aufklappliste (Aufklappliste 4) für Funktionen auf" },
            { "Function_Function5",@"Ruft eine Aufklappliste (Aufklappliste 5) für Funktionen auf" },
            { "Function_Function6",@"Ruft eine Aufklappliste (Aufklappliste 6) für Funktionen auf" },
            { "Function_Function7",@"Ruft eine Aufklappliste (Aufklappliste 7) für Funktionen auf" },
            { "Function_Function8",@"Ruft eine Aufklappliste (Aufklappliste 8) für Funktionen auf" },
            { "Function_Function9",@"Ruft eine Aufklappliste (Aufklappliste 9) für Funktionen auf" },
            { "Function_Function10",@"Ruft eine Aufklappliste (Aufklappliste 10) für Funktionen auf" },
            {"Function_PopUpList1", @"Ruft eine Aufklappliste (Aufklappliste 1) für Funktionen auf" },
            { "Function_PopUpList2",@"Ruft eine Aufklappliste (Aufklappliste 2) für Funktionen auf" },
            { "Function_PopUpList3",@"Ruft eine Aufklappliste (Aufklappliste 3) für Funktionen auf" },
            { "Function_PopUpList4",@"Ruft eine Aufklappliste (Aufklappliste 4) für Funktionen auf" },
            { "Function_PopUpList5",@"Ruft eine Aufklappliste (Aufklappliste 5) für Funktionen auf" },
            { "Function_PopUpList6",@"Ruft eine Aufklappliste (Aufklappliste 6) für Funktionen auf" },
            { "Function_PopUpList7",@"Ruft eine Aufklappliste (Aufklappliste 7) für Funktionen auf" },
            { "Function_PopUpList8",@"Ruft eine Aufklappliste (Aufklappliste 8) für Funktionen auf" },
            { "Function_PopUpList9",@"Ruft eine Aufklappliste (Aufklappliste 9) für Funktionen auf" },
            { "Function_PopUpList10",@"Ruft eine Aufklappliste (Aufklappliste 10) für Funktionen auf" },
            { "Function_PopUpPlu1",@"Ruft eine Aufklappliste (Aufklappliste 1) für Artikel auf" },
            {"Function_PopUpPlu2", @"Ruft eine Aufklappliste (Aufklappliste 2) für Artikel auf" },
            { "Function_PopUpPlu3",@"Ruft eine Aufklappliste (Aufklappliste 3) für Artikel auf" },
            { "Function_PopUpPlu4",@"Ruft eine Aufklappliste (Aufklappliste 4) für Artikel auf" },
            { "Function_PopUpPlu5",@"Ruft eine Aufklappliste (Aufklappliste 5) für Artikel auf" },
            { "Function_PopUpPlu6",@"Ruft eine Aufklappliste (Aufklappliste 6) für Artikel auf" },
            { "Function_PopUpPlu7",@"Ruft eine Aufklappliste (Aufklappliste 7) für Artikel auf" },
            { "Function_PopUpPlu8",@"Ruft eine Aufklappliste (Aufklappliste 8) für Artikel auf" },
            { "Function_PopUpPlu9",@"Ruft eine Aufklappliste (Aufklappliste 9) für Artikel auf" },
            {"Function_PopUpPlu10", @"Ruft eine Aufklappliste (Aufklappliste 10) für Artikel auf" },
            { "Function_PopUpPlu11",@"Ruft eine Aufklappliste (Aufklappliste 11) für Artikel auf" },
            { "Function_PopUpPlu12",@"Ruft eine Aufklappliste (Aufklappliste 12) für Artikel auf" },
            { "Function_PopUpPlu13",@"Ruft eine Aufklappliste (Aufklappliste 13) für Artikel auf" },
            { "Function_PopUpPlu14",@"Ruft eine Aufklappliste (Aufklappliste 14) für Artikel auf" },
            { "Function_PopUpPlu15",@"Ruft eine Aufklappliste (Aufklappliste 15) für Artikel auf" },
            {"Function_PopUpPlu16", @"Ruft eine Aufklappliste (Aufklappliste 16) für Artikel auf" },
            { "Function_PopUpPlu17",@"Ruft eine Aufklappliste (Aufklappliste 17) für Artikel auf" },
            { "Function_PopUpPlu18",@"Ruft eine Aufklappliste (Aufklappliste 18) für Artikel auf" },
            {"Function_PopUpPlu19", @"Ruft eine Aufklappliste (Aufklappliste 19) für Artikel auf" },
            { "Function_PopUpPlu20",@"Ruft eine Aufklappliste (Aufklappliste 20) für Artikel auf" },
            { "Function_PopUpPlu21",@"Ruft eine Aufklappliste (Aufklappliste 21) für Artikel auf" },
            {"Function_PopUpPlu22", @"Ruft eine Aufklappliste (Aufklappliste 22) für Artikel auf" },
            {"Function_PopUpPlu23", @"Ruft eine Aufklappliste (Aufklappliste 23) für Artikel auf" },
            { "Function_PopUpPlu24",@"Ruft eine Aufklappliste (Aufklappliste 24) für Artikel auf" },
            { "Function_PopUpPlu25",@"Ruft eine Aufklappliste (Aufklappliste 25) für Artikel auf" },
            { "Function_PopUpPlu26",@"Ruft eine Aufklappliste (Aufklappliste 26) für Artikel auf" },
            { "Function_PopUpPlu27",@"Ruft eine Aufklappliste (Aufklappliste 27) für Artikel auf" },
            { "Function_PopUpPlu28",@"Ruft eine Aufklappliste (Aufklappliste 28) für Artikel auf" },
            { "Function_PopUpPlu29",@"Ruft eine Aufklappliste (Aufklappliste 29) für Artikel auf" },
            {"Function_PopUpPlu30", @"Ruft eine Aufklappliste (Aufklappliste 30) für Artikel auf" },
            { "Function_PopUpPlu31",@"Ruft eine Aufklappliste (Aufklappliste 31) für Artikel auf" },
            { "Function_PopUpPlu32",@"Ruft eine Aufklappliste (Aufklappliste 32) für Artikel auf" },
            { "Function_PopUpPlu33",@"Ruft eine Aufklappliste (Aufklappliste 33) für Artikel auf" },
            { "Function_PopUpPlu34",@"Ruft eine Aufklappliste (Aufklappliste 34) für Artikel auf" },
            { "Function_PopUpPlu35",@"Ruft eine Aufklappliste (Aufklappliste 35) für Artikel auf" },
            {"Function_PopUpPlu36", @"Ruft eine Aufklappliste (Aufklappliste 36) für Artikel auf" },
            { "Function_PopUpPlu37",@"Ruft eine Aufklappliste (Aufklappliste 37) für Artikel auf" },
            { "Function_PopUpPlu38",@"Ruft eine Aufklappliste (Aufklappliste 38) für Artikel auf" },
            {"Function_PopUpPlu39", @"Ruft eine Aufklappliste (Aufklappliste 39) für Artikel auf" },
            { "Function_PopUpPlu40",@"Ruft eine Aufklappliste (Aufklappliste 40) für Artikel auf" },
            { "Function_x/time",@"Multiplikation und Anzeige der aktuelle Uhrzeit"}
        };

        /// <summary>
        /// This colour table holds one brush per classification, created once when the service is
        /// constructed. It covers every classification the name table uses, plus None, so the
        /// indexer in GetFunctionMetadataByFunctionName cannot miss with the current data. The
        /// brushes are not frozen, so as WPF objects they belong to the thread that constructed the
        /// service; using them from another thread needs that thread's dispatcher. Because each
        /// brush is shared by all functions of its classification, changing one would recolour
        /// every function of that classification in every metadata object already returned.
        /// </summary>
        private readonly Dictionary<FunctionClassificationType, SolidColorBrush> mTypeToColorMapping = new Dictionary
            <FunctionClassificationType,SolidColorBrush>
        {
            {FunctionClassificationType.FunctionClassificationTypes_Clerk,new SolidColorBrush(Colors.GreenYellow)},
            {FunctionClassificationType.FunctionClassificationTypes_RevokeFunctions,new SolidColorBrush(Colors.OrangeRed)},
            {FunctionClassificationType.FunctionClassificationTypes_Currency,new SolidColorBrush(Colors.YellowGreen)},
            {FunctionClassificationType.FunctionClassificationTypes_FixedKeys,new SolidColorBrush(Colors.LightSlateGray)},
            {FunctionClassificationType.FunctionClassificationTypes_FreeFunctions,new SolidColorBrush(Colors.DarkKhaki)},
            {FunctionClassificationType.FunctionClassificationTypes_PriceInput,new SolidColorBrush(Colors.DarkOrchid)},
            {FunctionClassificationType.FunctionClassificationTypes_FunctionsWithoutReports,new SolidColorBrush(Colors.DarkTurquoise)},
            {FunctionClassificationType.FunctionClassificationTypes_Functions,new SolidColorBrush(Colors.DodgerBlue)},
            {FunctionClassificationType.FunctionClassificationTypes_None,new SolidColorBrush(Colors.White)},
            {FunctionClassificationType.FunctionClassificationTypes_ECRAssigned,new SolidColorBrush(Colors.DarkGray)},
            {FunctionClassificationType.FunctionClassificationTypes_PayInPayOut,new SolidColorBrush(Colors.Aquamarine)},
            {FunctionClassificationType.FunctionClassificationTypes_Payment,new SolidColorBrush(Colors.Gold)},
            {FunctionClassificationType.FunctionClassificationTypes_ArticlePriceSwitches,new SolidColorBrush(Colors.Fuchsia)},
            {FunctionClassificationType.FunctionClassificationTypes_ECRAssigned_2,new SolidColorBrush(Colors.Gainsboro)},
            {FunctionClassificationType.FunctionClassificationTypes_Tip,new SolidColorBrush(Colors.LightSalmon)},
        };

        #endregion
    }
}
