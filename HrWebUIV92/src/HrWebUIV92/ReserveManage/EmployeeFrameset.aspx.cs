/*
 * Sets up an employee frameset page. It reads navigation and tree-selector settings from the
 * request and keeps the frame settings in view state (and one flag in session) so they survive
 * postbacks. The remaining settings are exposed as protected fields for the markup. Page_Load then
 * chooses a permission ID and a CheckDog argument from framebasename: "reservedCEO" gets one pair
 * and every other value gets the other. If CheckDog throws, the user is sent to the error page and
 * loading stops. Otherwise the user's permission ranges for that ID are joined into hdPermission
 * for the client.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.ReserveManage
{
	public class EmployeeFrameset : Kingdee.HR.Base.KDBasePage
	{
        /// <summary>
        /// These fields pass query-string values unchanged to the markup, and each one is null when
        /// its parameter is missing.
        /// </summary>
        protected string pramShowType;
        protected string pramFrameworkId;
        protected string pramAllowMultiSelect;
        protected string pramShowLevel;
        protected string pramSelectType;
        protected string pramCustomRootItem;
        protected string pramCustomRootItemDataType;
        protected string pramCustomRootItemData;
        protected string pramSelectedID;
        //前台员工查询时中间变量
        protected HtmlInputHidden hdMultiSearchEmp;//姓名
        protected HtmlInputHidden hdMultiSearchType;//姓名、电话、身份证类型

        /// <summary>
        /// Set to "false" for framebasename "reserved" and to "true" for "reservedCEO". Any other
        /// name leaves its posted value as it was.
        /// </summary>
        protected HtmlInputHidden hdFromCEO;
        protected HtmlInputHidden hdPermission;

        /// <summary>
        /// The user's permission ranges joined with commas, or empty when the user has none.
        /// </summary>
        protected string f7Permission;

        /// <summary>
        /// Returns an empty string when nothing has been stored, so comparisons with "reserved" or
        /// "reservedCEO" simply fail.
        /// </summary>
        protected string FramebaseName
        {
            get
            {
                if (ViewState["framebasename"] != null && ViewState["framebasename"].ToString() != "")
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
                ViewState["framebasename"] = value;
            }
        }

        protected string TreeviewName
        {
            get
            {
                if (ViewState["treeviewname"] != null && ViewState["treeviewname"].ToString() != "")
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
                ViewState["treeviewname"] = value;
            }
        }

        /// <summary>
        /// Falls back to Welcome.aspx when no right-frame URL has been stored.
        /// </summary>
        protected string FrmrightUrl
        {
            get
            {
                if (ViewState["frmrighturl"] != null && ViewState["frmrighturl"].ToString() != "")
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
        /// Unlike the other properties, this one throws when nothing is stored. Page_Load never
        /// stores a value, so reading it needs a value placed in view state first.
        /// </summary>
        protected string TreeUrl
        {
            get
            {
                if (ViewState["treeurl"] != null && ViewState["treeurl"].ToString() != "")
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
        /// Computed once and cached in view state as "true" or "false". Only a status of "1" gives
        /// "true"; null or any other value gives "false".
        /// </summary>
        protected string PlanStatus
        {
            get
            {
                if (ViewState["PlanStatus"] == null)
                {
                    string status = BaseInfo.GetPlanEnableStatus();

                    if (status == "1")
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
        /// Kept in session rather than view state, so it carries across pages for the user. It
        /// defaults to "true" when missing or empty.
        /// </summary>
        protected string IsFromRenShiGuanLiEmployee
        {
            get
            {
                if (Session["IsFromRenShiGuanLiEmployee"] != null && Session["IsFromRenShiGuanLiEmployee"].ToString() != "")
                {
                    return Session["IsFromRenShiGuanLiEmployee"].ToString();
                }
                else
                {
                    return "true";
                }
            }
            set
            {
                Session["IsFromRenShiGuanLiEmployee"] = value;
            }
        }

        protected Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HrWebUIV92.ReserveManage.EmployeeFrameset));

            // Only a non-empty parameter overwrites the stored value. A missing parameter keeps
            // whatever an earlier request saved in view state.
            if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] != "")
            {
                FramebaseName = Request.QueryString["framebasename"].ToString();

                if (FramebaseName == "reserved")
                {
                    hdFromCEO.Value = "false";
                }
                else if (FramebaseName == "reservedCEO")
                {
                    hdFromCEO.Value = "true";
                }
            }
            

            if (Request.QueryString["treeviewname"] != null && Request.QueryString["treeviewname"] != "")
            {
                TreeviewName = Request.QueryString["treeviewname"].ToString();
            }

            if (Request.QueryString["frmrighturl"] != null && Request.QueryString["frmrighturl"] != "")
            {
                FrmrightUrl = Request.QueryString["frmrighturl"].ToString();
            }

            // Request[...] also looks at form fields, cookies and server variables, not only the
            // query string. The value is lowercased and trimmed, so " True " becomes "true".
            if (Request["IsFromRenShiGuanLiEmployee"] != null && Request["IsFromRenShiGuanLiEmployee"] != "")
            {
                IsFromRenShiGuanLiEmployee = Request["IsFromRenShiGuanLiEmployee"].ToLower().Trim();
            }

            pramShowType = (Request.QueryString["ShowType"]);
            pramFrameworkId = (Request.QueryString["FrameworkId"]);
            pramAllowMultiSelect = (Request.QueryString["AllowMultiSelect"]);
            pramShowLevel = (Request.QueryString["ShowLevel"]);

            if (Request.QueryString["SelectType"] != null)
            {
                pramSelectType = (Request.QueryString["SelectType"]);
            }
            pramCustomRootItem = (Request.QueryString["CustomRootItem"]);
            pramCustomRootItemDataType = (Request.QueryString["CustomRootItemDataType"]);
            pramCustomRootItemData = (Request.QueryString["CustomRootItemData"]);
            pramSelectedID = Request.QueryString["SelectedID"];

            string permissionID = "";
            // Default permission ID, used for every framebasename other than "reservedCEO".
            permissionID = "31c1e18f-021b-45df-ae0b-db9d612139a6";
            if (FramebaseName == "reservedCEO")
            {
                permissionID = "1D03ACAE-C2D5-4D4A-B3ED-00AE1E72402C";
                // Used when the session has no UserGroupType.
                string ugt = "jlr";
                if (Session["UserGroupType"] != null)
                {
                    ugt = Session["UserGroupType"].ToString();
                }
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(ugt);
                }
                catch (Exception ex)
                {
                    // Returns right after redirecting so that neither the permission lookup nor
                    // hdPermission runs on a failed check.
                    RedirectErrorPage(this, ex);
                    return;
                }
            }
            else
            {
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
            }

            //员工权限
            string[] ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionID));

            // Ranges {"A","B","C"} become "A,B,C". A single range gets no comma, and an empty
            // array leaves an empty string.
            if(ranges.Length > 0)
            {
                string rangesID = string.Empty;

                foreach (string range in ranges)
                {
                    if (rangesID != string.Empty)
                    {
                        rangesID += ",";
                    }
                    rangesID += range;
                }
                f7Permission = rangesID;
            }
            else
            {
                f7Permission = "";
            }

            
            // Written on every request, postbacks included, so the hidden field always matches the
            // current user's ranges.
            hdPermission.Value = f7Permission;
            //F7帮助页面权限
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
