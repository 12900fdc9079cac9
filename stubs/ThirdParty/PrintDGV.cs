// A small replacement for the PrintDataGrid library (not served as a package): prints the visible
// rows of a DataGridView as a table, with a title, page by page, on the printer the user picks.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PrintDataGrid
{
    public static class PrintDGV
    {
        public static void Print_DataGridView(DataGridView dgv, string title)
        {
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = title;
            int row = 0;
            doc.PrintPage += (s, e) => row = PrintPage(dgv, title, row, e);
            using (PrintDialog dlg = new PrintDialog { Document = doc, UseEXDialog = true })
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    doc.Print();
            }
        }

        /// <summary>Draws the title, the headers and rows from _row on; returns the next row to print.</summary>
        public static int PrintPage(DataGridView dgv, string title, int _row, PrintPageEventArgs e)
        {
            Font font = dgv.Font;
            float y = e.MarginBounds.Top, lineHeight = font.GetHeight(e.Graphics) + 4;
            float scale = Math.Min(1f, e.MarginBounds.Width / (float)Math.Max(1, TotalWidth(dgv)));
            e.Graphics.DrawString(title, new Font(font, FontStyle.Bold), Brushes.Black, e.MarginBounds.Left, y);
            y += lineHeight * 2;
            DrawRow(dgv, -1, e, y, scale, font);
            y += lineHeight;
            while (_row < dgv.RowCount && y + lineHeight <= e.MarginBounds.Bottom)
            {
                if (dgv.Rows[_row].Visible)
                {
                    DrawRow(dgv, _row, e, y, scale, font);
                    y += lineHeight;
                }
                _row++;
            }
            e.HasMorePages = _row < dgv.RowCount;
            return _row;
        }

        private static int TotalWidth(DataGridView dgv)
        {
            int w = 0;
            foreach (DataGridViewColumn c in dgv.Columns) if (c.Visible) w += c.Width;
            return w;
        }

        private static void DrawRow(DataGridView dgv, int row, PrintPageEventArgs e, float y, float scale, Font font)
        {
            float x = e.MarginBounds.Left;
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                if (!c.Visible) continue;
                string text = row < 0 ? c.HeaderText : Convert.ToString(dgv[c.Index, row].FormattedValue);
                e.Graphics.DrawString(text, font, Brushes.Black, new RectangleF(x, y, c.Width * scale, font.GetHeight(e.Graphics) + 2));
                x += c.Width * scale;
            }
        }
    }
}
