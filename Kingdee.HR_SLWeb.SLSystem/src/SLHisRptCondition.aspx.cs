/*
 * Builds the filter page for the salary change history report. On the first request it checks the
 * "epa" license and the report permission, sets default dates and the "未启用" status, and resolves
 * the current user's unit. It then restores every control from a saved schema's twelve
 * '~'-separated fields, or defaults the unit from the permission codes. Finally it keeps the
 * comma-joined codes in ViewState as RangesCode. On a postback only the checkbox captions are set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.HR_SLWeb.SLSystem
{
public class SLHisRptCondition: Kingdee.HR.Base.KDBasePage
{
    protected CheckBox ckbDisable;
    protected CheckBox ckbEnable;
    protected CheckBox ckbProhibit;
    //---只读Hidden---
    protected HtmlInputHidden hdStartDate;
    protected HtmlInputHidden hdStopDate;
    protected HtmlInputHidden hdSchemaId;

    protected System.Web.UI.WebControls.TextBox txtUnit;
    protected System.Web.UI.WebControls.TextBox txtSLSchema;
    protected System.Web.UI.WebControls.TextBox txtEmp;

    protected HtmlInputHidden hdUnitCode;
    protected HtmlInputHidden hdSLSchemaId;
    protected HtmlInputHidden hdEmpId;
    protected HtmlInputHidden hdUnitId;

    /// <summary>
    /// Kept in ViewState across postbacks; it returns an empty string when nothing was stored.
    /// </summary>
    protected string RangesCode
    {
        get
        {
            object storedCodes = ViewState["RangesCode"];
            if (storedCodes != null)
            {
                return storedCodes.ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["RangesCode"] = value;
        }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        this.PrepareResources(typeof(SLHisRptCondition));
        ckbDisable.Text = HRResource.GetResource("未启用","009024037490");
        ckbEnable.Text = HRResource.GetResource("启用","009024037465");
        ckbProhibit.Text = HRResource.GetResource("禁用","009024037467");
        if (!IsPostBack)
        {
            try
            {
                // If the license check throws, the user is sent to the error page and the rest of
                // the first-load setup is skipped.
                SystemManager.LoginLib.CheckDog("epa");
            }
            catch (Exception ex)
            {
                Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                return;
            }

            string reportId = "e97a3387-1560-4921-b986-98eb103b8144";
            hdSchemaId.Value = Request["SchemaId"];
            string[] PCode = WebUtils.GetPermissionCode(new Guid(reportId));
            // An empty permission list makes the page alert, redirect the parent frame, and end
            // the response.
            if (PCode.Length == 0)
            {
                string Script = "<script>alert('" + Resources["504934"] + "');parent.self.location = 'WebReport_Main.aspx?ReportType=1';</script>";
                Response.Write(Script);
                Response.End();
                return;
            }

            // The defaults are an open start date and today's date in yyyy-MM-dd form as the stop
            // date; a saved schema overwrites both.
            hdStartDate.Value = string.Empty;
            hdStopDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
            ckbDisable.Checked = true;//多选框默认选定为“未启用”

            Guid companyID = BaseFramework.ID;

            // UserID must parse as a GUID, or the Guid constructor throws here.
            User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(UserID));
            string strUnitCode;
            string strUnitName;
            string strUnitID;
            Employee emp = currentUser.Owner;
            // The unit falls back from department to company to the unit with code "KD01". The id
            // is kept as text for the hidden field.
            if (emp.Department != null)
            {
                strUnitCode = ((OrganizationalUnit)emp.Department).Code;
                strUnitName = ((OrganizationalUnit)emp.Department).Name;
                strUnitID = ((OrganizationalUnit)emp.Department).ID.ToString();
            }
            else if (emp.Company != null)
            {
                strUnitCode = ((OrganizationalUnit)emp.Company).Code;
                strUnitName = ((OrganizationalUnit)emp.Company).Name;
                strUnitID = ((OrganizationalUnit)emp.Company).ID.ToString();
            }
            else
            {
                OrganizationalUnit company = OrganizationalUnit.GetOrganizationalUnit(companyID, "KD01");
                strUnitCode = company.Code;
                strUnitName = company.Name;
                strUnitID = company.ID.ToString();
            }

            // Field order is: 0 unit id, 1 unit code, 2 unit name, 3 and 4 salary schema id and
            // name, 5 and 6 employee id and name, 7 and 8 start and stop dates, and 9 to 11 the
            // three status flags. bool.Parse accepts only "true" or "false" text, in any case, and
            // throws a FormatException on anything else.
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema fs = new FilterSchema(new Guid(Request["SchemaId"]));
                string[] strs= fs.HighLevels.Split(new char[] { '~' });
                hdUnitId.Value=strs[0];
                hdUnitCode.Value=strs[1];
                txtUnit.Text=strs[2];
                hdSLSchemaId.Value=strs[3];
                txtSLSchema.Text=strs[4];
                hdEmpId.Value=strs[5];
                txtEmp.Text=strs[6];
                hdStartDate.Value=strs[7];
                hdStopDate.Value=strs[8];
                
                ckbDisable.Checked =bool.Parse(strs[9]);
                ckbEnable.Checked = bool.Parse(strs[10]);
                ckbProhibit.Checked =bool.Parse(strs[11]);
            }
            else
            {
                // A case-insensitive substring match of any permission code inside the user's unit
                // code keeps the user's own unit; otherwise the unit for PCode[0] fills all three
                // unit fields.
                bool isSuperior = false;
                foreach (string permissionCode in PCode)
                {
                    if (strUnitCode.ToUpper().IndexOf(permissionCode.ToUpper()) != -1)
                    {
                        isSuperior = true;
                        break;
                    }
                }
                if (isSuperior)
                {
                    txtUnit.Text = strUnitName;
                    hdUnitCode.Value = strUnitCode;
                    hdUnitId.Value = strUnitID;
                }
                else
                {
                    OrganizationalUnit ou;
                    ou = OrganizationalUnit.GetOrganizationalUnit(companyID, PCode[0]);
                    txtUnit.Text = ou.Name;
                    hdUnitCode.Value = PCode[0];
                    hdUnitId.Value = ou.ID.ToString();
                }
            }
            //把PCode拼为StrPCode;为ifram传递参数
            {
                // The codes are joined as "a,b,c"; a single code gives that code with no comma.
                string strPCode = string.Empty;
                foreach (string permissionCode in PCode)
                {
                    if (strPCode != string.Empty)
                    {
                        strPCode += ",";
                    }
                    strPCode += permissionCode;
                }
                RangesCode = strPCode;
            }
        }
    }

    #region Web 窗体设计器生成的代码
    /// <summary>
    /// InitializeComponent wires Page_Load before base.OnInit raises the initialization chain.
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
