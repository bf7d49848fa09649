using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    /// <summary>
    /// 数据发生改变
    /// </summary>
    /// <param name="sender">触发控件</param>
    public delegate void SelectedEmployeesDataChangeEventHandler(object sender, SelectedEmployeesDataChangeEventArgs e);
}
