/*
 * Sets up the advanced filter page for the appraisal result report. On the first request the
 * "advance" query value picks the entry mode. "menu" runs CheckDog with "jx" and uses one
 * permission GUID; any other value runs CheckDog with the session's UserGroupType and uses
 * another. If that check fails, the page redirects to the error page and stops. Otherwise it
 * validates the chosen permission, stores its range code, clears the unit fields and restores
 * period, unit and performer selections from a saved filter schema when a SchemaId is passed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessLogic.Appraisal;
using Kingdee.ERP.HRMS.Utility;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalResultReport_Advance : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;
        protected System.Web.UI.WebControls.TextBox txtPerformer;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPerformerId;
        protected System.Web.UI.WebControls.TextBox txtPeriodSolutionName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;

        #region 属性

        /// <summary>
        /// Stored in ViewState and parsed back from its string form; reads as Guid.Empty when
        /// unset.
        /// </summary>
        protected System.Guid SolutionId
        {
            get
            {
                if (ViewState["SolutionId"] != null)
                {
                    return new Guid(ViewState["SolutionId"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["SolutionId"] = value;
            }
        }

        /// <summary>
        /// Kept under the ViewState key "PeriodId"; reads as an empty string when unset.
        /// </summary>
        protected string PeriodIds
        {
            get
            {
                if (ViewState["PeriodId"] != null)
                {
                    return ViewState["PeriodId"].ToString();
                }
                return "";
            }
            set
            {
                ViewState["PeriodId"] = value;
            }
        }

        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// Holds the permission GUID chosen in Page_Load, so later postbacks can read it from
        /// ViewState; reads as Guid.Empty when unset.
        /// </summary>
        protected System.Guid PermissionString
        {
            get
            {
                if (ViewState["PermissionString"] != null)
                {
                    return new Guid(ViewState["PermissionString"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalResultReport_Advance));
            if (!IsPostBack)
            {
                // Any exception while reading the value, including a missing "advance" parameter,
                // leaves it empty and selects the non-menu path. ToLower makes "Menu" and "MENU"
                // match as well.
                string advance = "";
                try
                {
                    advance = Request["advance"].ToLower();
                }
                catch
                {
                    advance = "";
                }
                if (advance == "menu")
                {
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");
                    }
                    catch (Exception en)
                    {
                        KDBasePage.RedirectErrorPage(this, en);
                        // Returning here stops the rest of Page_Load after the redirect, so no
                        // permission or schema work runs.
                        return;
                    }
                    PermissionString = new Guid("B45EFFB5-0C35-443A-87CE-044131886E8B");
                }
                else
                {
                    string gr = "gr";
                    // Falls back to "gr" when the session holds no UserGroupType.
                    if (Session["UserGroupType"] != null)
                    {
                        gr = Session["UserGroupType"].ToString();
                    }
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(gr);
                    }
                    catch (Exception en)
                    {
                        KDBasePage.RedirectErrorPage(this, en);
                        return;
                    }
                    PermissionString = new Guid("2D2F9636-7A14-4DDB-BE18-9678B70D6364");
                }
                // The permission is validated before its range code is computed and stored.
                ValidatePermission(PermissionString);
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new System.Guid[] { PermissionString });

                txtUnitName.Text = "";
                hdunitid.Value = "";

                //////////////////////////////////
                /// 把过滤框架里的值带入过滤界面
                /// /////////////////////////////
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema schema =
                        new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema(new Guid(Request["SchemaId"]));
                    string content = schema.HighLevels;
                    // HighLevels is read as three '~'-separated parts: period, unit and performer.
                    // Each non-empty part is "name,id", with the name going to the text box and
                    // the id to its hidden field. For "P1,p9~~E1,e4" the period gets P1 and p9,
                    // the unit stays as cleared above, and the performer gets E1 and e4.
                    string[] Contents = content.Split('~');
                    if (Contents[0] != "")
                    {
                        string[] temp = Contents[0].Split(',');
                        txtPeriodSolutionName.Text = temp[0];
                        hdPeriodId.Value = temp[1];
                    }
                    if (Contents[1] != "")
                    {
                        string[] temp = Contents[1].Split(',');
                        txtUnitName.Text = temp[0];
                        hdunitid.Value = temp[1];
                    }
                    if (Contents[2] != "")
                    {
                        string[] temp = Contents[2].Split(',');
                        txtPerformer.Text = temp[0];
                        hdPerformerId.Value = temp[1];
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load is attached before the
            // Load event fires.
            base.OnInit(e);
        }
        #endregion

        /// <summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
    }
}
