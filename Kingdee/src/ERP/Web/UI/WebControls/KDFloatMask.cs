using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 数值输入框：呈现为 input，回发时取回 Text（页面自行把 Text 转为数值）。
    /// </summary>
    [ToolboxData("<{0}:KDFloatMask runat=server></{0}:KDFloatMask>")]
    public class KDFloatMask : TextBox
    {
        public KDFloatMask()
        {
            this.CssClass = "KDFloatMask";
        }
    }
}
