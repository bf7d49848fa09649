/*
 * Lists the competencies attached to one position, given by the positionId query value, and
 * deletes selected entries. On first load it fills the header with the position name and the full
 * name of its unit, binds the position's owners into Datalist1, titles the grid columns and binds
 * the grid. The grid requests rows through its GetDataSource event, which reloads
 * PositionCompetency.List for the same position. Every DataBind therefore reads fresh data,
 * including the one after a delete. lbDrop_Click takes comma-separated ids from the hidden field
 * hdSelectedIds and deletes each one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Common;
using HumanSystem = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// 职位的素质列表页面。
	/// </summary>
	public class PositionCompetencyList : KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.DataList Datalist1;
        protected System.Web.UI.WebControls.LinkButton lbDrop;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HtmlInputHidden hdErrorMsg;
        protected HtmlInputHidden hdSelectedIds;
        protected Label lbname;
        protected TextBox txtUnit; 
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(PositionCompetencyList));
			// Cleared on every request so that script left from an earlier response is not emitted
			// again.
			ltscript.Text = "";
            //初始化硬信息    
		    if(!IsPostBack)   
            { 
                //获得职位信息
                HumanSystem.Position pos = new HumanSystem.Position(new Guid(Request["positionId"]));
                //初始化头表信息
                lbname.Text = pos.Name;
                HumanSystem.OrganizationalUnit unit = pos.OrganizationalUnit;
                txtUnit.Text = unit.FullName;

                //职务
                Datalist1.DataSource = pos.Owners;
                Datalist1.DataKeyField = "ID";
                Datalist1.DataBind();

				InitialGrid();
                //必填信息
                this.dgItemList.RegisteRequireGenerateAttribute("Content", "Content");
                this.dgItemList.RegisteRequireGenerateAttribute("CompetencyID", "CompetencyID");
                dgItemList.DataBind();
            }
        }

		/// <summary>
		/// Titles columns 1 to 7 and leaves column 0 untitled. The indexes must follow the grid's
		/// declared column order.
		/// </summary>
		private void InitialGrid()
		{
			//初始化所有列
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("素质指标类型", "009039048061");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("素质指标编号", "009039048191");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("素质指标", "009039047996");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("素质指标级别", "009039048087");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("级别说明", "009039048233");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("级别备注", "009039048088");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("重要性", "009039048207");
        }
        protected System.Data.DataTable GetDatasource()
        {
            //获得职位id
            Guid id = new Guid(Request["positionId"]);
            return PositionCompetency.List(id);
        }    


        /// <summary>
        /// Runs whenever the grid needs rows, so the list is read from PositionCompetency.List on
        /// each bind.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid innerDG = (KDGrid)sender;
            innerDG.DataSource = GetDatasource();
            innerDG.DataKeyField = "ID";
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
			this.lbDrop.Click+=new System.EventHandler(lbDrop_Click);
            this.dgItemList.GetDataSource+=new System.EventHandler(dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Deletes one PositionCompetency per id, then rebinds so the removed rows leave the grid.
        /// </summary>
        private void lbDrop_Click(object sender, EventArgs e)
        {
            string ids = hdSelectedIds.Value;
            // An empty hidden field splits into one empty string, which new Guid cannot parse, so
            // at least one id is expected here.
            foreach (string currentId in ids.Split(','))
            {
                PositionCompetency model = new PositionCompetency(new Guid(currentId));
                model.Delete();
            }
            dgItemList.DataBind();
        }
	}
}
