/*
 * Runs a workflow form page around the MyForm form builder. On first load, InitPage reads query
 * parameters to choose the process, position, permission, mode and form, and binds either an
 * existing process instance or a new start through a service. On postback, Page_Load switches on
 * __EVENTTARGET to save, agree/start, restart, terminate, refresh, or finish or cancel a step the
 * client opened to choose a participant or activity. Agree, restart and terminate run their
 * delegates inside RunInTransaction, behind a per-session flag that turns away a second submit
 * while one is running. When the process's first tool activity asks the user to choose, the page
 * keeps ObjectName, AssignmentId and ProcessInstId in ViewState and emits a client script. The
 * later commit or cancel postback reads those values back. All feedback reaches the browser as
 * JavaScript, through MyForm.JavaScriptProg or registered startup scripts.
 */
using System;
using System.Web;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using System.Resources;
using Kingdee.ERP.HRMS.Form;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using ProcessInstance = Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance;
using ProcessInstanceFactory = Kingdee.ERP.HRMS.Base.Workflow.ProcessInstanceFactory;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

namespace HRWebUI.FormManage
{
    public partial class FormDisplay : Kingdee.HR.Base.KDPoxyPage
    {
        /// <summary>
        /// Static, so one value is shared by every request in the application, not per user. It is
        /// set while a transaction delegate runs and reset in finally. The per-session
        /// duplicate-submit guard is SubmitingKey, not this field.
        /// </summary>
        public static bool IsSubmiting;
        public static bool IsDealing;
        #region 属性

        /// <summary>
        /// Kept in ViewState so the table id chosen in the postback that opens the choice dialog is
        /// still there on the later commit or cancel postback. It reads back as an empty string,
        /// never null, when unset.
        /// </summary>
        private string ObjectName
        {
            get
            {
                if (ViewState["ObjectName"] != null)
                    return ViewState["ObjectName"].ToString();
                else
                    return string.Empty;
            }
            set
            {
                ViewState["ObjectName"] = value;
            }
        }

        /// <summary>
        /// Separate from the differently cased AssignmentID member the page also uses. The start
        /// paths fill this one from ProcessManage.StartProcess, and the restart paths copy
        /// AssignmentID into it. Commit handlers then read it back after the client round trip.
        /// </summary>
        private string AssignmentId
        {
            get
            {
                if (ViewState["AssignmentId"] != null)
                    return ViewState["AssignmentId"].ToString();
                else
                    return string.Empty;
            }
            set
            {
                ViewState["AssignmentId"] = value;
            }
        }

        /// <summary>
        /// Filled by the start and restart paths and read by DoSuccessReturn and the cancel
        /// handlers. Storing null leaves the entry absent, so the getter returns an empty string.
        /// </summary>
        private string ProcessInstId
        {
            get
            {
                if (ViewState["ProcessInstId"] != null)
                    return ViewState["ProcessInstId"].ToString();
                else
                    return string.Empty;
            }
            set
            {
                ViewState["ProcessInstId"] = value;
            }
        }

        #endregion
        /// <summary>
        /// A non-null id sends the grandparent frame to the process watch page, built from the
        /// request's ProcessID and this instance id. A null id shows a "task done" alert and then
        /// either reloads the grandparent page (portal login) or closes the window. An empty string
        /// counts as non-null, so it still redirects.
        /// </summary>
        private void DoSuccessReturn(string processInstId)
        {
            if (processInstId != null) //需要进行流程图的刷新
            {
                string script = "../Workflow/WfProcInsWatch.aspx?src=mysrv&sProcID=" + this.Request["ProcessID"]
                                + "&sProcInsID=" + processInstId;
                // A popup=true flag is added when the page was reached with emid, with
                // interviewid, or through the portal login.
                if (this.Request["emid"] != null || this.Request["interviewid"] != null || IsLoginFromPortal)
                {
                    script += "&popup=true";
                }
                Redirection(script, 2);
            }
            else //无刷新
            {
                String script;

                if (IsLoginFromPortal)
                {
                    script = "<script language=\"javascript\">alert('" + HRResource.GetResource("任务处理完毕！", "009001026022") + "');parent.parent.location.href=parent.parent.location.href;</script>";
                }
                else
                {
                    script = "<script language=\"javascript\">alert('" + HRResource.GetResource("任务处理完毕！", "009001026022") + "');close();</script>";
                }

                // A fresh Guid key makes each registration unique, so this script is never merged
                // with or dropped in favour of another startup script on the page.
                this.Page.RegisterStartupScript(Guid.NewGuid().ToString(), script);
            }
        }

        /// <summary>
        /// Braces doubled as {{ }} survive string.Format as literal JavaScript braces. {0} becomes
        /// the exception message and {1} becomes exception.Source, which forms a client variable
        /// naming the control "MyForm_&lt;Source&gt;". The script re-enables btnApprove three
        /// frames up if it exists. Assigning JavaScriptProg replaces any script set earlier in the
        /// same request.
        /// </summary>
        private void ShowWindow(ArgumentException exception)
        {
            string message = "alert(\"{0}\");"
                             + "if(parent!=undefined&&parent.parent!=undefined&&parent.parent.parent!=undefined&&parent.parent.parent.document.all(\"btnApprove\")!=undefined)"
                             + "{{parent.parent.parent.document.all(\"btnApprove\").Enabled = true;}} " +
                             "setAtt_status2('AgreeTo',false);";
            message += "var focusOn ='MyForm_{1}';";

            MyForm.JavaScriptProg = string.Format(message, exception.Message, exception.Source);
        }

        /// <summary>
        /// The message goes through EscapeString before it is placed inside the single-quoted
        /// alert. Like the other overloads, this overwrites MyForm.JavaScriptProg, so only the last
        /// ShowWindow or Redirection in a request reaches the client.
        /// </summary>
        private void ShowWindow(string message)
        {
            string resultScript = "alert('" + EscapeString(message) + "');";
            MyForm.JavaScriptProg = resultScript;
        }

