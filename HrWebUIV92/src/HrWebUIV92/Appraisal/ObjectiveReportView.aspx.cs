/*
 * Shows one appraisal objective read-only and lets the user step to the previous or next objective
 * in a list kept in session. On first load Page_Load reads the objective id and its 1-based list
 * position from the query string and saves both in view state. It fills text boxes, labels and two
 * yes/no radio lists, and the performer and creator fields are filled differently for employee
 * objectives and for unit objectives. The prior and next handlers move the position, read the new
 * id from the session DataTable "ObjectiveReportDt", and redirect back to this page, so every
 * record is rendered by a fresh first load.
 */
#region

using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.Appraisal
{
    public class ObjectiveReportView : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnPrior;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnNext;
        protected TextBox txtPerformer;
        protected TextBox txtCreator;
        protected TextBox txtPerformerPosition;
        protected TextBox txtCreatorPosition;
        protected Label lbCode;
        protected Label lbObjectiveCategory;
        protected Label lbWeight;
        protected Label lbSolution;
        protected Label lbPeriod;
        protected HtmlInputHidden hdDate;
        protected HtmlInputHidden hdDate1;
        protected TextBox txtContent;
        protected TextBox txtComment;
        protected TextBox txtRemark;
        protected RadioButtonList rblSendDown;
        protected RadioButtonList rblAppraisal;
        protected LinkButton lbPrior;
        protected LinkButton lbNext;
        protected Literal ltscript;

        /// <summary>
        /// 1-based position of the shown objective in the session table, or 0 when unset; the prior
        /// and next handlers read row Number - 1.
        /// </summary>
        protected int Number
        {
            get
            {
                if (ViewState["Number"] != null)
                {
                    return (int)ViewState["Number"];
                }
                return 0;
            }
            set
            {
                ViewState["Number"] = value;
            }
        }
        //目标ID
        protected Guid ObjectiveID
        {
            // Throws when unset, so a first load without an "id" query value fails at the
            // Objective.GetObjective call.
            get
            {
                if (ViewState["ObjectiveID"] != null)
                {
                    return (Guid)ViewState["ObjectiveID"];
                }
                throw new Exception("目标ID不能为空！");
            }
            set
            {
                ViewState["ObjectiveID"] = value;
            }
        }
        /// <summary>
        /// Anything but a stored MaxScore, including an unset value, reads as Weight, so periods
        /// that never set it show weights as percentages.
        /// </summary>
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            get
            {
                if (ViewState["ObjectiveWeightType"] != null
                     && ViewState["ObjectiveWeightType"].ToString() == ObjectiveWeightEnum.MaxScore.ToString())
                {
                    return ObjectiveWeightEnum.MaxScore;
                }
                return ObjectiveWeightEnum.Weight;
            }
            set
            {
                ViewState["ObjectiveWeightType"] = value;
            }
        }
        /// <summary>
        /// An unset value reads as false.
        /// </summary>
        protected bool IsUseEssentiality
        {
            get
            {
                return (ViewState["IsUseEssentiality"] != null && (bool)ViewState["IsUseEssentiality"]);
            }
            set
            {
                ViewState["IsUseEssentiality"] = value;
            }
        }
        //是否为员工考核类型
        protected bool IsEmpExamType
        {
            // Unboxing a missing entry throws, so this must be set before it is read; Page_Load
            // sets it right after loading the objective.
            get
            {
                return (bool)ViewState["IsEmpExamType"];
            }
            set
            {
                ViewState["IsEmpExamType"] = value;
            }
        }

        #region 事件

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ObjectiveReportView));
            // Literal text is kept across postbacks, so it is cleared on each request to keep an
            // earlier alert from running again.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Index 0 must stay "yes" and index 1 "no", because the selection code below picks
                // items by index.
                rblAppraisal.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565")));
                rblAppraisal.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564")));

                rblSendDown.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565")));
                rblSendDown.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564")));

                // Number is only taken together with the id; a missing "number" converts to 0,
                // which makes the first prior click report the first record.
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
                {
                    ObjectiveID = new Guid(Request.QueryString["id"]);
                    Number = Convert.ToInt32(Request.QueryString["number"]);
                }
                Objective objective = Objective.GetObjective(ObjectiveID);
                //员工类型
                if (objective != null && objective.ExamType == ExamTypeEnum.Employee)
                {
                    IsEmpExamType = true;
                }
                else
                {
                    IsEmpExamType = false;
                }
                // A deleted or unknown objective produces a client alert that closes the window,
                // and no field is filled.
                if (objective == null)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("", "009036042872") + "');" +
                                 "window.close();";
                    return;
                }
                else
                {
                    // Employee objective: the performer is a person, shown with the name of their
                    // primary position.
                    if (IsEmpExamType)
                    {
                        Employee performer = objective.Performer;
                        Position performerPosition = performer.PrimaryPosition;
                        txtPerformer.Text = performer.Name;
                        txtPerformerPosition.Text = performerPosition.Name;

                        Employee creator = objective.Creator;
                        txtCreator.Text = creator.Name;
                        // When someone else created the objective, the creator's position is
                        // shown, using the performer's higher-up position when the creator holds
                        // it; a self-created objective shows the performer's position.
                        if (performer.ID != creator.ID)
                        {
                            Position creatorPosition = creator.PrimaryPosition;
                            Position performerManager = performerPosition.HigherUp;
                            if (performerManager != null)
                            {
                                if (creatorPosition.ID == performerManager.ID)
                                {
                                    txtCreatorPosition.Text = performerManager.Name;
                                }
                                else
                                {
                                    txtCreatorPosition.Text = creatorPosition.Name;
                                }
                            }
                            else
                            {
                                txtCreatorPosition.Text = creatorPosition.Name;
                            }
                        }
                        else
                        {
                            txtCreatorPosition.Text = performerPosition.Name;
                        }
                    }
                    else
                    {
                        //--单位
                        OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(objective.performerID);
                        // Unit objective: the performer id is an organizational unit, and the
                        // performer position box shows the unit's manager names instead of a
                        // position.
                        txtPerformer.Text = org.Name;
                        Period period = Period.GetPeriod(objective.PeriodID);
                        // Before the appraisal ends, managers come from the period's solution.
                        // Afterwards they come from the stored appraisal result, and the box stays
                        // empty when there is no result or its manager id is empty.
                        if (period.Status != PeriodStatus.ApprisalEnd)
                        {
                            Solution solution = period.Solution;
                            txtPerformerPosition.Text = Solution.GetUnitManagerNames(solution.Id, objective.performerID);
                        }
                        else
                        {
                            AppraisalResultManage result = AppraisalResultManage.GetAppraisalResultManage(period.Id, objective.performerID);
                            if (result!=null)
                            {
                                Guid unitManager = result.UnitManagerId;
                                if ( Guid.Empty!=unitManager)
                                {
                                    txtPerformerPosition.Text = Employee.GetEmployee(unitManager).Name;
                                }
                            }
                        }

                        Employee creator = objective.Creator;
                        txtCreator.Text = creator.Name;
                        // For units the creator is always shown with their own primary position.
                        txtCreatorPosition.Text = creator.PrimaryPosition.Name;
                    }
                    hdDate.Value = objective.ValidFrom.ToString();
                    hdDate1.Value = objective.ValidTo.ToString();
                    txtContent.Text = objective.Content;
                    txtComment.Text = objective.Comment;
                    txtRemark.Text = objective.Remark;
                    lbObjectiveCategory.Text = objective.ObjectiveCategory.Name;
                    lbCode.Text = objective.Code;
                    // Selections are cleared first so that exactly one item ends up selected.
                    rblSendDown.ClearSelection();
                    if (objective.IsSendDown)
                    {
                        rblSendDown.Items[0].Selected = true;
                    }
                    else
                    {
                        rblSendDown.Items[1].Selected = true;
                    }
                    rblAppraisal.ClearSelection();
                    if (objective.IsAppraisal)
                    {
                        rblAppraisal.Items[0].Selected = true;
                    }
                    else
                    {
                        rblAppraisal.Items[1].Selected = true;
                    }

                    Period period1 = Period.GetPeriod(objective.PeriodID);
                    if (period1 != null)
                    {
                        // An ended period takes weight settings and names from its HistoryPeriod
                        // snapshot, while a performing or dispatching period takes them from its
                        // live solution. Any other status leaves the solution and period labels
                        // empty, and the weight uses the view state defaults (Weight, no
                        // essentiality).
                        if (period1.Status == PeriodStatus.ApprisalEnd)
                        {
                            HistoryPeriod historyPeriod = HistoryPeriod.GetHistoryPeriod(objective.PeriodID);
                            ObjectiveWeightType = historyPeriod.ObjectiveWeightType;
                            IsUseEssentiality = historyPeriod.IsUseEssentiality;
                            lbSolution.Text = historyPeriod.SolutionName;
                            lbPeriod.Text = HRResource.GetResource("从", "009036039748") + "[" + historyPeriod.ValidFrom.ToShortDateString() + "]"
                                            + HRResource.GetResource("至", "009036042866") + "[" + historyPeriod.ValidTo.ToShortDateString() + "]";
                        }
                        else if (period1.Status == PeriodStatus.Performing || period1.Status == PeriodStatus.Dispartching)
                        {
                            Solution solution = period1.Solution;
                            ObjectiveWeightType = solution.ObjectiveWeightType;
                            IsUseEssentiality = solution.IsUseEssentiality;
                            lbSolution.Text = solution.Name;
                            lbPeriod.Text = HRResource.GetResource("从", "009036039748") + "[" + period1.ValidFrom.ToShortDateString() + "]"
                                            + HRResource.GetResource("至", "009036042866") + "[" + period1.ValidTo.ToShortDateString() + "]";
                        }
                        //权重类型为权重的
                        if (ObjectiveWeightType ==ObjectiveWeightEnum.Weight && IsUseEssentiality)
                        {
                            // With essentiality in use, the essentiality name replaces the numeric
                            // weight.
                            lbWeight.Text = objective.EssentialityName;
                        }
                        else if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                        {
                            // A percentage weight, for example 12.5, is shown as "12.50%".
                            lbWeight.Text = (objective.Weight).ToString("0.00") + "%";
                        }
                            //权重类型为满分值的 
                        else
                        {
                            // A max-score weight, for example 20, is shown as "20.00" with no
                            // percent sign.
                            lbWeight.Text = (objective.Weight).ToString("0.00");
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and click handlers are attached
        /// before the page raises those events.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            #region 注册事件

            Load += Page_Load;
            lbPrior.Click += lbPrior_Click;
            lbNext.Click += lbNext_Click;

            #endregion

            #region 多语言

            imgBtnCancel.Text = HRResource.GetResource("关闭", "009036039599");
            imgBtnPrior.Text = HRResource.GetResource("上一条", "009036042874");
            imgBtnNext.Text = HRResource.GetResource("下一条", "009036042875");

            #endregion
        }

        /// <summary>
        /// Steps back one record. For example, Number 3 becomes 2 and row index 1 is read. At
        /// Number 1 the value drops to 0, an alert is shown and the number is restored to 1.
        /// </summary>
        private void lbPrior_Click(object sender, EventArgs e)
        {
            Number -= 1;
            if (Number < 1)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("已经是第一条记录了", "009036042869") + "');";
                Number += 1;
                return;
            }
            // The session table is expected to hold the listed objectives in display order, each
            // with an "id" column.
            var dt = (DataTable)Session["ObjectiveReportDt"];
            ObjectiveID = new Guid(dt.Rows[Number - 1]["id"].ToString());
            Objective objective = Objective.GetObjective(ObjectiveID);
            // A row whose objective was deleted since the list was built closes the window after
            // an alert; ObjectiveID has already been moved to that row.
            if (objective == null)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("该条记录已被删除，请重新过滤查询！", "009036042870") + "');" +
                             "window.close();";
                return;
            }
            // Redirecting instead of re-rendering in place makes Page_Load fill every field from
            // scratch for the new id and number.
            Response.Redirect("ObjectiveReportView.aspx?id=" + ObjectiveID + "&number=" + Number);
        }

        /// <summary>
        /// Steps forward one record. For example, with 5 rows Number 4 becomes 5 and row index 4 is
        /// read, while Number 5 becomes 6, exceeds the count, shows an alert and is restored to 5.
        /// </summary>
        private void lbNext_Click(object sender, EventArgs e)
        {
            var dt = (DataTable)Session["ObjectiveReportDt"];
            int count = dt.Rows.Count;
            Number += 1;
            if (Number > count)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("已经是最后一条记录了", "009036042871") + "');";
                Number -= 1;
                return;
            }
            // Row index is Number - 1 because Number counts from 1.
            ObjectiveID = new Guid(dt.Rows[Number - 1]["id"].ToString());
            Objective objective = Objective.GetObjective(ObjectiveID);
            if (objective == null)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("该条记录已被删除，请重新过滤查询！", "009036042870") + "');" +
                             "window.close();";
                return;
            }
            // The new position travels in the query string because the redirect starts a new page
            // with empty view state.
            Response.Redirect("ObjectiveReportView.aspx?id=" + ObjectiveID+"&number="+Number);
        }

    }
}
