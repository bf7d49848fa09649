/*
 * Builds a two-level tree of gather periods and the appraisal solutions under each. Page_Load
 * first resolves the user's permission ranges for the exam type. It then loads every period as a
 * top node and, for each period, asks GatherPeriods for the solutions visible within those ranges.
 * The work is timed between the K3Log start and end calls, and the tree is rebuilt on every
 * request, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HR_APPWeb
{
    public class APGatherPeriodSolutionTree : KDBasePage
    {
        /// <summary>
        /// Returns the groupid query value, or an empty string when it is missing or empty.
        /// </summary>
        protected string GroupID
        {
            get
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return Request["groupid"];
                }
                else
                {
                    return "";
                }
            }
        }
        private string[] _rangeCodes;
        private Guid _toPeriodId;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.HtmlControls.HtmlInputHidden periodID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden FromGroupID;
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(APGatherPeriodSolutionTree));
            int timestamp = SystemManager.K3Log.LogStart(this);
            // Must run before Init_TreeView, because AddSubNode passes _rangeCodes to every
            // solution query.
            _rangeCodes = GetRangeCodes();
            GatherPeriods periods = new GatherPeriods();
            DataTable dt = periods.GetAllPeriods();
            Init_TreeView(dt);
            // An empty or absent periodId leaves Guid.Empty; a value that is not a Guid makes the
            // constructor throw FormatException.
            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
            {
                _toPeriodId = new Guid(Request.QueryString["periodId"]);
            }
            else
            {
                _toPeriodId = Guid.Empty;
            }
            SystemManager.K3Log.LogEnd(timestamp, 0);
        }

        private string[] GetRangeCodes()
        {
            Guid rangeGuid;
            // examtype must be present, since a missing value makes ToString throw; only "0"
            // selects the first range GUID, and any other value selects the second.
            if (Request["examtype"].ToString() == "0")
            {
                rangeGuid = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161");//"KP01";//人员考评权限
            }
            else
            {
                rangeGuid = new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1");//"KO01";//组织考评权限
            }
            string[] ranges = WebUtils.GetUserPermissionRanges(rangeGuid);
            return ranges;
        }

        private void Init_TreeView(DataTable dt)
        {
            // One top node per period row, with FID as its ID, FName as its text and every node
            // opening in the frmright frame.
            DataRow[] rows = dt.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                Kingdee.Web.UI.WebControls.KDTreeNode kdtn = new Kingdee.Web.UI.WebControls.KDTreeNode();
                kdtn.ID = rows[i]["FID"].ToString();
                kdtn.Text = rows[i]["FName"].ToString();
                //无论选择哪个节点，目标页面都为frmright
                kdtn.Target = "frmright";
                kdtreeview.Nodes.Add(kdtn);
                // Makes one GetSolutionList call per period, so the number of calls grows with the
                // period count.
                AddSubNode(kdtn, rows[i]["FID"].ToString());

            }
        }

        /// <summary>
        /// 添加考评方案节点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="parentId">父节点ID</param>
        private void AddSubNode(Kingdee.Web.UI.WebControls.KDTreeNode parentNode, string parentId)
        {
            GatherPeriods periods = new GatherPeriods();
            // examtype is parsed as an int here, so a non-numeric value throws even though
            // GetRangeCodes accepted it.
            DataTable dt = periods.GetSolutionList(parentId, int.Parse(Request["examtype"]), _rangeCodes);
            DataRow[] rows = dt.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                Kingdee.Web.UI.WebControls.KDTreeNode kdtn = new Kingdee.Web.UI.WebControls.KDTreeNode();
                // Child nodes take the PeriodID column as their ID and set no Target, unlike the
                // top nodes.
                kdtn.ID = rows[i]["PeriodID"].ToString();
                kdtn.Text = rows[i]["SolutionName"].ToString();
                parentNode.Nodes.Add(kdtn);
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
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
