/*
 * Edits one existing appraisal objective in a dialog: the first GET loads the objective, refuses
 * the edit with an alert-and-close script when a business rule forbids it, and otherwise fills the
 * form and sets ViewState["CanEdit"]. Facts needed again on postback (performer, solution, weight
 * mode, category mode, essentiality, objective id) are kept in ViewState-backed properties,
 * because every postback gets a new page instance. The lbSure postback validates dates and weights
 * against the selected period and solution, calls Objective.Update or UpdateObjectiveEssentiality,
 * writes an audit entry, and writes a script that sets m_dictReturn and closes the window. All
 * feedback reaches the browser through ltscript, which is cleared at the start of every request.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Maintenence;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.Appraisal
{
    public class ObjectiveModify : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtCategory;
        protected System.Web.UI.WebControls.DropDownList ddlPeriod;
        protected System.Web.UI.WebControls.DropDownList ddlSolution;
        protected System.Web.UI.WebControls.TextBox txtPercent;
        protected System.Web.UI.WebControls.TextBox txtPerformer;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.TextBox txtCreator;
        protected System.Web.UI.WebControls.TextBox txtPerformerPosition;
        protected System.Web.UI.WebControls.TextBox txtCreatorPosition;
        protected System.Web.UI.WebControls.TextBox txtLeftWeight;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.TextBox txtSendDownWeight;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtAppraiser;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCreateID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSendDown;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSelf;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCategoryId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFlagValue;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEssentialityId;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Image imgSelectType;
        protected System.Web.UI.WebControls.Label BeCheckerName;
        protected System.Web.UI.WebControls.Label BeCheckerOwnerName;
        protected System.Web.UI.WebControls.Panel pnlUnitSelect;
        protected System.Web.UI.WebControls.Panel pnlEmpSelect;
        /// <summary>
        /// Plain field, not ViewState; it is set only in lbSure_Click from ddlPeriod, so it holds a
        /// real value only during that postback, and CheckWeightNew relies on it being set first.
        /// </summary>
        protected Guid PeriodID;

        /// <summary>
        /// String mirror of IsUseKPICategory ("1" or "0"), set together with it in Page_Load; "0"
        /// until a solution enables category mode.
        /// </summary>
        protected string IsUseKPICategoryFlag
        {
            get
            {
                if (ViewState["IsUseKPICategoryFlag"] != null)
                {
                    return System.Convert.ToString(ViewState["IsUseKPICategoryFlag"]);
                }
                else
                {
                    return "0";
                }
            }
            set
            {
                ViewState["IsUseKPICategoryFlag"] = value;
            }
        }
        //存储目标类型
        protected ExamTypeEnum ExamType
        {
            // Defaults to Personal when nothing is stored, so the personal branches run unless
            // Page_Load has set another type.
            get
            {
                if (ViewState["ExamType"] != null)
                {
                    return (ExamTypeEnum)ViewState["ExamType"];
                }
                else
                {
                    return ExamTypeEnum.Personal;
                }
            }
            set
            {
                ViewState["ExamType"] = value;
            }
        }

        /// <summary>
        /// Code of the parent unit of the organizational unit under appraisal; only
        /// Init_Page_UnitSolution sets it, so it stays empty for personal objectives.
        /// </summary>
        protected string UpUnitCode
        {
            get
            {
                if (ViewState["UpUnitCode"] != null)
                {
                    return (string)ViewState["UpUnitCode"];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["UpUnitCode"] = value;
            }
        }
        //存储被考核人ID
        protected string PerformerID
        {
            // String form of EmployeeID, set in Page_Load right after EmployeeID; empty until
            // then.
            get
            {
                if (ViewState["PerformerID"] != null)
                {
                    return (string)ViewState["PerformerID"];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["PerformerID"] = value;
            }
        }
        //维护范围
        protected string RangesCode
        {
            // Permission code string returned by WebUtils.GetPermissionCodeString in GetRanges;
            // empty until GetRanges has run.
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// Holds the employee id for personal objectives and the organizational unit id for unit
        /// objectives (see Page_Load); every weight sum and category lookup filters objectives by
        /// it.
        /// </summary>
        protected Guid EmployeeID
        {
            get
            {
                if (ViewState["EmployeeID"] != null)
                {
                    return (Guid)ViewState["EmployeeID"];
                }
                else
                {
                    return Guid.Empty;
                }

            }
            set
            {
                ViewState["EmployeeID"] = value;
            }
        }
        // 是否启用指标类别   
        protected bool IsUseKPICategory
        {
            get
            {
                // False when the key is missing, so category-based weight checks stay off until
                // Page_Load finds a solution in NoFileDirect or FileToDirect mode.
                return ViewState["IsUseKPICategory"] != null && Convert.ToBoolean(ViewState["IsUseKPICategory"]);
            }
            set
            {
                ViewState["IsUseKPICategory"] = value;
            }
        }
        // 员工职位ID  
        protected Guid PositionID
        {
            // Primary position of the performer, filled only on the personal branch of Page_Load.
            get
            {
                if (ViewState["PositionID"] != null)
                {
                    return (Guid)ViewState["PositionID"];
                }
                else
                {
                    return Guid.Empty;
                }

            }
            set
            {
                ViewState["PositionID"] = value;
            }
        }

        // 修改目标的ID    
        protected Guid ObjectiveID
        {
            // Set from the "id" query string on first load; if the query string has no id, it
            // stays Guid.Empty and that is what GetObjective receives.
            get
            {
                if (ViewState["ObjectiveID"] != null)
                {
                    return (Guid)ViewState["ObjectiveID"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["ObjectiveID"] = value;
            }
        }
        //  考核方案中设置的总权重  
        protected string MaxWeight
        {
            // Kept as a string and parsed with decimal.Parse in lbSure_Click; Init_DDLPeriod
            // stores "100" for percent weights or the solution's MaxScore for score weights, and
            // "100" is also the fallback.
            get
            {
                if (ViewState["MaxWeight"] != null)
                {
                    return ViewState["MaxWeight"].ToString();
                }
                else
                {
                    return "100";
                }
            }
            set
            {
                ViewState["MaxWeight"] = value;
            }
        }

        /// <summary>
        /// Set by Init_DDLPeriod from the selected ddlSolution item; Page_Load treats Guid.Empty as
        /// "no active solution" and closes the dialog.
        /// </summary>
        protected Guid SolutionID
        {
            get
            {
                if (ViewState["SolutionID"] != null)
                {
                    return (Guid)ViewState["SolutionID"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["SolutionID"] = value;
            }
        }
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            // The enum is stored as-is and read back by comparing its string form with "MaxScore";
            // any other stored value, or none, yields Percent.
            get
            {
                if (ViewState["ObjectiveWeightType"] != null)
                {
                    if (ViewState["ObjectiveWeightType"].ToString() == "MaxScore")
                        return ObjectiveWeightEnum.MaxScore;
                }
                return ObjectiveWeightEnum.Percent;
            }
            set
            {
                ViewState["ObjectiveWeightType"] = value;
            }
        }

        /// <summary>
        /// Copied from the solution in Init_DDLPeriod; when true with Percent weights, the weight
        /// box shows an essentiality name instead of a number and no numeric weight is validated or
        /// saved.
        /// </summary>
        protected bool IsUseEssentiality
        {
            get
            {
                if (ViewState["IsUseEssentiality"] != null)
                {
                    return (bool)ViewState["IsUseEssentiality"];
                }
                return false;
            }
            set
            {
                ViewState["IsUseEssentiality"] = value;
            }
        }

        /// <summary>
        /// Essentiality group of the current solution, copied from it in Init_DDLPeriod whenever
        /// the period list is rebuilt.
        /// </summary>
        protected Guid EssentialityGroupId
        {
            get
            {
                if (ViewState["EssentialityGroupId"] != null)
                {
                    return (Guid)ViewState["EssentialityGroupId"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["EssentialityGroupId"] = value;
            }
        }
        protected bool IsAllowWeightOver
        {
            get
            {
                // Stored under the key "WeightOver"; true only when the solution's WeightOver
                // equals 1, and then CheckWeightNew is skipped in category mode.
                return ViewState["WeightOver"] != null && Convert.ToBoolean(ViewState["WeightOver"]);
            }
            set
            {
                ViewState["WeightOver"] = value;
            }
        }
        #region Private

        #region Method

        private void Page_Load(object sender, EventArgs e)
        {
            // Resources are prepared before any control text is filled from HRResource below.
            base.PrepareResources(typeof(ObjectiveModify));
            // Cleared every request so an alert or close script from an earlier postback is not
            // emitted again.
            ltscript.Text = "";
            // All loading and permission checks run only on the first GET; postbacks rely on the
            // ViewState values and control state set here.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null && Request.QueryString["id"] != String.Empty)
                {
                    ObjectiveID = new Guid(Request.QueryString["id"]);
                }

                Objective obj = Objective.GetObjective(ObjectiveID);

                // The period id goes into ViewState before Init_Page_UnitSolution, which reads it
                // back from ViewState["PeriodId"].
                ViewState["PeriodId"] = obj.PeriodID.ToString();

                ExamType = obj.ExamType;
                // ExamType must be assigned first, because GetRanges chooses its function id from
                // it.
                GetRanges();
                if (ExamType == ExamTypeEnum.Personal)
                {
                    BeCheckerName.Text =  Kingdee.ERP.HRMS.Common.HRResource.GetResource("被考核人姓名", "009036042403");
                    BeCheckerOwnerName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("被考核人职位", "009036042644");
                    pnlEmpSelect.Visible = true;
                }
                else
                {
                    BeCheckerName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("被考核组织单元", "009036042663");
                    BeCheckerOwnerName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("被考核组织单元负责人", "009036042664");
                    pnlEmpSelect.Visible = false;
                }
                if (obj.IsRefSolution)
                {
                    // Each refusal writes a script that alerts, sets m_dictReturn to null and
                    // closes the window, then returns before CanEdit is set, so a later lbSure
                    // postback does nothing.
                    ltscript.Text = "alert('" +  Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，该指标由考核方案统一下达，不可以修改！", "009036042804") + "');m_dictReturn=null;window.close();";
                    return;
                }
                if (obj.IsAppraisal)
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 对不起，该目标已经考核过,或者正在考核，不可以修改！", "009036042787") + "');m_dictReturn=null;window.close();";
                    return;
                }

                // The objective's period must still be Started; any other status ends the edit.
                if (Period.GetPeriod(obj.PeriodID).Status != PeriodStatus.Started)
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 对不起，该目标所在考核周期正在考核，或者考核完成，不可以修改！ ", "009036042788") + "');m_dictReturn=null;window.close();";
                    return;
                }


                //判断无权修改范围
                if (obj.DutyID != Guid.Empty)
                {
                    // hdFlagValue and hdRefID carry the objective's single reference (duty first,
                    // then KPI, then competency) to lbSure_Click, whose switch turns them back
                    // into the matching id; the flag strings must match the case labels there
                    // exactly.
                    hdFlagValue.Value = "refduty";
                    hdRefID.Value = obj.DutyID.ToString();
                }
                else if (obj.KPIID != Guid.Empty)
                {
                    hdFlagValue.Value = "refkpi";
                    hdRefID.Value = obj.KPIID.ToString();
                }
                else if (obj.CompetencyID != Guid.Empty)
                {
                    hdFlagValue.Value = "refcompetence";
                    hdRefID.Value = obj.CompetencyID.ToString();
                }

                //长对长引用指标不可修改
                if (obj.RefObjID != Guid.Empty)
                {
                    // A referenced objective replaces any earlier flag and makes the content
                    // read-only; "refojb" is spelled the same way as the case label in
                    // lbSure_Click.
                    hdFlagValue.Value = "refojb";
                    hdRefID.Value = obj.RefObjID.ToString();
                    txtContent.ReadOnly = true;
                }

                if (obj.IsRefSolution)
                {
                    imgSelectType.Visible = false;
                    txtPercent.ReadOnly = true;
                    hdFlagValue.Value = "refsolution";
                }
                // The user cannot change solution or period here; the lists are still filled so
                // Init_DDLPeriod and lbSure_Click can read their selected values.
                ddlSolution.Enabled = false;
                ddlPeriod.Enabled = false;
                Employee performer = obj.Performer;
                Employee current = WebUtils.CurrentEmployee;
                Position position;
                Employee creator = obj.Creator;
                Position creatorPosition;
                Position higher;

                //指标为组织单元时，另外一种处理
                if (ExamType == ExamTypeEnum.Personal)
                {
                    // Personal branch: the performer's primary position supplies the position text
                    // and PositionID, while hdCreateID receives the current user's id, not the
                    // stored creator's.
                    position = performer.PrimaryPosition;
                    EmployeeID = performer.ID;
                    PerformerID = EmployeeID.ToString();
                    txtPerformer.Text = performer.Name;
                    txtPerformerPosition.Text = position.Name;
                    PositionID = performer.PrimaryPosition.ID;
                    txtCreator.Text = obj.Creator.Name;
                    hdCreateID.Value = current.ID.ToString();

                    if (performer.ID != creator.ID)
                    {
                        // When someone other than the performer created the objective, the
                        // creator's position name is shown; the higher-up's name is used when the
                        // creator's position is the performer's higher-up, and otherwise the
                        // creator's own position name.
                        creatorPosition = creator.PrimaryPosition;
                        higher = position.HigherUp;
                        if (higher != null)
                        {
                            if (creatorPosition.ID == higher.ID)
                            {
                                txtCreatorPosition.Text = higher.Name;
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
                        txtCreatorPosition.Text = position.Name;
                    }

                    // Marks the dialog as self-editing only when both ids are non-empty and equal,
                    // so an unresolved current employee never counts as the performer.
                    if (performer.ID != Guid.Empty && current.ID != Guid.Empty && performer.ID == current.ID)
                    {
                        hdIsSelf.Value = "true";
                    }
                }
                else
                {
                    // Unit branch: performerID holds the unit id, so EmployeeID becomes that unit
                    // id before Init_Page_UnitSolution looks the unit up.
                    EmployeeID = obj.performerID;
                    Init_Page_UnitSolution();
                    PerformerID = EmployeeID.ToString();
                }
                // Order matters: Init_DDLPeriod reads ddlSolution.SelectedValue, which
                // Init_DDLSolution must fill and select first, and Init_DDLPeriod sets the
                // SolutionID tested just below.
                Init_DDLSolution();
                Init_DDLPeriod();

                //有考核方案
                
                if (SolutionID != Guid.Empty)
                {
                    Solution sol = Solution.GetSolution(SolutionID);

                    // 判断该职位使用的考核方案   
                    if (sol.KPICategoryAndSendType == TypeAndSendEnum.LowerLevelSelect)
                    {
                        // LowerLevelSelect closes the dialog; NoFileDirect and FileToDirect turn
                        // on category mode; any other mode turns it off.
                        ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，该周期的指标由考核方案统一下达，本人不可以修改目标！", "009036042802") + "');m_dictReturn=null;window.close();";
                        return;
                    }
                    else if (sol.KPICategoryAndSendType == TypeAndSendEnum.NoFileDirect ||
                        sol.KPICategoryAndSendType == TypeAndSendEnum.FileToDirect)
                    {
                        IsUseKPICategory = true;
                        IsUseKPICategoryFlag = "1";
                    }
                    else
                    {
                        IsUseKPICategory = false;
                        IsUseKPICategoryFlag = "0";
                    }

                    ObjectiveWeightType = sol.ObjectiveWeightType;
                    // WeightOver is compared with 1; any other value keeps the per-category weight
                    // limit active.
                    IsAllowWeightOver = sol.WeightOver == 1;

                    //被考核人员指标
                    if (ExamType == ExamTypeEnum.Personal)
                    {
                        //覆盖方式下只有上级能修改指标
                        if (sol.ObjectiveCreateMode == ObjectiveCreateMode.CoverMode && performer.ID == current.ID)
                        {
                            // In cover mode the performer may not edit their own objective; only
                            // when the current user is someone else does the edit continue.
                            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 对不起，只有直接上级或者指定人可以修改目标，本人不可以修改目标！ ", "009036042789") + "');m_dictReturn=null;window.close();";
                            return;
                        }
                    }
                    //被考核人员为组织单元
                    else
                    {
                        Guid principal = Objective.GetPrincipalId(ObjectiveID);
                        Guid empUnitId = EmployeeID;
                        // isAssign tells whether the current user is an assigned sender for this
                        // unit and solution; it exempts the unit's principal from both refusals
                        // below.
                        bool isAssign = Objective.IsAssignSender(empUnitId.ToString(), SolutionID.ToString(), (current as Employee).ID.ToString());
                        //覆盖方式下只有上级能修改指标
                        if (sol.ObjectiveCreateMode == ObjectiveCreateMode.CoverMode && principal == current.ID && !isAssign)
                        {
                            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，只有上级可以修改目标，组织单元负责人不可以修改目标！", "009036042803") + "');m_dictReturn=null;window.close();";
                            return;
                        }

                        // An objective already sent down cannot be changed by the unit's principal
                        // unless they are an assigned sender.
                        if (obj.IsSendDown && principal == current.ID && !isAssign)
                        {
                            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，目标已经下达，只有直接上级或者指定人才能修改目标！", "009036042805") + "');m_dictReturn=null;window.close();";
                            return;
                        }
                    }




                }
                else
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该职位当前没有在任何活动的考核方案中，不可以建立目标！ ", "009036042610") + "');m_dictReturn=null;window.close();";
                    return;
                }

                if (obj.IsSendDown)
                {
                    // Stored as the literal "true" or "false"; lbSure_Click treats only "true" as
                    // sent down.
                    hdSendDown.Value = "true";
                }
                else
                {
                    hdSendDown.Value = "false";
                }

                txtLeftWeight.Text = "";
                // CaculateLeftWeight writes the period's own bounds into hdDate and hdDate1, so
                // the objective's dates must be written after it; the reverse order would show the
                // period dates instead.
                CaculateLeftWeight();
                hdDate.Value = obj.ValidFrom.ToString();
                hdDate1.Value = obj.ValidTo.ToString();

                // With percent weights and essentiality, the weight box shows the essentiality
                // name and its id goes to hdEssentialityId; otherwise the numeric weight is shown
                // with two decimals, e.g. 12.5 becomes "12.50".
                if (ObjectiveWeightType == ObjectiveWeightEnum.Percent && IsUseEssentiality)
                {
                    txtPercent.Text = obj.EssentialityName;
                    hdEssentialityId.Value = obj.EssentialityId.ToString();
                }
                else
                {
                    txtPercent.Text = obj.Weight.ToString("0.00");
                }
                txtContent.Text = obj.Content;
                txtComment.Text = obj.Comment;
                txtRemark.Text = obj.Remark;

                txtCode.MaxLength = 200;
                txtCode.Text = obj.Code;

                txtAppraiser.Text = obj.Appraiser;

                Guid objCategoryId = obj.ObjectiveCategoryID;
                // In category mode hdCategoryId holds the period-level category id found through
                // the period's category group for this performer, which lbSure_Click maps back
                // with GetPeriodKPICategory and CheckWeightNew uses directly; otherwise it holds
                // the KPI category id itself.
                if (IsUseKPICategory)
                {
                    Guid periodKpiGpId = PeriodKPICategoryGroup.GetGroupId(obj.PeriodID, obj.performerID);
                    Guid periodKPICateId = PeriodKPICategory.GetId(periodKpiGpId,
                        obj.ObjectiveCategoryID);
                    hdCategoryId.Value = periodKPICateId.ToString();

                    this.txtCategory.Text = KPICategory.GetKPICategory(obj.ObjectiveCategoryID).FullName;
                }
                else
                {
                    hdCategoryId.Value = objCategoryId.ToString();
                    this.txtCategory.Text = KPICategory.GetKPICategory(objCategoryId).Name;
                }
                // Set only after every refusal check has passed; lbSure_Click ignores the postback
                // when it is missing.
                ViewState["CanEdit"] = true;
            }

        }

        private void Init_Page_UnitSolution()
        {
            // Reads EmployeeID as an organizational unit id; fills the performer box with the unit
            // name and the position box with the unit's principal for the period stored in
            // ViewState["PeriodId"].
            Guid empUnitId = EmployeeID;
            OrganizationalUnit empUnit = OrganizationalUnit.GetOrganizationalUnit(empUnitId);
            OrganizationalUnit super = empUnit.HigherUp;
            UpUnitCode = super.Code;
            txtPerformer.Text = empUnit.Name;


            Guid periodId = new Guid(ViewState["PeriodId"].ToString());
            txtPerformerPosition.Text = Objective.GetPrincipalName(periodId, empUnitId);

            // Creator fields show the current user here, not the objective's stored creator.
            Employee emp = SetCreatorInfor();
            txtCreatorPosition.Text = emp.PrimaryPosition.Name;
            Guid principalId = Objective.GetPrincipalId(ObjectiveID);
            // hdIsSelf becomes "true" only when the current user is the unit's principal and not
            // an assigned sender for the unit and SolutionID.
            if (principalId == emp.ID)
            {
                bool isAssign = Objective.IsAssignSender(empUnitId.ToString(), SolutionID.ToString(), (emp as Employee).ID.ToString());
                if (!isAssign)
                {
                    this.hdIsSelf.Value = "true";
                }
            }
        }
        private Employee SetCreatorInfor()
        {
            // Shows the current employee as creator, stores their id in hdCreateID, and returns
            // that employee for the caller.
            Employee current = WebUtils.CurrentEmployee;
            txtCreator.Text = current.Name;
            hdCreateID.Value = current.ID.ToString();
            return current;
        }
        // 加载考核方案   
        private void Init_DDLSolution()
        {
            // Rebuilds the solution list from scratch and selects the item whose id equals the
            // solution of the objective's period.
            ddlSolution.Items.Clear();
            Objective obj = Objective.GetObjective(ObjectiveID);
            System.Collections.ArrayList objSoluList = new System.Collections.ArrayList();
            if (ExamType == ExamTypeEnum.Personal)
            {
                // Personal objectives offer only one solution: the one attached to the objective's
                // period, despite the variable name periodId.
                Guid periodId = Period.GetPeriod(obj.PeriodID).Solution.Id;
                Solution s = Solution.GetSolution(periodId);
                objSoluList.Add(s);
            }
            else
            {
                //更改为当前职位所应用的考核方案
                Guid empUnitId = EmployeeID;
                // Unit objectives list the solutions returned for this unit and the current
                // employee; a null result leaves the list empty.
                objSoluList = Objective.GetSolutionByUnitID(empUnitId.ToString(), WebUtils.CurrentEmployee.ID.ToString());
            }
            if (objSoluList == null)
            {
                return;
            }

            foreach (Solution solution in objSoluList)
            {
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(solution.Name, solution.Id.ToString());
                // Period.GetPeriod is called again for each listed solution to get the id to
                // select.
                if (solution.Id == Period.GetPeriod(obj.PeriodID).Solution.Id)
                {
                    item.Selected = true;
                }
                ddlSolution.Items.Add(item);
            }
        }

        // 初始化考核周期   
        private void Init_DDLPeriod()
        {
            // Lists only Started periods of the selected solution and preselects the objective's
            // own period; then copies the solution's weight settings into ViewState.
            Objective obj = Objective.GetObjective(ObjectiveID);
            ddlPeriod.Items.Clear();
            // Needs a selected solution, since the Guid is built from ddlSolution.SelectedValue.
            Solution sol = Solution.GetSolution(new Guid(ddlSolution.SelectedValue));
            // SolutionID always follows the selected solution, so a solution change on postback
            // also updates every weight setting below.
            SolutionID = sol.Id;
            ArrayList objPeriodList = sol.Periods;
            foreach (Period period in objPeriodList)
            {
                if (period.Status == PeriodStatus.Started)
                {

                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(period.Name, period.Id.ToString());
                    if (period.Id == obj.PeriodID)
                    {
                        item.Selected = true;
                    }
                    ddlPeriod.Items.Add(item);
                }
            }


            // 判断目标权重是否可以修改
            ObjectiveWeightType = sol.ObjectiveWeightType;
            IsUseEssentiality = sol.IsUseEssentiality;
            if (IsUseEssentiality)
            {
                // With essentiality on, the weight box is read-only because the value is an
                // essentiality, not a typed number.
                txtPercent.ReadOnly = true;
            }
            else
            {
                txtPercent.ReadOnly = false;
            }

            EssentialityGroupId = sol.EssentialityGroupId;
            if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
            {
                // Percent weights cap at 100; score weights cap at the solution's MaxScore, e.g. a
                // MaxScore of 120 gives MaxWeight "120".
                MaxWeight = "100";
            }
            else
            {
                MaxWeight = sol.MaxScore.ToString();
            }
        }

        /// <summary>
        /// 获取查看范围
        /// </summary>
        private void GetRanges()
        {

            // Picks a fixed function id per exam type and stores the permission codes WebUtils
            // returns for it in RangesCode.
            Guid funId = Guid.Empty;
            //被考核人指标下达&制定指标
            if (ExamType == ExamTypeEnum.Personal)
            {
                funId = new Guid("CA4E8920-7C72-4219-92E9-AB3FE288B622");
            }
            else
            {
                funId = new Guid("7ddac64b-c671-4d5e-b024-bc438724f305");
            }
            RangesCode = WebUtils.GetPermissionCodeString(funId);
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load and the control handlers before base.OnInit, so
        /// they are in place when the Load and postback events fire.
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
            this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
            this.ddlSolution.SelectedIndexChanged += new System.EventHandler(this.ddlSolution_SelectedIndexChanged);
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        private void lbSure_Click(object sender, EventArgs e)
        {
            // Only a page whose first load passed every check has CanEdit in ViewState; anything
            // else ends here without saving.
            if (ViewState["CanEdit"] == null)
            {
                return;
            }
            string content = txtContent.Text.Trim();
            string comment = txtComment.Text.Trim();
            string remark = txtRemark.Text.Trim();

            DateTime dtValidFrom;
            DateTime dtValidTo;
            Guid objectiveCategoryId = new Guid();
            decimal weight = 0;


            // PeriodID is taken from the disabled period list, which keeps the selection made on
            // first load.
            PeriodID = new Guid(ddlPeriod.SelectedValue);
            Period period = Period.GetPeriod(PeriodID);
            //添加判断条件IsUseEssentiality == false是为了判断之前的权重类型是否启用必要性
            if (!IsUseEssentiality || ObjectiveWeightType != ObjectiveWeightEnum.Percent)
            {
                // A typed weight is read only when it is numeric (no essentiality, or score mode);
                // it is rounded to two decimals with banker's rounding, so "12.345" gives 12.34,
                // and text decimal.Parse cannot read throws.
                if (txtPercent.Text == null || txtPercent.Text == String.Empty)
                {
                    weight = 0;
                }
                else
                {
                    weight = Math.Round(decimal.Parse(txtPercent.Text), 2);
                }
            }

            // An empty hidden date becomes DateTime.MinValue, which then fails the period-start
            // check below.
            if (hdDate.Value != null && hdDate.Value != String.Empty)
            {
                dtValidFrom = DateTime.Parse(hdDate.Value);
            }
            else
            {
                dtValidFrom = DateTime.MinValue;
            }

            if (hdDate1.Value != null && hdDate1.Value != String.Empty)
            {
                dtValidTo = DateTime.Parse(hdDate1.Value);
            }
            else
            {
                dtValidTo = DateTime.MinValue;
            }

            #region 添加检查项,对目标的检查，对权重的检查
            // Three date rules in order: end not before start (by date only), start not before the
            // period start, end not after the period end; e.g. a period of 1 to 31 March rejects a
            // start of 28 February.
            if (DateTime.Compare(dtValidTo.Date, dtValidFrom.Date) < 0)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 目标有效期的截止日期，应该大于开始日期！ ", "009036042614") + "');";
                return;
            }

            DateTime periodStartDate = period.ValidFrom;
            DateTime periodEndDate = period.ValidTo;
            if (DateTime.Compare(periodStartDate, dtValidFrom) > 0)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 目标有效期的开始日期，应该大于等于考核周期的开始日期！ ", "009036042615") + "');";
                return;
            }

            if (DateTime.Compare(periodEndDate, dtValidTo) < 0)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 目标有效期的截止日期，应该小于等于考核周期的截止日期！ ", "009036042616") + "');";
                return;
            }

            if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
            {
                // Percent mode with essentiality skips all weight checks because no numeric weight
                // is saved.
                if (!IsUseEssentiality)
                {
                    if (IsUseKPICategory)
                    {
                        //使用目标类别，判断自身目标类别下面的权重是否超了
                        if (!IsAllowWeightOver) //按自身权重设置
                        {
                            // Category mode checks the weight against the category's remaining
                            // weight only when the solution does not allow exceeding it; when
                            // exceeding is allowed, nothing is checked.
                            if (!CheckWeightNew()) //检查权重
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Room left in the period is MaxWeight minus the weights of this
                        // performer's other objectives in it; e.g. 100 - 70 = 30, so a weight of
                        // 35 is rejected.
                        decimal subtraction = decimal.Parse(MaxWeight) - LeftWeight(period.Id, false);
                        if (weight > subtraction && ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                        {
                            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该目标的权重大于考核周期“", "009036042790") + period.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("”的剩余权重！", "009036042791") + "');";
                            return;
                        }
                    }
                }
            }
            else if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
            {
                // Score mode uses the same room calculation against the solution's MaxScore, e.g.
                // 120 - 90 = 30.
                decimal defValue = decimal.Parse(MaxWeight) - LeftWeight(period.Id, false);
                if (weight > defValue)
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该目标分值大于考核周期“", "009036042792") + period.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("”的剩余分数 ！", "009036042793") + "');";
                    return;
                }
                //如果有子目标，那么要判断新修改的分值是否小于子目标分值之和
                DataTable dt = Objective.GetChildObjectiveList(ObjectiveID);
                // The new score must also cover this objective's child objectives: children of 15
                // and 10 require at least 25, so with 30 room the allowed range is 25 to 30.
                int rowCount = dt.Rows.Count;
                decimal value = 0;
                if (rowCount > 0)
                {
                    for (int i = 0; i < rowCount; i++)
                    {
                        value += decimal.Parse(dt.Rows[i]["Weight"].ToString());
                    }

                    if (weight < value)
                    {
                        ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该目标分值小于其所有子目标的分值之和！", "009036042806") + "');";
                        return;
                    }
                }
            }
            #endregion

            if (IsUseKPICategory)
            {
                // In category mode hdCategoryId holds a period-level category id, which is turned
                // back into the KPI category id stored on the objective.
                objectiveCategoryId = PeriodKPICategory.GetPeriodKPICategory(new Guid(hdCategoryId.Value)).KPICategoryID;
            }
            else
            {
                objectiveCategoryId = new Guid(hdCategoryId.Value);
            }

            bool IsSendDown;
            if (hdSendDown.Value == "true")
            {
                IsSendDown = true;
            }
            else
            {
                IsSendDown = false;
            }
            try
            {
                // The objective is reloaded to capture its sent-down state before the update, so a
                // notification goes out only on a change from not sent to sent.
                Objective objective = Objective.GetObjective(ObjectiveID);
                bool oldIsSendDown = objective.IsSendDown;

                string code = txtCode.Text.Trim();
                Guid ownerId = Guid.Empty;
                Guid objDutyID = Guid.Empty;
                Guid objKPIID = Guid.Empty;
                Guid objCompetenceID = Guid.Empty;
                Guid objRefObjID = Guid.Empty;

                string flagType = String.Empty;
                if (hdFlagValue.Value != null && hdFlagValue.Value != String.Empty)
                {
                    flagType = hdFlagValue.Value;
                }

                // An empty or unknown flag leaves all four reference ids as Guid.Empty.
                switch (flagType)
                {
                    case "refduty":
                        objDutyID = new Guid(hdRefID.Value);
                        break;
                    case "refkpi":
                        objKPIID = new Guid(hdRefID.Value);
                        break;
                    case "refcompetence":
                        objCompetenceID = new Guid(hdRefID.Value);
                        break;
                    case "refojb":
                        objRefObjID = new Guid(hdRefID.Value);
                        break;
                }

                // The current user becomes the owner only when the objective is marked as sent
                // down; otherwise the owner id is Guid.Empty.
                if (IsSendDown)
                {
                    ownerId = WebUtils.CurrentEmployee.ID;
                }
                else
                {
                    ownerId = Guid.Empty;
                }

                string appraiser = txtAppraiser.Text.Trim();
                // Numeric-weight path saves the typed weight; the essentiality path saves weight 0
                // with the essentiality id from hdEssentialityId, then calls
                // PeriodKPI.ReSetKpiWeightByObjectiveId for this objective after the update.
                if (IsUseEssentiality == false || ObjectiveWeightType != ObjectiveWeightEnum.Percent)
                {
                    Objective.Update(ObjectiveID, code, dtValidFrom, dtValidTo, objectiveCategoryId, weight, content, comment, IsSendDown, PeriodID,
                    ownerId, objDutyID, objKPIID, objCompetenceID, objRefObjID, appraiser, remark);
                }
                else //启用了必要性
                {
                    decimal tempWeight = 0;
                    Guid Essentialityid = new Guid(hdEssentialityId.Value);
                    Objective.UpdateObjectiveEssentiality(ObjectiveID, code, dtValidFrom, dtValidTo, objectiveCategoryId, tempWeight, content, comment, IsSendDown, Essentialityid, PeriodID,
                    ownerId, objDutyID, objKPIID, objCompetenceID, objRefObjID, appraiser, remark);

                    PeriodKPI.ReSetKpiWeightByObjectiveId(ObjectiveID);
                }

                #region 日志
                // The audit entry is written only after the update call has returned without
                // throwing.
                ObjectiveChangeEventAudit.WriteEntry(ObjectiveID, Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改目标", "009036042801"), WebUtils.CurrentEmployee.ID);
                #endregion

                #region 如果该目标原来没有下达,并且现在下达.则增加一条通知           
                if (!oldIsSendDown)
                {
                    if (IsSendDown)
                    {
                        ObjectiveChangeEventAudit.SendDownObjective(ObjectiveID, WebUtils.CurrentEmployee.ID);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Both the fixed message and the exception message are URL-encoded and joined with
                // "~" in the ErrMsg query value of the error page.
                string errorMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改目标失败！", "009036042794"));
                string sErrMessage = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorMsg + "~" + sErrMessage;
                Response.Redirect(url);
                return;
            }
            // Reached only after a successful save; the closing script returns true to the opener.
            Window_Close();
        }

        // 检查权重的合法性
        private bool CheckWeightNew()
        {
            // Compares the typed weight with the remaining weight of the period-level category in
            // hdCategoryId for this performer and PeriodID, with this objective's id passed along;
            // e.g. 20 left and 25 typed writes an alert and returns false.
            Guid periodCategoryId = new Guid(hdCategoryId.Value);
            Guid id = this.ObjectiveID;
            decimal leftWeight = new PeriodKPICategory().GetCategoryRemainWeight(PeriodID, periodCategoryId, EmployeeID, id);

            // An empty box counts as 0; the unrounded text is compared here, not the rounded
            // weight from lbSure_Click.
            decimal curWeight = (txtPercent.Text == null || txtPercent.Text == String.Empty) ? 0 : Convert.ToDecimal(txtPercent.Text);
            if (curWeight > leftWeight)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 权重不能大于", "009036042625") + leftWeight.ToString("0.00") + "%');";
                return false;
            }
            return true;
        }

        // 检查权重的合法性
        private bool CheckWeight()
        {
            // 检查8大指标权重是否有效   
            Guid periodCategoryId = new Guid(hdCategoryId.Value);
            // Computes the weight still free for the category in hdCategoryId; a category Weight
            // of -1 marks one that shares its parent's ("region") weight instead of having its
            // own.
            decimal allWeight;  // 目标类别剩余可用的权重  
            decimal curObjWeight;    // 当前目标权重分数
            decimal currentWeight = 0;   // 权重剩余目标
            decimal otherWeight = 0;    // 区域权重剩余目标

            PeriodKPICategory periodCate = PeriodKPICategory.GetPeriodKPICategory(periodCategoryId);
            Objective obj = Objective.GetObjective(ObjectiveID);

            // Region case: sums the fixed weights of the parent's child categories, plus the
            // objective weights already placed in -1 children, and takes the free weight as the
            // parent weight minus the fixed sum.
            if (periodCate.Weight == -1) //如果是区域
            {
                Guid groupId1 = PeriodKPICategory.GetId(periodCate.GroupID, periodCate.KPICategory.ParentId);
                PeriodKPICategory periodCate2 = PeriodKPICategory.GetPeriodKPICategory(groupId1);

                #region 获取当前区域下所有子类别的已设置的权重和
                ArrayList childKpiCateList = KPICategory.GetChildKPICategory(periodCate2.KPICategoryID);
                ArrayList periodKpiCateGpList = PeriodKPICategory.List(PeriodID);
                for (int i = 0; i < childKpiCateList.Count; i++)
                {
                    KPICategory kpiCate = childKpiCateList[i] as KPICategory;
                    for (int j = 0; j < periodKpiCateGpList.Count; j++)
                    {
                        PeriodKPICategory periodCategory = periodKpiCateGpList[j] as PeriodKPICategory;
                        if (periodCategory.KPICategoryID == kpiCate.ID && periodCategory.Weight != -1)
                        {
                            currentWeight += periodCategory.Weight;
                        }
                        if (periodCategory.KPICategoryID == kpiCate.ID && periodCategory.Weight == -1)
                        {
                            otherWeight += Objective.GetObjectiveWeight(PeriodID, periodCategory.KPICategoryID, EmployeeID);
                        }
                    }
                }
                #endregion
                //剩余权重
                allWeight = periodCate2.Weight - currentWeight;

                Guid groupId2 = PeriodKPICategoryGroup.GetDefaultGroupId(PeriodID);
                Guid groupPeriodObjCategoryId = PeriodKPICategory.GetId(groupId2, obj.ObjectiveCategoryID);
                PeriodKPICategory objCate = PeriodKPICategory.GetPeriodKPICategory(groupPeriodObjCategoryId);

                // The objective's current weight is added back when it already counts in this
                // category, or in a -1 sibling of the same region; e.g. parent 50, fixed children
                // 20, placed 10, own 5 gives 50 - 20 + 5 - 10 = 25.
                if (Convert.ToString(obj.ObjectiveCategoryID) == Convert.ToString(periodCate.KPICategoryID) || (Convert.ToString(obj.ObjectiveCategoryID) != Convert.ToString(periodCate.KPICategoryID)
                    && objCate.Weight == -1 && objCate.ParentKPICategoryID == periodCate.ParentKPICategoryID))
                {
                    //修改时，当修改目标所属类别和单目标类别相同时，类别权重剩余应该加上目标权重
                    //修改时，当修改目标所属类别和单目标类别不相同，但是当前修改目标所属类别权重为区域状态，并且所属区域和单目标类别所属区域相同时，类别权重剩余应该加上目标权重
                    curObjWeight = allWeight + obj.Weight - otherWeight;
                }
                else
                {
                    curObjWeight = allWeight - otherWeight;
                }
            }
            else
            { //非区域判断
                // Own-weight case: the category weight minus the weights of this performer's
                // objectives in it, plus this objective's weight when it already belongs to the
                // category; e.g. 40 - 30 + 10 = 20.
                allWeight = periodCate.Weight;
                otherWeight = Objective.GetObjectiveWeight(PeriodID, periodCate.KPICategoryID, EmployeeID); ;

                if (Convert.ToString(obj.ObjectiveCategoryID) == Convert.ToString(periodCate.KPICategoryID))
                {
                    curObjWeight = allWeight - otherWeight + obj.Weight;
                }
                else
                {
                    curObjWeight = allWeight - otherWeight;
                }
            }



            // The typed value is checked only when a numeric weight applies; the alert shows the
            // limit with two decimals.
            if (ObjectiveWeightType != ObjectiveWeightEnum.Percent || !IsUseEssentiality)
            {
                // 权重大于考核周期得权重总合
                if (Convert.ToDecimal(txtPercent.Text) > curObjWeight)
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 权重不能大于", "009036042625") + curObjWeight.ToString("0.00") + "%');";
                    return false;
                }
            }
            return true;
        }
        private void Window_Close()
        {
            // m_dictReturn=true tells the opener the save succeeded, unlike the null set by every
            // refusal in Page_Load.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
        private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The chosen category is cleared because in category mode hdCategoryId refers to a
            // period-level category tied to the previous period selection.
            CaculateLeftWeight();
            this.hdCategoryId.Value = "";
            this.txtCategory.Text = "";
        }
        private void ddlSolution_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebuilding the periods also resets SolutionID, the weight type, essentiality and
            // MaxWeight from the new solution before the category is cleared.
            Init_DDLPeriod();
            this.hdCategoryId.Value = "";
            this.txtCategory.Text = "";
        }
        private void CaculateLeftWeight()
        {
            if (ddlPeriod.SelectedIndex >= 0)
            {
                // Runs only when a period is selected; shows the total weight of all this
                // performer's objectives in that period (this one included), the sent-down total,
                // and overwrites hdDate and hdDate1 with the period bounds in short date form.
                Guid selectPeriodId = new Guid(ddlPeriod.SelectedItem.Value);

                //启用必要性，取剩余权重时，包括方案中所有考核周期的权重，不只是当前目标所属周期的权重
                txtLeftWeight.Text = LeftWeight(selectPeriodId, true).ToString("0.00");
                txtSendDownWeight.Text = SendDownWeight(selectPeriodId).ToString("0.00");
                Period period = Period.GetPeriod(selectPeriodId);
                hdDate.Value = period.ValidFrom.ToShortDateString();
                hdDate1.Value = period.ValidTo.ToShortDateString();
            }
        }

        private decimal LeftWeightIncludeSelf(Guid periodId)
        {
            // 考察周期里的权重（不包括本KPI）
            ArrayList objectivelist = Objective.GetObjectiveList(EmployeeID, periodId);
            // Sums the weights of this performer's objectives in the period, skipping the
            // objective being edited.
            decimal leftWeight = 0;
            foreach (Objective objective in objectivelist)
            {
                if (objective.Id != ObjectiveID)
                {
                    leftWeight += objective.Weight;
                }
            }

            return leftWeight;
        }

        private decimal LeftWeight(Guid periodId, bool isIncludeSelf)
        {
            // Returns weight already used, not weight left: with objectives of 30, 20 and this one
            // at 10, true gives 60 and false gives 50, which lbSure_Click subtracts from
            // MaxWeight.
            ArrayList objectivelist = Objective.GetObjectiveList(EmployeeID, periodId);

            decimal leftWeight = 0;
            foreach (Objective objective in objectivelist)
            {
                if (isIncludeSelf)
                {
                    leftWeight += objective.Weight;
                }
                else
                {
                    if (objective.Id != this.ObjectiveID)
                    {
                        leftWeight += objective.Weight;
                    }
                }
            }
            return leftWeight;
        }

        /// <summary>
        /// 例行下达的下达权重
        /// </summary>
        /// <param name="periodId"></param>
        /// <returns></returns>
        private decimal SendDownWeight(Guid periodId)
        {
            // Sums only objectives already sent down in the period; e.g. sent-down weights of 30
            // and 20 with an unsent 10 give 50.
            ArrayList objectivelist = Objective.GetObjectiveList(EmployeeID, periodId);
            decimal SendDownWeight = 0;
            foreach (Objective objective in objectivelist)
            {
                if (objective.IsSendDown)
                {
                    SendDownWeight += objective.Weight;
                }
            }
            return SendDownWeight;
        }
        #endregion
    }
}
