/*
 * Lists the detail schemes in a sortable grid. The first load sets the column headers, enables
 * auto-sort and binds. The grid raises GetDataSource, and dgItemList_GetDataSource answers it with
 * the scheme table keyed by FID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.AppraisalBase
{
	/// <summary>
	/// ObjectiveEvaluateList 的摘要说明。
	/// </summary>
	public class ObjectiveEvaluateList : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected HtmlInputHidden hdSchemeID;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ObjectiveEvaluateList));
			if(!IsPostBack)
			{
				InitialGrid();
				dgItemList.AutoSort =true;
				dgItemList.DataBind();
			}
		}

        private void InitialGrid()
        {
            // Only columns 1 to 4 get headers here; column 0 is left as declared in the markup.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("编号", "009036040715");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("方案名称", "009036040716");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("状态", "009036040717");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("备注", "009036040087");

        }

		protected DataTable GetDatasource()
		{
			APConfigureItemScheme schema = new APConfigureItemScheme();
			return schema.GetDetailSchemeList();
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			DataTable dt = GetDatasource();
			// Sort expressions are set only when rows exist; the data source and key field are set
			// either way.
			if(dt != null && dt.Rows.Count > 0)
			{
				this.dgItemList.Columns[1].SortExpression = "FCode";
				this.dgItemList.Columns[2].SortExpression = "FName";
				this.dgItemList.Columns[3].SortExpression = "FStatus";
				this.dgItemList.Columns[4].SortExpression = "FRemark";
			}
			this.dgItemList.DataSource = dt;
			this.dgItemList.DataKeyField = "FID";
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
			this.dgItemList.GetDataSource+=new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
