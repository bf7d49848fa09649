/*
 * Edits the name of one organizational unit level, identified by the "nodeid" request value. First
 * load fills the textbox with the stored name. Saving rejects a changed name that already exists,
 * updates the level, and emits a script that sets pageReturnValue and closes the window. nodeId is
 * parsed again on every request because the click handler runs after Page_Load on a fresh page
 * instance.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// Summary description for OrgLevelModify.
	/// </summary>
	public class OrgLevelModify : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Set in Page_Load before any click handler runs. A missing or invalid nodeid stops the
		/// request before it is used.
		/// </summary>
		private Guid nodeId;
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.SysManage.OrgLevelModify));
			if(!IsPostBack)
			{
				RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元级别名称不可以为空！", "009019028275");
			}
			// This check runs on postbacks too. A value that is not a GUID throws from the Guid
			// constructor on the next line.
			if(Request["nodeid"]== string.Empty || Request["nodeid"]==null)
			{
				throw new Exception("nodeid is null");
			}
			nodeId = new Guid(Request["nodeid"]);
			
			if(!IsPostBack)
			{
				OrganizationalUnitLevel unit = OrganizationalUnitLevel.GetOrganizationalUnitLevel(nodeId);
				this.txtName.Text = unit.Name;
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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string s = this.txtName.Text;
			// The duplicate check runs only when the name differs from the stored one, so
			// re-saving an unchanged name does not collide with its own record. The comparison is
			// an exact, case-sensitive string match.
			if(s!= OrganizationalUnitLevel.GetOrganizationalUnitLevel(nodeId).Name)
			{
				if(OrganizationalUnitLevel.ExistsName(this.txtName.Text))
				{
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该组织单元级别名称已经存在，请重新输入！ ", "009019028276") + "');";
					return;
				}			
			}			
			
			try
			{
				OrganizationalUnitLevel.Update(nodeId,this.txtName.Text);
				WindowClose();
			}
			catch
			{
                // On failure the opener gets a null return value, an alert, and a closed window.
                ltscript.Text = "pageReturnValue=null;alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败！", "009019028277") + "');window.close();";
			}
		}

		private void WindowClose()
		{
			// pageReturnValue=true tells the opening page that the update succeeded.
			this.ltscript.Text = "pageReturnValue=true;window.close();";
		}
		
	}
}
