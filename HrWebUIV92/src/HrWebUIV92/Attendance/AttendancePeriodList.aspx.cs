/*
 * Lists the attendance business periods for the type whose GUID arrives in the "id" query
 * parameter, and lets the user enable or close the selected periods. Page_Load localizes the grid
 * headers, stores the id in a hidden field and binds the grid, and the grid's GetDataSource
 * handler loads the table through GetDate. On the LinkButton1 postback, the changetype hidden
 * field supplies an action and a list of period IDs. Each period's Status is set to 1 (enabled) or
 * 2 (closed), the grid is rebound, and an alert script is written into ltscript.
 */
namespace HrWebUIV92.Attendance
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.SystemFrameworks;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.WebUI;
	using System.Web.UI.WebControls;
	
	
	/// <summary>
	/// 考勤周期
	/// </summary>
	public class AttendancePeriodList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden periodid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden changetype;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid __kdGrid=(Kingdee.Web.UI.WebControls.KDGrid)sender;
			this.GetDate(__kdGrid);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The literal is cleared on every request, so an alert set on an earlier postback is
			// not emitted again.
			ltscript.Text = "";
			this.PrepareResources (typeof(AttendancePeriodList));
			MyBanner1.text = HRResource.GetResource("考勤周期", "009019032836");

			InitGrid();
			// This runs on postbacks too, so the hidden field always matches the current
			// query-string id.
			periodid.Value=Request.Params["id"];
			// The grid gets its rows through the GetDataSource handler wired in
			// InitializeComponent, not by assigning DataSource here.
			dgItemList.DataBind();
		}

		//初始化网格
		private void InitGrid()
		{
			//考勤管理->考勤管理->考勤周期
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("周期编号", "009019032893");
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("开始日期", "009019032718");
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("结束日期", "009019032874");
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("状态", "009019031893");

		}

		//得到数据源
		private void GetDate(Kingdee.Web.UI.WebControls.KDGrid __kdGrid)
		{
			AttBizPeriodCollection insBiz=new AttBizPeriodCollection();
			// The "id" query parameter must be a valid GUID; new Guid throws on a null or
			// malformed value.
			DataTable dtable=insBiz.GetListByTypeID(new Guid(Request.Params["id"]));
			__kdGrid.DataSource=dtable;
			// Rows are keyed by the period ID column.
			__kdGrid.DataKeyField="ID";
		}

		//得到状态
		protected string GetStatus(object obj)
		{
			//考勤管理->考勤管理->考勤周期
			string InstStatus = "未启用";
			// The bound status must be an integer string; any value other than 0, 1 or 2 falls
			// through and keeps the default text set just above.
			int insInt=int.Parse(obj.ToString());
			switch (insInt)
			{
                case 0:
					InstStatus =HRResource.GetResource("未启用", "009019032883");
					break;
				case 1:
					InstStatus =HRResource.GetResource("启用", "009019032885");
					break;
				case 2:
					InstStatus =HRResource.GetResource("关闭", "009019027624");
					break;
			}
			return InstStatus;
		  
		}

		#region Web 窗体设计器生成的代码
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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.dgItemList.GetDataSource +=new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			string changeTypeValue=this.changetype.Value;

			//对得到的操作类型和操作类型所涉及的数据进行分割
			string []strTemp=changeTypeValue.Split('!');
			// The expected value looks like "start!id1,id2", where the part after '!' is a
			// comma-separated list of period GUIDs.
			string []strPeriodID=strTemp[1].Split(',');

			try
			{
				// An action other than "start" or "end" updates nothing and sets no alert, but the
				// grid is still rebound.
				switch(strTemp[0])
				{
					case "start":
						foreach(string PeriodID in strPeriodID)
						{
							//启用
							AttBizPeriod insAtttypeSet= new AttBizPeriod(new Guid(PeriodID));
							// Periods already enabled are skipped, so repeating the action writes
							// nothing for them.
							if(insAtttypeSet.Status!=1)
							{
								insAtttypeSet.Status=1;
								insAtttypeSet.Update();
							}
						}

						ltscript.Text = "alert('"+HRResource.GetResource("考勤周期启用成功！", "009019032895")+"');";
						break;
					case "end":
						foreach(string PeriodID in strPeriodID)
						{
							//关闭
							AttBizPeriod insAtttypeSet= new AttBizPeriod(new Guid(PeriodID));

							if(insAtttypeSet.Status!=2)
							{
								insAtttypeSet.Status=2;
								insAtttypeSet.Update();
							}
						}
						ltscript.Text = "alert('"+HRResource.GetResource("考勤周期关闭成功！", "009019032896")+"');";
						break;
				}

                // The grid is rebound so it shows the statuses just written.
                dgItemList.DataBind();
			}
			catch
			{
				// Any exception, such as a malformed GUID, shows the failure alert; periods
				// updated before the exception keep their new status.
				ltscript.Text = "alert('"+HRResource.GetResource("考勤周期状态修改失败！", "009019032897")+"');";
			}

			
		}
	}
}
