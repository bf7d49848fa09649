/*
 * Code-behind for a page that lists frameworks in a KDGrid. Page_Load gives columns 1 to 3
 * localized titles and binds only on the first request. The grid obtains its rows through its
 * GetDataSource event, whose handler supplies Framework.List() keyed by ID and hides the index
 * column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base; 

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// FrameworkList 的摘要说明。
    /// </summary>
	public class FrameworkList : KDBasePage
	{
		protected KDGrid dgItemList;
        public FrameworkList()
        {
            // Handlers are attached during Page.Init through this constructor hook, so they are in
            // place before Load.
            Page.Init += new EventHandler(Page_Init);
        }
        private void Page_Init(object sender, EventArgs e)
        {//重写页面INIT事件
            InitializeComponent();
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(FrameworkList));
            // Column 0 keeps its own header.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("序号","009019027994");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("架构名称","009019029778");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("是否内置","009019029779");
            if (!IsPostBack) { this.dgItemList.DataBind(); }
		}

        
        protected ICollection GetDatasource()
        {
            // The list is cast to ICollection, so a result that does not implement it throws
            // InvalidCastException.
            ICollection ds = (ICollection)Framework.List();
            return ds;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            ICollection ds;
            KDGrid dglist = (KDGrid)sender;
            dglist.DisplayIndexColumn = false;
            ds = (ICollection)this.GetDatasource();
            dglist.DataSource = ds;
            dglist.DataKeyField = "ID";
        }
        #region Web 窗体设计器生成的代码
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
