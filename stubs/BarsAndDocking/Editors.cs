// Stand-in for the editors, tabbed MDI and look-and-feel parts of the DevExpress library
// (DevExpress.XtraEditors, .Repository, .Controls, DevExpress.XtraTabbedMdi, DevExpress.XtraTab,
// DevExpress.Utils, DevExpress.LookAndFeel), written from BarKeeper's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;

namespace DevExpress.Utils
{
    /// <summary>
    /// DevExpress's DefaultBoolean also has a Default member, but this stub has only True and
    /// False.
    /// </summary>
    public enum DefaultBoolean { True, False }

    public class AppearanceObject
    {
        private Color foreColor;

        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                if (Changed != null)
                {
                    Changed(this, EventArgs.Empty);
                }
            }
        }

        internal event EventHandler Changed;
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public UserLookAndFeel()
        {
            UseDefaultLookAndFeel = true;
        }

        public bool UseDefaultLookAndFeel { get; set; }

        public bool UseWindowsXPTheme { get; set; }

        public UserLookAndFeel ActiveLookAndFeel
        {
            // This stub returns this object even while UseDefaultLookAndFeel is true. In
            // DevExpress, ActiveLookAndFeel then returns the application's default look and feel.
            get { return this; }
        }

        public void SetWindowsXPStyle()
        {
            UseDefaultLookAndFeel = false;
            UseWindowsXPTheme = true;
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// In this stub SimpleButton derives from the WinForms Button. In DevExpress it derives from
    /// the library's own BaseButton control, which paints itself with the look and feel.
    /// </summary>
    public class SimpleButton : Button
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, HideTextEditor }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings, shared by the bar edit items that use it.</summary>
    public class RepositoryItem
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; OnPropertiesChanged(); }
        }

        internal event EventHandler PropertiesChanged;

        protected void OnPropertiesChanged()
        {
            if (PropertiesChanged != null)
            {
                PropertiesChanged(this, EventArgs.Empty);
            }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
        private TextEditStyles textEditStyle;

        public RepositoryItemComboBox()
        {
            items.CollectionChanged += (sender, e) => OnPropertiesChanged();
        }

        public ComboBoxItemCollection Items
        {
            get { return items; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set { textEditStyle = value; OnPropertiesChanged(); }
        }
    }

    public class ComboBoxItemCollection : ObservableCollection<object>
    {
        public void AddRange(object[] items)
        {
            foreach (object item in items)
            {
                Add(item);
            }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum;
        private int maximum = 100;
        private int step = 10;
        private bool showTitle;
        private bool percentView;

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; OnPropertiesChanged(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; OnPropertiesChanged(); }
        }

        public int Step
        {
            get { return step; }
            set { step = value; OnPropertiesChanged(); }
        }

        public bool ShowTitle
        {
            get { return showTitle; }
            set { showTitle = value; OnPropertiesChanged(); }
        }

        public bool PercentView
        {
            get { return percentView; }
            set { percentView = value; OnPropertiesChanged(); }
        }
    }
}

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
}

namespace DevExpress.XtraTabbedMdi
{
    public class XtraMdiTabPage
    {
        private readonly XtraTabbedMdiManager manager;
        private Image image;

        internal XtraMdiTabPage(XtraTabbedMdiManager manager, Form mdiChild)
        {
            this.manager = manager;
            MdiChild = mdiChild;
        }

        public Form MdiChild { get; private set; }

        public Image Image
        {
            get { return image; }
            set { image = value; manager.RefreshTabs(); }
        }
    }

    public class XtraMdiTabPageCollection : IEnumerable<XtraMdiTabPage>
    {
        private readonly List<XtraMdiTabPage> pages;

