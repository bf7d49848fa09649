using System;
using System.Web.UI;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 页签控件：即 Kingdee.Web.UI.WebControls.KDTabStripOld（AddItem、NumTabShow、HiddenMoreIcon、PopWidth、
    /// SelectedIndex 与 SelectedIndexChange 都在那里）。
    /// </summary>
    [ToolboxData("<{0}:KDTabStrip runat=server></{0}:KDTabStrip>")]
    public class KDTabStrip : Kingdee.Web.UI.WebControls.KDTabStripOld
    {
    }
}
