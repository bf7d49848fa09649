/*
 * Lists the skill categories of the business group. The first request stores the business group's
 * id in UnitID and binds the grid. It also writes a script line into ltwinload that calls
 * showSkillCategorytoolbar on the parent window. The GetDataSource handler fills the grid only
 * when it has no data source yet, using the SkillCategorys collection of the business group.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;
namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// SkillList 的摘要说明。
    /// </summary>
    public class SkillList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltwinload;

        /// <summary>
        /// The getter calls ToString on the ViewState entry, so reading it before the first request
        /// has stored a value throws NullReferenceException.
        /// </summary>
        protected string UnitID
        {
            get { return this.ViewState["UnitID"].ToString(); }
            set { this.ViewState["UnitID"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
			// 在此处放置用户代码以初始化页面
			base.PrepareResources(typeof(SkillList));
			// Only column 1 gets a localized header, and this happens on every request.
			this.dgItemList.Columns[1].HeaderText=HRResource.GetResource("名称", "009019027872");

            if (!IsPostBack)
            {	
                UnitID = OrganizationalUnit.GetBusinessGroup().ID.ToString();
                dgItemList.DataBind();
				init_ToolBar();
            }
        }


		private void init_ToolBar()
		{
			ltwinload.Text = "parent.showSkillCategorytoolbar();";
		}

        //绑定制定信息
		protected System.Collections.ICollection GetDatasource()
		{
            OrganizationalUnit org = OrganizationalUnit.GetBusinessGroup() ;
            // The cast throws InvalidCastException if the returned unit is not a BusinessGroup.
            BusinessGroup bg = (BusinessGroup)org;
			return bg.SkillCategorys;
		}

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dgItemList = (KDGrid)sender;
            // An already assigned data source is kept, so GetDatasource runs only while the grid
            // has none.
            if (dgItemList.DataSource == null)
            {
                dgItemList.DataSource = GetDatasource();
                dgItemList.DataKeyField = "ID";
            }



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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }
}
