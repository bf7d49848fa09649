/*
 * Abstract base for user controls that take their visibility, caption and image folder from public
 * fields set by the host. On load it applies the visibility flag and copies text into title when
 * no title was given.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HRMSUIV92.UserControls
{
        public abstract class framebase : System.Web.UI.UserControl
        {
            /// <summary>
            /// Defaults to a folder one level up; ImgPosition can overwrite it but cannot read it.
            /// </summary>
            protected string m_imgPosition = "../images";
            public bool m_visible = true;
            public string text = "";
            public string period = "";
            public string title=string.Empty;

            private void Page_Load(object sender, System.EventArgs e)
            {
                this.Visible = m_visible;
                if (title == string.Empty)
                    title = text;
            }

            public string ImgPosition
            {
                set
                {
                    m_imgPosition = value;
                }
            }

            #region Web 窗体设计器生成的代码
            /// <summary>
            /// InitializeComponent hooks Page_Load before the base OnInit runs, so the handler is
            /// in place when Load fires.
            /// </summary>
            protected override void OnInit(EventArgs e)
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
                this.Load += new System.EventHandler(this.Page_Load);

            }
            #endregion
        }
}
