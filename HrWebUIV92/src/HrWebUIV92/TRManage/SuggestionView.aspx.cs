/*
 * Shows one training suggestion, chosen by the logid query value, in the page's text fields. Its
 * title, content, author name and suggestion date are filled in. Handlers are wired from the
 * constructor through Page.Init into InitializeComponent, which then attaches Page_Load.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.UserControl;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// SuggestionView 的摘要说明。
	/// </summary>
    public class SuggestionView : Kingdee.HR.Base.KDBasePage
	{

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Web.UI.WebControls.CheckBox cbContinue;
        protected System.Web.UI.HtmlControls.HtmlInputText lbShowText;
        protected System.Web.UI.HtmlControls.HtmlInputHidden PageSize;

        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtPublishRoom;
        protected System.Web.UI.WebControls.TextBox txtAuthor;
        protected System.Web.UI.WebControls.TextBox txtQuantity;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Path;
        protected System.Web.UI.WebControls.TextBox txtNumber;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdLendTime;
        protected System.Web.UI.HtmlControls.HtmlImage Img1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden checkid;
        protected System.Web.UI.WebControls.TextBox txtLender;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtLenderID;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSuggestiveTime;
        protected System.Web.UI.WebControls.TextBox txtSuggestiveEmployee;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;

        /// <summary>
        /// For a page, this.Page is the page itself, so Page_Init runs during its own Init and
        /// wires up Load from there.
        /// </summary>
        public SuggestionView()
        {
            this.Page.Init += new System.EventHandler(Page_Init);
        }

        /// <summary>
        /// Label texts are refreshed on every request, while the suggestion is read only on the
        /// first.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SuggestionView));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训建议管理", "009039044927");
            cbContinue.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009039044254");
            lbShowText.Value = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您输入的内容已成功保存！", "009039044330");
            // The saved-message input is always hidden here.
            lbShowText.Style.Add("display","none");

            if (!IsPostBack)
            {
               
                // logid must be a valid GUID string; a missing or malformed value makes the Guid
                // constructor throw.
                string SugID  = Request["logid"];
                Suggestion sug = new Suggestion(new Guid(SugID));
                
                txtTitle.Text = sug.Title;
                txtContent.Text = sug.Content;
                // The suggester's name is looked up from the employee ID stored on the suggestion.
                txtSuggestiveEmployee.Text = Employee.GetEmployee(sug.SuggestiveEmpID).Name;
                // Keeps only the date, so the stored string has its time set to midnight.
                hdSuggestiveTime.Value = sug.SuggestiveTime.Date.ToString();
            }
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
			
		}
	}
}
