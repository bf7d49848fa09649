/*
 * Hosts the page for maintaining one employee's reserve-talent information. It resolves the
 * employee from emid or from a reserve record id, checks the viewer's range permission, and fills
 * a drop-down whose item values are URLs that the page shows in an iframe through m_IframeSrc.
 * EmpID, m_position, IsDataRightControl and IsFromCEO persist in ViewState across postbacks. Order
 * matters: IsFromCEO is set before HasRight, and HasRight sets strArgs for CreateHumanFile.
 * IsDataRightControl is decided before DDL_Init chooses which table list to load.
 */
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HRUtils;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.InteropServices;
using Kingdee.ERP.HRMS.BusinessFacade;
using WorkflowBF;
using System.Web.SessionState;

using AdminType = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
namespace HrWebUIV92.ReserveManage
{
    public partial class InfoMain : KDBasePage
    {
        protected System.Web.UI.WebControls.DropDownList ddl_info2;
        protected System.Web.UI.WebControls.Label pName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden complexSearchResult;
        protected System.Web.UI.HtmlControls.HtmlInputHidden newEmployeeName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden newEmployeeType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden operateType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden reservedFresh;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        /// <summary>
        /// Loaded only when an employee id was resolved. HasRight and CreateHumanFile read its
        /// Owner.
        /// </summary>
        protected User _user = null;
        /// <summary>
        /// m_emid is the string form of the resolved employee id and is embedded in every iframe
        /// URL.
        /// </summary>
        protected string m_emid, m_sourceType;
        protected HRMSUIV92.UserControls.framebase MyFrame1;
        protected Guid m_tableid;
        protected string m_titleInfo, m_IframeSrc;
        private Guid _reservedID = new Guid();
        /// <summary>
        /// Appended to several iframe URLs. This class never assigns it anything but the empty
        /// string.
        /// </summary>
        private string strIsFromOutOfPosition = "";
        protected string stroutOfPositionType = "false";


