/*
 * Confirms and then performs the audit of selected appraisal result records. InitPage runs on
 * every load: it keeps the comma-separated IDs from the query string in view state so they survive
 * postbacks. It lists the records to be audited or, when any record is already audited, lists only
 * those and sets HasAudit. The confirm click then either audits every record through DoAudit or,
 * when HasAudit is set, closes the dialog with a false return value. An examType of "1" names
 * records by organisational unit; any other value names them by employee.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using SystemFrameworks;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.Appraisal
{
	public class AppraisalResult_Audit : KDBasePage
	{
		protected System.Web.UI.WebControls.LinkButton lbSure;	
		private Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User CurrentUser ;
		/// <summary>
		/// A plain field recomputed by InitPage on each load, which runs before the click handler
		/// reads it.
		/// </summary>
		protected bool HasAudit;
		protected string RecordIds
		{
			get
			{
				if( this.ViewState["recordids"] == null )
					return string.Empty;
				else
					return this.ViewState["recordids"].ToString();
			}
			set{ this.ViewState["recordids"] = value; }
		}
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnHightLevel;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Label message;
		protected System.Web.UI.WebControls.Literal title;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(AppraisalResult_Audit));

			if( Request["examType"] != null && Request["examType"] == "1")
            {
                this.title.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请确认是否审核通过对下列组织单元的绩效考核结果：", "009036041325");
			}
			else
			{
                this.title.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请确认是否审核通过对下列职员的绩效考核结果：", "009036041322");
			}
			this.InitPage();
		}
		
		/// <summary>
		/// 初始化界面，确认所选的考核结果记录是否可以审核
		/// </summary>
		private void InitPage()
		{
			// When the query string carries no IDs, the value kept in view state from an earlier
			// request is used.
			string ResultIDs = Request.QueryString["IDs"];
			int iType = 0;
			if( Request["examType"] != null && Request["examType"] == "1")
				iType = 1;
			if( ResultIDs != null && ResultIDs != string.Empty)
				this.RecordIds = ResultIDs;
			Guid[] strIDs = null;
			string[] arrTemps = null ;
			if( this.RecordIds != string.Empty )
				arrTemps =this.RecordIds.Split(',');	 
			if( arrTemps != null && arrTemps.Length >0)
			{
				strIDs = new Guid[arrTemps.Length];
				for( int i = 0; i < arrTemps.Length ; i++)
				{
					strIDs[i] = new Guid(arrTemps[i]);
				}
			}
			string strNames = "";
			if( strIDs != null)
			{
				this.message.Text = "";
				foreach( Guid strID in strIDs)
				{
					AppraisalResultManage arm = new AppraisalResultManage(strID);
					// An IsAuditing value of 1 counts as already audited.
					if( arm.IsAuditing == 1)
					{
						title.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选考核结果记录中有已审核的记录，请重新选择", "009036041323");
						if( iType == 1)
						{
							strNames = strNames + arm.UnitName + "[" + arm.PeriodName +"];<br>";
						}
						else
						{
							strNames = strNames + arm.EmployeeName + "[" + arm.PeriodName +"];<br>";
						}
						this.HasAudit = true;
					}
					else  if( !this.HasAudit)
					{
						if( iType == 1)
							this.message.Text += arm.UnitName + "[" + arm.PeriodName +"];<br>";
						else
							this.message.Text += arm.EmployeeName + "[" + arm.PeriodName +"];<br>";
					}
				}
			}
			if( this.HasAudit)
				this.message.Text = strNames;
		}
		/// <summary>
		/// Audits each record in turn, stamping the current user's employee name, primary position
		/// name and organisational unit name. A failed audit sets the failure title and skips the
		/// closing script, but the loop carries on with the remaining records. An ID that is not a
		/// GUID throws outside the try block.
		/// </summary>
		private void DoAudit()
		{
			this.CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
			Employee owner = this.CurrentUser.Owner;
			bool failed = false;
			Guid[] strIDs = null;
			string[] arrTemps = null ;
			if( this.RecordIds != string.Empty )
				arrTemps =this.RecordIds.Split(',');	 
			if( arrTemps != null && arrTemps.Length >0)
			{
				strIDs = new Guid[arrTemps.Length];
				for( int i = 0; i < arrTemps.Length ; i++)
				{
					strIDs[i] = new Guid(arrTemps[i]);
				
					AppraisalResultManage arm = new AppraisalResultManage(strIDs[i]);
					try
					{
						arm.Audit(owner.Name,owner.PrimaryPosition.Name,owner.OrgUnitName);
					}
					catch
					{
						this.title.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核结果审核失败", "009036041324");
						failed = true;
					}
				}
			}

			if( !failed )
				this.ltscript.Text = "pageReturnValue=true;window.close();";
		}
	

		private void lbSure_Click(object sender, System.EventArgs e)
		{
			if( !this.HasAudit)
			{
				this.DoAudit();
			}
			else
			{
				this.ltscript.Text = "pageReturnValue=false;window.close();";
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
			this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			btnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
			btnHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级", "009036041326");
		}
		#endregion
	}
}
