/*
 * Numbers the control's render paths 0 to 2; MaxPath, 3, follows them.
 */
namespace Kingdee.ERP.HRMS.WebControls
{
    /// <summary>
    /// 渲染路径ID。控件内部使用
    /// </summary>
    public enum RenderPathID
    {
        DownlevelPath = 0,
        UplevelPath = 1,
        DesignerPath = 2,
        MaxPath = 3
    }

}
