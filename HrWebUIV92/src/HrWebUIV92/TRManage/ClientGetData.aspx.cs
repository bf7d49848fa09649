/*
 * Acts as a single request endpoint: Page_Load reads the "source" request value, runs the matching
 * switch case, and always answers with one plain string written to the response. The cases delete
 * training records, look up employee, position, teacher and class data and join it into delimited
 * text, build an XML grid of attachments, answer yes/no checks, save questionnaire replies and
 * drive workflow steps. The workflow and questionnaire-save helpers read their inputs straight
 * from Request instead of parameters, so they only work while this request is being handled. A
 * source that matches no case leaves result empty, so the client receives an empty body.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using ClassParticipator=Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ClassParticipator;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// Page whose whole output is the string built in Page_Load. Members used here but not declared
    /// here, such as PrepareResources, CultureName, EscapeString, AssignmentID, Operation and
    /// SubmitAssignment, come from the base page.
    /// </summary>
    public class ClientGetData : KDPoxyPage
    {
        /// <summary>
        /// Each case assigns result, and the shared tail after the switch writes it out. Cases
        /// without their own try/catch let exceptions escape from this method.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof (ClientGetData));
            // The count returned by LogStart is handed back to LogEnd after the switch, pairing
            // the two log entries for this request.
            int count = SystemManager.K3Log.LogStart(this);
            string result = "";
            string id;

            // Request[...] searches query string, form, cookies and server variables. A missing
            // "source" is null and matches no case.
            switch (Request["source"])
            {
                // The deletion cases share one shape: parse "id" as a Guid, load the record and
                // delete it. Any exception, including a malformed or missing id that makes new
                // Guid throw, turns into "0"; success is "1".
                case "sckclx":	//删除课程类型

                    id = Request["id"];
                    try
                    {
                        TrainClassType t = new TrainClassType(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;
                case "sckc":	//删除课程

                    id = Request["id"];
                    try
                    {
                        TrainClass t = new TrainClass(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;
                case "scqd":	//删除渠道

                    id = Request["id"];
                    try
                    {
                        TrainChannel t = new TrainChannel(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;

                case "scjxlx":	//删除授课类型

                    id = Request["id"];
                    try
                    {
                        // Unlike the other deletions, the raw id string is passed on without being
                        // parsed as a Guid here.
                        HRBaseItem.DoDeleteItem(id);
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;

                case "scjs":	//删除讲师

                    id = Request["id"];
                    try
                    {
                        TrainTeacher t = new TrainTeacher(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;

                case "sczl":	//删除资料

                    id = Request["id"];
                    try
                    {
                        TrainMaterial t = new TrainMaterial(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;

                case "scsq":	//删除申请单

                    id = Request["id"];
                    try
                    {
                        TrainApplication t = new TrainApplication(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;

                case "scxq":	//删除需求单

                    id = Request["id"];
                    try
                    {
                        TrainRequirement t = new TrainRequirement(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;

                case "sctz":	//删除通知单

                    id = Request["id"];
                    try
                    {
                        TrainNotice t = new TrainNotice(new Guid(id));
                        t.Delete();
                        result = "1";
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;

                // Removes one class from a training application (flag "0") or from a training
                // requirement (any other flag). Only the bill's operator may do this, and a
                // requirement must also have no notice attached. Otherwise, or on any exception,
                // the answer is "0".
                case "scsqkc":
                    string billid = Request["appid"];
                    string classid = Request["classid"];
                    string flag = Request["flag"];
                    // With no owner, curempid is "" and can never equal a Guid's text, so the
                    // permission check fails and the answer is "0".
                    string curempid = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.Owner == null ? "" : Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.Owner.ID.ToString();

                    try
                    {
                        if(flag=="0")
                        {
                            TrainApplication t = new TrainApplication(new Guid(billid));
                            Guid opemp = t.OperaterID; 
                            // Both sides come from Guid.ToString, so they share the same lowercase
                            // hyphenated format and compare as plain strings.
                            if(opemp.ToString()==curempid)
                            {
                                // Any classid other than the all-zero Guid text names a row in the
                                // bill's class list. The all-zero text instead selects the class
                                // held on the bill header, which the else branch clears.
                                if(classid!="00000000-0000-0000-0000-000000000000")
                                {
                                    // An empty header ClassName means the list rows are the bill's
                                    // only classes. If at most one row remains, the row being
                                    // removed is the last class, so the whole bill is deleted
                                    // rather than left with none. Example: 1 row, so t.Delete(); 3
                                    // rows, so only that class is removed.
                                    if(t.ClassName=="")
                                    {
                                        DataTable dtc = RequirementClass.GetClassListByApplication(billid);
                                        if(dtc.Rows.Count<=1)
                                        {
                                            t.Delete();
                                        }
                                        else
                                        {
                                            TrainApplication.DeleteClassByApplication(billid, classid);
                                        }
                                    }
                                    else
                                    {
                                        TrainApplication.DeleteClassByApplication(billid, classid);
                                    }                                    
                                }
                                else
                                {
                                    // The header class fields are cleared first. Then, if the list
                                    // holds no classes, the bill would be empty and is deleted;
                                    // otherwise Save stores the cleared header.
                                    t.ClassType = Guid.Empty;
                                    t.ClassName = "";
                                    DataTable dtc1 = RequirementClass.GetClassListByApplication(billid);
                                    if (dtc1.Rows.Count == 0)
                                    {
                                        t.Delete();
                                    }
                                    else
                                    {
                                        t.Save();
                                    }
                                }
                                result = "1";
                            }
                            else
                            {
                                result = "0";
                            }                            
                        }
                        else
                        {
                            TrainRequirement t = new TrainRequirement(new Guid(billid));
                            Guid opemp = t.OperaterID;
                            // Besides the operator match, the requirement must not yet be tied to
                            // a notice (NoticeID is Guid.Empty) before any of its classes can be
                            // removed.
                            if(opemp.ToString()==curempid&&t.NoticeID==Guid.Empty)
                            {
                                if(classid!="00000000-0000-0000-0000-000000000000")
                                {
                                    if(t.ClassName=="")
                                    {
                                        DataTable dtc = RequirementClass.GetClassListByRequirement(billid);
                                        if(dtc.Rows.Count<=1)
                                        {
                                            t.Delete();
                                        }
                                        else
                                        {
                                            TrainRequirement.DeleteClassByIds(billid, classid);
                                        }                                        
                                    }
                                    else
                                    {
                                        TrainRequirement.DeleteClassByIds(billid, classid);
                                    }                                    
                                }
                                else
                                {
                                    t.ClassTypeID = Guid.Empty;
                                    t.ClassName = "";
                                    DataTable dtc1 = RequirementClass.GetClassListByRequirement(billid);
                                    if (dtc1.Rows.Count == 0)
                                    {
                                        t.Delete();
                                    }
                                    else
                                    {
                                        t.Save();
                                    }                                    
                                }
                                result = "1";
                            } 
                            else
                            {
                                result = "0";
                            }                            
                        }                        
                    }
                    catch
                    {
                        result = "0";
                    }
                    break;
                
                // Lists a material's attachments as grid XML: per attachment, one ROW of three
                // CELLs holding the name (with the ID as value), the file size and the upload
                // date. If GetListByMaterial returns null, result stays "".
                case "lcfj":
                    string matId = Request["id"];
                    try
                    {
                        DataTable dtFj = AttachmentFile.GetListByMaterial(matId);
                        if(dtFj!=null)
                        {
                            StringBuilder dataXml =new StringBuilder("<DATA><ROWGROUP>"); 
                            foreach(DataRow dr in dtFj.Rows)
                            {
                                // SecurityElement.Escape replaces <, >, &, " and ' with entities,
                                // so the text can sit inside the single-quoted attributes without
                                // breaking the XML.
                                dataXml.Append("<ROW><CELL text='"+System.Security.SecurityElement.Escape(dr["Name"].ToString())+"' value='"+System.Security.SecurityElement.Escape(dr["ID"].ToString())+"' tag=''></CELL>");
                                dataXml.Append("<CELL text='"+System.Security.SecurityElement.Escape(dr["FileSize"].ToString())+"' value='' tag=''></CELL>");
                                // DateTime.Parse uses the current culture. If it fails, the catch
                                // replaces the partly built XML with "0".
                                dataXml.Append("<CELL text='"+DateTime.Parse(dr["UploadDate"].ToString()).ToShortDateString()+"' value='' tag=''></CELL></ROW>");
                            }
                            dataXml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                            result=dataXml.ToString();
                        }
                    }
                    catch
                    {
                        result = "0";
                    }

                    break;

                // The request body is XML whose root text is a comma-separated list of employee
                // Guids. Each employee adds "orgName,positionName,empName,empId,code,orgFullName|"
                // to the result.
                case "kczjzy":
                    XmlDocument docK = new XmlDocument();
                    // With XmlResolver null, the document loads without fetching any external
                    // resource it references.
                    docK.XmlResolver = null;
                    docK.Load(Request.InputStream);
                    id = docK.DocumentElement.InnerText;
                    // Empty entries are skipped, so a trailing comma is accepted: "a,b," splits
                    // into three parts and the last is ignored.
                    string[] empids = id.Split(',');
                    try
                    {
                        foreach(string empid in empids)
                        {
                            if(empid!="")
                            {
                                Employee em = new Employee(new Guid(empid));
                                OrganizationalUnit orgEm = em.OrganizationalUnit;
                                result = result+orgEm.Name+","+em.PrimaryPosition.Name+","+em.Name+","+empid+","+em.Code+","+orgEm.FullName+"|";
                            }
                            
                            
                        }
                    }
                    catch
                    {
                        // Any failure returns "" rather than a partial list built from the
                        // employees read so far.
                        result = "";
                    }

                    break;
                //询问课程讲师
                case "cxqdjs":
                    XmlDocument docQ = new XmlDocument();
                    docQ.XmlResolver = null;
                    docQ.Load(Request.InputStream);
                    id = docQ.DocumentElement.InnerText;
                    string[] idss = id.Split(',');
                    try
                    {
                        foreach(string ids in idss)
                        {
                            if(ids!="")
                            {
                                DataTable dt = TrainTeacher.GetList(ids);
                                foreach(DataRow dr in dt.Rows)
                                {
                                    result = result+dr["Name"].ToString()+","+dr["ID"].ToString()+","+dr["Cost"]+"|";
                                }
                            }
                        }
                        
                    }
                    catch
                    {
                        result = "";
                    }
                    break;
                // Returns "orgFullName//positionName" for the employee. This case has no try, so a
                // bad id escapes from Page_Load.
                case "cxzw"://查询职位
                    id = Request["id"];
                    Employee emEmp = new Employee(new Guid(id));
                    if(emEmp!=null)
                    {
                        result = (emEmp.OrganizationalUnit).FullName +"//"+ (emEmp.PrimaryPosition).Name;
                    }
                    break;
               #region 保存培训审批
                // The root element's inner XML is handed to SaveTrainApprival together with
                // "activityid". Success leaves result empty, so an empty body means saved; a
                // failure returns the exception message passed through EscapeString.
                case "saveapprival":
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(Request.InputStream);

                    try
                    {
                        //读取XML文档，并解析到对象中
                        string docInnerXml = doc.DocumentElement.InnerXml;
                        Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainApprival.SaveTrainApprival(docInnerXml, Request["activityid"]);
                    }
                    catch(Exception ex)
                    {
                        result = EscapeString(ex.Message);
                    }
                   
                    break;

                #endregion
                //查询课程职位
                case "kczjzw":
                    XmlDocument docZ = new XmlDocument();
                    docZ.XmlResolver = null;
                    docZ.Load(Request.InputStream);
                    id = docZ.DocumentElement.InnerText;
                    string[] idsz =  id.Split(',');
                    try
                    {
                        foreach(string idss1 in idsz)
                        {
                            if(idss1!="")
                            {
                                Position pos = new Position(new Guid(idss1));
                                string fullName = pos.OrgUnitFullName;
                                // Only the last '/' segment of the unit's full name is kept.
                                // Example: "Head/Sales/East" becomes "East".
                                if(fullName.IndexOf("/")!=-1)
                                {
                                    string[] dd = fullName.Split('/');
                                    fullName = dd[dd.Length-1];
                                }

                                result = result+fullName+","+pos.Name+","+idss1+"|";
                            }
                        }
                    }
                    catch
                    {
                        result = "";
                    }
                    break;
				// Returns "content//aim" for the class. There is no try here, so a bad classId
				// escapes.
				case "cxkc"://查询课程内容和课程目标
					string cid = Request["classId"];
					TrainClass tc =new TrainClass(new Guid(cid));
					if(tc!=null)
					{
						result = tc.Content+"//"+tc.Aim;
					}
					break;

                #region 评审培训结果是否需要上传合同
                // "true" only when HasContract equals 1. Any lookup failure also answers "false".
                case "traincontract":
                    string noteid = Request["noteid"];
                    try
                    {
                        EmpTrainNote empNote = new EmpTrainNote(new Guid(noteid));
                        if(empNote.HasContract == 1)
                            result = "true";
                        else
                            result = "false";
                    }
                    catch
                    {
                        result = "false";
                    }
                    break;
                #endregion

                #region 评审培训结果是否需要上传证书
                // Answers use three codes instead of true/false: "1" when HasCertificate is 1, "3"
                // when it is not, and "4" when the note cannot be loaded, so the client can tell a
                // failed lookup apart from a missing certificate.
                case "traincertificate":
                    string noteidTemp = Request["noteid"];
                    try
                    {
                        EmpTrainNote empNote = new EmpTrainNote(new Guid(noteidTemp));
                        if(empNote.HasCertificate == 1)
                            result = "1";
                        else
                            result = "3";
                    }
                    catch
                    {
                        result = "4";
                    }
                    break;
                #endregion

                #region 送审培训活动
                // An empty result means the activity may be submitted. Otherwise result carries a
                // localized message: either there are no classes, or a class has no participants.
                // When several classes lack participants, the message names the last one found.
                case "ActivityApprove":
                    result = string.Empty;
                    string activityId = Request["activityId"];
                    TrainActivity trainActivity = new TrainActivity(new Guid(activityId));
                    DataTable dteClass = TrainActivityClass.GetItemList(activityId, "");
                    int counts = ((DataTable) dteClass).Rows.Count;
                    if (counts < 1)
                    {
                        result = HRResource.GetResource("没有培训课程不能继续！", "009039044407");
                        
                    }
                    else
                    {
                        for (int i = 0; i < dteClass.Rows.Count; i++)
                        {
                            Guid actID = new Guid(dteClass.Rows[i]["Id"].ToString());
                            DataTable dte = ClassParticipator.GetEmployeeListByActivityClass(actID); 
                            counts = ((DataTable) dte).Rows.Count;
                            if (counts < 1)
                            {
                                result = HRResource.GetResource("培训课程“", "009039044408") + dteClass.Rows[i]["ClassName"] + HRResource.GetResource("”没有培训对象，不能继续！", "009039044409");
                                
                            }
                        }
                    }
                    break;
                #endregion

                #region 回复问卷

                // AssignmentSubmit runs through RunInTransaction. "1" means it completed;
                // otherwise the escaped exception message is returned.
                case "resubmit":
                    try
                    {
                        RunInTransaction ass = new RunInTransaction();
                        RunInTransactionDelegate ass2 = new RunInTransactionDelegate(AssignmentSubmit);
                        ass.Run(ass2);

                        result = "1";
                    }
                    catch (Exception ex)
                    {
                        result = EscapeString(ex.Message);
                    }
                    break;

                #endregion

                #region 终止工作流

                // Same transaction wrapper as "resubmit", running AssignmentTerminate.
                case "terminate":
                    try
                    {
                        RunInTransaction ass = new RunInTransaction();
                        RunInTransactionDelegate ass2 = new RunInTransactionDelegate(AssignmentTerminate);
                        ass.Run(ass2);

                        result = "1";
                    }
                    catch (Exception ex)
                    {
                        result = EscapeString(ex.Message);
                    }
                    break;

                #endregion

                #region 保存问卷调查回复

                // An empty body answers "true" without saving anything. Otherwise the posted
                // spreadsheet-change XML is turned into a DataTable and saved by
                // SaveQuestionnaireReply, whose "true" or error text becomes the answer.
                case "savequestionnairereply":
                    if (Request.InputStream.Length == 0) // 拒绝/终止审批没有提交数据
                    {
                        result = "true";
                        break;
                    }

                    XmlDocument docd = new XmlDocument();
                    docd.XmlResolver = null;
                    docd.Load(Request.InputStream);
                    DataTable dtReply = KDSpread.GetDataTableByChangedXmlDoc(docd);
                    result = SaveQuestionnaireReply(dtReply);
                    break;

                #endregion

                #region 获取在线考试或问卷调查报表Id

                // int.Parse throws when "reportType" is missing or not numeric, and nothing in
                // this case catches it.
                case "getOnlyOneReportId":
                    int reportType = int.Parse(Request["reportType"]);
                    result = GetOnlyOneReportId(reportType);
                    break;

                #endregion

                #region 在线考试或问卷调查答题人导入

                // The body's root text is one employee Guid; the answer is that employee's
                // organizational unit full name.
                case "getunitfullnamebyemid":
                    XmlDocument doc1 = new XmlDocument();
                    doc1.XmlResolver = null;
                    doc1.Load(Request.InputStream);
                    string unitEmpId = doc1.DocumentElement.InnerText;
                    Employee emp = new Employee(new Guid(unitEmpId));
                    result = emp.OrganizationalUnit.FullName;
                    break;

                case "isexistsameemp":
                    bool x = TrainTeacher.IsExistSameEmployee(new Guid(Request["empid"]), new Guid(Request["ctgyid"]));
                    if (x)
                    {
                        result = "true";
                    }
                    else
                    {
                        result = "false";
                    }
                    break;
                // EmpIds is rewritten by QuoteGuidList before being passed on. The answer is
                // "true" if any of those employees already has an exam for the activity/class
                // pair, or failing that a questionnaire.
                case "isempexistexamorquestionnaire":
                    Guid activityclassid = new Guid(Request["ActivityClassID"]);
                    // Passing the list through QuoteGuidList means only normalized Guid text or
                    // empty quotes reach the checks below.
                    string empids1 = QuoteGuidList(Request["EmpIds"]);
                    TrainActivityClass activityclass = new TrainActivityClass(activityclassid);
                    if (OnLineExam.IsEmployeeExistExam(activityclass.ActivityID, activityclass.ClassID, empids1))
                    {
                        result = "true";
                    }
                    else if (QuestionnaireLog.IsEmployeeExistQuestionnaire(
                              activityclass.ActivityID, activityclass.ClassID, empids1))
                    {
                        result = "true";
                    }
                    else
                    {
                        result = "false";
                    }
                    break;
                // "true" when the activity/class pair has an exam, or failing that a
                // questionnaire; "false" when it has neither.
                case "isexistexamorquestionnaire":
                    Guid activityclassid1 = new Guid(Request["activityclassid"]);
                    TrainActivityClass activityclass1 = new TrainActivityClass(activityclassid1);
                    if (ActivityExam.IsHasExam(activityclass1.ActivityID, activityclass1.ClassID))
                    {
                        result = "true";
                    }
                    else if (ActivityQuestionnaire.IsHasQuestionnaire(
                              activityclass1.ActivityID, activityclass1.ClassID))
                    {
                        result = "true";
                    }
                    else
                    {
                        result = "false";
                    }
                    break;
                #endregion
                
                // "true" when a TrainActivityAntiApprove record exists whose TrainActivityID field
                // matches "activityid".
                case "isactivityantiapprove":
                    if (Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainActivityAntiApprove.Exist("TrainActivityID", Request["activityid"]))
                    {
                        result = "true";
                    }
                    else
                    {
                        result = "false";
                    }
                    break;
                // 处理第一活动的出口模式
                case "processfirstactivityoutmode":
                    result = GetFirstActivityOutModeInfo();
                    break;

                    // 比较时间段是否正确
                case "compareDateTime":
                    result = IsStartBigEnd();
                    break;
                case "isexistssametrainnote":
                    result = IsExistsSameTrainNote();
                    break;
            }

            SystemManager.K3Log.LogEnd(count, 0);
            // Clear discards anything already buffered, so the body is exactly result.
            // Response.End then stops the page from rendering any markup after it. The log end is
            // recorded before this step because in ASP.NET Response.End ends processing by
            // throwing.
            Response.Clear();
            Response.Write(result);
            Response.End();
        }

        /// <summary>
        /// Turns a comma-separated id list into single-quoted items. Each item is trimmed and
        /// parsed as a Guid; anything unparseable becomes empty quotes, and valid Guids are
        /// rewritten in Guid.ToString's lowercase form. Example: "
        /// 6F9619FF-8B86-D011-B42D-00C04FC964FF ,bad" becomes
        /// "'6f9619ff-8b86-d011-b42d-00c04fc964ff',''". A null input throws on Split.
        /// </summary>
        private static string QuoteGuidList(string ids)
        {
            StringBuilder list = new StringBuilder();
            foreach (string item in ids.Split(','))
            {
                Guid value;
                string guidText = Guid.TryParse(item.Trim(), out value) ? value.ToString() : "";
                // The comma goes before every item except the first, so the result has no leading
                // or trailing separator.
                if (list.Length > 0)
                {
                    list.Append(",");
                }
                list.Append("'").Append(guidText).Append("'");
            }
            return list.ToString();
        }

        /// <summary>
        /// "true" when IsEmpHasClassNote reports a matching note for this employee, class and
        /// start/end period, given noteID. All five request values are required: a missing one
        /// throws on Trim, and a malformed one throws when parsed.
        /// </summary>
        private string IsExistsSameTrainNote()
        {
            string exists = "false";
            Guid noteID = new Guid(Request["noteID"].Trim());
            Guid empID = new Guid(Request["empID"].Trim());
            Guid classID = new Guid(Request["classID"].Trim());
            DateTime start = DateTime.Parse(Request["start"].Trim());
            DateTime end = DateTime.Parse(Request["end"].Trim());

            if(EmpTrainNote.IsEmpHasClassNote(noteID, empID, classID, start, end))
            {
                exists = "true";
            }

            return exists;
        }

        /// <summary>
        /// The name describes the outcome: "true" when start is not earlier than end, with equal
        /// times counting as "true". Example: start 09:00 and end 09:00 gives "true"; start 08:00
        /// and end 09:00 gives "false".
        /// </summary>
        private string IsStartBigEnd()
        {
            string startNotBeforeEnd = "false";
            DateTime start = DateTime.Parse(Request["start"].Trim());
            DateTime end = DateTime.Parse(Request["end"].Trim());

            if (start >= end)
            {
                startNotBeforeEnd = "true";
            }

            return startNotBeforeEnd;
        }

        /// <summary>
        /// Three-way answer: "" when no issued report of this type exists, that report's ID when
        /// there is exactly one, and "false" when there are several, so the client must choose.
        /// </summary>
        private string GetOnlyOneReportId(int reportType)
        {
            DataTable table = WebReport.GetIssuedReportList(1, GetLanguageType(), reportType);
            if (table.Rows.Count <= 0)
            {
                return "";
            }
            if (table.Rows.Count == 1)
            {
                return table.Rows[0]["ID"].ToString();
            }
            return "false";
        }

        /// <summary>
        /// Maps the page culture to the language code passed to the report list. Only exact matches
        /// count, so "en-US" does not match "en" and falls back to 1, the same as "zh-cn".
        /// </summary>
        private int GetLanguageType()
        {
            switch (CultureName.ToLower())
            {
                case "zh-cn": 
                    return 1;
                case "zh-cht": 
                    return 3;
                case "en": 
                    return 2;
            }
            return 1;
        }

        /// <summary>
        /// Wraps DoSaveQuestionnaireReply in RunInTransaction with the table as its one parameter.
        /// Returns "true" on success or the raw exception message; unlike other cases, the message
        /// is not passed through EscapeString.
        /// </summary>
        private string SaveQuestionnaireReply(DataTable dt)
        {
            object[] param = new object[] { dt };
            RunInTransaction tran = new RunInTransaction();
            RunInTransactionWithParamsDelegate tranDelegate = new RunInTransactionWithParamsDelegate(DoSaveQuestionnaireReply);
            try
            {
                tran.Run(tranDelegate, param);
                return "true";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Expects 4 leading columns plus 3 per respondent: "logid_i", "emp_i_pf" (score) and
        /// "emp_i_pj" (comment). Column index 2 holds the questionnaire item Guid. Example: 10
        /// columns gives (10-4)/3 = 2 respondents; 9 columns also gives 1 by integer division. With
        /// fewer than 7 columns the method returns at once, saves nothing, and the caller still
        /// answers "true".
        /// </summary>
        private void DoSaveQuestionnaireReply(params object[] paramsList)
        {
            DataTable dt = (DataTable)paramsList[0];

            int columnCount = dt.Columns.Count;

            int empCount = (columnCount - 4) / 3;
            if (empCount <= 0) return;

            string emp_id = "";
            string emp_pf = "";
            string emp_pj = "";
            decimal total = 0;

            // qid is the questionnaire instance, used for the StartDate update, the per-item
            // totals and the optional activity average below.
            Guid qid = new Guid(Request["qid"]);

            for (int i = 0; i < empCount; i++)
            {
                emp_id = "logid_" + i.ToString();
                emp_pf = "emp_" + i.ToString() + "_pf";
                emp_pj = "emp_" + i.ToString() + "_pj";

                // A respondent's log ID is read from the first row only, and every reply for that
                // respondent is saved under it.
                Guid logID = new Guid(dt.Rows[0][emp_id].ToString());
                bool evaluated = false;
                bool scored = false;
                foreach (DataRow row in dt.Rows)
                {
                    // A row where this respondent left both the score and the comment blank is
                    // skipped, so any earlier reply for that item is left untouched.
                    if (row[emp_pf].ToString() == "" && row[emp_pj].ToString().Trim() == "")
                        continue;

                    if (!evaluated && row[emp_pf].ToString() != "")
                    {
                        evaluated = true;
                    }
                    if (!scored && row[emp_pj].ToString().Trim() != "")
                    {
                        scored = true;
                    }

                    // The old reply for this log and item is deleted before a new one is inserted,
                    // so each log/item pair keeps a single reply.
                    QuestionEmpReply.DeleteEmpReplyByLogID(logID, new Guid(row[2].ToString()));

                    QuestionEmpReply reply = new QuestionEmpReply();
                    reply.ID = Guid.NewGuid();
                    reply.QnLogID = logID;
                    reply.QnItemID = new Guid(row[2].ToString());
                    // Score is set only when the cell is non-empty. Decimal.Parse uses the current
                    // culture, and a value it cannot parse throws, which ends the whole
                    // transaction with that message.
                    if(row[emp_pf].ToString() != "")
                        reply.Score = Decimal.Parse(row[emp_pf].ToString());
                    reply.Evalute = row[emp_pj].ToString();
                    reply.Save();
                }
                // A log still at status 0 moves to 1 once its respondent has given any score or
                // comment. A log already past 0 keeps its status.
                if (evaluated || scored)
                {
                    QuestionnaireLog log = new QuestionnaireLog(logID);
                    if (log.Status == 0)
                    {
                        log.Status = 1;
                        log.Save();
                    }
                }
            }

            // StartDate is overwritten with the current time on every save.
            QuestionnaireInstance ins = new QuestionnaireInstance(qid);
            ins.StartDate = DateTime.Now;
            ins.Save();

            decimal subTotal;
            // Adds up each item's scores across all respondents, counting blanks as 0. Example:
            // scores "3" and "" give 3. An item summing to 0 is skipped, so its stored TotalScore
            // is not overwritten.
            foreach (DataRow row in dt.Rows)
            {
                subTotal = 0;
                for (int i = 0; i < empCount; i++)
                {
                    emp_pf = "emp_" + i.ToString() + "_pf";
                    subTotal += decimal.Parse(row[emp_pf].ToString() == "" ? "0" : row[emp_pf].ToString());
                }
                if (subTotal == 0) continue;
                QuestionnaireItemReply ir = QuestionnaireItemReply.GetItemReply(qid, new Guid(row[2].ToString()));
                ir.TotalScore = subTotal;
                ir.Save();
            }

            // The grand total covers every item of the questionnaire as stored, including items
            // not posted in this table.
            ArrayList itemList = Questionnaire.GetItemList(ins.QnID);
            foreach (QuestionnaireItem item in itemList)
            {
                QuestionnaireItemReply reply = QuestionnaireItemReply.GetItemReply(qid, item.ID);
                total += reply.TotalScore;
            }
            // 只有是在送审活动培训问卷调查的时候才进行次处理
            if (Request["isTrainActivity"] == "true")
            {
                int cnt = QuestionnaireInstance.GetStatusAmount(qid, 1);
                if (cnt != 0)
                {
                    ActivityQuestionnaire qn = new ActivityQuestionnaire(qid);
                    qn.SurveyResult = total / (decimal)cnt;
                    qn.Save();
                }
            }
        }

        #region 工作流

        /// <summary>
        /// The body text, if any, is split on '@': the first part becomes classes and the second
        /// activityClasses. Example: "c1,c2@a1" gives classes "c1,c2" and activityClasses "a1".
        /// Without an '@' both stay "". AssignmentID and Operation are set before SubmitAssignment
        /// is called, and the message is marked as handled afterwards.
        /// </summary>
        private void AssignmentSubmit()
        {
            string classes = "";
            string activityClasses = "";

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (Request.InputStream.Length != 0) // 拒绝/终止审批没有提交数据
            {
                doc.Load(Request.InputStream);
                string docInnerXml = doc.DocumentElement.InnerText;
                string[] docInnerXmlChange = docInnerXml.Split('@');
                if (docInnerXmlChange.Length > 1)
                {
                    classes = docInnerXmlChange[0];
                    activityClasses = docInnerXmlChange[1];
                }
            }

            AssignmentID = Request["assignmentId"];
            Operation = "EditFixedBill";

            SubmitAssignment(Request["BizObjId"], Request["BizObjName"], "", classes, activityClasses);

            Message.UpdateDealStatus(new Guid(Request["msgid"]));
        }

        /// <summary>
        /// Looks up the workflow process by "wfprocessid" and terminates it through a cast to
        /// WfExecutionObject, which throws if the object is of another type. The related message is
        /// then marked as handled.
        /// </summary>
        private void AssignmentTerminate()
        {
            WfProcess process = WfFactory.GetWfProcess(Request["wfprocessid"]);
            ((WfExecutionObject)process).Terminate();

            Message.UpdateDealStatus(new Guid(Request["msgid"]));
        }

        /// <summary>
        /// Returns "2" when the activity returned through fforwardActivity allows choosing
        /// participants; this check wins even when the split is a fork. Returns "1" for a fork
        /// split and "0" otherwise.
        /// </summary>
        private string GetFirstActivityOutModeInfo()
        {
            WfClientManager wfMgr = new WfClientManager();
            Activity fforwardActivity;
            ProcessInstance pi = wfMgr.Client.GetProcessInstance(Request["wfprocessid"]);
            SplitType type = wfMgr.Client.GetFirstToolActivityOutMode(pi.ProcessDefinitionId, out fforwardActivity);
            string outmodeInfo = "0";
            if (fforwardActivity.IsAllowChooseParticipant)
            {
                outmodeInfo = "2";
            }
            else if (type == SplitType.Fork)
            {
                outmodeInfo = "1";
            }
            return outmodeInfo;
        }
        #endregion

        /// <summary>
        /// Load must be wired up before base.OnInit runs, so that Page_Load is attached when the
        /// page reaches its load stage.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
