/*
 * Final save step of a multi-step wizard that creates an appraisal solution. The step reads every
 * value from the hidden field hdShareInfo, which holds key=value pairs joined by '&'. It stops
 * with an alert if the solution name is already used, and otherwise turns the strings into typed
 * values. It then creates the solution, creates one period under it, inserts a default KPI
 * category group for that period and adds performers from the position list. Finally it redirects
 * to the finish page with the new solution id. Page_Load only prepares localized resources.
 */
namespace HrWebUIV92.Appraisal
{
	using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.WebUI;
	using System;
    using System.Collections;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Kingdee.ERP.Web.UI.WebControls;
	using Kingdee.HR.Base;

	/// <summary>
	/// SolutionCreate_Step4 的摘要说明。
	/// </summary>
	public class SolutionCreate_Step4 : KDBasePage
	{

	
		#region 新增
		/// <summary>
		/// Only btn_save_1 gets a Click handler; btn_last_1 only has its localized text set in
		/// InitializeComponent.
		/// </summary>
		protected KDErpButton btn_last_1;
		protected KDErpButton btn_save_1;
		
		/// <summary>
		/// Each str_ field holds the raw text of the hdShareInfo pair whose key is the field name
		/// without its prefix. The fields are filled only in btn_save_1_Click and stay null when
		/// their key is absent.
		/// </summary>
		protected string str_sequence;
		protected string str_solutionName;
		protected string str_description;
		protected string str_appraiseMethod;
		protected string str_company_id;
		protected string str_valid_from;
		protected string str_valid_to;
		protected string str_hdEditPeriodScoreType;
		protected string str_txtEditMin;
		protected string str_txtEditMax;
		protected string str_txtEditRange;
		protected string str_hdIsEditTotalScore;
		protected string str_score_mini;
		protected string str_score_max;
		
		/// <summary>
		/// A non-empty value here adds "Objective" (method 1) or "Survey" (method 2) to
		/// str_appraiseMethod.
		/// </summary>
		protected string str_appraiseMethod_1;
		protected string str_appraiseMethod_2;
		
		/// <summary>
		/// These are percentage strings that are divided by 100 before CreateSolution, so "60"
		/// becomes 0.6.
		/// </summary>
		protected string str_appraiseMethod_1_weight;
		protected string str_appraiseMethod_2_weight;
		
		protected string str_period_from;
		protected string str_period_to;
		protected string str_period_operate_from;
		protected string str_period_operate_to;
		protected string str_period_id;
		protected string str_period_description;
		protected string str_positionList;

		/// <summary>
		/// Carries all wizard data as key=value pairs joined by '&amp;'. It is the only input the
		/// save handler reads.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdShareInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppraiseMethod;
		protected System.Web.UI.WebControls.Literal ltScript;
		/// <summary>
		/// 算分周期
		/// </summary>
		protected string str_interval;

		#endregion

		#region new define for HR V11.5
		/// <summary>
		/// 绩效面谈模式，默认：不启用：0，录音：1 ，视频：2 (2007/07/26)
		/// </summary>
		protected int _iFormMode = 0;
        /// <summary>
        /// 录入评分：不允许：1 ；允许：2
        /// </summary>
        protected int _iAllowScore;
		/// <summary>
		/// 启用细化评分标准参考表ID(2008/01/10)
		/// </summary>
		protected Guid _FormSchemeID = Guid.Empty;



		#endregion

        /// <summary>
        /// 考核类型： 总体正确：1  单周期正确：2；非周期正确：3
        /// </summary>
        public int examtype;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Click and Load handlers are attached
		/// before the page's later events fire.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.btn_save_1.Click += new System.EventHandler(this.btn_save_1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			#region locRes
			this.btn_last_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource( "上一步","009036042885");
			this.btn_save_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource( "保存","009036039703");
			#endregion
		}
		#endregion

