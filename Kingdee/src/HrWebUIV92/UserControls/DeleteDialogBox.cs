/*
 * Provides the code behind a delete-confirmation dialog user control. It labels its confirm and
 * advanced buttons according to the session language and turns a click on the confirm button into
 * a public DeleteButtonClick event. It also offers helpers that close the browser window or
 * redirect to an error page. Handlers are attached in OnInit, so the labels are set at Load and
 * the event is raised while postback events are handled.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;


namespace HrWebUIV92.UserControls
{
    public abstract class DeleteDialogBox : System.Web.UI.UserControl
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;    //注废掉图片按钮。
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;

        protected System.Web.UI.WebControls.Literal ltscript;     //脚本类，能够输出js等脚本
        public System.Web.UI.WebControls.Literal ltQuestionInfo;  //功能信息类，能够输出信息
        public System.Web.UI.WebControls.Literal ltDeleteItemInfo;  //功能信息类，能够输出信息

        /// <summary>
        /// Reads the session language code in lower case, so "ZH-CHT" and "zh-cht" match. Any code
        /// other than zh-cht or en gets simplified Chinese labels, and with no session value the
        /// labels from the markup stay.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["CurrentLanguage"] != null)
            {
                string currentLanguage = Session["CurrentLanguage"].ToString().ToLower();
                if (currentLanguage == "zh-cht")
                {
                    imgBtnSure.Text = "確定";
                    imgHightLevel.Text = "高級>>";
                }
                else if (currentLanguage == "en")
                {
                    imgBtnSure.Text = "OK";
                    imgHightLevel.Text = "Advanced>>";
                }
                else
                {
                    imgBtnSure.Text = "确定";
                    imgHightLevel.Text = "高级>>";
                }
            }
        }
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            this.OnDeleted(EventArgs.Empty);
        }
        //用户删除按钮事件的定义
        private static object EventDeleteButtonClick;
        /// <summary>
        /// 用户删除按钮等
        /// </summary>
        public event EventHandler DeleteButtonClick
        {
            add
            {
                this.Events.AddHandler(EventDeleteButtonClick, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventDeleteButtonClick, value);
            }
        }
        /// <summary>
        /// Creates the one key object shared by every instance. Events stores handlers under this
        /// object's reference, so add, remove and OnDeleted must all use this same object.
        /// </summary>
        static DeleteDialogBox()
        {
            EventDeleteButtonClick = new Object();
        }
        /// <summary>
        /// 点击确定按钮时会触发这个事件。
        /// </summary>
        protected virtual void OnDeleted(EventArgs e)
        {
            // The cast yields null when nobody has subscribed, so a confirm click with no handler
            // does nothing.
            EventHandler handler = (EventHandler)this.Events[EventDeleteButtonClick];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        //窗体关闭
        public void WindowClose()
        {
            // The script runs in the browser when the page comes back, setting pageReturnValue
            // before it closes the dialog window.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
        /// <summary>
        /// 返回系统错误页面
        /// </summary>
        /// <param name="errorInfo"></param>
        /// <param name="detailInfo"></param>
        public void RedirecErrorPage(string errorInfo, string detailInfo)
        {
            string err=Server.UrlEncode(errorInfo);
            string det=Server.UrlEncode(detailInfo);
            // Both parts are URL-encoded separately and joined by a tilde inside the single ErrMsg
            // value; a space in either part becomes a plus sign.
            string strExc = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" +err+"~"+det;
            Response.Redirect(strExc);
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Click and Load handlers are attached
		/// before the Load event fires.
		/// </summary>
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
            imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Maps the same session language codes to an image folder, for example "EN" gives
        /// "images/en". No trailing slash is added, and an unknown or missing language falls back
        /// to "images".
        /// </summary>
        protected string GetImagePackURL()
        {
            if (Session["CurrentLanguage"] != null)
            {
                string currentLanguage = Session["CurrentLanguage"].ToString().ToLower();
                if (currentLanguage == "zh-cht")
                {
                    return "images/zh-cht";
                }
                else if (currentLanguage == "en")
                {
                    return "images/en";
                }
                else
                {
                    return "images";
                }
            }
            else
            {
                return "images";
            }
        }  

	}
}
