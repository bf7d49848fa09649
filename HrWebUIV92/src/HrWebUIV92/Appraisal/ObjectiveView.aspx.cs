/*
 * Shows one appraisal objective read-only, chosen by the "id" query value. On the first request
 * Page_Load loads the objective and keeps its ID, performer, exam type and period in ViewState. It
 * then fills the performer and creator fields in one of two ways. Personal objectives use the
 * employees' positions; organisational-unit objectives go through Init_Page_UnitSolution, which
 * needs PeriodId and _creator to be set earlier in the same call. Finally, the objective's period
 * decides whether the solution name, weight type and essentiality flag come from the archived
 * HistoryPeriod or the live Solution, and those two flags decide how the weight label is written.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// ObjectiveView 的摘要说明。
	/// </summary>
	public class ObjectiveView : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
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
        protected TextBox txtAppraiser;
        protected RadioButtonList rblSendDown;
        protected RadioButtonList rblAppraisal;
        protected Label BeCheckerName;
        protected Label BeCheckerOwnerName;
        protected Literal ltscript;

        #region “被考核人”或者“被考核组织单元”ID
        /// <summary>
        /// “被考核人”或者“被考核组织单元”ID
        /// </summary>
		protected Guid EmployeeID
		{
			// Reading before a value is stored throws an exception with the resource text, so
			// EmployeeID must be set before Init_Page_UnitSolution reads it.
			get
			{
				if (ViewState["EmployeeID"] != null)
				{
					return (Guid)ViewState["EmployeeID"];
				}
                
				else
				{
				    throw new Exception(base.Resources["498021"]);
				}
			}
			set
			{
				ViewState["EmployeeID"] = value;
			}
		}
        #endregion

        #region 考核类型【个人或者组织单元】
        /// <summary>
		/// 考核类型【个人或者组织单元】
		/// </summary>
		protected ExamTypeEnum ExamType
		{   
			get
			{
				// There is no null check: unboxing an absent entry throws NullReferenceException,
				// so the value must be stored before the first read.
				return (ExamTypeEnum)ViewState["ExamType"];
			}
			set
			{
				ViewState["ExamType"] = value;
            }
        }
        #endregion

        #region 目标ID
        /// <summary>
        /// 目标ID
        /// </summary>
        protected Guid ObjectiveID
        {
            get
            {
                // When the query string had no "id", nothing is stored and the getter throws, so
                // Objective.GetObjective fails before any field is filled.
                if (ViewState["ObjectiveID"] != null)
                {
                    return (Guid)ViewState["ObjectiveID"];
                }
                else
                {
                    throw (new Exception(HRResource.GetResource("目标ID不能为空！","009036042786")));
                }
            }
            set
            {
                ViewState["ObjectiveID"] = value;
            }
        }
        #endregion

        #region 目标权重类型
        /// <summary>
        /// 目标权重类型
        /// </summary>
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            get
            {
                // The setter stores the enum and its ToString() gives the member name, so MaxScore
                // reads back as MaxScore; an unset value or any other value reads as Percent.
                if (ViewState["ObjectiveWeightType"] != null && ViewState["ObjectiveWeightType"].ToString() == "MaxScore")
                {
                    return ObjectiveWeightEnum.MaxScore;
                }
                return ObjectiveWeightEnum.Percent;
            }
            set
            {
                ViewState["ObjectiveWeightType"] = value;
            }
        }
        #endregion

        #region 是否启用基本素质
        /// <summary>
        /// 是否启用基本素质
        /// </summary>
        protected bool IsUseEssentiality
        {
            get
            {
                if (ViewState["IsUseEssentiality"] != null)
                    return (bool)ViewState["IsUseEssentiality"];
                // Defaults to false when the value was never stored, for example for a period
                // status that matches neither branch below.
                return false;
            }
            set
            {
                ViewState["IsUseEssentiality"] = value;
            }
        }
        #endregion

        #region 建立人
        /// <summary>
        /// Set only during the first-request branch of Page_Load and not kept in ViewState, so it
        /// is null on postbacks; Init_Page_UnitSolution reads it within the same call.
        /// </summary>
        protected Employee _creator;
        #endregion

        #region PageLoad
        private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ObjectiveView));
            // Runs on every request, so any script literal lasts only for the response that set
            // it.
            ltscript.Text = "";
			if (!IsPostBack)
			{
                // The items are added in the order yes, no, because the selection code below picks
                // index 0 for true and index 1 for false.
                rblSendDown.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565")));
                rblSendDown.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564")));

                rblAppraisal.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565")));
                rblAppraisal.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564")));


				// An empty "id" is skipped in the same way as a missing one, so the ObjectiveID
				// getter then throws.
				if (Request.QueryString["id"]!=null && Request.QueryString["id"]!=string.Empty)
				{
					ObjectiveID = new Guid(Request.QueryString["id"]);
				}
                Objective objective = Objective.GetObjective(ObjectiveID);

                // Stored as text and parsed again with new Guid in Init_Page_UnitSolution, which
                // must run after this line.
                ViewState["PeriodId"] = objective.PeriodID.ToString();
				ExamType = objective.ExamType;

				EmployeeID =objective.performerID;
                Employee performer = objective.Performer;
                Employee Creator = objective.Creator;
                // Saved in the field so that Init_Page_UnitSolution, called further down in this
                // method, can show the creator.
                _creator = Creator;
                Position performerPosition;
                Position creatorPosition;
                Position creatorHigherUpPosition;
                if (ExamType == ExamTypeEnum.Personal)
                {
                    BeCheckerName.Text = HRResource.GetResource("被考核人姓名", "009036042403");
                    BeCheckerOwnerName.Text = HRResource.GetResource("被考核人职位", "009036042644");
                    performerPosition = performer.PrimaryPosition;
                    txtPerformer.Text = performer.Name;
                    txtPerformerPosition.Text = performerPosition.Name;
                    txtCreator.Text = Creator.Name;

                    //建立者上级
                    if (performer.ID != Creator.ID)
                    {
                        creatorPosition = Creator.PrimaryPosition;
                        creatorHigherUpPosition = performerPosition.HigherUp;
                        if (creatorHigherUpPosition != null)
                        {
                            if (creatorPosition.ID == creatorHigherUpPosition.ID)
                            {
                                txtCreatorPosition.Text = creatorHigherUpPosition.Name;//建立人在直接上级职位上
                            }
                            else
                            {
                                txtCreatorPosition.Text = creatorPosition.Name;//建立职位与直接上级负责人职位不同
                            }
                        }
                        else
                            txtCreatorPosition.Text = creatorPosition.Name;

                    }
                    else
                    {
                        // A self-created objective shows the performer's position as the creator's
                        // position.
                        txtCreatorPosition.Text = performerPosition.Name;
                    }
                }
                else
                {
                    BeCheckerName.Text = HRResource.GetResource("被考核组织单元", "009036042663");
                    BeCheckerOwnerName.Text = HRResource.GetResource("被考核组织单元负责人", "009036042664");
                    EmployeeID=objective.performerID;
                    // Called only after PeriodId, EmployeeID and _creator have been set above.
                    Init_Page_UnitSolution();
                }

                // The validity dates are written with the server culture's default DateTime
                // format.
                hdDate.Value = objective.ValidFrom.ToString();
                hdDate1.Value = objective.ValidTo.ToString();
                txtContent.Text = objective.Content;
                txtComment.Text = objective.Comment;
                txtRemark.Text = objective.Remark;
                lbObjectiveCategory.Text = objective.ObjectiveCategory.Name;
                lbCode.Text = objective.Code;
                
                txtAppraiser.Text = objective.Appraiser;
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
                // If no period is found, the solution, period and weight labels stay empty.
                Period currentPeriod = Period.GetPeriod(objective.PeriodID);
                if (currentPeriod != null)
                {
                    #region 考核期间状态为归档
                    // Archived periods read the solution settings saved in HistoryPeriod rather
                    // than the live Solution.
                    if (currentPeriod.Status == PeriodStatus.Filed)
                    {
                        #region 历史期间
                        HistoryPeriod historyPeriod = HistoryPeriod.GetHistoryPeriod(objective.PeriodID);
                        this.ObjectiveWeightType = historyPeriod.ObjectiveWeightType;
                        this.IsUseEssentiality = historyPeriod.IsUseEssentiality;
                        lbSolution.Text = historyPeriod.SolutionName;
                        lbPeriod.Text = HRResource.GetResource("从", "009036039748") + "[" + historyPeriod.ValidFrom.ToShortDateString() + "]" + HRResource.GetResource("至", "009036042866") + "[" + historyPeriod.ValidTo.ToShortDateString() + "]";
                        #endregion
                    }
                    #endregion
                    #region 考核期间状态为正在考核或者待考核
                    else if (currentPeriod.Status == PeriodStatus.Executing || currentPeriod.Status == PeriodStatus.Draft)
                    {
                        #region 当前期间
                        Solution objSolution = currentPeriod.Solution;
                        this.ObjectiveWeightType = objSolution.ObjectiveWeightType;
                        this.IsUseEssentiality = objSolution.IsUseEssentiality;
                        lbSolution.Text = objSolution.Name;
                        lbPeriod.Text = HRResource.GetResource("从", "009036039748") + "[" + currentPeriod.ValidFrom.ToShortDateString() + "]" + HRResource.GetResource("至", "009036042866") + "[" + currentPeriod.ValidTo.ToShortDateString() + "]";
                        #endregion
                    }
                    #endregion
                    // Percent weighting with essentiality enabled shows the essentiality name
                    // instead of a number.
                    if (this.ObjectiveWeightType == ObjectiveWeightEnum.Percent && this.IsUseEssentiality)
                    {
                        lbWeight.Text = objective.EssentialityName;
                    }
                    else
                    {
                        if (this.ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                        {
                            // For example, a weight of 12.5 shows as "12.50%" under Percent and as
                            // "12.50" under MaxScore.
                            lbWeight.Text = objective.Weight.ToString("0.00")+"%";
                        }
                        else
                        {
                            lbWeight.Text = objective.Weight.ToString("0.00");
                        }
                    }
                }

            }
		}
        #endregion

        #region 初始化目标负责人【组织单元】
        /// <summary>
        /// 初始化目标负责人
        /// </summary>
        private void Init_Page_UnitSolution()
        {
            // With an empty ID the performer and creator fields are left blank.
            if (EmployeeID != Guid.Empty)
            {
                //考核负责人
                Guid ManagerUnitID = EmployeeID;
                OrganizationalUnit ouResult = OrganizationalUnit.GetOrganizationalUnit(ManagerUnitID);
                txtPerformer.Text = ouResult.Name;
                // PeriodId must already be in ViewState; new Guid throws on a null or malformed
                // value.
                Guid PeriodID =new Guid(ViewState["PeriodId"].ToString());
                // The principal is looked up for this unit in this period.
                txtPerformerPosition.Text = Objective.GetPrincipalName(PeriodID, ManagerUnitID);

                //创建人
                txtCreator.Text = _creator.Name;
                // Needs _creator from the same Page_Load call; it is null on any other call.
                txtCreatorPosition.Text = _creator.PrimaryPosition.Name;
            }

        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load and sets the close caption before base.OnInit.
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
            this.imgBtnCancel.Text = HRResource.GetResource("关闭","009036039599");
        }
		#endregion
	}
}
