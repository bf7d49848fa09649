/*
 * Renders a batch appraisal grid as one HTML string for the current appraiser, one period and one
 * activity definition, and fills the hidden inputs that the client script reads. Page_Load parses
 * the query parameters on the first request and calls Init_Data, which copies the solution's
 * settings into fields and then calls BuildClientHtml. BuildClientHtml loads the appraisees and
 * marks those whose level must be hidden. For each appraisee it appends one cell to every row
 * builder through the Create* helpers, using the column index k as the element id suffix.
 * CreateContent runs after that loop because it needs the per-column edit flags the loop collects.
 * Any exception on this path is caught in Page_Load and kept as text in errorInfo.
 */
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Batch appraisal page. One grid column per appraisee and one row per period KPI, followed by
    /// level, subtotal, summary and status rows. Hidden fields carry the per-person ids and
    /// defaults to the client script.
    /// </summary>
    public class BatchAppraiseIFrame : Kingdee.HR.Base.KDPoxyPage
    {
        protected HtmlInputHidden procinstid;
        /// <summary>
        /// Set, along with singelprocinstid and positionid, from the first appraisee in
        /// CreateEmployees, whose radio is rendered checked.
        /// </summary>
        protected HtmlInputHidden singelpersonid;
        protected HtmlInputHidden singelprocinstid;
        protected HtmlInputHidden positionid;
        /// <summary>
        /// Starts at "0" in Page_Load and is overwritten with the number of period KPIs in
        /// CreateContent.
        /// </summary>
        protected HtmlInputHidden objnum;
        /// <summary>
        /// Starts at "0" in Page_Load and is overwritten with the appraisee count in
        /// BuildClientHtml before any column is built.
        /// </summary>
        protected HtmlInputHidden empnum;
        /// <summary>
        /// Holds "1" or "0" from Init_Data. CreateContent compares against exactly these strings to
        /// choose how each score cell is written.
        /// </summary>
        protected HtmlInputHidden inputtype;
        /// <summary>
        /// Grows by one entry per appraisee in loop order, in step with empnames, procinstidarray
        /// and actinstidarray.
        /// </summary>
        protected HtmlInputHidden empids;
        protected HtmlInputHidden empnames;
        protected HtmlInputHidden procinstidarray;
        protected HtmlInputHidden actinstidarray;
        /// <summary>
        /// Holds the solution's ObjectiveWeightType as text. The header and every KPI row compare
        /// it case-insensitively with "weight" to choose between a weight column with a percent
        /// sign and a score column.
        /// </summary>
        protected HtmlInputHidden objectiveweighttype;
        protected HtmlInputHidden groupid;
        protected HtmlInputHidden checkednamestr;
        protected HtmlInputHidden hdCurrentActorId;
        protected HtmlInputHidden hdActivityIndex;
        protected HtmlInputHidden hddefaultempname;
        protected HtmlInputHidden hddefaultunitname;
        protected HtmlInputHidden hddefaultfullunitname;
        /// <summary>
        /// Cleared at the start of BuildClientHtml and then filled by CreateStatus with the names
        /// of returned appraisees.
        /// </summary>
        protected HtmlInputHidden hdbackempname;
        /// <summary>
        /// Set to "true" only when every appraisee column is read-only and the reminder message had
        /// not yet been handled.
        /// </summary>
        protected HtmlInputHidden hdIsShowCloseMsg;
        protected HtmlInputHidden hdAllPerformerId;
        /// <summary>
        /// Filled in CreateContent from the level scores of the group whose id is in groupid.
        /// </summary>
        protected HtmlInputHidden hdPoint_LevelInfo;
        protected UserCollection actors;
        /// <summary>
        /// Parsed from the "periodid" query value. new Guid throws on a missing or malformed value,
        /// and Page_Load turns that into errorInfo.
        /// </summary>
        protected Guid periodId;
        /// <summary>
        /// Holds the placeholder row from Page_Load until BuildClientHtml returns the full grid. On
        /// a postback or after an exception it keeps the placeholder.
        /// </summary>
        protected string clientHtml;
        /// <summary>
        /// Parsed from "nodedefineid". It selects the appraisees and decides whether scoring is
        /// allowed at this activity.
        /// </summary>
        protected Guid definedId;
        protected string minScore;
        protected string maxScore;
        protected string currentactorid;
        /// <summary>
        /// Receives the message of any exception caught in Page_Load. It stays null when setup
        /// completes.
        /// </summary>
        protected string errorInfo;
        protected HtmlInputHidden msgid;
        protected Literal ltscript;
        /// <summary>
        /// Copied from the solution in Init_Data. In Departmentheads mode CreateAppraiseLevel
        /// renders the level read-only for every appraisee.
        /// </summary>
        protected AppraiseLevelConfirmModeEnum AppraiseLevelConfirmMode;
        /// <summary>
        /// Affects only whether CreateSummary adds the red marker to a summary that has no comment.
        /// </summary>
        bool _allowRemark = false;
        /// <summary>
        /// Read from "examType". It is passed to the appraisee query and the level-hiding rule
        /// lookup, and it picks the checkbox row's label.
        /// </summary>
        private int examType = 0;
        /// <summary>
        /// Picks between a text box and a drop-down for the level cell, and decides whether
        /// Init_Data loads leveldt.
        /// </summary>
        AppraiseLevelInputModeEnum inputMode;
        protected ScoreOverrunEnum ScoreOverrun;
        /// <summary>
        /// Level rows with ID and Name columns used to build the drop-down options. It stays null
        /// unless the input mode is Appraise.
        /// </summary>
        DataTable leveldt = null;
        
        /// <summary>
        /// Setup runs only on the first request. Any exception, including a missing "allowremark",
        /// "Issetlevelman" or "msgid" value, ends up as text in errorInfo instead of an error page.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BatchAppraiseIFrame));
            // Set before the try block so the page still has a row to render on postbacks, where
            // Init_Data does not run, and after an exception.
            clientHtml = "<tr><td></td></tr>";
            try
            {
                if (!this.IsPostBack)
                {
                    // Both ids are required. A missing or malformed value throws here, before any
                    // grid work starts.
                    periodId = new Guid(Request["periodid"]);
                    definedId = new Guid(Request["nodedefineid"]);
                    // ToLower throws when "allowremark" is absent, so this parameter is required.
                    _allowRemark = Request["allowremark"].ToLower() == "true";
                    // Reset to "0" before Init_Data runs, so an exception part way through leaves
                    // zero counts rather than stale ones.
                    objnum.Value = "0";
                    empnum.Value = "0";
                    // When "examType" is missing it defaults to 0. A value of 1 means assist
                    // appraisal and changes the header text.
                    if (Request["examType"] == null)
                    {
                        examType = 0;
                    }
                    else
                    {
                        // Int32.Parse throws on non-numeric text, and that error also ends up in
                        // errorInfo.
                        examType = Int32.Parse(Request["examType"]);
                    }
                    // Called last because Init_Data and the builders it calls read periodId,
                    // definedId, _allowRemark and examType.
                    Init_Data();
                }
            }
            catch (Exception ex)
            {
                // Only the message text is kept. clientHtml keeps whatever value it had, usually
                // the placeholder row.
                errorInfo = ex.Message;
            }
        }

        /// <summary>
        /// Reads the solution settings that the grid builders depend on, so it must run before
        /// BuildClientHtml.
        /// </summary>
        private void Init_Data()
        {
            // The period's Solution supplies every setting read below, so a failed period lookup
            // stops the whole setup.
            Period period = Period.GetPeriod(periodId);
            Solution solution = period.Solution;
            AppraiseLevelConfirmMode = solution.AppraiseLevelConfirmMode;
            Guid periodCategoryGroupId;
            // An empty or missing "groupid" falls back to the period's default KPI category group.
            if (Request["groupid"] != null && Request["groupid"] != string.Empty)
            {
                periodCategoryGroupId = new Guid(Request["groupid"]);
            }
            else
            {
                periodCategoryGroupId = PeriodKPICategoryGroup.GetDefaultPeriodKPICategoryGroup(periodId).ID;
            }
            minScore = solution.MiniScore.ToString();
            maxScore = solution.MaxScore.ToString();
            inputMode = solution.AppraiseLevelInputMode;
            ScoreOverrun = solution.ScoreOverrun;
            // leveldt is loaded only in Appraise mode. The drop-down branch in CreateAppraiseLevel
            // reads it for every mode except TextInput.
            if (inputMode == AppraiseLevelInputModeEnum.Appraise)
            {
                leveldt = LevelScore.List(solution.AppraiseLevelGroupId);
            }
            // Stored as the enum's text. Later checks lowercase it and compare it with "weight".
            this.objectiveweighttype.Value = solution.ObjectiveWeightType.ToString();
            // inputtype "1" makes each score cell carry "levelScoreId|point". "0" makes it carry a
            // formatted number.
            if (solution.LevelScoreType == LevelScoreTypeEnum.TextInput)
            {
                this.inputtype.Value = "1";
            }
            else
            {
                this.inputtype.Value = "0";
            }
            // CreateContent passes this group id to LevelScore.GetList when it builds
            // hdPoint_LevelInfo.
            this.groupid.Value = solution.LevelScoreGroupId.ToString();
            // Runs last because the builders read inputMode, leveldt, AppraiseLevelConfirmMode and
            // the hidden fields set above.
            clientHtml = BuildClientHtml(periodCategoryGroupId);
        }

        /// <summary>
        /// Builds every grid row in its own StringBuilder, one cell per appraisee per row, and
        /// joins them at the end in display order. Each builder's leading label cell spans 5
        /// columns to match the five KPI header cells.
        /// </summary>
        private string BuildClientHtml(Guid periodGroupId)
        {
            // The logged-in employee is the appraiser. Their id selects the appraisee list and is
            // exposed to the client as hdCurrentActorId.
            Employee curEmp = CurrentEmployee;
            currentactorid = curEmp.ID.ToString();
            hdCurrentActorId.Value = currentactorid;
            // A third required query value. new Guid throws if it is missing, and the error
            // propagates to Page_Load.
            Guid msgId = new Guid(Request["msgid"]);
            // Returns one row per appraisee. The loop below reads Id, Name, FActivityInstID,
            // Procinstid, AssignmentId, FullName, WfProcInstID and SolutionID, and the helpers
            // read AppraiseLevel, AppraiseLevelID, Totalpoint and Comment.
            DataTable actorempdt = ObjectiveProcInsts.GetBatchEmployeeListOfAppraiser(definedId, curEmp.ID, periodId, msgId, examType, periodGroupId);
            #region 找不到待工作人员职(以下注释)
            // With nobody left to appraise, the reminder message is marked handled first. The
            // exception then reaches Page_Load and is shown as errorInfo.
            if (actorempdt.Rows.Count == 0)
            {
                //已经不需要此草稿任务提醒了
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(msgId);

                throw new Exception(HRResource.GetResource("找不到该任务的被考核对象，可能他们被其他并发节点打回了！", "009036041680"));
            }
            #endregion

            // When false, the subtotal row shows the not-scored text and every KPI cell gets
            // canedit=false, whatever the column's own edit state.
            bool bAllowPoint = ObjectiveActivityInsts.GetActivityIsAllowPoint(definedId);

            Kingdee.Erp.Base.Workflow.Client.ProcessInstance procInst;
            ObjectiveActivityType objectiveActivityStatus;
            // One builder per output row group. SbContent holds all KPI rows and is filled only
            // after the appraisee loop.
            StringBuilder SbmMulselect = new StringBuilder();
            StringBuilder SbEmployee = new StringBuilder();
            StringBuilder SbContent = new StringBuilder();
            StringBuilder SbLevel = new StringBuilder();
            StringBuilder SbSum = new StringBuilder();
            StringBuilder SbSummary = new StringBuilder();
            StringBuilder sbStatus = new StringBuilder();

            // The first output row holds one checkbox per appraisee, and its label cell depends on
            // whether this is an assist appraisal.
            SbmMulselect.Append("<tr style='background-color:#CAE2EB;' height='20px'>");
            if (examType == 1)//协助考核
            {
                SbmMulselect.Append("<td colspan=5 align=center>" + HRResource.GetResource("打勾即为要提交或保存对这组织单元的评价数据", "009036041679") + "</td>");
            }
            else//自我考核或上级考核
            {
                SbmMulselect.Append("<td colspan=5 align=center>" + HRResource.GetResource("打勾即为要提交或保存对这个人的评价数据", "009036041669") + "</td>");
            }
            SbEmployee.Append("<tr style='background-color:#CAE2EB;' height='38px'>");
            SbEmployee.Append("<td nowrap style='width:30px'>" + HRResource.GetResource("序号", "009036041670") + "</td>");
            SbEmployee.Append("<td nowrap style='width:80px'>" + HRResource.GetResource("目标类型", "009036041021") + "</td>");
            SbEmployee.Append("<td nowrap style='width:120px'>" + HRResource.GetResource("目标内容", "009036041022") + "</td>");
            SbEmployee.Append("<td nowrap style='width:100px'>" + HRResource.GetResource("评价标准", "009036041671") + "</td>");

            // The fifth header cell must match the fifth cell that CreateContent writes on each
            // KPI row, so both test the same weight type.
            if (objectiveweighttype.Value.ToLower() == "weight")
            {
                SbEmployee.Append("<td nowrap style='width:30px'>" + HRResource.GetResource("权重", "009036039574") + "</td>");
            }
            else
            {
                SbEmployee.Append("<td nowrap style='width:60px'>" + HRResource.GetResource("目标分值", "009036041683") + "</td>");
            }


            SbLevel.Append("<tr height='24px' class='reportSummary'>");
            SbLevel.Append("<td colspan=5 align=center>" + HRResource.GetResource("绩效等级", "009036041015") + "</td>");

            SbSum.Append("<tr height='24px' class='reportSummary'>");
            SbSum.Append("<td colspan=5 align=center>" + HRResource.GetResource("小计", "009036041672") + "</td>");

            SbSummary.Append("<tr height='40px' class='reportSummary'>");
            SbSummary.Append("<td  colspan=5 align=center>" + HRResource.GetResource("总结与评语", "009036041673") + "</td>");

            sbStatus.Append("<tr height='24px' style='background-color:#FAF9E1'>");
            sbStatus.Append("<td  colspan=5 align=center>" + HRResource.GetResource("状态", "009036039980") + "</td>");

            // Counts the appraisees that cannot be edited. It is compared with the row count
            // further down.
            int alleditEmpCount = 0;
            // Publishes the appraisee count to the client before any column is built.
            empnum.Value = actorempdt.Rows.Count.ToString();
            ArrayList dataArray = new ArrayList();

            // Cleared so that CreateStatus starts a new list of returned names on each build.
            hdbackempname.Value = "";

            Kingdee.Erp.Base.Workflow.Client.WfClientManager wfclient = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
            // The period's KPIs for the chosen category group. CreateContent emits them as rows in
            // this list order.
            ArrayList alPeriodKPI = PeriodKPI.List(periodId, periodGroupId);
            int alPeriodKPICount = alPeriodKPI.Count;

            // Added with a default of "0". A "1" hides the existing level and makes the level cell
            // read-only.
            actorempdt.Columns.Add("IsNotCanViewLevel", Type.GetType("System.String"));
            actorempdt.Columns["IsNotCanViewLevel"].DefaultValue = "0";
            // Rule rows for hiding the level, read for the current exam type and matched per
            // appraisee below.
            DataTable dtSolutionPerformerDA = Solution.GetSolutionLevelRight(examType);

            // A rule row matches this appraisee if it names the same solution and either this
            // performer or no performer at all. For example, a rule with a null PerformerID hides
            // the level for everyone under that solution.
            if (dtSolutionPerformerDA.Rows.Count > 0)
            {
                // When there are no rule rows this loop is skipped. The column then reads as
                // something other than "1" for every appraisee, so no level is hidden.
                for (int i = 0; i < actorempdt.Rows.Count; i++)
                {
                    DataRow drEmp = actorempdt.Rows[i];
                    //判断这个员工是否在待查看列表中
                    DataRow[] cansees = dtSolutionPerformerDA.Select(string.Format("(SolutionID='{0}' And PerformerID='{1}') or (SolutionID='{0}' And PerformerID is null)", drEmp["SolutionID"].ToString(), drEmp["ID"].ToString()));
                    if (cansees.Length > 0)
                    {
                        drEmp["IsNotCanViewLevel"] = "1";
                    }
                    else
                    {
                        drEmp["IsNotCanViewLevel"] = "0";
                    }
                }
            }

            // Index k is shared by every builder and by the comma lists in SuperadditionValueInfo.
            // Element ids like "check$k", "txt$k$n" and "sum$k" therefore all refer to the same
            // appraisee.
            for (int k = 0; k < actorempdt.Rows.Count; k++)
            {
                DataRow dr = actorempdt.Rows[k];
                String sEmpId = dr["Id"].ToString();
                String sEmpName = dr["Name"].ToString();
                string sActinstid = dr["FActivityInstID"].ToString();
                string sProInstId = dr["Procinstid"].ToString();
                string sAssignmentid = dr["AssignmentId"].ToString();
                string sFullName = dr["FullName"].ToString();
                // The workflow process instance supplies the state that GetEditColumnIndex checks
                // for "closed.completed".
                procInst = wfclient.Client.GetProcessInstance(dr["WfProcInstID"].ToString());
                // Also returns, through the out parameter, the activity status that CreateStatus
                // uses to pick this column's status text.
                bool canEdit = GetEditColumnIndex(procInst, definedId, new Guid(sProInstId), new Guid(sActinstid), out objectiveActivityStatus);
                // dataArray[k] records whether column k is editable. CreateContent reads it by the
                // same index, so rows must not be reordered between the two.
                dataArray.Add(canEdit);
                if (!canEdit)
                {
                    // For example, with three appraisees of which two are submitted and one is
                    // returned, the count ends at 3 and matches the row count after the loop.
                    alleditEmpCount = alleditEmpCount + 1;
                }
                // Each Create* helper appends cell k to the builder it is given and returns that
                // same builder, so the reassignments keep the same objects.
                SbmMulselect = CreateMulselect(SbmMulselect, sEmpId, sActinstid, sProInstId, sEmpName, sAssignmentid, k.ToString(), canEdit);
                SuperadditionValueInfo(sEmpId, sEmpName, sProInstId, sActinstid);
                SbEmployee = CreateEmployees(SbEmployee, sEmpId, sActinstid, sProInstId, sEmpName, k.ToString(), sFullName, dr);
                // The level cell's id uses the KPI count as its row number, which makes it the row
                // right after the last KPI row.
                SbLevel = CreateAppraiseLevel(SbLevel, k.ToString(), canEdit, alPeriodKPICount.ToString(), dr);
                SbSum = CreateSum(SbSum, k.ToString(), bAllowPoint, dr);
                SbSummary = CreateSummary(SbSummary, sEmpId, sActinstid, sProInstId, k.ToString(), canEdit, dr);
                sbStatus = CreateStatus(sbStatus, sEmpName, k.ToString(), canEdit, objectiveActivityStatus);
                // Called after this appraisee's cells have been generated.
                ObjectiveProcInsts.SetStatus(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums.ObjectiveProcInstsType.Objective, new Guid(sProInstId));
            }
            SbmMulselect.Append("</tr>");
            SbEmployee.Append("</tr>");
            SbSum.Append("</tr>");
            SbSummary.Append("</tr>");
            sbStatus.Append("</tr>");
            // Built after the loop because it needs dataArray filled for every appraisee.
            SbContent = CreateContent(SbContent, alPeriodKPI, alPeriodKPICount, dataArray, bAllowPoint, actorempdt);

            //最后判断,如果该任务下的所有评价对象的考核表(期间KPI)全是不可评价的,就更新消息为已处理
            if (actorempdt.Rows.Count == alleditEmpCount)//这个/"alleditEmpCount"/判断条件不能任意修改动!
            {
                // Reached only when no column is editable. The message is checked first so that
                // hdIsShowCloseMsg is raised only when this build is the one that marks it
                // handled.
                Message m = new Message(new Guid(Request["msgid"]));
                if (!m.IsDeal)
                {
                    hdIsShowCloseMsg.Value = "true";

                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(new Guid(Request.QueryString["msgid"]));
                }
            }

            // Disposed only after CreateContent, which still reads actorempdt.
            actorempdt.Dispose();
            actorempdt = null;
            // Final row order: checkboxes, names, KPI rows, level, subtotal, summary and status.
            StringBuilder sbHead = new StringBuilder();
            sbHead.Append(SbmMulselect.ToString());
            sbHead.Append(SbEmployee.ToString());
            sbHead.Append(SbContent.ToString());
            sbHead.Append(SbLevel.ToString());
            sbHead.Append(SbSum.ToString());
            sbHead.Append(SbSummary.ToString());
            sbHead.Append(sbStatus.ToString());
            return sbHead.ToString();
        }

        /// <summary>
        /// Checkbox name packs "empId$actInstId$procInstId$name$assignmentId", with the name
        /// attribute-encoded. Read-only appraisees get a disabled checkbox.
        /// </summary>
        private StringBuilder CreateMulselect(StringBuilder sbMulselect, string sEmpId, string sActinstid, string sProInstId, string sEmpName, string sAssignmentId, string sIndex, bool canEdit)
        {
            // Works on the caller's builder rather than a copy, so the appended cell is visible
            // through both references.
            StringBuilder sbTemp = sbMulselect;
            // Only the name is attribute-encoded. The ids are written into the name attribute and
            // the script call as they are.
            sEmpName = HttpUtility.HtmlAttributeEncode(sEmpName);
            if (canEdit)
            {
                // Editable columns start checked, so they are included in a save or submit unless
                // the user unticks them.
                sbTemp.Append("<td align='center'> <input type='checkbox' checked id='check$" + sIndex);
                sbTemp.Append("'  width='20px' name='" + sEmpId);
                sbTemp.Append("$" + sActinstid);
                sbTemp.Append("$" + sProInstId);
                sbTemp.Append("$" + sEmpName);
                sbTemp.Append("$" + sAssignmentId);
                sbTemp.Append("' onclick='f_checkclick(\"" + sEmpId);
                sbTemp.Append("\",\"" + sActinstid);
                sbTemp.Append("\",\"" + sProInstId);
                sbTemp.Append("\",\"" + sIndex);
                sbTemp.Append("\");'></td>");
            }
            else
            {
                // The disabled variant keeps the same id, name and onclick, so the client can
                // still find the checkbox by index and read its packed values.
                sbTemp.Append("<td align='center'> <input type='checkbox' disabled id='check$" + sIndex);
                sbTemp.Append("'  width='20px' name='" + sEmpId);
                sbTemp.Append("$" + sActinstid);
                sbTemp.Append("$" + sProInstId);
                sbTemp.Append("$" + sEmpName);
                sbTemp.Append("$" + sAssignmentId);
                sbTemp.Append("' onclick='f_checkclick(\"" + sEmpId);
                sbTemp.Append("\",\"" + sActinstid);
                sbTemp.Append("\",\"" + sProInstId);
                sbTemp.Append("\",\"" + sIndex);
                sbTemp.Append("\");'></td>");
            }
            return sbTemp;
        }

        /// <summary>
        /// Appends to four parallel comma-separated lists. Position n in each list is the same
        /// appraisee. A name containing a comma would shift the names list against the others.
        /// </summary>
        private void SuperadditionValueInfo(string sEmpId, string sEmpName, string sProInstId, string sActinstid)
        {
            // A separator is added only once the list is non-empty. For example, ids a then b give
            // "a,b", with no leading comma.
            if (empids.Value != null && empids.Value != "")
            {
                empids.Value += ",";
            }
            empids.Value += sEmpId;
            if (empnames.Value != null && empnames.Value != "")
            {
                empnames.Value += ",";
            }
            empnames.Value += sEmpName;
            if (procinstidarray.Value != null && procinstidarray.Value != "")
            {
                procinstidarray.Value += ",";
            }
            procinstidarray.Value += sProInstId;
            if (actinstidarray.Value != null && actinstidarray.Value != "")
            {
                actinstidarray.Value += ",";
            }
            actinstidarray.Value += sActinstid;
        }

        /// <summary>
        /// Only the first appraisee (index "0") gets the checked radio. Its id, process, position
        /// and names are also copied into the default hidden fields that the client starts with.
        /// </summary>
        private StringBuilder CreateEmployees(StringBuilder sbEmployee, string sEmpId, string sActinstid, string sProInstId, string sEmpName, string sIndex, string sFullName, DataRow row)
        {
            StringBuilder sbTemp = sbEmployee;
            DataRow dr = row;
            // Comparing with the string "0" selects the first column, because the caller passes
            // k.ToString().
            if ("0" == sIndex)
            {
                sbTemp.Append("<td id='" + sEmpId);
                sbTemp.Append("' align='center'><a id='href1$" + sIndex);
                sbTemp.Append("' href='javascript:f_viewsummary(\"" + sEmpId);
                sbTemp.Append("\",\"" + sProInstId);
                sbTemp.Append("\",\"" + sActinstid);
                sbTemp.Append("\",\"false\",\"" + sIndex);
                // The name is HTML-encoded as link text. The fourth f_viewsummary argument is
                // always "false" in this header link.
                sbTemp.Append("\");' style='CURSOR: hand; COLOR: blue; TEXT-DECORATION: underline'>" + HttpUtility.HtmlEncode(sEmpName));
                sbTemp.Append("</a><input type='radio' width='20px' id='radio$" + sIndex);
                sbTemp.Append("' name='employee' value='" + sEmpId);
                sbTemp.Append("$" + sProInstId);
                sbTemp.Append("' checked ='true' name='employee' onclick='f_radiocheck(\"" + sEmpId);
                sbTemp.Append("\",\"" + sProInstId);
                // Values placed inside the JavaScript call are escaped with JsStringInAttribute so
                // quotes cannot end the string or the attribute.
                sbTemp.Append("\",\"" + JsStringInAttribute(dr["positionid"].ToString()));
                sbTemp.Append("\",\"" + sIndex + "\",\"");
                sbTemp.Append(JsStringInAttribute(sEmpName) + "\",\"");
                sbTemp.Append(JsStringInAttribute(dr["unitname"].ToString()) + "\",\"");
                sbTemp.Append(JsStringInAttribute(sFullName) + "\",\"");
                sbTemp.Append(JsStringInAttribute(dr["positionname"].ToString()) + "\");'> </td>");
                // These defaults describe the first column, whose radio is rendered checked, so
                // the client can start with that appraisee selected.
                singelpersonid.Value = sEmpId;
                singelprocinstid.Value = sProInstId;
                positionid.Value = dr["positionid"].ToString();

                hddefaultunitname.Value = dr["unitname"].ToString();
                hddefaultempname.Value = sEmpName;
                hddefaultfullunitname.Value = sFullName;
            }
            else
            {
                // Same cell as the first-column branch, except that the radio is not checked and
                // no default hidden fields are set.
                sbTemp.Append("<td id='" + sEmpId);
                sbTemp.Append("' align='center'><a id='href1$" + sIndex);
                sbTemp.Append("' href='javascript:f_viewsummary(\"" + sEmpId);
                sbTemp.Append("\",\"" + sProInstId);
                sbTemp.Append("\",\"" + sActinstid);
                sbTemp.Append("\",\"false\",\"" + sIndex);
                sbTemp.Append("\");' style='CURSOR: hand; COLOR: blue; TEXT-DECORATION: underline'>" + HttpUtility.HtmlEncode(sEmpName));
                sbTemp.Append("</a><input type='radio' width='20px' id='radio$" + sIndex);
                sbTemp.Append("' name='employee' value='" + sEmpId);
                sbTemp.Append("$" + sProInstId);
                sbTemp.Append("' name='employee' onclick='f_radiocheck(\"" + sEmpId);
                sbTemp.Append("\",\"" + sProInstId);
                sbTemp.Append("\",\"" + JsStringInAttribute(dr["positionid"].ToString()));
                sbTemp.Append("\",\"" + sIndex + "\",\"");
                sbTemp.Append(JsStringInAttribute(sEmpName) + "\",\"");
                sbTemp.Append(JsStringInAttribute(dr["unitname"].ToString()) + "\",\"");
                sbTemp.Append(JsStringInAttribute(sFullName) + "\",\"");
                sbTemp.Append(JsStringInAttribute(dr["positionname"].ToString()) + "\");'> </td>");
            }
            return sbTemp;
        }

        private static string JsStringInAttribute(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c < ' ' || c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The cell id ends in the KPI count, for example "txt$2$7" for the third appraisee with 7
        /// KPIs. This places the level cell just after the last KPI row.
        /// </summary>
        private StringBuilder CreateAppraiseLevel(StringBuilder sbLevel, string sIndex, bool canEdit, string sPeriodKPICount, DataRow row)
        {
            StringBuilder sbTemp = sbLevel;
            DataRow dr = row;
            string slevel;
            // Only "true" (in any case) enables the input. ToLower throws if the parameter is
            // missing.
            string sCanEdit = this.Request["Issetlevelman"].ToLower();

            // A null stored level is shown as an empty value.
            if (DBNull.Value == dr["AppraiseLevel"])
            {
                slevel = "";
            }
            else
            {
                // Encoded because the level is placed inside a single-quoted value attribute.
                slevel = HttpUtility.HtmlAttributeEncode(dr["AppraiseLevel"].ToString());
            }
            sbTemp.Append("<td>");
            // In department-head mode the level is always shown read-only. The hide-level rule
            // still blanks the stored level here.
            if (AppraiseLevelConfirmMode == AppraiseLevelConfirmModeEnum.Departmentheads)
            {
                sbTemp.Append("<input type='text' readonly onkeydown='onkeydownEvent()' style='WIDTH: 50px' id='txt$" + sIndex);
                sbTemp.Append("$" + sPeriodKPICount);
                sbTemp.Append("' class='kdtext3' value='" + (dr["IsNotCanViewLevel"].ToString() == "1" ? "" : slevel) + "' >");
                sbTemp.Append("</td>");
                return sbTemp;
            }
            // Hiding the level also forces it read-only and blanks the value.
            if (dr["IsNotCanViewLevel"].ToString() == "1")
            {
                canEdit = false;
                slevel = "";
            }

            if (!canEdit)
            {
                // Read-only text box that shows the stored level, or an empty value when the
                // hide-level rule matched.
                sbTemp.Append("<input type='text' readonly yyy='123' onkeydown='onkeydownEvent()' style='WIDTH: 50px' id='txt$" + sIndex);
                sbTemp.Append("$" + sPeriodKPICount);
                sbTemp.Append("' class='kdtext3' value='" + slevel + "' >");
            }
            else
            {
                // TextInput mode shows a free text box limited to 10 characters.
                if (inputMode == AppraiseLevelInputModeEnum.TextInput)
                {
                    // Without Issetlevelman=true the box is disabled but still shows the stored
                    // level.
                    if ("true" == sCanEdit)
                    {
                        sbTemp.Append("<input type='text' onkeydown='onkeydownEvent()' style='WIDTH: 80px' id='txt$" + sIndex);
                        sbTemp.Append("$" + sPeriodKPICount);
                        sbTemp.Append("' class='kdtext' MaxLength =10 value='" + slevel + "' >");
                    }
                    else
                    {
                        sbTemp.Append("<input type='text' disabled onkeydown='onkeydownEvent()' style='WIDTH: 80px' id='txt$" + sIndex);
                        sbTemp.Append("$" + sPeriodKPICount);
                        sbTemp.Append("' class='kdtext' MaxLength =10 value='" + slevel + "' >");
                    }
                }
                else
                {
                    if ("true" == sCanEdit)
                    {
                        sbTemp.Append("<select id='ddl$" + sIndex);
                        sbTemp.Append("$" + sPeriodKPICount);
                        sbTemp.Append("' onkeydown='onkeydownEvent()' style='WIDTH: 50px'>");
                    }
                    else
                    {
                        sbTemp.Append("<select id='ddl$" + sIndex);
                        sbTemp.Append("$" + sPeriodKPICount);
                        sbTemp.Append("' onkeydown='onkeydownEvent()' disabled style='WIDTH: 50px'>");
                    }
                    // The empty first option lets the level stay unset. A stored AppraiseLevelID
                    // moves the selection onto its matching level.
                    sbTemp.Append("<option Value='' Selected></option>");
                    // Each level's ID text is compared with the appraisee's AppraiseLevelID text.
                    // In a single select, browsers use the last option marked Selected, so a match
                    // overrides the blank first option.
                    for (int i = 0; i < leveldt.Rows.Count; i++)
                    {
                        if (leveldt.Rows[i]["ID"].ToString() == dr["AppraiseLevelID"].ToString())
                        {
                            sbTemp.Append("<option Selected Value='" + HttpUtility.HtmlAttributeEncode(leveldt.Rows[i]["ID"].ToString()));
                            sbTemp.Append("' >" + HttpUtility.HtmlEncode(leveldt.Rows[i]["Name"].ToString()) + "</option>");
                        }
                        else
                        {
                            sbTemp.Append("<option Value='" + HttpUtility.HtmlAttributeEncode(leveldt.Rows[i]["ID"].ToString()));
                            sbTemp.Append("' >" + HttpUtility.HtmlEncode(leveldt.Rows[i]["Name"].ToString()) + "</option>");
                        }
                    }
                    sbTemp.Append("</select>");
                }
            }
            sbTemp.Append("</td>");
            return sbTemp;
        }

        /// <summary>
        /// A null total and disallowed scoring both show the "not scored" text. A stored total is
        /// shown with two decimals, for example 85.5 becomes "85.50".
        /// </summary>
        private StringBuilder CreateSum(StringBuilder sbSum, string sIndex, bool bAllowPoint, DataRow row)
        {
            string sSum = "";
            StringBuilder sbTemp = sbSum;
            DataRow dr = row;
            // Totalpoint is turned into text here and parsed back with Decimal.Parse below. Both
            // steps use the current culture.
            if (dr["Totalpoint"] == DBNull.Value)
            {
                sSum = "";
            }
            else
            {
                sSum = dr["Totalpoint"].ToString();
            }
            // Checked before the stored total, so when scoring is not allowed a stored total is
            // not shown either.
            if (!bAllowPoint)
            {
                //不允许评分的情况下,显示(未评分)
                sbTemp.Append("<td><input type='text' style='WIDTH: 68px' id='sum$" + sIndex);
                sbTemp.Append("'  name='sum$" + sIndex);
                sbTemp.Append("' class='kdtext3' readonly='true' value='" + HRResource.GetResource("(未评分)", "009036041657") + "'></td>");
            }
            else if (sSum == "")
            {
                sbTemp.Append("<td><input type='text' style='WIDTH: 68px' id='sum$" + sIndex);
                sbTemp.Append("'  name='sum$" + sIndex);
                sbTemp.Append("' class='kdtext3' readonly='true' value='" + HRResource.GetResource("(未评分)", "009036041657") + "'></td>");
            }
            else
            {
                sbTemp.Append("<td><input type='text' style='WIDTH: 68px' id='sum$" + sIndex);
                sbTemp.Append("'  name='sum$" + sIndex);
                sbTemp.Append("' class='kdtext3' readonly='true' value='" + Decimal.Parse(sSum).ToString("F") + "'></td>");
            }
            return sbTemp;
        }

        /// <summary>
        /// An empty string counts as no comment. The fourth f_viewsummary argument is "true" for
        /// read-only columns, which opens the summary for viewing only.
        /// </summary>
        private StringBuilder CreateSummary(StringBuilder sbSummary, string sEmpId, string sActinstid, string sProInstId, string sIndex, bool canEdit, DataRow row)
        {
            bool bHasComment = false;
            StringBuilder sbTemp = sbSummary;
            DataRow dr = row;
            // Only DBNull and "" count as no comment, so text made only of spaces counts as a
            // filled comment.
            if (dr["Comment"] == DBNull.Value)
            {
                bHasComment = false;
            }
            else if (dr["Comment"].ToString() == "")
            {
                bHasComment = false;
            }
            else
            {
                bHasComment = true;
            }
            if (bHasComment)
            {
                // The two branches differ only in the read-only flag passed to f_viewsummary:
                // "true" for read-only columns and "false" for editable ones.
                if (!canEdit)
                {
                    sbTemp.Append("<td><a id='href$" + sIndex);
                    sbTemp.Append("' href='javascript:f_viewsummary(\"" + sEmpId);
                    sbTemp.Append("\",\"" + sProInstId);
                    sbTemp.Append("\",\"" + sActinstid);
                    sbTemp.Append("\",\"true\",\"" + sIndex);
                    sbTemp.Append("\");' style='CURSOR: hand; COLOR: blue; TEXT-DECORATION: underline'>" + HRResource.GetResource("总结与评语(已填写)", "009036041665") + "</a></td>");
                }
                else
                {
                    sbTemp.Append("<td><a id='href$" + sIndex);
                    sbTemp.Append("' href='javascript:f_viewsummary(\"" + sEmpId);
                    sbTemp.Append("\",\"" + sProInstId);
                    sbTemp.Append("\",\"" + sActinstid);
                    sbTemp.Append("\",\"false\",\"" + sIndex);
                    sbTemp.Append("\");' style='CURSOR: hand; COLOR: blue; TEXT-DECORATION: underline'>" + HRResource.GetResource("总结与评语(已填写)", "009036041665") + "</a></td>");
                }
            }
            else
            {
                // message stays empty when remarks are not allowed, so the link shows only the
                // plain summary label.
                string message = "";
                // The red "not filled" marker appears only when remarks are allowed.
                if (_allowRemark)
                {
                    message = "(<font color='red'>" + HRResource.GetResource("未填写", "009036041674") + "</font>)";
                }
                if (!canEdit)
                {
                    sbTemp.Append("<td><a id='href$" + sIndex);
                    sbTemp.Append("' href='javascript:f_viewsummary(\"" + sEmpId);
                    sbTemp.Append("\",\"" + sProInstId);
                    sbTemp.Append("\",\"" + sActinstid);
                    sbTemp.Append("\",\"true\",\"" + sIndex);
                    sbTemp.Append("\");' style='CURSOR: hand; COLOR: blue; TEXT-DECORATION: underline'>" + HRResource.GetResource("总结与评语", "009036041673"));
                    sbTemp.Append(message + "</a></td>");
                }
                else
                {
                    sbTemp.Append("<td><a id='href$" + sIndex);
                    sbTemp.Append("' href='javascript:f_viewsummary(\"" + sEmpId);
                    sbTemp.Append("\",\"" + sProInstId);
                    sbTemp.Append("\",\"" + sActinstid);
                    sbTemp.Append("\",\"false\",\"" + sIndex);
                    sbTemp.Append("\");' style='CURSOR: hand; COLOR: blue; TEXT-DECORATION: underline'>" + HRResource.GetResource("总结与评语", "009036041673"));
                    sbTemp.Append(message + "</a></td>");
                }
            }
            return sbTemp;
        }

        /// <summary>
        /// Read-only columns show Reject as "returned" in red and any other status as "submitted"
        /// in green. Editable columns show None as "returned, not handled" and anything else as
        /// "not submitted".
        /// </summary>
        private StringBuilder CreateStatus(StringBuilder sbStatus, string sEmpName, string sIndex, bool canEdit, ObjectiveActivityType objectiveActivityStatus)
        {
            StringBuilder sbTemp = sbStatus;
            string sState;
            // Read-only columns come from ReadOnly mode, a completed process, or Start or Reject
            // status, as GetEditColumnIndex decides.
            if (!canEdit)
            {
                if (objectiveActivityStatus == ObjectiveActivityType.Reject)
                {
                    sState = HRResource.GetResource("已打回", "009036041678");
                    // Returned names are collected as a comma-separated list in hdbackempname.
                    if (hdbackempname.Value == "")
                    {
                        hdbackempname.Value = sEmpName;
                    }
                    else
                    {
                        hdbackempname.Value = hdbackempname.Value + "," + sEmpName;
                    }
                    // The element id prefix is "staus$" and the name prefix is "status$", so
                    // lookups by id and by name use different strings.
                    sbTemp.Append("<td><input type='text' style='WIDTH: 80px' id='staus$" + sIndex);
                    sbTemp.Append("'  name='status$" + sIndex);
                    sbTemp.Append("' class='kdtext3' readonly='true' style='COLOR: red' value='" + sState + "'></td>");
                }
                else
                {
                    sState = HRResource.GetResource("已提交", "009036041675");
                    sbTemp.Append("<td><input type='text' style='WIDTH: 80px' id='staus$" + sIndex);
                    sbTemp.Append("'  name='status$" + sIndex);
                    sbTemp.Append("' class='kdtext3' readonly='true' style='COLOR: Green' value='" + sState + "'></td>");
                }
            }
            else
            {
                // Editable columns never have Start or Reject status, so None is the only status
                // given its own text here.
                if (objectiveActivityStatus == ObjectiveActivityType.None)
                {
                    sState = HRResource.GetResource("被打回未处理", "009036041676");
                }
                else
                {
                    sState = HRResource.GetResource("未提交", "009036041677");
                }
                sbTemp.Append("<td><input type='text' style='WIDTH: 80px' id='staus$" + sIndex);
                sbTemp.Append("'  name='status$" + sIndex);
                sbTemp.Append("' class='kdtext3' readonly='true' style='COLOR: red' value='" + sState + "'></td>");
            }
            return sbTemp;
        }

        /// <summary>
        /// Emits one table row per period KPI with one score cell per appraisee. Cell id
        /// "td_mark$j$i" is appraisee column j and KPI row i.
        /// </summary>
        private StringBuilder CreateContent(StringBuilder SbContent, ArrayList periodKPILst, int periodKPICount, ArrayList canEditArray, bool bAllowPoint, DataTable empdt)
        {
            StringBuilder sbTemp = SbContent;
            // Replaces the initial "0" with the KPI count for the client.
            objnum.Value = periodKPILst.Count.ToString();
            // Objectives and detail data for all appraisees are loaded in two queries, then
            // filtered per cell with DataTable.Select.
            DataTable objectiveTable = Objective.GetObjectiveDtByEmps(periodId, empdt);
            DataTable objectiveDetailData = ObjectiveDetailData.GetDetailDataByEmps(empdt);
            int index = 0;
            DataRow dr;
            string sColumnCanEdit;
            string sLevelScoreID, sLevelScoreName, sPoint;
            // The number of rows comes from periodKPICount, which the caller sets to
            // periodKPILst.Count, so every index i is valid.
            int rowcount = periodKPICount;
            DataRow[] ObjectiveDataRowArray, detailRowarray;
            PeriodKPI periodKPI;
            Objective objective;
            DataRow deRow;
            int i, j;

            // hdPoint_LevelInfo becomes "id~value~name" entries joined by "^". For example, two
            // levels give "a~90~A^b~80~B".
            DataTable groupScoreDT = LevelScore.GetList(this.groupid.Value);
            foreach (DataRow levelDR in groupScoreDT.Rows)
            {
                if ("" != this.hdPoint_LevelInfo.Value)
                {
                    this.hdPoint_LevelInfo.Value += "^";
                }
                this.hdPoint_LevelInfo.Value = this.hdPoint_LevelInfo.Value + levelDR["id"].ToString() + "~" + levelDR["fvalue"].ToString() + "~" + levelDR["name"].ToString();
            }

            DataView dv_objective = new DataView(objectiveTable);
            DataView dv_detail = new DataView(objectiveDetailData);
            String Fvalue = "";
            // The outer loop runs over KPI rows i and the inner loop over appraisee columns j.
            // Every row therefore has five label cells followed by exactly one cell per appraisee.
            for (i = 0; i < rowcount; i++)
            {
                periodKPI = (PeriodKPI)periodKPILst[i];
                index = i + 1;
                sbTemp.Append("<tr height='24px'>");
                // The first cell's id is the KPI's TargetId, the same value matched against KPIID
                // in the objective lookup below.
                sbTemp.Append("<td id='" + periodKPI.TargetId.ToString() + "'>" + index + "</td>");
                sbTemp.Append("<td>" + HttpUtility.HtmlEncode(periodKPI.CategoryFullName) + "</td>");
                sbTemp.Append("<td>" + HttpUtility.HtmlEncode(periodKPI.Content) + "</td>");
                sbTemp.Append("<td>" + HttpUtility.HtmlEncode(periodKPI.Standard) + "</td>");
                if (objectiveweighttype.Value.ToLower() == "weight")
                {
                    // Weight is formatted with "F". For example, a weight of 25 is shown as
                    // "25.00%" in weight mode and "25.00" otherwise, under the usual two default
                    // decimals.
                    sbTemp.Append("<td>" + periodKPI.Weight.ToString("F") + "%</td>");
                }
                else
                {
                    sbTemp.Append("<td>" + periodKPI.Weight.ToString("F") + "</td>");
                }
                for (j = 0; j < empdt.Rows.Count; j++)
                {
                    // Reset for each cell. Only a found detail row can turn it to "false".
                    sColumnCanEdit = ("true");
                    dr = empdt.Rows[j]; ;
                    // A missing objective or missing detail row produces an empty cell, which
                    // keeps the columns aligned.
                    ObjectiveDataRowArray = objectiveTable.Select("performerId='" + dr["id"].ToString() + "' and KPIID='" + periodKPI.TargetId.ToString() + "'");
                    if (ObjectiveDataRowArray.Length > 0)
                    {
                        objective = new Objective(ObjectiveDataRowArray[0]);
                        // The detail row must match this appraisee's process instance, activity
                        // instance and the objective id, so data from another activity is not
                        // shown.
                        detailRowarray = objectiveDetailData.Select("ProcInstID='" + dr["Procinstid"].ToString() + "' and ActivityInstId='" + dr["FActivityInstID"].ToString() + "' and ObjectiveID='" + objective.Id.ToString() + "'");
                        if (detailRowarray.Length > 0)
                        {
                            // A cell is locked when its column is read-only, when scoring is not
                            // allowed, or when the objective uses a formula.
                            if (((bool)canEditArray[j]) == false || bAllowPoint == false || objective.FormulaID != Guid.Empty)
                            {
                                sColumnCanEdit = ("false");
                            }
                            deRow = detailRowarray[0];
                            
                            sLevelScoreID = deRow["LevelScoreID"].ToString();
                            sLevelScoreName = deRow["LevelScoreName"].ToString();
                            sPoint =deRow["Point"].ToString();

                            // The id and the value, name, canedit and inputtype attributes are
                            // written without quotes, so each value must be a single token with no
                            // spaces.
                            sbTemp.Append("<td align='center' id=td_mark$" + j.ToString() + "$" + i.ToString());
                            // Without scoring, formula objectives still show their computed point,
                            // or "0" when it is empty. All others show "--".
                            if ("0" == inputtype.Value)
                            {
                                if (bAllowPoint)
                                {
                                   //分值格式化为两位小数
                                    if(sPoint.Length>0)
                                    {
                                       // decimal.Parse uses the current culture, the same one that
                                       // turned Point into text. For example, a Point of 85.5
                                       // becomes "85.50".
                                       Decimal dPoint = decimal.Parse(sPoint);
                                       Fvalue = dPoint.ToString("F");
                                    }else
                                    {
                                        Fvalue="";
                                    }
                                        
                                    
                                    }
                                else if (objective.FormulaID != Guid.Empty)
                                {
                                    if (sPoint.Length > 0)
                                    {
                                        Decimal dPoint = decimal.Parse(sPoint);
                                        Fvalue = dPoint.ToString("F");
                                    }
                                    else
                                    {
                                        // An empty point on a formula objective is shown as "0"
                                        // rather than left empty.
                                        Fvalue = "0";
                                    }
                                }
                                else
                                {
                                    Fvalue = "--";
                                }
                                // An empty Fvalue is written as value='' so the attribute is still
                                // present with an empty value.
                                if (Fvalue.Length == 0) sbTemp.Append(" value=''");
                                else sbTemp.Append(" value=" + Fvalue);

                            }
                            
                            else if ("1" == inputtype.Value)
                            {
                                // In inputtype "1" the value packs the level score id and the
                                // point. For example, a level score id x and a point of 85.5 give
                                // "x|85.5".
                                sbTemp.Append(" value=" + sLevelScoreID);
                                sbTemp.Append(("|" + sPoint));
                            }

                                // The name attribute packs "weight|objectiveId" for the client.
                                sbTemp.Append(" name=" + objective.Weight.ToString());
                                sbTemp.Append("|" + objective.Id.ToString());



                                sbTemp.Append(" canedit=" + sColumnCanEdit);
                                sbTemp.Append(" inputtype=" + inputtype.Value);
                                // f_td_onfocus receives the cell element with its column j and row
                                // i, the same pair as in the td_mark id.
                                sbTemp.Append(" onfocus='f_td_onfocus(this," + j.ToString());
                                sbTemp.Append("," + i.ToString() + " )'>");
                             // The cell text repeats Fvalue, so without scoring it shows "--" or
                             // the formula point, and with scoring it shows the formatted point.
                             if ("0" == inputtype.Value)
                                {
                                    sbTemp.Append(Fvalue + "</td>");
                                }
                                else if ("1" == inputtype.Value)
                            {
                                // Formula-driven objectives display their point, not a level name.
                                // An empty point leaves the cell empty.
                                if (objective.FormulaID != Guid.Empty)
                                {
                                    sbTemp.Append((sPoint.Length > 0 ? decimal.Parse(sPoint).ToString("0.00") : "") + "</td>");
                                }
                                else
                                {
                                    sbTemp.Append(HttpUtility.HtmlEncode(sLevelScoreName) + "</td>");
                                }
                            }

                        }
                        else
                        {
                            // The objective exists but has no detail row for this process and
                            // activity, so an empty cell is written.
                            sbTemp.Append("<td></td>");
                        }
                    }
                    else
                    {
                        // This appraisee has no objective for this KPI, so an empty cell is
                        // written.
                        sbTemp.Append("<td></td>");
                    }
                }
                sbTemp.Append("</tr>");
            }
            // Disposes the views and tables created in this method once every row has been
            // written.
            dv_objective.Dispose();
            dv_objective = null;
            dv_detail.Dispose();
            dv_detail = null;
            objectiveTable.Dispose();
            objectiveTable = null;
            objectiveDetailData.Dispose();
            objectiveDetailData = null;
            groupScoreDT.Dispose();
            groupScoreDT = null;
            return sbTemp;
        }

        /// <summary>
        /// Returns whether the appraisee's column can be edited. It is false in ReadOnly mode, for
        /// a completed process, and for Start or Reject activity status. The first two cases leave
        /// the status at Start, so CreateStatus shows them as submitted.
        /// </summary>
        private bool GetEditColumnIndex(Kingdee.Erp.Base.Workflow.Client.ProcessInstance procInst, Guid activityDefineId, Guid objectiveProcInstId, Guid activityInstId, out ObjectiveActivityType activityStatus)
        {
            // Set before the early returns so the out parameter always has a value, which is Start
            // on those paths.
            activityStatus = ObjectiveActivityType.Start;
            // Only the exact, case-sensitive text "true" makes every column read-only. Any other
            // value falls through to the workflow checks.
            if (Request["ReadOnly"] == "true")
            {
                return false;
            }
            // Compared as an exact string with the workflow state, so a completed process ends the
            // check before any activity lookup.
            if (procInst.State == "closed.completed")
            {
                return false;
            }

            ObjectiveActivityInsts activityInsts = ObjectiveActivityInsts.GetObjectiveActivityInsts(objectiveProcInstId, activityInstId);
            // hdActivityIndex is overwritten for each appraisee that reaches this point, so it
            // holds the last one's index.
            hdActivityIndex.Value = activityInsts.LocationIndex.ToString();
            activityStatus = activityInsts.Status;
            if (activityStatus == ObjectiveActivityType.Start || activityStatus == ObjectiveActivityType.Reject)
            {
                return false;
            }
            // Any other status, including None, leaves the column editable.
            return true;
        }

        /// <summary>
        /// Hooks Page_Load to the Load event before the base class finishes its own initialization.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Registers Page_Load as the handler for the page's Load event. OnInit calls this before
        /// base.OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
