/*
 * Serves a page for one objective group of an appraisal period: it shows the group's objectives,
 * KPI categories and performers (organizational units when examtype is "1", employees otherwise)
 * and lets users add or remove performers, add categories and set or clear an objective's formula.
 * Period and group ids are reread from the request each time, while the default-group flag is
 * computed once and kept in view state. Page_Load decides weight or score mode first, then on the
 * first request sets headers and binds every grid; click handlers change data through the business
 * layer and rebind. Alerts reach the browser through ltscript.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Appraisal
{
    public class PeriodGroupObjectiveList : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// "0" means objectives carry percentage weights and "1" means they carry target scores. It
        /// is a plain field, not view state, so Page_Load recomputes it on every request before any
        /// grid binding or click handler reads it.
        /// </summary>
        protected string ObjectiveWeightType="0";
        #region client variable
        protected Kingdee.Web.UI.WebControls.KDGrid dgKPI;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdKPICategoryAndSendTypeNew;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFormulaId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodKPIId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdKPICategoryIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeIds;
        protected System.Web.UI.WebControls.LinkButton lbKPI;
        protected System.Web.UI.WebControls.LinkButton lbInsertFormula;
        protected System.Web.UI.WebControls.LinkButton lbDeleteFormula;
        protected System.Web.UI.WebControls.LinkButton lbAddPerformer;
        protected System.Web.UI.WebControls.LinkButton lbDeletePerformer;
        protected System.Web.UI.WebControls.LinkButton lbAddKPICategory;

        protected HRMSUIV92.UserControls.framebase MyBanner1;
  
        protected Kingdee.Web.UI.WebControls.KDGrid dgPerformerUnit;
        protected Kingdee.Web.UI.WebControls.KDGrid dgPerformerEmp;
        protected Kingdee.Web.UI.WebControls.KDGrid dgKPICategoryList;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Label  lsErrorMsg;
        protected System.Web.UI.WebControls.Label lblGroupName;
        protected System.Web.UI.WebControls.Label lblPeriodText;
        protected System.Web.UI.WebControls.Label lblObjectiveWeightCountText;
        /// <summary>
        /// Copied from the period on every load; InitialGrid and dgKPI_ItemDataBound read the mode
        /// from the period themselves rather than from this field.
        /// </summary>
        protected int iObjectiveFormMode;
        #endregion client variable


        #region UI properties

        /// <summary>
        /// Like the other query-string properties below, returns the raw request value, or an empty
        /// string when it is missing or empty, never null, so callers test Length rather than null.
        /// </summary>
        protected string CurrentPeriodStatus
        {
            get
            {
                if ((Request["currentperiodstatus"] != null) && (Request["currentperiodstatus"].Length > 0))
                    return Request["currentperiodstatus"];

                return "";
            }
        }

        /// <summary>
        /// Kept in view state so the default-group flag computed on the first request survives
        /// postbacks; "1" marks the period's default group, "0" any other, and it reads as empty
        /// until the first load sets it.
        /// </summary>
        protected string IsDefault
        {
            get
            {
                if (ViewState["IsDefault"] == null)
                    return string.Empty;

                return ViewState["IsDefault"].ToString();
            }
            set
            {
                ViewState["IsDefault"] = value;
            }
        }

        protected string PeriodSendDownType
        {
            get
            {
                if ((Request["periodsendDowntype"] != null) && (Request["periodsendDowntype"].Length > 0))
                    return Request["periodsendDowntype"];

                return "";
            }
        }
        protected string UseEssentialityDesc
        {
            get
            {
                if ((Request["useessentialitydesc"] != null) && (Request["useessentialitydesc"].Length > 0))
                    return Request["useessentialitydesc"];

                return "";
            }
        }
        
        protected string ExamType
        {
            get
            {
                if ((Request["examtype"] != null) && (Request["examtype"].Length > 0))
                    return Request["examtype"];

                return "";
            }
        }
        /// <summary>
        /// Must be a GUID string: Page_Load and most handlers pass it straight to new Guid, which
        /// throws FormatException on an empty or malformed value.
        /// </summary>
        protected string PeriodID
        {
            get
            {
                if ((Request["periodid"] != null) && (Request["periodid"].Length > 0))
                    return Request["periodid"];

                return "";
            }
        }

        /// <summary>
        /// Compared as text with the default group id in Page_Load, so it must use the hyphenated
        /// form that Guid.ToString produces; a value in braces or without hyphens never matches.
        /// </summary>
        protected string GroupID
        {
            get
            {
                if ((Request["groupid"] != null) && (Request["groupid"].Length > 0))
                    return Request["groupid"];

                return "";
            }
        }


        #endregion UI properties


        #region Page function

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PeriodGroupObjectiveList));
            // The id returned by LogStart pairs this call with the LogEnd call at the end of the
            // method.
            int proId = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

            
            // ExamType "1" means organizational units are appraised; any other value is handled as
            // employees here and in the grid choices below.
            if (ExamType == "1")
                MyBanner1.text = HRResource.GetResource("设置分组目标及组织", "009036043049");
            else
                MyBanner1.text = HRResource.GetResource("设置分组目标及职员", "009036043037");
            
          
            Period period = Period.GetPeriod(new Guid(PeriodID));
            iObjectiveFormMode = period.ObjectiveFormMode;
            // A period under appeal takes its weight type from its history record and any other
            // period from its current solution; only the Score value switches ObjectiveWeightType
            // to "1", otherwise it stays "0".
            if (period.Status == PeriodStatus.IsAppealing)
            {
                HistoryPeriod historyPeriod = HistoryPeriod.GetHistoryPeriod(new Guid(PeriodID));
                if (historyPeriod.ObjectiveWeightType == ObjectiveWeightEnum.Score)
                {
                    ObjectiveWeightType = "1";
                }
            }
            else
            {
                Solution solution = period.Solution;
                if (solution.ObjectiveWeightType == ObjectiveWeightEnum.Score)
                {
                    ObjectiveWeightType = "1";
                }
            }
            // Cleared at the start of each request so an alert written by an earlier request is
            // not emitted again; click handlers run after Page_Load and may set it anew.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Header texts and column visibility are set only on the first request and depend
                // on ObjectiveWeightType, which is why the weight type is decided above first.
                InitialGrid();
                #region 获得此分组是否是缺省分组
                //根据期间Id查询缺省分组Id,如果跟打开的Group相同，则是缺省分组
                Guid defaultGroupId = PeriodKPICategoryGroup.GetDefaultGroupId(new Guid(PeriodID));
                // Guid.ToString already gives lowercase text; lowering GroupID as well lets an
                // uppercase groupid in the URL still match the default group.
                if (defaultGroupId.ToString().ToLower() == GroupID.ToLower())
                {
                    IsDefault = "1";
                }
                else
                {
                    IsDefault = "0";
                }
                #endregion 获得此分组是否是缺省分组

                // Copies the incoming value into a hidden field so it is posted back with later
                // requests from this page.
                if ((Request["kpicategoryandsendtypenew"] != null) && (Request["kpicategoryandsendtypenew"].Length > 0))
                    hdKPICategoryAndSendTypeNew.Value = Request["kpicategoryandsendtypenew"];

                if (GroupID.Length > 0)
                {
                    lblGroupName.Text = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(new Guid(GroupID)).Name;
                }

                if (PeriodID.Length > 0)
                {
                    Period pr = Period.GetPeriod(new Guid(PeriodID));
                    // Joins the two localized words with the period's start and end dates in the
                    // server culture's short date format.
                    string periodText = HRResource.GetResource("从", "009036039748") + pr.ValidFrom.ToShortDateString() + HRResource.GetResource("到", "009036039749") + pr.ValidTo.ToShortDateString();
                    lblPeriodText.Text = periodText;
                  
                }

                dgKPI.RegisteRequireGenerateAttribute("content", "Content");
                dgKPI.RegisteRequireGenerateAttribute("level", "Level");
                dgKPI.RegisteRequireGenerateAttribute("formulaId", "FormulaIdString");
                dgKPI.RegisteRequireGenerateAttribute("formulaName", "FormulaName");
               
                dgKPI.DataKeyField = "ID";
                dgKPI.DataBind();


                // Only the performer grid that matches ExamType is bound; the other one stays
                // empty on this page.
                if (ExamType == "1")
                {
                    dgPerformerUnit.RegisteRequireGenerateAttribute("PerformerName", "PerformerName");
                    dgPerformerUnit.DataBind();
                }
                else
                {
                    dgPerformerEmp.RegisteRequireGenerateAttribute("PerformerName", "PerformerName"); 
                    dgPerformerEmp.DataBind();
                }

                dgKPICategoryList.DataBind();
                

            }
            else
            {
                // On postbacks only the objective grid is rebound here; the category and performer
                // grids are rebound by the click handlers that change them.
                dgKPI.DataBind();

                
            }

            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(proId, 0);
        }

        /// <summary>
        /// Headers and visibility are set by fixed column index, so reordering the grid columns
        /// changes what each header names.
        /// </summary>
        private void InitialGrid()
        {

            //绑定指标类型维护 
            Period pr = Period.GetPeriod(new Guid(PeriodID));
            
            dgKPICategoryList.Columns[1].HeaderText = HRResource.GetResource("类型名称", "009036041998");
            dgKPICategoryList.Columns[2].HeaderText = HRResource.GetResource("权重", "009036039574"); 
            if (ExamType == "1")
            {
                dgPerformerUnit.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040833"); 
            }
            else
            {
                dgPerformerEmp.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009036041493");
                dgPerformerEmp.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039658"); 
                dgPerformerEmp.Columns[3].HeaderText = HRResource.GetResource("职员姓名", "009036043043"); 

            }

            // Form mode 0 hides column 1 and uses fixed resource headers; any other mode shows
            // column 1 and takes the headers of columns 4 and 5 from the appraisal form
            // configuration.
            if (pr.ObjectiveFormMode == 0)
            {
                dgKPI.Columns[1].Visible = false;

                dgKPI.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009036041999");
                dgKPI.Columns[3].HeaderText = HRResource.GetResource("考核目标类型", "009036042000");

                dgKPI.Columns[4].HeaderText = HRResource.GetResource("指标内容", "009036042001"); 

                dgKPI.Columns[5].HeaderText = HRResource.GetResource("评价标准", "009036041671"); 
                dgKPI.Columns[6].HeaderText = HRResource.GetResource("计算公式", "009036042002"); 
                // Weight mode shows column 7 and labels column 8 as weight; score mode hides
                // column 7, narrows column 4 to 40 pixels and labels column 8 for target scores.
                if (ObjectiveWeightType == "0")
                {
                    dgKPI.Columns[7].HeaderText = HRResource.GetResource("重要性", "009036042003");
                    dgKPI.Columns[8].HeaderText = HRResource.GetResource("权重", "009036039574"); 
                }
                else
                {
                    dgKPI.Columns[7].Visible = false;
                    dgKPI.Columns[4].ItemStyle.Width = Unit.Pixel(40);
                    dgKPI.Columns[8].HeaderText = HRResource.GetResource("目标分值", "009036042007");
                }
            }
            else
            {
                
                dgKPI.Columns[1].HeaderText = HRResource.GetResource("分解", "009036042008"); 
                dgKPI.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009036041999"); ;
                dgKPI.Columns[3].HeaderText = HRResource.GetResource("考核目标类型", "009036042000"); 

                //查找考核表个性化设置
                Guid fId = pr.ConfigureItemScheme.ID;
                APConfigureItemObjective apConfigureItemObjective = new APConfigureItemObjective();
                // Reads configuration rows for the period's item scheme with the argument 2; the
                // loop picks the user-defined names whose reference field is ObjectiveContent or
                // ObjectiveComment.
                DataTable dataTable = apConfigureItemObjective.GetItemInfoData(fId, 2);
                string firtColName = "";
                string commentColName = "";
                // If no row matches a field its header stays empty; if several rows match the same
                // field, the last one wins.
                foreach (DataRow dr in dataTable.Rows)
                {
                    if (dr["FRefFieldName"].ToString() == "ObjectiveContent")
                    {
                        firtColName = dr["FDefinedName"].ToString();
                    }
                    else if (dr["FRefFieldName"].ToString() == "ObjectiveComment")
                    {
                        commentColName = dr["FDefinedName"].ToString();
                    }
                }

                dgKPI.Columns[4].HeaderText = firtColName;
                dgKPI.Columns[5].HeaderText = commentColName; 

                dgKPI.Columns[6].HeaderText = HRResource.GetResource("计算公式", "009036042002"); 
                // In this form mode column 7 is hidden whatever the weight type.
                dgKPI.Columns[7].Visible = false;
                if (ObjectiveWeightType == "0")
                {
                    dgKPI.Columns[8].HeaderText = HRResource.GetResource("权重", "009036039574"); 
                }
                else
                {
                    dgKPI.Columns[8].HeaderText = HRResource.GetResource("目标分值", "009036042007");
                }
            }

            // Column 9 is hidden in every form mode.
            dgKPI.Columns[9].Visible = false;



        }
        #endregion Page function



        #region Grid function

        /// <summary>
        /// Gives the objective grid the group's objectives and refreshes the label that shows the
        /// total already allocated in the group.
        /// </summary>
        private void dgKPI_GetDataSource(object sender, System.EventArgs e)
        {
            // 指标信息


            ArrayList arrayList = new ArrayList();
            Guid groupId = new Guid(GroupID);
            if (GroupID.Length > 0)
            {
                arrayList = PeriodKPICategoryGroup.GetObjectListInGroup(groupId); 

            }
            dgKPI.DataSource = arrayList;
            dgKPI.DataKeyField = "ID";

            // Sum of weights or scores already assigned to objectives in this group; weight mode
            // shows it with a percent sign, e.g. 60 as "60%", score mode as a bare number.
            Decimal ifWeightSum = PeriodKPICategoryGroup.GetObjectiveWeightCount(groupId);//已分配权重和

            string s = HRResource.GetResource("本分组已新建目标权重和＝{0}%", "009036043054"); 
            if (ObjectiveWeightType == "1")
            {
                s = HRResource.GetResource("分组已新建的目标分值之和＝{0}", "009036043057"); 
            }
            s = string.Format(s, ifWeightSum.ToString());

            lblObjectiveWeightCountText.Text = s;


        }

        /// <summary>
        /// Runs for each grid row and loads the period each time; in form mode 1, rows at level 1
        /// get a dot image and a light cyan background, while rows at other levels hide the image.
        /// </summary>
        private void dgKPI_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

            Period pr = Period.GetPeriod(new Guid(PeriodID));
            //一级分解目标前的小圆点
            if (pr.ObjectiveFormMode == 1)
            {

                System.Web.UI.WebControls.Image i = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");
                System.Web.UI.WebControls.HyperLink hlLevel = (System.Web.UI.WebControls.HyperLink)e.Item.FindControl("hplLevel");
                // Rows that lack either control are left untouched.
                if (i != null && hlLevel != null)
                {
                    if (hlLevel.Text == "1")
                    {
                        i.ImageUrl = "../images/dot.gif";
                        e.Item.BackColor = Color.FromName("#DBFBFF");
                    }
                    else
                    {
                        i.Visible = false;
                    }
                }

            }
        }

        /// <summary>
        /// In score mode drops the final character of the bound value, e.g. "85%" becomes "85"; in
        /// weight mode, or for an empty string, the text is returned unchanged.
        /// </summary>
        protected string GetWeightOrScore(object obj)
        {
            string s = obj.ToString();
            if (ObjectiveWeightType == "1" && s.Length > 0)
            {
                s = s.Substring(0, s.Length - 1);
            }
            return s;
             
        }

        /// <summary>
        /// Shared by both performer grids: for the default group it calls
        /// GetPerformerListNotInGroup with the period's solution id, for any other group
        /// GetPerformerListInGroup, and the table goes to whichever grid ExamType selects.
        /// </summary>
        private void dgPerformerList_GetDataSource(object sender, System.EventArgs e)
        {

            // Without a group id the grids keep whatever DataSource they already had.
            if (GroupID.Length < 1)
                return;

            DataTable dataTable;
            if (IsDefault == "1")
            {
                Solution sol = Period.GetPeriod(new Guid(PeriodID)).Solution;
                dataTable = SolutionPerformer.GetPerformerListNotInGroup(sol.Id, new Guid(GroupID), ExamType);
            }
            else
                dataTable = GroupPerformer.GetPerformerListInGroup(new Guid(GroupID), ExamType);

            if (ExamType == "1")
            {
                dgPerformerUnit.DataSource = dataTable;
                dgPerformerUnit.DataKeyField = "ID";
            }
            else
            {
                dgPerformerEmp.DataSource = dataTable;
                dgPerformerEmp.DataKeyField = "ID";
            }
 
        }

        #endregion  Grid function


        #region Event handler

        
        /// <summary>
        /// Clears any pending alert and rebinds the category, objective and active performer grids.
        /// </summary>
        private void lbKPI_Click(object sender, EventArgs e)
        {

            ltscript.Text = "";
            
            // 更新组内考核目标执行人数据
            
            Init_BindKDGrid();

        }

        private void lbAddPerformer_Click(object sender, System.EventArgs e)
        {
            ltscript.Text = "";
            // hdEmployeeIds holds comma-separated performer GUIDs; each piece is passed to new
            // Guid, which throws if it does not parse.
            string employeeIds = hdEmployeeIds.Value;
            string[] id = employeeIds.Split(',');
            if (id.Length > 0)
            {
                // The stored object type is 2 for organizational units and 0 for employees.
                int objType = 0;
                if (ExamType == "1")//个人和部门两种
                    objType = 2;

                foreach (string ss in id)
                {
                    PeriodKPICategoryGroup group = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(new Guid(GroupID));
                    Guid groupPeriodId = group.PeriodId;
                    Guid newPerformerId = new Guid(ss);
                    // Performers that already have objectives in the group's period are skipped
                    // without notice; the others are saved as new group members with a fresh id.
                    if (!Objective.IsPerformerHasObjective(newPerformerId, groupPeriodId))
                    {
                        GroupPerformer groupPerformer = new GroupPerformer();
                        groupPerformer.FId = System.Guid.NewGuid();
                        groupPerformer.FGroupID = new Guid(GroupID);
                        groupPerformer.FPerformerID = new Guid(ss);
                        groupPerformer.FObjectType = objType;
                        groupPerformer.Save();
                    }
                }
            }
            Init_BindKDGrid();
        }
        /// <summary>
        /// Rebinds the category and objective grids plus the performer grid that matches ExamType.
        /// </summary>
        private void Init_BindKDGrid()
        {
            dgKPICategoryList.DataBind();
            dgKPI.DataBind();

            if (ExamType == "1")
                dgPerformerUnit.DataBind();
            else
                dgPerformerEmp.DataBind();

 
 
        }
        /// <summary>
        /// Loads the period and returns the id of its solution.
        /// </summary>
        private Guid GetSolutionId(Guid periodId)
        {
            Period period = Period.GetPeriod(periodId);
            return period.Solution.Id;
        }

        /// <summary>
        /// Runs do_DeletePerformer through RunInTransaction so its deletes share one transaction;
        /// the performer grid is rebound only after that call returns.
        /// </summary>
        private void lbDeletePerformer_Click(object sender, EventArgs e)
        {
 
                if (hdSelectItemIds.Value.Length > 0)
                {
                    try
                    {
                        RunInTransaction rt = new RunInTransaction();
                        RunInTransactionDelegate fDelegate = new RunInTransactionDelegate(do_DeletePerformer);
                        rt.Run(fDelegate);
                        rt.Dispose();
                    }
                    catch (Exception ex)
                    {
                        throw (ex);
                    }


                    if (ExamType == "1")
                        dgPerformerUnit.DataBind();
                    else
                        dgPerformerEmp.DataBind();
                }
 

        }
        /// <summary>
        /// Takes no arguments so it fits RunInTransactionDelegate, and reads the selection from
        /// hdSelectItemIds itself. The ids are group-member ids, not performer ids: each is loaded
        /// as a GroupPerformer to find its performer.
        /// </summary>
        private void do_DeletePerformer()
        {
            string[] selectedIds = hdSelectItemIds.Value.Split(',');
            if (selectedIds.Length > 0)
            {
                string performState = "";
                foreach (string sss in selectedIds)
                {
                    GroupPerformer groupPerformer = new GroupPerformer(new Guid(sss));
                    Guid performerId = groupPerformer.FPerformerID;
                    // Members whose performer has objectives in the period are kept, and their
                    // names are collected as quoted items; two kept names give ",'A','B'" before
                    // the leading comma is removed.
                    if (!Objective.IsPerformerHasObjective(performerId, new Guid(PeriodID)))
                    {
                        groupPerformer.Delete();
                    }
                    else
                    {
                        if (ExamType == "0")
                        {
                            Employee employeePerformer = new Employee(performerId);
                            performState += ",'" + employeePerformer.Name + "'";
                        }
                        else
                        {
                            OrganizationalUnit employeePerformer = OrganizationalUnit.GetOrganizationalUnit(performerId);
                            performState += ",'" + employeePerformer.Name + "'";
                        }
                    }
                }
                if (performState.StartsWith(","))
                {
                    performState = performState.Remove(0, 1); 
                }
                // When any member was kept, an alert lists the names; the message is encoded with
                // JavaScriptStringEncode before it is placed inside the double-quoted alert
                // argument.
                if (performState.Length > 0)
                {
                    string resstr = string.Format(HRResource.GetResource("{0}已存在目标，删除失败；其他考核对象删除成功！", "009036043051"), performState);
                    ltscript.Text = "alert(\"" + HttpUtility.JavaScriptStringEncode(resstr) + "\");";
                }
            }
        }
        /// <summary>
        /// Lists the group's period KPI categories; without a group id the grid's DataSource is
        /// left unchanged.
        /// </summary>
        private void dgKPICategoryList_GetDataSource(object sender, System.EventArgs e)
        {
            if (GroupID.Length > 0)
            {
                ArrayList arrayList = PeriodKPICategory.ListInGroup(new Guid(GroupID));
                dgKPICategoryList.DataSource = arrayList;
                dgKPICategoryList.DataKeyField = "ID";
            }
        }
        /// <summary>
        /// Loads the KPI category with the given id and returns its full name.
        /// </summary>
        protected string GetKPICategoryName(Guid id)
        {
            KPICategory kpiCategory = KPICategory.GetKPICategory(id);
            return kpiCategory.FullName;
        }
        /// <summary>
        /// A weight of -1 marks a category without its own weight and renders blank; any other
        /// value renders with a percent sign, e.g. 25 gives "25%" and 0 gives "0%".
        /// </summary>
        protected string Transfer(decimal weight)
        {
            string weightText;
            if (weight == new decimal(-1))
            {
                weightText = "";
            }
            else
            {
                weightText = Convert.ToString(weight) + "%";
            }
            return weightText;
        }

        /// <summary>
        /// Adds each selected category to the group unless IsExistGroupCategory reports it already
        /// there, then rebinds the category grid.
        /// </summary>
        protected void lbAddKPICategory_Click(object sender, System.EventArgs e)
        {
            //绑定指标类型维护 
            Period pr = Period.GetPeriod(new Guid(PeriodID));
            string ids = hdKPICategoryIds.Value;
            string[] kpiCategoryGuid = ids.Split(',');
            Guid group = Guid.Empty;
            // The loop stops before the last element of the split, so with "a,b," both ids are
            // added, while with "a,b" only a is.
            for (int i = 0; i < kpiCategoryGuid.Length - 1; i++)
            {
                group = new Guid(GroupID);
                if (!PeriodKPICategory.IsExistGroupCategory(group, new Guid(kpiCategoryGuid[i])))
                {
                    PeriodKPICategory kpicategory = new PeriodKPICategory();
                    kpicategory.GroupID = group;
                    kpicategory.KPICategoryID = new Guid(kpiCategoryGuid[i]);
                    // The weight is 0 when the solution's setting is
                    // NoKPICategoryTypeAndDefaultSend and -1 otherwise, which Transfer shows as
                    // blank.
                    if (pr.Solution.KPICategoryAndSendType == TypeAndSendEnum.NoKPICategoryTypeAndDefaultSend)
                        kpicategory.Weight = 0;
                    else
                        kpicategory.Weight = -1;
                    kpicategory.Insert();
                }
               
            }

           
            if (group != Guid.Empty)
            {
                PeriodKPICategoryGroup perKPCategoryGroup = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(group); 
                
            }
             
            dgKPICategoryList.DataBind();
        }

        /// <summary>
        /// Returns false and writes a message to lsErrorMsg when IsExistObjectiveInGroup reports
        /// objectives for this group, period and exam type; otherwise returns true.
        /// </summary>
        protected bool IsCanMaintainKPICategory()
        {
            if (Objective.IsExistObjectiveInGroup(IsDefault, new Guid(GroupID), new Guid(PeriodID), ExamType))
            {
                lsErrorMsg.Text = HRResource.GetResource("分组内已经有考核对象存在考核目标，不能设置类型！", "009036043053"); 
                return false;
            }
            return true;
 

        }



        /// <summary>
        /// Both an objective and a formula must be chosen; if either hidden value is empty a client
        /// alert is set and nothing is saved.
        /// </summary>
        private void lbInsertFormula_Click(object sender, System.EventArgs e)
        {
 
            if ((hdFormulaId.Value == null) || (hdFormulaId.Value == ""))
            {
                ltscript.Text = "alert('" + Resources["498383"] + "');";
                return;
            }
            if ((hdPeriodKPIId.Value == null) || (hdPeriodKPIId.Value == ""))
            {
                ltscript.Text = "alert('" + Resources["498383"] + "');";
                return;
            }

            // Stores the chosen formula on the period objective, then rebinds all grids so the
            // formula columns show the change.
            PeriodKPI.Update(new Guid(hdPeriodKPIId.Value), new Guid(hdFormulaId.Value)); 
            Init_BindKDGrid();
        }

        private void lbDeleteFormula_Click(object sender, System.EventArgs e)
        {
  
            // Guid.Empty clears the formula link; an empty hdPeriodKPIId shows an alert and
            // changes nothing.
            if ((hdPeriodKPIId.Value == null) || (hdPeriodKPIId.Value == ""))
            {
                ltscript.Text = "alert('" + Resources["498383"] + "');";
                return;
            }
            PeriodKPI.Update(new Guid(hdPeriodKPIId.Value), Guid.Empty); 
            Init_BindKDGrid();
        }
        #endregion  Event handler

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load and every grid and button handler before
        /// base.OnInit runs.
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgKPI.GetDataSource += new System.EventHandler(this.dgKPI_GetDataSource);
            this.dgKPI.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgKPI_ItemDataBound);
            this.dgPerformerUnit.GetDataSource += new System.EventHandler(this.dgPerformerList_GetDataSource);
            this.dgPerformerEmp.GetDataSource += new System.EventHandler(this.dgPerformerList_GetDataSource);
            this.dgKPICategoryList.GetDataSource += new System.EventHandler(this.dgKPICategoryList_GetDataSource);
            this.lbKPI.Click += new System.EventHandler(this.lbKPI_Click);
            this.lbInsertFormula.Click += new System.EventHandler(this.lbInsertFormula_Click);
            this.lbDeleteFormula.Click += new System.EventHandler(this.lbDeleteFormula_Click);
            this.lbAddPerformer.Click += new System.EventHandler(this.lbAddPerformer_Click);
            this.lbDeletePerformer.Click += new System.EventHandler(this.lbDeletePerformer_Click);
            this.lbAddKPICategory.Click += new System.EventHandler(this.lbAddKPICategory_Click);
        }
        #endregion
    }
}
