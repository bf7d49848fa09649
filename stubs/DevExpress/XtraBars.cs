// Stand-in for DevExpress.XtraBars (DevExpress is not available): the bar manager puts each of
// its bars on its form as a Windows Forms tool strip, one button per linked item; a click raises
// the manager's ItemClick, an item's shortcut keys on the form do the same.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        Standalone
    }

    public enum BarLinkUserDefines
    {
        None,
        PaintStyle
    }

    public enum BarItemPaintStyle
    {
        Standard,
        Caption,
        CaptionGlyph
    }

    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }
    }

    /// <summary>A bar command: caption, hint, image, shortcut and whether it is enabled.</summary>
    public class BarItem : Component
    {
        private string caption = "";
        private string hint = "";
        private bool enabled = true;
        private Image glyph;

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        private BarItemVisibility visibility;

        public string Name { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; }

        /// <summary>Never hides the item's button.</summary>
        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; OnChanged(); }
        }

        /// <summary>Raised when the item is clicked (before the manager's ItemClick).</summary>
        public event ItemClickEventHandler ItemClick;

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            if (ItemClick != null)
                ItemClick(this, e);
        }
        public object Tag { get; set; }
        public BarShortcut ItemShortcut { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value; OnChanged(); }
        }

        public string Hint
        {
            get { return hint; }
            set { hint = value; OnChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnChanged(); }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; OnChanged(); }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>A bar item that shows its caption only.</summary>
    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
    }

    /// <summary>An item linked into a bar.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item)
        {
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, bool beginGroup, BarItem item, bool visible) : this(item)
        {
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item)
        {
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string keyTip, bool beginGroup, bool mostRecentlyUsed, bool visible, int width, object image, BarItemPaintStyle paintStyle) : this(item)
        {
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A tool bar: the items linked into it, where it docks.</summary>
    public class Bar
    {
        private readonly List<LinkPersistInfo> linksPersistInfo = new List<LinkPersistInfo>();
        private readonly OptionsBar optionsBar = new OptionsBar();

        private bool visible = true;

        public Bar()
        {
            DockStyle = BarDockStyle.Top;
        }

        /// <summary>The tool strip that shows the bar on the form (after the manager's EndInit).</summary>
        internal ToolStrip Strip { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Strip != null)
                    Strip.Visible = value;
            }
        }

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo
        {
            get { return linksPersistInfo; }
        }

        public OptionsBar OptionsBar
        {
            get { return optionsBar; }
        }
    }

    /// <summary>The area of the form a bar docks to.</summary>
    public class BarDockControl : Control
    {
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Puts its bars on its form (EndInit): a tool strip per bar, a button per linked item.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly List<Bar> bars = new List<Bar>();
        private readonly List<BarItem> items = new List<BarItem>();
        private readonly List<BarDockControl> dockControls = new List<BarDockControl>();

        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public List<Bar> Bars { get { return bars; } }
        public List<BarItem> Items { get { return items; } }
        public List<BarDockControl> DockControls { get { return dockControls; } }
        public Control Form { get; set; }
        public int MaxItemId { get; set; }

        public event ItemClickEventHandler ItemClick;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (Form == null)
                return;
            foreach (Bar bar in bars)
            {
                ToolStrip strip = new ToolStrip();
                bar.Strip = strip;
                strip.Visible = bar.Visible;
                strip.Text = bar.Text;
                strip.Dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    if (link.BeginGroup)
                        strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(CreateButton(link.Item));
                }
                Form.Controls.Add(strip);
            }
            Form.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                foreach (BarItem item in items)
                {
                    if (item.ItemShortcut != null && item.ItemShortcut.Key == e.KeyData && item.Enabled)
                    {
                        OnItemClick(item);
                        e.Handled = true;
                    }
                }
            };
        }

        private ToolStripButton CreateButton(BarItem item)
        {
            ToolStripButton button = new ToolStripButton();
            EventHandler show = delegate(object sender, EventArgs e)
            {
                button.Name = item.Name;
                button.Text = item.Caption;
                button.ToolTipText = item.Hint;
                button.Image = item.Glyph;
                button.Enabled = item.Enabled;
                button.Visible = item.Visibility != BarItemVisibility.Never;
            };
            show(item, EventArgs.Empty);
            item.Changed += show;
            button.Click += delegate(object sender, EventArgs e) { OnItemClick(item); };
            return button;
        }

        private void OnItemClick(BarItem item)
        {
            ItemClickEventArgs e = new ItemClickEventArgs(item);
            item.RaiseItemClick(e);
            if (ItemClick != null)
                ItemClick(this, e);
        }
    }
}
