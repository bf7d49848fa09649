/*
 * Shows a read-only property view of one company unit, chosen by the unitid query value. On the
 * first request Page_Load loads the company and fills labels with its details and counts. It also
 * binds lists of lower companies, lower departments and principal positions, and writes a script
 * line that picks which toolbar the parent frame shows, based on the user's permission ranges.
 * Every request, postbacks included, reads TableID to set the singleton flag, fills the tag name
 * and sets the salary-sync tab marker. GetEmpByPositionId turns a position id into a comma-joined
 * list of employee names for the principal list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

using System.Text;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.OrganizationalManage
{
    public class PropCompany : Kingdee.HR.Base.KDBasePage
    {
        protected TextBox lbname;

        protected Label lbCorp;

        protected Label lballcompany;

        protected Label superiorOrg;

        protected Label lbposition;

        protected Label lbdepartment;

        protected Label lbemployee;

        protected TextBox txtDesc;

        protected Label lbdeptcnt;

        protected DataList dldept;

        protected DataList dlcompany;

        protected Label lbcompanycnt;

        protected Label lbcreatetime;

        /// <summary>
        /// Holds the company id parsed from the query string. It is set only on the first request
        /// and is not kept in ViewState, so on a postback it keeps its default Guid.Empty.
        /// </summary>
        private Guid m_unit;

        /// <summary>
        /// Backed by ViewState so the value survives postbacks, and returns an empty string until
        /// Page_Load stores something. CompanyName, CompanyID and singleton follow the same
        /// pattern.
        /// </summary>
        protected string Homepage
        {
            get
            {
                if (this.ViewState["Homepage"] != null)
                    return this.ViewState["Homepage"].ToString();
                else
                    return String.Empty;
            }

            set
            {
                this.ViewState["Homepage"] = value;
            }
        }

        protected string CompanyName
        {
            get
            {
                if (this.ViewState["CompanyName"] != null)
                    return this.ViewState["CompanyName"].ToString();
                else
                    return String.Empty;
            }

            set
            {
                this.ViewState["CompanyName"] = value;
            }
        }

        protected string CompanyID
        {
            get
            {
                if (this.ViewState["CompanyID"] != null)
                    return this.ViewState["CompanyID"].ToString();
                else
                    return String.Empty;
            }

            set
            {
                this.ViewState["CompanyID"] = value;
            }
        }

        /// <summary>
        /// Holds "yes" or "no" from the table type of TableID, rewritten on every request in
        /// Page_Load.
        /// </summary>
        protected string singleton
        {
            get
            {
                if (this.ViewState["singleton"] != null)
                    return this.ViewState["singleton"].ToString();
                else
                    return String.Empty;
            }
            set
            {
                this.ViewState["singleton"] = value;
            }
        }

        protected Label lbSelfCode;

        protected Label lbUnitLevel;

        protected Label lbTrade;

        protected Label lbEconomyCategory;

        protected Label lbTel;

        protected Label lbFax;

        protected Label lbaddress;

        protected Label lbPostCode;

        protected Label lbUnitCode;

        protected Label lbEmail;

        protected Literal ltscript;

        protected OrganizationalSingletonInfoControl singletonview;

        protected OrganizationalMultiViewerControl MultiViewerControl;

        private void DoDataSourceChange(object sender, System.EventArgs e)
        {
            OrganizationalSingletonInfoControl tblRelease = (OrganizationalSingletonInfoControl)sender;
        }


        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PropCompany));
            // Put user code to initialize the page here
            if (!IsPostBack)
            {
                // unitid must be a GUID string, or the Guid constructor throws. The raw string is
                // also kept in CompanyID so it outlives this request.
                this.m_unit = new Guid(Request.QueryString["unitid"]);
                this.CompanyID = Request.QueryString["unitid"];
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Company company = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Company(m_unit);
                string[] strRanges = null;

                // A missing session flag counts as true. Only a flag whose text is not "true"
                // (case-insensitive) selects the second permission identifier. strRanges is reused
                // below for the toolbar choice and for the principal query.
                if (Session["IsFromRenShiGuanLiUnit"] == null ||
                            Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
                {
                    strRanges = WebUtils.GetUserPermissionRanges(new Guid("203D5E11-F06B-4EA2-8835-1638C341E534"));
                }
                else
                {
                    strRanges = WebUtils.GetUserPermissionRanges(new Guid("7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33"));
                }

                string unitCode = company.Code;
                // The toolbar script is written only when hideHref is absent or empty; otherwise
                // ltscript keeps what its markup holds. The search toolbar is the default. It is
                // switched to the company toolbar when the unit code begins with any permitted
                // range code, e.g. code "0102" matches range "01", so the loop stops at the first
                // match.
                if (Request["hideHref"] == null || Request["hideHref"] == "")
                {
                    ltscript.Text = "window.parent.push_command('searchtoolbar();');";
                    foreach (string code in strRanges)
                    {
                        if (unitCode.StartsWith(code))
                        {
                            ltscript.Text = "window.parent.push_command('showcompanytoolbar();');";
                            break;
                        }
                    }
                }

                this.Homepage = company.Homepage;
                this.lbcreatetime.Text = company.CreateTime.ToShortDateString();
                this.lbCorp.Text = company.Corporator;
                CompanyName = company.Name;
                this.lbname.Text = company.Name;
                // Assumes HigherUp is set for this company, since its Name is read directly.
                this.superiorOrg.Text = company.HigherUp.Name.ToString();
                this.lbname.Text = company.Name;
                this.lbaddress.Text = company.Address;
                this.lbEmail.Text = company.Email;
                this.lbFax.Text = company.Fax;

                this.lbPostCode.Text = company.PostCode;

                this.lbSelfCode.Text = company.SelfCode;
                this.lbUnitCode.Text = company.K3UnitCode;

                this.lbTel.Text = company.Telephone;
                this.txtDesc.Text = company.Description;
                // Economy category, trade and unit level are lookups that can yield null, and each
                // null shows as an empty label.
                OrgUnitEconomyCategory ouobj = OrgUnitEconomyCategory.GetOrgUnitEconomyCategory(company.EconomyCategoryID);
                if (ouobj != null)
                {
                    this.lbEconomyCategory.Text = ouobj.Name;
                }
                else
                {
                    this.lbEconomyCategory.Text = "";
                }

                OrgUnitTrade ouTrade = OrgUnitTrade.GetOrgUnitTrade(company.TradeID);
                if (ouTrade != null)
                {
                    this.lbTrade.Text = ouTrade.Name;
                }
                else
                {
                    this.lbTrade.Text = "";
                }

                OrganizationalUnitLevel ourobj = company.UnitLevel;
                if (ourobj != null)
                {
                    this.lbUnitLevel.Text = ourobj.Name;
                }
                else
                {
                    this.lbUnitLevel.Text = "";
                }

                // These totals come from the company object itself, separately from the lower-unit
                // counts worked out from the tables below.
                this.lballcompany.Text = company.CompanyNum.ToString();
                this.lbdepartment.Text = company.DepartmentNum.ToString();
                this.lbposition.Text = company.PositionNum.ToString();
                this.lbemployee.Text = company.EmployeeNum.ToString();

                this.lbCorp.Text = company.Corporator;

                // Both tables hold lower units of this company, filtered by category. Their UnitID
                // column drives the repeat counting and the DataList keys.
                DataTable dtcompany = OrganizationalUnit.GetLowerUnitByCategory(company.ID, OrganizationalUnitCategory.Company);
                DataTable dtdepartment = OrganizationalUnit.GetLowerUnitByCategory(company.ID, OrganizationalUnitCategory.Department);

                int dtcompanycount = dtcompany.Rows.Count;
                int dtdepartmentcount = dtdepartment.Rows.Count;

                string unitID1 = string.Empty;
                string unitID2 = string.Empty;
                string oldID = string.Empty;
                string oldDeptID = string.Empty;
                int pp = -1;

                // Counts distinct UnitID values. Each new id is appended to oldID with a "|"
                // separator, and a row whose id is already found in oldID by substring search
                // lowers the count. Example: ids A, B, A give oldID "A|B|" and a count of 3 - 1 =
                // 2. An empty id is never treated as a repeat.
                if (dtcompanycount > 0)
                {
                    for (int i = 0; i < dtcompany.Rows.Count; i++)
                    {
                        unitID1 = dtcompany.Rows[i]["UnitID"].ToString();
                        pp = oldID.IndexOf(unitID1);
                        if (unitID1 != "" && pp >= 0)
                        {
                            dtcompanycount = dtcompanycount - 1;
                        }
                        else
                        {
                            oldID = oldID + unitID1 + "|";
                        }
                        unitID1 = "";
                        pp = -1;
                    }
                }

                // Same distinct counting for departments, with its own accumulator oldDeptID.
                if (dtdepartmentcount > 0)
                {
                    for (int i = 0; i < dtdepartment.Rows.Count; i++)
                    {
                        unitID2 = dtdepartment.Rows[i]["UnitID"].ToString();
                        pp = oldDeptID.IndexOf(dtdepartment.Rows[i]["UnitID"].ToString());
                        if (unitID2 != "" && pp >= 0)
                        {
                            dtdepartmentcount = dtdepartmentcount - 1;
                        }
                        else
                        {
                            oldDeptID = oldDeptID + unitID2 + "|";
                        }
                        unitID2 = "";
                        pp = -1;
                    }
                }

                // The labels show the distinct counts, while the DataLists below are bound to
                // every row, repeats included.
                this.lbcompanycnt.Text = dtcompanycount.ToString();
                this.lbdeptcnt.Text = dtdepartmentcount.ToString();

                this.dlcompany.DataSource = dtcompany;
                this.dlcompany.DataKeyField = "UnitID";
                this.dlcompany.RepeatColumns = 1;
                this.dlcompany.DataBind();

                this.dldept.DataSource = dtdepartment;
                this.dldept.DataKeyField = "UnitID";
                this.dldept.RepeatColumns = 1;
                this.dldept.DataBind();
                
                //公司负责人
                DataTable dt = new DataTable();
                // Principal positions are filtered by the same permission ranges as the toolbar
                // choice, and the list is keyed on positionid.
                dt =  OrganizationalUnit.GetPrincipalPositionByUnitId(company.ID,strRanges); 
                this.dlUnitPrincipal.DataSource = dt;
                this.dlUnitPrincipal.DataKeyField = "positionid";
                this.dlUnitPrincipal.RepeatColumns = 1;
                this.dlUnitPrincipal.DataBind();

            
            }

            // Runs on every request, postbacks included, so TableID must always be a valid GUID
            // string. Table types other than the two named cases fall back to "yes", the same as a
            // singleton table.
            Guid guidFormID = new Guid(this.Request.QueryString["TableID"]);
            int nTableType = TableFactory.GetTableType(guidFormID);
            switch (nTableType)
            {
                case (int)DefineTableType.IsSingleton:
                    this.singleton = "yes";
                    break;
                case (int)DefineTableType.IsNotSingleton:
                    this.singleton = "no";
                    break;
                default:
                    this.singleton = "yes";
                    break;
            }
            this.tagName = HRResource.GetResource("公司信息附表", "009019030845");
            // The salary-sync tab value is read once and then removed from the session, so it
            // affects only this response. Otherwise the hidden field is cleared, on postbacks as
            // well.
            if (Session["ComSalarySyn"] != null && Session["ComSalarySyn"].ToString() != string.Empty)
            {
                hdSalarySyn.Value = Session["ComSalarySyn"].ToString();//获取‘薪资同步’页签
                Session["ComSalarySyn"] = null;
            }
            else
            {
                hdSalarySyn.Value = "";
            }

        }
        /// <summary>
        /// Set on every request from a resource lookup at the end of Page_Load, and empty before
        /// that.
        /// </summary>
        public string tagName = "";
        /// <summary>
        /// Accepts only a boxed Guid; any other value, including null or a GUID string, returns an
        /// empty string without a query. Names of all employees in the position are joined with
        /// commas, e.g. rows A and B give "A,B", and no rows give an empty string. It is protected
        /// so the page markup can call it.
        /// </summary>
        protected string GetEmpByPositionId(object id)
        {
            Guid positionid;
            if (id is Guid)
            {
                positionid = new Guid(id.ToString());
            }
            else
            {
                positionid = Guid.Empty;
                return "";
            }


            StringBuilder sbresult = new StringBuilder();
            DataTable dt = Position.GetEmpByPositionId(positionid);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i != 0)
                {
                    sbresult.Append("," + dt.Rows[i]["Name"].ToString());
                }
                else
                {
                    sbresult.Append(dt.Rows[i]["Name"].ToString());
                }

            }

            if (dt.Rows.Count > 0)
            {
                return sbresult.ToString(0, sbresult.Length);

            }
            else
            {
                return string.Empty;
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
        /// page raises Load.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// Hidden field that carries the salary-sync tab value to the client, reassigned in
        /// Page_Load on every request.
        /// </summary>
        protected HtmlInputHidden hdSalarySyn;
        /// <summary>
        /// Bound only on the first request, with rows keyed by positionid.
        /// </summary>
        protected DataList dlUnitPrincipal;
    }
}
