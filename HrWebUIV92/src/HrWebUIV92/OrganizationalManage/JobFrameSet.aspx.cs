/*
 * Code-behind for a page with a tree of organizational units the user may access, where each node
 * opens JobList.aspx for its unit in the frmright frame. Every request reads unitid and builds
 * _frmRightUrl; the tree is built only on the first request. GetAllCompanyByRanges fetches active
 * units whose code starts with one of the user's range codes. Init_TreeView makes a root for each
 * unit whose code equals a range code, and AddSubNode attaches descendants recursively by code
 * prefix.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base; 

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemsProcess.SystemManager;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Business;
using Kingdee.ERP.HRMS.Web.Utils;

using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// JobFrameSet 的摘要说明。
    /// </summary>
	public class JobFrameSet : KDBasePage
	{
        #region 成员变量
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDTreeView kdtreeview;
        /// <summary>
        /// 组织单元ID
        /// </summary>
        protected Guid _unitId;
        /// <summary>
        /// Address of JobList.aspx for the unit given in the query string, rebuilt on every
        /// request.
        /// </summary>
        protected string _frmRightUrl;

        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(JobFrameSet));
            this.MyBanner1.text = HRResource.GetResource("职务体系", "009019029840");
            // unitid is required on every request and must parse as a Guid.
            _unitId = new Guid(this.Request["unitid"]);
            _frmRightUrl = "JobList.aspx?unitid=" + _unitId.ToString();

            if (!this.IsPostBack)
            {
                this.Init_TreeView();
            }
        }

        void Init_TreeView()
        {
            this.kdtreeview.ExpandLevel = 10;
            string[] _userUnitRanges = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
            DataTable dtJob = GetAllCompanyByRanges(_userUnitRanges);
            if (dtJob.Rows.Count <= 0) { return; }
            for (int i = 0; i < dtJob.Rows.Count; i++)
            {
                KDTreeNode subNode = new KDTreeNode();
                // A row becomes a root only when its code equals a range code, compared after
                // trimming and upper-casing both sides; rows that merely start with a range code
                // are reached through AddSubNode instead.
                for (int j = 0; j < _userUnitRanges.Length; j++)
                {
                    if (dtJob.Rows[i]["Code"].ToString().ToUpper().Trim() == _userUnitRanges[j].ToUpper().Trim())
                    {
                        subNode.Text = dtJob.Rows[i]["Name"].ToString();
                        subNode.ID = dtJob.Rows[i]["ID"].ToString();
                        // NodeData packs id, name and code joined with '~'.
                        subNode.NodeData = dtJob.Rows[i]["ID"].ToString() + "~" + dtJob.Rows[i]["Name"].ToString() + "~" + dtJob.Rows[i]["Code"].ToString();
                        subNode.NavigateUrl = "JobList.aspx?unitid=" + subNode.ID;
                        subNode.Target = "frmright";
                        this.kdtreeview.Nodes.Add(subNode);
                        AddSubNode(dtJob, subNode, dtJob.Rows[i]["Code"].ToString());
                    }
                }
            }
        }
        
        /// <summary>
        /// 递归添加子组织节点
        /// </summary>
        void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentCode)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string currenCode = dr["Code"].ToString();
                // Codes grow by five characters per level: for code 0000100002 the parent code is
                // 00001, so the row goes under the node for 00001. Codes of five characters or
                // fewer have no parent here, and this match is exact, unlike the root check. Each
                // call scans the whole table.
                if (currenCode.Length > 5)
                {
                    string parent = currenCode.Remove(currenCode.Length - 5, 5);
                    if (parent == parentCode)
                    {
                        KDTreeNode subNode = new KDTreeNode();
                        subNode.Text = dr["Name"].ToString();
                        subNode.ID = dr["ID"].ToString();
                        subNode.NodeData = dr["ID"].ToString() + "~" + dr["Name"].ToString() + "~" + dr["Code"].ToString();
                        subNode.NavigateUrl = "JobList.aspx?unitid=" + subNode.ID;
                        subNode.Target = "frmright";
                        parentNode.Nodes.Add(subNode);
                        AddSubNode(dt, subNode, dr["Code"].ToString());
                    }
                }
            }
        }

        private DataTable GetAllCompanyByRanges(string[] _range)
        {
            string sqlCmd;
            DataTable dtACompany;
            string strWhereRand = String.Empty;
            if (_range != null)
            {
                foreach (string strRand in _range)
                {
                    // Single quotes are doubled so each range code stays inside its quoted LIKE
                    // pattern; a null entry becomes an empty prefix.
                    string safeRand = (strRand ?? string.Empty).Replace("'", "''");
                    // Example: ranges {"001", "002"} give " AND ( (ORG_Unit.Code Like '001%') OR
                    // (ORG_Unit.Code Like '002%')) "; a null or empty range array adds no code
                    // filter at all.
                    if (strWhereRand == "")
                        strWhereRand = " AND ( (ORG_Unit.Code Like '" + safeRand + "%')";
                    else
                        strWhereRand += " OR (ORG_Unit.Code Like '" + safeRand + "%')";
                }
            }

            if (strWhereRand != String.Empty)
                strWhereRand = strWhereRand + ") ";

            // Category, status and framework are fixed filters; ordering by OrderCode sets the
            // order in which sibling nodes are added.
            sqlCmd = @"SELECT ID,Name,Code
						FROM ORG_Unit
							WHERE (CategoryID = 2 OR CategoryID = 1) AND (StatusID = 1) AND (FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')
								" + strWhereRand + @"
								ORDER BY OrderCode";
            DbUtils.RunSelectCommand(sqlCmd, out  dtACompany);
            return dtACompany;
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
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
