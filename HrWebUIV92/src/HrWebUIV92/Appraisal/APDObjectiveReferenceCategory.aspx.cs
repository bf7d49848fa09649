/*
 * Shows the KPI categories open to one performer in one appraisal period, with each category's
 * assigned weight and the weight still left for objectives. Page_Load reads periodId, performerId
 * and an optional objectiveId from the query string, derives the category group from the period
 * and performer and, on the first load, sets up and binds the grid. The grid gets its rows from
 * PeriodKPICategory.ObjectiveWeightList through the GetDataSource event, keyed by GroupId,
 * performer and ObjectiveId. Transfer, GetKPICategoryName and RemainWeight format per-row values
 * and are not called inside this class. RemainWeight works out the weight left from the period
 * category's own weight or, when it has none, from its parent's.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Scorecard;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.Web.Utils;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class ObjectiveRefCategory : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region  私有变量
        /// <summary>
        /// Both ids are plain fields, not view state, so they are read again from the query string
        /// on every request, postbacks included.
        /// </summary>
        protected Guid _periodId;       //业绩评价期间ID
        protected Guid _performerId;    //目标执行者ID
        #endregion

        #region 属性（组织单元）
        /// <summary>
        /// 绩效目标ID
        /// </summary>
        protected Guid ObjectiveId
        {
            // Stored in view state as a Guid and read back by parsing its string form. Guid.Empty
            // means no objective is being edited.
            get
            {
                if (ViewState["ObjectiveId"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(ViewState["ObjectiveId"].ToString());
                }
            }
            set { ViewState["ObjectiveId"] = value; }

        }

        /// <summary>
        /// Category group for the period and performer, set again on every load in Page_Load; it is
        /// Guid.Empty until then.
        /// </summary>
        protected Guid GroupId
        {
            get
            {
                if (ViewState["GroupId"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return (Guid)ViewState["GroupId"];
                }
            }
            set { ViewState["GroupId"] = value; }
        }

        /// <summary>
        /// "1" when the period's solution uses essentiality, "0" when it does not, and "" when no
        /// periodId was given.
        /// </summary>
        protected string IsUseEssentiality
        {
            get
            {
                if (ViewState["IsUseEssentiality"] == null)
                {
                    return "";
                }
                else
                {
                    return (string)ViewState["IsUseEssentiality"];
                }
            }
            set { ViewState["IsUseEssentiality"] = value; }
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定","009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消","009036039579");
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ObjectiveRefCategory));
            // A missing or empty periodId only emits a script that alerts and closes the window;
            // the rest of Page_Load still runs with Guid.Empty ids. performerId is not checked
            // here, and new Guid throws when it is missing or malformed.
            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
            {
                _periodId = new Guid(Request.QueryString["periodId"]);
                _performerId = new Guid(Request.QueryString["performerId"]);
                IsUseEssentiality = "0";
                if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period.GetPeriod(_periodId).Solution.IsUseEssentiality)
                {
                    IsUseEssentiality = "1";
                }

            }
            else
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 周期periodId不能为空！", "009036042809") + "');window.close();";
            }
            #region 参考模型分类时：初始化（1）单据头
            // Runs on every load, so GroupId is current before the grid asks for data on a
            // postback.
            GroupId = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategoryGroup.GetGroupId(_periodId, _performerId);
            if (Request.QueryString["objectiveId"] != null && Request.QueryString["objectiveId"] != "")
            {
                ObjectiveId = new Guid(Request.QueryString["objectiveId"]);
            }
            #endregion
            if (!IsPostBack)
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型名称","009036041998"); 
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("分配权重","009036042807"); 
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("剩余权重","009036042808");
                // Maps attribute names to fields of each bound row, so values such as the category
                // id, code and remaining weight are carried with the rendered rows.
                this.dgItemList.RegisteRequireGenerateAttribute("fullName", "FullName");
                this.dgItemList.RegisteRequireGenerateAttribute("name", "Name");
                this.dgItemList.RegisteRequireGenerateAttribute("RemainWeight", "RemainWeight");
                this.dgItemList.RegisteRequireGenerateAttribute("IsRefSolution", "IsRefSolution");
                this.dgItemList.RegisteRequireGenerateAttribute("code", "Code");
                this.dgItemList.RegisteRequireGenerateAttribute("categoryId", "KPICategoryID");
                // When the solution does not weight objectives, the assigned-weight and
                // remaining-weight columns are hidden.
                if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period.GetPeriod(_periodId).Solution.ObjectiveWeightType == ObjectiveWeightEnum.NO)
                {
                    dgItemList.Columns[2].Visible = false;
                    dgItemList.Columns[3].Visible = false;
                }
                this.dgItemList.DataBind();

            }
        }

        protected DataView GetDatasource()
        {
            #region 参考模型分类时：填充（2）数据区 页面上的（数据）控件
            return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory.ObjectiveWeightList(GroupId, _performerId, ObjectiveId);
            #endregion
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            #region 参考模型分类时：填充（2）数据区 页面上的（数据）控件
            dgItemList.DataSource = GetDatasource();
            // Each grid row is keyed by the ID column of the returned view.
            dgItemList.DataKeyField = "ID";
            #endregion
        }

        protected string GetKPICategoryName(Guid id)
        {
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory kpiCategory = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory.GetKPICategory(id);
            return kpiCategory.FullName;
        }

        /// <summary>
        /// Returns "" for -1, the value a category has when it carries no weight of its own. Any
        /// other weight is shown as a percentage, so 30 becomes "30%".
        /// </summary>
        protected string Transfer(decimal weight)
        {
            string i;
            if(weight==-1)
            {
              
                i="";
            }
            else
            {
                i=System.Convert.ToString(weight) + "%";
            }
            return i; 
        }

        //计算剩余权重
        protected string RemainWeight(Guid id)
        {
            string remainWeight;
            decimal fullWeight, assignedWeight;
            decimal oldPerfomerWeight = 0;
            decimal ancestorWeight = 0;
            // id is a period KPI category id. A weight of -1 means the category has no fixed
            // weight, so its share comes out of the parent's weight and the result is a range
            // starting at 0; otherwise the result is a single percentage.
            PeriodKPICategory periodKpiCategory = PeriodKPICategory.GetPeriodKPICategory(id);
            if (periodKpiCategory.Weight == -1)
            {
                // Finds the parent's period row in the same group, then checks every child
                // category of that parent against all period categories of the period.
                System.Guid parentId = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory.GetId(periodKpiCategory.GroupID, periodKpiCategory.KPICategory.ParentId);
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory parentKpiCategory = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory.GetPeriodKPICategory(parentId);
                System.Collections.ArrayList childCategoryList = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory.GetChildKPICategory(parentKpiCategory.KPICategoryID);
                System.Collections.ArrayList aList = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory.List(_periodId);
                for (int i = 0; i < childCategoryList.Count; i++)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory childKpiCategory = (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory)childCategoryList[i];
                    for (int j = 0; j < aList.Count; j++)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory itemPeriodKpiCategory = (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory)aList[j];
                        // Children with a fixed weight subtract it from the parent's weight.
                        // Children without one subtract the weights of this performer's objectives
                        // already filed under them.
                        if (itemPeriodKpiCategory.KPICategoryID == childKpiCategory.ID && itemPeriodKpiCategory.Weight != -1)
                        {

                            oldPerfomerWeight += itemPeriodKpiCategory.Weight;
                        }
                        if (itemPeriodKpiCategory.KPICategoryID == childKpiCategory.ID && itemPeriodKpiCategory.Weight == -1)
                        {
                            ancestorWeight += Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Objective.GetObjectiveWeight(_periodId, itemPeriodKpiCategory.KPICategoryID, _performerId);
                        }
                    }
                }
                // Example: a parent weight of 60, a sibling fixed at 20, and 15 already used by
                // objectives in unweighted children give fullWeight 40 and assignedWeight 25,
                // shown as "0 - 25.00%".
                fullWeight = parentKpiCategory.Weight - oldPerfomerWeight;
                assignedWeight = fullWeight - ancestorWeight;
                // When an objective of this category is being edited, its own weight is added back
                // so it does not count against itself. With an objective of weight 10, the example
                // above shows "0 - 35.00%".
                if (ObjectiveId != Guid.Empty)
                {
                    Objective objective = Objective.GetObjective(ObjectiveId);
                    if (periodKpiCategory.KPICategoryID == objective.ObjectiveCategory.Id)
                    {
                        assignedWeight += objective.Weight;
                    }
                }
                remainWeight = "0" + " - " + assignedWeight.ToString("0.00") + "%";
            }
            else
            {
                // Example: a category weight of 40 with 25 used by the performer's objectives
                // leaves 15, shown as "15.00%". It shows "25.00%" if the edited objective, of
                // weight 10, belongs to this category.
                fullWeight = periodKpiCategory.Weight;
                ancestorWeight = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Objective.GetObjectiveWeight(_periodId, periodKpiCategory.KPICategoryID, _performerId);
                assignedWeight = fullWeight - ancestorWeight;
                if (ObjectiveId != Guid.Empty)
                {
                    Objective objective = Objective.GetObjective(ObjectiveId);
                    if (periodKpiCategory.KPICategoryID == objective.ObjectiveCategory.Id)
                    {
                        assignedWeight += objective.Weight;
                    }
                }
                remainWeight = assignedWeight.ToString("0.00") + "%";
            }
            return remainWeight;
        }

    }
}
