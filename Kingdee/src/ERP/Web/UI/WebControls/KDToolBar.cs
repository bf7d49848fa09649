using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 工具栏：ItemText 中以 | 分隔的每一项呈现为一个按钮；点击回发该项的序号并引发 ItemClick。
    /// 客户端可调用 元素.Disabled(序号, 真假) 使某一项失效/生效。
    /// </summary>
    [ToolboxData("<{0}:KDToolBar runat=server></{0}:KDToolBar>")]
    public class KDToolBar : WebControl, IPostBackEventHandler
    {
        private const string ScriptKey = "Kingdee.ERP.Web.UI.WebControls.KDToolBar";

        public event CommandEventHandler ItemClick;

        public KDToolBar()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>各项的文字，以 | 分隔</summary>
        public string ItemText
        {
            get { object o = ViewState["ItemText"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ItemText"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null && !Page.ClientScript.IsStartupScriptRegistered(typeof(KDToolBar), ScriptKey))
            {
                Page.ClientScript.RegisterStartupScript(typeof(KDToolBar), ScriptKey,
                    "function KDToolBar_Init(bar){bar.Disabled=function(i,d){var b=bar.getElementsByTagName('input')[i];if(b)b.disabled=d;};}", true);
            }
            if (Page != null)
            {
                Page.ClientScript.RegisterStartupScript(typeof(KDToolBar), ScriptKey + this.ClientID,
                    "KDToolBar_Init(document.getElementById('" + this.ClientID + "'));", true);
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (ItemText.Length == 0)
            {
                return;
            }
            string[] items = ItemText.Split('|');
            for (int i = 0; i < items.Length; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, items[i]);
                if (!this.Enabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                }
                else if (Page != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, i.ToString()));
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// 回发参数为项的序号：ItemClick 的 CommandName 是该项文字，CommandArgument 是序号。
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            int index;
            string[] items = ItemText.Split('|');
            if (!int.TryParse(eventArgument, out index) || index < 0 || index >= items.Length)
            {
                return;
            }
            if (ItemClick != null)
            {
                ItemClick(this, new CommandEventArgs(items[index], index));
            }
        }
    }
}
