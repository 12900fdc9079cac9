/*
 * Shows a record's P1 and P2 classification bytes as editable hex text and picks a brush colour
 * from its record and content types. SetValues fills the text and colour from the model,
 * substituting an empty RecordClassification for null. ToDataTransferObject parses the text back
 * into P1 and P2 on the same model instance. The colour is computed only in SetValues, so later
 * edits of the text do not change it.
 */
using System;
using System.Linq;
using System.Windows.Media;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Element.Record
{
    public class RecordClassificationVM : ABaseVM, IConvertableViewModel<RecordClassification>
    {
        private SolidColorBrush mColor;

        public RecordClassificationVM(RecordClassification pModel)
        {
            SetValues(pModel);
        }

        public RecordClassification Model { get; set; }

        public void SetValues(RecordClassification pModel)
        {
            if (pModel== null)
                pModel = new RecordClassification();
            Model = pModel;

            P1AsString = ConvertIntToString(Model.P1);
            P2AsString = ConvertIntToString(Model.P2);
            SetColorByType();
        }

        public override string ToString()
        {
            return Model.ToString();
        }

        public RecordClassification ToDataTransferObject()
        {
            // Empty or null text writes 0 rather than keeping the old value.
            Model.P1 = StringToByte(P1AsString);
            Model.P2 = StringToByte(P2AsString);

            return Model;
        }

        /// <summary>
        /// Parses one byte from hex text: "0x5" loses the prefix, becomes "5", is padded to "05"
        /// and gives 5. Longer input keeps only the first byte, so "0x1A2" becomes "01A2" and
        /// yields 0x01. Every "0x" is removed wherever it appears, in either case because of the
        /// lower-casing first. Characters that are not hex make Convert.ToByte throw.
        /// </summary>
        private static byte StringToByte(string pAsString)
        {
            byte fVal = 0;

            if (string.IsNullOrEmpty(pAsString))
                return fVal;

            pAsString = pAsString.ToLower();
            pAsString = pAsString.Replace("0x", "");
            pAsString = pAsString.ToUpper();
            if (pAsString.Length % 2 != 0)
                pAsString = "0" + pAsString;

            var fValAsByteAssayy = StringToByteArray(pAsString);
            return fValAsByteAssayy.Length == 0 ? fVal : fValAsByteAssayy[0];
        }

        /// <summary>
        /// Reads two characters per byte at each even position, so the input must have even length
        /// or the last Substring call throws.
        /// </summary>
        public static byte[] StringToByteArray(string pHex)
        {
            return Enumerable.Range(0, pHex.Length)
                .Where(pX => pX % 2 == 0)
                .Select(pX => Convert.ToByte(pHex.Substring(pX, 2), 16))
                .ToArray();
        }

        public SolidColorBrush Color
        {
            get { return mColor; }
            set
            {
                mColor = value;
                ThrowPropertyChangedEvent("Color");
            }
        }

        public string P1AsString { get; set; }

        public string P2AsString { get; set; }

        /// <summary>
        /// Checks run in order: an Unknown record or content type wins and gives red. Otherwise
        /// Header gives cornflower blue, Checksum light blue, and every other type wheat.
        /// </summary>
        private void SetColorByType()
        {
            if (Model.RecordType == P1ContentType.Unknown ||
                Model.ContentType == P2ContentType.Unknown)
            {
                Color = new SolidColorBrush(Colors.Red);
                return;
            }

            if (Model.ContentType == P2ContentType.Header)
            {
                Color = new SolidColorBrush(Colors.CornflowerBlue);
                return;
            }
            if (Model.ContentType == P2ContentType.Checksum)
            {
                Color = new SolidColorBrush(Colors.LightBlue);
                return;
            }

            Color = new SolidColorBrush(Colors.Wheat);
        }

        /// <summary>
        /// Formats as upper-case hex, padded to at least two digits, with a 0x prefix: 5 gives
        /// "0x05" and 255 gives "0xFF".
        /// </summary>
        private static string ConvertIntToString(int pValue)
        {
            var fAsString = string.Format("{0:X}", pValue);
            if (fAsString.Length < 2)
                fAsString = "0" + fAsString;

            return "0x" + fAsString;
        }
    }
}
