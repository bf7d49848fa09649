/*
 * Shows which information tables one employee may query or modify. The employee comes either
 * directly from the emid query value or as the owner of the user given by userid. Page_Load
 * resolves that employee, fills the name, unit and position controls, and stores the ID in view
 * state. It then binds dgItemList, whose GetDataSource handler loads the rights through
 * TableRight. The employee ID is also written into a client script variable.
 */
namespace HrWebUIV92.SysManage
{
    using Kingdee.ERP.HRMS;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.KDHRWebControls;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebControls;
    using Kingdee.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DropDownList = System.Web.UI.WebControls.DropDownList;

    public class PersonalDataRightList : KDBasePage
    {
        protected KDGrid dgItemList;
        protected Literal ltscript;
        /// <summary>
        /// Holds the table from the last successful GetEmployeeDataRight call; failed or empty
        /// lookups leave it unchanged.
        /// </summary>
        private DataTable _tableList;
        protected TextBox txtEmName;
        protected DropDownList ddlPosition;
        protected TextBox txtUnitName;
        private Employee emp;

        /// <summary>
        /// Supplies the rights table on demand. DataKeyField "ID" keys each grid row by the table's
        /// ID column.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = this.GetEmployeeDataRight();
            grid.DataKeyField = "ID";
        }

        /// <summary>
        /// Returns an empty table when no employee is known or when loading throws. Any exception
        /// is swallowed here, so the grid binds zero rows and the page still renders.
        /// </summary>
        private DataTable GetEmployeeDataRight()
        {
            try
            {
                if (this.EmployeeID != Guid.Empty)
                {
                    TableRight right = new TableRight(this.EmployeeID);
                    this._tableList = right.GetEmployeeRightTables();
                    return this._tableList;
                }
                return new DataTable();
            }
            catch
            {
                return new DataTable();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Captions columns 1 to 4; column 0 keeps the header from the markup.
        /// </summary>
        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("信息表类别", "009019028345");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("信息表名称", "009019028346");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("查询权", "009019027893");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("修改权", "009019027894");
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Lists the primary position first and keeps its ID in m_positionID. Part-time positions
        /// follow, and each item's value is the position ID as text.
        /// </summary>
        private void Init_Position(Employee emp)
        {
            this.txtEmName.Text = emp.Name;
            Position primaryPosition = emp.PrimaryPosition;
            this.m_positionID = primaryPosition.ID;
            this.txtUnitName.Text = primaryPosition.OrgUnitFullName;
            this.txtUnitName.ToolTip = primaryPosition.OrgUnitFullName;
            this.ddlPosition.Items.Clear();
            this.ddlPosition.Items.Add(new ListItem(primaryPosition.Name + HRResource.GetResource("(任职)", @"009019028351"), this.m_positionID.ToString()));
            PositionCollection partTimePositions = emp.PartTimePositions;
            foreach (Position position in partTimePositions)
            {
                this.ddlPosition.Items.Add(new ListItem(position.Name + HRResource.GetResource("(兼职)", @"009019028352"), position.ID.ToString()));
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(PersonalDataRightList));
            // emid takes precedence over userid. A value that is not a valid GUID makes the Guid
            // constructor throw a FormatException.
            if ((base.Request.QueryString["emid"] != null) && (base.Request.QueryString["emid"] != string.Empty))
            {
                Guid empID = new Guid(base.Request.QueryString["emid"]);
                this.EmployeeID = empID;
                this.emp = new Employee(empID);
                if (this.emp != null)
                {
                    this.Init_Position(this.emp);
                }
            }
            else if ((base.Request["userid"] != null) && (base.Request["userid"] != string.Empty))
            {
                User user = UserFactory.Instance.GetUser(new Guid(base.Request["userid"]));
                this.emp = user.Owner;
                if (this.emp != null)
                {
                    this.EmployeeID = this.emp.ID;
                    this.Init_Position(this.emp);
                }
            }
            // The range code is derived from the logged-in user's name on every request.
            this.RangeCode = SysManager.GetUnitCode(HttpContext.Current.User.Identity.Name);
            // Emits a JavaScript statement declaring EmployeeFID. When neither parameter resolves
            // an employee, it uses the value already in view state, or the default from
            // EmployeeID.
            this.ltscript.Text = "var EmployeeFID = \"" + EmployeeID.ToString() + "\"";
            this.InitialGrid();
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Kept in view state so a postback without the query string still knows the employee.
        /// Returns Guid.Empty when the value was never set.
        /// </summary>
        protected Guid EmployeeID
        {
            get
            {
                if (this.ViewState["EmployeeID"] == null)
                {
                    return Guid.Empty;
                }
                return new Guid(this.ViewState["EmployeeID"].ToString());
            }
            set
            {
                this.ViewState["EmployeeID"] = value;
            }
        }

        protected Guid m_positionID
        {
            get
            {
                if (this.ViewState["PositionID"] == null)
                {
                    return Guid.Empty;
                }
                return new Guid(this.ViewState["PositionID"].ToString());
            }
            set
            {
                this.ViewState["PositionID"] = value;
            }
        }

        /// <summary>
        /// Falls back to the literal "KD01" when no code has been stored.
        /// </summary>
        protected string RangeCode
        {
            get
            {
                if (this.ViewState["RangeCode"] == null)
                {
                    return "KD01";
                }
                return this.ViewState["RangeCode"].ToString();
            }
            set
            {
                this.ViewState["RangeCode"] = value;
            }
        }
    }
}
