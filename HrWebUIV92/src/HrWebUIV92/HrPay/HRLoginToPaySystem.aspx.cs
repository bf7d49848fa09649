/*
 * Fills hidden form fields with the current HR user's login details so the page can post them to
 * an external pay system and sign in automatically. On first load it optionally checks a
 * permission, then reads the user's stored password from t_user and decodes it. It then fills
 * either the single-sign-on fields or the account, user, password, account-set, database id and
 * language fields, taking these from the session and culture. A query value can override the menu
 * id on every request.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.SystemModelRef;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.HrPay
{
    /// <summary>
    /// 这是一个登录到外部发薪系统的中间页面
    /// 样式类似过渡页面，目的是使用页面POST自动登录到发薪系统，
    /// 登录所需的用户、密码、帐套等信息取自HR系统。
    /// </summary>
    public partial class HRLoginToPaySystem : KDBasePage
    {
        /// <summary>
        /// 薪酬系统的菜单
        /// </summary>
        private Guid _SalaryPayMenu = new Guid("f0e91c26-a095-4ef4-9c89-393c4f13e75e");

        /// <summary>
        /// 登录薪酬系统的用户名
        /// </summary>
        protected HtmlInputHidden txtUser;

        /// <summary>
        /// 登录薪酬系统的密码
        /// </summary>
        protected HtmlInputHidden txtPass;

        /// <summary>
        /// 登录的帐套
        /// </summary>
        protected HtmlInputHidden txtAcctName;

        /// <summary>
        /// 登录发薪系统中需要的字段
        /// </summary>
        protected HtmlInputHidden selAcct;

        /// <summary>
        /// In the non-single-sign-on case this receives the same login name as txtUser.
        /// </summary>
        protected HtmlInputHidden txtAccount;
        /// <summary>
        /// EASParams and AlgID are filled only for single-sign-on users. EASParams copies the
        /// session value of the same name, and AlgID is set to "2".
        /// </summary>
        protected HtmlInputHidden EASParams;
        protected HtmlInputHidden AlgID;
        /// <summary>
        /// Receives the page culture name in lower case, for example "zh-cn".
        /// </summary>
        protected HtmlInputHidden txtLanguage;

        #region onload
        private void Page_Load(object sender, System.EventArgs e)
        {
            System.Text.StringBuilder paramBuilder = new System.Text.StringBuilder("");
            PrepareResources(typeof(HRLoginToPaySystem));

            // A SalaryPayMenu query value replaces the default menu id on every request, including
            // postbacks. It must be a valid GUID string, or the Guid constructor throws.
            if (Request.QueryString["SalaryPayMenu"] != null)
            {
                this._SalaryPayMenu = new Guid(Request.QueryString["SalaryPayMenu"].ToString());
            }

            if (!IsPostBack)
            {
                #region 判断是否具有权限

                #region 判断是否是"薪酬"独立模式
                // The permission check applies only when SubSys equals "parptonly", compared
                // case-insensitively; other modes skip it.
                if (Request["SubSys"] != null && Request["SubSys"] != ""
                    && Request["SubSys"].ToLower() == "parptonly")
                {
                    // Without the permission, the user is redirected to the error page.
                    // Response.Redirect with only a URL also ends the current response, so the
                    // fields below are not filled.
                    if (!WebUtils.ValidatePermission(new Guid("96B75DC0-732A-420F-AC81-653E67A2E136")))
                        Response.Redirect("../ErrHandle/ErrorInfo.aspx?ErrorText=" + Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009019032766")));
                }
                #endregion

                // The login name comes from the authenticated identity of the current request.
                string sUser = System.Web.HttpContext.Current.User.Identity.Name;
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(sUser);

                string txtUserValue = sUser;
                string txtPassValue = "";
                string sqlTxtpass = "";
                //先在HR中取出HR的登录用户名 密码 再传到发薪系统的登录页面 需要更改应该在此改
                try
                {
                    //找出HR中登录用户的密码
                    sqlTxtpass = "select FSID from t_user Where FName= ?";
                    // The password is read with a parameterized query on FName and passed through
                    // LoginLib.Decode. Any failure, in either the query or the decoding, leaves it
                    // empty instead of stopping the page.
                    txtPassValue = LoginLib.Decode(DbUtils.GetStringValue(
                         DbUtils.RunScalarCommand(sqlTxtpass, DbUtils.MakeNVarCharInParam("FName", txtUserValue, 50))));
                }
                catch
                {
                    txtPassValue = "";
                }
                if (txtUserValue != null)
                {
                    SSOUserInfo info = new SSOUserInfo();
                    // Single-sign-on users get only the session parameters; all other users get
                    // the full set of credentials and account details.
                    if (info.IsSSOUser(txtUserValue))
                    {
                        EASParams.Value = Session["EASParams"].ToString();
                        AlgID.Value = "2";
                    }
                    else
                    {
                        txtAccount.Value = sUser;
                        txtUser.Value = txtUserValue;
                        txtPass.Value = txtPassValue;
                        // The account-set name joins the HR database name and the workstation with
                        // '!', so "HRDB" and "WS1" give "HRDB!WS1". HrDbName and HrDbID must be
                        // present in the session, since ToString is called on them.
                        txtAcctName.Value = Session["HrDbName"].ToString() + "!" + Session["workstation"];
                        selAcct.Value = Session["HrDbID"].ToString();
                        txtLanguage.Value = this.CultureName.ToLower();
                        paramBuilder.Append("txtAccount=");
                        paramBuilder.Append(sUser);
                        paramBuilder.Append("||");
                        paramBuilder.Append("txtUser=");
                        paramBuilder.Append(txtUserValue);
                        paramBuilder.Append("||");
                        paramBuilder.Append("txtPass=");
                        paramBuilder.Append(txtPassValue);
                        paramBuilder.Append("||");
                        paramBuilder.Append("txtAcctName=");
                        paramBuilder.Append(Session["HrDbName"].ToString() + "!" + Session["workstation"]);
                        paramBuilder.Append("||");
                        paramBuilder.Append("selAcct=");
                        paramBuilder.Append(Session["HrDbID"].ToString());
                        paramBuilder.Append("||");
                        paramBuilder.Append("txtLanguage=");
                        paramBuilder.Append(this.CultureName.ToLower());
                        paramBuilder.Append("||");
                    }
                }
                else
                {
                    // Reached only when the identity has no name; the user is sent to the error
                    // page saying there is no matching pay-system account.
                    Response.Redirect("../ErrHandle/ErrorInfo.aspx?ErrorText=" + HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是你没有对应的工资系统账号）", "009019032765"));
                }
                #endregion
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Load is wired to Page_Load inside InitializeComponent, before base.OnInit runs.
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
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