        /// <summary>
        /// Stored in ViewState as a Guid. An absent entry reads as Guid.Empty, which Page_Load
        /// treats as no employee.
        /// </summary>
        public Guid EmpID
        {
            get
            {
                if (this.ViewState["EmployeeID"] != null)
                {
                    return new Guid(this.ViewState["EmployeeID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["EmployeeID"] = value;
            }
        }
        /// <summary>
        /// Holds position name text from GetRelayPositionNameByEMID, not an id. Empty when unset.
        /// </summary>
        public string m_position
        {
            get
            {
                if (this.ViewState["m_position"] != null)
                {
                    return this.ViewState["m_position"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["m_position"] = value;
            }

        }

        /// <summary>
        /// Defaults to true when nothing is stored, so data-right filtering is on until Page_Load
        /// decides otherwise.
        /// </summary>
        protected bool IsDataRightControl
        {
            get
            {
                if (this.ViewState["IsDataRightControl"] != null &&
                    this.ViewState["IsDataRightControl"].ToString() != string.Empty)
                {
                    return bool.Parse(this.ViewState["IsDataRightControl"].ToString());
                }

                return true;
            }
            set
            {
                ViewState["IsDataRightControl"] = value;
            }
        }

        /// <summary>
        /// Defaults to false. Page_Load sets it from FromCEO or Args before HasRight reads it.
        /// </summary>
        protected bool IsFromCEO
        {
            get
            {
                if (this.ViewState["IsFromCEO"] != null &&
                    this.ViewState["IsFromCEO"].ToString() != string.Empty)
                {
                    return bool.Parse(this.ViewState["IsFromCEO"].ToString());
                }

                return false;
            }
            set
            {
                ViewState["IsFromCEO"] = value;
            }
        }
        public string m_empName;
        /// <summary>
        /// Set by HasRight and appended to multi-record table URLs in CreateHumanFile.
        /// </summary>
        private string strArgs = "";

        /// <summary>
        /// Page_Init calls InitializeComponent, which wires Page_Load and the control events.
        /// </summary>
        public InfoMain()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(InfoMain));

            MyFrame1.text = HRResource.GetResource("后备人才信息维护", "009019029240");

            m_titleInfo = HRResource.GetResource("员工信息", "009019029239");

            // The raw value is checked with Request, but the stored value comes from
            // Request.Params.
            if (Request["SourceType"] != null && Request["SourceType"].Trim() != string.Empty)
            {
                m_sourceType = Page.Request.Params["SourceType"];
            }
            else
            {
                m_sourceType = string.Empty;
            }

            // Both ids must be well-formed Guid strings, or the constructor throws.
            if (Request["emid"] != null && Request["emid"].Trim() != string.Empty)
            {
                m_emid = Request["emid"].ToString();
                EmpID = new Guid(m_emid);
            }

            // Runs after the emid branch, so a reserve record's employee overrides any emid passed
            // alongside it.
            if (Request["reservid"] != null && Request["reservid"].Trim() != string.Empty)
            {
                _reservedID = new Guid(Request["reservid"].ToString());
                MothballManpower mothballPower = new MothballManpower(_reservedID);
                EmpID = mothballPower.EM_ID;
                m_emid = EmpID.ToString();
            }

            if (EmpID != Guid.Empty)
            {
                m_empName = Employee.GetNameByEmployeeID(EmpID);
                m_position = MothballManpower.GetRelayPositionNameByEMID(EmpID);
                pName.Text = m_position;
            }


            if (Page.Request.Params["TableID"] != null && Page.Request.Params["TableID"].ToString() != string.Empty)
            {
                m_tableid = new Guid(Page.Request.Params["TableID"]);
            }
            else
            {
                m_tableid = Guid.Empty;
            }

            // Without an employee the iframe shows the welcome page, and no permission check or
            // drop-down build happens.
            if ((m_emid == string.Empty) || (m_emid == null))
            {
                m_IframeSrc = "EmpWelcome.aspx";
            }
            else
            {
                // FromCEO takes precedence over Args. bool.Parse accepts only "true" or "false" in
                // any case and throws on other text.
                if (Request["FromCEO"] != null && Request["FromCEO"].ToString() != string.Empty)
                {
                    IsFromCEO = bool.Parse(Request["FromCEO"].ToString());
                }
                else if (Request["Args"] != null && Request["Args"].ToString() != string.Empty)
                {
                    IsFromCEO = bool.Parse(Request["Args"].ToString());
                }

                string username = HttpContext.Current.User.Identity.Name;

                _user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(username);
                // The permission check and list build run only on first load. On postbacks the
                // drop-down keeps its items through view state.
                if (!IsPostBack)
                {
                    if (Page.Request.Params["OperationType"] != null && Page.Request.Params["OperationType"].ToString() != string.Empty)
                    {
                        operateType.Value = Page.Request.Params["OperationType"];
                    }

                    // On denial an alert script is emitted and the method returns before the list
                    // is built, so m_IframeSrc stays unset.
                    if (!HasRight())
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 你没有权限查看此员工！ ", "009019029241") + "');";
                        return;
                    }

                    bool blnSystemUseDataRight = false;

                    DataTable dtbValue = BaseInfo.GetSysParamValue("EmpDataRight");
                    if (dtbValue != null && dtbValue.Rows.Count > 0)
                    {
                        // Data-right filtering applies only when FValue is "1" and the user is not
                        // any kind of system manager.
                        blnSystemUseDataRight = (dtbValue.Rows[0]["FValue"].ToString().ToLower().Trim() == "1") ? true : false;
                    }
                    if (blnSystemUseDataRight && SysManager.GetAdminType(username) == AdminType.None)
                    {
                        //添加数据权限控制
                        IsDataRightControl = true;


                    }
                    else
                    {
                        IsDataRightControl = false;
                    }

                    this.DDL_Init();
                }
            }

        }
        /// <summary>
        /// 检查当前用户是否有权限查看此用户信息
        /// </summary>
        /// <returns></returns>
        private bool HasRight()
        {
            // Returns true when the user's linked employee is the viewed employee, or when the
            // employee's unit code starts with a non-empty permission range. An empty range list
            // gives false. It also sets strArgs as a side effect, which CreateHumanFile needs.
            bool result = true;
            string[] ranges = null;
            string employeeDeptCode = "";
            Guid emid = new Guid(m_emid);

            Employee emp = new Employee(emid);
            employeeDeptCode = emp.OrganizationalUnit.Code;
            // result is still true at this point, so this branch runs when IsFromCEO is true.
            if (IsFromCEO == result)
            {
                ranges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("1d03acae-c2d5-4d4a-b3ed-00ae1e72402c"));
                strArgs = "&Args=true&SourceType=ceosuccessor";
            }
            else
            {
                //权限范围
                ranges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("31c1e18f-021b-45df-ae0b-db9d612139a6"));
                strArgs = "&Args=false&SourceType=successor";
            }
            // This check comes after strArgs is set, so viewing one's own record still gets the
            // right URL arguments.
            if (_user.Owner != null && _user.Owner.ID == emid) return true;

            bool isinRange = false;
            foreach (string range in ranges)
            {
                if (range != null && range != string.Empty && employeeDeptCode.StartsWith(range))
                {
                    isinRange = true;
                    break;
                }
            }

            return isinRange;
        }

