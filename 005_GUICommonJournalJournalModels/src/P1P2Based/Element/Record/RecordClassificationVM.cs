/*
 * Lets the P1 and P2 bytes of a record classification be edited as hex text. SetValues formats
 * both values as "0x.." strings, and ToDataTransferObject parses the strings back into the same
 * model before returning it. A Color brush with change notification is available for display, and
 * SetColorByType derives it from the record and content type.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using GUI_Common_Journal.Common;
using System.Windows.Media;


namespace GUI_Common_Journal.JournalModels.P1P2Based.Element.Record
{
    public class RecordClassificationVM : ABaseVM, IConvertableViewModel<RecordClassification>
    {
        #region attributes

        private SolidColorBrush mColor;

        #endregion

        #region constructors

        public RecordClassificationVM(RecordClassification pModel)

        {
            this.SetValues(pModel);
        }

        #endregion
        #region IConvertable

        public RecordClassification Model { get; set; }

        public void SetValues(RecordClassification pModel)
        {
            // A null model becomes a new RecordClassification, so the formatting below always has
            // values to read.
            if (pModel == null)
            {
                pModel = new RecordClassification();
            }

            this.Model = pModel;
            // For example, P1 = 10 becomes "0x0A" and P2 = 255 becomes "0xFF".
            this.P1AsString = ConvertIntToString(Model.P1);
            this.P2AsString = ConvertIntToString(Model.P2);            
        }

        public override string ToString()
        {
            return Model.ToString();
        }

        public RecordClassification ToDataTransferObject()
        {
            // This writes the parsed text back into the stored model instance, so each call
            // changes the model itself, not a copy.
            Model.P1 = StringToByte(this.P1AsString);
            Model.P2 = StringToByte(this.P2AsString);

           return this.Model;
        }

        /// <summary>
        /// Trace: "0x1f" is lower-cased, loses every "0x" and becomes "1F", which parses to 31. "f"
        /// is padded to "0F", giving 15. "0x1234" yields the bytes 0x12 and 0x34, but only the
        /// first, 0x12, is returned. Null or empty text gives 0, and a non-hex character makes
        /// Convert.ToByte throw a FormatException.
        /// </summary>
        private static byte StringToByte(string pAsString)
        {
            byte result = 0;

            if (string.IsNullOrEmpty(pAsString))
            {
                return result;
            }

            string str = pAsString.ToLower();
            str = str.Replace("0x", "");
            str = str.ToUpper();

            if (str.Length % 2 != 0)
            {
                str = "0" + str;
            }

            byte[] bytes = StringToByteArray(str);

            if (bytes.Length > 0)
            {
                return bytes[0];
            }

            return 0;

        }

        /// <summary>
        /// Two characters are taken at each even index, so the input needs an even length: with an
        /// odd length the last Substring call runs past the end and throws. StringToByte pads with
        /// a leading zero before calling this method.
        /// </summary>
        public static byte[] StringToByteArray(string pHex)
        {            
            return
                Enumerable.Range(0, pHex.Length)
                          .Where(x => x % 2 == 0)
                          .Select(x => Convert.ToByte(pHex.Substring(x, 2), 16))
                          .ToArray();
        }

        #endregion
        #region properties

        /// <summary>
        /// Only Color raises PropertyChanged; the two hex string properties are plain
        /// auto-properties, so bound views see them only as they were set in SetValues.
        /// </summary>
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

        #endregion
        #region procedures

        /// <summary>
        /// set color by meaning
        /// </summary>
        private void SetColorByType()
        {
            // The order of checks sets the priority: a header in either P1 or P2 gives red before
            // the content type is looked at, then an original record gives cornflower blue, a copy
            // gives light blue, and anything else gives wheat.
            if (Model.RecordType == P1ContentType.Header
                || Model.ContentType == P2ContentType.Header)
            {
                Color = new SolidColorBrush(System.Windows.Media.Colors.Red);
                return;
            }

            if (Model.ContentType == P2ContentType.OriginalRecord)
            {
                Color = new SolidColorBrush(System.Windows.Media.Colors.CornflowerBlue);
                return;
            }

            if (Model.ContentType == P2ContentType.Copy)
            {
                Color = new SolidColorBrush(System.Windows.Media.Colors.LightBlue);
                return;
            }

            Color = new SolidColorBrush(System.Windows.Media.Colors.Wheat);
        }

        private static string ConvertIntToString(int pValue)
        {
            // "{0:X}" gives uppercase hex without padding, so a single digit is padded to two;
            // values above 0xFF keep all their digits.
            string result = string.Format("{0:X}", pValue);

            if (result.Length < 2)
            {
                result = "0" + result;
            }

            return "0x" + result;
        }

        #endregion

    }
}
