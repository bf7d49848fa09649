/*
 * Builds a checkbox tree of active organization units for one position and right, with the units
 * already in that right's range pre-checked. On first load GetSelectedUnit collects the assigned
 * unit IDs into nodeIds before Init_TreeView calls GetUnitDT. GetUnitDT reads nodeIds to widen its
 * query, so that order must be kept. AddSubNode then nests rows by their dotted Code values, and
 * MakeVoidTreeNode supplies a placeholder for nodes without loaded children.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Text;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// PermissionUnitTree 的摘要说明。
	/// </summary>
	public class PermissionUnitTree : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;

        /// <summary>
        /// Comma-terminated list of assigned unit IDs such as "a,b,"; empty until GetSelectedUnit
        /// runs.
        /// </summary>
        protected string nodeIds = "";
        protected string rangeCode = String.Empty;
	    private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PermissionUnitTree));
            int intK3Guid = SystemManager.K3Log.LogStart(this);
            //检查参数
            if (Request.QueryString["PositionID"] == null || Request.QueryString["PositionID"] == string.Empty)
            {
                throw new Exception(HRResource.GetResource("PositionID 为空！", "009019028338"));
            }
            if (Request.QueryString["RightID"] == null || Request.QueryString["RightID"] == string.Empty)
            {
                throw new Exception(HRResource.GetResource("RightID 为空！", "009019028339"));
            }
            if (!Page.IsPostBack)
            {
                this.kdtreeview.ExpandLevel = 0;
                //权限范围
                Init_TreeView(GetSelectedUnit());
            }
            SystemManager.K3Log.LogEnd(intK3Guid,0);
		}
		/// <summary>
		/// 获取已经分配了的单位
		/// </summary>
		/// <returns></returns>
		private string GetSelectedUnit()
		{
            DataTable dt;
            // Type 3 reads the CC user ranges; any other or missing Type reads the ordinary
            // ranges.
            if (Request["Type"] == "3")
            {
                dt = Right.GetCCUserRangesOfAll(new Guid(Request["PositionID"]), new Guid(Request["RightID"]));
            }
            else
            {
                dt = Right.GetRangesOfAll(new Guid(Request["PositionID"]), new Guid(Request["RightID"]));
            }
            
            
            // Only rows whose Mode is not empty count as assigned.
            string filter = "Mode <> ''";
            DataRow[] rows = dt.Select(filter);
            string ids = "";
            
            foreach (DataRow row in rows)
            {
                ids += row["ID"].ToString() + ",";
            }
            nodeIds = ids; //记录下已经选择的节点，用于初始化TreeView
            return ids;
		}
		#region -=初始化树=-

		private void Init_TreeView(string selectedIds)
		{
            // 在此处放置用户代码以初始化页面
            DataTable dt = GetUnitDT();
            KDTreeNode kdTreeNode = new KDTreeNode();
            // The first row, the one with the lowest OrderCode, becomes the single root; an empty
            // result makes Rows[0] throw.
            kdTreeNode.ID = dt.Rows[0]["ID"].ToString();
            kdTreeNode.Text = dt.Rows[0]["Name"].ToString();
            kdTreeNode.NodeData = dt.Rows[0]["ID"].ToString() + "~" + dt.Rows[0]["Name"].ToString() + "~" + dt.Rows[0]["Code"].ToString();
            kdTreeNode.CheckBox = true;
            // IndexOf is a substring test on the comma list, so the ID only has to appear
            // somewhere inside it.
            if ( selectedIds.IndexOf( dt.Rows[0]["ID"].ToString()) >= 0)
            {
                kdTreeNode.Checked = true;
            }
            this.kdtreeview.Nodes.Add(kdTreeNode);
            AddSubNode(kdTreeNode, dt.Rows[0]["Code"].ToString(), dt, selectedIds, 1);
		}

        private void AddSubNode(KDTreeNode parentNode, string parentCode, DataTable dt, string selectedIds, int currentLevel)
        {

            // LIKE matches every descendant of the parent's code, at any depth.
            DataRow[] dataRows = dt.Select("Code like '" + parentCode + ".%'");
            // A direct child's code is the parent's code plus five characters, for example parent
            // 001 (length 3) and child 001.0002 (length 8); longer codes are skipped here and
            // reached through the recursive call.
            int subCodeLength = parentCode.Length + 5;
            bool hasChild = true;
            foreach (DataRow dr in dataRows)
            {
                // hasChild stays true only when the select found no rows at all.
                hasChild = false;
                KDTreeNode kdTreeNode = new KDTreeNode();
                if (dr["Code"].ToString().Length == subCodeLength)
                {
                    kdTreeNode.ID = dr["ID"].ToString();
                    kdTreeNode.Text = dr["Name"].ToString();
                    kdTreeNode.NodeData = dr["ID"].ToString() + "~" + dr["Name"].ToString() + "~" + dr["Code"].ToString();
                    kdTreeNode.CheckBox = true;
                    parentNode.Expanded = true;
                    if (selectedIds.IndexOf(dr["ID"].ToString()) >= 0)
                    {
                        kdTreeNode.Checked = true;
                        parentNode.Nodes.Add(kdTreeNode);

                    }
                    else
                    {
                        parentNode.Nodes.Add(kdTreeNode);
                    }
                    AddSubNode(kdTreeNode, dr["Code"].ToString(), dt, selectedIds, currentLevel + 1);

                    
                }
                
            }
            // Every call in this class passes a currentLevel of 1 or more, so this test always
            // passes; a node with no descendant rows gets the " ... " placeholder and is shown
            // collapsed.
            if ( 2 <= currentLevel + 1)
            {
                if ( hasChild)
                {
                    parentNode.Nodes.Add(MakeVoidTreeNode());
                    parentNode.Expanded = false;
                }
            }
        }

		private DataTable GetUnitDT()
		{
			DataTable dt;
            string rangecode = "";
            // Only a team manager is limited to the code prefix returned by GetRangeCode; everyone
            // else gets an empty rangecode.
            if (SysManager.GetAdminType(HttpContext.Current.User.Identity.Name) == SysManagerType.TEAM_MANAGER)
            {
                rangecode = SysManager.GetRangeCode(HttpContext.Current.User.Identity.Name);
            }
            StringBuilder sbFilter = new StringBuilder("");
            int length = 0;
            // With no range, codes shorter than 10 characters are loaded. With a range such as
            // 001.0002 (8 characters) the limit is 9, so within that prefix only codes of that
            // same length pass this test.
            if (rangecode.Length == 0)
            {
                length = 10;
            }
            else
            {
                length = rangecode.Length + 1;
            }
            sbFilter.Append(" AND (LEN(A.Code) <" + length.ToString());
            string selectedNodeIds = nodeIds;
            if (selectedNodeIds != String.Empty && selectedNodeIds != ",")
            {
                // Drops one trailing comma so Split does not yield an empty last ID.
                if (selectedNodeIds.EndsWith(","))
                {
                    selectedNodeIds = selectedNodeIds.Substring(0, selectedNodeIds.Length - 1);
                }
                string[] ids = selectedNodeIds.Split(',');
                // The EXISTS branch also loads any unit whose code minus its last segment is a
                // prefix of a selected unit's code minus its last segment. For example, A.Code
                // 001.0002 gives 001., and selected code 001.0002.0003 gives 001.0002., which
                // starts with 001.; so units hanging off each ancestor of a selected unit are
                // loaded despite the length limit.
                sbFilter.Append(" OR EXISTS(SELECT 1 FROM ORG_Unit WHERE CHARINDEX(SubString(A.Code+'.',1,LEN(A.CODE+'.')-5) ,SubString(CODE+'.',1,LEN(CODE+'.')-5),1)=1 AND (StatusID = 1) AND (FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b')");
                // Split always returns at least one element. For a,b,c this emits ( ID='a' OR
                // ID='b' OR ID='c'), while a single ID is closed by the ")" appended when
                // ids.Length is 1.
                if (ids.Length > 0)
                {
                    sbFilter.Append(" AND ( ID='" + ids[0].Replace("'", "''") +"'");
                }
                for (int i = 1 ; i < ids.Length - 1; i++)
                {
                    sbFilter.Append(" OR ID='" + ids[i].Replace("'", "''") + "'");                   
                }
                if (ids.Length > 1)
                {
                    sbFilter.Append(" OR ID='" + ids[ids.Length - 1].Replace("'", "''") + "')");
                }
                if (ids.Length == 1)
                {
                    sbFilter.Append(")");
                }
                // Closes the EXISTS subquery; the next Append closes the group opened with LEN.
                sbFilter.Append(")");
            }         
            sbFilter.Append(")");
			string sql = @"
								SELECT A.ID,A.NAME,A.CODE,A.OrderCode
									FROM ORG_Unit A
										WHERE (A.StatusID = 1) AND (A.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b')
							" + sbFilter.ToString();
            if (rangecode != "")
            {
                sql += " AND A.Code like '" + rangecode.Replace("'", "''") + "%' ";
            }
            // OrderCode ordering both sorts siblings and decides which row Init_TreeView takes as
            // root.
            sql += " ORDER BY A.OrderCode";
			DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[]{});

			return dt;
		}


        private KDTreeNode MakeVoidTreeNode()
        {
            KDTreeNode node = new KDTreeNode();
            node.ID = "voidId";
            node.Text = " ... ";
            node.NodeData = "@Void";
            return node;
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
            this.cancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgsure.Text = HRResource.GetResource("确定", "009019027594");
		}
		#endregion
	}
}
