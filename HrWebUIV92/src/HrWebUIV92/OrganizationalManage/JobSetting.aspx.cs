/*
 * Decides which organizational unit the job-setting page opens on and whether its toolbar can be
 * edited. On first load Page_Load runs LoginLib.CheckDog, reads the user's permission ranges and
 * picks a unit from those ranges or from the user's own company or unit. It stores the chosen
 * unit's ID in view state through OrgUnitID and passes the unit's code to Init_ToolBar.
 * Init_ToolBar writes a client script call into ltscript. Any failure while choosing the unit
 * writes an alert into ltscript instead and sets isPageLoadError. Postbacks skip all of this and
 * rely on view state.
 */
namespace HrWebUIV92.OrganizationalManage
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// JobSetting 的摘要说明。
    /// </summary>
    public class JobSetting : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDTreeView treeview;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postback or not, before anything else.
            base.PrepareResources(typeof(JobSetting));
            if (!this.IsPostBack)
            {
                try
                {

                    // Any exception from this call goes to the first catch, which redirects to the
                    // error page and returns, so no unit is chosen.
                    LoginLib.CheckDog("rs");
               


                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }
                try//默认绑定第一个单元，根据单元的类型设置部门的新建和工资项选中的新建类别的部门新增   


                {

                    // Null for a login with no employee record; that case takes the first branch
                    // below.
                    Employee currentuser = WebUtils.CurrentUser.Owner;
                    // Each range string is later used as an organizational unit code, both for
                    // lookup under the fixed framework ID and as a prefix in Init_ToolBar.
                    string[] treeRange = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));

                    // An empty range list throws, and the catch at the end turns the message into
                    // a browser alert.
                    if (treeRange.Length <= 0)
                    {
                        throw new Exception(HRResource.GetResource("当前用户，没有权限查看", "009019029935"));
                    }

                    else
                    {

                        // Reached only when at least one range exists, so reading treeRange[0]
                        // cannot go out of bounds.
                        if (currentuser == null)
                        {
                            //当前用户是admin，或没有员工档案，null，返回权限范围中的第一个
                            //没有员工档案，返回最大单元，如果有值，则取权限范围中的第一个

                            if (treeRange[0] != string.Empty)
                            {
                                // A unit that is found becomes the page's unit; a failed lookup
                                // throws the no-permission message.
                                OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), treeRange[0]);
                                if (orgUnit != null)
                                {
                                    this.OrgUnitID = orgUnit.ID;
                                    Init_ToolBar(orgUnit.Code, treeRange);
                                    return;
                                }
                                else
                                {
                                    throw new Exception(HRResource.GetResource("当前用户，没有权限查看", "009019029935"));
                                }

                            }

                        }//非系统管理员
                        else
                        {
                            //首先从权限范围中获得级别最高的组织单元（无论组织单元类型）
                            //兼容个别系统管理员无权限情况
                            string seleCode = treeRange[0];
                            // Switches to any later range that occurs inside the current choice
                            // and differs from it. Example: ranges ["0000100002", "00001"] start
                            // with "0000100002"; "00001" is found inside it, so seleCode becomes
                            // "00001".
                            for (int i = 1; i < treeRange.Length; i++)
                            {
                                //缩小范围，避免将权限控制在错误组织单元
                                if (seleCode.IndexOf(treeRange[i]) >= 0 && seleCode != treeRange[i])
                                {
                                    seleCode = treeRange[i];
                                }
                            }

                            // Looks up the chosen code under the same fixed framework ID as the
                            // branch above.
                            OrganizationalUnit currentOrg = OrganizationalUnit.GetOrganizationalUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"),
                                             seleCode);

                            //权限范围中级别最高的单元为单元，查询权限范围中级别最高的单元下的职位类别，并绑定TreeView1
                            if (currentOrg.Category == OrganizationalUnitCategory.Framework || currentOrg.Category == OrganizationalUnitCategory.Company)//这里可以合并成一个单元
                            {
                                // A framework or company unit is used as it is, without consulting
                                // the user's own company.
                                this.OrgUnitID = currentOrg.ID;
                                Init_ToolBar(currentOrg.Code, treeRange);
                                return;
                            }
                            //权限范围中级别最高的单元为部们，查询部们所在公司下的职位类别，并绑定TreeView1
                            Company currentcompany = (Company)currentuser.Company;//部门所属的公司
                            // Otherwise the user's company is used; if it is null, the user's own
                            // unit is taken only when it is a framework unit, and anything else
                            // throws.
                            if (currentcompany != null)
                            {
                                this.OrgUnitID = ((OrganizationalUnit)currentcompany).ID;
                                Init_ToolBar(((OrganizationalUnit)currentcompany).Code, treeRange);
                                return;
                            }
                            OrganizationalUnit currentOrganization = currentuser.OrganizationalUnit;
                            if (currentOrganization.Category == OrganizationalUnitCategory.Framework)
                            {
                                this.OrgUnitID = currentOrganization.ID;
                                Init_ToolBar(currentOrganization.Code, treeRange);
                                return;
                            }
                            else
                            {
                                throw new Exception(HRResource.GetResource("当前登录用户，不属于任何公司，但不是系统管理员！", "009019029936"));
                            }
                        }

                        //当前用户是admin，或没有员工档案，null，返回权限范围中的第一个
                        //没有员工档案，返回最大单元，如果有值，则取权限范围中的第一个
                        OrganizationalUnit businessGroup = OrganizationalUnit.GetBusinessGroup();
                        // Reached only when the user has no employee record and the first range is
                        // an empty string, because every other path returns or throws; the
                        // business group then becomes the page's unit.
                        this.OrgUnitID = businessGroup.ID;
                        Init_ToolBar(businessGroup.Code, treeRange);


                    }
                }

                catch (Exception ex)
                {
                    // This is the only place the flag is set.
                    this.isPageLoadError = true;
                    // Removes CRLF pairs, doubles backslashes, then escapes single quotes, so the
                    // message stays inside the single-quoted alert literal. Doubling backslashes
                    // first keeps the \' escapes added afterwards from being doubled as well.
                    string exceptionMessage = ex.Message.Replace("\r\n", "").Replace("\\", "\\\\").Replace("'", "\\'");
                    ltscript.Text = "alert('" + exceptionMessage + "');";
                    return;

                }



            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="unitCode"></param>
        /// <param name="rangs"></param>
        private void Init_ToolBar(string unitCode, string[] rangs)
        {
            // The toolbar is editable when unitCode starts with any range. Example: unitCode
            // "0000100002" with ranges ["00001"] matches and writes init_toolbar(); with ranges
            // ["00002"] nothing matches and readonlytoolbar() is written. An empty range string
            // matches every code.
            bool showtool = false;

            foreach (string rang in rangs)
            {
                if (unitCode.StartsWith(rang))
                {
                    showtool = true;
                    break;
                }
            }

            if (showtool)
            {
                // Assigning rather than appending replaces whatever ltscript held, so only one of
                // the two toolbar calls is ever emitted.
                ltscript.Text = "init_toolbar();";
                return;
            }
            ltscript.Text = "readonlytoolbar();";
        }

        /// <summary>
        /// 是否加载出错
        /// </summary>
        protected bool isPageLoadError = false;

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 组织单元平台id
        /// </summary>
        protected Guid OrgUnitID
        {
            get
            {
                // Guid.Empty means no unit has been stored yet, for example after a failed first
                // load; otherwise the stored value is parsed back from its string form.
                if (this.ViewState["OrgUnitID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(this.ViewState["OrgUnitID"].ToString());
                }
            }
            set
            {
                this.ViewState["OrgUnitID"] = value;
            }


        }

        /// <summary>
        /// 职位类别ID
        /// </summary>
        protected string JobCategoryID
        {
            get
            {
                // Returns string.Empty until a value has been stored.
                if (this.ViewState["JobCategoryID"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["JobCategoryID"].ToString();
                }
            }
            set
            {
                this.ViewState["JobCategoryID"] = value;
            }
        }

        /// <summary>
        /// 重写onInit方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load handler is attached before
            // the page's later events fire.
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
