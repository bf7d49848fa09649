/*
 * A dialog page that adds a special category from a name and a description. On the first load it
 * sets the localized validator and checkbox text and empties the script literal. On confirm it
 * checks both lengths, calls SpecialCategory.Create, and sends a false result to the error page.
 * On success it either clears the form for another entry and raises the IsRefresh flag, or closes
 * the window. Client-side reactions go back as script text placed in ltscript.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	public class CreatePositionTitleType : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected TextBox txtName;
		protected RequiredFieldValidator RequiredFieldValidatorName;
		protected CheckBox cbxContinueAdd;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected TextBox txtDescription;
		/// <summary>
		/// Carries the script the browser runs after a postback, such as an alert or a window
		/// close; it is emptied on the first load.
		/// </summary>
		protected Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			RequiredFieldValidatorName.Text = 
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("名称不可以为空！", "009019029626");

			if (!IsPostBack)
			{
				ltscript.Text = "";
				cbxContinueAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009019027590");
			}
		}

		/// <summary>
		/// The flag lives in ViewState so it survives postbacks. It reads "false" until a continued
		/// add succeeds and sets it to "true".
		/// </summary>
		protected string IsRefresh
		{
			get
			{
				if ( ViewState["IsRefresh"] != null)
				{
					return ViewState["IsRefresh"].ToString();
				}
				else
				{
					return "false";
				}
			}
			set
			{
				ViewState["IsRefresh"] = value;
			}
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.CreatePositionTitleType"));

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
			
			imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string newName = txtName.Text;
			string description = txtDescription.Text;

			// Names up to 20 characters pass; 21 characters show the alert, and the return skips
			// the create call.
			if (newName.Length>20)
			{
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("类型名称字数不能超过20个！", "009019029633") + "');";
				return;
			}
			// The check uses >=, so 49 characters pass and exactly 50 are rejected.
			if (description.Length>=50)
			{
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("类型描述字数不能超过50个！", "009019029634") + "');";
				return;
			}

			bool created;
			// A false result is reported to the user as the category name already existing.
			created = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory.Create(newName, description);

			if(! created)
			{
				// Response.Redirect ends the response by default, so the return below is not
				// reached in that case.
				Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + 
					Server.HtmlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该类别名称已经存在，添加失败！", "009019029635")));
				return;
			}
			
			// In continued-add mode the dialog stays open with empty fields for the next entry.
			// The save alert and the refresh flag tell the page that the list changed.
			if (cbxContinueAdd.Checked)
			{
				this.txtName.Text = "";
				this.txtDescription.Text = "";
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！" , "009019028271") + "');";

				//刷新主页面职务类别
				IsRefresh = "true";
			}
			else
			{
				this.Window_Close();
			}

		}

		private void Window_Close()
		{
			// Sets the m_dictReturn script variable before closing, so whatever reads it sees that
			// a category was added.
			ltscript.Text = "m_dictReturn=true;window.close();";
		}

	}
}
