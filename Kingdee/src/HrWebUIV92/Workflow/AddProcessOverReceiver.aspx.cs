/*
 * Lets a user add a copy receiver to a workflow process: a position, an employee or a node,
 * together with the approval outcome that triggers it. On the first request Page_Load localises
 * the drop-down labels and keeps the process id in a hidden field. Client-side code fills the
 * receiver details into other hidden fields, which lb_create_click validates, maps to
 * ReceiverTypes and Conditions values, and passes to ProcessOverReceiver.CreateRecord. The result
 * goes back to the browser as script text in the message literal, which either closes the window
 * or leaves it open for another entry.
 */
using System;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Workflow
{
    public class AddProcessOverReceiver : KDBasePage
    {
        #region 参数
        protected KDErpButton ImgButton_confirm;
        protected KDErpButton btn_cancel_1;
        protected TextBox tx_Name;
        protected DropDownList droplist_Condition;
        protected DropDownList droplist_Class;
        protected HtmlInputCheckBox cb_continue;
        protected HtmlInputCheckBox cb_isCanViewBill;
        protected HtmlInputHidden inp_ProcessID;
        protected HtmlInputHidden obj_name;
        protected HtmlInputHidden obj_receiverID;
        protected HtmlInputHidden obj_receiverType;
        protected HtmlInputHidden obj_condition;
        protected Literal message;
        protected HtmlInputHidden has_change;
        protected LinkButton lb_create;

        /// <summary>
        /// Holds the user's range code in view state so it survives postbacks; reads as an empty
        /// string until it is set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        #endregion

        #region 事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(AddProcessOverReceiver),true);
            // Cleared on every request and set again only by lb_create_click, which runs after
            // Page_Load, so a success script is sent once and not repeated on the next postback.
            message.Text = "";

            // The client-side handler is attached on every request, whether or not it is a
            // postback.
            this.droplist_Class.Attributes.Add("onchange", "dropList_class_onchanged();");

            // Labels are replaced by position, and only on the first request. The markup must
            // therefore declare at least three items in each list, in the order position,
            // employee, node and all, approved, not approved.
            if (!IsPostBack)
            {
                //==========资源处理
                this.droplist_Class.Items[0].Text = HRResource.GetResource("职位", "009001024318");
                this.droplist_Class.Items[1].Text = HRResource.GetResource("员工", "009001024319");
                this.droplist_Class.Items[2].Text = HRResource.GetResource("节点", "009001024320");
                this.droplist_Condition.Items[0].Text = HRResource.GetResource("全部", "009001024323");
                this.droplist_Condition.Items[1].Text = HRResource.GetResource("审批通过", "009001024324");
                this.droplist_Condition.Items[2].Text = HRResource.GetResource("审批不通过", "009001024325");
                //==========//

                string strUser = WebUtils.GetCurrentUserName();

                // Looked up once, for the signed-in user, and kept in RangesCode.
                this.RangesCode = SysManager.GetRangeCode(strUser);

                // The hidden field carries the process id through every postback, so
                // lb_create_click reads it from here rather than from the query string.
                this.inp_ProcessID.Value = Request.QueryString["ProcessID"];
            }
        }

        /// <summary>
        /// 创建记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lb_create_click(object sender, System.EventArgs e)
        {
            bool bObjName = false;
            // Both tests use the non-short-circuit | operator, so every field is checked. A record
            // is created only when all four hidden values are non-null and non-empty; otherwise
            // the click does nothing and shows no message.
            bObjName = (this.obj_name.Value == null) | (this.obj_receiverID.Value == null) | (this.obj_receiverType.Value == null) | (this.obj_condition.Value == null);

            bool bValue = false;
            bValue = (this.obj_name.Value == "") | (this.obj_receiverID.Value == "") | (this.obj_receiverType.Value == "") | (this.obj_condition.Value == "");

            if ((!bObjName) & (!bValue))
            {

                // A missing process id likewise ends the click without any message.
                if (((this.inp_ProcessID.Value != null) & (this.inp_ProcessID.Value != "")))
                {
                    // new Guid throws FormatException if the process id or the receiver id is not
                    // a GUID.
                    Guid processId = new Guid(this.inp_ProcessID.Value);
                    Guid receiverID = new Guid(this.obj_receiverID.Value);
                    ReceiverTypes receiverType;
                    // Trimmed values are matched case-sensitively. Anything else, such as
                    // 'Employee', becomes ReceiverTypes.None and is still passed to CreateRecord.
                    switch (this.obj_receiverType.Value.Trim())
                    {
                        case "employee":
                            receiverType = ReceiverTypes.Employee;
                            break;
                        case "position":
                            receiverType = ReceiverTypes.Position;
                            break;
                        case "node":
                            receiverType = ReceiverTypes.Node;
                            break;
                        default:
                            receiverType = ReceiverTypes.None;
                            break;
                    }

                    Conditions condition;
                    // The same rule applies here: for example, 'agree' in lower case becomes
                    // Conditions.None.
                    switch (this.obj_condition.Value.Trim())
                    {
                        case "All":
                            condition = Conditions.All;
                            break;
                        case "Agree":
                            condition = Conditions.Agree;
                            break;
                        case "NotAgree":
                            condition = Conditions.NotAgree;
                            break;
                        default:
                            condition = Conditions.None;
                            break;
                    }
                    // The view-bill checkbox is passed to CreateRecord as 1 when checked and 0
                    // otherwise.
                    int viewBill = 0;
                    if (cb_isCanViewBill.Checked)
                    {
                        viewBill = 1;
                    }

                    ProcessOverReceiver.CreateRecord(processId, receiverID, receiverType, condition, viewBill);
                    this.tx_Name.Text = "";
                    // Records in a hidden field that at least one receiver was added while this
                    // dialog was open.
                    this.has_change.Value = "true";
                    // Without 'continue' the script closes the window after the alert. With it,
                    // the dialog stays open for another entry, with tx_Name already cleared.
                    if (!cb_continue.Checked)
                    {
                        message.Text = "alert('" + HRResource.GetResource(" 添加抄送者成功! ", "009001024328") + "');window.close();";
                    }
                    else
                    {
                        message.Text = "alert('" + HRResource.GetResource(" 添加抄送者成功! ", "009001024328") + "');";
                    }
                }
            }
        }
        #endregion

        #region 系统生成

        /// <summary>
        /// InitializeComponent wires the click and load handlers and sets the button captions from
        /// resources, before base.OnInit runs.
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_create.Click += new System.EventHandler(this.lb_create_click);
            this.Load += new System.EventHandler(this.Page_Load);
            //
            //资源处理
            //
            ImgButton_confirm.Text = HRResource.GetResource("确定", "009001024329"); //确定
            btn_cancel_1.Text = HRResource.GetResource("取消", "009001024330"); //取消
        }
        #endregion
    }
}
