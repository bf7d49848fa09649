/*
 * Lists the performance-result sort solutions of a gather period for the user to choose from.
 * Page_Load reads examType into a field; on first load it sets column headers, sets the banner to
 * the organisation-unit or personal list, and binds the grid. The grid's GetDataSource event calls
 * GetDatasource, which fetches the list from SortSolution for the gatherPeriod request value and
 * exam type, or returns an empty table when no period is given.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Microsoft.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// 考核方案列表
	/// </summary>
	public class SelectSortSolution : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		//info:页面控件说明开始
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.Literal ltscript;
		//info:页面控件说明结束

		#region 页面变量
		protected int examtype = 0;
		#endregion

		#region 页面属性
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(SelectSortSolution));

			#region 页面初始化

			if (Request["examType"] != null && Request["examType"] != string.Empty)
			{
				// Read on every request, postbacks included, because GetDatasource depends on it;
				// a non-numeric value makes Convert.ToInt32 throw.
				examtype = Convert.ToInt32(Request["examType"].ToString());
			}

			ltscript.Text = "";
			if (!IsPostBack)
			{
				dgItemList.Columns[1].HeaderText = HRResource.GetResource("绩效结果排序名称", "009036043524");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属考核周期", "009036043525");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009036041706");

				// Only 1 selects the organisation-unit banner; 0 and every other value show the
				// personal list banner.
				if (examtype == 1)
				{
					MyBanner1.text = HRResource.GetResource("组织单元结果排序列表", "009036043518");
				}
				else
				{
					MyBanner1.text = HRResource.GetResource("个人结果排序列表", "009036043519");
				}

				// Registers the "name" attribute with the FSortName column before the first bind.
				dgItemList.RegisteRequireGenerateAttribute("name", "FSortName");

				dgItemList.DataBind();
			}
			#endregion
		}

		/// <summary>
		/// 获取绩效排序列表
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			if (Request["gatherPeriod"] != null && Request["gatherPeriod"] != string.Empty)
			{
				Guid gatherPeriod = new Guid(Request["gatherPeriod"]);

				// The exam type from the request is passed too, so one page serves both kinds of
				// list.
				return SortSolution.GetAllList(gatherPeriod, examtype);
			}
			else
			{
				return new DataTable();
			}
		}

		#region 练习部分1 界面事件
		#endregion

		#region 按钮事件
		#endregion

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			
			dgItemList.DataSource = GetDatasource();
			// Rows are keyed by their FID column.
			dgItemList.DataKeyField = "FID";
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

            imgBtnSure.Text = HRResource.GetResource("确定", "009036043523");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
		}
		#endregion

	}
}
