/*
 * Works out which plan period, and which previous period, a plan overview should show, and keeps
 * both in view state. On first load the curDate, EmpId, perPeriodID and curPeriodID query values
 * are copied, and a non-empty curPeriodID always wins. Otherwise, given an employee id, it finds
 * the employee's default interval or a fixed fallback interval. It then looks up the period
 * covering today and takes the row before it in that interval's period table as the previous
 * period. isReportReff follows the query only when it says 'true' or 'false'.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// MyPlanAllView 的摘要说明。
	/// </summary>
	public class MyPlanAllView : Kingdee.HR.Base.KDBasePage
	{

        protected Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod currentPeriod;
        protected DataTable myplanperiod = new DataTable();
        /// <summary>
        /// Set from IsReportReff only when that value is 'true' or 'false' in any letter case; any
        /// other value leaves it false.
        /// </summary>
        public bool isReportReff=false;
		private void Page_Load(object sender, System.EventArgs e)
		{

            base.PrepareResources(typeof (HrWebUIV92.MyPlan.MyPlanAllView));
		    // These three keys are reset on every request, so on a postback they stay empty unless
		    // recomputed below. EmpId is reset only on first load and otherwise keeps its view
		    // state value.
		    this.ViewState["curPeriodID"] = "";
            this.ViewState["perPeriodID"] = "";
            this.ViewState["curDate"] = "";
            //页面操作传来的区分同绩效报告同个页面判断依据Request["IsReportReff"]
            if (Request["IsReportReff"] != null && Request["IsReportReff"] != "")
            {
                if (Request["IsReportReff"].ToLower() == "false" || Request["IsReportReff"].ToLower() == "true")
                {
                    isReportReff = Convert.ToBoolean(Request["IsReportReff"]);
                }
            }
            if (!Page.IsPostBack)
            {
                this.ViewState["EmpId"] = "";
                if (Request["curDate"] != null)
                {
                    this.ViewState["curDate"] = Request["curDate"];
                }
                if (Request["EmpId"] != null)
                {
                    this.ViewState["EmpId"] = Request["EmpId"];
                }
                if (Request["perPeriodID"] != null)
                {
                    this.ViewState["perPeriodID"] = Request["perPeriodID"];
                }
                if (Request["curPeriodID"] != null)
                {
                    this.ViewState["curPeriodID"] = Request["curPeriodID"];
                }          
            }
                
           // A non-empty curPeriodID in the query skips the lookup, leaving perPeriodID as copied
           // or empty.
           if (Request["curPeriodID"]!=null&&Request["curPeriodID"]!="")
            {
                this.ViewState["curPeriodID"] = Request["curPeriodID"];
            }
                //如果传递过来的是ID，说明直接点击目标时查看超期和当前目标
            else if (this.ViewState["EmpId"].ToString()!=null && this.ViewState["EmpId"].ToString()!="")        
            {
                Guid empId = new Guid(this.ViewState["EmpId"].ToString());
                string MyPlanPeriodID = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetDefultPeriodId(empId);             
                if (MyPlanPeriodID == "")
                {
                    MyPlanPeriodID = "BCDB85DC-B784-409B-998B-FBA8B506F9C2";//p8自带ID
                }
                if (MyPlanPeriodID != "")
                {
                    // Looks for today's period in the chosen interval. If none is found, it
                    // searches for today's period without an interval and then lists the periods
                    // of that period's own interval.
                    currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(new Guid(MyPlanPeriodID), DateTime.Now.Date);
                    if (currentPeriod != null)
                    {
                        this.ViewState["curPeriodID"] = currentPeriod.FID.ToString().ToLower();

                        string smyplanPeriodId = currentPeriod.FID.ToString().ToLower();
                        
                        myplanperiod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByIntervalID(new Guid(MyPlanPeriodID));
                        // The previous period is the row just before the current one, matched on
                        // lower-cased FID. If the current period is row 3, perPeriodID takes row
                        // 2's FID; at row 0 it stays empty.
                        for (int i = 0; i < myplanperiod.Rows.Count; i++)
                        {
                            if (myplanperiod.Rows[i]["FID"].ToString().ToLower() == smyplanPeriodId)
                            {
                                if (i > 0)
                                {
                                    this.ViewState["perPeriodID"] = myplanperiod.Rows[i - 1]["FID"].ToString();
                                }
                                break;
                            }
                        }                       
                    }
                    else
                    {
                        currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(DateTime.Now.Date);
                        if (currentPeriod != null)
                        {
                            this.ViewState["curPeriodID"] = currentPeriod.FID.ToString().ToLower();

                            string smyplanPeriodId = currentPeriod.FID.ToString().ToLower();
                            // The found period's own interval id, used to fetch its sibling
                            // periods.
                            string sMyPlanPeriodID = currentPeriod.FWeekPlanInterval.ToString().ToUpper();
                            myplanperiod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByIntervalID(new Guid(sMyPlanPeriodID));
                            for (int i = 0; i < myplanperiod.Rows.Count; i++)
                            {
                                if (myplanperiod.Rows[i]["FID"].ToString().ToLower() == smyplanPeriodId)
                                {
                                    if (i > 0)
                                    {
                                        this.ViewState["perPeriodID"] = myplanperiod.Rows[i - 1]["FID"].ToString();
                                    }
                                    break;
                                }
                            }  
                           
                            
                        }
                    }
                }
            }           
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
