/*
 * Lets a user add a named organizational-unit level under the node whose Guid arrives as the
 * nodeid query value. Page_Load parses nodeid on every request, postbacks included, into the
 * nodeId field that imgBtnSure_Click relies on. The click rejects a duplicate name, saves through
 * Create or Insert depending on the mode query value, and writes a client script into ltscript.
 * That script either alerts and clears the box for another entry or closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// OrgLevelCreate 的摘要说明。
	/// </summary>
	public class OrgLevelCreate : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinue;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        private Guid nodeId;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(OrgLevelCreate));
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				cbxContinue.Text  = HRResource.GetResource("连续添加","009019027590");
				RequiredFieldValidator1.ErrorMessage  = HRResource.GetResource("组织单元级别名称不可以为空！","009019028269");
			}
			// An absent or empty nodeid aborts every request, first load or postback; a value that
			// is not a Guid makes the Guid constructor below throw instead.
			if (Request["nodeid"] == string.Empty || Request["nodeid"] == null)
				throw new Exception("nodeid is null");
			
			nodeId = new Guid( Request["nodeid"] );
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
            imgBtnCancel.Text = HRResource.GetResource("取消","009019027595");
            imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{			
			//检查名称是否已经存在
			if(OrganizationalUnitLevel.ExistsName(txtName.Text))
			{
                ltscript.Text="alert('" + HRResource.GetResource(" 该组织单元级别名称已经存在，请重新输入！ ","009019028270") +"');";
				return;
			}
			// When mode is neither create nor insert nothing is saved, but the continue-or-close
			// steps below still run.
			if( Request["mode"] == "create" )
			{				
				OrganizationalUnitLevel.Create(nodeId, txtName.Text);
				
			}
			else if( Request["mode"] == "insert" )
			{	
				OrganizationalUnitLevel.Insert(nodeId, txtName.Text); 
			}
			
			if (cbxContinue.Checked)
			{
                ltscript.Text="pageReturnValue=true;alert('" + HRResource.GetResource("保存成功！ ","009019028271") +"');";
				txtName.Text="";
			}
			else
			{				
				WindowClose();
			}
		}

		private void WindowClose()
		{
            ltscript.Text = "pageReturnValue=true;window.close();";
		}

	}
}
