using BerTlv;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.TLV.Rich;
using LogProtocol.Helper.Text;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt
{
    public class Position : ATLVData
    {
        private const byte TAG_AMOUNT = 0x81;
        private const byte TAG_CAPTION = 0x82;
        private const byte TAG_PRICE_PER_UNIT = 0x83;
        private const byte TAG_POSITION_CONTAINER = 0x30;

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
            TlvDataList lResult = new TlvDataList();

            TlvDataList lPositionData = new TlvDataList();
            lPositionData.Add(TAG_AMOUNT, "Amount", Quantity);
            lPositionData.Add(TAG_CAPTION, "Caption", Caption);
            lPositionData.Add(TAG_PRICE_PER_UNIT, "PricePerUnit", PricePerUnit);

            lResult.Add(TAG_POSITION_CONTAINER, "SinglePositionContainer", lPositionData, false, false);

            return lResult;
        }

        public override string ToString()
        {
            string lResult = "";
            lResult = lResult + Quantity.ToString() + "x " + PricePerUnit.ToString() + " " + Caption + "\n";
            return lResult;
        }
    }
}
