/*
 * Two code-behind pages built on KDBasePage. PositionDeputySetting, on its first load, seeds the
 * hidden begin and end date fields with today's short date. It also fills the position drop-down
 * from Position.GetEnabledPositions for the current employee. The validator message and button
 * captions come from HRResource lookups. OrgUnitSearch only prepares resources and sets its two
 * button captions. In both classes OnInit calls InitializeComponent, which wires the Load handler
 * and sets captions before the page raises Load.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    ///	PositionDeputySetting 的摘要说明。
    /// </summary>
	public class PositionDeputySetting : KDBasePage
    {		
		#region Web 窗体设计器生成的代码
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected DropDownList ddlDeputyPosition;
		protected System.Web.UI.WebControls.TextBox txtDeputy;
		//代理开始日期
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
		//未输入代理人时提示
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdemid;
		#endregion
        /// <summary>
        /// 职位代理设置的动作。
        /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources( typeof( PositionDeputySetting ) );
            // Set on every request, postbacks included, because it sits outside the IsPostBack
            // check.
            this.RequiredFieldValidator1.Text = HRResource.GetResource("代理人不可以为空！", "009019030369");  //代理人不可以为空！
            
			if(!Page.IsPostBack)
			{
				// Dates are seeded only on the first request; on postbacks the hidden fields keep
				// whatever the browser posted. ToShortDateString follows the current culture, so
				// the stored format varies with it.
				hdBeginDate.Value=System.DateTime.Now.ToShortDateString();
				hdEndDate.Value=System.DateTime.Now.ToShortDateString();
                Init_DDL();//初始化职位下拉菜单
			}
        }
        /// <summary>
        /// 初始化职位下拉菜单
        /// </summary>
        private void Init_DDL()
        {
            // Each row becomes one item with the Name column as text and the ID column as value;
            // an empty table leaves the list empty. Items are appended without clearing, which is
            // why this runs only inside the first-load branch.
            DataTable dt = Position.GetEnabledPositions(WebUtils.CurrentEmployee.ID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ddlDeputyPosition.Items.Add(new ListItem(dt.Rows[i]["Name"].ToString(), dt.Rows[i]["ID"].ToString()));
            }
        }

		#region Web 窗体设计器生成的代码
        /// <summary>
        /// OnInit
        /// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler and button captions
			// are in place before the page raises Load.
			base.OnInit(e);
		}
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
		    this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");				
		}
		
		#endregion

		#region 确定

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
        }
        private void Window_Close()
		{     
		}
        #endregion
    }

    /// <summary>
    ///	OrgUnitSearch 的摘要说明。
    /// </summary>
	public class OrgUnitSearch : KDBasePage
    {
        #region Web 窗体设计器生成的代码

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox tbOrgUnit;

        #endregion
        /// <summary>
        /// 初始化页面
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources( typeof( OrgUnitSearch ) );
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// OnInit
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");

        }
        #endregion


    }
}
