/*
 * Shows and saves one employee's written performance summary for one gather period, which the
 * performerId and gatherperiodid query values select. On first load, Page_Load requires both
 * values and lets in only the performer, a participant in that period, or a user whose performer
 * list contains the performer. It then calls Init_Summarize to load any stored summary and
 * GetRecordHereInfo to fill hidden fields with unit, position, entry date and direct superiors.
 * The ids stay in ViewState, so lbSave_Click can later insert a new summary when SummaryId is
 * empty or update the stored one, then reload it. Results and errors reach the browser as script
 * written into ltscript.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	public class APGeneralizeSummarize : KDBasePage
	{        
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.TextBox txtSummarize;
		protected System.Web.UI.WebControls.Label labUpdateDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfUnitId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfUnitName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfPositionId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfPositionName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelfEnterDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDirectSuperiorId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDirectSuperiorName;

		#region 属性
		/// <summary>
		/// Period id taken from the gatherperiodid query value and kept in ViewState across
		/// postbacks; Guid.Empty when it was never set.
		/// </summary>
		protected Guid GatherPeriodId
		{
			get
			{
				if (this.ViewState["GatherPeriodId"] != null)
					return (Guid)this.ViewState["GatherPeriodId"];
				return Guid.Empty;
			}
			set{this.ViewState["GatherPeriodId"] = value;}
		}
		/// <summary>
		/// Employee whose summary is shown; InsertValues writes it into new records, so a denied
		/// request resets it to Guid.Empty.
		/// </summary>
		protected Guid PerformerId
		{
			get
			{
				if (this.ViewState["PerformerId"] != null)
					return (Guid)this.ViewState["PerformerId"];
				return Guid.Empty;
			}
			set{this.ViewState["PerformerId"] = value;}
		}
		
		/// <summary>
		/// Id of the stored summary; Guid.Empty means none exists yet, which makes the save button
		/// insert instead of update.
		/// </summary>
		protected Guid SummaryId
		{
			get 
			{
				if(this.ViewState["SummaryId"] != null)
					return (Guid)this.ViewState["SummaryId"];
				return Guid.Empty;
			}
			set{ this.ViewState["SummaryId"] = value;}
		}

		#endregion


		#region < Event Handler >
		private void Page_Load(object sender, System.EventArgs e)
		{
			//PrepareResources中包括了LoadResource和删除客户端下Use代码两个语句块
			#region PrepareResources
			this.PrepareResources(typeof(APGeneralizeSummarize));
			#endregion

			// Cleared first so that only script set during this request is emitted.
			ltscript.Text = "";
			// All checks and loading run on the first request only; postbacks rely on the ids
			// already held in ViewState.
			if(!IsPostBack)
			{ 
				//判断请求是否合法
				if(Request["performerId"] == null || ""==Request["performerId"] || Request["gatherperiodid"] == null || ""==Request["gatherperiodid"])
				{
					ltscript.Text = "alert('"+HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！","009036040948")+"');window.close();";
					return;
				}
			
				// new Guid throws FormatException if a query value is not a valid Guid string.
				this.PerformerId   = new Guid(Request["performerId"]);
				this.GatherPeriodId = new Guid(Request["gatherperiodid"]);

				Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User curUser=  Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser;
				Guid curPerformerId = curUser.Owner.ID;

				//如果是被考核对象，设置为只读，否则为可编辑
				if(this.PerformerId != curPerformerId)
				{
					// Only the performer gets an editable box; any other allowed viewer sees the
					// text read-only.
					this.txtSummarize.ReadOnly = true;
				}

				//只有被考核人本人、其考核人（阶段组内各考核流程评分节点的参与人）和直接主管（个人绩效总结列出的被考核人）可以查看和修改
				bool isAppraiser = ObjectiveActivityInsts.IsParticipantInGather(this.PerformerId, this.GatherPeriodId, curPerformerId);
				// Because && short-circuits, the GetEmpPerformer table is queried only when the
				// user is neither the performer nor a participant in the period.
				if(this.PerformerId != curPerformerId && !isAppraiser && Objective.GetEmpPerformer(curPerformerId.ToString()).Select("EID = '" + this.PerformerId.ToString() + "'").Length == 0)
				{
					this.PerformerId = Guid.Empty;//不留他人的ID，保存时不会写到他人名下
					ltscript.Text = "alert('"+HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）","009039047174")+"');window.close();";
					return;
				}
				
				// readonly=true can lock the box even for the performer, but no query value
				// unlocks it.
				if("true" ==Request["readonly"])
					this.txtSummarize.ReadOnly = true;
				// Must run before GetRecordHereInfo, which reads the SummaryId this call sets.
				this.Init_Summarize();

			    GetRecordHereInfo();
			}
		}
		#endregion
		#region < Web 窗体设计器生成的代码 > 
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
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region < Method >
		/// <summary>
		/// Loads the summary for the current period and performer, and leaves SummaryId and the
		/// text box unchanged when none exists. Otherwise it stores the id, shows the contents, and
		/// builds the last-saved label from the name of the employee in FPerformerID plus the short
		/// save date. lbSave_Click calls it again after each save so the label shows the new
		/// SaveTime.
		/// </summary>
		private void Init_Summarize()
		{
			WorkPlanSummary _workplan  = WorkPlanSummary.GetWorkPlanSummary(this.GatherPeriodId,this.PerformerId);
			if(_workplan == null)
                return;
			this.SummaryId = _workplan.ID;
			this.txtSummarize.Text = _workplan.FContents;
            Guid uploadId=_workplan.FPerformerID;
            Employee lastUploadbyEmp = Employee.GetEmployee(uploadId);
            this.labUpdateDate.Text = HRResource.GetResource("上次保存时间：","009036040950") + lastUploadbyEmp.Name+" " +_workplan.SaveTime.ToShortDateString();
		}

        /// <summary>
        /// Fills the hidden fields read by the page's client script. When stored info exists for
        /// SummaryId, its unit, position, entry date and superior are used. Otherwise the
        /// employee's current data is used. With no saved summary, Guid.Empty is what gets passed
        /// to GetHereInfo.
        /// </summary>
        private void GetRecordHereInfo()
        {
            RecordHereInfoOfAPSummary hereInfo = RecordHereInfoOfAPSummary.GetHereInfo(this.SummaryId);

            // The name always comes from the employee's current data, even when stored info is
            // found.
            EmployeeWorkInfo curEmp = new EmployeeWorkInfo(this.PerformerId);

            this.hdSelfName.Value = curEmp.Name;

            if (hereInfo != null)
            {
                this.hdSelfUnitId.Value = hereInfo.FSelfOrgUnitId.ToString();
                this.hdSelfUnitName.Value = hereInfo.FSelfOrgUnitName;
                this.hdSelfPositionId.Value = hereInfo.FSelfPositionId.ToString();
                this.hdSelfPositionName.Value = hereInfo.FSelfPositionName;
                this.hdSelfEnterDate.Value = hereInfo.FSelfEnterDate.ToShortDateString();

                this.hdDirectSuperiorId.Value = hereInfo.FDirectSuperiorEM_ID;
                this.hdDirectSuperiorName.Value = hereInfo.FDirectSuperiorName;
            }
            else
            {
                this.hdSelfUnitId.Value = curEmp.OrganizationalUnit.ID.ToString();
                this.hdSelfUnitName.Value = curEmp.OrgUnitName;

                this.hdSelfEnterDate.Value = curEmp.EnterDate.ToShortDateString();

                // Cleared first so the fields stay empty when the employee has no primary
                // position.
                this.hdSelfPositionId.Value = "";
                this.hdSelfPositionName.Value = "";
                if (curEmp.PrimaryPosition != null)
                {
                    this.hdSelfPositionId.Value = curEmp.PrimaryPosition.ID.ToString();
                    this.hdSelfPositionName.Value = curEmp.PrimaryPosition.Name;
                }

                // Cleared before the early return, so no superior is shown when there is no
                // higher-up position.
                this.hdDirectSuperiorId.Value = "";
                this.hdDirectSuperiorName.Value = "";
                if (curEmp.PrimaryPosition == null || curEmp.PrimaryPosition.HigherUp == null)
                    return;

                Position higherPos = curEmp.PrimaryPosition.HigherUp;
                // Joins every owner of the higher-up position with commas, adding a separator only
                // once the name list is non-empty. Example: owner A, whose primary position is
                // this one, and owner B, whose primary position is elsewhere, give ids "idA,idB"
                // and names "A,B(兼职)".
                foreach (Employee emp in higherPos.Owners)
                {
                    if (this.hdDirectSuperiorName.Value.Length != 0)
                    {
                        this.hdDirectSuperiorId.Value += ",";
                        this.hdDirectSuperiorName.Value += ",";
                    }
                    Guid posId = emp.PrimaryPosition.ID;
                    string strSuffix = "";
                    // An owner whose primary position differs from the higher-up position gets the
                    // (兼职) suffix.
                    if(higherPos.ID != posId)
                        strSuffix = HRResource.GetResource("(兼职)","009036040949");
                    this.hdDirectSuperiorId.Value += emp.ID.ToString();
                    this.hdDirectSuperiorName.Value += emp.Name + strSuffix;
                }
            }
        }
		#endregion
		#region <Button Event>
		/// <summary>
		/// Chooses insert or update from SummaryId. On success it sets pageReturnValue for the
		/// client and reloads the summary, which fills SummaryId so that a second save updates
		/// instead of inserting again. Any exception becomes an alert with its message, followed by
		/// a call to parent.f_setBottomDisable.
		/// </summary>
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(Guid.Empty == this.SummaryId)//Insert
					this.InsertValues();
				else//Update
					this.UpdateValues();
				ltscript.Text = "pageReturnValue='succeed';";
				this.Init_Summarize();
			}
			catch(Exception ex)
			{
				ltscript.Text = "alert('"+HRResource.GetResource("保存失败！","009036039880")+"("+ex.Message+")');parent.f_setBottomDisable(1,false);";

			}
		}
		#endregion

		#region <db operator>
		/// <summary>
		/// Builds a new record with a fresh id, the ViewState performer and period, the text box
		/// contents and the current local time.
		/// </summary>
		private void InsertValues()
		{
			WorkPlanSummary _workplan = new WorkPlanSummary();
			_workplan.ID = System.Guid.NewGuid();
			_workplan.FPerformerID = this.PerformerId ;
			_workplan.FContents = this.txtSummarize.Text;
			_workplan.GatherPeriodId = this.GatherPeriodId;
			_workplan.SaveTime = System.DateTime.Now;
			_workplan.Save();
		}
		/// <summary>
		/// Loads the record by SummaryId and changes only the contents and save time; the stored
		/// performer and period stay as they are.
		/// </summary>
		private void UpdateValues()
		{
			WorkPlanSummary _workplan =new WorkPlanSummary(this.SummaryId);
			_workplan.FContents = this.txtSummarize.Text;
			_workplan.SaveTime = System.DateTime.Now;
            _workplan.Save();
		}
		#endregion

	}
}
