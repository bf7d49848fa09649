/*
 * Entry page for the appraisal result report by organisational unit: it checks the license and the
 * permission, then pre-fills the filter fields. On first load the "advance" request value decides
 * which license group CheckDog verifies and which permission Guid goes into PermissionString. A
 * failed check redirects to the error page and stops. The permission is then validated and its
 * code stored in RangesCode. When a SchemaId is given, the saved filter's HighLevels string fills
 * the period/solution and unit fields. Page state lives in view state, and postbacks do nothing in
 * Page_Load.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalResultOrgUnitReport_Advance : KDBasePage
    {
        //评价人Permission
        protected System.Guid PermissionString
        {
            // Holds a permission Guid in view state, chosen on first load from the advance value.
            // It is Guid.Empty until then.
            get
            {
                if (this.ViewState["PermissionString"] != null)
                {
                    return new System.Guid(this.ViewState["PermissionString"].ToString());
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                this.ViewState["PermissionString"] = value;
            }
        }

        //方案Id
        protected System.Guid SolutionId
        {
            get
            {
                if (this.ViewState["SolutionId"] != null)
                {
                    return new System.Guid(this.ViewState["SolutionId"].ToString());
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                this.ViewState["SolutionId"] = value;
            }
        }
        //业务期间Id
        protected string PeriodIds
        {
            get
            {

                if (this.ViewState["PeriodId"] != null)
                {
                    return this.ViewState["PeriodId"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.ViewState["PeriodId"] = value;
            }
        }

        protected global::System.Web.UI.WebControls.TextBox txtUnitName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;
        protected global::System.Web.UI.WebControls.TextBox txtPeriodSolutionName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;
        /// <summary>
        /// Holds the permission code that WebUtils.GetPermissionCode returns for PermissionString.
        /// It is empty until first load sets it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.Appraisal.AppraisalResultOrgUnitReport_Advance));
            if (!IsPostBack)
            {
                string strAdvance = "";
                try
                {
                    // A missing "advance" value makes ToLower throw. The catch turns that into an
                    // empty string, which takes the non-menu branch.
                    strAdvance = this.Request["advance"].ToLower();
                }
                catch
                {
                    strAdvance = "";
                }

                //加密狗验证
                if (strAdvance == "menu")
                {
                    try
                    {
                        // The "menu" value checks the "jx" group and uses the first permission
                        // Guid.
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");
                    }
                    catch (Exception ex)
                    {
                        RedirectErrorPage(this, ex);
                        return;
                    }
                    PermissionString = new Guid("CBD97169-B16F-446D-B16B-DC711F9E8F53");
                }
                else
                {
                    // Every other value checks the session's UserGroupType and uses the second
                    // permission Guid. When the session has no UserGroupType, "gr" is used.
                    string UserGroupType = "gr";
                    if (Session["UserGroupType"] != null)
                        UserGroupType = Session["UserGroupType"].ToString();
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(UserGroupType);
                    }
                    catch (Exception ex)
                    {
                        RedirectErrorPage(this, ex);
                        return;
                    }
                    PermissionString = new Guid("BCCB4126-C827-4CEC-8EE2-A0751DB35874");
                }                
                // Runs after either branch, so both permission Guids pass the same validation
                // before RangesCode is computed from them.
                ValidatePermission(PermissionString);
                RangesCode = WebUtils.GetPermissionCode(new Guid[] { PermissionString });

                txtUnitName.Text = "";

                // Cleared first, so the unit fields stay empty when there is no schema or its unit
                // part is empty.
                hdunitid.Value = ""; //保存行政组织ID
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string HighValue = schema.HighLevels;
                    // HighLevels holds two parts separated by '~', each in the form "name,id". For
                    // "Q1,id1~Sales,id2", the period/solution box gets "Q1" with hidden id1, and
                    // the unit box gets "Sales" with hidden id2. An empty part leaves its fields
                    // as they are.
                    string[] multiValue = HighValue.Split('~');
                    if (multiValue[0] != "")
                    {
                        string[] single_solutionValue = multiValue[0].Split(',');
                        txtPeriodSolutionName.Text = single_solutionValue[0];
                        hdPeriodId.Value = single_solutionValue[1];


                    }
                    if (multiValue[1] != "")
                    {
                        string[] singleValue = multiValue[1].Split(',');
                        txtUnitName.Text = singleValue[0];
                        hdunitid.Value = singleValue[1];

                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so that Page_Load is attached before
            // Load fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
