/*
 * Shows a performer's appraisal summary header and a tab strip whose tabs depend on system
 * parameters, on the period's objective form mode and on the query string. On first load Page_Load
 * reads the system parameters and, for a given periodId, the configured item scheme into
 * ViewState-backed flags. It then builds the tabs with InitKDTabStrip and fills the header through
 * Init_Title. When only a gather period is given in concise mode, Init_Title fills the period
 * dropdown. That selection, and every later change to it, runs ShowPeriodSummary, which recomputes
 * the flags, clears the tabs and rebuilds them. bForbidEditObjectSummary is a plain field and is
 * recomputed on each request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI; 
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem ;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 绩效相关信息汇总
    /// </summary>
    public class AppraiseSummarize : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Literal ltscript;
        protected KDTabStrip KDTabStrip1;
        protected Label labPerformer;
        protected Label labOrgUnit;
        protected Label labPosition;
        protected Label labEnterDate;
        protected Label labDirectSuperior;
        protected Label labGatherPeriod;
        protected Label labSolution;
        /// <summary>
        /// Lists the periods of the gather period after a blank first entry, so SelectedIndex &gt;
        /// 0 means a real period is chosen.
        /// </summary>
        protected DropDownList ddlAppraisalPeriod;

        #region Property

        /* 
         * 上期使用的数据项相关的属性定义为保护字段;
         * 本期增加新的处理逻辑,将以上属性以属性进行定义,主要用于返回当前数据
         * 
         */

        /// <summary>
        /// 当前阶段组ID
        /// </summary>
        protected Guid GatherPeriodId
        {
            // Each property below keeps its value in ViewState so it survives postbacks. When
            // never set, it falls back to Guid.Empty, false or 0.
            get
            {
                if (ViewState["GatherPeriodId"] != null)
                {
                    return (Guid)ViewState["GatherPeriodId"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            // Set by Init_Title, either from the period's GatherPeriodID or from the
            // gatherperiodid query value.
            set { ViewState["GatherPeriodId"] = value; }
        }
        /// <summary>
        /// 考核期间ID
        /// </summary>
        protected Guid PeriodId
        {
            get
            {
                if (ViewState["PeriodId"] != null)
                {
                    return (Guid)ViewState["PeriodId"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            // Set from periodId in Page_Load, and again whenever ShowPeriodSummary handles a
            // dropdown selection.
            set { ViewState["PeriodId"] = value; }
        }
        /// <summary>
        /// 绩效人员ID
        /// </summary>
        protected Guid PerformerID
        {
            get
            {
                if (ViewState["PerformerID"] != null)
                {
                    // Read back by parsing the stored value's string form rather than by a cast.
                    // The setter stores a Guid, so the round trip returns the same value.
                    return new Guid(ViewState["PerformerID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set { ViewState["PerformerID"] = value; }
        }
        /// <summary>
        /// 简洁模式,只显示基本职责，个人目标完成情况，总体总结；
        /// </summary>
        protected bool OnlyShowSummarize
        {
            get
            {
                if (ViewState["OnlyShowSummarize"] != null)
                {
                    return (bool)ViewState["OnlyShowSummarize"];
                }
                else
                {
                    return false;
                }
            }
            // Set only from onlyshowsummarize. Init_Title checks it to decide whether to fill the
            // period dropdown.
            set { ViewState["OnlyShowSummarize"] = value; }
        }
        /// <summary>
        /// 是否显示阶段总结
        /// </summary>
        protected bool IsDisplayPeriodSummary
        {
            get
            {
                if (ViewState["IsDisplayPeriodSummary"] != null)
                {
                    return (bool)ViewState["IsDisplayPeriodSummary"];
                }
                else
                {
                    return false;
                }
            }
            // Like IsDisplayViewConfirm, this is filled only from the configured item scheme when
            // the period uses a configured form.
            set { ViewState["IsDisplayPeriodSummary"] = value; }
        }
        /// <summary>
        /// 是否显示基本职责
        /// </summary>
        protected bool IsDisplayBaseFunction
        {
            get
            {
                if (ViewState["IsDisplayBaseFunction"] != null)
                {
                    return (bool)ViewState["IsDisplayBaseFunction"];
                }
                else
                {
                    return false;
                }
            }
            // This flag and the objective summary, general summary, view record and forbid-edit
            // flags are set only by Page_Load from system parameters, and only ever to true.
            set { ViewState["IsDisplayBaseFunction"] = value; }
        }
        /// <summary>
        /// 是否显示目标总结
        /// </summary>
        protected bool IsDisplayObjectiveSummary
        {
            get
            {
                if (ViewState["IsDisplayObjectiveSummary"] != null)
                {
                    return (bool)ViewState["IsDisplayObjectiveSummary"];
                }
                else
                {
                    return false;
                }
            }
            set { ViewState["IsDisplayObjectiveSummary"] = value; }
        }
        /// <summary>
        /// 是否显示总体总结
        /// </summary>
        protected bool IsDisplayGeneralSummary
        {
            get
            {
                if (ViewState["IsDisplayGeneralSummary"] != null)
                {
                    return (bool)ViewState["IsDisplayGeneralSummary"];
                }
                else
                {
                    return false;
                }
            }
            set { ViewState["IsDisplayGeneralSummary"] = value; }
        }
        /// <summary>
        /// 是否显示面谈记录
        /// </summary>
        protected bool IsDisplayViewRecord
        {
            get
            {
                if (ViewState["IsDisplayViewRecord"] != null)
                { 
                    return (bool)ViewState["IsDisplayViewRecord"];
                }
                else
                {
                    return false;
                }
            }
            set { ViewState["IsDisplayViewRecord"] = value; }
        }
        /// <summary>
        /// 是否显示面谈确认
        /// </summary>
        protected bool IsDisplayViewConfirm
        {
            get
            {
                if (ViewState["IsDisplayViewConfirm"] != null)
                {
                    return (bool)ViewState["IsDisplayViewConfirm"];
                }
                else
                {
                    return false;
                }
            }
            set { ViewState["IsDisplayViewConfirm"] = value; }
        }
        /// <summary>
        /// 是否禁止编辑目标总结
        /// </summary>
        protected bool IsForbidEditObjectiveSummary
        {
            get
            {
                if (ViewState["IsForbidEditObjectiveSummary"] != null)
                {
                    return (bool)ViewState["IsForbidEditObjectiveSummary"];
                }
                else
                {
                    return false;
                }
            }
            // Within this class it is read only as one of the four conditions that produce
            // bForbidEditObjectSummary.
            set { ViewState["IsForbidEditObjectiveSummary"] = value; }
        }
        /// <summary>
        /// 回调次数
        /// </summary>
        protected int tabCount
        {
            get
            {
                if (ViewState["tabCount"] != null)
                {
                    // Holds the number of tabs added by the last InitKDTabStrip call, which also
                    // uses it as the slot for the next tab.
                    return (int)ViewState["tabCount"];
                }
                return 0;
            }
            set { ViewState["tabCount"] = value; }
        }
        /// <summary>
        /// 是否配置界面
        /// </summary>
        protected bool IsConfigureForm
        {
            get
            {
                if (ViewState["IsConfigureForm"] != null)
                {
                    return (bool)ViewState["IsConfigureForm"];
                }
                else
                {
                    return false;
                }
            }
            // Set true in Page_Load when ObjectiveFormMode is 1 and in ShowPeriodSummary when the
            // mode is not 0. In full mode it adds two visible tabs and enables the period summary
            // and view confirm tabs.
            set { ViewState["IsConfigureForm"] = value; }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(AppraiseSummarize));
            // Cleared on every request so the alert script that Init_Title may write is sent once
            // and not repeated on postbacks.
            ltscript.Text = "";
            MyBanner1.text = HRResource.GetResource("绩效总结", "009036041198");        
            if (!IsPostBack)
            {
                #region 根据系统参数设置，构建选项卡标签 SystemParameter

                // Each table is read through its first row's FValue, so every table must hold at
                // least one row. Only the value 1 turns a flag on.
                DataTable dtBaseFunc = BaseInfo.GetSystemParamValue("HRAppraisal", "BaseFunction");
                DataTable dtObjSummary = BaseInfo.GetSystemParamValue("HRAppraisal", "ObjectiveSummary");
                DataTable dtGenialSummary = BaseInfo.GetSystemParamValue("HRAppraisal", "GeneralSummary");
                DataTable dtViewRecord = BaseInfo.GetSystemParamValue("HRAppraisal", "TalkRecord");
                DataTable dtForbid = BaseInfo.GetSystemParamValue("HRAppraisal", "ForbidEditObjectiveSummary");
                #region 获取系统参数

                if (dtBaseFunc.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    IsDisplayBaseFunction = true;
                }

                if (dtObjSummary.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    IsDisplayObjectiveSummary = true;
                }

                if (dtGenialSummary.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    IsDisplayGeneralSummary=true;
                }
                
                if (dtViewRecord.Rows[0]["FValue"].ToString().Trim() =="1" )
                {
                    IsDisplayViewRecord =true;
                }
                
                if (dtForbid.Rows[0]["FValue"].ToString().Trim() == "1")//添加禁止编辑目标总结的系统参数
                {
                    IsForbidEditObjectiveSummary = true;
                }

                #endregion
                #endregion

                // performerId is optional here, but Init_Title parses it without a check, so the
                // page still needs it.
                if (Request["performerId"] != null && Request["performerId"].Length != 0)
                {
                    PerformerID = new Guid(Request["performerId"]);
                }

                #region 评估绩效总结

                if (Request["periodId"] != null && Request["periodId"] != "")
                {
                       #region 根据阶段组Id得出阶段和阶段底下的绩效方案,由绩效方案得出是否配置界面,显示,...

                    PeriodId = new Guid(Request["periodId"].ToString());
                    //得到当前阶段和阶段底下的绩效方案相关信息
                    Period p = Period.GetPeriod(PeriodId);
                    // An unknown period ends the request with a redirect to the error page.
                    // endResponse true stops processing, and the return guards the rest.
                    if (p == null)
                    {
                        Response.Redirect("../Appraisal/AppraiseProcessForm_EvaluationNullErr.aspx", true);
                        return;
                    }
                    IsConfigureForm = false;//是否配置页面

                    // Only mode 1 marks a configured objective form here. Its item scheme decides
                    // whether the period summary and view confirm tabs appear; other modes leave
                    // IsConfigureForm false.
                    if (p.ObjectiveFormMode == 1)//配置界面
                    {
                        IsConfigureForm = true;
                        APConfigureItemObjective itemObjective = new APConfigureItemObjective();

                        DataTable dt = itemObjective.GetItemInfoData(p.ConfigureItemScheme.ID, 0);//语言类型:0（公共层对象）、1（简体中文）、2（繁体中文）、3（英语）；
                        // Rows are matched on FRefFieldName. If a block appears more than once,
                        // the later row's FIsDisplay wins.
                        foreach (DataRow row in dt.Rows)
                        {
                            if (row["FRefFieldName"].ToString() == "WorkPlanSummaryBlock")
                            {
                                IsDisplayPeriodSummary = row["FIsDisplay"].ToString() == "1" ? true : false; //配置的数据项是阶段总结
                            }
                            else if (row["FRefFieldName"].ToString() == "ViewConfirmBlock")
                            {
                                IsDisplayViewConfirm = row["FIsDisplay"].ToString() == "1" ? true : false; //配置数据项是面谈确认
                            }
                        }

                    }

                    string isFromObjectiveForm = String.Empty;
                    if (Request["isFromObjectiveForm"] != null && Request["isFromObjectiveForm"].Length != 0)
                    {
                        isFromObjectiveForm = Request["isFromObjectiveForm"];
                    }

                    Guid LoginUserID = WebUtils.CurrentUser.Owner.ID;
                    // Editing the objective summary is blocked only when all four conditions hold:
                    // isFromObjectiveForm is 0, the system parameter is on, the performer is the
                    // logged-in user and the period is not closed. For example, a user viewing
                    // someone else's summary never gets the block.
                    if (isFromObjectiveForm == "0" && IsForbidEditObjectiveSummary && PerformerID == LoginUserID && p.Status != PeriodStatus.Closed)
                    {
                        bForbidEditObjectSummary = true;
                    }
                    else
                    {
                        bForbidEditObjectSummary = false;
                    }

                    #endregion
                }
                #endregion
                #region 汇总单个评估者绩效总结
                KDTabStrip1.HiddenMoreIcon = true;
                // Only the exact value true selects concise mode. Any other non-empty value, or
                // none, gives the full tab set.
                if (Request["onlyshowsummarize"] != null && Request["onlyshowsummarize"]!="")
                {
                    OnlyShowSummarize = Request["onlyshowsummarize"] == "true" ? true : false;
                    if (OnlyShowSummarize)
                    {
                        // Unless the dropdown already has a selection past its first entry, the
                        // objective summary tab is left out here. Once Init_Title fills the
                        // dropdown, ShowPeriodSummary rebuilds the tabs.
                        InitKDTabStrip(false);
                    }
                    else
                    {
                        InitKDTabStrip(true);
                    }
                }
                else
                {
                    InitKDTabStrip(true);
                }

                #endregion

                // Runs after the tabs exist because it may fill the dropdown and call
                // ShowPeriodSummary, which clears and rebuilds them.
                Init_Title();

            }

        }
        #endregion
        #region 初始化选项卡KDTabStrip
        /// <summary>
        /// 初始化选项卡KDTabStrip
        /// </summary>
        /// <param name="IsshowAll">为true时为完整模式，为false时为简洁模式</param>
        private void InitKDTabStrip(bool IsshowAll)
        {
            // tabCount restarts at 0, so callers with existing tabs must remove them first with
            // ClearTabScripItem; otherwise the new tabs are inserted alongside the old ones.
            tabCount = 0;
            if (IsshowAll)
            {
                // Four visible tabs by default, or six with a configured form to make room for the
                // period summary and view confirm tabs.
                int count = 4;
                if (IsConfigureForm) count = count + 2;
                KDTabStrip1.NumTabShow = count;
                if (IsDisplayBaseFunction)
                {
                    // AddItem places the tab at slot tabCount, and the code then addresses it as
                    // Items[tabCount*2+1]. Each tab therefore occupies two entries, with the tab
                    // at the odd index: the first tab is Items[1], the second Items[3], the third
                    // Items[5].
                    KDTabStrip1.AddItem(tabCount, HRResource.GetResource("基本职责", "009036040599"));
                    KDTabStrip1.Items[(tabCount * 2) + 1].ID = "base";
                    KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("基本职责", "009036040599");
                    tabCount = tabCount + 1;
                }
                if (IsDisplayObjectiveSummary)
                {
                    KDTabStrip1.AddItem(tabCount, HRResource.GetResource("目标总结", "009036041558"));
                    KDTabStrip1.Items[(tabCount * 2) + 1].ID = "object";
                    KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("目标完成情况总结", "009036041559");
                    tabCount = tabCount + 1;
                }
                if (IsDisplayGeneralSummary)
                {
                    KDTabStrip1.AddItem(tabCount, HRResource.GetResource("总体总结", "009036041560"));
                    KDTabStrip1.Items[(tabCount * 2) + 1].ID = "total";
                    KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("总体总结", "009036041560");
                    tabCount = tabCount + 1;
                }
                // A configured form shows period summary and view confirm before the interview
                // record. Otherwise only the interview record follows the three summary tabs.
                if (IsConfigureForm)
                {
                    if (IsDisplayPeriodSummary)
                    {
                        KDTabStrip1.AddItem(tabCount, HRResource.GetResource("阶段总结", "009036040701"));
                        KDTabStrip1.Items[(tabCount * 2) + 1].ID = "period";
                        KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("阶段总结", "009036040701");
                        tabCount = tabCount + 1;
                    }
                    if (IsDisplayViewConfirm)
                    {
                        KDTabStrip1.AddItem(tabCount, HRResource.GetResource("面谈确认", "009036040707"));
                        KDTabStrip1.Items[(tabCount * 2) + 1].ID = "confirm";
                        KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("面谈确认", "009036040707");
                        tabCount = tabCount + 1;
                    }
                    if (IsDisplayViewRecord)
                    {
                        KDTabStrip1.AddItem(tabCount, HRResource.GetResource("面谈记录", "009036040602"));
                        KDTabStrip1.Items[(tabCount * 2) + 1].ID = "talk";
                        KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("面谈记录", "009036040602");
                        tabCount = tabCount + 1;
                    }
                }
                else
                {
                    if (IsDisplayViewRecord)
                    {
                        KDTabStrip1.AddItem(tabCount, HRResource.GetResource("面谈记录", "009036040602"));
                        KDTabStrip1.Items[(tabCount * 2) + 1].ID = "talk";
                        KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("面谈记录", "009036040602");
                        tabCount = tabCount + 1;
                    }
                }
                
            }
            else
            {
                // Concise mode never shows the period summary or view confirm tabs, whatever
                // IsConfigureForm holds.
                KDTabStrip1.NumTabShow = 4;
                if (IsDisplayBaseFunction)
                {
                    KDTabStrip1.AddItem(tabCount, HRResource.GetResource("基本职责", "009036040599"));
                    KDTabStrip1.Items[(tabCount * 2) + 1].ID = "base";
                    KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("基本职责", "009036040599");
                    tabCount = tabCount + 1;
                }
                // The objective summary tab needs a real period in the dropdown. Index 0 is the
                // blank entry, and -1 means nothing is selected.
                if (IsDisplayObjectiveSummary && ddlAppraisalPeriod.SelectedIndex > 0)
                {
                    KDTabStrip1.AddItem(tabCount, HRResource.GetResource("目标总结", "009036041558"));
                    KDTabStrip1.Items[(tabCount * 2) + 1].ID = "object";
                    KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("目标完成情况总结", "009036041559");
                    tabCount = tabCount + 1;
                }
                if (IsDisplayGeneralSummary)
                {
                    KDTabStrip1.AddItem(tabCount, HRResource.GetResource("总体总结", "009036041560"));
                    KDTabStrip1.Items[(tabCount * 2) + 1].ID = "total";
                    KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("总体总结", "009036041560");
                    tabCount = tabCount + 1;
                }
    
                if (IsDisplayViewRecord)
                {
                    KDTabStrip1.AddItem(tabCount, HRResource.GetResource("面谈记录", "009036040602"));
                    KDTabStrip1.Items[(tabCount * 2) + 1].ID = "talk";
                    KDTabStrip1.Items[(tabCount * 2) + 1].ToolTip = HRResource.GetResource("面谈记录", "009036040602");
                    tabCount = tabCount + 1;
                }
            }
            // After every rebuild the first tab becomes the active one.
            KDTabStrip1.SelectedIndex = 0;
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load and the dropdown's change
        /// handler are attached before the page's events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            ddlAppraisalPeriod.SelectedIndexChanged += new EventHandler(this.ddlAppraisalPeriod_SelectedIndexChanged);
        }
        #endregion
        #region 绩效表单信息摘要
        /// <summary>
        /// 初始化反馈表信息标题摘要信息
        /// </summary>
        private void Init_Title()
        {
            // performerId must be a valid GUID. Unlike Page_Load, this line does not check for a
            // missing value, so a missing one makes the Guid constructor throw.
            Employee emp = new EmployeeWorkInfo(new Guid(Request["performerId"]));
            labPerformer.Text = emp.Name;
            labOrgUnit.Text = emp.OrgUnitName;

            // EnterDate is read through EmployeeWorkInfo, the type constructed above, so this cast
            // always succeeds.
            labEnterDate.Text = ((EmployeeWorkInfo)emp).EnterDate.ToShortDateString();

            Position p = emp.PrimaryPosition;
            if (p != null)
            {
                labPosition.Text = p.Name;

                // The direct superior is whoever holds the position above the primary one. Without
                // a primary position or a higher one, this label is not set here.
                Position directSupervisorPost = p.HigherUp;
                if (directSupervisorPost != null)
                {
                    labDirectSuperior.Text = Position.GetEmpNameByPositionID(directSupervisorPost.ID);
                }
            }


            if (Request["periodId"] != null && Request["periodId"] != "")
            {
                #region  通过periodId 取得周期相关数据填写ToLabel
                Guid periodId = new Guid(Request["periodId"]);
                Period period = Period.GetPeriod(periodId);
                // Besides null, a period whose string form is undefined is also treated as missing
                // and sent to the error page.
                if (period == null || period.ToString().ToLower() == "undefined")
                {
                    Response.Redirect("../Appraisal/AppraiseProcessForm_EvaluationNullErr.aspx", true);
                    return;
                }                
                //周期所属阶段组ID
                GatherPeriodId = period.GatherPeriodID;
                if (Guid.Empty == GatherPeriodId)
                {
                    // With no gather period, the page shows an alert and closes the window. The
                    // early return leaves the period range and solution labels unfilled.
                    this.ltscript.Text = "alert('" + HRResource.GetResource("缺少大周期信息(对应的大周期数据没有升级上来)！", "009036041561") + "');window.close();";
                    return;
                }
                GatherPeriods gp = new GatherPeriods(GatherPeriodId);
                // The range label joins the localized "from" text, the start date, the "to" text
                // and the end date, with no separator added by the code.
                labGatherPeriod.Text = HRResource.GetResource("从", "009036039748") + gp.FStartDate.ToShortDateString() + HRResource.GetResource("到", "009036039749") + gp.FEndDate.ToShortDateString();
                labSolution.Text = period.Solution.Name;
                #endregion
            }
            else
            {      
                #region  通过大周期Id 取得大周期相关数据
                // Without periodId, gatherperiodid alone identifies the range, and the solution
                // label is blanked.
                if (Request["gatherperiodid"] != null && Request["gatherperiodid"] != "")
                {
                    //周期所属阶段组ID
                    GatherPeriodId = new Guid(Request["gatherperiodid"]);
                    GatherPeriods gp = new GatherPeriods(GatherPeriodId);
                    labGatherPeriod.Text = HRResource.GetResource("从", "009036039748") + gp.FStartDate.ToShortDateString() + HRResource.GetResource("到", "009036039749") + gp.FEndDate.ToShortDateString();
                    labSolution.Text = "";
                    // Only concise mode offers the per-period dropdown. In full mode this branch
                    // shows just the gather period range.
                    if (OnlyShowSummarize)
                    {
                        Init_DDLAppraisalPeriod();
                    }
                }
                #endregion
            }
            
        }

        #region 下拉绩效方案处理
        /// <summary>
        /// 重置下拉选单
        /// </summary>
        private void Init_DDLAppraisalPeriod()
        {
            // The blank entry goes in first so that index 0 means no period, which
            // ShowPeriodSummary and InitKDTabStrip rely on.
            ResetDdlAppraisalPeriod();
            BindDdlAppraisalPeriod();
        }

        private void ResetDdlAppraisalPeriod()
        {
            ddlAppraisalPeriod.Items.Clear();
            ddlAppraisalPeriod.Items.Add("");
        }

        private void BindDdlAppraisalPeriod()
        {
            // Needs both gatherperiodid and performerId in the request, and lists that performer's
            // periods within that gather period.
            DataTable dtPeriod = Period.GetPeriodInfoByGatherAndPerformer(new Guid(Request["gatherperiodid"]), new Guid(Request["performerId"]));
            // A null table leaves only the blank entry and skips ShowPeriodSummary, so the tabs
            // built in Page_Load remain.
            if (dtPeriod != null)
            {
                foreach (DataRow dr in dtPeriod.Rows)
                {
                    //得到value
                    string value = dr["ID"].ToString();
                    //得到文本
                    string periodName = dr["Name"].ToString();
                    // Valid_From and Valid_To are cast directly, so each row must hold real dates,
                    // not DBNull.
                    DateTime dtFrom = (DateTime)dr["Valid_From"];
                    DateTime dtTo = (DateTime)dr["Valid_To"];
                    string DateStr = string.Format(HRResource.GetResource("从[{0}]至[{1}]", "009036041567"), dtFrom.ToShortDateString(), dtTo.ToShortDateString());
                    ListItem listItem = new ListItem(periodName + DateStr, value);
                    //添加
                    ddlAppraisalPeriod.Items.Add(listItem);
                }
                // Preselects the first real period when any exist (index 1), otherwise the blank
                // entry. For example, three periods give four items, and index 1 is chosen.
                ddlAppraisalPeriod.SelectedIndex = ddlAppraisalPeriod.Items.Count > 1 ? 1 : 0; //取第一个
                // Called directly because setting SelectedIndex in code does not raise
                // SelectedIndexChanged.
                ShowPeriodSummary();
            }
        }

        /// <summary>
        /// 选择绩效方案的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlAppraisalPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowPeriodSummary();
        }
        /// <summary>
        /// A plain field, not ViewState. It starts false on every request and is set only while
        /// Page_Load handles a periodId or ShowPeriodSummary handles a selection.
        /// </summary>
        protected bool bForbidEditObjectSummary = false;
        /// <summary>
        /// 显示周期绩效总结
        /// </summary>
        private void ShowPeriodSummary()
        {
            // A blank selection, or none, drops back to concise tabs without the objective
            // summary.
            if (ddlAppraisalPeriod.SelectedIndex <= 0)
            {
                ClearTabScripItem();
                InitKDTabStrip(false);//简洁模式
                return;
            }

            Guid periodId = new Guid(ddlAppraisalPeriod.SelectedItem.Value);
            // Stored in ViewState so later postbacks know which period is shown.
            PeriodId = periodId;
            Period p = Period.GetPeriod(periodId);
            string isFromObjectiveForm = String.Empty;
            if (Request["isFromObjectiveForm"] != null && Request["isFromObjectiveForm"].Length != 0)
            {
                isFromObjectiveForm = Request["isFromObjectiveForm"];
            }
            Guid LoginUserID = WebUtils.CurrentUser.Owner.ID;
            // Same four-condition rule as in Page_Load, checked against the newly chosen period.
            if (isFromObjectiveForm == "0" && IsForbidEditObjectiveSummary && PerformerID == LoginUserID && p.Status != PeriodStatus.Closed)
            {
                bForbidEditObjectSummary = true;
            }
            else
            {
                bForbidEditObjectSummary = false;
            }

            #region 配置模式
            // Mode 0 keeps concise tabs. Any other mode is handled as a configured form and gets
            // the full tab set, even though the page is in concise mode.
            if (p.ObjectiveFormMode == 0)
            {
                ClearTabScripItem();
                InitKDTabStrip(false);//简洁模式
                return;
            }
            else//配置界面
            {
                IsConfigureForm = true;
                APConfigureItemObjective itemObjective = new APConfigureItemObjective();

                DataTable dt = itemObjective.GetItemInfoData(p.ConfigureItemScheme.ID, 0);//语言类型:0（公共层对象）、1（简体中文）、2（繁体中文）、3（英语）；
                // The flags are assigned only when a matching block row exists. Otherwise their
                // ViewState values stay as they were.
                foreach (DataRow row in dt.Rows)
                {
                    if (row["FRefFieldName"].ToString() == "WorkPlanSummaryBlock")
                    {
                        IsDisplayPeriodSummary = row["FIsDisplay"].ToString() == "1" ? true : false; //配置界面的元件是阶段总结
                    }
                    else if (row["FRefFieldName"].ToString() == "ViewConfirmBlock")
                    {
                        IsDisplayViewConfirm = row["FIsDisplay"].ToString() == "1" ? true : false; //配置界面的元件是面谈确认
                    }
                }
            }
            // Old tabs are removed first because InitKDTabStrip restarts at slot 0.
            ClearTabScripItem();
            InitKDTabStrip(true);

            #endregion
        }

        /// <summary>
        /// 清除后添加的tab项
        /// </summary>
        private void ClearTabScripItem()
        {
            // Removes indexes Items.Count-2 down to 1, keeping the first and last entries; for
            // example, with 7 entries it removes indexes 5 to 1. Going downward keeps the
            // remaining indexes stable, and with two or fewer entries nothing is removed.
            int count = KDTabStrip1.Items.Count - 2;
            for (int i = count; i > 0; i--)
            {
                KDTabStrip1.Items.RemoveAt(i);
            }
        }
        #endregion


        #endregion
    }
}
