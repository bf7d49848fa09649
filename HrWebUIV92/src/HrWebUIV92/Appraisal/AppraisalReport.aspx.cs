/*
 * Builds and shows an appraisal result report from a saved query schema. Page_Load calls
 * Init_HRPrint on the first request, and the three link buttons call it again after setting or
 * dropping a period's formula. GetDataSource turns the schema's select, where, sort and advanced
 * settings, plus the user's permission ranges, into one SQL string with a {0} placeholder for the
 * source. It fills that placeholder with the report view or with the level-right subquery from
 * ReportApplyLevelRight. The resulting rows set the print control's headers and widths, and their
 * employee and period ids go into session.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.KDHRWebControls;

namespace HrWebUIV92.Appraisal
{
	public partial class AppraisalReport : KDBasePage
	{
		protected framebase MyBanner1;

		protected HRPrint myLedger;

		protected HtmlInputHidden hdFormulaId;

		protected HtmlInputHidden hdPeriodId;

		protected LinkButton lbInsertFormula;

		protected LinkButton lbDeleteFormula;

		protected LinkButton lbRefresh;

		protected Literal ltscript;

		protected string isViewDimission;

		/// <summary>
		/// Compared with "0" to choose between the employee branch and the organization-unit branch
		/// of the query, and parsed as an int for the level rights.
		/// </summary>
		string _examType;

		private void Page_Load(object sender, EventArgs e)
		{
			PrepareResources(typeof(AppraisalReport));
			MyBanner1.text = HRResource.GetResource("绩效考核结果报表", "009036041187");
			_examType = Request["ExamType"];
			// Cleared on every request so an alert placed by lbInsertFormula_Click appears only on
			// that one response.
			ltscript.Text = "";
			if (!IsPostBack)
			{
				// Postbacks do not rebuild the report here; each link button handler calls
				// Init_HRPrint itself.
				Init_HRPrint();
			}
		}

		private void Init_HRPrint()
		{			
			HRPrint hrPrint = myLedger;
			string expMsg;
			DataTable dt = GetDataSource(out expMsg);
			string script = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
			// A non-empty message means the query threw. Response.End stops the page here, so the
			// null table returned in that case is never read.
			if (expMsg != "")
			{
				expMsg = script + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009036041147"), expMsg);
				Response.Write(expMsg);
				Response.End();
			}
			// Zero rows likewise end the response, with a notice that closes the window.
			if (dt.Rows.Count <= 0)
			{
				expMsg = script + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("没有符合要求的结果，请重新查询！", "009036041189"), "");
				Response.Write(expMsg);
				Response.End();
			}
			hrPrint.DataSource = dt;
			bool enFlag = false;
			// Each column's width is its header length times 10 for English and times 20
			// otherwise; a column named "Score" adds "50|" in English and "100|" otherwise.
			if (CultureName.ToLower() == "en")
			{
				enFlag = true;
			}
			string title = "";
			string titleWidth = "";
			// Every column appends a trailing '|'. It is trimmed for FieldText and ItemWidthText
			// below but kept in HeaderText.
			for (int i = 0; i <= dt.Columns.Count - 1; i++)
			{
				title += dt.Columns[i].ColumnName;
				title += "|";
				if (enFlag)
				{
					titleWidth += ((dt.Columns[i].ColumnName.Length) * 10).ToString();
				}
				else
				{
					titleWidth += ((dt.Columns[i].ColumnName.Length) * 20).ToString();
				}
				titleWidth += "|";
			}
			this.SetSession(dt);
			hrPrint.HideColsCount = 4;
			hrPrint.ShowOrder = true;
			hrPrint.Tag = HRResource.GetResource("绩效考核结果报表", "009036041187");
			hrPrint.HeaderText = title;
			hrPrint.FieldText = title.Substring(0, title.Length - 1);
			hrPrint.ItemWidthText = titleWidth.Substring(0, titleWidth.Length - 1);
		}
		//传回撤和分析报表的员工session
		private void SetSession(DataTable dt)
		{
			string EmployeeStr = "";
			string PeriodStr = "";
			// Ids are joined in row order with commas and duplicates are kept, so an employee
			// appearing in two periods is listed twice.
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if (EmployeeStr != "")
				{
					EmployeeStr += ",";
				}
				EmployeeStr += dt.Rows[i]["EmpID"].ToString();

				if (PeriodStr != "")
				{
					PeriodStr += ",";
				}
				PeriodStr += dt.Rows[i]["PeriodID"].ToString();
			}
			// Both keys are reset first so an empty result never leaves the previous report's
			// lists behind.
			Session["ResultEmployeeLists"] = "";
			Session["ResultPeriodLists"] = "";
			if (EmployeeStr != "")
			{
				Session["ResultEmployeeLists"] = EmployeeStr;
			}
			if (PeriodStr != "")
			{
				Session["ResultPeriodLists"] = PeriodStr;
			}
		}
		private DataTable GetDataSource(out string expMsg)
		{
			expMsg = "";
			// The Type query value selects the saved schema whose XML drives every SQL fragment
			// below.
			SchemaSession ss = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
			XmlDocument doc = ss.SchemaContent;
			Guid permissionEntryID;
			// The permission entry depends on whether the page was opened from the menu and, if
			// so, on the exam type.
			if (Request["status"] == "menu")
			{
				if (_examType == "0")
				{
					permissionEntryID = new Guid("d949fb8d-9165-4ba8-88b5-f04ae738f5b0");
				}
				else
				{
					permissionEntryID = new Guid("7e2e511f-c25f-49fe-9365-3fd9a4151462");
				}
			}
			else
			{
				permissionEntryID = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
			}
			
			
				string[] userPermissionRanges = WebUtils.GetUserPermissionRanges(permissionEntryID);
			
			string rangeString = "";
			int i;
			// Each permission range becomes a code-prefix match; ranges "01" and "0203" give " AND
			// ( ( D.Code Like '01%')  OR  ( D.Code Like '0203%') )".
			for (i = 0; i < userPermissionRanges.Length; i++)
			{
				if (i == 0)
				{
					rangeString = " AND (";
				}
				else
				{
					rangeString += " OR ";
				}
				rangeString = rangeString + " ( D.Code Like '" + EscapeSql(userPermissionRanges[i]) + "%') ";
			}
			// With no ranges, "1=2" makes the subquery match nothing, so the report comes back
			// empty rather than unfiltered.
			if (rangeString != "")
			{
				rangeString = rangeString + ")";
			}
			else
			{
				rangeString = " AND (1=2)";
			}
			string fieldSql = SchemaConvert.GetSqlSelect(doc);
			// With a field list, four id columns are placed in front of it; an empty list selects
			// every column.
			fieldSql = fieldSql == "" ? "*" : " v_Report_Appraisal.Id, v_Report_Appraisal.EmpID,v_Report_Appraisal.PeriodID,\r\n\t\t\t\tv_Report_Appraisal.FGatherPeriodID, " + fieldSql;
			string whereSql = SchemaConvert.GetSqlWhere(doc);
			whereSql = whereSql == "" ? "1 <> 2" : whereSql;
			string sortSql = SchemaConvert.GetSqlOrder(doc);
			// Rows are always ordered by SortSolutionId first. FSortSequence is added only when
			// the user's own order does not already name it, so it never appears twice.
			if (sortSql.Length == 0)
			{
				sortSql = " Order By SortSolutionId,FSortSequence,SolutionID,v_Report_Appraisal.PCode";
			}
			else if (sortSql.ToLower().IndexOf("fsortsequence") >= 0)
			{
				sortSql = " Order By SortSolutionId,SolutionID," + sortSql;
			}
			else
			{
				sortSql = " Order By SortSolutionId,FSortSequence,SolutionID," + sortSql;
			}
			string advanceSql = SchemaConvert.GetSqlAdvance(doc);
			SchemaContentParser sp = new SchemaContentParser(doc, false);
			string statModeStr;
			statModeStr = sp.StatMode.InnerText.Trim();
			string advSql = advanceSql;
			
			// The advanced string must split on '~' into at least ten parts and the stat mode
			// string into at least five, or the indexing below throws. Part 0 of the advanced
			// string names the selection kind: "gatherperiod", "period", "date" or "solution".
			string[] sel_type = advSql.Split(new char[] { '~' });
			string[] sel_statModeStr = statModeStr.Split(new char[] { '~' });
			string sql = "";
			// When every advanced and stat-mode part is empty, the simple query is used, with no
			// organization, level, appraiser, employee or category filter.
			if (sel_type[1] == "" && sel_type[2] == "" && sel_type[3] == "" && sel_type[4] == "" && sel_type[5] == ""
				&& sel_type[6] == "" && sel_type[7] == "" && sel_type[8] == "" && sel_type[9] == ""
			&& sel_statModeStr[0] == "" && sel_statModeStr[1] == "" && sel_statModeStr[2] == "" && sel_statModeStr[3] == "" && sel_statModeStr[4] == "")
			{
				if (_examType == "0")
				{
					// {0} is filled in later. The subquery correlates on
					// v_Report_Appraisal.OrgName, so any substitute source must keep that alias.
					sql = "Select " + fieldSql + " From {0}  Where " + whereSql + " And ExamType ='" + EscapeSql(_examType) + "' AND EmpID In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 AND D.Name = v_Report_Appraisal.OrgName AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + rangeString + ")" + sortSql;
				}
				else
				{
					// For other exam types EmpID is matched against organization unit ids rather
					// than employee ids.
					sql = "Select " + fieldSql + " From {0}  Where " + whereSql + " And ExamType ='" + EscapeSql(_examType) + "' AND EmpID In (Select D.ID From ORG_Unit D Where D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + rangeString + ")" + sortSql;
				}
			}
			else
			{
				
				string orgSelectStr = "";
				string selectString = "";
				// The organization selection comes from advanced part 4 when present, otherwise
				// from stat mode part 4.
				if (sel_type[4] != "")
				{
					selectString = sel_type[4];
				}
				else if (sel_statModeStr[4] != "")
				{
					selectString = sel_statModeStr[4];
				}
				if (selectString != "")
				{
					// Selection parts have the form "x,id1;id2", and the ids after the comma are
					// split on ';'. A part without a comma throws on index 1.
					string[] sSections = selectString.Split(new char[] { ',' });//获取某层次内选择的组织范围
					
					if (sSections[1] != "")
					{
						string[] orgFullLists = sSections[1].Split(new char[] { ';' });
						foreach (string orgId in orgFullLists)
						{
							// Each org id must parse as a Guid. Its unit code becomes a prefix
							// match in the same form as the permission ranges.
							OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(new Guid(orgId));
							if (orgSelectStr == "")
							{
								orgSelectStr = " AND (";
							}
							else
							{
								orgSelectStr += " OR ";
							}
							orgSelectStr = orgSelectStr + " ( D.Code Like '" + EscapeSql(org.Code) + "%') ";
						}
						if (orgSelectStr != "")
						{
							orgSelectStr += ") ";
						}
						else
						{
							orgSelectStr = " AND (1=2) ";
						}
					}
				}
				
				string periodString = "";
				string selPeriodStr = "";
				// Gather period ids filter FGatherPeriodId, and only when the selection kind is
				// "gatherperiod".
				if (sel_type[0] == "gatherperiod" && sel_type[8] != "")
				{
					string[] sPeriods = sel_type[8].Split(new char[] { ',' });
					if (sPeriods[1] != "")
					{
						string[] periodLists = sPeriods[1].Split(new char[] { ';' });
						for (int i1 = 0; i1 < periodLists.Length; i1++)
						{
							if (periodString != "")
							{
								periodString += ",";
							}
							periodString = periodString + "'" + EscapeSql(periodLists[i1]) + "'";
						}
						if (periodString != "")
						{
							selPeriodStr = " AND FGatherPeriodId In (" + periodString + ") ";
						}
					}
				}
				
				string solutionString = "";//获取某层次内选择的方案
				string selSolutionStr = "";
				// solutionString receives a quoted list of period ids matched against PeriodID. It
				// comes from part 6, split directly on ';', or for "date" from
				// GetPeriodListByDate.
				if (sel_type[0] == "period" && sel_type[6] != "")
				{
					string[] solcutionLists = sel_type[6].Split(new char[] { ';' });
					for (int i1 = 0; i1 < solcutionLists.Length; i1++)
					{
						if (solutionString != "")
						{
							solutionString += ",";
						}
						solutionString = solutionString + "'" + EscapeSql(solcutionLists[i1]) + "'";
					}
					if (solutionString != "")
					{
						selSolutionStr = " AND PeriodID In (" + solutionString + ") ";
					}
				}
				// A "date" selection with empty part 3 throws. A date range that matches no period
				// yields "1=2", so the report is empty.
				if (sel_type[0] == "date")
				{
					if (sel_type[3] != "")//获取某层次内选择的日期
					{
						string[] dateSelect = sel_type[3].Split(new char[] { ',' });
						solutionString = GetPeriodListByDate(dateSelect[0], dateSelect[1]);
						if (solutionString == "")
						{
							selSolutionStr = " AND 1=2 ";
						}
						else
						{
							selSolutionStr = " AND PeriodID In (" + solutionString + ") ";
						}
					}
					else
					{
						throw new Exception(HRResource.GetResource("没有选择日期!", "009036041165"));
					}
				}

				//获取某层选择的考核方案
				string solutionsString = "";//获取某层次内选择的考核方案
				string solutionsSelest = "";//获取某层次内选择的考核方案
				// Solution ids come from part 1 in the "x,id;id" form and filter SolutionID.
				if (sel_type[0] == "solution" && sel_type[1] != "")
				{
					string[] sSolutions = sel_type[1].Split(new char[] { ',' });
					if (sSolutions[1] != "")
					{
						string[] solutionLists = sSolutions[1].Split(new char[] { ';' });
						for (int i1 = 0; i1 < solutionLists.Length; i1++)
						{
							if (solutionsString != "")
							{
								solutionsString += ",";
							}
							solutionsString = solutionsString + "'" + EscapeSql(solutionLists[i1]) + "'";
						}
						if (solutionsString != "")
						{
							solutionsSelest = " AND SolutionID In (" + solutionsString + ") ";
						}
					}
				}
				string employeesString = "";
				// Employee ids in part 9 apply whatever the selection kind is.
				if (sel_type[9] != "")
				{
					string[] employeeFullNames = sel_type[9].Split(new char[] { ',' });
					if (employeeFullNames[1] != "")
					{
						string[] employeeLists = employeeFullNames[1].Split(new char[] { ';' });
						for (int i2 = 0; i2 < employeeLists.Length; i2++)
						{
							if (employeesString != "")
							{
								employeesString += ",";
							}
							employeesString = employeesString + "'" + EscapeSql(employeeLists[i2]) + "'";
						}
						if (employeesString != "")
						{
							employeesString = " AND EmpID In (" + employeesString + ") ";
						}
					}
				}
				string isDimissionString = "";
				// Unless stat mode part 0 is "dimission", only employees with Status 1 are kept.
				// isViewDimission records which case applied.
				if (sel_statModeStr[0] != "dimission")
				{
					isDimissionString = " AND A.Status = 1 ";
					isViewDimission = "false";
				}
				else
				{
					isViewDimission = "true";
				}
				string isLevelString = "";
				// Only the single value after the comma is used, as the job id.
				if (sel_statModeStr[1] != "")
				{
					string[] sLevels = sel_statModeStr[1].Split(new char[] { ',' });
					isLevelString = " AND B.JobID = '" + EscapeSql(sLevels[1]) + "' ";
				}
				//获取选择的考核人
				string checkEmp = "";
				// Appraiser names come from the part before the comma. The subquery is narrowed by
				// the first non-empty list in this order: period ids, solution ids, gather period
				// ids; if all are empty, it uses the current row's period.
				if (sel_statModeStr[2] != "")
				{
					string[] sPersons = sel_statModeStr[2].Split(new char[] { ',' });
					if (sPersons[0] != "")
					{
						string[] targetLists = sPersons[0].Split(new char[] { ';' });
						for (int i1 = 0; i1 < targetLists.Length; i1++)
						{
							if (checkEmp != "")
							{
								checkEmp += ",";
							}
							checkEmp = checkEmp + "'" + EscapeSql(targetLists[i1]) + "'";
						}
						if (checkEmp != "")
						{
							if (solutionString.Length != 0)
							{
								checkEmp = "  AND EmpID In (SELECT EM_ID from APD_ObjectiveActivities \r\n\t\t\t\t\t\t\t\t\tWHERE AppraiserName IN(" + checkEmp + ") AND PeriodID IN (" + solutionString + ")) ";
							}
							else if (solutionsString.Length != 0)
							{
								checkEmp = "  AND EmpID In (SELECT EM_ID from APD_ObjectiveActivities A \r\n\t\t\t\t\t\t\t\t\tINNER JOIN APD_SolutionPeriod B ON A.PeriodId=B.PeriodId AND B.SolutionId IN (" + solutionsString + ") AND A.PeriodId=v_Report_Appraisal.PeriodID WHERE AppraiserName IN(" + checkEmp + ")) ";
							}
							else if (periodString.Length != 0)
							{
								checkEmp = "  AND EmpID In (SELECT EM_ID from APD_ObjectiveActivities A \r\n\t\t\t\t\t\t\t\t\tINNER JOIN APD_SolutionPeriod B ON A.PeriodId=B.PeriodId AND B.FGatherPeriodId IN (" + periodString + ") AND A.PeriodId=v_Report_Appraisal.PeriodID WHERE AppraiserName IN(" + checkEmp + ")) ";
							}
							else
							{
								checkEmp = "  AND EmpID In (SELECT EM_ID from APD_ObjectiveActivities WHERE AppraiserName IN(" + checkEmp + ") AND PeriodId=v_Report_Appraisal.PeriodID) ";
							}
						}
					}
				}
				string toSortSolutionString = "";
				if (sel_statModeStr[3] != "")
				{
					string[] indSections = sel_statModeStr[3].Split(new char[] { ',' });
					if (indSections[1] != "")
					{
						string[] indLists = indSections[1].Split(new char[] { ';' });
						for (int i8 = 0; i8 < indLists.Length; i8++)
						{
							if (toSortSolutionString != "")
							{
								toSortSolutionString += ",";
							}
							toSortSolutionString = toSortSolutionString + "'" + EscapeSql(indLists[i8]) + "'";
						}
						if (toSortSolutionString != "")
						{
							toSortSolutionString = " And SortSolutionId IN(" + toSortSolutionString + ") ";
						}
					}
				}
				// Each optional fragment is either empty or a self-contained AND clause, so
				// leaving one out keeps the statement well formed.
				if (_examType == "0")
				{
					sql = "Select " + fieldSql + " From {0}  Where " + whereSql + selPeriodStr + selSolutionStr + solutionsSelest + employeesString + toSortSolutionString
					+ " And v_Report_Appraisal.ExamType ='" + EscapeSql(_examType) + "' AND v_Report_Appraisal.EmpID In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.EM_ID = C.EmID "
					+ isDimissionString
					+ "AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID "
					+ isLevelString
					+ "AND D.StatusID = 1 "
					+ orgSelectStr
							+ "AND D.Name = v_Report_Appraisal.OrgName AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'"
							+ rangeString + ")" + checkEmp + sortSql;
					
					
				}
				else
				{
					// This branch joins no employee tables, so the dimission and level filters are
					// not applied.
					sql = "Select " + fieldSql + " From {0}  Where " + whereSql + selPeriodStr + selSolutionStr + solutionsSelest +
						employeesString + toSortSolutionString + " And v_Report_Appraisal.ExamType ='" + EscapeSql(_examType)
					+ "' AND v_Report_Appraisal.EmpID In (Select D.ID From ORG_Unit D Where (1=1) " + orgSelectStr
							+ "AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + rangeString + ")" + checkEmp + sortSql;
				}
			}
			// From the menu, the plain view is used. Otherwise the level-right subquery replaces
			// it under the alias v_Report_Appraisal, so every qualified column name still
			// resolves.
			if (Request["status"] == "menu")//评价者和考核小组
			{
				sql = string.Format(sql, "v_Report_Appraisal");
			}
			else//评价汇总审批,加入权限过滤
			{
				string userApraisalLevelRight = ReportApplyLevelRight(_examType);
				if (userApraisalLevelRight == null || userApraisalLevelRight == "")
				{
					sql = string.Format(sql, "v_Report_Appraisal");
				}
				else
				{
					sql = string.Format(sql, string.Format("({0}) as v_Report_Appraisal", userApraisalLevelRight));
				}
			}
			// Any query error comes back as message text with a null table; Init_HRPrint shows it
			// and ends the response.
			try
			{
				DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand(sql);
				return dt;
			}
			catch(Exception ex)
			{
				expMsg = ex.Message;
				return null;
			}
		}
		/// <summary>
		/// 绩效评价报表级次权限
		/// </summary>
		/// <returns></returns>
		private string ReportApplyLevelRight(string examType)
		{
			StringBuilder strSolution = new StringBuilder();
			// int.Parse throws if the exam type is missing or not numeric. An empty rights table
			// means no restriction, and the caller then uses the plain view.
			DataTable dtSolutionApprovalRight = Solution.GetSolutionLevelRight(int.Parse(examType));
			if (dtSolutionApprovalRight.Rows.Count==0)
			{
				return "";
			}
			// Each row adds a condition joined by "or". A null performerID gives
			// "(A.SolutionID='s')", and otherwise "(A.SolutionID='s' and A.EmpID='p')".
			foreach (DataRow dr in dtSolutionApprovalRight.Rows)
			{
				if (strSolution.ToString()!="")
				{
					strSolution.Append(" or ");
				}
				if (dr["performerID"]==System.DBNull.Value)
				{
					strSolution.Append(string.Format("(A.SolutionID='{0}')",EscapeSql(dr["solutionID"].ToString())));
				}
				else
				{
					strSolution.Append(string.Format("(A.SolutionID='{0}' and A.EmpID='{1}')",EscapeSql(dr["solutionID"].ToString()),EscapeSql(dr["performerID"].ToString())));
				}
			}

			// The subquery returns every view row but nulls ConvertResult on rows that match any
			// condition; all other rows keep their value.
			string sql = string.Format(@"
			select ID,OrgName,OrgFullName,PosName,Name,PrincipalName,SolutionName,SolutionID,
			FGatherPeriodId,ExamType,IsUseKPICategory,IsAppraised,CurrentPeriod,ObjectiveScore,
			ObjectiveWeightString,SurveyScore,SurveyWeightString,TotalScore,TotalEditScore,
			SortSolutionId,FSortName,FSortSequence,
			ConvertResult = case when {0} then null else A.ConvertResult end,
			IsEditTotalScore,EditRangeString,
			MaxScore,IsAuditing,IsReference,AuditingDate,AuditorName,AuditorPosition,AuditorOrgFullName,
			EditReason,EmpID,
			FEditor,FEditDate,PeriodID,PeriodName,ObjectiveWeight,SurveyWeight,
			EditRange,PCode,AppealRecordCount,AppealStatus
			from v_Report_Appraisal A", strSolution.ToString());
			return sql;
		}
		private string GetPeriodListByDate(string start, string stop)
		{
			// The dates are placed into the SQL as given, after single quotes are doubled.
			start = EscapeSql(start);
			stop = EscapeSql(stop);
			string strSql;
			// With both ends given, a period qualifies when it starts inside the range, ends
			// inside it, or spans it. Ids from both tables are merged by UNION.
			if (start != "" && stop != "")
			{
				strSql = @"SELECT PeriodID 
				FROM APD_SolutionPeriod 
				WHERE (PeriodFrom >='" + start + @"' And PeriodFrom <= '" + stop + @"') OR (PeriodTo >= '" + start + @"' And PeriodTo <='" + stop + @"') OR (PeriodFrom <= '" + start + @"' And PeriodTo >= '" + stop + @"') 
				UNION 
				SELECT ID AS PeriodID 
				FROM AP_CollectSolution 
				WHERE (ValidFrom >='" + start + @"' And ValidFrom <= '" + stop + @"') OR (ValidTo >= '" + start + @"' And ValidTo <='" + stop + @"') OR (ValidFrom <= '" + start + @"' And ValidTo >= '" + stop + @"')";
			}
			else if (start != "" && stop == "")
			{
				// With only a start, any period that starts or ends on or after it qualifies.
				strSql = @"Select PeriodID 
				From APD_SolutionPeriod 
				Where PeriodTo >= '" + start + @"' OR PeriodFrom >= '" + start + @"' 
				UNION 
				SELECT ID AS PeriodID 
				FROM AP_CollectSolution 
				Where ValidTo >= '" + start + @"' OR ValidFrom >= '" + start + @"'";
			}
			else if (start == "" && stop != "")
			{
				// With only a stop, any period that starts or ends on or before it qualifies.
				strSql = @"Select PeriodID 
				From APD_SolutionPeriod 
				Where PeriodFrom <= '" + stop + @"' OR PeriodTo <= '" + stop + @"'
				UNION 
				SELECT ID AS PeriodID 
				FROM AP_CollectSolution 
				Where ValidFrom <= '" + stop + @"' OR ValidTo <= '" + stop + @"'";
			}
			else
			{
				// No dates gives an empty list, which the caller turns into "1=2".
				return "";
			}
			DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand(strSql);
			string returnStr = "";
			// Builds a comma list of quoted ids such as "'a','b'", ready for an IN clause; no rows
			// gives "".
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if (returnStr == "")
				{
					returnStr = "'" + dt.Rows[i]["PeriodID"].ToString() + "'";
				}
				else
				{
					returnStr = returnStr + ",'" + dt.Rows[i]["PeriodID"].ToString() + "'";
				}
			}
			return returnStr;
		}

		private static string EscapeSql(string value)
		{
			// Doubles every single quote so the value fits inside a single-quoted SQL literal;
			// null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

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
			this.lbDeleteFormula.Click += new System.EventHandler(this.lbDeleteFormula_Click);
			this.lbInsertFormula.Click += new System.EventHandler(this.lbInsertFormula_Click);
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void lbInsertFormula_Click(object sender, System.EventArgs e)
		{
			// Both hidden ids are required; otherwise an alert script is placed in ltscript and
			// nothing is changed.
			if (this.hdFormulaId.Value == null || this.hdFormulaId.Value == "" || this.hdPeriodId.Value == "")
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 新建公式失败，请重新建立！ ", "009036041166") + "');";
				return;
			}
			// hdPeriodId must hold a valid Guid. After the formula is set, the report is rebuilt
			// so the new results show.
			BasePeriod period = CollectResultConvert.Instance.GetPeriod(new Guid(this.hdPeriodId.Value));
			period.UpdateFormula(new Guid(this.hdFormulaId.Value));
			this.Init_HRPrint();
		}

		private void lbDeleteFormula_Click(object sender, System.EventArgs e)
		{
			// Without a period id the click does nothing and shows no message.
			if (this.hdPeriodId.Value == null || this.hdPeriodId.Value == "")
			{
				return;
			}
			BasePeriod period = CollectResultConvert.Instance.GetPeriod(new Guid(this.hdPeriodId.Value));
			period.DropFormula();
			this.Init_HRPrint();
		}

		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the report from the current schema and formulas.
			this.Init_HRPrint();
		}
	}
}
