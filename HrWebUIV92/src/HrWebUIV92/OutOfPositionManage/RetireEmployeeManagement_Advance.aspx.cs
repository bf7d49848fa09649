/*
 * Prepares the advanced filter form on the first request. It runs a LoginLib check, reads the
 * user's permission ranges for MenuID and stores them joined in ViewState. It then picks the
 * default unit from the user's department, else the company, else a lookup by a fixed code; if
 * that unit's code contains no range, the unit of the first range is used. A saved FilterSchema
 * named by SchemaId can preset the form, and a unit selection left in session by another page
 * overrides the unit last. MenuID and SelectedUnitSession are virtual, so a derived page can
 * supply its own menu and session key.
 */
namespace HrWebUIV92.OutOfPositionManage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using System.Web.Security;

	using Kingdee.HR.Base;
	using Kingdee.Web.WorkFlow;
	using Kingdee.ERP.HRMS.Data;

	using Kingdee.ERP.HRMS.WebControls;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.BusinessFacade.CompensationSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
	using Kingdee.ERP.HRMS.WebUI;
    using System.Collections;
    using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
    using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
    using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;


	/// <summary>
	///		RetireEmployeeManagement_Advance 的摘要说明。
	/// </summary>
	public class RetireEmployeeManagement_Advance : KDBasePage {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopDate;
        protected System.Web.UI.WebControls.RadioButton rbnTempDeptName;
        protected System.Web.UI.WebControls.RadioButton rbnDeptName;
        protected System.Web.UI.WebControls.TextBox txtTempDeptName;
        protected System.Web.UI.WebControls.TextBox txtDeptName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcodes;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before the rest of
        /// the page lifecycle proceeds.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}

        /// <summary>
        /// 返回结果集的范围
        /// </summary>
        protected string RangesCode
        {
            // Returns string.Empty until init_PageInfo stores the joined ranges; ViewState keeps
            // the value across postbacks.
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// 权限范围所属的菜单（离职人员的高级页面取离职职员管理的）
        /// </summary>
        protected virtual Guid MenuID
        {
            // Permission menu whose ranges limit this form; a derived page can override it to read
            // another menu's ranges.
            get { return new Guid("4B4EF567-B65B-4C24-8AD9-D8755DC05558"); }
        }

        /// <summary>
        /// 统计页面存放所选组织单元的会话项
        /// </summary>
        protected virtual string SelectedUnitSession
        {
            // Session key under which another page leaves the selected unit's name and codes.
            get { return "selectedUnitInfoRetire"; }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(RetireEmployeeManagement_Advance));
			if (!IsPostBack)
			{
                try
                {
                    // Any exception from this check sends the user to the error page, and the form
                    // is not set up.
                    LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }

				init_PageInfo();
			}

		}

		private void init_PageInfo()
		{
			this.hdStartDate.Value = "";
			this.hdStopDate.Value = "";
            this.rbnTempDeptName.Text = HRResource.GetResource("按挂靠部门名称", "009019029297");
            this.rbnDeptName.Text = HRResource.GetResource("按部门名称", "009019029298");
            string[] strControlRange = WebUtils.GetPermissionCode(MenuID);

            // With no ranges, an alert script is written and the response ended before any field
            // is filled.
            if (strControlRange.Length == 0)
            {
                string msg = "<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！", "009019029300") + "');</script>";
                Response.Write(msg);
                Response.End();
                return;
            }
            else
            {
                string rangesCode = string.Empty;
                // Joins the ranges with commas, for example 01 and 03 become "01,03".
                foreach (string range in strControlRange)
                {
                    if (rangesCode != string.Empty) rangesCode += ",";
                    rangesCode += range;
                }
                RangesCode = rangesCode;
            }

			Guid curUserOrgTypeID = BaseFramework.ID;
			Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(HttpContext.Current.User.Identity.Name);
			string rootUnitCode;
			string rootUnitName;
            Employee currentEmployee = currentUser.Owner;
			// The root unit is the employee's department, else the company, else the unit found by
			// a fixed code within the BaseFramework organization type.
			if (currentEmployee.Department != null) {
				rootUnitCode = ((OrganizationalUnit) currentEmployee.Department).Code;
                rootUnitName = ((OrganizationalUnit)currentEmployee.Department).Name;

			}
			else 	
            {                
				if (currentEmployee.Company != null) {
					rootUnitCode = ((OrganizationalUnit) currentEmployee.Company).Code;
                    rootUnitName = ((OrganizationalUnit) currentEmployee.Company).Name;					
				}
				else {
					OrganizationalUnit rootUnit = OrganizationalUnit.GetOrganizationalUnit(curUserOrgTypeID,"KD01");
					rootUnitCode=rootUnit.Code;
                    rootUnitName = rootUnit.Name;					
				}
			}
			if (Request["SchemaId"] != null && Request["SchemaId"] != "")
			{
				FilterSchema filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
				string strHighLevels = filterSchema.HighLevels;
				// HighLevels holds '~'-separated fields: index 0 is a true/false flag, 1 the unit
				// codes, 2 the display name, 4 the department name, and 5 and 6 the start and stop
				// dates. Index 3 is not read, and a value with fewer than seven fields makes the
				// indexing throw.
				string[] strTemp = strHighLevels.Split('~');
				
				if(strTemp[0].ToLower().Trim()=="true") {
					this.rbnTempDeptName.Checked = true;
					this.unitcodes.Value=strTemp[1];
                    this.txtTempDeptName.Text = strTemp[2] ;
				}
				else {
					this.rbnDeptName.Checked = true;					
					txtDeptName.Text=strTemp[4];
					bool isFromRenShiGuanLiPosition = false;
					foreach (string code in strControlRange)
					{
						// The test is a case-insensitive substring match anywhere in the root
						// code, not only at its start; root 0102 with range 01 matches. Without a
						// match, the unit for the first range becomes the default.
						if (rootUnitCode.ToUpper().IndexOf(code.ToUpper()) != -1)
						{
							isFromRenShiGuanLiPosition = true;
							break;
						}
					}
					if (isFromRenShiGuanLiPosition)
					{
						txtTempDeptName.Text = rootUnitName;
						unitcodes.Value = rootUnitCode;
					}
					else
					{
						OrganizationalUnit rootUnit = OrganizationalUnit.GetOrganizationalUnit(curUserOrgTypeID,strControlRange[0]);
						txtTempDeptName.Text = rootUnit.Name;
						unitcodes.Value = strControlRange[0];
					}
				}
				this.hdStartDate.Value = strTemp[5];
				this.hdStopDate.Value = strTemp[6];
			}
			else
			{
				bool isFromRenShiGuanLiPosition = false;
				foreach (string code in strControlRange)
				{
					if (rootUnitCode.ToUpper().IndexOf(code.ToUpper()) != -1)
					{
						isFromRenShiGuanLiPosition = true;
						break;
					}
				}
				if (isFromRenShiGuanLiPosition)
				{
					txtTempDeptName.Text = rootUnitName;
					unitcodes.Value = rootUnitCode;
				}
				else
				{
					OrganizationalUnit rootUnit = OrganizationalUnit.GetOrganizationalUnit(curUserOrgTypeID,strControlRange[0]);
					txtTempDeptName.Text = rootUnit.Name;
					unitcodes.Value = strControlRange[0];
				}
			}

			//判断是否组织机构设置模块选择人员返回后返回本窗口时带回选择的信息
			if(Session[SelectedUnitSession]!=null)
			{
				try
				{
					// Item 0 is the display name and item 1 the unit codes. The key is cleared on
					// success and also when the cast or indexing fails, so a stored selection is
					// applied at most once.
					ArrayList strs= (ArrayList) Session[SelectedUnitSession];
					txtTempDeptName.Text=strs[0].ToString();
					unitcodes.Value=strs[1].ToString();	
					this.Session[SelectedUnitSession]=null;				
				}
				catch (Exception)
				{
					this.Session[SelectedUnitSession]=null;
				}
			}
		}
	}
}
