/*
 * Draws a check box centred in a grid column header and flips it on each click of the header. It
 * passes the column index and the new state to OnCheckBoxClicked handlers, and setting Checked
 * repaints the header so the box matches.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Common.Library
{
    public delegate void CheckBoxClickedHandler(int columnIndex, bool state);

    /// <summary>A column header with a check box that ticks or clears the whole column.</summary>
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        public event CheckBoxClickedHandler OnCheckBoxClicked;
        private bool isChecked;
        private Rectangle box;

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; if (DataGridView != null) DataGridView.InvalidateCell(this); }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // An empty formatted value keeps the header text from being drawn under the box.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, "", errorText, cellStyle, advancedBorderStyle, paintParts);
            // Example: a 100 by 24 header at (0,0) places the 13-pixel box at (43,5), using
            // integer division.
            box = new Rectangle(cellBounds.X + (cellBounds.Width - 13) / 2, cellBounds.Y + (cellBounds.Height - 13) / 2, 13, 13);
            CheckBoxRenderer.DrawCheckBox(graphics, box.Location, isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Any click in the header toggles the box, not only a click inside it. The flag flips
            // before the handlers run, so they receive the new state.
            Checked = !isChecked;
            OnCheckBoxClicked?.Invoke(e.ColumnIndex, isChecked);
            base.OnMouseClick(e);
        }
    }
}
