/*
 * Prepares the parameters for a position-selection frameset and works out the user's permission
 * ranges for it. Page_Load copies the frame names and the right-frame URL into ViewState, and
 * copies the selection options into protected fields the markup can read. It then picks a function
 * ID from where the request came from and from the tree view name. The licence check comes next,
 * for the matching group, and it must pass before f7Permission is filled from the user's
 * permission ranges for that function. A failed check redirects to the error page and stops
 * processing.
 */
using System;

using Kingdee.Web.UI.WebControls;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationManage;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.OrganizationalManage
{
    public class PositionFrameset : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// These are copied straight from the request on every load and are null when the parameter
        /// is absent. The only exception is pramDisplayBS, which is normalized to an empty string.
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
        protected string f7Permission;

        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// This and the next two properties are only overwritten by a non-empty request value, so a
        /// postback without the parameter keeps the earlier value. The getters turn a missing or
        /// empty entry into a default.
        /// </summary>
        protected string FramebaseName
        {
            set { ViewState["framebasename"] = value; }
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
        }
        protected string TreeviewName
        {
            set { ViewState["treeviewname"] = value; }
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
        }
        protected string FrmrightUrl
        {
            set { ViewState["frmrighturl"] = value; }
            get
            {
                if (ViewState["frmrighturl"] != null && ViewState["frmrighturl"].ToString() != "")
                {
                    return ViewState["frmrighturl"].ToString();
                }
                else
                {
                    // When no right-frame URL was ever supplied, the frameset falls back to
                    // Welcome.aspx.
                    return "Welcome.aspx";
                }
            }
        }
        /// <summary>
        /// Unlike its neighbours, this property has no default: reading it while nothing non-empty
        /// is stored throws. Any reader therefore needs it set first.
        /// </summary>
        protected string TreeUrl
        {
            set { ViewState["treeurl"] = value; }
            get
            {
                if (ViewState["treeurl"] != null && ViewState["treeurl"].ToString() != "")
                {
                    return ViewState["treeurl"].ToString();
                }
                else
                {
                    throw new Exception("treeurl 不可以为空！");
                }
            }
        }

        /// <summary>
        /// 是否启用计划，true为启用，false不启用
        /// </summary>
        protected string PlanStatus
        {

            // The result is computed lazily and cached in ViewState, so
            // BaseInfo.GetPlanEnableStatus is called at most once while the view state persists. A
            // status of "1" gives "true"; anything else, including null, gives "false".
            get
            {
                if(ViewState["PlanStatus"] == null)
                {
                    string planBillStatus = BaseInfo.GetPlanEnableStatus();
                    if (planBillStatus == "1")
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
        /// This value lives in Session, not ViewState, so it carries over to other pages in the
        /// same session. If it is missing it reads as "true". Once a request sets it to another
        /// value, later requests without the parameter keep that value.
        /// </summary>
        protected string IsFromRenShiGuanLiPosition
        {
            set { Session["IsFromRenShiGuanLiPosition"] = value; }
            get
            {
                if (Session["IsFromRenShiGuanLiPosition"] != null && Session["IsFromRenShiGuanLiPosition"].ToString() != "")
                {
                    return Session["IsFromRenShiGuanLiPosition"].ToString();
                }
                else
                {
                    return "true";
                }
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionFrameset));

            // This must run before the function ID is chosen below, because that choice reads this
            // property.
            if ((Request["IsFromRenShiGuanLiPosition"] != null) && (Request["IsFromRenShiGuanLiPosition"] != ""))
            {
                this.IsFromRenShiGuanLiPosition = Request["IsFromRenShiGuanLiPosition"];
            }

            if ((Request["framebasename"] != null) && (Request["framebasename"] != ""))
            {
                this.FramebaseName = Request["framebasename"];
            }
            if ((Request["treeviewname"] != null) && (Request["treeviewname"] != ""))
            {
                this.TreeviewName = Request["treeviewname"];
            }
            if ((Request["frmrighturl"] != null) && (Request["frmrighturl"] != ""))
            {
                this.FrmrightUrl = Request["frmrighturl"];
            }
            if ((Request["DisplayBS"] != null) && (Request["DisplayBS"] != ""))
            {
                pramDisplayBS = Request["DisplayBS"];
            }
            else
            {
                pramDisplayBS = "";
            }
            pramShowType = Request["ShowType"];
            pramFrameworkId = Request["FrameworkId"];
            pramAllowMultiSelect = Request["AllowMultiSelect"];
            pramShowLevel = Request["ShowLevel"];
            pramSelectType = Request["SelectType"];
            pramCustomRootItem = Request["CustomRootItem"];
            pramCustomRootItemDataType = Request["CustomRootItemDataType"];
            pramCustomRootItemData = Request["CustomRootItemData"];
            pramSelectedID = Request["SelectedID"];

            string functionID = "";
            // In the "true" branch the function ID is fixed and the licence is checked with a
            // fixed group code. In the other branch both the function ID and the group depend on
            // the tree view name and on the session.
            if (IsFromRenShiGuanLiPosition == "true")
            {
                functionID = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
                try
                {
                    LoginLib.CheckDog("rs");

                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }


            }

            else
            {
                // The comparison ignores case and surrounding spaces, so " ObjectiveSearch " also
                // selects the first ID. An empty TreeviewName selects the second.
                if (TreeviewName.ToLower().Trim() == "objectivesearch")
                {
                    functionID = "7471A19F-37BB-4549-BCD3-B0CCFA3A812A";
                }
                else
                {
                    functionID = "5456CD48-9639-453E-8DBD-EDC7BAE00294";
                }

                // The default group code is replaced by the session's UserGroupType whenever that
                // session entry exists.
                string groupType = "jlr";

                if (Session["UserGroupType"] != null)
                {
                    groupType = Session["UserGroupType"].ToString();
                }


                // If the check throws, the error page is shown and the method returns before
                // f7Permission is assigned, leaving it null.
                try
                {
                    LoginLib.CheckDog(groupType);
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
            }


            // The ranges are joined with commas and no trailing separator. For example,
            // {"A","B","C"} becomes "A,B,C", and an empty array becomes an empty string.
            string[] rangs = WebUtils.GetUserPermissionRanges(new Guid(functionID));
            if (rangs.Length > 0)
            {
                string permission = string.Empty;
                foreach (string single in rangs)
                {
                    if (permission != string.Empty)
                        permission += ",";
                    permission += single;
                }
                f7Permission = permission;


            }
            else
            {
                f7Permission = "";
            }

        }


        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
