/*
 * Lets a user correct the stored appraisal scores of selected result records for one period, shown
 * in an editable spreadsheet. Page_Load reads the period on every request and keeps its overrun
 * setting and appraisal method in view state as short codes. On the first request it also stores
 * the comma-separated record IDs in hdGatherIds, flags whether any record is already audited, and
 * builds the grid. GetDataSources reads those IDs back to query the report view. On save, the
 * edited values return through parallel comma-separated hidden fields and are written row by row
 * inside one transaction.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// AppraisalResultModify 的摘要说明。
	/// </summary>
	public class AppraisalResultModify : KDBasePage
	{
		/// <summary>
		/// Accepts only an order-by clause made of column names (word characters, brackets and
		/// dots), each optionally followed by asc or desc and separated by commas, e.g. "order by
		/// Name desc, [ID]"; GetDataSources drops any other ordersql value and runs the query
		/// unsorted.
		/// </summary>
		private const string OrderSqlPattern = @"^\s*order\s+by\s+[\w\[\]\.]+(\s+(asc|desc))?(\s*,\s*[\w\[\]\.]+(\s+(asc|desc))?)*\s*$";

		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCaculate;
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdArrayID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdArrayObjectiveScore;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdArraySurveyScore;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdArrayTotalScore;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdArrayToTalEditScore;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdArrayConvertResult;

		/// <summary>
		/// Set true on the first request when any chosen record is already audited; reads as false
		/// when view state holds nothing.
		/// </summary>
		protected bool PeriodStatus
		{
			get
			{
				if( this.ViewState["PeriodStatus"] != null && (bool)this.ViewState["PeriodStatus"])
					return true;
				else
					return false;
			}
			set{ this.ViewState["PeriodStatus"] = value; }
		}

		protected System.Web.UI.HtmlControls.HtmlInputHidden hdGatherIds;
		/// <summary>
		/// Raw examType query value: "0" selects the employee layout (department, position, name)
		/// in both the grid columns and the SQL, and any other value selects the
		/// organisational-unit layout.
		/// </summary>
		protected string examType;
		/// <summary>
		/// A plain field, so it is empty on each request until Page_Load reads periodid;
		/// GetDataSources returns an empty table while it is null or empty.
		/// </summary>
		private	string _periodID;//周期ID

		/// <summary>
		/// "0" or "1" from the period's overrun setting, or empty when no period was given or the
		/// setting is neither value.
		/// </summary>
		protected string ScoreOverrun 
		{
			get
			{
				if( this.ViewState["ScoreOverrun"] != null )
					return this.ViewState["ScoreOverrun"].ToString();
				else
					return "";
			} 
			set{ this.ViewState["ScoreOverrun"] = value; }
		} 
		/// <summary>
		/// Appraisal method code: "3" for KPIPlusG360, "1" for KPIPlusCompetency, "2" for any other
		/// method, empty when no period was given.
		/// </summary>
		protected string Method 
		{
			get
			{
				if( this.ViewState["Method"] != null )
					return this.ViewState["Method"].ToString();
				else
					return "";
			} 
			set{ this.ViewState["Method"] = value; }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(AppraisalResultModify));

			//窗口按钮
			btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存", "009036039703");
			btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
            btnCaculate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("统一计算", "009036041396");

			examType = Request["examType"];

			_periodID = Request["periodid"];
			// Runs on postbacks as well, so the period codes are refreshed on each request; a
			// periodid that is not a GUID makes the Guid constructor throw.
			if( _periodID!=null && _periodID!="" )
			{
				System.Guid periodID = new Guid(_periodID);
				Period period = Period.GetPeriod(periodID);
				HistoryPeriod hp = HistoryPeriod.GetHistoryPeriod(periodID);
				if( hp.ScoreOverrun == ScoreOverrunEnum.NO)
					ScoreOverrun = "0";
				else if( hp.ScoreOverrun == ScoreOverrunEnum.YES)
					ScoreOverrun = "1";

				if( period.Solution.AppraiseMethod == AppraiseMethod.KPIPlusG360)
					Method = "3";
				else if( period.Solution.AppraiseMethod == AppraiseMethod.KPIPlusCompetency)
					Method = "1";
				else
					Method = "2";
			}
		

			if( !IsPostBack )
			{
				string strIds = Request["ids"];

				PeriodStatus = false;
				if( strIds != null && strIds != string.Empty)
				{
					// The IDs go into hdGatherIds before Init_Spread runs, because GetDataSources
					// reads them from there and not from the query string.
					this.hdGatherIds.Value = strIds;
					//阻止审核的进入界面
					string[] strTempIds = strIds.Split(',');
					AppraisalResultManage appraisalResultManage;
					// Stops at the first record whose IsAuditing equals AlreadyAudited; one such
					// record is enough to set PeriodStatus.
					foreach( string strId in strTempIds)
					{
						appraisalResultManage = new AppraisalResultManage(new Guid(strId));
						if( appraisalResultManage.IsAuditing ==(int)AppraisalStatus.AlreadyAudited)
						{
							PeriodStatus = true;
							break;
						}
					}
				}
				//修改，信息
				this.Init_Spread();
			}
		}

		private void Init_Spread()
		{
			this.KDSpread1.ExtentX = 10;
			this.KDSpread1.ExtentY = 85;
			this.KDSpread1.Width = "100%";
			this.KDSpread1.Height = "100%";
			this.KDSpread1.ShowSerialColumn=true;
			this.KDSpread1.AllowSort = true;
			this.KDSpread1.ShowColHeaders = true;
			this.KDSpread1.AllowRowMove =true;
			this.KDSpread1.CtrlID = "KDSpread1";
			string headerText = "";
			string fieldText = "";
			string cellTypes = "";
			string colsWidth = "";
	
			// Eleven shared headers come from one resource string; header, field and cell-type
			// lists are matched by position, so a column added to one list must be added at the
			// same place in the others.
			string temp = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核方案|考核周期|目标评估总分|360度评价总分|周期总分|绩效等级|周期修订总分|ID|目标权重|360权重|分制", "009036041390");
			if( examType == "0" )
			{
				// The prefix resource ends with a pipe so that it joins the shared headers without
				// a gap.
				headerText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("部门|职位|姓名|", "009036041388")+ temp + "|oldObjectiveScore|oldSurveyScore";
				fieldText = "OrgName|PosName|Name|SolutionName|PeriodName|ObjectiveScore|SurveyScore|TotalScore|ConvertResult|ToTalEditScore|ID|ObjectiveWeight|SurveyWeight|MaxScore|oldObjectiveScore|oldSurveyScore";
				cellTypes = "OrgName|PosName|Name|SolutionName|PeriodName|ObjectiveScore=Float|SurveyScore=Float|TotalScore=Float|ConvertResult|ToTalEditScore=Float|ID|ObjectiveWeight=Float|SurveyWeight=Float|MaxScore=Float|oldObjectiveScore|oldSurveyScore";
				colsWidth = "20|20|10|20|15|15|15|15|15|5|5|5|10|5|5";
			}
			else
			{
				headerText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元全名称|组织单元负责人|", "009036041389") + temp + "|oldObjectiveScore|oldSurveyScore";
				fieldText = "OrgFullName|PrincipalName|SolutionName|PeriodName|ObjectiveScore|SurveyScore|TotalScore|ConvertResult|ToTalEditScore|ID|ObjectiveWeight|SurveyWeight|MaxScore|oldObjectiveScore|oldSurveyScore";
				cellTypes = "OrgFullName|PrincipalName|SolutionName|PeriodName|ObjectiveScore=Float|SurveyScore=Float|TotalScore=Float|ConvertResult|ToTalEditScore=Float|ID|ObjectiveWeight=Float|SurveyWeight=Float|MaxScore=Float|oldObjectiveScore|oldSurveyScore";	
				colsWidth = "20|20|20|20|15|15|15|15|15|5|5|5|10|5|5";
			}
			this.KDSpread1.HeaderText = headerText;
			this.KDSpread1.FieldText =fieldText ;
			this.KDSpread1.CellTypes = cellTypes;
			this.KDSpread1.ColsWidth = colsWidth ;
			this.KDSpread1.DataSource = this.GetDataSources();
		}

		/// <summary>
		/// 获取数据
		/// </summary>
		public System.Data.DataTable GetDataSources()
		{
			// Returns an empty table when there is no period, no IDs, or any failure while parsing
			// or querying, because the catch hands back the table created here.
			System.Data.DataTable dt = new System.Data.DataTable();
			if( _periodID == null || _periodID == "")
				return dt;
			try
			{	
				string ids = this.hdGatherIds.Value;
				if( ids == null || ids == string.Empty)
					return dt;
				string[] idParts = ids.Split(',');
				// Each ID is parsed and reformatted as a GUID, so only GUID text reaches the IN
				// list; for IDs "X,Y" the list becomes 'X','Y'. A value that is not a GUID throws
				// and ends in the empty table.
				for( int i = 0; i < idParts.Length; i++)
					idParts[i] = new Guid(idParts[i]).ToString();
                ids = "'" + string.Join("','", idParts) + "'";
				string orderSql = Request["ordersql"];
				if( orderSql == null || !Regex.IsMatch(orderSql, OrderSqlPattern, RegexOptions.IgnoreCase))
					orderSql = "";
                string strSQL;
                if (examType == "0")
                {
                    // ObjectiveScore and SurveyScore are selected a second time as
                    // oldObjectiveScore and oldSurveyScore, which fills those grid columns with
                    // the values as loaded, next to the editable ones.
                    strSQL = @"select [ID],OrgName,PosName,[Name],SolutionName,PeriodName,
							ObjectiveScore,SurveyScore,TotalScore,ToTalEditScore,ObjectiveWeight,SurveyWeight,ConvertResult,MaxScore,
							ObjectiveScore as oldObjectiveScore,SurveyScore as oldSurveyScore
							From v_Report_Appraisal 
							where ID in (" + ids + ") " + orderSql;
                }
                else
                {
                    strSQL = @"select [ID],OrgFullName,PrincipalName,SolutionName,PeriodName,
							ObjectiveScore,SurveyScore,TotalScore,ToTalEditScore,ObjectiveWeight,SurveyWeight,ConvertResult,MaxScore,
							ObjectiveScore as oldObjectiveScore,SurveyScore as oldSurveyScore
							From v_Report_Appraisal 
							where ID in (" + ids + ") " + orderSql;
                }
				dt = AppraisalReport.RunSqlCommand(strSQL);
				return dt;
			}
			catch
			{
				return dt;
			}
		}

        
		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Save runs inside a COM+ transaction with TransactionOption.Required; the script that
            // returns true to the opener and closes the window is set only after InvokeTransacted
            // returns.
            Transactions.InvokeTransacted(new System.Web.Util.TransactedCallback(this.Save), System.EnterpriseServices.TransactionOption.Required);
            ltscript.Text = "pageReturnValue=true;window.close();"; 
		}

        private void Save()
        {
		    char sperator = ',';
            // The hidden fields are parallel lists filled on the client: entry i of each list
            // belongs to the record whose ID is entry i of hdArrayID, so every list must hold at
            // least as many entries as the ID list.
            string[] argArrayID = this.hdArrayID.Value.Split(sperator) ;
            string[] argArrayObjectiveScore = this.hdArrayObjectiveScore.Value.Split(sperator);
            string[] argArraySurveyScore = this.hdArraySurveyScore.Value.Split(sperator);
            string[] argArrayTotalScore = this.hdArrayTotalScore.Value.Split(sperator);
            string[] argArrayConvertResult = this.hdArrayConvertResult.Value.Split(sperator);
            for (int i = 0; i < argArrayID.Length; i++)
            {
                System.Guid id = new Guid(argArrayID[i]);
                // An empty entry is saved as 0, and any other text is parsed by Convert.ToDecimal
                // under the current culture; e.g. IDs "A,B" with objective scores "85.5," store
                // 85.5 for A and 0 for B.
                decimal objectiveScore = (argArrayObjectiveScore[i] == "") ? 0 : Convert.ToDecimal(argArrayObjectiveScore[i]);
                decimal surveyScore = (argArraySurveyScore[i] == "") ? 0 : Convert.ToDecimal(argArraySurveyScore[i]);
                decimal totalScore = (argArrayTotalScore[i] == "") ? 0 : Convert.ToDecimal(argArrayTotalScore[i]);
                string convertResult = argArrayConvertResult[i];
                AppraisalReport.UpdateHistoryResult(id, objectiveScore, surveyScore, totalScore, convertResult);     
            }
        }
	}
}
