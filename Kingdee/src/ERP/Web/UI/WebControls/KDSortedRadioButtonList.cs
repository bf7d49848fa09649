using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 单选按钮列表：项按加入的次序排列，回发时取回 SelectedIndex。
    /// </summary>
    [ToolboxData("<{0}:KDSortedRadioButtonList runat=server></{0}:KDSortedRadioButtonList>")]
    public class KDSortedRadioButtonList : RadioButtonList
    {
    }
}
