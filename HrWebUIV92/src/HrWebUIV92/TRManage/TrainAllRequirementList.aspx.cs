/*
 * Lists the training applications that fall inside the current user's permission ranges, and lets
 * a reviewer move one application forward or back through its approval statuses. kdGrid pulls its
 * rows through kdGrid_GetDataSource, which splits the hidden hdFilter value into a condition and a
 * sort and passes them to GetDatasource. The same permission ranges also guard lbApprove_Click:
 * IsInPermittedRanges reloads the permitted list and checks that the posted ID is in it before any
 * status changes. Every approve action ends by rebinding the grid, so the new status is shown.
 */
#region

using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

using Kingdee.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.TRManage
{
    /// <summary>
    ///   培训申请列表
    /// </summary>
    public class TrainAllRequirementList : KDBasePage
    {
        #region Instance Members

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid kdGrid;
        protected HtmlInputHidden hdFilter;

        protected HtmlInputHidden hdAppId;
        protected LinkButton lbQuery;
        protected LinkButton lbApprove;

        //初始状态：initial
        protected string Condition;

        /// <summary>
        /// Owner ID of the logged-in user, refreshed on every request, postbacks included.
        /// </summary>
        protected string EmpId;

        /// <summary>
        /// Holds the comma-joined permission ranges built by GetDatasource. Each request gets a new
        /// page instance, so it starts out empty.
        /// </summary>
        protected string Code = "";


        #region 事件

        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {
            // hdFilter is expected in the form condition|sort, so "dept|Name" gives the condition
            // "dept" and the sort "Name". An empty value becomes "|", which splits into two empty
            // strings.
            string filter = hdFilter.Value;
            if (filter == "")
            {
                filter = "|";
            }
            string[] cond = filter.Split('|');
            kdGrid.DataSource = GetDatasource(cond[0], cond[1]);

            kdGrid.DataKeyField = "ID";
        }

        #endregion

        private void InitialGrid()
        {
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("申请名称", "009039044983"); //申请名称
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("申请课程", "009039045373"); //申请课程
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("申请部门", "009039044984"); //申请部门
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("职位", "009039044392"); //职位
            kdGrid.Columns[5].HeaderText = HRResource.GetResource("申请人", "009039045374"); //申请人
            kdGrid.Columns[6].HeaderText = HRResource.GetResource("审核状态", "009039045149"); //审核状态
            kdGrid.Columns[7].HeaderText = HRResource.GetResource("申请日期", "009039044985"); // 申请日期
            kdGrid.Columns[8].HeaderText = HRResource.GetResource("申请类型", "009039044986"); // 申请类型
            kdGrid.Columns[9].HeaderText = HRResource.GetResource("课程性质", "009039045375"); // 课程性质
        }

        #endregion

        #region Event Handling

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (TrainAllRequirementList));
            MyBanner1.text = HRResource.GetResource("培训申请", "009039045372"); //培训申请
            User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            EmpId = user.Owner.ID.ToString();
            if (!IsPostBack)
            {
                try
                {
                    // LoginLib.CheckDog is called with "px" before anything else. If it throws,
                    // the user is sent to the error page and the grid is never set up.
                    LoginLib.CheckDog("px");
                }

                catch (Exception ex)
                {
                    RedirectErrorPage(Page, ex);
                    return;
                }
                
                InitialGrid();
                //获取传过来的参数
                Condition = Request["Condition"];
                // Condition is only assigned here on the first request. On postbacks it stays
                // null, so the initial-state check in GetDatasource no longer applies. The entries
                // below register row columns with the grid under item-prefixed names.
                kdGrid.RequireGenerateAttributes.Add("itemStatus", "Status");
                kdGrid.RequireGenerateAttributes.Add("itemApproveStatus", "ApproveStatus");
                kdGrid.RequireGenerateAttributes.Add("itemClassType", "ClassBuildType");
                kdGrid.RequireGenerateAttributes.Add("itemType", "AppType");
                kdGrid.RequireGenerateAttributes.Add("itemApplicationID", "ApplicationID");
                kdGrid.RequireGenerateAttributes.Add("itemClassId", "ClassId");
                kdGrid.RequireGenerateAttributes.Add("itemEMId", "EM_ID");
                kdGrid.RequireGenerateAttributes.Add("itemClassName", "ClassName");
                kdGrid.AutoSort = true;
                kdGrid.DataBind();
            }
        }

        /// <summary>
        ///   获取数据源
        /// </summary>
        /// <returns> </returns>
        protected DataTable GetDatasource(string condition, string sort)
        {
            // When the page was opened with Condition=initial, an empty table with no columns is
            // returned and no permission query runs.
            if (Condition == "initial")
            {
                return new DataTable();
            }
            Guid permissionItemID = new Guid("{8615616C-1401-4648-B416-9EDF43CC5481}");//培训申请单管理权限项
            string[] ranges = WebUtils.GetUserPermissionRanges(permissionItemID);
            // Appends each range to Code, with a comma after all but the last, so {"a","b"} adds
            // "a,b".
            for (int i = 0; i < ranges.Length; i++)
            {
                if (i == ranges.Length - 1)
                {
                    Code += ranges[i];
                }
                else
                {
                    Code = Code + ranges[i] + ",";
                }

            }
            DataTable dt = TrainNotice.GetAllRequirement(ranges, condition, sort);
            // Clone copies the columns but no rows. ApplyDate is retyped to string before any row
            // is added, so that it can hold the formatted date.
            DataTable dtNew = dt.Clone();
            dtNew.Columns["ApplyDate"].DataType = typeof(string);
            foreach (DataRow dr in dt.Rows)
            {
                // Values are added by position, so this array must follow the column order of the
                // table GetAllRequirement returns. ApplyDate is parsed and reduced to a short date
                // in the server's current culture.
                dtNew.Rows.Add(new object[] {
											dr["ID"],dr["ApplicationID"],dr["Name"],dr["ClassId"],dr["ClassName"], dr["FullName"],dr["PositionName"], dr["PName"], dr["EmployeeName"], dr["EName"],
											DateTime.Parse(dr["ApplyDate"].ToString()).ToShortDateString(),dr["Type"],dr["AppType"]
											,dr["StatusShowed"],dr["Status"],dr["ApproveStatus"],dr["ClassType"],dr["ClassBuildType"], dr["EM_ID"]
										});
            }
            return dtNew;
        }

        #endregion

        #region 查询

        private void lbQuery_Click(object sender, EventArgs e)
        {
            kdGrid.AutoSort = false;//自动排序功能无法继续使用
            kdGrid.DataBind();
            kdGrid.AutoSort = true;//重置自动排序功能
        }
        #endregion

        #region 事件

        private void lbApprove_Click(object sender, EventArgs e)
        {
            try
            {
                // hdAppId is expected as id,status,action, for example "X,1,confirm". Any other
                // part count, or an ID that is not in the user's permitted list, leaves every
                // status unchanged.
                string s = hdAppId.Value;
                string[] attr = s.Split(',');
                if (attr.Length == 3 && IsInPermittedRanges(attr[0]))
                {
                    bool confirm = (attr[2] == "confirm");
                    string id = attr[0];
                    // 同意提交
                    if (confirm)
                    {
                        // Confirming moves status 0 to 1, 1 to 2 and 2 to 4, so "X,1,confirm"
                        // calls UpdateStatus(X, 2, true). Any other current status does nothing.
                        if (attr[1] == "0")
                        {
                            TrainNotice.UpdateStatus(id, 1, confirm);
                        }
                        else if (attr[1] == "1")
                        {
                            TrainNotice.UpdateStatus(id, 2, confirm);
                        }
                        else if (attr[1] == "2")
                        {
                            TrainNotice.UpdateStatus(id, 4, confirm);
                        }
                    }
                    else // 退回
                    {
                        // Any action other than confirm sends the application back one step: 1 to
                        // 0, 2 to 1 and 4 to 2. Status 0 cannot be sent back.
                        if (attr[1] == "1")
                        {
                            TrainNotice.UpdateStatus(id, 0, confirm);
                        }
                        else if (attr[1] == "2")
                        {
                            TrainNotice.UpdateStatus(id, 1, confirm);
                        }
                        else if (attr[1] == "4")
                        {
                            TrainNotice.UpdateStatus(id, 2, confirm);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including those from the permission check, are shown as a warning, and
                // the grid is still rebound below.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                               ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
            }
            
            kdGrid.DataBind();
        }

        private bool IsInPermittedRanges(string id)
        {
            string[] ranges = WebUtils.GetUserPermissionRanges(new Guid("{8615616C-1401-4648-B416-9EDF43CC5481}"));
            // Reloads every application within the user's ranges with no condition or sort, then
            // compares IDs ignoring case, so a posted ID outside the ranges is rejected.
            DataTable dt = TrainNotice.GetAllRequirement(ranges, "", "");
            foreach (DataRow dr in dt.Rows)
            {
                if (string.Equals(dr["ID"].ToString(), id, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///   设计器支持所需的方法 - 不要使用代码编辑器修改
        ///   此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            Load += Page_Load;
            lbQuery.Click += lbQuery_Click;
            lbApprove.Click += lbApprove_Click;
            kdGrid.GetDataSource += kdGrid_GetDataSource;
        }

        #endregion
    }
}
