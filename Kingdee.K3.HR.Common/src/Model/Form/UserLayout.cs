using System;
using System.Windows.Forms;

namespace Kingdee.K3.HR.Common.Model.Form
{
}

// The layout handlers stand in Kingdee.K3.HR.Common.Model, which the client's controls import.
namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 一类界面控件的布局处理：把用户保存的布局套到控件上，或把控件当前布局加入客户端布局缓存。
    /// 具体类由配置节 "ClientLayoutCtrl" 按控件类型指定("Type"项为"类型全名,程序集名")。
    /// </summary>
    public abstract class UserLayoutBase
    {
        /// <summary>从保存的布局设置控件</summary>
        public abstract void SetLayoutFromStream(Control ctrl, string namespaceName, string formName);

        /// <summary>把控件当前布局加入布局缓存</summary>
        public abstract void AddLayout(Control ctrl, string namespaceName, string formName);
    }
}
