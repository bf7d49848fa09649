/*
 * Loads one appraisee's objective results for one period and shows them in an editable score grid.
 * The appraisee is an employee or a department, chosen by ExamType. Page_Load reads performerId
 * and periodId on every request. On first load it either applies a scheme inside a transaction
 * (DoRefreshTable) or just binds the current data (Init_Page). Init_Page copies the period's
 * scoring settings into ViewState, binds the repeater and adds one remark box per activity. While
 * the repeater is bound, On_ItemCreated and AddActivityPointColumn add one score column per
 * activity, and footer totals come from ComputeSum and ComputePointSum. Hidden fields and a script
 * literal hand counts and flags to the page's client script.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;

namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 运行时不需要修改
    /// 改变量名，方法名，类名时，还需要修改aspx页面相应的对应关系
    /// </summary>
    public class ObjectiveAppraisalHistoryModify : KDBasePage
    {
        #region 组件
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Bound to dtHistoryObjective. Each template must have an HtmlTableRow at Controls[1], and
        /// the footer a second row at Controls[3], because the item handlers cast those positions
        /// directly.
        /// </summary>
        protected System.Web.UI.WebControls.Repeater dgItemList;
        //创建总结/评语
        protected System.Web.UI.HtmlControls.HtmlTable remarkTable;

        /// <summary>
        /// DoRefreshTable sets this to a client call when formula scores were rendered, so the page
        /// re-saves after a scheme is applied.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        #endregion

        #region 隐藏控件
        //保存方案id
        protected LinkButton lbnRefreshTable;
        /// <summary>
        /// Holds the scheme id across postbacks. DoRefreshTable parses it with new Guid, so it must
        /// always hold valid Guid text before a refresh.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeID;
        /// <summary>
        /// Init_Page writes the number of bound objective rows here.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdObjectiveCount;
        /// <summary>
        /// Init_Page writes the number of activities here, which is also the number of extra score
        /// columns and remark boxes.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityCount;

        /// <summary>
        /// "true" when the period has a level score group, otherwise "false".
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsLevelScore;
        /// <summary>
        /// "false" when the isModified query value is absent or "false", "true" for any other
        /// value.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsModofied;
        /// <summary>
        /// Set to "true" whenever a formula score label is rendered; nothing shown here sets it
        /// back, so it stays "true" for the rest of that page's life.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsHaveFormulaScore;
        #endregion

        #region 页面控件


        /// <summary>
        /// Page_Load makes this read-only in the browser, while the server still sets its Text.
        /// </summary>
        protected TextBox txtSchemeName;
        protected string FTitle
        {
            get 
            {
                // Returns an empty string when nothing has been stored yet, so markup can use it
                // before Init_Page runs.
                if (ViewState["FTitle"] == null || ViewState["FTitle"].ToString() == string.Empty)
                {
                    return "";
                }

                return ViewState["FTitle"].ToString();
            }
            set { ViewState["FTitle"] = value; }
        }
        #endregion

        #region Properties
        //对象类型//0-个人，1-部门
        protected String ExamType;

        //找到操作人
        private Guid _performerId;
        //找到评估期间
        private Guid _periodId;

        //考核期限的状态
        protected bool PeriodStatus
        {
            // Defaults to false until Page_Load stores the auditing result on first load.
            get { if (ViewState["PeriodStatus"] == null)
                return false;
                return (bool)ViewState["PeriodStatus"]; }
            set { ViewState["PeriodStatus"] = value; }
        }

        //部门或员工名称
        protected string UnitOrEmpName
        {
            // Filled by Init_Page with the employee name or the unit name, depending on ExamType.
            get 
            {
                if (ViewState["UnitOrEmpName"] != null && ViewState["UnitOrEmpName"].ToString() != string.Empty)
                {
                    return ViewState["UnitOrEmpName"].ToString();
                }
                return "";
            }
            set { ViewState["UnitOrEmpName"] = value; }
        }
        //主管暂时放在这里
        protected string DepartmentOrPrincipalName
        {
            // Filled by Init_Page with the employee's department name or the unit manager's name.
            get 
            {
                if (ViewState["DepartmentOrPrincipalName"] != null && ViewState["DepartmentOrPrincipalName"].ToString() != string.Empty)
                {
                    return ViewState["DepartmentOrPrincipalName"].ToString();
                }
               return "";
            }
            set { ViewState["DepartmentOrPrincipalName"] = value; }
        }
        //每个任务的最大值、最小值及总分（计划值）
        public decimal ObjectiveMaxScore
        {
            get 
            {
                // Values come from the period in Init_Page. When unset, the range defaults to
                // 0..100; ComputePointSum divides by max minus min.
                if (ViewState["ObjectiveMaxScore"] != null)
                {
                    return decimal.Parse(ViewState["ObjectiveMaxScore"].ToString());
                }
                return new decimal(100);
            }
            set { ViewState["ObjectiveMaxScore"] = value; }
        }
        public decimal ObjectiveMinScore
        {
            get
            {
                if (ViewState["ObjectiveMinScore"] != null)
                {
                    return decimal.Parse(ViewState["ObjectiveMinScore"].ToString());
                }
                return new decimal(0);
            }
            set { ViewState["ObjectiveMinScore"] = value; }
        }
        public decimal SumSystem
        {
            // Scale for the overall total. When unset it is 0, so ComputePointSum then yields 0.
            get
            {
                if (ViewState["SumSystem"] != null)
                {
                    return decimal.Parse(ViewState["SumSystem"].ToString());
                }

                return new decimal(0);
            }
            set { ViewState["SumSystem"] = value; }
        }

        //每个任务下的节点个数
        private ArrayList _historyObjectiveActivityList;
        /// <summary>
        /// Loaded lazily per request, because the field is not kept in ViewState. Both ids must
        /// already be set by Page_Load. An empty result is not cached, so every access re-queries
        /// until a list with items comes back.
        /// </summary>
        public ArrayList HistoryObjectiveActivityList
        { 
            get
            {
                if (_historyObjectiveActivityList == null || _historyObjectiveActivityList.Count == 0)
                {
                    _historyObjectiveActivityList = HistoryObjectiveActivity.GetHistoryObjectiveActivityList(_performerId, _periodId);
                }
                return _historyObjectiveActivityList;
            }
        }

        public LevelScoreTypeEnum  LevelScoreType 
        {
            get 
            {  
                // Only a stored ScoreSect value gives ScoreSect; a missing or any other value
                // falls back to LevelSet, which selects the drop-down entry mode.
                if(ViewState["LevelScoreType"] != null && ViewState["LevelScoreType"].ToString() == LevelScoreTypeEnum.ScoreSect.ToString())
                    return LevelScoreTypeEnum.ScoreSect;
                return LevelScoreTypeEnum.LevelSet;
            }
            set { ViewState["LevelScoreType"] = value; }
        }
        
        public ScoreOverrunEnum ScoreOverrun
        {
            get
            {
                // Overrun only when stored as Overrun; anything else, including unset, gives
                // NotBeyond.
                if(ViewState["ScoreOverrun"] != null && ViewState["ScoreOverrun"].ToString() == ScoreOverrunEnum.Overrun.ToString())
                    return ScoreOverrunEnum.Overrun;
                return ScoreOverrunEnum.NotBeyond;
            }
            set { ViewState["ScoreOverrun"] = value; }
        }
        
        //任务权重计算方式
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            get 
            {
                // A stored MaxScore value means raw scores are summed; otherwise scores are
                // multiplied by each objective's weight.
                if(ViewState["ObjectiveWeightType"] != null && ViewState["ObjectiveWeightType"].ToString() == ObjectiveWeightEnum.MaxScore.ToString())
                    return ObjectiveWeightEnum.MaxScore;
                return ObjectiveWeightEnum.WeightSum;
            }
            set { ViewState["ObjectiveWeightType"] = value; }
        }

        //分数级次组ＩＤ
        public Guid LevelScoreGroupId
        {
            get 
            {
                // Guid.Empty when no group was stored; the drop-down then gets no items and
                // hdIsLevelScore becomes "false".
                object storedId = ViewState["LevelScoreGroupId"];
                if (storedId != null)
                {
                    return (Guid)storedId;
                }
                return Guid.Empty;
            }
            set { ViewState["LevelScoreGroupId"] = value; }
        }

        /// <summary>
        /// Rebuilt empty on each request and filled only in Init_Page. ComputeSum iterates its
        /// rows, so footer totals are only meaningful while Init_Page is binding.
        /// </summary>
        private DataTable dtHistoryObjective = new DataTable();

        /// <summary>
        /// Set by Init_Page from the business layer's total weight for this performer and period.
        /// </summary>
        public decimal intTotalWeight = new decimal(0);
        #endregion

        #region 页面事件处理

        /// <summary>
        /// Runs on every request. The id checks come before the IsPostBack test so that
        /// _performerId and _periodId are set on postbacks too, and the lazy activity list and the
        /// refresh handler depend on them.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveAppraisalHistoryModify));

            //设置标题
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效目标结果录入", "009036042484");

            txtSchemeName.Attributes["readonly"] = "true";

            //对象类型
            ExamType = Request["ExamType"];

            // A missing id stops the page with an exception; a malformed one makes the Guid
            // constructor throw.
            if (Request["performerId"] == null || Request["performerId"] == string.Empty)
            {
                throw new Exception("performerId is null");
            }
            Guid performerId = new Guid(Request["performerId"]);
            _performerId = performerId;
            if (Request["periodId"] == null || Request["periodId"] == string.Empty)
            {
                throw new Exception("periodId is null");
            }
            _periodId = new Guid(Request["periodId"]);
            // Everything below runs once; on postbacks the settings come back from ViewState and
            // controls instead.
            if (!IsPostBack)
            {
                //看看这个期间是否结束了
                
                if (AppraisalResultManage.GetIsAuditing(_periodId, _performerId) ==1)
                {
                    PeriodStatus = true;
                }
                else
                {
                    PeriodStatus = false;
                }
               
                    if(Request["isModified"]==null || Request["isModified"].ToString()=="false")
                    {
                        hdIsModofied.Value = "false" ;
                        
                    }
                    else
                    {
                        hdIsModofied.Value = "true";
                    }

                    // When no role scheme is stored yet, a SchemeID in the query string is applied
                    // right away. Without one, the current data is shown. When a role scheme
                    // already exists, the query string scheme is ignored and the stored one is
                    // displayed.
                    string request = Request["SchemeID"];
                    if ( !HistoryObjectiveActivity.IsExistRoleScheme( _periodId,_performerId))
                    {
                        if (request != null && request != "")
                        {
                            //方案ＩＤ
                            hdSchemeID.Value = request;
                            // The scheme name arrives URL-encoded. The transaction then runs
                            // DoRefreshTable, which reads hdSchemeID, so the hidden field must be
                            // set first.
                            txtSchemeName.Text = Server.UrlDecode(Request["SchemeName"]);
                            //调用处理事务
                            Transactions.InvokeTransacted(new System.Web.Util.TransactedCallback(DoRefreshTable), System.EnterpriseServices.TransactionOption.Required);

                        }
                        else
                        {
                            Init_Page(performerId);
                        }
                    }
                    else
                    {
                        //显示当前使用的方案,如果为第一次设置时，没有方案
                        ArrayList list = HistoryObjectiveActivity.GetObjectRoleScheme(_periodId, _performerId);
                        // The list holds the scheme id at index 0 and its name at index 1, so a
                        // non-empty list must have both entries.
                        if (list.Count > 0)
                        {
                            hdSchemeID.Value = list[0].ToString();
                            txtSchemeName.Text = list[1].ToString();
                        }
                        else
                        {
                            hdSchemeID.Value = "00000000-0000-0000-0000-000000000000";
                        }
                        Init_Page(performerId);
                    }

                    // Uses the period's own title when it has one, otherwise the localized page
                    // title.
                    Period periodTitle = Period.GetPeriod(_periodId);

                    if (periodTitle.FTitle != null && periodTitle.FTitle != string.Empty)
                    {
                        FTitle = periodTitle.FTitle;
                    }
                    else
                    {
                        FTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效目标结果录入", "009036042484");
                    }
            }
        }

        /// <summary>
        /// Order matters here. Settings are written to ViewState before DataBind because the item
        /// handlers read LevelScoreType and LevelScoreGroupId while cells are built.
        /// dtHistoryObjective is assigned before binding because footer totals scan it. Remarks and
        /// counts come after.
        /// </summary>
        private void Init_Page(Guid performerid)
        {
            if (performerid == Guid.Empty)
            {
                throw new Exception("performerId is null");
            }

            //部门或员工名称
            //主管或负责人名称
            if (ExamType == "0")
            {
                // ExamType "0" means an employee. Any other value, including a missing one, is
                // treated as a unit id.
                Employee emp = Employee.GetEmployee(performerid);
                string departmentName = emp.OrganizationalUnit.Name;
                this.DepartmentOrPrincipalName = departmentName;
                this.UnitOrEmpName = emp.Name;
            }
            else
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(performerid);
                // For a unit, the displayed principal is the manager recorded on this period's
                // appraisal result, not one looked up from the unit.
                AppraisalResultManage result = AppraisalResultManage.GetAppraisalResultManage(_periodId, _performerId);
                Employee manger = Employee.GetEmployee(result.UnitManagerId);
                this.DepartmentOrPrincipalName = manger.Name;
                this.UnitOrEmpName = unit.Name;
            }

            HistoryPeriod period = HistoryPeriod.GetHistoryPeriod(_periodId);
            // Without a history period the method stops here, so no settings, grid, remarks or
            // hidden counts are produced.
            if (period == null)
            {
                return;
            }

            intTotalWeight = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.HistoryObjectiveActivity.GetTotailWeight(performerid,_periodId);

            Guid schemeId = period.CurrentHistorySolution;

            this.ObjectiveMinScore = period.ObjectiveMinScore;
            this.ObjectiveMaxScore = period.ObjectiveMaxScore;
            this.SumSystem = period.Solution_score_max;
            this.ObjectiveWeightType = period.ObjectiveWeightType;
            this.LevelScoreType = period.LevelScoreType;
            this.LevelScoreGroupId = period.LevelScoreGroupId;
            this.ScoreOverrun = period.ScoreOverrun;

            //数据
            dtHistoryObjective = HistoryObjective.GetHistoryObjectiveListAndIsHaveFormula(performerid, _periodId);
            // Binding raises ItemCreated for the header, every row and the footer; that is where
            // the activity columns and totals are added.
            dgItemList.DataSource = dtHistoryObjective;
            dgItemList.DataBind();

            // Remark rows are dynamic controls; they exist only on requests where Init_Page runs.
            Init_Remark();

            this.hdObjectiveCount.Value = dtHistoryObjective.Rows.Count.ToString();
            this.hdActivityCount.Value = HistoryObjectiveActivityList.Count.ToString();

            // An empty group id means no level list is available, so the client is told level
            // scoring is off.
            if (this.LevelScoreGroupId != Guid.Empty)
            {
                this.hdIsLevelScore.Value = "true";
            }
            else
            {
                this.hdIsLevelScore.Value = "false";
            }
        }

        /// <summary>
        ///创建行标记
        /// </summary>
        private void Init_Remark()
        {
            // Builds one remark row per activity, in list order. The loop index becomes the text
            // area id suffix, so remark boxes and score columns share the same activity numbering.
            ArrayList aciviglist = HistoryObjectiveActivityList;
            for (int i = 0; i < aciviglist.Count;i++ )
            {
                HtmlTableRow tr = MakeRemarkRowByActivity((HistoryObjectiveActivity)aciviglist[i],i);
                remarkTable.Rows.Add(tr);
            }
        }

        //创建总结/评语
        private HtmlTableRow MakeRemarkRowByActivity(HistoryObjectiveActivity item,int index)
        {
            // Builds an outer row whose single cell spans 5 columns and holds a nested table. Its
            // first row is a 90%/10% heading and its second row is a text area spanning both
            // cells. For example, the third activity gets the text area id "remark_2", preloaded
            // with that activity's stored comment.
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.ColSpan = 5;

            HtmlTableRow tr1;
            HtmlTableRow tr2;
            HtmlTableCell td1;
            HtmlTableCell td2;
            HtmlTableCell td3;
            HtmlTextArea textarea = new HtmlTextArea();
            HtmlTable table = new HtmlTable();

            tr1 = new HtmlTableRow();
            tr2 = new HtmlTableRow();
            td1 = new HtmlTableCell();
            td2 = new HtmlTableCell();
            td3 = new HtmlTableCell();
            textarea = new HtmlTextArea();
            textarea.Rows = 6;
            td3.Controls.Add(textarea);

            table.Rows.Add(tr1);
            tr1.Cells.Add(td1);
            tr1.Cells.Add(td2);

            table.Rows.Add(tr2);
            tr2.Cells.Add(td3);

            td.Controls.Add(table);
            tr.Cells.Add(td);

            table.Attributes.Add("class", "ObjectiveContent");
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Align = "center";
            table.Width = "100%";
            table.Border = 0;

            td1.Width = "90%";
            td2.Width = "10%";
            td3.ColSpan = 2;

            // The heading is the activity name followed by a bold localized label; the right-hand
            // cell is left empty.
            td1.InnerHtml = item.ActivityName + " <B>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("总结/评语", "009036042476") + "</B> ";
            td2.InnerHtml = "";
            textarea.InnerText = item.Comment;
            textarea.ID = "remark_" + index.ToString();
            textarea.Style.Add("width", "100%");

            return tr;
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load, Click and ItemCreated handlers
        /// are attached before any of those events can fire.
        /// </summary>
        override protected void OnInit(System.EventArgs e)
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
            this.lbnRefreshTable.Click +=new EventHandler(lbnRefreshTable_Click);
            this.dgItemList.ItemCreated +=new RepeaterItemEventHandler(On_ItemCreated);
        }
        #endregion

        //刷新表格
        private void lbnRefreshTable_Click(object sender, System.EventArgs e)
        {
            // The flag makes On_ItemCreated build the activity cells during the rebinding inside
            // DoRefreshTable. Resetting it afterwards means later postbacks, which rebuild items
            // from ViewState without data, skip that work.
            ViewState["IsSchemeChanged"] = "true";

            //调用处理事务
            Transactions.InvokeTransacted(new System.Web.Util.TransactedCallback(DoRefreshTable), System.EnterpriseServices.TransactionOption.Required);

            ViewState["IsSchemeChanged"] = "false";
        }

        //重载方案
        private void DoRefreshTable()
        {
            // Rewrites this period's activities from the chosen scheme, then rebinds everything.
            // The formula flag is checked only after Init_Page because binding is what sets it.
            HistoryObjectiveActivity.UpdateObjectiveActivitiesByScheme(_periodId, _performerId, new Guid(hdSchemeID.Value));

            Init_Page(_performerId);

            if(hdIsHaveFormulaScore.Value == "true")
                ltscript.Text = "f_save(false);";
        }


        private void On_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            // On a postback, items are recreated from ViewState with no DataItem. The custom cells
            // are built only when a scheme change is rebinding with real data.
            if (IsPostBack)
            {
                if (ViewState["IsSchemeChanged"] == null || (ViewState["IsSchemeChanged"] != null && ViewState["IsSchemeChanged"].ToString() == "false"))
                {
                    return;
                }
            }
            // Real data rows have an index of 0 or more; the header and footer come through with
            // -1. The row ID and isHaveFormula are stored as attributes before the columns are
            // added, because AddActivityPointColumn reads them back to find detail rows.
            if (e.Item.ItemIndex != -1)
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                tr.Attributes.Add("ItemId", DataBinder.Eval(e.Item.DataItem, "ID").ToString());
                tr.Attributes.Add("IsHaveFormula", DataBinder.Eval(e.Item.DataItem, "isHaveFormula").ToString());
            }
            else
            {
                if (e.Item.ItemType == ListItemType.Footer)
                {
                    // The footer's second row holds the overall total in its second cell.
                    HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[3];
                    HtmlTableCell th = tr.Cells[1];
                    //计算总分的方式由公式、级次计算和直接录入计算总分。
                    decimal SumLocal = ComputePointSum();//级次计和直接录入计算正常
                    if (SumLocal == -1)
                    {
                        th.InnerHtml = "&nbsp;";
                    }
                    else
                    {
                        // Shown with two decimals, such as 86 shown as "86.00".
                        th.InnerHtml = SumLocal.ToString("0.00");
                    }
                }
            }

            //填充点数列，对节选中列的每个条目
            for (int i = 0; i < HistoryObjectiveActivityList.Count; i++)
			{
                // Adds one cell per activity to this item, in list order. Inputs are disabled when
                // no role scheme exists for this period and performer.
                if (!HistoryObjectiveActivity.IsExistRoleScheme(_periodId, _performerId))
                {
                    AddActivityPointColumn(e, (HistoryObjectiveActivity)HistoryObjectiveActivityList[i],i,true);
                }
                else
                {
                    AddActivityPointColumn(e, (HistoryObjectiveActivity)HistoryObjectiveActivityList[i], i, false);
                }
			}
        }

        //对每行，每个选中的节点，添加一点数列 asp.net 2.0好像在On_ItemCreated调不到On_ItemDataBound，这里只好初始化放在创建函数里
        private void AddActivityPointColumn(RepeaterItemEventArgs e, HistoryObjectiveActivity data,int rowIndex,bool isReadOnly)
        {
            // rowIndex is the activity's position in HistoryObjectiveActivityList. Each call
            // appends exactly one cell to row Controls[1], except data rows with no matching
            // detail, which get no cell.
            decimal point;

            //header,该行是表头，其中的数据绑定控件是隐藏的，提取文本值即可
            if (e.Item.ItemType == ListItemType.Header)
            {
                // AppraiserWeight is a fraction, so 0.3 shows as "30.00%" in the column header.
                decimal weight = data.AppraiserWeight * 100 ;
                //点数表头里面显示节点名称和节点所占的权重。
                string ActivityName = data.ActivityName;
                // An activity without a name is labelled with the localized start node text.
                if (ActivityName == "" || ActivityName == string.Empty)
                {
                    ActivityName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始节点", "009036042468");
                }
                HtmlTableRow row = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                cell.InnerHtml = "<B>" + ActivityName + "(" + weight.ToString("0.00") + "%)</B>";
                cell.Align = "center";
                cell.Width = "80px";
                row.Cells.Add(cell);
                return ;
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                // The footer's first row gets this activity's total, blank when it is 0.
                HtmlTableRow row = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                
                cell.Align = "center";
                row.Cells.Add(cell);
                decimal SumLocal = ComputeSum(data);
                cell.InnerHtml = (SumLocal == 0) ? "&nbsp;" : SumLocal.ToString("0.00");
                //增加第二行总分

                row = (HtmlTableRow)e.Item.Controls[3];
                cell = row.Cells[1];

                // ColSpan is -1 when unset, so it is first raised to 1 and then one is added per
                // activity. With three activities it goes -1→1→2, then 3, then 4, and the overall
                // total stretches across the new columns.
                if (cell.ColSpan < 1)
                {
                    cell.ColSpan = 1;
                }
                cell.ColSpan += 1;

                return;
            }
            else
            {
                HtmlTableRow row = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();

                // Detail rows are matched by the ItemId attribute that On_ItemCreated put on the
                // row. A row with no match, or an activity without detail data, gets no cell for
                // this activity.
                if (e.Item.ItemIndex >= 0 && null != data.DetailData)
                {
                    DataRow[] rows = data.DetailData.Select("ObjectiveID='" + row.Attributes["ItemId"] + "'");
                    if (rows.Length > 0)
                    {
                        //含有公式
                        if (row.Attributes["IsHaveFormula"] == "1")
                        {
                            Label formulaScore = new Label();
                            string scoreText = rows[0]["Score"].ToString();
                            // An empty stored score shows as 0.00.
                            if (scoreText == string.Empty || scoreText == null)
                            {
                                point = new decimal(0);
                            }
                            else
                            {
                                point = decimal.Parse(scoreText);
                            }
                            formulaScore.Text = point.ToString("0.00");
                            // Ids follow "point_<activity position>_<item index>", e.g.
                            // "point_1_4" for the second activity on the fifth row. Text boxes and
                            // drop-downs use the same pattern, so client script finds either kind
                            // the same way.
                            formulaScore.ID = "point_" + rowIndex + "_" + e.Item.ItemIndex;
                            formulaScore.Width = Unit.Pixel(40);
                            this.hdIsHaveFormulaScore.Value = "true";

                            cell.Align = "center";
                            cell.Controls.Add(formulaScore);
                            row.Cells.Add(cell);
                        }
                        else
                        {
                            //找到相应的点数，创建TEXT框
                            if (LevelScoreType == LevelScoreTypeEnum.ScoreSect)
                            {
                                TextBox txtPoint = new TextBox();
                                string scoreText = rows[0]["Score"].ToString();
                                if (scoreText == string.Empty || scoreText == null)
                                {
                                    point = new decimal(0);
                                }
                                else
                                {
                                    point = decimal.Parse(scoreText);
                                }
                                txtPoint.Text = point.ToString("0.00");
                                txtPoint.ID = "point_" + rowIndex + "_" + e.Item.ItemIndex;
                                txtPoint.Width = Unit.Pixel(40);
                                txtPoint.CssClass = "kdtext";
                                if (isReadOnly)
                                {
                                    txtPoint.Enabled = false;
                                }
                                //不是多选框
                                txtPoint.Attributes.Add("onfocus", "return point_onfocus(this);");
                                txtPoint.Attributes.Add("onblur", "return point_onchange(this);");

                                cell.Align = "center";
                                cell.Controls.Add(txtPoint);
                                row.Cells.Add(cell);
                            }
                            //找到相应的级次，创建下拉框
                            else
                            {
                                // Level mode offers a drop-down. It has a blank first entry, then
                                // the group's levels with Name as text and dataValue as value.
                                DropDownList ddl = new DropDownList();

                                // 从对应的级次组里面设置其级次项
                                if (Guid.Empty != LevelScoreGroupId)
                                {
                                    System.Data.DataTable tb = LevelScore.GetLevelScoreByGroupId(LevelScoreGroupId);
                                    if (tb.Rows.Count > 0)
                                    {
                                        ddl.Items.Add(new ListItem("", ""));

                                        DataRow[] items = tb.Select();

                                        for (int j = 0; j < items.Length; j++)
                                        {
                                            ddl.Items.Add(new ListItem(items[j]["Name"].ToString(), items[j]["dataValue"].ToString()));
                                        }

                                        if (rows[0]["LevelScoreID"] != System.DBNull.Value)
                                        {
                                            // The stored level is matched by display text, not by
                                            // id. If no item has that text, IndexOf gives -1.
                                            ddl.SelectedIndex = ddl.Items.IndexOf(ddl.Items.FindByText(rows[0]["LevelScoreName"].ToString()));
                                        }
                                    }
                                }

                                //找到级次索引
                                ddl.ID = "point_" + rowIndex + "_" + e.Item.ItemIndex;
                                ddl.Width = Unit.Pixel(40);
                                ddl.Attributes.Add("onchange", "return point_onchange(this);");
                                if (isReadOnly)
                                {
                                    ddl.Enabled = false;
                                }
                                cell.Align = "center";
                                cell.Controls.Add(ddl);
                                row.Cells.Add(cell);
                            }
                        }
                    }
                }
            }
        }

        //计算总分的方式由公式、级次计算和直接录入计算总分。
        /// <summary>
        /// 计算总分的方式由公式、级次计算和直接录入计算总分
        /// </summary>
        /// <returns></returns>
        private decimal ComputePointSum()
        {
            // Each activity's total is rounded to two decimals, weighted by AppraiserWeight and
            // summed, then rescaled from the objective range to SumSystem. Example: totals 80 and
            // 90 with weights 0.4 and 0.6 give 32 + 54 = 86. With min 0, max 100 and SumSystem 100
            // the result is 86; with SumSystem 5 it is 4.3.
            decimal dSumLocal = new decimal(0);
            decimal SumLocal ;
            //遍历各节点
            foreach (HistoryObjectiveActivity ohj in HistoryObjectiveActivityList)
            {
                // Rounding through "0.00" makes each part match the per-activity total shown in
                // the footer.
                SumLocal = decimal.Parse(ComputeSum(ohj).ToString("0.00")) * ohj.AppraiserWeight;
                dSumLocal = dSumLocal + SumLocal;
            }
            // A range of zero or less returns 0, which also keeps the division below from dividing
            // by zero.
            if (ObjectiveMaxScore - ObjectiveMinScore <= 0)
            {
                return 0;
            }
            dSumLocal = dSumLocal / (ObjectiveMaxScore - ObjectiveMinScore) * SumSystem;
            return dSumLocal;
        }
        //计算行，得到该节点的总分
        public decimal ComputeSum(HistoryObjectiveActivity item)
        {
            //返回值
            DataTable detail = item.DetailData;
            // An activity without detail rows contributes 0.
            if (detail == null || detail.Rows.Count <= 0)
            {
                return 0;
            }

            decimal dPointItem = new decimal(0);
           
            decimal Sum = new decimal(0);
            DataRow[] rows;

            // Walks every bound objective and adds the score this activity gave it. Objectives
            // with no detail row for this activity add nothing.
            DataTable dtHistoryObjectiveLocal = dtHistoryObjective;
            DataRow[] objRows = dtHistoryObjectiveLocal.Select();
            //找到该节点上的各个任务及相应的节点值，得到总分
            foreach (DataRow objRow in objRows)
            {
                rows = detail.Select("ObjectiveID='" + objRow["Id"].ToString() + "'");
                if (rows.Length > 0)//由于要去掉期初绩效这个任务，所以要判断节点所在的任务是否有值
                {
                    string stScore = rows[0]["Score"].ToString();
                    string stProgramScore = rows[0]["LevelScoreFValue"].ToString();
                    // A missing objective weight counts as 0, so under WeightSum that objective
                    // adds nothing.
                    decimal ObjectiveWeight = decimal.Parse(objRow["ObjectiveWeight"] == DBNull.Value ? "0" : objRow["ObjectiveWeight"].ToString());
                    //BUG1706 存在是计算方式含有分数百分比，如果是百分比是分数段级次直接求和
                    if (LevelScoreType == LevelScoreTypeEnum.ScoreSect)
                    {
                        if (stScore == string.Empty || stScore == null)
                        {
                            dPointItem = new decimal(0);
                        }
                        else if (ObjectiveWeightType == ObjectiveWeightEnum.WeightSum)
                        {
                            dPointItem = decimal.Parse(stScore) * ObjectiveWeight;
                        }
                        else
                        {
                            dPointItem = decimal.Parse(stScore);
                        }
                    }
                    else
                    {
                        // In level mode an empty LevelScoreFValue adds 0. A row with no
                        // LevelScoreID falls back to its Score, and a row with a level uses the
                        // level's value. Each case is weighted the same way as in score-section
                        // mode.
                        if (stProgramScore == string.Empty || stProgramScore == null)
                        {
                            dPointItem = new decimal(0);
                        }
                        else if (DBNull.Value == rows[0]["LevelScoreID"])
                        {
                            if (ObjectiveWeightType == ObjectiveWeightEnum.WeightSum)
                            {
                                dPointItem = decimal.Parse(stScore) * ObjectiveWeight;
                            }
                            else
                            {
                                dPointItem = decimal.Parse(stScore);
                            }
                        }
                        else
                        {
                            if (ObjectiveWeightType == ObjectiveWeightEnum.WeightSum)
                            {
                                dPointItem = decimal.Parse(stProgramScore) * ObjectiveWeight;
                            }
                            else
                            {
                                dPointItem = decimal.Parse(stProgramScore);
                            }
                        }
                    }
                    Sum = Sum + dPointItem;
                }
            } 
            return Sum;
        }
        /// <summary>
        /// Turns the bound row's fractional ObjectiveWeight into a percent string, e.g. 0.25 gives
        /// "25.00". A missing weight gives "0.00".
        /// </summary>
        protected string GetWeightString(Object item)
        {
            DataRowView view = (DataRowView)item;
            decimal weight = decimal.Parse(view.Row["ObjectiveWeight"] == DBNull.Value ? "0":view.Row["ObjectiveWeight"].ToString()) * 100;
            string stringWeight = weight.ToString("0.00") ;
            return stringWeight;
        }
    }
}
