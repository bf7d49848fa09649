/*
 * Prepares the advanced filter form for salary grading schemes on first load. It checks the
 * license and the group permission, works out the user's organisational unit, and fills the form
 * either from a saved scheme named by SchemaId or from defaults bounded by the user's permission
 * ranges. A saved scheme stores its conditions as one '~'-separated string whose positions map to
 * the status checkboxes and the unit, job and grade-version fields. SetSchemaEmpStatus decodes the
 * status part. The joined permission ranges are kept in ViewState through RangesCode; on postbacks
 * only the checkbox captions and ltscript are set again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using HumanSystem = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

/// <summary>
/// 薪酬定级方案
/// </summary>
namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    ///SLGradeEditAdvance 的摘要说明.
    /// </summary>
    public class SLGradeEditAdvance : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtDept;
        protected System.Web.UI.WebControls.TextBox txtCompany;
        protected System.Web.UI.WebControls.TextBox txtjob;

        protected System.Web.UI.WebControls.CheckBox ckb1;
        protected System.Web.UI.WebControls.CheckBox ckb2;
        protected System.Web.UI.WebControls.CheckBox ckb3;
        protected System.Web.UI.WebControls.CheckBox ckb4;
        protected System.Web.UI.WebControls.CheckBox ckb5;
        protected System.Web.UI.WebControls.TextBox txtGradeVerName;

        /// <summary>
        /// Hidden field holding the chosen unit's code, set from the saved scheme or from the
        /// defaulting rules in Page_Load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;

        #region 2008-09-25 增加“加标语言”功能
        protected System.Web.UI.WebControls.Literal ltscript;
        #endregion

        /// <summary>
        /// Hidden copy of the SchemaId request value, set on first load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;

        /// <summary>
        /// Hidden job value, filled from position 2 of a saved scheme's conditions.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobid;

        /// <summary>
        /// Hidden grade version identifier, filled from position 7 of a saved scheme's conditions.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden GradeVerGUID;
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SLGradeEditAdvance));

            // Captions are set on every request, postbacks included. ckb1 and ckb4 share the same
            // default text but map to different status codes in SetSchemaEmpStatus.
            ckb1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("在职", "009024037405");
            ckb2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离职", "009024037406");
            ckb3.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退休", "009024037407");
            ckb4.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("在职", "009024037408");
            ckb5.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不在职", "009024037409");

            #region 2008-09-25 增加“加标签”功能.
            // Cleared on every request, so the literal emits nothing unless later code sets it.
            ltscript.Text = string.Empty;
            #endregion
            if (!IsPostBack)
            {
                int styleId = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
                schemeid.Value = base.Request["SchemaId"];
                string strGUID = "7CBE815C-18F7-46A7-A816-8BED363AC3B2";
                // The permission group uses the first GUID unless advance is exactly Salary, which
                // switches it to the second.
                if (base.Request["advance"] != null && base.Request["advance"] == "Salary")
                {
                    strGUID = "20876032-8759-4CEB-BABB-32125309B776";
                }
                Guid groupGuid = new Guid(strGUID);
                                try
                {
                    // A failing license check sends the user to the error page and ends the load
                    // before the permission check.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("epa");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                     return ;
                }

                if(!WebUtils.ValidatePermission(groupGuid))
                {
                    string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    url = url + Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037157"));
                    Response.Redirect(url);
                    return;
                }
                string[] ranges = WebUtils.GetUserPermissionRanges(groupGuid);
                ReportRefData rrd = new ReportRefData("SalaryPointGradeFilter");

                #region 数据表
                DataTable table = rrd.MultiTableInfo;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    switch (Session["CurrentLanguage"].ToString().ToLower())
                    {
                        case "en":
                            item.Text = table.Rows[i]["TableEnName"].ToString();
                            break;
                        case "zh-cht":
                            item.Text = table.Rows[i]["TableChtName"].ToString();
                            break;
                        default:
                            item.Text = table.Rows[i]["TableName"].ToString();
                            break;
                    }

                    item.Value = table.Rows[i]["TableID"].ToString();
                }
                #endregion
                // The current set identifier is used for both unit lookups by code below.
                Guid gCurrentSetID = HumanSystem.Framework.BaseFramework.ID;
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(HttpContext.Current.User.Identity.Name);
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = user.Owner as Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee;
                // The user's unit comes from the employee's department, else from the company,
                // else from the unit coded KD01 in the current set.
                string userdeptcode, userdeptname;



                //为了区分公司人员和部门人员
                if (emp.Department != null)
                {
                    userdeptcode = ((HumanSystem.OrganizationalUnit)emp.Department).Code;
                    userdeptname = ((HumanSystem.OrganizationalUnit)emp.Department).Name;
                }
                else if (emp.Company != null)
                {
                    userdeptcode = ((HumanSystem.OrganizationalUnit)emp.Company).Code;
                    userdeptname = ((HumanSystem.OrganizationalUnit)emp.Company).Name;
                }
                else
                {
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit _orgunit =
                        HumanSystem.OrganizationalUnit.GetOrganizationalUnit(gCurrentSetID, "KD01");
                    userdeptcode = _orgunit.Code;
                    userdeptname = _orgunit.Name;

                }

                // A non-empty SchemaId loads that saved scheme, and HighLevels is split on '~' and
                // read by position. It needs at least nine parts: 0 statuses, 1 unit name, 2 job,
                // 3 job text, 6 unit code, 7 grade version id and 8 grade version name.
                if (base.Request["SchemaId"] != null && base.Request["SchemaId"] != "")
                {
                    FilterSchema fs = new FilterSchema(new Guid(base.Request["SchemaId"]));
                    string gathConditions = fs.HighLevels;
                    string[] aryConds = gathConditions.Split('~');
                    try
                    {
                        // Errors while decoding the status list are ignored, so the remaining
                        // fields still load.
                        this.SetSchemaEmpStatus(aryConds[0]);
                    }
                    catch (Exception e1)
                    {
                    }
                    this.txtCompany.Text = aryConds[1];//aryConds[1] 单位名称
                    this.unitcode.Value = aryConds[6];
                    this.jobid.Value = aryConds[2];//新加 
                    this.txtjob.Text = aryConds[3]; //工资类别

                    this.GradeVerGUID.Value = aryConds[7];
                    this.txtGradeVerName.Text = aryConds[8];
                }
                else
                {
                    // Without a scheme, ckb1 is checked by default and the unit is chosen from the
                    // user's permission ranges.
                    this.ckb1.Checked = true;
                    bool isOk = false;
                    foreach (string tem in ranges)
                    {
                        // The match is a case-insensitive substring test. User code 0102 with
                        // range 01 matches, and so does 0301, because 01 occurs anywhere in it.
                        if (userdeptcode.ToUpper().IndexOf(tem.ToUpper()) != -1)
                        {
                            isOk = true;
                            break;
                        }
                    }
                    if (isOk)
                    {
                        this.txtCompany.Text = userdeptname;
                        this.unitcode.Value = userdeptcode;//获取编码
                    }
                    else
                    {
                        // When no range occurs in the user's code, the unit of the first range is
                        // used, so ranges must have at least one entry here.
                        HumanSystem.OrganizationalUnit orgunit =
                      HumanSystem.OrganizationalUnit.GetOrganizationalUnit(gCurrentSetID, ranges[0]);
                        this.txtCompany.Text = orgunit.Name;
                        this.unitcode.Value = ranges[0];

                    }
                }
                {
                    // Ranges are joined with commas, so {01, 0102} gives 01,0102, and an empty
                    // ranges array gives the empty string.
                    string joinedRanges = string.Empty;
                    foreach (string range in ranges)
                    {
                        if (joinedRanges != string.Empty)
                        {
                            joinedRanges += ",";
                        }
                        joinedRanges += range;
                    }
                    RangesCode = joinedRanges;
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(styleId, 0);
                }


            }
        }

        /// <summary>
        /// Backed by ViewState, so the value set on first load is still there on postbacks. A read
        /// returns the empty string when nothing was stored.
        /// </summary>
        protected string RangesCode
        {
            get {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return this.ViewState["RangesCode"].ToString();
            }
            set {
                this.ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// 显示方案中存储的考勤状态的值
        /// </summary>
        /// <param name="strstatus"></param>
        private void SetSchemaEmpStatus(string strstatus)
        {
            // Each comma-separated code checks one box: 1, 2 and 3 map to ckb1 to ckb3, 100 to
            // ckb4 and 4 to ckb5, while 0 and unknown codes are ignored. For example 1,100 checks
            // ckb1 and ckb4. Boxes are only ever checked here, never cleared.
            string[] aryStatus = strstatus.Split(',');
            foreach (string strTemp in aryStatus)
            {
                switch (strTemp)
                {
                    case "0":
                        break;
                    case "1":
                        this.ckb1.Checked = true;
                        break;
                    case "2":
                        this.ckb2.Checked = true;
                        break;
                    case "3":
                        this.ckb3.Checked = true;
                        break;
                    case "100":
                        this.ckb4.Checked = true;
                        break;
                    case "4":
                        this.ckb5.Checked = true;
                        break;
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
            base.OnInit(e);
        }

        /// <summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

    }
}
