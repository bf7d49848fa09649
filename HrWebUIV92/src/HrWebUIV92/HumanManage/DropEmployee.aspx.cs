/*
 * Prepares the confirmation text for deleting one employee, named by the id query value, on the
 * first load of the page. Page_Load loads the employee and runs three checks in a fixed order: the
 * process status, whether it is the current employee, and the permission range through HasRight.
 * It stops at the first check that fails. A failure sets canDelete to false and puts a failure
 * heading and a reason in info and detailInfo. Passing every check sets canDelete to true, with a
 * confirmation prompt and a warning that names the employee.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ApproveSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// DropEmployee 的摘要说明。
    /// </summary>
    public class DropEmployee : Kingdee.HR.Base.KDBasePage
    {
        #region 变量定义
        protected System.Guid m_emid = System.Guid.Empty;
        #endregion 变量定义

        #region DeclareControl
        protected KDErpButton imgHightLevel;
        protected KDErpButton imgBtnSure;

        protected System.Web.UI.WebControls.Literal ltscript;
        protected string info;
        protected string detailInfo;
        protected bool canDelete;
        #endregion

        #region PageLoad
        private void Page_Load(object sender, System.EventArgs e)
        {
            //载入语言资源
            base.PrepareResources(typeof(HrWebUIV92.HumanManage.DropEmployee));
            // The checks run only on the first request. On a postback these plain fields keep
            // their defaults: canDelete is false, and info and detailInfo are null.
            if (!IsPostBack)
            {
                if (Request["id"] != null && Request["id"] != "")
                {

                    // The id must be GUID text, because the Guid constructor throws
                    // FormatException for any other text.
                    Guid emid = new Guid(Request["id"]);
                    Employee em = Employee.GetEmployee(emid);
                    // An id with no matching employee returns early, leaving canDelete false and
                    // both messages null.
                    if (em == null)
                    {
                        return;
                    }
                    // A ProcessStatus of 1 blocks deletion, and the resource text ties this state
                    // to a pending onboarding approval.
                    if (em.ProcessStatus == 1)
                    {
                        this.canDelete = false;
                        info = HRResource.GetResource("职员删除失败","009019054026");
                        detailInfo = HRResource.GetResource("职员正处于入职手续审批中，不能删除","009019031344");
                        return;

                    }
                    // Compares the loaded employee with WebUtils.CurrentEmployee using Employee's
                    // == operator, so that a user cannot delete their own record.
                    if (em == WebUtils.CurrentEmployee)
                    {
                        this.canDelete = false;
                        info = HRResource.GetResource("职员删除失败","009019054026");
                        detailInfo = HRResource.GetResource(" 职员不能删除自己！","009019031341");
                        return;
                    }
                    if (!this.HasRight(emid))
                    {
                        this.canDelete = false;
                        info = HRResource.GetResource("职员删除失败","009019054026");
                        detailInfo = HRResource.GetResource(" 你没有权限删除该职员！","009019031343");
                        return;
                    }
                    this.canDelete = true;
                    info = HRResource.GetResource("您是否确认要删除选定的职员？","009019031337");
                    // detailInfo is inserted as HTML with line breaks and non-breaking-space
                    // indents, so only the employee name, the fourth item, is HTML-encoded.
                    this.detailInfo = string.Format(@"{0}<br>&nbsp;&nbsp;&nbsp;&nbsp;{1}<br>{2}<br>&nbsp;&nbsp;&nbsp;&nbsp;{3}", HRResource.GetResource("提示","009019031338"), HRResource.GetResource("删除职员将永久删除系统记录的该职员的所有数据，不可恢复","009019031339"), HRResource.GetResource("你选择了删除以下员工","009019031340"), HttpUtility.HtmlEncode(em.Name));
                }
            }

        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.imgHightLevel.Text = HRResource.GetResource("高级&gt;&gt;","009019028400");
            this.imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
        }
        #endregion

        /// <summary>
        /// Grants the right when the employee's organizational unit code begins, by ordinal
        /// comparison, with any of the user's permission range codes for this module GUID. For
        /// example, range 01 matches unit 0103 but not 0201.
        /// </summary>
        private bool HasRight(Guid em_id)
        {
            Employee em = new Employee(em_id);
            string[] ids = WebUtils.GetUserPermissionRanges(new Guid(@"D6388136-CC5E-43D9-B5A2-393FF0D2D10C"));
            string ouCode = em.OrganizationalUnit.Code;
            bool hasRight = false;
            foreach (string id in ids)
            {
                // Null and empty codes are skipped because every string starts with an empty
                // string, so such a code would match any unit.
                if (id == null || id == string.Empty)
                {
                    continue;
                }
                if (ouCode.StartsWith(id, StringComparison.Ordinal))
                {
                    hasRight = true;
                    break;
                }
            }
            return hasRight;
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
        }
    }
}
