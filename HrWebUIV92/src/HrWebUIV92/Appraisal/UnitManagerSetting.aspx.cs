/*
 * Lists the employees who hold the principal positions of one organizational unit, whose ID
 * arrives in the "performerid" query string. On the first request Page_Load sets localized column
 * headers, stores that ID in view state and binds the grid. The grid's GetDataSource handler fills
 * it from GetDatasource. Keeping the ID in view state lets later postbacks rebuild the same list
 * without the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Solution = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    public class UnitManagerSetting : KDBasePage
    {
        protected KDGrid dgItemList;
        protected HtmlInputHidden hdSelectItemIds;
        protected LinkButton lbSelect;
        protected Literal ltscript;

        /// <summary>
        /// Falls back to Guid.Empty when no ID has been stored, so reads made before the query
        /// string is parsed do not throw.
        /// </summary>
        protected Guid PerformerID
        {
            get
            {
                if (this.ViewState["PerformerId"] != null)
                {
                    return new Guid(this.ViewState["PerformerId"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["PerformerId"] = value;
            }

        }

        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("职位", "009036039567");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("人员列表", "009036043698");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(UnitManagerSetting));
            // Literal keeps its Text in view state by default, so emptying it on every request
            // stops script written in one response from being sent again after the next postback.
            ltscript.Text = "";
            

            if (!IsPostBack)
            {
                InitialGrid();

                // Only a non-empty value is parsed. A value that is not a GUID makes the Guid
                // constructor throw FormatException.
                if (Request["performerid"] != null && Request["performerid"] != string.Empty)
                {
                    PerformerID = new Guid(Request["performerid"]);
                }

                dgItemList.DataBind();
            }
            
        }

        /// <summary>
        /// Builds one row per owner of each principal position. For example, two principal
        /// positions with two owners each give four rows. An employee who owns several such
        /// positions appears once per position, so EM_ID values can repeat.
        /// </summary>
        protected DataTable GetDatasource()
        {
            OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(PerformerID);

            PositionCollection principalPositions = ou.PrincipalPositions;
            DataTable dt = new DataTable();
            dt.Columns.Add("EM_ID");
            dt.Columns.Add("Position");
            dt.Columns.Add("Name");

            // A unit with no principal positions yields an empty table that still has the three
            // columns.
            if (principalPositions != null)
            {
                foreach (Position p in principalPositions)
                {
                    EmployeeCollection owners = p.Owners;
                    foreach (Employee e in owners)
                    {
                        dt.Rows.Add(e.ID.ToString(), p.FullName, e.Name);
                    }
                }
            }

            return dt;
        }
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // Row keys are the employee IDs, stored as strings in the EM_ID column.
            dgItemList.DataKeyField = "EM_ID";
        }

        #region Web 窗体设计器生成的代码

        protected EmployeeCollection _excludeEmployees;
        protected Solution solution;

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and GetDataSource handlers are
        /// attached before those events can fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //CODEGEN: 该调用是 Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);

        }
        #region 设计器生成的代码
		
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
        #endregion
    }
}
