/*
 * Holds the caption, background colour and fill style that one keyboard key gets in an Excel
 * sheet.
 */
using System.Drawing;
using OfficeOpenXml.Style;
namespace DALNETEC_Core.Service.Configuration.Export
{
    internal class KeyboardKeyExcelStyleInformation
    {
        #region Pdts

        public string Caption { get; set; }

        public Color BackgroundColor { get; set; }

        public ExcelFillStyle ExcelFillStyle { get; set; }

        #endregion
    }
}
