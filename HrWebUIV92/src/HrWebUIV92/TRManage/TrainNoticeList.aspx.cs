/*
 * Lists training collection notices in a grid and lets the user approve the selected entries. The
 * grid's GetDataSource event splits the hdFilter field into a condition and a sort. GetDatasource
 * then fetches the notices within the user's permission ranges and rebuilds each row with a
 * short-date deadline, an expiry-aware status text and a combined start-to-end period. A Condition
 * of "initial" in the first request's query string yields an empty grid. The approve button
 * updates every id listed in hdAppId and rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Utils;
using Kingdee.ERP.HRMS.Attendence.WebControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace HrWebUIV92.TRManage
{
	public class TrainNoticeList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppId;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.LinkButton lbApprove;
		protected string Condition;

		#region 页面控制

		private void kdGrid_GetDataSource(object sender, System.EventArgs e)
		{
			string hdValue = this.hdFilter.Value;
			// A value of "a|b" gives condition a and sort b. An empty value becomes "|", so both
			// parts are empty strings.
			if (hdValue == "")
			{
				hdValue = "|";
			}
			string[] vs = hdValue.Split('|');
			kdGrid.DataSource = GetDatasource(vs[0],vs[1]);
			kdGrid.DataKeyField = "ID";
		}		
		
		//初始化表格		
		private void InitialGrid()
		{
			kdGrid.Columns[1].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("内容","009039044390");
			kdGrid.Columns[2].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("时间跨度","009039045921");
			kdGrid.Columns[3].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("截止时间","009039044646");
			kdGrid.Columns[4].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("拟定人","009039045922");
			kdGrid.Columns[5].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("状态","009039044400");
			
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(TrainNoticeList));
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训征集通知", "009039045920"); 
			
			if (!IsPostBack)
			{
                try
                {
                    // When this check throws, the user is sent to the error page and the page goes
                    // no further, so the grid is never set up.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }
				InitialGrid();
				// Condition is set only on the first request and is null on postbacks, so the
				// empty-grid case in GetDatasource applies only to the first bind.
				Condition=Request["Condition"];			
          
				kdGrid.RequireGenerateAttributes.Add("itemStatus", "Status");
                kdGrid.RequireGenerateAttributes.Add("itemStatusShowed", "StatusShowed");

                kdGrid.AutoSort = true;
				kdGrid.DataBind();
			}
		}

		protected DataTable GetDatasource(string condition, string sort)
		{
            DataTable dt = null;
            if (Condition == "initial")
            {
                dt = new DataTable();

                return dt;
            }
            // Appends the ranges to Code, separated by commas. The same rge array is passed to
            // GetList to limit which notices are returned.
            Guid mainPage = new Guid("ffc89eac-7c94-49ee-bbdf-b23c1e6489cc");
            string[] rge = WebUtils.GetUserPermissionRanges(mainPage);
            int ecode = 0;
            for (ecode = 0; ecode < rge.Length; ecode++)
            {
                if (ecode == rge.Length - 1)
                {
                    Code += rge[ecode];
                }
                else
                {
                    Code = Code + rge[ecode] + ",";
                }
            }
			dt = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainNotice.GetList(rge, condition, sort);
			// Clone copies only the schema, so DeadLine can still be retyped to string before any
			// row is added. The rebuilt rows then store the deadline as short-date text.
			DataTable newDt = dt.Clone();
			newDt.Columns["DeadLine"].DataType = typeof(string);

            bool isDead;
            DateTime deadLine;
            string hdStatusShowed;
            int hdStatus;
			foreach(DataRow dr in dt.Rows)	
			{
                isDead = false;
                DateTime tempDate = DateTime.Parse(dr["DeadLine"].ToString());
                deadLine = tempDate.Date;
                // A notice counts as expired only when its deadline date is strictly before today,
                // so a deadline of today is still current.
                if (DateTime.Today > deadLine)
                {
                    isDead = true;
                }
                hdStatusShowed = dr["StatusShowed"].ToString();
                hdStatus = int.Parse(dr["Status"].ToString());
                // Only expired notices with status 0 or 1 get an overdue label. All other rows
                // keep the StatusShowed text from the data.
                if (isDead)
                {
                    if (hdStatus==0)
                    {
                        hdStatusShowed = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未发送已过期", "009039045923");
                    }
                    else if (hdStatus == 1)
                    {
                        hdStatusShowed = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未完成已过期", "009039045924");
                    }
                }
                // Values are added by position, so their order must match the columns GetList
                // returns: ID, Content, Startdate, EndDate, DeadLine, Status, SenderName, Sender,
                // StatusShowed, then the period text. The period text is the start and end short
                // dates joined by "---".
                newDt.Rows.Add(dr["ID"], dr["Content"], dr["Startdate"], dr["EndDate"],
                    deadLine.ToShortDateString(), dr["Status"],dr["SenderName"],dr["Sender"]
                    ,hdStatusShowed
                 , DateTime.Parse(dr["Startdate"].ToString()).ToShortDateString() + "---" + DateTime.Parse(dr["EndDate"].ToString()).ToShortDateString()
                    );

			}
			return newDt;
		}
		#endregion

		
		#region 控件事件

		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			 kdGrid.AutoSort = false;
			kdGrid.DataBind();
			kdGrid.AutoSort = true;
		}
		private void lbApprove_Click(object sender, System.EventArgs e)
		{
			//批准
			try
			{
				string arrResult = this.hdAppId.Value;
				string[] arr=arrResult.Split(new char[]{','});
				// hdAppId holds comma-separated ids. Empty entries, such as one left by a trailing
				// comma, are skipped, and each remaining id is set to status 1 in turn.
				foreach(string s in arr)
				{
					if(s!="")
					{
						Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainRequirement.UpdateStatus(s, 1);//id, status
					}

				}
			}
			catch(Exception ex)
			{
				// A failure stops the loop, and ids updated before it stay updated. The error text
				// is sent to the browser as a warning script, and the grid is rebound either way.
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
			}
           
			kdGrid.DataBind();
		}
		#endregion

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
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.lbApprove.Click += new System.EventHandler(this.lbApprove_Click);
			this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);

		}
		#endregion
		protected string Code="";

	}
}
