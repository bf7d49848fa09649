/*
 * Enumerates two display modes, a single list and a tree list, with fixed values 0 and 1.
 */
namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 显示方式
    /// </summary>
    public enum DisplayMode
    {
        SingleList = 0,
        TreeList = 1,
    }
}
