/*
 * The filter dialog for importing required positions. On the first request it calls
 * SystemManager.LoginLib.CheckDog("zp") and reads the user's permission codes for one function.
 * With no codes, it shows an alert, closes the window and ends the response. Otherwise it fills
 * the unit text box and the hidden unitcode with a default unit. That unit comes from the filter
 * schema when SchemaId is given. Without a schema, it is the user's own department, company or top
 * unit, if that unit falls within the permissions, or else the first permitted unit. Finally it
 * stores all permission codes, comma-joined, in the RangesCode property.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Data; //引入DataSet
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMSSystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
    public class ReqPositionImport_Advance : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtCompany;
        /// <summary>
        /// unitcode carries the chosen unit's code, and txtCompany shows that unit's name.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;
        protected System.Web.UI.WebControls.RadioButton rdbBeyondZero;
        protected System.Web.UI.WebControls.RadioButton rdbAll;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ReqPositionImport_Advance), true);
            // All setup happens on the first request only. On postbacks, the controls keep their
            // values through their own state.
            if (!this.Page.IsPostBack)
            {
                rdbAll.Text = HRResource.GetResource("显示所有职位", "009039047601");
                rdbBeyondZero.Text = HRResource.GetResource("显示空缺人数大于零的职位", "009039047600");
                try
                {
                    // If this check throws, the error page is shown and the rest of the setup is
                    // skipped.
                    SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                string[] permissions = WebUtils.GetPermissionCode(new Guid("DCC262FF-AF73-4888-B4AA-91BA66E6A650"));
                // Response.End stops the page right after the alert script is written, so the else
                // branch and RangesCode are never reached.
                if (permissions.Length == 0)
                {
                    string strError = "<script>alert('" + HRResource.GetResource(" 您的权限范围为空，请与系统管理员联系！", "009039047599") + "');window.close();</script>";
                    Response.Write(strError);
                    Response.End();
                }
                else
                {
                    //取得职位的范围
                    Guid iD = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.BaseFramework.ID;
                    User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                    Employee employee = user.Owner;
                    string curDeptCodeDefaulter;
                    string curDeptNameDefaulter;
                    // The user's own unit is looked up in order: department, then company, then
                    // the unit with code "KD01" under the base framework.
                    if (employee.Department != null)
                    {
                        curDeptCodeDefaulter = ((OrganizationalUnit)employee.Department).Code;
                        curDeptNameDefaulter = ((OrganizationalUnit)employee.Department).Name;
                    }
                    else if (employee.Company != null)
                    {
                        curDeptCodeDefaulter = ((OrganizationalUnit)employee.Company).Code;
                        curDeptNameDefaulter = ((OrganizationalUnit)employee.Company).Name;
                    }
                    else
                    {
                        OrganizationalUnit top = OrganizationalUnit.GetOrganizationalUnit(iD, "KD01");
                        curDeptCodeDefaulter = top.Code;
                        curDeptNameDefaulter = top.Name;
                    }
                    if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                    {
                        //这个页面是从职位列表查询跳转过来的，SchemaId不会空
                        FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                        // HighLevels must contain a '|'. The part before it goes into unitcode and
                        // the part after it into the text box. Without the separator, set[1]
                        // throws an IndexOutOfRangeException.
                        string level = schema.HighLevels;//组织单元|WZ0001
                        string[] set = level.Split('|');
                        this.unitcode.Value = set[0];
                        this.txtCompany.Text = set[1];

                    }
                    else
                    {
                        bool isRelatedToOnwerOrg = false;
                        foreach (string permissionRange in permissions)
                        {
                            // This is a case-insensitive substring test. For example, with
                            // department code "01.02", the permission "01" matches at index 0, and
                            // so does "1.0" at index 1.
                            if (curDeptCodeDefaulter.ToUpper().IndexOf(permissionRange.ToUpper()) !=-1)
                            {
                                isRelatedToOnwerOrg = true;
                                break;
                            }
                        }
                        if (isRelatedToOnwerOrg)
                        {
                            this.txtCompany.Text = curDeptNameDefaulter;
                            this.unitcode.Value = curDeptCodeDefaulter;
                        }
                        else
                        {
                            // When no permission code occurs in the user's unit code, the first
                            // permission code becomes the default unit, and its name is looked up.
                            OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(iD, permissions[0]);
                            this.txtCompany.Text = org.Name;
                            this.unitcode.Value = permissions[0];
                        }
                    }
                    //取得当前登陆用户的权限范围
                    string STEACHROLOFWatch = string.Empty;
                    // The codes are joined with commas and no spaces. For example, "01" and "03"
                    // give "01,03".
                    foreach (string str in permissions)
                    {
                        if (STEACHROLOFWatch != string.Empty)
                        {
                            STEACHROLOFWatch += ",";
                        }
                        STEACHROLOFWatch += str;
                    }
                    this.RangesCode = STEACHROLOFWatch;
                }            
            }
        }

        /// <summary>
        /// This is backed by ViewState, so it survives postbacks. It returns an empty string when
        /// it was never set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load before base.OnInit, so the handler is in
            // place before Load fires.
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
