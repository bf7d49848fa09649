/*
 * Lets a logged-in user who is linked to an employee submit a training suggestion. On the first,
 * non-postback load, the current user is resolved; anyone without an owning employee is redirected
 * to an error page, and the employee's ID is stored in ViewState. On OK, a Suggestion is built
 * from the trimmed text boxes, that stored ID and today's date, then saved. A failure redirects
 * with both a general and a detailed message, while success emits an alert script and clears the
 * inputs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace HrWebUIV92.TRManage
{
	public class EmpSuggest : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton Image1;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtContent;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton OKBtn;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Path;

        public EmpSuggest()
        {
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpSuggest));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训建议", "009039044415");
            //登录员工才能进入本界面

            if (!IsPostBack)
            {
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                // Response.Redirect with one argument ends the request by throwing
                // ThreadAbortException, so non-employees never reach the ViewState assignment
                // below.
                if (user.Owner == null)
                {
                    string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    url += Server.UrlEncode(HRResource.GetResource("当前用户不是员工，不能进行此项操作！", "009039044418"));
                    Response.Redirect(url);
                }
                // Kept in ViewState so the OK postback can read the employee without another user
                // lookup. OKBtn_Click unboxes it as a Guid.
                ViewState["EmpID"] = user.Owner.ID;
         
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
		#endregion

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.Image1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");
            this.OKBtn.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");
		}



        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            Suggestion sugg;
            try
            {
                sugg = new Suggestion();
                sugg.ID = Guid.NewGuid();
                sugg.Title = txtTitle.Text.Trim();
                sugg.Content = txtContent.Text.Trim();
                // If ViewState lacks EmpID, this cast throws, and the catch turns that into an
                // error-page redirect like any save failure.
                sugg.SuggestiveEmpID = (Guid)ViewState["EmpID"];
                // Only the date is stored; the time of day is dropped.
                sugg.SuggestiveTime = System.DateTime.Today.Date;
                sugg.Save();
            }
            catch (Exception err)
            {
                string errorMsg = Server.UrlEncode(HRResource.GetResource("培训建议输入失败！", "009039044419"));
                string detailErrorMsg = Server.UrlEncode(err.Message);

                // Both parts are URL-encoded separately and joined by '~' in one ErrMsg value, so
                // the error page receives "general~detail".
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorMsg + "~" +
                    detailErrorMsg;
                Response.Redirect(url);
                return;
            }
            // Reached only when Save did not throw. The literal gets bare JavaScript that raises
            // the success alert.
            ltscript.Text = "alert('" + HRResource.GetResource(" 提交成功! ", "009039044420") + "');";
            // Clearing the boxes means a second OK press does not resubmit the same text
            // unnoticed.
            txtTitle.Text = "";
            txtContent.Text = "";
        }
	}
}
