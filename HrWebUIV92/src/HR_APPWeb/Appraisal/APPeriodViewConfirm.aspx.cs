/*
 * Serves a page where an appraisal performer, or a participant in that performer's appraisal flow,
 * views and saves interview confirmation data for one period. Page_Load checks the query string
 * and access, then Init_ViewConfirm loads the stored summary XML (or the configured template if
 * none exists) into a hidden field and reads its title and IsUseConfirm flag from it.
 * GetRecordHereInfo fills hidden fields from the stored organisation, position and superior
 * snapshot, or from live employee data when no snapshot exists. On save, the posted rows are
 * spliced into the XML, the summary is inserted or updated, the page state is reloaded, and the
 * snapshot is written if it is not yet stored.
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
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
namespace HR_APPWeb.Appraisal
{
    public class APPeriodViewConfirm : Kingdee.HR.Base.KDBasePage
    {

        #region 属性
        /// <summary>
        /// Kept in ViewState so the save postback still knows the period; reads Guid.Empty until
        /// set.
        /// </summary>
        protected Guid PeriodId
        {
            get
            {
                if (this.ViewState["PeriodId"] != null)
                    return (Guid)this.ViewState["PeriodId"];

                return Guid.Empty;
            }
            set
            {
                this.ViewState["PeriodId"] = value;
            }
        }

        /// <summary>
        /// Kept in ViewState so the performer survives postbacks; Guid.Empty until set from the
        /// query string.
        /// </summary>
        protected Guid PerformerId
        {
            get
            {
                if (this.ViewState["PerformerId"] != null)
                    return (Guid)this.ViewState["PerformerId"];

                return Guid.Empty;
            }
            set
            {
                this.ViewState["PerformerId"] = value;
            }
        }

        /// <summary>
        /// ID of the stored summary record, in ViewState; Guid.Empty means nothing is saved yet,
        /// which makes the save handler insert instead of update.
        /// </summary>
        protected Guid PeriodViewConfirmId
        {
            get
            {
                if (this.ViewState["PeriodViewConfirmId"] != null)
                    return (Guid)this.ViewState["PeriodViewConfirmId"];

                return Guid.Empty;
            }
            set
            {
                this.ViewState["PeriodViewConfirmId"] = value;
            }
        }
        /// <summary>
        /// Starts as "true" and is overwritten with the inner XML of scheme/IsUseConfirm whenever
        /// the summary XML parses.
        /// </summary>
        protected string IsUseConfirm = "true";//面谈确认是否启用
        #endregion

        #region 初始化
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(APPeriodViewConfirm));
            // Cleared on every request so a script written for an earlier response is not emitted
            // again.
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                // Both IDs must be present and non-empty on first load; otherwise the page alerts
                // and closes its window.
                if (Request["performerId"] == null || Request["performerId"] == "" || Request["periodId"] == null || Request["periodId"] == "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036041068") + "');window.close();";
                    return;
                }
                PerformerId = new Guid(Request["performerId"]);
                PeriodId = new Guid(Request["periodId"]);

                //只有被考核人本人和其考核人（考核流程评分节点的参与人）可以查看和修改
                Guid loginId = WebUtils.CurrentUser.Owner.ID;
                // Access is granted to the performer or to a participant that
                // ObjectiveActivityInsts.IsParticipant accepts for this performer and period;
                // anyone else is alerted and the window closes.
                if (PerformerId != loginId && !ObjectiveActivityInsts.IsParticipant(PerformerId, PeriodId, loginId))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174") + "');window.close();";
                    return;
                }

                // The order matters: Init_ViewConfirm sets PeriodViewConfirmId, which
                // GetRecordHereInfo then uses to look up the stored snapshot.
                Init_ViewConfirm();

                //获取原始工作信息
                GetRecordHereInfo();
            }
        }

        //初始化面谈确认控件，加载数据
        private void Init_ViewConfirm()
        {
            // Also called again after a save, so it must rebuild every field and hidden value from
            // stored data.
            User user = WebUtils.CurrentUser;
            Guid pid = user.Owner.ID;

            //初始化部分属性
            IsCurrentUser = true;
            CurrentUserName = user.EmployeeName;
            ConfirmDate = DateTime.Now.ToShortDateString();
            // IsCurrentUser is true only when the logged-in user's owner is the performer.
            if (PerformerId != pid)
            {//1、设置是否当前用户
                IsCurrentUser = false;
            }
            IsReadOnly = false;

            Period period = Period.GetPeriod(PeriodId);//2、设置考核周期名称
            // Period.GetSolutionId returns a string, which is parsed into a Guid; the solution's
            // name, not the period's, becomes PeriodName.
            Solution solution = Solution.GetSolution(new Guid(Period.GetSolutionId(PeriodId)));
            PeriodName = solution.Name;

            // The view is read-only when the query string asks for it or when the period status is
            // Summary.
            if (Request["readonly"] == "true" || period.Status == PeriodStatus.Summary)//周期是否结束面谈确认
            {//3、设置是否只读
                IsReadOnly = true;
            }

            // When a stored summary exists, its ID and XML are used; otherwise the configured
            // scheme's template XML is loaded and PeriodViewConfirmId stays as it was.
            PeriodSummary periodsummary = PeriodSummary.GetPeriodSummary(PerformerId, PeriodId, 1);//绩效考核面谈确认录入数据模板
            if (periodsummary != null)
            {//4、取得考核面谈确认基本信息
                PeriodViewConfirmId = periodsummary.ID;
                hdViewConfirmData.Value = periodsummary.Summary;
            }
            else  //面谈确认为空，则返回默认的config_tb中的面谈确认数据模板
            {
                APConfigurePeriodSummary configperioddsummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(period.ConfigureItemScheme.ID, 1);
                hdViewConfirmData.Value = configperioddsummary.PeriodSummaryStruct;

            }

            XmlDocument xmldoc;
            XmlNode nodetitle;
            XmlNode nodeuse;

            try
            {
                xmldoc = new XmlDocument();
                // The XML is expected to contain scheme/Title and scheme/IsUseConfirm; if either
                // node is missing, the null dereference is caught below like a parse error.
                xmldoc.LoadXml(hdViewConfirmData.Value);
                nodetitle = xmldoc.SelectSingleNode("scheme/Title");
                this.MyBanner1.text = nodetitle.InnerXml;
                SummaryTitle = nodetitle.InnerXml;

                nodeuse = xmldoc.SelectSingleNode("scheme/IsUseConfirm");
                IsUseConfirm = nodeuse.InnerXml;

                // Init_Spread runs only after the XML is read successfully.
                Init_Spread();
            }
            catch (Exception ex)
            {
                // A new Guid serves as the script key each time, so repeated calls never collide
                // on the key.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("面谈确认数据为空，无法初始化！", "009036041077"), ex.Message));
                return;
            }
        }

        /// <summary>
        /// Binds KDSpread1 to a one-row, one-column table whose column name, header, field and cell
        /// type are all "test", with a column width of "0".
        /// </summary>
        private void Init_Spread()
        {
            //创建空白dataTable
            System.Data.DataTable systemdata = new System.Data.DataTable();
            systemdata.Columns.Add(new System.Data.DataColumn("test", typeof(string)));
            System.Data.DataRow row = systemdata.NewRow();
            row[0] = "test";
            systemdata.Rows.Add(row);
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
            KDSpread1.DataSource = systemdata;
        }

        //面谈环节情况
        private void GetRecordHereInfo()
        {
            // With PeriodViewConfirmId at Guid.Empty (no saved summary), the lookup is made with
            // an empty ID.
            RecordHereInfoOfAPSummary info = RecordHereInfoOfAPSummary.GetHereInfo(this.PeriodViewConfirmId);
            EmployeeWorkInfo employeeWork = new EmployeeWorkInfo(PerformerId);

            hdSelfName.Value = employeeWork.Name;

            // A stored snapshot takes priority, so the page shows the organisation, position and
            // superiors as they were when first saved rather than the current ones.
            if (info != null)
            {
                hdSelfUnitId.Value = info.FSelfOrgUnitId.ToString();
                hdSelfUnitName.Value = info.FSelfOrgUnitName;

                hdSelfPositionId.Value = info.FSelfPositionId.ToString();
                hdSelfPositionName.Value = info.FSelfPositionName;

                hdSelfEnterDate.Value = info.FSelfEnterDate.ToShortDateString();

                hdDirectSuperiorId.Value = info.FDirectSuperiorEM_ID;
                hdDirectSuperiorName.Value = info.FDirectSuperiorName;
            }
            else
            {
                hdSelfUnitId.Value = employeeWork.OrganizationalUnit.ID.ToString();
                hdSelfUnitName.Value = employeeWork.OrgUnitName;

                hdSelfEnterDate.Value = employeeWork.EnterDate.ToShortDateString();

                hdSelfPositionId.Value = "";
                hdSelfPositionName.Value = "";
                // Without a primary position, the position and superior fields stay empty strings.
                Position primaryPosition = employeeWork.PrimaryPosition;
                if (primaryPosition != null)
                {
                    hdSelfPositionId.Value = employeeWork.PrimaryPosition.ID.ToString();
                    hdSelfPositionName.Value = employeeWork.PrimaryPosition.Name;
                }

                hdDirectSuperiorId.Value = "";
                hdDirectSuperiorName.Value = "";
                if (primaryPosition != null && primaryPosition.HigherUp != null)
                {
                    Position higherUp = primaryPosition.HigherUp;
                    // Joins every owner of the superior position into comma-separated ID and name
                    // lists; for example, owners A (primary position is that position) and B
                    // (primary elsewhere) give "idA,idB" and "A,B" followed by the "(兼职)" resource
                    // text.
                    foreach (Employee p in higherUp.Owners)
                    {
                        // The separator is added before every name except the first, detected by
                        // the name list still being empty.
                        if (hdDirectSuperiorName.Value.Length != 0)
                        {
                            hdDirectSuperiorId.Value += ",";
                            hdDirectSuperiorName.Value += ",";
                        }

                        Guid pId = p.PrimaryPosition.ID;
                        string positionFlag = "";
                        if (higherUp.ID != pId)
                        {
                            positionFlag = HRResource.GetResource("(兼职)", "009036041069");
                        }
                        hdDirectSuperiorId.Value += p.ID.ToString();
                        hdDirectSuperiorName.Value += p.Name + positionFlag;
                    }
                }
            }

        }
        #endregion

        #region 事件

        //面谈确认时，保存已经填写的输入
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The period status is checked again at save time because it may have reached
                // Summary since the page loaded.
                if (Period.GetPeriod(PeriodId).Status == PeriodStatus.Summary)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036040604") + "');parent.f_setBottomDisable(1,false);";
                    return;
                }
                //重新构建个人意见对象值
                XmlDocument xml = new XmlDocument();
                // The hidden field still holds the XML loaded by Init_ViewConfirm; its scheme/Rows
                // element is swapped as a string for the client's new rows in hdNewRowData.
                xml.LoadXml(hdViewConfirmData.Value);
                XmlNode node = xml.SelectSingleNode("scheme/Rows");
                string oldXml = node.OuterXml;
                string newXml = hdNewRowData.Value;
                hdViewConfirmData.Value = hdViewConfirmData.Value.Replace(oldXml, newXml);
                // An empty PeriodViewConfirmId means no summary is stored yet, so a new record is
                // inserted.
                if (PeriodViewConfirmId == Guid.Empty)
                {
                    InsertValues();
                }
                else
                {
                    UpdateValues();
                }

                // Reloading re-reads the stored summary, which is what sets PeriodViewConfirmId
                // after an insert; SaveHereInfo depends on that ID.
                Init_ViewConfirm();
                SaveHereInfo();
                // Sets the client variable pageReturnValue to 'succeed' so the caller can detect a
                // successful save.
                ltscript.Text = "pageReturnValue='succeed';";
            }
            catch (Exception ex)
            {
                // Any exception from parsing, saving or reloading is reported in an alert along
                // with its message.
                ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036040604") + "(" + ex.Message + ")');parent.f_setBottomDisable(1,false);";
                return;
            }


        }

        //当前记录在面谈环节保存面谈记录
        private void InsertValues()
        {
            // InsertValues does not set PeriodViewConfirmId itself; that is done by the
            // Init_ViewConfirm reload after it.
            PeriodSummary info = new PeriodSummary();
            info.ID = Guid.NewGuid();
            info.PerformerID = PerformerId;
            info.PeriodID = PeriodId;
            info.Summary = hdViewConfirmData.Value;
            info.Type = ConfigInfoType.PeriodViewConfirm; //面谈确认数据
            info.Save();
        }

        //修改面谈记录
        private void UpdateValues()
        {
            // Loads the existing record by ID and replaces only its Summary XML.
            PeriodSummary info = new PeriodSummary(PeriodViewConfirmId);
            info.Summary = hdViewConfirmData.Value;
            info.Save();
        }

        //保存面谈环节登记原始信息
        private void SaveHereInfo()
        {
            // Writes the snapshot only once; if one already exists for this summary ID, it is left
            // unchanged.
            RecordHereInfoOfAPSummary info = RecordHereInfoOfAPSummary.GetHereInfo(PeriodViewConfirmId);
            if (info != null) return;

            EmployeeWorkInfo employeeWork = new EmployeeWorkInfo(PerformerId);
            info = new RecordHereInfoOfAPSummary();
            info.FID = Guid.NewGuid();
            // The snapshot is linked to the summary through FWorkPlanSummaryId, the same ID that
            // GetHereInfo looks up.
            info.FWorkPlanSummaryId = PeriodViewConfirmId;

            info.FSelfOrgUnitId = employeeWork.OrganizationalUnit.ID;
            info.FSelfOrgUnitName = employeeWork.OrgUnitName;

            info.FSelfEnterDate = employeeWork.EnterDate;

            string hdid = "";
            string hdname = "";
            Position primaryPosition = employeeWork.PrimaryPosition;
            if (primaryPosition != null)
            {
                info.FSelfPositionId = primaryPosition.ID;
                info.FSelfPositionName = primaryPosition.Name;

                Position higherUp = primaryPosition.HigherUp;
                if (higherUp != null)
                {
                    // Builds the same comma-separated superior lists as GetRecordHereInfo, tagging
                    // owners whose primary position differs from the superior position.
                    foreach (Employee p in higherUp.Owners)
                    {
                        if (hdid != "")
                        {
                            hdid += ",";
                            hdname += ",";
                        }

                        Guid pId = p.PrimaryPosition.ID;
                        string positionFlag = "";
                        if (higherUp.ID != pId)
                        {
                            positionFlag = HRResource.GetResource("(兼职)", "009036041069");
                        }
                        hdid += p.ID.ToString();
                        hdname += p.Name + positionFlag;
                    }
                }

            }
            else
            {
                // With no primary position, the snapshot stores Guid.Empty, a null name and empty
                // superior lists.
                info.FSelfPositionId = Guid.Empty;
                info.FSelfPositionName = null;
            }
            info.FDirectSuperiorEM_ID = hdid;
            info.FDirectSuperiorName = hdname;

            info.Save();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
        /// before those events fire.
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
            this.ID = "APPeriodViewConfirm";
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Server controls declared in the page markup; the hidden inputs carry data to and from
        /// client script between requests.
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfUnitId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfPositionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfPositionName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfEnterDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDirectSuperiorId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDirectSuperiorName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdViewConfirmData;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdNewRowData;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.LinkButton lbnSave;

        /// <summary>
        /// Plain fields filled by Init_ViewConfirm on each load; unlike the ViewState properties,
        /// they do not persist across postbacks by themselves.
        /// </summary>
        protected bool IsCurrentUser;
        protected bool IsReadOnly;
        protected string CurrentUserName;
        protected string ConfirmDate;
        protected string PeriodName;
        protected string SummaryTitle;
    }
}
