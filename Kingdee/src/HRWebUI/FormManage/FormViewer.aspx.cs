/*
 * Renders the form attached to a workflow process in one of three modes chosen from the query
 * string. It binds the loaded process and its form id to the FormBuilder control and to hidden
 * fields that the page markup reads. Initialization runs only on the first request. Any exception
 * raised during it, including the deliberate ones for missing ids, is caught and turned into
 * ErrMsg. Postbacks skip InitPage and rely on the controls' own state.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Erp.Base.Workflow;

namespace HRWebUI.FormManage
{
    public class FormViewer : KDBasePage
    {
        protected FormBuilder MyForm;
        protected HtmlInputHidden ProcessId;
        protected Literal ltisReleased;
        protected HtmlInputHidden FormId;
        protected HtmlInputHidden ActivityInsId;

        /// <summary>
        /// Stays empty when the page loads normally; it is set only when InitPage throws, so the
        /// markup can show the message instead of the form.
        /// </summary>
        protected string ErrMsg = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(FormViewer));
            if (!IsPostBack)
            {
                try
                {
                    InitPage();
                }
                catch
                {
                    // The bare catch also covers failures while constructing the Process, so every
                    // kind of InitPage failure shows this same message.
                    ErrMsg = "加载页面出错，可能原因：流程未定义完毕。建议发布流程后再来设计表单！";
                }

            }
        }


        protected bool hasFormCreated;
        private void InitPage()
        {
            #region 判断当前模式(设计/审批)
            // With no Mode value the mode is Edit. The comparison ignores case, so "DESIGN"
            // selects Design, and any unknown value such as "view" falls back to Edit.
            if (Request["Mode"] == null)
                MyForm.Mode = "Edit";
            else
            {
                if (Request["Mode"].ToLower() == "design")
                    MyForm.Mode = "Design";
                else if (Request["Mode"].ToLower() == "readonly")
                    MyForm.Mode = "Read";
                else
                    MyForm.Mode = "Edit";
            }
            #endregion

            #region 确定环节实例
            // Outside design mode an ActivityInsId is required, and in design mode a ProcessId is
            // required. The exception has no message and is caught only by Page_Load. The process
            // below is still loaded from ProcessId in every mode.
            if ((MyForm.Mode != "Design") && (Request["ActivityInsId"] == null))
                throw new Exception();     //没有流程实例对象ID
            if ((MyForm.Mode == "Design") && (Request["ProcessId"] == null))
                throw new Exception();		//设计方式下，没有流程ID
            #endregion


            Process process = new Process(ConnectionInfo, Request["ProcessId"]);
            MyForm.Process = process;
            // Always "false" on this path; the literal's text is written into the page.
            this.ltisReleased.Text = "false";


            ProcessId.Value = process.ProcessID;

            // Tells the markup whether the process already owns a form. When process.Form is null
            // the flag stays false, and both MyForm.FormId and the FormId hidden field are left
            // unset.
            hasFormCreated = false;
            if (process.Form != null)
            {
                hasFormCreated = true;
                MyForm.FormId = process.Form.Id.ToString();
                FormId.Value = process.Form.Id.ToString();
            }
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent subscribes Page_Load here. The Load event fires later in the page
        /// lifecycle, so the handler is in place before it runs.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
