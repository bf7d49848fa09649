/*
 * Lets the current employee hand one of their positions to a deputy for a date range. The first
 * request fills the position list from the employee's enabled positions and sets both hidden dates
 * to today. The confirm click validates the dates and the chosen deputy, then calls
 * PositionAgent.SetAgent. Results reach the browser only as script in ltscript: m_dictReturn is
 * set to null when there is nothing to delegate and to true after a successful save, before the
 * window closes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// PositionDeputyCreate 的摘要说明。
	/// </summary>
	public partial class PositionDeputyCreate : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		
		protected System.Web.UI.WebControls.DropDownList ddlPositionDeputy;
		protected System.Web.UI.WebControls.TextBox txtDeputy;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;
	
		#region 页面装载
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(PositionDeputyCreate));
			RequiredFieldValidator1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("代理人不可以为空！", "009019030369");
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// Both dates start as today, so saving without changing them fails the
				// start-before-end check in imgBtnSure_Click.
				hdDate.Value = DateTime.Now.ToShortDateString();
				hdDate1.Value = DateTime.Now.ToShortDateString();
				Init_DDL();
			}
		}
	
		#endregion
		
		#region 初始化职位下拉框
		/// <summary>
		/// 初始化职位列表
		/// </summary>
		private void Init_DDL()
		{
			DataTable dt= Position.GetEnabledPositions(Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID);
			if(dt.Rows.Count<=0)
			{
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 您所有可以被代理出去的职位已经分配完毕，或者您所任职位上有多个职员，该职位不能被您单独代理给别人！ ", "009019030370") + "');m_dictReturn=null;window.close();";
				return;

			}
			for(int i=0;i<dt.Rows.Count;i++)
			{
				
					// The item text is the position name and the value is its ID, which
					// imgBtnSure_Click turns back into a GUID.
					ddlPositionDeputy.Items.Add(new ListItem(dt.Rows[i]["Name"].ToString(),dt.Rows[i]["ID"].ToString()));
				
				
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");

		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			if(hdDate.Value=="" || hdDate1.Value=="")
			{
				ltscript.Text="alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 有效期不能为空！ ", "009019030371") + "');";
				return;
			}
			
			DateTime startDate=DateTime.Parse(hdDate.Value);
			Guid  postionid= new Guid(ddlPositionDeputy.SelectedItem.Value);
			// hdEmployeeID must hold a GUID string; an empty value makes the Guid constructor
			// throw.
			Guid employeeid=new Guid(hdEmployeeID.Value);
			DateTime endDate=DateTime.Parse(hdDate1.Value);
			// The start must be strictly earlier. Equal dates give Compare a result of 0 and are
			// rejected, and reversed dates give a positive result and are rejected too.
			int ftime=DateTime.Compare(startDate,endDate);
			if(ftime>=0)
			{
				ltscript.Text =string.Format("alert(\"{0}\")",Kingdee.ERP.HRMS.Common.HRResource.GetResource("代理职位有效期的开始时间必须小于截止时间!", "009019030372"));
				return;
			}
			
			// The hidden employee ID and the deputy text box are cleared, so a different deputy
			// must be chosen before saving again.
			if(employeeid.ToString()==Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID.ToString())
			{
				ltscript.Text =string.Format("alert(\"{0}\")", Kingdee.ERP.HRMS.Common.HRResource.GetResource("不可以把职位代理给本人，请重新选择代理人！", "009019030373"));
				hdEmployeeID.Value="";
				txtDeputy.Text="";
				return;
			}
			
			try
			{
				PositionAgent.SetAgent(postionid,employeeid,startDate,endDate);
			}
			catch(Exception ex)
			{
				string tip=Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("设置代理有误！", "009019030374"));
				string tip2=ex.Message;
				// ErrMsg carries the encoded localized message and the exception text, joined by a
				// tilde.
				string url="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + tip+"~"+tip2;
				Response.Redirect(url);
				return;
			}

			Window_Close();
		}

		private void Window_Close()
		{
			ltscript.Text = "m_dictReturn=true;window.close();";
		}
	}
}
