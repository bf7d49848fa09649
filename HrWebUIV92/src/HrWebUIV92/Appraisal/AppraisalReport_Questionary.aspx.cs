/*
 * Shows a detailed 360-degree feedback list in one of two grids: one for an organisational unit
 * when ExamType is 1, and one for an individual otherwise. On first load, Page_Load reads ExamType
 * from the query string and labels the chosen grid's score columns. It then stops with a closing
 * alert script if the current employee's ID equals the EmployeeId parameter. Otherwise it binds
 * the grid and fills a tab strip with fixed rater-role tabs, followed by survey types read from
 * the database. The shared data-source method lists the rows and stores the first row's ID in
 * ViewState; Page_Load then uses that ID to build the name and position banner. ExamType and the
 * banner survive postbacks through ViewState.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Detailed 360-degree feedback list of an employee or organisational unit.
    /// </summary>
    public class AppraisalReport_Questionary : KDBasePage
    {
        /// <summary>
        /// Grid used only when examType is 1; the other grid is hidden in that case.
        /// </summary>
        protected KDGrid dgItemList;
        /// <summary>
        /// Grid used for every examType other than 1; it has one more fixed column than dgItemList,
        /// so its dynamic columns start one index later.
        /// </summary>
        protected KDGrid dgPerformerItemList;
        /// <summary>
        /// Receives client script, an alert followed by window.close(), whenever the page must
        /// refuse to show the list.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected KDTabStrip KDTabStrip1;
        /// <summary>
        /// HTML banner with the subject's name and position, reloaded from ViewState["pMsg"] at the
        /// end of every Page_Load that is not cut short by an early return.
        /// </summary>
        protected string personMessage;
        /// <summary>
        /// Selects the view: 1 means organisational unit, any other value means individual. It is
        /// parsed from the query string on first load and from ViewState on postback.
        /// </summary>
        protected int examType;
        #region Properties

        /// <summary>
        /// ID of the first row returned by dgItemList_DataSource, kept in ViewState so it outlives
        /// the request.
        /// </summary>
        protected Guid SelectedItemId
        {
            get
            {
                // ViewState holds the Guid itself; it is read back through its string form and
                // parsed, so any stored value must format as a Guid.
                if (ViewState["SelectedItemId"] != null)
                    return new Guid(ViewState["SelectedItemId"].ToString());

                // Guid.Empty means no row has been listed yet, for example when the subject has no
                // survey rows.
                return Guid.Empty;
            }
            set
            {
                ViewState["SelectedItemId"] = value;
            }
        }

        #endregion

        #region Page EventHandle

        #region Page_Load

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Guid.Empty means no row has been listed yet, for example when the subject has no
            // survey rows.
            PrepareResources(typeof(AppraisalReport_Questionary));
            // Postbacks skip the whole setup block below, so examType must be restored from
            // ViewState for the grid data-source handlers, which read it.
            if (IsPostBack)
                this.examType = Convert.ToInt32(ViewState["ExamType"]);
            if (!IsPostBack)
            {
                // Stored raw so later postbacks can restore examType without the query string; a
                // missing ExamType parameter throws on the next line.
                ViewState["ExamType"] = Request.QueryString["ExamType"];
                this.examType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());

                // Header texts are set only on first load. Columns 1 to 8 are fixed labels, the
                // survey-type labels start at column 9, and column 19 holds the total.
                if (this.examType == 1)
                {
                    this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价对象", "009036041289");
                    this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元全名称", "009036040834");
                    this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("间接上级评分", "009036041290");
                    this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("直接上级评分", "009036041291");
                    this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("部门负责人评分", "009036041292");
                    this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("同级评价评分", "009036041293");
                    this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("直接下级评分", "009036041294");
                    this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("所有下级评分", "009036041295");
                    DataTable dtTypet = SurveyType.GetCurrentSurveyType();
                    // Only survey types whose fparentid is 4 get a column, in ascending id order.
                    // This same filter and order also drive the tab strip, so column i and tab i
                    // describe the same type.
                    DataRow[] drTypet = dtTypet.Select("fparentid=4", "id asc");
                    // The session language picks the description column: "zh-cht" uses
                    // DESCRIPTION_CHT, "en" uses DESCRIPTION_EN, and any other value uses
                    // DESCRIPTION. Comparison is made after lower-casing.
                    string lan = this.Session["CurrentLanguage"].ToString().ToLower();
                    for (int i = 0; i < drTypet.Length; i++)
                    {
                        if (lan == "zh-cht")
                        {
                            // With three matching survey types, columns 9, 10 and 11 are labelled.
                            this.dgItemList.Columns[9 + i].HeaderText = drTypet[i]["DESCRIPTION_CHT"].ToString();
                        }
                        else if (lan == "en")
                        {
                            this.dgItemList.Columns[9 + i].HeaderText = drTypet[i]["DESCRIPTION_EN"].ToString();
                        }
                        else
                        {
                            this.dgItemList.Columns[9 + i].HeaderText = drTypet[i]["DESCRIPTION"].ToString();
                        }
                    }
                    this.dgItemList.Columns[19].HeaderText = HRResource.GetResource("总分", "009036041237");
                }
                else
                {
                    // Same layout as the unit grid, except column 2 shows the position and column
                    // 9 the self rating. Dynamic columns therefore begin at 10 and the total sits
                    // at 20.
                    this.dgPerformerItemList.Columns[1].HeaderText = HRResource.GetResource("评价对象", "009036041289");
                    this.dgPerformerItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036041228");
                    this.dgPerformerItemList.Columns[3].HeaderText = HRResource.GetResource("间接上级评分", "009036041290");
                    this.dgPerformerItemList.Columns[4].HeaderText = HRResource.GetResource("直接上级评分", "009036041291");
                    this.dgPerformerItemList.Columns[5].HeaderText = HRResource.GetResource("部门负责人评分", "009036041292");
                    this.dgPerformerItemList.Columns[6].HeaderText = HRResource.GetResource("同级评价评分", "009036041293");
                    this.dgPerformerItemList.Columns[7].HeaderText = HRResource.GetResource("直接下级评分", "009036041294");
                    this.dgPerformerItemList.Columns[8].HeaderText = HRResource.GetResource("所有下级评分", "009036041295");
                    this.dgPerformerItemList.Columns[9].HeaderText = HRResource.GetResource("本人", "009036040742");
                    DataTable dtTypet = SurveyType.GetCurrentSurveyType();
                    DataRow[] drTypet = dtTypet.Select("fparentid=4", "id asc");
                    string lan = this.Session["CurrentLanguage"].ToString().ToLower();
                    for (int i = 0; i < drTypet.Length; i++)
                    {
                        if (lan == "zh-cht")
                        {
                            this.dgPerformerItemList.Columns[10 + i].HeaderText = drTypet[i]["DESCRIPTION_CHT"].ToString();
                        }
                        else if (lan == "en")
                        {
                            this.dgPerformerItemList.Columns[10 + i].HeaderText = drTypet[i]["DESCRIPTION_EN"].ToString();
                        }
                        else
                        {
                            this.dgPerformerItemList.Columns[10 + i].HeaderText = drTypet[i]["DESCRIPTION"].ToString();
                        }
                    }
                    this.dgPerformerItemList.Columns[20].HeaderText = HRResource.GetResource("总分", "009036041237");
                }
                // When the current employee's ID equals the EmployeeId parameter, the page emits
                // the refusal script and returns. This skips grid binding, tab building and the
                // personMessage assignment at the end.
                if (WebUtils.CurrentEmployee != null)
                {
                    string sMsg = "";
                    if (this.examType == 1)
                    {
                        // The message wording depends on examType only; the ID comparison below is
                        // the same for both views.
                        sMsg = "alert('" + HRResource.GetResource("对不起，您不能看该组织单元的的360度反馈详细列表！", "009036041301") + "');m_dictReturn=null;window.close();";
                    }
                    else
                    {
                        sMsg = "alert('" + HRResource.GetResource(" 对不起，您不能看本人的360度反馈详细列表！", "009036041239") + "');m_dictReturn=null;window.close();";
                    }
                    if (WebUtils.CurrentEmployee.ID == new Guid(Request["EmployeeId"]))
                    {
                        ltscript.Text = sMsg;
                        return;
                    }
                }
                // Tab strip display settings are applied before any tab is added.
                this.KDTabStrip1.HiddenMoreIcon = false;
                this.KDTabStrip1.NumTabShow = 7;
                #region  当前统计对象
                if (this.examType == 1)
                {
                    this.dgItemList.DisplayIndexColumn = false;
                    this.dgItemList.ShowKDGridFooter = false;
                    this.dgPerformerItemList.Visible = false;
                    // Binding happens before the tabs are built and before SurveyEmployee is
                    // loaded. SelectedItemId is assigned only in dgItemList_DataSource, so it
                    // stays Guid.Empty unless that method has listed at least one row.
                    this.dgItemList.DataBind();
                    BuildUnitSurveyType();
                }
                else
                {
                    this.dgPerformerItemList.DisplayIndexColumn = false;
                    this.dgPerformerItemList.ShowKDGridFooter = false;
                    this.dgItemList.Visible = false;
                    this.dgPerformerItemList.DataBind();
                    BuildPerformerSurveyType();
                }
                #endregion

                #region SurveyEmployee
                // Loads the subject of the first listed row; a null result ends the page with a
                // not-participating alert and a return.
                SurveyEmployee surveyEmployee = SurveyEmployee.GetSurveyEmployee(this.SelectedItemId, this.examType);
                if (surveyEmployee == null)
                {
                    if (this.examType == 1)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("该组织单元没有参加360度考核，不能进行此操作！", "009036041302") + "');m_dictReturn=null;window.close();";
                    }
                    else
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("该员工没有参加360度考核，不能进行此操作！", "009036041303") + "');m_dictReturn=null;window.close();";
                    }
                    return;
                }

                this.ViewState["pMsg"] = "<font color=blue><b>" + surveyEmployee.EmployeeName + "</b></font>(" + surveyEmployee.EmployeePosition + ")";
                #endregion
            }
            this.personMessage = this.ViewState["pMsg"].ToString();
        }
        #endregion

        /// <summary>
        /// Adds the six fixed rater-role tabs for the unit view, then one tab per survey type. Each
        /// tab's ID carries the role or survey-type key, and the label doubles as the tooltip.
        /// </summary>
        private void BuildUnitSurveyType()
        {
            #region 评分类型
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("间接上级", "009036041246"));
            // After AddItem(k, ...), the new tab is read at Items[2 * k + 1]; for example,
            // AddItem(0) is followed by Items[1] and AddItem(3) by Items[7]. The same offset is
            // used for every tab below.
            this.KDTabStrip1.Items[1].ID = "5";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("间接上级", "009036041246");
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("直接上级", "009036041247"));
            this.KDTabStrip1.Items[3].ID = "1";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("直接上级", "009036041247");
            this.KDTabStrip1.AddItem(2, HRResource.GetResource("部门负责人", "009036041248"));
            this.KDTabStrip1.Items[5].ID = "7";
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("部门负责人", "009036041248");
            this.KDTabStrip1.AddItem(3, HRResource.GetResource("同级评价", "009036041249"));
            this.KDTabStrip1.Items[7].ID = "2";
            this.KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("同级评价", "009036041249");
            this.KDTabStrip1.AddItem(4, HRResource.GetResource("直接下级", "009036041250"));
            this.KDTabStrip1.Items[9].ID = "3";
            this.KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("直接下级", "009036041250");
            this.KDTabStrip1.AddItem(5, HRResource.GetResource("所有下级", "009036041251"));
            this.KDTabStrip1.Items[11].ID = "6";
            this.KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("所有下级", "009036041251");

            // Uses the same filter and order as the column headers in Page_Load.
            DataTable dtType = SurveyType.GetCurrentSurveyType();
            DataRow[] drType = dtType.Select("fparentid=4", " id asc");
            string lan = this.Session["CurrentLanguage"].ToString().ToLower();
            int j = 0;
            for (int i = 0; i < drType.Length; i++)
            {
                // Survey-type tabs follow the six fixed tabs. For i = 0 the tab is added at
                // position 6 and its item is Items[13]; for i = 1 it is added at 7 and the item is
                // Items[15].
                j = i + 6;
                if (lan == "zh-cht")
                {
                    this.KDTabStrip1.AddItem(j, drType[i]["DESCRIPTION_CHT"].ToString());
                    // For dynamic tabs, the ID is the survey type's own ID column rather than a
                    // fixed role key.
                    this.KDTabStrip1.Items[2 * j + 1].ID = drType[i]["ID"].ToString();
                    this.KDTabStrip1.Items[2 * j + 1].ToolTip = drType[i]["DESCRIPTION_CHT"].ToString();
                }
                else if (lan == "en")
                {
                    this.KDTabStrip1.AddItem(j, drType[i]["DESCRIPTION_EN"].ToString());
                    this.KDTabStrip1.Items[2 * j + 1].ID = drType[i]["ID"].ToString();
                    this.KDTabStrip1.Items[2 * j + 1].ToolTip = drType[i]["DESCRIPTION_EN"].ToString();
                }
                else
                {
                    this.KDTabStrip1.AddItem(j, drType[i]["DESCRIPTION"].ToString());
                    this.KDTabStrip1.Items[2 * j + 1].ID = drType[i]["ID"].ToString();
                    this.KDTabStrip1.Items[2 * j + 1].ToolTip = drType[i]["DESCRIPTION"].ToString();
                }
            }
            #endregion
        }

        /// <summary>
        /// Same as BuildUnitSurveyType, plus a seventh fixed tab for self rating with ID "8". That
        /// shifts the survey-type tabs to start at position 7.
        /// </summary>
        private void BuildPerformerSurveyType()
        {
            #region 评分类型
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("间接上级", "009036041246"));
            this.KDTabStrip1.Items[1].ID = "5";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("间接上级", "009036041246");
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("直接上级", "009036041247"));
            this.KDTabStrip1.Items[3].ID = "1";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("直接上级", "009036041247");
            this.KDTabStrip1.AddItem(2, HRResource.GetResource("部门负责人", "009036041248"));
            this.KDTabStrip1.Items[5].ID = "7";
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("部门负责人", "009036041248");
            this.KDTabStrip1.AddItem(3, HRResource.GetResource("同级评价", "009036041249"));
            this.KDTabStrip1.Items[7].ID = "2";
            this.KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("同级评价", "009036041249");
            this.KDTabStrip1.AddItem(4, HRResource.GetResource("直接下级", "009036041250"));
            this.KDTabStrip1.Items[9].ID = "3";
            this.KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("直接下级", "009036041250");
            this.KDTabStrip1.AddItem(5, HRResource.GetResource("所有下级", "009036041251"));
            this.KDTabStrip1.Items[11].ID = "6";
            this.KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("所有下级", "009036041251");
            this.KDTabStrip1.AddItem(6, HRResource.GetResource("本人", "009036040742"));
            // Position 6 gives 2 * 6 + 1 = 13 as the item index.
            this.KDTabStrip1.Items[13].ID = "8";
            this.KDTabStrip1.Items[13].ToolTip = HRResource.GetResource("本人", "009036040742");
            DataTable dtType = SurveyType.GetCurrentSurveyType();
            DataRow[] drType = dtType.Select("fparentid=4", " id asc");
            int j = 0;
            string lan = this.Session["CurrentLanguage"].ToString().ToLower();
            for (int i = 0; i < drType.Length; i++)
            {
                // For i = 0 the tab goes to position 7 and its item is Items[15].
                j = i + 7;
                if (lan == "zh-cht")
                {
                    this.KDTabStrip1.AddItem(j, drType[i]["DESCRIPTION_CHT"].ToString());
                    this.KDTabStrip1.Items[2 * j + 1].ID = drType[i]["ID"].ToString();
                    this.KDTabStrip1.Items[2 * j + 1].ToolTip = drType[i]["DESCRIPTION_CHT"].ToString();
                }
                else if (lan == "en")
                {
                    this.KDTabStrip1.AddItem(j, drType[i]["DESCRIPTION_EN"].ToString());
                    this.KDTabStrip1.Items[2 * j + 1].ID = drType[i]["ID"].ToString();
                    this.KDTabStrip1.Items[2 * j + 1].ToolTip = drType[i]["DESCRIPTION_EN"].ToString();
                }
                else
                {
                    this.KDTabStrip1.AddItem(j, drType[i]["DESCRIPTION"].ToString());
                    this.KDTabStrip1.Items[2 * j + 1].ID = drType[i]["ID"].ToString();
                    this.KDTabStrip1.Items[2 * j + 1].ToolTip = drType[i]["DESCRIPTION"].ToString();
                }
            }
            #endregion
        }

        #region dgItemList datasource

        /// <summary>
        /// Shared by both grids. For examType other than 1, the EmployeeId parameter is passed
        /// straight through as the ID to list by. For examType 1, the ID is replaced with the
        /// OrgUnitID of the first unit row found via the Id parameter. The PeriodId, EmployeeId
        /// and, for units, Id parameters must all parse as Guids.
        /// </summary>
        protected ArrayList dgItemList_DataSource()
        {
            ArrayList surveyEmpolyees = new ArrayList();
            string OrgId = Request["EmployeeId"].ToString();
            string periodId = Request["PeriodId"].ToString();
            if (this.examType == 1)
            {
                DataTable dtUni = SurveyEmployee.GetSurveyUnit(new Guid(Request["Id"]));
                OrgId = dtUni.Rows[0]["OrgUnitID"].ToString();
            }
            surveyEmpolyees = SurveyEmployee.ListByEmployee(new Guid(periodId), new Guid(OrgId), this.examType);
            if (surveyEmpolyees.Count > 0)
                SelectedItemId = ((SurveyEmployee)surveyEmpolyees[0]).Id;

            return surveyEmpolyees;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid kdGrid = (KDGrid)sender;

            ArrayList dataSource = dgItemList_DataSource();
            kdGrid.DataSource = dataSource;
            // Rows are keyed by their ID property.
            kdGrid.DataKeyField = "ID";
            // An empty list is not treated as an error here; it only queues the same closing alert
            // that Page_Load uses when the subject is missing.
            if (dataSource.Count <= 0)
            {
                string sMsg = "";
                sMsg = "alert('" + HRResource.GetResource("该组织单元没有参加360度考核，不能进行此操作！", "009036041302") + "');m_dictReturn=null;window.close();";
                ltscript.Text = sMsg;
            }
        }
        /// <summary>
        /// Identical to dgItemList_GetDataSource except for the individual-view alert text.
        /// </summary>
        private void dgPerformerItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid kdGrid = (KDGrid)sender;

            ArrayList dataSource = dgItemList_DataSource();
            kdGrid.DataSource = dataSource;
            kdGrid.DataKeyField = "ID";
            if (dataSource.Count <= 0)
            {
                string sMsg = "";
                sMsg = "alert('" + HRResource.GetResource("该员工没有参加360度考核，不能进行此操作！", "009036041303") + "');m_dictReturn=null;window.close();";
                ltscript.Text = sMsg;
            }
        }
        #endregion

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the grid and Load handlers are attached
        /// before the base page raises its events.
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgPerformerItemList.GetDataSource += new System.EventHandler(this.dgPerformerItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
