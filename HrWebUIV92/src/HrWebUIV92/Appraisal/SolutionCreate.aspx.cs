/*
 * Serves the first step of creating an appraisal solution. Every load reads ExamType from the
 * request, picks one of two permission items from it and stores that item's range codes, which
 * GetRangeCodesString later joins for the page. Only the first request writes the current date
 * into a hidden field and fills the level drop-down from LevelScoreGroup. Later postbacks keep
 * both through view state and posted values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SolutionCreate 的摘要说明。
	/// </summary>
	public class SolutionCreate : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_next_1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdNowDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppraiseMethod;
		protected System.Web.UI.HtmlControls.HtmlInputHidden interval;
		protected System.Web.UI.HtmlControls.HtmlInputHidden period_from;
		protected System.Web.UI.HtmlControls.HtmlInputHidden period_to;
		protected System.Web.UI.HtmlControls.HtmlInputHidden period_id;
		protected System.Web.UI.HtmlControls.HtmlInputText period_name;

		protected string[] rangeCodes;

		protected System.Web.UI.WebControls.DropDownList ddlAppLevelList;

		/// <summary>
		/// 考评表类型(1:组织单元考核方案,其他:员工考核方案)
		/// </summary>
		public int examtype = 0;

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
			this.Load += new System.EventHandler(this.Page_Load);

			btn_cancel_1.Text = HRResource.GetResource("取消","009036039579"); 
			btn_next_1.Text = HRResource.GetResource("下一步","009036039622");
			  
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		
			base.PrepareResources(typeof(SolutionCreate));

			//获取考核类型
			if (Request["ExamType"] != null && Request["ExamType"] != "")
			{
				// A present but non-numeric ExamType makes int.Parse throw; a missing one leaves
				// examtype at 0.
				examtype =int.Parse(Request["ExamType"].ToString().Trim());
			}
			int logId = K3Log.LogStart(this);
			// Only 1 selects the organisational-unit permission item; 0 and every other value fall
			// to the employee item.
			switch (examtype)
			{
				case 1:  // 组织单元考核方案
					rangeCodes = WebUtils.GetPermissionCode(new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1"));  
					break;
				default: // 默认 -- 员工考核方案
					rangeCodes = WebUtils.GetPermissionCode(new Guid("14f020ee-ee09-4333-81ea-76d3d1507161")); 
					break;
			}
			if (!IsPostBack)
			{
				hdNowDate.Value = System.DateTime.Now.ToShortDateString();
				//初始化ddlLevelList   
				Init_ddlAppLevelList();
				
			}
			K3Log.LogEnd(logId, 0);
		}
		/// <summary>
		/// Joins rangeCodes with commas, e.g. {"01","02"} gives "01,02" and an empty array gives an
		/// empty string; it relies on Page_Load having set rangeCodes.
		/// </summary>
		protected string GetRangeCodesString()
		{
			string tmpResult = string.Empty;
			for(int i=0;i<rangeCodes.Length;i++)
			{
				if (i!=0)
				{
					tmpResult += ",";
				}
				tmpResult += rangeCodes[i];
			}
			return tmpResult;
		}

		/// <summary>
		/// 根据方案级别加载级别到页面下拉LIST控件
		/// </summary>
		private void Init_ddlAppLevelList()
		{   
			//获取数据库中的方案级别DataTable        
			DataTable _DataTable =  LevelScoreGroup.List(LevelColType.AppResult);
			ListItem nNotDefineItem;
			foreach (DataRow dr in _DataTable.Rows)
			{
				// Each row shows its name column as the item text and carries its ID column as the
				// item value.
				nNotDefineItem = new ListItem(dr["name"].ToString(),dr["ID"].ToString()); 
				this.ddlAppLevelList.Items.Add(nNotDefineItem);

			}  
		}
	}

}
