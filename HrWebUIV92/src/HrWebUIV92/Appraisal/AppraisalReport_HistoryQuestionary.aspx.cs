/*
 * Shows the 360-degree feedback detail of one target in a history appraisal period, taken from the
 * PeriodId and EmployeeId request values. On the first request, Page_Load reads the period's
 * ExamType and picks a layout: 1 uses dgItemList (organizational-unit columns), any other value
 * uses dgPerformerItemList (position and "本人" columns). It sets localized headers, including one
 * header per custom survey type (fparentid 4) in the viewer's session language. It then stops with
 * an alert-and-close script in ltscript if the viewer is the target, or if the target or its
 * survey record is missing. Otherwise it binds the chosen grid and builds KDTabStrip1 with
 * BuildUnitSurveyType or BuildPerformerSurveyType, which add fixed evaluator tabs followed by the
 * same custom types. Both grids get their rows from dgItemList_DataSource through one
 * GetDataSource handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalReport_HistoryQuestionary : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // Runs before every HRResource.GetResource call in this method and in the tab builders
            // it calls.
            base.PrepareResources(typeof(AppraisalReport_HistoryQuestionary));
            // Postbacks skip all header, check, binding and tab setup.
            if (!IsPostBack)
            {
                // new Guid throws if PeriodId is absent or not a valid GUID; the page does not
                // guard this.
                Guid periodId = new Guid(Request["PeriodId"]);
                HistoryPeriod period = HistoryPeriod.GetHistoryPeriod(periodId);
                bool targetNotFound = true;
                // Stored as a string and later compared with "1" to choose which grid to bind and
                // which tab builder to call.
                ViewState["ExamType"] = period.ExamType.ToString();
                // Unit layout: columns 1 to 8 are fixed, custom survey types fill columns from 9
                // upward, and the total header is always put on column 19.
                if (period.ExamType == 1)
                {
                    this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价对象", "009036041227");
                    this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元全名称", "009036040834");
                    this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("间接上级评分", "009036041229");
                    this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("直接上级评分", "009036041230");
                    this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("部门负责人评分", "009036041231");
                    this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("同级评价评分", "009036041253");
                    this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("直接下级评分", "009036041254");
                    this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("所有下级评分", "009036041234");
                    DataTable dt = SurveyType.GetHistorySurveyTypeByPeriodID(periodId);
                    // Only rows with fparentid 4, sorted by id, become custom columns; the tab
                    // builders run the same select, so column order and tab order match. Example:
                    // three such rows set headers on columns 9, 10 and 11, and columns 12 to 18
                    // keep their markup headers.
                    DataRow[] dr = dt.Select("fparentid=4", "id asc");
                    // A missing CurrentLanguage session value makes ToString throw. "zh-cht" picks
                    // the traditional-Chinese column, "en" the English one, and any other value
                    // the base DESCRIPTION column.
                    string language = this.Session["CurrentLanguage"].ToString().ToLower();
                    for (int i = 0; i < dr.Length; i++)
                    {
                        //符合自定义新增模板的动态头
                        if (language == "zh-cht")
                            this.dgItemList.Columns[9 + i].HeaderText = dr[i]["DESCRIPTION_Cht"].ToString();
                        else if (language == "en")
                            this.dgItemList.Columns[9 + i].HeaderText = dr[i]["DESCRIPTION_En"].ToString();
                        else
                            this.dgItemList.Columns[9 + i].HeaderText = dr[i]["DESCRIPTION"].ToString();
                    }
                    this.dgItemList.Columns[19].HeaderText = HRResource.GetResource("总分", "009036041237");
                }
                else
                {
                    // Performer layout has the extra self column at 9, so every later index is
                    // shifted by one: custom types start at 10 and the total sits at 20.
                    this.dgPerformerItemList.Columns[1].HeaderText = HRResource.GetResource("评价对象", "009036041227");
                    this.dgPerformerItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036041228");
                    this.dgPerformerItemList.Columns[3].HeaderText = HRResource.GetResource("间接上级评分", "009036041229");
                    this.dgPerformerItemList.Columns[4].HeaderText = HRResource.GetResource("直接上级评分", "009036041230");
                    this.dgPerformerItemList.Columns[5].HeaderText = HRResource.GetResource("部门负责人评分", "009036041231");
                    this.dgPerformerItemList.Columns[6].HeaderText = HRResource.GetResource("同级评价评分", "009036041253");
                    this.dgPerformerItemList.Columns[7].HeaderText = HRResource.GetResource("直接下级评分", "009036041254");
                    this.dgPerformerItemList.Columns[8].HeaderText = HRResource.GetResource("所有下级评分", "009036041234");
                    this.dgPerformerItemList.Columns[9].HeaderText = HRResource.GetResource("本人", "009036040742");
                    DataTable dt = SurveyType.GetHistorySurveyTypeByPeriodID(new Guid(this.Request["PeriodId"]));
                    DataRow[] dr = dt.Select("fparentid=4", "id asc");
                    string language = this.Session["CurrentLanguage"].ToString().ToLower();
                    for (int i = 0; i < dr.Length; i++)
                    {
                        if (language == "zh-cht")
                            this.dgPerformerItemList.Columns[10 + i].HeaderText = dr[i]["DESCRIPTION_Cht"].ToString();
                        else if (language == "en")
                            this.dgPerformerItemList.Columns[10 + i].HeaderText = dr[i]["DESCRIPTION_En"].ToString();
                        else
                            this.dgPerformerItemList.Columns[10 + i].HeaderText = dr[i]["DESCRIPTION"].ToString();
                    }
                    this.dgPerformerItemList.Columns[20].HeaderText = HRResource.GetResource("总分", "009036041237");
                }
                // Runs for both exam types after the headers are set; returning here leaves both
                // grids unbound and no tabs added.
                if (WebUtils.CurrentEmployee != null && WebUtils.CurrentEmployee.ID == new Guid(Request["EmployeeId"]))
                {
                    // The resource text is placed inside a single-quoted JavaScript string; the
                    // script alerts, sets m_dictReturn to null and closes the window.
                    ltscript.Text = "alert('" + HRResource.GetResource(" 对不起，您不能看本人的360度反馈详细列表！ ", "009036041239") + "');m_dictReturn=null;window.close();";
                    return;
                }
                // ExamType 0 is checked as an employee, where a null result means missing; every
                // other value is checked as an organizational unit, where a failed lookup is
                // signalled by an exception, so the catch sets the flag.
                if (period.ExamType == 0)
                {
                    Employee emp = Employee.GetEmployee(new Guid(Request["EmployeeId"]));
                    if (emp != null)
                    {
                        targetNotFound = false;
                    }
                }
                else
                {
                    try
                    {
                        OrganizationalUnit.GetOrganizationalUnit(new Guid(Request["EmployeeId"]));
                        targetNotFound = false;
                    }
                    catch
                    {
                        targetNotFound = true;
                    }
                }
                // Both conditions must pass: the target must exist and a survey record must exist
                // for that target, period and exam type; either failure ends on the same
                // alert-and-close path.
                SurveyEmployee surveyEmp = SurveyEmployee.GetSurveyEmployee(new Guid(Request["EmployeeId"]), periodId, period.ExamType);
                if (targetNotFound || surveyEmp == null)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("没有采用360度考核，无法查看！", "009036041245") + "');m_dictReturn=null;window.close();";
                    return;
                }
                KDTabStrip1.HiddenMoreIcon = false;
                KDTabStrip1.NumTabShow = 7;
                // Index column and footer are turned off before binding, then the tabs matching
                // this layout are added.
                if (ViewState["ExamType"].ToString() == "1")
                {
                    dgItemList.DisplayIndexColumn = false;
                    dgItemList.ShowKDGridFooter = false;
                    this.dgItemList.DataBind();
                    BuildUnitSurveyType();
                }
                else
                {
                    dgPerformerItemList.DisplayIndexColumn = false;
                    dgPerformerItemList.ShowKDGridFooter = false;
                    this.dgPerformerItemList.DataBind();
                    BuildPerformerSurveyType();
                }
            }
        }

        /// <summary>
        /// Adds seven fixed evaluator tabs at positions 0 to 6, then one tab per custom survey type
        /// from position 7. After AddItem(k, ...) the new tab is read back at Items[2k+1], so the
        /// collection is expected to hold two entries per position. Example: position 3 gives
        /// Items[7], whose ID is set to "2". The fixed IDs pair with their labels: 5 间接上级, 1 直接上级,
        /// 7 部门负责人, 2 同级评价, 3 直接下级, 6 所有下级, 4 指定评价.
        /// </summary>
        private void BuildUnitSurveyType()
        {
            KDTabStrip1.AddItem(0, HRResource.GetResource("间接上级", "009036041246"));
            KDTabStrip1.Items[1].ID = "5";
            KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("间接上级", "009036041246");
            KDTabStrip1.AddItem(1, HRResource.GetResource("直接上级", "009036041247"));
            KDTabStrip1.Items[3].ID = "1";
            KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("直接上级", "009036041247");
            KDTabStrip1.AddItem(2, HRResource.GetResource("部门负责人", "009036041248"));
            KDTabStrip1.Items[5].ID = "7";
            KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("部门负责人", "009036041248");
            KDTabStrip1.AddItem(3, HRResource.GetResource("同级评价", "009036041249"));
            KDTabStrip1.Items[7].ID = "2";
            KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("同级评价", "009036041249");
            KDTabStrip1.AddItem(4, HRResource.GetResource("直接下级", "009036041250"));
            KDTabStrip1.Items[9].ID = "3";
            KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("直接下级", "009036041250");
            KDTabStrip1.AddItem(5, HRResource.GetResource("所有下级", "009036041251"));
            KDTabStrip1.Items[11].ID = "6";
            KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("所有下级", "009036041251");
            KDTabStrip1.AddItem(6, HRResource.GetResource("指定评价", "009036041252"));
            KDTabStrip1.Items[13].ID = "4";
            KDTabStrip1.Items[13].ToolTip = HRResource.GetResource("指定评价", "009036041252");

            // Same query and filter as in Page_Load, so each custom tab lines up with its grid
            // column.
            DataTable dt = SurveyType.GetHistorySurveyTypeByPeriodID(new Guid(Request["PeriodId"]));
            DataRow[] dr = dt.Select("fparentid=4", " id asc");
            int InxTab = 0;
            string language = this.Session["CurrentLanguage"].ToString().ToLower();

            for (int i = 0; i < dr.Length; i++)
            {
                // Example: the first custom row (i = 0) goes to position 7 and is read back at
                // Items[15]; the second goes to position 8 at Items[17]. Its tab ID is the row's
                // ID value.
                InxTab = i + 7;
                if (language == "zh-cht")
                {
                    // Page_Load asks for "DESCRIPTION_Cht" while this asks for "DESCRIPTION_CHT";
                    // DataRow column lookup by name ignores case, so both reach the same column
                    // unless the table has names that differ only by case.
                    KDTabStrip1.AddItem(InxTab, dr[i]["DESCRIPTION_CHT"].ToString());

                    KDTabStrip1.Items[2 * InxTab + 1].ID = dr[i]["ID"].ToString();
                    KDTabStrip1.Items[2 * InxTab + 1].ToolTip = dr[i]["DESCRIPTION_CHT"].ToString();
                }
                else
                    if (language == "en")
                    {
                        KDTabStrip1.AddItem(InxTab, dr[i]["DESCRIPTION_EN"].ToString());

                        KDTabStrip1.Items[2 * InxTab + 1].ID = dr[i]["ID"].ToString();
                        KDTabStrip1.Items[2 * InxTab + 1].ToolTip = dr[i]["DESCRIPTION_EN"].ToString();
                    }
                    else
                    {
                        KDTabStrip1.AddItem(InxTab, dr[i]["DESCRIPTION"].ToString());

                        KDTabStrip1.Items[2 * InxTab + 1].ID = dr[i]["ID"].ToString();
                        KDTabStrip1.Items[2 * InxTab + 1].ToolTip = dr[i]["DESCRIPTION"].ToString();
                    }

            }
        }

        /// <summary>
        /// Same first six tabs as the unit layout, then "本人" at position 6 (ID "8") and 指定评价 at
        /// position 7 (Items[15], ID "4"). Custom types therefore start at position 8.
        /// </summary>
        private void BuildPerformerSurveyType()
        {
            KDTabStrip1.AddItem(0, HRResource.GetResource("间接上级", "009036041246"));
            KDTabStrip1.Items[1].ID = "5";
            KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("间接上级", "009036041246");
            KDTabStrip1.AddItem(1, HRResource.GetResource("直接上级", "009036041247"));
            KDTabStrip1.Items[3].ID = "1";
            KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("直接上级", "009036041247");
            KDTabStrip1.AddItem(2, HRResource.GetResource("部门负责人", "009036041248"));
            KDTabStrip1.Items[5].ID = "7";
            KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("部门负责人", "009036041248");
            KDTabStrip1.AddItem(3, HRResource.GetResource("同级评价", "009036041249"));
            KDTabStrip1.Items[7].ID = "2";
            KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("同级评价", "009036041249");
            KDTabStrip1.AddItem(4, HRResource.GetResource("直接下级", "009036041250"));
            KDTabStrip1.Items[9].ID = "3";
            KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("直接下级", "009036041250");
            KDTabStrip1.AddItem(5, HRResource.GetResource("所有下级", "009036041251"));
            KDTabStrip1.Items[11].ID = "6";
            KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("所有下级", "009036041251");
            KDTabStrip1.AddItem(6, HRResource.GetResource("本人", "009036040742"));
            KDTabStrip1.Items[13].ID = "8";
            KDTabStrip1.Items[13].ToolTip = HRResource.GetResource("本人", "009036040742");

            KDTabStrip1.AddItem(7, HRResource.GetResource("指定评价", "009036041252"));
            KDTabStrip1.Items[15].ID = "4";
            KDTabStrip1.Items[15].ToolTip = HRResource.GetResource("指定评价", "009036041252");

            DataTable dt = SurveyType.GetHistorySurveyTypeByPeriodID(new Guid(Request["PeriodId"]));
            DataRow[] dr = dt.Select("fparentid=4", " id asc");
            int InxTab = 0;
            string language = this.Session["CurrentLanguage"].ToString().ToLower();

            for (int i = 0; i < dr.Length; i++)
            {

                // Example: the first custom row goes to position 8 and is read back at Items[17].
                InxTab = i + 8;
                if (language == "zh-cht")
                {
                    KDTabStrip1.AddItem(InxTab, dr[i]["DESCRIPTION_CHT"].ToString());
                    KDTabStrip1.Items[2 * InxTab + 1].ID = dr[i]["ID"].ToString();
                    KDTabStrip1.Items[2 * InxTab + 1].ToolTip = dr[i]["DESCRIPTION_CHT"].ToString();
                }
                else
                    if (language == "en")
                    {
                        KDTabStrip1.AddItem(InxTab, dr[i]["DESCRIPTION_EN"].ToString());
                        KDTabStrip1.Items[2 * InxTab + 1].ID = dr[i]["ID"].ToString();
                        KDTabStrip1.Items[2 * InxTab + 1].ToolTip = dr[i]["DESCRIPTION_EN"].ToString();
                    }
                    else
                    {
                        KDTabStrip1.AddItem(InxTab, dr[i]["DESCRIPTION"].ToString());
                        KDTabStrip1.Items[2 * InxTab + 1].ID = dr[i]["ID"].ToString();
                        KDTabStrip1.Items[2 * InxTab + 1].ToolTip = dr[i]["DESCRIPTION"].ToString();
                    }
            }
        }

        /// <summary>
        /// Returns zero or one HistorySurveyEmployee for the period and EmployeeId. When none is
        /// found, the list is empty, so the grid shows no rows. Unlike the check in Page_Load, this
        /// lookup does not pass the exam type.
        /// </summary>
        protected System.Collections.ArrayList dgItemList_DataSource()
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            HistorySurveyEmployee surveyEmp = HistorySurveyEmployee.GetHistorySurveyEmployee(new Guid(Request["PeriodId"]), new Guid(Request["EmployeeId"]));
            if (surveyEmp != null)
            {
                arrayList.Add(surveyEmp);
            }
            return arrayList;
        }

        /// <summary>
        /// Shared by both grids; the sender decides which grid gets the list, and it must be a
        /// KDGrid or the cast throws.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid list = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            list.DataSource = dgItemList_DataSource();
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the grid handlers and the Load handler
        /// are attached before those events can be raised.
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
        /// Both grids' GetDataSource events point to the same handler, and Page_Load is attached to
        /// Load here.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
            this.dgPerformerItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
            this.Load += new EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Holds the unit layout; it is configured and bound only when ExamType is 1.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// Holds the performer layout; it is configured and bound for every ExamType other than 1.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgPerformerItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip KDTabStrip1;
        /// <summary>
        /// Receives the alert-and-close script when the page refuses to show the detail.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
    }
}
