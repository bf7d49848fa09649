/*
 * Confirmation page for running an attendance rule or a holiday quota calculation over employees
 * chosen earlier. The first request reads the rule, action type and period from the query string
 * and the employee IDs from session, and keeps all of them in view state so the confirm postback
 * can use them. For attendance runs, employees whose records are already audited are dropped from
 * the ID list and named in _errorMsg. The confirm click passes the kept values to
 * AttendanceRule.ExcuteAttendanceRule, then either transfers to the shared success page or shows
 * the failure and resets Status.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
    public class AttendanceRuleExcute : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Holds the audited-employee notice set on load, or the failure text after a run; empty
        /// otherwise.
        /// </summary>
        protected string _errorMsg = "";
        /// <summary>
        /// Status, ActionType, RuleId, PeriodId and Ids all persist in view state across postbacks
        /// and read as "" when never set. Status is "canstart" before a run or after a failure, and
        /// "process" while one is running.
        /// </summary>
        protected string Status 
        {
            get
            {
                if (ViewState["Status"] != null)
                {
                    return (string)ViewState["Status"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["Status"] = value;
            }
        }
        protected string ActionType
        {
            get
            {
                if (ViewState["ActionType"] != null)
                {
                    return (string)ViewState["ActionType"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["ActionType"] = value;
            }
        }
        protected string RuleId
        {
            get
            {
                if (ViewState["RuleId"] != null)
                {
                    return (string)ViewState["RuleId"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["RuleId"] = value;
            }
        }
        protected string PeriodId
        {
            get
            {
                if (ViewState["PeriodId"] != null)
                {
                    return (string)ViewState["PeriodId"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["PeriodId"] = value;
            }
        }
        protected string Ids
        {
            get
            {
                if (ViewState["Ids"] != null)
                {
                    return (string)ViewState["Ids"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["Ids"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(AttendanceRuleExcute));
            if (!this.IsPostBack)
            {
                this.Status = "canstart";
                // A parameter that is absent or empty leaves its view-state value unset, so it
                // later reads as "".
                if (this.Request["ruleid"] != null)
                {
                    if (this.Request["ruleid"].Length > 0)
                    {
                        this.RuleId = this.Request["ruleid"];
                    }
                }
                if (this.Request["actiontype"] != null)
                {
                    if (this.Request["actiontype"].Length > 0)
                    {
                        this.ActionType = this.Request["actiontype"];
                    }
                }
                if (this.Request["periodid"] != null)
                {
                    if (this.Request["periodid"].Length > 0)
                    {
                        this.PeriodId = this.Request["periodid"];
                    }
                }

                // Holiday runs take the session ID list as it stands; only attendance runs are
                // filtered by audit status.
                if (this.ActionType == "vocation")
                {
                    this.Ids = GetEmpForDealWithVocation();
                    
                    this.lbShowText.Text = HRResource.GetResource("计算操作将覆盖当前‘假期额定长度’并影响剩余假期数据，是否仍进行计算操作？", "009019032983");
                }
                else
                {
                    string ids = GetEmpForDealWithAttendance();
                    string useIds;
                    string hasBeAuditedEmpName;
                    this.GetHasBeAuditedEmpNames(ids, out useIds, out hasBeAuditedEmpName);
                    this.Ids = useIds;
                    // No unaudited record is left, so the page emits script that shows an alert,
                    // clears pageReturnValue and closes the window.
                    if (useIds.Length < 1)
                    {                        
                        string msg = HRResource.GetResource("列表中的考勤记录都已审核，无操作记录！", "009019032987");
                        this.ltscript.Text = "alert('" + msg + "');pageReturnValue=null;window.close();";
                    }
                    else if(hasBeAuditedEmpName.Length > 0)
                    {
                        // Some selected records are audited. The run can still go ahead, but Ids
                        // now holds only the unaudited employees.
                        this._errorMsg = string.Format(HRResource.GetResource("下列职员：[{0}]的考勤记录已经审核，计算结果将不会影响到已经审核的考勤记录！", "009019032988"), hasBeAuditedEmpName);
                        this.lbShowText.Text = HRResource.GetResource("选定的计算范围中有已审核的考勤记录，是否仍要继续，详情参看高级项。", "009019032989");
                    }
                    else
                    {
                        this.lbShowText.Text = HRResource.GetResource("计算操作可能覆盖当前的‘考勤项目值’并影响到其它相关项目数据，是否仍进行计算操作？", "009019032990");
                    }
                }
            }
		}

        #region Web 窗体设计器生成的代码		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource( "确定","009019027594");
            imgBtnAdvance.Text = HRResource.GetResource("高级","009019032986");
		}
		#endregion
        
        /// <summary>
        /// Loads the selected attendance records and splits them by AuditStatus: rows with 1 give
        /// the names for the warning, and rows with 0 give the em_id list to process. Rows with any
        /// other status fall into neither group, and an empty table leaves both outputs as "".
        /// </summary>
        private void GetHasBeAuditedEmpNames(string ids,out string useIds,out string hasBeAuditedEmpName)
        {
            useIds = "";
            hasBeAuditedEmpName = "";
            System.Data.DataTable dt = AttendanceRecord.GetAttendanceRecordSelected(ids);
            if (dt.Rows.Count > 0)
            {
                System.Data.DataRow[] hasBeAuditedRows = dt.Select("AuditStatus = 1");
                System.Data.DataRow[] useRows = dt.Select("AuditStatus = 0");
                useIds = this.GetUseIds(useRows);
                hasBeAuditedEmpName = this.GetEmpNames(hasBeAuditedRows);
            }
        }

        /// <summary>
        /// Joins em_id values with commas; for example, rows with em_id A and B give "A,B", and no
        /// rows give "".
        /// </summary>
        private string GetUseIds(System.Data.DataRow[] rows)
        {
            string useIds = "";
            foreach (System.Data.DataRow row in rows)
            {
                if (useIds.Length > 0)
                {
                    useIds = useIds + "," + row["em_id"].ToString();
                }
                else
                {
                    useIds = row["em_id"].ToString();
                }
            }
            return useIds;
        }

        /// <summary>
        /// Uses the same comma joining as GetUseIds, over the Name column.
        /// </summary>
        private string GetEmpNames(System.Data.DataRow[] rows)
        {
            string hasBuAuditedEmpNames = "";
            foreach (System.Data.DataRow row in rows)
            {
                if (hasBuAuditedEmpNames.Length > 0)
                {
                    hasBuAuditedEmpNames = hasBuAuditedEmpNames + "," + row["Name"].ToString();
                }
                else
                {
                    hasBuAuditedEmpNames = row["Name"].ToString();
                }
            }
            return hasBuAuditedEmpNames;
        }

        /// <summary>
        /// Returns the employee IDs stored in session under VocationQuotaSetEmpIDs, or "" when that
        /// entry is missing or empty.
        /// </summary>
        private string GetEmpForDealWithVocation()
        {
            if (Session["VocationQuotaSetEmpIDs"] != null)
            {
                if (Session["VocationQuotaSetEmpIDs"].ToString().Length > 0)
                {
                    return Session["VocationQuotaSetEmpIDs"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Works the same as GetEmpForDealWithVocation, but reads the AttendanceRecordAllModifayIDS
        /// session entry.
        /// </summary>
        private string GetEmpForDealWithAttendance()
        {
            if (Session["AttendanceRecordAllModifayIDS"] != null)
            {
                if (Session["AttendanceRecordAllModifayIDS"].ToString().Length > 0)
                {
                    return Session["AttendanceRecordAllModifayIDS"].ToString();
                }
            }
            return "";
        }

        private void lbSure_Click(object sender, System.EventArgs e)
        {            
            try
            {
                // Status is marked as running before the call; the catch block sets it back to
                // "canstart".
                this.Status = "process";
                if (this.Ids.Length > 0)
                {
                    string errMsgFromBll = AttendanceRule.ExcuteAttendanceRule(
                        this.Ids,this.RuleId,this.PeriodId,this.ActionType.ToLower());
                    // A non-empty message from the business layer is raised as an exception, so it
                    // takes the same failure path as thrown errors.
                    if (errMsgFromBll.Length > 0)
                    {
                        throw new Exception(errMsgFromBll);
                    }
                }
                else
                {
                    // An empty Ids list is treated as a failure rather than skipped without
                    // notice.
                    throw new Exception("No emp id!");
                }                
                // The success text is URL-encoded because it travels in the msg query parameter of
                // the success page.
                string succsessMMsg = Server.UrlEncode(HRResource.GetResource("计算操作成功！", "009019032985"));
                string toUrl = "../ErrHandle/HumanSystemSuccess.aspx?msg="+succsessMMsg;
                Server.Transfer(toUrl);
            }
            catch (Exception ex)
            {
                // On failure, the message goes into _errorMsg, the label tells the user that some
                // records failed, and hdActionType is set to "close".
                this.Status = "canstart";
                this._errorMsg = ex.Message;
                this.lbShowText.Text = HRResource.GetResource("计算操作完成，有部分记录计算失败，详细信息请点“高级”查看！", "009019032984");
                this.hdActionType.Value = "close";                
            }            
        }

        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnAdvance;
        protected System.Web.UI.WebControls.Label lbShowText;        
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActionType;
        protected System.Web.UI.WebControls.Literal ltscript;        
	
	}
}
