// A small replacement for SpannedDataGridView's DataGridViewTextBoxCellEx (not served as a package):
// a text cell that is drawn across ColumnSpan columns and RowSpan rows; the cells it covers are
// not drawn.
using System.Drawing;
using System.Windows.Forms;

namespace SpannedDataGridView
{
    public class DataGridViewTextBoxCellEx : DataGridViewTextBoxCell
    {
        public int ColumnSpan = 1;
        public int RowSpan = 1;

        /// <summary>The spanning cell that covers this one, or null.</summary>
        private DataGridViewTextBoxCellEx Owner()
        {
            if (DataGridView == null) return null;
            for (int c = 0; c <= ColumnIndex; c++)
                for (int r = 0; r <= RowIndex; r++)
                {
                    DataGridViewTextBoxCellEx cell = DataGridView[c, r] as DataGridViewTextBoxCellEx;
                    if (cell != null && cell != this && c + cell.ColumnSpan > ColumnIndex && r + cell.RowSpan > RowIndex)
                        return cell;
                }
            return null;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (Owner() != null) return;
            for (int c = 1; c < ColumnSpan && ColumnIndex + c < DataGridView.ColumnCount; c++)
                cellBounds.Width += DataGridView.Columns[ColumnIndex + c].Width;
            for (int r = 1; r < RowSpan && rowIndex + r < DataGridView.RowCount; r++)
                cellBounds.Height += DataGridView.Rows[rowIndex + r].Height;
            graphics.SetClip(cellBounds);
            base.Paint(graphics, cellBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            graphics.ResetClip();
        }
    }
}
