/*
 * Shows a read-only property view of one department unit, chosen by the unitid query value. On the
 * first request Page_Load loads the department, fills labels with its details and counts, and
 * binds its lower departments and principal positions. It also writes the parent-frame toolbar
 * script from the user's permission ranges and takes the one-shot salary-sync tab value from the
 * session. Every request resolves the singleton flag from TableID and the tag name.
 * GetEmpByPositionId builds the comma-joined employee names for a principal position.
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
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

using Kingdee.ERP.HRMS.Common;
using System.Text;
using Kingdee.ERP.HRMS.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    public class PropDepartment : Kingdee.HR.Base.KDBasePage
    {
        protected TextBox lbname;
        protected Label lbprincipal;
        protected Label lbNextDeptCnt;
        protected Label lbOfficeCnt;
        protected Label lballdepartment;
        protected Label lbPosition;
        protected Label lbHighUp;
        protected Label lbemployee;
        protected DataList dloffice;
        protected DataList dldept;
        protected Label lbcreatetime;
        protected Literal ltscript;

        /// <summary>
        /// Backed by ViewState so the value survives postbacks, and returns an empty string until
        /// set. DepartmentID and singleton work the same way.
        /// </summary>
        protected string DepartmentName
        {
            get
            {
                if (this.ViewState["DepartmentName"] != null)
                    return this.ViewState["DepartmentName"].ToString();
                else
                    return String.Empty;
            }

            set
            {
                this.ViewState["DepartmentName"] = value;
            }
        }

        protected string DepartmentID
        {
            get
            {
                if (this.ViewState["DepartmentID"] != null)
                    return this.ViewState["DepartmentID"].ToString();
                else
                    return String.Empty;
            }

            set
            {
                this.ViewState["DepartmentID"] = value;
            }
        }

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

        protected TextBox txtResp;
        protected TextBox txtDesc;
        protected Label lbSelfCode;
        protected Label lbUnitCode;
        protected Label lbUnitLevel;
        protected Label lbTel;
        protected Label lbFax;
        protected Label lbEmail;
        protected OrganizationalSingletonInfoControl singletonview;
        protected OrganizationalMultiViewerControl MultiViewerControl;

        private void DoDataSourceChange(object sender, System.EventArgs e)
        {
            OrganizationalSingletonInfoControl tblRelease = (OrganizationalSingletonInfoControl)sender;
        }

        /// <summary>
        /// Parsed from unitid on the first request only and not persisted, so on a postback it
        /// keeps its default Guid.Empty.
        /// </summary>
        private Guid m_unit;
        public string tagName = "";
        /// <summary>
        /// Receives a resource title on the first request only; as a posted input its value comes
        /// back on postbacks.
        /// </summary>
        protected HtmlInputHidden hdKDFTitle;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PropDepartment));
            
            // Put user code to initialize the page here
            if (!IsPostBack)
            {

                this.hdKDFTitle.Value = HRResource.GetResource("组织套打", "009019030832");
                // unitid must be a GUID string, or the Guid constructor throws. The raw string is
                // also kept in DepartmentID.
                this.m_unit = new Guid(Request.QueryString["unitid"]);
                this.DepartmentID = Request.QueryString["unitid"];

                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department OrgUnit = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department(m_unit);
                string[] strRanges = null;
                // A missing flag counts as true, and any other text selects the second permission
                // identifier. The resulting ranges feed both the toolbar choice and the principal
                // query.
                if (Session["IsFromRenShiGuanLiUnit"] == null ||
                            Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
                {
                    strRanges = WebUtils.GetUserPermissionRanges(new Guid("203D5E11-F06B-4EA2-8835-1638C341E534"));
                }
                else
                {
                    strRanges = WebUtils.GetUserPermissionRanges(new Guid("7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33"));
                }

                string unitCode = OrgUnit.Code;
                // Only when hideHref is absent or empty: the search toolbar is the default, and
                // the department toolbar is used once the unit code starts with any permitted
                // range code.
                if (Request["hideHref"] == null || Request["hideHref"] == "")
                {
                    ltscript.Text = "window.parent.push_command('searchtoolbar();');";
                    foreach (string code in strRanges)
                    {
                        if (unitCode.StartsWith(code))
                        {
                            ltscript.Text = "window.parent.push_command('showdepttoolbar();');";
                            break;
                        }
                    }
                }

                this.lbcreatetime.Text = OrgUnit.CreateTime.ToShortDateString();

                DepartmentName = OrgUnit.Name; ;
                this.lbname.Text = OrgUnit.Name;
                // Assumes HigherUp is set, since its Name is read directly.
                this.lbHighUp.Text = OrgUnit.HigherUp.Name.ToString();

                this.txtResp.Text = OrgUnit.Responsibility;
                this.txtDesc.Text = OrgUnit.Description;
                this.lballdepartment.Text = OrgUnit.DepartmentNum.ToString();
                this.lbPosition.Text = OrgUnit.PositionNum.ToString();
                this.lbemployee.Text = OrgUnit.EmployeeNum.ToString();
                this.lbEmail.Text = OrgUnit.Email;
                this.lbFax.Text = OrgUnit.Fax;
                this.lbTel.Text = OrgUnit.Telephone;

                this.lbSelfCode.Text = OrgUnit.SelfCode;
                this.lbUnitCode.Text = OrgUnit.K3UnitCode;

                // A department without a unit level shows an empty label.
                OrganizationalUnitLevel ourobj = OrgUnit.UnitLevel;
                if (ourobj != null)
                {
                    this.lbUnitLevel.Text = ourobj.Name;
                }
                else
                {
                    this.lbUnitLevel.Text = "";
                }

                //下级部门
                DataTable dt = OrganizationalUnit.GetLowerUnitByCategory(OrgUnit.ID, OrganizationalUnitCategory.Department);
                // This count is the raw row total, with no repeat removal as on the company page.
                lbNextDeptCnt.Text = dt.Rows.Count.ToString();
                this.dldept.DataSource = dt;
                this.dldept.DataKeyField = "UnitID";
                this.dldept.RepeatColumns = 1;
                this.dldept.DataBind();

                //部门负责人
                dt = new DataTable();
                // Principal positions are limited to the same permission ranges and keyed by
                // positionid.
                dt = OrganizationalUnit.GetPrincipalPositionByUnitId(OrgUnit.ID,strRanges);
                this.dlUnitPrincipal.DataSource = dt;
                this.dlUnitPrincipal.DataKeyField = "positionid";
                this.dlUnitPrincipal.RepeatColumns = 1;
                this.dlUnitPrincipal.DataBind();

                // This sits inside the first-load branch, so on a postback the hidden field keeps
                // its posted value. The session entry is cleared after one read, so the tab marker
                // applies once.
                if (Session["DeptSalarySyn"] != null && Session["DeptSalarySyn"].ToString() != string.Empty)
                {
                    hdSalarySyn.Value = Session["DeptSalarySyn"].ToString();//获取‘薪资同步’页签
                    Session["DeptSalarySyn"] = null;
                }
                else
                {
                    hdSalarySyn.Value = "";
                }
            }

            // Runs on every request, so TableID must be a valid GUID string. Unrecognized table
            // types default to "yes".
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
            this.tagName = HRResource.GetResource("部门信息附表", "009019030854");
        }
        /// <summary>
        /// Only a boxed Guid triggers the lookup; anything else yields an empty string. Employee
        /// names are joined with commas in row order, e.g. A and B give "A,B".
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
        /// InitializeComponent must run before base.OnInit so Page_Load is attached to Load.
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
        protected HtmlInputHidden hdSalarySyn;
        protected DataList dlUnitPrincipal;
    }
}
