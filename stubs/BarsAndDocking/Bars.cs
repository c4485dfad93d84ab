// Stand-in for the bar manager of the DevExpress XtraBars library (DevExpress.XtraBars), written
// from BarKeeper's calls: bars are drawn as WinForms tool strips on the manager's form (the main
// menu as a MenuStrip, the status bar as a StatusStrip, other bars as ToolStrips) and each item
// link as a tool strip item that follows the item's state.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never }

    public enum BarDockStyle { None, Left, Top, Bottom }

    public enum BarCanDockStyle { Top, Bottom }

    public enum BarButtonStyle { Default, Check }

    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu }

    public enum BarStaticItemSize { None, Content, Spring }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ListItemClickEventArgs : EventArgs
    {
        public ListItemClickEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);

    public class HighlightedLinkChangedEventArgs : EventArgs
    {
        public HighlightedLinkChangedEventArgs(BarItemLink link)
        {
            Link = link;
        }

        public BarItemLink Link { get; private set; }
    }

    public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);

    public class LayoutUpgadeEventArgs : EventArgs
    {
    }

    public delegate void LayoutUpgadeEventHandler(object sender, LayoutUpgadeEventArgs e);

    public class CreateCustomizationFormEventArgs : EventArgs
    {
        public CustomizationForm CustomizationForm { get; set; }
    }

    public delegate void CreateCustomizationFormEventHandler(object sender, CreateCustomizationFormEventArgs e);

    public class BarShortcut
    {
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        internal Keys Key { get; private set; }
    }

    /// <summary>A category of items, as the customization of the library groups them.</summary>
    public class BarManagerCategory
    {
        /// <summary>
        /// This stub drops both arguments; the library's category keeps them as its Name and Guid.
        /// </summary>
        public BarManagerCategory(string name, Guid guid)
        {
        }
    }

    /// <summary>Holds the paint style by name; the tool strips follow it.</summary>
    public class BarAndDockingController : Component
    {
        private string paintStyleName = "Default";
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public string PaintStyleName
        {
            get { return paintStyleName; }
            set
            {
                paintStyleName = value;
                // Here the style name only picks ToolStripManager.RenderMode, which applies to
                // every tool strip in the process: Office2000 gives the system renderer, any other
                // name the professional one. The library draws each paint style itself.
                ToolStripManager.RenderMode = value == "Office2000"
                    ? ToolStripManagerRenderMode.System : ToolStripManagerRenderMode.Professional;
            }
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }

    /// <summary>A collection that adds each element once.</summary>
    public class UniqueCollection<T> : Collection<T>
    {
        internal event Action<T> Added;

        protected override void InsertItem(int index, T item)
        {
            if (Contains(item))
            {
                return;
            }
            base.InsertItem(index, item);
            if (Added != null)
            {
                Added(item);
            }
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        private readonly UniqueCollection<BarItem> items = new UniqueCollection<BarItem>();
        private readonly UniqueCollection<Bar> bars = new UniqueCollection<Bar>();
        private readonly List<RepositoryItem> repositoryItems = new List<RepositoryItem>();
        private readonly List<BarManagerCategory> categories = new List<BarManagerCategory>();
        private int nextItemId;
        private Form form;
        private Bar mainMenu;
        private Bar statusBar;
        private BarItemLink highlightedLink;

        public BarManager()
        {
            bars.Added += bar =>
            {
                bar.Manager = this;
                bar.CreateStrip();
            };
            items.Added += item => item.Attach(this);
        }

        public UniqueCollection<BarItem> Items
        {
            get { return items; }
        }

        public UniqueCollection<Bar> Bars
        {
            get { return bars; }
        }

        public List<RepositoryItem> RepositoryItems
        {
            get { return repositoryItems; }
        }

        public List<BarManagerCategory> Categories
        {
            get { return categories; }
        }

        public DockManager DockManager { get; set; }

        public BarAndDockingController Controller { get; set; }

        /// <summary>The image list whose images the items show by ImageIndex.</summary>
        public object Images { get; set; }

        public string LayoutVersion { get; set; }

        public Form Form
        {
            get { return form; }
            set
            {
                form = value;
                ForceInitialize();
            }
        }

        public Bar MainMenu
        {
            get { return mainMenu; }
            set
            {
                mainMenu = value;
                if (value != null)
                {
                    value.CreateStrip();
                }
            }
        }

        public Bar StatusBar
        {
            get { return statusBar; }
            set
            {
                statusBar = value;
                if (value != null)
                {
                    value.CreateStrip();
                }
            }
        }

        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged;

        public event LayoutUpgadeEventHandler LayoutUpgrade;

        public event CreateCustomizationFormEventHandler CreateCustomizationForm;

        /// <summary>Creates the strips of the bars that have none yet.</summary>
        public void ForceInitialize()
        {
            foreach (Bar bar in bars.Where(b => b.Strip == null))
            {
                bar.CreateStrip();
            }
        }

        public int GetNewItemId()
        {
            return nextItemId++;
        }

        public BarAndDockingController GetController()
        {
            if (Controller == null)
            {
                Controller = new BarAndDockingController();
            }
            return Controller;
        }

        public void BeginInit()
        {
            if (form != null)
            {
                form.SuspendLayout();
            }
        }

        public void EndInit()
        {
            if (form != null)
            {
                form.ResumeLayout();
            }
        }

        /// <summary>Opens the customization dialog that the CreateCustomizationForm handlers supply.</summary>
        public void Customize()
        {
            CreateCustomizationFormEventArgs args = new CreateCustomizationFormEventArgs();
            if (CreateCustomizationForm != null)
            {
                CreateCustomizationForm(this, args);
            }
            CustomizationForm customizationForm = args.CustomizationForm ?? new CustomizationForm();
            customizationForm.Init(this);
            customizationForm.Show(form);
        }

        internal void Highlight(BarItemLink link)
        {
            if (link == highlightedLink)
            {
                return;
            }
            highlightedLink = link;
            if (HighlightedLinkChanged != null)
            {
                HighlightedLinkChanged(this, new HighlightedLinkChangedEventArgs(link));
            }
        }

        internal Image GetImage(int imageIndex)
        {
            ImageList imageList = Images as ImageList;
            if (imageList == null || imageIndex < 0 || imageIndex >= imageList.Images.Count)
            {
                return null;
            }
            return imageList.Images[imageIndex];
        }

        /// <summary>Writes the layout: the bars, the items' visibility and the dock panels.</summary>
        public void SaveToXml(string xmlFile)
        {
            // The XML written here uses this stub's own Layout format. The library writes a
            // different serialized layout, so files saved by one cannot be read by the other.
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("Layout");
            root.SetAttribute("Version", LayoutVersion ?? "");
            document.AppendChild(root);
            for (int i = 0; i < bars.Count; i++)
            {
                XmlElement element = Append(root, "Bar", i.ToString());
                element.SetAttribute("Visible", bars[i].Visible.ToString());
                element.SetAttribute("DockStyle", bars[i].DockStyle.ToString());
                element.SetAttribute("DockCol", bars[i].DockCol.ToString());
            }
            foreach (BarItem item in items)
            {
                Append(root, "Item", item.Id.ToString()).SetAttribute("Visibility", item.Visibility.ToString());
            }
            if (DockManager != null)
            {
                foreach (DockPanel panel in DockManager.Panels)
                {
                    XmlElement element = Append(root, "Panel", panel.ID.ToString());
                    element.SetAttribute("Visibility", panel.Visibility.ToString());
                    element.SetAttribute("Dock", panel.Dock.ToString());
                    element.SetAttribute("Width", panel.Width.ToString());
                    element.SetAttribute("Height", panel.Height.ToString());
                    element.SetAttribute("FloatX", panel.FloatLocation.X.ToString());
                    element.SetAttribute("FloatY", panel.FloatLocation.Y.ToString());
                }
            }
            document.Save(xmlFile);
        }

        private static XmlElement Append(XmlElement root, string name, string key)
        {
            XmlElement element = root.OwnerDocument.CreateElement(name);
            element.SetAttribute("Key", key);
            root.AppendChild(element);
            return element;
        }

        /// <summary>Reads a layout written by SaveToXml back; another layout version raises LayoutUpgrade.</summary>
        public void RestoreFromXml(string xmlFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(xmlFile);
            XmlElement root = document.DocumentElement;
            if (root.Name != "Layout")
            {
                throw new XmlException("The file holds no bar layout: " + xmlFile);
            }
            foreach (XmlElement element in root.GetElementsByTagName("Bar"))
            {
                int index = int.Parse(element.GetAttribute("Key"));
                if (index < bars.Count)
                {
                    bars[index].DockStyle = Parse<BarDockStyle>(element, "DockStyle");
                    bars[index].DockCol = int.Parse(element.GetAttribute("DockCol"));
                    bars[index].Visible = bool.Parse(element.GetAttribute("Visible"));
                }
            }
            foreach (XmlElement element in root.GetElementsByTagName("Item"))
            {
                BarItem item = items.FirstOrDefault(i => i.Id.ToString() == element.GetAttribute("Key"));
                if (item != null)
                {
                    item.Visibility = Parse<BarItemVisibility>(element, "Visibility");
                }
            }
            if (DockManager != null)
            {
                foreach (XmlElement element in root.GetElementsByTagName("Panel"))
                {
                    DockPanel panel = DockManager.Panels.FirstOrDefault(p => p.ID.ToString() == element.GetAttribute("Key"));
                    if (panel != null)
                    {
                        panel.DockAt(Parse<DockingStyle>(element, "Dock"));
                        panel.Size = new Size(int.Parse(element.GetAttribute("Width")), int.Parse(element.GetAttribute("Height")));
                        panel.FloatLocation = new Point(int.Parse(element.GetAttribute("FloatX")), int.Parse(element.GetAttribute("FloatY")));
                        panel.Visibility = Parse<DockVisibility>(element, "Visibility");
                    }
                }
            }
            string version = root.GetAttribute("Version");
            if (version != (LayoutVersion ?? "") && LayoutUpgrade != null)
            {
                LayoutUpgrade(this, new LayoutUpgadeEventArgs());
            }
        }

        private static T Parse<T>(XmlElement element, string attribute)
        {
            return (T)Enum.Parse(typeof(T), element.GetAttribute(attribute));
        }
    }

    public class BarItemLink
    {
        private bool beginGroup;

        internal BarItemLink(BarItem item, BarItemLinkCollection owner)
        {
            Item = item;
            Owner = owner;
        }

        public BarItem Item { get; private set; }

        internal BarItemLinkCollection Owner { get; private set; }

        /// <summary>Shows a separator before the link.</summary>
        public bool BeginGroup
        {
            get { return beginGroup; }
            set
            {
                beginGroup = value;
                Owner.OnChanged();
            }
        }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        private readonly Action changed;

        internal BarItemLinkCollection(Action changed)
        {
            this.changed = changed;
        }

        public BarItemLink Add(BarItem item)
        {
            BarItemLink link = new BarItemLink(item, this);
            links.Add(link);
            item.Links.Add(link);
            changed();
            return link;
        }

        internal void OnChanged()
        {
            changed();
        }

        public IEnumerator<BarItemLink> GetEnumerator()
        {
            return links.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal enum StripKind { Menu, Toolbar, Status }

    /// <summary>Draws item links into tool strip item collections.</summary>
    internal static class LinkRenderer
    {
        public static void Fill(ToolStripItemCollection target, IEnumerable<BarItemLink> links, StripKind kind)
        {
            Clear(target);
            foreach (BarItemLink link in links)
            {
                if (link.BeginGroup && target.Count > 0)
                {
                    target.Add(new ToolStripSeparator());
                }
                foreach (ToolStripItem view in link.Item.CreateViews(link, kind))
                {
                    target.Add(view);
                }
            }
        }

        /// <summary>Removes the views and forgets them at their items.</summary>
        public static void Clear(ToolStripItemCollection target)
        {
            foreach (ToolStripItem view in target)
            {
                BarItemLink link = view.Tag as BarItemLink;
                if (link != null)
                {
                    link.Item.Views.Remove(view);
                }
                ToolStripDropDownItem dropDown = view as ToolStripDropDownItem;
                if (dropDown != null)
                {
                    Clear(dropDown.DropDownItems);
                }
            }
            foreach (ToolStripItem view in target.Cast<ToolStripItem>().ToList())
            {
                view.Dispose();
            }
            target.Clear();
        }
    }

    public class Bar
    {
        private ToolStrip strip;
        private bool visible = true;
        private BarDockStyle dockStyle = BarDockStyle.Top;
        private string text;

        public Bar(BarManager manager) : this(manager, null)
        {
        }

        public Bar(BarManager manager, string barName)
        {
            Manager = manager;
            BarName = barName;
            ItemLinks = new BarItemLinkCollection(RebuildStrip);
        }

        public BarManager Manager { get; set; }

        public string BarName { get; set; }

        /// <summary>
        /// CanDockStyle is stored only and limits nothing here, unlike the library, where it
        /// restricts the edges a bar can dock at.
        /// </summary>
        public BarCanDockStyle CanDockStyle { get; set; }

        /// <summary>
        /// DockCol is saved and restored but never positions the strip, whereas the library orders
        /// bars within a dock row by it.
        /// </summary>
        public int DockCol { get; set; }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (strip != null)
                {
                    strip.Text = value;
                }
            }
        }

        public BarDockStyle DockStyle
        {
            get { return dockStyle; }
            set
            {
                dockStyle = value;
                if (strip != null)
                {
                    strip.Dock = ToDockStyle(value);
                }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                {
                    return;
                }
                visible = value;
                if (strip != null)
                {
                    strip.Visible = value;
                }
                if (VisibleChanged != null)
                {
                    VisibleChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler VisibleChanged;

        internal ToolStrip Strip
        {
            get { return strip; }
        }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        public void BeginUpdate()
        {
            if (strip != null)
            {
                strip.SuspendLayout();
            }
        }

        public void EndUpdate()
        {
            if (strip != null)
            {
                strip.ResumeLayout();
            }
        }

        public void Invalidate()
        {
            if (strip != null)
            {
                strip.Invalidate();
            }
        }

        private static DockStyle ToDockStyle(BarDockStyle style)
        {
            switch (style)
            {
                case BarDockStyle.Left: return System.Windows.Forms.DockStyle.Left;
                case BarDockStyle.Bottom: return System.Windows.Forms.DockStyle.Bottom;
                default: return System.Windows.Forms.DockStyle.Top;
            }
        }

        /// <summary>Creates the strip for this bar on the manager's form, after the bar's role.</summary>
        internal void CreateStrip()
        {
            Form form = Manager == null ? null : Manager.Form;
            if (form == null || !Manager.Bars.Contains(this))
            {
                return;
            }
            if (strip != null)
            {
                LinkRenderer.Clear(strip.Items);
                form.Controls.Remove(strip);
            }
            if (this == Manager.MainMenu)
            {
                strip = new MenuStrip();
                form.MainMenuStrip = (MenuStrip)strip;
            }
            else if (this == Manager.StatusBar)
            {
                // The status bar keeps its height while its text is empty.
                strip = new StatusStrip { MinimumSize = new Size(0, 22) };
            }
            else
            {
                strip = new ToolStrip();
            }
            strip.Text = text;
            strip.Dock = ToDockStyle(dockStyle);
            strip.Visible = visible;
            strip.MouseLeave += (sender, e) => Manager.Highlight(null);
            form.Controls.Add(strip);
            strip.SendToBack();
            if (Manager.MainMenu != null && Manager.MainMenu.Strip != null)
            {
                Manager.MainMenu.Strip.SendToBack();
            }
            RebuildStrip();
        }

        private void RebuildStrip()
        {
            if (strip != null)
            {
                StripKind kind = strip is MenuStrip ? StripKind.Menu : strip is StatusStrip ? StripKind.Status : StripKind.Toolbar;
                LinkRenderer.Fill(strip.Items, ItemLinks, kind);
            }
        }
    }

    /// <summary>Base of all bar items: each link of the item is drawn as one or more views.</summary>
    public class BarItem
    {
        private BarManager manager;
        private string caption;
        private string hint;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private int imageIndex = -1;
        private BarShortcut itemShortcut;
        private int width;

        internal readonly List<BarItemLink> Links = new List<BarItemLink>();
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public BarManagerCategory Category { get; set; }

        /// <summary>
        /// PaintStyle is stored but never read, so each view shows both caption and image where it
        /// has them. In the library the paint style decides what a link shows.
        /// </summary>
        public BarItemPaintStyle PaintStyle { get; set; }

        public BarManager Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                if (value != null)
                {
                    value.Items.Add(this);
                }
            }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; Refresh(); }
        }

        public string Hint
        {
            get { return hint; }
            set { hint = value; Refresh(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Refresh(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; Refresh(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Refresh(); }
        }

        /// <summary>
        /// The shortcut reaches only views in a menu, through ToolStripMenuItem.ShortcutKeys, and
        /// only if ToolStripManager.IsValidShortcut accepts it. The library's bar manager handles
        /// an item's shortcut even when no menu shows the item.
        /// </summary>
        public BarShortcut ItemShortcut
        {
            get { return itemShortcut; }
            set { itemShortcut = value; Refresh(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Refresh(); }
        }

        internal void Attach(BarManager barManager)
        {
            manager = barManager;
        }

        public event ItemClickEventHandler ItemClick;

        public event ItemClickEventHandler ItemPress;

        public event ItemClickEventHandler ItemDoubleClick;

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing here, so each property set redraws every view at
        /// once. In the library, BeginUpdate holds back the item's updates until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        /// <summary>Shows the item's state at every view.</summary>
        public void Refresh()
        {
            foreach (ToolStripItem view in Views.ToArray())
            {
                Apply(view);
            }
        }

        internal void OnClick()
        {
            if (ItemClick != null)
            {
                ItemClick(manager, new ItemClickEventArgs(this));
            }
        }

        internal void OnPress()
        {
            if (ItemPress != null)
            {
                ItemPress(manager, new ItemClickEventArgs(this));
            }
        }

        internal void OnDoubleClick()
        {
            if (ItemDoubleClick != null)
            {
                ItemDoubleClick(manager, new ItemClickEventArgs(this));
            }
        }

        /// <summary>Draws the whole container of each link again, for items whose views change in number.</summary>
        protected void RebuildLinks()
        {
            foreach (BarItemLink link in Links)
            {
                link.Owner.OnChanged();
            }
        }

        internal IEnumerable<ToolStripItem> CreateViews(BarItemLink link, StripKind kind)
        {
            List<ToolStripItem> views = CreateViewsOf(link, kind).ToList();
            foreach (ToolStripItem view in views)
            {
                Register(view, link);
            }
            return views;
        }

        private void Register(ToolStripItem view, BarItemLink link)
        {
            view.Tag = link;
            Views.Add(view);
            Apply(view);
            view.MouseEnter += (sender, e) => { if (manager != null) manager.Highlight(link); };
            view.MouseLeave += (sender, e) => { if (manager != null) manager.Highlight(null); };
        }

        internal virtual IEnumerable<ToolStripItem> CreateViewsOf(BarItemLink link, StripKind kind)
        {
            ToolStripItem view = kind == StripKind.Menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += (sender, e) => OnClick();
            yield return view;
        }

        internal virtual void Apply(ToolStripItem view)
        {
            view.Text = caption;
            view.ToolTipText = hint;
            view.Enabled = enabled;
            view.Available = visibility != BarItemVisibility.Never;
            if (manager != null)
            {
                view.Image = manager.GetImage(imageIndex);
            }
            ToolStripMenuItem menuItem = view as ToolStripMenuItem;
            if (menuItem != null && itemShortcut != null && ToolStripManager.IsValidShortcut(itemShortcut.Key))
            {
                menuItem.ShortcutKeys = itemShortcut.Key;
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        private bool down;

        /// <summary>
        /// ButtonStyle is stored but never read: Down shows as checked here whatever the style. In
        /// the library, Down takes effect only when ButtonStyle is Check.
        /// </summary>
        public BarButtonStyle ButtonStyle { get; set; }

        /// <summary>The pressed state, shown as a check mark.</summary>
        public bool Down
        {
            get { return down; }
            set { down = value; Refresh(); }
        }

        internal override void Apply(ToolStripItem view)
        {
            base.Apply(view);
            ToolStripMenuItem menuItem = view as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.Checked = down;
            }
            ToolStripButton button = view as ToolStripButton;
            if (button != null)
            {
                button.Checked = down;
                button.DisplayStyle = button.Image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            }
        }
    }

    /// <summary>An item with a drop-down of its own links.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(RebuildDropDowns);
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        internal override IEnumerable<ToolStripItem> CreateViewsOf(BarItemLink link, StripKind kind)
        {
            ToolStripDropDownItem view = kind == StripKind.Menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            LinkRenderer.Fill(view.DropDownItems, ItemLinks, StripKind.Menu);
            // Lists that follow the toolbars, the MDI children or their strings are drawn anew on opening.
            view.DropDownOpening += (sender, e) => LinkRenderer.Fill(view.DropDownItems, ItemLinks, StripKind.Menu);
            yield return view;
        }

        private void RebuildDropDowns()
        {
            foreach (ToolStripDropDownItem view in Views.OfType<ToolStripDropDownItem>().ToArray())
            {
                LinkRenderer.Fill(view.DropDownItems, ItemLinks, StripKind.Menu);
            }
        }
    }

    public class BarStaticItem : BarItem
    {
        private BarStaticItemSize autoSize = BarStaticItemSize.Content;
        private readonly AppearanceObject appearance = new AppearanceObject();

        public BarStaticItem()
        {
            appearance.Changed += (sender, e) => Refresh();
        }

        public BarStaticItemSize AutoSize
        {
            get { return autoSize; }
            set { autoSize = value; Refresh(); }
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        internal override IEnumerable<ToolStripItem> CreateViewsOf(BarItemLink link, StripKind kind)
        {
            ToolStripItem view = kind == StripKind.Status ? new ToolStripStatusLabel() : new ToolStripLabel();
            view.DoubleClickEnabled = true;
            view.DoubleClick += (sender, e) => OnDoubleClick();
            yield return view;
        }

        internal override void Apply(ToolStripItem view)
        {
            base.Apply(view);
            view.ForeColor = appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor;
            view.TextAlign = ContentAlignment.MiddleLeft;
            ToolStripStatusLabel label = view as ToolStripStatusLabel;
            if (label != null)
            {
                label.Spring = autoSize == BarStaticItemSize.Spring;
            }
            view.AutoSize = autoSize != BarStaticItemSize.None;
            if (autoSize == BarStaticItemSize.None && Width > 0)
            {
                view.Size = new Size(Width, 22);
            }
        }
    }

    /// <summary>An item that shows its repository editor: a text box, a combo box or a progress bar.</summary>
    public class BarEditItem : BarItem
    {
        private RepositoryItem edit;
        private object editValue;
        private bool applying;

        public RepositoryItem Edit
        {
            get { return edit; }
            set
            {
                edit = value;
                if (value != null)
                {
                    value.PropertiesChanged += (sender, e) => Refresh();
                }
            }
        }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                {
                    return;
                }
                editValue = value;
                if (!applying)
                {
                    Refresh();
                }
                if (EditValueChanged != null)
                {
                    EditValueChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler EditValueChanged;

        internal override IEnumerable<ToolStripItem> CreateViewsOf(BarItemLink link, StripKind kind)
        {
            if (edit is RepositoryItemProgressBar)
            {
                yield return new ToolStripProgressBar();
            }
            else if (edit is RepositoryItemComboBox)
            {
                ToolStripComboBox comboBox = new ToolStripComboBox();
                comboBox.SelectedIndexChanged += (sender, e) => TakeValue(comboBox.SelectedItem);
                comboBox.DropDown += (sender, e) => OnPress();
                yield return comboBox;
            }
            else
            {
                ToolStripTextBox textBox = new ToolStripTextBox();
                textBox.TextChanged += (sender, e) => TakeValue(textBox.Text);
                yield return textBox;
            }
        }

        private void TakeValue(object value)
        {
            if (applying)
            {
                return;
            }
            applying = true;
            try
            {
                EditValue = value;
            }
            finally
            {
                applying = false;
            }
        }

        internal override void Apply(ToolStripItem view)
        {
            bool wasApplying = applying;
            applying = true;
            try
            {
                base.Apply(view);
                if (Width > 0)
                {
                    view.AutoSize = false;
                    view.Size = new Size(Width, 22);
                }
                ToolStripProgressBar progressBar = view as ToolStripProgressBar;
                RepositoryItemProgressBar progressEdit = edit as RepositoryItemProgressBar;
                if (progressBar != null && progressEdit != null)
                {
                    progressBar.Text = "";
                    progressBar.Minimum = progressEdit.Minimum;
                    progressBar.Maximum = Math.Max(progressEdit.Minimum, progressEdit.Maximum);
                    int value = editValue == null ? progressEdit.Minimum : Convert.ToInt32(editValue);
                    progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
                }
                ToolStripComboBox comboBox = view as ToolStripComboBox;
                RepositoryItemComboBox comboEdit = edit as RepositoryItemComboBox;
                if (comboBox != null && comboEdit != null)
                {
                    comboBox.Text = "";
                    comboBox.DropDownStyle = comboEdit.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor
                        ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                    comboBox.Items.Clear();
                    comboBox.Items.AddRange(comboEdit.Items.ToArray());
                    comboBox.SelectedItem = editValue;
                }
                ToolStripTextBox textBox = view as ToolStripTextBox;
                if (textBox != null)
                {
                    textBox.Text = editValue as string ?? "";
                }
            }
            finally
            {
                applying = wasApplying;
            }
        }
    }

    /// <summary>A list of strings in a drop-down, one entry per string.</summary>
    public class BarListItem : BarItem
    {
        private readonly ObservableCollection<string> strings = new ObservableCollection<string>();

        public BarListItem()
        {
            strings.CollectionChanged += (sender, e) => RebuildLinks();
        }

        public ObservableCollection<string> Strings
        {
            get { return strings; }
        }

        public bool ShowNumbers { get; set; }

        public event ListItemClickEventHandler ListItemClick;

        internal override IEnumerable<ToolStripItem> CreateViewsOf(BarItemLink link, StripKind kind)
        {
            for (int i = 0; i < strings.Count; i++)
            {
                int index = i;
                ToolStripMenuItem view = new ToolStripMenuItem((ShowNumbers ? "&" + (i + 1) + " " : "") + strings[i]);
                view.Click += (sender, e) =>
                {
                    if (ListItemClick != null)
                    {
                        ListItemClick(this, new ListItemClickEventArgs(index));
                    }
                };
                yield return view;
            }
        }

        /// <summary>
        /// Empty here, so the item's Visibility never reaches its entries and Never hides nothing,
        /// whereas the library hides such an item.
        /// </summary>
        internal override void Apply(ToolStripItem view)
        {
        }
    }

    /// <summary>One check entry per toolbar that shows or hides it.</summary>
    public class BarToolbarsListItem : BarItem
    {
        internal override IEnumerable<ToolStripItem> CreateViewsOf(BarItemLink link, StripKind kind)
        {
            BarManager barManager = Manager;
            if (barManager == null)
            {
                yield break;
            }
            foreach (Bar bar in barManager.Bars.Where(b => b != barManager.MainMenu && b != barManager.StatusBar))
            {
                Bar toolbar = bar;
                ToolStripMenuItem view = new ToolStripMenuItem(bar.Text);
                view.Checked = bar.Visible;
                view.Click += (sender, e) => toolbar.Visible = !toolbar.Visible;
                yield return view;
            }
        }

        internal override void Apply(ToolStripItem view)
        {
        }
    }

    /// <summary>One entry per MDI child of the manager's form that activates it.</summary>
    public class BarMdiChildrenListItem : BarItem
    {
        public bool ShowNumbers { get; set; }

        internal override IEnumerable<ToolStripItem> CreateViewsOf(BarItemLink link, StripKind kind)
        {
            Form form = Manager == null ? null : Manager.Form;
            if (form == null)
            {
                yield break;
            }
            Form[] children = form.MdiChildren;
            for (int i = 0; i < children.Length; i++)
            {
                Form child = children[i];
                ToolStripMenuItem view = new ToolStripMenuItem((ShowNumbers ? "&" + (i + 1) + " " : "") + child.Text);
                view.Checked = child == form.ActiveMdiChild;
                view.Click += (sender, e) => child.Activate();
                yield return view;
            }
        }

        internal override void Apply(ToolStripItem view)
        {
        }
    }
}
