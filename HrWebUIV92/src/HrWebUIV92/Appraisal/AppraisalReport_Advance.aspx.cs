/*
 * Loads the saved query criteria for the appraisal result report's advanced page. On the first
 * load it picks a permission id from the "advance" query value, checks that permission, and stores
 * the user's permission ranges. When a SchemaId is supplied, it fills the visible name boxes and
 * their hidden id inputs from the saved schema's "~"-separated HighLevels string. RangesCode and
 * PermissionString are kept in view state so they are still available after postbacks. A postback
 * only prepares resources and reloads nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService.WorkFlow;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.System;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.CommonLibrary.ModelDefine;
using Kingdee.ERP.HRMS.Data.Definition;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common.Define;
using Kingdee.HR.Base;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 考核结果表分析的查询条件
    /// </summary>
    public class AppraisalReport_Advance : KDBasePage
    {
        /// <summary>
        /// Holds the query mode taken from HighLevels field 0: "period", "solution" or
        /// "gatherperiod", with any other value handled as a date range.
        /// </summary>
        protected HtmlInputHidden hdradio;
        protected TextBox txtUnitName;
        protected HtmlInputHidden hdunitid;
        protected HtmlInputHidden hdDate;
        protected HtmlInputHidden hdDate1;
        protected TextBox txtGatherPeriodName;
        protected HtmlInputHidden hdGatherPeriodId;
        protected TextBox txtSolution;
        protected HtmlInputHidden hdSolutionId;
        protected TextBox txtPeriodName;
        protected TextBox txtPerformer;
        protected HtmlInputHidden hdperiodId;
        protected HtmlInputHidden hdPerformerId;
        protected TextBox txtPerformerOrgUnit;
        protected HtmlInputHidden hdPerformerOrgUnitId;

        #region 权限控制
        /// <summary>
        /// 权限控制字符串
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string until the first load sets a value, so markup that reads it
            // never gets null.
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// 权限控制字符串
        /// </summary>
        protected System.Guid PermissionString
        {
            // The setter stores a Guid, and this getter rebuilds it from the Guid's string form;
            // it returns Guid.Empty when nothing has been stored.
            get
            {
                if (ViewState["PermissionString"] != null)
                {
                    return new Guid(ViewState["PermissionString"].ToString());
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, because it comes before the IsPostBack
            // check.
            PrepareResources(typeof(HrWebUIV92.Appraisal.AppraisalReport_Advance));
            if (!IsPostBack)
            {
                // The two menu entries also need the "jx" licence check; if it fails, the page
                // goes to the error page and stops before the permission check.
                if (Request["advance"] == "menuPersonal")
                {
                    PermissionString = new Guid("d949fb8d-9165-4ba8-88b5-f04ae738f5b0");
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");//未授权功能不显示
                    }
                    catch (Exception de) 
                    {
                        RedirectErrorPage(this, de);
                        return;
                    }
                }
                else if (Request["advance"] == "menuOrgUnit")
                {
                    PermissionString = new Guid("7e2e511f-c25f-49fe-9365-3fd9a4151462");
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");//未授权功能不显示
                    }
                    catch (Exception de)
                    {
                        RedirectErrorPage(this, de);
                        return;
                    }
                }
                else
                {
                    PermissionString = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
                }
                // The permission is checked on every path, including the default one, before any
                // ranges or saved criteria are loaded.
                base.ValidatePermission(PermissionString);
                // A one-element array is built because GetPermissionCode takes a list of
                // permission ids.
                System.Guid[] permissionIds = new System.Guid[] { PermissionString };
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(permissionIds);

                // These four fields are cleared before the schema is read, so without a SchemaId
                // the unit and date boxes start empty. The period, solution and performer boxes
                // are not cleared here.
                this.txtUnitName.Text = "";
                this.hdDate.Value = "";
                this.hdDate1.Value = "";
                this.hdunitid.Value = "";
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    // A SchemaId that is not a valid Guid makes this constructor throw before any
                    // field is filled.
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    // HighLevels fields separated by "~": 0 mode, 1 "solution,id", 3 "date,date1",
                    // 4 "unit,id", 6 period id, 7 period name, 8 "gatherperiod,id", 9
                    // "performer,id". Older schemas may have 9 fields or fewer.
                    string[] highLevels = schema.HighLevels.Split('~');
                    // For example, "period~~a~~~~pid~pname" splits into 8 fields. Its mode is
                    // "period", and because 8 is greater than 7, the period id becomes "pid" and
                    // the period name "pname".
                    hdradio.Value = highLevels[0];

                    // A schema with 8 or fewer fields cannot hold the gather-period mode, so it is
                    // shown as period mode.
                    if (highLevels.Length <= 8 && hdradio.Value == "gatherperiod")
                    {
                        hdradio.Value = "period";
                    }
                    if (hdradio.Value == "period")
                    {
                        // Period fields are read only when the schema is long enough to hold
                        // indexes 6 and 7.
                        if (highLevels.Length > 7)
                        {
                            hdperiodId.Value = highLevels[6];
                            txtPeriodName.Text = highLevels[7];
                        }
                    }
                    else if (hdradio.Value == "solution") 
                    {                        
                            // A non-empty solution field must contain a comma, or reading
                            // solutions[1] throws; the text before the comma is the name and the
                            // text after it is the id.
                            if (highLevels[1] != "")
                            {
                                string[] solutions = highLevels[1].Split(',');
                                txtSolution.Text = solutions[0];
                                hdSolutionId.Value = solutions[1];
                            }
                    }
                    else if (hdradio.Value == "gatherperiod")
                    {
                            // Because of the earlier fallback to period mode, this branch is
                            // reached only when there are more than 8 fields, so index 8 exists.
                            if (highLevels[8] != "")
                            {
                                string[] gatherPeriod = highLevels[8].Split(',');
                                txtGatherPeriodName.Text = gatherPeriod[0];
                                hdGatherPeriodId.Value = gatherPeriod[1];
                            }
                    }                    
                    else
                    {
                        // Any other mode is taken as a date range and needs a comma in field 3.
                        string[] dates = highLevels[3].Split(',');
                        // If field 3 has no comma, reading dates[1] throws.
                        this.hdDate.Value = dates[0];
                        this.hdDate1.Value = dates[1];
                    }
                    // The unit field is read in every mode, so any schema that reaches this line
                    // must have at least 5 fields. A value such as "name,id" fills the unit box
                    // and the hidden unit id.
                    if (highLevels[4] != "")
                    {
                        string[] units = highLevels[4].Split(',');
                        txtUnitName.Text = units[0];
                        hdunitid.Value = units[1];
                    }
                    // Schemas of 9 or fewer fields have no performer field, so loading stops here.
                    if (highLevels.Length <= 9)
                        return;
                    // Field 9 is reached only when the schema has 10 or more fields. A non-empty
                    // value must contain a comma.
                    if (highLevels[9] != "")
                    {
                        string[] performer = highLevels[9].Split(',');
                        // The same "advance" value that chose the permission also decides which
                        // box pair receives field 9. "repOrgUnit" has no branch of its own above
                        // and falls under the default permission.
                        string req = Request["advance"];
                        // On the org-unit menus and reports, field 9 holds an organisation unit
                        // rather than a person.
                        if (req == "menuOrgUnit" || req == "repOrgUnit")
                        {
                            txtPerformerOrgUnit.Text = performer[0];
                            hdPerformerOrgUnitId.Value = performer[1];
                        }else{
                            txtPerformer.Text = performer[0];
                            hdPerformerId.Value = performer[1];
                        }
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs, so the
        /// handler is in place before the page's load stage.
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