        private void Redirection(string url)
        {
            Redirection(url, 1);
        }

        /// <summary>
        /// parentLevel 1 navigates the parent frame and 2 the grandparent. Any other value, for
        /// example 3, returns without setting a script, so nothing happens on the client.
        /// </summary>
        private void Redirection(string url, int parentLevel)
        {
            string script = "";
            if (parentLevel == 1)
                script = "parent.self.navigate(\"" + url + "\");";
            else if (parentLevel == 2)
                script = "parent.parent.self.navigate(\"" + url + "\");";
            else
                return;
            MyForm.JavaScriptProg = script;
        }

        /// <summary>
        /// Saves the form without advancing the workflow. Coming from the to-do list (msgid
        /// present), it overwrites the loaded instance's data. Otherwise it resolves the process
        /// employee from the form: the same employee overwrites the data, while a different one
        /// inserts a new instance and repoints MyForm at it. With no instance yet, it inserts one
        /// under ToBeCreatedID.
        /// </summary>
        private void SaveData(bool needResponseForSuccess)
        {
            try
            {
                ProcessInstance processInstance = MyForm.ProcessInstance;
                if (processInstance != null) //不是新建流程
                {
                    // Opened from the to-do list: the instance's employee is not re-resolved, and
                    // only the data is replaced.
                    if (Request["msgid"] != null) //从“我的待办”进入
                    {
                        processInstance.ProcessData = MyForm.Data;
                    }
                    else
                    {
                        // A missing ServiceID or ProcessID becomes Guid.Empty and is passed on to
                        // GetService and GetProcessEmpID unchanged.
                        Guid serviceId = Request["ServiceID"] != null ? new Guid(Request["ServiceID"]) : Guid.Empty;
                        Guid processId = Request["ProcessID"] != null ? new Guid(Request["ProcessID"]) : Guid.Empty;

                        Service service = ServiceFactory.Instance.GetService(serviceId);

                        // Required-field checking is turned off while MyForm.Data is read for
                        // GetProcessEmpID, so a partly filled draft can still be saved. Every
                        // return path and the ArgumentException handler turn it back on.
                        MyForm.IsNeedValidCheck = false;
                        Guid empId = service.BizInfoHandler.GetProcessEmpID(processId, MyForm.Data);
                        // Guid.Empty means the form names no process subject, so the save stops
                        // with a "please choose the process object" alert.
                        if(empId==Guid.Empty)
                        {
                            MyForm.IsNeedValidCheck = true;
                            ShowWindow(HRResource.GetResource("请选择流程对象！","009001026026"));
                            return;
                        }
                        if (processInstance.ProcessEmpID == empId)
                        {
                            processInstance.ProcessData = MyForm.Data;
                        }
                        else
                        {
                            // The employee on the form differs from the one on the loaded
                            // instance, so a new instance id is created instead of reassigning the
                            // old instance. MyForm.ProcessInstanceID then points to the new id.
                            Guid piId = Guid.NewGuid();
                            // The third argument is 0 on every save path here, while
                            // DoAgreeDelegate writes 1 for the same kind of call.
                            processInstance.InsertProcessInstance(piId, processId, 0, MyForm.Data.CopyToXmlString(), empId);
                            MyForm.ProcessInstanceID = piId;
                        }
                        MyForm.IsNeedValidCheck = true;
                    }
                }
                else //类似于启动流程
                {
                    Guid serviceId = Request["ServiceID"] != null ? new Guid(Request["ServiceID"]) : Guid.Empty;
                    Guid processId = Request["ProcessID"] != null ? new Guid(Request["ProcessID"]) : Guid.Empty;

                    Service service = ServiceFactory.Instance.GetService(serviceId);

                    MyForm.IsNeedValidCheck = false;
                    Guid empId = service.BizInfoHandler.GetProcessEmpID(processId,MyForm.Data);
                    if(empId==Guid.Empty)
                    {
                        MyForm.IsNeedValidCheck = true;
                        ShowWindow(HRResource.GetResource("请选择流程对象！","009001026026"));
                        return;
                    }
                    // ToBeCreatedID must be present. new Guid(null) throws ArgumentNullException,
                    // an ArgumentException, which the catch below turns into an alert.
                    Guid toBeCreatedID = new Guid(Request["ToBeCreatedID"]);

                    ProcessInstance pi = new ProcessInstance();
                    pi.InsertProcessInstance(toBeCreatedID, processId, 0, MyForm.Data.CopyToXmlString(), empId);
                    string vacationID = "";
                    // VacationID is checked first and wins when both session values exist.
                    // Whichever is found becomes the new instance's business-info id.
                    if (this.Session["VacationID"] != null)
                    {
                        vacationID = (string)this.Session["VacationID"];
                    }
                    else if (this.Session["TransferOutID"] != null)
                    {
                        vacationID = (string)this.Session["TransferOutID"];
                    }
                    if (vacationID.Length != 0)//连入休假申请与调出申请
                    {
                        pi.UpdateProcessInsBizInfoID(toBeCreatedID, new Guid(vacationID));
                    }
                    MyForm.ProcessInstanceID = toBeCreatedID;
                    MyForm.IsNeedValidCheck = true;
                }
                // "save" passes true and shows a "saved" alert. "saveInSilence" passes false and
                // calls QuickSubmit three frames up so the client can continue. Neither runs when
                // the save stopped early on a missing employee.
                if (needResponseForSuccess)
                {
                    ShowWindow(HRResource.GetResource("保存成功！","009001026023"));
                }
                else
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(FormDisplay), "QuickSave"
                        , "parent.parent.parent.QuickSubmit();", true);
                }

            }
            catch (ArgumentException aex)
            {
                MyForm.IsNeedValidCheck = true;
                ShowWindow(aex);
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(FormDisplay));
            if (!IsPostBack)
            {
                // Any WorkflowEmployeeID left in session is cleared on a fresh, non-postback load,
                // before InitPage sets up the form.
                if (System.Web.HttpContext.Current.Session["WorkflowEmployeeID"] != null)
                {
                    System.Web.HttpContext.Current.Session["WorkflowEmployeeID"] = null;
                }
                InitPage();
            }
            else
            {
                // The client raises these postbacks with literal target names, so a new action
                // needs a matching client name and case here. Unknown targets fall to default and
                // do nothing.
                string eventTarget = Request.Form["__EVENTTARGET"];
                switch (eventTarget)
                {
                    case "agreeTo":
                        DoAgreeToProcess();
                        break;
                    case "restart":
                        DoRestartProcess();
                        break;
                    case "terminate":
                        DoTerminateProcess();
                        break;
                    case "save":
                        SaveData(true);
                        break;
                    case "saveInSilence":
                        SaveData(false);
                        break;
                    case "refresh":
                        // Refresh rebinds the current form values without validation while the
                        // child controls are rebuilt. The data is shared through the session key
                        // only during ReCreateChildControls, and finally clears it even if the
                        // rebuild throws. The original validation flag is restored before the
                        // rebuild.
                        bool needValidCheck = MyForm.IsNeedValidCheck;
                        MyForm.IsNeedValidCheck = false;
                        MyForm.DataSource = MyForm.Data;
                        try
                        {
                            Session["workflow.refreshbill.value"] = MyForm.Data;
                            MyForm.RefreshBill = true;
                            MyForm.IsNeedValidCheck = needValidCheck;
                            //调用基类的CreateChildControls方法重新创建子控件
                            MyForm.ReCreateChildControls();
                        }
                        finally
                        {
                            Session["workflow.refreshbill.value"] = null;
                        }
                        break;
                    // This is the second half of a start whose first activity needed a user
                    // choice. StartProcessByChoose* already saved AssignmentId and ObjectName in
                    // ViewState, and this handler completes that assignment with the participant
                    // and activity the client picked.
                    case "startprocesscommit":
                        {

                            string processinstanceId = "";
                            // ToBeCreatedID, used when starting, takes precedence over
                            // ProcessInstanceId.
                            if (Request["ToBeCreatedID"] != null)
                            {
                                processinstanceId = Request["ToBeCreatedID"];
                            }
                            else
                            {
                                processinstanceId = Request["ProcessInstanceId"];
                            }

                            string participant;
                            string activity;
                            GetSelectedActivityInfo(out participant, out activity);

                            AssignmentManager.CompleteAssignment(this.AssignmentId, processinstanceId, this.ObjectName, participant, activity);

                            // ProcessInstId reads from ViewState and is never null, so this always
                            // takes the redirect-to-watch-page branch, not the alert.
                            DoSuccessReturn(this.ProcessInstId);
                        }
                        break;
                    // This is the second half of a restart that needed a choice. It sets
                    // AssignmentID and Operation the same way DoRestartDelegate did before it
                    // emitted the dialog. It then submits, marks the to-do message done and closes
                    // with an alert.
                    case "restartprocesscommit":
                        {
                            AssignmentID = Request["assignmentId"];
                            this.Operation = "Edit";
                            string participant;
                            string activity;
                            GetSelectedActivityInfo(out participant, out activity);
                            string bizObjId;
                            // BizObjId takes precedence, and ProcessInstanceId is the fallback.
                            // DoRestartDelegate picks the same way when it builds toBeCreatedID.
                            if (Request["BizObjId"] != null)
                            {
                                bizObjId = Request["BizObjId"];
                            }
                            else
                            {
                                bizObjId = Request["ProcessInstanceId"];
                            }
                            this.SubmitAssignment(bizObjId, this.ObjectName, "", participant, activity);

                            CompleteTask(Request["msgid"]);
                            DoSuccessReturn(null);
                        }
                        break;
                    // Cancelling a start that was already created on the server by
                    // StartProcessByChoose*. The same instance id is passed as both of the first
                    // two arguments.
                    case "cancelstartprocess":
                        {
                            string processinstanceId = "";
                            if (Request["ToBeCreatedID"] != null)
                            {
                                processinstanceId = Request["ToBeCreatedID"];
                            }
                            else
                            {
                                processinstanceId = Request["ProcessInstanceId"];
                            }

                            ProcessManage manage = new ProcessManage();
                            manage.CancelStartProcess(processinstanceId, processinstanceId, ObjectName, ProcessInstId);
                        }
                        break;
                    // Cancelling a restart whose dialog was opened. It uses the same
                    // BizObjId-or-ProcessInstanceId choice as the commit.
                    case "cancelrestartprocess":
                        {
                            string bizObjId;
                            if (Request["BizObjId"] != null)
                            {
                                bizObjId = Request["BizObjId"];
                            }
                            else
                            {
                                bizObjId = Request["ProcessInstanceId"];
                            }
                            ProcessManage manage = new ProcessManage();
                            manage.CancelReStartProcess(bizObjId, ObjectName, this.ProcessInstId);
                        }
                        break;
                    default:
                        break;
                }



            }
        }

        /// <summary>
        /// This session key acts as a per-user "submit in progress" flag. Its presence, not its
        /// value, is what TryBeginSubmit tests.
        /// </summary>
        private const string SubmitingKey = "FormDisplay.IsSubmiting";

        /// <summary>
        /// The test and the set happen under Session.SyncRoot, so when two requests from the same
        /// session race, only one gets true. The caller must call EndSubmit in finally, or every
        /// later submit in that session is refused.
        /// </summary>
        private bool TryBeginSubmit()
        {
            lock (Session.SyncRoot)
            {
                if (Session[SubmitingKey] != null)
                    return false;
                Session[SubmitingKey] = true;
                return true;
            }
        }

        /// <summary>
        /// Removing the key lets the next submit through. The three Do*Process methods call it in
        /// finally, so it runs after success, failure or an early return inside the delegate.
        /// </summary>
        private void EndSubmit()
        {
            Session.Remove(SubmitingKey);
        }

        /// <summary>
        /// An "agree" on a new or reopened form runs DoAgreeDelegate inside RunInTransaction.
        /// Validation failures inside the delegate are thrown as exceptions whose message is the
        /// user text, and the catch shows it as an alert. A concurrent submit in the same session
        /// gets a "system busy" alert instead.
        /// </summary>
        private void DoAgreeToProcess()
        {
            if (!TryBeginSubmit())//防止重复提交
            {
                ShowWindow(HRResource.GetResource("系统正忙，请稍候再试！", "009001026016"));
                return;
            }

            try
            {
                IsSubmiting = true;
                RunInTransaction iTran = new RunInTransaction();
                RunInTransactionDelegate method = new RunInTransactionDelegate(this.DoAgreeDelegate);
                iTran.Run(method);
            }
            catch (Exception ex)
            {
                IsSubmiting = false;
                ShowWindow(ex.Message);
            }
            finally
            {
                IsSubmiting = false;
                EndSubmit();
            }
        }

        /// <summary>
        /// Same guard-transaction-alert pattern as DoAgreeToProcess, but it runs DoRestartDelegate.
        /// </summary>
        private void DoRestartProcess()
        {

            if (!TryBeginSubmit())//防止重复提交
            {
                ShowWindow(HRResource.GetResource("系统正忙，请稍候再试！", "009001026016"));
                return;
            }
            try
            {
                IsSubmiting = true;
                RunInTransaction iTran = new RunInTransaction();
                RunInTransactionDelegate method = new RunInTransactionDelegate(this.DoRestartDelegate);
                iTran.Run(method);
            }
            catch (Exception ex)
            {
                IsSubmiting = false;
                ShowWindow(ex.Message);
            }
            finally
            {
                IsSubmiting = false;
                EndSubmit();
            }

        }

        /// <summary>
        /// Restarts an existing instance identified by ProcessInstanceId. It reads and checks the
        /// form data, saves it to the instance, picks the tool table, then either opens a client
        /// choice dialog or submits the assignment directly. Exceptions thrown here become alerts
        /// in DoRestartProcess.
        /// </summary>
        private void DoRestartDelegate()
        {
            ProcessFormData formData;
            try
            {
                formData = MyForm.Data;
            }
            catch (ArgumentException argex)
            {
                //形如{Name='ABC'}的字符串被认为是一种调用格式,所以会出现ArgumentException异常
                this.ShowWindow(argex);
                // The bad-input case is reported through ShowWindow and the method returns without
                // throwing, so no error alert from DoRestartProcess replaces it.
                return;
            }

            ProcessInstId = Request["ProcessInstanceId"];
            // A missing ProcessInstanceId is stored as null, read back as an empty string, and
            // becomes Guid.Empty here.
            Guid processInstanceId = ProcessInstId != "" ? new Guid(ProcessInstId) : Guid.Empty;

            ProcessInstance processInstance = ProcessInstanceFactory.Instance.GetProcessInstance(processInstanceId);

            //获取流程相关信息
            Guid processId = processInstance.ProcessId;
            // On a restart the service comes from the stored process definition, not from a
            // ServiceID query parameter as in DoAgreeDelegate.
            string serviceId = processInstance.Process.ServiceId;

            string processIdTemp = processId.ToString();
            //获取业务服务
            Service service = ServiceFactory.Instance.GetService(new Guid(serviceId));
            Guid empId = service.BizInfoHandler.GetProcessEmpID(processId, formData);

            //判断服务是否为自助类的
            if (serviceId.ToUpper() != "F0BE0253-9325-49BD-810F-7D81A5FAFD55"
                && serviceId.ToUpper() != "E868EBFA-3527-46DD-90E3-1B19B05F4BEA"
                    && serviceId.ToUpper() != "3DA11C5D-F378-45DA-B27A-7FD587DFA266"
                        && service.IsBuildIn)
            {

                if (processInstance.IsExistedRunningWF(processId, empId, processInstanceId))
                {
                    throw new Exception(HRResource.GetResource("您选择的流程对象已经处于该业务类型下的流程进程中，不能再次提交申请！", "009001026027"));
                }
            }

            // With BizObjId present, it is the business object passed on below. Otherwise the
            // instance id doubles as that object id.
            Guid toBeCreatedID = Request["BizObjId"] == null ? processInstanceId : new Guid(Request["BizObjId"]);

            //检查是否允许提交
            if (serviceId.ToUpper() != "CBE42D56-7537-4704-BCB6-DC36B5B9FAAD")
            {
                string message1 = "";
                if (!service.BizInfoHandler.DoCheckData(processId, formData, out message1))
                {
                    throw new Exception(message1);
                }
            }

            processInstance.ProcessData = formData;
            processInstance.ProcessEmpID = empId;

            // The form data is written onto the instance object first, so TempSaveData sees the
            // updated data and employee.
            service.BizInfoHandler.TempSaveData(processInstance, formData, toBeCreatedID); //服务特有的DoAgreeToProcess处理

            string toolTableId;
            string objName;
            // Built-in services, and any service whose HandleId is 1 to 7, get their table from
            // GetHumanServiceTable; for example HandleId 3 goes there even when not built in.
            // Others, such as HandleId 0 or 8 when not built in, use service.Table's ID. A null
            // from either source aborts with "process not supported".
            if (service.IsBuildIn || (service.HandleId > 0 && service.HandleId < 8))
            {
                toolTableId = GetHumanServiceTable(service.HandleId, out objName);
                if (toolTableId == null)
                {
                    throw new Exception(HRResource.GetResource("不支持这种流程！", "009001026024"));
                }
            }
            else
            {
                Table serviceTable = service.Table;
                if (serviceTable == null)
                {
                    throw new Exception(HRResource.GetResource("不支持这种流程！", "009001026024"));
                }
                toolTableId = serviceTable.ID.ToString();
            }

            AssignmentID = Request["assignmentId"];
            this.Operation = "Edit";


            Kingdee.Erp.Base.Workflow.Model.Activity firstActivity;
            WfClientManager u = new WfClientManager();
            // The out-mode of the process's first tool activity is returned and the activity comes
            // out through firstActivity. The participant choice is tested first, so when both
            // apply the participant dialog wins.
            SplitType firstActivityOutMode = u.Client.GetFirstToolActivityOutMode(processIdTemp, out firstActivity);

            if (firstActivity.IsAllowChooseParticipant)
            {
                ReStartProcessByChooseParticipant(processIdTemp, toBeCreatedID.ToString(), toolTableId);
                return;
            }
            if (firstActivityOutMode == SplitType.LetUserDecide)
            {
                ReStartProcessByChooseActivity(processIdTemp, toBeCreatedID.ToString(), toolTableId);
                return;
            }

            // No choice is needed, so the assignment is submitted right away with empty
            // participant and activity.
            this.SubmitAssignment(toBeCreatedID.ToString(), toolTableId, "", "", "");


            CompleteTask(Request["msgid"]);
            DoSuccessReturn(null);
        }

        /// <summary>
        /// Same guard-transaction-alert pattern as DoAgreeToProcess, but it runs
        /// DoTerminateDelegate.
        /// </summary>
        private void DoTerminateProcess()
        {
            if (!TryBeginSubmit())//防止重复提交
            {
                ShowWindow(HRResource.GetResource("系统正忙，请稍候再试！", "009001026016"));
                return;
            }
            try
            {
                IsSubmiting = true;
                RunInTransaction iTran = new RunInTransaction();
                RunInTransactionDelegate method = new RunInTransactionDelegate(this.DoTerminateDelegate);
                iTran.Run(method);
            }
            catch (Exception ex)
            {
                IsSubmiting = false;
                ShowWindow(ex.Message);
            }
            finally
            {
                IsSubmiting = false;
                EndSubmit();
            }
        }

        /// <summary>
        /// Terminates the workflow process only when wfprocessid is given. Either way it marks the
        /// to-do message done and closes with an alert.
        /// </summary>
        private void DoTerminateDelegate()
        {
            string wfprocessid = Request["wfprocessid"];
            if (wfprocessid != null)
            {
                ((WfExecutionObject)WfFactory.GetWfProcess(wfprocessid)).Terminate();
            }

            CompleteTask(Request["msgid"]);
            DoSuccessReturn(null);
        }

        /// <summary>
        /// msgId must be a Guid string, since new Guid throws on null or bad text.
        /// Message.UpdateDealStatus marks that message as handled.
        /// </summary>
        private void CompleteTask(string msgId)
        {
            Message.UpdateDealStatus(new Guid(msgId));
        }

        /// <summary>
        /// Starts a new process or resubmits a reopened one. It checks the form and the employee,
        /// writes the instance with status 1, runs the service's TempSaveData, picks the tool table
        /// and title, then starts the workflow directly or through a choice dialog. Thrown
        /// exceptions carry user-facing text that DoAgreeToProcess shows.
        /// </summary>
        private void DoAgreeDelegate()
        {
            ProcessFormData formData;
            try
            {
                formData = MyForm.Data;
            }
            catch (ArgumentException argex)
            {
                //形如{Name='ABC'}的字符串被认为是一种调用格式,所以会出现ArgumentException异常
                ShowWindow(argex);
                // The static flag is cleared here as well, because this early return skips the
                // exception path.
                IsSubmiting = false;
                return;
            }

            Guid serviceId = Request["ServiceID"] != null ? new Guid(Request["ServiceID"]) : Guid.Empty;
            Guid processId = Request["ProcessID"] != null ? new Guid(Request["ProcessID"]) : Guid.Empty;

            //获取业务服务
            Service service = ServiceFactory.Instance.GetService(serviceId);

            ProcessInstance processInstance = new ProcessInstance();
            Guid empId = service.BizInfoHandler.GetProcessEmpID(processId, formData);

            //判断服务是否为自助类的
            if (serviceId.ToString().ToUpper() != "F0BE0253-9325-49BD-810F-7D81A5FAFD55"
                    && serviceId.ToString().ToUpper() != "E868EBFA-3527-46DD-90E3-1B19B05F4BEA"
                        && serviceId.ToString().ToUpper() != "3DA11C5D-F378-45DA-B27A-7FD587DFA266"
                            && service.IsBuildIn)
            {

                // Without an instance id, any running workflow of this process for the same
                // employee blocks the start, unlike the restart check.
                if (processInstance.IsExistedRunningWF(processId, empId))
                {
                    throw new Exception(HRResource.GetResource("您选择的流程对象已经处于该业务类型下的流程进程中，不能再次提交申请！", "009001026027"));
                }
            }

            //检查是否允许提交
            string message = "";
            if (!service.BizInfoHandler.DoCheckData(processId, formData, out message))
            {
                throw new Exception(message);
            }

            Guid pId;
            try
            {
                // A start: if MyForm already points at ToBeCreatedID, an earlier SaveData inserted
                // the draft, so it is updated; otherwise it is inserted. Without ToBeCreatedID the
                // call is a resubmit of the instance named by ProcessInstanceId, which must be
                // present.
                if (Request["ToBeCreatedID"] != null)
                {
                    //启动流程
                    pId = new Guid(Request["ToBeCreatedID"]);

                    if (MyForm.ProcessInstanceID == pId)
                    {
                        processInstance.UpdateProcessInstance(pId, 1, formData.CopyToXmlString(), empId);
                    }
                    else
                    {
                        processInstance.InsertProcessInstance(pId, processId, 1, formData.CopyToXmlString(), empId);
                    }

                    // Same VacationID-before-TransferOutID link as in SaveData, applied to the
                    // instance being started.
                    string vacationID = "";
                    if (this.Session["VacationID"] != null)
                    {
                        vacationID = (string)this.Session["VacationID"];
                    }
                    else if (this.Session["TransferOutID"] != null)
                    {
                        vacationID = (string)this.Session["TransferOutID"];
                    }
                    if (vacationID.Length != 0)//连入休假申请与调出申请
                    {
                        processInstance.UpdateProcessInsBizInfoID(pId, new Guid(vacationID));
                    }
                }
                else
                {
                    //给重新启动的流程实例更新数据
                    pId = new Guid(Request["ProcessInstanceId"]);
                    processInstance.UpdateProcessInstance(pId, 1, formData.CopyToXmlString(), empId);
                }
            }
            catch
            {
                throw;
            }

            // The instance is reloaded through the factory after the write, so TempSaveData
            // receives the stored instance and not the bare ProcessInstance used for inserting.
            ProcessInstance pi = ProcessInstanceFactory.Instance.GetProcessInstance(pId);

            service.BizInfoHandler.TempSaveData(pi, formData, pId); //服务特有的DoAgreeToProcess处理

            string toolTableId;
            string objName;
            // The title passed to the workflow is built below as "<objName>^<EmployeeName>". For
            // example, objName "Transfer" and employee name "E1" give "Transfer^E1".
            string toSubmitProcessName = service.BizInfoHandler.EmployeeName;
            string toBeCreatedProcessId = processId.ToString();
            if (service.IsBuildIn || (service.HandleId > 0 && service.HandleId < 8))
            {
                toolTableId = GetHumanServiceTable(service.HandleId, out objName);
                if (toolTableId == null)
                {
                    throw new Exception(HRResource.GetResource("不支持这种流程！", "009001026024"));
                }
            }
            else
            {
                Table serviceTable = service.Table;
                if (serviceTable == null)
                {
                    throw new Exception(HRResource.GetResource("不支持这种流程！", "009001026024"));
                }
                toolTableId = serviceTable.ID.ToString();
                // For non-built-in services the title part comes from the process definition's
                // name. The other branch gets it from GetHumanServiceTable's out value.
                Kingdee.Erp.Base.Workflow.Process process = new Kingdee.Erp.Base.Workflow.Process(base.ConnectionInfo, toBeCreatedProcessId);
                objName = process.Name;
            }

            // This form link is handed to the workflow for its tasks. Only VacationID is appended;
            // TransferOutID is never added to the link.
            string url = "MessageCenter/WorkflowForm.aspx?ServiceID=" + serviceId.ToString()
                                + "&ProcessInstanceId=" + pId.ToString();
            if (this.Session["VacationID"] != null)
            {
                url += "&VacationID=" + (string)this.Session["VacationID"];
            }
            objName = objName + "^" + toSubmitProcessName;


            Kingdee.Erp.Base.Workflow.Model.Activity firstActivity2;
            WfClientManager u2 = new WfClientManager();
            SplitType firstActivityOutMode2 = u2.Client.GetFirstToolActivityOutMode(toBeCreatedProcessId, out firstActivity2);

            if (firstActivity2.IsAllowChooseParticipant)
            {
                // Arguments line up by position: toolTableId fills the parameter named objName,
                // and the combined objName string fills title.
                StartProcessByChooseParticipant(serviceId.ToString(), toBeCreatedProcessId, pId, toolTableId, url, objName);
                return;
            }
            if (firstActivityOutMode2 == SplitType.LetUserDecide)
            {
                StartProcessByChooseActivity(serviceId.ToString(), toBeCreatedProcessId, pId, toolTableId, url, objName);
                return;
            }
            // With no choice needed, the process starts at once and its instance id is kept in
            // ViewState. DoSuccessReturn then sends the grandparent frame to the watch page.
            ProcessInstId = ProcessManage.StartProcess(serviceId.ToString(), processId.ToString(), CurrentEmployee, pId, toolTableId, url, objName);
            DoSuccessReturn(ProcessInstId);

        }

        /// <summary>
        /// Starts the process on the server right away and receives the first assignment id and a
        /// Hashtable of next-activity data. The data goes into session for the client dialog, and
        /// ObjectName and AssignmentId go into ViewState. The client dialog is opened with event
        /// target "startprocess", and the user's choice comes back later as startprocesscommit or
        /// cancelstartprocess.
        /// </summary>
        private void StartProcessByChooseParticipant(string serviceId, string processIdTemp, Guid toCreatedID, string objName, string url, string title)
        {
            string assignmentId;

            System.Collections.Hashtable activityInfos;

            ProcessInstId = Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(serviceId.ToString(), processIdTemp, CurrentEmployee, toCreatedID, objName, url, title, out assignmentId, out activityInfos);

            // ProcessInstId must be a Guid string here, or new Guid throws and the agree
            // transaction reports the error.
            MyForm.ProcessInstanceID = new Guid(ProcessInstId);
            this.ObjectName = objName;
            this.AssignmentId = assignmentId;

            Session["wfNextactivityInfo"] = activityInfos;
            String eventTarget = "startprocess";
            String script = "<script language=\"javascript\">f_showNextActivityParticipant('" + processIdTemp + "','"
                            + ProcessInstId + "','" + eventTarget + "');</script>";

            this.Page.RegisterStartupScript(Guid.NewGuid().ToString(), script);
        }

        /// <summary>
        /// Same as StartProcessByChooseParticipant, except the next-activity data is an ArrayList
        /// and the client function opens the activity chooser instead of the participant chooser.
        /// </summary>
        private void StartProcessByChooseActivity(string serviceId, string processIdTemp, Guid toCreatedID, string objName, string url, string title)
        {
            string assignmentId;

            System.Collections.ArrayList activityInfos;

            ProcessInstId = Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(serviceId.ToString(), processIdTemp, CurrentEmployee, toCreatedID, objName, url, title, out assignmentId, out activityInfos);

            MyForm.ProcessInstanceID = new Guid(ProcessInstId);
            this.ObjectName = objName;
            this.AssignmentId = assignmentId;

            Session["wfNextactivityInfo"] = activityInfos;
            String eventTarget = "startprocess";
            String script = "<script language=\"javascript\">f_showNextActivity('" + processIdTemp + "','"
                                        + ProcessInstId + "','" + eventTarget + "');</script>";

            this.Page.RegisterStartupScript(Guid.NewGuid().ToString(), script);
        }

        /// <summary>
        /// Unlike the start variants, nothing is started on the server. It records the table id and
        /// assignment for the commit postback, and the dialog receives them, with the assignment id
        /// JavaScript-encoded, plus the current Operation.
        /// </summary>
        private void ReStartProcessByChooseActivity(string processIdTemp, string bizObjId, string bizObjName)
        {
            this.ObjectName = bizObjName;
            this.AssignmentId = AssignmentID;
            string eventTarget = "restartprocess";
            string script = "<script language=\"javascript\">f_showNextActivityByReStart('" + processIdTemp + "','"
                            + ProcessInstId + "','" + eventTarget + "','" + bizObjId + "','" + bizObjName + "','" + HttpUtility.JavaScriptStringEncode(this.AssignmentId) + "','" + this.Operation + "');</script>";

            this.Page.RegisterStartupScript(Guid.NewGuid().ToString(), script);
        }

        /// <summary>
        /// Participant-choice twin of ReStartProcessByChooseActivity, calling the participant
        /// dialog function instead.
        /// </summary>
        private void ReStartProcessByChooseParticipant(string processIdTemp, string bizObjId, string bizObjName)
        {
            this.ObjectName = bizObjName;
            this.AssignmentId = AssignmentID;
            string eventTarget = "restartprocess";
            string script = "<script language=\"javascript\">f_showNextActivityParticipantByReStart('" + processIdTemp + "','"
                            + ProcessInstId + "','" + eventTarget + "','" + bizObjId + "','" + bizObjName + "','" + HttpUtility.JavaScriptStringEncode(this.AssignmentId) + "','" + this.Operation + "');</script>";

            this.Page.RegisterStartupScript(Guid.NewGuid().ToString(), script);
        }

        /// <summary>
        /// Marks the query-string message as handled only when msgid is present and non-empty.
        /// Unlike CompleteTask, it does nothing when the id is absent.
        /// </summary>
        private void SetMessageStatus()
        {
            if (Request.QueryString["msgid"] != null && Request.QueryString["msgid"] != string.Empty)
            {
                Guid msgId = new Guid(Request.QueryString["msgid"]);
                Message.UpdateDealStatus(msgId);
            }
        }

        /// <summary>
        /// Builds the process definition for the given id with the page's connection info.
        /// </summary>
        private Kingdee.Erp.Base.Workflow.Process GetProcess(string processId)
        {
            return new Kingdee.Erp.Base.Workflow.Process(base.ConnectionInfo, processId);
        }

        /// <summary>
        /// Configures MyForm before first render. It sets the employee context, process, position
        /// and permission, then the mode. Restart mode loads its instance and returns early.
        /// Otherwise the form comes either from an existing instance (ProcessInstanceId) or from a
        /// service's process (ServiceID). A missing form sends the grandparent frame to an error
        /// page and leaves the form unconfigured.
        /// </summary>
        private void InitPage()
        {
            //从经理人自助门户进入，代理登陆状态，设置当前登录人信息
            if (Request["emid"] != null)
            {
                // With emid given, that employee is kept in session under workflow.keep.employee.
                this.Session["workflow.keep.employee"] = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new Guid(Request["emid"]));
            }
            //取参数
            string isStarter = Request["isStarter"]; //流程是否是由发起者执行的，如果为true，出现“提交”按钮
            Guid processId = Request["ProcessID"] != null ? new Guid(Request["ProcessID"]) : Guid.Empty;
            // Without ProcessID, the process is taken from the instance named by wfprocessid.
            if (processId == Guid.Empty && Request["wfprocessid"] != null)
            {
                processId = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(Request["wfprocessid"])).ProcessId;
            }

            //设置职位
            Employee emp = CurrentEmployee;
            Guid posId;
            // A non-empty PositionID wins. Otherwise the current employee's primary position is
            // used.
            if (Request["PositionID"] != null && Request["PositionID"].Length != 0)
            {
                posId = new Guid(Request["PositionID"]);
            }
            else
            {
                posId = emp.PrimaryPosition.ID;
            }

            //赋值给自定义控件
            MyForm.IsStarter = (isStarter == "true") ? true : false;
            MyForm.ProcessID = processId;
            MyForm.PositionID = posId;
            MyForm.EmpID = emp.ID;

            if (Request["PermissionID"] == null)
            {
                // This fixed permission id is the default when the request gives none.
                MyForm.PermissionID = "BE7CC328-5229-4468-9230-E7C4BBEC93D2";
            }
            else
            {
                MyForm.PermissionID = Request["PermissionID"];
            }


            //代理登录不能在此处取权限，强制为HTML呈现，应参考WfProcInsAssign.aspx
            if (IsProxyMode)
            {
                // In proxy mode the rights are computed for the principal being acted for, through
                // CurrentProxyInfo.
                MyForm.RightCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new Guid(MyForm.PermissionID), CurrentProxyInfo.PrincipalID);
                MyForm.ProxyID = ProxyID;
            }

            //取模式   "" "edit" "design" "read" "restart"
            if (Request["Mode"] == null)
            {
                MyForm.Mode = "Edit";
            }
            else if (Request["Mode"].ToLower() == "design")
            {
                MyForm.Mode = "Design";
            }
            else if (Request["Mode"].ToLower() == "read")
            {
                MyForm.Mode = "Read";
            }
            else if (Request["Mode"].ToLower() == "restart")
            {
                MyForm.Mode = "Edit";
                //取流程实例
                ProcessInstance processInstance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(Request["ProcessInstanceId"]));
                //重新启动流程设计与启动流程设计有些差异
                //流程实例的Process为null
                Kingdee.Erp.Base.Workflow.Process process = new Kingdee.Erp.Base.Workflow.Process(base.ConnectionInfo, processInstance.ProcessId.ToString());
                // The instance is given a freshly built process definition before its Process and
                // Form are used.
                processInstance.Process = process;

                MyForm.Process = process;

                //根据流程设置的表单来装载对应的表单
                //重新启动流程执行的是收件箱中的节点，应该装载的对应流程的表单
                Kingdee.ERP.HRMS.Form.Form form = process.Form;
                // A restart loads the form defined on the process, with the instance's stored data
                // as the source.
                MyForm.FormId = form.Id.ToString();
                MyForm.ProcessInstanceID = processInstance.Id;
                MyForm.DataSource = (ProcessFormData)processInstance.ProcessData;
                //设置提交按钮
                MyForm.IsAllowSelfSubmit = false;
                //设置表单检查必录规则
                MyForm.IsNeedValidCheck = true;
                return;
            }
            else
            {
                MyForm.Mode = "Read";
            }


            //赋值
            if (Request["ProcessInstanceId"] != null)
            {
                //从我的待办中启动的流程
                //取得流程实例
                ProcessInstance processInstance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(Request["ProcessInstanceId"]));
                //给流程实例设置流程对象

                Kingdee.Erp.Base.Workflow.Process process = new Kingdee.Erp.Base.Workflow.Process(base.ConnectionInfo, processInstance.ProcessId.ToString());
                processInstance.Process = process;

                Form form = process.Form;
                // A process with no form cannot be run from here, so the grandparent frame is sent
                // to the error page with the process name filled into the message.
                if (form == null)
                {
                    //示例：
                    //设置流程的表单为空，兼职人自助的报到登记是通过转正申请流程的事务实现的，但在流程图中仍然有报到登记子流程
                    //点击报到登记子流程时,提示用户不能通过文件夹启动流程
                    string localtion = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    localtion += System.Web.HttpContext.Current.Server.UrlEncode(String.Format(HRResource.GetResource("本工作流程[{0}]没有定义操作表单,请与管理员联系!","009001053952"), process.Name));
                    Redirection(localtion, 2);
                    return;
                }


                //按API流程设计执行时根据assignmentId 获取执行的节点 它们定义的操作表单是不样的
                string assignmentId = Request["assignmentId"];
                // The assignment's activity is passed to MyForm so it can show the form for that
                // node. An unknown assignment id returns null and leaves it unset.
                if (assignmentId != null)
                {
                    WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);

                    if (assignment != null)
                    {
                        // ActivityDefID is set from the assignment found above.
                        MyForm.ActivityDefID = assignment.ActivityDefId;
                    }
                }

                MyForm.ProcessInstanceID = processInstance.Id;
                MyForm.FormId = form.Id.ToString();
                MyForm.DataSource = (ProcessFormData)processInstance.ProcessData;
                MyForm.Process = process;
            }
            else if (Request["ServiceID"] != null)
            {
                //启动流程

                //取得业务服务
                Service service = ServiceFactory.Instance.GetService(new Guid(Request["ServiceID"]));

                Kingdee.Erp.Base.Workflow.Process process = GetProcess(processId.ToString());

                if (process == null)
                {
                    string localtion = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    localtion += System.Web.HttpContext.Current.Server.UrlEncode(HRResource.GetResource("系统没有为您设置相应的工作流程!如果需要,请与管理员联系!","009001026018"));
                    Redirection(localtion, 2);
                    return;
                }
                // The process must define a form; otherwise the error page says the step may be
                // handled through a personnel transaction.
                if (process.Form != null)
                {
                    //给自定义控件赋值
                    Form form = process.Form;
                    MyForm.FormId = form.Id.ToString();
                    MyForm.Process = process;
                }
                else
                {
                    string localtion = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    localtion += System.Web.HttpContext.Current.Server.UrlEncode(HRResource.GetResource("本工作流程 ","009001026020")
                                                                                    + process.Name
                                                                                    +HRResource.GetResource(" 没有定义操作表单,此操作可能是通过人事事务完成的!","009001026019"));
                    Redirection(localtion, 2);
                    return;
                }
            }

            //设置提交按钮
            MyForm.IsAllowSelfSubmit = false;
            //设置表单检查必录规则
            MyForm.IsNeedValidCheck = true;
        }

        /// <summary>
        /// Looks up the tool table id and title for a HandleId, passing the culture name in lower
        /// case. Both callers treat a null result as an unsupported process.
        /// </summary>
        private string GetHumanServiceTable(int handleId,out string title)
        {
            return Kingdee.ERP.HRMS.Base.Workflow.ServiceOperation.GetHumanServiceTable(handleId, CultureName.ToLower(), out title);
        }

        /// <summary>
        /// Page_Load is attached before base.OnInit, so it is registered before the Load event
        /// fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
