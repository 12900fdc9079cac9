using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.JournalTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TseTransaction.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Kopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows;
using System.Linq;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General
{
    /// <summary>
    /// Containes flags for all GDPDU tables, which are tolerated in the optinional Audicon Standard.
    /// </summary>
    public enum AudiconTableNames
    {
        /// <summary>
        /// Trading Day closing table
        /// </summary>
        CashpointClosing,

        /// <summary>
        /// Proforma invoice table
        /// </summary>
        pa,

        /// <summary>
        /// Tax/VAT(Value-Added-Tax) table
        /// </summary>
        vat,

        /// <summary>
        /// Rows made by slave cashregister (Cashpoints) (all transaction types: Proforma, invoice)
        /// </summary>
        slaves,

        /// <summary>
        /// Payment table
        /// </summary>
        payment,

        /// <summary>
        /// SubItem or some how device identification information table
        /// </summary>
        subitems,

        /// <summary>
        /// Location  of the cashregister table
        /// </summary>
        locations,

        /// <summary>
        /// Payment meta data (like, Credit Card data)
        /// </summary>
        datapayment,

        /// <summary>
        /// Item amounts (Base-, Extra-amount, Discount)
        /// </summary>
        itemamounts,

        /// <summary>
        /// Root cashregister meta data
        /// </summary>
        cashregister,

        /// <summary>
        /// Business cases meta data
        /// </summary>
        businesscases,

        /// <summary>
        /// External delivery numbers table.
        /// </summary>
        external_delivery_numbers,

        /// <summary>
        /// Containes the number of cash per currency from the cashdrawer (INCORRECT NAMED, it only holds local currency data!)
        /// </summary>
        cash_per_currency,

        /// <summary>
        /// Fiscal location groups
        /// </summary>
        alocation_groups,

        /// <summary>
        /// Containes Z Line JSON in old style
        /// </summary>
        lines,

        /// <summary>
        /// Containes Z-Line tax information
        /// </summary>
        lines_vat,

        /// <summary>
        /// TSE Transaction data in Json format
        /// </summary>
        transactions,

        /// <summary>
        /// Defined tax rates
        /// </summary>
        vat_definitions,

        /// <summary>
        /// Receipt tax information, variable lenght, three columns for old dutch taxrates
        /// </summary>
        transactions_vat

    }
}
