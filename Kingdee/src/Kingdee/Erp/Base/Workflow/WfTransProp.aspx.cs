/*
 * Server side of the property dialog for a workflow connecting arc, which has a name, a remark and
 * a grid of conditions. The constructor subscribes Page_Init, which runs InitializeComponent to
 * hook Page_Load and localize the two labels. On every request, Page_Load binds the add and delete
 * icons to client-side functions and reads itemid. Only on the first load does it localize the
 * buttons, the message title and the error texts, then call BoundData for the tab captions and the
 * grid columns. The protected string fields are not set on postbacks, so they keep their defaults.
 */
using System;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.WfAdapter;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfTransProp 的摘要说明。
	/// </summary>
    public class WfTransProp : KDBasePage
    {
        /// <summary>
        /// Set to the localized dialog title in BoundData, so it stays empty on postbacks.
        /// </summary>
        protected string sPageTitle = "";

        protected System.Web.UI.WebControls.TextBox Textbox1;
        protected System.Web.UI.WebControls.TextBox Textbox2;
        protected System.Web.UI.WebControls.TextBox Textbox3;
        protected System.Web.UI.WebControls.TextBox Textbox4;

        protected System.Web.UI.WebControls.DropDownList listVarType;
        protected System.Web.UI.WebControls.DropDownList listLeftBracket;
        protected System.Web.UI.WebControls.DropDownList listRightBracket;
        protected System.Web.UI.WebControls.DropDownList listCompareOp;
        protected System.Web.UI.WebControls.DropDownList listCombineOp;

        protected ERP.Web.UI.WebControls.KDErpButton btCancel;

        protected System.Web.UI.WebControls.Label lblLabel;
        protected System.Web.UI.WebControls.Label lblComment;
        protected ERP.Web.UI.WebControls.KDErpButton btScriptTransCond;
        protected ERP.Web.UI.WebControls.KDTextBox txtLabel;
        protected ERP.Web.UI.WebControls.KDTextBox txtComment;
        protected ERP.Web.UI.WebControls.KDXGrid XGridCondition;
        protected ERP.Web.UI.WebControls.KDTabStrip tsHoriz;
        protected ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        /// <summary>
        /// The add and delete icons have no server handler here; Page_Load binds them to client
        /// script calls.
        /// </summary>
        protected ERP.Web.UI.WebControls.KDIcon KDIconAddCondition;
        protected ERP.Web.UI.WebControls.KDIcon KDIconDeleteCondition;
        
        protected string sAction;
        protected string strAddColumn;
        protected string strDelColumn;
        /// <summary>
        /// Holds the two localized tab captions, basic first and condition second.
        /// </summary>
        protected string[] strTab;
        /// <summary>
        /// Holds the same option list as the logic column's Param, with an empty choice, AND and OR
        /// separated by "|,".
        /// </summary>
        protected string strLogic;
        /// <summary>
        /// These five fields hold the error texts for badly formed condition grids: a value that is
        /// not a number, a missing logic operator, a logic operator on the last row, unequal
        /// bracket counts and a missing variable. They are filled only on the first load.
        /// </summary>
        protected string strConditionErr0;
        protected string strConditionErr1;
        protected string strConditionErr2;
        
        protected ERP.Web.UI.WebControls.KDErpButton btOK;
        protected Microsoft.Web.UI.WebControls.MultiPage mpHoriz;
        protected string strConditionErr3;
        protected string strConditionErr4;
        /// <summary>
        /// On the first load this is never null. On postbacks it is the raw itemid parameter, so it
        /// can be null.
        /// </summary>
        public string sItemId = "";
        protected System.Web.UI.WebControls.Panel Panel1;

        #region Web Form Designer generated code
        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lblLabel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("名称:", "009001024741");
            this.lblComment.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("备注:", "009001024751");
        }
        #endregion

        public WfTransProp()
        {
            // Hooking Init in the constructor makes InitializeComponent run before Load, and
            // InitializeComponent is what attaches Page_Load.
            this.Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitializeInterface(); //初始化接口
            // Read on every request. The first-load branch replaces a missing value with an empty
            // string.
            sItemId = Request["itemid"];
            // Localization and grid setup happen only on the first load of the dialog.
            if (!IsPostBack)
            {
                PrepareResources(typeof(WfTransProp), true);

                // 操作错误的提示信息
                _sMsgTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连接弧属性", "009001025294");
                // Message shown when a condition variable's type does not match the type of the
                // compared value.
                ErrorConditionVariableDataType = Kingdee.ERP.HRMS.Common.HRResource.GetResource("条件变量类型与比较值类型不一致，请重新输入！", "009001025297");
                btOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009001024343");
                btCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009001024344");

                btScriptTransCond.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级", "009001024930");

                sItemId = Request["itemid"] == null ? "" : Request["itemid"];
                strLogic = Kingdee.ERP.HRMS.Common.HRResource.GetResource("|,AND|,OR", "009001024866");
                strConditionErr0 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("条件表达式必须输入数值,请重新输入!", "009001024867");
                strConditionErr1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("条件表达式缺少逻辑符号,请重新输入!", "009001024868");
                strConditionErr2 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("条件表达式的最末行不能有逻辑符号,请重新输入!", "009001024869");
                strConditionErr3 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("条件表达式中的左右括号数应该相同,请重新输入!", "009001024870");
                strConditionErr4 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("条件表达式缺少变量,请重新输入!", "009001024871");

                BoundData();
            }
        }

        /// <summary>
        /// 绑定设计器的页面事件
        /// </summary>
        private void InitializeInterface()
        {
            KDIconAddCondition.ClientEvent = "addTransCondRow()";
            KDIconDeleteCondition.ClientEvent = "removeTransCondRow()";
        }

        private void BoundData()
        {
            sPageTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连接弧属性", "009001025294");
            strAddColumn = Kingdee.ERP.HRMS.Common.HRResource.GetResource("插入行", "009001024770");
            strDelColumn = Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除行", "009001024771");

            // The array must hold both entries before the tab captions below use it.
            strTab = new string[2];
            strTab[0] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("基本", "009001025295");
            strTab[1] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("条件", "009001025296");
            // The tab strip must have at least four items. Only items 1 and 3 get captions: basic
            // and condition.
            this.tsHoriz.Items[1].Text = strTab[0];
            this.tsHoriz.Items[3].Text = strTab[1];
            // Header 0 of the condition grid needs six columns, in this order: left bracket,
            // variable, comparator, value, right bracket, logic.
            this.XGridCondition.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("左", "009001024858");
            this.XGridCondition.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("变量", "009001024859");
            this.XGridCondition.Headers[0].Columns[2].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("比较符", "009001024860");
            this.XGridCondition.Headers[0].Columns[3].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("值", "009001024861");
            this.XGridCondition.Headers[0].Columns[4].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("右", "009001024862");
            this.XGridCondition.Headers[0].Columns[5].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("逻辑", "009001024863");
            // Options are separated by "|,". The first one is empty for no bracket, followed by
            // one to four opening brackets; the right bracket column below mirrors this.
            this.XGridCondition.Headers[0].Columns[0].Param = Kingdee.ERP.HRMS.Common.HRResource.GetResource("|,(|,((|,(((|,((((", "009001024864");
            // "$" splits display texts from operators in the same order, so the second display
            // entry (大于) goes with ">" and the last (不等于) with "!=".
            this.XGridCondition.Headers[0].Columns[2].Param = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于|,大于|,小于|,大于等于|,小于等于|,不等于$,==|,>|,<|,>=|,<=|,!=", "009001025301");
            this.XGridCondition.Headers[0].Columns[4].Param = Kingdee.ERP.HRMS.Common.HRResource.GetResource("|,)|,))|,)))|,))))", "009001024865");
            this.XGridCondition.Headers[0].Columns[5].Param = Kingdee.ERP.HRMS.Common.HRResource.GetResource("|,AND|,OR", "009001024866");
        }
        /// <summary>
        /// Set on the first load to the same localized title as sPageTitle, for use as the heading
        /// of error messages.
        /// </summary>
        protected string _sMsgTitle;
        protected string ErrorConditionVariableDataType;
	}
}
