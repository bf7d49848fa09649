/*
 * Shows a read-only detail view of one business group. On the first request, Page_Load builds a
 * BusinessGroup from the unitid query value and fills the labels with its HTML-encoded fields. It
 * also looks up the category, trade and level names, and binds two DataLists: company-category
 * lower units, and principal positions limited by the user's permission ranges. Homepage, name and
 * id are kept in ViewState so they survive postbacks. GetEmpByPositionId turns a position id into
 * an HTML fragment of comma-separated employee links.
 */
namespace HrWebUIV92.OrganizationalManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebControls;
    using Kingdee.ERP.HRMS.WebUI;
	/// <summary>
	///查看集团详细信息
	/// </summary>
	public class BusinessGroupDetail : Kingdee.HR.Base.KDBasePage
	{
        protected Label lbname;
        protected Label lbareacnt;
        protected Label lbcompanycnt;
        protected Label lbCorp;
        protected DataList dlarea;
        protected DataList dlcompany;
        protected Label lbcreatetime;
        protected Literal ltscript;
        protected Label lbSelfCode;
        protected Label lbUnitLevel;
        protected Label lbTrade;
        protected Label lbEconomyCategory;
        protected Label lbEmployeeNum;
        protected Label lbTel;
        protected Label lbFax;
        protected Label lbaddress;
        protected Label lbPostCode;
        protected Label lbEmail;
        protected TextBox txtDesc;
        protected OrganizationalSingletonInfoControl singletonview;
        protected OrganizationalMultiViewerControl MultiViewerControl;
        protected Label lbInPositionNum;
        protected Label lbUnitCode;
        protected Label lballcompanycnt;
        protected Label lballpositioncnt;

		
		public string tagName ="";
		/// <summary>
		/// Backed by ViewState, so it round-trips with the page; the getter returns an empty string
		/// when nothing was stored, never null. BusinessGroupName and BusinessGroupID follow the
		/// same pattern.
		/// </summary>
		protected string Homepage{
			get{
				if(this.ViewState["Homepage"]!=null){
					return this.ViewState["Homepage"].ToString();
				}
				return string.Empty;
			}
			set{
				this.ViewState["Homepage"] = value;
			}
		}
		protected string BusinessGroupName{
			get{
				if(this.ViewState["BusinessGroupName"]!=null){
					return this.ViewState["BusinessGroupName"].ToString();
				}
				return string.Empty;
			}
			set{
				this.ViewState["BusinessGroupName"] = value;
			}
		}
		
		/// <summary>
		/// Holds the unitid query text exactly as received, set only on the first request.
		/// </summary>
		protected string BusinessGroupID{
			get{
				if(this.ViewState["BusinessGroupID"]!=null){
					return this.ViewState["BusinessGroupID"].ToString();
				}
				return string.Empty;
			}
			set{
				this.ViewState["BusinessGroupID"] = value;
			}
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Resources are prepared before InitializeComponent attaches Page_Load, and both run
		/// before base.OnInit, so the handler is in place when Load fires.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			PrepareResources(typeof (BusinessGroupDetail));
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
        /// Not kept in ViewState, so on postbacks it stays Guid.Empty.
        /// </summary>
        protected System.Guid m_unit;
        protected global::System.Web.UI.WebControls.DataList dlUnitPrincipal;
        protected string type;

		private void DoDataSourceChange(object sender, System.EventArgs e) 
		{
			Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl singletonview = (Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl)sender;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Read before the postback check, so type is set on every request, postbacks included.
            type = Request.QueryString["type"].ToString();


            // On postback nothing is reloaded; labels and DataLists show what ViewState restored.
            if (!this.IsPostBack)
            {
                // new Guid throws when unitid is missing or is not GUID text, so the page cannot
                // load without a valid id.
                m_unit = new Guid(Request.QueryString["unitid"]);

                BusinessGroupID = (string)Request.QueryString["unitid"];

                BusinessGroup unit = new BusinessGroup(m_unit);

                string[] ranges = null;
                // The ranges are used only for the principal list below, not for the group's own
                // fields.
                ranges = WebUtils.GetUserPermissionRanges(new Guid("AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC"));//部门管理操作权限

                this.Homepage = unit.Homepage;

                // ToShortDateString formats with the current thread culture.
                this.lbcreatetime.Text = unit.CreateTime.ToShortDateString();
                this.lbCorp.Text = HttpUtility.HtmlEncode(unit.Corporator);


                this.BusinessGroupName = unit.Name;
                this.lbname.Text = HttpUtility.HtmlEncode(unit.Name);
                this.lbaddress.Text = HttpUtility.HtmlEncode(unit.Address);
                this.lbEmail.Text = HttpUtility.HtmlEncode(unit.Email);
                this.lbFax.Text = HttpUtility.HtmlEncode(unit.Fax);
                this.lbPostCode.Text = HttpUtility.HtmlEncode(unit.PostCode);
                this.lbSelfCode.Text = HttpUtility.HtmlEncode(unit.SelfCode);
                this.lbTel.Text = HttpUtility.HtmlEncode(unit.Telephone);
                // A TextBox encodes its own text when rendering, so Description is assigned
                // unencoded.
                this.txtDesc.Text = unit.Description;
                this.lbUnitCode.Text = HttpUtility.HtmlEncode(unit.K3UnitCode);

                // A lookup that returns null leaves the label blank rather than failing; trade and
                // unit level below follow the same rule.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrgUnitEconomyCategory category = OrgUnitEconomyCategory.GetOrgUnitEconomyCategory(unit.EconomyCategoryID);
                if (category != null)
                {
                    this.lbEconomyCategory.Text = HttpUtility.HtmlEncode(category.Name);
                }
                else
                {
                    this.lbEconomyCategory.Text = "";
                }

                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrgUnitTrade trade = OrgUnitTrade.GetOrgUnitTrade(unit.TradeID);
                if (trade != null)
                {
                    this.lbTrade.Text = HttpUtility.HtmlEncode(trade.Name);
                }
                else
                {
                    this.lbTrade.Text = "";
                }
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnitLevel unitlevel = unit.UnitLevel;
                if (unitlevel != null)
                {
                    this.lbUnitLevel.Text = HttpUtility.HtmlEncode(unitlevel.Name);
                }
                else
                {
                    this.lbUnitLevel.Text = "";
                }
                //下级单位数
                this.lballcompanycnt.Text = unit.CompanyNum.ToString();
                //下级岗位数
                this.lballpositioncnt.Text = unit.PositionNum.ToString();

                //所有员工数
                this.lbEmployeeNum.Text = unit.EmployeeNum.ToString();
                //在岗人数
                this.lbInPositionNum.Text = unit.InPositionOwnerNum.ToString();

                // This label counts only the rows returned here, so it can differ from
                // unit.CompanyNum shown above.
                DataTable dtunit = OrganizationalUnit.GetLowerUnitByCategory(unit.ID, OrganizationalUnitCategory.Company);
                this.lbcompanycnt.Text = dtunit.Rows.Count.ToString();
                //下级机构列表
                this.dlcompany.DataSource = dtunit;
                // DataBind throws if the table has no UnitID column.
                this.dlcompany.DataKeyField = "UnitID";
                this.dlcompany.RepeatColumns = 1;
                this.dlcompany.DataBind();


                dtunit = new DataTable();
                // Principal positions, filtered by the permission ranges; each row must carry a
                // positionid column for the key field.
                dtunit = OrganizationalUnit.GetPrincipalPositionByUnitId(unit.ID, ranges);//当前公司的负责人
                this.dlUnitPrincipal.DataSource = dtunit;
                this.dlUnitPrincipal.DataKeyField = "positionid";
                this.dlUnitPrincipal.RepeatColumns = 1;
                this.dlUnitPrincipal.DataBind();
            }
		}

		/// <summary>
		/// 根据岗位id获得该岗位的员工
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected string GetEmpByPositionId(object id)
		{
			Guid positionid;
			// Only a boxed Guid passes; DBNull, a string or null yields an empty result without
			// querying.
			if (id is Guid)
				positionid = new Guid(id.ToString());
			else 
			{
				positionid = Guid.Empty;
				return "";
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			DataTable dt = Position.GetEmpByPositionId(positionid);
			
			
			// The first link gets a leading space and later ones a comma; for rows A and B the
			// result is " <a…>A</a>, <a…>B</a>". EmID is JavaScript-encoded for the quoted
			// argument and then attribute-encoded for the href. The name is HTML-encoded.
			for (int i=0;i<dt.Rows.Count;i++)
			{
				if(i==0)
					sb.Append(" <a href=javascript:employeedetail('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["EmID"].ToString()))+"')><font color=blue>"+HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString())+"</font></a>");
				else
					sb.Append(", <a href=javascript:employeedetail('" +HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["EmID"].ToString()))+ "')><font color=blue>" +HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString())+ "</font></a>");
			}
			// Takes the whole builder; a position with no employees returns an empty string.
			if (dt.Rows.Count > 0)
				return sb.ToString(0, sb.Length - 0);
			else
				return string.Empty;
		}
	}
}
