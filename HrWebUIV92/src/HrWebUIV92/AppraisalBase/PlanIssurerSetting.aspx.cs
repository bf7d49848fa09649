/*
 * Edits who may view and issue plans for each planner-issuer pair, plus one page-wide switch that
 * lets direct subordinates view their superior's plan. The grid gets its rows from the business
 * facade's GetPlanIssurerList through the GetDataSource event, keyed by FID. The public helpers
 * turn a row's permission code and subordinate flag into checkbox states and visible names. This
 * page writes codes 0 (none), 1 (view) and 3 (view and issue), while the readers also treat 2 as
 * view and issue. Save collects every row into parallel ';'-terminated id and code lists and sends
 * them with the switch in one batch update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;

namespace HrWebUIV92.AppraisalBase
{
	public class PlanIssurerSetting : KDBasePage
    {
        protected Label MessInfo;
        protected Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected CheckBox chkViewHighUpPlan;
        protected LinkButton lbnSave;
        protected LinkButton lbnSelectAll;
        protected LinkButton lbnClearAll;
        protected Literal lt_script;

        #region 得到GRID表头
        /// <summary>
        /// Replaces the header text of columns 1 to 6 with localized resources, with columns 2 and
        /// 4 sharing one resource; column 0's header is not changed here.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("计划执行人", "009036040775");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所任职位", "009036040776");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("计划下达人", "009036040777");
            dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所任职位", "009036040776");
            dgItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("查看权", "009036040778");
            dgItemList.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("下达权", "009036040779");
            chkViewHighUpPlan.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("允许直接下级查看上级计划", "009036040785");
        }
        #endregion

		private void Page_Load(object sender, EventArgs e)
		{
            PrepareResources(typeof(PlanIssurerSetting));
            // Cleared on every request so an alert from a previous save is not shown again.
            lt_script.Text = "";

			if(!IsPostBack)
			{
                // The handle returned by LogStart is passed back to LogEnd so the two log entries
                // pair up.
                int trace = K3Log.LogStart(this);

                InitialGrid();
                // Rows arrive through dgItemList_GetDataSource, which supplies the table and sets
                // FID as the key field.
                dgItemList.DataBind();

                viewHighUp();

                K3Log.LogEnd(trace, 0);
			}
		}

        #region viewHighUp
        private void viewHighUp()
        {
            // Any failure while reading the setting shows the switch unchecked instead of breaking
            // the page.
            try
            {
                if (Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.GetViewHighupPermission())
                {
                    chkViewHighUpPlan.Checked = true;
                }
                else
                {
                    chkViewHighUpPlan.Checked = false;
                }
            }
            catch
            {
                chkViewHighUpPlan.Checked = false;
            }
        }
        #endregion
		
        #region  GetPermission
        /// <summary>
        /// permissionType 1 asks whether the view box is ticked (codes "1", "2" and "3") and 2 asks
        /// whether the issue box is ticked (codes "2" and "3"). Any other type or code gives false.
        /// For "3", both answers are true; for "1", view is true and issue is false.
        /// </summary>
        public bool GetPermission(string permission,int permissionType)
        {
            bool permissionValue = false;
            if (permissionType == 1)
            {
                if (permission == "1" || permission == "2" || permission == "3")
                {
                    permissionValue = true;
                }
            }
            if (permissionType == 2)
            {
                if (permission == "2" || permission == "3")
                {
                    permissionValue = true;
                }
            }
            return permissionValue;
        }
        /// <summary>
        /// Returns false only for codes "2" and "3", the codes that include issue rights; every
        /// other value, including null or empty, gives true.
        /// </summary>
        public bool GetPermission(string permission)
        {
            bool permissionValue = true;
            if (permission == "2" || permission == "3")
            {
                permissionValue = false;
            }
            return permissionValue;
        }
        #endregion

        #region 个人下级、团队上级
        /// <summary>
        /// 个人下级、团队上级
        /// </summary>
        /// <param name="type">个人下级、团队上级,判断标志1,2</param>
        public string GetPlannerName(string plannerName, string isSubordinate,int type)
        {
            string value = "";
            // Type 1 shows the name only on subordinate rows (isSubordinate "1") and type 2 only
            // on rows marked "0". Every other combination yields "", so each row fills only one of
            // the two column sets.
            if ((type == 1 && isSubordinate == "1") || (type == 2 && isSubordinate == "0"))
            {
                value = plannerName;
            }
            return value;
        }
        /// <summary>
        /// 个人下级、团队上级
        /// </summary>
        /// <param name="type">个人下级、团队上级,判断标志1,2</param>
        public string GetPlannerPosition(string plannerPosition, string isSubordinate, int type)
        {
            string value = "";
            // Same rule as GetPlannerName, applied to the position text.
            if ((type == 1 && isSubordinate == "1") || (type == 2 && isSubordinate == "0"))
            {
                value = plannerPosition;
            }
            return value;
        }
        #endregion

        #region 是否显示“允许直接下级查看上级计划”权限checkbox
        public bool DisplayStatus(string isSubordinate)
        {
            bool value = false;
            // Anything other than "1", including null or empty, counts as not subordinate and
            // returns true.
            if (isSubordinate == "1")
            {
                value = false;
            }
            else
            {
                value = true;
            }
            return value;
        }
        #endregion

        #region GetDatasource
        protected DataTable GetDatasource()
        {
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.GetPlanIssurerList();
            return dt;
        }
        #endregion

        #region 事件
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // FID must be the key field because lbnSave_Click reads DataKeys to build the id list.
            dgItemList.DataSource = GetDatasource();
            dgItemList.DataKeyField = "FID";
        }
        #endregion


        #region lbnSave_Click
        private void lbnSave_Click(object sender, EventArgs e)
        {
            string fid = "";
            string permissionStr = "";
            try
            {
                // Items and DataKeys are walked with the same index, so the ids and codes pair up
                // by position.
                for (int i = 0; i < dgItemList.Items.Count; i++)
                {
                    int permission = 0;
                    CheckBox chkView = (CheckBox)dgItemList.Items[i].FindControl("chkViewPermission");
                    CheckBox chkIssure = (CheckBox)dgItemList.Items[i].FindControl("chkIssurePermission");

                    #region ifelse
                    // When the row's view box is visible, a ticked issue box gives 3 whatever the
                    // view box shows. View alone gives 1, and neither gives 0.
                    if (chkView.Visible)
                    {
                        if (chkView.Checked && chkIssure.Checked)
                        {
                            permission = 3;
                        }
                        else if (!chkView.Checked && chkIssure.Checked)
                        {
                            permission = 3;
                        }
                        else if (chkView.Checked && !chkIssure.Checked)
                        {
                            permission = 1;
                        }
                        else
                        {
                            permission = 0;
                        }
                    }
                    else
                    {
                        // Rows whose view box is hidden take their code from the page-wide switch
                        // instead: 1 when it is ticked, 0 otherwise.
                        if (chkViewHighUpPlan.Checked)
                        {
                            permission = 1;
                        }
                        else
                        {
                            permission = 0;
                        }
                    }
                    #endregion

                    string id = dgItemList.DataKeys[i].ToString();

                    // Both lists end with ';'; for example, two rows give "id1;id2;" and "3;1;".
                    fid = fid + id + ";";
                    permissionStr = permissionStr + permission + ";";
                }

                int iIsShowSelf = 0;
                if (chkViewHighUpPlan.Checked)
                {
                    iIsShowSelf = 1;
                }
                else
                {
                    iIsShowSelf = 0;
                }

                // After the batch update the grid is rebound and the switch re-read, so the page
                // shows what was stored.
                Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.BatchUpdate(fid, permissionStr, iIsShowSelf);
                dgItemList.DataBind();

                viewHighUp();

                lt_script.Text = "<script language='javascript'> alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009036040603") + "');</script>";
            }
            catch
            {
                // Any exception in the loop or the update shows the failure message, and nothing
                // after the failing step runs.
                lt_script.Text = "<script language='javascript'> alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败！", "009036040604") + "');</script>";
            }
        }
        #endregion

        #region lbnSelectAll_Click
        /// <summary>
        /// Ticks both boxes on every row, including hidden view boxes, only in the page state;
        /// nothing is stored until Save.
        /// </summary>
        private void lbnSelectAll_Click(object sender, EventArgs e)
        {
            CheckBox chkView;
            CheckBox chkIssue;
            for (int i = 0; i < dgItemList.Items.Count; i++)
            {
                chkView = (CheckBox)dgItemList.Items[i].FindControl("chkViewPermission");
                chkIssue = (CheckBox)dgItemList.Items[i].FindControl("chkIssurePermission");
                chkView.Checked = true;
                chkIssue.Checked = true;
            }
        }
        #endregion
		
		#region lbnClearAll_Click
        /// <summary>
        /// Clears both boxes on every row; like Select All, this only takes effect once Save is
        /// clicked.
        /// </summary>
        private void lbnClearAll_Click(object sender, EventArgs e)
        {
            CheckBox chkView;
            CheckBox chkIssue;
            for (int i = 0; i < dgItemList.Items.Count; i++)
            {
                chkView = (CheckBox)dgItemList.Items[i].FindControl("chkViewPermission");
                chkIssue = (CheckBox)dgItemList.Items[i].FindControl("chkIssurePermission");
                chkView.Checked =false;
                chkIssue.Checked =false;
            }
        }
        #endregion

		#region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the grid's data event, the three buttons and Load before
        /// base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
            this.lbnSelectAll.Click += new System.EventHandler(this.lbnSelectAll_Click);
            this.lbnClearAll.Click += new System.EventHandler(this.lbnClearAll_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            
        }
        #endregion


    }
}
