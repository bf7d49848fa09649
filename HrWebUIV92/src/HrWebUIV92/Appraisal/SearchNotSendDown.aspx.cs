/*
 * Lists the employees, or in organisation-unit mode the units, whose appraisal objectives for the
 * chosen solution and period are not yet fully sent down, and sends them reminders. On first load
 * the page reads the mode from the query string, sets up the grid columns, and fills the solution
 * list and then the period list, which depends on the selected solution. The grid's rows come from
 * GetDatasource, which picks one of several SQL queries by mode, weight setting and objective form
 * mode. The send button rebuilds the same rows and notifies recipients. In employee mode it groups
 * notices per recipient through GenerateSendList and DoSendMessage; in unit mode it sends directly
 * per row.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Preference;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.HRWebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataRule;
using Kingdee.HR.Workflow.ClientProxy;

namespace HrWebUIV92.Appraisal
{
	public class SearchNotSendDown : KDBasePage
	{
        protected DropDownList ddlSolution;
        protected DropDownList ddlPeriod;
        /// <summary>
        /// Grid of pending rows; its key field is EM_ID, which in unit mode holds the unit ID
        /// rather than an employee ID.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected LinkButton lbSend;
        /// <summary>
        /// Holds script text for a browser alert after a send; Page_Load clears it on every
        /// request.
        /// </summary>
        protected Literal ltscript;
        /// <summary>
        /// When checked, GenerateSendList makes each listed employee a recipient of their own
        /// reminder.
        /// </summary>
        protected CheckBox chkChecked;
        /// <summary>
        /// When checked, the objective senders returned by Solution.GetObjectiveSender for each row
        /// also receive the reminder.
        /// </summary>
        protected CheckBox chkObjectSender;
        /// <summary>
        /// When checked, each id in hdRecipientId receives reminders about every listed employee.
        /// </summary>
        protected CheckBox chkSendPerson;
        /// <summary>
        /// Semicolon-separated recipient employee ids, read only when chkSendPerson is checked.
        /// </summary>
        protected HtmlInputHidden hdRecipientId;
        /// <summary>
        /// Comma-separated employee ids that GetDatasource turns into an IN list when
        /// hdSelectedDataSource is "1".
        /// </summary>
        protected HtmlInputHidden hdSelectedId;
        /// <summary>
        /// "0" sends system messages; any other value sends SMS, but only while the
        /// SendSMSNotFinishObjective profile setting is on.
        /// </summary>
        protected HtmlInputHidden hdSendType;
        protected HtmlInputHidden hdSelectedDataSource;
        protected TextBox txtRecipient;
        protected Panel pnlVisible;
        /// <summary>
        /// Filled by GetDatasource with an explanation of the * marker when at least one row
        /// carries it; cleared on every data fetch.
        /// </summary>
        protected Label lblStarNote;

        /// <summary>
        /// Page mode kept in ViewState across postbacks: 1 means organisation units are listed, any
        /// other value means employees. It is written on the first load; the getter unboxes the
        /// stored value directly.
        /// </summary>
        protected int examType {
            get { return (int)this.ViewState["examType"]; }
            set { this.ViewState["examType"] = value; }
        }
        /// <summary>
        /// Kept in ViewState from the SendSMSNotFinishObjective profile setting read on first load;
        /// lbSend_Click reads that setting again instead of this value.
        /// </summary>
        protected bool IsSendSms
        {
            get
            {

                return (bool)this.ViewState["IsSendSms"];
            }
            set
            {

                this.ViewState["IsSendSms"] = value;
            }
        }
        /// <summary>
        /// Permission code kept in ViewState; the getter yields an empty string until Page_Load has
        /// stored a value.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
		/// <summary>
		/// Sets up the page on the first request only; postbacks keep dropdown selections and grid
		/// state and rely on the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(HrWebUIV92.Appraisal.SearchNotSendDown));
            // Cleared on every request so the alert written by a previous send does not pop up
            // again on the next postback.
            this.ltscript.Text = "";
			if (!this.IsPostBack)
			{
                // Starts a log step; the returned status is handed back to LogEnd at the end of
                // the first-load block.
                int stepStatus = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
                // A missing examType parameter means employee mode (0); a non-numeric value makes
                // int.Parse throw.
                examType = Request["examType"] == null ? 0 : int.Parse(Request["examType"]);
                IsSendSms = BaseInfo.IsSystemProfileSetTrue("SendSMSNotFinishObjective"); 
                System.Guid[] deptIDs = new System.Guid[1];
                // Employee mode: columns 1 to 3 show name, position and organisation unit, and the
                // send options panel is shown.
                if (examType != 1)
                {
                    this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036040054");
                    this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039567");
                    this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("所在组织单元", "009036043530");
                    pnlVisible.Visible = true;
                    // Fixed id passed to GetPermissionCode; each mode uses a different id, and the
                    // result is stored in RangesCode.
                    deptIDs[0] = new System.Guid("5dc8ad71-4a43-42d6-8e94-228960d937ef");
                    RangesCode = WebUtils.GetPermissionCode(deptIDs);
                }
                else
                {
                    // Unit mode: column 1 is widened for the unit name, column 2 (position) is
                    // hidden, and column 3 shows the unit's responsible person. The send options
                    // panel is hidden because unit-mode sending ignores the checkboxes.
                    this.dgItemList.Columns[1].ItemStyle.Width = 380;
                    this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009036041493");
                    this.dgItemList.Columns[2].Visible = false;
                    this.dgItemList.Columns[3].ItemStyle.Width = 100;
                    this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
                    pnlVisible.Visible = false;
                    deptIDs[0] = new System.Guid("8b1503d0-268a-4b52-813d-714fb2694e94");
                    RangesCode = WebUtils.GetPermissionCode(deptIDs);
                }
                // Column 4 is shared by both modes and shows the SendDownWeight text that the
                // queries build.
                this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("下达目标数权重和", "009036043531");

				// Order matters: the period list is built from the selected solution, and the
				// grid's data comes from GetDatasource, which reads the selected period.
				Init_DDLSolution();
				Init_DDLPeriod();
                this.dgItemList.DataBind();

                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(stepStatus, 0);
			}		
		}
		
		/// <summary>
		/// Fills the solution list with solutions in Assigned status within the user's permitted
		/// ranges for the current examType.
		/// </summary>
		protected void Init_DDLSolution()
		{
            // Permission ranges for a fixed function id; an empty array means the user has no
            // explicit range.
            string[] validRanges = WebUtils.GetUserPermissionLayerRanges(new System.Guid("d0e064cf-7fa7-4c72-8af0-cc9f38b8a71f"));
            // Without explicit ranges, the current employee's company code is used as the only
            // range; with no company, the list stays empty, and so do the period list and the
            // grid.
            if (validRanges.Length == 0)
            {
                Company uCompany = WebUtils.CurrentEmployee.Company;
                if (uCompany != null)
                {
                    validRanges = new string[1];
                    validRanges[0] = uCompany.Code;
                }   
                else 
                {
                    return;
                }
            }
			ArrayList solutions = Solution.GetSolutionList(validRanges, examType);
		
			foreach (Solution solution in solutions)
			{				
				// Only Assigned solutions are offered; the item value is the solution Id as a
				// string, which Init_DDLPeriod and lbSend_Click parse back with new Guid.
				if (solution.Status.Equals(SolutionStatus.Assigned))
				{
					ListItem item = new ListItem(solution.Name,solution.Id.ToString());
					ddlSolution.Items.Add(item);
				}					
			}
		}

		/// <summary>
		/// Rebuilds the period list for the selected solution; it is called on first load and
		/// whenever the solution changes.
		/// </summary>
		protected void Init_DDLPeriod()
		{
			// Cleared first so periods of a previously selected solution never stay in the list.
			ddlPeriod.Items.Clear();
			// With no solution selected, or when the solution cannot be loaded, the list stays
			// empty and GetDatasource returns an empty table.
			if (ddlSolution.SelectedIndex >= 0)
			{
				Solution solution = Solution.GetSolution(new System.Guid(ddlSolution.SelectedItem.Value));
				if (solution == null)
					return;
				ArrayList periods = solution.Periods;
				foreach (Period period in periods)
				{
					// Only Assigned periods are listed; each item shows its validity range as
					// short dates and carries the period Id as its value.
					if (period.Status.Equals(PeriodStatus.Assigned))
					{
						ListItem item = new ListItem(HRResource.GetResource("从[","009036039801") + period.ValidFrom.ToShortDateString()
							+ HRResource.GetResource("]至[", "009036042618") + period.ValidTo.ToShortDateString() + "]", period.Id.ToString());
						ddlPeriod.Items.Add(item);
					}					
				}
			}
		}

		/// <summary>
		/// Grid data handler; it supplies the rows from GetDatasource and keys them by EM_ID.
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid g=(Kingdee.Web.UI.WebControls.KDGrid)sender;
			
			g.DataSource = GetDatasource();
			g.DataKeyField = "EM_ID";
		}

		/// <summary>
		/// Builds the pending list for the selected period. It returns an empty table when no
		/// period is selected or the solution uses comprehensive evaluation. Otherwise it runs one
		/// of four parameterised queries and returns the result. The queries use positional ?
		/// markers, so the order of the parameters passed with each query must match the order of
		/// the markers in its text.
		/// </summary>
		protected DataTable GetDatasource()
		{
			
            // Reset here so a * note from an earlier selection disappears when the new result has
            // no starred rows.
            lblStarNote.Text = "";
			if (ddlPeriod.SelectedIndex < 0)
			{
				return new DataTable();
			}
			System.Guid periodId = new System.Guid(ddlPeriod.SelectedItem.Value);
			Period period = Period.GetPeriod(periodId);
			Solution solution = period.Solution;
            if (solution.AppraiseMethod == AppraiseMethod.ComprehensiveEvaluation)
            {
                return new DataTable();
            }
			System.Guid solutionId = solution.Id;
            // Target total for objective weights. With weight-type objectives it stays 100 and
            // child objectives are compared with a literal 100. With score-type objectives it
            // becomes the solution's MaxScore, for example 50, and each child group is compared
            // with its parent objective's Weight through the correlated subquery on A.FParentID.
            decimal maxscore = new decimal(100);
            string targetScoreAmount = "100";
            if (solution.ObjectiveWeightType == ObjectiveWeightEnum.Score)
            {
                maxscore = solution.MaxScore;
                targetScoreAmount = "(SELECT WEIGHT FROM AP_Objective B WHERE B.ID=A.FParentID)";
                
            }
           // WeightOver equal to 1 selects the first query below, but only for weight-type
           // solutions.
           bool isWeightOver=solution.WeightOver== 1;
            DataTable dt;
            string strsql;

            if (examType != 1)
            {
                // Lists performers of the solution who have at least one objective not yet sent
                // down in the period, or who have no objectives at all in it. SendDownWeight reads
                // count(sum/total), for example 3(60.00/100) for three sent objectives weighing
                // 60. Five parameters: period, period, solution, period, period.
                if (isWeightOver && solution.ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                {
                    strsql = @"SELECT A.EM_ID, U.ID AS UserID, A.Name AS EName,C.Name AS PName, C.ID AS PID, D.FULLName AS UName,E.position_id AS PerformerID,
							        'SendDownWeight' = 
							            Cast((SELECT Count(*) 
                                                  FROM AP_Objective 
							                      WHERE PerformerID = A.EM_ID AND IsSendDown = 1 AND PeriodID = ?) AS nvarchar(50))
							            + '('+Cast(Cast((SELECT Sum(Weight) 
                                                             FROM AP_Objective 
							                                 WHERE PerformerID = A.EM_ID AND IsSendDown = 1 AND PeriodID = ?) AS numeric(28,2)) AS nvarchar(12))
							            +'/' + CASE WHEN G.ObjectiveWeightType = 0 THEN '100' ELSE 
							            CAST(CAST(G.Score_max AS numeric(28,2)) AS nvarchar(12)) END + ')'
								FROM HM_Employees A 
                                    INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
                                    INNER JOIN ORG_Position C ON B.positionId = C.ID
                                    INNER JOIN ORG_Unit D ON C.unitID = D.ID
                                    INNER JOIN AP_Solution_Performers E ON (E.position_id = C.ID OR E.position_id = A.EM_ID)
                                    INNER JOIN AP_Solutions G ON E.solution_id = G.ID
                                    INNER JOIN HRMS_Users U ON A.EM_ID = U.FEmpID
								WHERE A.Status = 1 AND B.IsPrimary = 1 AND C.IsDelete = 0 AND D.StatusID = 1
									AND E.solution_id = ? 								
									AND (A.EM_ID IN
									(select distinct performerid from AP_Objective
where isSendDown = 0
and periodid= ?) or A.Em_id not in (select distinct performerid from AP_Objective where periodid= ?))";
                }
                else if (period.ObjectiveFormMode == 0)
                {
                    // Lists performers of the solution except those whose sent-down objectives in
                    // the period sum exactly to maxscore, and except employees on the solution's
                    // exclusion list. Six parameters: period, period, solution, period, maxscore,
                    // solution.
                    strsql = @"SELECT A.EM_ID, U.ID AS UserID, A.Name AS EName,C.Name AS PName, C.ID AS PID, D.FULLName AS UName,E.position_id AS PerformerID,
							        'SendDownWeight' = 
							            Cast((SELECT Count(*) 
                                                  FROM AP_Objective 
							                      WHERE PerformerID = A.EM_ID AND IsSendDown = 1 AND PeriodID = ?) AS nvarchar(50))
							            + '('+Cast(Cast((SELECT Sum(Weight) 
                                                             FROM AP_Objective 
							                                 WHERE PerformerID = A.EM_ID AND IsSendDown = 1 AND PeriodID = ?) AS numeric(28,2)) AS nvarchar(12))
							            +'/' + CASE WHEN G.ObjectiveWeightType = 0 THEN '100' ELSE 
							            CAST(CAST(G.Score_max AS numeric(28,2)) AS nvarchar(12)) END + ')'
								FROM HM_Employees A 
                                    INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
                                    INNER JOIN ORG_Position C ON B.positionId = C.ID
                                    INNER JOIN ORG_Unit D ON C.unitID = D.ID
                                    INNER JOIN AP_Solution_Performers E ON (E.position_id = C.ID OR E.position_id = A.EM_ID)
                                    INNER JOIN AP_Solutions G ON E.solution_id = G.ID
                                    INNER JOIN HRMS_Users U ON A.EM_ID = U.FEmpID
								WHERE A.Status = 1 AND B.IsPrimary = 1 AND C.IsDelete = 0 AND D.StatusID = 1
									AND E.solution_id = ? 								
									AND A.EM_ID NOT IN
									(SELECT DISTINCT PerformerID
										FROM AP_Objective 
										WHERE IsSendDown = 1 AND PeriodID = ?
										GROUP BY PerformerID 
										HAVING sum(Weight) = ? )
									AND A.EM_ID NOT IN
									(SELECT employee_id 
                                         FROM AP_Solution_NotIncludeEmpList 
                                         WHERE solution_id = ?)";
                }
                else
                {
                    // Form mode other than 0 checks two levels. A performer is listed for any of
                    // five reasons: sent level-1 weights do not add up to maxscore; level-1
                    // objectives exist but none is sent; no objective exists in the period; sent
                    // child objectives under a parent do not add up to targetScoreAmount; or a
                    // parent has child objectives that are all unsent (W.NUM = Y.NUM).
                    // SendDownWeight is * when the level-1 sum already equals the total, so the
                    // row is listed for a child-level reason. Sixteen parameters, in the order
                    // passed below.
                    strsql = @"SELECT A.EM_ID, U.ID AS UserID, A.Name AS EName,C.Name AS PName, C.ID AS PID, D.FULLName AS UName,E.position_id AS PerformerID,
									'SendDownWeight' = 
                                        CASE WHEN (Cast(Cast((SELECT Sum(Weight) 
                                                                  FROM AP_Objective 
									                              WHERE PerformerID = A.EM_ID AND IsSendDown = 1 AND FLEVEL = 1  
									                                  AND PeriodID = ?)  AS numeric(28,2)) AS nvarchar(12))) 
									           =(CASE WHEN G.ObjectiveWeightType = 0 THEN '100.00' 
                                         ELSE CAST(CAST(G.Score_max AS numeric(28,2)) AS nvarchar(12)) END) THEN '*' 
                                         ELSE Cast((SELECT Count(*) 
                                                        FROM AP_Objective 
									                    WHERE PerformerID = A.EM_ID AND IsSendDown = 1 AND PeriodID = ?) AS nvarchar(50))
									          + '('+Cast(Cast((SELECT Sum(Weight) 
                                                                   FROM AP_Objective 
									                               WHERE PerformerID = A.EM_ID AND IsSendDown = 1 AND FLEVEL = 1 AND PeriodID = ?)  AS numeric(28,2)) AS nvarchar(12))
									                                   +'/' + CASE WHEN G.ObjectiveWeightType = 0 THEN '100.00' 
                                         ELSE CAST(CAST(G.Score_max AS numeric(28,2)) AS nvarchar(12)) END + ')' END 
								FROM HM_Employees A 
									INNER JOIN HRMS_Users U ON U.FEmpID = A.EM_ID
									INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID 
									INNER JOIN ORG_Position C ON B.positionId = C.ID 
									INNER JOIN ORG_Unit D ON C.unitID = D.ID 
									INNER JOIN AP_Solution_Performers E ON E.position_id = C.ID OR E.position_id = A.EM_ID 
									INNER JOIN AP_Solutions G ON E.solution_id = G.ID 
								WHERE A.Status = 1 AND B.IsPrimary = 1 AND C.IsDelete = 0 AND D.StatusID = 1
									AND E.solution_id = ?								
									AND A.EM_ID IN
									(SELECT DISTINCT PerformerID
										FROM AP_Objective 
										WHERE IsSendDown = 1 
											AND FLEVEL = 1   
											AND PeriodID = ?
										GROUP BY PerformerID 
										HAVING sum(Weight) <> ? 
									UNION
									 SELECT DISTINCT PerformerID 
                                         FROM AP_Objective 
										 WHERE FLEVEL = 1 AND PeriodID = ? 
											 and PerformerID not in 
											 (SELECT DISTINCT PerformerID 
											       FROM AP_Objective 
											       WHERE FLEVEL = 1 AND ISSENDDOWN=1 AND PeriodID = ?
											 ) 
									UNION 
									 SELECT DISTINCT A.EM_ID 
										 FROM HM_Employees A 
										     INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID 
										     INNER JOIN ORG_Position C ON B.positionId = C.ID 
										     INNER JOIN ORG_Unit D ON C.unitID = D.ID 
										     INNER JOIN AP_Solution_Performers E ON E.position_id = C.ID OR E.position_id = A.EM_ID 
										 WHERE E.solution_id = ? AND A.EM_ID NOT IN
                                             (SELECT PerformerID FROM AP_Objective WHERE PERIODID=?)
									UNION 
									 SELECT DISTINCT A.PerformerID 
										FROM  AP_Objective A	
										WHERE IsSendDown = 1 AND PeriodID = ? AND FLEVEL <> 1 
										GROUP BY A.performerid,A.FParentID
										HAVING sum(A.Weight)<>" + targetScoreAmount
                                        +@" UNION ALL
								--获得建立子目标但未下达任何子目标的数据
								SELECT DISTINCT W.performerid 
								FROM 
								--通过被考核人和父目标分组，获得存在未下达子目标的未下达子目标的数量
									(SELECT performerid,FParentID,COUNT(*) AS Num From  AP_Objective 	
									Where PeriodID = ?
									AND FLevel <> 1 
									AND IsSendDown = 0 
									AND FParentID IN
								--子查询：获取存在已建立但有未下达子目标的父目标ID
									( Select FParentID  
									From  AP_Objective 	
									Where PeriodID = ? 
									AND FLevel <> 1 
									AND IsSendDown = 0
									Group By performerid,FParentID)
									Group By performerid,FParentID) W
								LEFT JOIN 
								--通过被考核人和父目标分组，获得存在未下达子目标的所有子目标的数量
									(SELECT performerid,FParentID,COUNT(*) AS Num From  AP_Objective 	
									Where PeriodID = ?
									AND FLevel <> 1  
									AND FParentID IN
								--子查询：获取存在已建立但有未下达子目标的父目标ID
									(Select FParentID  
									From  AP_Objective 	
									Where PeriodID = ?
									AND FLevel <> 1 
									AND IsSendDown = 0
									Group By performerid,FParentID)
									Group By performerid,FParentID) AS Y 
								ON W.FParentID=Y.FParentID
								--只获取未下达子目标的数量和所有子目标的数量相等的数据，从而得知是否有完全未下达的子目标数据
								WHERE W.NUM = Y.NUM)
								AND A.EM_ID NOT IN
								(Select employee_id From AP_Solution_NotIncludeEmpList Where solution_id = ?) ";
                }

                // When the client marks a selection, the rows are further limited to the
                // comma-separated ids in hdSelectedId. This text goes after the mode-specific
                // WHERE clause and before ORDER BY.
                if (this.hdSelectedDataSource.Value == "1")
                {
                    strsql += @" AND A.EM_ID IN (" + getSelectedList(this.hdSelectedId.Value) + ")";
                }
                // Rows are ordered by position code (C); only the employee queries have this
                // alias.
                strsql += " Order by C.Code";
                // Same three-way choice as when the query text was picked, so the parameter list
                // always matches the query text chosen above.
                if (isWeightOver && solution.ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                {
                    DbUtils.RunSelectCommand(strsql, out dt,
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", solutionId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId));
                }
                else if (period.ObjectiveFormMode == 0)
                {
                    // maxscore fills the HAVING sum(Weight) = ? marker and is the only decimal
                    // parameter in this query.
                    DbUtils.RunSelectCommand(strsql, out dt,
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", solutionId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeDecimalInParam("", maxscore),
                                             DbUtils.MakeGuidInParam("", solutionId));
                }
                else
                {
                    // Parameter order follows the markers: the three SendDownWeight subqueries,
                    // the solution filter, the level-1 sum group with maxscore, the two level-1
                    // unsent checks, the no-objective branch, the child-sum branch, the four
                    // unsent-child subqueries, and the exclusion list.
                    DbUtils.RunSelectCommand(strsql, out dt,
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", solutionId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeDecimalInParam("", maxscore),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", solutionId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", periodId),
                                             DbUtils.MakeGuidInParam("", solutionId));
                    // The * rows are built by the SQL above; the note explains them, with wording
                    // for weights by default and for scores when the solution uses score-type
                    // objectives.
                    if (dt.Select("SendDownWeight='*'").Length > 0)
                    {
                        lblStarNote.Text = HRResource.GetResource("列表中的 * 号表示存在同一父指标下的已下达子指标的权重之和小于100%", "009036043558");
                        if(solution.ObjectiveWeightType == ObjectiveWeightEnum.Score){
                            lblStarNote.Text = HRResource.GetResource("列表中的 * 号表示存在同一父指标下的已下达子指标的目标分值之和小于父指标的目标分值 ", "009036043559");
                        }
                    }
                }
            }
            else 
            {
                // Unit mode lists organisation units that are solution performers, each joined to
                // the employee linked through AP_Solution_Employee with FType 0 and to that
                // employee's user and position. Columns are aliased to the employee-mode names so
                // the grid and lbSend_Click read them the same way: EM_ID and EName hold the unit,
                // UName the employee, and PName is a constant 0. Units whose sent-down weights sum
                // exactly to maxscore are left out.
                strsql = 
                    @"SELECT D.ID AS EM_ID,D.FULLName AS EName,0 AS PName,H.ID AS PID,J.Name AS UName,U.ID AS UserID,E.position_id AS PerformerID,
									'SendDownWeight' = 
										Cast((SELECT Count(*) 
                                                  FROM AP_Objective 
										          WHERE PerformerID = D.ID AND IsSendDown = 1 AND PeriodID = ?) AS nvarchar(50))
										+ '('+Cast(Cast((SELECT Sum(Weight) 
                                                             FROM AP_Objective
										                     WHERE PerformerID = D.ID AND IsSendDown = 1 AND PeriodID = ?)  AS numeric(28,2)) AS nvarchar(12))
										+'/' + CASE WHEN G.ObjectiveWeightType = 0 THEN '100' 
                                               ELSE CAST(CAST(G.Score_max AS numeric(28,2)) AS nvarchar(12)) END + ')'
								FROM ORG_Unit D
									INNER JOIN AP_Solution_Performers E ON E.position_id=D.id AND D.StatusID = 1
									INNER JOIN AP_Solutions G ON G.ID = E.solution_id
									INNER JOIN AP_Solution_Employee K ON E.Id=K.FPerformerID AND K.FType=0
									INNER JOIN HM_Employees J ON K.EM_ID = J.EM_ID AND J.Status = 1
									INNER JOIN HRMS_Users U ON J.EM_ID = U.FEmpID 
									INNER JOIN ORG_Position_Employee I ON J.EM_ID = I.EMID AND J.Status = 1 AND K.FPositionID = I.PositionID
									INNER JOIN ORG_Position H ON I.positionId = H.ID AND H.IsDelete=0
								WHERE E.solution_id = ? AND D.ID NOT IN 
								    (SELECT DISTINCT PerformerID 
                                         FROM AP_Objective 
                                         WHERE IsSendDown = 1 AND PeriodID = ? 
                                         GROUP BY PerformerID  
                                         HAVING sum(Weight) = ? )";

                // Five parameters: period, period, solution, period, maxscore.
                DbUtils.RunSelectCommand(strsql, out dt,
                                               DbUtils.MakeGuidInParam("", periodId),
                                               DbUtils.MakeGuidInParam("", periodId),
                                               DbUtils.MakeGuidInParam("", solutionId),
                                               DbUtils.MakeGuidInParam("", periodId),
                                               DbUtils.MakeDecimalInParam("", maxscore));  
            }



            return dt;


				
		}
     
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler and the control event
        /// handlers are attached before the page raises those events.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.ddlSolution.SelectedIndexChanged += new System.EventHandler(this.ddlSolution_SelectedIndexChanged);
            this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
            this.lbSend.Click +=  new System.EventHandler(this.lbSend_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// A new solution means new periods, so the period list is rebuilt before the grid is bound
		/// again.
		/// </summary>
		private void ddlSolution_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Init_DDLPeriod();		
            this.dgItemList.DataBind();
		}

        /// <summary>
        /// Only the grid needs refreshing; the solution list does not depend on the period.
        /// </summary>
        private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Maps each recipient id to the list of employee ids it should be reminded about, using
        /// the checkboxes to decide who receives notices for each row. For example, with chkChecked
        /// set and rows E1 and E2, the table holds E1→[E1] and E2→[E2]. Adding recipient R through
        /// chkSendPerson gives R→[E1, E2]. With no checkbox set the table is empty and
        /// DoSendMessage sends nothing.
        /// </summary>
        public Hashtable GenerateSendList(DataTable dt)
        {
            Hashtable ht = new Hashtable();
            System.Guid periodId = new System.Guid(ddlPeriod.SelectedItem.Value);
            Period period = Period.GetPeriod(periodId);
            Solution solution = period.Solution;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // EM_ID and PID come from the employee-mode query columns, so this method expects
                // the employee-mode table.
                string eid = dt.Rows[i]["EM_ID"].ToString();
                string positionId = dt.Rows[i]["PID"].ToString();
                //adjust employee Current
                if (this.chkChecked.Checked)
                {
                    this.AdjustHash(ht, eid, eid);
                }
                //adjust employee object-sended

                if (this.chkSendPerson.Checked)
                {
                    // hdRecipientId is split on ';'. Empty pieces, for example from a trailing
                    // ';', are dropped so that only real ids become keys.
                    string[] eids = this.hdRecipientId.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < eids.Length; j++)
                    {
                        this.AdjustHash(ht, eids[j], eid);
                    }
                }
                //adjust employee higher up owner
                if (this.chkObjectSender.Checked)
                {
                    //得到当前员工担任的主岗位合适的考评人列表
                    string performerId = dt.Rows[i]["PerformerID"].ToString();
                    // Objective senders are looked up per row from the performer id, the solution
                    // and the row's position; each returned EM_ID becomes a recipient of this
                    // employee.
                    DataTable objectives = Solution.GetObjectiveSender(new System.Guid(performerId), solution.Id, new System.Guid(positionId));
                    for (int k = 0; k < objectives.Rows.Count; k++)
                    {
                        this.AdjustHash(ht, objectives.Rows[k]["EM_ID"].ToString(), eid);
                    }
                }
            }
            return ht;
        }

        /// <summary>
        /// Sends one notice per recipient in the table, naming the employees it covers, as a system
        /// message or, when isSendSmsFlag is set, as an SMS to the recipient's mobile number. The
        /// SMTP and notification settings are copied into Message's static fields before any
        /// message is sent.
        /// </summary>
        private void DoSendMessage(Hashtable ht, bool isSendSmsFlag)
        {
            string doSendSubject, doSendContent;
            string message = "";

            Period period = Period.GetPeriod(new System.Guid(ddlPeriod.SelectedItem.Value));
            Solution solution = period.Solution;
            // Reason text added to the longer message: under 100% for weight-type solutions, or
            // under MaxScore with two decimals for score-type solutions.
            string targetScoreAmount = HRResource.GetResource("目标权重和小于100%", "009036043535");
            if (solution.ObjectiveWeightType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveWeightEnum.Score)
            {
                targetScoreAmount = HRResource.GetResource("目标分值和小于", "009036043536") + solution.MaxScore.ToString("0.00");
            }
         
            //Send Message for Position
            Message.m_stmp = NoticeSettings.SMTPADDRESS;
            Message.m_account = NoticeSettings.SMTP_Account;
            Message.m_password = NoticeSettings.SMTP_Password;
            Message.m_authenType = NoticeSettings.SMTP_AuthenType;
            Message.m_sendemai = NoticeSettings.IsSendEmail;
            Message.m_sendsms = NoticeSettings.IsSendSms;
            Message.m_adminEmail = NoticeSettings.AdminEmail;
            System.Guid ownerId = WebUtils.CurrentUser.ID;

            IDictionaryEnumerator e = ht.GetEnumerator();
            while (e.MoveNext())
            {
                // Shorter text: at most three names followed by an "etc." marker, then the
                // solution and period. This is the text sent by SMS.
                doSendContent = message
                    + GetMessage((ArrayList)e.Value, true) + " "
                    + HRResource.GetResource(" 在“", "009036041278") +
                    solution.Name + HRResource.GetResource("”考核周期 ([", "009036043537")
                     + period.ValidFrom.ToShortDateString()
                    + "]--[" + period.ValidTo.ToShortDateString() +
                    HRResource.GetResource("]) 的考核目标下达还没有全部完成", "009036043538");
                if (!isSendSmsFlag)
                {
                    // Longer text: every name, the same solution and period, and the reason with
                    // the request to finish sending down. It is built only for system messages.
                    doSendSubject = message
                    + GetMessage((ArrayList)e.Value, false) + " "
                    + HRResource.GetResource(" 在“", "009036041278") +
                        solution.Name + HRResource.GetResource("”考核周期 ([", "009036043537")
                        + period.ValidFrom.ToShortDateString()
                        + "]--[" + period.ValidTo.ToShortDateString() +
                    HRResource.GetResource("]) 的考核目标下达还没有全部完成", "009036043538") +
                    "(" + targetScoreAmount + HRResource.GetResource("），为避免考核成绩受影响，请及时完成所有目标的下达工作。", "009036043540");
                    // The hash key is an employee id; the message goes to that employee's user
                    // account. The shorter text is passed before the longer one, the same order
                    // used in unit mode.
                    Employee employee = new Employee(new System.Guid(e.Key.ToString()));
                    System.Guid recipientId = employee.userID;
                    Message.SendMessageForSingle(recipientId, ownerId, doSendContent, doSendSubject); 
                }
                else 
                {
                    // Recipients without a mobile number after trimming are skipped silently.
                    string mobile = new Employee(new System.Guid(e.Key.ToString())).Mobile.Trim();
                    if (mobile.Length > 0)
                    {
                        SynSendToSmsTask smsMessage = new SynSendToSmsTask(mobile, doSendContent, true);
                        smsMessage.SendSms();        
                    }
                }
               
            }
        }

        /// <summary>
        /// Joins the names of the given employee ids with the localised separator. When IsTitle is
        /// true and there are more than three ids, it stops after the third name and adds the
        /// "etc." marker. For example, five ids give A、B、C plus the marker; exactly three give all
        /// three with no marker.
        /// </summary>
        private string GetMessage(ArrayList al, bool IsTitle)
        {
            string result = "";
            for (int i = 0; i < al.Count; i++)
            {
                if (i != 0)
                {
                    result += HRResource.GetResource("、", "009036043548");
                }
                result += new Employee(DbUtils.GetGuidValue(al[i].ToString())).Name;

                if (IsTitle && i == 2 && al.Count > 3)
                {
                    result += HRResource.GetResource("等", "009036043547");
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds eid to rid's list, creating the list on first use; an employee already in the list
        /// is not added twice, so overlapping checkbox choices do not repeat names.
        /// </summary>
        private void AdjustHash(Hashtable ht, string rid, string eid)
        {
            if (ht.Contains(rid))
            {
                ArrayList al = (ArrayList)ht[rid];
                if (!al.Contains(eid))
                {
                    al.Add(eid);
                }
            }
            else
            {
                ArrayList al = new ArrayList();
                al.Add(eid);
                ht.Add(rid, al);
            }
        }

        /// <summary>
        /// Sends reminders for the currently selected period. It rebuilds the rows with
        /// GetDatasource, including any hdSelectedId filter, instead of reading them from the grid.
        /// Mode 0 goes through GenerateSendList and DoSendMessage. Any other examType value takes
        /// the unit branch.
        /// </summary>
        private void lbSend_Click(object sender, System.EventArgs e)
        {
            if (examType == 0)
            {
                if (ddlPeriod.SelectedIndex < 0)
                {
                    return;
                }
                DataTable dt = GetDatasource();
                Hashtable ht = GenerateSendList(dt);
                // SMS is sent only while the profile setting is on; otherwise nothing is sent and
                // no alert is shown.
                if (this.hdSendType.Value == "0")
                {
                    DoSendMessage(ht, false);
                    this.ltscript.Text = "alert('" + HRResource.GetResource("消息已发送！ ", "009036043541") + "');";
                }
                else if (BaseInfo.IsSystemProfileSetTrue("SendSMSNotFinishObjective"))
                {
                    DoSendMessage(ht, true);
                    this.ltscript.Text = "alert('" + HRResource.GetResource("消息已发送！ ", "009036043541") + "');";
                }
            }
            else
            {
                // Unit branch: nothing happens when there are no rows, including when no period is
                // selected, because GetDatasource then returns an empty table.
                DataTable dt = GetDatasource();
                if (dt.Rows.Count <= 0)
                {
                    return;
                }
                Period period = Period.GetPeriod(new System.Guid(ddlPeriod.SelectedItem.Value));
                Solution solution = period.Solution;

                string targetScoreAmount = HRResource.GetResource("目标权重和小于100%", "009036043535");
                if (solution.ObjectiveWeightType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveWeightEnum.Score)
                {
                    targetScoreAmount = HRResource.GetResource("目标分值和小于", "009036043536") + solution.MaxScore.ToString("0.00");
                }

                string doSendSubject, doSendContent;
                //Send Message for Position
                Message.m_stmp = NoticeSettings.SMTPADDRESS;
                Message.m_account = NoticeSettings.SMTP_Account;
                Message.m_password = NoticeSettings.SMTP_Password;
                Message.m_authenType = NoticeSettings.SMTP_AuthenType;
                Message.m_sendemai = NoticeSettings.IsSendEmail;
                Message.m_sendsms = NoticeSettings.IsSendSms;
                Message.m_adminEmail = NoticeSettings.AdminEmail;
                System.Guid ownerId = WebUtils.CurrentUser.ID;
                //给绩效考核部门负责人发送催办消息
                string sendName = HRResource.GetResource("组织单元", "009036041493");
                // Each unit row notifies its linked user (UserID), then the objective senders for
                // that performer, or, failing that, the owners of the row position's higher-up
                // position.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    doSendSubject = HRResource.GetResource("组织单元{0}的考核目标下达还没有全部完成，考核方案：{1}，考核周期：[{2}]--[{3}]", "009036043557");
                    doSendSubject = string.Format(doSendSubject, dt.Rows[i]["EName"].ToString(),
                                                                        solution.Name, period.ValidFrom.ToShortDateString(),
                                                                        period.ValidTo.ToShortDateString());
                    doSendContent = sendName + dt.Rows[i]["EName"].ToString()
                        + HRResource.GetResource(" 在“", "009036041278") + 
                        solution.Name + HRResource.GetResource("”考核周期 ([", "009036043537")
                        + period.ValidFrom.ToShortDateString()
                        + "]--[" + period.ValidTo.ToShortDateString() +
                        HRResource.GetResource("]) 的考核目标下达还没有全部完成", "009036043538") +
                        "(" + targetScoreAmount + HRResource.GetResource("），为避免考核成绩受影响，请及时完成所有目标的下达工作。", "009036043540");
                    // 绩效考核部门负责人
                    try
                    {
                        // An exception anywhere in this block skips the remaining recipients for
                        // this row only; the empty catch lets the loop go on with the next unit.
                        Message.SendMessageForSingle(new System.Guid(dt.Rows[i]["UserID"].ToString()), ownerId, doSendSubject, doSendContent);
                        Solution sln = null;
                        if (ddlSolution.SelectedIndex >= 0)
                        {
                            sln = Solution.GetSolution(new System.Guid(ddlSolution.SelectedItem.Value));
                        }
                        if (sln != null)
                        {
                            // When the selected solution returns a non-null sender collection,
                            // those senders are notified and continue skips the higher-up
                            // fallback, even if the collection is empty.
                            EmployeeCollection employees = sln.GetObjectiveSender((System.Guid)dt.Rows[i]["PerformerID"]);
                            if (employees != null)
                            {
                                foreach (Employee employee in employees)
                                {
                                    Message.SendMessageForSingle(employee.userID, ownerId, doSendSubject, doSendContent);
                                }
                                continue;
                            }

                            // Fallback: owners of the position above the row's PID position; with
                            // no higher-up position nobody else is notified.
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(new System.Guid(dt.Rows[i]["PID"].ToString())).HigherUp;
                            if (pos != null)
                            {
                                EmployeeCollection managers = pos.Owners;
                                if (managers.Count > 0)
                                {
                                    foreach (Employee employee in managers)
                                    {
                                        Message.SendMessageForSingle(employee.userID, ownerId, doSendSubject, doSendContent);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Same higher-up fallback, used when no solution is selected or it
                            // cannot be loaded.
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(new System.Guid(dt.Rows[i]["PID"].ToString())).HigherUp;
                            if (position != null)
                            {
                                EmployeeCollection managers = position.Owners;
                                if (managers.Count > 0)
                                {
                                    foreach (Employee employee in managers)
                                    {
                                        Message.SendMessageForSingle(employee.userID, ownerId, doSendSubject, doSendContent);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
                // The alert is written even when some rows failed inside the try block.
                this.ltscript.Text = "alert('" + HRResource.GetResource("消息已发送！ ", "009036043541") + "');";
            }
        }

        /// <summary>
        /// Turns comma-separated ids into a quoted SQL IN list, for example two ids give
        /// 'id1','id2'. Each piece is trimmed and parsed as a Guid, and a piece that does not parse
        /// is written as Guid.Empty, so only GUID-formatted text is concatenated into the query. An
        /// empty input still produces one entry.
        /// </summary>
        private string getSelectedList(string args)
        {

            string selected = args;
            string[] ids = selected.Split(',');
            string result = "";
            for (int i = 0; i < ids.Length; i++)
            {
                if (i != 0)
                {
                    result += ",";
                }
                System.Guid id;
                if (!System.Guid.TryParse(ids[i].Trim(), out id))
                {
                    id = System.Guid.Empty;
                }
                result += "'" + id.ToString() + "'";
            }
            return result;
        }
	}
}
