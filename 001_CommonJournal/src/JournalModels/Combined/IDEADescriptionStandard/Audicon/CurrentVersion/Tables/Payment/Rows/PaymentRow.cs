using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Payment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows
{
    /// <summary>
    /// One payment method of a closing. Z_KASSE_ID and Z_NR link it to the register and the
    /// closing.
    /// </summary>
    public class PaymentRow : AIDEADescriptionRow
    {
        #region [ Constructors ]

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public PaymentRow(AIDEADescriptionTable pOwner)
            : base(pOwner)
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// The name of the pay-method (e.g. "Bar", "ZVT", "Kreditkarte", ...).
        /// </summary>
        public string ZAHLART_NAME
        {
            get;
            set;
        }

        /// <summary>
        /// The type of the pay-method.
        /// </summary>
        public ZahlartTyp ZAHLART_TYP
        {
            // An enum, serialized by ServiceStack as its name.
            get;
            set;
        }

        /// <summary>
        /// This value uniquely identifies an Kasse.
        /// </summary>
        public string Z_KASSE_ID
        {
            get;
            set;
        }

        /// <summary>
        /// This number identifies a "Z-Bon". On this Z-Bon all Z_NR today are put together.
        /// </summary>
        public string Z_NR
        {
            // Declared as string here, while the other rows use a number. Values compared across
            // tables need converting.
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    ///     Liste von Zahlungsmitteln
    /// </summary>
    public class PaymentRows : List<PaymentRow>
    {
    }
}
