/*
 * Prepares the advanced filter page for appraisal process reports. On the first load it picks a
 * permission id from the entrytype or advance query values, runs the LoginLib.CheckDog license
 * check, validates the permission and stores its range code. When a SchemaId is given, it then
 * reads the saved FilterSchema's HighLevels text and restores the solution, period, gather period,
 * performer and unit selections into the text boxes and hidden id fields. Nothing runs on
 * postback, so these values persist only through the controls and ViewState.
 */
using System;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Web.UI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;



namespace HrWebUIV92.Appraisal
{
    public class ProcessControlReport_Advance : KDBasePage
    {



        #region 动态变量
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
        #endregion

        #region 权限


        /// <summary>
        /// ViewState holds the Guid itself; the getter rebuilds it from its string form and yields
        /// Guid.Empty when it was never set.
        /// </summary>
        protected Guid PermissionString
        {
            set
            {
                ViewState["PermissionString"] = value;
            }
            get
            {
                if (ViewState["PermissionString"] != null)
                {
                    return new Guid(ViewState["PermissionString"].ToString());
                }
                return Guid.Empty;
            }
        }

        #endregion

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdradio;

        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;


        protected System.Web.UI.WebControls.TextBox txtGatherPeriodName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdGatherPeriodId;


        protected System.Web.UI.WebControls.TextBox txtSolution;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSolutionId;

        protected System.Web.UI.WebControls.TextBox txtPeriodName;

        protected System.Web.UI.WebControls.TextBox txtPerformer;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdperiodId;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPerformerId;

        protected System.Web.UI.WebControls.TextBox txtPerformerOrgUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPerformerOrgUnitId;

 




