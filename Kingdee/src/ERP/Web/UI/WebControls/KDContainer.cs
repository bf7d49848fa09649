using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 可折叠的容器：标题栏（展开时显示 ExpTitle，折叠时显示 ColTitle，右侧是 ToolBars 中的控件），
    /// 下面是 Controls 中的内容；点击标题在客户端折叠/展开内容。
    /// </summary>
    [ToolboxData("<{0}:KDContainer runat=server></{0}:KDContainer>")]
    [ParseChildren(false)]
    [PersistChildren(true)]
    public class KDContainer : WebControl, INamingContainer
    {
        private ArrayList __toolBars;

        public KDContainer()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>展开时的标题</summary>
        public string ExpTitle
        {
            get { object o = ViewState["ExpTitle"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ExpTitle"] = value; }
        }

        /// <summary>折叠时的标题</summary>
        public string ColTitle
        {
            get { object o = ViewState["ColTitle"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ColTitle"] = value; }
        }

        public Unit TitleWidth
        {
            get { object o = ViewState["TitleWidth"]; return o == null ? Unit.Empty : (Unit)o; }
            set { ViewState["TitleWidth"] = value; }
        }

        public string BehaviorPath
        {
            get { object o = ViewState["BehaviorPath"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["BehaviorPath"] = value; }
        }

        public string ImagesPath
        {
            get { object o = ViewState["ImagesPath"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ImagesPath"] = value; }
        }

        /// <summary>标题栏右侧的控件（如 KDIcon）</summary>
        public IList ToolBars
        {
            get
            {
                if (__toolBars == null)
                {
                    __toolBars = new ArrayList();
                }
                return __toolBars;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string bodyId = this.ClientID + "_body";
            string titleId = this.ClientID + "_title";

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "KDContainerTitle");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            if (!TitleWidth.IsEmpty)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, TitleWidth.ToString());
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, titleId);
            writer.AddStyleAttribute("cursor", "pointer");
            // 折叠/展开内容，并切换标题
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick,
                "var b=document.getElementById('" + bodyId + "');var c=b.style.display!='none';b.style.display=c?'none':'';"
                + "this.innerHTML=c?" + JsString(ColTitle) + ":" + JsString(ExpTitle) + ";");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.WriteEncodedText(ExpTitle);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            foreach (object bar in ToolBars)
            {
                Control c = bar as Control;
                if (c != null)
                {
                    c.RenderControl(writer);
                }
            }
            writer.RenderEndTag();

            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, bodyId);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            base.RenderContents(writer);
            writer.RenderEndTag();
        }

        private static string JsString(string s)
        {
            return "'" + System.Web.HttpUtility.HtmlEncode(s ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'") + "'";
        }
    }
}
