using System.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 绩效考核表单设置
    /// </summary>
    /// <param name="sender">触发事件对象</param>
    /// <param name="e">事件参数</param>
    /// <param name="columnData">返回控件列数据</param>
    public delegate void AppraiseProcessFormControlGetColumnData(object sender, AppraiseProcessFormControlColumnDataEventArgs e, out AppraiseProcessFormControlColumnData columnData);
}
