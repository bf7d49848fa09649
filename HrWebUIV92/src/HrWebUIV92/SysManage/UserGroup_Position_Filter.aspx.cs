/*
 * Filter dialog page for user group positions. It only sets its OK and Cancel captions and, on
 * first load, looks up the current user's unit code. The constructor hooks Init, so
 * InitializeComponent wires Load and sets the captions before Load runs.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.PersonSystem.PositionSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Archives.EmployeeRecords;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.SysManage
{
    public class UserGroup_Position_Filter : KDBasePage
    {
        // 页面内需要用到的控件列表
        #region 页面引用控件
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        #endregion 页面引用控件
 

        /// <summary>
        /// Filled only on the first request. On postbacks it stays null, because it is not kept
        /// anywhere between requests.
        /// </summary>
        protected string _unitcode = null;   //首页进来职位权限范围的默认值
        public UserGroup_Position_Filter()  // 构造函数
        {
            this.Page.Init += new System.EventHandler(Page_Init);
        }
        private void Page_Load(object sender, EventArgs e) // 加载页面通用的调用方法
        {
            this.PrepareResources(typeof(UserGroup_Position_Filter));

            if (!Page.IsPostBack)
            {
                //获取当前用户用户名
                string username = HttpContext.Current.User.Identity.Name;
                _unitcode = SysManager.GetUnitCode(username);
            }
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            btnOK.Text = HRResource.GetResource("确定", "009019027594");
            imgCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
    }
}
