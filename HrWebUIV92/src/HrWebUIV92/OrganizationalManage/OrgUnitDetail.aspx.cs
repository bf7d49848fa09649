/*
 * Lists the positions of one organizational unit, given by the unitID query string, in a KDGrid
 * keyed by ID. Page_Load localizes the column headers on every request. On first load it then runs
 * a license check and binds the grid. Binding raises GetDataSource, whose handler loads the unit
 * and hands its Positions collection to the grid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// OrgUnitDetail 的摘要说明。
    /// </summary>
    public class OrgUnitDetail : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected string orgUnitID;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(OrgUnitDetail));
            // 在此处放置用户代码以初始化页面
            IniGrid();
            orgUnitID = Request.QueryString["unitID"];
            if (!IsPostBack)
            {
                try
                {
                    // The check runs before binding, so a failed check shows the error page
                    // instead of any data.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                // DataBind raises KDGrid1_GetDataSource, which needs orgUnitID, so the query
                // string must be read before this call.
                KDGrid1.DataBind();
            }
        }

        private void IniGrid()
        {
            KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位名称", "009019029003");
            KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元名称", "009019029727");
            KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("编制", "009019030248");
            KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("现有人数", "009019030249");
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 获取Grid的数据源
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDataSource();
            grid.DataKeyField = "ID";
        }
        /// <summary>
        /// 取组织单元下职位的数据集合
        /// </summary>
        /// <returns></returns>
        private ICollection GetDataSource()
        {
            // Throws if unitID is missing or not a GUID.
            Guid ouid = new Guid(orgUnitID);
            OrganizationalUnit ousobj = OrganizationalUnit.GetOrganizationalUnit(ouid);
            PositionCollection empobj = ousobj.Positions;
            return empobj;
        }
    }
}
