/*
 * Competency picker page whose grid lists either every competency, when type=root, or the
 * competencies of the category named by categoryId. The grid asks for its rows through its
 * GetDataSource event, which dgItemList_GetDataSource answers from GetDatasource and keys by ID.
 * Column headers are translated and the grid is bound only on the first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeManage;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// CompetencySelect 的摘要说明。
	/// </summary>
    public class CompetencySelect : Kingdee.HR.Base.KDBasePage
	{
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbDrop;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HtmlInputHidden hdErrorMsg;
        protected HtmlInputHidden hdSelectedIds;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(CompetencySelect));

            // Cleared on every request so that script text kept in view state from an earlier
            // response is not emitted again.
            ltscript.Text = ""; 
            if (!IsPostBack)
            {
                InitialGrid();            
                // Registers the Content field to be rendered as a "content" attribute; this is
                // done before DataBind.
                dgItemList.RegisteRequireGenerateAttribute("content", "Content");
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

            //获取资源
            this.imgBtnSure.Text = HRResource.GetResource("确定","009039044261");
            this.imgBtnCancel.Text = HRResource.GetResource("取消","009039044262");
		}
		#endregion

        private void InitialGrid()
        {
            // Only columns 1 to 3 get translated headers; column 0 keeps the text it has in the
            // markup.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("指标类型","009039047994");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标编号","009039047995");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("素质指标","009039047996");
        }
        /// <summary>
        /// type=root takes priority over categoryId. With neither, an empty table with no columns
        /// is returned. Otherwise the category is loaded by its Guid, and its Code selects the
        /// competencies.
        /// </summary>
        protected DataTable GetDatasource()
        {
            DataTable dt;
            if (Request["type"] == "root")
            {
                dt = Competency.GetAllList();
                return dt;
            }

            if (Request["categoryId"] == null || Request["categoryId"] == string.Empty)
                return new DataTable();
            Guid categoryId = new Guid(Request["categoryId"]);
            CompetencyCategory category = new CompetencyCategory(categoryId);
            dt = Competency.List(category.Code);

            return dt;
        }

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
           KDGrid dg=(KDGrid)sender;
            dg.DataSource = GetDatasource();
            // ID is the key used for the rows the user selects in the grid.
            dg.DataKeyField = "ID";
        }
	}
}
