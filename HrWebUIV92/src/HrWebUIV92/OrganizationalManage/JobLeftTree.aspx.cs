/*
 * Serves a tree of organizational units for picking jobs, and also acts as a plain-text lookup
 * endpoint for the same page. A request without methodname runs the CheckDog check and builds one
 * collapsed node per unit the user may see, each with a placeholder child. A request with
 * methodname answers getcategory or getjob with lines of "id|name" and then ends the response.
 * Which units are visible comes from MakeRangeCode, which turns the user's permission ranges into
 * code-prefix conditions appended to the unit query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Text;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Data.PostmanSystemTableAdapters;
using Kingdee.ERP.HRMS.Data.HumanSystem.QueryTableAdapters;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 点击编号，显示树结构
    /// </summary>
    public class JobLeftTree : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDTreeView treeview;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // Request[...] searches the query string, form, cookies and server variables, and
                // its key lookup ignores case, so the methodname checked here and the MethodName
                // switched on below read the same value.
                if (string.IsNullOrEmpty(Request["methodname"]))
                {
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (System.Exception ex)
                    {
                        // A failed check sends the user to the error page and stops before any
                        // tree is built.
                        Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                    init_treeview();
                }
                else
                {
                    string return_value = "";
                    // Lower-cased so any casing of the method name matches; an unknown name throws
                    // instead of writing a reply.
                    switch (Request["MethodName"].ToLower())
                    {
                        case "getcategory":
                            // The Guid constructor throws when unitid or categoryid is missing or
                            // is not a GUID.
                            return_value = GetCategory(new System.Guid(Request["unitid"]),Request["type"]);
                            break;
                        case "getjob":
                            return_value = GetJob(new System.Guid(Request["categoryid"]));
                            break;
                        default:
                            throw new System.Exception("parameter is wrong");
                    }
                    // Clearing first drops any markup already buffered, so the client gets only
                    // the id|name text; Response.End stops the rest of the page from rendering.
                    Response.Clear();
                    Response.Write(return_value);
                    Response.End();
                }
            }
        }

        private string GetCategory(Guid unitid,string type)
        {
            string selectsql;
            // Type "1" reaches categories through the unit's business group; any other value goes
            // through the company that shares the categories' position system key.
            if (type == "1")
            {

                selectsql = @"select b.id,b.name from ORG_BusinessGroup a
left join  ORG_JobCategory b on a.positionsytemkey = b.positionsystemkey and isdelete  = 0
where a.unitid = ? order by b.index_,b.name";
            }
            else
            {
                selectsql = @"SELECT a.id,a.name FROM org_jobCategory a
                    LEFT JOIN org_company b ON a.positionsystemkey = b.positionsystemkey
                    WHERE b.unitid = ? AND a.isdelete = 0
                    ORDER BY a.index_,a.name";
            }
            DataTable dt;
            // The single "?" placeholder is filled by position with the unit ID.
            IDbDataParameter[] param={DbUtils.MakeGuidInParam("unitid",unitid)};
            DbUtils.RunSelectCommand(selectsql,out dt, param);

            StringBuilder returnValueBuilder = new StringBuilder();
            foreach (DataRow dr in dt.Rows)
            {
                // A line break goes only before the second and later rows, so two rows give
                // "id1|name1", a newline, then "id2|name2" with no trailing break, and no rows
                // give an empty string.
                if (returnValueBuilder.Length > 0)
                    returnValueBuilder.AppendLine();
                returnValueBuilder.Append(DbUtils.GetGuidValue(dr["id"]).ToString()+"|");
                returnValueBuilder.Append(DbUtils.GetStringValue(dr["name"]).ToString());

            }

            return returnValueBuilder.ToString();
        }

        private string GetJob(System.Guid jobcategoryid)
        {
            // Only jobs not marked deleted, ordered by index_ and then name.
            string selecttsql = @"select id,name from org_job where jobcategoryid = ? and isdelete = 0 order by index_,name";
            DataTable dt;
            IDbDataParameter[] param = { DbUtils.MakeGuidInParam("@jobcategoryid", jobcategoryid) };
            DbUtils.RunSelectCommand(selecttsql, out dt, param);
            StringBuilder returnValueBuilder = new StringBuilder();
            foreach (DataRow dr in dt.Rows)
            {
                if (returnValueBuilder.Length > 0)
                    returnValueBuilder.AppendLine();
                // Same id|name line format as GetCategory.
                returnValueBuilder.Append(DbUtils.GetGuidValue(dr["id"]).ToString() + "|");
                returnValueBuilder.Append(DbUtils.GetStringValue(dr["name"]).ToString());

            }

            return returnValueBuilder.ToString();
        }

        private void init_treeview()
        {
            DataTable dt = GetUnit();
            foreach (DataRow dr in dt.Rows)
            {
                Kingdee.Web.UI.WebControls.KDTreeNode tn = new KDTreeNode();
                tn.Text = DbUtils.GetStringValue(dr["name"]);
                tn.ID = DbUtils.GetStringValue(dr["id"]);
                // NodeData packs the kind "category" and then four back-quote-separated fields:
                // unit ID, category ID, referenced unit ID, and 1 or 0 for isreferrence_ps, with
                // false passed as the fallback value.
                tn.NodeData = "category|" + tn.ID + "`" + DbUtils.GetStringValue(dr["categoryid"]) + "`" + DbUtils.GetStringValue(dr["refunitid"]) + "`" + (DbUtils.GetBooleanValue(dr["isreferrence_ps"],false)?"1":"0");
                // The placeholder child gives the collapsed node something to expand before its
                // real children are fetched.
                tn.Nodes.Add(MakeVoidTreeNode());
                tn.Expanded = false;
                treeview.Nodes.Add(tn);
            }
            treeview.ExpandLevel = 0;
        }

        private KDTreeNode MakeVoidTreeNode()
        {
            KDTreeNode tn = new KDTreeNode();
            // The fixed ID and the "@Void" marker set the placeholder apart from real nodes.
            tn.ID = "voidId";
            tn.Text = " ... ";
            tn.NodeData = "@Void";
            return tn;
        }

        /// <summary>
        /// 添加二级组织的节点
        /// </summary>
        private void AddSubSubNode(System.Data.DataTable dt, DataRow[] jobs, KDTreeNode parentNode, string jobCategoryID, string unitid)
        {
            bool isSameParent = true;
            string parentCode = "";
            for (int i = 0; i < jobs.Length; i++)
            {
                DataRow dr = jobs[i];
                {
                    if (dr["JobID"] != null && dr["JobID"].ToString() != string.Empty)
                    {
                        if (parentCode == dr["JobID"].ToString())
                            isSameParent = true;
                        else
                        {
                            parentCode = dr["JobID"].ToString();
                            isSameParent = false;
                        }
                        if (!isSameParent)
                        {
                            KDTreeNode tn = new KDTreeNode();
                            tn.Text = dr["JobName"].ToString();
                            tn.ID = unitid + "~" + dr["JobID"].ToString();
                            tn.NodeData = "job";
                            parentNode.Nodes.Add(tn);
                        }
                    }
                }
            }
        }

        private DataTable GetUnit()
        {
            // Takes active units of category 1 or 2 within the user's ranges. refunitid is filled
            // only for a referencing company (IsReferrence_PS=1) whose position system key matches
            // a non-referencing company or a business group, and whose target unit is active in
            // the given framework.
            string selectsql = @"select a.id,a.name,a.categoryid, v.id as refunitid,v.isreferrence_ps from org_unit a
left join (
select b.unitid,f.id,b.isreferrence_ps from org_company b
left join org_company e on b.PositionSystemKey = e.PositionSystemKey and e.IsReferrence_PS=0 and b.IsReferrence_PS=1
left join ORG_BusinessGroup g on b.PositionSystemKey = g.PositionSytemKey and b.IsReferrence_PS=1
left join org_unit f on (f.id = e.unitid or f.id=g.unitid) and f.statusid=1 and f.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
) as v on v.unitid = a.id
where a.categoryID in (1,2) and a.statusid = 1" + MakeRangeCode() + @"
order by OrderCode";
            DataTable dt;
            DbUtils.RunSelectCommand(selectsql, out dt);
            return dt;
        }

        /// <summary>
        /// 构造 查找的 Sql 语句的条件部分（指定的管理员管理的公司范围）
        /// </summary>
        /// <returns></returns>
        private string MakeRangeCode()
        {

            // Ranges are fetched for a fixed permission ID; each entry is used as a code prefix.
            string[] codes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new System.Guid("64384594-B5F7-444A-96FE-7A6C53624186"));

            //构造SQL语句的查找条件部分
            string strWhere = "";
            // Example: codes "01" and "03" give " AND ( ( A.Code Like '01%')  OR  ( A.Code Like
            // '03%') )".
            for (int i = 0; i < codes.Length; i++)
            {
                if (i == 0)
                {
                    strWhere = " AND (";
                }
                else
                {
                    strWhere += " OR ";
                }

                // Single quotes in a code are doubled so the prefix stays inside the SQL literal;
                // a null entry becomes an empty prefix, which matches every code.
                strWhere += " ( A.Code Like '" + (codes[i] == null ? "" : codes[i].Replace("'", "''")) + "%') ";
            }

            if (strWhere != "")
            {
                strWhere += ")";
            }
            else
            {
                // No ranges yields an always-false condition, so the tree shows no units rather
                // than all of them.
                strWhere = " AND (1=2)";
            }

            return strWhere;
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
