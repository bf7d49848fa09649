/*
 * Shows a selectable grid of the periods returned by ActualPeriod.List(), with localized column
 * headers and button captions. OnInit attaches the grid's GetDataSource handler and the Load
 * handler before base initialization, and the grid takes its rows only from that handler. On the
 * first request Page_Load sets the headers and binds the grid, and its rows are keyed by their ID
 * column.
 */
namespace HrWebUIV92.Appraisal
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
	using Kingdee.ERP.HRMS.Common;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
	/// <summary>
	/// ActualPeriodSelect 的摘要说明。
	/// </summary>
	public class ActualPeriodSelect : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
		{
            // Runs on every request, postbacks included, before any resource lookup.
            PrepareResources(typeof(ActualPeriodSelect));
			// 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("期间名称","009036040857");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("开始日期","009036039977");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("截止日期","009036040924");

                // Asks the grid to generate a "name" attribute from each row's "name" field, so
                // every row of the data source needs a "name" column.
                dgItemList.RegisteRequireGenerateAttribute("name", "name");

                dgItemList.DataBind();
            }
		}
        #endregion

        #region 绑定数据
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid s = (KDGrid)sender;
            // The period list is fetched again each time the grid asks for data; nothing here
            // caches it.
            s.DataSource = ActualPeriod.List();
            // Set after DataSource; every row needs an "ID" column, or keyed lookups on the grid
            // have nothing to use.
            s.DataKeyField = "ID";
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that the Load handler is attached before
        /// the page raises Load.
        /// </summary>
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
	        this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
		}
		#endregion
	}
}
