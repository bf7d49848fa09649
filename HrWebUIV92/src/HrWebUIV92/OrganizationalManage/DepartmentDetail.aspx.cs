/*
 * Code-behind for a read-only detail page of one department, chosen by the unitid query value. On
 * the first request it loads a Department and copies its fields into labels and text boxes. It
 * also binds the direct lower departments with their count, and the unit's principal positions
 * limited by the user's permission ranges. The department name and raw id live in ViewState and
 * survive postbacks; the other fields are reset each request and filled only when not posting
 * back. GetEmpByPositionId turns a position id into HTML links to its employees.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common.Enums;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base; 

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// DepartmentDetail 的摘要说明。
	/// </summary>
	public class DepartmentDetail : KDBasePage
    {
        #region 组织单元的主键ID
        /// <summary>
        /// Backed by ViewState so it survives postbacks; returns an empty string until Page_Load
        /// sets it on the first request.
        /// </summary>
        protected string DepartmentName
        {
            get
            {
                if (this.ViewState["DepartmentName"] != null)
                {
                    return this.ViewState["DepartmentName"].ToString();
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["DepartmentName"] = value;
            }
        }
        /// <summary>
        /// 组织单元的主键ID
        /// </summary>
        protected string DepartmentID
        {
            // Holds the unitid query text as given, not the parsed Guid, and reads as an empty
            // string when never set.
            get
            {
                if (this.ViewState["DepartmentID"] != null)
                {
                    return this.ViewState["DepartmentID"].ToString();
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["DepartmentID"] = value;
            }
        }
        #endregion 组织单元的主键ID

        #region 数据库表的字段值
        protected Label lbname;
        protected Label lbNextDeptCnt;
        protected Label lbOfficeCnt;
        protected DataList dloffice;
        protected DataList dldept;
        protected Label lbcreatetime;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtResp;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected Label lbSelfCode;
        protected Label lbUnitCode;
        protected Label lbUnitLevel;
        protected Label lbTel;
        protected Label lbFax;
        protected Label lbEmail;
        protected OrganizationalSingletonInfoControl singletonview;//用于显示组织单元的信息不见面板
        protected OrganizationalMultiViewerControl MultiViewerControl;//用于显示组织单元下级单元列表
        protected Label lbPosition;//为该组织单元设置的职位个数
        protected Label lbemployee;//该组织单元中的雇员个数
        protected TextBox txtHighUp;//上级组织单元的全名称
        protected DataList dlUnitPrincipal;//组织单元的负责人列表

        #endregion 数据库表的字段值

        /// <summary>
        /// Plain fields reset on every request; m_unit is assigned only when not posting back, so
        /// it is Guid.Empty during postbacks.
        /// </summary>
        protected Guid answerforid;
        protected string answerforname;
        protected string positionname;
        protected string type;
        protected Guid m_unit;
        #region


		private void DoDataSourceChange(object sender, System.EventArgs e)
		{
            OrganizationalSingletonInfoControl control = (OrganizationalSingletonInfoControl)sender;
		}
		#endregion

        /// <summary>
        /// Stays empty unless the query string carries a non-empty urlSource value.
        /// </summary>
        protected string _urlSource = "";
        public string tagName = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(DepartmentDetail));
            // The type query value must be present, since ToString is called on it directly; it is
            // read on postbacks as well.
            type = Request.QueryString["type"].ToString();
            if (Request.QueryString["urlSource"] != null && Request.QueryString["urlSource"].Length > 0)
                _urlSource = Request.QueryString["urlSource"];

            if (!this.IsPostBack)
            {
                // unitid must be a Guid string: a missing value throws ArgumentNullException and a
                // malformed one FormatException before anything is displayed.
                m_unit = new Guid(this.Request.QueryString["unitid"]);
                this.DepartmentID = this.Request.QueryString["unitid"];
                Department department = new Department(this.m_unit);
                string[] strRanges = null;

                // The permission ranges for this function id are fetched up front and used only to
                // filter the principal positions bound below.
                strRanges = WebUtils.GetUserPermissionRanges(new Guid("AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC"));
                this.lbcreatetime.Text = department.CreateTime.ToShortDateString();
                //组织单元的名称
                this.DepartmentName = department.Name;
                this.lbname.Text = department.Name;
                this.txtResp.Text = department.Responsibility;
                this.txtDesc.Text = department.Description;
                this.lbEmail.Text = department.Email;
                this.lbFax.Text = department.Fax;
                this.lbTel.Text = department.Telephone;
                this.lbSelfCode.Text = department.SelfCode;
                this.lbUnitCode.Text = department.K3UnitCode;
                txtHighUp.Text = department.HigherUp.FullName.ToString();
                lbPosition.Text = department.PositionNum.ToString();
                lbemployee.Text = department.EmployeeNum.ToString();

                /// <summary>
                /// 单元层级
                /// </summary>
                OrganizationalUnitLevel uLevel = department.UnitLevel;

                // A department without a level shows an empty label instead of dereferencing null.
                if (uLevel != null)
                {
                    lbUnitLevel.Text = uLevel.Name.ToString();
                }
                else
                {
                    lbUnitLevel.Text = "";
                }
                // Direct lower units of the Department category: the row count fills the counter,
                // and each row binds on its own line keyed by UnitID.
                DataTable dtNextDept = OrganizationalUnit.GetLowerUnitByCategory(department.ID, OrganizationalUnitCategory.Department);
                lbNextDeptCnt.Text = dtNextDept.Rows.Count.ToString();
                dldept.DataSource = dtNextDept;
                dldept.DataKeyField = "UnitID";
                dldept.RepeatColumns = 1;
                dldept.DataBind();

                dtNextDept = new DataTable();

                // Principal positions of this unit within the user's ranges, one per line, keyed
                // by positionid.
                dtNextDept = OrganizationalUnit.GetPrincipalPositionByUnitId(department.ID, strRanges);

                this.dlUnitPrincipal.DataSource = dtNextDept;
                this.dlUnitPrincipal.DataKeyField = "positionid";
                this.dlUnitPrincipal.RepeatColumns = 1;
                this.dlUnitPrincipal.DataBind();


            }
        }

        /// <summary>
        /// Only a boxed Guid is accepted; any other value, including a Guid written as a string or
        /// DBNull, returns an empty string. Each employee row becomes a blue link that calls
        /// employeedetail with EmID and shows the HTML-encoded name. For employees A and B the
        /// result is " &lt;a ...&gt;A&lt;/a&gt;, &lt;a ...&gt;B&lt;/a&gt;": the first link gets a
        /// leading space, and later ones a comma and a space.
        /// </summary>
        protected string GetEmpByPositionId(object id)
        {
            Guid gid;
            if (id is Guid)
            {
                gid = new Guid(id.ToString());
            }
            else
            {
                gid = Guid.Empty;
                return "";
            }
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            DataTable dt = Position.GetEmpByPositionId(gid);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i != 0)
                {
                    stb.Append(", <a href=javascript:employeedetail('" + dt.Rows[i]["EmID"].ToString() + "')><font color=blue>" + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "</font></a>");                 
                }
                else
                {
                    stb.Append(" <a href=javascript:employeedetail('" + dt.Rows[i]["EmID"].ToString() + "')><font color=blue>" + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "</font></a>"); 
                }
            }

            // With no employees the builder stays empty and string.Empty is returned.
            if (dt.Rows.Count > 0)
            {
                return stb.ToString(0, stb.Length);
            }
            return string.Empty;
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
	}
}
