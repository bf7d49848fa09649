/*
 * Shows a grid of human-resource plans returned by Position.GetNoPassHrPlan, one row per position
 * keyed by PositionID. On the first request Page_Load localizes three column headers and binds the
 * grid, and the GetDataSource handler wired in InitializeComponent supplies the table. The three
 * protected Get helpers each take a row item and return an empty string unless it is a
 * DataRowView. Otherwise they turn the row into display text: the unit's path, the unit
 * principal's name, or a localized approval status.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls;

namespace HrWebUIV92.OrganizationalManage
{
    public class PositionPlan_NoPass : KDBasePage
    {
        protected KDGrid KDGrid1;
        protected framebase MyBanner1;
        /// <summary>
        /// Table of all organizational units, reloaded on every GetOrgUnitName call and used only
        /// there to look up ancestor units by code.
        /// </summary>
        private DataTable _dt;
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PositionPlan_NoPass));
            MyBanner1.text = HRResource.GetResource("未通过的人力规划", "009019030624");
            // The columns are set up and bound only on the first request, while the banner text
            // above is reset on every request.
            if (!IsPostBack)
            {
                InitialGrid();
                KDGrid1.DataBind();
            }
        }
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid kdg = (KDGrid)sender;
            kdg.DataSource = GetDatasource();
            // PositionID is the key field because every helper below rebuilds a Position from that
            // column.
            kdg.DataKeyField = "PositionID";
        }

        private void InitialGrid()
        {
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009019027990");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("组织负责人", "009019030626");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("审批状态", "009019030627");
        }

        protected DataTable GetDatasource()
        {
            return Position.GetNoPassHrPlan();
        }

        protected string GetOrgUnitName(object item)
        {
            _dt = OrganizationalUnit.GetAllUnitInfo();
            DataRowView drv = item as DataRowView;
            if (drv == null)
            {
                return "";
            }
            Guid key = new Guid(drv["PositionID"].ToString());
            Position position = new Position(key);
            OrganizationalUnit org = position.OrganizationalUnit;
            string strUnitCode = org.Code;
            string parentOrgFullName = org.Name;

            // Walks up the code hierarchy by dropping the last five characters on each pass and
            // prepending the name of any unit whose Code matches, stopping once four or fewer
            // characters remain. For a code such as 0001.0002.0003 the passes look up 0001.0002
            // and then 0001, giving Name(0001)-->Name(0001.0002)-->own name. A prefix with no
            // matching row is skipped.
            while (strUnitCode.Length > 4)
            {
                strUnitCode = strUnitCode.Remove(strUnitCode.Length - 5, 5);
                string w = "Code = '" + strUnitCode + "'";
                DataRow[] result = _dt.Select(w);

                if (result.Length > 0)
                {
                    parentOrgFullName = result[0]["Name"] + "-->" + parentOrgFullName;
                }
            }
            return parentOrgFullName;
        }

        protected string GetUnitPrincipalName(object item)
        {
            DataRowView drv = item as DataRowView;
            if (drv == null)
            {
                return "";
            }
            Guid key = new Guid(drv["PositionID"].ToString());
            Position position = new Position(key);
            // A unit without a principal yields an empty cell instead of dereferencing null.
            if (position.OrganizationalUnit.Principal == null)
            {
                return "";
            }
            return position.OrganizationalUnit.Principal.Name;
        }

        protected string GetHrPlanCheckStatus( object item )
        {
            DataRowView drv=item as DataRowView;
            if(drv==null)
            {
                return "";
            }
            // The value is trimmed so padded values still match, and any value outside 0 to 3
            // falls to the default text.
            switch (drv["CheckStatus"].ToString().Trim())
	        {
                case "0":
                    return HRResource.GetResource("未提交", "009019030628");
                case "1":
                    return HRResource.GetResource("审批中", "009019030629");
                case "2":
                    return HRResource.GetResource("审批通过", "009019030630");
                case "3":
                    return HRResource.GetResource("审批未通过", "009019030631");
	            default:
                    return HRResource.GetResource("未通过", "009019030632");
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // Wiring the Load and GetDataSource handlers here, before base.OnInit, attaches them
            // before those events can fire.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
