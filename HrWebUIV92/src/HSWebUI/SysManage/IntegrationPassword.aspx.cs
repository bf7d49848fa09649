/*
 * Sets a stored integration password for one fixed user record in two steps. The first link checks
 * the typed password by hashing it and matching that hash in HRMS_Users. On a match it writes a
 * derived encoded string into txtNewPassword, which the save button then stores in the FOpenPwd
 * column. Results go back to the browser as script placed in ltscript.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;

namespace HSWebUI.SysManage
{
	/// <summary>
	///		IntegrationPassword 。
	/// </summary>
	public class IntegrationPassword : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtNewPassword;

		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSave;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Cleared on every request so a script set by an earlier postback does not run again.
			ltscript.Text="";
			base.PrepareResources(typeof(IntegrationPassword));
		}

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			lbSave.Click+=new EventHandler(lbSave_Click) ;
			imgBtnSave.Click+=new EventHandler(imgBtnSave_Click) ;
			Load += new EventHandler(Page_Load);

			//保存
			imgBtnSave.Text=HRResource.GetResource("保存","009019027658");
			//取消
			imgBtnCancel.Text=HRResource.GetResource("取消","009019027595");
		}
		#endregion
		private void lbSave_Click(object sender, EventArgs e)
		{
			string password=txtPassword.Text;
			string strEncodePassword = LoginLib.Encode(password);
			// The encoded password becomes UTF-16 bytes and then Base64 text; this Base64 string
			// is both what gets hashed below and what is later saved.
			string strCompressPassword = Convert.ToBase64String(UnicodeEncoding.Unicode.GetBytes(strEncodePassword.ToCharArray())); 
	
			byte[] abPassword = UnicodeEncoding.Unicode.GetBytes(strCompressPassword.ToCharArray()); 
			// MD5 is taken over the UTF-16 bytes of the Base64 string and is compared in SQL, as a
			// binary parameter, against the stored PasswordHashValue.
			byte[] abPasswordHashValue = ((System.Security.Cryptography.HashAlgorithm)System.Security.Cryptography.CryptoConfig.CreateFromName("MD5")).ComputeHash(abPassword); 

			string strSQL=@"Select ID, Account As UserName From HRMS_Users
								Where ID='8EFA5F00-294F-4402-9B91-55BCEFDE2D12' And PasswordHashValue = ?";
			DataTable oTable;
			int  rowsCount ; 
			DbUtils.RunSelectCommand(strSQL, out oTable, DbUtils.MakeBinaryInParam("password", abPasswordHashValue));
			rowsCount = oTable.Rows.Count;;
			// Only an exact single match counts as verified; otherwise the page calls its client
			// function f_showError.
			if(rowsCount == 1)
			{
				txtNewPassword.Text=strCompressPassword;

			}else
			{
				ltscript.Text="f_showError();";
			}
		}

		private void imgBtnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Saving only works after a successful check has filled txtNewPassword.
				if(txtNewPassword.Text == null||txtNewPassword.Text=="")
				{
					//无集成密码可以保存，请先输入密码
					ltscript.Text="alert('"+HRResource.GetResource("无集成密码可以保存，请先输入密码。","009019028152")+"');";
					return;
				}
				string sql="Update  HRMS_Users Set FOpenPwd=?	Where ID='8EFA5F00-294F-4402-9B91-55BCEFDE2D12' ";
				DbUtils.RunCommand(sql, DbUtils.MakeNVarCharInParam("FOpenPwd",txtNewPassword.Text.Trim(),250));
				//保存成功。
				ltscript.Text="alert('"+HRResource.GetResource("保存成功。","009019028151")+"');m_dictReturn = true;window.close();";
			}
			catch 
			{
				//保存失败，请重试。
				ltscript.Text="alert('"+HRResource.GetResource("保存失败，请重试。","009019028150")+"');";
			}
		}
	}
}
