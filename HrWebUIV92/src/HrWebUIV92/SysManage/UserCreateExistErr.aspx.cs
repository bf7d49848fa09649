/*
 * Shows a page with no behaviour of its own: the constructor hooks Page_Init, which calls
 * InitializeComponent to attach the empty Page_Load handler.
 */
namespace HrWebUIV92.SysManage
{
    public class UserCreateExistErr : Kingdee.HR.Base.KDBasePage
    {
        public UserCreateExistErr()
        {
            // Subscribing Init here, before the page lifecycle starts, is what lets
            // InitializeComponent run and register the Load handler.
            this.Page.Init+=new System.EventHandler(this.Page_Init);
        }
        
        private void Page_Load(object sender, System.EventArgs e)
        {
           
        }


        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, System.EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
