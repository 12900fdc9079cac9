/*
 * Builds an xlsx workbook in memory with EPPlus and writes it to disk on WriteFile. Writing goes
 * through a cursor: one selected sheet plus a current row and column stored per sheet name, so
 * switching sheets keeps each sheet's position. AddCellValue writes at the cursor and moves one
 * column right. NextRow moves one row down without resetting the column, so callers set column 1
 * themselves. A sheet must be selected, by AddWorkSheet or SelectSheetByName, before any cursor or
 * write call.
 */
namespace DALNETEC_Core.Service.SpecificExporter.ExcelHelper
{
    using OfficeOpenXml;
    using OfficeOpenXml.Style;
    using System.Collections.Generic;
    using System.IO;

    public class ExcelWrapper
    {
        private readonly ExcelPackage mPackage;
        private ExcelWorksheet mSelectedSheet;
        /// <summary>
        /// Keyed by sheet name. A sheet without an entry reads as row 1 and column 1, and that
        /// first read stores the 1.
        /// </summary>
        private readonly Dictionary<string, int> mSheetCurrentRow = new Dictionary<string, int>();
        private readonly Dictionary<string, int> mSheetCurrentColumn = new Dictionary<string, int>();

        public ExcelWrapper()
        {
            mPackage = new ExcelPackage();
        }

        /// <summary>
        /// Only the first sheet added becomes selected; later sheets are added without changing the
        /// selection.
        /// </summary>
        public void AddWorkSheet(string pName)
        {
            mPackage.Workbook.Worksheets.Add(pName);
            if (mSelectedSheet == null)
            {
                SelectSheetByName(pName);
            }
        }

        public void AddWorkSheet(string pSheetname, List<string> pHeader)
        {
            AddWorkSheet(pSheetname);
            AddHeaderToWorkSheet(pSheetname, pHeader);
        }

        /// <summary>
        /// Selects the sheet, writes bold light-gray header cells from column 1 in row 1, and
        /// leaves the cursor at row 2, column 1. Blank entries leave an empty cell but still take a
        /// column: A, blank, C fills columns 1 and 3.
        /// </summary>
        public void AddHeaderToWorkSheet(string pWorksheetname, List<string> pHeader)
        {
            mSelectedSheet = mPackage.Workbook.Worksheets[pWorksheetname];

            var row = 1;
            var col = 1;
            foreach (var headervalue in pHeader)
            {
                if (!string.IsNullOrWhiteSpace(headervalue))
                {
                    mSelectedSheet.Cells[row, col].Value = headervalue;
                    mSelectedSheet.Cells[row, col].Style.Font.Bold = true;
                    mSelectedSheet.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.LightGray;
                    mSelectedSheet.Cells[row, col].AutoFitColumns();
                }
                col += 1;
            }
            SetRow(++row);
            SetColumn(1);
        }

        /// <summary>
        /// Saves the whole package to pFilename.
        /// </summary>
        public void WriteFile(string pFilename)
        {
            mPackage.File = new FileInfo(pFilename);
            mPackage.Save();
        }

        //Selection

        public void SelectSheetByName(string pName)
        {
            // Switching sheets resets the column cursor to 1 but keeps that sheet's row.
            mSelectedSheet = mPackage.Workbook.Worksheets[pName];
            SetColumn(1);
        }

        public void SelectCell(int pRowToSelect, int pColumnToSelect)
        {
            SetColumn(pColumnToSelect);
            SetRow(pRowToSelect);
        }

        /// <summary>
        /// Values below 1 throw, since EPPlus cell indices start at 1.
        /// </summary>
        public void SetColumn(int pColumnToSelect)
        {
            if (pColumnToSelect < 1)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            var sheetName = mSelectedSheet.Name;
            if (mSheetCurrentColumn.ContainsKey(sheetName))
            {
                mSheetCurrentColumn[sheetName] = pColumnToSelect;
            }
            else
            {
                mSheetCurrentColumn.Add(sheetName, pColumnToSelect);
            }
        }

        public void SetRow(int pRowToSelect)
        {
            if (pRowToSelect < 1)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            var sheetName = mSelectedSheet.Name;
            if (mSheetCurrentRow.ContainsKey(sheetName))
            {
                mSheetCurrentRow[sheetName] = pRowToSelect;
            }
            else
            {
                mSheetCurrentRow.Add(sheetName, pRowToSelect);
            }
        }

        //Writing Methods

        public void AddCellValue(object pValue, string pNumberformat)
        {
            // Writes at the cursor with the given number format and shrink-to-fit, then advances
            // one column.
            var currentRow = GetCurrentRow();
            var currentColumn = GetCurrentColumn();
            mSelectedSheet.Cells[currentRow, currentColumn].Value = pValue;
            mSelectedSheet.Cells[currentRow, currentColumn].Style.Numberformat.Format = pNumberformat;
            mSelectedSheet.Cells[currentRow, currentColumn].Style.ShrinkToFit = true;
            NextColumn();
        }

        public void AddCellValue(object pValue)
        {
            var currentRow = GetCurrentRow();
            var currentColumn = GetCurrentColumn();
            mSelectedSheet.Cells[currentRow, currentColumn].Value = pValue;
            mSelectedSheet.Cells[currentRow, currentColumn].Value = pValue;
            mSelectedSheet.Cells[currentRow, currentColumn].Style.ShrinkToFit = true;
            NextColumn();
        }

        /// <summary>
        /// Formats without a mapping, and Percent, pass an empty format string.
        /// </summary>
        public void AddCellValue(object pValue, CellFormat pFormat)
        {
            var country = "";
            if (mCellFormatEnumToFormatStringMapping.ContainsKey(pFormat))
            {
                country = mCellFormatEnumToFormatStringMapping[pFormat];
            }
            AddCellValue(pValue, country);
        }

        private int GetCurrentColumn()
        {
            var sheetName = mSelectedSheet.Name;
            if (mSheetCurrentColumn.ContainsKey(sheetName))
            {
                return mSheetCurrentColumn[sheetName];
            }

            SetColumn(1);
            return 1;
        }

        private int GetCurrentRow()
        {
            var sheetName = mSelectedSheet.Name;
            if (mSheetCurrentRow.ContainsKey(sheetName))
            {
                return mSheetCurrentRow[sheetName];
            }

            SetRow(1);
            return 1;
        }

        public void NextRow()
        {
            int current_row = GetCurrentRow();
            SetRow(++current_row);
        }

        public void NextColumn()
        {
            int current_col = GetCurrentColumn();
            SetColumn(++current_col);
        }


        /// <summary>
        /// Maps each CellFormat to an Excel number format string; DateTime uses a day.month.year
        /// hour:minute pattern.
        /// </summary>
        private static Dictionary<CellFormat, string> mCellFormatEnumToFormatStringMapping = new Dictionary<CellFormat, string>
        {
            {CellFormat.Currency, "#,##0.00\\ [$€-1]"},
            {CellFormat.Percent, ""},
            {CellFormat.DateTime, "dd.mm.yy h:m"}
        };
    }
}
