/*
 * Builds the filter page for a salary grade statistic report. On the first request it checks menu
 * permission, resolves the current user's organizational unit, and fills the controls. The values
 * come either from a saved filter schema, whose HighLevels text is split on '~', or from defaults
 * that depend on whether the user's unit matches one of the permission codes. It then stores the
 * permission codes as a comma-joined string in ViewState through RangesCode. On a postback only
 * the checkbox captions are refreshed and the script literal is cleared.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.HR_SLWeb.SLSystem
{
    public class SLGradeStatisticReportAdvance : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtDept;
        protected System.Web.UI.WebControls.TextBox txtCompany;
        protected System.Web.UI.WebControls.TextBox txtjob;
        protected System.Web.UI.WebControls.CheckBox ckb1;
        protected System.Web.UI.WebControls.CheckBox ckb2;
        protected System.Web.UI.WebControls.CheckBox ckb3;
        protected System.Web.UI.WebControls.CheckBox ckb4;
        protected System.Web.UI.WebControls.TextBox txtGradeVerName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden jobid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden GradeVerGUID;

        /// <summary>
        /// Kept in ViewState so it survives postbacks; it returns an empty string until Page_Load
        /// assigns it on the first request.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                object storedValue = ViewState["RangesCode"];
                if (storedValue == null)
                {
                    return string.Empty;
                }
                return storedValue.ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SLGradeStatisticReportAdvance));
            ckb1.Text = HRResource.GetResource("在职","009024037405");
            ckb2.Text = HRResource.GetResource("离职","009024037406");
            ckb3.Text = HRResource.GetResource("离退休","009024037407");
            ckb4.Text = HRResource.GetResource("不在职","009024037409");
            // This is cleared on every request, so script text set during an earlier request is
            // not emitted again.
            ltscript.Text = string.Empty;
            if (!IsPostBack)
            {
                int logid = SystemManager.K3Log.LogStart(this);//aspx排除问题：其它模块需要复制此行代码
                schemeid.Value = Request["SchemaId"];
                string strGuid = "6353972c-486f-4500-a608-6b2ae94e271f";
                // These are the permission codes for this menu GUID; an empty array means the user
                // has no access to the report.
                string[] PCode = WebUtils.GetPermissionCode(new Guid(strGuid));
                // The session menu id is recorded before the permission check, so it is set even
                // when access is refused below.
                Session["CurrentSelectedMenuId"] = strGuid;
                // With no codes, the page alerts, sends the parent frame back to the report main
                // page, and Response.End stops any further processing.
                if (PCode.Length == 0)
                {
                    string Script = "<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！","009024037414") + "');parent.self.location = '../Report/WebReport_Main.aspx?ReportType=91';</script>";
                    Response.Write(Script);
                    Response.End();
                    return;
                }

                ReportRefData data = new ReportRefData("SalaryPointGradeFilter");
                DataTable dt = data.MultiTableInfo;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    // The item text follows the session language, lower-cased: "en" takes
                    // TableEnName, "zh-cht" takes TableChtName, and any other value takes
                    // TableName.
                    switch (Session["CurrentLanguage"].ToString().ToLower())
                    {
                        case "en":
                            item.Text = dt.Rows[i]["TableEnName"].ToString();
                            break;
                        case "zh-cht":
                            item.Text = dt.Rows[i]["TableChtName"].ToString();
                            break;
                        default: item.Text = dt.Rows[i]["TableName"].ToString();
                            break;
                    }
                    item.Value = dt.Rows[i]["TableID"].ToString();
                }

                Guid companyID = BaseFramework.ID;

                User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(System.Web.HttpContext.Current.User.Identity.Name);
                string strUnitCode;
                string strUnitName;
                Employee emp = currentUser.Owner;
                // The default unit falls back in order: the employee's department, then the
                // employee's company, then the unit with code "KD01" under the current framework
                // company.
                if (emp.Department != null)
                {
                    strUnitCode = ((OrganizationalUnit)emp.Department).Code;
                    strUnitName = ((OrganizationalUnit)emp.Department).Name;
                }
                else if (emp.Company != null)
                {
                    strUnitCode = ((OrganizationalUnit)emp.Company).Code;
                    strUnitName = ((OrganizationalUnit)emp.Company).Name;
                }
                else
                {
                    OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(companyID, "KD01");
                    strUnitCode = unit.Code;
                    strUnitName = unit.Name;
                }

                // The saved schema is used only when SchemaId is present and non-empty. In the
                // '~'-separated fields, 0 holds status codes, 1 the company name, 2 and 3 the job
                // id and name, 6 the unit code, and 7 and 8 the grade version GUID and name.
                // Fields 4 and 5 are not read here, and fewer than nine fields throws.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema fs = new FilterSchema(new Guid(Request["SchemaId"]));
                    string strHighLevels = fs.HighLevels;
                    string[] strHigh = strHighLevels.Split(new char[] { '~' });

                    // Any exception while applying the status codes is swallowed, so the remaining
                    // fields are still loaded with whatever checkboxes were already set.
                    try
                    {
                        SetSchemaEmpStatus(strHigh[0]);
                    }
                    catch
                    {

                    }
                    txtCompany.Text = strHigh[1];
                    unitcode.Value = strHigh[6];

                    jobid.Value = strHigh[2];
                    txtjob.Text = strHigh[3];

                    GradeVerGUID.Value = strHigh[7];
                    txtGradeVerName.Text = strHigh[8];
                }
                else
                {
                    // With no schema, "在职" (ckb1) is the default status and the unit is picked
                    // from the permission codes below.
                    ckb1.Checked = true;    //多选框默认选定为“在职”

                    // This is a case-insensitive substring test: unit code "01.02" with permission
                    // code "01" sets isSuperior and keeps the user's own unit. Otherwise the unit
                    // named by PCode[0] is used; PCode is known to be non-empty because of the
                    // earlier check.
                    bool isSuperior = false;
                    foreach (string code in PCode)
                    {
                        if (strUnitCode.ToUpper().IndexOf(code.ToUpper()) != -1)
                        {
                            isSuperior = true;
                            break;
                        }
                    }
                    if (isSuperior)
                    {
                        txtCompany.Text = strUnitName;
                        unitcode.Value = strUnitCode;
                    }
                    else
                    {
                        OrganizationalUnit ou;
                        ou = OrganizationalUnit.GetOrganizationalUnit(companyID, PCode[0]);
                        txtCompany.Text = ou.Name;
                        unitcode.Value = PCode[0];
                    }
                }
                //把PCode拼为StrPCode;为ifram传递参数
                {
                    // The codes are joined with commas without a trailing separator, so
                    // {"01","03"} becomes "01,03" and an empty array gives "".
                    string strPCode = string.Empty;
                    foreach (string code in PCode)
                    {
                        if (strPCode != string.Empty)
                        {
                            strPCode += ",";
                        }
                        strPCode += code;
                    }
                    RangesCode = strPCode;
                }
                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(logid);//aspx排除问题：其它模块需要复制此行代码
            }
        }

        /// <summary>
        /// Splits a comma-separated status list and checks ckb1 through ckb4 for codes "1" to "4".
        /// "0" and unknown codes are ignored. This method only sets boxes to checked and never
        /// clears them, so "1,3" checks ckb1 and ckb3 and leaves the others as they were.
        /// </summary>
        private void SetSchemaEmpStatus(string strstatus)
        {
            foreach (string statusCode in strstatus.Split(new char[] { ',' }))
            {
                string status = statusCode;
                if (status != null)
                {
                    switch (status)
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

                        case "4":
                            this.ckb4.Checked = true;
                            break;
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so Page_Load is attached before the Load
        /// event is raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