        internal XtraMdiTabPageCollection(List<XtraMdiTabPage> pages)
        {
            this.pages = pages;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public XtraMdiTabPage this[Form mdiChild]
        {
            get { return pages.FirstOrDefault(p => p.MdiChild == mdiChild); }
        }

        public IEnumerator<XtraMdiTabPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Shows the MDI children of its MDI parent as tabs: one page per child while MdiParent is set.</summary>
    public class XtraTabbedMdiManager : Component
    {
        private readonly Dictionary<Form, XtraMdiTabPage> pages = new Dictionary<Form, XtraMdiTabPage>();
        private Form mdiParent;
        private TabControl tabs;
        private TabHeaderLocation headerLocation = TabHeaderLocation.Top;
        private bool refreshing;

        /// <summary>
        /// Controller is stored but read nowhere in this stub. In DevExpress it supplies the look
        /// and feel of the tab headers.
        /// </summary>
        public BarAndDockingController Controller { get; set; }

        /// <summary>
        /// HeaderAutoFill is stored but read nowhere in this stub, so the headers keep their own
        /// width. In DevExpress, True stretches them to fill the header row.
        /// </summary>
        public DefaultBoolean HeaderAutoFill { get; set; }

        public TabHeaderLocation HeaderLocation
        {
            get { return headerLocation; }
            set
            {
                headerLocation = value;
                if (tabs != null)
                {
                    tabs.Dock = value == TabHeaderLocation.Bottom ? DockStyle.Bottom
                        : value == TabHeaderLocation.Left ? DockStyle.Left
                        : value == TabHeaderLocation.Right ? DockStyle.Right : DockStyle.Top;
                }
            }
        }

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent != null)
                {
                    mdiParent.MdiChildActivate -= Children_Changed;
                    mdiParent.Controls.Remove(tabs);
                    tabs = null;
                }
                mdiParent = value;
                if (mdiParent != null)
                {
                    tabs = new TabControl();
                    tabs.Height = 24;
                    tabs.SelectedIndexChanged += Tabs_SelectedIndexChanged;
                    mdiParent.Controls.Add(tabs);
                    HeaderLocation = headerLocation;
                    tabs.BringToFront();
                    foreach (MdiClient client in mdiParent.Controls.OfType<MdiClient>())
                    {
                        client.BringToFront();
                    }
                    mdiParent.MdiChildActivate += Children_Changed;
                    RefreshTabs();
                }
            }
        }

        public XtraMdiTabPageCollection Pages
        {
            get { return new XtraMdiTabPageCollection(SyncPages()); }
        }

        private List<XtraMdiTabPage> SyncPages()
        {
            Form[] children = mdiParent == null ? new Form[0] : mdiParent.MdiChildren;
            foreach (Form gone in pages.Keys.Except(children).ToList())
            {
                gone.TextChanged -= Children_Changed;
                gone.FormClosed -= Children_Changed;
                pages.Remove(gone);
            }
            foreach (Form child in children.Where(c => !pages.ContainsKey(c)))
            {
                pages.Add(child, new XtraMdiTabPage(this, child));
                // A tab follows its child's caption and goes when the child closes.
                child.TextChanged += Children_Changed;
                child.FormClosed += Children_Changed;
            }
            return children.Select(c => pages[c]).ToList();
        }

        private void Children_Changed(object sender, EventArgs e)
        {
            RefreshTabs();
        }

        internal void RefreshTabs()
        {
            if (tabs == null || refreshing)
            {
                return;
            }
            refreshing = true;
            try
            {
                tabs.TabPages.Clear();
                List<XtraMdiTabPage> current = SyncPages();
                tabs.Visible = current.Count > 0;
                foreach (XtraMdiTabPage page in current)
                {
                    TabPage tab = new TabPage(page.MdiChild.Text);
                    tab.Tag = page.MdiChild;
                    tabs.TabPages.Add(tab);
                    if (page.MdiChild == mdiParent.ActiveMdiChild)
                    {
                        tabs.SelectedTab = tab;
                    }
                }
            }
            finally
            {
                refreshing = false;
            }
        }

        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            Form child = tabs.SelectedTab == null ? null : tabs.SelectedTab.Tag as Form;
            if (!refreshing && child != null)
            {
                child.Activate();
            }
        }
    }
}
