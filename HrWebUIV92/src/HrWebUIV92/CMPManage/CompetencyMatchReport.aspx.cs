/*
 * Builds the competency match report page: after a permission check chosen by the status
 * parameter, it assembles a SQL query against the match report view, runs it and hands the table
 * to the HRPrint control with column headers and widths. The query combines the user's permission
 * ranges, the schema session for the Type parameter and a '~'-separated advanced string whose
 * fields select the search mode, ordering, competency criteria, position, units and employees.
 * Employees failing any chosen criterion are found in memory by GetNotValideEmpIds and excluded
 * with a NOT IN clause. GetMatchOperatorByMatchValue and EscapeSqlValue supply the comparison
 * operators and quote escaping used in the built clauses.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;

namespace HrWebUIV92.CMPManage
{  
	public class CompetencyMatchReport : Kingdee.HR.Base.KDBasePage
{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		/// <summary>
		/// Receives the data table and the header and width lists in Init_HRPrint.
		/// </summary>
		protected HRPrint myLedger;
		protected Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(CompetencyMatchReport)); 
            MyBanner1.text = HRResource.GetResource("素质符合度查询报表", "009039048171");
            // Cleared on every request, postbacks included, so nothing written to it earlier is
            // emitted again.
            this.ltscript.Text = "";
            // Postbacks skip both the permission check and the report load.
            if (!IsPostBack)
			{		
                //有权限控制反回，无权限控制通过后台的权限设置进行动态的对流程中的功能增加权限控制
                if (Request["status"] == "menu")//菜单初始化打开时为菜单权限
                {
                    // The status value picks which permission item is checked; GetDataSource makes
                    // the same choice for the data ranges, so the two choices must stay in step.
                    if (!WebUtils.ValidatePermission(new Guid("B087B35C-4D64-4c20-B6A8-814FF3C040B9")))
                    {
                        string redirectInfo = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                        redirectInfo += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174"));
                        // Response.Redirect with one argument ends the response, so a refused user
                        // never reaches Init_HRPrint.
                        Response.Redirect(redirectInfo);
                    }
                }
                else//在流程菜单初始化中打开时为普通权限
                {
                    if (!WebUtils.ValidatePermission(new Guid("F24FD5DB-E5E2-43b3-B263-CFA5F802918A")))
                    {
                        string redirectInfo = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                        redirectInfo += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174"));
                        Response.Redirect(redirectInfo);
                    }
                }
                Init_HRPrint();
			}		
		}
		/// <summary>
		/// Binds the query result to the print control and derives one pipe-separated header list
		/// and one pipe-separated width list, both in column order.
		/// </summary>
		private void Init_HRPrint()
		{
			HRPrint prtLedger = this.myLedger as HRPrint;  
            // 获得statement
			DataTable dtLedger = GetDataSource();
			prtLedger.DataSource = dtLedger;		
			string strHeaderText = "";
            string strItemWidthText = "";
           //英文Culture下数据的宽度计算
            bool isEnglishFormat = false;
            if (this.CultureName.ToLower() == "en")
            {
                isEnglishFormat = true;
            }
			for(int i=0;i<dtLedger.Columns.Count;i++)
			{
				strHeaderText += dtLedger.Columns[i].ColumnName;
				strHeaderText += "|";
				if(dtLedger.Rows.Count>0)
				{
					// Width is judged from the first row only: for a two-character column name and
					// a three-character value, 3*18=54 beats 2*20=40, giving 54 (or 3*8=24 under
					// English culture); a shorter value gives 2*20=40 (or 2*10=20 under English).
					if(dtLedger.Rows[0][i].ToString().Length * 18 > dtLedger.Columns[i].ColumnName.Length*20)				
                    {
                        if (isEnglishFormat)
                        {
                            strItemWidthText += (dtLedger.Rows[0][i].ToString().Length * 8).ToString();
                        }
                        else
                        {
                            strItemWidthText += (dtLedger.Rows[0][i].ToString().Length * 18).ToString();
                        }
                    }
					else
                    {                        
                        if (isEnglishFormat)
                        {
                            strItemWidthText += (dtLedger.Columns[i].ColumnName.Length * 10).ToString();
                        }
                        else
                        {
                            strItemWidthText += (dtLedger.Columns[i].ColumnName.Length * 20).ToString();
                        }
                    }
						
				}
				else
                {
					// With no rows the width is the name length times 20 whatever the culture.
					strItemWidthText += (dtLedger.Columns[i].ColumnName.Length*20).ToString();
                }
                strItemWidthText += "|";
			}
			// The first two columns are hidden; GetDataSource puts Id and EM_ID first whenever the
			// session supplies a column list.
			prtLedger.HideColsCount = 2;//应包含隐藏列ID
			prtLedger.ShowOrder = true;
			prtLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("素质符合度查询报表", "009039048171");
			prtLedger.HeaderText = strHeaderText;
            // HeaderText keeps its trailing pipe, while FieldText and ItemWidthText drop the last
            // character.
            prtLedger.FieldText = strHeaderText.Substring(0, strHeaderText.Length - 1);
			prtLedger.ItemWidthText = strItemWidthText.Substring(0,strItemWidthText.Length-1);
		}
		/// <summary>
		/// Builds and runs the report query; each filter is a string fragment that is either empty
		/// or starts with AND, so the fragments can be appended after the base WHERE condition in a
		/// fixed order.
		/// </summary>
		private DataTable GetDataSource()
		{
            //////////////////////权限范围设置////////////////////////////////////////////////
            Guid permissionItemId;
            if (Request["status"] == "menu")//菜单初始化打开时为菜单权限
            {
                permissionItemId = new Guid("B087B35C-4D64-4c20-B6A8-814FF3C040B9");
            }
            else//在流程菜单初始化中打开时为普通权限
            {
                permissionItemId = new Guid("F24FD5DB-E5E2-43b3-B263-CFA5F802918A");
            }
            // Ranges are used as unit code prefixes: ranges 01 and 0203 give AND ( (... Like
            // '01%') OR (... Like '0203%') ).
            string[] userPermissionRanges = WebUtils.GetUserPermissionRanges(permissionItemId);
            string strRange = "";
            for (int i = 0; i < userPermissionRanges.Length; i++)
            {
                if (i == 0)
                {
                    strRange = " AND (";
                }
                else
                {
                    strRange += " OR ";
                }
                strRange += " ( v_HR_CompetencyMatchReport.UCode Like '" + userPermissionRanges[i] + "%') ";
            }
            if (strRange != "")
            {
                strRange += ")";
            }
            else
            {
                // With no ranges the always-false 1=2 makes the query return no rows.
                strRange = " AND (1=2)";
            }
            ////////////////////////权限范围设置///////////////////////////////////////////
            string sqlSelect;
            string sqlWhere;
            string sqlOrder;
            string sqlWhereAdvance;
            SchemaSession session = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            // An empty session column list selects every view column; otherwise Id and EM_ID are
            // put first, which HideColsCount in Init_HRPrint relies on.
            sqlSelect = session.SqlSelect == "" ?
                "*" : " v_HR_CompetencyMatchReport.Id, v_HR_CompetencyMatchReport.EM_ID, " + session.SqlSelect;
            // 1 <> 2 is always true and gives the appended AND fragments a condition to attach to.
            sqlWhere = session.SqlWhere == "" ? "1 <> 2" : session.SqlWhere;
            sqlWhereAdvance = session.SqlWhereAdvance;
            string strSqlWhereAdvance = sqlWhereAdvance;
            // The string must split into at least seven '~' fields, since indexes 0 to 6 are read
            // below; fewer raises IndexOutOfRangeException. Field 0 is the search mode, 1 the
            // unit-or-employee choice, 2 the ordering choice and 3 the criteria; fields 4, 5 and 6
            // hold the position, unit list and employee list after a ';'.
            string[] paraSqlWhereAdvanceSplit = strSqlWhereAdvance.Split('~');
            string strCommonOrder = " Order By v_HR_CompetencyMatchReport.UCode,v_HR_CompetencyMatchReport.PCode,v_HR_CompetencyMatchReport.Ename,\r\n" +
                                    "\t\t\t\t\t\t\t\tv_HR_CompetencyMatchReport.CategoryCode,v_HR_CompetencyMatchReport.CompetentcyCode,v_HR_CompetencyMatchReport.RequireLevelIndex,\r\n" +
                                    "\t\t\t\t\t\t\t\tv_HR_CompetencyMatchReport.ValueDiff desc";
            string strShowConidtionCommonOrder = " Order by v_HR_CompetencyMatchReport.CategoryCode,v_HR_CompetencyMatchReport.CompetentcyCode,\r\n" +
                                    "\t\t\t\t\t\t\t\tv_HR_CompetencyMatchReport.RequireLevelIndex,v_HR_CompetencyMatchReport.ValueDiff desc";
            // Ordering choice 1 drops the leading unit, position and name keys; a session order,
            // when present, replaces either default.
            if (paraSqlWhereAdvanceSplit[2] == "1")
            {
                sqlOrder = session.SqlOrder == "" ?
                    strShowConidtionCommonOrder : " Order By " + session.SqlOrder;
            }
            else
            {
                sqlOrder = session.SqlOrder == "" ?
                    strCommonOrder : " Order By " + session.SqlOrder;
            }
            string strSql = "";
            //添加查询条件
            string ConditionSql = "";
            string MatchsPID = "";
            // Without a ';' in field 4 the position id stays empty.
            if (paraSqlWhereAdvanceSplit[4].Split(';').Length > 1)
            {
                MatchsPID = paraSqlWhereAdvanceSplit[4].Split(';')[1];
            }
            if (paraSqlWhereAdvanceSplit[3] != "")
            {
                // The criteria field is three comma lists separated by '|' and read in parallel by
                // index: standard ids, match codes and competency ids. The second and third lists
                // must be at least as long as the first.
                string[] tempConditions = paraSqlWhereAdvanceSplit[3].Split('|');
                string[] comMatchs = tempConditions[0].Split(',');
                string[] Matchs = tempConditions[1].Split(',');
                string[] MatchComCIDs = tempConditions[2].Split(',');
                // Mode 0 ORs one clause per criterion, each tied to the chosen position and
                // comparing real level to required level with the coded operator.
                if (paraSqlWhereAdvanceSplit[0] == "0")
                {
                    if (comMatchs.Length > 0)
                    {
                        ConditionSql = " and (";
                        for (int i = 0; i < comMatchs.Length; i++)
                        {
                            if (i != 0)
                            {
                                ConditionSql += " or ";
                            }
                            ConditionSql += " (v_HR_CompetencyMatchReport.CompetencyID = '" + EscapeSqlValue(MatchComCIDs[i]) +
                            "' and v_HR_CompetencyMatchReport.RequirePID = '" + EscapeSqlValue(MatchsPID) +
                            "' and v_HR_CompetencyMatchReport.RealLevelValue " + GetMatchOperatorByMatchValue(Matchs[i]) + " v_HR_CompetencyMatchReport.RequireLevelValue)";
                        } ConditionSql += ")";
                    }
                    else
                    {
                        ConditionSql = "";
                    }
                }

                if (paraSqlWhereAdvanceSplit[0] == "1")//职位素质特征相同
                {
                    if (comMatchs.Length > 0)
                    {
                        ConditionSql = " and (";
                        // hashFeatureCIDs collects competency ids listed more than once. For ids
                        // A, B, A, id A repeats, so positions 0 and 2 become CompetencyID clauses
                        // joined with and, while B becomes a CompetencyStandardID clause joined
                        // with or, giving ( A-clause or B-clause and A-clause ).
                        Hashtable hashFeatureSame = new Hashtable();
                        Hashtable hashFeatureCIDs = new Hashtable();
                        //期望的CID集合
                        for (int j = 0; j < MatchComCIDs.Length; j++)
                        {
                            if (!hashFeatureSame.ContainsKey(MatchComCIDs[j]))
                            {
                                hashFeatureSame.Add(MatchComCIDs[j], "");
                            }
                            else
                            {
                                if (!hashFeatureCIDs.ContainsKey(MatchComCIDs[j]))
                                {
                                    hashFeatureCIDs.Add(MatchComCIDs[j], "");
                                }
                            }

                        }
                        for (int i = 0; i < comMatchs.Length; i++)
                        {
                            if (!hashFeatureCIDs.ContainsKey(MatchComCIDs[i]))
                            {
                                if (i != 0)
                                {
                                    ConditionSql += " or ";
                                }
                                // These clauses name the standard view directly; mode 1 switches
                                // the whole query to that view afterwards.
                                ConditionSql += " (v_HR_CompetencyStandardMatchReport.CompetencyStandardID = '" + EscapeSqlValue(comMatchs[i]) +
                                                "' and v_HR_CompetencyStandardMatchReport.RealLevelValue " + GetMatchOperatorByMatchValue(Matchs[i]) + " v_HR_CompetencyStandardMatchReport.RequireLevelValue)";
                            }
                            else
                            {
                                if (i != 0)
                                {
                                    ConditionSql += " and ";
                                }
                                ConditionSql += " (v_HR_CompetencyStandardMatchReport.CompetencyID = '" + EscapeSqlValue(MatchComCIDs[i]) +
                                               "' and v_HR_CompetencyStandardMatchReport.RealLevelValue " + GetMatchOperatorByMatchValue(Matchs[i]) + " v_HR_CompetencyStandardMatchReport.RequireLevelValue)";
                            }
                        }
                        ConditionSql += ")";
                    }
                    else
                    {
                        ConditionSql = "";
                    }
                }

            }

            // Employee exclusion: each of the three blocks below may reassign translateEMPIds, and
            // the last one that runs decides the NOT IN list.
            Hashtable notValideEmpIds = new Hashtable();
            string translateEMPIds = "";
            string matchsSpecifyEmpIds = "";
            if (paraSqlWhereAdvanceSplit[6] != "")
            {
                string[] tempAllEmps = paraSqlWhereAdvanceSplit[6].Split(';');
                //人员组织
                if (tempAllEmps[1] != "")
                {
                    // The employee ids after the ';' become an OR of EM_ID equality clauses.
                    string[] tempEmps = tempAllEmps[1].Split(',');
                    for (int i = 0; i < tempEmps.Length; i++)
                    {
                        if (matchsSpecifyEmpIds == "")
                        {
                            matchsSpecifyEmpIds = " AND (";
                        }
                        else
                        {
                            matchsSpecifyEmpIds += " OR ";
                        }
                        matchsSpecifyEmpIds = matchsSpecifyEmpIds + " ( v_HR_CompetencyMatchReport.EM_ID='" +
                          EscapeSqlValue(tempEmps[i]) + "') ";
                    }
                    if (matchsSpecifyEmpIds != "")
                    {
                        matchsSpecifyEmpIds += ") ";
                    }
                    //获取所有人员的Match结果hashtable key是EMPID
                    notValideEmpIds = GetNotValideEmpIds("", userPermissionRanges, paraSqlWhereAdvanceSplit[0], paraSqlWhereAdvanceSplit[3], MatchsPID, sqlWhere + strRange);
                    if (notValideEmpIds.Count > 0)
                    {
                        string notValideEmpIdsString = "";
                        foreach (object key in notValideEmpIds.Keys)
                        {
                            if (notValideEmpIdsString != "")
                            {
                                notValideEmpIdsString += ",";
                            }
                            notValideEmpIdsString = notValideEmpIdsString + "'" + key.ToString() + "'";
                        }
                        translateEMPIds = " and v_HR_CompetencyMatchReport.EM_ID not in (" + notValideEmpIdsString + ")";
                    }
                }

            }
            string MatchsSpecifyEmpsUnitsID = "";
            if (paraSqlWhereAdvanceSplit[5] != "")
            {
                string[] tempAllUnitEmps = paraSqlWhereAdvanceSplit[5].Split(';');
                if (tempAllUnitEmps[1] != "")
                {
                    string[] tempUnitIDs = tempAllUnitEmps[1].Split(',');
                    foreach (string tempUnitID in tempUnitIDs)
                    {
                        // Each unit id must parse as a Guid or the constructor throws; the unit's
                        // code becomes a LIKE prefix covering its subunits.
                        OrganizationalUnit mainParentUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(tempUnitID));
                        if (MatchsSpecifyEmpsUnitsID == "")
                        {
                            MatchsSpecifyEmpsUnitsID = " AND (";
                        }
                        else
                        {
                            MatchsSpecifyEmpsUnitsID += " OR ";
                        }
                        MatchsSpecifyEmpsUnitsID = MatchsSpecifyEmpsUnitsID + " ( v_HR_CompetencyMatchReport.UCode Like '" +
                          mainParentUnit.Code + "%') ";
                    }
                    if (MatchsSpecifyEmpsUnitsID != "")
                    {
                        MatchsSpecifyEmpsUnitsID += ") ";
                    }
                    //获取所有不符合的EMP
                    notValideEmpIds = GetNotValideEmpIds(tempAllUnitEmps[1], userPermissionRanges, paraSqlWhereAdvanceSplit[0], paraSqlWhereAdvanceSplit[3], MatchsPID, sqlWhere + MatchsSpecifyEmpsUnitsID + strRange);
                    if (notValideEmpIds.Count > 0)
                    {
                        string notValideEmpIdsString = "";
                        foreach (object key in notValideEmpIds.Keys)
                        {
                            if (notValideEmpIdsString != "")
                            {
                                notValideEmpIdsString += ",";
                            }
                            notValideEmpIdsString = notValideEmpIdsString + "'" + key.ToString() + "'";
                        }
                        translateEMPIds = " and v_HR_CompetencyMatchReport.EM_ID not in (" + notValideEmpIdsString + ")";
                    }
                }
            }
            //单位或人员组织
            {
                {
                    //判断当不选择组织和人员设置的时候 从新获取所有不符合的EMP
                    if (((paraSqlWhereAdvanceSplit[1] == "0" && paraSqlWhereAdvanceSplit[5] == "") || (paraSqlWhereAdvanceSplit[1] == "1" && paraSqlWhereAdvanceSplit[6] == "")))
                    {
                        // Reached when the unit-or-employee choice has no list of its own (choice
                        // 0 without units, or choice 1 without employees); exclusion is then
                        // recomputed over the whole permission scope, replacing any earlier
                        // result.
                        notValideEmpIds = GetNotValideEmpIds("", userPermissionRanges, paraSqlWhereAdvanceSplit[0], paraSqlWhereAdvanceSplit[3], MatchsPID, sqlWhere + strRange);
                        if (notValideEmpIds.Count > 0)
                        {
                            string notValideEmpIdsString = "";
                            foreach (object key in notValideEmpIds.Keys)
                            {
                                if (notValideEmpIdsString != "")
                                {
                                    notValideEmpIdsString += ",";
                                }
                                notValideEmpIdsString = notValideEmpIdsString + "'" + key.ToString() + "'";
                            }
                            translateEMPIds = " and v_HR_CompetencyMatchReport.EM_ID not in (" + notValideEmpIdsString + ")";
                        }
                    }
                    // Fragments are appended after the base condition in this order: units,
                    // criteria, employees, permission ranges, exclusions, then ordering.
                    strSql = "Select " + sqlSelect +
                        " From v_HR_CompetencyMatchReport  Where " +
                        sqlWhere + MatchsSpecifyEmpsUnitsID + ConditionSql + matchsSpecifyEmpIds + strRange + translateEMPIds + sqlOrder;
                    if (paraSqlWhereAdvanceSplit[0] == "1")
                    {
                        // Mode 1 renames the view everywhere in the text, including inside the
                        // permission, unit and exclusion fragments.
                        strSql = strSql.Replace("v_HR_CompetencyMatchReport", "v_HR_CompetencyStandardMatchReport");
                    }
                    DataTable dt;
                    // The report query passes ReadUncommitted explicitly; the helper queries use
                    // the overload without an isolation argument.
                    DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
                    return dt;
                }
            }
        }
        /// <summary>
        /// 获得当前所有职位素质的Match结果，返回这些结果符合度小于100%的EMP集合，
        /// 判断某职能下是否有这样职位素质Match的EMP时可以通过该函数得到的Hashtable是否包含该EMPID来做判断
        /// </summary>
        /// <param name="unitIds">职能ID</param>
        private Hashtable GetNotValideEmpIds(string unitIds, string[] ranges, string searchType, string competencyIdAndMatchs, string positionId, string whereFilter)
        {
            Hashtable notValideEmpIds = new Hashtable();
            string strUnitIds = unitIds;
            // An empty unitIds still splits into one element, so the employee loop runs once, over
            // the permission ranges.
            string[] strUnitIdsSplit = strUnitIds.Split(',');
            //判断
            DataTable matchsDT = new DataTable();
            // Loads all match rows once, so each employee-criterion test is an in-memory
            // DataTable.Select; mode 0 also restricts the rows to the position, while mode 1 reads
            // the standard view without that restriction.
            string sql = "select EM_ID,CompetencyID,PositionCompetencyID,RealLevelValue,RequireLevelValue from v_HR_CompetencyMatchReport where " + whereFilter + " and RequirePID = '" + EscapeSqlValue(positionId) + "'";
            if (searchType == "1")
            {
                sql = "select EM_ID,CompetencyStandardID,CompetencyID,RealLevelValue,RequireLevelValue from v_HR_CompetencyStandardMatchReport where " + whereFilter;
                sql = sql.Replace("v_HR_CompetencyMatchReport", "v_HR_CompetencyStandardMatchReport");
            }
            DbUtils.RunSelectCommand(sql, out matchsDT);
            //////对比较单取比较值
            string[] matchCIDs = competencyIdAndMatchs.Split('|')[0].Split(',');
            string[] matchValues = competencyIdAndMatchs.Split('|')[1].Split(',');
            string[] featureCIDs = competencyIdAndMatchs.Split('|')[2].Split(',');
            /////
            for (int i = 0; i < strUnitIdsSplit.Length; i++)
            {
                DataTable EmpDt = new DataTable();
                if (unitIds != "")
                {
                    // The same fixed Guid is passed in both calls; with unit ids, each unit is
                    // expanded together with its subunits.
                    EmpDt = OrganizationalUnit.GetEmployeeWithSubUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), new Guid(strUnitIdsSplit[i]));
                }
                else
                {
                    EmpDt = OrganizationalUnit.GetEmployeeWithSubUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), ranges);
                }
                for (int j = 0; j < EmpDt.Rows.Count; j++)
                {
                    string empid = EmpDt.Rows[j]["EM_ID"].ToString();
                    // An employee fails at the first criterion with no matching row. With
                    // competency ids A,B and codes 0,4, a row for A with real level 3 and required
                    // level 2 passes 3 >= 2. If no B row has real below required, the employee is
                    // added and the scan stops. An employee with no match rows at all fails at the
                    // first criterion.
                    for (int z = 0; z < featureCIDs.Length; z++)
                    {
                        // An employee already recorded, for instance under an earlier unit, is
                        // skipped.
                        if (notValideEmpIds.ContainsKey(empid))
                        {
                            break;
                        }
                        else
                        {
                            // In mode 1 the lookup uses the standard id from the first list but
                            // loops over the length of the competency id list, so both lists must
                            // align by index.
                            string selectWhere = "EM_ID = '" + empid + "' and CompetencyID = '" + featureCIDs[z] + "' and RealLevelValue " + GetMatchOperatorByMatchValue(matchValues[z]) + " RequireLevelValue";
                            if (searchType == "1")
                            {
                                selectWhere = "EM_ID = '" + empid + "' and CompetencyStandardID = '" + matchCIDs[z] + "' and RealLevelValue " + GetMatchOperatorByMatchValue(matchValues[z]) + " RequireLevelValue";
                            }
                            DataRow[] rows = matchsDT.Select(selectWhere);
                            if (rows.Length != 0)
                            {
                                continue;
                            }
                            else if (!notValideEmpIds.ContainsKey(empid))
                            {
                                notValideEmpIds.Add(empid, "");
                                break;
                            }
                        }
                    }
                }
            }
            return notValideEmpIds;
        }

        /// <summary>
        /// 获得当前范围内的符合当前素质条件的人员id
        /// </summary>
        /// <param name="selectedEmpIds"></param>
        /// <param name="searchType"></param>
        /// <param name="competencyIdAndMatchs"></param>
        /// <param name="positionId"></param>
        /// <param name="unitOrEmp"></param>
        private string GetValideEmpIds(string selectedEmpIds, string searchType, string competencyIdAndMatchs, string positionId, string unitOrEmp)
        {
            // Takes a comma list of employee ids and removes every employee that fails any
            // criterion, using the same in-memory test as GetNotValideEmpIds; choice 1 (units)
            // returns the list untouched.
            string retEmpIds = selectedEmpIds;
            //设置的是组织不能进行剔除
            if (unitOrEmp == "1")
            {
                return retEmpIds;
            }
            // The list becomes a quoted IN list: a,b gives 'a','b'.
            string empIds = "'" + EscapeSqlValue(retEmpIds).Replace(",", "','") + "'";
            //判断
            DataTable matchsDT = new DataTable();
            string sql = "select EM_ID,CompetencyID,PositionCompetencyID,RealLevelValue,RequireLevelValue from v_HR_CompetencyMatchReport where EM_ID in (" + empIds + ") and RequirePID = '" + EscapeSqlValue(positionId) + "'";
            if (searchType == "1")
            {
                sql = "select EM_ID,CompetencyStandardID,CompetencyID,RealLevelValue,RequireLevelValue from v_HR_CompetencyStandardMatchReport where EM_ID in (" + empIds + ")";
            }
            DbUtils.RunSelectCommand(sql, out matchsDT);
            //////对比较单取比较值
            string[] matchCIDs = competencyIdAndMatchs.Split('|')[0].Split(',');
            string[] matchValues = competencyIdAndMatchs.Split('|')[1].Split(',');
            string[] featureCIDs = competencyIdAndMatchs.Split('|')[2].Split(',');
            /////
            string[] empIdsSplit = retEmpIds.Split(',');
            for (int i = 0; i < empIdsSplit.Length; i++)
            {
                for (int j = 0; j < featureCIDs.Length; j++)
                {
                    {
                        string selectWhere = "EM_ID = '" + empIdsSplit[i] + "' and CompetencyID = '" + featureCIDs[j] + "' and RealLevelValue " + GetMatchOperatorByMatchValue(matchValues[j]) + " RequireLevelValue";
                        if (searchType == "1")
                        {
                            selectWhere = "EM_ID = '" + empIdsSplit[i] + "' and CompetencyStandardID = '" + matchCIDs[j] + "' and RealLevelValue " + GetMatchOperatorByMatchValue(matchValues[j]) + " RequireLevelValue";
                        }
                        DataRow[] rows = matchsDT.Select(selectWhere);
                        if (rows.Length == 0)
                        {
                            // Removal assumes every id is 36 characters: an id that is not last
                            // goes with its following comma (37), a sole id alone (36), and a last
                            // id with its preceding comma. For two ids X,Y, removing Y finds index
                            // 37; 37+36 equals the length 73, so Remove(36, 37) leaves X.
                            int index = retEmpIds.IndexOf(empIdsSplit[i]);
                            if (index + 36 != retEmpIds.Length)
                            {

                                {
                                    retEmpIds = retEmpIds.Remove(index, 37);
                                }
                            }
                            else
                            {
                                {
                                    if (index == 0)
                                    {
                                        retEmpIds = retEmpIds.Remove(index, 36);
                                    }
                                    else
                                    {
                                        retEmpIds = retEmpIds.Remove(index - 1, 37);
                                    }
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                        // After one failed criterion the employee has been removed, so the loop
                        // moves to the next employee.
                        break;
                    }
                }
            }
            return retEmpIds;
        }

        /// <summary>
        /// Maps a match code to the operator placed between real and required level; codes 0 and 3,
        /// and any unknown value, all give &gt;=.
        /// </summary>
        private string GetMatchOperatorByMatchValue(string matchValue)
        {
            string operateValue = "";
            switch (matchValue)
            {
                case "0":
                    operateValue = ">=";
                    break;
                case "1":
                    operateValue = "=";
                    break;
                case "2":
                    operateValue = ">";
                    break;
                case "3":
                    operateValue = ">=";
                    break;
                case "4":
                    operateValue = "<";
                    break;
                case "5":
                    operateValue = "<=";
                    break;
                case "6":
                    operateValue = "<>";
                    break;
                default:
                    operateValue = ">=";
                    break;
            }
            return operateValue;
        }

        /// <summary>
        /// Doubles single quotes so a value such as a'b becomes a''b inside a quoted SQL literal;
        /// null is returned unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent hooks Page_Load before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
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
