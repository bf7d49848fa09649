/*
 * Serves a form for creating a new staffing request or editing an existing one; whether the query
 * string carries an id decides which. On first load Page_Load narrows the requested unit codes to
 * the user's permission ranges for one feature. It then either fills the form from the stored
 * request, or prefills department, applicant and today's date from the current employee when that
 * employee's unit code falls in range. Hidden fields carry the chosen IDs and date to btnOK_Click,
 * which checks status and range again, copies the form into a ReqApplication and saves it. Results
 * reach the user through the Status label and a script literal.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.OM.Web.UI.Controls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using KDWebControls = Kingdee.ERP.HRMS.WebControls;
using KDWebUtils = Kingdee.ERP.HRMS.WebUI.WebUtils;
using KDCodeRules = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.CodeRules;
using KDCommon = Kingdee.ERP.HRMS.Common;
using KDLoginLib = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib;
using KDSecurityLib = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.SecurityLib;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ReqApplicationEdit 的摘要说明。
	/// </summary>
	public class ReqApplicationEdit : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		protected System.Web.UI.WebControls.TextBox AppName;
		protected System.Web.UI.WebControls.TextBox txtDepartment;
		protected System.Web.UI.WebControls.TextBox txtAppCode;
		protected System.Web.UI.WebControls.TextBox txtAppEmployeeName;
		protected System.Web.UI.WebControls.TextBox Remark;
		protected System.Web.UI.WebControls.TextBox txtAppReason;
		protected System.Web.UI.WebControls.TextBox txtEnrollDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator AppNameValidator;
		protected System.Web.UI.HtmlControls.HtmlImage LookUp;
		protected System.Web.UI.HtmlControls.HtmlImage EmployeeLookUp;
		protected System.Web.UI.WebControls.CheckBox ContinueChk;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton BtnOK;
		
		/// <summary>
		/// The hidden fields hold the department ID, applicant ID and request date between the
		/// first load and the postback; btnOK_Click parses the IDs with new Guid and the date with
		/// DateTime.Parse.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDepId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppEmpId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppDate;
		
		protected System.Web.UI.WebControls.Label Status;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected string[] rangs;
		/// <summary>
		/// Comma-separated unit code prefixes, filtered only on the first load, so on a postback it
		/// holds the raw query value.
		/// </summary>
		protected string Code;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(ReqApplicationEdit), true);
			// 在此处放置用户代码以初始化页面
			this.MyBanner1.text = KDCommon.HRResource.GetResource("用工申请", "009039047467");
			// Cleared on each request so that a script written by an earlier postback is not sent
			// again.
			ltscript.Text = "";
            Code = Request["code"];
			
			this.ContinueChk.Text = KDCommon.HRResource.GetResource("连续添加", "009039044254");
			if(!this.IsPostBack)
			{
				#region 如果权限值为"",则取当前用户全部拥有的范围值字符串
				// The same feature GUID is used in btnOK_Click; the two must stay in step.
				Guid featureId = new Guid("1958D588-2B10-4251-8029-D6D7B4663DB3");
				rangs = KDWebUtils.GetUserPermissionRanges(featureId);
				// A non-empty code is narrowed, and an empty code means all of the user's ranges.
				// A missing code stays null, which later makes CheckPermission refuse.
				if (Code != null && Code != "")
				{
					Code = LimitToUserRanges(Code, rangs);
				}
				else if (Code == "")
				{
					// Joins the ranges with commas, so ["01","02"] gives "01,02"; with no ranges,
					// Code stays empty.
					for (int i=0;i<rangs.Length;i++)
					{
						if (i==rangs.Length-1)
						{
							Code+=rangs[i];
						}
						else{
						Code += rangs[i] + ",";
						}
					}
				}
				#endregion

				this.AppNameValidator.Text = KDCommon.HRResource.GetResource("申请名称为必填项！", "009039050330");
				string aID = Request["id"];
				if(aID != null)
				{
					ReqApplication app = new ReqApplication(new Guid(aID));
					if(app != null)
					{
						AppName.Text = app.Name;
						txtAppCode.Text = app.Code;
						txtDepartment.Text = app.UnitName;
						hdDepId.Value = app.UnitID.ToString();
						txtAppEmployeeName.Text = app.AppEmpName;
						hdAppEmpId.Value = app.AppEmpID.ToString();
						hdAppDate.Value = app.ApproveDate.ToShortDateString();
						txtEnrollDate.Text = app.EnrollDate;
						txtAppReason.Text = app.AppReason;
						Remark.Text = app.Remark;
						this.ContinueChk.Visible = false;
						// Status 0 or 3 is the only case where the lookups stay usable;
						// btnOK_Click repeats the same check before saving.
						if((app.Status == 0)||(app.Status == 3))
						{
							LookUp.Visible = true;
							EmployeeLookUp.Visible = true;
							CanBeModify = true;
						}
						else
						{
							LookUp.Visible = false;
							EmployeeLookUp.Visible = false;
							CanBeModify = false;
						}
					}
				}
				else
				{
					// Nothing is prefilled when no range survives. A null Code goes on, but
					// CheckPermission then returns false.
					if (Code == "")
					{
						return;
					}
					Employee employee = KDWebUtils.CurrentEmployee;
					if (employee != null)
					{
						OrganizationalUnit org = employee.OrganizationalUnit;
						//权限验证
						if (CheckPermission(org.Code))//只允许管理员添加自己部门的申请
						{
							txtDepartment.Text = employee.OrgUnitName;
							hdDepId.Value = employee.OrganizationalUnit.ID.ToString();
							txtAppEmployeeName.Text = employee.Name;
							hdAppEmpId.Value = employee.ID.ToString();
							hdAppDate.Value = System.DateTime.Now.ToShortDateString();
						}
					}
				}
			}

		}
		/// <summary>
		/// 只保留当前用户拥有的范围内的权限值
		/// </summary>
		private string LimitToUserRanges(string codes, string[] userRanges)
		{
			string result = "";
			if (userRanges == null)
			{
				return result;
			}
			// Keeps each requested code that starts with any owned prefix, in request order and
			// once per entry, and skips empty entries. For example, codes "01,0203,05" with ranges
			// ["02","01"] give "01,0203".
			foreach (string requested in codes.Split(new char[]{','}))
			{
				if (requested == "")
				{
					continue;
				}
				foreach (string owned in userRanges)
				{
					if (owned != null && owned != "" && requested.StartsWith(owned))
					{
						result += (result == "" ? "" : ",") + requested;
						break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// 权限验证
		/// </summary>
		/// <param name="permission"></param>
		/// <returns></returns>
		private bool CheckPermission(string permission)
		{
			// Matches by prefix against each entry of Code: an org code "010203" passes when Code
			// holds "0102".
			if(Code == null || Code == "")
			{
				return false; 
			}
			string[] rans = Code.Split(new char[]{','});
			for(int i = 0; i < rans.Length; i ++)
			{
				if(permission.StartsWith(rans[i]))
				{
					return true;
				}
			}
			return false;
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
			this.BtnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgCancel.Text=KDCommon.HRResource.GetResource("取消", "009039044262");
			this.BtnOK.Text=KDCommon.HRResource.GetResource("确定", "009039044261");

        }
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			ReqApplication app;
			string aID = Request["id"];
			if(aID != null)
			{
				app = new ReqApplication(new Guid(aID));
				//只能修改权限范围内未提交或未通过的申请（CanBeModify）
				if(((app.Status != 0)&&(app.Status != 3)) || LimitToUserRanges(app.UnitCode, KDWebUtils.GetUserPermissionRanges(new Guid("1958D588-2B10-4251-8029-D6D7B4663DB3"))) == "")
				{
					Status.ForeColor = Color.Red;
					Status.Text = KDCommon.HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174");
					return;
				}
				// An empty department field keeps the stored unit.
				if(this.hdDepId.Value.Length > 0)
				{
					app.UnitID = new Guid(this.hdDepId.Value);
				}
			}
			else
			{
				if(this.hdDepId.Value == "")
				{
					Status.ForeColor = Color.Red;
					Status.Text = KDCommon.HRResource.GetResource("申请部门不能为空，请选择！", "009039047471");
					return;
				}
				app = new ReqApplication();
				app.ID = Guid.NewGuid();
				app.UnitID = new Guid(this.hdDepId.Value);
			}

			//
			// 获取页面字段
			//
			app.Code = this.txtAppCode.Text;
			app.EnrollDate = this.txtEnrollDate.Text;
			app.AppReason = this.txtAppReason.Text;
			app.AppEmpName = this.txtAppEmployeeName.Text;
			if(this.hdAppEmpId.Value != "")
			{
				app.AppEmpID = new Guid(this.hdAppEmpId.Value);
			}
			// Checked after the other fields are copied but before Save, so a missing date stops
			// without saving; the alert goes out through ltscript.
			if(this.hdAppDate.Value == "" || this.hdAppDate.Value == null)
			{
				this.ltscript.Text = "alert('申请日期不能为空！')";
				return;
			}
			// Parsed with the current culture, which matches the ToShortDateString used when the
			// field was filled.
			app.ApproveDate = DateTime.Parse(this.hdAppDate.Value);
			app.Name = this.AppName.Text;
			app.Remark = this.Remark.Text;

			string noticeId = Request["noticeid"];
			if(noticeId != null)
			{
				app.NoticeID = new Guid(noticeId);
			}
			
			// Set on every save, so an edit also replaces the creation date.
			app.CreateDate = DateTime.Now;
			//@@登记申请
			app.AppType = 1;
			try
			{
				app.Save();

				// Only the name is cleared for the next entry; department, applicant and date
				// stay, and the page stays open.
				if(this.ContinueChk.Checked)
				{
					this.AppName.Text = "";
					Status.ForeColor = Color.Green;
					Status.Text = KDCommon.HRResource.GetResource("申请添加成功，请继续添加！", "009039047472");

					this.ltscript.Text = "pageReturnValue=true;";
				}
				else
				{
					this.ltscript.Text = "pageReturnValue=true;window.close();";
				}				
			}
			catch(Exception ex)
			{
				// A save error shows its message in red, and the window stays open.
				Status.ForeColor = Color.Red;
				Status.Text = ex.Message;
			}
		}

		/// <summary>
		/// Set on first load from the stored request's status; it starts true for new requests.
		/// </summary>
		protected bool CanBeModify = true;
	}
}
