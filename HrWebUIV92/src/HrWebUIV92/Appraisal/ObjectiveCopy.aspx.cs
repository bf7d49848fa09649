/*
 * Lets the logged-in employee copy a set of appraisal objectives, given as the "ids" query value,
 * into a current period of a solution for the people or organizational units they manage. On the
 * first request Page_Load checks the objectives: they must share one period and one weight
 * structure. It stores the period, weight type, essentiality group and form mode in ViewState and
 * binds the grid. It then fills the solution list, the period list and the candidate list in that
 * order, each reading the selection left by the one before. Arrow buttons move candidates between
 * two list boxes under permission rules. The confirm button rechecks those rules, validates
 * weights and categories for each target, calls the copy routines and writes a closing alert
 * script into ltscript.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// ObjectiveCopy 的摘要说明。
	/// </summary>
	public class ObjectiveCopy : Kingdee.HR.Base.KDBasePage
	{
		
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        protected ImageButton imgBtnRight;
        protected ImageButton imgBtnLeft;
        protected ImageButton imgBtnAllRight;
        protected ImageButton imgBtnAllLeft;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// Receives the client script built by the handlers (alerts, pageReturnValue,
        /// window.close); Page_Load empties it on every request, so a message is emitted only by
        /// the request that set it.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
		/// <summary>
		/// Candidates not yet chosen; each item's Value is an employee ID or a unit ID depending on
		/// the exam type, and its Text is the name followed by a parenthesized position or
		/// principal names.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lbxPerformers;
		/// <summary>
		/// Chosen targets; imgBtnSure_Click parses every Value here as a Guid and copies the
		/// objectives once per item.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lbxSelectedPerformers;
        protected System.Web.UI.WebControls.DropDownList ddlSolutions;
        protected System.Web.UI.WebControls.DropDownList ddlPeriods;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdType;
		protected System.Web.UI.WebControls.LinkButton lbSure;
		/// <summary>
		/// Index 0 means copy only and index 1 means copy and send down; several handlers compare
		/// SelectedIndex with 1 directly, so the item order set in Page_Load must not change.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbnObjectiveCopyMode;
		protected System.Web.UI.WebControls.Label lblSelectTitle1;
		protected System.Web.UI.WebControls.Label lblSelectTitle2;

        /// <summary>
        /// Holds the current employee's ID in employee appraisal or their organizational unit's ID
        /// otherwise, set on the first request; an empty string is returned before it is set.
        /// </summary>
        protected string CompareID
        {
            get
            {
                if (ViewState["CompareID"] != null)
                {
                    return ViewState["CompareID"].ToString();
                }
                return "";
            }
            set { ViewState["CompareID"] = value; }
        }

        

        /// <summary>
        /// Unboxes from ViewState without a null check, so it can be read only after setExamType
        /// has run on the first request; ViewState carries it across postbacks.
        /// </summary>
        protected ExamTypeEnum ExamType
        {
            get
            {
                return (ExamTypeEnum)ViewState["ExamType"];
            }
            set
            {
                ViewState["ExamType"] = value;
            }
        }
        /// <summary>
        /// True only for ExamTypeEnum.Employee; any other value takes the unit path, where list
        /// values are organizational unit IDs and the unit queries are used.
        /// </summary>
        protected bool IsEmpExamType
        {
            get
            {
                if (ExamType == ExamTypeEnum.Employee)
                {
                    return true;
                }
                return false;
            }
        }
		/// <summary>
		/// Period of the source objectives, assigned in Page_Load from ObjectivePeriods; the cast
		/// throws if it is read before that assignment.
		/// </summary>
		protected Guid PeriodId
        {
			get{ return (Guid)ViewState["PeriodID"];}
			set{ViewState["PeriodID"] = value;}
		}

		/// <summary>
		/// Essentiality group taken from the first source objective row, passed to the solution
		/// lookup together with the weight type.
		/// </summary>
		protected Guid EssentialityGroupId
		{
			get{ return (Guid)ViewState["EssentialityGroupId"];}
			set{ViewState["EssentialityGroupId"] = value;}
		}

		/// <summary>
		/// Normalized ID list of the source objectives, written by GetDatasource; later postbacks
		/// read it back for the copy calls and GetSelectObjects instead of reading the query string
		/// again.
		/// </summary>
		protected string ObjectiveIds
        {
			get{ return ViewState["ObjectiveIds"].ToString();}
			set{ViewState["ObjectiveIds"] = value;}
		}

		/// <summary>
		/// Stored as the enum and compared by its ToString name, so MaxScore round-trips; a missing
		/// value or any other name reads as Percentage.
		/// </summary>
		protected ObjectiveWeightEnum ObjectiveWeightType
		{
			get
			{
				if(ViewState["ObjectiveWeightType"] != null && ViewState["ObjectiveWeightType"].ToString() == "MaxScore")
				{
					return ObjectiveWeightEnum.MaxScore;
				}
				return ObjectiveWeightEnum.Percentage;
			}
			set{ViewState["ObjectiveWeightType"] = value;}
		}

        /// <summary>
        /// Reads ExamType from the query string through DbUtils.GetInt32Value with 1 as its second
        /// argument, and falls back to ExamTypeEnum.Employee when the value is absent.
        /// </summary>
        private void setExamType()
        {
            if (Request["ExamType"] != null)
            {
                this.ExamType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["ExamType"], 1);
            }
            else
            {
                this.ExamType = ExamTypeEnum.Employee;
            }
        }
        /// <summary>
        /// 0 when unset; Page_Load copies it from the source period, and it drives both column
        /// visibility and the row styling in dgItemList_ItemDataBound.
        /// </summary>
        protected int ObjectiveFormMode
        {
            get
            {
                if (ViewState["ObjectiveFormMode"] != null)
                {
                    return (int)ViewState["ObjectiveFormMode"];
                }
                return 0;
            }
            set
            {
                ViewState["ObjectiveFormMode"] = value;
            }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ObjectiveCopy));
			// Clearing it here keeps a script set by an earlier request from being emitted again
			// on a later postback.
			ltscript.Text = "";
			if(!IsPostBack)
			{
                setExamType();
				// The exam type chooses both the comparison ID stored in CompareID and the wording
				// of the two selection titles.
				if(IsEmpExamType)
				{
					CompareID = WebUtils.CurrentEmployee.ID.ToString();
					lblSelectTitle1.Text = HRResource.GetResource("选择各考核方案中的被考核人", "009036042571");
					lblSelectTitle2.Text = HRResource.GetResource("将上述目标复制到下列被考核人的考核周期中", "009036042572");
				}
				else
				{
					CompareID = WebUtils.CurrentEmployee.OrganizationalUnit.ID.ToString();
					lblSelectTitle1.Text = HRResource.GetResource("选择各考核方案中的被考核组织单元", "009036042590");
					lblSelectTitle2.Text = HRResource.GetResource("将上述目标复制到下列被考核组织单元的考核周期中", "009036042591");
				}
                // The copy-mode list is rebuilt and defaults to index 1, copy and send down, which
                // the move buttons and CheckSelectPerformer test against.
                rbnObjectiveCopyMode.Items.Clear();
                rbnObjectiveCopyMode.Items.Add(new ListItem(HRResource.GetResource("复制目标", "009036042574")));
                rbnObjectiveCopyMode.Items.Add(new ListItem(HRResource.GetResource("复制并下达目标", "009036042575")));
                rbnObjectiveCopyMode.SelectedIndex = 1;

				// Without objective IDs there is nothing to copy, so the emitted script shows an
				// alert and closes the window.
				if(Request["ids"] == null || Request["ids"] == string.Empty)
				{
                    ltscript.Text = "alert('" + HRResource.GetResource(" 选择复制的目标为空值，请选择目标后复制！", "009036042576") + "');window.close();";
					return;
				}
				// Each returned row is treated as a distinct period: more than one row means the
				// objectives span periods and the copy is refused; otherwise the first row's
				// periodId becomes PeriodId.
				DataTable dt = Objective.ObjectivePeriods(NormalizeIdList(Request["ids"]));
				if(dt.Rows.Count > 1)
				{
                    ltscript.Text = "alert('" + HRResource.GetResource(" 选择复制的目标存在不同周期不能复制，请选择同一周期的目标！ ", "009036042577") + "');window.close();";
					return;
				}
                else
                {
                    PeriodId = DbUtils.GetGuidValue(dt.Rows[0]["periodId"]);
                }
				DataTable objectiveTable = GetDatasource();
				// Each objective's weight type is summed. With types 0 and 1, a sum equal to the
				// row count means all are 1, a sum of 0 means all are 0, and anything between is a
				// mix. For example, types 1, 1, 0 give 2, which matches neither 3 nor 0, so the
				// copy is refused.
				int sumWeight = 0;
				for(int i = 0; i<objectiveTable.Rows.Count; i++)
				{
					int eachtype = int.Parse(objectiveTable.Rows[i]["ObjectiveWeightType"].ToString());
					sumWeight += eachtype;
				}
				if(sumWeight != objectiveTable.Rows.Count && sumWeight != 0)
				{
                    ltscript.Text = "alert('" + HRResource.GetResource(" 所复制的目标存在两种不同的权重结构，不可以同时复制！", "009036042578") + "');window.close();";
						return;
				}
				// All ones map to MaxScore and all zeros to Percentage; the stored type later
				// narrows the solutions offered in Init_DDLSolutions.
				if(sumWeight == objectiveTable.Rows.Count)
				{
					ObjectiveWeightType = ObjectiveWeightEnum.MaxScore;
				}
				else
				{
					ObjectiveWeightType = ObjectiveWeightEnum.Percentage;
				}
				EssentialityGroupId = DbUtils.GetGuidValue(objectiveTable.Rows[0]["EssentialityGroupId"]);

                // 目标表单模式
                Period p = Period.GetPeriod(PeriodId);
                // The source period's form mode decides which grid columns show and whether rows
                // are marked by level.
                ObjectiveFormMode = p.ObjectiveFormMode;

                // 方案目标权重模式
                bool showWeight = true;
                if (p.Status == PeriodStatus.History)
                {
                    HistoryPeriod historyPeriod = HistoryPeriod.GetHistoryPeriod(PeriodId);
                    if (historyPeriod.ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
                    {
                        showWeight = false;
                    }
                }
                else
                {
                    Solution solution = p.Solution;
                    if (solution.ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
                    {
                        showWeight = false;
                    }
                }

                // Columns are addressed by position, so these header and visibility settings
                // depend on the grid keeping this column order.
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("分解", "009036042008");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("目标编号", "009036042534");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("目标类型", "009036041021");
                dgItemList.Columns[4].HeaderText = HRResource.GetResource("目标内容", "009036041022");
                dgItemList.Columns[5].HeaderText = HRResource.GetResource("指标及说明", "009036042537");
                dgItemList.Columns[6].HeaderText = HRResource.GetResource("权重", "009036039574");
                dgItemList.Columns[7].HeaderText = HRResource.GetResource("重要性", "009036042003");
                dgItemList.Columns[8].HeaderText = HRResource.GetResource("计算公式", "009036042002");
                dgItemList.Columns[9].Visible = false;

                // In mode 0 the decomposition column is hidden; in mode 1 it is shown and the
                // importance column is hidden instead.
                if (this.ObjectiveFormMode == 0)
                {
                    dgItemList.Columns[1].Visible = false;
                }
                else
                {
                    dgItemList.Columns[1].Visible = true;
                    dgItemList.Columns[7].Visible = false;
                }
                // Under MaxScore the importance column is hidden and the weight column is
                // relabeled as target score, which matches the "weight/max" text built in
                // GetDatasource.
                if (showWeight == false)
                {
                    dgItemList.Columns[7].Visible = false;
                    dgItemList.Columns[6].HeaderText = HRResource.GetResource("目标分值", "009036042007");
                }

                // A page size of 500 keeps up to 500 selected objectives on one grid page.
                dgItemList.PageSize = 500;
                dgItemList.ShowKDGridFooter = false;

                dgItemList.RegisteRequireGenerateAttribute("FormulaName", "FormulaName");
				// DataBind raises GetDataSource, which runs GetDatasource again and sets the key
				// field to ID.
				dgItemList.DataBind();

				// Order matters here: periods come from the selected solution and candidates from
				// the selected period, and each initializer reads the selection left by the
				// previous one.
				Init_DDLSolutions();
				Init_DDLPeriods();
				Init_LBXPerformers();
			}
		}

		/// <summary>
		/// Offers the solutions in which the login's performers take part, filtered by the source
		/// weight type and essentiality group. Items are only added, never cleared, so this is
		/// called only on the first request.
		/// </summary>
		private void Init_DDLSolutions()
		{
			DataTable performers = GetPerformers();
			ArrayList solutions = new ArrayList();
			// 根据考核人取得其所在的考核方案（目标定义权限方式是“管理者下达目标给被考核人”）
            if (IsEmpExamType)
            {
                solutions = Objective.GetSolutionsByEmIds(performers, WebUtils.CurrentEmployee, ObjectiveWeightType, EssentialityGroupId);
            }
            else
            {
                solutions = Objective.GetSolutionsByUnitIds(performers, WebUtils.CurrentEmployee, ObjectiveWeightType, EssentialityGroupId);
            }
			// The flag preselects only the first solution returned, so Init_DDLPeriods has a
			// selection to read.
			bool existsDDLSelectedItem = false;
			foreach(Solution solution in solutions)
			{
				ListItem li = new ListItem(solution.Name, solution.Id.ToString());
				if(!existsDDLSelectedItem)
				{
					li.Selected = true;
					existsDDLSelectedItem = true;
				}
				ddlSolutions.Items.Add(li);
			}
		}
		
		/// <summary>
		/// Lists only current periods of the selected solution, and none when its
		/// KPICategoryAndSendType is KPICategoryAndSend_0. Under KPICategoryAndSend_1, a period
		/// also needs personal send-down, and the solution must not use
		/// WorkflowControlEnum.Process. Other types list every current period. Each item shows the
		/// valid-from and valid-to dates inside the resource brackets, its value is the period ID,
		/// and the first listed period is preselected.
		/// </summary>
		private void Init_DDLPeriods()
		{
			ddlPeriods.Items.Clear();
			// With no solution selected the period list stays empty, which in turn leaves the
			// candidate list empty.
			if(ddlSolutions.SelectedIndex >= 0)
			{
				Solution solution = Solution.GetSolution(new Guid(ddlSolutions.SelectedItem.Value));
				ArrayList periods = solution.Periods;
				bool existsDDLSelectedItem = false;
				foreach(Period period in periods)
				{
					if(period.Status == PeriodStatus.Current && solution.KPICategoryAndSendType != TypeAndSendEnum.KPICategoryAndSend_0)
					{
                        // 使用分配模式而且是管理者下达的方案，即使启用流程也不在目标复制里面显示。
                        if (solution.KPICategoryAndSendType == TypeAndSendEnum.KPICategoryAndSend_1)
                        {
                            if (period.SendDownType == PeriodSendDownType.Personal && solution.WorkflowControlType != WorkflowControlEnum.Process)
                            {
                                ListItem li = new ListItem(HRResource.GetResource("从[", "009036039801") + period.ValidFrom.ToShortDateString() + HRResource.GetResource("]至[", "009036039802") + period.ValidTo.ToShortDateString() + "]", period.Id.ToString());
                                if (!existsDDLSelectedItem)
                                {
                                    li.Selected = true;
                                    existsDDLSelectedItem = true;
                                }
                                ddlPeriods.Items.Add(li);
                            }
                        }
                        else
                        {
                            ListItem li = new ListItem(HRResource.GetResource("从[", "009036039801") + period.ValidFrom.ToShortDateString() + HRResource.GetResource("]至[", "009036039802") + period.ValidTo.ToShortDateString() + "]", period.Id.ToString());
                            if (!existsDDLSelectedItem)
                            {
                                li.Selected = true;
                                existsDDLSelectedItem = true;
                            }
                            ddlPeriods.Items.Add(li);
                        }
					}
				}
			}
		}

		/// <summary>
		/// Builds the candidates for the selected solution and period from the login's performers.
		/// It keeps only those for which IsManagerToPerformerInSolution holds for the login in that
		/// solution.
		/// </summary>
		private void Init_LBXPerformers()
		{
			lbxPerformers.Items.Clear();
			if(ddlPeriods.SelectedIndex >= 0)
			{
				Solution solution = Solution.GetSolution(new Guid(ddlSolutions.SelectedItem.Value));
				Employee loginEmp = WebUtils.CurrentEmployee;
				// 根据登录人，考核方案，考核周期逐级取得被考核人
				Guid periodId = new Guid(ddlPeriods.SelectedItem.Value);
				DataTable performersToCopy;
				if(IsEmpExamType)
				{
					performersToCopy = GetEmpPerformersForCopyTo(loginEmp, periodId, solution);
				}
				else
				{
					performersToCopy = GetUnitPerformersForCopyTo(loginEmp, solution);
				}
				Guid currSolutionId = solution.Id;
				Guid loginId = loginEmp.ID;
				// Employee rows carry the ID in EID, unit rows in unitid.
				for(int i=0; i<performersToCopy.Rows.Count; i++)
				{
					Guid performerId;
					if(IsEmpExamType)
					{
						performerId = (Guid)performersToCopy.Rows[i]["EID"];
					}
					else
					{
						performerId = (Guid)performersToCopy.Rows[i]["unitid"];
					}

					// For units under ObjectiveCreateMode.Other, a unit whose principal is the
					// login is skipped unless the login is also its assign sender, the same rule
					// CheckIsSeltUnit applies.
					if(!IsEmpExamType)
					{
						Guid pid = Objective.GetPrincipalId(currSolutionId, performerId);
						if (solution.ObjectiveCreateMode == ObjectiveCreateMode.Other)
						{
							if (loginEmp.ID == pid && Objective.IsAssignSender(performerId.ToString(), currSolutionId.ToString(), loginId.ToString()) == false)
							{
								continue;
							}
						}
					}

                    if (Objective.IsManagerToPerformerInSolution(performerId, loginId, currSolutionId, IsEmpExamType))
					{
						// Employee text is "name(position)"; for units, repeated rows of one unit
						// are merged by IsExistsPeroformerItem instead of being added twice.
						if(IsEmpExamType)
						{
							lbxPerformers.Items.Add(new ListItem(performersToCopy.Rows[i]["EName"].ToString() + "(" + performersToCopy.Rows[i]["PName"].ToString() + ")", performersToCopy.Rows[i]["EID"].ToString()));
						}
						else
						{
							if(!IsExistsPeroformerItem(performersToCopy.Rows[i]["unitid"].ToString(), performersToCopy.Rows[i]["emname"].ToString()))
							{
                                lbxPerformers.Items.Add(new ListItem(performersToCopy.Rows[i]["unitname"].ToString() + "(" + performersToCopy.Rows[i]["emname"].ToString() + ")", performersToCopy.Rows[i]["unitid"].ToString()));
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Returns true when a unit with this ID is already listed, matching values
		/// case-insensitively. As a side effect it appends the extra principal name: "Unit(P1)"
		/// becomes "Unit(P1,P2)" by dropping the trailing ")" and adding ",P2)". The text must
		/// therefore end in ")", as Init_LBXPerformers builds it.
		/// </summary>
		private bool IsExistsPeroformerItem(string unitid,string principalName)
		{
			foreach(ListItem li in lbxPerformers.Items)
			{
                if (li.Value.ToLower() == unitid.ToLower())
                {
					string liText = li.Text;
					liText = liText.Remove(liText.Length - 1, 1);
					li.Text = liText + "," + principalName + ")";
					return true;
				}
			}
			return false;
		}

		#region 按岗位准备被考核人列表
		/// <summary>
		/// 取得岗位被考核人（用于复制目标）
		/// 按岗位形成被考核人
		/// </summary>
		/// <param name="currentEmp"></param>
		/// <param name="solution"></param>
		/// <returns></returns>
		private DataTable GetUnitPerformersForCopyTo(Employee currentEmp, Solution solution)
		{
			DataTable dt;
			string UnitIDStr = "";  //保存岗位ID

			bool IsFirst = false;
			DataTable triUnits = GetPerformers();

			#region 部门枚举的岗位ID
			// Builds a quoted, comma-separated list such as "'u1','u2'", skipping empty unit IDs;
			// IsFirst keeps the comma off the first entry.
			for (int i = 0; i < triUnits.Rows.Count; ++i)
			{
				if (triUnits.Rows[i]["unitid"].ToString() != "")
				{
					if (IsFirst == false)
					{
						IsFirst = true;
                        UnitIDStr = "'" + triUnits.Rows[i]["unitid"].ToString() + "'";
					}
					else
					{
						UnitIDStr = UnitIDStr + ",'" + triUnits.Rows[i]["unitid"].ToString() + "'";
					}
				}
			}
			#endregion

			// Under self-created objectives the login's own organizational unit is added to the
			// list, so it can be a target too.
			if (solution.ObjectiveCreateMode == ObjectiveCreateMode.Self)
			{
				if(UnitIDStr != "")
				{
					UnitIDStr += ",";
				}
				UnitIDStr = UnitIDStr + "'" + currentEmp.OrganizationalUnit.ID.ToString() + "'";
			}

            string strNullText = HRResource.GetResource("未设置负责人", "009036042588");
            // A unit is kept only when it is a performer with FObjectType 2 in this solution and
            // in the ID list, and it also has a v_em row, an active employee linked with FType 0.
            // A unit with several such rows appears once per row, which Init_LBXPerformers merges.
            // Rows are ordered by unit name.
            string sql = @"
							select v_unit.unitid,v_unit.name as unitname,
							CASE v_em.principalName 
							when null then '" + strNullText + @"' else v_em.principalName 
							end as emname 
							from (
								select b.name,a.position_id as unitid,a.solution_id
								from AP_Solution_Performers a 
								inner join org_unit b on a.position_id=b.[id]
								where a.FObjectType=2 and a.solution_id='{0}'  
								and a.position_id in
								(
									{1}
								)	
							) as v_unit,
							(
								select b.id as unitid,d.name as principalName,c.solution_id
								from AP_Solution_Employee a 
								inner join AP_Solution_Performers c on a.FperformerID=c.id
								inner join org_unit b on c.position_id=b.id
								inner join hm_employees d on a.em_id=d.em_id 
								where a.FType=0	and d.status=1
							) as v_em
							where v_unit.unitid=v_em.unitid and v_unit.solution_id = v_em.solution_id
							order by v_unit.name 
						";
			// {0} receives the solution ID and {1} the quoted unit list; because the SQL passes
			// through String.Format, any literal brace added to it must be doubled.
			sql = String.Format(sql, solution.Id.ToString(), UnitIDStr);

			DbUtils.RunSelectCommand(sql, out dt);

			return dt;
		}
		#endregion

		#region 按个人准备被考核人列表
		/// <summary>
		/// 准备被考核人列表（用于复制）
		/// </summary>
		/// <param name="currentEmp"></param>
		/// <param name="periodId"></param>
		/// <param name="solution"></param>
		/// <returns></returns>
		private DataTable GetEmpPerformersForCopyTo(Employee currentEmp, Guid periodId, Solution solution)
		{
            string sql = "";
			DataTable selectedEmps;
			string empIDStr = "";
			bool IsFirst = false;
			// Starts from the same source as the unit path, the login's performers from
			// GetPerformers.
			DataTable triEmps = GetPerformers();

			#region 被人员选择中，编织SQL语句
			// Builds "'e1','e2'" from the non-empty EID values, the same way as the unit list.
			for (int i = 0; i < triEmps.Rows.Count; ++i)
			{
				if (triEmps.Rows[i]["EID"].ToString() != "")
				{
					if (IsFirst == false)
					{
						IsFirst = true;
						empIDStr = "'" + triEmps.Rows[i]["EID"].ToString() + "'";
					}
					else
					{
						empIDStr = empIDStr + ",'" + triEmps.Rows[i]["EID"].ToString() + "'";
					}
				}
			}
			#endregion

			// The first branch reaches employees through performer positions. It keeps primary
			// positions, active employees, undeleted positions, and solutions with method 1 or 3
			// and status 1. It excludes the solution's not-included employees, and both ? markers
			// take the period ID.
			sql = @"
					SELECT distinct F.Name As EName, D.Name As PName, F.EM_ID As EID
						FROM AP_Periods A INNER JOIN 
						AP_Solutions B ON A.Solution_Id = B.Id INNER JOIN 
						AP_Solution_Performers C ON B.ID = C.solution_id INNER JOIN		
						ORG_Position D ON C.position_id = D.ID INNER JOIN 
						ORG_Position_Employee E ON D.ID = E.PositionId INNER JOIN						
						HM_Employees F ON E.EmID = F.EM_ID 
						WHERE E.IsPrimary = 1
						AND (F.status = 1)
						AND (D.IsDelete = 0) 
						AND (B.method = 1 OR B.method = 3) 
						AND (B.status = 1) 	
						AND (A.ID = ?)				
						AND F.EM_ID NOT IN (
							Select employee_id 
							From AP_Solution_NotIncludeEmpList S INNER JOIN 
							AP_Periods T ON S.solution_id = T.solution_id
							Where T.ID = ?
						)	
					";
			// Limits the first branch to the login's performers.
			sql = sql + " AND F.EM_ID in (" + empIDStr + ") ";


			// The second branch covers performer rows whose position_id holds an employee ID
			// directly, taking the position name from that employee's primary position. It yields
			// the same three columns, so the two branches can be unioned.
			string unionSql = @"
							SELECT distinct D.Name As EName, F.Name As PName, D.EM_ID As EID
							FROM AP_Periods A 
							INNER JOIN AP_Solutions B ON A.Solution_Id = B.Id AND (B.method = 1 OR B.method = 3) AND (B.status = 1) 	
							INNER JOIN AP_Solution_Performers C ON B.ID = C.solution_id 
							INNER JOIN HM_Employees D ON D.EM_ID=C.position_id AND D.status = 1
							INNER JOIN ORG_Position_Employee E ON D.Em_ID = E.EmID AND E.IsPrimary = 1
							INNER JOIN ORG_Position F ON F.ID=E.PositionID AND F.IsDelete = 0 
							WHERE A.ID='{0}' AND D.EM_ID in ( {1} )
						  ";
			unionSql = String.Format(unionSql, periodId.ToString(), empIDStr);

			// UNION drops rows found by both branches, and the combined result is sorted by
			// employee name.
			unionSql = "select * from ( " + sql + " union " + unionSql + " ) as v order by v.EName";

            // The two parameters fill the two ? markers in order; both carry the period ID.
            DbUtils.RunSelectCommand(unionSql, out selectedEmps, DbUtils.MakeGuidInParam("id", periodId), DbUtils.MakeGuidInParam("id", periodId));
			return selectedEmps;
		}
		#endregion

        /// <summary>
        /// Returns the login's performers, employee performers in employee mode and unit performers
        /// otherwise; Init_DDLSolutions and both candidate builders depend on it.
        /// </summary>
        private DataTable GetPerformers()
        {
            DataTable triEmps;

            Employee loginEmp = WebUtils.CurrentEmployee;
            if (IsEmpExamType)
            {
                Guid id = loginEmp.ID;
                triEmps = Objective.GetEmpPerformer(id.ToString());
            }
            else
            {
                triEmps = Objective.GetUnitPerformer(loginEmp.ID.ToString());
            }
            return triEmps;
        }

		#region 取得要复制的目标数据源
		/// <summary>
		/// 取得要复制的目标数据源
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			// Storing the normalized list here is what later postbacks rely on through
			// ObjectiveIds.
			ObjectiveIds = NormalizeIdList(Request["ids"]);

			// ObjectiveWeight is display text. With weight type 0, a weight of 30 shows as
			// "30.00%". Otherwise, with a maximum score of 10, a weight of 8 shows as
			// "8.00/10.00". FormulaName becomes an empty string when no formula is linked.
			string cmdText = @"Select A.*,B.Name AS CategoryName,D.ObjectiveWeightType,D.EssentialityGroupId,E.Name As EssentialityName,
								'ObjectiveWeight' = Case D.ObjectiveWeightType When 0 Then cast(cast(A.Weight as numeric(28,2)) as nvarchar(12))+'%' 
									Else cast(cast(A.Weight as numeric(28,2)) as nvarchar(12))+'/'+cast(cast(D.score_max as numeric(28,2)) as nvarchar(12)) End
								,isnull(F.name,'') as FormulaName 
								From AP_Objective A INNER JOIN AP_Objective_Category B ON A.ObjectiveCategoryID = B.ID
								INNER JOIN AP_Periods C ON A.periodId = C.ID 
								INNER JOIN AP_Solutions D ON C.Solution_ID = D.ID 
								Left JOIN AP_Essentiality E ON A.EssentialityId = E.ID
								left join HR_PUB_Formula F ON A.FormulaID = F.ID 
								Where A.id IN (" + SafeIdList(ObjectiveIds) + ") Order By A.Code, A.CreateDataTime";
			DataTable dt;
			DbUtils.RunSelectCommand(cmdText, out dt);

			// The raw rows pass through Objective.GetObjectiveList before they reach the grid.
			DataTable result = Objective.GetObjectiveList(dt);

			return result;
		}
        #endregion

        /// <summary>
        /// 将以逗号分隔的目标ID整理为只含合法GUID的SQL列表
        /// </summary>
        /// <param name="ids">以逗号分隔的目标ID</param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            // Each part is trimmed of spaces and single quotes, parsed as a Guid, and emitted
            // quoted in Guid's standard form; parts that fail to parse are dropped. For example, "
            // 'g1' , abc, g2" gives "'g1','g2'". A null or wholly unparsable input gives an empty
            // string.
            string result = "";
            if (ids == null)
            {
                return result;
            }
            foreach (string part in ids.Split(','))
            {
                string trimmed = part.Trim().Trim('\'').Trim();
                Guid id;
                if (!Guid.TryParse(trimmed, out id))
                {
                    continue;
                }
                if (result != "")
                {
                    result += ",";
                }
                result += "'" + id.ToString() + "'";
            }
            return result;
        }

        /// <summary>
        /// 将以逗号分隔的目标ID整理为只含合法GUID的列表，保留各项原有的引号形式
        /// </summary>
        /// <param name="ids">以逗号分隔的目标ID</param>
        /// <returns></returns>
        private static string NormalizeIdList(string ids)
        {
            // Unlike SafeIdList, a part keeps quotes only if it began with one, so "'g1', g2, x"
            // becomes "'g1',g2". This is the list that ObjectivePeriods and the copy calls
            // receive.
            string result = "";
            if (ids == null)
            {
                return result;
            }
            foreach (string part in ids.Split(','))
            {
                string trimmed = part.Trim();
                bool quoted = trimmed.StartsWith("'");
                Guid id;
                if (!Guid.TryParse(trimmed.Trim('\'').Trim(), out id))
                {
                    continue;
                }
                if (result != "")
                {
                    result += ",";
                }
                result += quoted ? "'" + id.ToString() + "'" : id.ToString();
            }
            return result;
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // Raised each time the grid binds; the ID column becomes the data key.
            Kingdee.Web.UI.WebControls.KDGrid grd = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grd.DataSource = GetDatasource();
            grd.DataKeyField = "ID";
        }

        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Rows are styled by level only in form mode 1. A row whose hplLevel text is "1" gets
            // the dot image and a light blue background, and any other row hides the image.
            if (ObjectiveFormMode == 1)
            {
                System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");
                HyperLink hpl = (HyperLink)e.Item.FindControl("hplLevel");
                if (img != null && hpl != null)
                {
                    if (hpl.Text == "1")
                    {
                        img.ImageUrl = "../images/dot.gif";
                        e.Item.BackColor = Color.FromName("#DBFBFF");
                    }
                    else
                    {
                        img.Visible = false;
                    }
                }
            }
        }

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
            this.dgItemList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            this.ddlSolutions.SelectedIndexChanged += new System.EventHandler(this.ddlSolutions_SelectedIndexChanged);
            this.imgBtnRight.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnRight_Click);
            this.imgBtnLeft.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnLeft_Click);
            this.imgBtnAllRight.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnAllRight_Click);
            this.imgBtnAllLeft.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnAllLeft_Click);
            this.rbnObjectiveCopyMode.SelectedIndexChanged += new System.EventHandler(this.rbnObjectiveCopyMode_SelectedIndexChanged);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Attributes.Add("onclick", "return alertFormula();");
            this.lbxPerformers.Attributes.Add("onchange", "selectPerformer();");

			imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
			imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");

		}
        #endregion

		#region Control Event
        /// <summary>
        /// Periods and candidates depend on the solution, so both are rebuilt, and the chosen
        /// targets are cleared because they belonged to the previous choice.
        /// </summary>
        private void ddlSolutions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Init_DDLPeriods();
            Init_LBXPerformers();
            lbxSelectedPerformers.Items.Clear();
        }

        /// <summary>
        /// 目标复制方式状态改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbnObjectiveCopyMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // 在复制并下达目标方式下，如果选定的被考核对象列表里含有员工自已，则自动转换选定为目标复制
            if (this.rbnObjectiveCopyMode.SelectedIndex == 1 && this.IsExistSelf() == true)
            {
                // ClearSelection runs before index 0 is set, so only the copy-only item stays
                // selected.
                this.rbnObjectiveCopyMode.ClearSelection();
                this.rbnObjectiveCopyMode.SelectedIndex = 0;
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 本人不能给自己“复制并下达目标”，只能以“复制目标”方式给自己复制目标，再由直接上级或指定人下达目标。 ", "009036042579") + "');";
            }
        }

		#region 提交修改
		/// <summary>
		/// 提交修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			// With no target period there is nothing to copy into, so the click does nothing.
			if(ddlPeriods.SelectedIndex < 0)
			{
				return;
			}
			if(lbxSelectedPerformers.Items.Count <= 0)
			{
                ltscript.Text = "alert('" + HRResource.GetResource(" 请先选择复制目标的被考核对象！ ", "009036042580") + "');";
				return;
			}

			// Rechecks the chosen targets, since the copy mode can change after they were moved;
			// CheckSelectPerformer writes its own alert when it fails.
			bool isValidData = CheckSelectPerformer(lbxSelectedPerformers);
			if(!isValidData)
			{
				return;
			}

            string resultEndMessage = string.Empty;
			decimal sumWeight = 0;
			decimal maxWeight;
			Employee currEmp = WebUtils.CurrentEmployee;
			bool isSendDown = false;
			string strOverFlow = string.Empty;
			string strOverFlowCategory = string.Empty;
            string resultEnd = "";

			// The source objectives are loaded from AP_Objective through the stored ObjectiveIds,
			// not from the grid.
			ArrayList selectedObjects = GetSelectObjects();

			if (this.rbnObjectiveCopyMode.SelectedIndex == 0)
			{
				isSendDown = false;
			}
			else
			{
				isSendDown = true;
			}

			Period targetPrd = Period.GetPeriod(new Guid(this.ddlPeriods.SelectedItem.Value));
			Solution targetSln = targetPrd.Solution;
			// The weight ceiling is 100 for percentage solutions and the solution's MaxScore
			// otherwise; it is compared below against existing plus copied level-1 weight.
			if(targetSln.ObjectiveWeightType == ObjectiveWeightEnum.Percentage)
			{
				maxWeight = 100;
			}
			else
			{
				maxWeight = targetSln.MaxScore;
			}

			Period sourcePeriod = Period.GetPeriod(this.PeriodId);
			Guid targetPeriodId = new Guid(ddlPeriods.SelectedValue);
			Period periodTo = Period.GetPeriod(targetPeriodId);
			Solution solutionTo = periodTo.Solution;
			// isSamePeriod is passed to every copy call. isWeightOver, true when WeightOver is 1,
			// skips the ceiling and category checks for solutions without an essentiality group.
			bool isSamePeriod = (this.PeriodId == targetPeriodId) ? true : false;
			bool isWeightOver = (solutionTo.WeightOver == 1) ? true : false;
			
			#region 新增（编辑）目标时，提示不允许往旧表单的方案中复制目标
			// Copying is refused from a mode-1 form into a mode-0 form, and from a solution
			// without an essentiality group into one with it; both checks run before anything is
			// written.
			if (sourcePeriod.ObjectiveFormMode == 1 && periodTo.ObjectiveFormMode == 0)
			{
				this.ltscript.Text = "alert('" + HRResource.GetResource("不允许从可配置评分表单的考核方案往固定评分表单的考核方案复制目标！", "009036042596") + "');";
				return;
			}

			if (sourcePeriod.Solution.EssentialityGroupId == Guid.Empty && solutionTo.EssentialityGroupId != Guid.Empty)
			{
				this.ltscript.Text = "alert('" + HRResource.GetResource("不允许从非重要性权重类型的考核方案往重要性权重类型的考核方案复制目标！", "009036042595") + "');";
				return;
			}
            #endregion

			#region 以“ 考核方案设置”中的“进行对象”中设置的目标类型为准
			// For KPICategoryAndSend_1 and _2, every selected objective's category must appear
			// among each target's period categories. A single miss aborts the whole copy before
			// anything is written and closes the dialog with pageReturnValue 'false'.
			if(solutionTo.KPICategoryAndSendType == TypeAndSendEnum.KPICategoryAndSend_1 || solutionTo.KPICategoryAndSendType == TypeAndSendEnum.KPICategoryAndSend_2)
			{
				for(int j=0; j<this.lbxSelectedPerformers.Items.Count; j++)
				{
					Guid performerIdOfTo = new Guid(this.lbxSelectedPerformers.Items[j].Value);
					Guid currentGroupId = PeriodKPICategoryGroup.GetGroupId(targetPeriodId, performerIdOfTo);
					ArrayList periodKPICategoryList = PeriodKPICategory.ListInGroup(currentGroupId);
					int effectiveNumber = 0;
					for (int i = 0; i < selectedObjects.Count; i++)
					{
						Objective objective = (Objective)selectedObjects[i];
						Guid stype = objective.ObjectiveCategory.Id;
						bool result = false;
						for(int k=0; k<periodKPICategoryList.Count; k++)
						{
							if(stype == ((PeriodKPICategory)periodKPICategoryList[k]).KPICategoryID)
							{
								result = true;
								break;
							}
						}
						if(result)
						{
							effectiveNumber += 1;
						}
					}
					if(effectiveNumber < selectedObjects.Count)
					{
                        this.ltscript.Text = "alert('";
                        this.ltscript.Text += HRResource.GetResource(" 要复制目标的目标类型不符合考核方案的设置，请重新选择要复制的目标！", "009036042581");
                        this.ltscript.Text += "');pageReturnValue = 'false';window.close();";
						return;
					}
				}
			}
			#endregion
			

			// Only level-1 objectives count toward the copied weight, matching how SumWeight
			// totals the target's existing objectives.
			for (int i = selectedObjects.Count - 1; i >= 0; i--)
			{
                Objective objective = (Objective)selectedObjects[i];
                if (objective.Level == 1)
                {
                    sumWeight += objective.Weight;
                }
			}

            string ERROR_OVERFLOW = HRResource.GetResource("权重超过其剩余权重！", "009036042583");

			// Each target is handled on its own: one that fails a weight check is named in
			// strOverFlow or strOverFlowCategory and skipped with continue, while the others are
			// still copied.
			for(int j = 0; j<this.lbxSelectedPerformers.Items.Count; j++)
			{
				bool isOverFlow = false;
				Guid performerId = new Guid(this.lbxSelectedPerformers.Items[j].Value);
				Guid currentGroupId = PeriodKPICategoryGroup.GetGroupId(targetPeriodId, performerId);
				ArrayList periodKPICategoryList = PeriodKPICategory.ListInGroup(currentGroupId);
				// Despite its name, remainWeight is the weight already used by the target's
				// level-1 objectives in the target period, as totaled by SumWeight.
				decimal remainWeight = this.SumWeight(performerId, targetPeriodId);

				#region 实现目标复制 — 现存在目标直接复制过去，再判断与该人是否有其上级的目标的考核项关联，若有，则建立关联
				
				if(solutionTo.EssentialityGroupId == Guid.Empty)
				{
					#region 没有重要性设置的复制
					if(!isWeightOver)
					{
						// Example: existing 60 plus copied 50 against a ceiling of 100 gives 110,
						// so this target overflows and is skipped; with existing 40 the sum is 90
						// and the copy goes ahead.
						if(remainWeight + sumWeight > maxWeight)
						{
							isOverFlow = true;
							strOverFlow = strOverFlow + this.lbxSelectedPerformers.Items[j].Text + ",";
							continue;
						}
						if(solutionTo.KPICategoryAndSendType == TypeAndSendEnum.KPICategoryAndSend_2 || solutionTo.KPICategoryAndSendType == TypeAndSendEnum.KPICategoryAndSend_1)
						{
							// Per category, the copied level-1 weight in that category must not
							// exceed the remaining weight from GetCategoryRemainWeight. The first
							// category that fails adds the target and the category's full name to
							// strOverFlow.
							for(int i=0; i<periodKPICategoryList.Count; i++)
							{
								Guid removeObjId = Guid.Empty;
								Guid kpicateId = ((PeriodKPICategory)periodKPICategoryList[i]).ID;
								decimal perioCateRemain = new PeriodKPICategory().GetCategoryRemainWeight(targetPeriodId, kpicateId, performerId, removeObjId);
								decimal kpicateWeight = 0;
								for (int k = selectedObjects.Count - 1; k >= 0; k--)
								{
									Objective objective = (Objective)selectedObjects[k];
									if(objective.Level == 1 && objective.ObjectiveCategory.Id == ((PeriodKPICategory)periodKPICategoryList[i]).KPICategoryID)
									{
										kpicateWeight += objective.Weight;
									}
								}
								if(kpicateWeight > perioCateRemain)
								{
									isOverFlow = true;
									strOverFlow = strOverFlow + this.lbxSelectedPerformers.Items[j].Text + ((PeriodKPICategory)periodKPICategoryList[i]).KPICategory.FullName + ERROR_OVERFLOW;
									break;
								}
							}

							if (isOverFlow)
							{
								continue;
							}
						}
						else
						{
							if(remainWeight + sumWeight > maxWeight)
							{
								strOverFlowCategory = strOverFlowCategory + this.lbxSelectedPerformers.Items[j].Text + ",";
								continue;
							}

						}
					}

					// The two calls differ only in the eighth argument: Guid.Empty when only
					// copying, and the current employee's ID when also sending down. The returned
					// new IDs are recorded by ObjectiveChangeEventAudit.
					string newObjectiveIds = string.Empty;
					if(!isSendDown)
					{
                        newObjectiveIds = Objective.CopyObjective(ObjectiveIds, targetPrd.ValidFrom, targetPrd.ValidTo, currEmp.ID, performerId, isSendDown, targetPrd.Id, Guid.Empty, false, isSamePeriod);
						ObjectiveChangeEventAudit.CopyObjective(newObjectiveIds, isSendDown, currEmp.ID, performerId, currEmp.ID);
					}
					else
					{
						newObjectiveIds = Objective.CopyObjective(ObjectiveIds, targetPrd.ValidFrom, targetPrd.ValidTo, currEmp.ID, performerId, isSendDown, targetPrd.Id, currEmp.ID, false, isSamePeriod);
						ObjectiveChangeEventAudit.CopyObjective(newObjectiveIds, isSendDown, currEmp.ID, performerId, currEmp.ID);
					}
					#endregion 没有重要性设置的复制
				}
				else
				{
					#region 有重要性设置的复制
					string resultStr = "";
					// CheckObjective returns the IDs to copy for this target and reports problems
					// through resultEnd, which is added to resultEndMessage; a result of one
					// character or less means nothing is copied for this target.
					resultStr = Objective.CheckObjective(ref resultEnd,ObjectiveIds, performerId, targetPrd.Id, IsEmpExamType);
					if (resultEnd.Length > 1)
					{
						resultEndMessage += resultEnd;
					}

					if (resultStr.Length > 1)
					{
						string newObjectiveIds = string.Empty;
						if(!isSendDown)
						{
							newObjectiveIds = Objective.CopyObjective(resultStr, targetPrd.ValidFrom, targetPrd.ValidTo, currEmp.ID, performerId, isSendDown, targetPrd.Id, Guid.Empty, true, isSamePeriod);
						}
						else
						{
							newObjectiveIds = Objective.CopyObjective(resultStr, targetPrd.ValidFrom, targetPrd.ValidTo, currEmp.ID, performerId, isSendDown, targetPrd.Id, currEmp.ID, true, isSamePeriod);
						}

						// After copying into an essentiality solution, the target's KPI weights
						// are reset for its category group, and then the copy is audited.
						Guid groupId = PeriodKPICategoryGroup.GetGroupId(targetPeriodId, performerId);
						PeriodKPI.ReSetKpiWeight(groupId, performerId);

						ObjectiveChangeEventAudit.CopyObjective(newObjectiveIds, isSendDown, currEmp.ID, performerId, currEmp.ID);
					}
					#endregion 有重要性设置的复制
				}
				#endregion
			}

			// The target period ID, quoted, becomes pageReturnValue in the emitted script.
			string param = "'" + ddlPeriods.SelectedValue + "'";
			// Overflow messages take precedence over CheckObjective messages, and only one alert
			// is produced; the loop has already copied every target not named.
			if (strOverFlow != string.Empty || strOverFlowCategory != string.Empty || resultEndMessage.Length > 0)
			{
				if (strOverFlow != string.Empty)
				{
                    // Target names are JavaScript-encoded so that quotes in them cannot break the
                    // emitted alert string.
                    this.ltscript.Text = "alert('"
                        + HRResource.GetResource(" 下列考核对象复制的目标权重超过剩余权重，不能成功复制！--", "009036042585") + HttpUtility.JavaScriptStringEncode(strOverFlow)
						+ HRResource.GetResource("其余指定考核对象的目标复制成功！ ", "009036042584")
						+ "');pageReturnValue=" + param + ";window.close();";
					return;
				}
				if (strOverFlowCategory != string.Empty)
				{
                    this.ltscript.Text = "alert('"
                        + HRResource.GetResource(" 下列考核对象复制的目标权重超过剩余权重，不能成功复制！--", "009036042585") + HttpUtility.JavaScriptStringEncode(strOverFlowCategory)
						+ HRResource.GetResource("其余指定考核对象的目标复制成功！ ", "009036042584")
						+ "');pageReturnValue=" + param + ";window.close();";
					return;
				}

				if (resultEndMessage.Length > 0)
				{
					resultEndMessage = resultEndMessage + "";
                    resultEndMessage += HRResource.GetResource("其他目标复制（下达）成功！", "009036042594") + "\\n";
                    // Single quotes are replaced by spaces to keep the alert literal intact; the
                    // "\\n" appended above reaches the script as \n, a line break in the alert.
                    this.ltscript.Text = "alert('" + resultEndMessage.Replace("'", " ") + "');pageReturnValue=" + param + ";window.close();";
					return;
				}
			}
			else
			{
				// With no problems, the message depends only on whether the objectives were also
				// sent down.
				if (isSendDown)
				{
					this.ltscript.Text = "alert('" + HRResource.GetResource(" 您所选择目标已经复制并下达成功！", "009036042586") + "');pageReturnValue = " + param + ";window.close();";
					return;
				}
				else
				{
					this.ltscript.Text = "alert('" + HRResource.GetResource(" 您所选择目标已经复制成功！", "009036042587") + "');pageReturnValue = " + param + ";window.close();";
					return;
				}
			}
		} 
		#endregion

		private void imgBtnLeft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Iterates backward so that removing an item does not shift the ones still to be
			// visited; each moved item is appended to the end of the candidate list.
			for(int i=lbxSelectedPerformers.Items.Count - 1; i>=0; i--)
			{
				if(lbxSelectedPerformers.Items[i].Selected)
				{
					lbxPerformers.Items.Add(lbxSelectedPerformers.Items[i]);
					lbxSelectedPerformers.Items.Remove(lbxSelectedPerformers.Items[i]);
				}
			}
		}

		/// <summary>
		/// Moves selected candidates to the chosen list under the same rules as
		/// CheckSelectPerformer, item by item. Rejected items stay put, and ltscript keeps the last
		/// rejection message found.
		/// </summary>
		private void imgBtnRight_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(ddlPeriods.SelectedIndex < 0)
			{
				return;
			}

            // 个人目标复制权限控制
            Employee currentEmp = WebUtils.CurrentEmployee;

            Period periodTo = Period.GetPeriod(new Guid(this.ddlPeriods.SelectedItem.Value));
            Solution solutionTo = periodTo.Solution;

            // Walking from the end appends moved items to the chosen list in reverse of their
            // displayed order.
            for (int i = lbxPerformers.Items.Count - 1; i >= 0; i--)
            {
                if (lbxPerformers.Items[i].Selected)
                {
                    Guid selectedId = new Guid(lbxPerformers.Items[i].Value);

                    bool isSelected = true;
                    #region 个人目标复制权限控制
                    // An employee cannot choose themselves when the target solution uses
                    // ObjectiveCreateMode.Other, or when copy and send down is selected. For
                    // units, the same two rules apply to any unit for which CheckIsSeltUnit is
                    // true.
                    if (IsEmpExamType)
                    {
                        if (solutionTo.ObjectiveCreateMode == ObjectiveCreateMode.Other && selectedId == currentEmp.ID)
                        {
                            this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，只有上级可以复制目标，本人不可以复制目标！", "009036042597") + "');";
                            isSelected = false;
                        }
                        else if (selectedId == currentEmp.ID && this.rbnObjectiveCopyMode.SelectedIndex == 1)
                        {
                            this.ltscript.Text = "alert('" + HRResource.GetResource(" 本人不能给自己“复制并下达目标”，只能以“复制目标”方式给自己复制目标，再由直接上级或指定人下达目标。 ", "009036042579") + "');";
                            isSelected = false;
                        }
                    }
                    else
                    {
                        bool isSeltUnit = this.CheckIsSeltUnit(selectedId);
                        if (solutionTo.ObjectiveCreateMode == ObjectiveCreateMode.Other && isSeltUnit != false)
                        {
                            this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，只有上级可以复制目标，组织单元负责人不可以复制目标！", "009036042598") + "');";
                            isSelected = false;
                        }
                        else if (isSeltUnit == true && this.rbnObjectiveCopyMode.SelectedIndex == 1)
                        {
                            this.ltscript.Text = "alert('" + HRResource.GetResource("本组织单元的目标只能复制，不能下达。请选择正确的”选择目标复制方式”。", "009036042589") + "');";
                            isSelected = false;
                        }
                    }
                    #endregion

                    if (isSelected == true)
                    {
                        lbxSelectedPerformers.Items.Add(lbxPerformers.Items[i]);
                        lbxPerformers.Items.Remove(lbxPerformers.Items[i]);
                    }
                }
			}
		}

		/// <summary>
		/// Returns every chosen target to the candidate list, walking backward for the same reason
		/// as imgBtnLeft_Click.
		/// </summary>
		private void imgBtnAllLeft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for(int i=lbxSelectedPerformers.Items.Count - 1; i>=0; i--)
			{
				lbxPerformers.Items.Add(lbxSelectedPerformers.Items[i]);
				lbxSelectedPerformers.Items.Remove(lbxSelectedPerformers.Items[i]);
			}
		}

		/// <summary>
		/// Works like imgBtnRight_Click but takes every candidate, selected or not.
		/// </summary>
		private void imgBtnAllRight_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(ddlPeriods.SelectedIndex < 0)
			{
				return;
			}

            // 个人目标复制权限控制
            Employee currentEmp = WebUtils.CurrentEmployee;

            Period periodTo = Period.GetPeriod(new Guid(this.ddlPeriods.SelectedItem.Value));
            Solution solutionTo = periodTo.Solution;

            for (int i = lbxPerformers.Items.Count - 1; i >= 0; i--)
            {
                Guid selectedId = new Guid(lbxPerformers.Items[i].Value);

                bool isSelected = true;
                #region 个人目标复制权限控制
                if (IsEmpExamType)
                {
                    if (solutionTo.ObjectiveCreateMode == ObjectiveCreateMode.Other && selectedId == currentEmp.ID)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，只有上级可以复制目标，本人不可以复制目标！", "009036042597") + "');";
                        isSelected = false;
                    }
                    else if (selectedId == currentEmp.ID && this.rbnObjectiveCopyMode.SelectedIndex == 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 本人不能给自己“复制并下达目标”，只能以“复制目标”方式给自己复制目标，再由直接上级或指定人下达目标。 ", "009036042579") + "');";
                        isSelected = false;
                    }
                }
                else
                {
                    bool isSeltUnit = this.CheckIsSeltUnit(selectedId);
                    if (solutionTo.ObjectiveCreateMode == ObjectiveCreateMode.Other && isSeltUnit != false)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，只有上级可以复制目标，组织单元负责人不可以复制目标！", "009036042598") + "');";
                        isSelected = false;
                    }
                    else if (isSeltUnit == true && this.rbnObjectiveCopyMode.SelectedIndex == 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("本组织单元的目标只能复制，不能下达。请选择正确的”选择目标复制方式”。", "009036042589") + "');";
                        isSelected = false;
                    }
                }
                #endregion

                if (isSelected == true)
                {
                    lbxSelectedPerformers.Items.Add(lbxPerformers.Items[i]);
                    lbxPerformers.Items.Remove(lbxPerformers.Items[i]);
                }
			}
		}

        #region 个人目标复制权限控制
        /// <summary>
        /// 选定被考核人列表时，检查权限控制
        /// </summary>
        /// <param name="listbox">被考核人列表</param>
        /// <returns></returns>
        private bool CheckSelectPerformer(ListBox listbox)
        {
            // Stops at the first failing item, scanning from the end, and leaves that item's
            // message in ltscript; true means every item passed.
            bool isValidData = true;
            Employee currentEmp = WebUtils.CurrentEmployee;

            Period periodTo = Period.GetPeriod(new Guid(this.ddlPeriods.SelectedItem.Value));
            Solution solutionTo = periodTo.Solution;

            for (int i = listbox.Items.Count - 1; i >= 0; i--)
            {
                Guid selectedId = new Guid(listbox.Items[i].Value);
                if (IsEmpExamType)
                {
                    if (solutionTo.ObjectiveCreateMode == ObjectiveCreateMode.Other && selectedId == currentEmp.ID)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，只有上级可以复制目标，本人不可以复制目标！", "009036042597") + "');";
                        isValidData = false;
                        break;
                    }
                    else if (selectedId == currentEmp.ID && this.rbnObjectiveCopyMode.SelectedIndex == 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 本人不能给自己“复制并下达目标”，只能以“复制目标”方式给自己复制目标，再由直接上级或指定人下达目标。 ", "009036042579") + "');";
                        isValidData = false;
                        break;
                    }
                }
                else
                {
                    bool isSeltUnit = this.CheckIsSeltUnit(selectedId);
                    // For units the two checks are separate ifs, but the first one breaks out of
                    // the loop, so at most one message is set.
                    if (solutionTo.ObjectiveCreateMode == ObjectiveCreateMode.Other)
                    {
                        if (isSeltUnit == true)
                        {
                            this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，只有上级可以复制目标，组织单元负责人不可以复制目标！", "009036042598") + "');";
                            isValidData = false;
                            break;
                        }
                    }
                    if (isSeltUnit == true && this.rbnObjectiveCopyMode.SelectedIndex == 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("本组织单元的目标只能复制，不能下达。请选择正确的”选择目标复制方式”。", "009036042589") + "');";
                        isValidData = false;
                        break;
                    }
                }
            }
            return isValidData;
        }

        /// <summary>
        /// 检查被考核人是否是自己所在（负责）的组织单元
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool CheckIsSeltUnit(Guid id)
        {
            // A unit counts as the login's own when the login is its principal in the selected
            // solution and is not also its assign sender; the solution is the one in ddlSolutions,
            // which the target periods were listed from.
            bool isSeltUnit = false;
            Guid solutionId = new Guid(ddlSolutions.SelectedValue);
            Guid pid = Objective.GetPrincipalId(solutionId, id);
            if (pid == WebUtils.CurrentEmployee.ID)
            {
                if (Objective.IsAssignSender(id.ToString(), solutionId.ToString(), WebUtils.CurrentEmployee.ID.ToString()) == false)
                {
                    isSeltUnit = true;
                }
            }
            return isSeltUnit;
        }
        #endregion

        #region include private method
        /// <summary>
		/// 取得考核分类剩余权重
		/// </summary>
		/// <param name="periodKPICategoryId">考核分类ID</param>
		/// <param name="periodId">考核周期ID</param>
		/// <returns></returns>
		private decimal PeriodKPICategoryRemainWeight(Guid periodKPICategoryId, Guid periodId, Guid employeeId)
		{
			// A weight of -1 marks a category without a fixed weight. Its limit is then the
			// parent's weight minus the fixed weights of the parent's child categories listed for
			// the period, and its used weight sums the objectives in every unfixed child. Example:
			// parent 50 with fixed children totaling 20 gives a limit of 30, and objectives
			// totaling 25 leave 5. Otherwise the category's own weight minus its objectives'
			// weight is returned.
			decimal maxWeight = 0;
			decimal allChildWeight = 0;
			decimal allObjectiveWeight = 0;
			PeriodKPICategory periodKPICategory = PeriodKPICategory.GetPeriodKPICategory(periodKPICategoryId);
			if(periodKPICategory.Weight == (decimal)-1)
			{
				Guid parentId = PeriodKPICategory.GetId(periodKPICategory.GroupID, periodKPICategory.KPICategory.ParentId);
				PeriodKPICategory parentPeriodKPICategory = PeriodKPICategory.GetPeriodKPICategory(parentId);
				ArrayList categoryList = KPICategory.GetChildKPICategory(parentPeriodKPICategory.KPICategoryID);
				ArrayList periodKPICategoryList = PeriodKPICategory.List(periodId);
				for(int i=0; i<categoryList.Count; i++)
				{
					KPICategory category = (KPICategory)categoryList[i];
					for(int j=0; j<periodKPICategoryList.Count; j++)
					{
						PeriodKPICategory eachPeriodKPICategory = (PeriodKPICategory)periodKPICategoryList[j];
						if(eachPeriodKPICategory.KPICategoryID == category.ID && eachPeriodKPICategory.Weight != (decimal)-1)
						{
							allChildWeight += eachPeriodKPICategory.Weight;
						}
						if(eachPeriodKPICategory.KPICategoryID == category.ID && eachPeriodKPICategory.Weight == (decimal)-1)
						{
							allObjectiveWeight += Objective.GetObjectiveWeight(periodId, eachPeriodKPICategory.KPICategoryID, employeeId);
						}
					}
				}
				maxWeight = parentPeriodKPICategory.Weight - allChildWeight;
			}
			else
			{
				maxWeight = periodKPICategory.Weight;
				allObjectiveWeight = Objective.GetObjectiveWeight(periodId, periodKPICategory.KPICategoryID, employeeId);
			}

			decimal remainWeight = maxWeight - allObjectiveWeight;

			return remainWeight;
		}

		/// <summary>
		/// This totals the performer's level-1 objective weights in the period.
		/// </summary>
		private decimal SumWeight(Guid emId, Guid periodId)
		{
			// Only level-1 objectives are totaled, the same level the copied total uses, so the
			// two sums in imgBtnSure_Click compare like with like.
			ArrayList objectiveList = Objective.GetObjectiveList(emId, periodId);
			decimal sumWeight = 0;
			foreach(Objective objective in objectiveList)
			{
				if (objective.Level == 1)
				{
					sumWeight += objective.Weight;
				}
			}

			return sumWeight;
		}

		/// <summary>
		/// 判断被考核人中是否包含当前登录的员工
		/// </summary>
		/// <returns></returns>
		private bool IsExistSelf()
		{
			bool IsExistSelf = false;
			Employee currentEmp = WebUtils.CurrentEmployee;
			
			// Compares each chosen value with the login's employee ID and stops at the first
			// match.
			for(int i = 0; i < this.lbxSelectedPerformers.Items.Count; i++)
			{
				Guid selectedId = new Guid(this.lbxSelectedPerformers.Items[i].Value);

				if (selectedId == currentEmp.ID)
				{
					IsExistSelf = true;
					break;
				}
			}

			return IsExistSelf;
		}

		private ArrayList GetSelectObjects()
		{
            // Reads plain AP_Objective rows in the same code and creation-time order as the grid,
            // and wraps each in an Objective for the category and weight checks.
            string cmdText = @"Select *
							From AP_Objective 
							Where id IN (" + SafeIdList(ObjectiveIds) + ") Order By Code, CreateDataTime";
			DataTable dt;
			DbUtils.RunSelectCommand(cmdText, out dt);
			
			ArrayList al = new ArrayList();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				al.Add(new Objective(dt.Rows[i]));
			}

			return al;
		}
        #endregion
		#endregion

    }
}
