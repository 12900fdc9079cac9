/*
 * Abstract barcode data shared by both subclasses: owning PLU ID, check digit, number without the
 * check digit, and text form.
 */
namespace Common_Journal.Helper.Barcode
{
    public abstract class ABarcode
    {
        public int BelongsToPluID { get; set; }

        public int CheckDigit { get; set; }

        public int AsIntWithoutCheckDigit { get; set; }

        public string AsString { get; set; }
    }
}
