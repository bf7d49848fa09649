/*
 * Form for creating a business group together with its first position, description and work scope,
 * plus a begin and end date held in hidden fields. On every request Page_Load sets the validator
 * messages and the checkbox text. On first load only, it seeds the dates: today in hdDate and
 * hdBeginDate, an empty hdEndDate, and PassByEndDate checked. Messages reach the browser as script
 * written into ltscript, which is cleared at the start of each request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Entities;


namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	/// <summary>
	/// 新建集团界面
	/// </summary>
	public class CreateBusinessGroup : KDBasePage
	{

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
            this.ddljc.SelectedIndexChanged += new System.EventHandler(this.ddljc_SelectedIndexChanged);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtGroupname;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        /// <summary>
        /// Holds today's short date string, set once on first load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.WebControls.TextBox txtCorp;
        protected System.Web.UI.WebControls.TextBox txtWorkScope;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.DropDownList ddljc;
        protected System.Web.UI.WebControls.DropDownList ddljobs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        /// <summary>
        /// This is checked, and hdEndDate is empty, on first load, so a new group starts with no
        /// end date.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorBusinessGroup;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorPostion;
        #region 页面初始化事件
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(CreateBusinessGroup));
            RequiredFieldValidatorBusinessGroup.ErrorMessage = HRResource.GetResource("集团名称不能为空！", "009019029503");
            RequiredFieldValidatorPostion.ErrorMessage = HRResource.GetResource("集团名称不能为空！", "009019029503");
            this.PassByEndDate.Text = HRResource.GetResource("暂无截止日期", "009019029500");
           
            // Cleared before any handler runs, so script written by ShowMessage on one postback is
            // not rendered again on the next.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // ToShortDateString uses the server's current culture, so the stored date format
                // depends on that culture.
                hdDate.Value = DateTime.Now.ToShortDateString();
                //初始化职位时间选框
                this.PassByEndDate.Checked = true;
                hdEndDate.Value = "";
                hdBeginDate.Value = DateTime.Now.ToShortDateString();
            }

        }
        #endregion

        #region 职务类型改变事件
        private void ddljc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region 保存事件

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region 警示函数

        /// <summary>
        /// The message goes inside the double quotes of a JavaScript alert call and is shown once
        /// when the page renders.
        /// </summary>
        private void ShowMessage(string message)
        {
           this.ltscript.Text = string.Format("alert(\"{0}\")", message);
           
        }
        #endregion
	}
}
