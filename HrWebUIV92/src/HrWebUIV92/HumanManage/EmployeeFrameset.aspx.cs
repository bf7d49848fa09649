/*
 * Builds the settings for a frameset page that hosts an employee selection tree. Page_Load copies
 * query-string values into ViewState-backed properties and into protected pram fields. It then
 * checks a module licence through CheckDog, choosing the module by the IsFromRenShiGuanLiEmployee
 * flag, which is kept in Session. Finally it loads the user's permission ranges for one of two
 * fixed GUIDs and joins them into f7Permission. Each load is bracketed by K3Log.LogStart and
 * LogEnd.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.K3.HR.Web;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// 员工查询查看编辑页面
	/// </summary>
	public partial class EmployeeFrameset : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// These raw query-string values are filled on every Page_Load and are not read again in
		/// this class. A missing parameter leaves the field null, except pramDisplayBS, which falls
		/// back to "".
		/// </summary>
		protected string pramShowType;
		protected string pramFrameworkId;
		protected string pramAllowMultiSelect;
		protected string pramShowLevel;
		protected string pramSelectType;
		protected string pramCustomRootItem;
		protected string pramCustomRootItemDataType;
		protected string pramCustomRootItemData;
		protected string pramDisplayBS;
		protected string pramSelectedID;
		protected HtmlInputHidden hdMultiSearchResults;
		/// <summary>
		/// Holds the permission-range IDs joined with commas, such as "a,b,c". It is "" when the
		/// user has no ranges, and it stays null if the licence check fails and Page_Load returns
		/// early.
		/// </summary>
		protected string f7Permission;
		protected Literal ltscript;

		/// <summary>
		/// The getter returns "" both when the ViewState entry is missing and when it is empty.
		/// Only a non-empty query value overwrites it, so an earlier value survives postbacks.
		/// </summary>
		protected string FramebaseName
		{
			get
			{
				if(ViewState["framebasename"] != null && ViewState["framebasename"].ToString() != "")
				{
					return ViewState["framebasename"].ToString();
				}
				return "";
			}
			set
			{
				ViewState["framebasename"] = value;
			}
		}
		protected string TreeviewName
		{
			get
			{
				if(ViewState["treeviewname"] != null && ViewState["treeviewname"].ToString() != "")
				{
					return ViewState["treeviewname"].ToString();
				}
				return "";
			}
			set
			{
				ViewState["treeviewname"] = value;
			}
		}
		/// <summary>
		/// When nothing has been stored, the getter falls back to "Welcome.aspx", so the right
		/// frame always has a page to load.
		/// </summary>
		protected string FrmrightUrl
		{
			get
			{
				if(ViewState["frmrighturl"] != null && ViewState["frmrighturl"].ToString() != "")
				{
					return ViewState["frmrighturl"].ToString();
				}
				return "Welcome.aspx";
			}
			set
			{
				ViewState["frmrighturl"] = value;
			}
		}
		/// <summary>
		/// Unlike the other ViewState properties, this getter throws instead of returning a default
		/// when the value is missing or empty. Anything that reads it needs the value set first.
		/// </summary>
		protected string TreeUrl
		{
			get
			{
				if(ViewState["treeurl"] != null && ViewState["treeurl"].ToString() != "")
				{
					return ViewState["treeurl"].ToString();
				}
				else
				{
					throw new Exception("treeurl 不可以为空!");
				}
			}
			set
			{
				ViewState["treeurl"] = value;
			}
		}

        /// <summary>
        /// The value is fetched once and then cached in ViewState as the string "true" or "false".
        /// A status of "1" becomes "true" and every other status becomes "false".
        /// </summary>
        protected string PlanStatus
        {
            get
            {
                if (ViewState["PlanStatus"] == null)
                {
                    string strStatus = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetPlanEnableStatus();
                    if (strStatus == "1")
                    {
                        ViewState["PlanStatus"] = "true";
                    }
                    else
                    {
                        ViewState["PlanStatus"] = "false";
                    }
                }
                return ViewState["PlanStatus"].ToString();
            }

        }

		/// <summary>
		/// This value lives in Session, not ViewState, so a value set on one page carries over to
		/// later requests in the same session. It defaults to "true" when unset or empty.
		/// </summary>
		protected string IsFromRenShiGuanLiEmployee
		{
			get
			{
				if(Session["IsFromRenShiGuanLiEmployee"] != null && Session["IsFromRenShiGuanLiEmployee"].ToString() != "")
				{
					return Session["IsFromRenShiGuanLiEmployee"].ToString();
				}
				return "true";
			}
			set
			{
                Session["IsFromRenShiGuanLiEmployee"] = value;
			}
		}

		/// <summary>
		/// A missing entry reads as false. A stored value must parse with bool.Parse.
		/// </summary>
		protected bool KingdeeVersion
		{
			get
			{
				return ViewState["KingdeeVersion"] != null && bool.Parse(ViewState["KingdeeVersion"].ToString());
			}
			set
			{
				ViewState["KingdeeVersion"] = value;
			}
		}

		/// <summary>
		/// 当前用户是否管理员
		/// </summary>
        public bool IsAdmin
		{
			get
			{
				string username = WebUtils.GetCurrentUserName();
				Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User oUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(username);
				// Only the admin type is compared: every type other than 非管理员 counts as an
				// administrator.
				if(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdminType(WebUtils.GetCurrentUserName())!= Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType.非管理员)
				{
					return true;
				}
				return false;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(EmployeeFrameset));
            int frameIndex = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
            // The AppSettings value must be "true" or "false" (case-insensitive), because
            // bool.Parse throws on any other text. A missing or empty value gives false.
            if (ConfigurationSettings.AppSettings["KingdeeVersion"] != null && ConfigurationSettings.AppSettings["KingdeeVersion"].ToString() != string.Empty)
            {
                this.KingdeeVersion = bool.Parse(ConfigurationSettings.AppSettings["KingdeeVersion"]);
            }
            else
            {
                this.KingdeeVersion = false;
            }
			if(Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] != "")
			{
				FramebaseName = Request.QueryString["framebasename"].ToString();
			}
			if(Request.QueryString["treeviewname"] != null && Request.QueryString["treeviewname"] != "")
			{
				TreeviewName = Request.QueryString["treeviewname"].ToString();
			}
			if(Request.QueryString["frmrighturl"] != null && Request.QueryString["frmrighturl"] != "")
			{
				FrmrightUrl = Request.QueryString["frmrighturl"].ToString();
			}
			// Request[...] looks in the query string, form, cookies and server variables. The
			// value is lowered and trimmed so that the comparison with "true" below matches input
			// such as " TRUE ".
			if(this.Request["IsFromRenShiGuanLiEmployee"] != null && this.Request["IsFromRenShiGuanLiEmployee"] != "")
			{
				this.IsFromRenShiGuanLiEmployee = this.Request["IsFromRenShiGuanLiEmployee"].ToLower().Trim();
			}
			if(Request["DisplayBS"] != null && Request["DisplayBS"] != "")
			{
				this.pramDisplayBS = Request["DisplayBS"];
			}
			else
			{
				pramDisplayBS = "";
			}
			// 通过该页面，调用人员F7树
			this.pramShowType = Request.QueryString["ShowType"];
			// 初始化树的根节点ID，为 0 时显示全部
			this.pramFrameworkId = Request.QueryString["FrameworkId"];
			// 单选或多选维护状态
			this.pramAllowMultiSelect = Request.QueryString["AllowMultiSelect"];
			// 通过该参数限制展开的层次，为空时展开全部树
			this.pramShowLevel = Request.QueryString["ShowLevel"];
			// 是否可以选择所有节点
			this.pramSelectType = Request.QueryString["SelectType"];
			//以指定参数构建一个顶层节点
			this.pramCustomRootItem = Request.QueryString["CustomRootItem"];
			//指定顶层节点的数据类型， F7为F7 编码为FNUM  其他为TEXT
			this.pramCustomRootItemDataType = Request.QueryString["CustomRootItemDataType"];
			//指定顶层节点的DATA
			this.pramCustomRootItemData = Request.QueryString["CustomRootItemData"];

			this.pramSelectedID = Request.QueryString["SelectedID"];

			// 定义从人员管理模块点F7的权限范围，如果是从人事管理系统点的F7，权限范围为全部员工，如果从其他模块点击，则权限范围为F7人员的查看权限
			string workID = "";
			// The two branches differ in the permission-item GUID and in the module passed to
			// CheckDog. The second branch uses Session["UserGroupType"] and falls back to "jlr"
			// when that is missing.
			if(IsFromRenShiGuanLiEmployee == "true")
			{
				workID = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";

				//判断用户模块狗证书
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
				}
				catch(Exception ex)
				{
					Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
					// Returning here skips the permission lookup and K3Log.LogEnd, so the log
					// entry opened above is never closed.
					return;
				}
			}
			else
			{
				workID = "AAFB00D8-E32F-4896-911A-80CD3BB53014";

				//判断用户模块狗证书
				string usertype = "jlr";
				if (Session["UserGroupType"]!=null)
				{
					usertype = Session["UserGroupType"].ToString();
				}
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(usertype);
				}
				catch(Exception ex)
				{
					Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
					return;
				}
			}

			// new Guid throws if workID is not in GUID form. The loop puts a comma before every
			// item except the first, so {"a","b"} becomes "a,b".
			string[] areaIDs = WebUtils.GetUserPermissionRanges(new Guid(workID));
			if(areaIDs.Length>0)
			{
				string areaCode = string.Empty;
				foreach(string areaId in areaIDs)
				{
					if(areaCode != string.Empty)
					{
						areaCode += ",";
					}
					areaCode += areaId;
				}
				this.f7Permission = areaCode;
			}
			else
			{
				this.f7Permission = "";
			}

            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(frameIndex, 0);	
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load is attached to the
		/// Load event.
		/// </summary>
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
