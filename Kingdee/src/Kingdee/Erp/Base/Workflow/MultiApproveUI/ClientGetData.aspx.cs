/*
 * Serves a batch-approval page as a plain-text HTTP endpoint: Page_Load picks an action from the
 * "source" request value, runs it, and writes the returned string as the whole response body.
 * Submitting reads an XML list of approvals from the request body and, inside one transaction,
 * approves and submits each one, marks its message as handled, and may drop messages of sibling
 * work items in the same activity instance. The other actions list the caller's assignments for a
 * business object, delete approval records by ID, or report whether an assignment has left the
 * Open state. When a submit fails, cached assignment and activity data for each item read so far
 * is cleared before the error is rethrown, and the error text becomes the response.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Text;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.WfAdapter;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Common;
using System.Text.RegularExpressions;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.UILogic.Messages;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUtils;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using AssignmentStatus = Kingdee.Erp.Base.Workflow.Enactment.AssignmentStatus;


namespace Kingdee.Erp.Base.Workflow.MultiApproveUI
{
	/// <summary>
	/// Renders no markup of its own; each request ends after writing one result string.
	/// </summary>
	public class ClientGetData : KDBasePage
	{		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// An unknown or missing source, and "submitnovalue", leave the response body empty.
			string result = "";
			switch(Request["source"])
			{
				case "submitassignment":
					result = SubmitAssignment();
					break;
				case "atsgetinfo":
					result = GetATSApproveInfo();
					break;
                case "submitnovalue":
                    DeleteApproveValue();
                    break;
                case "isprocessdealed":
                    result = IsProcessDealed();
                    break;
			}
			// Clear drops anything already buffered and End stops further page processing, so the
			// client receives only the result string.
			Response.Clear();
			Response.Write(result);
			Response.End();
		}

        /// <summary>
        /// Returns "true" only when the assignment exists and is no longer Open, and in that case
        /// also marks the message msgId as dealt; msgId must then parse as a Guid or the
        /// constructor throws. Otherwise it returns "false" and changes nothing.
        /// </summary>
        private string IsProcessDealed()
        {
            string result = "false";
            string assignmentId = Request["assignmentId"];
            string msgId = Request["msgId"];
            
            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment != null && assignment.Status != AssignmentStatus.Open)
            {
                Message.UpdateDealStatus(new Guid(msgId));
                result = "true";
            }
            return result;
        }

		/// <summary>
		/// Success yields "1" and any exception yields its message text, so the client tells the
		/// two apart by comparing the response with "1".
		/// </summary>
		private string SubmitAssignment()
		{
			try
			{
				RunInTransaction rt = new RunInTransaction();
				RunInTransactionDelegate rtd = new RunInTransactionDelegate(Submit);
				rt.Run(rtd);
			}
			catch (Exception exp)
			{
				return exp.Message;				
			}
			return "1";
		}

        private void Submit()
        {
            // Each child of /Root/Approves needs Id, BillId, Name and Opinion attributes and Url,
            // Cause, ActivityDefId, BackActivityId, NextActivityId, ParticipantId, AssignmentId,
            // ActivityInstId, MessageId and ProxyId elements; a missing one raises a null
            // reference and aborts the batch.
            XmlDocument doc = LoadXML();
            XmlNode approveNode = doc.SelectSingleNode("/Root/Approves");

            XmlNode commonNode;
            string backValue, nextValue, partiValue, assignmentValue;
            string forwardAssignmentIDs = "", proxyId = "";
            int approveOpinionValue;
            //在提交审批过程中标记是否是循环审核，如果是是使用原来的方式关闭待办，如果遇到到合批的节点则使用新的方式关闭待办
            bool usingOldAssignment = true;
            // Maps each assignment ID to its activity instance ID as items are read, so the catch
            // block knows which caches to clear.
            Hashtable assignActivityTable = new Hashtable();
            try
            {
                foreach (XmlNode node in approveNode.ChildNodes)
                {
                    MultiApprove approve = new MultiApprove(base.ConnectionInfo);
                    // An empty Id means a new approval record with a fresh GUID.
                    if (node.Attributes["Id"].Value.Length == 0)
                    {
                        approve.ID = (Guid.NewGuid()).ToString();
                    }
                    else
                    {
                        // The first item with an existing Id sets usingOldAssignment to false for
                        // it and every later item, unless submitflag is "3"; nothing sets it back
                        // to true.
                        if (Request["submitflag"] == null || Request["submitflag"] != "3")
                            usingOldAssignment = false;
                        approve.ID = node.Attributes["Id"].Value; ;
                    }

                    approve.BillId = node.Attributes["BillId"].Value;
                    approve.Name = node.Attributes["Name"].Value;
                    // int.Parse throws on a non-numeric Opinion, which fails the whole
                    // transaction.
                    approveOpinionValue = int.Parse(node.Attributes["Opinion"].Value);
                    approve.ApproveOpinion = approveOpinionValue;
                    commonNode = node.SelectSingleNode("Url");
                    approve.Url = commonNode.InnerText;
                    commonNode = node.SelectSingleNode("Cause");
                    string cause = commonNode.InnerText;
                    approve.Cause = cause;
                    commonNode = node.SelectSingleNode("ActivityDefId");
                    approve.ActivityDefId = commonNode.InnerText;
                    commonNode = node.SelectSingleNode("BackActivityId");
                    backValue = commonNode.InnerText;
                    commonNode = node.SelectSingleNode("NextActivityId");
                    nextValue = commonNode.InnerText;
                    commonNode = node.SelectSingleNode("ParticipantId");
                    partiValue = commonNode.InnerText;  
                    commonNode = node.SelectSingleNode("AssignmentId");
                    assignmentValue = commonNode.InnerText;
                    commonNode = node.SelectSingleNode("ActivityInstId");
                    string activityInstId = commonNode.InnerText;
                    // Stored before approving, so a failure in this item's own approval still
                    // clears its caches.
                    assignActivityTable[assignmentValue] = activityInstId;
                    
                    commonNode = node.SelectSingleNode("MessageId");
                    string messageId = commonNode.InnerText;
                    
                    commonNode = node.SelectSingleNode("ProxyId");
                    proxyId = commonNode.InnerText;

                    bool forward = false;

                    // The base page's Operation and AssignmentID are overwritten for each item
                    // before it is submitted.
                    base.Operation = "Approve";
                    base.AssignmentID = assignmentValue;


                    // With a ProxyId, the approval is recorded under the principal's name and
                    // user, with AgentID taken from the proxy; the locker is disposed once the
                    // submit finishes.
                    if (!string.IsNullOrEmpty(proxyId))
                    {
                        using (ProxyModeLocker locker = new ProxyModeLocker(proxyId, assignmentValue))
                        {
                            Employee emp = Employee.GetEmployee(locker.Proxy.PrincipalID);
                            approve.AgentID = locker.Proxy.AgentID;
                            approve.Approve(emp.Name, emp.userID.ToString(), approveOpinionValue, forward, cause, usingOldAssignment);
                            AssignmentManager.SubmitAssignment(ConnectionInfo, approve, emp.User.ID.ToString(), emp.User.Name, Operation, assignmentValue, backValue, nextValue, partiValue);
                        }
                    }
                    else
                    {
                        // Without a proxy, the current employee and UserID are recorded as
                        // approver.
                        approve.Approve(WebUtils.CurrentEmployee.Name, UserID, approveOpinionValue, forward, cause, usingOldAssignment);

                        base.SubmitAssignment(approve, backValue, nextValue, partiValue);
                    }

                    //消息状态置为已办
                    if (messageId.Length > 0)
                        Message.UpdateDealStatus(new Guid(messageId));

                    // Reset per item so the list names only the other work items of this item's
                    // activity instance.
                    forwardAssignmentIDs = "";
                    bool allAssignmentsDone = true;
                    bool needRemove = false;
                    WfClientManager manager = new WfClientManager();
                    ActivityInstance instance = manager.Client.GetActivityInstance(activityInstId);
                    // Sibling handling runs only when the activity instance holds more than one
                    // work item.
                    int count = instance.WorkItems.Length;
                    if (count > 1)
                    {
                        for (int i = 0; i < instance.WorkItems.Length; i++)
                        {
                            WorkItem item = instance.WorkItems[i];
                            // Other work items are joined with "|", e.g. siblings A and C give
                            // "A|C".
                            if (item.Id != assignmentValue)
                            {
                                if (!string.IsNullOrEmpty(forwardAssignmentIDs))
                                {
                                    forwardAssignmentIDs += "|";
                                }
                                forwardAssignmentIDs += item.Id;
                                // Once the flag is false, later siblings are still listed but no
                                // longer examined, so it stays false.
                                if (allAssignmentsDone)
                                {
                                    string procInstStatus = manager.Client.GetProcessInstanceStatusByAssignmentID(item.Id);
                                    // A sibling not in Assigned state counts as not done when
                                    // Unassigned and as done in every other state.
                                    if (item.Status != Kingdee.Erp.Base.Workflow.Client.AssignmentStatus.Assigned.ToString())
                                    {
                                        if (item.Status == AssignmentStatus.Unassigned.ToString())
                                        {
                                            allAssignmentsDone = false;
                                        }
                                        else
                                        {
                                            allAssignmentsDone = true;
                                        }

                                    }
                                    else
                                    {
                                        // For an Assigned sibling, the three closed/completed
                                        // statuses count as done and continue moves to the next
                                        // work item; any other non-null status counts as not done,
                                        // and a null status leaves the flag unchanged.
                                        if (procInstStatus != null)
                                        {
                                            switch (procInstStatus)
                                            {
                                                case "closed.completed":
                                                case "closed.terminated":
                                                case "agree.completed":
                                                    {
                                                        allAssignmentsDone = true;
                                                        continue;
                                                    }
                                            }
                                            allAssignmentsDone = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For this item's own work item, needRemove is set when a message
                                // with it as source exists.
                                if (Message.CheckMsgExistBySource(item.Id))
                                {
                                    needRemove = true;
                                }
                            }
                        }
                        // Sibling messages are dropped only if this item's message exists and the
                        // flag is still true after the loop; e.g. current A with a message, B
                        // completed, C Unassigned leaves the flag false, so nothing is dropped.
                        if (needRemove)
                        {
                            if (allAssignmentsDone)
                            {
                                Message.MessageDropBatch(forwardAssignmentIDs);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Rethrowing carries only the message text, which RunInTransaction sees as a
                // failure and SubmitAssignment returns to the client.
                foreach (DictionaryEntry entry in assignActivityTable)
                {
                    WfClientManager clearManager = new WfClientManager();
                    clearManager.Client.ClearAssignmentCache(entry.Key.ToString());
                    clearManager.Client.ClearActivityCache(entry.Value.ToString());
                }
                throw new Exception(exp.Message);
            }
		}

		private XmlDocument LoadXML()
		{
			XmlDocument doc=new XmlDocument();
			// A null resolver keeps the loader from fetching external resources referenced by the
			// posted XML.
			doc.XmlResolver = null;
			doc.Load(Request.InputStream);
			return doc;	
		}

        /// <summary>
        /// 返回某业务单据下所有属于当前审批人的活动ID和链接
        /// </summary>
        /// <returns></returns>
        private string GetATSApproveInfo()
        {
            // Expects /Root/Messageid and /Root/URL; records are joined with "$" and each record's
            // "key:value" fields with "|".
            StringBuilder approveInfo = new StringBuilder();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);
            
            XmlNode node = doc.SelectSingleNode("/Root/Messageid");
            string Messageid = node.InnerText;
            node = doc.SelectSingleNode("/Root/URL");
            string URL = node.InnerText;

            BOSManager boManager = new BOSManager();
            DataTable assignments = boManager.Adapter.GetAssignmentForOneBizObject(Messageid);
            int i = 0;
            string assignmentid;
            WfAssignment assignment;
            foreach (DataRow row in assignments.Rows)
            {
                assignmentid = row["FAssignmentID"].ToString();
                assignment = WfAssignmentManager.GetWfAssignment(assignmentid);
                // Rows whose assignment cannot be found are skipped and not counted in i.
                if (assignment != null)
                {
                    // i counts records already written, so "$" appears only between records.
                    if (i != 0)
                    {
                        approveInfo.Append("$");
                    }
                    //根据assignmentid获取信息
                    WfActivity activity = assignment.Activity;
                    // This exception is not caught here and ends the request instead of returning
                    // partial data.
                    if (activity == null)
                    {
                        throw new Exception(HRResource.GetResource("系统找不到当前活动节点实例，流程实例可能被系统管理员删除了！", "009001024340"));
                    }
                    // Replaces a GUID-shaped value after "assignmentId=" (any case, spaces allowed
                    // around "=") with this row's assignment ID; a URL without such a value is
                    // kept as is.
                    string newUrl = Regex.Replace(URL, @"(?<=assignmentId\s*=\s*)(\w{8}-\w{4}-\w{4}-\w{4}-\w{12})", assignmentid, RegexOptions.IgnoreCase);
                    string activityInstId = activity.Key;
                    string activitydefid = assignment.ActivityDefId;
                    string processdefid = assignment.ProcessDefId;
                    string processinstid = assignment.ProcessInstId;

                    approveInfo.Append("billid:" + row["FSubBillID"].ToString() + "|");
                    approveInfo.Append("url:" + newUrl + "|");
                    approveInfo.Append("activitydefid:" + activitydefid + "|");
                    approveInfo.Append("assignmentid:" + assignmentid + "|");
                    approveInfo.Append("activityinstid:" + activityInstId + "|");
                    approveInfo.Append("processdefid:" + processdefid + "|");
                    approveInfo.Append("processinstid:" + processinstid);

                    i++;
                }
            }
            // "oldData" tells the client that no row resolved to an existing assignment.
            if (i == 0)
            {
                return "oldData";
            }
            else
            {
                return approveInfo.ToString();
            }
        }

        /// <summary>
        /// 删除本次从批审列表中移除的审批记录
        /// </summary>
        private void DeleteApproveValue()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);
            XmlNode approveNode = doc.SelectSingleNode("/Root/Approves");
            StringBuilder approveIds = new StringBuilder();
            // Any failure while reading the list, including a missing Approves node, is swallowed;
            // IDs gathered before it are still deleted, e.g. items "a" and "b" give "a,b".
            try
            {
                int i = 0;
                foreach (XmlNode node in approveNode.ChildNodes)
                {
                    if (i > 0)
                    {
                        approveIds.Append(",");
                    }
                    approveIds.Append(node.Attributes["Id"].Value);
                    i++;
                }
            }
            catch { }

            string approveValuesId = approveIds.ToString();

            // An empty list skips the delete call entirely.
            if (approveValuesId.Length > 0)
            {
                MultiApproveUpdate approveUpdate = new MultiApproveUpdate();
                approveUpdate.Delete(ConnectionInfo, approveValuesId);
            }
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent hooks Page_Load to Load before base.OnInit runs, so the handler is
		/// in place for this request.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
