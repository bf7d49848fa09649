/*
 * Lists formulas as selectable rules in a grid, with the banner and column headers localized on
 * every request. Each Page_Load rebinds the grid, which raises GetDataSource. The handler then
 * loads the list through GetDate and keys the rows by ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
    using Kingdee.ERP.HRMS.WebUI;
	public class AttendanceRuleSelectList : Kingdee.HR.Base.KDBasePage
	{

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			this.GetDate();
		}

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Cleared on every request, postbacks included, so only script set during this request
            // is rendered.
            this.ltscript.Text = ""; 
            this.PrepareResources(typeof(AttendanceRuleSelectList));
            this.MyBanner1.text = HRResource.GetResource( "考勤规则" , "009019032991");            
            InitGrid();
            this.dgItemList.DataBind();
        }

        private void InitGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("名称","009019027872");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("备注","009019031159");
        }

        private void GetDate()
        {
            // The list is passed straight to the grid, and DataKeyField names ID as the property
            // each row is keyed by.
            ArrayList list = Formula.List(70);
            this.dgItemList.DataSource = list;
            this.dgItemList.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the GetDataSource and Load handlers are
        /// attached before either event fires.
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            btnSure.Text = HRResource.GetResource("确定","009019027594");
            btnCancel.Text = HRResource.GetResource("取消","009019027595");
        }
        #endregion

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        	
	}
}
