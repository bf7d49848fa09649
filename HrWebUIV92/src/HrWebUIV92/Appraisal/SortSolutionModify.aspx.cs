/*
 * Maintains one ranking solution: its unit, period, name, score type and order; the appraisal
 * solutions it draws from (dgItemList); and the ranked objects with their audit state (KDSpread1).
 * The solution id comes from the "id" query value or, after the first save of a new record, from
 * ViewState, and sortid carries it into every data call. ExamType 1 switches the permission item
 * and titles to the organisational-unit variant, and any other value selects the personal one.
 * Each button handler calls a SortAttendSolution or SortResult operation on ids collected in
 * hidden fields, then rebinds the grid and spread, and writes any browser feedback as script into
 * ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using HrWebUIV92.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;



namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Summary description for SortSolutionModify.
    /// </summary>
    public class SortSolutionModify : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.LinkButton lbAddSolution;
        protected System.Web.UI.WebControls.LinkButton lbDelSolution;
        protected System.Web.UI.WebControls.LinkButton lbAddSortObject;
        protected System.Web.UI.WebControls.LinkButton lbDelSortObject;
        protected System.Web.UI.WebControls.LinkButton lbDoAuditing;
        protected System.Web.UI.WebControls.LinkButton lbDoUnAuditing;
        protected System.Web.UI.WebControls.DropDownList drSortType;
        protected System.Web.UI.WebControls.DropDownList drOrderBy;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.TextBox txtPeriodName;
        protected System.Web.UI.WebControls.TextBox txtSortName;
        protected System.Web.UI.WebControls.TextBox txtExamTypeName;
        /// <summary>
        /// Hold the GUIDs of the chosen period and unit as text. lbSure_Click parses both, while
        /// GetDatasource treats an empty period as Guid.Empty.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodsId, hdUnitId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;        //选择的方案ID字符串，以","分割
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedPeriodIds;  //选择的考核周期ID字符串，以","分割
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedObjectIds;  //选择的考核对象ID字符串，以","分割
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedObjectNames;//选择的考核对象Name字符串，以","分割
        /// <summary>
        /// Holds the saved solution's stored order, whereas drOrderBy itself is reset to "DESC" on
        /// first load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrderBy;
        protected System.Web.UI.HtmlControls.HtmlInputHidden tabIndex;
        /// <summary>
        /// Id of the row the client should move its cell cursor to after objects are added;
        /// Page_Load clears it on every request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSetCellIndexId;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected SortSolution sortsolution;
        /// <summary>
        /// 1 means organisational-unit appraisal; 0 and every other value take the personal branch.
        /// </summary>
        protected int examtype = 0;
        protected int solutioncount = 0;//排序方案数
        /// <summary>
        /// sortid and fid hold the same id, one as a Guid and one as text. Both stay empty until a
        /// query id, ViewState or a first save supplies one.
        /// </summary>
        protected System.Guid sortid = System.Guid.Empty;
        protected string fid = "";
        public string rangeCodes;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(SortSolutionModify));
            // Clearing the script literal and the target cell on each request means an alert or
            // cell jump is emitted once, and only by the handler that set it.
            ltscript.Text = "";
            hdSetCellIndexId.Value = "";

            // The query id takes precedence over ViewState. ViewState["fid"] is written only by
            // lbSure_Click when a new solution is saved, so a new record keeps its id across later
            // postbacks.
            if (Request["id"] != null && Request["id"] != string.Empty)
            {
                fid = Request["id"].ToString();
                sortid = new Guid(fid);
            }
            else if (ViewState["fid"] != null)
            {
                fid = ViewState["fid"].ToString();
                sortid = new Guid(fid);
            }

            if (Request["ExamType"] != null && Request["ExamType"] != string.Empty)
            {
                // When ExamType is missing, examtype stays 0 and the personal branch is used.
                examtype = Convert.ToInt32(Request["ExamType"].ToString());
            }
           
            Guid[] permItemIDs = new Guid[1];
            //判断类型，加载绩效权限还是人员绩效
            if (examtype == 1)
            {
                //组织绩效
                permItemIDs[0] = new Guid("20BF62D5-3EE8-4A24-A255-38DBDC0320BE"); //组织单元绩效权限Id
            }
            else
            {
                //个人绩效
                permItemIDs[0] = new Guid("AF31EA96-CBE2-4A32-BBA6-C8BAAA05565D");//人员绩效权限Id
            }
            // The range code is worked out on every request, postbacks included.
            this.rangeCodes = WebUtils.GetPermissionCode(permItemIDs);
            if (examtype == 1)
            {
                MyBanner1.text = HRResource.GetResource("组织单元绩效排序", "009036044172"); //"组织单元绩效排序";
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("个人绩效排序", "009036044173"); //"个人绩效排序";
            }

            if (!IsPostBack)
            {
                // InitialGrid only relabels list items and a column header; the item values and
                // count come from the markup.
                InitialGrid();
                if (Request["tabIndexParam"] != null && Request["tabIndexParam"] != string.Empty)
                {
                    tabIndex.Value = Request["tabIndexParam"];
                }



                // For a saved solution, unit and period names are looked up from their ids. An
                // empty id gives an empty name and leaves the matching hidden id field unset.
                if (fid != null && fid != "")
                {
                    sortsolution = new SortSolution(new Guid(fid));
                    string unitName, periodName;
                    if (sortsolution.FUnitID == Guid.Empty)
                        unitName = "";
                    else
                    {
                        OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(sortsolution.FUnitID);
                        unitName = ((unit != null) ? unit.FullName : "");
                        hdUnitId.Value = sortsolution.FUnitID.ToString();
                    }

                    if (sortsolution.FPeriodID == Guid.Empty)
                        periodName = "";
                    else
                    {
                        GatherPeriods period = new GatherPeriods(sortsolution.FPeriodID);
                        periodName = ((period != null) ? period.FName : "");
                        hdPeriodsId.Value = sortsolution.FPeriodID.ToString();
                    }

                    txtUnitName.Text = unitName;
                    txtPeriodName.Text = periodName;
                    txtSortName.Text = sortsolution.FSortName;
                    drSortType.SelectedValue = sortsolution.FSortType.ToString();
                    // The displayed order always starts at "DESC" on first load, whatever FOrderBy
                    // holds, and hdOrderBy keeps the stored value.
                    drOrderBy.SelectedValue = "DESC";
                    hdOrderBy.Value = sortsolution.FOrderBy;
                }

                this.txtExamTypeName.Text = (examtype == 1) ? HRResource.GetResource("组织单元结果排序", "009036044137") : HRResource.GetResource("个人结果排序", "009036044138");
                // BindObjDatasource reads drSortType and drOrderBy, so it must run after the saved
                // values are placed in them above.
                BindObjDatasource();

                this.dgItemList.RegisteRequireGenerateAttribute("name", "SolutionName");
            }
            // Binding on every request raises GetDataSource, which reloads the solution list for
            // the current sortid and period.
            this.dgItemList.DataBind();
        }

        #region InitialGrid
        private void InitialGrid()
        {
            // Needs at least three sort-type items and two order items in the markup; the item
            // index ties each label to its value.
            this.drSortType.Items[0].Text = HRResource.GetResource("考核周期总分", "009036044143"); //"考核周期总分";
            this.drSortType.Items[1].Text = HRResource.GetResource("目标考核总分", "009036044144"); //"目标考核总分";
            this.drSortType.Items[2].Text = HRResource.GetResource("360度总分", "009036044145"); //"360度总分";

            this.drOrderBy.Items[0].Text = HRResource.GetResource("递增", "009036044121"); //"递增";
            this.drOrderBy.Items[1].Text = HRResource.GetResource("递减", "009036044122"); //"递减";

            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("方案名称", "009036042179"); //"方案名称";
            

        }
        #endregion

        #region BindObjDatasource
        private void BindObjDatasource()
        {
            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 10;
            KDSpread1.Width = "99%";
            KDSpread1.Height = "99%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = false;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;
            KDSpread1.CtrlID = "KDSpread1";
            string scoreType = "";
            // The score column header follows the selected sort type "0", "1" or "2"; any other
            // value leaves that header blank.
            switch (drSortType.SelectedValue)
            {
                case "0":
                    scoreType = HRResource.GetResource("考核周期总分", "009036044118"); //"考核周期总分";
                    break;
                case "1":
                    scoreType = HRResource.GetResource("目标考核总分", "009036044119"); //"目标考核总分";
                    break;
                case "2":
                    scoreType = HRResource.GetResource("360度总分", "009036044120"); //"360度总分";
                    break;
                default:
                    break;
            }
            // The twelve '|'-separated entries of HeaderText, FieldText, CellTypes and ColsWidth
            // line up by position. A width of 0 hides FID, PerformerID and AuditStatus while
            // keeping them in the data.
            KDSpread1.HeaderText = "ID|" + HRResource.GetResource("组织单元", "009036041493") + "|" + HRResource.GetResource("职位", "009036039658") + "|" + HRResource.GetResource("姓名", "009036041704") + "|" + scoreType + "|" + HRResource.GetResource("绩效排名", "009036042070") + "|" + HRResource.GetResource("绩效等级", "009036041015") + "|" + HRResource.GetResource("审批排序结果", "009036044147") + "|" + HRResource.GetResource("所属考核周期", "009036043525") + "|" + HRResource.GetResource("所属考核方案", "009036044148") + "|PerformerID|AuditStatus";
            KDSpread1.FieldText = "FID|UnitName|PositionName|Name|SortGather|SortNo|LevelName|IsAuditing|PeriodName|SolutionName|PerformerID|AuditStatus";
            KDSpread1.CellTypes = "FID|UnitName|PositionName|Name|SortGather=Float|SortNo=Int|LevelName|IsAuditing|PeriodName|SolutionName|PerformerID|AuditStatus=Int";
            KDSpread1.ColsWidth = "0|30|20|20|20|20|20|20|15|15|0|0";
            // examtype and the order selected in drOrderBy are passed along with sortid when
            // loading the ranked objects.
            KDSpread1.DataSource = GetObjectDatasource();

        }
        #endregion

        #region GetDatasource
        protected DataTable GetDatasource()
        {
            // An empty period hidden field sends Guid.Empty instead of a parsed period id.
            return SortAttendSolution.GetSolutionsBySortId(sortid, hdPeriodsId.Value == "" ? Guid.Empty : new Guid(hdPeriodsId.Value));
        }
        #endregion

        #region dgItemList_Get_DataSource
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            this.dgItemList.DataSource = GetDatasource();
            // Each grid row is keyed by its FID value.
            this.dgItemList.DataKeyField = "FID";
        }
        #endregion

        #region GetObjectDatasource
        protected DataTable GetObjectDatasource()
        {
            return SortResult.GetObjectsBySortId(sortid, examtype, drOrderBy.SelectedValue);
        }
        #endregion

        #region lbSure_Click
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // Without an id, a new solution is created with a fresh GUID. Otherwise the stored
            // solution is loaded and its values are overwritten with the form values.
            if (fid == null || fid == "")
            {
                sortsolution = new SortSolution();
                sortsolution.FID = Guid.NewGuid();
            }
            else
            {
                sortsolution = new SortSolution(new Guid(fid));
            }
            sortsolution.Code = "1";
            sortsolution.FOrderBy = drOrderBy.SelectedValue;
            // Both hidden fields must hold a GUID at this point, so a unit and a period have to be
            // chosen before saving.
            sortsolution.FPeriodID = new Guid(hdPeriodsId.Value);
            sortsolution.FSortName = txtSortName.Text.Trim();
            sortsolution.FSortType = Convert.ToInt32(drSortType.SelectedValue);
            sortsolution.FUnitID = new Guid(hdUnitId.Value);
            sortsolution.Save();
            // After the first save of a new record, the new id is copied to fid, sortid and
            // ViewState, so later postbacks update this record instead of creating another.
            if (fid == null || fid == "")
            {
                fid = sortsolution.FID.ToString();
                sortid = sortsolution.FID;
                ViewState["fid"] = fid;
            }
            // hdOrderBy now tracks the order just saved, and the spread is rebound to list results
            // in that order.
            hdOrderBy.Value = drOrderBy.SelectedValue;
            BindObjDatasource();
        }
        #endregion

        #region lbAddSolution_Click
        private void lbAddSolution_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedIds.Value.Trim() != "")
            {
                string CTResult = SortAttendSolution.AddSortSolution(sortid, this.hdSelectedIds.Value);
                // The result has the form "duplicates|mismatched": names already in the solution
                // come before the '|', and names with a different scoring system come after it.
                // For example, "A|" shows only the duplicate message, while "A|B" joins both
                // messages into one alert.
                string[] CT = CTResult.Split('|');
                if (CT[0] != "" && CT[1] != "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("你添加的方案", "009036044168") + HRResource.GetResource("【", "009036044135") + CT[0] + HRResource.GetResource("】", "009036041531") + HRResource.GetResource("已经存在，不能重复添加！", "009036044169");
                    ltscript.Text += HRResource.GetResource("你添加的方案", "009036044168") + HRResource.GetResource("【", "009036044135") + CT[1] + HRResource.GetResource("】", "009036041531") + HRResource.GetResource("与已经存在的方案的分制不相同，不能添加！", "009036044174") + "');";
                }
                else if (CT[0] != "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("你添加的方案", "009036044168") + HRResource.GetResource("【", "009036044135") + CT[0] + HRResource.GetResource("】", "009036041531") + HRResource.GetResource("已经存在，不能重复添加！", "009036044169") + "');";
                }
                else if (CT[1] != "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("你添加的方案", "009036044168") + HRResource.GetResource("【", "009036044135") + CT[1] + HRResource.GetResource("】", "009036041531") + HRResource.GetResource("与已经存在的方案的分制不相同，不能添加！", "009036044174") + "');";
                }

                // Rebinding both the solution grid and the object spread shows the effect of the
                // add even when some names were rejected.
                this.dgItemList.DataBind();
                BindObjDatasource();
            }
        }
        #endregion

        #region lbDelSolution_Click
        private void lbDelSolution_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedIds.Value.Trim() != "")
            {
                // Besides the selected ids and sortid, removal also receives examtype.
                SortAttendSolution.DelSortSolution(this.hdSelectedIds.Value, sortid, examtype);
                this.dgItemList.DataBind();
                BindObjDatasource();
            }
        }
        #endregion

        #region lbAddSortObject_Click
        private void lbAddSortObject_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedObjectIds.Value.Trim() != "")
            {
                // Returns the names of objects that were already present, or an empty string when
                // every object was new.
                string name = SortResult.AddSortObject(sortid, hdSelectedPeriodIds.Value, hdSelectedObjectIds.Value, examtype);
                if (name != "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("你添加的对象", "009036044170") + HRResource.GetResource("【", "009036044135") + name + HRResource.GetResource("】", "009036041531") + HRResource.GetResource("已经存在，不能重复添加！", "009036044169") + "');";
                }
                BindObjDatasource();
                // The last selected id, lowercased, becomes the target cell. The f_setKdSpeadCell
                // call is appended after any alert; because Page_Load cleared ltscript, it runs
                // alone when no alert was set.
                string[] selectedS = hdSelectedObjectIds.Value.Split(',');
                if (selectedS.Length > 0)
                {
                    this.hdSetCellIndexId.Value = selectedS[selectedS.Length - 1].ToLower();
                    this.ltscript.Text += "f_setKdSpeadCell()";
                }


            }
        }
        #endregion

        #region lbDelSortObject_Click
        private void lbDelSortObject_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedObjectIds.Value.Trim() != "")
            {
                SortResult.DelSortObject(this.hdSelectedObjectIds.Value, sortid);
                BindObjDatasource();
            }
        }
        #endregion

        #region lbDoAuditing_Click
        private void lbDoAuditing_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedObjectIds.Value.Trim() != "")
            {
                // Passing true as the third argument audits the selected results; the object names
                // are passed along with the ids.
                SortResult.DoAuditing(this.hdSelectedObjectIds.Value, this.hdSelectedObjectNames.Value, true);
                BindObjDatasource();
            }
        }
        #endregion

        #region lbDoUnAuditing_Click
        private void lbDoUnAuditing_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedObjectIds.Value.Trim() != "")
            {
                // Passing false reverses auditing. A non-empty return holds the names that the
                // alert reports as referenced by appraisal result data.
                string auditResult = SortResult.DoAuditing(this.hdSelectedObjectIds.Value, this.hdSelectedObjectNames.Value, false);
                BindObjDatasource();

                if (auditResult != "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("你选择排序结果", "009036044178") + HRResource.GetResource("【", "009036044135") + auditResult + HRResource.GetResource("】", "009036041531") + HRResource.GetJSResource("已经被考核结果数据引用，不能反审核！如要反审核必须先在考核结果数据报表中取消引用排序结果数据。", "009036044179") + "');";

                }
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires events before base.OnInit, so the grid's GetDataSource and
        /// every button click are hooked up before Load and the postback events are raised.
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.lbAddSolution.Click += new System.EventHandler(this.lbAddSolution_Click);
            this.lbDelSolution.Click += new System.EventHandler(this.lbDelSolution_Click);
            this.lbAddSortObject.Click += new System.EventHandler(this.lbAddSortObject_Click);
            this.lbDelSortObject.Click += new System.EventHandler(this.lbDelSortObject_Click);
            this.lbDoAuditing.Click += new System.EventHandler(this.lbDoAuditing_Click);
            this.lbDoUnAuditing.Click += new System.EventHandler(this.lbDoUnAuditing_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
