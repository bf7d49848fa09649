/*
 * Hosts the org unit tree frameset. Page_Load copies query values into view-state or session
 * backed properties and protected fields, so the page's own markup can read them. It then chooses
 * a permission point and a check argument for LoginLib.CheckDog based on the
 * IsFromRenShiGuanLiUnit session flag. A failed check redirects to the error page. The user's
 * permission ranges for that point are joined into f7Permission. If the base framework has no root
 * unit, super managers are sent to create a group and everyone else to an error page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.BusinessFacade.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.LabourSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CostSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PaySystem;
using Kingdee.ERP.HRMS.BusinessFacade.SupportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.LakiPlaSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;

using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.SystemFrameworks.SecurityManager.HRSecurityManager.OrganizationStructure;
using Kingdee.ERP.HRMS.SystemFrameworks.DH;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// OrgUnitFrameset 的摘要说明。
	/// </summary>
	public class OrgUnitFrameset :Kingdee.HR.Base.KDBasePage
	{	

		/// <summary>
		/// These are copied directly from Request on every load. They are null when a key is
		/// absent, and nothing validates them.
		/// </summary>
		protected string pramShowType;
		protected string pramFrameworkId ;
		protected string pramAllowMultiSelect ;
		protected string pramShowLevel ;
		protected string pramSelectType ;        
		protected string pramCustomRootItem ;
		protected string pramCustomRootItemDataType ;
		protected string pramCustomRootItemData ;

		protected string pramDisplayBS;
		protected string pramSelectedID;
        /// <summary>
        /// Holds the comma-joined permission ranges for the chosen permission point, or an empty
        /// string when there are none.
        /// </summary>
        protected string f7Permission;

		/// <summary>
		/// Kept in view state so a value taken from the first request's query survives postbacks.
		/// The getter returns an empty string when nothing is set.
		/// </summary>
		protected string FramebaseName
		{
			get
			{
				if (ViewState["framebasename"]!=null&&ViewState["framebasename"].ToString()!="")
				{					
					return ViewState["framebasename"].ToString();
				}
				else
				{
					return "";
				}			 
			}
			set
			{
				ViewState["framebasename"]=value;
			}
		}

		protected string TreeviewName
		{
			get
			{
				if (ViewState["treeviewname"]!=null&&ViewState["treeviewname"].ToString()!="")
				{					
					return ViewState["treeviewname"].ToString();
				}
				else
				{
					return "";
				}			 
			}
			set
			{
				ViewState["treeviewname"]=value;
			}
		}
		
		/// <summary>
		/// Falls back to "Welcome.aspx" when view state holds no non-empty value.
		/// </summary>
		protected string FrmrightUrl
		{
			get
			{
				if (ViewState["frmrighturl"]!=null&&ViewState["frmrighturl"].ToString()!="")
				{					
					return ViewState["frmrighturl"].ToString();
				}
				else
				{
					return "Welcome.aspx";
				}			 
			}
			set
			{
				ViewState["frmrighturl"]=value;
			}
		}
		
		/// <summary>
		/// Unlike the other getters, this one throws when view state holds no non-empty value
		/// rather than returning a default.
		/// </summary>
		protected string TreeUrl
		{
			get
			{
				if (ViewState["treeurl"]!=null&&ViewState["treeurl"].ToString()!="")
				{					
					return ViewState["treeurl"].ToString();
				}
				else
				{
					throw(new Exception("treeurl "+Kingdee.ERP.HRMS.Common.HRResource.GetResource("不可以为空！","009019030282")));
				}			 
			}
			set
			{
				ViewState["treeurl"]=value;
			}
		}

		/// <summary>
		/// The status is computed once and cached in view state. A stored "1" becomes "true" and
		/// anything else becomes "false". The property is read-only.
		/// </summary>
		protected string PlanStatus
		{
			get
			{
				if ( ViewState["PlanStatus"] == null )
				{
					string planStatus = BaseInfo.GetPlanEnableStatus();
					planStatus = (planStatus == "1") ? "true" : "false";
					ViewState["PlanStatus"] = planStatus;
				}
				return ViewState["PlanStatus"].ToString();
			}
		}

		/// <summary>
		/// 是否从人事管理员界面转过来，调用OrgUnitFrameset页面需要跳查询的传入的参数true或者false
		/// 默认为"true"
		/// </summary>
		protected string IsFromRenShiGuanLiUnit
		{
			// Stored in session, so the value outlives this page for the user, with "true" as the
			// default. Page_Load reads the session directly and takes the other branch only for a
			// case-insensitive "false".
			get
			{
				if (Session["IsFromRenShiGuanLiUnit"]!=null && Session["IsFromRenShiGuanLiUnit"].ToString()!="")
				{					
					return Session["IsFromRenShiGuanLiUnit"].ToString();
				}
				else
				{
					return "true";
				}			 
			}
			set
			{
				Session["IsFromRenShiGuanLiUnit"]=value;
			}
		}

		protected bool IsShowOrgUnitMap
		{
			get
			{
				// bool.Parse throws if the stored text is anything other than true or false.
				if (ViewState["IsShowOrgUnitMap"] != null && ViewState["IsShowOrgUnitMap"].ToString() != string.Empty)
					return bool.Parse(ViewState["IsShowOrgUnitMap"].ToString());
				else
					return false;
			}
			set
			{
				ViewState["IsShowOrgUnitMap"] = value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{		  
            this.PrepareResources(typeof(OrgUnitFrameset));

            // A query value replaces the stored one only when present and non-empty. Otherwise the
            // value from an earlier request stays.
            if ( Request["IsFromRenShiGuanLiUnit"] != null && Request["IsFromRenShiGuanLiUnit"] != "" )
			{
				IsFromRenShiGuanLiUnit=Request["IsFromRenShiGuanLiUnit"];
			}
			if (Request["framebasename"]!=null&&Request["framebasename"]!="")
			{
				FramebaseName=Request["framebasename"];
			}

			if (Request["treeviewname"]!=null&&Request["treeviewname"]!="")
			{
				TreeviewName=Request["treeviewname"];
			}

			if (Request["frmrighturl"]!=null&&Request["frmrighturl"]!="")
			{
				FrmrightUrl=Request["frmrighturl"];
			}

            if (Request["IsShowOrgUnitMap"] != null && Request["IsShowOrgUnitMap"] != "")
            {
                // bool.Parse throws when the request value is anything other than "true" or
                // "false" (case-insensitive).
                IsShowOrgUnitMap = bool.Parse(Request["IsShowOrgUnitMap"]);
            }

			this.pramShowType = Request["ShowType"];
			this.pramFrameworkId = Request["FrameworkId"];	
			this.pramAllowMultiSelect = Request["AllowMultiSelect"]	;
			this.pramShowLevel = Request["ShowLevel"];
			this.pramSelectType = Request["SelectType"];        
			this.pramCustomRootItem = Request["CustomRootItem"]	;
			this.pramCustomRootItemDataType = Request["CustomRootItemDataType"];
			this.pramCustomRootItemData = Request["CustomRootItemData"];
			this.pramSelectedID = Request["SelectedID"];
			// DisplayBS is normalized to an empty string, whereas the other pram fields can remain
			// null.
			if(Request["DisplayBS"]!=null&&Request["DisplayBS"]!="")
			{
				this.pramDisplayBS = Request["DisplayBS"];
			}
			else
			{
				this.pramDisplayBS = "";
			}

			

		    string strName = WebUtils.GetCurrentUserName();
			Framework currentFramework = Framework.BaseFramework;

            string frameworkID = Framework.BaseFramework.ID.ToString();


		    #region 检查 由于添加组织单元这个权限点而新添加的权限问题
		    //获得集团管理权限就可管理组织架构
		    
            string permissionPointID = "";
            // The session was just updated from the request above. "false" selects the first
            // permission point and checks with UserGroupType, defaulting to "jlr". Any other
            // value, including none, selects the second point and checks with "rs".
            if (Session["IsFromRenShiGuanLiUnit"] != null && Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "false")//从设计部跳过来的，检查设计部的权限
            {
                permissionPointID = "7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33";


                string userGroupType = "jlr";
                if (Session["UserGroupType"] != null)
                {
                    userGroupType = Session["UserGroupType"].ToString();
                }

                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(userGroupType);//检查加密狗狗
                }
                catch (Exception ex)
                {
                    // After the redirect, the return skips both the permission ranges and the root
                    // unit check.
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);//跳转到错误页面，错误页面设置错误信息Session["Error"]
                    return;
                }

            }
            else
            {
                permissionPointID = "203D5E11-F06B-4EA2-8835-1638C341E534";//从人事管理员设置跳过来的，就检查人事管理员的权限

                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");//检查加密狗狗
                }
                catch (Exception ex)
                {
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);//跳转到错误页面，错误页面设置错误信息Session["Error"]
                    return;
                }
            }
		    // new Guid parses one of the two fixed ids above. Ranges ["a","b","c"] become "a,b,c",
		    // and an empty array gives an empty string.
		    string[] ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionPointID));
		    if ( ranges.Length > 0 )
		    {
                string ranges_ = string.Empty;
                foreach (string range in ranges)
                {
                    if (ranges_ != string.Empty)
                        ranges_ += ",";
                    ranges_ += range;
                }
                this.f7Permission = ranges_;
		    }
		    else
		    {
                this.f7Permission = "";
		    }
		    #endregion


			// The redirects apply only when the base framework has no root unit. Super managers go
			// to the group creation page, and others get an encoded message on the error page.
			// With a root unit present, the page simply renders.
			if (currentFramework.RootUnit==null)
			{
				
				SysManagerType AdminType = SysManager.GetAdminType(strName);
				if (AdminType == SysManagerType.SUPER_MANAGER)
				{
					Response.Redirect("../OrganizationalManage/CreateBusinessGroup.aspx");
				}
				else
				{
                    string sErrInfo = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    sErrInfo += Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("您没有足够的权限，必须是超级管理员才能新建集团！", "009019030214"));
                    
                    Response.Redirect(sErrInfo);
				}
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		/// 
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