		/// <summary>
		/// Prepares localized resources only; all work happens in the save handler.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			#region locRes
			base.PrepareResources(typeof (HrWebUIV92.Appraisal.SolutionCreate_Step4));
			#endregion
		}

		#region 功能函数

		
		/// <summary>
		/// 新建考核功能，将页面的数据暂存，写进数据库，页面跳转到完成页面
		/// </summary>
		private void btn_save_1_Click(object sender, System.EventArgs e)
		{
			#region 进入保存方案程序
			// Split on '&' gives one key=value entry per pair; each entry is then split on '='
			// into key and value.
			string shareInfo = this.hdShareInfo.Value;
			char[] pairSeparator = {'&'};
			string[] rglstr = shareInfo.Split(pairSeparator);
			// Reset before the loop because the appraiseMethod cases append to it.
			this.str_appraiseMethod = "";
			string str_appraiseMethod_extend = "";
            int appLevelInputMode = 0;
			int appLevelGroupInputMode = 0;		//V11.5
			Guid appLevelGroupId = Guid.Empty;  //V11.5
			for (int i=0;i<rglstr.Length;i++)
			{
				char[] valueSeparator = {'='};
				string[] rglstr1_current = rglstr[i].Split(valueSeparator);

				
				
				// Keys not listed below are ignored because the switch has no default branch.
				switch(rglstr1_current[0])
				{
					case "sequence":
						this.str_sequence = rglstr1_current[1];
						break;
					case "solutionName":
						this.str_solutionName = rglstr1_current[1];
						break;
					case "description":
						this.str_description = rglstr1_current[1];
						break;
					case "company_id":
						this.str_company_id = rglstr1_current[1];
						break;
					case "valid_from":
						this.str_valid_from = rglstr1_current[1];
						break;
					case "valid_to":
						this.str_valid_to = rglstr1_current[1];
						break;
					case "hdEditPeriodScoreType":
						this.str_hdEditPeriodScoreType = rglstr1_current[1];
						break;
					case "txtEditMin":
						this.str_txtEditMin = rglstr1_current[1];
						break;
					case "txtEditMax":
						this.str_txtEditMax = rglstr1_current[1];
						break;
					case "txtEditRange":
						this.str_txtEditRange = rglstr1_current[1];
						break;
					case "hdIsEditTotalScore":
						this.str_hdIsEditTotalScore = rglstr1_current[1];
						break;
					case "score_mini":
						this.str_score_mini = rglstr1_current[1];
						break;
					case "score_max":
						this.str_score_max = rglstr1_current[1];
						break;
						
					case "appraiseMethod_1":
						this.str_appraiseMethod_1 = rglstr1_current[1];
						// Methods are appended in the order their pairs arrive, so both
						// "Objective~Survey" and "Survey~Objective" can occur later.
						if(this.str_appraiseMethod_1 != "")
						{
							if (this.str_appraiseMethod != "")
							{
								this.str_appraiseMethod += "~";
							}
							this.str_appraiseMethod += "Objective";
						}
						break;
					case "appraiseMethod_2":
						this.str_appraiseMethod_2 = rglstr1_current[1];
						if(this.str_appraiseMethod_2 != "")
						{
							if (this.str_appraiseMethod != "")
							{
								this.str_appraiseMethod += "~";
							}
							this.str_appraiseMethod += "Survey";
						}
						break;
					case "appraiseMethod_1_weight":
						this.str_appraiseMethod_1_weight = rglstr1_current[1];
						break;
					case "appraiseMethod_2_weight":
						this.str_appraiseMethod_2_weight = rglstr1_current[1];
						break;
					case "period_from":
						this.str_period_from = rglstr1_current[1];
						break;
					case "period_to":
						this.str_period_to = rglstr1_current[1];
						break;
					case "period_operate_from":
						this.str_period_operate_from = rglstr1_current[1];
						break;
					case "period_operate_to":
						this.str_period_operate_to = rglstr1_current[1];
						break;
					case "period_id":
						this.str_period_id = rglstr1_current[1];
						break;
					case "interval": //推断：与其他项一样取第一步的字段名（SolutionCreate 的 interval）
						this.str_interval = rglstr1_current[1];
						break;
					case "period_description":
						this.str_period_description = rglstr1_current[1];
						break;
					case "positionList":
						this.str_positionList = rglstr1_current[1];
						break;
                    case "hdExamType":
                        // int.Parse throws on an empty or non-numeric value, whereas the
                        // hdFormMode and chkAllowScore cases skip empty values and keep their
                        // defaults.
                        examtype = int.Parse(rglstr1_current[1]);
                        break;                        
                    case "hdappLevelInputMode":
                        appLevelInputMode = int.Parse(rglstr1_current[1]);
                        break;
					case "hdAppLevelGroupId": //V11.5
						// An empty value leaves appLevelGroupId at Guid.Empty.
						if ("" != rglstr1_current[1]) {
							appLevelGroupId = new Guid(rglstr1_current[1]);
						}
						break;
					case "hdFormMode": //V11.5
						if ("" != rglstr1_current[1]) {
							this._iFormMode = Convert.ToInt32(rglstr1_current[1]);
						}
						break;
					case "chkAllowScore":
                        if ("" != rglstr1_current[1]) {
							this._iAllowScore = int.Parse(rglstr1_current[1]);
						}
						break;
					case "hdFormSchemeID":
						// An empty value resets the scheme id to Guid.Empty rather than keeping an
						// earlier value.
						if ("" != rglstr1_current[1]) {
							this._FormSchemeID = new Guid(rglstr1_current[1]);
						} else {
							this._FormSchemeID = Guid.Empty;
						}
						break;
				}
			}

			string solutionname = str_solutionName;

            // Compares the entered name with the names of the solutions returned for "KD01". The
            // == comparison is exact and case-sensitive.
            ArrayList list = HistorySolution.GetCurrentSolutionList(new string[] { "KD01" });
			foreach(HistorySolution o in list)
			{
                if (o.Name == solutionname)
                {
                    // Writes an alert script into ltScript and returns before anything is created.
                    this.ltScript.Text = "alert('" + HRResource.GetResource(" 该考核方案名称已经存在，请重新输入！ ", "009036043666") + "');";
                    return;
                }
			}
			
            AppraiseMethod appraisemethod;
			// Both orders map to Both and "Objective" alone maps to Objective. Any other string,
			// including an empty one, falls to Survey.
			switch(this.str_appraiseMethod)
			{
				case "Objective~Survey":
				case "Survey~Objective":
					appraisemethod = AppraiseMethod.Both;
					break;
				case "Objective":
					appraisemethod = AppraiseMethod.Objective;
					break;
				default:
					appraisemethod = AppraiseMethod.Survey;
					break;
			}

            Guid intervalid;
			// With no interval given, Guid.Empty is passed to CreateSolution.
			if(this.str_interval == null || this.str_interval == "")
			{
                intervalid = Guid.Empty;
			}
			else
			{
				intervalid = new Guid(str_interval);
			}

            OrganizationalUnit org;
            string cid = str_company_id;
            // With no company id, a null organizational unit is passed to CreateSolution.
            if (cid == null || cid.Length == 0)
                org = null;
            else
            {
                org = OrganizationalUnit.GetOrganizationalUnit(new Guid(cid));
            }
			
            string val_from = str_valid_from;
            string val_to = str_valid_to;
            // Slashes become dashes before DateTime.Parse; valid_from must be present because
            // Replace is called on it directly.
            val_from = val_from.Replace('/', '-');
            if (val_to != null)
                val_to = val_to.Replace('/', '-');

            DateTime valid_from = DateTime.Parse(val_from);
            // An empty or missing valid_to is passed as DateTime.MinValue.
            DateTime valid_to   = val_to == null || val_to.Length == 0 ?
                                            DateTime.MinValue :
                                            DateTime.Parse(val_to);

            decimal periodscorerange = 0;
			bool EditPeriodScoreIsPermitNegativeScore;
			
			decimal editmin = 0;
			decimal editmax = 0;
			int editpermitnagetivescore = 0;
			// "1" reads the mode from hdEditPeriodScoreType. Mode 1 keeps min, max and range at 0.
			// Mode 2 parses min and max. Mode 3 turns the percentage into a fraction, so "20"
			// gives 0.2. Other modes leave all three at 0.
			if(str_hdIsEditTotalScore == "1")
			{
                EditPeriodScoreIsPermitNegativeScore = true;
                editpermitnagetivescore = int.Parse(str_hdEditPeriodScoreType);
				switch(editpermitnagetivescore)
				{
                    case 1: //允许负分
						break;
                    case 2: //强制处理负分
						editmin = decimal.Parse(str_txtEditMin);
						editmax = decimal.Parse(str_txtEditMax);
						break;
                    case 3: //指定低于总分范围
						periodscorerange  = decimal.Parse(str_txtEditRange) / 100;
						break;
				}
			}
            else if (str_hdIsEditTotalScore == "0")
			{
                // "0" disables the option and keeps the mode, min, max and range at 0.
                EditPeriodScoreIsPermitNegativeScore = false;
                periodscorerange = 0;
			}
			else
			{
				// Any value other than "0" or "1", including null, aborts the save before the
				// solution is created.
				throw new Exception("hdIsEditTotalScore is null");
			}
			
			// In input mode 0, any group id read from hdAppLevelGroupId is discarded.
			if (appLevelInputMode==0)
			{
				appLevelGroupId=Guid.Empty; //默认的考核指标分级方案，允许指标下下级指标录入分数
			}

			
            // The two weights are converted the same way, so "40" and "60" become 0.4 and 0.6.
            // appLevelGroupInputMode is still 0 here because nothing in the loop assigns it.
            // sequence, score_mini and score_max must parse as numbers.
            Solution solution = Solution.CreateSolution(int.Parse(this.str_sequence),this.str_solutionName,this.str_description,
				appraisemethod,ObjectiveCreateMode.Free,org,intervalid,
				decimal.Parse(str_score_mini),decimal.Parse(str_score_max),
				decimal.Parse(str_appraiseMethod_1_weight)/100,decimal.Parse(str_appraiseMethod_2_weight)/100,
                    EditPeriodScoreIsPermitNegativeScore,periodscorerange,valid_from,valid_to,
                    Guid.Empty,true,100,editpermitnagetivescore,editmin,editmax//默认值
				,examtype,appLevelInputMode,appLevelGroupInputMode,appLevelGroupId);//V11.5			  
			
            // All four period dates must be present and parsable, because they are used directly
            // after slash-to-dash replacement.
            DateTime period_from = DateTime.Parse(str_period_from
                .Replace('/', '-'));
            DateTime period_to = DateTime.Parse(str_period_to
                .Replace('/', '-'));
            DateTime period_operate_from = DateTime.Parse(str_period_operate_from
                .Replace('/', '-'));
            DateTime period_operate_to = DateTime.Parse(str_period_operate_to
                .Replace('/', '-'));
            Guid periodgroupid;
            string periodgroupname = "";
			// The group name is looked up through GatherPeriods only when a period id was sent.
			// Otherwise the period gets an empty group name and Guid.Empty.
			if(this.str_period_id == null || this.str_period_id == "")
			{
                periodgroupid = Guid.Empty;
			}
			else
			{
				periodgroupid = new Guid(str_period_id);
				Kingdee.ERP.HRMS.BusinessFacade.Appraisal.GatherPeriods gp = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.GatherPeriods(periodgroupid);
				periodgroupname = gp.FName;
			}

            // The two localized strings are passed as form names. The form mode, score entry flag
            // and form scheme id come from the hdFormMode, chkAllowScore and hdFormSchemeID pairs.
            Period period = solution.CreatePeriod(periodgroupname, periodgroupid, this.str_period_description, period_from, period_to, period_operate_from, period_operate_to,
				HRResource.GetResource("绩效目标评估表", "009036041655"), HRResource.GetResource("绩效目标考核", "009036042979"),
				_iFormMode,_iAllowScore,_FormSchemeID,PeriodStartMode.ahead,DateTime.MinValue
				);
            // Must follow CreatePeriod because it needs period.Id. It inserts one group with
            // DefaultFlag 1 for the new period.
            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = period.Id;
            group.Name = HRResource.GetResource(
                "默认评价分组", "009036043667");
            group.DefaultFlag = 1;
            group.Insert();
			
			// Performers are added only when positionList is non-empty; each resolved Position is
			// added to the solution in list order.
			if(this.str_positionList != null && this.str_positionList.Length != 0)
			{
                ArrayList resultList = this.Deserialize(this.str_positionList);
				
                for (int j = 0; j < resultList.Count; j++)
				{
                    solution.AddPerformer((Position)resultList[j]);
				}
			}
            // The Session ExamType entry is cleared after saving. Redirect with false does not end
            // the response immediately.
            string url = "SolutionCreate_Finish.aspx?SolutionId=" + solution.Id.ToString();
            this.Session["ExamType"] = null;			
			Response.Redirect(url,false);
			#endregion    
		}

		
		/// <summary>
		/// Splits the value on '|' and takes the text before the first '~' in each item as a
		/// position Guid. Ids with no matching Position are skipped, so "a~x|b~y" with only a found
		/// returns a list of one.
		/// </summary>
		private ArrayList Deserialize(string pram_value)
		{
			string[] values = pram_value.Split(new char[]{'|'});

            ArrayList list = new ArrayList(values.Length);

			for (int i = 0; i < values.Length ;i ++)
			{
				string thevalue;
				thevalue = values[i].Split(new char[]{'~'})[0];
                Position position = Position.GetPosition(new Guid(thevalue));
				if (position != null)
				{
					list.Add(position);
				}
			}
			return list;
		}
		#endregion
	}
}
