// Stand-in for the IE Web Controls (Microsoft.Web.UI.WebControls), which cannot be had here.
// Toolbar: buttons rendered as links; a click posts back the button's index and raises ButtonClick
// with the button as sender.
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
    public abstract class ToolbarItem
    {
        public string ID { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string ToolTip { get; set; } = string.Empty;
        public bool Enabled { get; set; } = true;
    }

    public class ToolbarButton : ToolbarItem
    {
        public string ImageUrl { get; set; } = string.Empty;
    }

    public class ToolbarSeparator : ToolbarItem { }

    [ParseChildren(true, "Items")]
    public class Toolbar : WebControl, IPostBackEventHandler
    {
        private readonly ArrayList _items = new ArrayList();

        public Toolbar() : base(HtmlTextWriterTag.Div) { }

        public event EventHandler ButtonClick;

        public IList Items { get { return _items; } }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is ToolbarItem) _items.Add(obj);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                ToolbarItem item = (ToolbarItem)_items[i];
                if (item is ToolbarSeparator)
                {
                    writer.Write(" | ");
                    continue;
                }
                if (item.Enabled && Page != null)
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()));
                if (!string.IsNullOrEmpty(item.ToolTip)) writer.AddAttribute(HtmlTextWriterAttribute.Title, item.ToolTip);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                ToolbarButton button = item as ToolbarButton;
                if (button != null && !string.IsNullOrEmpty(button.ImageUrl))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(button.ImageUrl));
                    writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                }
                writer.WriteEncodedText(item.Text ?? string.Empty);
                writer.RenderEndTag();
            }
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            int i;
            if (!int.TryParse(eventArgument, out i) || i < 0 || i >= _items.Count) return;
            ToolbarItem item = (ToolbarItem)_items[i];
            if (item.Enabled && ButtonClick != null) ButtonClick(item, EventArgs.Empty);
        }
    }
}
