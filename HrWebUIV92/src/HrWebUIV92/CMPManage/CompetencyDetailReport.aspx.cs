/*
 * Builds the competency detail report for the HRPrint control from the v_HR_CompetencyDetailReport
 * view. On the first request Page_Load checks the report permission and redirects to the error
 * page when it is missing. Otherwise Init_HRPrint binds the table from GetDataSource and derives
 * the header, field and width strings from its columns. GetDataSource assembles one SELECT: the
 * SchemaSession named by the Type query value supplies the select list, base filter and order,
 * followed by advanced filters parsed from SqlWhereAdvance and by the user's organizational
 * ranges. Postbacks load no data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.LaborSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowManager;
using Kingdee.ERP.HRMS.WebUI.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	///		CompetencyDetailReport 的摘要说明。
	/// </summary>
	public class CompetencyDetailReport : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected System.Web.UI.WebControls.Literal ltscript; 
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.PrepareResources(typeof(CompetencyDetailReport));
            MyBanner1.text = HRResource.GetResource("素质指标明细报表", "009039048072");
            // The literal is cleared on every request, before any later code can set it.
            ltscript.Text = "";

            if (!IsPostBack)
            {
                // The same id is used in GetDataSource to fetch the user's permission ranges.
                if (WebUtils.ValidatePermission(new Guid("f24fd5db-e5e2-43b3-b263-cfa5f802918a")))
                {
                }
                else
                {
                    //对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）
                    string s = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    s += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174"));
                    // Response.Redirect(string) ends the response, so Init_HRPrint is not reached
                    // without the permission.
                    Response.Redirect(s);
                }
                Init_HRPrint();
			}
		
		}

        private void Init_HRPrint()
        {
            DataTable dtSource = GetDataSource();
            myLedger.DataSource = dtSource;
            string headerTexts = "";
            string itemWidths = "";
            // Each column adds its trimmed name plus '|' to the header list and a width plus '|'
            // to the width list, so both lists stay aligned by position.
            for (int count = 0; count < dtSource.Columns.Count; count++)
            {
                int columnWidth = 100;
                string strColsText = dtSource.Columns[count].ColumnName.Trim();
                headerTexts += strColsText;
                headerTexts += "|";
                // In the three known cultures the position column, matched by its localized name,
                // gets a fixed width of 100. Every other column, and every column under any other
                // culture, gets 20 per character of its name, so a 4-character name gives 80.
                if (CultureName.ToLower() == "zh-chs")
                {
                    if (strColsText == "职位")
                    {
                        itemWidths += columnWidth.ToString();
                        itemWidths += "|";
                    }
                    else
                    {
                        // The width uses the length of the untrimmed name, while the match above
                        // uses the trimmed name.
                        itemWidths += (dtSource.Columns[count].ColumnName.Length * 20).ToString();
                        itemWidths += "|";
                    }
                }
                else if (CultureName.ToLower() == "zh-cht")
                {
                    if (strColsText == "職位")
                    {
                        itemWidths += columnWidth.ToString();
                        itemWidths += "|";
                    }
                    else
                    {
                        itemWidths += (dtSource.Columns[count].ColumnName.Length * 20).ToString();
                        itemWidths += "|";
                    }
                }
                else if (CultureName.ToLower() == "en")
                {
                    if (strColsText == "position")
                    {
                        itemWidths += columnWidth.ToString();
                        itemWidths += "|";
                    }
                    else
                    {
                        itemWidths += (dtSource.Columns[count].ColumnName.Length * 20).ToString();
                        itemWidths += "|";
                    }
                }
                else
                {
                    itemWidths += (dtSource.Columns[count].ColumnName.Length * 20).ToString();
                    itemWidths += "|";
                }
            }
            // Two is the number of id columns that GetDataSource puts first when a custom select
            // list is used.
            myLedger.HideColsCount = 2;
            myLedger.ShowOrder = true;
            myLedger.Tag = HRResource.GetResource("素质指标明细报表", "009039048072");
            myLedger.HeaderText = headerTexts;
            // HeaderText keeps the trailing '|', while FieldText and ItemWidthText drop it. These
            // Substring calls need at least one column, since an empty string would give a length
            // of -1.
            myLedger.FieldText = headerTexts.Substring(0, headerTexts.Length - 1);
            myLedger.ItemWidthText = itemWidths.Substring(0, itemWidths.Length - 1);

        }

        private DataTable GetDataSource()
        {
            // This is the same permission id that Page_Load checks.
            Guid bizID = new Guid("f24fd5db-e5e2-43b3-b263-cfa5f802918a");
            // 取得当前业务范围
            string[] s = WebUtils.GetUserPermissionRanges(bizID);
            string sqlWhereOrg = "";

            // Each range is a code prefix: ranges 01 and 0203 give AND ( (...UCode Like '01%') OR
            // (...UCode Like '0203%') ).
            for (int i = 0; i < s.Length; i++)
            {
                if (i == 0) sqlWhereOrg = @" AND ("; else sqlWhereOrg += " OR ";
                sqlWhereOrg = sqlWhereOrg + @" ( v_HR_CompetencyDetailReport.UCode Like '" + s[i] + "%') ";
            }
            // With no ranges the clause becomes AND (1=2), so the query returns no rows.
            if (sqlWhereOrg != "") sqlWhereOrg += ")";
            else sqlWhereOrg = " AND (1=2)";


            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);

            string sqlSelect;
            string sqlWhereEx;
            string strOrderEx;
            // A custom select list is always prefixed with Id and EM_ID; an empty one selects
            // every view column with *.
            sqlSelect = (schemaSession.SqlSelect == "") ? "*" : " v_HR_CompetencyDetailReport.Id, v_HR_CompetencyDetailReport.EM_ID, " + schemaSession.SqlSelect;
            // 1 <> 2 is always true, so the AND clauses that follow can always be appended after
            // it.
            sqlWhereEx = (schemaSession.SqlWhere == "") ? "1 <> 2" : schemaSession.SqlWhere;
            strOrderEx = (schemaSession.SqlOrder == "") ? " Order By v_HR_CompetencyDetailReport.PCode " : " Order By " + schemaSession.SqlOrder;


            string strAdv = schemaSession.SqlWhereAdvance;

            // SqlWhereAdvance is '~'-separated. Segment 0 holds the organization filter, segment 1
            // names the filter mode, and segments 2 to 4 hold the competency, position and
            // employee filters. Each of those is ';'-separated with its values in field 1, so
            // segment 1 and the chosen mode's segment must exist.
            string[] parAdv = strAdv.Split(new char[] { '~' });
            //取得„组织范围”高级查询条件
            string sqlWhereProjOrg = "";
            if (parAdv[0] != "")
            {
                string[] requiredProjOrgs = parAdv[0].Split(new char[] { ';' });
                // Field 1 is a comma list of unit ids. Each id is resolved to its unit and matches
                // rows whose UCode starts with that unit's Code.
                if (requiredProjOrgs[1] != "")
                {
                    foreach (string id_projOrg in requiredProjOrgs[1].Split(new char[] { ',' }))
                    {
                        //条件
                        OrganizationalUnit ou =Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(id_projOrg));
                        if (sqlWhereProjOrg == "")
                        {
                            sqlWhereProjOrg = @" AND (";
                        }
                        else
                        {
                            sqlWhereProjOrg += " OR ";
                        }
                        sqlWhereProjOrg = sqlWhereProjOrg + @" ( v_HR_CompetencyDetailReport.UCode Like '" + ou.Code + "%') ";
                    }
                    if (sqlWhereProjOrg != "")
                    {
                        sqlWhereProjOrg += ") ";
                    }
                }
            }


            //取得职位能力高级查询条件
            string sqlCompetency = "";
            //取得职位高级查询条件
            string sqlPID = "";
            string sqlCompetencyPositionID = "";
            //取得员工高级查询条件
            string sqlEMID = "";
            // Only the mode named in segment 1 adds a filter; any other value adds none.
            switch (parAdv[1])
            {
                case "competency":
                    if (parAdv[2] != "")
                    {
                        string[] p = parAdv[2].Split(new char[] { ';' });
                        // Field 1 is the competency id and field 2 an optional match id; single
                        // quotes in both are doubled before they are embedded.
                        sqlCompetency = " And v_HR_CompetencyDetailReport.CompetencyID = '" + p[1].Replace("'", "''") + "'";
                        if (p[2] != "")
                            sqlCompetency += " And v_HR_CompetencyDetailReport.MatchID = '" + p[2].Replace("'", "''") + "'";
                    }
                    break;
                case "position":
                    if (parAdv[3] != "")
                    {
                        string[] p = parAdv[3].Split(new char[] { ';' });
                        if (p[1] != "")
                        {
                            // Each position id feeds two OR groups, one on PID and one on
                            // CompetencyPositionID, and both groups are ANDed, so a row must match
                            // a listed id in each column. Ids a and b give AND ( ( ...PID='a') OR
                            // ( ...PID='b') ), and CompetencyPositionID gets the same shape.
                            string[] id_Positions = p[1].Split(new char[] { ',' });
                            for (int i = 0; i < id_Positions.Length; i++)
                            {
                                //条件
                                if (sqlPID == "")
                                {
                                    sqlPID = @" AND (";
                                }
                                else
                                {
                                    sqlPID += " OR ";
                                }
                                sqlPID = sqlPID + @" ( v_HR_CompetencyDetailReport.PID='" + id_Positions[i].Replace("'", "''") + "') ";
                                if (sqlCompetencyPositionID == "")
                                {
                                    sqlCompetencyPositionID = @" AND (";
                                }
                                else
                                {
                                    sqlCompetencyPositionID += " OR ";
                                }
                                sqlCompetencyPositionID = sqlCompetencyPositionID + @" ( v_HR_CompetencyDetailReport.CompetencyPositionID='" + id_Positions[i].Replace("'", "''") + "') ";
                            }
                            if (sqlPID != "")
                            {
                                sqlPID += ") ";
                            }
                            if (sqlCompetencyPositionID != "")
                            {
                                sqlCompetencyPositionID += ") ";
                            }
                        }
                    }
                    break;
                case "employee":
                    if (parAdv[4] != "")
                    {
                        string[] p = parAdv[4].Split(new char[] { ';' });
                        if (p[1] != "")
                        {
                            // Employee ids are matched against EM_ID in one OR group, built the
                            // same way.
                            string[] id_emps = p[1].Split(new char[] { ',' });
                            for (int i = 0; i < id_emps.Length; i++)
                            {
                                //条件
                                if (sqlEMID == "")
                                {
                                    sqlEMID = @" AND (";
                                }
                                else
                                {
                                    sqlEMID += " OR ";
                                }
                                sqlEMID = sqlEMID + @" ( v_HR_CompetencyDetailReport.EM_ID='" + id_emps[i].Replace("'", "''") + "') ";
                            }
                            if (sqlEMID != "")
                            {
                                sqlEMID += ") ";
                            }
                        }
                    }
                    break;
                default:
                    break;
            }


            // The clauses follow in this order: base where, organization filter, mode filters,
            // permission ranges, then ORDER BY. Every added clause starts with AND, which is why
            // the base where is never left empty.
            string StaffSql = "Select " + sqlSelect + " From v_HR_CompetencyDetailReport  Where " + sqlWhereEx
                                + sqlWhereProjOrg + sqlCompetency + sqlPID + sqlCompetencyPositionID + sqlEMID
                                + sqlWhereOrg + strOrderEx;
            DataTable dt;
            // The query runs at the DirtyRead isolation level, and the result table comes back
            // through the out parameter.
            DbUtils.RunSelectCommand(StaffSql, Isolation.DirtyRead, out dt);

            return dt;

        }
		#region WebForm 设计器生成的代码
        protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET SDesigner 所必需的。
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
