/*
 * Shows a paged grid of appraisal periods for the user to pick from. Page_Load localizes the
 * checkbox and grid headers and binds the grid. The grid's GetDataSource event, wired in
 * InitializeComponent, is filled from GetDatasource. That method turns either the user's
 * permission ranges or the organizational units passed in selectedUnitIds into range codes, and
 * asks HistoryPeriod.GetExamingList for the periods. Changing the checkbox rebinds the grid, so
 * the list is fetched again with the new setting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Appraisal
{
	public class EmpSurveySelectPeriod : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		
		protected System.Web.UI.WebControls.CheckBox cbxIsShowExaminingPeriod;

		#region
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(EmpSurveySelectPeriod));

			if(!IsPostBack)
			{
				cbxIsShowExaminingPeriod.Text = HRResource.GetResource("显示进行中的考核周期", "009036054123");
				this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("方案名称", "009036041312");
				this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("周期名称", "009036042123");
				this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("开始日期", "009036039977");
				this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("截止日期", "009036040924");
				this.dgItemList.PageSize = 12;
				this.dgItemList.RegisteRequireGenerateAttribute("name", "PeriodName");
				this.dgItemList.DataBind();

			}
		}
		#region 取出考核周期列表
		/// <summary>
		/// 过滤被考核评价的周期
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			  	  
			// The checkbox is read on every call, so a rebind after it changes picks up the new
			// in-progress filter.
			bool isShowExaming = this.cbxIsShowExaminingPeriod.Checked;
			if (Request["selectedUnitIds"] == null || Request["selectedUnitIds"] == string.Empty)
			{
				//取出当前用户的职位列表。
				Guid operts = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
				string[] rangeCodes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(operts);
				
				return HistoryPeriod.GetExamingList(rangeCodes,isShowExaming);
			}
			else
			{
				string ids = Request["selectedUnitIds"];
				// selectedUnitIds is a ';'-separated list of unit Guids. Each one must parse as a
				// Guid and is replaced by that unit's code, so 'a;b' yields two range codes in the
				// same order.
				string[] selectedRanges = ids.Split( new char[] { ';' } );
				string[] rangeCodes = new string[selectedRanges.Length];

				for(int i = 0;i < selectedRanges.Length ; i++)
				{
					OrganizationalUnit orgunit = OrganizationalUnit.GetOrganizationalUnit(new Guid(selectedRanges[i]));
					rangeCodes[i] = orgunit.Code;
				}
				return HistoryPeriod.GetExamingList(rangeCodes,isShowExaming);
			}

		}

		/// <summary>
		/// 填充列表的数据源并实现了分页
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid dgItemList = (Kingdee.Web.UI.WebControls.KDGrid)sender;

			dgItemList.DataSource =	this.GetDatasource();
			// Row keys are set to PeriodID, so a selected row is identified by its period id.
			dgItemList.DataKeyField = "PeriodID";
		}
		#endregion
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.cbxIsShowExaminingPeriod.CheckedChanged += new System.EventHandler(this.cbxIsShowDropUnitPeriod_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);
            

			imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
			imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");

		}
		#endregion

		private void cbxIsShowDropUnitPeriod_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dgItemList.DataBind();
		}

	}
}
