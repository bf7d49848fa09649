/*
 * Lists the appraisal solutions linked to the gather period named by the PeriodID query value, and
 * re-maps a chosen solution onto another gather period. The grid fetches its rows through its
 * GetDataSource event, which calls dgItemList_DataSource and then
 * GatherPeriods.GetPeriodSolutions. lbRedirect_Click passes DoRedirect to RunInTransaction.Run.
 * DoRedirect reads the solution, old period, new period, category and date range from hidden
 * fields and branches on category "1", "2" or "3" to update the matching solution kind. Every
 * outcome is reported to the browser by writing an alert script into ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HR_APPWeb.Appraisal
{
	public class GatherPeriodSolutions : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSolutionID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdOldPeriodID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdNewGatherPeriodID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdNewGatherPeriodName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCategory;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidFrom;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidTo;
		protected System.Web.UI.WebControls.LinkButton lbRedirect;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            //退数据字典: HR
            PrepareResources(typeof(GatherPeriodSolutions));

			//资源格式化
			this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关联的方案", "009036042170");
			// Cleared on each request so that script from an earlier postback, which the Literal
			// keeps in view state, is not emitted again.
			ltscript .Text = "";
			//数据初始化
			if (!IsPostBack)
			{
				// Headers are set only for columns 1 to 5, before the first DataBind.
				InitialGrid();
				
				dgItemList.DataBind();
			}

		}

		// 为 Datagrid 列初始标题 


		private void InitialGrid()
		{
			this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核周期名称", "009036041589");
			this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("起止日期", "009036042174");
			this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案名称", "009036042179");
			this.dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案所属组织单元", "009036041690");
			this.dgItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案类别", "009036042180");
		}

		// 为 DataGrid 取得数据源 

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = dgItemList_DataSource();
			// "ItemID" must be a column of the table returned by GetPeriodSolutions.
			dgItemList.DataKeyField = "ItemID";
		}

		// 返回 datagrid 绑定的数据表 

		private System.Data.DataTable dgItemList_DataSource()
		{
			string sPeriodID
				= Request["PeriodID"];
			if (sPeriodID == null || sPeriodID == "")
			{
				return null; //此方法有一定风险,可能会造成DG表头消失;
			}
			GatherPeriods periods = new GatherPeriods();
			return periods.GetPeriodSolutions(sPeriodID);
		}


		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 Web 窗体设计器所必需的。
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
			this.dgItemList .GetDataSource += new EventHandler(dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbRedirect .Click += new System.EventHandler(lbRedirect_Click);
		}
		#endregion

		// 当选中【一键对应】时触发 

		private void lbRedirect_Click(object sender, System.EventArgs e)
		{
			//执行方案对应操作
			try
			{
				Kingdee.ERP.HRMS.Common.RunInTransaction _run = new Kingdee.ERP.HRMS.Common.RunInTransaction();
				Kingdee.ERP.HRMS.Common.RunInTransactionDelegate _transation = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoRedirect);
				// Run invokes DoRedirect through the delegate. Any exception from it, such as a
				// hidden field that is not a valid Guid or date, ends in the catch below.
				_run.Run(_transation);
			}
			catch
			{
				// The exception is discarded, and only a generic failure alert is shown.
				ltscript .Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败！", "009036041047") +
					"');";
			}
		}

		//执行方案对应操作

		private void DoRedirect()
		{
			//旧考核周期ID
			Guid oldPeriodId = new Guid(hdOldPeriodID.Value);
			//方案ID
			Guid solutionId = new Guid(hdSolutionID.Value);
			//新考核周期ID
			Guid newGatherPeriodID = new Guid(hdNewGatherPeriodID.Value);
			//开始日期
			DateTime start = DateTime.Parse(hdValidFrom.Value);
			//结束日期
			DateTime end = DateTime.Parse(hdValidTo.Value);

			//个人平时考核方案
			if (this.hdCategory.Value == "1")
			{
				// Category 1: the duplicate check asks whether the new period already holds this
				// solution.
				Period period = Period.GetPeriod(oldPeriodId);
				//判断新考核周期ID下是否已包含该方案
				if (Period.CheckExistGatherPeriod(newGatherPeriodID, solutionId))
				{
					ltscript .Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选方案已存在此考核周期，请重新选择！", "009036042182") +
						"');";
					// The early return throws nothing, so the catch in lbRedirect_Click is not
					// reached and this alert is the one shown.
					return;
				}
				else        //更新考核周期的ID
				{
					// The period and its history records get the same old and new IDs, name and
					// dates inside the same Run call.
					Period.Update(this.hdNewGatherPeriodName.Value, start, end, oldPeriodId, newGatherPeriodID);
					//同时更新历史方案对应的周期ID
					HistorySolution.UpdateGatherPeriodId(oldPeriodId, newGatherPeriodID, hdNewGatherPeriodName.Value, start, end);
				}

			}

			// 流程考核方案
			if (this.hdCategory.Value == "2")
			{
				// 取得流程考核方案对象并进行考核周期判断
				SortSolution sortStrategy = new SortSolution(solutionId);
				// Category 2: the solution is a duplicate only when its own current period already
				// equals the target.
				if (sortStrategy.FPeriodID == newGatherPeriodID)
				{
					ltscript .Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选方案已存在此考核周期，请重新选择！", "009036042182") +
						"');";
					return;
				}

				sortStrategy.FPeriodID = newGatherPeriodID;
				// Save persists the changed FPeriodID on the loaded object.
				sortStrategy.Save();
			}

			// 组织单元月度业务考核方案
			if (this.hdCategory.Value == "3")
			{
				// 取得组织单元月度业务方案并判断考核周期是否一致
				CollectSolution cs = CollectSolution.GetCollectSolution(solutionId);
				// Category 3 uses the same equality rule as category 2, but it updates through a
				// static call that also takes the new start and end dates.
				if (cs.PeriodID == newGatherPeriodID)
				{
					ltscript .Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选方案已存在此考核周期，请重新选择！", "009036042182") +
						"');";
					return;
				}
				CollectSolution.Update(solutionId, newGatherPeriodID, start, end);
			}


			// If hdCategory is not "1", "2" or "3", no branch runs and the rebind and success
			// alert still follow.
			dgItemList.DataBind();
			// The message shows the raw hidden-field date strings, not the parsed DateTime values.
			string msg = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选考核方案已经成功对应到指定的考核周期“从{0}到{1}”中。", "009036042183"), hdValidFrom.Value, hdValidTo.Value);
			ltscript .Text = "alert('" + msg + "');";
		}

	}

}
