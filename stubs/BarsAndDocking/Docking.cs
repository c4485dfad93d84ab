// Stand-in for the docking part of the DevExpress XtraBars library (DevExpress.XtraBars.Docking),
// written from BarKeeper's calls: a dock panel is a WinForms container at its side of the form,
// panels docked as tabs share a tab control, and a floating panel sits in a tool window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        public DockPanel Panel { get; private set; }
    }

    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);

    /// <summary>
    /// These args carry no Cancel flag, and Close ignores what ClosingPanel handlers do, so a
    /// handler cannot keep the panel open in this stub, unlike DevExpress, where setting Cancel
    /// stops the close.
    /// </summary>
    public class DockPanelCancelEventArgs : DockPanelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) : base(panel)
        {
        }
    }

    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

    public class VisibilityChangedEventArgs : DockPanelEventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel) : base(panel)
        {
        }
    }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class DockManager : Component
    {
        private readonly List<DockPanel> panels = new List<DockPanel>();

        public Form Form { get; set; }

        /// <summary>
        /// LayoutVersion is only stored in this stub and checks nothing, unlike DevExpress, where a
        /// layout saved under another version raises an upgrade event when it is restored.
        /// </summary>
        public string LayoutVersion { get; set; }

        public BarAndDockingController Controller { get; set; }

        /// <summary>
        /// Images and each panel's ImageIndex are only stored in this stub and draw no icon, unlike
        /// DevExpress, which shows the image in the panel's caption and tab.
        /// </summary>
        public object Images { get; set; }

        public ReadOnlyCollection<DockPanel> Panels
        {
            get { return panels.AsReadOnly(); }
        }

        public event DockPanelCancelEventHandler ClosingPanel;

        public event DockPanelEventHandler ClosedPanel;

        /// <summary>Adds a panel at the given side of the form.</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            DockPanel panel = new DockPanel(this);
            panels.Add(panel);
            panel.Place(dock);
            return panel;
        }

        internal void RaiseClosing(DockPanel panel)
        {
            if (ClosingPanel != null)
            {
                ClosingPanel(this, new DockPanelCancelEventArgs(panel));
            }
        }

        internal void RaiseClosed(DockPanel panel)
        {
            if (ClosedPanel != null)
            {
                ClosedPanel(this, new DockPanelEventArgs(panel));
            }
        }
    }

    public class DockPanel : ContainerControl
    {
        private const int HeaderHeight = 20;
        private readonly DockManager manager;
        private readonly Label header = new Label();
        private readonly Panel controlContainer = new Panel();
        private readonly List<DockPanel> children = new List<DockPanel>();
        private TabControl tabs;
        private DockingStyle dock;
        private DockVisibility visibility = DockVisibility.Visible;
        private Size expandedSize;
        private Form floatForm;

        internal DockPanel(DockManager manager)
        {
            this.manager = manager;
            controlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            header.Dock = System.Windows.Forms.DockStyle.Top;
            header.Height = HeaderHeight;
            header.BackColor = SystemColors.ActiveCaption;
            header.ForeColor = SystemColors.ActiveCaptionText;
            Button closeButton = new Button();
            closeButton.Text = "x";
            closeButton.Dock = System.Windows.Forms.DockStyle.Right;
            closeButton.Width = HeaderHeight;
            closeButton.FlatStyle = FlatStyle.Flat;
            closeButton.BackColor = SystemColors.Control;
            closeButton.ForeColor = SystemColors.ControlText;
            closeButton.Click += (sender, e) => Close();
            header.Controls.Add(closeButton);
            Controls.Add(controlContainer);
            Controls.Add(header);
        }

        public Guid ID { get; set; }

        public int ImageIndex { get; set; }

        public Control ControlContainer
        {
            get { return controlContainer; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                header.Text = value;
                if (floatForm != null)
                {
                    floatForm.Text = value;
                }
                if (ParentPanel != null)
                {
                    ParentPanel.RefreshTabs();
                }
            }
        }

        public DockPanel ParentPanel { get; private set; }

        /// <summary>The number of panels docked as tabs in this one.</summary>
        public int Count
        {
            get { return children.Count; }
        }

        public DockPanel this[int index]
        {
            get { return children[index]; }
        }

        public Form FloatForm
        {
            get { return floatForm; }
        }

        public Point FloatLocation
        {
            get { return floatForm == null ? Point.Empty : floatForm.Location; }
            set
            {
                if (floatForm != null)
                {
                    floatForm.Location = value;
                }
            }
        }

        public new DockingStyle Dock
        {
            get { return dock; }
        }

        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility == value)
                {
                    return;
                }
                DockVisibility oldVisibility = visibility;
                if (value == DockVisibility.AutoHide)
                {
                    expandedSize = Size;
                }
                visibility = value;
                // An auto-hidden panel keeps only its caption at its side of the form.
                controlContainer.Visible = value != DockVisibility.AutoHide;
                if (value == DockVisibility.AutoHide)
                {
                    // An auto-hidden panel here shrinks in place to its caption and never slides
                    // out on hover, unlike DevExpress, which moves it to a tab strip at the form's
                    // edge and expands it when the pointer rests there.
                    Size = dock == DockingStyle.Left || dock == DockingStyle.Right
                        ? new Size(HeaderHeight * 4, Height) : new Size(Width, HeaderHeight);
                }
                else if (oldVisibility == DockVisibility.AutoHide)
                {
                    Size = expandedSize;
                }
                base.Visible = value != DockVisibility.Hidden;
                if (floatForm != null && manager.Form != null && manager.Form.Visible)
                {
                    floatForm.Visible = value != DockVisibility.Hidden;
                }
                if (ParentPanel != null)
                {
                    ParentPanel.RefreshTabs();
                }
                if (VisibilityChanged != null)
                {
                    VisibilityChanged(this, new VisibilityChangedEventArgs(this));
                }
            }
        }

        public event VisibilityChangedEventHandler VisibilityChanged;

        public event DockPanelEventHandler ClosedPanel;

        internal void Place(DockingStyle style)
        {
            dock = style;
            Form form = manager.Form;
            if (style == DockingStyle.Float)
            {
                floatForm = new Form();
                floatForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                floatForm.ShowInTaskbar = false;
                floatForm.StartPosition = FormStartPosition.Manual;
                floatForm.Owner = form;
                floatForm.FormClosing += (sender, e) =>
                {
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        e.Cancel = true;
                        Close();
                    }
                };
                base.Dock = System.Windows.Forms.DockStyle.Fill;
                floatForm.Controls.Add(this);
                if (form != null)
                {
                    form.Shown += (sender, e) => floatForm.Visible = visibility != DockVisibility.Hidden;
                }
                return;
            }
            base.Dock = ToDockStyle(style);
            if (form != null)
            {
                form.Controls.Add(this);
                // Panels lie inside the bars and around the MDI area.
                BringToFront();
                foreach (MdiClient client in form.Controls.OfType<MdiClient>())
                {
                    client.BringToFront();
                }
            }
        }

        private static System.Windows.Forms.DockStyle ToDockStyle(DockingStyle style)
        {
            return style == DockingStyle.Top ? System.Windows.Forms.DockStyle.Top
                : style == DockingStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom
                : style == DockingStyle.Right ? System.Windows.Forms.DockStyle.Right
                : style == DockingStyle.Fill ? System.Windows.Forms.DockStyle.Fill
                : System.Windows.Forms.DockStyle.Left;
        }

        /// <summary>Moves a panel docked at a side of the form to another side, as a saved layout says.</summary>
        internal void DockAt(DockingStyle style)
        {
            if (floatForm == null && ParentPanel == null && style != DockingStyle.Float && style != dock)
            {
                dock = style;
                base.Dock = ToDockStyle(style);
            }
        }

        /// <summary>Closes the panel after the ClosingPanel handlers have run.</summary>
        public void Close()
        {
            manager.RaiseClosing(this);
            Visibility = DockVisibility.Hidden;
            if (ClosedPanel != null)
            {
                ClosedPanel(this, new DockPanelEventArgs(this));
            }
            manager.RaiseClosed(this);
        }

        public new void Show()
        {
            Visibility = DockVisibility.Visible;
        }

        /// <summary>Docks this panel as a tab into the given panel, or into the tab group it belongs to.</summary>
        public void DockAsTab(DockPanel panel)
        {
            DockPanel group = panel.tabs != null ? panel : panel.ParentPanel;
            if (group == null)
            {
                group = manager.AddPanel(panel.dock);
                group.Size = panel.Size;
                group.tabs = new TabControl();
                group.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
                group.controlContainer.Controls.Add(group.tabs);
                group.AddChild(panel);
            }
            group.AddChild(this);
        }

        private void AddChild(DockPanel child)
        {
            if (child.Parent != null)
            {
                child.Parent.Controls.Remove(child);
            }
            child.ParentPanel = this;
            child.dock = DockingStyle.Fill;
            child.SetFill();
            children.Add(child);
            RefreshTabs();
        }

        private void SetFill()
        {
            base.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>Shows one tab per panel in the group that is not hidden; the group hides with its last panel.</summary>
        private void RefreshTabs()
        {
            tabs.TabPages.Clear();
            foreach (DockPanel child in children.Where(c => c.visibility != DockVisibility.Hidden))
            {
                TabPage page = new TabPage(child.Text);
                page.Controls.Add(child);
                tabs.TabPages.Add(page);
            }
            visibility = tabs.TabPages.Count == 0 ? DockVisibility.Hidden : DockVisibility.Visible;
            base.Visible = visibility != DockVisibility.Hidden;
        }
    }
}
