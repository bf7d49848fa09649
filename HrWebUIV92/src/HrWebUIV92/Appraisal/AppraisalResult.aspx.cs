/*
 * Shows a grid of appraisal solutions for looking up evaluation results. The banner title is set
 * on every request. The column headers and the DataBind that raises GetDataSource run only on the
 * first request, and the handler fills the grid from Solution.SolutionList.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// 方案评价结果查询页面。
	/// </summary>
	public class AppraisalResult : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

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
			this.dgItemList.GetDataSource+=new EventHandler(dgItemList_GetDataSource);
		}
		#endregion
		/// <summary>
		/// 页面初始化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(AppraisalResult));
			this.MyBanner1.text = HRResource.GetResource("评价结果", "009036041311");
			if (!IsPostBack)
			{
				// Column indexes 1 to 3 must match the column order in the markup.
				this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("方案名称", "009036041312");
				this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属公司", "009036041313");
				this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("起始时间", "009036041314");
				this.dgItemList.DataBind();
			}
		}
		#region 获取所选方案评价结果的相关信息 --dgItemList_DataSource() dgItemList_GetDataSource
		/// <summary>
		/// 方案的相关信息
		/// </summary>
        /// <returns></returns>
		protected DataTable dgItemList_DataSource()
		{
            // A fixed single-entry range code list is passed, whatever the user or request.
            string[] rangeCodes = new string[] { "KD01" };
            return Solution.SolutionList(rangeCodes);
		}
		private void dgItemList_GetDataSource(object sender,EventArgs e)
		{
			KDGrid sp =(KDGrid)sender;
			sp.DataSource=dgItemList_DataSource();
			// Rows are keyed by the ID column of the solution table.
			sp.DataKeyField="ID";
			
		}
		#endregion
	}
}
