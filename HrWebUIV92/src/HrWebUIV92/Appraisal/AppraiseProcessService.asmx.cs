/*
 * Exposes web methods that run an appraisal workflow: starting a process instance, saving one
 * appraiser's scores, remarks and grade levels for one or many appraisal forms, moving the
 * workflow assignment forward or back, creating the next activity records and task messages, and
 * restarting a whole appraisal. SaveInputInfo and SaveInputInfoForCustom parse client-packed
 * strings into detail rows and then call Submit. Submit submits the assignment and creates records
 * and messages for every next activity. BatchSaveInputInfo loops over SaveInputInfo and relies on
 * Submit filling the shared _htReceiverInfo table, which it drains into email and SMS sends after
 * the loop. Every entry point resolves the acting user through GetCurrentOperator, so a non-empty
 * proxy ID makes all work run as the proxy's principal employee.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;

using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.Base.Workflow;
using Process = Kingdee.ERP.HRMS.Base.Workflow.Process;

using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// AppraiseProcessService 的摘要说明
    /// </summary>
    public class AppraiseProcessService : System.Web.Services.WebService
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AppraiseProcessService()
        {
            //如果使用设计的组件，请取消注释下行 
            InitializeComponent();
        }
        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
        }
        /// <summary>
        /// 释放已使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class while InitializeComponent is empty, so
            // the null check is what keeps Dispose from throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Always forwards to the base WebService, whatever the value of disposing, so the base
            // class releases its own resources.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Receiver mailbox filled by Submit during batch-send processing and drained by
        /// BatchSaveInputInfo after its loop. Keys are "receiverId&amp;groupId", and a later write
        /// for the same key replaces the earlier value, so each receiver gets at most one email per
        /// batch.
        /// </summary>
        private Hashtable _htReceiverInfo = new Hashtable();
        /// <summary>
        /// Designer container; Dispose releases it only when it has been set.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// One pending notification: subject, HTML body, and the receiver's email and mobile.
        /// BatchSaveInputInfo uses these fields for the email and optional SMS it sends.
        /// </summary>
        public struct MessageInfo
        {
            public string Subject;
            public string Body;
            public string Email;
            public string Mobile;

            /// <summary>
            /// Copies the four parts as given; a null or empty mobile later suppresses the SMS,
            /// while the email is always attempted.
            /// </summary>
            public MessageInfo(string subject, string body, string email, string mobile)
            {
                Subject = subject;
                Body = body;
                Email = email;
                Mobile = mobile;
            }
        }

        //流程启动接口
        #region 启动流程[CreateProcessInstance]
        [WebMethod(EnableSession = true)]
        public string CreateProcessInstance(string processId, string objectiveProcInstsId)
        {

            //创建目标流程
            Process process = ProcessFactory.Instance.GetProcess(new Guid(processId));

            // Both IDs must be GUID strings, because new Guid throws FormatException on anything
            // else. This method has no try block, so such errors reach the caller as faults before
            // any process instance is created.
            ObjectiveProcInsts objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(objectiveProcInstsId));

            // Creates a new instance of the loaded process definition. Starting the instance and
            // activating its start activity follow in that order.
            Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance processInst = process.CreateProcessInstance();
            // The instance is started before its start activity is created and activated.
            processInst.Start(false);

            // The start activity's ID, not the process instance ID, is what this method returns.
            Kingdee.ERP.HRMS.Base.Workflow.ActivityInstance activityStart = processInst.CreateStartActivityInstance();
            activityStart.Active();

            #region 设置目标流程实例和流程实例id
            // Stores the new workflow instance ID on the appraisal record;
            // RestartByObjectiveProcInst makes the same call after it starts a fresh process.
            objectiveProcInsts.SetProcInstsId(processInst.Id);
            #endregion

            // Returned as the GUID's default text form.
            return activityStart.Id.ToString();
        }
        #endregion

        //流程审批接口
        #region 保存输入信息[添加事务性保持]
        [WebMethod(EnableSession = true)]
        public string BatchSaveInputInfo(string objectiveProcInstId, string wfActivityInstId, string totalPoint,
                                int levelScoreType, string pointData, string remark, int flag, string feedback,
                                string messageid, string assignmentid,
                                string backActvitiId, string appraiselevels, string proxyID)
        {
            // Parallel lists: element i of every array belongs to the same appraisal form. IDs are
            // separated by commas, while totals and point data use '$' because each form's point
            // data contains commas and '|' of its own. Example: objectiveProcInstId "a,b" with
            // pointData "x|1,y|2$z|3" gives form a the string "x|1,y|2" and form b the string
            // "z|3".
            string[] objectiveProcInstIdAry = objectiveProcInstId.Split(',');
            string[] wfActivityInstIdAry = wfActivityInstId.Split(',');
            string[] assignmentidAry = assignmentid.Split(',');
            string[] backActvitiIdAry = backActvitiId.Split(',');
            string[] totalPointAry = totalPoint.Split('$');
            string[] pointDataAry = pointData.Split('$');
            // Grade level for the current form. It stays empty when appraiselevels is empty, and
            // SaveInputInfo then skips saving levels.
            string tempAppraiselevel = "";
            if (appraiselevels.Length == 0)
            {
                tempAppraiselevel = "";
            }
            // The grade level list arrives URL-encoded as one string, so it is decoded once here
            // before the comma split. SaveInputInfo is told isBatch=true and therefore does not
            // decode each piece a second time.
            string[] appraiseLevelsAry = Server.UrlDecode(appraiselevels).Split(',');


            string messageId = messageid;
            string objectiveProcInstIdTemp;
            string wfActivityInstIdTemp;
            string assignmentidTemp;
            string backActvitiIdTemp;
            string totalPointTemp;
            string pointDataTemp;
            // Score type, flag and feedback are shared by every form in the batch; only the values
            // taken from the split arrays differ per form.
            int levelScoreTypeTemp = levelScoreType;
            string remarkTemp = "";
            int flagTemp = flag;
            string feedbackTemp = feedback;
            // Collects each form's result, joined by commas in input order. A form that saved
            // contributes "true" and a failed one its exception message, for example "true,Invaild
            // activityId,true".
            string returnData = "";

            // Reset before the loop so that only receivers gathered by this batch's Submit calls
            // get email and SMS.
            _htReceiverInfo = new Hashtable();

            User user;
            Employee employee;
            // Throws before any form is saved if proxyID cannot be resolved to a principal. Each
            // SaveInputInfo call resolves the operator again on its own.
            GetCurrentOperator(proxyID, out user, out employee);

            // The form ID list sets the loop length. Every other split array must have at least
            // that many items, or the indexing throws IndexOutOfRangeException outside
            // SaveInputInfo's catch, which ends the batch before any mail is sent.
            for (int i = 0; i < objectiveProcInstIdAry.Length; i++)
            {
                pointDataTemp = pointDataAry[i];
                objectiveProcInstIdTemp = objectiveProcInstIdAry[i];
                wfActivityInstIdTemp = wfActivityInstIdAry[i];
                assignmentidTemp = assignmentidAry[i];
                totalPointTemp = totalPointAry[i];
                if (appraiselevels.Length != 0)
                {
                    tempAppraiselevel = appraiseLevelsAry[i];
                }
                // A comma is added only between results, so one form yields "true" and three forms
                // yield "true,true,true".
                if (returnData != "")
                {
                    returnData += ",";
                }
                // Passing isBatch=true makes SaveInputInfo skip the second URL decode of grade
                // levels and use the batch message status logic. Back-activity IDs are indexed
                // only when the list is non-empty, so a plain submit batch can send an empty
                // string.
                returnData += SaveInputInfo(objectiveProcInstIdTemp, wfActivityInstIdTemp, totalPointTemp,
                                    levelScoreTypeTemp, pointDataTemp, remarkTemp, flagTemp, feedbackTemp,
                                    messageId, true, assignmentidTemp,
                                    backActvitiId == "" ? "" : backActvitiIdAry[i], tempAppraiselevel, proxyID);
            }

            // Each entry holds the last message Submit stored for one receiver and KPI group. A
            // receiver with several tasks in this batch therefore gets one email and at most one
            // SMS.
            foreach (DictionaryEntry de in _htReceiverInfo)
            {
                MessageInfo messageInfo = (MessageInfo)de.Value;
                // The email uses an empty Guid, the receiver address, the stored subject and HTML
                // body, and the machine name from the runtime DB settings.
                SynSendToEmailTask synEmailTask = new SynSendToEmailTask(Guid.Empty, messageInfo.Email, messageInfo.Subject, messageInfo.Body, HRMSRuntime.DbSetting.MachineName, true);
                synEmailTask.SendEmail();
                // An SMS goes out only when a mobile number is present, and it carries the subject
                // only, not the HTML body.
                if (messageInfo.Mobile != null && messageInfo.Mobile != "")
                {
                    SynSendToSmsTask synSmsTask = new SynSendToSmsTask(messageInfo.Mobile, messageInfo.Subject);
                    synSmsTask.SendSms();
                }
            }
            return returnData;
        }

        /// <summary>
        /// 保存输入信息
        /// </summary>
        [WebMethod(EnableSession = true)]
        public string SaveInputInfo(string objectiveProcInstId, string wfActivityInstId, string totalPoint,
                                    int levelScoreType, string pointData, string remark, int flag, string feedback,
                                    string msgid, bool isBatch, string assignmentid,
                                    string backActvitiId, string appraiseLevelInfo, string proxyID)
        {
            // The whole save runs inside one try. Any failure is returned as the exception message
            // instead of being thrown. SetComplete at the end runs only when the try falls
            // through, so the early "true" return for an already submitted node skips it.
            try
            {
                // Submit fills this with the comma-joined IDs of the task messages it created. It
                // is used below to drop concurrent leftover messages after a single-form
                // bounce-back.
                string assignmentTemp = "";

                User user;
                Employee employee;
                // user supplies the modifier ID for grade levels, and employee supplies the ID for
                // the batch message status lookup. With a proxy, both belong to the principal.
                GetCurrentOperator(proxyID, out user, out employee);

                WfClientManager wfclientManager = new WfClientManager();
                // Fetches the live workflow activity instance by ID; a null result means the
                // workflow client does not know this activity.
                Kingdee.Erp.Base.Workflow.Client.ActivityInstance activityInstance = wfclientManager.Client.GetActivityInstance(wfActivityInstId);

                if (activityInstance == null)
                {
                    // The context is marked for abort before throwing. The throw lands in this
                    // method's own catch, so the caller receives "Invaild activityId" as the
                    // return string.
                    ContextUtil.SetAbort();
                    throw new Exception("Invaild activityId"); //是的，这个ID是无效的！
                }

                Kingdee.Erp.Base.Workflow.Client.ProcessInstance procInst = activityInstance.ProcessInstance;
                // AllowPoint is a per-activity attribute. Only the exact string "true" enables
                // scoring; any other value, including "True", turns scoring off.
                string allowPoint = ActivityAttributes.GetActivityAttributeValue(new Guid(activityInstance.ActivityDefinitionId), "AllowPoint");
                bool isAllowPoint = allowPoint == "true" ? true : false;
                // Flag 0 appends a newline, the localized label text and the feedback to the
                // remark. For example, remark "ok" with feedback "redo" becomes "ok", a line
                // break, the label, then "redo".
                if (flag == 0) //打回
                {
                    remark += "\n" + HRResource.GetResource("打回信息：", "009036041529") + feedback;
                }


                ObjectiveProcInsts objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(objectiveProcInstId));

                // Maps the workflow activity to this form's appraisal activity record, whose
                // Status decides whether this save is stale.
                ObjectiveActivityInsts activityInsts = ObjectiveActivityInsts.GetObjectiveActivityInsts(objectiveProcInsts, activityInstance);
                // A call whose flag is not OK, made against a node already Submitted, is answered
                // with "true" and changes nothing. A late browser post after the node has moved on
                // therefore does not produce an error.
                if (flag != (int)ObjectiveProcInstsType.OK && activityInsts.Status == ObjectiveActivityType.Submitted)
                {  //firefox中没法弹出确认对话框，当节点被流转出后，通过浏览器提交会导致系统报错解释系统中断转异常显示
                    return "true";
                }
                // Period and solution are read once. The solution's KPI category and send type
                // picks the point-data format below and the message style in Submit.
                Period prd = objectiveProcInsts.Period;
                Solution sln = prd.Solution;

                // Total, remark, feedback and flag are stored on the activity record before any
                // detail scores. With scoring off the total is forced to 0 and totalPoint is never
                // parsed, so it may be empty. With scoring on, a non-numeric totalPoint throws
                // FormatException.
                ObjectiveActivityInsts.UpdateActivityInsts(new Guid(objectiveProcInstId), new Guid(wfActivityInstId),
                      (isAllowPoint ? decimal.Parse(totalPoint) : 0), Server.UrlDecode(remark), Server.UrlDecode(feedback), flag, isBatch);

                // Grade levels are saved only when supplied. The modifier is the owner ID of the
                // acting user, which is the principal's when a proxy is used.
                if (appraiseLevelInfo.Length != 0)
                {
                    Guid modfierId = user.Owner.ID;
                    // Batch input was already URL-decoded by BatchSaveInputInfo, so only the
                    // single-form path decodes here. Decoding twice could turn a literal '+' or
                    // %xx sequence in the data into different characters.
                    if (isBatch)
                    {
                        objectiveProcInsts.SaveAppraiseLevel(appraiseLevelInfo, modfierId);
                    }
                    else
                    {
                        objectiveProcInsts.SaveAppraiseLevel(Server.UrlDecode(appraiseLevelInfo), modfierId);
                    }
                }



                // Detail scores are written only for activities with AllowPoint; otherwise
                // pointData is ignored entirely.
                if (isAllowPoint)
                {
                    #region 分数保存
                    ArrayList objectivecollection = objectiveProcInsts.ObjectiveCollection;
                    TypeAndSendEnum KPITypeAndSendType = sln.KPICategoryAndSendType;
                    // Two pointData formats exist. Level scoring (levelScoreType 1) or block
                    // sending pairs each score with a config or category ID, while plain scoring
                    // sends bare numbers. Within each format, the number of '|' parts in the first
                    // item tells data in objective order apart from dimension data that names its
                    // objective.
                    if (levelScoreType == 1
                        || KPITypeAndSendType == TypeAndSendEnum.BlockSend)
                    {
                        #region 分等级考核或者按照维度考核
                        // Items are separated by commas, one per objective or one per dimension
                        // entry.
                        string[] tempArrayAll = pointData.Split(',');
                        string[] tempArrayOne = tempArrayAll[0].Split('|');
                        // One or two parts in the first item means the items line up with
                        // ObjectiveCollection by position, and item i is "configId|score" for
                        // objective i.
                        if (tempArrayOne.Length == 2 || tempArrayOne.Length == 1) //分等级考核 方案中选择了节点配置
                        {
                            // The loop runs over objectives, not items, so pointData needs at
                            // least one item per objective; extra items are ignored.
                            for (int i = 0; i < objectivecollection.Count; i++)//2008-04-09改近可用 2008-04-30更改近属性score与节点配置中内容对应
                            {
                                Objective objectiveInst = objectiveProcInsts.ObjectiveCollection[i] as Objective;
                                decimal score = 0.0M;
                                Guid nodeConfigID = Guid.Empty;
                                // A non-empty item must have both parts, because a lone ID or
                                // "id|" fails in Guid or decimal parsing and ends the save with
                                // that error. Example: "<cfg>|85" stores score 85 under config
                                // <cfg>; an empty item stores 0 with Guid.Empty.
                                string[] onepointdata = tempArrayAll[i].Split('|');
                                if ((tempArrayAll[i] == "") || (tempArrayAll[i] == null))
                                {
                                    nodeConfigID = Guid.Empty;
                                    score = 0;
                                }
                                else
                                {
                                    nodeConfigID = new Guid(onepointdata[0]);
                                    score = decimal.Parse(onepointdata[1]);
                                }
                                // Under block sending the first part is a KPI category ID and goes
                                // into the category slot; otherwise it is a node-config ID. The
                                // other slot always receives Guid.Empty.
                                if (KPITypeAndSendType == TypeAndSendEnum.BlockSend)
                                {
                                    Guid kpiCategoryID = nodeConfigID;
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, objectiveInst.Id, "", score, Guid.Empty, kpiCategoryID);
                                }
                                else
                                {
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, objectiveInst.Id, "", score, nodeConfigID, Guid.Empty);
                                }
                            }
                        }
                        else //按照维度，分等级
                        {
                            // Dimension data: each item is "configId|score|objectiveId" and is
                            // matched to its objective by ID, so item order does not matter.
                            // Example: "<cfg>|4.5|<obj>" stores 4.5 under config <cfg> for
                            // objective <obj>.
                            for (int i = 0; i < tempArrayAll.Length; i++)
                            {
                                decimal score = 0.0M;
                                Guid nodeConfigID = Guid.Empty;
                                string[] onepointdata = tempArrayAll[i].Split('|');

                                // An empty score means 0 and an empty config means Guid.Empty. An
                                // item with fewer than three '|' parts throws
                                // IndexOutOfRangeException.
                                if ((onepointdata[1] == "") || (onepointdata[1] == null))
                                {
                                    score = 0;
                                }
                                else
                                {
                                    score = decimal.Parse(onepointdata[1]);
                                }
                                if (onepointdata[0] != "")
                                {
                                    nodeConfigID = new Guid(onepointdata[0]);
                                }
                                // Items without an objective ID are skipped, and an ID that
                                // matches no objective in the collection writes nothing.
                                if (onepointdata[2] != "")
                                {
                                    Guid objectiveId = new Guid(onepointdata[2]);
                                    foreach (Objective objective in objectivecollection)
                                    {
                                        if (objective.Id == objectiveId)
                                        {
                                            ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, objective.Id, "", score, nodeConfigID, Guid.Empty);
                                            break;
                                        }
                                    }
                                }


                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 分数考核
                        // Plain scoring uses the same comma split. Here a first item with exactly
                        // two parts means "score|objectiveId" dimension data, and any other shape
                        // is read as bare scores in objective order.
                        string[] tempArrayAll = pointData.Split(',');
                        string[] tempArrayOne = tempArrayAll[0].Split('|');
                        // Scores in objective order. Example: "80,,95" with three objectives
                        // stores 80, 0 and 95.
                        if (tempArrayOne.Length != 2) //按照目标，分数考核 方案中没选择节点配置
                        {
                            for (int i = 0; i < objectivecollection.Count; i++)
                            {
                                Objective objectiveInst = objectiveProcInsts.ObjectiveCollection[i] as Objective;
                                decimal score = 0.0M;
                                if ((tempArrayAll[i] == "") || (tempArrayAll[i] == null))
                                {
                                    score = 0;
                                }
                                else
                                {
                                    score = decimal.Parse(tempArrayAll[i]);
                                }
                                ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, objectiveInst.Id, "", score);
                            }
                        }
                        else   //按照维度，分数考核
                        {
                            // Each item is "score|objectiveId", the reverse of level data, where
                            // the ID comes first.
                            for (int i = 0; i < tempArrayAll.Length; i++)
                            {
                                decimal score = 0;

                                string[] onepointdata = tempArrayAll[i].Split('|');
                                if ((onepointdata[0] == "") || (onepointdata[0] == null))
                                {
                                    score = 0;
                                }
                                else
                                {
                                    score = decimal.Parse(onepointdata[0]);
                                }
                                // Items without an objective ID are dropped, and unmatched IDs are
                                // ignored.
                                if (onepointdata[1] != "")
                                {
                                    Guid objectiveId = new Guid(onepointdata[1]);
                                    foreach (Objective objective in objectivecollection)
                                    {
                                        if (objective.Id == objectiveId)
                                        {
                                            ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, objective.Id, "", score);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    // Runs after all detail updates above, and the form total is assigned only on
                    // this scoring path.
                    objectiveProcInsts.Score = ObjectiveProcInsts.CalculateTotalScore(objectiveProcInsts);
                    #endregion

                }

                #region 业务数据控制
                // Only the OK and BACK flags move the workflow and touch messages. Any other flag
                // is a plain save that ends after storing data.
                if ((flag == (int)ObjectiveProcInstsType.OK) ||
                    (flag == (int)ObjectiveProcInstsType.BACK))
                {
                    // A forward submit passes no back activity, so the workflow chooses the next
                    // node. formCustomType 0 makes Submit build links to the standard form page.
                    if (flag == (int)ObjectiveProcInstsType.OK)
                    {
                        //提交
                        Submit(activityInstance, activityInstance.Definition, procInst, objectiveProcInsts, activityInsts, false, sln, assignmentid, null, isBatch, out assignmentTemp, 0, proxyID);
                    }
                    // A bounce-back passes backActvitiId as the node to return to, and Submit
                    // marks this record Draft again.
                    if (flag == (int)ObjectiveProcInstsType.BACK)
                    {
                        //打回
                        Submit(activityInstance, activityInstance.Definition, procInst, objectiveProcInsts, activityInsts, true, sln, assignmentid, backActvitiId, isBatch, out assignmentTemp, 0, proxyID);
                    }

                    #region 消息处理
                    // A null or empty msgid leaves Guid.Empty, and a message is then only closed
                    // where the code allows an empty ID.
                    Guid msgOldGuid = Guid.Empty;

                    if (msgid != null && msgid != "")
                    {
                        msgOldGuid = new Guid(msgid);
                    }

                    // A batch message covers many forms, so it is closed only when every related
                    // actor row reports a handled status. Single-form messages are closed
                    // immediately.
                    if (isBatch)
                    {
                        Guid activityDefId = new Guid(activityInstance.ActivityDefinitionId);
                        // Rows for this node definition, period, operator employee and message,
                        // each carrying a Status value that is read as text.
                        DataTable dtStatus = ObjectiveActivityInstsActor.GetActivityMsgStatus(activityDefId, prd.Id, employee.ID, msgOldGuid);
                        if (dtStatus.Rows.Count > 0)
                        {
                            int completedMsg = 0;   //统计当前批量消息由几条，几条被处理了
                            for (int k = 0; k < dtStatus.Rows.Count; k++)
                            {
                                string rst = dtStatus.Rows[k]["Status"].ToString();
                                // Status "4" or "5" counts as handled. Example: three rows with
                                // statuses 5, 4 and 2 give 2 of 3, so the message stays open until
                                // the last form is done.
                                if (rst == "5" || rst == "4")
                                {
                                    completedMsg += 1;
                                }
                            }
                            // The batch message is closed only when every row is handled and a
                            // message ID was actually passed.
                            if (completedMsg == dtStatus.Rows.Count && msgOldGuid != Guid.Empty) //db中消息数=当前节点配置批量消息列表状态已处理数
                            {
                                Message.UpdateDealStatus(msgOldGuid);
                            }
                        }

                        #region 当为并行节点打回到分支节点时，处于并行节点（与打回节点平级）的批量消息被会产生冲剩余消息，便把冲剩余消息删除
                        // After a batch bounce-back, the statement deletes this process instance's
                        // actor rows that belong to other nodes sharing this node's PriorActivity
                        // attribute value, excluding this node itself.
                        if (flag == (int)ObjectiveProcInstsType.BACK)
                        {
                            Guid procInstId = objectiveProcInsts.Id;
                            string sql = @"delete  FROM AP_Objective_ActivitiesActor WHERE FProcInstID=? AND FActivityinstid In
										(
										select Nodeid from AP_Objective_Activities where Nodeid in
										 (
										select FActivityInstID from AP_Objective_ActivitiesActor WHERE FNodeDefineID in
										   (
										select ActivityId from Wf_ActivityAttributes where AttributeValue
										in
											 (
												select AttributeValue from Wf_ActivityAttributes where ActivityId=? AND AttributeKey='PriorActivity'
											 ) AND ActivityId<> ?
										   )
										AND FProcInstID=?
										 )
										)";
                            // Four values fill the four '?' placeholders, in the order the
                            // placeholders appear: process instance, this node's definition twice,
                            // then the process instance again.
                            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("FProcInstID", procInstId),
                                                  DbUtils.MakeGuidInParam("ActivityId", activityDefId),
                                                  DbUtils.MakeGuidInParam("ActivityId", activityDefId),
                                                  DbUtils.MakeGuidInParam("FProcInstID", procInstId));
                        }
                        #endregion
                    }
                    else
                    {
                        // The single-form path closes the passed message immediately after the
                        // submit.
                        if (msgid != null && msgid != "")
                        {
                            Message.UpdateDealStatus(msgOldGuid);
                        }

                        #region 处理并发消息与分支节点并且打回到并发节点时，并发节点产生冲剩余消息，实行把消息删除
                        // After a single-form bounce-back that created messages, those message IDs
                        // go to ConcurrentMessageDrop, and the actor rows of every message ID it
                        // returns are deleted.
                        if (flag == (int)ObjectiveProcInstsType.BACK && msgOldGuid != Guid.Empty && assignmentTemp != "")
                        {
                            ArrayList droppedMessageIds = Message.ConcurrentMessageDrop(objectiveProcInsts.Id, assignmentTemp);
                            foreach (Guid droppedMessageId in droppedMessageIds)
                            {
                                ObjectiveActivityInstsActor.DeleteByMessage(droppedMessageId);
                            }
                        }

                        #endregion
                    }
                    #endregion
                }
                #endregion

            }
            catch (Exception ex)
            {
                //单条操做过程中产生错误时已处理的消息状态修改为已被处理
                if (!isBatch && flag == (int)ObjectiveProcInstsType.OK)
                {
                    // A failed single-form submit still closes the passed message, matching the
                    // Submit error texts that say the task moves to the handled list. Batch
                    // failures and failures with other flags leave messages unchanged.
                    if (msgid != null && msgid != "")
                    {
                        Message.UpdateDealStatus(new Guid(msgid));
                    }
                }
                // The error text is returned rather than thrown, and SetComplete is not called.
                return ex.Message.ToString();
            }
            // Reached only when the whole save, including Submit and message handling, finished
            // without an exception.
            ContextUtil.SetComplete();
            return "true";
        }
        #endregion

        #region 转考核表新版，保存输入信息
        [WebMethod(EnableSession = true)]
        public string SaveInputInfoForCustom(string objectiveProcInstId, string wfActivityInstId, string totalPoint,
                                    int levelScoreType, string pointData, string remark, int flag, string feedback,
                                    string msgid, bool isBatch, string assignmentid,
                                    string backActvitiId, string appraiseLevelBlockInfo,
                                    string periodSummaryDataXML, string objectXML, string viewConfirmXml, string proxyID)
        {
            // Follows SaveInputInfo's steps for the customised form and adds grade-level blocks,
            // period summary XML, view-confirmation XML and old custom table rows. The point data
            // uses a different packing.
            try
            {
                string assignmentTemp = "";
                // All text inputs are URL-decoded here whatever the value of isBatch. Remark and
                // feedback are decoded later, at the update call.
                pointData = Server.UrlDecode(pointData);
                objectXML = Server.UrlDecode(objectXML);
                viewConfirmXml = Server.UrlDecode(viewConfirmXml);
                appraiseLevelBlockInfo = Server.UrlDecode(appraiseLevelBlockInfo);
                periodSummaryDataXML = Server.UrlDecode(periodSummaryDataXML);

                User user;
                Employee employee;
                // Resolves the operator before the workflow lookup, so an unknown proxy fails
                // before anything is read.
                GetCurrentOperator(proxyID, out user, out employee);

                WfClientManager wfclientManager = new WfClientManager();
                Kingdee.Erp.Base.Workflow.Client.ActivityInstance activityInstance = wfclientManager.Client.GetActivityInstance(wfActivityInstId);

                if (activityInstance == null)
                {
                    ContextUtil.SetAbort();
                    throw new Exception("Invaild activityId"); //是的，这个ID是无效的！
                }

                Kingdee.Erp.Base.Workflow.Client.ProcessInstance procInst = activityInstance.ProcessInstance;
                // Same rule as in SaveInputInfo: only the exact string "true" enables scoring.
                string allowPoint = ActivityAttributes.GetActivityAttributeValue(new Guid(activityInstance.ActivityDefinitionId), "AllowPoint");
                bool isAllowPoint = allowPoint == "true" ? true : false;
                if (flag == 0) //打回
                {
                    remark += "\n" + HRResource.GetResource("打回信息：", "009036041529") + feedback;
                }

                ObjectiveProcInsts objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(objectiveProcInstId));
                // Performer and period identify the gather, summary and grade-level records saved
                // below.
                Guid performId = objectiveProcInsts.PerformerId;
                Guid periodId = objectiveProcInsts.Period.Id;

                ObjectiveActivityInsts activityInsts = ObjectiveActivityInsts.GetObjectiveActivityInsts(objectiveProcInsts, activityInstance);
                // Same guard as in SaveInputInfo: a call that is not a submit, on a node already
                // Submitted, returns "true" without saving.
                if (flag != (int)ObjectiveProcInstsType.OK && activityInsts.Status == ObjectiveActivityType.Submitted)
                {  //firefox中没法弹出确认对话框，当节点被流转出后，通过浏览器提交会导致系统报错解释系统中断转异常显示
                    return "true";
                }
                Period prd = objectiveProcInsts.Period;
                Solution sln = prd.Solution;

                // Stores the total, or 0 when scoring is off, together with remark, feedback and
                // flag, before the custom data is written.
                ObjectiveActivityInsts.UpdateActivityInsts(new Guid(objectiveProcInstId), new Guid(wfActivityInstId),
                      (isAllowPoint ? decimal.Parse(totalPoint) : 0), Server.UrlDecode(remark), Server.UrlDecode(feedback), flag, isBatch);

                // Block info is split on '|'. Its first part, when non-empty, must be
                // "level$second" or indexing element 1 throws. Example: "A$" saves level A with a
                // null second value.
                if (appraiseLevelBlockInfo.Length != 0)
                {
                    string[] tempAppraiseBlock = appraiseLevelBlockInfo.Split('|');
                    if (tempAppraiseBlock[0] != "")
                    {
                        string[] tempAppraiselevelArray = tempAppraiseBlock[0].Split('$');
                        Guid modfierId = user.Owner.ID;
                        // Finds the gather record for this performer and period, which the level
                        // is saved against; '#' is passed on as the separator argument.
                        string gatherId = AppraiseGather.GetGatherId(performId, periodId);
                        AppraiseGather.SaveAppraiseLevel(gatherId, tempAppraiselevelArray[0], tempAppraiselevelArray[1] == "" ? null : tempAppraiselevelArray[1], '#', modfierId);
                    }
                    // The full block string, including its first part, is also handed to
                    // SaveAppraiseLevelBlock for this performer and period.
                    AppraiseGather.SaveAppraiseLevelBlock(appraiseLevelBlockInfo, performId, periodId);
                }

                // Summary XML is an upsert: an existing SummaryType record gets the new text,
                // otherwise a record with a fresh ID is created. Empty XML leaves any stored
                // summary untouched.
                if (periodSummaryDataXML.Length > 0)
                {
                    PeriodSummary periodSummary = PeriodSummary.GetPeriodSummary(performId, periodId, (int)ConfigInfoType.SummaryType);
                    if (periodSummary != null)
                    {
                        periodSummary.Summary = periodSummaryDataXML;
                        periodSummary.Save();
                    }
                    else
                    {
                        periodSummary = new PeriodSummary();
                        periodSummary.ID = Guid.NewGuid();
                        periodSummary.PerformerID = performId;
                        periodSummary.PeriodID = periodId;
                        periodSummary.Summary = periodSummaryDataXML;
                        periodSummary.Type = ConfigInfoType.SummaryType;
                        periodSummary.Save();
                    }
                }

                // The same upsert for view-confirmation XML, stored under ViewType.
                // RestartByObjectiveProcInst deletes both record types.
                if (viewConfirmXml.Length > 0)
                {
                    PeriodSummary periodSummary = PeriodSummary.GetPeriodSummary(performId, periodId, (int)ConfigInfoType.ViewType);
                    if (periodSummary != null)
                    {
                        periodSummary.Summary = viewConfirmXml;
                        periodSummary.Save();
                    }
                    else
                    {
                        periodSummary = new PeriodSummary();
                        periodSummary.ID = Guid.NewGuid();
                        periodSummary.PerformerID = performId;
                        periodSummary.PeriodID = periodId;
                        periodSummary.Summary = viewConfirmXml;
                        periodSummary.Type = ConfigInfoType.ViewType;
                        periodSummary.Save();
                    }
                }
                #region 老自定义评分表-保存考核表html报表
                // Old custom-form table: the posted XML has a root/col node listing column names
                // and one root/row node per table row, and each row is saved together with those
                // columns.
                if (objectXML != "")
                {
                    // Every single quote is doubled before parsing, so the node text handed to
                    // SaveObjectSummary already has each ' written as ''.
                    string forEval = objectXML.Replace("'", "''");
                    XmlDocument oldXmlRow = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities
                    // referenced by the posted XML.
                    oldXmlRow.XmlResolver = null;
                    oldXmlRow.LoadXml(forEval);
                    XmlNodeList objBodyRowList = oldXmlRow.SelectNodes("root/row");
                    XmlNodeList colList = oldXmlRow.SelectNodes("root/col");
                    // Column names come from the children of the first col node. If the XML has no
                    // col node, colList[0] is null and reading ChildNodes throws, which ends the
                    // save with that error.
                    XmlNodeList columnList = colList[0].ChildNodes;


                    // Three display column names are mapped case-insensitively to stored field
                    // names with an F prefix; for example "processgrade" becomes "FProcessGrade".
                    // Other columns pass through unchanged.
                    foreach (XmlNode columnListNode in columnList)
                    {
                        if (columnListNode.InnerXml.Equals("ProcessSummary", StringComparison.OrdinalIgnoreCase))
                        {
                            columnListNode.InnerXml = "FProcessSummary";
                        }
                        else if (columnListNode.InnerXml.Equals("ProcessAppraise", StringComparison.OrdinalIgnoreCase))
                        {
                            columnListNode.InnerXml = "FProcessAppraise";
                        }
                        else if (columnListNode.InnerXml.Equals("ProcessGrade", StringComparison.OrdinalIgnoreCase))
                        {
                            columnListNode.InnerXml = "FProcessGrade";
                        }
                    }

                    // 取出表单重新保存
                    if (objBodyRowList != null)
                    {
                        // Each row's cells are saved separately, together with the renamed column
                        // list.
                        foreach (XmlNode tableRow in objBodyRowList)
                        {
                            XmlNodeList bodyColumnList = tableRow.ChildNodes;

                            Objective.SaveObjectSummary(bodyColumnList, columnList);
                        }
                    }


                }
                #endregion
                #region 分数保存
                ArrayList objectivecollection = objectiveProcInsts.ObjectiveCollection;
                TypeAndSendEnum KPITypeAndSendType = sln.KPICategoryAndSendType;
                // Same choice as in SaveInputInfo between level data (levelScoreType 1 or block
                // sending) and plain scores, but applied to the custom item format.
                if (levelScoreType == 1
                        || KPITypeAndSendType == TypeAndSendEnum.BlockSend)
                {
                    // Items are separated by the two-character token "#`", and each item is
                    // "scorePart$text$indicatorId". In level mode scorePart is "configId|score";
                    // in plain mode it is a bare score. Example in plain mode: "80$good$<id>"
                    // stores 80 with the text "good" for indicator <id>.
                    string[] tempProcessAll = Regex.Split(pointData, "#`");
                    string[] tempAppraiseArray = tempProcessAll[0].Split('$');
                    string[] tempArrayOne = tempAppraiseArray[0].Split('|');
                    // A three-part first scorePart stores nothing on this path. Any other shape is
                    // read item by item as level data.
                    if (tempArrayOne.Length != 3) //分等级考核 方案中选择了节点配置
                    {
                        for (int i = 0; i < tempProcessAll.Length; i++)//2010-01-06 增加维度指标
                        {
                            decimal score = 0.0M;
                            Guid nodeConfigID = Guid.Empty;
                            string[] tempAllData = tempProcessAll[i].Split('$');
                            string tempProcData = tempAllData[0];
                            // Every item needs an indicator ID in its third '$' part; a missing or
                            // malformed one throws and ends the save.
                            Guid tempIndicatorId = new Guid(tempAllData[2]);
                            // An empty scorePart stores score 0 with Guid.Empty; a non-empty one
                            // must be "configId|score" or parsing throws.
                            if ((tempProcData == "") || (tempProcData == null))
                            {
                                nodeConfigID = Guid.Empty;
                                score = 0;
                            }
                            else
                            {
                                string[] onepointdata = tempProcData.Split('|');
                                nodeConfigID = new Guid(onepointdata[0]);
                                score = decimal.Parse(onepointdata[1]);
                            }

                            // With scoring on, the score goes in with its category ID (block
                            // sending) or config ID. With scoring off, only the text is stored,
                            // plus the parsed score when one was given.
                            if (isAllowPoint)
                            {
                                if (KPITypeAndSendType == TypeAndSendEnum.BlockSend)
                                {
                                    Guid kpiCategoryID = nodeConfigID;
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, tempIndicatorId, tempAllData[1], score, Guid.Empty, kpiCategoryID);
                                }
                                else
                                {
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, tempIndicatorId, tempAllData[1], score, nodeConfigID, Guid.Empty);
                                }
                            }
                            else
                            {
                                if (tempProcData == "" || tempProcData == null)
                                {
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, tempIndicatorId, tempAllData[1]);
                                }
                                else
                                {
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, tempIndicatorId, tempAllData[1], score);
                                }
                            }
                        }
                    }
                }
                else
                {
                    string[] tempProcessAll = Regex.Split(pointData, "#`");
                    string[] tempAppraiseArray = tempProcessAll[0].Split('$');
                    string[] tempArrayOne = tempAppraiseArray[0].Split('|');
                    // A one-part first scorePart selects bare scores. Two parts is accepted but
                    // stores nothing here, and any other count throws "onedata format is wrong".
                    if (tempArrayOne.Length == 1) //按照目标，分数考核 方案中没选择节点配置
                    {
                        for (int i = 0; i < tempProcessAll.Length; i++)//2010-01-06 增加维度指标
                        {
                            decimal score = 0.0M;
                            string[] tempAllData = tempProcessAll[i].Split('$');
                            string tempProcData = tempAllData[0];
                            // Example: item "$$<id2>" gives an empty scorePart, so with scoring on
                            // it stores 0 and with scoring off only the empty text for <id2>.
                            Guid tempIndicatorId = new Guid(tempAllData[2]);
                            if ((tempProcData == "") || (tempProcData == null))
                            {
                                score = 0;
                            }
                            else
                            {
                                score = decimal.Parse(tempProcData);
                            }
                            // With scoring on, every item stores its score, 0 when empty. With
                            // scoring off, a given score is still stored alongside the text.
                            if (isAllowPoint)
                            {
                                ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, tempIndicatorId, tempAllData[1], score);
                            }
                            else
                            {
                                if (tempProcData == "" || tempProcData == null)
                                {
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, tempIndicatorId, tempAllData[1]);
                                }
                                else
                                {
                                    ObjectiveDetailData.UpdateObjectiveDetailData(activityInsts.Id, tempIndicatorId, tempAllData[1], score);
                                }
                            }
                        }
                    }
                    else if (tempArrayOne.Length != 2)
                    {
                        throw new Exception("onedata format is wrong");
                    }
                }
                // Here the total is recalculated outside the level/plain branches, but still only
                // when scoring is allowed and after all detail writes.
                if (isAllowPoint)
                {
                    objectiveProcInsts.Score = ObjectiveProcInsts.CalculateTotalScore(objectiveProcInsts);
                }

                #endregion
                #region 业务数据控制
                // Same workflow and message handling as SaveInputInfo, except that Submit receives
                // formCustomType 1 so its links open the custom form page.
                if ((flag == (int)ObjectiveProcInstsType.OK) ||
                    (flag == (int)ObjectiveProcInstsType.BACK))
                {
                    // A forward submit with no back activity.
                    if (flag == (int)ObjectiveProcInstsType.OK)
                    {
                        //提交
                        Submit(activityInstance, activityInstance.Definition, procInst, objectiveProcInsts, activityInsts, false, sln, assignmentid, null, isBatch, out assignmentTemp, 1, proxyID);
                    }
                    // A bounce-back to backActvitiId; Submit returns the created message IDs in
                    // assignmentTemp.
                    if (flag == (int)ObjectiveProcInstsType.BACK)
                    {
                        //打回
                        Submit(activityInstance, activityInstance.Definition, procInst, objectiveProcInsts, activityInsts, true, sln, assignmentid, backActvitiId, isBatch, out assignmentTemp, 1, proxyID);
                    }


                    #region 消息处理
                    // Without a msgid this stays Guid.Empty and blocks the batch close and the
                    // concurrent drop below.
                    Guid msgOldGuid = Guid.Empty;

                    if (msgid != null && msgid != "")
                    {
                        msgOldGuid = new Guid(msgid);
                    }

                    // Batch messages close only when all related rows are handled; single messages
                    // close at once.
                    if (isBatch)
                    {
                        Guid activityDefId = new Guid(activityInstance.ActivityDefinitionId);
                        // Status rows are looked up for this node definition, period, operator
                        // employee and message.
                        DataTable dtStatus = ObjectiveActivityInstsActor.GetActivityMsgStatus(activityDefId, prd.Id, employee.ID, msgOldGuid);
                        if (dtStatus.Rows.Count > 0)
                        {
                            int completedMsg = 0;   //统计当前批量消息由几条，几条被处理了
                            for (int k = 0; k < dtStatus.Rows.Count; k++)
                            {
                                string rst = dtStatus.Rows[k]["Status"].ToString();
                                // Rows with Status "4" or "5" are counted; any other value keeps
                                // the batch message open.
                                if (rst == "5" || rst == "4")
                                {
                                    completedMsg += 1;
                                }
                            }
                            if (completedMsg == dtStatus.Rows.Count && msgOldGuid != Guid.Empty) //db中消息数=当前节点配置批量消息列表状态已处理数
                            {
                                Message.UpdateDealStatus(msgOldGuid);
                            }
                        }

                        #region 当为并行节点打回到分支节点时，处于并行节点（与打回节点平级）的批量消息被会产生冲剩余消息，便把冲剩余消息删除
                        // Removes actor rows of sibling nodes that share this node's PriorActivity
                        // value after a batch bounce-back, as in SaveInputInfo.
                        if (flag == (int)ObjectiveProcInstsType.BACK)
                        {
                            Guid procInstId = objectiveProcInsts.Id;
                            string sql = @"delete  FROM AP_Objective_ActivitiesActor WHERE FProcInstID=? AND FActivityinstid In
										(
										select Nodeid from AP_Objective_Activities where Nodeid in
										 (
										select FActivityInstID from AP_Objective_ActivitiesActor WHERE FNodeDefineID in
										   (
										select ActivityId from Wf_ActivityAttributes where AttributeValue
										in
											 (
												select AttributeValue from Wf_ActivityAttributes where ActivityId=? AND AttributeKey='PriorActivity'
											 ) AND ActivityId<> ?
										   )
										AND FProcInstID=?
										 )
										)";
                            // The parameter values follow the placeholder order in the statement.
                            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("FProcInstID", procInstId),
                                                  DbUtils.MakeGuidInParam("ActivityId", activityDefId),
                                                  DbUtils.MakeGuidInParam("ActivityId", activityDefId),
                                                  DbUtils.MakeGuidInParam("FProcInstID", procInstId));
                        }
                        #endregion
                    }
                    else
                    {
                        // A single-form save closes the passed message right away.
                        if (msgid != null && msgid != "")
                        {
                            Message.UpdateDealStatus(msgOldGuid);
                        }

                        #region 处理并发消息与分支节点并且打回到并发节点时，并发节点产生冲剩余消息，实行把消息删除
                        // Messages created by this bounce-back are passed to
                        // ConcurrentMessageDrop, and the actor rows of the message IDs it returns
                        // are removed.
                        if (flag == (int)ObjectiveProcInstsType.BACK && msgOldGuid != Guid.Empty && assignmentTemp != "")
                        {
                            ArrayList droppedMessageIds = Message.ConcurrentMessageDrop(objectiveProcInsts.Id, assignmentTemp);
                            foreach (Guid droppedMessageId in droppedMessageIds)
                            {
                                ObjectiveActivityInstsActor.DeleteByMessage(droppedMessageId);
                            }
                        }

                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                //单条操做过程中产生错误时已处理的消息状态修改为已被处理
                if (!isBatch && flag == (int)ObjectiveProcInstsType.OK)
                {
                    // A failed single-form submit still closes the passed message so the task
                    // leaves the pending list.
                    if (msgid != null && msgid != "")
                    {
                        Message.UpdateDealStatus(new Guid(msgid));
                    }
                }
                // The caller receives the exception text instead of a fault.
                return ex.Message.ToString();
            }
            // Reached only after every step above succeeded.
            ContextUtil.SetComplete();
            return "true";
        }
        #endregion

        #region 保存反馈输入信息[添加事务性保持]
        /// <summary>
        /// Updates only the remark and feedback of one form's activity record, with no scores,
        /// workflow moves or messages. Exceptions are not caught here, so they reach the caller as
        /// SOAP faults.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public string SaveRemarkInfo(string objectiveProcInstId, string wfActivityInstId,
                                  string remark, int flag, string feedback)
        {
            //just for batch appraise
            WfClientManager wfclientManager = new WfClientManager();
            // A null activity aborts the context and throws, just as the save methods do, but
            // without a catch of its own.
            Kingdee.Erp.Base.Workflow.Client.ActivityInstance activityInstance = wfclientManager.Client.GetActivityInstance(wfActivityInstId);

            if (activityInstance == null)
            {
                ContextUtil.SetAbort();
                throw new Exception("Invaild activityId"); //是的，这个ID是无效的！
            }
            // When remark is the literal "isbatch", no label is appended even for flag 0, and the
            // remark is passed on unchanged.
            if (flag == 0 && remark != "isbatch") //打回
            {
                remark += "\n" + HRResource.GetResource("打回信息：", "009036041529") + feedback;
            }
            // Remark and feedback are URL-decoded before they are stored.
            ObjectiveActivityInsts.UpdateRemarkInfo(new Guid(objectiveProcInstId), new Guid(wfActivityInstId), Server.UrlDecode(remark), Server.UrlDecode(feedback));
            return "true";

        }
        #endregion

        #region 提交业务数据控制[Submit]
        //保存输入内容

        void Submit(Kingdee.Erp.Base.Workflow.Client.ActivityInstance activityInstance, Kingdee.Erp.Base.Workflow.Client.ActivityDefinition activity, Kingdee.Erp.Base.Workflow.Client.ProcessInstance procInst,
                        ObjectiveProcInsts objectiveProcInsts, ObjectiveActivityInsts objectiveActivityInsts,
                        bool isBackSumit, Solution solution, string assignmentid, string backActvitiId, bool isBatch,
                        out string sendMessageIds, int formCustomType, string proxyID)
        {
            #region 步骤：
            //1.得到处理人
            //2.如果流程已完成，则更改流程实例状态并通知
            //3.如果不是最后一步，则表示输入及转折过程，做以下工作
            //3.1.插入下个目标考核活动实例
            //3.2.插入目标明细数据
            //3.3.创建消息
            #endregion

            sendMessageIds = "";
            // Exactly one of these is loaded, depending on exam type: objEmployee for person
            // appraisals, objExamedOrg for organisation appraisals. Message texts read the
            // matching one, and in organisation mode objEmployee is later reused for the unit
            // manager.
            Employee objEmployee = null;
            OrganizationalUnit objExamedOrg = null;

            // With a proxy, user is the principal's, so the actor ID and message sender below are
            // the principal rather than the logged-in user.
            User user;
            Employee employee;
            GetCurrentOperator(proxyID, out user, out employee);

            // performId is an employee ID for person appraisals and an organisational unit ID for
            // organisation appraisals.
            Guid performId = objectiveProcInsts.PerformerId; //被考核人

            ExamTypeEnum examType = objectiveProcInsts.ExamineType;
            if (examType == ExamTypeEnum.PersonExam)
            {
                objEmployee = Employee.GetEmployee(performId);
            }
            else if (ExamTypeEnum.OrgExam == examType)
            {
                objExamedOrg = OrganizationalUnit.GetOrganizationalUnit(performId);
            }

            // The acting user's owner ID is recorded as actor on the current activity record
            // before the assignment is submitted.
            objectiveActivityInsts.ActorId = user.Owner.ID;

            ArrayList resultList;
            bool isFinished;
            string actorName;
            bool isSubmitted = false;
            // With a proxy, the submission runs inside a ProxyModeLocker for this proxy and
            // assignment, which is released when the using block ends; without one it is submitted
            // directly. The second argument is 0 for a bounce-back and 1 for a forward submit.
            if (!string.IsNullOrEmpty(proxyID))
            {
                using (new Kingdee.HR.Base.ProxyModeLocker(proxyID, assignmentid))
                {
                    // A true result is handled as the end of the appraisal: the form is marked
                    // FORMERLYOK and a completion notice is sent. A false result fills resultList
                    // with the next activities and, when a node has no actor, sets actorName to
                    // that node's name.
                    if (AssignmentManager.SubmitAssignment(assignmentid, isBackSumit ? 0 : 1, backActvitiId, out resultList, out isFinished, out actorName))
                    {
                        isSubmitted = true;
                    }
                }
            }
            else if (AssignmentManager.SubmitAssignment(assignmentid, isBackSumit ? 0 : 1, backActvitiId, out resultList, out isFinished, out actorName))
            {
                isSubmitted = true;
            }

            // Period ID used in every link and actor lookup below.
            Guid periodId = objectiveProcInsts.Period.Id;

            if (isSubmitted)
            {
                #region 成功处理节点时的操作
                // Form status becomes FORMERLYOK before any completion message is built.
                objectiveProcInsts.Status = ObjectiveProcInstsType.FORMERLYOK;
                string sendMessage;
                // For a person the text joins task title, solution and period. For an organisation
                // the localized template takes org name, task title, solution and period in that
                // order.
                if (examType == ExamTypeEnum.PersonExam)
                {
                    sendMessage = HRResource.GetResource("您的{0}流程“", "009036041517");

                    sendMessage = string.Format(sendMessage, objectiveProcInsts.Period.TaskTitleName) + solution.Name + HRResource.GetResource("”【", "009036041530") + objectiveProcInsts.Period.Name + HRResource.GetResource("】", "009036041531") + HRResource.GetResource("已经完成", "009036041518");

                }
                else
                {
                    sendMessage = HRResource.GetResource("{0}的组织{1}已经完成，考核方案：{2}，考核周期：{3}", "009036041556");
                    sendMessage = string.Format(sendMessage, objExamedOrg.Name, objectiveProcInsts.Period.TaskTitleName, solution.Name, objectiveProcInsts.Period.Name);
                }
                #region 消息通知  目标考核
                //普通考核表
                string apFormName = "ObjectiveAppraisalForm.aspx";
                // formCustomType 1 switches the link to the custom form page; 0 keeps the standard
                // page.
                if (formCustomType == 1)
                {
                    apFormName = "ObjectiveAppraisalCustomForm.aspx";
                }
                // Relative link with PeriodId and EmployeeId. performId is passed as EmployeeId
                // even when it is an organisation ID.
                string objectiveAppraisalFormUrl1 = string.Format("Appraisal/{0}?PeriodId="
                    + periodId + "&EmployeeId=" + performId.ToString(), apFormName);
                string btntitle1 = HRResource.GetResource("查看考核结果", "009036041521");
                string title1 = HRResource.GetResource("点击", "009036041546");
                // Window features for the dialog: 700x550, centred, no help, resize or status bar.
                string linkInfo2 = @"'dialogWidth:700px;dialogHeight:550px;center:yes;help:no;resizable:no;status:no;'";
                string jsPointEvent1 = @"showDialogBox('../DialogBox.aspx','" + objectiveAppraisalFormUrl1 + @"','" + btntitle1 + "'," + linkInfo2 + ");";
                // The notice body is HTML whose link calls showDialogBox in the browser with the
                // dialog page, the form URL, the button caption and these features.
                string htmlMessage1 = title1 + "<a href=\"#\" onclick=\"javascript:" + jsPointEvent1 + "\">" + btntitle1 + "</a><br>";
                string inform = htmlMessage1;
                // A person appraisal notifies the performer directly.
                if (examType == ExamTypeEnum.PersonExam)
                {
                    Message.SendMessageForSingle(objEmployee.userID, user.ID, sendMessage, inform, HRMSRuntime.DbSetting.MachineName, objectiveProcInsts.Id);
                }
                else
                {
                    // An organisation appraisal notifies the first unit manager returned for this
                    // solution and unit.
                    DataTable tempTable = Solution.GetUnitManagerInfo(solution.Id, performId);
                    if (tempTable.Rows.Count > 0)
                    {
                        objEmployee = Employee.GetEmployee((Guid)tempTable.Rows[0]["EM_ID"]);
                    }
                    else
                    {
                        // Without a unit manager, no completion notice is sent and Submit returns
                        // quietly after the status change.
                        return;
                    }
                    Message.SendMessageForSingle(objEmployee.userID, user.ID, sendMessage, inform, HRMSRuntime.DbSetting.MachineName, objectiveProcInsts.Id);
                }
                #endregion
                #endregion
            }
            else
            {
                // No next activity together with the finished flag means no actor could be found
                // for the next step. The batch text is shorter; the single-form text also says the
                // task moves to the handled list.
                if (resultList.Count == 0)
                {
                    if (isFinished)
                    {
                        if (isBatch)
                        {
                            throw new Exception(HRResource.GetResource("找不到下一节点的处理人", "009036041547"));
                        }
                        else
                        {
                            throw new Exception(HRResource.GetResource("找不到下一节点的处理人，无法再提交该任务，且该任务被自动转入已处理任务列表中", "009036041548"));
                        }
                    }

                }

                // A non-empty actorName names a node without an actor and always aborts the submit
                // with that name inserted in the localized template.
                if (actorName != "" && actorName != null)
                {
                    if (isBatch)
                    {
                        string tempMsg = HRResource.GetResource("节点[{0}]找不到处理人", "009036041549");
                        throw new Exception(string.Format(tempMsg, actorName));
                    }
                    else
                    {
                        string tempMsg = HRResource.GetResource("节点[{0}]找不到处理人，无法再提交该任务，且该任务被自动转入已处理任务列表中", "009036041550");
                        throw new Exception(string.Format(tempMsg, actorName));
                    }
                }

                // One client for the activity instance lookups in the loop below.
                WfClientManager wfclientManager = new WfClientManager();
                #region 不是最后一步，则继续求得下一处理人的ID
                // Each entry is one next activity, and all of the steps below run once per
                // activity.
                foreach (AcitivityInstanceInfor acitivityInstanceInfor in resultList)
                {
                    Guid actorId = Guid.Empty;

                    // actorId is taken from the first assignment resource only; it stays
                    // Guid.Empty if the activity has no assignment.
                    foreach (DictionaryEntry item in acitivityInstanceInfor.Assignment)
                    {
                        WfResource val = (WfResource)item.Value;
                        actorId = new Guid(val.Key);
                        break;
                    }
                    bool foundCurrentActivity = false;

                    #region 处理驳回时的状态复原
                    // Forward submit: if this form already has a record for the next node's
                    // definition (the flow has returned to it), that record is reopened as
                    // Reopened and pointed at the new workflow activity instance. Otherwise a new
                    // record and its detail rows are created.
                    if (!isBackSumit)
                    {
                        ObjectiveActivityInsts currentActivityInst = null;
                        ArrayList actCollect = objectiveProcInsts.ObjectiveActivityInstsCollection;
                        string actDefined = acitivityInstanceInfor.ActivityDefId; //当前所处节点
                        foreach (ObjectiveActivityInsts objActivityInst in actCollect)
                        {
                            // Compares definition IDs as strings, so a match needs the same
                            // textual form of the ID.
                            if (objActivityInst.WfActivityInstance.Definition.Id == actDefined.ToString())
                            {
                                currentActivityInst = objActivityInst;
                                foundCurrentActivity = true;
                                break;
                            }
                        }
                        if (foundCurrentActivity)
                        {
                            currentActivityInst.Status = ObjectiveActivityType.Reopened;
                            currentActivityInst.WfActivityInstance = wfclientManager.Client.GetActivityInstance(acitivityInstanceInfor.ActivityInstId); //动态加载节点实例
                        }
                        else
                        {
                            // The new record is owned by the first assignment's actor.
                            currentActivityInst = ObjectiveActivityInsts.CreateActivityInsts(objectiveProcInsts.Id, new Guid(acitivityInstanceInfor.ActivityInstId), actorId);
                            ArrayList objectives = objectiveProcInsts.ObjectiveCollection;
                            // Detail rows of the activity being submitted, used to carry
                            // formula-based points forward.
                            DataTable tmpdt = objectiveActivityInsts.DetailData;
                            foreach (Objective objective in objectives) //确定本次活动中目标分配了节点
                            {
                                // Objectives without a formula get empty detail rows. Formula
                                // objectives copy their current Point from the submitted activity,
                                // and a missing row, DBNull or unparsable value becomes 0.
                                // Example: Point "87.5" carries 87.5, while Point "abc" carries 0.
                                if (objective.FormulaID == Guid.Empty)
                                {
                                    ObjectiveDetailData.CreateObjectiveDetailData(currentActivityInst.Id, objective.Id);
                                }
                                else
                                {
                                    DataRow[] rows = tmpdt.Select("ObjectiveID='" + objective.Id.ToString() + "'");
                                    if (rows.Length > 0)
                                    {
                                        if (DBNull.Value == rows[0]["Point"])
                                        {
                                            ObjectiveDetailData.CreateObjectiveDetailData(currentActivityInst.Id, objective.Id, 0);
                                        }
                                        else
                                        {
                                            decimal tmppoint = 0;
                                            try
                                            {
                                                tmppoint = decimal.Parse(rows[0]["Point"].ToString());
                                            }
                                            catch
                                            {
                                                tmppoint = 0;
                                            }
                                            ObjectiveDetailData.CreateObjectiveDetailData(currentActivityInst.Id, objective.Id, tmppoint);
                                        }

                                    }
                                    else
                                    {
                                        ObjectiveDetailData.CreateObjectiveDetailData(currentActivityInst.Id, objective.Id, 0);
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // Bounce-back: the current record returns to Draft, and the target node's
                        // record is set to Opened with the new workflow activity instance. If the
                        // form has no record for that node, nothing is reopened.
                        objectiveActivityInsts.Status = ObjectiveActivityType.Draft;  //打回重做
                        ArrayList actCollect = objectiveProcInsts.ObjectiveActivityInstsCollection;
                        string actDefined = acitivityInstanceInfor.ActivityDefId; //当前所处节点
                        foreach (ObjectiveActivityInsts objActivityInst in actCollect)
                        {
                            if (objActivityInst.WfActivityInstance.Definition.Id == actDefined)
                            {
                                objActivityInst.Status = ObjectiveActivityType.Opened;
                                objActivityInst.WfActivityInstance = wfclientManager.Client.GetActivityInstance(acitivityInstanceInfor.ActivityInstId);
                                break;
                            }
                        }
                    }
                    #endregion

                    #region 到新节点的操作数据插入
                    // Activity definition ID of the next node, used in actor lookups and batch
                    // links.
                    string activityDefId = acitivityInstanceInfor.ActivityDefId;
                    Guid procInstId = objectiveProcInsts.Id;
                    // ID of this performer's KPI category group in the period. It scopes the
                    // configured actor lists and the batch mail key.
                    Guid periodKPICategoryGroupId = PeriodKPICategoryGroup.GetGroupId(periodId, performId);
                    // Batch-send solutions are handled entirely inside this block, which ends with
                    // continue and so skips the single-task messages.
                    if (solution.KPICategoryAndSendType == TypeAndSendEnum.BatchSend)
                    {
                        string batchMessageUrl;
                        if (examType == ExamTypeEnum.PersonExam)
                        {
                            // The batch page link carries examType 0 for persons and 1 for
                            // organisations, plus the group ID.
                            batchMessageUrl = "../Appraisal/BatchAppraise.aspx?nodedefineid=" + activityDefId + "&periodid="
                            + periodId.ToString() + "&activityInstId=" + acitivityInstanceInfor.ActivityInstId + "&examType=0&groupid=" + periodKPICategoryGroupId.ToString();
                        }
                        else
                        {
                            batchMessageUrl = "../Appraisal/BatchAppraise.aspx?nodedefineid=" + activityDefId + "&periodid="
                            + periodId.ToString() + "&activityInstId=" + acitivityInstanceInfor.ActivityInstId + "&examType=1&groupid=" + periodKPICategoryGroupId.ToString();
                        }

                        #region 插入批量节点主表数据
                        string web1_host = HRMSRuntime.DbSetting.MachineName;
                        // Absolute URL for the email body, built from the machine name in the DB
                        // settings. It carries only the node and period, not the activity, exam
                        // type or group parameters.
                        string batchWebUrl = web1_host + "/Appraisal/BatchAppraise.aspx?nodedefineid=" + activityDefId + "&periodid="
                                                + periodId.ToString() + "";

                        string batchInform = "<a href='" + batchWebUrl + "'>" + HRResource.GetResource("请登录系统进行处理", "009036041527") + "</a>";
                        string newMesssageUrl = batchMessageUrl;
                        #endregion

                        #region 插入批量节点配置表数据
                        // One task per assignment. The URL is reset on each pass, so only this
                        // assignment's ID is appended.
                        foreach (DictionaryEntry de2 in acitivityInstanceInfor.Assignment)
                        {
                            batchMessageUrl = newMesssageUrl;
                            WfResource resource = (WfResource)de2.Value;
                            batchMessageUrl += "&assignmentid=" + de2.Key.ToString();
                            string user2Id = resource.Key;
                            Employee employeeTemp = Employee.GetEmployee(new Guid(user2Id));//被配置人
                            // A fresh ID, so the actor row and the message can be inserted under
                            // the same key.
                            Guid messageId = Guid.NewGuid();

                            string configActorNames = "";
                            // Rows configured for this node, receiver, period, exam type and
                            // group. The filter below looks for the current performer among them.
                            DataTable configActors = ObjectiveActivityInstsActor.GetPerformerListAtOneNode(
                                new Guid(activityDefId), new Guid(user2Id), periodId, examType, periodKPICategoryGroupId);
                            string empStr;
                            if (objectiveProcInsts.ExamineType == ExamTypeEnum.PersonExam)
                            {
                                // Filters on the person column EM_ID or the org column OrgID,
                                // depending on exam type.
                                empStr = "EM_ID = '" + performId.ToString() + "'";
                            }
                            else
                            {
                                empStr = "OrgID = '" + performId.ToString() + "'";
                            }
                            DataRow[] rows = configActors.Select(empStr);
                            // If the performer already has an actor row here, only its activity
                            // instance and message ID are updated; no new message is created or
                            // mailed.
                            if (rows.Length > 0)
                            {
                                ObjectiveActivityInstsActor.UpdateActivityInstID(new Guid(rows[0]["FID"].ToString()), new Guid(acitivityInstanceInfor.ActivityInstId), messageId);
                            }
                            else
                            {
                                // Otherwise a new actor row is added, and a batch message naming
                                // the performers is built.
                                ObjectiveActivityInstsActor.AddInfoToNodeActorTable(Guid.NewGuid(), procInstId, new Guid(user2Id),
                                                            new Guid(activityDefId), messageId, new Guid(acitivityInstanceInfor.ActivityInstId));
                                bool isSingleSelection = false;
                                // Names: up to two existing performers, then the current one. With
                                // more than two existing rows, the localized "and others" text and
                                // the total count follow. Example: existing A, B, C and current D
                                // give "A,B,D" followed by that text and (4). With only A existing
                                // the text is "A,D".
                                if (configActors.Rows.Count > 0) //一个节点下N个考核人
                                {
                                    isSingleSelection = false;
                                    for (int n = 0; n < configActors.Rows.Count; n++)
                                    {
                                        if (n >= 2) //只需要得到两个，N个的话拼命名时用“等”
                                        {
                                            break;
                                        }
                                        if (configActorNames != "")
                                        {
                                            configActorNames += ",";
                                        }
                                        configActorNames += configActors.Rows[n]["Name"].ToString();
                                    }
                                    if (configActorNames != "")
                                    {
                                        configActorNames += ",";
                                    }
                                    if (configActors.Rows.Count > 2)
                                    {
                                        if (examType == ExamTypeEnum.PersonExam)
                                        {
                                            configActorNames = configActorNames + objEmployee.Name + HRResource.GetResource("等", "009036041533") + "(" + (configActors.Rows.Count + 1) + HRResource.GetResource("人", "009036041534") + ")";
                                        }
                                        else
                                        {
                                            configActorNames = configActorNames + objExamedOrg.Name + HRResource.GetResource("等", "009036041533") + "(" + (configActors.Rows.Count + 1) + HRResource.GetResource("个组织单元", "009036041551") + ")";
                                        }

                                    }
                                    else
                                    {
                                        if (examType == ExamTypeEnum.PersonExam)
                                        {
                                            configActorNames += objEmployee.Name;
                                        }
                                        else
                                        {
                                            configActorNames += objExamedOrg.Name;
                                        }
                                    }
                                }
                                else
                                {
                                    // No configured rows: the message names only the current
                                    // performer, and no earlier message needs merging.
                                    isSingleSelection = true;
                                    if (examType == ExamTypeEnum.PersonExam)
                                    {
                                        configActorNames = objEmployee.Name;
                                    }
                                    else
                                    {
                                        configActorNames = objExamedOrg.Name;
                                    }
                                }

                                string sendMessage2;
                                // Forward and bounce-back use different templates, and the
                                // bounce-back templates start with a resend label.
                                if (!isBackSumit)
                                {
                                    if (objectiveProcInsts.ExamineType == ExamTypeEnum.PersonExam)
                                    {
                                        sendMessage2 = HRResource.GetResource("请对“", "009036041522") + configActorNames + HRResource.GetResource("”进行“", "009036041523") +
                                                    solution.Name + HRResource.GetResource("”【", "009036041530") + objectiveProcInsts.Period.Name + HRResource.GetResource("】", "009036041531") + objectiveProcInsts.Period.TaskTitleName;
                                    }
                                    else
                                    {
                                        sendMessage2 = HRResource.GetResource("请对{0}进行组织{1}，考核方案：{2}，考核周期：{3}", "009036041553");
                                        sendMessage2 = string.Format(sendMessage2, configActorNames, objectiveProcInsts.Period.TaskTitleName, solution.Name, objectiveProcInsts.Period.Name);
                                    }
                                }
                                else
                                {
                                    if (objectiveProcInsts.ExamineType == ExamTypeEnum.PersonExam)
                                    {
                                        sendMessage2 = HRResource.GetResource("退回重写：请对{0}进行{1}，考核方案：{2}，考核周期：{3}", "009036041557");
                                    }
                                    else
                                    {
                                        sendMessage2 = HRResource.GetResource("退回重写：请对{0}进行组织{1}，考核方案：{2}，考核周期：{3}", "009036041555");
                                    }
                                    sendMessage2 = string.Format(sendMessage2, configActorNames, objectiveProcInsts.Period.TaskTitleName, solution.Name, objectiveProcInsts.Period.Name);
                                }
                                // Queued for BatchSaveInputInfo's email pass under the receiver
                                // and group key, so the last message built for a receiver wins.
                                MessageInfo messageInfo = new MessageInfo(sendMessage2, batchInform, resource.Email, resource.Mobile);
                                string key = user2Id + "&" + periodKPICategoryGroupId;
                                if (_htReceiverInfo.ContainsKey(key))
                                {
                                    _htReceiverInfo[key] = messageInfo;
                                }
                                else
                                {
                                    _htReceiverInfo.Add(key, messageInfo);
                                }

                                // The task message goes into the receiver's pending list with the
                                // batch page URL; no email is sent from here.
                                Message.InsertWorkflowTaskMessage(messageId, employeeTemp.userID, user.ID, sendMessage2, "",
                                                                  batchMessageUrl, objectiveProcInsts.Id, true);    //插入消息待处理列表

                                // Adds the new ID to the comma list returned through
                                // sendMessageIds.
                                if (sendMessageIds.Length != 0)
                                {
                                    sendMessageIds = sendMessageIds + ",";
                                }
                                sendMessageIds = sendMessageIds + messageId.ToString();

                                // When other performers already share a batch message, the first
                                // configured row's message is deleted and every actor row that
                                // pointed to it is moved to the new message, so the receiver keeps
                                // one combined task.
                                if (!isSingleSelection)
                                {
                                    string sql = "Delete from ms_message where id = ?";
                                    DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", new Guid(configActors.Rows[0]["FMessageid"].ToString())));
                                    sql = @"Update AP_Objective_ActivitiesActor 
								Set FMessageid = ?
								Where FMessageid = ?";
                                    DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", messageId), DbUtils.MakeGuidInParam("", new Guid(configActors.Rows[0]["FMessageid"].ToString())));
                                }
                            }
                        }

                        #endregion
                        // Batch handling for this activity is done; continue skips the per-person
                        // task messages below.
                        continue; //2009-07-03
                    }
                    #endregion

                    string sendMessage;
                    // Single-task text names the performer's org unit and name, or uses the
                    // organisation template. The bounce-back prefix is added afterwards.
                    if (objectiveProcInsts.ExamineType == ExamTypeEnum.PersonExam)
                    {
                        sendMessage = HRResource.GetResource("请对“", "009036041522") + objEmployee.OrgUnitName + " " + objEmployee.Name + HRResource.GetResource("”进行“", "009036041523") +
                                            solution.Name + HRResource.GetResource("”【", "009036041530") + objectiveProcInsts.Period.Name + HRResource.GetResource("】", "009036041531") + objectiveProcInsts.Period.TaskTitleName;

                    }
                    else
                    {
                        sendMessage = HRResource.GetResource("请对{0}进行组织{1}，考核方案：{2}，考核周期：{3}", "009036041553");
                        sendMessage = string.Format(sendMessage, objExamedOrg.Name, objectiveProcInsts.Period.TaskTitleName, solution.Name, objectiveProcInsts.Period.Name);
                    }

                    if (isBackSumit)
                    {
                        sendMessage = HRResource.GetResource("退回重写：", "009036041526") + sendMessage;
                    }

                    // formCustomType chooses the form page used by both the email link and the
                    // task link.
                    string apFormName = "ObjectiveAppraisalForm.aspx";
                    if (formCustomType == 1)
                    {
                        apFormName = "ObjectiveAppraisalCustomForm.aspx";
                    }
                    // The email link is absolute, prefixed with the machine name. The task link
                    // below is relative and also carries the activity instance ID.
                    string webUrl = HRMSRuntime.DbSetting.MachineName + string.Format("/Appraisal/{0}?PeriodId=" + periodId + "&EmployeeId=" + performId.ToString(), apFormName);
                    string inform = "<a href='" + webUrl + "'>" + HRResource.GetResource("请登录系统进行处理", "009036041527") + "</a>";

                    string messageUrl = string.Format("../Appraisal/{0}?PeriodId=" + periodId + "&EmployeeId="
                                                      + performId.ToString() + "&activityInstId=" + acitivityInstanceInfor.ActivityInstId, apFormName);

                    string newmessageUrl = messageUrl;
                    // One task per assignment resource, each with its own assignment ID in the
                    // URL.
                    foreach (DictionaryEntry de in acitivityInstanceInfor.Assignment)
                    {
                        string sendMessage1 = sendMessage;
                        messageUrl = newmessageUrl;

                        WfResource resource = (WfResource)de.Value;

                        messageUrl += "&assignmentid=" + de.Key.ToString();
                        string user2Id = resource.Key;
                        Guid messageId = Guid.Empty;
                        DataTable configActors = ObjectiveActivityInstsActor.GetPerformerListAtOneNode(
                                            new Guid(activityDefId), new Guid(user2Id), periodId, examType, periodKPICategoryGroupId);
                        // When the receiver is the performer on a forward person appraisal, the
                        // text asks for a self-appraisal instead.
                        if (!isBackSumit && objectiveProcInsts.ExamineType == ExamTypeEnum.PersonExam && user2Id == performId.ToString())
                        {
                            sendMessage1 = HRResource.GetResource("请自评您的“", "009036041525") + solution.Name + HRResource.GetResource("”【", "009036041530") + objectiveProcInsts.Period.Name + HRResource.GetResource("】", "009036041531") + objectiveProcInsts.Period.TaskTitleName;
                        }

                        // The receiver is looked up as an employee from the resource key, and its
                        // userID addresses the task.
                        Employee receiver = Employee.GetEmployee(new Guid(resource.Key));

                        string empStr;
                        if (objectiveProcInsts.ExamineType == ExamTypeEnum.PersonExam)
                        {
                            empStr = "EM_ID = '" + performId.ToString() + "'";
                        }
                        else
                        {
                            empStr = "OrgID = '" + performId.ToString() + "'";
                        }
                        // SendTaskForSingle returns the new message ID, which is added to the list
                        // and stored on the actor row.
                        messageId = Message.SendTaskForSingle(receiver.userID, user.ID, sendMessage1, inform, messageUrl, objectiveProcInsts.Id); //插入消息待处理列表

                        if (sendMessageIds.Length != 0)
                        {
                            sendMessageIds = sendMessageIds + ",";
                        }
                        sendMessageIds += messageId;

                        // The performer's existing actor row here is updated; otherwise a new one
                        // is added with this message.
                        DataRow[] rows = configActors.Select(empStr);
                        if (rows.Length > 0)
                        {
                            ObjectiveActivityInstsActor.UpdateActivityInstID(new Guid(rows[0]["FID"].ToString()), new Guid(acitivityInstanceInfor.ActivityInstId), messageId);
                        }
                        else
                        {
                            ObjectiveActivityInstsActor.AddInfoToNodeActorTable(Guid.NewGuid(), procInstId, new Guid(user2Id),
                                new Guid(activityDefId), messageId, new Guid(acitivityInstanceInfor.ActivityInstId));
                        }
                    }


                }
                #endregion
            }
        }

        #endregion

        #region 方案重启
        [WebMethod(EnableSession = true)]
        public string Restart(string employeeId, string periodId)
        {
            // Looks up the form by employee and period. No form gives "false" without changing
            // anything.
            ObjectiveProcInsts objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(employeeId), new Guid(periodId));
            if (objectiveProcInsts == null)
            {
                return "false";
            }
            // Any failure during the restart aborts the context and returns "false"; the exception
            // text is discarded.
            try
            {
                RestartByObjectiveProcInst(objectiveProcInsts.Id.ToString());
            }
            catch
            {
                ContextUtil.SetAbort();
                return "false";
            }
            ContextUtil.SetComplete();
            return "true";
        }

        [WebMethod(EnableSession = true)]
        public void RestartByObjectiveProcInst(params object[] paramList)
        {
            // The form ID must be the first params value and must be a string, because it is cast
            // directly.
            string objectiveProcInstId = (string)paramList[0];
            ObjectiveProcInsts objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(objectiveProcInstId));
            Employee objEmployee = null;
            OrganizationalUnit objExamedOrg = null;

            ExamTypeEnum examType = objectiveProcInsts.ExamineType;
            // performId is an employee ID or an organisational unit ID, depending on exam type.
            Guid performId = objectiveProcInsts.PerformerId; //被考核人

            WfClientManager wfclientManager = new WfClientManager();
            #region 重启节点
            // The old workflow instance is read for its definition ID and then deleted, before any
            // appraisal data is dropped. The definition ID is used to start the new instance
            // later.
            string defProcInstID = objectiveProcInsts.WfProcInstID.ToString();
            string flowId = wfclientManager.Client.GetProcessInstance(defProcInstID).ProcessDefinitionId;
            wfclientManager.Client.DeleteProcessInstance(defProcInstID);

            Period prd = objectiveProcInsts.Period;
            Guid periodId = prd.Id;
            string periodTitle = prd.TaskTitleName;
            Guid periodKPICategoryGroupId = PeriodKPICategoryGroup.GetGroupId(periodId, performId);
            Solution sln = prd.Solution;
            // actionObject is the position passed to the workflow start: the performer's primary
            // position for persons, or the unit manager's configured position for organisations.
            string actionObject;
            if (ExamTypeEnum.PersonExam == examType)
            {
                objEmployee = Employee.GetEmployee(performId);
                actionObject = objEmployee.PrimaryPosition.ID.ToString();
            }
            else
            {
                // An organisation restart needs a unit manager; without one the method returns
                // here and none of the later steps run.
                objExamedOrg = OrganizationalUnit.GetOrganizationalUnit(performId);
                DataTable unitManagerInfo = Solution.GetUnitManagerInfo(sln.Id, performId);

                Guid managerId = Guid.Empty;
                if (unitManagerInfo.Rows.Count > 0)
                {
                    managerId = new Guid(unitManagerInfo.Rows[0]["EM_ID"].ToString());
                    objEmployee = Employee.GetEmployee(managerId);
                    actionObject = unitManagerInfo.Rows[0]["FPositionID"].ToString();
                    // If the manager no longer holds the configured position, the manager's
                    // primary position is used, when one exists.
                    if (!PositionEmployee.IsExistPosition(managerId, new Guid(actionObject)))
                    {
                        Position empPosition = objEmployee.PrimaryPosition;
                        if (empPosition != null)
                        {
                            actionObject = empPosition.ID.ToString();
                        }
                    }
                }
                else
                {
                    return;
                }
            }

            #region 批量、普通消息删除

            // Batch messages are dropped only when exactly one actor row refers to them, so a
            // message shared with other forms survives. Other solutions drop all of the form's
            // messages.
            if (sln.KPICategoryAndSendType == TypeAndSendEnum.BatchSend)
            {
                DataTable messageInfo = ObjectiveActivityInstsActor.GetMsgListByProc(objectiveProcInsts.Id);

                foreach (DataRow dr in messageInfo.Rows)
                {
                    ArrayList list = ObjectiveActivityInstsActor.GetListByMessage(new Guid(dr["Fmessageid"].ToString()));

                    if (list.Count == 1)
                    {
                        Guid id = ((ObjectiveActivityInstsActor)list[0]).MessageID;
                        Message.MessageDropByID(id);
                    }
                }
            }
            else
            {
                Message.MessageDrop(objectiveProcInsts.Id);
            }
            #endregion

            // Called with the form ID after the messages are gone; the loaded object is still used
            // below for its ID, performer and objectives.
            ObjectiveProcInsts.DropObjectiveProcInsts(objectiveProcInsts.Id);

            #region D.排除为了判定而建的PeriodSummary

            // Both summary records are removed, so the restarted form starts without summary or
            // view-confirmation data.
            PeriodSummary tempObj = PeriodSummary.GetPeriodSummary(performId, periodId, (int)ConfigInfoType.SummaryType);
            if (tempObj != null)
            {
                tempObj.Delete();
            }
            tempObj = PeriodSummary.GetPeriodSummary(performId, periodId, (int)ConfigInfoType.ViewType);
            if (tempObj != null)
            {
                tempObj.Delete();
            }

            #endregion

            #region 处理到第一个流程节点
            string newProcInstId;
            ArrayList resultList;
            // Starts the stored flow definition again, passing the form ID, the starter's employee
            // ID, user ID and name, and actionObject. The starter is the performer for persons and
            // the unit manager for organisations.
            Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(flowId, objectiveProcInstId, objEmployee.ID.ToString(), objEmployee.userID.ToString(), objEmployee.Name, actionObject, out newProcInstId, out resultList);
            // An empty result list means no first-node actor was found, and the restart fails with
            // that message.
            if (resultList.Count == 0)
            {
                throw new Exception(HRResource.GetResource("找不到下一节点的处理人，无法重启目标流程", "009036041552"));
            }
            // Only the first returned activity supplies the instance and definition IDs used for
            // the new record and links.
            AcitivityInstanceInfor acitivityInstanceInfor = (AcitivityInstanceInfor)resultList[0];
            string actInstId = acitivityInstanceInfor.ActivityInstId;
            string actDefId = acitivityInstanceInfor.ActivityDefId;

            // The form is pointed at the new workflow instance before its first activity record is
            // created.
            objectiveProcInsts.SetProcInstsId(new Guid(newProcInstId));

            //3.1-打开目标考核流程实例和活动实例
            ObjectiveActivityInsts objectiveActivityInsts = ObjectiveActivityInsts.CreateActivityInsts(objectiveProcInsts.Id,
                                                            new Guid(actInstId),
                                                            objEmployee.ID);
            //3.2-插入目标明细数据
            ArrayList objectives = objectiveProcInsts.ObjectiveCollection;
            // Formula objectives get their point computed now and rounded to 2 decimals, so 87.456
            // becomes 87.46; other objectives get empty detail rows.
            foreach (Objective objective in objectives)
            {
                if (objective.FormulaID != Guid.Empty)
                {
                    decimal tmppoint = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.Compute(objective.FormulaID, objectiveProcInsts.PerformerId, examType);
                    tmppoint = Math.Round(tmppoint, 2);
                    ObjectiveDetailData.CreateObjectiveDetailData(objectiveActivityInsts.Id, objective.Id, tmppoint);
                }
                else
                {
                    ObjectiveDetailData.CreateObjectiveDetailData(objectiveActivityInsts.Id, objective.Id);
                }
            }
            #endregion

            #region 消息推送
            string web1_host = HRMSRuntime.DbSetting.MachineName;
            string msg;
            string web2Url;
            string messageUrl;

            #region 消息通知 目标考核
            // Non-batch solutions name the performer and link to the form. Batch solutions put the
            // placeholder "@@@@" in the text, which is replaced per receiver with performer names
            // further down.
            if (sln.KPICategoryAndSendType != TypeAndSendEnum.BatchSend)
            {
                if (examType != ExamTypeEnum.OrgExam)
                {
                    msg = HRResource.GetResource("请重新对“", "009036041528") + objEmployee.Name + HRResource.GetResource("”进行“", "009036041523") +
                        sln.Name + HRResource.GetResource("”【", "009036041530") + prd.Name + HRResource.GetResource("】", "009036041531") + periodTitle;
                    string apFormName = "ObjectiveAppraisalForm.aspx";
                    // ObjectiveFormMode 1 makes the restart notice use the custom form page;
                    // organisation notices always use the standard page.
                    if (prd.ObjectiveFormMode == 1)//在原方案中如果设为自定义，本次重启作为定自定义方案发出通知消息
                    {
                        apFormName = "ObjectiveAppraisalCustomForm.aspx";
                    }
                    // msgid in the email link is always the empty Guid.
                    web2Url = "<a href='" + web1_host + string.Format("/Appraisal/{0}?PeriodId=", apFormName) + prd.Id.ToString() +
                            "&EmployeeId=" + performId.ToString() + "&msgid=" + Guid.Empty.ToString() + "'>" + HRResource.GetResource("请登录系统进行处理", "009036041527") + "</a>";

                    messageUrl = string.Format("../Appraisal/{0}?PeriodId=" + prd.Id.ToString() +
                            "&EmployeeId=" + performId.ToString() + "&activityInstId=" + actInstId, apFormName);
                }
                else
                {
                    msg = HRResource.GetResource("请重新对{0}进行组织{1}，考核方案：{2}，考核周期：{3}", "009036041554");//目标考核
                    msg = string.Format(msg, objExamedOrg.Name, prd.TaskTitleName, sln.Name, prd.Name);
                    web2Url = "<a href='" + web1_host + "/Appraisal/ObjectiveAppraisalForm.aspx?PeriodId=" + prd.Id.ToString() +
                            "&EmployeeId=" + performId.ToString() + "&msgid=" + Guid.Empty.ToString() + "'>" + HRResource.GetResource("请登录系统进行处理", "009036041527") + "</a>";

                    messageUrl = "../Appraisal/ObjectiveAppraisalForm.aspx?PeriodId=" + prd.Id.ToString() +
                            "&EmployeeId=" + performId.ToString() + "&activityInstId=" + actInstId;
                }
            }
            else if (examType != ExamTypeEnum.OrgExam)
            {
                // The performer name is left as "@@@@" here and filled per receiver in the loop.
                msg = HRResource.GetResource("请重新对“", "009036041528") + "@@@@" + HRResource.GetResource("”进行“", "009036041523") +
                    sln.Name + HRResource.GetResource("”【", "009036041530") + prd.Name + HRResource.GetResource("】", "009036041531") + periodTitle;
                web2Url = "<a href='" + web1_host + "/Appraisal/BatchAppraise.aspx?nodedefineid=" + actDefId +
                        "&periodid=" + prd.Id.ToString() + "'>" + HRResource.GetResource("请登录系统进行处理", "009036041527") + "</a>";

                messageUrl = "../Appraisal/BatchAppraise.aspx?nodedefineid=" + actDefId
                        + "&periodid=" + prd.Id.ToString() + "&activityInstId=" + actInstId + "&examType=0&groupid=" + periodKPICategoryGroupId.ToString();
            }
            else
            {
                msg = HRResource.GetResource("请重新对{0}进行组织{1}，考核方案：{2}，考核周期：{3}", "009036041554");//目标考核
                msg = string.Format(msg, "@@@@", prd.TaskTitleName, sln.Name, prd.Name);
                web2Url = "<a href='" + web1_host + "/Appraisal/BatchAppraise.aspx?nodedefineid=" + actDefId +
                        "&periodid=" + prd.Id.ToString() + "'>" + HRResource.GetResource("请登录系统进行处理", "009036041527") + "</a>";

                messageUrl = "../Appraisal/BatchAppraise.aspx?nodedefineid=" + actDefId
                        + "&periodid=" + prd.Id.ToString() + "&activityInstId=" + actInstId + "&examType=1&groupid=" + periodKPICategoryGroupId.ToString();
            }
            #endregion

            string newmessageUrl = messageUrl;
            // Any failure in sending is rethrown as a new Exception carrying only the message
            // text.
            try
            {
                bool hasReceiver = false;
                // At least one receiver across all returned activities must pass the filter below,
                // or the restart throws.
                foreach (AcitivityInstanceInfor acitivityInstanceInfor2 in resultList)
                {
                    foreach (DictionaryEntry de2 in acitivityInstanceInfor2.Assignment)
                    {
                        messageUrl = newmessageUrl;
                        WfResource resource = (WfResource)de2.Value;
                        Guid user2Id = new Guid(resource.Key);
                        Employee teacher = Employee.GetEmployee(user2Id);
                        // Any receiver whose employee status is not Accession stops the whole send
                        // with the no-actor error; an employee lookup returning null passes this
                        // check.
                        if (teacher != null && teacher.Status != Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Status.Accession)
                        {
                            throw new Exception(HRResource.GetResource("找不到下一节点的处理人", "009036041547"));
                        }

                        // For organisation appraisals where IsFirstActivityPerformerTypeSelf
                        // returns true for this flow, only the assignment whose resource is
                        // objEmployee (the unit manager) is notified. Every other case notifies
                        // all assignments.
                        if (examType != ExamTypeEnum.OrgExam || !Kingdee.Erp.Base.Workflow.ProcessManage.IsFirstActivityPerformerTypeSelf(flowId) || user2Id == objEmployee.ID)
                        {
                            hasReceiver = true;
                            messageUrl += "&assignmentid=" + de2.Key.ToString();
                            Guid deliverMessage = Guid.NewGuid();
                            // Reads the user row ID for the receiver employee. It fills the same
                            // argument slot that Submit fills with the receiver's userID, and the
                            // sender slot is Guid.Empty.
                            string queryid = "SELECT ID \r\n\t\t\t\t\t\t\t                  FROM HRMS_Users\r\n\t\t\t\t\t\t\t\t\t          WHERE FEmpID = ?";
                            string senderIdString = DbUtils.RunScalarCommand(queryid, DbUtils.MakeGuidInParam("ID", user2Id)).ToString();

                            Guid senderId = new Guid(senderIdString);
                            // Non-batch: one actor row, one task message, one email and an
                            // optional SMS per receiver.
                            if (sln.KPICategoryAndSendType != TypeAndSendEnum.BatchSend)
                            {
                                ObjectiveActivityInstsActor.AddInfoToNodeActorTable(Guid.NewGuid(), objectiveProcInsts.Id, user2Id,
                                                                                            new Guid(actDefId), deliverMessage, new Guid(actInstId));
                                Message.InsertWorkflowTaskMessage(deliverMessage, senderId, Guid.Empty, msg, "",
                                                                    messageUrl, objectiveProcInsts.Id, true);
                                SynSendToEmailTask sendEmail = new SynSendToEmailTask(Guid.Empty, resource.Email, msg, web2Url, web1_host, true);
                                sendEmail.SendEmail();
                                if (resource.Mobile != null && resource.Mobile != "")
                                {
                                    SynSendToSmsTask sendSms = new SynSendToSmsTask(resource.Mobile, msg, true);
                                    sendSms.SendSms();
                                }

                            }
                            else
                            {
                                #region 并发考核目标节点处理人包含必考人与选考人的提取
                                // Batch: names are built as in Submit, with index > 1 as the
                                // two-name limit, and then replace "@@@@" in the template.
                                string onlyneedValue = "";
                                DataTable configActors = ObjectiveActivityInstsActor.GetPerformerListAtOneNode(
                                    new Guid(actDefId), user2Id, prd.Id, examType, periodKPICategoryGroupId);
                                // The actor row is added after the configured list has been read,
                                // so the list does not yet contain the new row.
                                ObjectiveActivityInstsActor.AddInfoToNodeActorTable(Guid.NewGuid(), objectiveProcInsts.Id, user2Id,
                                        new Guid(actDefId), deliverMessage, new Guid(actInstId));
                                bool isSingleSelection = false;
                                if (configActors.Rows.Count > 0) //一个节点下N个考核人
                                {
                                    isSingleSelection = false;
                                    for (int i = 0; i < configActors.Rows.Count; i++)
                                    {
                                        if (i > 1) //只需要得到两个，N个的话拼命名时用“等”
                                        {
                                            break;
                                        }
                                        if (i != 0)
                                        {
                                            onlyneedValue += ",";
                                        }
                                        onlyneedValue += configActors.Rows[i]["Name"].ToString();
                                    }
                                    if (onlyneedValue != "")
                                    {
                                        onlyneedValue += ",";
                                    }
                                    if (configActors.Rows.Count > 2)
                                    {
                                        if (examType != ExamTypeEnum.OrgExam)
                                        {
                                            onlyneedValue = onlyneedValue + objEmployee.Name + HRResource.GetResource("等", "009036041533") + "(" + (configActors.Rows.Count + 1) + HRResource.GetResource("人", "009036041534") + ")";
                                        }
                                        else
                                        {
                                            onlyneedValue = onlyneedValue + objExamedOrg.Name + HRResource.GetResource("等", "009036041533") + "(" + (configActors.Rows.Count + 1) + HRResource.GetResource("个组织单元", "009036041551") + ")";
                                        }

                                    }
                                    else
                                    {
                                        if (examType != ExamTypeEnum.OrgExam)
                                        {
                                            onlyneedValue += objEmployee.Name;
                                        }
                                        else
                                        {
                                            onlyneedValue += objExamedOrg.Name;
                                        }
                                    }
                                }
                                else
                                {
                                    isSingleSelection = true;
                                    if (examType != ExamTypeEnum.OrgExam)
                                    {
                                        onlyneedValue = objEmployee.Name;
                                    }
                                    else
                                    {
                                        onlyneedValue = objExamedOrg.Name;
                                    }
                                }

                                // Example: template "... @@@@ ..." with names "A,D" becomes "...
                                // A,D ...".
                                string batchMsg = msg.Replace("@@@@", onlyneedValue);

                                Message.InsertWorkflowTaskMessage(deliverMessage, senderId, Guid.Empty, batchMsg, "",
                                                                  messageUrl, new Guid(objectiveProcInstId), true);
                                SynSendToEmailTask sendEmail = new SynSendToEmailTask(Guid.Empty, resource.Email, batchMsg, web2Url, web1_host, true);
                                sendEmail.SendEmail();
                                if (resource.Mobile != null && resource.Mobile != "")
                                {
                                    SynSendToSmsTask sendSms = new SynSendToSmsTask(resource.Mobile, batchMsg, true);
                                    sendSms.SendSms();
                                }

                                #region 已经发送的消息不再重复派发
                                // Same merge as in Submit: the first configured row's old message
                                // is deleted, and its actor rows are moved to the new message.
                                if (!isSingleSelection)
                                {
                                    string sql = "Delete from ms_message where id = ?";
                                    DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", new Guid(configActors.Rows[0]["FMessageid"].ToString())));
                                    sql = @"Update AP_Objective_ActivitiesActor 
													Set FMessageid = ?
													Where FMessageid = ?";
                                    DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", deliverMessage), DbUtils.MakeGuidInParam("", new Guid(configActors.Rows[0]["FMessageid"].ToString())));
                                }
                                #endregion
                                #endregion
                            }
                        }
                    }
                }
                // Thrown when every assignment was filtered out, so a restart never ends silently
                // without a receiver.
                if (!hasReceiver)
                {
                    throw new Exception(HRResource.GetResource("找不到下一节点的处理人", "009036041547"));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            // Appeals for the whole period are deleted last, and only after all messages have gone
            // out.
            Appeal.DeleteAppealInPeriod(periodId);
            #endregion
            #endregion
        }

        #endregion

        /// <summary>
        /// Returns the cached value stored under the period ID as text, or an empty string when
        /// nothing is cached. Unlike the other methods, it does not enable session state.
        /// </summary>
        [WebMethod]
        //从缓存中取出该周期对应的值
        public string GetProcessInfo(string periodID)
        {
            string processInfo = "";
            if (Context.Cache[periodID] != null)
            {
                processInfo = Context.Cache[periodID].ToString();
            }
            return processInfo;
        }
        /// <summary>
        /// Builds a form URL whose ObjectiveProcInstsId value is the period ID and performer ID
        /// joined with no separator; two GUIDs in default format give a 72-character value.
        /// </summary>
        private string makeUrl(Guid periodId, Guid performId)
        {
            string url = "../Appraisal/ObjectiveAppraisalForm.aspx";
            url += "?ObjectiveProcInstsId=" + periodId.ToString() + performId.ToString() + "";
            return url;
        }

        /// <summary>
        /// 考核流程使用用户初始化
        /// </summary>
        private void GetCurrentOperator(string proxyID, out User user, out Employee employee)
        {
            // Without a proxy, the logged-in user and employee from WebUtils are used.
            if (string.IsNullOrEmpty(proxyID))
            {
                user = WebUtils.CurrentUser;
                employee = WebUtils.CurrentEmployee;
            }
            else
            {
                try
                {
                    // With a proxy ID, the principal of the stored proxy record becomes the
                    // operator. Any failure, including a malformed ID or a missing record, is
                    // replaced by one exception with a fixed message.
                    Proxy proxy = new Proxy();
                    ProxyInfo proxyInfo = proxy.GetProxyInfo(new Guid(proxyID));
                    employee = Employee.GetEmployee(proxyInfo.PrincipalID);
                    // The principal employee's User is returned, so user.ID and user.Owner.ID
                    // belong to the principal, not to the person logged in.
                    user = employee.User;
                }
                catch
                {
                    throw new Exception("找不到被代理人!");
                }
            }
        }
    }
}
