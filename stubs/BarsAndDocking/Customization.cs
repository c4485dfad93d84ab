// Stand-in for the customization dialog of the DevExpress XtraBars library
// (DevExpress.XtraBars.Customization and .Localization), written from BarKeeper's calls: the
// dialog lists the manager's bars, resets the selected one and closes.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Customization
{
    public class CustomizationControl : UserControl
    {
        public ListBox toolBarsList = new ListBox();
        /// <summary>
        /// The large icons box is laid out but never wired to anything, so ticking it changes
        /// nothing in this stub, unlike XtraBars, where it switches the bars to large glyphs.
        /// </summary>
        public CheckBox cbOptions_largeIcons = new CheckBox();
        public SimpleButton btResetBar = new SimpleButton();
        public SimpleButton btClose = new SimpleButton();

        public CustomizationControl()
        {
            toolBarsList.SetBounds(12, 12, 349, 230);
            cbOptions_largeIcons.SetBounds(12, 250, 200, 24);
            cbOptions_largeIcons.Text = "Large icons";
            btResetBar.SetBounds(205, 288, 75, 24);
            btResetBar.Text = "Reset";
            btClose.SetBounds(286, 288, 75, 24);
            btClose.Text = "Close";
            Controls.AddRange(new Control[] { toolBarsList, cbOptions_largeIcons, btResetBar, btClose });
        }

        public CustomizationControl Clone()
        {
            return new CustomizationControl();
        }
    }

    public class CustomizationForm : Form
    {
        protected CustomizationControl localizationManager;
        private readonly UserLookAndFeel lookAndFeel;
        private BarManager manager;

        public CustomizationForm() : this(new CustomizationControl(), new UserLookAndFeel())
        {
        }

        public CustomizationForm(CustomizationControl lmanager, UserLookAndFeel lookAndFeel)
        {
            localizationManager = lmanager;
            this.lookAndFeel = lookAndFeel;
            localizationManager.Dock = DockStyle.Fill;
            Controls.Add(localizationManager);
            ClientSize = new Size(373, 322);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = "Customize";
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }

        public CustomizationControl LManager
        {
            get { return localizationManager; }
        }

        /// <summary>Lists the manager's bars and wires the reset and close buttons.</summary>
        public virtual void Init(BarManager barManager)
        {
            manager = barManager;
            foreach (Bar bar in manager.Bars)
            {
                localizationManager.toolBarsList.Items.Add((bar.Text ?? bar.BarName ?? "").Replace("&", ""));
            }
            if (localizationManager.toolBarsList.Items.Count > 0)
            {
                localizationManager.toolBarsList.SelectedIndex = 0;
            }
            localizationManager.btResetBar.Click += ResetBar_Click;
            localizationManager.btClose.Click += (sender, e) => Close();
        }

        private void ResetBar_Click(object sender, EventArgs e)
        {
            int index = localizationManager.toolBarsList.SelectedIndex;
            if (index >= 0 && index < manager.Bars.Count)
            {
                // Reset here only docks the selected bar at the top and shows it, unlike XtraBars,
                // where resetting a bar also restores the items it started with.
                manager.Bars[index].DockStyle = BarDockStyle.Top;
                manager.Bars[index].Visible = true;
            }
        }
    }
}

namespace DevExpress.XtraBars.Localization
{
    using DevExpress.XtraBars.Customization;

    public class BarLocalizer
    {
        private static readonly BarLocalizer active = new BarLocalizer();
        private readonly CustomizationControl customization = new CustomizationControl();

        public static BarLocalizer Active
        {
            get { return active; }
        }

        /// <summary>The localized customization control that each dialog clones.</summary>
        public CustomizationControl Customization
        {
            get { return customization; }
        }
    }
}
