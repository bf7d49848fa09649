/*
 * Shows and saves one performer's period summary for one appraisal period. On the first request,
 * Page_Load reads performerId and periodId from the query string. It turns away anyone who is
 * neither the performer nor a participant, then loads the summary XML into a hidden field: the
 * saved summary if there is one, otherwise the scheme template. GetRecordHereInfo then fills
 * hidden fields with organisation, position and superior data. On save, the Rows node of that XML
 * is replaced by the row XML the browser posted, the result is inserted or updated, and a one-time
 * snapshot of the performer's organisation data is stored. PeriodId, PerformerId and
 * PeriodSummaryId live in ViewState, so they survive postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

namespace HR_APPWeb.Appraisal
{
    // {1A22E8B1-9DDA-4f09-98EA-2A352E9A3770}
    public class APPeriodSummarize : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtBaseFuction;
        protected System.Web.UI.WebControls.Label labUpdateDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfUnitId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfPositionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfPositionName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfEnterDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDirectSuperiorId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDirectSuperiorName;
        /// <summary>
        /// Holds the full summary XML, with root scheme and child nodes Title and Rows; it goes to
        /// the browser and comes back on save as the base document.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodSummaryData;
        /// <summary>
        /// Holds the inner XML for the Rows node posted back by the page; on save it replaces the
        /// existing rows as a whole.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdNewRowData;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.LinkButton lbnSave;
        /// <summary>
        /// Filled with the login employee's name and today's short date every time
        /// Init_PeriodSummary runs.
        /// </summary>
        protected string UserInfo;
        protected string PeriodName;
        protected string SummaryTitle;

        #region 属性

        /// <summary>
        /// 考核周期ID
        /// </summary>
        protected Guid PeriodId
        {
            get
            {
                // Guid.Empty stands for "not set", for example on a request where the context
                // checks failed before the value was stored.
                if (ViewState["PeriodId"] != null)
                {
                    return (Guid)ViewState["PeriodId"];
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PeriodId"] = value;
            }
        }
        /// <summary>
        /// 当前用户被考核对象ID
        /// </summary>
        protected Guid PerformerId
        {
            get
            {
                if (ViewState["PerformerId"] != null)
                {
                    return (Guid)ViewState["PerformerId"];
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PerformerId"] = value;
            }
        }
        /// <summary>
        /// Stays Guid.Empty until a saved summary is found; lbnSave_Click uses that empty value to
        /// choose insert over update.
        /// </summary>
        protected Guid PeriodSummaryId
        {
            get
            {
                if (ViewState["PeriodSummaryId"] != null)
                {
                    return (Guid)ViewState["PeriodSummaryId"];
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PeriodSummaryId"] = value;
            }
        }
        #endregion

        #region 页面事件

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(APPeriodSummarize));
            // Literal text persists in ViewState, so it is cleared on every request; otherwise an
            // earlier alert or return script would be emitted again on the next postback.
            this.ltscript.Text = "";

            // Context checks and loading run only on the first request; postbacks rely on the ids
            // already held in ViewState.
            if (!IsPostBack)
            {
                //校验是否存在上下文
                if (this.Request["performerId"] == null || this.Request["performerId"] == ""
                    || this.Request["periodId"] == null || this.Request["periodId"] == "")
                {
                    this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036041068") + "');window.close();";
                    return;
                }
                this.PerformerId = new Guid(this.Request["performerId"]);
                this.PeriodId = new Guid(this.Request["periodId"]);

                //只有被考核人本人和其考核人（考核流程评分节点的参与人）可以查看和修改
                Guid loginId = WebUtils.CurrentUser.Owner.ID;
                // Access is granted when the login owner is the performer, or otherwise only when
                // ObjectiveActivityInsts.IsParticipant returns true for this performer, period and
                // login.
                if (this.PerformerId != loginId && !ObjectiveActivityInsts.IsParticipant(this.PerformerId, this.PeriodId, loginId))
                {
                    this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174") + "');window.close();";
                    return;
                }

                // Order matters: Init_PeriodSummary sets PeriodSummaryId, which GetRecordHereInfo
                // then uses as its lookup key; reversed, the snapshot lookup would always use
                // Guid.Empty.
                Init_PeriodSummary();
                GetRecordHereInfo();
            }
        }

        /// <summary>
        /// 初始阶段总结模板
        /// </summary>
        private void Init_PeriodSummary()
        {
            // 获得当前用户
            User LoginUser = WebUtils.CurrentUser;
            Guid currentUserId = LoginUser.Owner.ID;
            IsCurrentUser = true;//认为是被考核人看或修改的

            UserInfo = LoginUser.EmployeeName + "  " + System.DateTime.Now.ToShortDateString();

            if (this.PerformerId != currentUserId)
            {//如果当前被考核对象与当前用户不匹配，那就认为是考核人看或修改的
                IsCurrentUser = false;
            }

            IsReadOnly = false;

            Period period = Period.GetPeriod(PeriodId);
            // PeriodName receives the name of the solution that owns the period, not a name of the
            // period itself.
            PeriodName = Solution.GetSolution(new Guid(Period.GetSolutionId(PeriodId))).Name;

            // The readonly parameter must equal exactly "true"; a historical period forces
            // read-only whatever the query string says.
            if (Request["readonly"] == "true" || period.Status == PeriodStatus.Historical)
            {//参数是否从询问页面中传值 true表示只读状态
                IsReadOnly = true;
            }

            // A saved summary always wins; the template is used only when nothing has been saved
            // for this performer and period.
            PeriodSummary summary = PeriodSummary.GetPeriodSummary(PerformerId, PeriodId, ConfigInfoType.PeriodSummary);
            if (summary != null)
            {
                PeriodSummaryId = summary.ID;
                hdPeriodSummaryData.Value = summary.Summary;
            }
            else
            {// 如果没有，则从考核方案中读取		
                // The template comes from the configured item scheme attached to the period.
                APConfigurePeriodSummary periodSummaryConfig = APConfigurePeriodSummary.GetConfigurePeriodSummary(period.ConfigureItemScheme.ID, ConfigInfoType.PeriodSummary);

                hdPeriodSummaryData.Value = periodSummaryConfig.PeriodSummaryStruct;
            }
            // Empty or malformed XML, or XML without a scheme/Title node, ends here as a
            // client-side notice instead of an exception, and Init_Spread is then skipped.
            try
            {
                //加载spread
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(hdPeriodSummaryData.Value);
                XmlNode titleNode = doc.SelectSingleNode("scheme/Title");

                //阶段总结的标题
                this.MyBanner1.text = titleNode.InnerXml;
                SummaryTitle = titleNode.InnerXml;//设置页签头标题为阶段总结的标题
                Init_Spread();
            }
            catch (System.Exception err)
            {
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),
                ShowMessage.ShowMsg("notice", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("阶段总结数据为空，无法初始化！", "009036041071"), err.Message));
                return;

            }   
        }

        /// <summary>
        /// 初始Spread数据源
        /// </summary>
        private void Init_Spread()
        {
            //构建一个虚拟的DataTable用于初始化评估模板
            DataTable dt = new DataTable();
            // One column and one row are enough to give the spread control a data source; the
            // column width "0" keeps it hidden, and none of the summary content sits in this
            // table.
            dt.Columns.Add(new DataColumn("test", typeof(string)));
            DataRow dr = dt.NewRow();
            dr[0] = "test";
            dt.Rows.Add(dr);

            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.AllowSort = false;

            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            KDSpread1.HeaderText = "test";
            KDSpread1.FieldText = "test";
            KDSpread1.CellTypes = "test";
            KDSpread1.ColsWidth = "0";
            KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// 初始获取记录当时人所在组织信息和考核关系信息
        /// </summary>
        private void GetRecordHereInfo()
        {
            // With no saved summary, PeriodSummaryId is Guid.Empty and that empty id is what gets
            // looked up.
            RecordHereInfoOfAPSummary obj = RecordHereInfoOfAPSummary.GetHereInfo(PeriodSummaryId);

            EmployeeWorkInfo pIns = new EmployeeWorkInfo(PerformerId);
            this.hdSelfName.Value = pIns.Name;

            // A stored snapshot shows organisation data as it was at the first save, so later
            // transfers or position changes do not alter what is displayed.
            if (obj != null)
            {
                //已经存在，则读取obj的值进行显示
                this.hdSelfUnitId.Value = obj.FSelfOrgUnitId.ToString();
                this.hdSelfUnitName.Value = obj.FSelfOrgUnitName;
                
                this.hdSelfPositionId.Value = obj.FSelfPositionId.ToString();
                this.hdSelfPositionName.Value = obj.FSelfPositionName;

                this.hdSelfEnterDate.Value = obj.FSelfEnterDate.ToShortDateString();

                this.hdDirectSuperiorId.Value = obj.FDirectSuperiorEM_ID;
                this.hdDirectSuperiorName.Value = obj.FDirectSuperiorName;
                
                return;
            }

            //不存在，显示当前的组织信息和考评相关信息            
            this.hdSelfUnitId.Value = pIns.OrganizationalUnit.ID.ToString();
            this.hdSelfUnitName.Value = pIns.OrgUnitName;
            this.hdSelfEnterDate.Value = pIns.EnterDate.ToShortDateString();

            this.hdSelfPositionId.Value = "";
            this.hdSelfPositionName.Value = "";
            Position p = pIns.PrimaryPosition;

            // 获取直接上级：工作在上级岗位上的所有人
            this.hdDirectSuperiorId.Value = "";
            this.hdDirectSuperiorName.Value = ""; 
            if (p != null)
            {
                this.hdSelfPositionId.Value = pIns.PrimaryPosition.ID.ToString();
                this.hdSelfPositionName.Value = pIns.PrimaryPosition.Name;

                Position higherUp = pIns.PrimaryPosition.HigherUp;
                if (higherUp != null)
                {
                    // Builds two parallel comma-separated lists. Example: owners A, whose primary
                    // position is higherUp, and B, who holds it only part-time, give ids "idA,idB"
                    // and names "A,B" with the part-time suffix after B. A comma is added once the
                    // name list is non-empty.
                    foreach (Employee e in higherUp.Owners)
                    {
                        if (this.hdDirectSuperiorName.Value.Length != 0)
                        {
                            this.hdDirectSuperiorId.Value += ",";
                            this.hdDirectSuperiorName.Value += ",";
                        }
                        //兼职主岗位判断
                        Guid emppositionId = e.PrimaryPosition.ID;
                        string parttimeName = "";
                        // An owner whose primary position differs from the superior position holds
                        // it part-time, so the localized part-time suffix is appended to that
                        // name.
                        if (higherUp.ID != emppositionId)
                        {
                            parttimeName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("(兼职)", "009036041069");
                        }

                        this.hdDirectSuperiorId.Value += e.ID.ToString();
                        this.hdDirectSuperiorName.Value += e.Name + parttimeName;
                    }
                }
            }


        }
        #endregion

        protected bool IsCurrentUser;
        protected bool IsReadOnly;



        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The period status is checked again at save time, so a period that became
                // historical after the page opened cannot be saved.
                if (Period.GetPeriod(PeriodId).Status == PeriodStatus.Historical)
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败！", "009036040604") + "');parent.f_setBottomDisable(1,false);";
                    return;
                }
                //从原来的阶段总结中抠出rows节点。考核项中新添加的行只体现在rows节点中。
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(hdPeriodSummaryData.Value);
                // Only the Rows node is swapped; Title and every other node keep their loaded
                // values. A missing Rows node throws, and the catch below reports it as a failed
                // save.
                XmlNode rowsNode = doc.SelectSingleNode("scheme/Rows");
                //从新拼出一个阶段总结来。
                rowsNode.InnerXml = hdNewRowData.Value;
                hdPeriodSummaryData.Value = doc.OuterXml;
                if (PeriodSummaryId == Guid.Empty)
                {
                    InsertValues();
                }
                else
                {
                    UpdateValues();
                }
                // Reloading reads back the summary just saved, which sets PeriodSummaryId to the
                // id of a newly inserted record; SaveHereInfo depends on that id, because
                // InsertValues does not set it.
                Init_PeriodSummary();
                //保存记录人组织等信息
                SaveHereInfo();
                // Tells the client script that the save succeeded.
                this.ltscript.Text = "pageReturnValue='succeed';";

            }
            catch (System.Exception err)
            {
                // Shares the failure script used for historical periods, with the exception
                // message appended in parentheses.
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败！", "009036040604") + "(" + err.Message + ")');parent.f_setBottomDisable(1,false);";
                return;
            }
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        private void InsertValues()
        {
            //新增数据
            PeriodSummary obj = new PeriodSummary();
            // Each insert gets a fresh id; this method never writes it back to PeriodSummaryId.
            obj.ID = Guid.NewGuid();
            obj.PerformerID = PerformerId;
            obj.PeriodID = PeriodId;
            obj.Type = ConfigInfoType.PeriodSummary;

            obj.Summary = hdPeriodSummaryData.Value;

            obj.Save();
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        private void UpdateValues()
        {
            //更新数据
            PeriodSummary obj = new PeriodSummary(PeriodSummaryId);
            obj.Summary = hdPeriodSummaryData.Value;
            obj.Save();
        }

        /// <summary>
        /// 保存记录当时人所在组织信息和考核关系信息
        /// </summary>
        private void SaveHereInfo()
        {
            //判断是否已经存在，不存在就保存，已经存在不存
            RecordHereInfoOfAPSummary objHere = RecordHereInfoOfAPSummary.GetHereInfo(this.PeriodSummaryId);
            // The snapshot is written once, on the first successful save; later saves keep it
            // unchanged.
            if (objHere != null)
            {
                return;
            }

            EmployeeWorkInfo pIns = new EmployeeWorkInfo(PerformerId);

            RecordHereInfoOfAPSummary obj = new RecordHereInfoOfAPSummary();
            obj.FID = System.Guid.NewGuid();
            // Links the snapshot to the summary record that was just reloaded.
            obj.FWorkPlanSummaryId = PeriodSummaryId;

            obj.FSelfOrgUnitId = pIns.OrganizationalUnit.ID;
            obj.FSelfOrgUnitName = pIns.OrgUnitName;

            obj.FSelfEnterDate = pIns.EnterDate;

            Position p = pIns.PrimaryPosition;
            string superiorId = "";
            string superiorName = "";
            if (p != null)
            {
                obj.FSelfPositionId = p.ID;
                obj.FSelfPositionName = p.Name;

                Position higherUp = p.HigherUp;

                // 获取直接上级：工作在上级岗位上的所有人
                if (higherUp != null)
                {
                    // Same superior join as GetRecordHereInfo, except the separator check tests
                    // the id list instead of the name list.
                    foreach (Employee e in higherUp.Owners)
                    {
                        if (superiorId != "")
                        {
                            superiorId += ",";
                            superiorName += ",";
                        }
                        //兼职主岗位判断
                        Guid emppositionId = e.PrimaryPosition.ID;
                        string parttimeName = "";
                        if (higherUp.ID != emppositionId)
                        {
                            parttimeName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("(兼职)", "009036041069");
                        }
                        superiorId += e.ID.ToString();
                        superiorName += e.Name + parttimeName;
                    }
                }
            }
            else
            {
                // Without a primary position, the position id is Guid.Empty, the name is null and
                // both superior lists stay empty strings.
                obj.FSelfPositionId = Guid.Empty;
                obj.FSelfPositionName = null;
            }

            obj.FDirectSuperiorEM_ID = superiorId;
            obj.FDirectSuperiorName = superiorName;

            obj.Save();
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Click and Load handlers are
            // attached before the page lifecycle raises those events.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
            this.ID = "APPeriodSummarize";
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
