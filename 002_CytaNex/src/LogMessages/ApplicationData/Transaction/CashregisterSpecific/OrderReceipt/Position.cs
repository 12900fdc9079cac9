/*
 * Represents one order receipt line with a quantity, caption and unit price, and converts it to
 * and from TLV data. ToTLV nests the three values inside a container tag. FromTLV accepts either
 * that container or the bare entries, and descends into the container's children.
 * SignedTextToDecimal reads the numeric entries as sign-suffixed digits in hundredths.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BerTlv;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt
{
    public class Position : ATLVData
    {
        private const byte TAG_AMOUNT = 0x81;
        private const byte TAG_CAPTION = 0x82;
        private const byte TAG_PRICE_PER_UNIT = 0x83;
        private const byte TAG_POSITION_CONTAINER = 0x30;

        /// <summary>
        /// Copies the three values from pModel, which must not be null.
        /// </summary>
        public Position(Position pModel)
        {
            Quantity = pModel.Quantity;
            Caption = pModel.Caption;
            PricePerUnit = pModel.PricePerUnit;
        }

        public Position()
        {                
        }

        public decimal Quantity { get; set; }

        public string Caption { get; set; }

        public decimal PricePerUnit { get; set; }

        public override TlvDataList ToTLV()
        {
            // The three values go into an inner list, which is then added under the container tag
            // as the outer list's only entry.
            TlvDataList lResult = new TlvDataList();

            TlvDataList lPositionData = new TlvDataList();
            lPositionData.Add(TAG_AMOUNT, "Amount", Quantity);
            lPositionData.Add(TAG_CAPTION, "Caption", Caption);
            lPositionData.Add(TAG_PRICE_PER_UNIT, "PricePerUnit", PricePerUnit);

            lResult.Add(TAG_POSITION_CONTAINER, "SinglePositionContainer", lPositionData, false, false);

            return lResult;
        }

        /// <summary>
        /// Reads a single position container (0x30) or its entries: amount (0x81), caption (0x82),
        /// price per unit (0x83); the numbers in hundredths as packed BCD digits with the sign
        /// nibble C or D.
        /// </summary>
        public override void FromTLV(List<Tlv> pTLVData)
        {
            // Tags other than these four are ignored, and a field whose tag is absent keeps its
            // current value.
            if (pTLVData == null) return;
            foreach (Tlv lTlv in pTLVData)
            {
                if (lTlv.Tag == TAG_POSITION_CONTAINER) FromTLV(lTlv.Children.ToList());
                else if (lTlv.Tag == TAG_AMOUNT) Quantity = SignedTextToDecimal(lTlv.Value);
                else if (lTlv.Tag == TAG_CAPTION) Caption = Encoding.ASCII.GetString(lTlv.Value);
                else if (lTlv.Tag == TAG_PRICE_PER_UNIT) PricePerUnit = SignedTextToDecimal(lTlv.Value);
            }
        }

        private static decimal SignedTextToDecimal(byte[] pValue)
        {
            // Turns the bytes into hex text, strips a trailing C or D sign, parses the rest and
            // divides by 100. Example: the text "01234D" parses as 1234, becomes negative because
            // of the D, and gives -12.34; "01234C" gives 12.34.
            string lText = ConvertHelper.ByteListToHexadecimalString(pValue.ToList());
            decimal lResult = decimal.Parse(lText.TrimEnd('C', 'D'), CultureInfo.InvariantCulture);
            return (lText.EndsWith("D") ? -lResult : lResult) / 100;
        }

        public override string ToString()
        {
            string lResult = "";
            // Gives one line ended by a newline. For example, quantity 2, price 3.50 and caption
            // Tea give "2x 3.50 Tea" under a culture that uses a dot, since the decimals follow
            // the current culture.
            lResult = lResult + Quantity.ToString() + "x " + PricePerUnit.ToString() + " " + Caption + "\n";
            return lResult;
        }
    }
}
