/*
 * Shows objective categories in a grid, limited to what the current user's permission codes allow.
 * On the first request, Page_Load sets the texts of grid columns 1 and 2 and binds the grid. The
 * grid gets its rows through its GetDataSource event, which InitializeComponent connects to
 * dgItemList_GetDataSource.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	///		ObjectiveCategoryList 的摘要说明。
	/// </summary>
	public class ObjectiveCategoryList : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ObjectiveCategoryList));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标类型", "009036041021");
			// Header texts and binding happen only on the first request; postbacks skip this step.
			if (!IsPostBack) 
			{
                this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标类型名称", "009036042495");
                this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属公司", "009036042496");
				this.dgItemList.DataBind();
			}
		}
        // 取得目标分类
        protected ArrayList GetDatasource()
        {
            // Permission codes for a fixed permission Guid are handed to the facade call, which
            // returns the categories allowed for those codes.
            string[] userPermissionRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1"));
            return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveCategory.GetObjectiveCategoryListByHr(userPermissionRanges);
        }
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = this.GetDatasource();
            // The ID field serves as the key of each grid row.
            grid.DataKeyField = "ID";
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
        }
        #endregion
    }
}
