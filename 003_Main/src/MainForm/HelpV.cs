using System.Drawing;
using System.Windows.Forms;

namespace Main.MainForm
{
    /// <summary>The help of a screen, centred at (x, y): the screen's name and its short cut keys.</summary>
    public class HelpV : Form
    {
        public HelpV(string view, int x, int y)
        {
            Text = view;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(320, 160);
            Location = new Point(x - Width / 2, y - Height / 2);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(10),
                Text = view + "\n\nF1: Help\nCtrl+Backspace: Back\nCtrl+S: Save",
            });
        }
    }
}
