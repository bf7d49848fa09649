/*
 * Holds no logic of its own: the constructor hooks Page_Init, which runs InitializeComponent, and
 * that attaches a Page_Load that does nothing.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Kingdee.HR_SLWeb.SLSystem
{
	public class DialogBox : System.Web.UI.Page
	{
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        public DialogBox()
        {
            // Init is subscribed in the constructor because Page_Init is the only path that calls
            // InitializeComponent; without this line the Load handler is never attached.
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Init(object sender, System.EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }
}
