/*
 * Provides a link button that, before posting back, can run the page's client validation, ask the
 * user to confirm, and cover the page with a waiting layer. The button keeps its texts and
 * switches in ViewState. At pre-render it hands them to ClientScriptFactory, which builds one
 * script block. That block holds the hidden layer markup and a __doConfirm function, and the
 * button's onclick returns that function's result. A false result stops the browser from following
 * the postback link that LinkButton renders.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 按钮基类,以继承LinkButton.
    /// </summary>
    [ToolboxData("<{0}:KDLinkButton runat=server Text=KDLinkButton></{0}:KDLinkButton>")]
    [ToolboxBitmap(typeof(LinkButton))]
    public class KDLinkButton : LinkButton
    {
        /// <summary>
        /// 构造函数,初始化各种值.
        /// </summary>
        public KDLinkButton()
        {
            // The constructor writes every property into ViewState. The bool getters below cast
            // the stored entry directly, so these entries must exist before any getter runs.
            ComfirmText = "您确认要进行此操作吗？";
            ProgressText = "操作正在进行中，请稍候……";
            ValidateFailedText = "您的输入有误，请检查！";
            EnableConfirm = true;
            EnableProgress = true;
            EnableClientValidate = true;
            AutoDisable = true;
        }

        /// <summary>
        /// 确认信息.
        /// </summary>
        [Bindable(true), Category("Appearance"),
        DefaultValue("您确认要进行此操作吗？"), Description("按钮确认事件提示文字")]
        public string ComfirmText
        {
            get
            {
                return (string)ViewState["ComfirmText"];
            }
            set
            {
                ViewState["ComfirmText"] = value;
            }
        }

        /// <summary>
        /// 进度信息.
        /// </summary>
        [Bindable(true), Category("Appearance"),
        DefaultValue("操作正在进行中，请稍候……"), Description("按钮提交等待页面提示文字")]
        public string ProgressText
        {
            get
            {
                return (string)ViewState["ProgressText"];
            }
            set
            {
                ViewState["ProgressText"] = value;
            }
        }

        /// <summary>
        /// 按钮提交客户端验证不通过提示文字.
        /// </summary>
        [Bindable(true), Category("Appearance"),
        DefaultValue("您的输入有误，请检查！"), Description("按钮提交客户端验证不通过提示文字")]
        public string ValidateFailedText
        {
            get
            {
                return (string)ViewState["ValidateFailedText"];
            }
            set
            {
                ViewState["ValidateFailedText"] = value;
            }
        }

        /// <summary>
        /// 是否进行确认.
        /// </summary>
        [Bindable(true), Category("Behavior"),
        DefaultValue("true"), Description("是否显示按钮确认窗口")]
        public bool EnableConfirm
        {
            get
            {
                return (bool)ViewState["EnableConfirm"];
            }
            set
            {
                ViewState["EnableConfirm"] = value;
            }
        }

        /// <summary>
        /// 是否自动失效
        /// </summary>
        [Bindable(true), Category("Behavior"),
        DefaultValue("true"), Description("是否提交后自动失效")]
        public bool AutoDisable
        {
            get
            {
                return (bool)ViewState["AutoDisable"];
            }
            set
            {
                ViewState["AutoDisable"] = value;
            }
        }

        /// <summary>
        /// 是否进行progress.
        /// </summary>
        [Bindable(true), Category("Behavior"),
        DefaultValue("true"), Description("是否显示等待页面")]
        public bool EnableProgress
        {
            get
            {
                return (bool)ViewState["EnableProgress"];
            }
            set
            {
                ViewState["EnableProgress"] = value;
            }
        }

        /// <summary>
        ///是否进行clientvalidate. 
        /// </summary>
        [Bindable(true), Category("Behavior"),
        DefaultValue("true"), Description("是否提交前进行客户端验证")]
        public bool EnableClientValidate
        {
            get
            {
                return (bool)ViewState["EnableClientValidate"];
            }
            set
            {
                ViewState["EnableClientValidate"] = value;
            }
        }

        /// <summary>
        /// 在渲染前的消息处理.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            // A hidden button renders nothing, so it registers no script and gets no onclick
            // handler.
            if (!Visible)
            {
                return;
            }

            // The script is page-wide under one key, so the first visible button that reaches this
            // point supplies the texts and switches for the shared __doConfirm.
            // RegisterStartupScript ignores a later registration under the same key.
            if (!Page.IsClientScriptBlockRegistered("KDButtonOnLoadKey"))
            {
                //如果页面不存在此脚本段，则加载进去。
                string clientScript = ClientScriptFactory.Instance.MakeScriptBlock(
                    ComfirmText, ProgressText, ValidateFailedText, EnableConfirm, AutoDisable, EnableProgress, EnableClientValidate);
                Page.RegisterStartupScript("KDButtonOnLoadKey", clientScript);
                // Returning the function's result from onclick lets a false value stop the browser
                // from following the link's postback href.
                Attributes["onclick"] = "return __doConfirm(this);";
            }
            base.OnPreRender(e);
        }
    }


    /// <summary>
    /// 客户端脚本工厂.
    /// </summary>
    public class ClientScriptFactory
    {
        public ClientScriptFactory()
        {

        }

        /// <summary>
        /// Backs Instance; nothing in this class assigns it after its declaration.
        /// </summary>
        private static ClientScriptFactory _instance = null;

        /// <summary>
        /// 获取工厂实例.
        /// </summary>
        public static ClientScriptFactory Instance
        {
            get
            {
                // While _instance is null, each read builds a fresh factory. MakeScriptBlock uses
                // no instance state, so any instance produces the same output.
                if (_instance == null)
                {
                    return new ClientScriptFactory();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 产生脚本段.
        /// </summary>
        /// <param name="confirmText">确认文本.</param>
        /// <param name="progressText">进度文本.</param>
        /// <param name="validateFailedText">校验失败文本.</param>
        /// <param name="enableConfirm">是否确认.</param>
        /// <param name="autoDisable">自动失效.</param>
        /// <param name="enableProgress">进度显示.</param>
        /// <param name="enableClientValidate">是否进行客户端确认.</param>
        /// <returns>返回脚本字符串.</returns>
        public string MakeScriptBlock(string confirmText,
            string progressText,
            string validateFailedText,
            bool enableConfirm,
            bool autoDisable,
            bool enableProgress,
            bool enableClientValidate
            )
        {

            // Builds the script as text in a fixed order: the flag variable, then the layer markup
            // written into the page as it loads, then __doConfirm, whose body depends on the four
            // switches. Example with confirm and autoDisable on: __doConfirm resets flag and runs
            // Page_ClientValidate if present, returning false on failure. It then shows the
            // confirm box; on OK it shows SpLayer, sets the wait cursor and returns true. On
            // Cancel it falls through to the final return false.
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language=\"javascript\">");
            sb.Append("\n");
            sb.Append("<!--");
            sb.Append("\n");
            // flag is reset and recomputed by __doConfirm on each click.
            sb.Append("var flag = true;");
            sb.Append("\n");
            // With progress on, the layer carries the progress text and an image. Without it the
            // layer is an empty table, still written so that the autoDisable lines that show
            // SpLayer find an element.
            if (enableProgress)
            {
                sb.Append(@"document.writeln('<DIV id=SpLayer style=""Z-INDEX:5000; display: none; filter: alpha(opacity=45); background-color:#edebdb; LEFT:0px; WIDTH:100%; POSITION:absolute; TOP:0px; HEIGHT:100%;""><TABLE width=100% height=100%><TR><TD valign=middle align=center width=98% height=100%>"
                    + progressText + "<br><br>" +
                    "<img border=0 src=\"../images/progress.gif\" width=152 height=17></TD></TR><TABLE></DIV>');");
            }
            else
            {
                sb.Append(@"document.writeln('<DIV id=SpLayer style=""Z-INDEX:5000; display: none; filter: alpha(opacity=45); background-color:#edebdb; LEFT:0px; WIDTH:100%; POSITION:absolute; TOP:0px; HEIGHT:100%;""><TABLE width=100% height=100%><TR><TD></TD></TR><TABLE></DIV>');");
            }
            sb.Append("\n");
            sb.Append(@"function __doConfirm(btnConfirm) {");
            sb.Append("\n");
            sb.Append("flag = true;");
            sb.Append("\n");

            if (enableClientValidate)
            {
                // The typeof test keeps the function working on pages that define no
                // Page_ClientValidate; there, validation counts as passed.
                sb.Append(@"if(typeof(Page_ClientValidate) == 'function' &&  !Page_ClientValidate()) {");
                sb.Append("\n");
                // The alert uses the failure text set on the button, and flag then blocks the
                // confirm step below.
                sb.Append("\t\talert('" + validateFailedText + "');");
                sb.Append("\n");
                sb.Append("\t\tflag = false;");
                sb.Append("\n");
                sb.Append("}");
                sb.Append("\n");
            }

            sb.Append(@"if(!flag) return false;");
            sb.Append("\n");
            if (enableConfirm)
            {
                sb.Append("  if (confirm(\"" + confirmText + "\")) {");
                sb.Append("\n");
                // autoDisable only decides whether the layer is shown after OK; the wait cursor
                // and the return true follow either way.
                if (autoDisable)
                {
                    sb.Append("document.all[\"SpLayer\"].style.display = 'block';");
                    sb.Append("\n");
                }
                sb.Append("\t\tdocument.body.style.cursor=\"wait\";");
                sb.Append("\n");
                sb.Append("\t\treturn true;");
                sb.Append("\n");
                sb.Append("\t }");
                sb.Append("\n");
            }
            // Without confirmation, the click always submits; autoDisable only shows the layer.
            if (!enableConfirm)
            {
                if (autoDisable)
                {
                    sb.Append("document.all[\"SpLayer\"].style.display = 'block';");
                    sb.Append("\n");
                }
                sb.Append(" return true; ");
                sb.Append("\n");
            }
            // Catch-all: flag false or a cancelled confirm.
            sb.Append(" return false; ");
            sb.Append("\n");
            sb.Append("}");
            sb.Append("\n");
            sb.Append("-->");
            sb.Append("\n");
            sb.Append("</script>");
            sb.Append("\n");
            return sb.ToString();
        }
    }
}
