/*
 * Prepares the batch appraisal page for one workflow node and one appraisal period, both named in
 * the query string. On the first request only, Page_Load reads the node's SetLevelMan and
 * AllowRemark attributes into view state and checks whether the linked message is already handled
 * or the period has stopped. It then fills hidden fields and protected fields that the page markup
 * and client script read. Init_Data copies the scoring rules from the period's Solution, so it
 * must run after period has been loaded. Any exception during this setup is caught and shown to
 * the user as an initialization-failure warning.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.Appraisal
{
	public class BatchAppraise : KDBasePage
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden inputtype;
		protected System.Web.UI.HtmlControls.HtmlInputHidden minscore;
		protected System.Web.UI.HtmlControls.HtmlInputHidden maxscore;
		protected System.Web.UI.HtmlControls.HtmlInputHidden objectiveweighttype;
		protected System.Web.UI.HtmlControls.HtmlInputHidden groupid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdallowpoint;
        protected System.Web.UI.HtmlControls.HtmlInputHidden empId;  //评分对象ID
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppraiseLevelInputMode;     //等级录入方式“手录”或者“方案评分映射”,"0"代表“手录”，"1"代表“方案评分映射”
        /// <summary>
        /// Holds "true" when the message has already been dealt with or the period is stopped;
        /// otherwise "false".
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsDeal;	
	
        protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveProcInsts objectiveProcInsts;
		protected Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserCollection actors;
		protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period period;

		protected System.Guid definedId;
		protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SubmitMode submitMode;
		protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ScoreOverrunEnum scoreOverrun;
		protected System.String title;//第一个环节目标制定中出现的文字;指标具体评分,权重评分,等级评分后面一行注释文字
		protected System.Web.UI.WebControls.Literal ltscript;
		protected AppraiseLevelConfirmModeEnum AppraiseLevelConfirmMode;    //等级确认方式
        
       
        /// <summary>
        /// 是否需要等级设定人
        /// </summary>
        protected bool IsSetLevelMan
        {
            get
            {
                // Reads false when unset; a non-bool stored under this key would throw on the
                // cast.
                return (ViewState["IsSetLevelMan"] != null && (bool)ViewState["IsSetLevelMan"]) ? true : false;             
            }
            set
            {
                ViewState["IsSetLevelMan"] = value;
            }
        }

        /// <summary>
        /// 是否允许批注
        /// </summary>
        protected bool IsAllowRemark
        {
            get
            {
                return (ViewState["IsAllowRemark"] != null && (bool)ViewState["IsAllowRemark"]) ? true : false;
            }
            set
            {
                ViewState["IsAllowRemark"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(BatchAppraise));
            
            // Reset on every request. Only the first-load branch can set it to "true", so after a
            // postback it always holds "false".
            hdIsDeal.Value = "false";
			try  
			{
				if(!IsPostBack)
				{
					// Throws if nodedefineid is missing or is not a Guid; the catch below turns
					// that into the initialization warning.
					definedId = new System.Guid(Request["nodedefineid"]);

                    //是否需要等级设定人
                    string IsSetLevelManValue = ActivityAttributes.GetActivityAttributeValue(definedId, "SetLevelMan");
                    // Only the exact string "true" turns the flag on; a missing attribute, "True"
                    // or any other value gives false.
                    if (IsSetLevelManValue == null)
                        IsSetLevelMan = false;
                    else
                        IsSetLevelMan = IsSetLevelManValue == "true" ? true : false;
                    
                    //该环节是否允许批注
                    string IsAllowRemarkValue = ActivityAttributes.GetActivityAttributeValue(definedId, "AllowRemark");
                    if (IsAllowRemarkValue == null)
                        IsAllowRemark = false;
                    else
                        IsAllowRemark = IsAllowRemarkValue == "true" ? true : false;

                    if (Request.QueryString["msgid"] != string.Empty && Request.QueryString["msgid"] != null)
                    {
                        Message m = new Message(new Guid(Request["msgid"]));
                        // A message that is already dealt with marks the page as handled before
                        // the period is checked.
                        if (m.IsDeal == true)
                        {
                            hdIsDeal.Value = "true";
                        }
                    }

					if(Request.QueryString["PeriodId"] != string.Empty && Request.QueryString["PeriodId"] != null)
					{
						//获取周期对象
						period = Period.GetPeriod(new System.Guid(Request.QueryString["PeriodId"]));
                        // A stopped period is handled only when the message is not already dealt
                        // with. It marks the page as handled, sets the message's deal status so it
                        // is not processed again, and queues an alert through ltscript.
                        if (period.Status == PeriodStatus.Stopped && hdIsDeal.Value != "true")   //如果周期停止则不能进行考核操作
                        {
                            hdIsDeal.Value = "true";
                            if (Request.QueryString["msgid"] != string.Empty && Request.QueryString["msgid"] != null)
                            {
                                Message.UpdateDealStatus(new Guid(Request.QueryString["msgid"])); //更新消息
                            }
                            ltscript.Text = "alert('" + HRResource.GetResource("考核周期已经停止,不能进行考核！", "009036041654") + "');";
                        }
						// A null or empty period title falls back to the default title from the
						// resources.
						if(period.FTitle == null || period.FTitle == "")
						{
							title=HRResource.GetResource("绩效目标评估表","009036041655");
						}
						else
						{
							title=period.FTitle;
						}

                        // Stored as the string "true" or "false" for client script.
                        if (ObjectiveActivityInsts.GetActivityIsAllowPoint(definedId))
                        {
                            hdallowpoint.Value = "true";
                        }
                        else
                        {
                            hdallowpoint.Value = "false";
                        }
					
                        // Runs only in this branch, because Init_Data dereferences
                        // period.Solution.
                        Init_Data();
					}
					else
					{
						// Without a PeriodId the user is sent to the error form, and the second
						// argument ends the response.
						Response.Redirect("../WorkflowExcute/AppraiseProcessForm_EvaluationNullErr.aspx",true);
						return;
					}
				}
			}
			catch(Exception ex)
			{
				// Every exception gets the same warning script and the exception detail is not
				// shown. A new Guid is used as the key so the block is always registered.
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
					ShowMessage.ShowMsg("warn",HRResource.GetResource("初始化失败！","009036041656"),string.Empty));
			}
		}
		
		
		#region Init Data
		/// <summary>
		/// 初始化数据
		/// </summary>
		private void Init_Data()
		{
			Solution solution = period.Solution;
			submitMode        = solution.SubmitMode;
			scoreOverrun      = solution.ScoreOverrun;
			// MaxScore is written with two decimals, so 100 becomes "100.00"; MiniScore is written
			// with default formatting.
			maxscore.Value         = solution.MaxScore.ToString("0.00");
			minscore.Value         = solution.MiniScore.ToString();			
			objectiveweighttype.Value = solution.ObjectiveWeightType.ToString();
            AppraiseLevelConfirmMode = solution.AppraiseLevelConfirmMode;
            
            //等级评分用文字等级还是用考核分组评分
			if(solution.LevelScoreType == LevelScoreTypeEnum.groupAppraise)
			{
				// "1" only for groupAppraise; every other LevelScoreType gives "0".
				inputtype.Value = "1";
			}
			else
			{
				inputtype.Value = "0";
			}
			// Written whatever the level score type is.
			groupid.Value = solution.LevelScoreGroupId.ToString();

            //等级录入方式“手录”或者“方案评分映射”，hdAppraiseLevelInputMode.Value="0"代表“手录”，hdAppraiseLevelInputMode.Value="1"代表“方案评分映射”
            if (solution.AppraiseLevelInputMode == AppraiseLevelInputModeEnum.manual)
            {
                hdAppraiseLevelInputMode.Value = "0";
            }
            else
            {
                // Any mode other than manual, not only score mapping, gives "1".
                hdAppraiseLevelInputMode.Value = "1";
            }			
		}
		#endregion
		
        #region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
