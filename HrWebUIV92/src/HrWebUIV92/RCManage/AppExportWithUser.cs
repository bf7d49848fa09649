/*
 * Creates a login for an interview applicant by exporting the interview to an employee. On load it
 * sets localized validator messages; the button captions are set during initialization. On OK it
 * hashes the trimmed password and checks whether the user name is taken. If the name is free, it
 * passes the name and hash to ExportToEmployee on the interview given by the appid query value,
 * then writes script that sets m_dictReturn and closes the window. If the name is taken, it writes
 * script that opens an error dialog.
 */
using System;
using System.Resources; 

namespace HrWebUIV92.RCManage
{
	public class AppExportWithUser : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtUserPwd; 
		protected System.Web.UI.WebControls.TextBox txtConfirmPwd;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvUserName;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
		protected System.Web.UI.WebControls.CompareValidator cvPwd;
		protected System.Web.UI.WebControls.Literal lbScript;
		protected System.Web.UI.WebControls.Literal lbInit;

		private void Page_Load(object sender, System.EventArgs e)
		{this.PrepareResources(typeof(AppExportWithUser), true);
			this.rfvUserName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户名不能为空！","009039046204");
			this.cvPwd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确认密码必须与用户密码相同！","009039046205");
		}

		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the OK click and Load handlers are attached before
			// base initialization.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");

		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string username = this.txtUserName.Text.Trim();
			string pswString = this.txtUserPwd.Text.Trim();
			// Only the hash of the trimmed password is passed on.
			byte[] pswByte = Kingdee.ERP.HRMS.SystemFrameworks.Security.Cryptography.GetHashValue(pswString);
			string interviewID = this.Request.QueryString["appid"];
			Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView appview = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new Guid(interviewID));

			if(!Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(username))
			{
				appview.ExportToEmployee(username, pswByte);
				this.lbScript.Text = "m_dictReturn = true;window.close();";
			}
			else
			{
                string errMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增用户失败！","009039046206"));
                string excMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该用户已经存在！","009039046207"));
                // The two messages are URL-encoded so their text cannot break the nested query
                // string. They are joined by '~', giving e.g.
                // "...HumanSystemError.aspx?ErrMsg=A~B".
                string args = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + excMsg;
                args += ",";
                // The dialog URL and a localized title go into MsgWindow through lbInit.
                lbInit.Text = "MsgWindow('" + args + "','"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错","009039046208")+"');";
			
			}		
		}
	}
}
