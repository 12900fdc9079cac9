using System.Windows.Forms;

namespace Main.BaseForm
{
    /// <summary>
    /// A screen shown inside the main window: pnlMain fills it, splitContainer1 holds the tool bar
    /// (Panel1) above the screen's controls (Panel2).
    /// </summary>
    public class BasePanelForm : Form
    {
        public Panel pnlMain;
        public SplitContainer splitContainer1;

        public BasePanelForm()
        {
            pnlMain = new Panel();
            splitContainer1 = new SplitContainer();
            pnlMain.Dock = DockStyle.Fill;
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.SplitterDistance = 2 * AppLibrary.AppLib_UI.BUTTON_HEIGHT;
            splitContainer1.IsSplitterFixed = true;
            pnlMain.Controls.Add(splitContainer1);
            Controls.Add(pnlMain);
            FormBorderStyle = FormBorderStyle.None;
        }
    }

    /// <summary>A BasePanelForm whose lower panel is split again into a list (Panel1) and its details (Panel2).</summary>
    public class BaseSplitPanelForm : BasePanelForm
    {
        public SplitContainer splitContainer2;

        public BaseSplitPanelForm()
        {
            splitContainer2 = new SplitContainer();
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer1.Panel2.Controls.Add(splitContainer2);
        }
    }
}
