using System;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// F7 选择框：只读文本框显示选中的 Text，旁边的按钮打开 F7Url 选择页；选择页把结果写回
    /// 名为 ClientID_text / ClientID_value 的两个输入框，回发时取回 Text 与 Value。
    /// </summary>
    [ToolboxData("<{0}:KDF7Selector runat=server></{0}:KDF7Selector>")]
    public class KDF7Selector : WebControl, IPostBackDataHandler
    {
        public KDF7Selector()
            : base(HtmlTextWriterTag.Span)
        {
        }

        /// <summary>选择页地址</summary>
        public string F7Url
        {
            get { object o = ViewState["F7Url"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["F7Url"] = value; }
        }

        public string Text
        {
            get { object o = ViewState["Text"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["Text"] = value; }
        }

        public string Value
        {
            get { object o = ViewState["Value"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["Value"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
            {
                Page.RegisterRequiresPostBack(this);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID + "$text");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_value");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID + "$value");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "...");
            if (this.Enabled && F7Url.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "window.open('" + F7Url.Replace("'", "\\'") + "','_blank')");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string text = postCollection[this.UniqueID + "$text"];
            string value = postCollection[this.UniqueID + "$value"];
            if (text == null && value == null)
            {
                return false;
            }
            bool changed = text != Text || value != Value;
            Text = text ?? string.Empty;
            Value = value ?? string.Empty;
            return changed;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
