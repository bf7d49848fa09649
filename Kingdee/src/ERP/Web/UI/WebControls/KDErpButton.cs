using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 业务页面的提交按钮：呈现为 input 按钮，回发时引发 Click。
    /// </summary>
    [ToolboxData("<{0}:KDErpButton runat=server Text=KDErpButton></{0}:KDErpButton>")]
    public class KDErpButton : Button
    {
        /// <summary>
        /// 默认样式类 KDErpButton，页面可再指定 CssClass。
        /// </summary>
        public KDErpButton()
        {
            this.CssClass = "KDErpButton";
        }
    }
}
