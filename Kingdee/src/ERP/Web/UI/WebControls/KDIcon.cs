using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 图标按钮：图片（ImagePath + ImageName）加可选文字；点击时执行 ClientEvent 脚本，
    /// EnableServerEvent 为真时再回发并引发 Click。
    /// </summary>
    [ToolboxData("<{0}:KDIcon runat=server></{0}:KDIcon>")]
    public class KDIcon : WebControl, IPostBackEventHandler
    {
        public event EventHandler Click;

        public KDIcon()
            : base(HtmlTextWriterTag.Span)
        {
        }

        public string Text
        {
            get { object o = ViewState["Text"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["Text"] = value; }
        }

        /// <summary>图片所在路径（带结尾的 /）</summary>
        public string ImagePath
        {
            get { object o = ViewState["ImagePath"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ImagePath"] = value; }
        }

        public string ImageName
        {
            get { object o = ViewState["ImageName"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ImageName"] = value; }
        }

        /// <summary>是否在图片后显示 Text</summary>
        public bool ShowText
        {
            get { object o = ViewState["ShowText"]; return o != null && (bool)o; }
            set { ViewState["ShowText"] = value; }
        }

        /// <summary>点击时执行的客户端脚本</summary>
        public string ClientEvent
        {
            get { object o = ViewState["ClientEvent"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ClientEvent"] = value; }
        }

        /// <summary>点击时是否回发并引发 Click</summary>
        public bool EnableServerEvent
        {
            get { object o = ViewState["EnableServerEvent"]; return o != null && (bool)o; }
            set { ViewState["EnableServerEvent"] = value; }
        }

        /// <summary>客户端行为脚本路径</summary>
        public string BehaviorPath
        {
            get { object o = ViewState["BehaviorPath"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["BehaviorPath"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            string script = ClientEvent;
            if (this.Enabled && EnableServerEvent && Page != null)
            {
                script = (script.Length > 0 ? script + ";" : "") + Page.ClientScript.GetPostBackEventReference(this, string.Empty);
            }
            if (this.Enabled && script.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, script);
                writer.AddStyleAttribute("cursor", "pointer");
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (ImageName.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, ImagePath + ImageName);
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, this.ToolTip);
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }
            if (ShowText)
            {
                writer.WriteEncodedText(Text);
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (EnableServerEvent && Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }
    }
}
