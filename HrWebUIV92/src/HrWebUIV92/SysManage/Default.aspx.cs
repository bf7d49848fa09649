/*
 * Builds the navigation tree of the log management area on the first request, after
 * LoginLib.CheckDog passes. The tree has a log management root and a log settings link, shown only
 * when SysManager.GetAdminType reports SysManagerType.SysManager for the signed-in user. It also
 * has a log view node with system and permission log leaves. The leaf links open in the frmright
 * frame and pass the log kind to LogList.aspx through the ID query string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.OrgManage;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.WebUI;
using System.Data.SqlClient;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.SysManage
{
    public class CDefault : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDTreeView treeveiw;

        public CDefault()
        {
            // Init is hooked in the constructor so that InitializeComponent can attach the Load
            // handler before Load runs.
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(CDefault));

            //Banner 标题...
            MyBanner1.text = HRResource.GetResource("日志管理", "009019027922");

            // The tree is built only when the request is not a postback, so a postback adds no
            // nodes.
            if (!IsPostBack)
            {
                //检查加密狗
                try
                {
                    LoginLib.CheckDog("gr");
                }
                catch (Exception ex)
                {
                    // A failed check sends the user to the error page and returns before any node
                    // is built.
                    RedirectErrorPage(this, ex);
                    return;
                }

                // The authenticated user's name decides below whether the settings link is added.
                string strCurrentUserName = HttpContext.Current.User.Identity.Name;

                this.treeveiw.ExpandLevel = 2;

                //日志管理树
                KDTreeNode kdtn0 = new KDTreeNode();
                kdtn0.ID = "tndeventlogmanager";
                kdtn0.Text = HRResource.GetResource("日志管理", "009019027922");
                treeveiw.Nodes.Add(kdtn0);
                kdtn0.Expanded = true;

                // Only the system manager admin type gets the settings entry, and every other user
                // sees only the view branch.
                if (SysManager.GetAdminType(strCurrentUserName) == SysManagerType.SysManager)
                {
                    KDTreeNode kdtn5 = new KDTreeNode();
                    kdtn5.ID = "tndeventlogsetting";
                    kdtn5.Text = HRResource.GetResource("日志设置", "009019027930");
                    kdtn5.NavigateUrl = "LogSetting.aspx";
                    kdtn5.Target = "frmright";
                    kdtn0.Nodes.Add(kdtn5);
                }
                KDTreeNode kdtn7 = new KDTreeNode();
                kdtn7.ID = "tndeventlogsearch";
                kdtn7.Text = HRResource.GetResource("日志查看", "009019027931");
                // The view node has no NavigateUrl and serves only to group the two log list
                // links.
                kdtn0.Nodes.Add(kdtn7);

                KDTreeNode kdtn8 = new KDTreeNode();
                kdtn8.ID = "tndeventlogsystem";
                kdtn8.Text = HRResource.GetResource("系统日志", "009019027932");
                // The system and permission leaves differ only in the ID query value passed to
                // LogList.aspx.
                kdtn8.NavigateUrl = "LogList.aspx?ID=System";
                kdtn8.Target = "frmright";
                kdtn7.Nodes.Add(kdtn8);

                KDTreeNode kdtn9 = new KDTreeNode();
                kdtn9.ID = "tndeventlogpermission";
                kdtn9.Text = HRResource.GetResource("权限日志", "009019027933");
                kdtn9.NavigateUrl = "LogList.aspx?ID=Permission";
                kdtn9.Target = "frmright";
                kdtn7.Nodes.Add(kdtn9);

                kdtn7.Expanded = true;

            }
        }

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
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
