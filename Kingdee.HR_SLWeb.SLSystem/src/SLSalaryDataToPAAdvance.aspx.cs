/*
 * Backs the advanced filter page for the salary-data-to-PA migration report. On the first request
 * it saves the schema id in a hidden field, runs a license check with CheckDog and a permission
 * check, and sends the user to an error page if either fails. Next it works out a default
 * organizational unit from the user's department, then company, then the unit coded "KD01". It
 * fills the code, name, position, job and company fields either from the saved schema's HighLevels
 * text or from that default unit limited by the user's permission ranges. Finally it stores the
 * ranges comma-joined in view state as RangesCode so they are still available on postback.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using System;
using Kingdee.ERP.HRMS.Common;
using HRMSUIV92.UserControls;
namespace Kingdee.HR_SLWeb.SLSystem
{
    public class SLSalaryDataToPAAdvance : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.TextBox txtJob;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;
        protected System.Web.UI.WebControls.TextBox txtCompany;
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;

        #region 属性

        /// <summary>
        /// 范围编码
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string when nothing has been stored yet; otherwise it returns the
            // stored text.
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

            // The value is kept in ViewState because it is computed only on the first request and
            // has to survive postbacks.
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            //添加ResourceManager
            base.PrepareResources(typeof(SLSalaryDataToPAAdvance));
            // The literal keeps its text in view state, so it is cleared on every request to stop
            // a script from an earlier response being sent again.
            ltscript.Text = string.Empty;
            if (!IsPostBack)
            {
                int iStart = SystemManager.K3Log.LogStart(this);

                // The raw query value is stored as-is, even when it is null or empty.
                this.schemeid.Value = Request["SchemaId"];
                //权限
                System.Guid gdPermissionItemID = new Guid("19e7f608-16b9-48fc-b10b-38852e97a96f");

                try
                {
                    // Any exception from the license check sends the user to the shared error
                    // page, and the return stops the rest of the first-load setup.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("epa");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this.Page, ex);
                    return;
                }
                //验证用户的角色是否有权限
                if (!WebUtils.ValidatePermission(gdPermissionItemID))
                {
                    // The localized message is URL-encoded because it travels as the ErrorText
                    // query value of the error page.
                    string sRedirURL = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    sRedirURL += this.Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("您的权限不够，请与管理员联系！", "009024037414"));
                    this.Response.Redirect(sRedirURL);
                    return;
                }


                //获取可以管理的范围
                string[] rangs = WebUtils.GetUserPermissionRanges(gdPermissionItemID);
                //资资迁移表头
                ReportRefData reportRefData = new ReportRefData("SLSalaryDataToPA");
                DataTable dtGradePayPAData = reportRefData.MultiTableInfo;

                //得到迁移表头
                for (int i = 0; i < dtGradePayPAData.Rows.Count; i++)
                {
                    ListItem listItem = new ListItem();

                    switch (Session["CurrentLanguage"].ToString().ToLower())
                    {
                        case "en":
                            listItem.Text = dtGradePayPAData.Rows[i]["TableEnName"].ToString();
                            break;
                        case "zh-cht":
                            listItem.Text = dtGradePayPAData.Rows[i]["TableChtName"].ToString();
                            break;

                        default:
                            listItem.Text = dtGradePayPAData.Rows[i]["TableName"].ToString();
                            break;
                    }

                    listItem.Value = dtGradePayPAData.Rows[i]["TableID"].ToString();
                }

                Guid companyID = Framework.BaseFramework.ID;
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(HttpContext.Current.User.Identity.Name);
                Employee employee = user.Owner;
                string strCode; string strName;
                // The fallback order for the default unit is the employee's department, then the
                // employee's company, then the unit coded "KD01" under the current framework ID.
                // Its code and name are used only when no schema is given.
                if (employee.Department != null)
                {
                    strCode = employee.Department.Code;
                    strName = employee.Department.Name;
                }
                else if (employee.Company != null)
                {
                    strCode = employee.Company.Code;
                    strName = employee.Company.Name;
                }
                else
                {
                    OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(companyID, "KD01");
                    strCode = org.Code;
                    strName = org.Name;
                }

                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string strHighLevels = filterSchema.HighLevels;
                    // HighLevels holds code~name~position~job, then either company (five parts) or
                    // unit code~company (six parts). For example, "c~n~p~j~U01~Dept" puts U01 in
                    // the hidden unitcode field and Dept in txtCompany. Any other length of at
                    // least four leaves the company fields blank; fewer than four throws when
                    // indexing.
                    string[] arraHighLevels = strHighLevels.Split('~');
                    txtCode.Text = arraHighLevels[0];
                    txtName.Text = arraHighLevels[1];
                    txtPosition.Text = arraHighLevels[2];
                    txtJob.Text = arraHighLevels[3];
                    if (arraHighLevels.Length == 5)
                    {
                        txtCompany.Text = arraHighLevels[4];
                    }
                    else if (arraHighLevels.Length == 6)
                    {
                        this.unitcode.Value = arraHighLevels[4];
                        txtCompany.Text = arraHighLevels[5];
                    }
                }
                else
                {
                    // A match means the default unit's code contains one of the permitted range
                    // codes anywhere in it, ignoring case. For example, code "01.02" matches range
                    // "01".
                    bool isEqual = false;
                    foreach (string str in rangs)
                    {
                        if (strCode.ToUpper().IndexOf(str.ToUpper()) != -1)
                        {
                            isEqual = true;
                            break;
                        }
                    }
                    if (isEqual)
                    {
                        txtCompany.Text = strName;
                        this.unitcode.Value = strCode;
                    }
                    else
                    {
                        // When there is no match, the first permitted range is used instead, both
                        // as the code and, through a lookup, for the displayed name. An empty
                        // range array makes rangs[0] throw here.
                        OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(companyID, rangs[0]);
                        txtCompany.Text = org.Name;
                        this.unitcode.Value = rangs[0];
                    }
                }
                //获取权限
                string strRangesCode = string.Empty;
                // Joins the ranges with commas and no trailing separator; for example, {"01","02"}
                // becomes "01,02".
                foreach (string str in rangs)
                {
                    if (strRangesCode != string.Empty)
                    {
                        strRangesCode += ",";
                    }
                    strRangesCode += str;
                }
                
                this.RangesCode = strRangesCode;
                
                SystemManager.K3Log.LogEnd(iStart, 0);
            }
        }

        #region Web 窗体设计器生成的代码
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
