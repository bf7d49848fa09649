/*
 * Lists the job categories of one organizational unit in a grid. The unit's GUID arrives in the
 * OrgUnitID query string on the first request and is kept in view state, so postbacks reuse it
 * without the query string. The grid does not receive its data directly: when it needs rows it
 * raises GetDataSource, and the handler asks GetDatasource for the unit's category collection and
 * sets ID as the key field. Page_Load only localizes the banner and the name column header, then
 * calls DataBind on the first request.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// JobCategoryList 的摘要说明。
    /// </summary>
    public partial class JobCategoryList : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region 组织单元ID


        /// <summary>
        /// Returns Guid.Empty when nothing has been stored yet, for example before Page_Load has
        /// read the query string.
        /// </summary>
        protected Guid OrgUnitID
        {
            get
            {
                if (this.ViewState["OrgUnitID"] != null)
                    return (Guid)this.ViewState["OrgUnitID"];
                return Guid.Empty;
            }
            set
            {
                this.ViewState["OrgUnitID"] = value;
            }
        }
        #endregion
        #region 页面装载
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(JobCategoryList));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型", "009019029700");
            if (!IsPostBack)
            {
                // A missing or empty OrgUnitID stops the page with an exception. A value that is
                // not a GUID makes the Guid constructor throw a FormatException.
                if (Request.QueryString["OrgUnitID"] != null && Request.QueryString["OrgUnitID"] != "")
                    OrgUnitID = new Guid(Request.QueryString["OrgUnitID"]);
                else
                    throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("OrgUnitID 组织单元编号为空！", "009019029902"));
                IniDataGrid();
                this.dgItemList.DataBind();
            }

        }
        #endregion
        #region 初始化
        private void IniDataGrid()
        {
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("名称", "009019027872");

        }
        #endregion
        #region 取数据



        protected System.Collections.ICollection GetDatasource()
        {
            JobCategoryCollection jobcats;

            OrganizationalUnit oUnit = OrganizationalUnit.GetOrganizationalUnit(OrgUnitID);
            // Only a business group is handled separately. Every other category is cast to
            // Company, so the unit must be one of these two kinds or the cast throws
            // InvalidCastException.
            if (oUnit.Category == OrganizationalUnitCategory.BusinessGroup)
            {
                BusinessGroup bunit = (BusinessGroup)oUnit;
                jobcats = bunit.JobCategorys;
            }
            else
            {
                Company cunit = (Company)oUnit;
                jobcats = cunit.JobCategorys;
            }

            return jobcats;
        }


        /// <summary>
        /// The grid calls this whenever it binds. DataKeyField ID makes each row's key the
        /// category's ID.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            dg.DataSource = GetDatasource();
            dg.DataKeyField = "ID";

        }

        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load and GetDataSource handlers before base.OnInit
        /// runs, so they are in place when those events fire.
        /// </summary>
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
