/*
 * Works as a single request endpoint for workflow pages. Page_Load reads the "source" parameter,
 * runs one branch, builds a plain-text answer in result, then clears the response, writes that
 * string and ends it. Branches read query or form values and, in several cases, an XML body whose
 * root text is a comma-separated list. They add or delete process owners and managers, query
 * workflow run tables, check forms, names and codes, keep wizard values in session and return
 * localized code lists. Session keys link requests: owners rejected by "zjyyz" are later read by
 * "gbyyz", and "sessionAddValue" fills the table that "sessionGetValue" reads.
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
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Service.HumanSystem;
using Kingdee.ERP.HRMS.Base.Workflow;
using System.EnterpriseServices;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.BOS.SystemFramework;
using Kingdee.BOS.SystemFramework.CSharpShell;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Attendance;
using Kingdee.ERP.HRMS.Service.Attendance;
using ProcessInstance = Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// Has no fields of its own. All state beyond one request lives in Session, and the database
    /// connection comes from the base page's ConnectionInfo.
    /// </summary>
    public class ClientGetData : KDPoxyPage
    {
        /// <summary>
        /// Attached to Load by InitializeComponent. Some branches catch exceptions and return the
        /// message as the body. Others, such as the Guid parsing branches and the helper calls, let
        /// exceptions leave the method, so no body is written by this method.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Starts empty, so an unmatched or missing source, or a branch that never assigns,
            // gives an empty response.
            string result = "";
            switch (Request["source"])
            {
                case "getpositionid":
                    // A missing or empty emid returns an empty body. A value that is not in Guid
                    // format makes the Guid constructor throw.
                    if (Request["emid"] != null && Request["emid"].Length > 0)
                    {
                        Employee emp = new Employee(new Guid(Request["emid"]));
                        // An employee with no primary position also leaves the result empty.
                        if (emp.PrimaryPosition != null)
                        {
                            result = emp.PrimaryPosition.ID.ToString();
                        }
                    }
                    break;
                case "zjyyz":
                    XmlDocument xd = new XmlDocument();
                    // With no resolver, external entities or DTDs referenced by the posted XML are
                    // not fetched. Each XML body in this page is loaded the same way.
                    xd.XmlResolver = null;
                    xd.Load(Request.InputStream);
                    // InnerText joins all text under the root. For example, <r>a,b,</r> gives
                    // "a,b,", and Split returns "a", "b" and "", with the empty entry skipped
                    // below.
                    string participants = xd.DocumentElement.InnerText;
                    string[] participantArray = participants.Split(',');
                    int ownerType;
                    // Turns the type parameter into an owner-type number: position 14, orgunit 15,
                    // job 16, and anything else, including a missing value, 13. The "zjglz" branch
                    // uses the same mapping.
                    switch (Request["type"])
                    {
                        case "position": ownerType = 14; break;
                        case "job": ownerType = 16; break;
                        case "orgunit": ownerType = 15; break;
                        default: ownerType = 13; break;
                    }
                    string processID = Request["processid"];
                    string serviceID = Request["serviceid"];
                    string CanOwnMore = Request["CanOwnMore"];
                    try
                    {
                        foreach (string s in participantArray)
                        {
                            if (s != "")
                            {
                                // When CanOwnMore is "1", every participant is added. Any other
                                // value, including a missing one, first checks whether the
                                // participant already exists for the service and collects those
                                // that do.
                                if (CanOwnMore == "1")
                                {
                                    ServiceDB.AddProcessOwner(this.ConnectionInfo, processID, s, ownerType);
                                }
                                else
                                {
                                    if (!ServiceDB.CheckOwnerExist(this.ConnectionInfo, serviceID, s))
                                    {
                                        ServiceDB.AddProcessOwner(this.ConnectionInfo, processID, s, ownerType);
                                    }
                                    else
                                    {
                                        // Rejected ids build up with a trailing comma, e.g.
                                        // "id1,id2,". The same string is both the response body
                                        // and the session value.
                                        result += s + ",";
                                    }
                                }
                            }
                        }
                        if (result != "")
                        {
                            // Stored only when at least one id was rejected. If none was, the key
                            // keeps whatever an earlier request left in it, and "gbyyz" reads that
                            // later.
                            Session["Kingdee.Erp.Base.Workflow.Process.Owner"] = result;
                        }
                    }
                    catch (System.Exception error)
                    {
                        // The "Error:" prefix separates a failure from a list of rejected ids. The
                        // loop stops at the first exception, so participants after the failing one
                        // are not processed.
                        result = "Error:" + error.Message;
                    }
                    break;
                case "scyyz":
                    XmlDocument xd2 = new XmlDocument();
                    xd2.XmlResolver = null;
                    xd2.Load(Request.InputStream);
                    string participants2 = xd2.DocumentElement.InnerText;
                    string[] participantArray2 = participants2.Split(',');
                    // Builds two WHERE fragments with different column names for the two stores.
                    // For process p and ids a,b the first becomes " ProcessId='p' and (
                    // OwnerId='a' or  OwnerId='b' or  1=2)".
                    string deleteParticipants = " ProcessId='" + EscapeSqlValue(Request["processid"]) + "' and (";
                    string deleteRangeParticipants = " FProcessId='" + EscapeSqlValue(Request["processid"]) + "' and (";
                    try
                    {
                        foreach (string s in participantArray2)
                        {
                            if (s != "")
                            {
                                deleteParticipants += " OwnerId='" + EscapeSqlValue(s) + "' or ";
                                deleteRangeParticipants += " FOwnerId='" + EscapeSqlValue(s) + "' or ";
                            }
                        }
                        // The closing "1=2" absorbs the trailing "or". When the list has no ids,
                        // the group is just "( 1=2)", which is false, so the whole condition
                        // matches no rows.
                        deleteParticipants += " 1=2)";
                        deleteRangeParticipants += " 1=2)";
                        // Owner rows are deleted first and range rows second, using the two
                        // fragments built in the same loop.
                        ServiceDB.DeleteProcessOwner(this.ConnectionInfo, deleteParticipants);
                        Kingdee.ERP.HRMS.Base.Workflow.WorkflowRightRange.DeleteProcessRange(deleteRangeParticipants);
                    }
                    catch (System.Exception error)
                    {
                        // Unlike "zjyyz", the raw message is returned with no prefix.
                        result = error.Message;
                    }
                    break;
                case "gbyyz":
                    // Without a stored rejected-owner list this branch does nothing and returns an
                    // empty body.
                    if (Session["Kingdee.Erp.Base.Workflow.Process.Owner"] != null)
                    {
                        string owner = (string)Session["Kingdee.Erp.Base.Workflow.Process.Owner"];
                        string[] ownerArray = owner.Split(',');
                        // The fragment uses the alias b. For stored "x,y," it becomes "(
                        // b.OwnerId='x' or  b.OwnerId='y' or  1=2)" and is passed with the process
                        // and service ids.
                        string sqlStr = "(";
                        string processID2 = Request["processid"];
                        string serviceID2 = Request["serviceid"];
                        try
                        {
                            foreach (string s in ownerArray)
                            {
                                if (s != "")
                                {
                                    sqlStr += " b.OwnerId='" + EscapeSqlValue(s) + "' or ";
                                }
                            }
                            sqlStr += " 1=2)";
                            ServiceDB.ChangeProcessOwner(this.ConnectionInfo, processID2, serviceID2, sqlStr);
                            // The second pass updates range rows one owner at a time. serviceID2,
                            // processID2 and every non-empty entry must parse as Guids, or the
                            // catch returns the message and the session value is kept.
                            foreach (string s in ownerArray)
                            {
                                if (s.Length > 0)
                                {
                                    Kingdee.ERP.HRMS.Base.Workflow.WorkflowRightRange.UpdateProcessID(new Guid(serviceID2), new Guid(s), new Guid(processID2));
                                }
                            }
                            Session["Kingdee.Erp.Base.Workflow.Process.Owner"] = null;//清空Session值。
                        }
                        catch (System.Exception error)
                        {
                            result = error.Message;
                        }
                    }
                    break;
                case "zjglz":
                    // Mirrors "zjyyz" but adds managers with no existence check and no session
                    // bookkeeping.
                    XmlDocument xd3 = new XmlDocument();
                    xd3.XmlResolver = null;
                    xd3.Load(Request.InputStream);
                    string participants3 = xd3.DocumentElement.InnerText;
                    string[] participantArray3 = participants3.Split(',');
                    int ownerType3;
                    switch (Request["type"])
                    {
                        case "position": ownerType3 = 14; break;
                        case "job": ownerType3 = 16; break;
                        case "orgunit": ownerType3 = 15; break;
                        default: ownerType3 = 13; break;
                    }
                    string processID3 = Request["processid"];
                    try
                    {
                        foreach (string s in participantArray3)
                        {
                            if (s != "")
                            {
                                ServiceDB.AddProcessManager(this.ConnectionInfo, processID3, s, ownerType3);
                            }
                        }
                    }
                    catch (System.Exception error)
                    {
                        result = error.Message;
                    }
                    break;
                case "scglz":
                    XmlDocument xd4 = new XmlDocument();
                    xd4.XmlResolver = null;
                    xd4.Load(Request.InputStream);
                    string participants4 = xd4.DocumentElement.InnerText;
                    string[] participantArray4 = participants4.Split(',');
                    // Same pattern as "scyyz", matching on ManagerId. An empty list leaves "(
                    // 1=2)", which matches nothing.
                    string deleteParticipants4 = " ProcessId='" + EscapeSqlValue(Request["processid"]) + "' and (";
                    try
                    {
                        foreach (string s in participantArray4)
                        {
                            if (s != "")
                            {
                                deleteParticipants4 += " ManagerId='" + EscapeSqlValue(s) + "' or ";
                            }
                        }
                        deleteParticipants4 += " 1=2)";
                        ServiceDB.DeleteProcessManager(this.ConnectionInfo, deleteParticipants4);
                    }
                    catch (System.Exception error)
                    {
                        result = error.Message;
                    }
                    break;
                case "lccb":
                    // Selects the keys of run objects for the instance that are activities in the
                    // open.running state.
                    string strSql = @"
							SELECT FKey
							FROM T_WF_RunObject
							WHERE (FObjectType = N'WfActivity' and FState='open.running') and FProcessInstId='{0}'";
                    strSql = string.Format(strSql, EscapeSqlValue(Request["ProcInsID"]));
                    DataTable dt;
                    DbUtils.RunSelectCommand(strSql, out dt);
                    // Returns "0" when no activity is running. Otherwise it returns the keys, each
                    // followed by a comma.
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        result = "0";
                    }
                    else
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            result += dr[0].ToString() + ",";
                        }
                        // Stored only in the non-empty case, so an earlier value stays when the
                        // query finds nothing.
                        Session["Kingdee.Erp.Base.Workflow.Process.ActivityInstance"] = result;
                    }
                    break;
                case "sclc":
                    ProcessManage pm = new ProcessManage();
                    try
                    {
                        pm.Delete(this.ConnectionInfo, Request["procid"]);
                        // The range rows are removed after the process delete. A procid that is
                        // not a Guid throws here, and the catch returns the message.
                        Kingdee.ERP.HRMS.Base.Workflow.WorkflowRightRange.DeleteProcessRange(new Guid(Request["procid"]));
                    }
                    catch (System.Exception error)
                    {
                        result = this.EscapeString(error.Message);
                    }
                    break;
                case "sfybd":
                    // Returns "1" if the process has a form and "0" otherwise.
                    if (ProcessInfo.HasForm(this.ConnectionInfo, Request["procid"]))
                    {
                        result = "1";
                    }
                    else
                    {
                        result = "0";
                    }
                    break;
                case "sfnscywsj":
                    string tableId = Request["tableid"];

                    // First checks whether any run object exists for a process definition of the
                    // given service. If none does, the answer is "1" and the body is never read.
                    strSql = @"select top 1 a.FKey
							from t_wf_runobject a
							inner join t_wf_defprocess b on a.FProcessDefId = b.FProcessId
							where b.FServiceID = ?";
                    DataTable tdt;
                    DbUtils.RunSelectCommand(strSql,out tdt,DbUtils.MakeGuidInParam("id", new Guid(Request["serviceid"])));

                    if (tdt != null && tdt.Rows.Count > 0)
                    {
                        XmlDocument xd5 = new XmlDocument();
                        xd5.XmlResolver = null;
                        xd5.Load(Request.InputStream);
                        // The posted comma list becomes quoted literals, and the same list is
                        // matched against all three name columns.
                        string fieldArray = QuoteSqlList(xd5.DocumentElement.InnerText);
                        strSql = @"select * from hrms_fields
								where tableid = ? and (name in (" + fieldArray + ") or name_en in (" + fieldArray + @") or name_cht in ("
										+ fieldArray + "))";

                        DbUtils.RunSelectCommand(strSql,out tdt,DbUtils.MakeGuidInParam("id", new Guid(tableId)));

                        // Returns "0" when the table already has a field with one of the posted
                        // names in any language column, and "1" otherwise.
                        if (tdt != null && tdt.Rows.Count > 0)
                        {
                            result = "0";
                        }
                        else
                        {
                            result = "1";
                        }
                    }
                    else
                    {
                        result = "1";
                    }

                    break;
                case "hqdjdz":
                    string procinsID = Request["ProcInsID"];
                    // Takes the URL and service id from the earliest-created assignment of the
                    // instance.
                    strSql = @"SELECT  TOP 1 FUrl,FServiceID from T_WF_RunAssignment A 
								INNER JOIN t_wf_defprocess B ON A.FProcessdefid = B.FProcessId
								WHERE A.FProcessInstId='{0}'
								ORDER BY A.fcreationdatetime";

                    strSql = string.Format(strSql, EscapeSqlValue(procinsID), this.EmployeeID);
                    DbUtils.RunSelectCommand(strSql,out tdt);

                    if (tdt != null && tdt.Rows.Count > 0)
                    {
                        // Removes every "&wfflag=edit" occurrence from the URL.
                        result = tdt.Rows[0][0].ToString().Replace("&wfflag=edit","");
                        string runServiceID = tdt.Rows[0]["FServiceID"].ToString();

                        // For this one service id, compared after uppercasing, the 36 characters
                        // after "BizObjId=" are replaced by the process instance id. The rest of
                        // the URL is kept.
                        if (runServiceID.ToUpper() == "753AC3D9-0190-4C87-8020-8933F78F62E9")
                        {
                            string strParameter = "BizObjId=";
                            int to = result.IndexOf(strParameter);
                            int insLen = strParameter.Length + 36;
                            int tmp = to + insLen;

                            result = result.Substring(0, to) + strParameter + procinsID + result.Substring(tmp, result.Length - tmp);
                        }
                        else
                        {
                            // 解决待办转审批事务申请单的URL问题
                            if (result.StartsWith("workflow/multiapprove/multiapprove.aspx"))
                            {
                                // Everything after "BillUrl=" (8 characters) is URL-decoded and
                                // every "../" is removed. For example,
                                // "...multiapprove.aspx?BillUrl=..%2fa.aspx%3fid%3d1" becomes
                                // "a.aspx?id=1".
                                int idx = result.IndexOf("BillUrl=");
                                if (idx > -1)
                                {                                
                                    result = Server.UrlDecode(result.Substring(idx + 8)).Replace("../", "");
                                }
                            }

                            // Adds read mode to the URL. A URL that then starts with "?wfflag" has
                            // no page part and is returned as empty.
                            result += "&Mode=read";
                            if (result.StartsWith("?wfflag"))
                            {
                                result = "";
                            }
                        }
                    }
                    break;
                case "qkrz":
                    try
                    {
                        WfClientManager manager = new WfClientManager();
                        // Clears the event audit through the workflow client. Any failure message
                        // becomes the body.
                        manager.Client.ClearEventAudit();
                    }
                    catch (System.Exception error)
                    {
                        result = error.Message;
                    }
                    break;
                case "sfyfq":
                    {
                        string emid = Request["emid"];
                        // Returns "-1" when this service does not use workflow. Otherwise it
                        // returns the employee's process status string. emid must be a Guid.
                        string serviceIdEmpProcess = "CBE42D56-7537-4704-BCB6-DC36B5B9FAAD";
                        Service wfservice = ServiceFactory.Instance.GetService(new Guid(serviceIdEmpProcess));
                        if (wfservice.IsUseWorkflow == 0)
                            result = "-1";
                        else
                            result = Employee.GetEmployeeProcessStatus(new Guid(emid));
                    }
                    break;
                case "sessionAddValue":
                    XmlDocument xd6 = new XmlDocument();
                    xd6.XmlResolver = null;
                    xd6.Load(Request.InputStream);
                    // The body text is read as "key=value|key=value" and merged into the wizard
                    // table kept in session.
                    AddSessionValue(xd6.DocumentElement.InnerText);
                    break;
                case "sessionGetValue":
                    result = GetSessionValueStr();
                    break;
                case "getpositionproperty":
                    Guid positionId = new Guid(Request["positionId"]);
                    result = GetPositionProperty(positionId);
                    break;
                case "checkexpresstion":
                    result = IsExpresstionValid();
                    break;
                case "getunitfullname":
                    result = GetUnitFullName(new Guid(Request["positionId"]));
                    break;
                case "checktableviewright":
                    result = CheckTableViewRight(Request["tableID"]);
                    break;
                case "cancelstartprocess":
                    // Deletes the started instance and always returns an empty body on success.
                    CancelStartProcess(Request["processInstId"]);
                    break;
                case "isNeedForm":
                    Guid serviceId = new Guid(Request["serviceId"]);
                    // Returns the lowercase strings "true" or "false", not Boolean.ToString
                    // output.
                    if (ServiceFactory.IsNeedForm(serviceId))
                    {
                        result = "true";
                    }
                    else
                    {
                        result = "false";
                    }
                    break;
                case "SetMoreOwner":
                    Guid serviceId2 = new Guid(Request["serviceId"]);
                    if (ServiceFactory.CanSetMoreOwner(serviceId2))
                    {
                        result = "true";
                    }
                    else
                    {
                        result = "false";
                    }
                    break;
                case "WageProcessActiveStatus":
                    string serviceidWageProcess = "BE2C4910-6C78-4094-9C2A-4EC4B502E755";
                    Service serviceWageProcess = ServiceFactory.Instance.GetService(new Guid(serviceidWageProcess));
                    // Returns "-1" when workflow is disabled for this service, "-2" when no
                    // process list is found for the current employee, and "1" otherwise.
                    if (serviceWageProcess.IsUseWorkflow == 0)
                        result = "-1";
                    else
                    {
                        ArrayList wflist = ProcessManage.GetProcess(this.ConnectionInfo, serviceidWageProcess, WebUtils.CurrentEmployee, true);
                        if (wflist == null)
                            result = "-2";
                        else
                            result = "1";
                    }
                    break;
                case "setrange":
                    result = SetRange();
                    break;
                case "isExistedWfForm":
                    result = IsExistedWfForm();
                    break;
                case "wfSaveTempCount":
                    result = WfSaveTempCount();
                    break;
                case "getbizInfoID":
                    result = GetbizInfoID();
                    break;
                case "IsExistSameName":
                    XmlDocument xdName = new XmlDocument();
                    xdName.XmlResolver = null;
                    xdName.Load(Request.InputStream);
                    string name = xdName.DocumentElement.InnerText;
                    // Boolean.ToString gives "True" or "False" with a capital letter, unlike the
                    // lowercase answers elsewhere.
                    result = ProcessInfo.IsExistSameName(name).ToString();
                    break;
                case "IsExistSameCode":
                    XmlDocument xdCode = new XmlDocument();
                    xdCode.XmlResolver = null;
                    xdCode.Load(Request.InputStream);
                    string code = xdCode.DocumentElement.InnerText;
                    result = ProcessInfo.IsExistSameCode(code).ToString();
                    break;
                case "PROCESSCLOSE":
                    // Uses the connection info stored in Session rather than the page's
                    // ConnectionInfo, and reads procid only from the query string.
                    result = ProcessManage.CloseProcess((KDConnectionInfo)Session["ConnectionInfo"], new Guid(Request.QueryString["procid"]));
                    break;
                case "PROCESSOPEN":
                    result = ProcessManage.OpenProcess((KDConnectionInfo)Session["ConnectionInfo"], new Guid(Request.QueryString["procid"]));
                    break;
                case "isExistProcess":
                    string processId = Request["processid"];
                    result = CheckProcessExist(processId);
                    break;
                case "isexistedinstance":
                    result = IsExistedProcessInstance();
                    break;
                case "holidaytype":
                    result = GetHolidayType();
                    break;
                case "ottype":
                    result = GetOTType();
                    break;
                case "attendreason":
                    result = GetAttendReason();
                    break;
                case "timeunit":
                    result = GetTimeUnit();
                    break;
            }

            Response.Clear();
            Response.Write(result);
            Response.End();
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a quoted SQL literal, and treats null as
        /// empty. For example, it's becomes it''s.
        /// </summary>
        private string EscapeSqlValue(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Normalizes a comma list into SQL string literals. For example, "N'a', 'b''c' ,d" gives
        /// "'a','b''c','d'". An empty or null list gives "''", so an IN list built from it is never
        /// empty.
        /// </summary>
        private string QuoteSqlList(string list)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string item in (list ?? "").Split(','))
            {
                string v = item.Trim();
                // Only the N prefix is dropped here, so the quote check below then sees "'a'".
                if (v.StartsWith("N'"))
                {
                    v = v.Substring(1);
                }
                if (v.Length >= 2 && v.StartsWith("'") && v.EndsWith("'"))
                {
                    // Quotes already doubled in the input are undoubled before re-escaping.
                    // Otherwise 'b''c' would come out as b''''c.
                    v = v.Substring(1, v.Length - 2).Replace("''", "'");
                }
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append("'").Append(EscapeSqlValue(v)).Append("'");
            }
            return sb.ToString();
        }

        //检查表达式是否有效
        private string IsExpresstionValid()
        {
            bool IsXmlValid = true;
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            try
            {
                xd.Load(Request.InputStream);
            }
            catch
            {
                IsXmlValid = false;
            }

            if (!IsXmlValid)
            {
                return "false";
            }
            string expresstion = xd.DocumentElement.InnerText;

            if (expresstion.Length < 1)
            {
                return "false";
            }

            expresstion = ReplaceExpresstion(expresstion);

            bool IsExpressionValid = CSharpShellWrapperForClient.IsExpressionValid(expresstion);

            if (IsExpressionValid)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

        //把表达中的[,]字符替换为空字符
        private string ReplaceExpresstion(string expresstion)
        {
            string newexpresstion = expresstion;

            string regexstr = @"\[\w+\]";
            System.Text.RegularExpressions.MatchCollection mc;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(regexstr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            mc = reg.Matches(expresstion);

            for (int i = 0; i < mc.Count; i++)
            {
                string oldvalue = mc[i].Value;

                string newvalue = oldvalue.TrimStart('[').TrimEnd(']');

                // String.Replace changes all occurrences, so a repeated token is already gone when
                // its later match is handled, and that later replacement finds nothing.
                newexpresstion = newexpresstion.Replace(oldvalue, newvalue);
            }

            return newexpresstion;
        }

        /// <summary>
        /// Merges new pairs into the wizard table, and later keys overwrite earlier ones. For
        /// example, "a=1|b=x=y|" stores a→1 and b→x, because only the part before the second '=' is
        /// kept and the empty trailing item is skipped.
        /// </summary>
        private void AddSessionValue(string tagNameAndValues)
        {
            Hashtable ht;
            if (Session["workFlowWizardInfo"] == null)
            {
                ht = new Hashtable();
            }
            else
            {
                ht = (Hashtable)Session["workFlowWizardInfo"];
            }

            string[] items = tagNameAndValues.Split('|');
            foreach (string item in items)
            {
                if (item.Length != 0)
                {
                    string[] s = item.Split('=');

                    // A key whose stored value is null also takes the Add path. Either way, the
                    // pair ends up holding the new value.
                    if (ht[s[0]] == null)
                    {
                        ht.Add(s[0], s[1]);
                    }
                    else
                    {
                        ht[s[0]] = s[1];
                    }

                }
            }

            Session["workFlowWizardInfo"] = ht;
            

        }

        /// <summary>
        /// Builds "?k1=v1&amp;k2=v2&amp;" from the wizard table, with CRLF in values turned into
        /// "&lt;BR&gt;". The order follows Hashtable enumeration, not insertion order, and values
        /// are not URL-encoded.
        /// </summary>
        private string GetSessionValueStr()
        {
            string retValue = "";
            Hashtable ht = (Hashtable)Session["workFlowWizardInfo"];
            System.Text.StringBuilder queryString = new System.Text.StringBuilder();
            queryString.Append("?");

            foreach (DictionaryEntry item in ht)
            {
                queryString.Append(item.Key.ToString() + "=");
                queryString.Append(item.Value.ToString().Replace("\r\n", "<BR>") + "&");
            }
            retValue = queryString.ToString();
            return retValue;
        }

        private string GetPositionProperty(Guid positionId)
        {
            Position p = new Position(positionId);
            return p.PositionTypeName;
        }

        private string GetUnitFullName(Guid positionId)
        {
            Position p = new Position(positionId);
            return p.OrgUnitFullName;
        }

        /// <summary>
        /// Returns the first column of the current employee's first right row for the table, with
        /// "0" passed as the fallback. With no row it throws, and Page_Load does not catch that.
        /// </summary>
        private string CheckTableViewRight(string tableID)
        {
            TableFactory bll = new TableFactory();
            System.Data.DataTable dt = bll.GetTableRight(CurrentEmployee.ID, new Guid(tableID));
            if (dt != null && dt.Rows.Count > 0)
            {
                return DbUtils.GetStringValue(dt.Rows[0][0], "0");
            }
            else
            {
                throw new Exception("the table right is null");
            }
        }

        /// <summary>
        /// Runs SetRangeInfo through RunInTransaction. It returns "succeed" when the run completes
        /// and the exception message otherwise.
        /// </summary>
        private string SetRange()
        {
            string result = "failed";
            try
            {
                RunInTransaction transaction = new RunInTransaction();
                RunInTransactionDelegate runDelegate = new RunInTransactionDelegate(SetRangeInfo);
                transaction.Run(runDelegate);
                transaction.Dispose();
                result = "succeed";
            }
            catch (System.Exception error)
            {
                result = error.Message;
            }
            return result;
        }

        private void SetRangeInfo()
        {
            Guid processId = Guid.Empty;
            // The process id stays Guid.Empty when absent. The value itself is taken from the
            // query string.
            if (Request["processid"] != null && Request.QueryString["processid"].Length != 0)
            {
                processId = new Guid(Request.QueryString["processid"]);
            }
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.Load(Request.InputStream);
            // Expects a body like
            // <root><Units>u1,u2</Units><Owners><Owner><OwnerID>…</OwnerID><OwnerType>…</OwnerType></Owner>…</Owners></root>.
            // Units is split on commas.
            string units = xd.SelectSingleNode("root/Units").InnerXml;
            string[] unitArray;
            unitArray=units.Split(',');
            XmlNodeList myNodes = xd.SelectNodes("root/Owners/Owner");
            Guid ownerId=Guid.Empty;
            int ownerType=0;
            for (int i = 0; i < myNodes.Count; i++)
            {
                ownerId = new Guid(myNodes[i].SelectSingleNode("OwnerID").InnerXml);
                ownerType=int.Parse(myNodes[i].SelectSingleNode("OwnerType").InnerXml);
                // For each owner, the old range is deleted before the new units are written, so
                // the posted units replace that owner's range. A malformed OwnerID or OwnerType
                // throws.
                Kingdee.ERP.HRMS.Base.Workflow.WorkflowRightRange.DeleteProcessRange(processId, ownerId,ownerType);
                if (unitArray.Length > 0)
                {
                    Kingdee.ERP.HRMS.Base.Workflow.WorkflowRightRange.SetProcessRange(processId, ownerId,ownerType,unitArray);
                }
            }
        }

        private void CancelStartProcess(string processInstId)
        {
            WfClientManager manager = new WfClientManager();
            manager.Client.DeleteProcessInstance(processInstId);
        }

        private string IsExistedWfForm()
        {
            // Missing parameters become Guid.Empty. Present but malformed ones throw from the Guid
            // constructor.
            Guid processID = Request["processID"] != null ? new Guid(Request["processID"]) : Guid.Empty;
            Guid permissionID = Request["permissionID"] != null ? new Guid(Request["permissionID"]) : Guid.Empty;
            Guid bizInfoID = Request["bizInfoID"] != null ? new Guid(Request["bizInfoID"]) : Guid.Empty;
            DataTable table = null;
            ProcessInstance process = new ProcessInstance();
            // The bizInfoID overload is used only when that id was supplied.
            if (bizInfoID != Guid.Empty)
            {
                table = process.GetExistedWfForm(processID, permissionID, bizInfoID);
            }
            else
            {
                table = process.GetExistedWfForm(processID, permissionID);
            }

            // Returns "false" when no form exists. Otherwise it returns the ID of the first row.
            if (table.Rows.Count == 0)
            {
                return "false";
            }
            return table.Rows[0]["ID"].ToString();
        }

        private string WfSaveTempCount()
        {
            string result = "";
            Guid processID = Request["processID"] != null ? new Guid(Request["processID"]) : Guid.Empty;
            Guid processEmpID = Request["processEmpID"] != null ? new Guid(Request["processEmpID"]) : Guid.Empty;
            DataTable table = null;
            ProcessInstance process = new ProcessInstance();
            table = process.GetExistedWfFormCount(processID, processEmpID);

            // Exactly one saved form gives "true|<ID>". Any other count is returned as the number,
            // such as "0" or "3".
            if (table.Rows.Count == 1)
            {
                result = "true" + "|" + table.Rows[0]["ID"].ToString();
            }
            else
            {
                result = table.Rows.Count.ToString();
            }
            return result;
        }

        private string GetbizInfoID()
        {
            string result = "";
            Guid processInstanceID = Request["processInstanceID"] != null ? new Guid(Request["processInstanceID"]) : Guid.Empty;
            DataTable table = null;
            ProcessInstance process = new ProcessInstance();
            table = process.GetbizInfoID(processInstanceID);
            // Returns the business-info id of the first row, or "false" when the instance has
            // none.
            if (table.Rows.Count > 0)
            {
                result = table.Rows[0]["FBizInfoID"].ToString();
            }
            else
            {
                result = "false";
            }

            return result;
        }

        private string CheckProcessExist(string processId)
        {
            // Returns "1" when the process definition exists and "0" otherwise.
            DataTable dt = ProcessManage.GetProcessDef(ConnectionInfo, processId);
            if (dt.Rows.Count == 0)
                return "0";
            else
                return "1";
        }

        private string IsExistedProcessInstance()
        {
            Guid processID = Request["processid"] != null ? new Guid(Request["processid"]) : Guid.Empty;
            Kingdee.ERP.HRMS.Base.Workflow.Process process = new Kingdee.ERP.HRMS.Base.Workflow.Process();
            // The boolean is lowercased to "true" or "false".
            return process.IsExistedProcessInstance(processID).ToString().ToLower();
        }

        /// <summary>
        /// Chooses the name column by culture (en, zh-cht, otherwise FName). It returns
        /// "names$,ids", with each list joined by "|,". For example, rows (1,A) and (2,B) give
        /// "A|,B$,1|,2", and no rows give "$,".
        /// </summary>
        private string GetHolidayType()
        {
            DataTable dt = new DataTable();
            string retValue = "";
            string displayValue = "";
            string idValue = "";
            TableFactory factory = new TableFactory();
            string localfield = "FName";
            string local = HRResource.GetCultureInfo().Name.ToLower();
            switch (local)
            {
                case "en":
                    localfield = "FName_EN";
                    break;
                case "zh-cht":
                    localfield = "FName_CHT";
                    break;
                default:
                    break;
            }


            dt = factory.GetTableData("HR_ATS_HolidayType", "FID", localfield, "");
            foreach (DataRow row in dt.Rows)
            {
                displayValue += row[1].ToString() + "|,";
                idValue += row[0].ToString() + "|,";
            }

            // Trims the trailing "|," from both lists, but only based on the display length. A
            // single row with an empty name gives "|,", which is not longer than 2, so the result
            // is "|,$,1|,".
            if (displayValue.Length > 2)
            {
                displayValue = displayValue.Substring(0, displayValue.Length - 2);
                idValue = idValue.Substring(0, idValue.Length - 2);
            }


            retValue = displayValue + "$," + idValue;

            return retValue;
        }

        private string GetOTType()
        {
            DataTable dt = new DataTable();
            string retValue = "";
            string displayValue = "";
            string idValue = "";
            TableFactory factory = new TableFactory();
            string localfield = "FName";
            string local = HRResource.GetCultureInfo().Name.ToLower();
            switch (local)
            {
                case "en":
                    localfield = "FName_EN";
                    break;
                case "zh-cht":
                    localfield = "FName_CHT";
                    break;
                default:
                    break;
            }


            // Same shape as GetHolidayType. Rows come from the public code table, filtered by this
            // category id.
            dt = factory.GetTableData("HR_Base_PublicCode", "FID", localfield, "and FCategorytypeID='6DD88F2B-9EB2-4787-AC3C-2639D1DB136F'");
            foreach (DataRow row in dt.Rows)
            {
                displayValue += row[1].ToString() + "|,";
                idValue += row[0].ToString() + "|,";
            }

            if (displayValue.Length > 2)
            {
                displayValue = displayValue.Substring(0, displayValue.Length - 2);
                idValue = idValue.Substring(0, idValue.Length - 2);
            }


            retValue = displayValue + "$," + idValue;

            return retValue;
        }

        private string GetAttendReason()
        {
            DataTable dt = new DataTable();
            string retValue = "";
            string displayValue = "";
            string idValue = "";
            TableFactory factory = new TableFactory();
            string localfield = "FName";
            string local = HRResource.GetCultureInfo().Name.ToLower();
            switch (local)
            {
                case "en":
                    localfield = "FName_EN";
                    break;
                case "zh-cht":
                    localfield = "FName_CHT";
                    break;
                default:
                    break;
            }


            // Same shape again, filtered by a different category id of the public code table.
            dt = factory.GetTableData("HR_Base_PublicCode", "FID", localfield, "and FCategorytypeID='86E90B02-849C-45B8-B7CF-A611E6BF31E7'");
            foreach (DataRow row in dt.Rows)
            {
                displayValue += row[1].ToString() + "|,";
                idValue += row[0].ToString() + "|,";
            }

            if (displayValue.Length > 2)
            {
                displayValue = displayValue.Substring(0, displayValue.Length - 2);
                idValue = idValue.Substring(0, idValue.Length - 2);
            }

            retValue = displayValue + "$," + idValue;

            return retValue;
        }

        private string GetTimeUnit()
        {
            DataTable dt = new DataTable();
            string retValue = "";
            string displayValue = "";
            string idValue = "";
            TableFactory factory = new TableFactory();
            string localfield = "FName";
            string local = HRResource.GetCultureInfo().Name.ToLower();
            switch (local)
            {
                case "en":
                    localfield = "FName_EN";
                    break;
                case "zh-cht":
                    localfield = "FName_CHT";
                    break;
                default:
                    break;
            }


            // Same shape again, filtered by its own category id of the public code table.
            dt = factory.GetTableData("HR_Base_PublicCode", "FID", localfield, "and FCategorytypeID='6406163C-B64B-4C7C-A53D-1D988C08CA84'");
            foreach (DataRow row in dt.Rows)
            {
                displayValue += row[1].ToString() + "|,";
                idValue += row[0].ToString() + "|,";
            }

            if (displayValue.Length > 2)
            {
                displayValue = displayValue.Substring(0, displayValue.Length - 2);
                idValue = idValue.Substring(0, idValue.Length - 2);
            }

            retValue = displayValue + "$," + idValue;

            return retValue;
        }

        /// <summary>
        /// Attaches Page_Load before the base OnInit runs, so the handler is in place when the Load
        /// event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
