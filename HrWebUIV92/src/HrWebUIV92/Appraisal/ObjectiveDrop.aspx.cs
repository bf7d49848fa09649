/*
 * Checks, on first load, which of the objectives passed in the DeleteItemsID request parameter the
 * current employee may delete, and deletes them when the button is pressed. Each checked objective
 * adds an HTML-encoded line to either ltFailureItemInfo or ltSuccessItemInfo. Each allowed ID is
 * also added to hdIDs, and the final allowed list is copied into ViewState and summarised in
 * iFlag. On confirm, imgBtnSure_Click deletes only IDs that appear both in the posted hdIDs value
 * and in that ViewState list. For a level-1 objective it deletes the children first, writes an
 * audit record before every delete, and can then reset KPI weights before closing the window by
 * script.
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
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

using  Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 目标删除
    /// </summary>
    public class ObjectiveDrop : Kingdee.HR.Base.KDBasePage
    {
        #region WEBControl
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected global::System.Web.UI.WebControls.Literal ltscript;
        protected global::System.Web.UI.WebControls.Literal ltFailureItemInfo;
        protected global::System.Web.UI.WebControls.Literal ltSuccessItemInfo;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdIDs;
        #endregion

        /// <summary>
        /// Assigned only in the first-load branch of Page_Load, so on postbacks it keeps its
        /// default of 0.
        /// </summary>
        protected int iFlag; // 0:选择的目标都不允许删除；1：选择的目标都可以删除；2：部分目标可以删除

        /// <summary>
        /// 检查所选目标是否允许删除
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ObjectiveDrop));
            if (!IsPostBack)
            {
                Guid selectedItemID;
                string strSelectedItems = Request.Params["DeleteItemsID"];
                // Entries are separated by commas, and empty entries, such as the one after a
                // trailing comma in "A,B,", are skipped by the length test below.
                string[] idArray = strSelectedItems.Split(',');
                foreach (string strobjectiveID in idArray)
                {
                    if (strobjectiveID.Length != 0)
                    {
                        // The parsed ID is only used for the child-objective lookup; the objective
                        // itself is fetched with a second parse of the same string.
                        selectedItemID = new System.Guid(strobjectiveID);
                        Objective objectivetemp = Objective.GetObjective(new System.Guid(strobjectiveID));
                        // An appraised objective is refused at once and none of the permission
                        // checks below run for it.
                        if (objectivetemp.IsAppraisal)
                        {
                            //如果目标已经考核，不允许删除
                            ltFailureItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”已经考核，不能删除该目标。", "009036042688"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                            continue;
                        }
                        else
                        {
                            // Sent-down objectives: for the Weight exam type, permission comes
                            // from CompareOperatorTypeNew; for any other type, it comes from
                            // IsAssignSender for the performer, the period's solution and the
                            // current employee.
                            if (objectivetemp.IsSendDown.Equals(true))   //如果是下达的目标
                            {
                                //判断是否为分布额考核
                                if (objectivetemp.ExamType == ExamTypeEnum.Weight)
                                {
                                    ObjectiveOperatorType flag = objectivetemp.CompareOperatorTypeNew(WebUtils.CurrentEmployee);
                                    if (flag.Equals(ObjectiveOperatorType.Other))
                                    {
                                        //下达的目标，除去直接上级和指定人员之外的任何人员都不允许删除
                                        ltFailureItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”已经下达，只有直接上级或者指定人才可以删除该目标！", "009036042689"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                        continue;
                                    }
                                    else
                                    {
                                        // The "and all its children" message appears only when a
                                        // level-1 objective really has children. The delete
                                        // handler removes the children of every level-1 objective,
                                        // whichever message was shown.
                                        if (objectivetemp.Level == 1 && IsExistedChildObjective(selectedItemID) == true)
                                        {
                                            ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”及其所有子目标允许删除！", "009036042690"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                        }
                                        else
                                        {
                                            ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”允许删除！", "009036042691"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                        }
                                        // Each allowed ID is stored with a trailing comma, which
                                        // is trimmed once the loop ends.
                                        hdIDs.Value += strobjectiveID + ",";
                                    }
                                }
                                else
                                {
                                    // The solution ID is reached through the objective's period,
                                    // because IsAssignSender takes the solution rather than the
                                    // period.
                                    Period period = Period.GetPeriod(objectivetemp.PeriodID);
                                    Guid sulid = period.Solution.Id;
                                    string solid = sulid.ToString();
                                    Guid perid = objectivetemp.performerID;
                                    bool yn = Objective.IsAssignSender(perid.ToString(), solid, WebUtils.CurrentEmployee.ID.ToString());
                                    if (yn == false)
                                    {
                                        ltFailureItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”已经下达，只有直接上级或者指定人才可以删除该目标！", "009036042689"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                        continue;
                                    }
                                    else
                                    {
                                        ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”允许删除！", "009036042691"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                        hdIDs.Value += strobjectiveID + ",";
                                    }
                                }
                            }
                            else
                            {
                                // Objectives that were not sent down are checked from here on.
                                if (objectivetemp.ExamType == ExamTypeEnum.Weight)
                                {
                                    // Weight objectives whose creator type is Admin are always
                                    // allowed, with no check on who the current employee is.
                                    if (objectivetemp.CreatorType == ObjectiveCreatorType.Admin)  //HRAdmin建立的目标
                                    {
                                        if (objectivetemp.Level == 1 && IsExistedChildObjective(selectedItemID) == true)
                                        {
                                            ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”及其所有子目标允许删除！", "009036042690"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                        }
                                        else
                                        {
                                            ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”允许删除！", "009036042691"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                        }
                                        hdIDs.Value += strobjectiveID + ",";
                                        continue;
                                    }
                                    else
                                    {
                                        ObjectiveOperatorType flag = objectivetemp.CompareOperatorTypeNew(WebUtils.CurrentEmployee);
                                        if (flag.Equals(ObjectiveOperatorType.Other))
                                        {
                                            //经理自己建立的目标，除去直接上级和指定人员之外的任何人员都不允许删除
                                            ltFailureItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”不允许被删除，只有直接上级或者指定人才可以删除该目标！", "009036042692"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                            continue;
                                        }
                                        else
                                        {
                                            if (objectivetemp.Level == 1 && IsExistedChildObjective(selectedItemID) == true)
                                            {
                                                ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”及其所有子目标允许删除！", "009036042690"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                            }
                                            else
                                            {
                                                ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”允许删除！", "009036042691"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                            }
                                            hdIDs.Value += strobjectiveID + ",";
                                        }
                                    }
                                }
                                else
                                {
                                    Period period = Period.GetPeriod(objectivetemp.PeriodID);
                                    Guid sulid = period.Solution.Id;
                                    string solid = sulid.ToString();
                                    // For non-Weight objectives, only the case of a
                                    // self-established solution with the current employee as unit
                                    // principal goes through IsAssignSender. Every other case
                                    // falls through to the allowed message below.
                                    if (period.Solution.ObjectiveCreateMode == ObjectiveCreateMode.SelfEstablished)
                                    {
                                        if (objectivetemp.ActorIsPrincipalForUnit(WebUtils.CurrentEmployee))
                                        {
                                            Guid perid = objectivetemp.performerID;
                                            bool yn = Objective.IsAssignSender(perid.ToString(), solid, WebUtils.CurrentEmployee.ID.ToString());
                                            if (yn == false)
                                            {
                                                ltFailureItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”不允许被删除，只有直接上级或者指定人才可以删除该目标！", "009036042692"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                                continue;
                                            }
                                        }
                                    }
                                    ltSuccessItemInfo.Text += string.Format(HRResource.GetResource("目标“{0}”允许删除！", "009036042691"), HttpUtility.HtmlEncode(objectivetemp.Content)) + "<BR>";
                                    hdIDs.Value += strobjectiveID + ",";
                                }
                            }
                        }
                    }
                }
                // Example: with "A,B", where A is allowed and B is refused, hdIDs becomes "A," and
                // then "A", and iFlag is 2 because the failure text is not empty.
                if (hdIDs.Value.Length != 0)
                {
                    hdIDs.Value = hdIDs.Value.Substring(0, hdIDs.Value.Length - 1);
                    // The delete handler checks the posted hidden-field value against this copy,
                    // so only IDs approved here can be deleted.
                    ViewState["allowedIDs"] = hdIDs.Value;
                    if (ltFailureItemInfo.Text == "")
                    {
                        iFlag = 1;
                    }
                    else
                    {
                        iFlag = 2;
                    }
                }
                else
                {
                    // Nothing passed, so the hidden field stays empty and nothing will be stored
                    // in ViewState.
                    iFlag = 0;
                }
            }
        }

        /// <summary>
        /// 根据父目标ID判断是否有子目标
        /// </summary>
        private bool IsExistedChildObjective(Guid parentID)
        {
            // Any returned row counts as a child; the rows themselves are not inspected here.
            DataTable dt = Objective.GetChildObjectiveList(parentID);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除目标按钮方法
        /// </summary>
        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            string ArryObjectiveID = hdIDs.Value;
            string[] strObjectiveID = ArryObjectiveID.Split(',');
            string allowedIDs = ViewState["allowedIDs"] as string;
            // If no allowed list was stored in ViewState, the array is empty and the loop below
            // deletes nothing.
            string[] allowedArray = allowedIDs == null ? new string[0] : allowedIDs.Split(',');

            Objective objective;
            for (int i = 0; i < strObjectiveID.Length; i++)
            {
                //只删除加载时检查为允许删除的目标
                if (Array.IndexOf(allowedArray, strObjectiveID[i]) < 0)
                {
                    // Posted IDs that were not approved on first load are skipped.
                    continue;
                }
                objective = Objective.GetObjective(new Guid(strObjectiveID[i]));
                // An ID whose objective no longer loads is skipped silently.
                if (objective != null)
                {
                    //根目标删除时，同时删除子目标
                    if (objective.Level == 1)
                    {
                        // Each child's audit record is written before that child is deleted, and
                        // the parent's audit and delete happen only after all its children are
                        // gone.
                        DataTable dt = Objective.GetChildObjectiveList(new Guid(strObjectiveID[i]));
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            Objective objectivechild = Objective.GetObjective(new Guid(dt.Rows[j]["ID"].ToString()));
                            Guid performerID = objectivechild.performerID;
                            ObjectiveChangeEventAudit.DeleteObjective(new Guid(dt.Rows[j]["ID"].ToString()), performerID, WebUtils.CurrentEmployee.ID);   //删除子目标添加审计
                            objectivechild.Delete();
                        }
                    }
                    //目标条目的删除
                    Guid performerIDFather = objective.performerID;
                    ObjectiveChangeEventAudit.DeleteObjective(new Guid(strObjectiveID[i]), performerIDFather, WebUtils.CurrentEmployee.ID);    //删除父目标添加审计
                    objective.Delete();
                }

            }

            #region 删除目标后修正人员的总权重——用于基本法处理
            // The weight correction runs only when PeriodID is present and non-empty, and
            // PerformerID must then also parse as a Guid.
            if ((Request["PeriodID"] != "") && (Request["PeriodID"] != null))
            {
                Guid performerID = new System.Guid(Request["PerformerID"]);
                Guid periodID = new System.Guid(Request["PeriodID"]);
                Period period = Period.GetPeriod(periodID);
                // Only solutions with IsUseEssentiality set have their weights recalculated, using
                // the KPI category group found for this period and performer.
                if (period.Solution.IsUseEssentiality)
                {
                    Guid categoryGroupID = PeriodKPICategoryGroup.GetGroupId(periodID, performerID);
                    PeriodKPI.ReSetKpiWeight(categoryGroupID, performerID);
                }
            }
            #endregion
            // Sets m_dictReturn to true and then closes the popup window.
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Calling InitializeComponent before base.OnInit attaches the Click and Load handlers
        /// before the page raises those events.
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion
    }
}
