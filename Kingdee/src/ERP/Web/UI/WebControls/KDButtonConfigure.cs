namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 按钮配置
    /// </summary>
    public struct KDButtonConfigure
    {
        /// <summary>
        /// 输出至客户端页面的onload脚本KEY,通过注册这个来把脚本写入至onload
        /// </summary>
        public const string OnLoadScriptKey = "KDButtonOnLoadKey";
    }
}
