/*
 * Lists and deletes the execution records of the plan solution named by the solutionID query
 * value. The grid's data source and the delete handler both work out the start of the current
 * period from the solution's WeekPlanInterval in the same way. The grid shows records from that
 * start date up to fifty years ahead, and the delete button removes records from that start date.
 * GetMark formats the score column for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.Web.UI.WebControls;
using Kingdee.Web.Event;
using Kingdee.HR.Base;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// MyPlanDelete 的摘要说明。
	/// </summary>
	public class MyPlanDelete : KDBasePage
	{
		protected KDGrid dgItemList;

		protected System.Web.UI.WebControls.LinkButton lbAllDelete;
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(MyPlanDelete));
            if (!IsPostBack)
			{
				// The grid is bound on the first request only; after that, postbacks do not rebind
				// it here.
				dgItemList.DataBind();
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
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
			this.lbAllDelete.Click += new System.EventHandler(this.lbAllDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 绑定列表数据
        /// <summary>
        /// 绑定列表的数据
        /// </summary>
        /// <returns></returns>
        protected DataTable dgItemList_DataSource()
        {
            DataTable dt;
            string solutionID;
            Guid id;
            Solution sol;
            DateTime fromTime, toTime;
            solutionID = Request.QueryString["solutionID"];
            // An unparseable or missing solutionID makes the Guid constructor throw.
            id = new Guid(solutionID);
            sol = Solution.GetSolution(id);
            switch (sol.WeekPlanInterval.ToString().Trim())
            {
                case "Day":
                    fromTime = DateTime.Today;
                    toTime = DateTime.Today.AddYears(50);
                    break;
                // DayOfWeek counts from Sunday = 0, so weeks start on Sunday. A Wednesday (3) goes
                // back 3 days.
                case "Week":
                    DateTime Temp = DateTime.Today;
                    fromTime = Temp.AddDays(Convert.ToInt32(0 - Temp.DayOfWeek));
                    toTime = DateTime.Today.AddYears(50);
                    break;
                case "Month":
                    DateTime Temp1 = DateTime.Today;
                    fromTime = Temp1.AddDays(1 - Temp1.Day);
                    toTime = DateTime.Today.AddYears(50);
                    break;
                // The date first moves to the 1st of the month and then back (Month - 1) % 3
                // months. For August, (8 - 1) % 3 = 1, which gives July 1.
                case "Season":
                    DateTime TempTwo = DateTime.Today;
                    fromTime = TempTwo.AddDays(1 - TempTwo.Day).AddMonths(0 - (TempTwo.Month - 1) % 3);
                    toTime = DateTime.Today.AddYears(50);
                    break;
                // An unrecognised interval uses the month start, the same as "Month".
                default:
                    DateTime Temp2 = DateTime.Today;
                    fromTime = Temp2.AddDays(1 - Temp2.Day);
                    toTime = DateTime.Today.AddYears(50);
                    break;
            }
            dt = ProcessManager.FindAllRecords(sol, fromTime, toTime);
            return dt;
        }
		/// <summary>
		/// 绑定列表的数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{  
            #region 列表显示中英文
            // The headers are replaced by column index, so columns 1 to 6 in the markup must keep
            // this order.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("执行人", "009036039768");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("开始时间", "009036039782");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("结束时间", "009036039783");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("直接上级评分", "009036039774");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("分制", "009036039798");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("过程管理频度", "009036039886");
            #endregion

            // A null result leaves DataSource unset. An exception is replaced by a generic
            // message, and the original is lost.
            if (dgItemList_DataSource() != null)
            {
                try
                {
                    this.dgItemList.DataSource = dgItemList_DataSource();
                }
                catch (System.Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            // DataKeyField is set even when no data source was assigned.
            this.dgItemList.DataKeyField = "RecordID";
		}
		#endregion

		#region 按照方案删除一周期的执行记录
		/// <summary>
		/// 按照方案删除一周期的执行记录(只执行已经生效的方案)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbAllDelete_Click(object sender, System.EventArgs e)
		{
			DateTime fromTime;
			string solutionID;
			Solution SO;
			Guid id;
			solutionID = Request.QueryString["solutionID"];
			id = new Guid(solutionID);
			SO = Solution.GetSolution(id);

			switch (SO.WeekPlanInterval.ToString())
			{
				case "Day":
					fromTime = DateTime.Today;
					break;
				case "Week":
					DateTime Temp = DateTime.Today;
					fromTime = Temp.AddDays(Convert.ToInt32(0 - Temp.DayOfWeek));
					break;
				case "Month":
					DateTime Temp1 = DateTime.Today;
					fromTime = Temp1.AddDays(1 - Temp1.Day);
					break;
				case "Season":
					DateTime TempTwo = DateTime.Today;
					fromTime = TempTwo.AddDays(1-TempTwo.Day).AddMonths(0-(TempTwo.Month-1) % 3);
					break;
				default :
					DateTime Temp2 = DateTime.Today;
					fromTime = Temp2.AddDays(1-Temp2.Day);
					break;
			}
     
			// Records are deleted only when the solution's ValidFrom is not later than now.
			// Otherwise the click does nothing and shows no message.
			if (SO.ValidFrom <= System.DateTime.Now)
			{
				ProcessManager.DeleteRecord(SO, fromTime);
			}
		}
		#endregion

		#region 分值的转换
		/// <summary>
		/// obj must hold a boxed float, because unboxing to any other type throws. A score above -1
		/// is shown as a number, so 85.5 gives "85.5", while -1 or lower shows the not-scored text.
		/// A null value returns "Error".
		/// </summary>
		protected string GetMark(object obj)
		{
            string pcscoreResult = HRResource.GetResource("未评分", "009036039800");
			float pcscore;
			if (obj != null)
			{
				pcscore = (float)obj;
				if (decimal.Parse(pcscore.ToString()) > -1)
				{
					pcscoreResult = pcscore.ToString();
				}

				return pcscoreResult;
			}
			else
			{
				return "Error";
			}
		}
		#endregion
	}
}