        /// <summary>
        /// 初始化ddl
        /// </summary>
        private void DDL_Init()
        {
            // Rebuilds the list, then selects the item whose display text equals the current
            // table's name. Matching is by text, not by id.
            ddl_info2.Items.Clear();

            System.Web.UI.WebControls.ListItem dlt1 = new System.Web.UI.WebControls.ListItem();

            dlt1.Text = HRResource.GetResource("人事档案", "009019029219");

            // Must run before the Table is built below, because CreateHumanFile sets m_tableid to
            // the first listed table when no TableID was passed.
            CreateHumanFile();


            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table humanTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(m_tableid);

            string tabName = "";

            // The critical-incident id gets the same localized caption that CreateHumanFile gives
            // its row, so the text match below finds it.
            tabName = humanTable.Name;

            //转换为语言
            if (m_tableid == new Guid("B35ED66B-0687-46FE-9933-1E85367EE354"))
            {
                //关键事件记录
                tabName = HRResource.GetResource("关键事件记录", "009019029216");
            }

            // If no text matches, m_IframeSrc stays unset and the selection is left unchanged.
            if (ddl_info2.Items.Count > 0)
            {
                for (int ddl_i = 0; ddl_i < ddl_info2.Items.Count; ddl_i++)
                {
                    if (ddl_info2.Items[ddl_i].Text == tabName)
                    {
                        m_IframeSrc = ddl_info2.Items[ddl_i].Value.ToString();
                        ddl_info2.SelectedIndex = ddl_i;
                        break;
                    }
                }
            }
        }

