/*
 * Builds a 360-degree survey statistics report for one period and questionary and hands it to an
 * HRPrint ledger. GetSurveyDetail reads the saved schema named by Request["Type"] and lets
 * GetWhereAdvance set the PeriodId, EmpIds and QuestionaryId fields. It then assembles, through
 * GetOrder, GetGroupBy and GetSqlProcedure, a dynamic T-SQL batch that turns each question into an
 * averaged column. GetDataSource inserts a weighted total row after each employee's rows and calls
 * SetColor to shade it. Page_Load derives the ledger headers and widths from the resulting
 * columns.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Data.SqlClient;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Report
{
	public class EmpSurveyStatisticReport : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		/// <summary>
		/// Employee ids joined by ';'. GetWhereAdvance fills it and GetSqlProcedure turns it into
		/// an OR list; an empty value means no report.
		/// </summary>
		protected string EmpIds = "";
		/// <summary>
		/// Script text collected by SetColor, one branch per shaded total row; it is published as
		/// ColorScript at the end of Page_Load.
		/// </summary>
		protected System.Text.StringBuilder Color = new StringBuilder();
		protected int LastRow = 0;
		protected Guid PeriodId = new Guid();
		protected Guid QuestionaryId = new Guid();
		protected string ColorScript;
		/// <summary>
		/// Number of rows added to the report table so far; SetColor uses it to address the row
		/// just added.
		/// </summary>
		protected int CurrentRow = 0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(EmpSurveyStatisticReport));
			MyBanner1.text = HRResource.GetResource("360度评估统计分析报表", "009036042125");
			if(!IsPostBack)
			{
				string expMsg;
				DataTable dataSource = this.GetDataSource(out expMsg);
				string sTemp = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
				string _strScript;
				// A failed query leaves its message in expMsg. The page then writes a notice
				// script carrying that message and ends the response, so nothing below runs.
				if( expMsg != "" )
				{
					_strScript = sTemp + ShowMessage.ShowMsgCloseWindow(
						"notice",
						HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009036041147"), expMsg );
					Response.Write(_strScript);
					Response.End();
				}
				// Null covers both the case with no matching employees and a query that returned
				// no rows.
				if(dataSource == null)
				{
					//当结果为空时 弹出提示，直接返回。
					_strScript = sTemp + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("没有符合要求的结果，请重新查询！", "009036041145") ,"");
					Response.Write(_strScript);
					Response.End();
				}
				myLedger.DataSource = dataSource;
				string sTemp1 = "";
				string sTemp2 = "";
				string sTemp3 = "";
				bool isEng = false;
				if(this.CultureName.ToLower() == "en")
				{
					isEng = true;
				}
				// Builds '|'-joined column names and widths. English uses 10 per character; other
				// cultures use 20 per character capped at 300. An 11-character name gives 110 or
				// 220, and a 20-character name gives 200 or 300.
				for (int i=0; i<dataSource.Columns.Count; i++)
				{
					sTemp3 = dataSource.Columns[i].ColumnName;
					sTemp1 += dataSource.Columns[i].ColumnName;
					sTemp1 += "|";
					if(isEng)
					{
						sTemp2 += (sTemp3.Length*10).ToString();
					}
					else
					{
						if(sTemp3.Length*20 >= 300)
						{
							sTemp2 += (300).ToString();
						}
						else
						{
							sTemp2 += (sTemp3.Length*20).ToString();
						}
					}
					
					sTemp2 += "|";
				}
				// Two matches the leading EM_ID and FAppraiserTypeWeight columns that the outer
				// SELECT in GetSqlProcedure always emits.
				myLedger.HideColsCount = 2;
				myLedger.ShowOrder = true;
				myLedger.Tag       = HRResource.GetResource("360度评估统计分析报表", "009036042125");
				// HeaderText keeps the trailing '|', while FieldText and ItemWidthText drop it.
				myLedger.HeaderText = sTemp1;
				myLedger.FieldText  = sTemp1.Substring(0,sTemp1.Length-1);
				myLedger.ItemWidthText = sTemp2.Substring(0, sTemp2.Length-1);

			}
			// Runs on every request; after a postback no rows were built, so the script is empty.
			ColorScript = this.Color.ToString();
		}

		/// <summary>
		/// Reads the '|'-separated advanced condition. Field 0 holds ';'-separated unit Guids,
		/// field 2 the period id, field 4 the employee ids and field 6 the questionary id. Fields 2
		/// and 6 must parse as Guids.
		/// </summary>
		private void GetWhereAdvance(string sqlWhereAdvance)
		{
			string sTemp2 = sqlWhereAdvance;
			string[] rangeCodes;
			string[] snTemp2 = sTemp2.Split( new char[]{'|'} );
			// When no units are selected, the user's permission ranges are used instead.
			if (snTemp2[0]=="")
			{
				Guid operts = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
				rangeCodes = WebUtils.GetUserPermissionRanges(operts);
			}
			else
			{
				string ss = snTemp2[0];
				string[] selectedRanges = ss.Split( new char[]{';'} );
				rangeCodes = new string[selectedRanges.Length];
				for(int i=0;i<selectedRanges.Length;i++)
				{
					OrganizationalUnit orgunit = OrganizationalUnit.GetOrganizationalUnit(new Guid(selectedRanges[i]));
					rangeCodes[i] = orgunit.Code;
				}
			}
			PeriodId = new Guid(snTemp2[2]);
			// Without explicit employees, every ID that EmpFromPeriod returns for the period and
			// ranges is joined, so ids x and y give 'x;y'.
			if(snTemp2[4] != "")
			{
				EmpIds = snTemp2[4];
			}
			else
			{
				DataTable dt = SurveyEmployee.EmpFromPeriod(PeriodId,rangeCodes);
				
				for(int i=0;i<dt.Rows.Count;i++)
				{
					if(i!=0)
					{
						EmpIds+=";";
					}
					EmpIds+=dt.Rows[i]["ID"];
				}
			}
			QuestionaryId = new Guid(snTemp2[6]);
		}

		private DataTable GetSurveyDetail(out string expMsg)
		{
			expMsg = "";
			SchemaSession sqlSessionReport = SchemaSessionFactory.Instance.GetSchemaSession( Request["Type"]);
			//获取WHERE子句
			string sSqlWhere;
			string sSqlSelect;
			string sSqlOrder;
			string sqlWhereAdvance = sqlSessionReport.SqlWhereAdvance;
			// Must come before GetSqlProcedure, which reads the EmpIds, PeriodId and QuestionaryId
			// fields set here.
			this.GetWhereAdvance(sqlWhereAdvance);
			if(EmpIds == "")
			{
				return null;
			}
			sSqlSelect = sqlSessionReport.SqlSelect;
			// The outer query selects from the derived table DETAIL, where columns carry no table
			// prefix.
			sSqlSelect = sSqlSelect.Replace("AP_RESULT." ,"");
			if(sSqlSelect.IndexOf("QuestionariesScore") != -1)
			{
				// The outer query groups rows, so the raw score has to be aggregated; it is
				// averaged and kept to two decimals.
				sSqlSelect = sSqlSelect.Replace("QuestionariesScore" ,"CONVERT(decimal(10,2),AVG(QuestionariesScore))");
			}
			sSqlWhere = sqlSessionReport.SqlWhere;
			// '1 <> 2' is always true, which keeps 'AND ' plus the condition valid when no filter
			// was saved. Quotes are doubled because the condition ends up inside a T-SQL string
			// literal in @SQL3.
			sSqlWhere = (sSqlWhere=="")? "1 <> 2": " (" + sSqlWhere + ") ";
			sSqlWhere = sSqlWhere.Replace("'" ,"''");
			sSqlOrder = sqlSessionReport.SqlOrder;
			sSqlOrder = GetOrder(sSqlSelect,sSqlOrder);
			
			StringBuilder sqlStr = GetSqlProcedure(sSqlSelect,sSqlWhere,sSqlOrder);
			string _strSQL = sqlStr.ToString();

			try 
			{
				DataTable dt;
				// Any failure returns null, with the message in expMsg for Page_Load to show.
				DbUtils.RunSelectCommand(_strSQL, Isolation.DefaultLevel,out dt);
				return dt;
			}
			catch(Exception ex) 
			{
				expMsg = ex.Message;
				return null;
			}
		}


		/// <summary>
		/// 得到排序。
		/// </summary>
		/// <param name="sqlSelect">取值方案</param>
		/// <param name="sqlOrder">排序方案</param>
		/// <returns></returns>
		private string GetOrder(string sqlSelect , string sqlOrder)
		{
			// A saved order may name columns the select list lacks. Each such name becomes a
			// quoted constant such as ''1'', which reads as '1' inside the executed string, so
			// ORDER BY stays valid and the term has no effect.
			if(sqlOrder != "")
			{
				sqlOrder = sqlOrder.Replace("AP_RESULT." ,"");
				if(sqlOrder.IndexOf("OrgFullName") != -1 && sqlSelect.IndexOf("OrgFullName") == -1)
				{
					sqlOrder = sqlOrder.Replace("OrgFullName","''1''");
				}
				if(sqlOrder.IndexOf("PositionName") != -1 && sqlSelect.IndexOf("PositionName") == -1)
				{
					sqlOrder = sqlOrder.Replace("PositionName","''2''");
				}
				if(sqlOrder.IndexOf("PersonName") != -1 && sqlSelect.IndexOf("PersonName") == -1)
				{
					sqlOrder = sqlOrder.Replace("PersonName","''3''");
				}
				if(sqlOrder.IndexOf("Code") != -1 && sqlSelect.IndexOf("Code") == -1)
				{
					sqlOrder = sqlOrder.Replace("Code","''4''");
				}
				if(sqlOrder.IndexOf("JobName") != -1 && sqlSelect.IndexOf("JobName") == -1)
				{
					sqlOrder = sqlOrder.Replace("JobName","''5''");
				}
				if(sqlOrder.IndexOf("Description") != -1 && sqlSelect.IndexOf("Description") == -1)
				{
					sqlOrder = sqlOrder.Replace("Description","''6''");
				}
				// When a survey type description is shown, EM_ID is put before it so one
				// employee's rows stay together. The word-bounded match keeps Description_Cht and
				// Description_EN from being rewritten at this step.
				if(sqlOrder.IndexOf("Description") != -1 && sqlSelect.IndexOf("Description") != -1)
				{
					sqlOrder = System.Text.RegularExpressions.Regex.Replace(sqlOrder, @"\bDescription\b", "EM_ID,Description");
				}
				if(sqlOrder.IndexOf("Description_Cht") != -1 && sqlSelect.IndexOf("Description_Cht") == -1)
				{
					sqlOrder = sqlOrder.Replace("Description_Cht","''7''");
				}
				if(sqlOrder.IndexOf("Description_Cht") != -1 && sqlSelect.IndexOf("Description_Cht")!=-1)
				{
					sqlOrder = sqlOrder.Replace("Description_Cht","EM_ID,Description_Cht");
				}
				if(sqlOrder.IndexOf("Description_EN") != -1 && sqlSelect.IndexOf("Description_EN") == -1)
				{
					sqlOrder = sqlOrder.Replace("Description_EN","''8''");
				}
				if(sqlOrder.IndexOf("Description_EN") != -1 && sqlSelect.IndexOf("Description_EN") != -1)
				{
					sqlOrder = sqlOrder.Replace("Description_EN","EM_ID,Description_EN");
				}
			}
			else
			{
				// With no saved order, a constant first term lets each selected column be appended
				// with a leading comma. A select holding OrgFullName and PersonName gives
				// ''1'',OrgFullName,PersonName.
				sqlOrder = "''1''";
				if(sqlSelect.IndexOf("OrgFullName") != -1)
				{
					sqlOrder +=",OrgFullName";
				}
				if(sqlSelect.IndexOf("PositionName") != -1)
				{
					sqlOrder +=",PositionName";
				}
				if(sqlSelect.IndexOf("PersonName") != -1)
				{
					sqlOrder +=",PersonName";
				}
				if(sqlSelect.IndexOf("Code") != -1)
				{
					sqlOrder += ",Code";
				}
			}
			return sqlOrder;
		}

		/// <summary>
		/// 得到查询的sql语句
		/// </summary>
		/// <param name="sqlSelect">取值方案</param>
		/// <param name="sqlWhere">筛选方案</param>
		/// <param name="sqlOrder">排序方案</param>
		/// <returns></returns>
		private StringBuilder GetSqlProcedure(string sqlSelect,string sqlWhere,string sqlOrder)
		{
			
			//被考核对象的Id数组
			string[] ids = this.EmpIds.Split( new char[]{';'} );
			string whereStr;
			string sGroupBy;
			whereStr = "(";
			for(int  i=0 ;i<ids.Length;i++)
			{
				// Quotes are quadrupled because each id passes through two string-literal levels:
				// the exec argument and the SQL it runs. 'a;b' becomes
				// (APD_360Questions.EM_ID=''a'' OR APD_360Questions.EM_ID=''b'' ).
				string id = ids[i].Replace("'", "''''");
				if(i==0)
				{
					whereStr += "APD_360Questions.EM_ID=''"+id+"'' ";
				}
				else
				{
					whereStr += "OR APD_360Questions.EM_ID=''"+id+"'' ";
				}
			}
			whereStr += ") ";
			sGroupBy = this.GetGroupBy(sqlSelect);
			StringBuilder strReturn = new StringBuilder();
			// The query is assembled in four varchar(8000) parts: @SQL1 holds the outer select,
			// @SQL2 the inner select with per-question sums, @SQL3 the joins and filters, and
			// @SQL4 the grouping and order.
			strReturn.Append("DECLARE @SQL1 VARCHAR(8000) \n");
			strReturn.Append("DECLARE @SQL2 VARCHAR(8000) \n");
			strReturn.Append("DECLARE @SQL3 VARCHAR(8000) \n");
			strReturn.Append("DECLARE @SQL4 VARCHAR(8000) \n");
			strReturn.Append("set @sql1 = 'SELECT EM_ID,FAppraiserTypeWeight," );
			strReturn.Append(sqlSelect);
			strReturn.Append("' \n");
			// Appends one column per question, in question number order. Each is the average of
			// the inner per-question sum, named by the first 120 characters of the content, with
			// quotes escaped and carriage returns and line feeds removed from the alias. TOP 10000
			// allows the ORDER BY inside the derived table.
			strReturn.Append("select @sql1 = @sql1  + ',convert(decimal(10,2),avg([' + SUBSTRING(REPLACE(CONTENT,'''',''''''),1,120) + '])) [' + Replace(Replace(SUBSTRING(REPLACE(CONTENT,'''',''''''),1,120),char(13),''),char(10),'') + ']' FROM " );
			strReturn.Append("(SELECT TOP 10000 CONTENT FROM AP_Questions where QuestionaryId='"+this.QuestionaryId.ToString()+"' order by number) APDD \n");
			// Opens the derived table that @SQL4 closes with ') DETAIL'.
			strReturn.Append("SET @SQL1 = @SQL1 + ' FROM(' \n");
			strReturn.Append("set @SQL2 = 'select HM_EMPLOYEES.EM_ID,HM_EMPLOYEES.CODE AS CODE,HM_EMPLOYEES.NAME AS PersonName,ORG_Unit.FULLNAME AS OrgFullName,ORG_JOB.NAME AS JOBNAME,");
			strReturn.Append("ORG_Position.NAME AS PositionName,' \n");
			strReturn.Append("set @SQL2 = @SQL2 + 'ap_surveytype.Description,ap_surveytype.Description_Cht,ap_surveytype.Description_EN,");
			strReturn.Append("APD_360Questions.FAppraiserTypeWeight,APD_360Questions.AppraiserName,APD_360Questions.QuestionariesScore'");
			// For each question, sums the scores of rows whose QUESTIONCONTENT matches its first
			// 120 characters, giving 0 when none match. The result uses the same name the outer
			// average reads.
			strReturn.Append("SELECT @SQL2 = @SQL2 +',ISNULL(SUM(CASE WHEN SUBSTRING(QUESTIONCONTENT,1,120)=''' + SUBSTRING(REPLACE(CONTENT,'''',''''''),1,120) \n");
			strReturn.Append("+ ''' THEN convert(decimal(18,2),QUESTIONSCORE) END),0) [' + SUBSTRING(REPLACE(CONTENT,'''',''''''),1,120) + ']' ");
			strReturn.Append("FROM (SELECT CONTENT FROM AP_Questions where QuestionaryId='"+this.QuestionaryId.ToString()+"') APD \n");
			strReturn.Append("set @SQL3 = ' From APD_360Questions  INNER JOIN HM_EMPLOYEES  ON  HM_EMPLOYEES.EM_ID = APD_360Questions.EM_ID ' \n");
			strReturn.Append("set @SQL3 = @SQL3 + 'LEFT JOIN ORG_Position_Employee  ON HM_EMPLOYEES.EM_ID = ORG_Position_Employee.EmID  ' \n");
			strReturn.Append("set @SQL3 = @SQL3 + 'LEFT JOIN ORG_Position  ON ORG_Position_Employee.PositionID = ORG_Position.ID  ' \n");
			strReturn.Append("set @SQL3 = @SQL3 + 'LEFT JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID  ' \n");
			strReturn.Append("set @SQL3 = @SQL3 + 'LEFT JOIN ORG_JOB ON ORG_JOB.ID = ORG_Position.JOBID  ' \n");
			strReturn.Append("set @SQL3 = @SQL3 + 'LEFT JOIN ap_surveytype ON ap_surveytype.FSequence=APD_360Questions.FSurveySequence ' \n");
			// Ends with ' AND ', so the employee OR list placed between @SQL3 and @SQL4 in the
			// exec completes the condition. The period and questionary Guids are embedded as
			// doubled-quote literals.
			strReturn.Append("SET @SQL3 = @SQL3 + ' WHERE HM_EMPLOYEES.STATUS=1 AND ORG_Position_Employee.IsPrimary=1 AND Org_Position.ISDELETE=0  AND ORG_Unit.StatusID=1 AND ap_surveytype.FPeriodID=''"+this.PeriodId.ToString()+"''  AND periodid=''"+this.PeriodId.ToString()+"'' and APD_360Questions.QuestionariesID=''"+this.QuestionaryId.ToString()+"'' AND "+sqlWhere+" AND ' \n");
			strReturn.Append("SET @SQL4 = ' GROUP BY HM_EMPLOYEES.EM_ID,HM_EMPLOYEES.CODE,HM_EMPLOYEES.NAME,ORG_Unit.FULLNAME,ORG_JOB.NAME,ORG_Position.NAME,ap_surveytype.Description,");
			strReturn.Append("ap_surveytype.Description_Cht,ap_surveytype.Description_EN,APD_360Questions.FAppraiserTypeWeight,APD_360Questions.AppraiserName,APD_360Questions.QuestionariesScore) DETAIL ' \n");
			
			// The outer GROUP BY from GetGroupBy and then the order both apply to DETAIL.
			strReturn.Append("SET @SQL4 = @SQL4 + ' " + sGroupBy + " ' \n");
			if(sqlOrder != "")
			{
				strReturn.Append("SET @SQL4 = @SQL4 +' ORDER BY " + sqlOrder + " ' \n");
			}
			strReturn.Append("exec (@SQL1 + @SQL2 + @SQL3 + '"+whereStr+"' + @SQL4) \n");
			return strReturn;
		}

		/// <summary>
		/// Always groups by EM_ID and FAppraiserTypeWeight, then adds each descriptive column the
		/// select list contains, testing each name with a trailing space. A select with 'PersonName
		/// ' and 'Code ' gives 'Group By EM_ID,FAppraiserTypeWeight,Code,PersonName' once the last
		/// comma is trimmed.
		/// </summary>
		private string GetGroupBy(string sqlSelect)
		{
			string sGroupBy = "Group By EM_ID,FAppraiserTypeWeight,";
			if(sqlSelect.IndexOf("OrgFullName ") != -1)
			{
				sGroupBy +="OrgFullName,";
			}
			if(sqlSelect.IndexOf("Code ") != -1)
			{
				sGroupBy +="Code,";
			}
			if(sqlSelect.IndexOf("JobName ") != -1)
			{
				sGroupBy +="JobName,";
			}
			if(sqlSelect.IndexOf("PositionName ") != -1)
			{
				sGroupBy +="PositionName,";
			}
			if(sqlSelect.IndexOf("PersonName ") != -1)
			{
				sGroupBy +="PersonName,";
			}
			if(sqlSelect.IndexOf("Description ") != -1)
			{
				sGroupBy +="Description,";
			}
			if(sqlSelect.IndexOf("Description_Cht ") != -1)
			{
				sGroupBy +="Description_Cht,";
			}
			if(sqlSelect.IndexOf("Description_EN ") != -1)
			{
				sGroupBy +="Description_EN,";
			}
			sGroupBy = sGroupBy.Substring(0, sGroupBy.Length-1);
			return sGroupBy;
		}

		/// <summary>
		/// Copies the detail rows into a table with the same columns. After each run of consecutive
		/// rows sharing an EM_ID, it inserts that employee's total row.
		/// </summary>
		private DataTable GetDataSource(out string expMsg)
		{
			expMsg = "";
			DataTable dtResult = GetSurveyDetail(out expMsg);
			DataTable dtSmallReport = null;
			if(dtResult !=null && dtResult.Rows.Count > 0)
			{
				dtSmallReport = dtResult.Clone();
				int colCount = dtResult.Columns.Count;
				int rowCount = dtResult.Rows.Count;
				// Stores a column name and type name per column. Length / 2 elsewhere gives the
				// column count, since a two-dimensional array's Length counts every cell.
				string[,] strsType = new string[colCount,2]; 
				for (int i=0;i<colCount;i++ )
				{
					strsType[i,0] = dtResult.Columns[i].ColumnName;
					strsType[i,1] = dtResult.Columns[i].DataType.ToString();
				}
				
				DataRow dRowTempTotal = dtSmallReport.NewRow();
				string lastEmID =string.Empty;
				// For EM_IDs A, A, B the table becomes A, A, total A, B, total B. CurrentRow ends
				// at 5, and SetColor targets rows 4 and 6.
				for(int i=0;i<rowCount ;i++)
				{					
					DataRow dRowSmall = dtSmallReport.NewRow();
					dRowSmall = InitSurveyRow(dRowSmall,dtResult.Rows[i],strsType,false);
					if(lastEmID == "")
					{
						dtSmallReport.Rows.Add(dRowSmall);
						CurrentRow++;
						lastEmID = dRowSmall["EM_ID"].ToString();
						dRowTempTotal = GetTotalRowValue(dRowSmall,dRowTempTotal,strsType,true);
					}
					else if(lastEmID == dRowSmall["EM_ID"].ToString())
					{
						dtSmallReport.Rows.Add(dRowSmall);
						CurrentRow++;
						dRowTempTotal = GetTotalRowValue(dRowSmall,dRowTempTotal,strsType,false);
					}
					else 
					{
						// A new EM_ID closes the previous employee: its total row is added and
						// shaded before the new row starts a fresh total.
						dtSmallReport.Rows.Add(dRowTempTotal);
						CurrentRow++;
						this.SetColor(250,249,225);
						dtSmallReport.Rows.Add(dRowSmall);
						CurrentRow++;
						dRowTempTotal = dtSmallReport.NewRow();
						dRowTempTotal = GetTotalRowValue(dRowSmall,dRowTempTotal,strsType,true);
						lastEmID = dRowSmall["EM_ID"].ToString();
					}
					// The last input row always closes the final total, also when there is only
					// one row.
					if(i==rowCount-1)
					{
						dtSmallReport.Rows.Add(dRowTempTotal);
						CurrentRow++;
						this.SetColor(250,249,225);
					}
				}
			}
			return dtSmallReport;
		}

		/// <summary>
		/// Later rows of the same employee add their Int32 values unweighted and their decimal
		/// values multiplied by their own FAppraiserTypeWeight. Scores of 4 at weight 0.6 and 5 at
		/// weight 0.4 give 2.40, then 4.40.
		/// </summary>
		private DataRow GetTotalRowValue(DataRow rowSurvey,DataRow rowTotalSurvey ,string[,] sColumnTypes ,bool isFirst)
		{
			if(isFirst)
			{
				// Values come from the display row, so the total-score column is already rescaled
				// by InitSurveyRow; the relation column then takes the localized total label.
				rowTotalSurvey = InitSurveyRow(rowTotalSurvey, rowSurvey, sColumnTypes, true);
				for(int i=0;i<sColumnTypes.Length/2;i++)
				{
					if(sColumnTypes[i,0] == HRResource.GetResource("评价关系", "009036042126"))
					{
						rowTotalSurvey[sColumnTypes[i,0]] = HRResource.GetResource("合计", "009036042127"); 
					}
					// The weight column is skipped, so it keeps the first row's weight while every
					// decimal column is multiplied by it.
					if(sColumnTypes[i,1] == "System.Decimal" && sColumnTypes[i,0] != "FAppraiserTypeWeight")
					{
						decimal dTemp = decimal.Parse(rowTotalSurvey[sColumnTypes[i,0]].ToString());
						dTemp *= decimal.Parse(rowTotalSurvey["FAppraiserTypeWeight"].ToString());
						rowTotalSurvey[sColumnTypes[i,0]] = dTemp.ToString("0.00");
					}
				}
			}
			else
			{
				for(int i=0;i<sColumnTypes.Length/2;i++)
				{
					if(sColumnTypes[i,1] == "System.Int32")
					{
						int tempTotal,tempSurvey;
						tempTotal  = int.Parse(rowTotalSurvey[sColumnTypes[i,0]].ToString());
						tempSurvey = int.Parse(rowSurvey[sColumnTypes[i,0]].ToString());
						tempTotal += tempSurvey;
						rowTotalSurvey[sColumnTypes[i,0]] = tempTotal.ToString();
					}
					if(sColumnTypes[i,1] == "System.Decimal" && sColumnTypes[i,0] != "FAppraiserTypeWeight")
					{
						decimal tempTotal,tempSurvey;
						tempTotal  = decimal.Parse(rowTotalSurvey[sColumnTypes[i,0]].ToString());
						tempSurvey = decimal.Parse(rowSurvey[sColumnTypes[i,0]].ToString());
						tempSurvey *= decimal.Parse(rowSurvey["FAppraiserTypeWeight"].ToString());
						tempTotal += tempSurvey;
						rowTotalSurvey[sColumnTypes[i,0]] = tempTotal.ToString("0.00");
					}
				}
			}
			return rowTotalSurvey;
		}


		/// <summary>
		/// Copies every column as text into the target row. For detail rows, the column named by
		/// the localized total-score resource is rescaled to the period's maximum: PointTo 5 and
		/// Solution_score_max 100 turn 4 into 4 × (100 / 5) = 80. A missing questionary, or PointTo
		/// not above PointFrom, keeps the raw value.
		/// </summary>
		private DataRow InitSurveyRow(DataRow rowSurvey,DataRow rowSurveyOrigin, string[,] sColumnTypes, bool isTotal)
		{
			for (int i=0;i<sColumnTypes.Length /2;i++ )
			{
				rowSurvey[sColumnTypes[i,0]] = rowSurveyOrigin[sColumnTypes[i,0]].ToString();
				if(!isTotal)
				{
					HistoryPeriod hstPeriod = HistoryPeriod.GetHistoryPeriod( PeriodId );
					if(sColumnTypes[i,0] == HRResource.GetResource("总分", "009036042128"))
					{
						decimal decTotal = DbUtils.GetDecimalValue(rowSurveyOrigin[sColumnTypes[i,0]], 0);

						Questionary qText = Questionary.GetQuestionary(QuestionaryId);
						if(qText != null)
						{
							if(qText.PointTo-qText.PointFrom>0)
							{
								rowSurvey[sColumnTypes[i,0]] = decTotal*(hstPeriod.Solution_score_max/qText.PointTo);
							}
							else
							{
								rowSurvey[sColumnTypes[i,0]] = decTotal;
							}
						}
						else
						{
							rowSurvey[sColumnTypes[i,0]] = decTotal;
						}
						
					}
				}
			}
			return rowSurvey;
		}

		/// <summary>
		/// Appends one branch of a client script, 'elseif (lRow = n) then', which sets the
		/// background colour of row n, where n is CurrentRow + 1 at the time of the call.
		/// </summary>
		private void SetColor(int red,int green,int blue)
		{
			Color.Append("elseif (lRow = " + (CurrentRow+1).ToString() + ") then" );
			Color.Append("\n");
			Color.Append("strMsg = GetRowData(lRow -1)");
			Color.Append("\n");
			Color.Append("clrBack = RGB(" + red + "," + green + "," + blue + ")");
			Color.Append("\n");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
