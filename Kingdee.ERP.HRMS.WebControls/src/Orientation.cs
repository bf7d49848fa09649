namespace Kingdee.ERP.HRMS.WebControls
{
    /// <summary>
    /// 菜单方向
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// 水平
        /// </summary>
        Horizontal = 0,
        /// <summary>
        /// 垂直
        /// </summary>
       Vertical=1
    }
}
