namespace Kingdee.K3.HR.ClientCommon.UserControls
{
    /// <summary>
    /// 选择发生变化时发生
    /// </summary>
    /// <param name="sender">触发控件</param>
    public delegate void SelectedEmployeesChangeEventHandler(object sender, SelectedEmployeesChangeEventArgs e);
}
