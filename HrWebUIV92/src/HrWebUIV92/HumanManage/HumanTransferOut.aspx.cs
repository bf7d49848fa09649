/*
 * Starts a secondment-out approval process for each employee chosen on the page and moves each of
 * them to one target position. Employee IDs come in through hdEmpId. GetDataSource turns them into
 * grid rows, leaving out anyone already in a pending transfer-out or redeploy. lbSetPosition_Click
 * fills the target position, job and job-level fields from hdPositionId. lbSave_Click checks
 * headcount limits on that position, then builds one IProcessData per employee and submits it
 * through Service. Employees who already hold the target position are reported back rather than
 * submitted. The page state then resets or keeps those leftover IDs.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ProcessActivity;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
	public class HumanTransferOut : ServiceOperationPage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.TextBox txtPosition;
		protected System.Web.UI.WebControls.TextBox txtUnit;
		protected System.Web.UI.WebControls.TextBox txtJob;
		protected System.Web.UI.WebControls.TextBox txtNewCompensation;
		protected System.Web.UI.WebControls.TextBox txtOldCompensation;
		protected System.Web.UI.WebControls.TextBox txtSpeciality;
		protected System.Web.UI.WebControls.TextBox txtIdea;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.DropDownList ddlJobLevel;
        protected System.Web.UI.WebControls.DropDownList ddlBehindUnit;
        protected System.Web.UI.WebControls.RadioButton isFrontYes;
        protected System.Web.UI.WebControls.RadioButton isFrontNo;
        protected System.Web.UI.WebControls.RadioButton isBehindYes;
        protected System.Web.UI.WebControls.RadioButton isBehindNo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden  hdSpecialityId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden  hdEmpId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden  hdPositionId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden  hdTypeId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdApplyDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEffectDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdtoDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdendDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPAEffectDate;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.LinkButton lbSetPosition;
		protected System.Web.UI.WebControls.LinkButton lbSelect;
		protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.RangeValidator rvNewCompensation;
        protected System.Web.UI.WebControls.RangeValidator rvOldCompensation;
		protected System.Web.UI.WebControls.Literal ltMsg;
		protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;

		/// <summary>
		/// Backing field for Service; it stays null until the property is first read.
		/// </summary>
		protected Service service;

		/// <summary>
		/// 服务项目
		/// </summary>
		protected override Service Service
		{
			// Looks the service up by its fixed GUID on first access and reuses that instance for
			// the rest of the request.
			get
			{
				if (this.service == null)
				{
					service = ServiceFactory.Instance.GetService(new Guid("9921E892-A3D2-4876-A899-4BEF52F469E3"));
				}
				return this.service;
			}
		}

		/// <summary>
		/// Holds the table from the most recent GetDataSource call, so handlers can read the rows
		/// the grid was just bound to.
		/// </summary>
		protected System.Data.DataTable dataSource;

		protected string RangesCode
		{
			// Returns an empty string when the value has never been stored, for example before the
			// first non-postback load sets it.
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

		protected string CanSubmit
		{
			// Defaults to "true" when nothing has been stored in ViewState.
			get
			{
				if (this.ViewState["CanSubmit"] == null)
				{
					return "true";
				}
				return this.ViewState["CanSubmit"].ToString();
			}
			set
			{
				this.ViewState["CanSubmit"] = value;
			}
		}

		/// <summary>
		/// Only columns 1 to 6 get localized headers, and column 0 keeps its markup header. The
		/// grid must have at least seven columns or indexing throws.
		/// </summary>
		private void InitialGrid()
		{
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员姓名", "009019032285");
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("借调调出前公司/部门", "009019032375");
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("借调调出前职位", "009019032377");
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("借调调出前职务", "009019032378");
			dgItemList.Columns[5].HeaderText = HRResource.GetResource("借调调出前职级", "009019032379");
			dgItemList.Columns[6].HeaderText = HRResource.GetResource("借调调出前职称", "009019032376");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//加载当前页资源
			PrepareResources(typeof(HumanTransferOut));

			// Both literals are cleared on every request, so an alert script written on one
			// postback does not run again on the next.
			ltMsg.Text = "";
			ltScript.Text = "";

			if (!IsPostBack)
			{
				// Without a connection string in the session, the page writes an alert and
				// Response.End stops the request, so nothing below runs.
				if (Session.Contents["ConnectionString"] == null)//对于非Windows验证模式
				{
					string script = "<script>alert('" + HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
					Response.Write(script);
					Response.End();
				}
				else
				{
					try
					{
						//检验加密狗
						LoginLib.CheckDog("rs");
					}
					catch (System.Exception ex)
					{
						//检验加密狗错误时,跳转到错误页面中
						KDBasePage.RedirectErrorPage(this, ex);
						// Returns after redirecting, so the grid and form are not set up for a
						// request that failed the license check.
						return;
					}
				}
				InitialGrid();

				rvNewCompensation.ErrorMessage = HRResource.GetResource("请输入数值(0-999999999)！", "009019032142");
				rvOldCompensation.ErrorMessage = HRResource.GetResource("请输入数值(0-999999999)！", "009019032142");
				
				string roleID = "59a9bbab-0ae4-48c7-977d-f3bdfea583a2";//调出职员的权限
				// The permission code string is kept in ViewState through RangesCode, so postbacks
				// reuse it without recomputing.
				RangesCode = WebUtils.GetPermissionCodeString(new Guid(roleID));

                // The stored setting decides later in lbSave_Click whether a separate payroll-sync
                // effective date is honoured or replaced by the effect date.
                IsAutoSynPa = BaseInfo.GetBooleanValue("SynEmployeeInvokedToPay", false);

				dgItemList.ShowKDGridFooter = false;
				// Both MaxReturn and PageSize are 1000, so up to 1000 selected employees show on
				// one page without paging.
				dgItemList.MaxReturn = 1000;
				dgItemList.PageSize = 1000;
				dgItemList.DataBind();

				// Apply, effect and report dates default to today in the server's short date
				// format. The payroll-sync date copies the effect date.
				hdApplyDate.Value = DateTime.Now.ToShortDateString();
				hdEffectDate.Value = DateTime.Now.ToShortDateString();                
				hdtoDate.Value = DateTime.Now.ToShortDateString();
                hdPAEffectDate.Value = hdEffectDate.Value;

                // Value "0" stands for the secondment-out unit and "1" for the secondment-in unit.
                // lbSave_Click branches its headcount check on these values.
                ddlBehindUnit.Items.Add(new ListItem(HRResource.GetResource("借调调出组织单元", "009019031752"),"0"));
                ddlBehindUnit.Items.Add(new ListItem(HRResource.GetResource("借调调入组织单元", "009019031753"),"1"));

                isBehindYes.Text = HRResource.GetResource("是", "009019028241");
                isBehindNo.Text = HRResource.GetResource("否", "009019028242");
                isFrontYes.Text = HRResource.GetResource("是", "009019028241");
                isFrontNo.Text = HRResource.GetResource("否", "009019028242");
			}
		}

		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit runs, so the handlers
		/// are in place before the page's load and postback events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.lbSelect.Click+=new EventHandler(lbSelect_Click);
			this.lbSetPosition.Click+=new EventHandler(lbSetPosition_Click);
			this.lbDelete.Click+=new EventHandler(lbDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#region DataGrid
		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			// DataKeyField is EM_ID, matching the employee ID column selected in GetDataSource.
			Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			grid.DataSource = GetDataSource();
			grid.DataKeyField =  "EM_ID";
		}

		/// <summary>
		/// 取得DataGrid1数据源
		/// </summary>
		/// <returns></returns>
		private DataTable GetDataSource()
		{
			// An empty table is returned when hdEmpId is blank or holds no parsable GUID, so
			// callers can always read Rows.Count.
			DataTable dt = new DataTable();
			if(hdEmpId.Value!=string.Empty)
			{	
				// IDs are rebuilt from parsed GUIDs before being placed in the IN lists, so only
				// GUID-shaped values reach the SQL text.
				string strid = ToSafeIdList(hdEmpId.Value);
				// Returns one row per employee whose status is 1 and who holds a primary,
				// undeleted position in a unit with status 1. Job, job level and speciality use
				// left joins, so those columns can be DBNull.
				string strSql = @"Select A.EM_ID, A.Name As EName, E.Name As UName, E.ID As UID, D.Name As PName, D.ID As PID, 
										F.Name As JobName, F.ID As JobID, G.Name As JobLevelName, G.ID As JobLevelID, I.Title As SpecialityName, I.Code As SpecialityID
										From HM_Employees A
										Inner Join HM_EM_WorkInfo B On A.EM_ID = B.EM_ID
										Inner Join ORG_Position_Employee C On A.EM_ID = C.EmID
										Inner Join Org_Position D On C.PositionID = D.ID
										Inner Join Org_Unit E On D.UnitID= E.ID                                    
										Left Outer Join ORG_Job F ON D.JobID= F.ID And F.IsDelete = 0
										Left Outer Join ORG_JobClass G ON B.GradeID = G.ID And G.IsDeleted = 0
										Left Outer Join HM_EM_Speciality_Employee H ON H.EM_ID = A.EM_ID
										Left Outer Join v_HM_EM_TitleCode I ON I.Code = H.SpecialityID
										Where A.Status = 1
										And C.IsPrimary = 1 
										And D.IsDelete = 0
										And E.StatusID = 1
										";
				// The same ID list is used three times: once to select the rows and twice in the
				// NOT IN subqueries.
				strSql += " And A.EM_ID IN (" + strid + ")";						
				//已申请调出的员工ID且未审批通过借调调出，二次提交时验证
				strSql += " And A.EM_ID not in (Select em_id From Wf_biz_TransferOutInfo where IsTransferIn = 0 and em_id in (" + strid + "))";
                //过滤已充数薪酬岗位调整过的员工
                strSql += " And A.Em_id not in (select em_id from wf_biz_redployinfo where isvalidstatus=0 and em_id in (" + strid + "))";
				// The query text is built in every case but only runs when at least one ID
				// survived parsing.
				if (strid.Length > 0)
				{
					DbUtils.RunSelectCommand(strSql, out dt);
				}
			}
			// Every bind goes through this method, so dataSource always reflects the latest
			// hdEmpId value.
			dataSource = dt;
			return dt;	
		}

		/// <summary>
		/// 只保留合法的职员ID，按 'ID','ID' 格式拼接
		/// </summary>
		private static string ToSafeIdList(string ids)
		{
			// Example: the input "'A', B ,junk" with A and B valid GUIDs gives "'A','B'". Each
			// part is trimmed of spaces and then single quotes, and "junk" is dropped. An empty
			// input yields one empty part that fails to parse, so the result is "".
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (ids == null)
			{
				return string.Empty;
			}
			foreach (string part in ids.Split(','))
			{
				Guid id;
				if (Guid.TryParse(part.Trim().Trim('\''), out id))
				{
					if (sb.Length > 0)
						sb.Append(",");
					// Guid.ToString gives the canonical hyphenated form, whatever form the input
					// part used.
					sb.Append("'").Append(id.ToString()).Append("'");
				}
			}
			return sb.ToString();
		}

		private void lbDelete_Click(object sender, System.EventArgs e)
		{
			// Rebinding re-runs GetDataSource against the current hdEmpId, so removing IDs on the
			// client side drops those rows from the grid.
			dgItemList.DataBind();
		}
		#endregion

		private void lbSelect_Click(object sender, EventArgs e)
		{
			// DataBind raises GetDataSource, which refreshes dataSource. The row count below
			// therefore reflects the IDs posted in this request.
			dgItemList.DataBind();
			if (dataSource.Rows.Count > 0)
			{
				// Only the first selected employee's speciality is loaded into the form, so the
				// form's speciality is the one sent for every employee in lbSave_Click.
				DataRow dr = dataSource.Rows[0];
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.EmployeeSpeciality specEmp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.GetEmployeeSpeciality(new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(new Guid(dr["EM_ID"].ToString())));

				if(specEmp!=null)
				{
					txtSpeciality.Text = specEmp.Title.Name;
					hdSpecialityId.Value=specEmp.Title.ID.ToString();
				}
				else
				{
					txtSpeciality.Text = "";
					hdSpecialityId.Value = "";
				}
			}
		}

		/// <summary>
		/// Rules checked in order: at least one eligible employee, a transfer type, a target
		/// position, and headcount room. Only then is one process submitted per employee.
		/// </summary>
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			string msg = "";
			//二次提交验证
			DataTable emp = GetDataSource();
			if (emp.Rows.Count <= 0)
			{
				ltScript.Text = "alert('" + HRResource.GetResource("所选员工存在已处于借调调出或异动流程中，不能再发起流程！", "009019032399") + "');";
				return;
			}
			if (hdTypeId.Value == null || hdTypeId.Value == string.Empty)
			{
				ltScript.Text = "alert('" + HRResource.GetResource("请选择借调调出类型！", "009019032394") + "');";
				return;
			}
			string empIDs = hdEmpId.Value;
			// IsEnableToAddEmp takes the IDs without quotes, so all quote characters are removed
			// here.
			empIDs = empIDs.Replace("'","");
			Position p = null;
			if(hdPositionId.Value != null && hdPositionId.Value != string.Empty)
			{
				p = Position.GetPosition(new Guid(hdPositionId.Value));
				
				// For the secondment-out unit, a single check covers the target position. The last
				// argument is "1" when the employee still counts against the non-owning unit's
				// position establishment, and "0" otherwise.
				if(ddlBehindUnit.SelectedValue == "0")
                {
                    msg = Position.IsEnableToAddEmp(new Guid(hdPositionId.Value), empIDs,"",(isBehindYes.Checked==true?"1":"0"));
                }
                else
                {
                    //如果选择 是否占非所属组织单元职位编制为是，需要验证前职位编制
                    if (isBehindYes.Checked)
                    {
                        string behindEmps = "";
                        for (int i = 0; i < emp.Rows.Count; i++)
                        {
                            //员工对应的原职位拼接到字符串behindEmps中(格式：职位ID!员工ID,职位ID!员工ID,)
                            behindEmps = behindEmps + emp.Rows[i]["pID"].ToString() + "!" + emp.Rows[i]["em_id"].ToString() + ",";
                        }
                        if(behindEmps.Length>0)
                        {
                            // Drops the trailing comma. For example, rows (P1,E1) and (P2,E2) give
                            // "P1!E1,P2!E2".
                            behindEmps = behindEmps.Substring(0, behindEmps.Length - 1);

                            msg = Position.IsEnableToAddEmp(new Guid(hdPositionId.Value), behindEmps, "", "");
                        }
                    }
                    //新职位编制验证向
                    string inMsg = Position.IsEnableToAddEmp(new Guid(hdPositionId.Value), empIDs, "", "");
                    // Merges the new-position messages into msg, separated by " \r\n", and skips
                    // any piece already contained in msg. The empty piece after the last separator
                    // is never added, because IndexOf of an empty string returns 0.
                    string[] inMsgAry = System.Text.RegularExpressions.Regex.Split(inMsg, " \r\n");
                    foreach (string thisMsg in inMsgAry)
                    {
                        if (msg.IndexOf(thisMsg) == -1)
                        {
                            msg = msg + thisMsg + " \r\n";
                        }
                    }
                }

				// Any non-empty message stops the whole submission, so no employee is submitted
				// when a single headcount check fails.
				if(msg.Length > 0)
				{				
					Page.ClientScript.RegisterClientScriptBlock((Type)GetType(),
				   Guid.NewGuid().ToString(),
				   ShowMessage.ShowMsg("warn", HRResource.GetResource("提交失败，职位超过编制。", "009019032157"), msg)); 
					return;
				}
			}
			else
			{
				ltScript.Text = "alert('" + HRResource.GetResource("借调后的职位不能为空！", "009019032391") + "');";
				return;	
			}

			JobLevel jobLevel = null;
			// "nolevel" is the placeholder item that lbSetPosition_Click adds first, meaning no
			// level was picked.
			if(ddlJobLevel.SelectedValue!="nolevel" && ddlJobLevel.SelectedValue!=null && ddlJobLevel.SelectedValue.Length != 0)
				jobLevel = new JobLevel(new Guid(ddlJobLevel.SelectedItem.Value));

			// -1 marks a salary that was not entered. The range validators limit entered values to
			// 0 through 999999999, so -1 cannot clash with real input.
			decimal oldCompensation=-1,newCompensation=-1;
			if(txtOldCompensation.Text!=null && txtOldCompensation.Text!=string.Empty)
			{
				oldCompensation = decimal.Parse(txtOldCompensation.Text);
			}
			if(txtNewCompensation.Text!=null && txtNewCompensation.Text!=string.Empty)
			{
				newCompensation = decimal.Parse(txtNewCompensation.Text);
			}

			string empList = string.Empty;
			int succeedCount = 0;
			string errStr = string.Empty;
			//不能重复提交
			System.Text.StringBuilder temp = new System.Text.StringBuilder();
			//新职位职员
			DataTable posEmp = new DataTable();
			// The current holders of the target position are used to skip employees who already
			// sit in it.
			posEmp=Position.GetEmpByPositionId(new Guid(hdPositionId.Value));
			//去掉已经提交过的人员
			string tempTransferIDs=string.Empty;
			//tempTransferCount统计个数
			int tempTransferCount=0;

			try
			{										
                for (int i = 0; i < emp.Rows.Count; i++)
				{
					bool bool2 = false;
					//是否新职位的职位职员在借调流程或在异动中
					if(posEmp!=null)
					{
						// The filter matches on the EMID column of the position's employee table,
						// not on EM_ID.
						DataRow[] drs=posEmp.Select("EMID='"+emp.Rows[i]["EM_ID"].ToString()+"'");
						if(drs!=null && drs.Length>0)
						{
							// Names of skipped employees go into temp for the final report. Their
							// quoted IDs go into tempTransferIDs, so the grid can show them again.
							temp.Append(drs[0]["Name"].ToString()+"\r\n");
							if(tempTransferIDs!=string.Empty)
								tempTransferIDs+=",";
							tempTransferIDs=tempTransferIDs+"'"+drs[0]["EMID"].ToString().Trim()+"'";
							tempTransferCount++;
							bool2 = true;
							continue;
						}
					}
					
					//若没有进入流程新发起过
					if(!bool2)
					{
						// A fresh process data object per employee means the values set for one
						// employee do not carry over to the next.
						IProcessData data = ProcessDataFactory.CreateProcessData(this.ProcessId.ToString());
						string empName=emp.Rows[i]["EName"].ToString();
						empList=empList+empName+"\r\n";
						SetProcessData("借调对象",empName,data);
						SetProcessDataID("借调对象",emp.Rows[i]["EM_ID"].ToString(),data);
						SetProcessData("借调类型",txtType.Text,data);
						SetProcessDataID("借调类型",hdTypeId.Value,data);
						SetProcessData("借调后的职位",p.Name,data);
						SetProcessDataID("借调后的职位",p.ID.ToString(),data);
						SetProcessData("借调前的职位",emp.Rows[i]["PName"].ToString(),data);
						SetProcessDataID("借调前的职位",emp.Rows[i]["PID"].ToString(),data);
						if(jobLevel!=null)
						{	
							SetProcessData("借调后的职级",jobLevel.Name,data);
							SetProcessDataID("借调后的职级",jobLevel.ID.ToString(),data);
						}
						// The before-level and before-title values are set only when the left
						// joins in GetDataSource found a row. Otherwise those keys are left unset.
						if(emp.Rows[i]["JobLevelID"]!=System.DBNull.Value)
						{
							SetProcessData("借调前的职级",emp.Rows[i]["JobLevelName"].ToString(),data);
							SetProcessDataID("借调前的职级",emp.Rows[i]["JobLevelID"].ToString(),data);
						}				
						if(hdSpecialityId.Value!=null && hdSpecialityId.Value != string.Empty)
						{
							Guid spec = new Guid(hdSpecialityId.Value);
							Speciality sp = new Speciality(spec);						
							SetProcessData("借调后的职称",sp.Name,data);
							SetProcessDataID("借调后的职称",hdSpecialityId.Value,data);
						}
						if(emp.Rows[i]["SpecialityID"]!=System.DBNull.Value)
						{	
							SetProcessData("借调前的职称",emp.Rows[i]["SpecialityName"].ToString(),data);
							SetProcessDataID("借调前的职称",emp.Rows[i]["SpecialityID"].ToString(),data);
						}
						if(oldCompensation!=-1)
						{
							SetProcessData("借调前的薪资",oldCompensation.ToString(),data);
						}	
						if(newCompensation!=-1)
						{
							SetProcessData("借调后的薪资",newCompensation.ToString(),data);
						}
						// The apply date is stored with SetTempValue, while every other field goes
						// through SetProcessData or SetProcessDataID.
						data.SetTempValue("申请日期",hdApplyDate.Value);
						if(hdEffectDate.Value!=null && hdEffectDate.Value != string.Empty)
						{
							SetProcessData("拟生效日期",hdEffectDate.Value,data);
						}
						if(hdtoDate.Value!=null && hdtoDate.Value != string.Empty)
						{
							SetProcessData("拟报到日期",hdtoDate.Value,data);
						}
						if(hdendDate.Value != null && hdendDate.Value != string.Empty)
						{
							SetProcessData("拟借调结束日期",hdendDate.Value,data);
						}
						

						// When IsAutoSynPa is false or no payroll-sync date was given, the effect
						// date is used instead. The hidden field is overwritten, so the value
						// shown after postback changes too.
						if(!IsAutoSynPa || hdPAEffectDate.Value.Length==0)
							hdPAEffectDate.Value = hdEffectDate.Value;
						if(hdPAEffectDate.Value!=null && hdPAEffectDate.Value != string.Empty)
						{
							SetProcessData("同步工资生效日期", hdPAEffectDate.Value, data);
						}
						// Line breaks are stripped from the reason and opinion text before
						// storing, so each is saved as a single line.
						string txtReason_C = txtReason.Text.Replace("\n", "").Replace("\r", "");
						string txtIdea_C = txtIdea.Text.Replace("\n", "").Replace("\r", "");
						SetProcessData("借调原因",txtReason_C, data);						
						SetProcessData("主管领导意见",txtIdea_C, data);

                        SetProcessData("借调后从属组织单元", ddlBehindUnit.SelectedValue, data);
                        // The yes and no radio buttons are checked separately. If neither is
                        // checked, the key is never set.
                        if (isFrontYes.Checked) 
                        {
                            SetProcessData("是否占非所属组织单元人数", "1", data);
                        }
                        if (isFrontNo.Checked)
                        {
                            SetProcessData("是否占非所属组织单元人数", "0", data);
                        }        
                        if (isBehindYes.Checked)
                        {
                            SetProcessData("是否占非所属组织单元职位编制", "1", data);
                        }
                        if (isBehindNo.Checked)
                        {
                            SetProcessData("是否占非所属组织单元职位编制", "0", data);
                        }              
		
						ServiceOperation so = new ServiceOperation(data,Service);
                        so.Submit();
						// The count only goes up after Submit returns without throwing.
						succeedCount = succeedCount + 1 ;
					}
				}
				
			}
			catch(System.Exception ex)
			{
				// On any exception the form goes back to its defaults and the exception message is
				// shown. Employees already submitted earlier in the loop are not included in the
				// report.
				hdEmpId.Value="";
				txtJob.Text = "";
				txtSpeciality.Text = "";
				txtNewCompensation.Text = "";
				txtOldCompensation.Text = "";
				txtPosition.Text = "";
				txtReason.Text = "";
				txtUnit.Text = "";
                txtIdea.Text = "";
				dgItemList.DataBind();
				hdApplyDate.Value = DateTime.Now.ToShortDateString();
				hdEffectDate.Value = DateTime.Now.ToShortDateString();
				hdtoDate.Value = DateTime.Now.ToShortDateString();
				hdPositionId.Value = "";
				ddlJobLevel.Items.Clear();
                
				ddlBehindUnit.SelectedIndex = 0;
                isBehindNo.Checked = true;
                isFrontNo.Checked = true;
                

				Page.ClientScript.RegisterClientScriptBlock((Type)GetType(),
				   Guid.NewGuid().ToString(),
				   ShowMessage.ShowMsg("warn", HRResource.GetResource(" 提交失败！ ", "009019031946"),ex.Message)); 
				return;
			}

			//如果没有提交过
			if(tempTransferIDs==string.Empty)
			{
				hdEmpId.Value  = "";
				txtJob.Text = "";
				txtSpeciality.Text = "";
				txtNewCompensation.Text = "";
				txtOldCompensation.Text = "";
				txtPosition.Text = "";
				txtReason.Text = "";
				txtUnit.Text = "";
				txtIdea.Text = "";

				hdApplyDate.Value = DateTime.Now.ToShortDateString();
				hdEffectDate.Value = DateTime.Now.ToShortDateString();
				hdtoDate.Value = DateTime.Now.ToShortDateString();
				hdPositionId.Value = "";
				ddlJobLevel.Items.Clear();
				ddlBehindUnit.SelectedIndex = 0;
                isBehindNo.Checked = true;
                isFrontNo.Checked = true;
			}
			else
			{
				hdEmpId.Value=tempTransferIDs;
			}
			dgItemList.DataBind();
			if(empList!=string.Empty)
			{
				// The report lists successful submissions first, then the employees who were
				// skipped because they already hold the target position.
				errStr = succeedCount.ToString() + HRResource.GetResource("个职员提交成功,将在内部借调调出日期正式生效！情况如下：", "009019032404")+"\r\n" + empList;
			}
			if(temp.ToString()!=string.Empty)
			{
				errStr=errStr + tempTransferCount + HRResource.GetResource("个职员提交失败，因为这些人已经在借调调出的职位上了，不可以提交！情况如下：", "009019032403") + "\r\n" + temp.ToString();
			}
			if(errStr!=string.Empty)
			{	
				Page.ClientScript.RegisterClientScriptBlock((Type)GetType(),
				   Guid.NewGuid().ToString(),
				   ShowMessage.ShowMsg("notice", HRResource.GetResource("提交已经结束，请点击“高级”！", "009019032192"),errStr)); 
			}        
		}

		/// <summary>
		/// Left empty: this page builds and submits its process data itself in lbSave_Click.
		/// </summary>
		protected override void PutData (int index, IProcessData data)
		{
		
		}

		private void lbSetPosition_Click(object sender, EventArgs e)
		{
			// Does nothing when no position has been picked, so earlier job-level items stay in
			// the list.
			if (hdPositionId.Value != null && hdPositionId.Value != string.Empty)
			{
				Position position = Position.GetPosition(new Guid(hdPositionId.Value));
				txtPosition.Text = position.Name;
				txtUnit.Text = position.OrganizationalUnit.Name;
				// The level list is rebuilt from scratch with the "nolevel" placeholder first.
				// When the position has no job, only the placeholder remains and no job level is
				// sent.
				ddlJobLevel.Items.Clear();
				ListItem li = new ListItem(HRResource.GetResource("---未选---", "009019027601"), "nolevel");
				ddlJobLevel.Items.Add(li);
				Job job = position.Job;
				if (job != null)
				{
					txtJob.Text = job.Name;
					ArrayList jbs = job.JobLevels;

					foreach (JobLevel lvl in jbs)
					{
						ddlJobLevel.Items.Add(new ListItem(lvl.Name, lvl.ID.ToString()));
					}
				}
				else
				{
					txtJob.Text = "";
				}
			}
		}
	}
}
