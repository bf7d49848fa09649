/*
 * Lists the checkers assigned to one survey group and lets the user add or delete them. The first
 * load reads the solution and group ids from the query string and keeps them in ViewState, so
 * later postbacks reuse them. Every DataBind on the grid raises its GetDataSource event, which
 * loads the group's checkers and turns the search box text into a row filter. The add and delete
 * buttons take ids from hidden fields, change the group, then rebind so the grid shows the result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BaseData;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.KDWebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;


namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 考核人管理
    /// </summary>
    public class SurveyGroupCheckerManager : Kingdee.HR.Base.KDBasePage
    {
        #region 窗体控件
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCheckerIDs;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbAddChecker;
        #endregion

        #region ViewState属性
        /// <summary>
        /// 方案ID
        /// </summary>
        protected System.Guid SolutionID
        {
            get
            {
                // The Guid is stored as itself and read back through ToString and parse; without a
                // stored value, such as when the page opened without a SolutionID parameter, it
                // reads as Guid.Empty.
                if (this.ViewState["SolutionID"] != null)
                    return new Guid(this.ViewState["SolutionID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                this.ViewState["SolutionID"] = value;
            }
        }
        /// <summary>
        /// 考核组ID
        /// </summary>
        protected System.Guid SurveyGroupID
        {
            get
            {
                // Reads Guid.Empty until Page_Load finds a non-empty groupID; every query and
                // change below uses this id.
                if (this.ViewState["SurveyGroupID"] != null)
                    return new Guid(this.ViewState["SurveyGroupID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                this.ViewState["SurveyGroupID"] = value;
            }
        }
        /// <summary>
        /// 方案上传工具的方案、用户操作控制码
        /// </summary>
        protected string RangesCode
        {
            get
            {
                // Reads an empty string until the first load stores the permission code.
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        #endregion

        #region 窗体初始化
        void InitialGrid()
        {
            // Only columns 1 to 4 get resource headers; column 0 keeps the header from the markup.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009036039570");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039567");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职员代码", "009036044186");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("职员姓名", "009036042036");
            dgItemList.ShowSearchTextBox = true;
        }
        #endregion

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, before any resource text is used.
            PrepareResources(typeof(SurveyGroupCheckerManager));
            if (!IsPostBack)
            {
                // The value returned here is passed back to LogEnd at the end of the block,
                // pairing the two calls around the first-load work.
                int iRet = SystemManager.K3Log.LogStart(this);
                InitialGrid();

                //获取子 方案管理 的工具栏按钮控制码
                this.RangesCode = (Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid[] { new Guid("14f020ee-ee09-4333-81ea-76d3d1507161") }));

                // A missing or empty parameter leaves the property at Guid.Empty; text that is not
                // a Guid makes the constructor throw.
                if (Request["SolutionID"] != null && Request["SolutionID"].Length > 0)
                    this.SolutionID = new Guid(Request["SolutionID"]);

                if (Request["groupID"] != null && Request["groupID"].Length > 0)
                    this.SurveyGroupID = new Guid(Request["groupID"]);

                // Must follow the id assignments, because the GetDataSource handler this raises
                // reads SurveyGroupID.
                this.dgItemList.DataBind();

                SystemManager.K3Log.LogEnd(iRet, 0);
            }
        }
        #endregion

        #region 获取数据源
        private DataTable GetDatasource()
        {
            // Loads by group id only; SolutionID is not passed.
            DataTable DT= SurveyGroupChecker.GetCheckerBySolutionSurveyGroup(this.SurveyGroupID);
            return DT;
        }
        #endregion

        #region 数据控件--初始化数据
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            DataTable DT = GetDatasource();
            string searchkeyword = "";
            if (dgItemList.SearchKeyword == "")
                searchkeyword = "";
            else
                searchkeyword = dgItemList.SearchKeyword;
            // Doubles single quotes so the keyword stays inside the quoted like pattern; O'Neil
            // becomes O''Neil.
            searchkeyword = searchkeyword.Replace("'", "''");
            // Builds an or-filter across four columns: keyword Li gives "UName like'%Li%' or PName
            // like'%Li%' or ECode like'%Li%' or EName like'%Li%'", and an empty keyword stays
            // empty.
            searchkeyword = searchkeyword == "" ? "" : "UName like'%" + searchkeyword + "%' or PName like'%" + searchkeyword + "%' or ECode like'%" + searchkeyword + "%' or EName like'%" + searchkeyword + "%'";
            // The grid keeps the built filter only when there are rows; with no rows the search
            // text is cleared.
            if (DT != null && DT.Rows.Count > 0)
                dgItemList.SearchKeyword = searchkeyword;
            else
                dgItemList.SearchKeyword = "";
            if (DT != null)
            {
                try
                {
                    dg.DataSource = DT;
                }
                catch (Exception)
                {
                    throw new Exception("dgCheckerList_GetDataSource is error!");
                }
            }
            // Rows are keyed by their ID column.
            dg.DataKeyField = "ID";
        }
        #endregion

        #region 框架产生的事件响应
        /// <summary>
        /// 运行时所需初始化操作
        /// </summary>
        /// <param name="e"></param>
        override protected void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit so they are in place before the Load event
            // fires.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 过程调用
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbAddChecker.Click += new System.EventHandler(this.lbAddChecker_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);

        }
        #endregion

        #region 按钮响应事件
        /// <summary>
        /// 单击增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbAddChecker_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Takes a comma-separated list of Guids; "a, ,b" gives a and b, because entries
                // are trimmed and blanks skipped.
                string checkerIds = hdCheckerIDs.Value;
                foreach (String s in checkerIds.Split(','))
                {
                    string checkerId = s.Trim();
                    // Ids already in the group are skipped, so repeats in the list or in the group
                    // add nothing. Text that is not a Guid throws, the catch passes the exception
                    // on, and ids added before it stay added.
                    if (checkerId != "" && !SurveyGroupChecker.IsExistCheckerInSurveyGroup(this.SurveyGroupID, new Guid(checkerId)))
                    {
                        // The third argument is passed as 0 for every checker added here.
                        SurveyGroupChecker.AddSurveyGroupChecker(this.SurveyGroupID, new Guid(checkerId), 0);
                    }
                }
                this.dgItemList.DataBind();
            }
            catch { throw; }
        }

        /// <summary>
        /// 删除所选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbDelete_Click(object sender, System.EventArgs e)
        {
            string selectedIds = hdSelectItemIDs.Value;
            // Entries are neither trimmed nor checked for blanks, so an empty hidden value gives
            // one empty string and new Guid throws.
            string[] arrStr = selectedIds.Split(',');  
            for (int i = 0; i < arrStr.Length; i++)
            {
                SurveyGroupChecker.DelSurveyGroupChecker(this.SurveyGroupID, new Guid(arrStr[i]));
            }
            // Rebinds so the grid reloads the group after the deletions.
            this.dgItemList.DataBind();
        }
        #endregion
    }
}
