/*
 * Receipt display choice: QR code, text, both or nothing; QR is the default.
 */
namespace TSE_GUICommon.ReceiptData
{
    public enum ViewType
    {
        QR, Text, Both, None
    }
}
