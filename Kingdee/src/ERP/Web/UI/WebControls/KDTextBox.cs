using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 文本输入框：呈现为 input（多行时为 textarea），回发时取回 Text。
    /// </summary>
    [ToolboxData("<{0}:KDTextBox runat=server></{0}:KDTextBox>")]
    public class KDTextBox : TextBox
    {
        public KDTextBox()
        {
            this.CssClass = "KDTextBox";
        }
    }
}