        private void CreateHumanFile()
        {
            DataTable srcdt = new DataTable();
            DataTable dt = null;

            TableFactory tf = new TableFactory();
            Guid categoryID = Guid.Empty;

            categoryID = new Guid("7E3E6B30-4064-45D7-BD2A-A644D01E4781");
            srcdt.Columns.Add(new DataColumn("text", typeof(string)));
            srcdt.Columns.Add(new DataColumn("value", typeof(string)));

            // In data-right mode the tables come from the user's linked employee. With no linked
            // employee dt is null and the list stays empty.
            if (IsDataRightControl)
            {
                dt = _user.Owner != null ? tf.GetReservedRightTables(_user.Owner.ID) : null;
            }
            else
            {
                dt = tf.GetTablesByCategoryID(categoryID);
            }

            // A null or empty table returns early, so not even the critical-incident entry is
            // added.
            if (dt == null || dt.Rows.Count <= 0)
            {
                //没有查到原始数据
                return;
            }

            // Appends a row for the critical-incident page with right type 2. The table must
            // already have these columns.
            DataRow new_dtrow = dt.NewRow();
            Guid keyID = new Guid("B35ED66B-0687-46FE-9933-1E85367EE354");
            new_dtrow["ID"] = keyID;
            new_dtrow["sys_table_name"] = "HM_EM_CriticalIncident";
            new_dtrow["name"] = HRResource.GetResource("关键事件记录", "009019029216");
            new_dtrow["tableid"] = keyID;
            new_dtrow["rightType"] = 2;
            dt.Rows.Add(new_dtrow);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                string name = row["Name"].ToString();
                string sysTableName = row["sys_table_name"].ToString().Trim();
                string tableId = row["ID"].ToString();
                // When no TableID arrived, the first row's id becomes the default table for
                // DDL_Init to select.
                if (m_tableid == Guid.Empty)
                {
                    m_tableid = new Guid(tableId);
                }

                string enableParam = "";
                // DataTable column lookup falls back to a case-insensitive match, so "RightType"
                // finds "rightType". Type "2" enables editing in the target page; any other value
                // disables it.
                if (row["RightType"].ToString() == "2")
                {
                    enableParam = "&Enable=true";
                }
                else
                {
                    enableParam = "&Enable=false";
                }
                DataRow newrow = srcdt.NewRow();
                // Routing by system table name comes first. Other rows route by TableType: 1 goes
                // to the single-record page and 2 to the multi-record page with strArgs. Rows with
                // any other type are skipped.
                if (sysTableName == "HR_CMP_EmployeeCompetency")
                {
                    newrow[0] = name;
                    newrow[1] = "../HumanManage/EmployeeCompetencyList.aspx?Mode=employee&EmployeeID=" + m_emid + "&TableID=" + tableId + "&DisplayAll=True" + enableParam + strIsFromOutOfPosition;
                    srcdt.Rows.Add(newrow);

                }
                else if (sysTableName == "HM_EM_CriticalIncident")
                {
                    //关键事件
                    newrow[0] = name;
                    newrow[1] = "../MyPlan/ReadEmpCriticalIncident.aspx?employeeID=" + m_emid;
                    srcdt.Rows.Add(newrow);
                }
                else
                {
                    if (row["TableType"].ToString() == "1")
                    {
                        newrow[0] = name;
                        newrow[1] = "../SysSetting/EmployeeTableSingletonInput.aspx?EmployeeID=" + m_emid + "&TableID=" + tableId + "&DisplayAll=True" + enableParam + strIsFromOutOfPosition;
                        srcdt.Rows.Add(newrow);
                    }
                    else if (row["TableType"].ToString() == "2")
                    {

                        newrow[0] = name;
                        newrow[1] = "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid + "&TableID=" + tableId + "&DisplayAll=True" + enableParam + strArgs;
                        srcdt.Rows.Add(newrow);
                    }
                }
            }

            // Copies each text/URL pair into a ListItem. Item order follows the source rows, with
            // the critical-incident entry last.
            for (int i = 0; i < srcdt.Rows.Count; i++)
            {
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
                item.Text = srcdt.Rows[i][0].ToString();
                item.Value = srcdt.Rows[i][1].ToString();
                ddl_info2.Items.Add(item);
            }
        }


        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddl_info2.SelectedIndexChanged += new System.EventHandler(this.ddl_info2_SelectedIndexChanged);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Runs on postback after Page_Load, which does not rebuild the list then. It points the
        /// iframe at the URL stored in the selected item.
        /// </summary>
        protected void ddl_info2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < ddl_info2.Items.Count; i++)
            {
                if (ddl_info2.Items[i].Selected)
                {
                    m_IframeSrc = ddl_info2.Items[i].Value.ToString();
                    break;
                }
            }
        }



        /// <summary>
        /// Empties the list and shows Welcome.aspx. Because DDL_Init runs only on first load, the
        /// list stays empty on later postbacks.
        /// </summary>
        protected void lbRefresh_Click(object sender, EventArgs e)
        {
            ddl_info2.Items.Clear();
            m_IframeSrc = "Welcome.aspx";
        }

    }
}
