/*
 * Shows the entries of one staffing plan, picked by the planid query value, in a grid, and lets
 * the user filter, delete and apply them. On first load the page stores the plan's approval status
 * in a hidden field and binds the grid. The grid's GetDataSource handler splits the hidden
 * Condition value into a condition and a sort and loads that plan's entries. The protected Get
 * helpers turn one entry's numeric codes into display text. The update button applies the entry in
 * SelectIds to the live position: types 0 and 4 raise its headcount, 1 and 5 lower it after a
 * vacancy check, and 3 removes the position with its sub-positions after checks; the entry is then
 * marked updated.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.HRClasses;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessInterface;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.Web.UI;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// HRPlanPositionList 的摘要说明。
	/// </summary>
	public class HRPlanPositionList : KDBasePage
	{
		#region 属性区
		protected System.Web.UI.WebControls.LinkButton lbDelete;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.HtmlControls.HtmlInputHidden planid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden appStatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		/// <summary>
		/// Holds the filter and the sort as one string joined by a bar, which KDGrid1_GetDataSource
		/// splits apart.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
		/// <summary>
		/// Set to "0" in Page_Load when the message named by msgid exists and has not been dealt
		/// with; otherwise it stays empty.
		/// </summary>
		protected string MsgStatus = "";
		protected System.Web.UI.WebControls.LinkButton LbUpdate;
		/// <summary>
		/// Must hold exactly one entry ID in GUID form when LbUpdate is clicked; any other value
		/// ends in the catch of LbUpdate_Click.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden SelectIds;
		/// <summary>
		/// Set to 0 on first load and to 1 by lbQuery_Click.
		/// </summary>
		protected int m_flag;
		protected System.Web.UI.HtmlControls.HtmlInputHidden wfflag;
		/// <summary>
		/// Permission codes joined by commas in Page_Load; codes A and B give "A,B", and no codes
		/// give an empty string.
		/// </summary>
		protected string rangeCodes;
		/// <summary>
		/// Set to 1 when the plan has attachment files and 0 when it has none; the check is skipped
		/// when viewbill is present.
		/// </summary>
		protected int display;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		#endregion 属性区

        /// <summary>
        /// KDGrid1_GetDataSource 事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            // An empty condition becomes a lone bar, so Split yields two empty parts and both
            // indexes below exist.
            string condition = Condition.Value;
            if (condition == "")
            {
                condition = "|";
            }
            string[] conditionParts = condition.Split('|');
             // Headers are reset from localized resources on every bind; column 0 keeps its own
             // header.
             KDGrid1.Columns[1].HeaderText = HRResource.GetResource("规划职位", "009039046914");
                KDGrid1.Columns[2].HeaderText = HRResource.GetResource("人数", "009039046915");
                KDGrid1.Columns[3].HeaderText = HRResource.GetResource("规划部门", "009039046821");
                KDGrid1.Columns[4].HeaderText = HRResource.GetResource("生效日期", "009039046916");
                KDGrid1.Columns[5].HeaderText = HRResource.GetResource("规划性质", "009039046917");
                KDGrid1.Columns[6].HeaderText = HRResource.GetResource("规划来源", "009039046918");
                KDGrid1.Columns[7].HeaderText = HRResource.GetResource("审批状态", "009039046844");
                KDGrid1.Columns[8].HeaderText = HRResource.GetResource("更新状态", "009039046919");
            // DataKeyField "ID" keys each grid row by the entry's ID.
            KDGrid1.DataSource = dgItemList_GetDatasource(conditionParts[0], conditionParts[1]);
            KDGrid1.DataKeyField = "ID";
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HRPlanPositionList));
            MyBanner1.text = HRResource.GetResource("规划职位", "009039046914");
            // Runs on every request, postbacks included, so rangeCodes is always rebuilt.
            string[] permissionCodeArray = WebUtils.GetPermissionCode(new Guid("0c927c6a-6fd9-43dc-b713-c235da6ae15b"));
            string rangeCodestr = string.Empty;
            foreach (string permissionCode in permissionCodeArray)
            {
                // A comma goes before every code except the first, so there is no leading or
                // trailing comma.
                if (rangeCodestr != string.Empty) rangeCodestr += ",";
                rangeCodestr += permissionCode;
            }
            this.rangeCodes = rangeCodestr;

			// Plan status and grid attributes are set up only on the first request; postbacks rely
			// on view state and the event handlers.
			if(!IsPostBack)
			{
                wfflag.Value = Request["wfflag"];
				m_flag=0; 
				this.planid.Value=this.Request["planid"];
				// new Guid throws when planid is missing or malformed, so this page needs a valid
				// planid in the URL.
				Guid id=new Guid(planid.Value);
				Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan plan=new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan(id);
				appStatus.Value=plan.ApproveStatus.ToString();

                KDGrid1.RequireGenerateAttributes.Add("itemApproveStatus", "ApproveStatus");
                KDGrid1.RequireGenerateAttributes.Add("itemEnableDate", "EnableDate");
                KDGrid1.RequireGenerateAttributes.Add("itemUpdateStatus", "UpdateStatus");
                KDGrid1.RequireGenerateAttributes.Add("itemPlanType", "PlanType");
                KDGrid1.RequireGenerateAttributes.Add("itemIsPricipalPos", "IsPricipalPos");
                KDGrid1.RequireGenerateAttributes.Add("itemName", "PositionName");
                KDGrid1.DataBind();
                
                //　翻页回来能保存选中的页

                if (this.Request["PageIndex"] != null)
                {
                    // int.Parse throws when PageIndex is not a whole number.
                    KDGrid1.SelectedIndex = int.Parse(this.Request["PageIndex"].ToString());
                }
       
            }

            //用于邮件传入的参数的过滤
            if (this.Request["msgid"] != null && this.Request["msgid"] != "")
            {
                // Checked on every request; a malformed msgid throws here.
                Guid msgid = new Guid(this.Request["msgid"]);
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message msg = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message(msgid);
                if (msg != null)
                {
                    if (!msg.IsDeal)
                    {
                        MsgStatus = "0";
                    }
                }
            }

            // The attachment lookup runs only when the URL has no viewbill value.
            if (this.Request["viewbill"] == null)
            {
                //单据状态下，table0显示为0，其他显示为1
                string sourceType = "HRPlan";
                DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile.GetListBySourceId(sourceType, planid.Value);
                if (dt.Rows.Count != 0)
                {
                    display = 1;
                }
                else
                {
                    display = 0;
                }
            }
 
        }

		//for inner kdgrid data gethering
		protected System.Collections.ICollection dgItemList_GetDatasource(string condition, string sort)
		{
			ICollection icol;
            // Reads planid from the query string rather than the hidden field, so every postback
            // URL must still carry planid.
            string id = Request["planid"];
            Guid planid = new Guid(id);
            icol = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition.GetQueryList(planid, condition, sort);
			return icol;
		}

		private void LbUpdate_Click(object sender, System.EventArgs e)
		{
			string msg = HRResource.GetResource("更新成功！", "009039046920");
			bool b_updatesuccess = true;

			try
			{
				//根据选择数据范围Guid取得数据对像Unit
				Guid posid = new Guid(SelectIds.Value);
				Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition =
					new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition(posid);

				// Types 0 and 1 always apply, 4 and 5 apply only for a positive PlanNumber, and 3
				// deletes. Type 2 or any other value changes no position, yet the entry is still
				// marked updated below.
				switch (hposition.PlanType)
				{
					case 0:
						UpdatePos(hposition);
						break;
					case 1:
						UpdatePos(hposition);
						break;
					case 3:
						if (DeletePosition(hposition) != true)
							b_updatesuccess = false;
						break;
					case 4:
						if (hposition.PlanNumber > 0)
						{
							UpdatePos(hposition);							
						}
						break;
					case 5:
						if (hposition.PlanNumber > 0)
						{
							UpdatePos(hposition);
						}
						break;
				}
				// Only a refused deletion clears the flag. An exception from UpdatePos or
				// DeletePosition jumps to the catch, so the entry is not saved as updated.
				if(b_updatesuccess)
				{
					hposition.UpdateStatus=1; //  "已更新"
					hposition.Save();
				}
				// The rebind shows the new update status and runs only on success.
				KDGrid1.DataBind();
			}
			catch(Exception ex)
			{
				// The failure dialog receives the exception's stack trace as its detail text.
				msg = ex.StackTrace;
				this.Page.RegisterClientScriptBlock(
					System.Guid.NewGuid().ToString(), 
                    ShowMessage.ShowMsg("info", "", HRResource.GetResource("操作失败!", "009039044445"), msg));
			}
		}

		//对职位编制数的操作
		private void UpdatePos(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition unit)
		{
			Guid posid = unit.PositionID;
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position=new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(posid);
			int newNum=0;
			int oldNum=position.Number;
			// changeDate, used only for the history record, stays today unless the position's
			// description was created on or before the enable date. A description created on day 5
			// with an enable date of day 10 gives day 10; one created on day 12 gives today.
			DateTime changeDate=DateTime.Now.Date;
			bool bUpdate=false;
			DateTime enableDate=unit.EnableDate;
			if(position.Description!=null)
			{
				if(position.Description.CreateTime.Date <=enableDate.Date)
				{
					changeDate=enableDate;
				}
			}
			//若是扩大编制要求，则将计划数加到职位编制数上面
			if (unit.PlanType == 0||unit.PlanType ==4)
			{
				newNum=oldNum+unit.PlanNumber;
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.UpdateNumber(posid, newNum,enableDate);
				bUpdate=true;
			}
			if (unit.PlanType == 1 ||unit.PlanType ==5)
			{
				// Principal positions count every owner as occupying a slot; other positions count
				// only InNumberOwners.
				if(position.IsOrgUnitPrincipal)
				{
					// Vacancy must cover the reduction. With Number 10, 7 counted owners and a
					// plan of 4, the 3 free slots are too few and nothing changes; a plan of 3
					// stores 7.
					if(position.Number-position.Owners.Count >=unit.PlanNumber)
					{
						newNum=oldNum-unit.PlanNumber;
						Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.UpdateNumber(posid,newNum,enableDate);
						bUpdate=true;
					}
				}
				else
				{
					if(position.Number-position.InNumberOwners.Count >=unit.PlanNumber)
					{
						newNum=oldNum-unit.PlanNumber;
						Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.UpdateNumber(posid,newNum,enableDate);
						bUpdate=true;
					}
				}
				if(!bUpdate)
				{
					// Caught by LbUpdate_Click, which shows the failure dialog and leaves the
					// entry not updated.
					throw new InvalidOperationException("职位空余编制数不足，无法缩减编制。");
				}
			}
			// History is written only after a headcount change, recording the old and new numbers
			// at changeDate.
			if(bUpdate)
			{
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionSettingHistory histpos=
					new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionSettingHistory();
				histpos.SetPosSetttingHistory(posid,oldNum,newNum,changeDate);
			}
		}

		//减少职位,要判断职位里面是否有职员，	
		private bool DeletePosition(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition unit)
		{
			Guid posid = unit.PositionID;
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos=new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(posid);

			//组织单元负责人职位只剩1个时不能删除,如果有兼岗的，不少于2个
			if(pos.IsOrgUnitPrincipal && (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetInUnitPrincipalCount(posid)<2))
			{
				// Each refusal registers a warning script and returns false; LbUpdate_Click reads
				// that false and skips marking the entry updated.
				string strmessage = HRResource.GetResource("当组织单元负责人职位只有一个时就不能再删除了！", "009039046924");
				this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", strmessage, strmessage));
				return false;
			}

			if(pos.Owners.Count >0)
			{
				string strmessage = HRResource.GetResource("职位", "009039045290")+pos.Name+HRResource.GetResource("已分配人员，不能删除！", "009039046923");
				this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", strmessage, strmessage));
				return false;
			}
			if(pos.isExistEmployeeInWorkflow)
			{
				string strmessage = HRResource.GetResource("职位", "009039045290") + pos.Name + HRResource.GetResource("有职员处在流程中，不能删除！", "009039046925");
				this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", strmessage, strmessage));
				return false;
			}

			// Every position in SubPositions must also have no owners and no employee in a
			// workflow before anything is removed.
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionCollection positions=pos.SubPositions;
			foreach(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position p in positions)
			{
				if(p.Owners.Count >0)
				{
					string strmessage = HRResource.GetResource("职位", "009039045290")+p.Name+HRResource.GetResource("的下级职位已分配人员，不能删除！", "009039046921");
					this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", strmessage, strmessage));
					return false;
				}
				if (p.isExistEmployeeInWorkflow)
				{
					string strmessage = HRResource.GetResource("职位", "009039045290") + p.Name + HRResource.GetResource("有职员处在流程中，不能删除！", "009039046925");
					this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", strmessage, strmessage));
					return false;
				}
			}
			// Reached only after all checks pass; QuashWithSub acts on the position and its
			// sub-positions together.
			pos.QuashWithSub();
			return true;		
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and grid handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.LbUpdate.Click += new EventHandler(LbUpdate_Click);
            this.lbDelete.Click += new EventHandler(lbDelete_Click);

		}
		#endregion

        /// <summary>
        /// 获得职位名称
        /// </summary>
        /// <param name="hposition">hposition</param>
        /// <returns>string</returns>
        protected string GetPosName(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string positionname = "";
            positionname = hposition.PositionName;
            // An entry without its own name falls back to the current name of its linked position.
            if (positionname == null || positionname == string.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(hposition.PositionID);
                positionname = pos.Name;
            }
            return positionname;
        }

        protected string GetEnableDate(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string enableDate = "";
            // Formatted with the short date pattern of the request thread's culture.
            enableDate = hposition.EnableDate.ToShortDateString();
            return enableDate;
        }

        protected string GetPlanType(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string plantype = "";
            // Codes 0 to 5 map to labels; any other code returns an empty string.
            switch (hposition.PlanType)
            {
                case 0:
                    plantype = HRResource.GetResource("扩大编制", "009039046870");
                    break;
                case 1:
                    plantype = HRResource.GetResource("缩减编制", "009039046871");
                    break;
                case 2:
                    plantype = HRResource.GetResource("增加职位", "009039045526");
                    break;
                case 3:
                    plantype = HRResource.GetResource("减少职位", "009039046872");
                    break;
                case 4:
                    plantype = HRResource.GetResource("增加职员", "009039045522");
                    break;
                case 5:
                    plantype = HRResource.GetResource("减少职员", "009039046873");
                    break;
            }
            return plantype;
        }

        protected string GetStatus(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string status = "--";
            // An unknown code leaves "--", and any exception while reading the status is
            // swallowed, keeping "--".
            try
            {
                switch (hposition.ApproveStatus)
                {
                    case 0:
                        status = HRResource.GetResource("未提交", "009039044650");
                        break;
                    case 1:
                        status = HRResource.GetResource("审批中", "009039046845");
                        break;
                    case 2:
                        status = HRResource.GetResource("通过", "009039046846");
                        break;
                    case 3:
                        status = HRResource.GetResource("未通过", "009039044494");
                        break;
                }
            }
            catch
            {
            }
            return status;
        }

        protected string GetNumber(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string planNumberText = "--";
            string sp="";
            int posnum = hposition.PlanNumber;
            sp=posnum.ToString();
            int plantype = hposition.PlanType;
            // Reductions get a minus sign and type 3 shows "--". Type 4 shows planned, employee
            // and temporary-employee counts as "a/b/c"; type 5 shows each count negated.
            switch (plantype)
            {
                case 0:
                    planNumberText = sp; break;
                case 1:
                    planNumberText = "-" + sp;
                    break;
                case 2:
                    planNumberText = sp;
                    break;
                case 3:
                    planNumberText = "--";
                    break;

                case 4:
                    planNumberText = hposition.PlanNumber.ToString()+"/"+ hposition.PlanEmpNumber.ToString()+"/"+ hposition.PlanTempEmpNumber.ToString();
                    break;
                case 5:
                    planNumberText = "-" + hposition.PlanNumber.ToString()+"/-"+ hposition.PlanEmpNumber.ToString()+"/-"+ hposition.PlanTempEmpNumber.ToString();
                    break;
            }
            // Strips the sign from zero counts. Type 5 with counts 3, 0 and 2 gives "-3/-0/-2",
            // then "-3/0/-2"; type 1 with 0 gives "-0", then "0".
            planNumberText = planNumberText.Replace("-0", "0");
            return planNumberText;
        }

        protected string GetComeFrom(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string comefrom = "";
            int ff = hposition.PlanOrigin;
            // Only 0 counts as planning origin; every other value is shown as a department
            // request.
            if (ff == 0)
            {
                comefrom = HRResource.GetResource("人力规划", "009039046819");
            }
            else
            {
                comefrom = HRResource.GetResource("部门申请", "009039046899");
            }
            return comefrom;
        }

        protected string GetUpdateStatus(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string status = "--";
            try
            {
                // Codes other than 0 and 1, or a failed read, leave "--".
                switch (hposition.UpdateStatus)
                {
                    case 0:
                        status = HRResource.GetResource("未更新", "009039046900");
                        break;
                    case 1:
                        status = HRResource.GetResource("已更新", "009039046901");
                        break;
                }
            }
            catch
            {
            }
            return status;
        }

        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            m_flag = 1;   //点击查询时，将m_flag设为1，用来判断是查询还是首次加载。
            // The rebind makes KDGrid1_GetDataSource read the current Condition value again.
            KDGrid1.DataBind();
        }

        protected string GetUnitName(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition)
        {
            string unitname = "";
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit unit;
            // The all-zero GUID means the entry has no unit, so "--" is shown instead of looking
            // one up.
            if (hposition.UnitID.ToString() != "00000000-0000-0000-0000-000000000000")
            {
                unit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(hposition.UnitID);
                unitname = unit.Name;
            }
            else
            {
                unitname = "--";
            }
            return unitname;
        }

        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Params covers both form and query values; if no selectedids value arrives, Split
                // throws and the catch shows the failure.
                string selectedids = Request.Params["selectedids"];
                //ID数组
                string[] ids = selectedids.Split(',');
                foreach (string id in ids)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hposition
                        = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition(new Guid(id));
                    if (hposition != null)
                    {
                        // Only unsubmitted (0) or rejected (3) entries are deleted; others are
                        // skipped without any message.
                        if (hposition.ApproveStatus == 0 || hposition.ApproveStatus == 3)
                        {
                            hposition.Delete();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception stops the loop, so IDs after the failing one are not processed,
                // while earlier deletions stay done.
                this.Page.RegisterClientScriptBlock(
                    System.Guid.NewGuid().ToString(),
                       ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败!", "009039044445"), exp.StackTrace));
            }
            // Rebinds whether or not the loop failed, so the grid shows what was actually deleted.
            KDGrid1.DataBind();
        }
	}
}
