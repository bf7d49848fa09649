/*
 * Lets a user reverse a dismissal for one employee whose Guid arrives in the hdEmpId hidden field.
 * The first load checks the session connection and the license, sets localized grid headers and
 * stores the user's permitted unit-code prefixes in ViewState. Whenever the grid binds,
 * GetDataSource loads the employee's latest record and drops it if its unit code is outside those
 * prefixes. The select button rebinds the grid and warns when nothing is found or the employee is
 * in another workflow. The save button reloads the record, runs the checks that match its validity
 * status, saves each row that passes, then shows either a combined warning or a success notice.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.K3.HR.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// HumanFireWithdraw 的摘要说明。
	/// </summary>
	public partial  class HumanFireWithdraw : KDBasePage
	{
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load, grid and button handlers are
		/// attached before the base page's init work runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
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
			this.dgItemList.GetDataSource+=new EventHandler(KDGrid1_GetDataSource);    
			this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
			this.lbSave.Click += new System.EventHandler(this.lbSave_click);
		}
		#endregion
		#region 控件声明
		protected KDGrid dgItemList;
		protected TextBox txtReason;
		/// <summary>
		/// Holds the employee Guid as text; GetDataSource, GetInOtherFlow and the save path all
		/// read it, and new Guid throws if it is non-empty but not a valid Guid.
		/// </summary>
		protected HtmlInputHidden hdEmpId;
		protected HtmlInputHidden hdEmpList;
		protected LinkButton lbSelect;
		protected LinkButton lbSave;
		protected Literal ltscript;
		#endregion

		#region 变量定义


		protected int recordCount;
		/// <summary>
		/// Filled only by GetDataSource during the current request; lbSelect_Click reads it after
		/// DataBind, so it is set only if binding went through the grid's GetDataSource handler.
		/// </summary>
		protected DataTable dataSource;

		#endregion

		#region 属性
		/// <summary>
		/// Comma-separated unit-code prefixes the user may act on; kept in ViewState because the
		/// postback handlers skip the first-load block that sets it, and empty when never set.
		/// </summary>
		protected string RangesCode
		{
			set
			{
				ViewState["RangesCode"] = value;
			}
			get
			{
				if (ViewState["RangesCode"] == null)
				{
					return string.Empty;	
				}
				return ViewState["RangesCode"].ToString();
			}
		}		

		#endregion

		#region 事件

		/// <summary>
		/// 代码检错。
		/// 
		/// ltscript.Text = "";:客户端控制代码，暂时为“”
		/// 
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//验证权限
            base.PrepareResources(typeof(HumanFireWithdraw));
            

			if (!Page.IsPostBack)
			{
				// A missing connection string ends the response right after the alert script is
				// written, so nothing later in the page runs.
				if(Page.Session.Contents["ConnectionString"] == null)
				{
					string sMsg = "<script>alert('" +
						HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
					Page.Response.Write(sMsg);
					Page.Response.End();
				}
				else
				{
					//证书
					try
					{
						SystemManager.LoginLib.CheckDog("rs");		//人事
					}
						//证书不对
					catch(Exception exce)
					{
						// A failed license check sends the user to the error page and stops before
						// the grid or permissions are set up.
						RedirectErrorPage(Page,exce);
						return ;
					}
				}

				InitialGrid();
				
				ltscript.Text = "";

				//获取权限
				string sPermissionCode = "8DE23A14-1201-4CC5-9A9E-A92D1AD49602";
				// Computed once, on the first load only; later postbacks filter records with the
				// ViewState copy.
				this.RangesCode = WebUtils.GetPermissionCodeString(new Guid(sPermissionCode));
				
				this.dgItemList.ShowKDGridFooter = false;
				// Page size and maximum return are both 1000, so results show on one page with the
				// footer hidden.
				this.dgItemList.MaxReturn = 1000;
				this.dgItemList.PageSize = 1000;
				this.dgItemList.DataBind();				
			}			
		}
		
		/// <summary>
		/// 初始化列表列名,从资源文件中读取     
		/// </summary>
		private void InitialGrid()
		{
			// Column 0 is left alone; headers 1 to 12 are set by position, so reordering the
			// grid's columns requires changing these indexes too.
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("状态", "009019031893");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职员代码", "009019028741");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("姓名", "009019027988");
			this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("组织单元", "009019027990");
			this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("职位", "009019027989");
			this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("职称", "009019028216");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("入司日期", "009019029169");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("入职日期", "009019031877");
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("辞退类别", "009019031979");
            this.dgItemList.Columns[10].HeaderText = HRResource.GetResource("辞退日期", "009019031977");
            this.dgItemList.Columns[11].HeaderText = HRResource.GetResource("辞退原因", "009019031978");
            this.dgItemList.Columns[12].HeaderText = HRResource.GetResource("辞退后管理部门", "009019031981");		
		}
		
		/// <summary>
		/// 为列表数据源赋值
		/// </summary>
		private void KDGrid1_GetDataSource(object sender, EventArgs e)
		{
			KDGrid dg =  (KDGrid) sender;
			dg.DataSource = GetDataSource();
			// The ID key is the record Guid that lbSave_click and the check methods rebuild with
			// new Guid.
			dg.DataKeyField = "ID";
		
		}

		private DataTable GetDataSource()
		{
			DataTable dtReturn = new DataTable();

			// With no employee chosen the grid binds to an empty table with no columns, and
			// recordCount is left unchanged.
			if(this.hdEmpId.Value != string.Empty)
			{
                FireWithdraw fireWithdraw = new FireWithdraw();
				string sEmpId = this.hdEmpId.Value;
				dtReturn = fireWithdraw.GetEmpLastRecord(new Guid(sEmpId));
				//辞退前组织单元不在权限范围内的职员，不予列出和撤消
				if(dtReturn.Rows.Count > 0)
				{
					// The unit is read from the Fire record built from the first row's ID, so only
					// that first row decides whether rows are kept.
					string sUnitCode = OrganizationalUnit.GetCode(new Fire(new Guid(dtReturn.Rows[0]["ID"].ToString())).UnitID);
					bool isInRange = false;
					// Prefix match with empty codes skipped: ranges "01,02" and unit code "0103"
					// match through "01". An empty RangesCode splits to one empty string, matches
					// nothing, and clears every row.
					foreach(string sCode in this.RangesCode.Split(','))
					{
						if(sCode != string.Empty && sUnitCode.StartsWith(sCode))
						{
							isInRange = true;
						}
					}
					if(!isInRange)
					{
						// Clearing rather than returning null keeps callers' Rows.Count checks
						// working and makes an out-of-range employee look as if no dismissal were
						// found.
						dtReturn.Rows.Clear();
					}
				}

				recordCount = dtReturn.Rows.Count;
			}

			this.dataSource = dtReturn;
			return this.dataSource;
		}


		/// <summary>
		/// 根据员工id，查询其已辞退状态的记录
		/// </summary>
		private void lbSelect_Click(object sender, System.EventArgs e)
		{
			// Rebinding repopulates dataSource from hdEmpId before the empty check below; the
			// check is informational and saves nothing.
			this.dgItemList.DataBind();

			if(dataSource.Rows.Count == 0)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
					ShowMessage.ShowMsg("warn","",
					HRResource.GetResource("不处于离职状态！", "009019031985"),
					HRResource.GetResource("该职员不处于离职状态，不予撤消！", "009019031983")));
				return;
			}
			// An empty string means no other active workflow; any other value is the ready-made
			// message to show.
			string sResult = this.GetInOtherFlow();
			if(sResult != string.Empty && sResult.Length != 0)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
					ShowMessage.ShowMsg("warn","",
					HRResource.GetResource("该职员处在其它业务流程中！", "009019031921"),
					sResult));

				return;
			}
		}


		/// <summary>
		/// 检查该员工是否在其他流程中, 如果是 则返回处于哪个流程中
		/// </summary>
		private string GetInOtherFlow()
		{
			string sReturn = "";
			if(this.hdEmpId.Value != string.Empty)
			{
				string sEmpId = this.hdEmpId.Value;
				bool bReturn = false;
                FireWithdraw fireWithdraw = new FireWithdraw();
                DataTable dt = fireWithdraw.GetOtherStatusOfWorkflowByEmpId(new Guid(sEmpId));
				string sEmployeeName = "";
				int iRecordCount = dt.Rows.Count;
				string sOtherFlowName = "";

				if(iRecordCount > 0)
				{
					// The name is taken from the first row only; every row adds one workflow name
					// followed by a space, so two rows of types 1 and 4 give the resignation and
					// transfer names separated by spaces.
					sEmployeeName = dt.Rows[0]["EmployeeName"].ToString();
					for(int i=0; i<iRecordCount; i++)
					{
						string sType = dt.Rows[i]["Type"].ToString();
						sOtherFlowName = sOtherFlowName + this.GetOtherFlowName(sType)+ " ";
					}
					bReturn = true;
				}

				if (bReturn == true)
				{
                    sReturn = string.Format(HRResource.GetResource("职员[{0}]处在离职以外的业务流程[{1}]中！", "009019031878"), sEmployeeName, sOtherFlowName);
				}
			}
			return sReturn;
		}

		/// <summary>
		/// 获得业务类型的中文名字
		/// </summary>
		private string GetOtherFlowName(string sType)
		{
			string sReturn = "";
			// Type codes "1" to "10" map to localized business names; any other code gives an
			// empty name, leaving only a space in the joined list.
			switch(sType)
			{
				case "1":
					sReturn = HRResource.GetResource("辞职", "009019031980");
					break;
				case "2":
					sReturn = HRResource.GetResource("辞退", "009019031895");
					break;
				case "3":
					sReturn = HRResource.GetResource("在职转不在职", "009019031896");
					break;
				case "4":
					sReturn = HRResource.GetResource("异动", "009019031897");
					break;
				case "5":
					sReturn = HRResource.GetResource("离退休", "009019031898");
					break;
				case "6":
					sReturn = HRResource.GetResource("借调调回", "009019031899");
					break;
				case "7":
					sReturn = HRResource.GetResource("借调调出", "009019031900");
					break;
				case "8":
					sReturn = HRResource.GetResource("职级变动", "009019031901");
					break;
				case "9":
					sReturn = HRResource.GetResource("不在职转在职", "009019031926");
					break;
                case "10":
                    sReturn = HRResource.GetResource("返聘", "009019031927");
                    break;
                default:
                    sReturn = "";
                    break;
			}
			return sReturn;
		}		

		/// <summary>
		/// 确认[辞退撤消]按钮
		/// </summary>
		private void lbSave_click(object sender, System.EventArgs e)
		{
			//基本信息检查
			DataTable dt = GetDataSource();
			// The table is rebuilt from hdEmpId rather than taken from the grid, so out-of-range
			// filtering applies on save as well.
			if(dt.Rows.Count<=0)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
					ShowMessage.ShowMsg("warn","",
					HRResource.GetResource("不处于离职状态！", "009019031985"),
					HRResource.GetResource("该职员不处于离职状态，不予撤消！", "009019031983")));
				return;
			}
			string sErrMessage = "";
            string sDealMessage = "";
			string sMessage = "";
            string sCommandMessage = "";
			string sErrorMessage="";
			int i=0;
			for(i=0;i<dt.Rows.Count;i++)
			{
				// Both out-parameters are reset each pass so one row's failure text does not leak
				// into the next row's messages.
				sErrorMessage="";
				sDealMessage="";

				int iValidateStatus = int.Parse(dt.Rows[i]["IsValidStatus"].ToString());
				Guid  id = new Guid(dt.Rows[i]["ID"].ToString());

				//生效保存
				bool bCheckResult=true;
				// Status 0 runs the not-yet-effective checks and 1 the approved-and-effective
				// checks; any other value skips all checks and goes straight to saving.
				if (iValidateStatus == 0)
				{
					bCheckResult = this.WithdrawCheckUnEfficent(id, ref sDealMessage, ref sErrorMessage);
				}
				
				//审批生效
				if (iValidateStatus == 1)
				{
					bCheckResult = this.WithdrawCheckEfficent(id,ref sDealMessage,ref sErrorMessage);
				}

				if(!bCheckResult)
				{
					// The short notes collect into the warning title and the detailed reasons into
					// the body; the failing row is skipped and later rows are still processed.
					sErrMessage += sDealMessage;
					sMessage +=  sErrorMessage;
					continue;
				}
				
				//保存
				string sReason = this.txtReason.Text;
                FireWithdraw fireWithdraw = new FireWithdraw(id, iValidateStatus, sReason);
				try
				{
					// A save exception adds only its message to the body, so the title can stay
					// empty when no check failed.
					fireWithdraw.SaveWithTrans();

					Employee employee = new Employee();
					string sAccount = employee.getAccountByEmid(new Guid(dt.Rows[i]["EM_ID"].ToString()));

					sCommandMessage += string.Format(
                        HRResource.GetResource("职员[{0}]（组织单元[{1}]， 职位[{2}]，用户名[{3}]）辞退撤消成功！", "009019031992"),
						dt.Rows[i]["EmployeeName"].ToString(),
						dt.Rows[i]["Unit"].ToString(),
						dt.Rows[i]["Position"].ToString(),
						sAccount);
				}
				catch (Exception ex)
				{
					sMessage += ex.Message;

					continue;
				}
			}

			
			// One failure anywhere shows only the warning, even if other rows were saved; the
			// success notice is not shown and the inputs are not cleared.
			if (sMessage != string.Empty && sMessage.Length != 0)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
					ShowMessage.ShowMsg("warn","",
					sErrMessage,
					sMessage));

				return;
			}

			Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
				ShowMessage.ShowMsg("notice", "",
					HRResource.GetResource("辞退撤消成功！", "009019031976"),
					sCommandMessage));

			// Rebinding after clearing nothing yet still uses the old hdEmpId; the hidden fields
			// and reason are reset afterwards for the next employee.
			this.dgItemList.DataBind();
			this.txtReason.Text = "";
			this.hdEmpId.Value = "";
			this.hdEmpList.Value = "";
		}



		/// <summary>
		/// 输入检查,取消生效时
		/// </summary>
		private bool WithdrawCheckUnEfficent(Guid id, ref string sNote,ref string errMessage)
		{
			//检查对象是否在其它流程中
			
			errMessage = this.GetInOtherFlow();
			// The workflow check repeats at save time because the state may have changed since the
			// select button was pressed.
			if(errMessage != string.Empty && errMessage.Length != 0)
			{
				sNote=HRResource.GetResource("撤消失败，该职员处在其它业务流程中！", "009019031906");

				return false;
			}
			//检查离职日期是否在当天或以后
            Fire fireDeal = new Fire(id);
			DateTime dtNow = DateTime.Now;
			string sDate = dtNow.ToLongDateString();


            //增加对发生过"离岗"业务的职员进行撤消业务的判断
            if (!Fire.IsLost(fireDeal.EM_ID,fireDeal.PositionID,fireDeal.FireDate))
            {
                // Only when Fire.IsLost is false: a fire date of today or earlier blocks the
                // reversal, while a date later than today continues to the later-operations check.
                if (fireDeal.FireDate.Date <= DateTime.Now.Date)
                {
                sNote=HRResource.GetResource("撤消失败！","009019031922");
                    errMessage=string.Format(HRResource.GetResource("职员离职记录生效日期:[{0}]为当天或以前某时间,且处于生效流程中，不允许撤消", "009019031907"), fireDeal.FireDate.ToLongDateString());
                    return false;
                }
            }
			//检查离职后有否其它业务发生
			return ValidateOtherFlow(fireDeal.EM_ID, fireDeal.FireDate,ref sNote, ref errMessage);
		}

		
		/// <summary>
		/// 输入检查,审批生效时
		/// </summary>
		private bool WithdrawCheckEfficent(Guid id, ref string sNote, ref string errMessage)
		{			
            // The order matters: workflow, later operations, position and unit, headcount, then
            // account; the first failure sets the messages and returns.
            Fire fireDeal = new Fire(id);
			Guid  EM_ID = fireDeal.EM_ID;
			string sStatus = "";
			//检查对象是否在其它流程中
			errMessage = this.GetInOtherFlow();
			if(errMessage != string.Empty && errMessage.Length != 0)
			{
				sNote = HRResource.GetResource("撤消失败，该职员处在其它业务流程中！", "009019031906");

				return false;
			}
			//检查离职后有否其它业务发生
			if (!ValidateOtherFlow(EM_ID, fireDeal.FireDate, ref sNote, ref errMessage))
			{
				return false;
			}

			//检查离职前的职位是否存在，以及离职前职位是否属于离职前组织单元（如果不属于，用户就可撤消）
            FireWithdraw fireWithdraw = new FireWithdraw();
            DataTable dt = fireWithdraw.getPositionInUnitInfo(fireDeal.PositionID, fireDeal.UnitID);
			if(dt.Rows.Count > 0) 
			{
				// Any IsDelete text other than "false" after lower-casing, including an empty
				// value, is treated as a deleted position.
				string bPosIsExisted=dt.Rows[0]["IsDelete"].ToString().ToLower();
				string sStatusId=dt.Rows[0]["StatusID"].ToString();

				if(bPosIsExisted!="false")
				{
					sNote=HRResource.GetResource("撤消失败，职位不存在!", "009019031911");
					errMessage=string.Format(HRResource.GetResource("离职前职位：[{0}]不存在", "009019031988"), fireDeal.Position);
					return false;
				}

				// A unit status other than "1" counts as a missing unit.
				if(sStatusId!="1")
				{
					sNote=HRResource.GetResource("撤消失败，组织单元不存在！", "009019031913");
					errMessage=string.Format(HRResource.GetResource("离职前组织单元：[{0}]不存在", "009019031989"), fireDeal.Unit);
					return false;
				}
			}
			else
			{
				// No row from getPositionInUnitInfo means the former position is not under the
				// former unit.
				sNote=HRResource.GetResource("撤消失败，离职前的职位不属于离职前组织单元!", "009019031915");
				errMessage=string.Format(HRResource.GetResource("离职前的职位：[{0}]不属于离职前组织单元[{1}]，不能撤消!", "009019031916"), fireDeal.Position, fireDeal.Unit);
				return false;
			}
			
			//检查离职前的职位是否有空缺编制, 如果没有则提示不能生效
			dt.Clear();
            DataTable dtPosT = Position.getPosUnitSettingByempId(fireDeal.PositionID, fireDeal.EM_ID, fireDeal.FireDate);
			// With no setting row, sStatus stays empty and IsEnableToAddEmp receives that empty
			// string.
			if(dtPosT.Rows.Count > 0)
			{
				sStatus = dtPosT.Rows[0]["IsInludedInPositionSetting"].ToString();
			}
            //增加离职前职位编制是否可超编的判断
			errMessage = Position.IsEnableToAddEmp(fireDeal.PositionID, "", "", sStatus);
			if(errMessage != string.Empty && errMessage.Length != 0)
			{
				sNote=HRResource.GetResource("撤消失败，职位超编！", "009019031917");
				return false;
			}

			Employee employeeT = new Employee();
			string sAccount = employeeT.getAccountByEmid(EM_ID);	//获得员工的帐号

			//员工已经生成了账号
			//检验是否已经存在同帐户的在职员工
			if(sAccount.Length > 10)		//以用户名12位为依据
			{
				DataTable dtUserExist = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetPosUnitInfobyAccount(sAccount);
				// Any row means the account already belongs to another employee; that first row's
				// name, unit and position go into the message.
				if(dtUserExist.Rows.Count>0)
				{
                    string sEmName = dtUserExist.Rows[0]["EmployeeName"].ToString();
                    string sUnit = dtUserExist.Rows[0]["UnitName"].ToString();
                    string sPos = dtUserExist.Rows[0]["PositionName"].ToString();

                    sNote = HRResource.GetResource("撤消失败，离职职员和在职职员用户相同！", "009019031991");
                    errMessage = string.Format(HRResource.GetResource("离职职员[{0}]和职员[{1}]（组织单元[{2}]， 职位[{3}]，用户名[{4}]）的用户相同，不能撤消！", "009019031920"),
                                             fireDeal.EmployeeName, sEmName, sUnit, sPos, sAccount);
					
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 检查对象"离职后"是否有新的生效业务发生
		/// </summary>
		private bool ValidateOtherFlow
			(Guid EM_ID, DateTime dApproveDate, ref string sNote, ref string errMessage)
		{
            FireWithdraw fireWithdraw = new FireWithdraw();
            // Looks for operations dated after the given fire date; one or more rows block the
            // reversal until they are reversed first.
            DataTable dtRecordAfterReverse = fireWithdraw.GetEmpOperationAfterTime(EM_ID, dApproveDate);

			string sContent = "";
			if(dtRecordAfterReverse.Rows.Count > 0)
			{
				
				string sEmployeeName = dtRecordAfterReverse.Rows[0]["EmployeeName"].ToString();
				string sType = "";
				string sApproveDate = "";
				for(int i=0; i<dtRecordAfterReverse.Rows.Count; i++)
				{
					sType = dtRecordAfterReverse.Rows[i]["Type"].ToString();
					sApproveDate = dtRecordAfterReverse.Rows[i]["ApproveDate"].ToString();
					// Each later operation adds one line of the form "[name],[effective date
					// label]：date" ending in a newline, so two operations give two lines between
					// the header and the closing hint.
					sContent = sContent+"["+GetOtherFlowName(sType)+ "],";
					sContent = sContent +"["+HRResource.GetResource("生效日期：", "009019031908")+ "]："+ sApproveDate +"\n";
				}

				sNote=HRResource.GetResource("撤消失败，离职后发生了其他业务！", "009019031986");
				errMessage=string.Format(HRResource.GetResource("离职后该职员[{0}]发生了以下其他业务，须依次撤消:", "009019031987"), sEmployeeName);
				errMessage = errMessage + "\n" + sContent + HRResource.GetResource("再次撤消该业务！", "009019031924"); 
				
				return false;
			}
			return true;
		}
		
		#endregion
	}
}
