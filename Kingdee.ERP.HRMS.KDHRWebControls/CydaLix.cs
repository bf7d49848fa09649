using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.HRMS.KDHRWebControls
{
    /// <summary>
    /// 套打（iNote）控件：在浏览器中由 BehaviorPath 下的客户端行为显示、打印套打模板（如职员简历表）。
    /// 客户端行为不在本程序中，服务器端只呈现带行为路径的容器（替身）。
    /// </summary>
    [ToolboxData("<{0}:CydaLix runat=server></{0}:CydaLix>")]
    public class CydaLix : WebControl
    {
        public CydaLix()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>客户端行为所在的目录（如 ../iNoteBehaviors/）</summary>
        public string BehaviorPath
        {
            get { return (string)ViewState["BehaviorPath"] ?? ""; }
            set { ViewState["BehaviorPath"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute("behaviorpath", BehaviorPath);
        }
    }
}
