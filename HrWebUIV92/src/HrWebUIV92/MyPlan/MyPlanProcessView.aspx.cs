/*
 * Builds a printable process-management report of plan records and binds it to the myLedger print
 * control. On the first request Page_Load picks the data: with an EmpId query value it runs a
 * fixed per-employee query; otherwise GetDataSource assembles SQL from a schema session, an
 * advanced filter and a permission filter. GetSqlCodeForAdvance sets displayFlag as a side effect,
 * and GetDataSource reads it only after that call, so the order of those two steps matters. From
 * the result's first row Page_Load then derives pipe-separated field names, widths and alignments
 * for the print control. inQueryReport is mirrored between a hidden field and Session across
 * requests.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.MyPlan
{
	public class MyPlanProcessView : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden inProcessManage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden inQueryReport;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbBack;
		protected int count;

		protected string EmpId = "";
		protected string PeriodId = "";
		protected string __status = "";  //判断是： 权限管理还是菜单树的查询按钮  2011-05-19
		/// <summary>
		/// Starts true on each request. GetSqlCodeForAdvance sets it to false when the fifth
		/// advanced-filter segment is "1", which switches GetDataSource to the flat,
		/// one-row-per-plan layout.
		/// </summary>
		protected bool displayFlag = true;
		

		#region Init

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(MyPlanProcessView));
			MyBanner1.text = HRResource.GetResource("过程管理报表","009036040049");//过程管理报表
			ltscript.Text = "";
			inProcessManage.Value = "yes";
			// Restores the value that GetEmpDataSource or GetSqlCodeForPermission stored on an
			// earlier request. On a first load one of them overwrites it again.
			if (Session["inQueryReport"] != null)
			{
				inQueryReport.Value = Session["inQueryReport"].ToString();
			}
			// All three values are null when the query key is absent, which is why EmpId is
			// checked for both null and empty below.
			__status = Request.QueryString["status"];
			EmpId = Request.QueryString["EmpId"];
			PeriodId = Request.QueryString["PeriodId"];
			
			if (!IsPostBack)
			{
				DataTable dataSource;
				if(EmpId!=string.Empty && EmpId !=null)
				{
					dataSource = GetEmpDataSource();
				}
				else
				{
					dataSource = GetDataSource();
				}
				

				// GetEmpDataSource returns null on any query error and GetDataSource can return an
				// empty table, so both cases are handled here. The page writes an alert that
				// closes the window, and Response.End stops the request before myLedger is
				// configured.
				if (dataSource == null || dataSource.Rows.Count <= 0)
				{
					string strInfo = "<script>alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！","009036040066") + "'); window.close();</script>";
					Response.Write(strInfo);
					Response.End();
				}
				myLedger.DataSource = dataSource;

				//设置报表头
				string fieldsText = "";			//备选查询项
				string widthText = "";			//备选查询项宽度
				string alignText = "";          //报表对齐方式

				// Each column adds one entry to each of three pipe-separated strings, so entry n
				// in every string describes column n.
				for (int iCol = 0; iCol < dataSource.Columns.Count; iCol++)
				{
					// Only columns 26, 27 and 28 are right-aligned. A 30-column table gives 26
					// "L|", then three "R|", then one "L|".
					if (iCol >= 26 && iCol < 29)
					{
						alignText += "R|";
					}
					else
					{
						alignText += "L|";
					}
					string fieldName = dataSource.Columns[iCol].ColumnName.Trim().ToLower();
					// Only the first row sets a column's width. Row 0 exists because empty results
					// ended the response above.
					string fieldData = dataSource.Rows[0][iCol].ToString();
					int size = 100;
					fieldsText += fieldName;
					fieldsText += "|";
					// In zh-chs, zh-cht and en, the company, department and position columns get
					// the fixed width 100. The compared names are the lowercased localized
					// aliases. Any other culture applies the computed width to every column.
					if (CultureName.ToLower() == "zh-chs")
					{
						if (fieldName != "公司" && fieldName != "部门" && fieldName != "职位")
						{
							// Width is the larger of value length × 18 and name length × 20,
							// capped at 100. Example: a 2-character name with an "85" value gives
							// 40 against 36, so "40". A 10-character value gives 180, which is
							// capped to "100".
							widthText += fieldData.Length * 18 > fieldName.Length * 20 ? (fieldData.Length * 18 > size ? size.ToString() : (fieldData.Length * 18).ToString()) : (fieldName.Length * 20 > size ? size.ToString() : (fieldName.Length * 20).ToString());
						}
						else
						{
							widthText += size.ToString();
						}
						widthText += "|";
					}
					else if (CultureName.ToLower() == "zh-cht")
					{
						if (fieldName != "公司" && fieldName != "部門" && fieldName != "職位")
						{
							widthText += fieldData.Length * 18 > fieldName.Length * 20 ? (fieldData.Length * 18 > size ? size.ToString() : (fieldData.Length * 18).ToString()) : (fieldName.Length * 20 > size ? size.ToString() : (fieldName.Length * 20).ToString());
						}
						else
						{
							widthText += size.ToString();
						}
						widthText += "|";
					}
					else if (CultureName.ToLower() == "en")
					{
						if (fieldName != "company" && fieldName != "department" && fieldName != "position")
						{
							widthText += fieldData.Length * 18 > fieldName.Length * 20 ? (fieldData.Length * 18 > size ? size.ToString() : (fieldData.Length * 18).ToString()) : (fieldName.Length * 20 > size ? size.ToString() : (fieldName.Length * 20).ToString());
						}
						else
						{
							widthText += size.ToString();
						}
						widthText += "|";
					}
					else
					{
						widthText += fieldData.Length * 18 > fieldName.Length * 20 ? (fieldData.Length * 18 > size ? size.ToString() : (fieldData.Length * 18).ToString()) : (fieldName.Length * 20 > size ? size.ToString() : (fieldName.Length * 20).ToString());
						widthText += "|";
					}
				}

				myLedger.AutoHeight = true;
				myLedger.ShowOrder = true;
				// Five matches the key columns (Id, EM_ID, FStartTime, PeriodId, PositionCode)
				// that GetDataSource puts first when a schema selects fields.
				myLedger.HideColsCount = 5;
				myLedger.Tag = HRResource.GetResource("过程管理报表","009036040049");//过程管理报表
				// HeaderText keeps its trailing "|", while FieldText and ItemWidthText drop it by
				// Substring. ItemAlignText is passed with its trailing separator.
				myLedger.HeaderText = fieldsText;
				myLedger.FieldText = fieldsText.Substring(0, fieldsText.Length - 1);
				myLedger.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
				myLedger.ItemAlignText = alignText;
			}
		}
		#endregion Init

		protected override void OnInit(EventArgs e)
		{

			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.lbBack.Click += new EventHandler(this.lbBack_Click);
			this.Load += new EventHandler(this.Page_Load);
		}

		#region GetEmpDataSource

		//获取选中员工的计划
		private DataTable GetEmpDataSource()
		{
			
			if (__status == "menu")
			{
				inQueryReport.Value = "false";
				Session["inQueryReport"] = inQueryReport.Value;
				
			}
			else
			{
				inQueryReport.Value = "yes";
				Session["inQueryReport"] = inQueryReport.Value;

			}
			// Column aliases are localized resource strings, and they become the column names that
			// Page_Load compares when it sizes columns. EmpId has its quotes doubled inside the
			// literal. ItemCategory is selected twice under two aliases.
			string selectSql = "Select Id,CompanyName AS '" + HRResource.GetResource("公司", "009036040052") + "', DepartmentName AS '" + HRResource.GetResource("部门", "009036040053") + "', PositionName AS '" + HRResource.GetResource("职位","009036039658") + "', \r\n" +
									"\t\t\t\t\t\tEmployeeName AS '" + HRResource.GetResource("姓名", "009036040054") + "', StartTime AS '" + HRResource.GetResource("过程管理开始时间", "009036040056") + "', \r\n" +
									"\t\t\t\t\t\tStopTime AS '" + HRResource.GetResource("过程管理结束时间", "009036040057") + "', TaskContent AS '" + HRResource.GetResource("工作计划（上级下达）", "009036040059") + "', \r\n" +
									"\t\t\t\t\t\tSelfPlanContent AS '" + HRResource.GetResource("工作计划（本人填写）", "009036040060") + "', Report AS '" + HRResource.GetResource("实际完成情况", "009036040061") + "', \r\n" +
									"\t\t\t\t\t\tRemark AS '" + HRResource.GetResource("上级意见", "009036040062") + "', Mark AS '" + HRResource.GetResource("评分", "009036040065") + "',\r\n" +
									"\t\t\t\t\t\tItemCategory AS '" + HRResource.GetResource("项目类别", "009036040067") + "', FItemName AS '" + HRResource.GetResource("工作项目", "009036040068") + "',\r\n" +
									"\t\t\t\t\t\tFWorkDesire AS '" + HRResource.GetResource("工作要求（进度、质量）", "009036040069") + "', FCompleteCondition AS '" + HRResource.GetResource("分项完成情况说明", "009036040070") + "',\r\n" +
									"\t\t\t\t\t\tFExecutorID AS '" + HRResource.GetResource("任务执行人", "009036040071") + "', FWorkProgress AS '" + HRResource.GetResource("进度状态", "009036040072") + "',\r\n" +
									"\t\t\t\t\t\tFMainProblem AS '" + HRResource.GetResource("存在主要问题","009036040073") + "', FHighUpAdvice AS '" + HRResource.GetResource("上级建议","009036039894") + "',\r\n" +
									"\t\t\t\t\t\tItemCategory AS '" + HRResource.GetResource("工作项目编号","009036040074") + "', FPlanStartTime AS '" + HRResource.GetResource("计划开始日期","009036040075") + "',\r\n" +
									"\t\t\t\t\t\tFPlanEndTime AS '" + HRResource.GetResource("计划结束日期", "009036040076") + "', FRealStartTime AS '" + HRResource.GetResource("实际开始日期","009036040077") + "',\r\n" +
									"\t\t\t\t\t\tFRealEndTime AS '" + HRResource.GetResource("实际结束日期", "009036040078") + "', FWorkPlan AS '" + HRResource.GetResource("进度（％）","009036040079") + "',\r\n" +
									"\t\t\t\t\t\tFPlanUseHours AS '" + HRResource.GetResource("预计耗时（小时）", "009036040080") + "', FRealUseHours AS '" + HRResource.GetResource("实际耗时（小时）","009036040081") + "',\r\n" +
									"\t\t\t\t\t\tFRegisterID AS '"+HRResource.GetResource("建立者","009036040082") + "', FModifyTime AS '" + HRResource.GetResource("本人最近修改时间","009036040083") + "',\r\n" +
									"\t\t\t\t\t\tFHighUpModifyTime AS '" + HRResource.GetResource("上级最近修改时间","009036040084") + "', FRemark AS '" + HRResource.GetResource("备注","009036040087")  + "'\r\n" +
									"\t\t\t\t\t\t\tFrom HR_P_MP_Report_MyPlan \r\n" +
									"\t\t\t\t\t\t\tWhere EM_ID = '" + EmpId.Replace("'", "''") + "'" +
									" Order By PositionCode asc ";
			DataTable dtResult;
			// Any exception yields null, which Page_Load treats like an empty result.
			try
			{
				dtResult = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManageReporter.GetReportResult(selectSql);
			}
			catch
			{
				dtResult = null;
			}
			return dtResult;
		}
		#endregion GetEmpDataSource

		#region GetDistinctRecord

		/// <summary>
		/// 考核以明细行为单位存储时对查询结果筛选，解决直接根据每条记录生成报表时重复显示考核单号、周期、被考核人等内容生成冗长的报表问题
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		private DataTable GetDistinctRecord(DataTable dt)
		{
			// Clone copies only the schema. The first row seen for each id is kept and later rows
			// with the same id are dropped, in the original order. Example: ids A, A, B give A, B.
			DataTable t = dt.Clone();
			Hashtable hash = new Hashtable();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if (!hash.ContainsKey(dt.Rows[i]["id"].ToString()))
				{
					hash.Add(dt.Rows[i]["id"].ToString(), i);
					t.ImportRow(dt.Rows[i]);
				}
			}
			return t;
		}
		#endregion GetDistinctRecord

		#region GetDataSource 项目进度状态报表
		/// <summary>
		/// 取得结果数据集
		/// </summary>
		/// <returns></returns>
		private DataTable GetDataSource()
		{
			DataTable dtResult = new DataTable();
			string selectSql = "";

			// These five key columns go in front of the schema's own fields. The trailing comma
			// joins them to SqlSelect.
			string sqlCode = " HR_P_MP_Report_MyPlan.Id, HR_P_MP_Report_MyPlan.EM_ID,HR_P_MP_Report_MyPlan.FStartTime,HR_P_MP_Report_MyPlan.PeriodId,HR_P_MP_Report_MyPlan.PositionCode,";
			// The schema session is chosen by the Type request value and supplies the selected
			// fields, filter, order and advanced-filter string.
			Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession myTMD = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
			// An empty SqlSelect selects "*" without the key prefix. An empty SqlWhere becomes "1
			// <> 2", which is always true, so the filters appended later can each start with AND.
			string sqlSelect = myTMD.SqlSelect == "" ? "*" : sqlCode + myTMD.SqlSelect;
			string sqlWhere = myTMD.SqlWhere == "" ? "1 <> 2" : myTMD.SqlWhere;
			string sqlOrder = myTMD.SqlOrder == "" ? " Order By PositionCode asc,HR_P_MP_Report_MyPlan1.FGroup " : " Order By PositionCode asc," + myTMD.SqlOrder;
			string sqlWhereAdvance = myTMD.SqlWhereAdvance;
			if (sqlWhere == null || sqlWhere == string.Empty)
			{
				sqlWhere = "1<>2";
			}
			// A SqlOrder of a single space produces exactly the first string compared here, which
			// is cut back to ordering by PositionCode alone.
			if (sqlOrder == " Order By PositionCode asc, " || sqlOrder == null || sqlOrder == string.Empty)
			{
				sqlOrder = " Order By PositionCode asc ";
			}
			// Computed before the advanced filter. It also writes inQueryReport and Session.
			string permissionCode = GetSqlCodeForPermission(__status);  //2011-05-18
			// This call also sets displayFlag, so it must run before the branch on displayFlag
			// below.
			sqlWhere += GetSqlCodeForAdvance(sqlWhereAdvance);
			sqlWhere = sqlWhere.Replace("HR_P_MP_Report_MyPlan.FObjectiveContent", "cast(HR_P_MP_Report_MyPlan.FObjectiveContent as varchar(2000))");
			sqlWhere = sqlWhere.Replace("HR_P_MP_Report_MyPlan.FObjectiveComment", "cast(HR_P_MP_Report_MyPlan.FObjectiveComment as varchar(1000))");
			//附加ORDERGROUP排序
			sqlOrder = sqlOrder.Replace("HR_P_MP_Report_MyPlan1.FObjectiveContent", "cast(HR_P_MP_Report_MyPlan1.FObjectiveContent as varchar(100))");
			sqlOrder = sqlOrder.Replace("HR_P_MP_Report_MyPlan1.FObjectiveComment", "cast(HR_P_MP_Report_MyPlan1.FObjectiveComment as varchar(100))");
			sqlOrder = sqlOrder.Replace("HR_P_MP_Report_MyPlan1", "HR_P_MP_Report_MyPlan");

			// Flat layout: only the fields before the first detail field are selected, and the
			// result is reduced to one row per Id.
			if (!displayFlag)
			{
				sqlSelect = SplitItem(sqlSelect);
				selectSql = "Select " + sqlSelect + " From HR_P_MP_Report_MyPlan  Where " + sqlWhere + permissionCode + sqlOrder;//根据子集获取数据集
				dtResult = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManageReporter.GetReportResult(selectSql);
				//生成记录前，以方案为单位进行过滤
				if (dtResult.Rows.Count > 0)
				{
					dtResult = GetDistinctRecord(dtResult);
				}
			}
			else
			{
				//显示细则记录
				DataTable dted_table = new DataTable();
				string actionSql = SplitItem(sqlSelect);
				selectSql = "Select " + actionSql + " From HR_P_MP_Report_MyPlan  Where " + sqlWhere + permissionCode + sqlOrder;
				Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(selectSql, out dted_table);
				if (dted_table.Rows.Count > 0)

				{
					dted_table = GetDistinctRecord(dted_table);
					DataTable dt_table = new DataTable();
					string action_sql = "HR_P_MP_Report_MyPlan.Id";
					// Builds the detail select from what SplitItem cut off. Example: for
					// "A,B,HR_P_MP_Report_MyPlan.FItemName,C", SplitItem returns "A,B" (length 3),
					// Remove(0, 4) leaves "HR_P_MP_Report_MyPlan.FItemName,C", and Id is prefixed.
					// When nothing was cut, both lengths match and only Id is selected.
					if (actionSql.Length != sqlSelect.Length)
					{
						action_sql = "HR_P_MP_Report_MyPlan.Id," + sqlSelect.Trim().Remove(0, actionSql.Length + 1);
					}

					// Replaces FIssueStatus with a CASE that shows the issued label for status 1
					// and the not-issued label for anything else.
					string replace_id = "case when HR_P_MP_Report_MyPlan.FIssueStatus = 1 then '" + HRResource.GetResource("已下达", "009036040085") + "' else '" + HRResource.GetResource("未下达", "009036040086") + "' end"; ;


					action_sql = action_sql.Replace("HR_P_MP_Report_MyPlan.FIssueStatus", replace_id);

					selectSql = "Select " + action_sql + " From HR_P_MP_Report_MyPlan  Where " + sqlWhere + permissionCode + sqlOrder;
					Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(selectSql, out dt_table);
					DataTable mergedTable = new DataTable();
					ArrayList listBefore = new System.Collections.ArrayList();
					// The merged columns are all plan columns followed by the detail columns other
					// than id. Names must be unique across both lists, because Columns.Add rejects
					// a duplicate name.
					foreach (DataColumn dc in dted_table.Columns)
					{
						listBefore.Add(dc.ColumnName);
					}
					ArrayList listAfter = new System.Collections.ArrayList();
					foreach (DataColumn dc in dt_table.Columns)
					{
						if (dc.ColumnName.ToLower() != "id")
						{
							listAfter.Add(dc.ColumnName);
						}
					}
					foreach (string temp in listBefore)
					{
						mergedTable.Columns.Add(temp);
					}
					foreach (string temp in listAfter)
					{
						mergedTable.Columns.Add(temp);
					}
					DataRow newRow;
					for (int i = 0; i < dted_table.Rows.Count; i++)
					{ //升级为二级、三级列					

						// Header row: the plan values, with every detail column null.
						newRow = mergedTable.NewRow();
						foreach (string temp in listBefore)
						{
							newRow[temp] = dted_table.Rows[i][temp];
						}
						foreach (string temp in listAfter)
						{
							newRow[temp] = DBNull.Value;
						}
						mergedTable.Rows.Add(newRow);

						// Detail rows are matched to the plan row by ID.
						DataRow[] rows = dt_table.Select("ID = '" + dted_table.Rows[i]["ID"].ToString() + "'");
						for (int j = 0; j < rows.Length; j++)
						{
							newRow = mergedTable.NewRow();
							foreach (string temp in listBefore)
							{
								// A detail row carries only id, em_id, fstarttime and periodid
								// from its plan, so the other plan fields print once per plan. A
								// plan with three details yields four merged rows.
								if (temp.ToLower() == "id" || temp.ToLower() == "em_id" || temp.ToLower() == "fstarttime" || temp.ToLower() == "periodid")
								{
									newRow[temp] = dted_table.Rows[i][temp];

								}
								else
								{
									newRow[temp] = DBNull.Value;
								}

							}
							foreach (string temp in listAfter)
							{
								newRow[temp] = rows[j][temp];

							}

							mergedTable.Rows.Add(newRow);
						}

					}

					// When the first query returns no rows, dtResult stays the empty table created
					// above, and Page_Load shows the no-result alert.
					dtResult = mergedTable;
				}
			}
			return dtResult;
		}
		#endregion GetDataSource

		#region GetPlanPeriod

		//获取查询条件
		private string GetSqlCodeForAdvance(string sqlWhereAdvance)
		{
			string sqlAdvance = "";
			string beginTime = "";
			string endTime = "";
			string PeriodDateSql = "";
			string executorID = "";                

			//时间段
			string[] strList;
			// The advanced string must split into at least six '~' segments. [0] holds year;month,
			// [1] holds a last-period value, [2] holds period ids, [3] holds executors, [4] holds
			// the display flag, and [5] selects which of [0], [1] or [2] applies ("2", "0" or
			// "1").
			strList = sqlWhereAdvance.Split('~');

			// Mode "2" passes the two ';'-separated parts of segment 0 to GetPeriodDate as its
			// begin and end values.
			if (strList[0] != "" && strList[5] == "2")
			{
				//周期
				string[] strPeriodList = strList[0].Split(';');
				string PeriodY = strPeriodList[0].ToString();
				string PeriodM = strPeriodList[1].ToString();
				PeriodDateSql = GetPeriodDate(PeriodY, PeriodM);
				 
			}

			if (strList[1] != "" && strList[5] == "0")
			{
				// Mode "0": GetLastPeriod returns "begin;end", and both parts are reformatted to
				// yyyy-MM-dd before the date filter is built.
				System.String strLastPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetLastPeriod((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.LastPeriodEnum)(int.Parse(strList[1].Trim())));
				beginTime = strLastPeriod.Split(';')[0].Trim();
				endTime = strLastPeriod.Split(';')[1].Trim();
				beginTime = System.DateTime.Parse(beginTime).ToString("yyyy-MM-dd");
				endTime = System.DateTime.Parse(endTime).ToString("yyyy-MM-dd");

				PeriodDateSql = GetPeriodDate(beginTime, endTime);

			}
			// Mode "1": the first '|' part is a comma list of ids. Example: "'a','b'|…" becomes "
			// and (PeriodId = 'a' or PeriodId = 'b')". Empty entries are skipped.
			if (strList[2] != "" && strList[5] == "1")
			{
				string[] periodAll = strList[2].Split('|');
				string periodID = periodAll[0].Trim();
				periodID = periodID.Replace("'", "");//去除单引号
				string[] strPeriodId = periodID.Split(',');
				string where = "";
				for (int j = 0; j < strPeriodId.Length; j++)
				{
					if (strPeriodId[j] != "")
					{
						if (where != "")
						{
							where += " or ";
						}
						where += this.GetPlanPeriod(strPeriodId[j]);
					}
				}
				PeriodDateSql = PeriodDateSql + " and (" + where + ")";
			}
			// Executors come from the first '|' part, separated by ';'. Each is stripped of spaces
			// and quotes, then re-quoted with inner quotes doubled. Example: "'u1';'u2'|…" gives "
			// and FExecutorID in ('u1','u2')".
			if (strList[3] != "")
			{
				string[] executors = strList[3].Split('|');
				string[] executorIds = executors[0].Split(';');
				for (int k = 0; k < executorIds.Length; k++)
				{
					string executor = executorIds[k].Trim().Trim('\'');
					if (executor != "")
					{
						if (executorID != "")
						{
							executorID += ",";
						}
						executorID += "'" + executor.Replace("'", "''") + "'";
					}
				}
				if (executorID != "")
				{
					PeriodDateSql = PeriodDateSql + " and FExecutorID in (" + executorID + ")";
				}
			}

			if (strList[4] == "1")
			{
				displayFlag = false;
			}
			// Every fragment starts with And/and, so the result can be appended directly to the
			// where clause.
			sqlAdvance = sqlAdvance + PeriodDateSql;
			return sqlAdvance;
		}
		#endregion GetPlanPeriod

		#region SplitItem
		/// <summary>
		/// 分解选择的子集，获取子集的主键和请求子集字段
		/// </summary>
		/// <param name="selectSql"></param>
		/// <returns></returns>
		private string SplitItem(string selectSql)
		{
			// Finds the first field in this fixed list that appears in the select. It cuts the
			// select before that field's first occurrence and returns the prefix without its
			// trailing comma. A select containing none of these fields, such as "*", comes back
			// unchanged.
			string strDate = "";
			if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FName") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FName", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.ItemCategory") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.ItemCategory", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FItemName") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FItemName", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FWorkDesire") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FWorkDesire", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FCompleteCondition") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FCompleteCondition", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FExecutorID") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FExecutorID", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FWorkProgress") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FWorkProgress", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FMainProblem") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FMainProblem", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FHighUpAdvice") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FHighUpAdvice", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FPlanStartTime") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FPlanStartTime", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FPlanEndTime") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FPlanEndTime", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FRealStartTime") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FRealStartTime", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FRealEndTime") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FRealEndTime", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FWorkPlan") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FWorkPlan", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FPlanUseHours") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FPlanUseHours", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FRegisterID") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FRegisterID", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FModifyTime") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FModifyTime", "|");
			}
			else if (selectSql.IndexOf("HR_P_MP_Report_MyPlan.FHighUpModifyTime") >= 0)
			{
				strDate = selectSql.Replace("HR_P_MP_Report_MyPlan.FHighUpModifyTime", "|");
			}
			// Example: " A,B,HR_P_MP_Report_MyPlan.FWorkDesire,C" gives "A,B,|,C", then the part
			// before "|" is trimmed to "A,B,", and dropping the last character leaves "A,B".
			if (strDate != "")
			{
				selectSql = strDate.Split('|')[0].Trim();
				selectSql = selectSql.Substring(0, selectSql.Length - 1);
			}
			return selectSql;
		}
		#endregion SplitItem

		#region GetPeriodDate

		/// <summary>
		/// 获取时间段sql串
		/// </summary>
		/// <param name="beginTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		private string GetPeriodDate(string beginTime, string endTime)
		{
			string periodSql = "";
			// Quotes are doubled so the values stay inside their SQL literals.
			beginTime = beginTime == null ? "" : beginTime.Replace("'", "''");
			endTime = endTime == null ? "" : endTime.Replace("'", "''");

			if (beginTime != "" && endTime != "")
			{
				// datediff by day keeps records whose StartTime falls on or after the begin day
				// and whose StopTime falls on or before the end day. Each bound applies alone when
				// only that bound is given, and neither gives "".
				periodSql = periodSql + " And datediff(day,'" + beginTime + "',StartTime) >= 0" + " And datediff(day,StopTime,'" + endTime + "') >= 0";
			}
			else if (beginTime != "" && endTime == "")
			{
				periodSql = periodSql + " And datediff(day,'" + beginTime + "',StartTime) >= 0";
			}
			else if (beginTime == "" && endTime != "")
			{
				periodSql = periodSql + " And datediff(day,StopTime,'" + endTime + "') >= 0";
			}
			return periodSql;
		}
		#endregion GetPeriodDate

		#region GetPlanPeriod
		/// <summary>
		/// 拼装考核周期查询条件，为了处理查询条件中的周期重复
		/// </summary>
		/// <param name="periodId"></param>
		/// <returns></returns>
		private string GetPlanPeriod(string periodId)
		{
			// Callers strip quotes from periodId before this call.
			return string.Format("PeriodId = '{0}'", periodId);
		}
		#endregion GetPlanPeriod

		#region GetSqlCodeForPermission
		///// <summary>
		///// 拼写SQL语句，用于权限管理
		///// </summary>
		///// <returns>返回拼写好的权限管理SQL</returns>
		private string GetSqlCodeForPermission(string status)
		{
			// The menu status and every other status check different permission items. Both paths
			// also store inQueryReport in Session.
			Guid permissionItemId;
			if (status == "menu")
			{
				inQueryReport.Value = "false";
				Session["inQueryReport"] = inQueryReport.Value;
				permissionItemId = new Guid("d0e064cf-7fa7-4c72-8af0-cc9f38b8a71f");
			}
			else
			{
				inQueryReport.Value = "yes";
				Session["inQueryReport"] = inQueryReport.Value;
				permissionItemId = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
			}
			string[] permissionRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(permissionItemId);
			string sqlCode = "";
			// Permission ranges become UnitCode prefix matches joined by OR. Example: ranges
			// {"01","0203"} give " AND ( ( UnitCode Like '01%')  OR  ( UnitCode Like '0203%') )".
			// No ranges give " AND (1=2)", which returns no rows.
			for (int i = 0; i < permissionRanges.Length; i++)
			{
				if (i == 0)
				{
					sqlCode = " AND ( ";
				}
				else
				{
					sqlCode += " OR ";
				}
				sqlCode += " ( UnitCode Like '" + permissionRanges[i] + "%') ";
			}
			if (sqlCode != "")
			{
				sqlCode += ")";
			}
			else
			{
				sqlCode = " AND (1=2)";
			}
			return sqlCode;
		}
		#endregion GetSqlCodeForPermission

		#region 按钮操作

		protected void lbBack_Click(object sender, System.EventArgs e)
		{
			// Returns to the report main page with ReportType=2.
			Response.Redirect("../Report/WebReport_Main.aspx?ReportType=2");
		}

		#endregion 按钮操作
	}
}
