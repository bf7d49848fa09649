/*
 * Chooses whether a toolbar text box is single-line or a password box.
 */
namespace Kingdee.ERP.HRMS.WebControls
{
    /// <summary>
    /// 工具条文本框类型，不要使用.net1.x中该枚举属性名一样的类型
    /// </summary>
    public enum ToolbarTextBoxMode
    {
        SingleLine,//单行
        Password//密码框
    }

}
