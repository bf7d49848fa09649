/*
 * Shows the objectives of one performer, which may be an employee, an organizational unit or a
 * position, in a grid filtered by assessment plan and gathering period. On first load, Page_Load
 * copies the query values into hidden fields and text boxes, and uses ExamType to choose the
 * permission menu whose range codes it stores. On every load it reads the performer id, sets the
 * title and name, and calls Init_Spread, which sets up the grid columns and binds the rows from
 * GetDataSources. GetDataSources joins the plan and period conditions from GetWhereString with a
 * performer or position condition. PerformerId, ExamType, RangeCodes and OrgCategoryId live in
 * view state, so they survive postbacks.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Image=System.Web.UI.WebControls.Image;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 功能：目标查询页面
    /// </summary>
    public class ObjectiveSearchDetail : KDBasePage
    {
        protected TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.ImageButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected TextBox txtCode;
        protected Label lblPerformerName;
        protected Label lblListTitle;
        protected Guid PerformerId
        {
            // An unset value reads as Guid.Empty, which hides the title and performer name.
            get { return (Guid)(ViewState["PerformerId"] == null ? Guid.Empty : (Guid)ViewState["PerformerId"]); }
            set { ViewState["PerformerId"] = value; }
        }
        protected TextBox txtSolutionName;
        protected TextBox txtGatherPeriodName;
        /// <summary>
        /// Holds the plan id. GetWhereString only uses it when it is longer than 12 characters.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSolutionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdGatherPeriodId;
        protected System.Web.UI.WebControls.LinkButton lkbRefresh;
        protected KDSpread KDSpread1;

        /// <summary>
        /// Kept in view state. An unset value reads as an empty string, which matches none of the
        /// "0", "1" or "2" branches in Page_Load.
        /// </summary>
        protected string ExamType
        {
            get { return (string)(ViewState["ExamType"] == null ? string.Empty : ViewState["ExamType"].ToString()); }
            set { ViewState["ExamType"] = value; }
        }

        /// <summary>
        /// Pipe-free permission code string, computed once on first load from the menu id that
        /// GetMenuName returns.
        /// </summary>
        protected string RangeCodes
        {
            get
            {
                string _RangeCodes = "";
                if (ViewState["RangeCodes"] != null)
                    _RangeCodes = ViewState["RangeCodes"].ToString();
                return _RangeCodes;
            }
            set { ViewState["RangeCodes"] = value; }
        }

        /// <summary>
        /// Empty until a load with ExamType "1" stores the unit's category id here. Because it is
        /// kept in view state, it then persists across postbacks.
        /// </summary>
        protected string OrgCategoryId
        {
            get
            {
                string id = "";
                if (ViewState["OrgCategoryId"] != null)
                    id = ViewState["OrgCategoryId"].ToString();
                return id;
            }
            set { ViewState["OrgCategoryId"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ObjectiveSearchDetail));
            if (!IsPostBack)
            {
                // The menu id depends on ExamType, so ExamType is read from the query string
                // before the menu id is chosen.
                if (Request.QueryString["examtype"] != "null")
                    this.ExamType = Request.QueryString["examtype"];
                // GetMenuName gives the organizational-unit query menu only for ExamType "1". Any
                // other value, including an empty one, gets the position/employee menu.
                Guid menuID = GetMenuName();
                //当前操作人权限职员范围
                RangeCodes = WebUtils.GetPermissionCodeString(menuID);
                //周期Id与周期Name
                if (Request["gatherperiodid"] != null && Request["gatherperiodid"].Length > 0)
                    this.hdGatherPeriodId.Value = Request["gatherperiodid"];
                if (Request["gatherperiodname"] != null && Request["gatherperiodname"].Length > 0)
                    this.txtGatherPeriodName.Text = Request["gatherperiodname"];
                //考核方案
                if (Request["solutionid"] != null && Request["solutionid"].Length > 0)
                    this.hdSolutionId.Value = Request["solutionid"];
                if (Request["solutionname"] != null && Request["solutionname"].Length > 0)
                    this.txtSolutionName.Text = Request["solutionname"];
            }
            // The literal "null" keeps the previous value. If the key is absent, the value is
            // null, which also passes this check, and new Guid(null) throws.
            if (Request.QueryString["id"] != "null")
            {
                // new Guid throws a FormatException for a value that is not in Guid format.
                this.PerformerId = new Guid(Request.QueryString["id"]);
            }
            // Unlike the first-load block, this runs on postbacks too, so a query value overrides
            // the ExamType held in view state on every request.
            if (Request.QueryString["examtype"] != "null")
            {
                this.ExamType = Request.QueryString["examtype"];
            }
            // ExamType "1" means the performer id is an organizational unit, "0" an employee, and
            // "2" a position. Those are the only values that set a name.
            if (ExamType == "1")
            {
                // This lookup is repeated below to read the unit name, so a unit id costs two
                // lookups per load.
                OrganizationalUnit ogrUnit = OrganizationalUnit.GetOrganizationalUnit(PerformerId);
                OrgCategoryId = ogrUnit.CategoryID.ToString();
            }
            if (PerformerId != Guid.Empty)
            {
                // The title is set only once a performer is known, so the list heading stays blank
                // otherwise.
                this.lblListTitle.Text = HRResource.GetResource("的目标列表：", "009036042912");
                if (ExamType == "1")
                {
                    this.lblPerformerName.Text = OrganizationalUnit.GetOrganizationalUnit(PerformerId).Name;
                }
                if (ExamType == "0")
                {
                    this.lblPerformerName.Text = Employee.GetEmployee(PerformerId).Name;
                }
                if (ExamType == "2")
                {
                    this.lblPerformerName.Text = Position.GetPosition(PerformerId).Name;
                }
            }
            // This runs on every load, postbacks included, so the grid is re-queried each time
            // with the current hidden-field values.
            Init_Spread();
        }

        /// <summary>
        /// 初始化SPREAD界面
        /// </summary>
        private void Init_Spread()
        {

            this.KDSpread1.ExtentX = 9;
            this.KDSpread1.ExtentY = 63;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "94%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = false;
            this.KDSpread1.CtrlID = "KDSpread1";
            //职员|目标编号|目标类型|目标内容|指标说明|权重|评价等级|得分|组织单元|职位|是否下达|是否考核|考核周期|考核方案
            //PeriodID|PerformerID|ExamType|ID

            this.KDSpread1.HeaderText = HRResource.GetResource(" |职员|目标编号|目标类型|目标内容|指标说明|权重|评价等级|得分|组织单元|职位|是否下达|是否考核|考核周期|考核方案|PeriodID|PerformerID|ExamType|ID", "009036042917");
            this.KDSpread1.FieldText = "noExpandChar|EmpName|Code|FullName|Content|Comment|ObjectiveWeight|CompetencyLeveName|Point|UnitName|PositionName|IsSendDownString|IsAppraisalString|GatherPeriodName|SolutionName|PeriodID|PerformerID|ExamType|ID";
            // Only Point carries a type suffix (=Float). Every other entry repeats its field name.
            this.KDSpread1.CellTypes = "noExpandChar|EmpName|Code|FullName|Content|Comment|ObjectiveWeight|CompetencyLeveName|Point=Float|UnitName|PositionName|IsSendDownString|IsAppraisalString|GatherPeriodName|SolutionName|PeriodID|PerformerID|ExamType|ID";
            this.KDSpread1.ColsWidth = "2|7|7|10|20|26|10|10|10|15|15|10|10|10|10|5|5|5|5";

            this.KDSpread1.DataSource = GetDataSources();
        }

        /// <summary>
        /// 获取表单的数据集
        /// </summary>
        public DataTable GetDataSources()
        {
            DataTable dt = new DataTable();
            // Each fragment from GetWhereString begins with "and", so appending the performer or
            // position condition below keeps one chain of ANDed conditions.
            string strWhere = GetWhereString();
            string Sequence = "";
            //岗位级
            if (ExamType == "2")
            {
                // For the position level, objectives are filtered by D.PositionID and given an
                // explicit order. For other levels the order is left empty.
                strWhere = strWhere + " and D.PositionID='" + PerformerId.ToString() + "' ";
                // Sorts rows with a non-null ExamType in descending order first, treating null as
                // 0, then by c.name, code and creation time.
                Sequence = " Order By isnull(A.ExamType,0) desc,c.name,A.Code,A.CreateDataTime";
            }
            else
            {
                // For ExamType "0", "1" or an empty value, rows are matched on A.PerformerID.
                // Guid.ToString yields only hex digits and dashes, so the quoted value cannot
                // break the string.
                strWhere = strWhere + " and A.PerformerID='" + PerformerId.ToString() + "' ";
            }
            // ExamType is passed along with the condition and the order, so the facade also knows
            // which performer kind is being queried.
            dt = Objective.GetObjectiveList_ObjectiveSearch(strWhere, Sequence, ExamType);
            return dt;
        }


        /// <summary>
        /// 获取拼接查询的where条件语句
        /// </summary>
        /// <returns></returns>
        private string GetWhereString()
        {
            // A hidden value of 12 characters or fewer counts as unset and adds no clause. A
            // 36-character Guid string passes the check and is embedded with any single quotes
            // doubled. With both fields set, the result is "and H.ID='…' and L.FID ='…' ".
            string strWhere = "";
            //考核方案
            if (hdSolutionId.Value.Length > 12)
                strWhere += "and H.ID='" + hdSolutionId.Value.Replace("'", "''") + "' ";
            //周期
            if (hdGatherPeriodId.Value.Length > 12)
                strWhere += "and L.FID ='" + hdGatherPeriodId.Value.Replace("'", "''") + "' ";
            return strWhere;
        }

        /// <summary>
        /// 获取操作俄权限范围
        /// </summary>
        /// <returns></returns>
        private Guid GetMenuName()
        {
            //组织单元级目标查询权限Id
            if (ExamType == "1")
                return new Guid("7471a19f-37bb-4549-bcd3-b0ccfa3a812a");
            //岗位/人员级目标查询
            else
                return new Guid("ca4e8920-7c72-4219-92e9-ab3fe288b622");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs 对象。</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load before the base class raises Init.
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
        #endregion
    }
}
