/*
 * Read-only detail view of the organisational unit named by the unitID query value. On first load
 * it fills labels with the unit's properties, totals and superior. It binds lists of the unit's
 * lower units of category Corporation and Department. It also binds the unit's principal
 * positions, limited to the current user's permission ranges. Homepage, CompanyName and CompanyID
 * are kept in ViewState so they are still available on postbacks, while m_unit is not.
 * GetEmpByPositionId formats the holders of one principal position as links to a client-side
 * employeedetail function.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebControls  ;

using Kingdee.ERP.HRMS.BusinessFacade;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for OrgUnitDetailInfo.
    /// </summary>
    public partial  class OrgUnitDetailInfo : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Label lbname;
        protected System.Web.UI.WebControls.Label lbCorp;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.Label lbdeptcnt;
        protected System.Web.UI.WebControls.DataList dldept;
        protected System.Web.UI.WebControls.DataList dlcompany;

        protected System.Web.UI.WebControls.Label lbcompanycnt;
        protected System.Web.UI.WebControls.Label lbcreatetime;

        /// <summary>
        /// 当前组织的主页属性
        /// </summary>
        protected string Homepage
        {
            // Empty string until first load assigns it.
            get
            {
                if (ViewState["Homepage"] != null)
                {
                    return ViewState["Homepage"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["Homepage"] = value;
            }
        }
        /// <summary>
        /// 当期组织名称属性
        /// </summary>
        protected string CompanyName
        {
            // Empty string until first load assigns it.
            get
            {
                if (ViewState["CompanyName"] != null)
                {
                    return ViewState["CompanyName"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["CompanyName"] = value;
            }
        }
        /// <summary>
        /// Holds the raw unitID text and, unlike m_unit, survives postbacks.
        /// </summary>
        protected string CompanyID
        {
            get
            {
                if (ViewState["CompanyID"] != null)
                {
                    return ViewState["CompanyID"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["CompanyID"] = value;
            }
        }
        /// <summary>
        /// Assigned only on first load; a postback leaves it as Guid.Empty.
        /// </summary>
        protected System.Guid m_unit;
        protected System.Web.UI.WebControls.Label lbSelfCode;

        protected System.Web.UI.WebControls.Label lbUnitLevel;
        protected System.Web.UI.WebControls.Label lbTrade;
        protected System.Web.UI.WebControls.Label lbEconomyCategory;
        protected System.Web.UI.WebControls.Label lbTel;
        protected System.Web.UI.WebControls.Label lbFax;
        protected System.Web.UI.WebControls.Label lbaddress;

        protected System.Web.UI.WebControls.Label lbPostCode;
        protected System.Web.UI.WebControls.Label lbEmail;

        protected System.Web.UI.WebControls.Literal ltscript;

        #region web Controls
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl singletonview;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiViewerControl MultiViewerControl;

        #endregion web Controls
        protected System.Web.UI.WebControls.Label lbUnitCode;
        protected System.Web.UI.WebControls.Label superiorOrg;
        protected System.Web.UI.WebControls.Label lballcompany;
        protected System.Web.UI.WebControls.Label lbdepartment;
        protected System.Web.UI.WebControls.Label lbposition;
        protected System.Web.UI.WebControls.Label lbemployee;

        #region 窗口传输层
        /// <summary>
        /// Read from the query string on every request, postbacks included.
        /// </summary>
        protected string type;
        #endregion
        public string tagName = "";

        protected System.Web.UI.WebControls.DataList dlUnitPrincipal;
        #region DoDataSourceChange
        /// <summary>
        /// DoDataSourceChange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoDataSourceChange(object sender, System.EventArgs e)
        {
            Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl control = (Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl)sender;
        }
        #endregion

        #region Page_Load
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(OrgUnitDetailInfo));

            // ToString on a missing value throws, so the type parameter is required on every
            // request.
            type = Request.QueryString["type"].ToString();
            if (!IsPostBack)
            {
                #region 获取组织信息
                // unitID must be a GUID string; a missing or malformed value throws here.
                m_unit = new Guid(Request.QueryString["unitID"]);
                CompanyID = Request.QueryString["unitID"];
                Company com = new Company(m_unit);
                //得到当前用户具有组织结构管理的管理范围
                string[] rangeList = null;
                // Ranges granted to the current user for a fixed permission GUID; they limit which
                // principal positions are returned below.
                rangeList = WebUtils.GetUserPermissionRanges(new Guid("AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC"));


                Homepage = com.Homepage;
                lbcreatetime.Text = com.CreateTime.ToShortDateString();
                lbCorp.Text = com.Corporator;
                CompanyName = com.Name;
                lbname.Text = com.Name;
                lbname.Text = com.Name;
                lbaddress.Text = com.Address;
                lbEmail.Text = com.Email;
                lbFax.Text = com.Fax;
                lbPostCode.Text = com.PostCode;
                lbSelfCode.Text = com.SelfCode;
                lbTel.Text = com.Telephone;
                txtDesc.Text = com.Description;
                lbUnitCode.Text = com.K3UnitCode;



                // Lookups that return null leave their label empty instead of failing.
                OrgUnitEconomyCategory tempEco = OrgUnitEconomyCategory.GetOrgUnitEconomyCategory(com.EconomyCategoryID);
                if (tempEco != null)
                {
                    lbEconomyCategory.Text = tempEco.Name;
                }
                else
                {
                    lbEconomyCategory.Text = "";
                }



                OrgUnitTrade tempTrade = OrgUnitTrade.GetOrgUnitTrade(com.TradeID);
                if (tempTrade != null)
                {
                    lbTrade.Text = tempTrade.Name;
                }
                else
                {
                    lbTrade.Text = "";
                }

                OrganizationalUnitLevel tempUnitLevel = com.UnitLevel;
                if (tempUnitLevel != null)
                {
                    lbUnitLevel.Text = tempUnitLevel.Name;
                }
                else
                {
                    lbUnitLevel.Text = "";
                }

                lbCorp.Text = com.Corporator;

                // These four totals come from properties of the Company object.
                lballcompany.Text = com.CompanyNum.ToString();
                lbdepartment.Text = com.DepartmentNum.ToString();
                lbposition.Text = com.PositionNum.ToString();
                lbemployee.Text = com.EmployeeNum.ToString();
                superiorOrg.Text = com.HigherUp.FullName.ToString();
                DataTable companies = OrganizationalUnit.GetLowerUnitByCategory(com.ID, OrganizationalUnitCategory.Corporation);
                DataTable depts = OrganizationalUnit.GetLowerUnitByCategory(com.ID, OrganizationalUnitCategory.Department);
                // These two counts are the row counts of the tables bound to the lists, so each
                // count always matches the list it describes.
                lbcompanycnt.Text = companies.Rows.Count.ToString();
                lbdeptcnt.Text = depts.Rows.Count.ToString();

                // One column per row, with each row keyed by UnitID.
                dlcompany.DataSource = companies;
                dlcompany.DataKeyField = "UnitID";
                dlcompany.RepeatColumns = 1;
                dlcompany.DataBind();

                dldept.DataSource = depts;
                dldept.DataKeyField = "UnitID";
                dldept.RepeatColumns = 1;
                dldept.DataBind();
                #endregion


                #region 获得负责人列表

                DataTable UP = new DataTable();
                // Rows are keyed by positionid, the value GetEmpByPositionId expects as a Guid.
                UP = OrganizationalUnit.GetPrincipalPositionByUnitId(com.ID, rangeList);
                dlUnitPrincipal.DataSource = UP;
                dlUnitPrincipal.DataKeyField = "positionid";
                dlUnitPrincipal.RepeatColumns = 1;
                dlUnitPrincipal.DataBind();


                #endregion 获得负责人列表
            }
        }
        #endregion

        #region override
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #region 获得人员
        /// <summary>
        /// Takes a raw data-item value. Anything other than a boxed Guid, such as DBNull, returns
        /// an empty string at once. Otherwise the position's holders are joined as blue links
        /// calling employeedetail with EmID, with the HTML-encoded Name as link text. For example,
        /// two holders A and B give " &lt;a…&gt;A&lt;/a&gt;, &lt;a…&gt;B&lt;/a&gt;". The first link
        /// starts with a space, and later ones start with ", ".
        /// </summary>
        protected string GetEmpByPositionId(object id)
        {
            Guid  positionID;
            if (id is System.Guid )
            {
                positionID = new Guid (id.ToString());
            }
            else
            {
                positionID = Guid.Empty;
                return "";
            }

            StringBuilder msg = new StringBuilder();
            DataTable listEmp;
            listEmp = Position.GetEmpByPositionId(positionID);
            for (int i = 0; i < listEmp.Rows.Count; i++)
            {
                if (i == 0)
                {
                       
                    msg.Append(" <a href=javascript:employeedetail('" + listEmp.Rows[i]["EmID"].ToString() + "')><font color=blue>" + HttpUtility.HtmlEncode(listEmp.Rows[i]["Name"].ToString()) + "</font></a>");
                }
                else
                    msg.Append(", <a href=javascript:employeedetail('" + listEmp.Rows[i]["EmID"].ToString() + "')><font color=blue>" + HttpUtility.HtmlEncode(listEmp.Rows[i]["Name"].ToString()) + "</font></a>");
            }
            // No holders gives an empty string; otherwise the whole buffer is returned.
            if (listEmp.Rows.Count > 0)
            {
                return (msg.ToString(0,msg.Length));
            }
            else
                return string.Empty;
        }
        #endregion
        
    }
}
