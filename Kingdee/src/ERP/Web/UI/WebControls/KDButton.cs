using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 按钮：呈现为 input 按钮，回发时引发 Click。
    /// </summary>
    [ToolboxData("<{0}:KDButton runat=server Text=KDButton></{0}:KDButton>")]
    public class KDButton : Button
    {
        public KDButton()
        {
            this.CssClass = "KDButton";
        }
    }
}