        #region events

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControlReport_Advance));
         
            #region  当前 Page_Load 代码块
            if (!IsPostBack)
            {
                #region  权限

                // entrytype takes precedence: when it is present, advance is ignored entirely.
                if (Request["entrytype"] != null)
                {
                    //剩余假报表
                    PermissionString = new Guid("31612567-f635-47e9-bea7-b55a98ac6199");
                    // "jlr" is the fallback when the session has no UserGroupType. CheckDog
                    // signals failure by throwing, and the early return then skips permission
                    // validation and filter restoration.
                    string dog_str = "jlr";
                    if (Session["UserGroupType"] != null)
                    {
                        dog_str = Session["UserGroupType"].ToString();
                    }
              
                    try
                    {
                        LoginLib.CheckDog(dog_str);//锁类型检验，简历库或者是标准版
                    }
                    catch (Exception Ex)
                    {
                        RedirectErrorPage(this, Ex);
                        return;
                    }
                }
                else if (Request["advance"] != null)
                {
                    //如果是[绩效]这里引用的权力权限处理
                    //目前有[个人][组织单元]
                    if (Request["advance"] == "menuPersonal")
                    {
                        //个人
                        PermissionString = new Guid("5dc8ad71-4a43-42d6-8e94-228960d937ef");
                    }
                    else if (Request["advance"] == "menuOrgUnit")
                    {
                        //组织单元
                        PermissionString = new Guid("8b1503d0-268a-4b52-813d-714fb2694e94");
                    }
                    else if (Request["advance"] == "menuCustomSurvey")
                    {
                        //自定义考核表评估报告
                        PermissionString = new Guid("697cf6d7-e83a-4010-91f0-87c17001fd69");
                    }
                    else
                    {
                        //绩效考核
                        PermissionString = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
                    }
                    // Every advance value, including unrecognised ones, has received a permission
                    // id above. This branch always checks the "jx" key rather than the session
                    // group type.
                    try
                    {
                        LoginLib.CheckDog("jx");//绩效模块    
                    }
                    catch (Exception Ex)
                    {
                        RedirectErrorPage(this, Ex);
                        return;
                    }
                }
                // When neither entrytype nor advance is supplied, nothing sets PermissionString on
                // a first load, so the Guid.Empty from the getter is what is validated and coded.
                ValidatePermission(PermissionString);
                // The range code is computed once and carried in ViewState for later postbacks.
                RangesCode = WebUtils.GetPermissionCode(new Guid[] { PermissionString });

                #endregion
                //----------------------------------------------------------------
                this.txtUnitName.Text = "";
                // The unit is cleared first, so it stays blank unless the saved schema supplies
                // one.
                this.hdunitid.Value = "";


                #region 过滤条件 探针


                // Without a SchemaId the page opens with empty filters, apart from the cleared
                // unit.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema fsc = new FilterSchema(new Guid(Request["SchemaId"]));
                    string hls = fsc.HighLevels;
                    string[] tmp;
                    //临时处理，讲过滤条件中的组织单元恢复出来
                    char[] spiltChar = { '~' };
                    // HighLevels is a '~'-separated list. For example,
                    // "Sol,g1~Per,g2~Unit,g3~~Gath,g4~Perf,g5" gives six parts, where index 3 is
                    // empty.
                    tmp = hls.Split(spiltChar);

                    // The short layout stores a bare period id at index 1. The display name is
                    // rebuilt from the Period record as localized from/to short dates followed by
                    // the solution name in brackets.
                    if (tmp.Length < 6)
                    {
                        this.hdradio.Value = "period";

                        // The period is restored only when both index 0 and index 1 are non-empty.
                        if (tmp[0] != "" && tmp[1] != "")
                        {
                            this.hdperiodId.Value = tmp[1];

                            Period p = Period.GetPeriod(new Guid(this.hdperiodId.Value));
                            string strPeriodDate = HRResource.GetResource("从", "009036039748") + p.ValidFrom.ToShortDateString() + HRResource.GetResource("到", "009036041117") + p.ValidTo.ToShortDateString();
                            this.txtPeriodName.Text = strPeriodDate + " [" + p.Solution.Name + "]";
                        }
                    }
                    else
                    {
                        // In the full layout each part is "name,id". hdradio is assigned in order
                        // of solution, period and gather period, so the last non-empty part wins.
                        // With indexes 0, 1 and 4 all filled, it ends as "gatherperiod".
                        if (tmp[0] != "")
                        {
                            this.hdradio.Value = "solution";
                            // The text before the first comma is the display name and the next
                            // piece is the id.
                            string[] skl = tmp[0].Split(',');
                            this.txtSolution.Text = skl[0];
                            this.hdSolutionId.Value = skl[1];
                        }
                        if (tmp[1] != "")
                        {
                            this.hdradio.Value = "period";
                            string[] pid = tmp[1].Split(',');
                            this.txtPeriodName.Text = pid[0];
                            this.hdperiodId.Value = pid[1];
                        }
                        if (tmp[4] != "")
                        {
                            this.hdradio.Value = "gatherperiod";
                            string[] pid = tmp[4].Split(',');
                            this.txtGatherPeriodName.Text = pid[0];
                            this.hdGatherPeriodId.Value = pid[1];
                        }

                        if (tmp[5] != "")
                        {
                            string[] pid = tmp[5].Split(',');
                            // For the org-unit menus, index 5 holds a performer org unit rather
                            // than a performer employee.
                            if (Request["advance"] == "menuOrgUnit" || Request["advance"] == "repOrgUnit")
                            {
                                this.txtPerformerOrgUnit.Text = pid[0];
                                this.hdPerformerOrgUnitId.Value = pid[1];
                            }
                            else
                            {
                                this.txtPerformer.Text = pid[0];
                                this.hdPerformerId.Value = pid[1];
                            }
                        }
                    }
                    // Index 2 holds the unit in both layouts.
                    if (tmp[2] != "")
                    {
                        string[] pid = tmp[2].Split(',');
                        this.txtUnitName.Text = pid[0];
                        this.hdunitid.Value = pid[1];
                    }

                    #endregion
                    

                }
            }
            #endregion
        }

        #endregion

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
