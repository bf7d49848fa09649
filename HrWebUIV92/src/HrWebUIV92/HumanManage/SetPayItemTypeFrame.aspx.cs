/*
 * Page whose code only prepares its localized resources on every load. Page_Load is wired during
 * OnInit, before base.OnInit runs.
 */
namespace HrWebUIV92.HumanManage
{
    public class SetPayItemTypeFrame : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SetPayItemTypeFrame));
        }

        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

    }
}
