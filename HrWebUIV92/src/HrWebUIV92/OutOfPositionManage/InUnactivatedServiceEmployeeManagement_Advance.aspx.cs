/*
 * Prepares the advanced filter form for employees in unactivated service, with a date range and a
 * choice between searching by attached department or by department name. After CheckDog("rs")
 * passes, Page_Load runs init_PageInfo. It requires a permission range for the user, stores the
 * ranges in ViewState and picks a default unit. That unit comes from a saved FilterSchema when
 * SchemaId is given, otherwise from the user's own department or company if its code contains a
 * permitted code, otherwise from the first permitted code. A unit left in Session overrides that
 * default once.
 */
using System;
using System.Collections ;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.CommonFacility;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.OutOfPositionManage
{
	/// <summary>
	/// InUnactivatedEmployeeManagement_Advance 的摘要说明。
	/// </summary>
	public class InUnactivatedServiceEmployeeManagement_Advance : Kingdee.HR.Base.KDBasePage
	{
		#region Web 窗体设计器生成的代码
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartDate;	
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopDate;		
		protected System.Web.UI.WebControls.RadioButton rbnTempDeptName;
		protected System.Web.UI.WebControls.RadioButton rbnDeptName;
		protected System.Web.UI.WebControls.TextBox txtTempDeptName;
		protected System.Web.UI.WebControls.TextBox txtDeptName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden unitcodes;
        protected System.Web.UI.WebControls.Literal ltscript;
        
		/// <summary>
		/// Comma-joined permission codes kept in ViewState; empty when never set.
		/// </summary>
		protected string RangesCode
		{
			get
			{
				if(this.ViewState["RangesCode"]==null)
				{
					return string.Empty;
				}
				return this.ViewState["RangesCode"].ToString();
			}
			set {this.ViewState["RangesCode"]=value;}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.OutOfPositionManage.InUnactivatedServiceEmployeeManagement_Advance));
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				try
				{
					SystemManager.LoginLib.CheckDog("rs");
				}
				catch(Exception fe)
				{
					// If the check throws, the page goes to the error page and init_PageInfo is
					// skipped.
					Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this,fe);
					return ;
				}
				init_PageInfo();
			}
		}

		private void init_PageInfo()
		{
			this.hdStartDate.Value="";
			this.hdStopDate.Value="";
			rbnTempDeptName.Text = HRResource.GetResource("按挂靠部门名称","009019029297");
			rbnDeptName.Text = HRResource.GetResource("按部门名称","009019029298");
			//屏蔽其他集团  
			
			string[] RangesCode=WebUtils.GetPermissionCode(new Guid("36428A67-FB66-418D-8BC4-69BBC3DF0A63"));
			// The local array hides the RangesCode property; with no codes an alert is written and
			// Response.End stops the response, so nothing below runs.
			if(RangesCode.Length==0)
			{
				string strscript="<script>alert('"+HRResource.GetResource("您的权限不够，请与管理员联系！","009019029300")+"');</script>";
				Response.Write(strscript);
				Response.End();
				return;
			}

			// Joins the codes with commas, e.g. {"01","02"} becomes "01,02", and stores them
			// through this.RangesCode.
			string codestr="";
			foreach(string str in RangesCode)
			{
				if(codestr!=string.Empty)
				{
					codestr += ",";
				}
				codestr+=str;
			}
			this.RangesCode=codestr;

			string orgCode,orgName;
			bool isConValue;
			OrganizationalUnit orgUnit;
			Guid companyID = BaseFramework.ID;

			// The user's department wins over the company; with neither, the unit with a fixed
			// code under the base framework id is used.
			Employee userEmployee =Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(HttpContext.Current.User.Identity.Name).Owner;
			if(userEmployee.Department!=null )
			{
				orgCode=((OrganizationalUnit)userEmployee.Department).Code;
				orgName=((OrganizationalUnit)userEmployee.Department).Name;
			}
			else if(userEmployee.Company!=null)
			{
				orgCode=((OrganizationalUnit)userEmployee.Company).Code;
				orgName=((OrganizationalUnit)userEmployee.Company).Name;
			}
			else
			{
                orgUnit = OrganizationalUnit.GetOrganizationalUnit(companyID, "KD01");
				orgCode=orgUnit.Code;
				orgName=orgUnit.Name;
			}
			if(Request["SchemaId"]!= null &&  Request["SchemaId"] !="")
			{
				FilterSchema schemaFilter=new FilterSchema(new Guid(Request["SchemaId"]));
				string highLevel = schemaFilter.HighLevels;
				// HighLevels holds '~'-separated fields: 0 chooses attached-department mode, 1 and
				// 2 hold its unit codes and name, 4 the department name, 5 and 6 the dates. Fewer
				// fields make the indexing throw.
				string[] paramField= highLevel.Split('~');
				if(paramField[0].ToLower().Trim()=="true")
				{
					this.rbnTempDeptName.Checked=true;
					unitcodes.Value = paramField[1];
					txtTempDeptName.Text=paramField[2];
				}
				else
				{
					this.rbnDeptName.Checked=true;
					txtDeptName.Text=paramField[4];
					isConValue=false;
					foreach(string unitcode in RangesCode)
					{
						// Case-insensitive substring test, not a prefix test: code "01" matches
						// any org code containing "01".
						if(orgCode.ToUpper().IndexOf(unitcode.ToUpper())!=-1)
						{
							isConValue=true;
							break;
						}
					}
					if(isConValue)
					{
						txtTempDeptName.Text=orgName;
						unitcodes.Value = orgCode;
					}
					else
					{
						orgUnit = OrganizationalUnit.GetOrganizationalUnit(companyID,RangesCode[0]);
						txtTempDeptName.Text=orgUnit.Name;
						unitcodes.Value = RangesCode[0];
					}
				}
				hdStartDate.Value=paramField[5];
				hdStopDate.Value=paramField[6];
			}
			else
			{
				// Same default choice as the department-name branch of a saved schema.
				isConValue=false;
				foreach(string unitcode in RangesCode)
				{
					if(orgCode.ToUpper().IndexOf(unitcode.ToUpper())!=-1)
					{
						isConValue=true;
						break;
					}
				}
				if(isConValue)
				{
					txtTempDeptName.Text=orgName;
					unitcodes.Value = orgCode;
				}
				else
				{
					orgUnit = OrganizationalUnit.GetOrganizationalUnit(companyID,RangesCode[0]);
					txtTempDeptName.Text=orgUnit.Name;
					unitcodes.Value = RangesCode[0];
				}
			}
                                   
            if(Session["selectedUnitInfoInUnacivate"]!=null)
                            {
                                try
                                {
									ArrayList temparr = new ArrayList();
									// The session list holds the unit name at index 0 and its
									// codes at index 1; it is cleared after use, even when reading
									// fails, so it applies only once.
									temparr = (ArrayList)Session["selectedUnitInfoInUnacivate"];
									this.txtTempDeptName.Text = temparr[0].ToString();
									this.unitcodes.Value=temparr[1].ToString();
									Session["selectedUnitInfoInUnacivate"] = null;
                                }
                                catch(Exception)
                                {
									Session["selectedUnitInfoInUnacivate"] = null;
                                }
                            }
		}

		#endregion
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
