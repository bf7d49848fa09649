/*
 * Lists the positions returned by Position.GetPrincipalWithNoMember, each shown with its
 * organizational unit's full name and the position name. Page_Load runs the query on every
 * request, postbacks included, turns the collection into a DataTable held in dt, and then binds
 * the grid. BindDataToKDGrid answers the grid's GetDataSource event with that dt, so dt must be
 * filled before DataBind is called.
 */
using System;
using HRMSUIV92.UserControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using System.Data;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// ListPosWithNoMember 的摘要说明。
	/// </summary>
	public class ListPosWithNoMember : KDBasePage
	{
        protected framebase MyBanner1;
        protected KDGrid kdg_table;
        protected DataTable dt;

        #region Web 窗体设计器生成的代码
       
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ListPosWithNoMember));
            this.MyBanner1.text = HRResource.GetResource("查看详细信息", "009019030002");

            // Columns 1 and 2 get localized headers; column 0 is not touched here.
            this.kdg_table.Columns[1].HeaderText = HRResource.GetResource("公司－部门", "009019030003");
            this.kdg_table.Columns[2].HeaderText = HRResource.GetResource("职位", "009019029641");

            // 在此处放置用户代码以初始化页面
            PositionCollection posCollection=Position.GetPrincipalWithNoMember();
            dt=ConstructTableForDisplay(posCollection) ;

            this.kdg_table.DataBind() ;
        }
        private void BindDataToKDGrid(object sender, System.EventArgs e)
        {
            this.kdg_table.DataSource=this.dt ;
        }

        /// <summary>
        /// One row per position, with the OrgUnitFullName and Name values as strings; an empty
        /// collection yields a table with both columns and no rows.
        /// </summary>
        private System.Data.DataTable ConstructTableForDisplay(PositionCollection posCollection)
        {
            DataTable dt=new DataTable("tempTable") ;
            dt.Columns.Add("OrgUnitFullName",typeof(string)) ;
            dt.Columns.Add("position",typeof(string)) ;
            foreach (Position pos in posCollection)
            {
                DataRow row=dt.NewRow();
                row["OrgUnitFullName"]=pos.OrgUnitFullName ;
                row["position"]=pos.Name ;
                dt.Rows.Add(row) ;
            }
            return dt;
        }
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.kdg_table.GetDataSource +=new EventHandler(BindDataToKDGrid) ;
        }

        #endregion
	}
}
