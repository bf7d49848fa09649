/*
 * Confirms and carries out deletion of an organizational unit. On first load it refuses the
 * deletion when the unit, or any unit in its SubUnits, still has members in a redeployment
 * workflow or has an administrator; it redirects to the error page with a '~'-joined title and
 * detail. Otherwise it shows the unit name, a warning and a grid of affected employees. The
 * lbRefresh postback then performs the delete: it records the change, moves the employees to the
 * pool, writes history for the unit and its sub-units, runs pay-data matching and closes the
 * dialog returning true.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.LoginSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUIResource;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.SystemFrameworks.LogSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.QuerySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// QuashOrganizationalUnitPlan 的摘要说明。
    /// </summary>
    public class QuashOrganizationalUnitPlan : KDBasePage
    {
        protected System.Web.UI.WebControls.Label lbQuashMsg;
        protected System.Web.UI.WebControls.Literal ltUnitName;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;

        #region 成员
        /// <summary>
        /// Parsed from the unitid query value on every request, so that value must be a valid GUID
        /// or Page_Load throws.
        /// </summary>
        protected Guid m_unitid;
        protected string m_strRet;
        #endregion

        #region Web 窗体设计器生成的代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(QuashOrganizationalUnitPlan));
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("员工姓名", "009019030583");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位名称", "009019029003");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元名称", "009019029727");
            this.btnOK.Text = HRResource.GetResource("确定", "009019027594");
            this.imgCancel.Text = HRResource.GetResource("取消", "009019027595");
            m_unitid = new Guid(Request.QueryString["unitid"]);
            // Both are reset on every request, so only the request that completed the delete
            // carries a matching result.
            hdSalarySyn.Value = "";
            m_strRet = "";
            if (!IsPostBack)
            {
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
                DataTable dt = OrganizationalUnit.GetMembersInRedeployeeWorkflow(m_unitid);
                // The checks run for the unit itself first, workflow members then administrator,
                // and then as the same pair for each sub-unit; the first failure redirects and the
                // remaining checks are skipped.
                if (dt!=null && dt.Rows.Count > 0)
                {
                    string ds = Server.UrlEncode(HRResource.GetResource("删除单元失败！","009019030893"));
                    string ts = Server.UrlEncode(unit.Name + HRResource.GetResource("已经分配职员，但此职员仍在异动工作流中，尚未入职。在该工作流生效以前，不能删除该部门！", "009019030897"));
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ds + "~" + ts;
                    Response.Redirect(url);
                    return;
                }
                //判断该部门是否存在管理员
                if (SysManager.IsExistAdmin(unit.ID))
                {
                    string ds = Server.UrlEncode(HRResource.GetResource("删除单元失败！", "009019030893"));
                    string ts = Server.UrlEncode(unit.Name + HRResource.GetResource("已存在管理员，请将管理员调离后再删除！", "009019030896"));
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ds + "~" + ts;
                    Response.Redirect(url);
                    return;
                }

                //判断该部门下属的成员是否存在异动工作流中                
                foreach (OrganizationalUnit item in unit.SubUnits)
                {
                    dt = OrganizationalUnit.GetMembersInRedeployeeWorkflow(item.ID);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string ds = Server.UrlEncode(HRResource.GetResource("删除单元失败！","009019030893"));
                        string ts = Server.UrlEncode(item.Name + HRResource.GetResource("已经分配职员，但此职员仍在异动工作流中，尚未入职。在该工作流生效以前，不能删除该部门！", "009019030897"));
                        string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ds + "~" + ts;
                        Response.Redirect(url);
                        return;
                    }

                    //判断该部门下属的成员是否存在管理员
                    if (SysManager.IsExistAdmin(item.ID))
                    {
                        string ds = Server.UrlEncode(HRResource.GetResource("删除单元失败！", "009019030893"));
                        string ts = Server.UrlEncode(item.Name + HRResource.GetResource("已存在管理员，请将管理员调离后再删除！", "009019030896"));
                        string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ds + "~" + ts;
                        Response.Redirect(url);
                        return;
                    }
                }
                this.ltUnitName.Text = unit.Name;
                this.lbQuashMsg.Text = HRResource.GetResource("删除该组织单元时，其下属的所有的员工将被移动到人力资源池中！", "009019030902");
                // The grid gets its rows through dgItemList_GetDataSource rather than from a
                // DataSource assigned here.
                this.dgItemList.DataBind();
            }
        }

        protected DataTable GetDatasource()
        {
            // Rows for the grid come from this lookup, keyed by a fixed GUID and the current
            // m_unitid.
            return OrganizationalUnit.GetEmployeeWithSubUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), m_unitid);
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            // Only an empty source is filled, so a source already set on the grid is kept.
            if (grid.DataSource == null)
            {
                grid.DataSource = GetDatasource();
            }
        }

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
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnOK.Text = HRResource.GetResource("确定", "009019027594");
            this.imgCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            try
            {
                //取下属团队的ID
                OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
                // The sub-unit table is read before any delete step runs, and is used afterwards
                // to write one history entry per sub-unit.
                DataTable dt = org.SubUnitsDT;
                //留下痕迹
                OrgUnitRecoder recoder = new OrgUnitRecoder();
                recoder.OperatorID = WebUtils.CurrentUser.ID;
                // The recorder receives the unit before employees are moved and is told to Record
                // only after the move; the move is dated today at midnight through the short-date
                // round trip. An exception at any step skips the rest and goes to the catch.
                recoder.Delete(org);
                //移除人员到人力资源池				
                org.MoveEmpToPool(DateTime.Parse(DateTime.Now.ToShortDateString()));

                recoder.Record();
                //记录组织变更历史
                HistoryControl hc = new HistoryControl();
                hc.RecordOrgunit(m_unitid, HistoryControl.DeleteOrgUnitType, WebUtils.CurrentUser.ID);
                // i holds the row count and j walks rows 0 to count-1, parsing each sub-unit's id
                // column as a GUID.
                for (int i = dt.Rows.Count, j = 0; j < i; j++)
                {
                    hc.RecordOrgunit(new Guid(dt.Rows[j]["id"].ToString()), HistoryControl.DeleteOrgUnitType, WebUtils.CurrentUser.ID);
                }

                #region   人员匹配:

                string strRet = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + m_unitid.ToString() + "|OperationType~3");
                //ImpType为机构ID传入2

                string[] strTempOne = strRet.Split('|');
                // The reply is split on '|' and its second segment on '~', keeping the second
                // value: for "a~1|b~done" the kept value is "done". A reply lacking those parts
                // throws, and the catch sends the user to the error page instead of closing the
                // dialog.
                string[] strTempTwo = strTempOne[1].Split('~');

                hdSalarySyn.Value = strTempTwo[1];
                // m_strRet is the same value with line breaks and tabs removed, while hdSalarySyn
                // keeps it unchanged.
                m_strRet = strTempTwo[1].Replace("\n", "").Replace("\r", "").Replace("\t", "");
                // Returns true to the opener and closes the dialog only after every step above has
                // succeeded.
                ltscript.Text = "m_dictReturn=true;window.close()";

                #endregion

            }
            catch (Exception ex)
            {
                // The error page receives an encoded title and the exception message, joined by
                // '~'.
                string ds = Server.UrlEncode(HRResource.GetResource("删除单元失败！","009019030893"));
                string ts = ex.Message;
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ds + "~" + ts;
                Response.Redirect(url);
            }
        }


        #endregion

    }
}
