// Stand-in for DevExpress.XtraLayout (DevExpress is not available): the layout control places its
// items one under the other in a scrolling panel, each its caption at the left and its control
// filling the rest of the width; a saved layout (XML) orders, names and hides the items.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace DevExpress.XtraLayout
{
    /// <summary>An item of the layout: its name and caption.</summary>
    public class BaseLayoutItem
    {
        public string Name { get; set; }
        public virtual string Text { get; set; }
    }

    /// <summary>An item that shows a control with its caption.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private readonly Label caption = new Label();

        internal LayoutControlItem(Control control)
        {
            Control = control;
            caption.TextAlign = ContentAlignment.MiddleLeft;
            TextVisible = true;
        }

        public Control Control { get; private set; }

        internal Label Caption
        {
            get { return caption; }
        }

        public override string Text
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        /// <summary>Whether the caption is shown; without it the control takes the whole width.</summary>
        public bool TextVisible { get; set; }

        internal bool Visible = true;
    }

    /// <summary>A group of items (a page of a tabbed group).</summary>
    public class LayoutGroup : BaseLayoutItem
    {
    }

    /// <summary>A group whose pages are groups.</summary>
    public class TabbedControlGroup : BaseLayoutItem
    {
        private readonly List<LayoutGroup> tabPages = new List<LayoutGroup>();

        public List<LayoutGroup> TabPages
        {
            get { return tabPages; }
        }
    }

    /// <summary>The items of a layout control.</summary>
    public class LayoutItemCollection : List<BaseLayoutItem>
    {
        public BaseLayoutItem FindByName(string name)
        {
            return Find(delegate(BaseLayoutItem item) { return item.Name == name; });
        }
    }

    /// <summary>The layout control: places its items one under the other.</summary>
    public class LayoutControl : UserControl
    {
        private const int Gap = 4;
        private const int CaptionWidth = 110;
        private readonly LayoutItemCollection items = new LayoutItemCollection();
        private List<BaseLayoutItem> defaultItems = new List<BaseLayoutItem>();
        private int updateCount;

        public LayoutControl()
        {
            AutoScroll = true;
        }

        public LayoutItemCollection Items
        {
            get { return items; }
        }

        /// <summary>Adds a control with its caption under the items there.</summary>
        public LayoutControlItem AddItem(string text, Control control)
        {
            LayoutControlItem item = new LayoutControlItem(control);
            item.Text = text;
            items.Add(item);
            Controls.Add(item.Caption);
            Controls.Add(control);
            Arrange();
            return item;
        }

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
            Arrange();
        }

        /// <summary>Keeps the items there as the default layout.</summary>
        public void SetDefaultLayout()
        {
            defaultItems = new List<BaseLayoutItem>(items);
        }

        /// <summary>Goes back to the default layout: the items added since leave, with their captions and controls.</summary>
        public void RestoreDefaultLayout()
        {
            foreach (BaseLayoutItem item in items.ToArray())
            {
                if (defaultItems.Contains(item))
                    continue;
                items.Remove(item);
                LayoutControlItem controlItem = item as LayoutControlItem;
                if (controlItem != null)
                {
                    Controls.Remove(controlItem.Caption);
                    Controls.Remove(controlItem.Control);
                }
            }
            Arrange();
        }

        /// <summary>
        /// Applies a saved layout: each element with a Name attribute that names an item puts that
        /// item next, with its Text and Visible attributes when given.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            List<BaseLayoutItem> ordered = new List<BaseLayoutItem>();
            foreach (XmlElement element in doc.SelectNodes("//*[@Name]"))
            {
                BaseLayoutItem item = items.FindByName(element.GetAttribute("Name"));
                if (item == null || ordered.Contains(item))
                    continue;
                ordered.Add(item);
                if (element.HasAttribute("Text"))
                    item.Text = element.GetAttribute("Text");
                LayoutControlItem controlItem = item as LayoutControlItem;
                if (controlItem != null && element.HasAttribute("Visible"))
                    controlItem.Visible = bool.Parse(element.GetAttribute("Visible"));
            }
            foreach (BaseLayoutItem item in items)
            {
                if (!ordered.Contains(item))
                    ordered.Add(item);
            }
            items.Clear();
            items.AddRange(ordered);
            Arrange();
        }

        /// <summary>A window listing the items, where an item is shown or hidden by its check box.</summary>
        public void ShowCustomizationForm()
        {
            Form form = new Form();
            form.Text = "Customization";
            CheckedListBox list = new CheckedListBox();
            list.Dock = DockStyle.Fill;
            List<LayoutControlItem> listed = new List<LayoutControlItem>();
            foreach (BaseLayoutItem item in items)
            {
                LayoutControlItem controlItem = item as LayoutControlItem;
                if (controlItem == null)
                    continue;
                listed.Add(controlItem);
                list.Items.Add(controlItem.Text.Length > 0 ? controlItem.Text : controlItem.Name, controlItem.Visible);
            }
            list.ItemCheck += delegate(object sender, ItemCheckEventArgs e)
            {
                listed[e.Index].Visible = e.NewValue == CheckState.Checked;
                Arrange();
            };
            form.Controls.Add(list);
            form.Show(this);
        }

        /// <summary>Shows the layout, as it is drawn, in a print preview.</summary>
        public void ShowPrintPreview()
        {
            Bitmap image = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
            PrintDocument document = new PrintDocument();
            document.PrintPage += delegate(object sender, PrintPageEventArgs e) { e.Graphics.DrawImage(image, e.MarginBounds.Location); };
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = document;
                preview.ShowDialog(this);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Arrange();
        }

        /// <summary>Places the shown items one under the other.</summary>
        private void Arrange()
        {
            if (updateCount > 0)
                return;
            int y = Gap + AutoScrollPosition.Y;
            int width = Math.Max(CaptionWidth + 40, ClientSize.Width - 2 * Gap);
            foreach (BaseLayoutItem item in items)
            {
                LayoutControlItem controlItem = item as LayoutControlItem;
                if (controlItem == null)
                    continue;
                controlItem.Caption.Visible = controlItem.Visible && controlItem.TextVisible;
                controlItem.Control.Visible = controlItem.Visible;
                if (!controlItem.Visible)
                    continue;
                int x = Gap;
                if (controlItem.TextVisible)
                {
                    controlItem.Caption.SetBounds(x, y, CaptionWidth - Gap, controlItem.Control.Height);
                    x += CaptionWidth;
                }
                controlItem.Control.SetBounds(x, y, width - x + Gap, controlItem.Control.Height);
                y += controlItem.Control.Height + Gap;
            }
        }
    }
}
