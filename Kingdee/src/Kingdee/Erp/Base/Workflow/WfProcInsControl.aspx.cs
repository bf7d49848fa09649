/*
 * Shows the properties of one workflow process instance and works out whether the current user may
 * terminate it. On the first, non-postback load, Page_Load reads the instance id from the itemId
 * request value and fetches the instance through clientManager. It copies the instance's name,
 * initiator, state and times into protected string fields and then into the text boxes. It also
 * sets Terminate to "1" when the instance is still open and the user is an administrator.
 * Localized captions come from HRResource both in InitializeComponent and in
 * InitializeMultiLanResource.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Util.Caching;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.Client;

#endregion

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 文件名：WfProcInsControl.aspx.cs
    /// 文件功能描述：审核流程管理
    /// </summary>
    public class WfProcInsControl : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                PrepareResources(typeof(WfProcInsControl), true);
                InitializeMultiLanResource();
                // A missing itemId becomes an empty string, which is still passed to
                // GetProcessInstance.
                _procInsId = Request["itemId"] == null ? "" : Request["itemId"].ToString();
                ProcessInstance p = this.clientManager.Client.GetProcessInstance(_procInsId);
                this._procName = p.ProcessDefinitionName;
                this._initiatorName = p.InitiatorName;
                this._currentState = p.State;
                this._currentStateName = p.StateName;
                this._createTime = p.CreationTime.ToString();
                // Only the exact state "closed.completed" fills the completion time; any other
                // state leaves _completeTime null, so the completion box gets null text.
                if (this._currentState == "closed.completed")
                {
                    this._completeTime = p.CompletedTime.ToString();
                }
                // Any state containing "closed", such as "closed.completed", skips this block, so
                // Terminate keeps its default "0".
                if (this._currentState.IndexOf("closed") == -1)
                {
                    //终止掉的流程不用再终止一次,避免更多内存操作

                    // 管理入口(managerproc)也只许管理员终止
                    if (Request["managerproc"] == null || WebUtils.CurrentUser.UserType != Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserTypeEnum.ADMiniStrator)
                    {

                        // Both branches grant termination only to administrators, so the result is
                        // the same with or without managerproc. For example, an administrator
                        // without managerproc reaches this line and gets "1", while a
                        // non-administrator with managerproc also reaches it and stays at "0".
                        if (WebUtils.CurrentUser.UserType == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserTypeEnum.ADMiniStrator)
                        {
                            Terminate = "1";
                        }

                    }
                    else
                        Terminate = "1";

                }
                // The boxes and the private fields are only filled on the first load; on postbacks
                // these fields keep their defaults.
                txtProcName.Text = _procName;
                txtCurrentState.Text = _currentStateName;
                txtCreateTime.Text = _createTime;
                txtCompleteTime.Text = _completeTime;
                txtInitiatorName.Text = _initiatorName;
            }
        }

        private void InitializeMultiLanResource()
        {
            // The caption holds two pipe-separated texts, terminate and exit, under a single
            // resource key.
            KDToolBarItemText = HRResource.GetResource("终止|退出", "009001025102");
            _changeOk = HRResource.GetResource("执行成功！", "009001024727");
            _changeFailed = HRResource.GetResource("执行失败！", "009001024728");
            WindowTitle = HRResource.GetResource("流程属性", "009001025043");
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Running InitializeComponent first attaches Page_Load before the Load event can fire.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

            this.lblProcName.Text = HRResource.GetResource("流程名:", "009001025097");
            this.lblCurrentState.Text = HRResource.GetResource("当前状态:", "009001025100");
            this.lblCreatetime.Text = HRResource.GetResource("创建时间:", "009001025098");
            this.lblCompleteTime.Text = HRResource.GetResource("完成时间:", "009001025099");
            this.lblInitiatorName.Text = HRResource.GetResource("发起人:", "009001025166");

        }
        #endregion

        protected System.Web.UI.WebControls.Label lblProcName;
        protected System.Web.UI.WebControls.Label lblCurrentState;
        protected System.Web.UI.WebControls.Label lblCreatetime;
        protected System.Web.UI.WebControls.Label lblCompleteTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtProcName;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCreateTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCompleteTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCurrentState;
        protected System.Web.UI.WebControls.Label lblInitiatorName;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtInitiatorName;
        protected Kingdee.ERP.Web.UI.WebControls.KDToolBar KDToolBar;

        protected string authority = "Management";
        /// <summary>
        /// This is a string flag rather than a bool: "0" means the instance cannot be terminated
        /// and "1" means it can.
        /// </summary>
        protected string Terminate = "0";//0 不能终止 1能终止
        protected string _procInsId;
        protected string _procName;
        protected string _currentState;
        protected string _currentStateName;
        protected string _createTime;
        protected string _completeTime;
        protected string _initiatorName;
        /// <summary>
        /// A new client manager is created for every page instance, and Page_Load uses it to load
        /// the process instance.
        /// </summary>
        protected WfClientManager clientManager = new WfClientManager();
        protected string _changeOk;
        protected string _changeFailed;
        protected string _sMsgTitle;
        protected string WindowTitle;
        protected string KDToolBarItemText;
    }
}
