/*
 * Dialog that copies a questionary into a chosen company under a new name and point range. First
 * load redirects users with no employee owner to the error page, fills the company list from
 * permission codes, and loads the source questionary into the fields. OK first rejects a name
 * already used in the selected company. It then calls CopyTo and returns the new id to the opener
 * through script.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// QuestionaryCopy 的摘要说明。
	/// </summary>
	public class QuestionaryCopy : Kingdee.HR.Base.KDBasePage
	{		
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;

		protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.LinkButton OKBtn;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Web.UI.WebControls.TextBox txtPointLow;
        protected System.Web.UI.WebControls.TextBox txtPointHigh;
        protected System.Web.UI.WebControls.Label lbError;
        protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Literal ltscript;

		public QuestionaryCopy()
		{
			// Handlers are attached during Init from the constructor, so OKBtn and Load are wired
			// before Load fires.
			Page.Init+=new EventHandler(Page_Init);
		}


        /// <summary>
        /// 用户，属于某个部门，而该部门属于某公司的
        /// 用户属于该部门的员工
        /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(Appraisal.QuestionaryCopy));
            if(!IsPostBack)
			{	
				string userName = WebUtils.GetCurrentUserName();
				User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);

				// Response.Redirect with one argument ends the response, so the rest of the load
				// does not run for such users.
				if(user.Owner == null)
				{
					string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
					url += Server.UrlEncode(HRResource.GetResource("对不起，由于您不是员工身份，不能进行此项操作！","009036042729") + "<br>");
					Response.Redirect(url);
				}

				// *******
				// 公司
				// No197025，调整为权限控制。事件会处理
				// ******
                string[] a = WebUtils.GetPermissionCode(new Guid(@"90d234b9-58d6-4f61-9d9c-b1426de39258"));

				ddlCompany.DataValueField = "ID";
				ddlCompany.DataTextField = "Name";
				ddlCompany.DataSource = WebUtils.GetCompanyList(a);
				ddlCompany.DataBind();
                #region 加载问卷信息
                // The source id is kept in the hidden field so OKBtn_Click can reload the
                // questionary on postback.
                logid.Value = Request["logid"];
                Questionary q = Questionary.GetQuestionary(new Guid(logid.Value));
                txtName.Text = q.Name;
                txtPointLow.Text = q.PointFrom.ToString();
                txtPointHigh.Text = q.PointTo.ToString();
                #endregion
            }
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_sure_1.Text = HRResource.GetResource("确定","009036039732");
            btn_cancel_1.Text =  HRResource.GetResource("取消","009036039579");
		}
		#endregion

        #region OK按钮
        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            // With no company selected the click does nothing.
            if (ddlCompany.SelectedIndex < 0)
            {
                return;
            }

            if (!Questionary.ExistName(new Guid(ddlCompany.SelectedItem.Value), txtName.Text))
            {
                #region CopyTo前判断某公司下问卷名称是否存在
                Questionary q = Questionary.GetQuestionary(new Guid(logid.Value));
                // int.Parse throws on a non-numeric point value, and nothing here catches it.
                Guid id = q.CopyTo(txtName.Text, new Guid(ddlCompany.SelectedItem.Value), int.Parse(txtPointLow.Text), int.Parse(txtPointHigh.Text), DateTime.Today);
                // The hidden field now holds the copy's id, so another click would copy from the
                // new copy.
                logid.Value = id.ToString();
                // m_dictReturn hands the new id to the opener before the window closes.
                ltscript.Text = "m_dictReturn = '" + logid.Value + "'; window.close();";
                #endregion
            }
            else
            {
                lbError.Text = HRResource.GetResource("此问卷名称已经存在！","009036043401");
            }
        }
        #endregion
    }
}
