/*
 * Shows one workflow activity instance's properties and lets a user replace one of its performers.
 * Page_Load reads the instance named by the itemId request value, fills the read-only text boxes
 * and builds the performer list through LoadPerson. It also sets the Reassign and Terminate flags
 * from the user type and whether the current employee is among the open performers. Clicking
 * lbtnPerson runs HandleData inside RunInTransaction; it assigns the employee in hdEmpId, notifies
 * and retires the selected old performer, and reloads the list. Results go back to the browser as
 * script written into ltScript.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using AssignmentStatus = Kingdee.Erp.Base.Workflow.Enactment.AssignmentStatus;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// WfActInsControl 的摘要说明。
    /// </summary>
    public class WfActInsControl : Kingdee.HR.Base.KDBasePage 
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDToolBar KDToolBar;
        protected Label lblActName;
        protected Label lblCreateTime;
        protected Label lblCurrentState;
        protected Label lblCompleteTime;
        protected Label lblImplementationPerson;
        protected Label lblActType;
        protected Literal ltScript;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtActName;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtActType;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCurrentState;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCreateTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCompleteTime;
        protected Label lblChangeParticipant;
        protected HtmlInputCheckBox ckbChangeParticipant;
        protected TextBox txtPart;
        protected HtmlInputHidden hdEmpId;
        protected HtmlInputHidden hdPersonSelectedIndex;
        protected ListBox lbPerson;
        protected LinkButton lbtnPerson;

        protected string actInsId;
        protected string actName;
        protected string actType;
        protected string actInsState;
        protected string procInsState;
        protected string actInsStateName;
        /// <summary>
        /// Semicolon-joined names of the performers whose work items are still open, rebuilt by
        /// LoadPerson.
        /// </summary>
        protected string actImplementationPerson = "";
        /// <summary>
        /// Semicolon-joined resource ids, in the same order as actImplementationPerson.
        /// </summary>
        protected string actImplementationPersonId = "";
        protected string actInsCreateTime;
        protected string actCompleteTime;
        protected string changeOk;
        protected string changeFailed;
        protected string errNewParticipantEmpty;
        protected string sMsgTitle;
        /// <summary>
        /// Kept as "0" or "1" strings; only Page_Load sets them, and only to "1".
        /// </summary>
        protected string Reassign = "0";
        protected string Terminate = "0";
        protected bool managementRight = true;
        protected string KDToolBarItemText;
        protected string WindowTitle;
        protected WfClientManager clientManager = new WfClientManager();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 装载资源文件的内容到当前页面
            PrepareResources(typeof(WfActInsControl), true);
            // One resource string holding several pipe-separated toolbar captions.
            KDToolBarItemText = HRResource.GetResource("重新指定执行人|激活|终止|关闭", "009001024731");
            InitializeMultiLanResource(); 
            // Falls back to an empty id when itemId is absent from the request.
            actInsId = this.Request["itemId"] == null ? "" : this.Request["itemId"].ToString();
            ActivityInstance actInstance = clientManager.Client.GetActivityInstance(actInsId);
            actName = actInstance.ActivityDefinitionName;
            actInsState = actInstance.State;
            procInsState = actInstance.ProcessInstance.State;
            actInsStateName = actInstance.StateName;
            actInsCreateTime = actInstance.CreationTime.ToString();
            // The completion time is filled only for the "closed.completed" state; in every other
            // state actCompleteTime stays null, so txtCompleteTime is left blank.
            if (actInsState == "closed.completed")
            {
                actCompleteTime = actInstance.LastStateTime.ToString();
            }
            actType = actInstance.Definition.Type.ToLower();
            //加入执行人列表
            LoadPerson(actInstance);

            // Any state containing "closed" skips this block, so both flags stay "0".
            if (actInsState.IndexOf("closed") == -1)
            {
                // 管理入口(managerproc)的全部权限也只给系统管理员，其他用户按执行人判断
                if (this.Request["managerproc"] == null || WebUtils.CurrentUser.UserType != UserTypeEnum.System_Administrator)
                {
                    if (WebUtils.CurrentUser.UserType == UserTypeEnum.System_Administrator)
                    {
                        Reassign = "1";
                        Terminate = "1";
                    }
                    else if (actImplementationPersonId.IndexOf(WebUtils.CurrentEmployee.ID.ToString()) > -1)
                    {
                        Reassign = "1";
                    }
                }
                else
                {
                    Reassign = "1";
                    Terminate = "1";
                }
            }

            this.txtActName.Text = actName;
            this.txtActType.Text = actType;
            this.txtCurrentState.Text = actInsStateName;
            this.txtCreateTime.Text = actInsCreateTime;
            this.txtCompleteTime.Text = actCompleteTime;
        }

        /// <summary>
        /// Each call first resets the list and both joined strings, so the call at the end of
        /// HandleData does not append to the results of Page_Load.
        /// </summary>
        private void LoadPerson(ActivityInstance actInstance)
        {
            this.lbPerson.Items.Clear();
            actImplementationPerson = "";
            actImplementationPersonId = "";
            if (actInstance.WorkItems.Length > 0)
            {
                for (int i = 0; i < actInstance.WorkItems.Length; i++)
                {
                    WorkItem workItem = actInstance.WorkItems[i];
                    // Work items in these four statuses are no longer active and are left out of
                    // both the strings and the list.
                    if (workItem.Status == "Canceled" || workItem.Status == "Completed" || workItem.Status == "Rejected" || workItem.Status == "Delegated")
                        continue;

                    // A null name becomes "" in the joined string, but the ListItem below receives
                    // the raw ResourceName.
                    string personName = (workItem.ResourceName == null) ? "" : workItem.ResourceName;
                    // For two open items A (id1) and B (id2), the strings become "A;B" and
                    // "id1;id2".
                    if (i == 0)
                    {
                        actImplementationPerson = personName;
                        actImplementationPersonId = workItem.ResourceId;
                    }
                    else
                    {
                        actImplementationPerson = actImplementationPerson + ";" + personName;
                        actImplementationPersonId = actImplementationPersonId + ";" + workItem.ResourceId;
                    }
                    lbPerson.Items.Add(new ListItem(workItem.ResourceName, workItem.ResourceId));
                }
            }
            if (this.lbPerson.Items.Count > 0)
            {
                // The first open performer is preselected.
                this.lbPerson.SelectedIndex = 0;
            }
        }

        private void InitializeMultiLanResource()
        {
            changeOk = HRResource.GetResource("执行成功！", "009001024727");
            changeFailed = HRResource.GetResource("执行失败！", "009001024728");
            errNewParticipantEmpty = HRResource.GetResource("请设置新的执行人！", "009001024730");
            WindowTitle = HRResource.GetResource("活动属性", "009001024732");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
        /// before those events are raised.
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
            this.lbtnPerson.Click += new EventHandler(this.lbtnPerson_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.lblActName.Text = HRResource.GetResource("活动名：", "009001024721");
            this.lblCreateTime.Text = HRResource.GetResource("创建时间：", "009001024722");
            this.lblCurrentState.Text = HRResource.GetResource("当前状态：", "009001024723");
            this.lblCompleteTime.Text = HRResource.GetResource("完成时间：", "009001024724");
            this.lblImplementationPerson.Text = HRResource.GetResource("执行人：", "009001024725");
            this.lblActType.Text = HRResource.GetResource("活动类型：", "009001024726");

            this.lblChangeParticipant.Text = HRResource.GetResource("重设执行人", "009001024729");
        }
        #endregion

        private void lbtnPerson_Click(object sender, System.EventArgs e)
        {
            // Page_Load rebuilds lbPerson on postbacks too, before this handler runs. HandleData
            // therefore reads the chosen row from hdPersonSelectedIndex. The script here
            // re-enables toolbar item 0.
            if (this.lbPerson.Items.Count > 0 && this.lbPerson.SelectedIndex < 0)
            {
                this.ltScript.Text = "alert('" + HRResource.GetResource("请先选择要被代理的活动执行人！", "009001024734") + "');KDToolBar.Disabled(0,false);";
                return;
            }
            try
            {
                // HandleData runs through the delegate inside RunInTransaction. Any exception from
                // it, including a bad index or id, surfaces here as an escaped alert.
                RunInTransaction tran = new RunInTransaction();
                RunInTransactionDelegate runInTran = new RunInTransactionDelegate(HandleData);
                tran.Run(runInTran);

            }
            catch (Exception exp)
            {
                this.ltScript.Text = "alert('" + EscapeString(exp.Message) + "');";
            }
        }

        private void HandleData()
        {
            // Fetches the instance again from the raw itemId rather than reusing the object loaded
            // in Page_Load.
            ActivityInstance actInstance = clientManager.Client.GetActivityInstance(this.Request["itemId"]);
            actInstance.Assign(hdEmpId.Value); //加入执行人
            string userName=WebUtils.CurrentUser.Name;
            // Administrators are named as the role plus their user name and get only toolbar item
            // 1 disabled. Other users are named by employee name and get items 0 to 2 disabled.
            // Both scripts set retValue to 1.
            if (WebUtils.CurrentUser.UserType == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserTypeEnum.System_Administrator)
            {
                userName = HRResource.GetResource("系统管理员", "009001024735") + "-" + WebUtils.CurrentUser.Name;
                this.ltScript.Text = "alert('" + HRResource.GetResource("重新指定执行人成功！", "009001024739") + "');KDToolBar.Disabled(1,true);retValue = 1;";
            }
            else
            {
                userName = WebUtils.CurrentEmployee.Name;
                this.ltScript.Text = "alert('" + HRResource.GetResource("重新指定执行人成功！", "009001024739") + "');KDToolBar.Disabled(0,true);KDToolBar.Disabled(1,true);KDToolBar.Disabled(2,true);retValue = 1;";
            }
            string msgContent = HRResource.GetResource("您的工作流任务：【", "009001024736") + actInstance.Name + HRResource.GetResource("】被{0}代理，这个操作由{1}完成。原来工作流分配给您的任务已被系统删除！", "009001024737");
            // An empty hidden field selects row 0; non-numeric text makes int.Parse throw.
            int selIndex = this.hdPersonSelectedIndex.Value == "" ? 0 : int.Parse(this.hdPersonSelectedIndex.Value);
            for (int i = 0; i < this.lbPerson.Items.Count; i++)
            {
                // Only the row at selIndex is processed; an index beyond the list matches no row.
                if (selIndex == i)
                {
                    string memberId = this.lbPerson.Items[selIndex].Value;
                    // Looks up the old performer's assignment by activity id and member id. The
                    // member id must parse as a Guid for the Employee lookup below.
                    WfAssignment _assn = WfAssignmentManager.GetWfAssignment(actInstance.Id, memberId);
                    Employee emp = new Employee(new Guid(memberId));
                    // Drops the message tied to that assignment id for the old performer's user.
                    Message.MessageDrop(emp.userID.ToString(), _assn.Id);
                    // The old performer is not notified when they are the user performing the
                    // reassignment.
                    if (emp.userID != WebUtils.CurrentUser.ID)
                    {
                        Message.SendMessageForSingle(emp.userID, new Guid(ConnectionInfo.UserID), HRResource.GetResource("工作流消息", "009001024738"), string.Format(msgContent, this.txtPart.Text, userName));
                    }
                    _assn.Status = AssignmentStatus.Reassigned;
                }
            }
            // Rebuilds the list and strings from the instance fetched after the assignment.
            LoadPerson(actInstance);
        }
    }
}
