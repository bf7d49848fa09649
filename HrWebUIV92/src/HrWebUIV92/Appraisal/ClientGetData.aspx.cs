/*
 * Answers the appraisal module's browser-script calls. Page_Load reads the request's "source"
 * value, runs exactly one handler and writes that handler's plain-text reply as the whole
 * response. Most handlers take their input from the root element text of an XML request body or
 * from query values. They split that input on characters such as '|', '^', '~', '!' or ';' and
 * reply with strings like "true", "succeed", an error message, or delimited lists that client
 * script parses. Writes that must go through RunInTransaction are done by parameterless delegates,
 * and those delegates read the request themselves. The private fields carry the period, performer
 * and split characters from DoSave, SaveSummaryInfo or SaveNewObjectSummaryInfo to the insert,
 * update and supervisor-record helpers within the same request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Only the switch in Page_Load reaches the handlers, and all of them are private. Handlers
    /// report failure through the text they return, never through an HTTP status. Client script
    /// therefore has to compare the reply text, for example "true", "false", "succeed", "failed" or
    /// a message, to know whether a call worked.
    /// </summary>
    public class ClientGetData : Kingdee.HR.Base.KDPoxyPage
    {
        /// <summary>
        /// Characters that separate items within one section of the objective-summary payload.
        /// DoSave takes them from the splitFlag query value, and InsertValues and UpdateValues
        /// split with them. UpdateValues also uses them to pack each new row.
        /// </summary>
        private char[] _splitFlag;
        /// <summary>
        /// Characters that separate the sections of the objective-summary payload. DoSave uses them
        /// once to split the body text into objective ids, summaries and summary ids.
        /// </summary>
        private char[] _msplitFlag;
        /// <summary>
        /// Objective ids separated by _splitFlag, parallel by position to _summarizes and to
        /// _summarizeIds.
        /// </summary>
        private string _objectiveIDs;
        /// <summary>
        /// Summary texts separated by _splitFlag, one per objective id at the same position.
        /// </summary>
        private string _summarizes;
        /// <summary>
        /// Existing summary ids separated by _splitFlag, where the literal "newid" marks a row
        /// still to be created. An empty value sends DoSave to InsertValues instead of
        /// UpdateValues.
        /// </summary>
        private string _summarizeIds;
        /// <summary>
        /// When true, SaveHereInfo returns at once, so the supervisor snapshot is written only when
        /// the client reports that none exists yet.
        /// </summary>
        private bool _isExistRecordHereInfo;
        /// <summary>
        /// Period being summarised. It must be set from the request by DoSave, SaveSummaryInfo or
        /// SaveNewObjectSummaryInfo before SaveHereInfo, InsertValues or SaveAppraiseLevel read it;
        /// otherwise it stays Guid.Empty.
        /// </summary>
        private Guid _periodId;
        /// <summary>
        /// Performer whose summary is saved. It is set together with _periodId and read by
        /// SaveHereInfo and SaveAppraiseLevel.
        /// </summary>
        private Guid _performerId;

        /// <summary>
        /// Resources are prepared first so the HRResource and base.Resources lookups inside
        /// handlers work. Exactly one case then runs. An unknown or missing source, and the nbyp
        /// case, leave results empty, so the client receives an empty body rather than an error.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            
            PrepareResources(typeof(ClientGetData));
            string results = "";
           
            #region 构造数据返回
            // Each case label is a contract with client script. Renaming one makes its caller
            // silently receive an empty reply, because unmatched values fall through with results
            // still empty.
            switch (Request["source"])
            {
                case "senddownobjective":           //下达目标值
                    // Only the exact value "again" selects the top-up send, which creates
                    // objectives only for performers that lack them. Any other value, or none,
                    // runs the full first send.
                    if ((Request["sendType"] != null) && (Request["sendType"] == "again"))
                    {
                        results = this.doSenderAgainWithTran();                     //重新下发
                    }
                    else
                    {
                        results = this.doSenderWithTran();
                    }
                    break;
                case "getnoweightmsg":      //检查该绩效考核周期分组下目标是否拥有权重标准
                    // The period id comes from the query string. A missing or malformed value
                    // makes the Guid constructor throw, and nothing in this case catches it.
                    Guid peridId = new Guid(Request["periodid"]);
                    results = PeriodKPI.GetNoWeightGuideline(peridId);
                    break;
                case "SaveAppraisalResult":     //保存表现评估界面打分的
                    results = this.SaveAppraisalResult();
                    break;

                case "nbyp":
                    break;
                case "getScoreMetric":
                    results = this.GetScoreMetric(Request["groupId"]);
                    break;
                case "getLevelScore":
                    results = this.getLevelScore(Request["levelScoreId"]);
                    break;
                case "getPlanning":
                    results = this.GetStartTime();
                    break;
                case "getEmpPerformer":
                    // The body is an XML document whose root element text holds
                    // "solutionId^employeeIds". InnerText joins all text below the root, so the
                    // client should send a single text node. The cases below that read the body
                    // the same way follow this pattern with their own payload format.
                    XmlDocument xmlDocEmp = new XmlDocument();
                    xmlDocEmp.Load(Request.InputStream);
                    string empParameters = xmlDocEmp.DocumentElement.InnerText;
                    results = GetEmpPerformer(empParameters);
                    break;
                case "getPositionPerformer":
                    XmlDocument xmlDocPosi = new XmlDocument();
                    xmlDocPosi.Load(Request.InputStream);
                    string positionParameters = xmlDocPosi.DocumentElement.InnerText;
                    results = GetPositionPerformer(positionParameters);
                    break;
                case "addEmpDelPosition":
                    XmlDocument xmldocEmppo = new XmlDocument();
                    xmldocEmppo.Load(Request.InputStream);
                    empParameters = xmldocEmppo.DocumentElement.InnerText;
                    results = AddEmpDelPosition(empParameters);
                    break;
                case "getAddOrNotEmps":
                    XmlDocument xmldocEmp = new XmlDocument();
                    xmldocEmp.Load(Request.InputStream);
                    empParameters = xmldocEmp.DocumentElement.InnerText;
                    results = GetAddOrNotEmps(empParameters);
                    break;
                case "getAddOrNotPositions":
                    XmlDocument xmldocPosi = new XmlDocument();
                    xmldocPosi.Load(Request.InputStream);
                    positionParameters = xmldocPosi.DocumentElement.InnerText;
                    results = GetAddOrNotPositions(positionParameters);
                    break;
                case "addPositionDelEmp":
                    XmlDocument xmldocpopo = new XmlDocument();
                    xmldocpopo.Load(Request.InputStream);
                    positionParameters = xmldocpopo.DocumentElement.InnerText;
                    results = AddPositionDelEmp(positionParameters);
                    break;
                case "processConctrolReport":           //判断当前方案是否是360还是自评报告表
                    // The root text is a period id. The reply is the integer value of the period
                    // solution's exam type, so client script compares it with the enum's numbers
                    // rather than with names.
                    XmlDocument docProcessConctrolReport = new XmlDocument();
                    docProcessConctrolReport.Load(Request.InputStream);
                    Guid periodId = new Guid(docProcessConctrolReport.DocumentElement.InnerText);
                    Period period = Period.GetPeriod(periodId);
                    ExamTypeEnum examType = period.Solution.ExamType;
                    results = ((int)examType).ToString();
                    break;
                case "isExistRoleSchemeByName":         //当输入角色方案名称时判断是否拥有相同名称的角色方案记录
                    XmlDocument docIsExistRoleSchemaByName = new XmlDocument();
                    docIsExistRoleSchemaByName.Load(Request.InputStream);
                    results = IsExistRoleSchemeByName(docIsExistRoleSchemaByName.DocumentElement.InnerText);
                    break;
                case "addObjectiveRole":                    //保存目标角色
                    XmlDocument docAddObjectiveRole = new XmlDocument();
                    docAddObjectiveRole.Load(Request.InputStream);
                    results = SaveObjectiveRole(docAddObjectiveRole.DocumentElement.InnerText);
                    break;
                case "saveObjectiveScoreRemark"://表现评估保存评分和点评
                    XmlDocument docSaveScore = new XmlDocument();
                    docSaveScore.Load(Request.InputStream);
                    results = this.SaveObjectiveScoreRemark(docSaveScore.DocumentElement.InnerText);
                    break;
                case "selectBusiItem"://绩效周期基础数据板块 单头选择项目隐藏
                    XmlDocument docbusiitem = new XmlDocument();
                    docbusiitem.Load(Request.InputStream);
                    string fieldInfo = docbusiitem.DocumentElement.InnerText;
                    results = AddSubiItem(fieldInfo);
                    break;
                case "selectEmpUnit":
                    XmlDocument docEmpUnit = new XmlDocument();
                    docEmpUnit.Load(Request.InputStream);
                    string idstring = docEmpUnit.DocumentElement.InnerText;
                    results = AddEmpUnit(idstring);
                    break;
                case "checkExistEmp"://实际业务数据 单用户是否已经存在
                    XmlDocument docCheckExist = new XmlDocument();
                    docCheckExist.Load(Request.InputStream);
                    string emplyeeid = docCheckExist.DocumentElement.InnerText;
                    results = CheckExistEmp(emplyeeid);
                    break;
                case "getsubobjectives":
                    results = GetSubOjbectives();
                    break;
                case "insertSortSettingData"://新建排序参数设置
                    results = InsertSortSettingData();
                    break;
                case "modifySortSettingData"://修改排序参数设置
                    results = UpdateSortSettingData();
                    break;
                case "addActualDetailData"://新增业务数据
                    results = AddActualDetailData();
                    break;
                case "modifyActualDetailData"://修改业务数据
                    results = UpdateActualDetailData();
                    break;
                case "getBusiTypeName":
                    XmlDocument docBusiTypeName = new XmlDocument();
                    docBusiTypeName.Load(Request.InputStream);
                    string busiTypeName = docBusiTypeName.DocumentElement.InnerText;
                    results = GetBusiTypeName(busiTypeName);
                    break;
                case "deleteSortSettingData"://批量删除排序参数设置
                    XmlDocument docIds = new XmlDocument();
                    docIds.Load(Request.InputStream);
                    string ids = docIds.DocumentElement.InnerText;
                    results = doDeleteSortSettingData(ids);
                    break;
                case "checkSortSettingData":
                    XmlDocument docCheckSortSetting = new XmlDocument();
                    docCheckSortSetting.Load(Request.InputStream);
                    string checkSortInfo = docCheckSortSetting.DocumentElement.InnerText;
                    results = doCheckSortSettingData(checkSortInfo);
                    break;
                case "getSortSettingData"://获取排序参数设置
                    XmlDocument docIds1 = new XmlDocument();
                    docIds1.Load(Request.InputStream);
                    string sortid = docIds1.DocumentElement.InnerText;
                    results = doGetSortSettingData(new Guid(sortid));
                    break;
                case "modifySortResultData":
                    results = UpdateSortResultData();
                    break;
                case "isExitsSortObjectData":
                    XmlDocument docSortid = new XmlDocument(); //判断是否存在其目标ID
                    docSortid.Load(Request.InputStream);
                    string sortInfo = docSortid.DocumentElement.InnerText;
                    results = IsExitsSortObjectData(sortInfo);
                    break;
                case "isAuditingData":
                    XmlDocument docIds2 = new XmlDocument();
                    docIds2.Load(Request.InputStream);
                    string auditing = docIds2.DocumentElement.InnerText;
                    results = IsAuditingData(auditing);
                    break;
                case "saveAppealWorkflow"://保存绩效申诉流程
                    results = doSaveAppealWorkflow();
                    break;
                case "deleteAppealWorkflow"://删除绩效申诉流程
                    results = deleteAppealWorkFlowWithTran();
                    break;
                case "viewOrgInfo":
                    // The reply is the category id of the organizational unit whose id is passed
                    // as performerId.
                    OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(new Guid(Request["performerId"]));
                    results = org.CategoryID.ToString();
                    break;
                case "addSessionValue":
                    XmlDocument docSession = new XmlDocument();
                    docSession.Load(Request.InputStream);
                    string mysession = docSession.DocumentElement.InnerText;
                    // The body text must be "name|value". A value that itself contains '|' gives
                    // more than two parts and is answered with "false", as is an empty name.
                    // Example: "tab|3" stores "3" under "tab".
                    string[] infoArr = mysession.Split('|');
                    if (infoArr.Length == 2)
                    {
                        string name = infoArr[0];
                        string values = infoArr[1];
                        if (name != "")
                        {
                            // AddSessionValue may decline to store the value when the key is
                            // already taken, yet "true" is still returned. "true" only means the
                            // input was well formed.
                            AddSessionValue(name, values);
                            results = "true";
                        }
                        else
                        {
                            results = "false";
                        }
                    }
                    else
                    {
                        results = "false";
                    }
                    break;
                case "countSwatchNum":
                    XmlDocument docComputeNum = new XmlDocument();
                    docComputeNum.Load(Request.InputStream);
                    string swatchNumArr = docComputeNum.DocumentElement.InnerText;
                    results = CountSortSettingSwatchNum(swatchNumArr);
                    break;
                case "countPercent":
                    XmlDocument docComputePercent = new XmlDocument();
                    docComputePercent.Load(Request.InputStream);
                    string swatchPercentArr = docComputePercent.DocumentElement.InnerText;
                    results = CountSortSettingPercent(swatchPercentArr);
                    break;
                case "checkhaskpi":          //下达目标前检查分组中是否还有子指标
                    results = CheckHasKPIForSendDown();
                    break;
                case "isExitsSortNum":
                    XmlDocument docExitsSortNum = new XmlDocument();
                    docExitsSortNum.Load(Request.InputStream);
                    string sortNums = docExitsSortNum.DocumentElement.InnerText;
                    results = IsExitsSortNumData(sortNums);
                    break;
                case "saveRefSortResult":
                    XmlDocument docsaveRefSortResult = new XmlDocument();
                    docsaveRefSortResult.Load(Request.InputStream);
                    string saveRefSortResultPram = docsaveRefSortResult.DocumentElement.InnerText;
                    results = SaveRefSortResul(saveRefSortResultPram);
                    break;
                case "checkcollect":
                    XmlDocument docIsExistCollectSolution = new XmlDocument(); //判断绩效周期是否存在汇总方案
                    docIsExistCollectSolution.Load(Request.InputStream);
                    results = IsExistCollectSolution(docIsExistCollectSolution.DocumentElement.InnerText);
                    break;
                case "checkrefsortresult":
                    XmlDocument docIsRefresult = new XmlDocument();                           //检查是否存在对考核结果校正
                    docIsRefresult.Load(Request.InputStream);
                    results = IsRefSortreSult(docIsRefresult.DocumentElement.InnerText);
                    break;
                case "cancelrefsortresult":
                    XmlDocument docxCancelRefsortResult = new XmlDocument();        //取消考核结果校正
                    docxCancelRefsortResult.Load(Request.InputStream);
                    results = CancelRefSortreSult(docxCancelRefsortResult.DocumentElement.InnerText);
                    break;
                case "checkResultIsAudited":
                    XmlDocument doccheckResult = new XmlDocument();
                    doccheckResult.Load(Request.InputStream);
                    results = CheckResultIsAudited(doccheckResult.DocumentElement.InnerText);
                    break;
                case "getAffectPerformers":                         //看其影响的其它被评估对象
                    XmlDocument docaffectPerformers = new XmlDocument();
                    docaffectPerformers.Load(Request.InputStream);
                    results = GetAffectPerformers(docaffectPerformers.DocumentElement.InnerText);
                    break;
                case "getprocessinfo":
                    XmlDocument infoProcessmethod = new XmlDocument();
                    infoProcessmethod.Load(Request.InputStream);
                    results = GetProcessInfo(infoProcessmethod.DocumentElement.InnerText);
                    break;
                case "isupgradeworkflow":
                    results = IsUpgradeWorkflow();
                    break;
                case "getformulaid":
                    XmlDocument doccollectresultconvert = new XmlDocument();
                    doccollectresultconvert.Load(Request.InputStream);
                    results = this.GetFormulaId(doccollectresultconvert.DocumentElement.InnerText);
                    break;
                case "saveobjsummarize":        //表总界面保存具体内容
                    results = this.SaveObjectiveSummarize();
                    break;
                case "getobjectiveno":
                    Guid periodId1 = new Guid(Request["periodid"]);
                    Guid performerId = new Guid(Request["performerid"]);
                    Guid categoryid = new Guid(Request["categoryid"]);
                    results = GetObjectiveNo(periodId1, performerId, categoryid);
                    break;
                case "savebachap_levelresult":
                    results = SaveAPlevelBachResult();
                    break;
                case "de_approvebachap_levelresult":
                    results = DeApproveAPlevelBachResult();
                    break;
                case "auditing":
                    results = GetAudingInfo();
                    break;
                case "de_auditing":
                    results = GetDeAudingInfo();
                    break;
                case "IsExistExamed":
                    results = this.IsExistExamed();
                    break;
                case "IsNotWorkflowInSolution":
                    results = this.IsNotWorkflowInSolution();
                    break;
                case "savesurveytype":
                    results = this.SaveSurveyType();
                    break;
                case "saveasconfigurescheme":
                    results = this.SaveAsConfigureScheme();
                    break;
                case "updateconfigurescheme":
                    results = this.UpdateConfigureScheme();
                    break;
                case "createChildKpi":
                    results = this.CreateChildKpi();
                    break;
                case "modifyChildKpi":
                    results = this.ModifyChildKpi();
                    break;
                case "saveappraisalevaluate":
                    results = this.SaveAppraisalEvaluate();
                    break;
                case "IsStaticFormMode":
                    results = this.IsStaticFormMode();
                    break;
                case "savenewobjsummarize":
                    results = this.SaveNewObjectSummarize();
                    break;
                case "createChildObjective":
                    results = this.CreateChildObjective();
                    break;
                case "periodstatus":
                    results = this.GetPeriodStatus();
                    break;
                case "isexistcategoryingroup":
                    results = this.IsExistCategoryInGroup();
                    break;
                case "leadinPlan":
                    XmlDocument docleadInfo = new XmlDocument();
                    docleadInfo.Load(Request.InputStream);
                    string leadinInfo = docleadInfo.DocumentElement.InnerText;
                    results = this.LeadinPlan(leadinInfo);
                    break;
                case "isDefaultGroupHasKPIData":        //判断默认组是否有指标数据
                    results = this.IsDefaultGroupHasKPIData();
                    break;
                case "checkCopyPeriodGroups":
                    Guid sourcePeriodId = new Guid(Request["sourcePeriodId"]);
                    Guid tPeriodId = new Guid(Request["periodId"]);
                    results = CheckCopyPeriodGroups(sourcePeriodId, tPeriodId);
                    break;
                case "CopyPeriodGroups":
                    XmlDocument docGroupIDs = new XmlDocument();
                    docGroupIDs.Load(Request.InputStream);
                    string groupIDs = docGroupIDs.DocumentElement.InnerText;
                    results = CopyPeriodGroups(groupIDs);
                    break;
                case "isNeedAgainSend":
                    results = this.IsNeedAgainSend();
                    break;
                case "checkhasperformer":
                    results = CheckHasPerformer();
                    break;
                case "IsSameGatherPeriod":
                    results = this.IsSameGatherPeriod();
                    break;
                case "saveAdjustParam":
                    results = this.SaveAdjustParam(Request["sortID"], Request["bigAdjust"], Request["smallAdjust"]);
                    break;
                case "TestPeriod":
                    results = this.TestPeriod();
                    break;
            }
            #endregion
            #region 输出
            // Clear discards any page output buffered so far, so the reply is exactly the
            // handler's string. Response.End then stops the request, so nothing after it runs.
            Response.Clear();                                       //返回到Web客户端
            Response.Write(results);
            Response.End();
            #endregion
        }

        /// <summary>
        /// 保存表现评估界面对被评估对象的打分
        /// </summary>
        private string SaveAppraisalResult()
        {
            // The editor's id, name, primary position name and unit full name are read once and
            // passed to every EditScore call in this request. The current employee must have a
            // primary position and a unit, or reading them throws before any row is saved.
            Guid editorID = CurrentEmployee.ID;
            string editor = CurrentEmployee.Name;
            string editorPosition = CurrentEmployee.PrimaryPosition.Name;
            string editorOrgFullName = CurrentEmployee.OrganizationalUnit.FullName;

            List<AppraisalResultManage> list = new List<AppraisalResultManage>();

            // The body is read as a stream of elements rather than loaded whole. Every element
            // named ROW, in any letter case, starts one edited result.
            XmlTextReader myReader = new XmlTextReader(Request.InputStream);
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalResultManage result;
            while (myReader.Read())
            {
                if (myReader.NodeType == XmlNodeType.Element && myReader.Name.Equals("ROW", StringComparison.OrdinalIgnoreCase))
                {
                    // Moves from the ROW start tag onto its first child, so that
                    // DoSaveAppraisalResult can read the seven field elements in order.
                    myReader.Read();
                    // A row that fails to parse or save is skipped silently and left out of the
                    // notification list, and later rows are still processed. The method returns an
                    // empty string whatever happened, so the client cannot tell which rows failed.
                    try
                    {
                        result = DoSaveAppraisalResult(myReader, editorID, editor, editorPosition, editorOrgFullName);
                        list.Add(result);
                    }
                    catch (Exception)
                    {
                        
                    }
                }
            }
            // Messages are sent only after all rows are processed, and only for the results that
            // were edited successfully.
            SendAppraisalResultMessage(list);
            return string.Empty;
        }

        /// <summary>
        /// Reads seven consecutive child elements in this fixed order: result id, remark, group id,
        /// position id, edit date, reason, score. ReadElementContentAsString advances past each
        /// element, so reordering the client's XML shifts every field. A malformed result id makes
        /// the Guid constructor throw, and the caller then skips the row.
        /// </summary>
        private AppraisalResultManage DoSaveAppraisalResult(XmlTextReader reader, Guid editorID, string editor, string editorPosition, string editorOrgFullName)
        {
            string id = reader.ReadElementContentAsString();
            string remark = reader.ReadElementContentAsString();
            string groupId = reader.ReadElementContentAsString();
            string positionId = reader.ReadElementContentAsString();
            string editDate = reader.ReadElementContentAsString();
            string reason = reader.ReadElementContentAsString();
            string scoreString = reader.ReadElementContentAsString();
            DateTime date;
            // An edit date that does not parse falls back to the current server time.
            if (!DateTime.TryParse(editDate, out date))
            {
                date = DateTime.Now;
            }
            decimal score;
            // A score that does not parse, including an empty one, is saved as 0 rather than
            // rejected.
            if (!decimal.TryParse(scoreString, out score))
            {
                score = 0;
            }
            var result = new AppraisalResultManage(new Guid(id));
            // A position id of "-1" selects the EditScore overload without a second object. Any
            // other value passes the group id as the second object; an empty group id passes
            // Guid.Empty.
            if (positionId == "-1")
            {
                result.EditScore(score, reason, remark, editorID, editor, editorPosition, editorOrgFullName, date);
            }
            else
            {
                Guid object2Id = Guid.Empty;
                if (groupId.Length > 0)
                {
                    object2Id = new Guid(groupId);
                }
                result.EditScore(score, reason, remark, editorID, editor, editorPosition, editorOrgFullName, date, object2Id);
            }
            return result;
        }

        /// <summary>
        /// 发送考核结果校验消息
        /// </summary>
        /// <param name="list"></param>
        private void SendAppraisalResultMessage(List<AppraisalResultManage> list)
        {
            //XXX在【考核周期 [XXX]】 【描述】的考核周期总分已经修订为[总分数]分
            string messageContent = HRResource.GetResource("{0}在“{1}”【{2}】的考核周期总分已经修订为[{3}]分", "009036050278");
            string path = HRResource.GetResource("【我的工作台】－【我的档案】－【绩效考核】－【考核结果】", "009036041281");
            //创建人
            Guid peopleId = this.CurrentEmployee.userID;
           
            // For each result the recipient is the performer for single-person appraisals and
            // otherwise the unit manager. The current user is passed as the executor, and the
            // first message also carries the navigation path text.
            foreach (AppraisalResultManage a in list)
            {
                Employee employee;
                Position position;
                if (a.ExamType == ExamTypeEnum.SinglePerformer)
                {
                    employee = Employee.GetEmployee(a.EM_ID);
                }
                else
                {
                    if (Guid.Empty == a.UnitManagerId) break;
                    employee = Employee.GetEmployee(a.UnitManagerId);
                }
                Guid broadcasterId = employee.userID;
                Guid executorId = peopleId;
                // The total score is formatted with "#.#0". For example 85 gives "85.00" and 0.5
                // gives ".50", because the leading '#' drops a zero integer part.
                string broadcastContents = string.Format(messageContent, a.EmployeeName, a.SolutionName, a.PeriodName, a.TotalEditScore.ToString("#.#0"));
                Message.SendMessageForSingle(broadcasterId, executorId, broadcastContents, a.EditReason, path);

                position = employee.PrimaryPosition;
                if (position == null) break;
                // A second message goes to the first owner of the recipient's superior position,
                // without the path. Only owners[0] is notified even when that position has several
                // owners, and nothing is sent when the position has no superior or no owners.
                Position higherUp = employee.PrimaryPosition.HigherUp;
                if (higherUp != null)
                {
                    EmployeeCollection owners = higherUp.Owners;
                    if (owners.Count > 0)
                    {
                        Guid broadcasterId2 = owners[0].userID;
                        Guid executorId2 = peopleId;
                        string broadcastContents2 = string.Format(messageContent, a.EmployeeName, a.SolutionName, a.PeriodName, a.TotalEditScore.ToString("#.#0"));
                        Message.SendMessageForSingle(broadcasterId2, executorId2, broadcastContents2, a.EditReason);
                    }
                }
               
            }
        }

        /// <summary>
        /// Replies with the reason CanStart reports when the period cannot start. When it can
        /// start, the reply is an empty string, which client script treats as success.
        /// </summary>
        private string TestPeriod()
        {
            string result = string.Empty;
            Period aPeriod = Period.GetPeriod(new Guid(Request["PeriodID"]));
            if (!aPeriod.CanStart(ref result))
            {
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// periodIds is passed to Period.IsSameGatherPeriod unchanged. The reply is "true" when
        /// that call accepts the set and "false" otherwise.
        /// </summary>
        private string IsSameGatherPeriod()
        {
            string periodIds = Request["periodIds"];
            bool result = Period.IsSameGatherPeriod(periodIds);
            if (result)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// Lists the names of performers in the solution and period who have no objective yet,
        /// joined by commas. For example rows A and B give "A,B". An empty reply means nobody is
        /// missing.
        /// </summary>
        private string IsNeedAgainSend()
        {
            string periodid = Request["periodid"];
            string solutionId = Request["solutionId"];
            string result = "";
            DataTable performers = SolutionPerformer.GetEmpPerformerListNotObjective(new Guid(solutionId), new Guid(periodid));
            if (performers.Rows.Count > 0)
            {
                for (int i = 0; i < performers.Rows.Count; i++)
                {
                    if (i == 0)
                    {
                        result += performers.Rows[i]["PerformerName"].ToString();
                    }
                    else
                    {
                        result = result + "," + performers.Rows[i]["PerformerName"].ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Any failure, including a malformed period id or a period that cannot be loaded, yields
        /// an empty string instead of an error.
        /// </summary>
        private string GetFormulaId(string periodId)
        {
            string formulaId = "";
            try
            {
                BasePeriod period = CollectResultConvert.Instance.GetPeriod(new Guid(periodId));
                formulaId = period.FormulaId.ToString();
            }
            catch (Exception)
            {
            }
            return formulaId;
        }
        #region 汇总客户端回调函数
        /// <summary>
        /// Input is
        /// "oldRecordIds|objectiveIds|treeAfterCount|processRecordId|employeeId|planPeriodId". The
        /// method creates new plan records so that their count reaches treeAfterCount, creating a
        /// process record first when none is given. It then imports the chosen objectives under the
        /// full record list. Any exception replies "false".
        /// </summary>
        private string LeadinPlan(string leadinInfo)
        {
            try
            {
                string[] info = leadinInfo.Split('|');
                int treeAfterNum = 0;
                int treeBeforeNum = 0;
                if (info[2] != "")
                    treeAfterNum = int.Parse(info[2]);
                if (info[0].Trim() != "")
                {
                    string[] oldRecordIDs = info[0].Split(',');
                    treeBeforeNum = oldRecordIDs.Length;
                }
                string newRecordIDs = "";
                // Example: old ids "a,b" with count "4" give before 2 and after 4, so two fresh
                // GUIDs are generated and joined as "g1,g2". When the counts are equal, nothing is
                // generated and no process record is touched.
                if (treeBeforeNum != treeAfterNum)
                {
                    for (int i = 0; i < treeAfterNum - treeBeforeNum; i++)
                    {
                        newRecordIDs = newRecordIDs + Guid.NewGuid().ToString() + ",";
                    }
                    if (newRecordIDs != "")
                    {
                        newRecordIDs = newRecordIDs.Substring(0, newRecordIDs.Length - 1);
                    }
                    // With no process record id, one is created for the employee over the plan
                    // period's start and end times. Its id is written back into info[3] so that
                    // CreatePlanItem receives it.
                    if (info[3] == "")
                    {
                        MyPlanPeriod planPeriod = new MyPlanPeriod(new Guid(info[5]));
                        ProcessManager processManager = new ProcessManager();
                        Employee emp = Employee.GetEmployee(new Guid(info[4]));
                        processManager.Initial(emp, this.CurrentEmployee.User);
                        ProcessRecord procRecord = processManager.CreateRecord(planPeriod.FStartTime, planPeriod.FEndTime, planPeriod.FID);
                        info[3] = procRecord.RecordID.ToString();
                    }
                    WorkItem.CreatePlanItem(newRecordIDs, new Guid(info[3]), new Guid(info[4]));
                }
                // The combined list of old and new ids is what DeleteChildItem and every
                // LeadinPlan call receive. When there were no old ids, the new ids alone are used.
                if (info[0].Trim() == "")
                {
                    info[0] = newRecordIDs;
                }
                else if (newRecordIDs != "")
                {
                    info[0] = info[0] + "," + newRecordIDs;
                }
                WorkItem.DeleteChildItem(info[0]);
                DataTable dt = Objective.GetObjListByIds(info[1]);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The last argument is 0 for the first objective row and 1 for every later
                    // row. The order returned by GetObjListByIds therefore decides which objective
                    // is imported with 0.
                    if (i == 0)
                    {
                        WorkItem.LeadinPlan(info[0], new Guid(dt.Rows[i]["ID"].ToString()), dt.Rows[i]["Code"].ToString(), dt.Rows[i]["Content"].ToString(), dt.Rows[i]["Comment"].ToString(), 0);
                    }
                    else
                    {
                        WorkItem.LeadinPlan(info[0], new Guid(dt.Rows[i]["ID"].ToString()), dt.Rows[i]["Code"].ToString(), dt.Rows[i]["Content"].ToString(), dt.Rows[i]["Comment"].ToString(), 1);
                    }
                }
                return "true";
            }
            catch
            {
                return "false";
            }
        }
        /// <summary>
        /// Loads the period's default group and replies "true" when it holds at least one category
        /// row, otherwise "false". A period without a default group makes reading its ID fail.
        /// </summary>
        private string IsDefaultGroupHasKPIData()
        {
            Guid periodId = new Guid(Request["periodId"]);
            PeriodKPICategoryGroup defaultGroup = PeriodKPICategoryGroup.GetDefaultPeriodKPICategoryGroup(periodId);
            DataTable dt = PeriodKPICategory.GetPeriodKPICategoryById(defaultGroup.ID);
            if(dt.Rows.Count==0)
            {
                return "false";
            }
            else
            {
                return "true";
            }
        }
        /// <summary>
        /// Returns an empty string when groups may be copied from the source period into the target
        /// period. Otherwise it returns the localized reason for the first rule that fails, checked
        /// in the order below.
        /// </summary>
        private string CheckCopyPeriodGroups(Guid sourcePeriodId, Guid toPeriodId)
        {
            string result = "";
            Period sourcePeriod = Period.GetPeriod(sourcePeriodId);
            Period tPeriod = Period.GetPeriod(toPeriodId);
            Solution sourceSolution = sourcePeriod.Solution;
            Solution tSolution = tPeriod.Solution;
            ObjectiveWeightEnum myObjectiveWeightType;
            TypeAndSendEnum mySendType;
            // A source period in history status reads its weight type and send mode from its
            // HistoryPeriod record. Any other source reads them from its solution.
            if (sourcePeriod.Status == PeriodStatus.History)
            {
                HistoryPeriod myHisPeriod = HistoryPeriod.GetHistoryPeriod(sourcePeriodId);
                myObjectiveWeightType = myHisPeriod.ObjectiveWeightType;
                mySendType = myHisPeriod.KPICategoryAndSendType;
            }
            else
            {
                myObjectiveWeightType = sourceSolution.ObjectiveWeightType;
                mySendType = sourceSolution.KPICategoryAndSendType;
            }
            // The weight type comes from the source as chosen above and is compared with the
            // target solution. The essentiality group is compared between the two solutions
            // themselves, even for history sources.
            if (myObjectiveWeightType != tSolution.ObjectiveWeightType || sourceSolution.EssentialityGroupId != tSolution.EssentialityGroupId)
            {
                return HRResource.GetResource("所选方案和当前方案的“目标权重填写方式”不完全一样，不能复制周期分组！", "009036041882");
            }
            // Send modes are compared only when the target solution uses group send. Targets with
            // any other mode accept whatever mode the source has.
            if (tSolution.KPICategoryAndSendType == TypeAndSendEnum.GroupSend)
            {
                if (mySendType != tSolution.KPICategoryAndSendType)
                {
                    return HRResource.GetResource("所选方案和当前方案的“下达目标方式的模式控制”不一致，不能复制周期分组！", "009036041879");
                }
            }
            // Only copying from form mode 1 into form mode 0 is blocked. Equal modes, and copying
            // from 0 into 1, pass.
            if (sourcePeriod.ObjectiveFormMode == 1 && tPeriod.ObjectiveFormMode == 0)
            {
                return HRResource.GetResource("不能从可配置评分表单模式复制到固定评分表单模式！", "009036041880");
            }
            return result;
        }
        /// <summary>
        /// replaceDefaultGroupData is true only for the exact string "true". The string returned by
        /// Period.CopyPeriodGroups is passed back to the client unchanged.
        /// </summary>
        private string CopyPeriodGroups(string groupIDs)
        {
            Guid solutionID = new Guid(Request["solutionID"]);
            Guid periodId = new Guid(Request["periodId"]);
            string examtype = Request["examtype"];
            bool replaceDefaultGroupData;
            if (Request["replaceDefaultGroupData"] == "true")
            {
                replaceDefaultGroupData = true;
            }
            else
            {
                replaceDefaultGroupData = false;
            }
            string strFilterExpression = Period.CopyPeriodGroups(solutionID, periodId, examtype, groupIDs, replaceDefaultGroupData);
            return strFilterExpression;
        }
        /// <summary>
        /// IsHistory "0" reads the live period. Any other value, including a missing one, reads the
        /// history record. Form mode 0 replies "true"; every other mode replies "false".
        /// </summary>
        private string IsStaticFormMode()
        {
            string periodID = Request["periodID"];
            string IsHistory = Request["IsHistory"];
            string result = "false";
            if (IsHistory == "0")
            {
                Period period = Period.GetPeriod(new Guid(periodID));
                if (period.ObjectiveFormMode == 0)
                {
                    result = "true";
                }
            }
            else
            {
                HistoryPeriod hisPeriod = HistoryPeriod.GetHistoryPeriod(new Guid(periodID));
                if (hisPeriod.ObjectiveFormMode == 0)
                {
                    result = "true";
                }
            }
            return result;
        }
        /// <summary>
        /// Replies "true" when the period's solution uses no workflow control, otherwise "false".
        /// </summary>
        private string IsNotWorkflowInSolution()
        {
            string periodID = Request["periodID"];
            string result = "false";
            Period period = Period.GetPeriod(new Guid(periodID));
            Solution sulotion = period.Solution;
            if (sulotion.WorkflowControlType == WorkflowControlEnum.IsNotWorkflow)
            {
                result = "true";
            }
            return result;
        }
        /// <summary>
        /// Replies "true" when an appraisal gather record already exists for the object in the
        /// period. The object is the id itself, or an owner of that position when the object type
        /// is "1".
        /// </summary>
        private string IsExistExamed()
        {
            string periodID = Request["periodID"];
            string strEmId = Request["objectID"];
            string strFobjectType = Request["fObjectType"];
            String strSolutionId = Request["SolutionId"];
            string result = "false";
            Guid emId = new Guid(strEmId);
            // Object type "1" means objectID names a position. It is resolved to the first owner
            // whose primary position is that position and who is not on the solution's exclusion
            // list. If no owner qualifies, the position id itself is looked up below.
            if (strFobjectType == "1")
            {
                Solution mySolu = Solution.GetSolution(new Guid(strSolutionId));
                Position position = new Position(new Guid(strEmId));
                EmployeeCollection exEmployees = mySolu.ExcludedEmployees;
                EmployeeCollection owners = position.Owners;
                for (int i = 0; i < owners.Count; i++)
                {
                    if (owners[i].PrimaryPosition.ID == new Guid(strEmId))
                    {
                        bool isHave = false;
                        foreach (Employee exEmployee in exEmployees)
                        {
                            if (exEmployee.ID == owners[i].ID)
                            {
                                isHave = true;
                                break;
                            }
                        }
                        if (!isHave)
                        {
                            emId = owners[i].ID;
                            break;
                        }
                    }
                }
            }
            // A non-empty gather id means the object has already been examined in this period.
            if (AppraiseGather.GetGatherId(emId, new Guid(periodID)) != "")
            {
                result = "true";
            }
            return result;
        }

        #endregion

        /// <summary>
        /// 客户端下达绩效目标--带事务
        /// </summary>
        /// <returns></returns>
        private string doSenderWithTran()
        {
            string result;
            try
            {
                // DoSender takes no arguments and reads the request itself. Any exception inside
                // it, including the duplicate and weight checks, is caught here and its message
                // becomes the reply. Success replies "true".
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.DoSender);
                transAction.Run(action);
                transAction.Dispose();
                result = "true";
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 客户端下达绩效目标
        /// </summary>
        /// <returns></returns>
        private void DoSender()
        {
            // All five request values are optional. Missing or empty ones leave Guid.Empty, exam
            // type 0 and "false", so a call without periodid runs against Guid.Empty.
            Guid periodid = Guid.Empty,
                employeeid = Guid.Empty,
                solutionid = Guid.Empty;
            int examtype = 0;
            string isuseessentiality = "false";

            //------获取请求的参数------
            if (Request["periodid"] != null && Request["periodid"].Length > 0)
            {
                periodid = new Guid(Request["periodid"]);
            }
            if (Request["employeeid"] != null && Request["employeeid"].Length > 0)
            {
                employeeid = new Guid(Request["employeeid"]);
            }
            if (Request["solutionid"] != null && Request["solutionid"].Length > 0)
            {
                solutionid = new Guid(Request["solutionid"]);
            }
            if (Request["examtype"] != null && Request["examtype"].Length > 0)
            {
                examtype = int.Parse(Request["examtype"]);
            }
            if (Request["isuseessentiality"] != null && Request["isuseessentiality"].Length > 0)
            {
                isuseessentiality = Request["isuseessentiality"];
            }

            //启用分组关键性，则更新周期分组的状态(为已下达指标的状态)
            if (isuseessentiality.ToLower().Trim() == "true")
            {
                // When essentiality is used ("true" in any case, with spaces trimmed), every
                // category of the period is marked as sent before any objective is created.
                PeriodKPICategory.UpdateStatusByPeriod(periodid, PeriodKPICategoryStatus.Sended);
            }
            //更新周期的下达方式
            Period period = Period.GetPeriod(periodid);
            // The period's send mode is set to scattered before the group loop starts, so this
            // change is made before any duplicate or weight check has run.
            period.UpdateSendDownType((int)SendDownTypeEnum.Scatteredly);
            // Every created objective takes the period's validity range, the same creation time,
            // the requesting employee as both creator and approver, no show item, and collectable
            // set to true.
            DateTime validFrom = period.ValidFrom, //生效期间
            validTo = period.ValidTo;     //失效期间
            DateTime createDate = System.DateTime.Now;      //保存日期
            Guid createBy = employeeid;     //操作人
            bool isCanModify = false;           //是否在执行界面修改
            bool isCanDelete = true;            //是否在执行界面删除
            Guid approver = employeeid;         //审核人
            Guid showItemId = Guid.Empty;       //目标项，考核方案里面没指定目标项，所以为空
            bool collectable = true;            //目标分是否加入得分

            #region 具体保存Objective详细别
            // Groups are processed one after another. A duplicate or weight failure in a later
            // group throws after earlier groups' objectives have already been inserted in this
            // same call.
            DataTable periodGroupDt = PeriodKPICategoryGroup.GetGroupListInPeriod(periodid);
            foreach (DataRow drGroup in periodGroupDt.Rows)
            {
                Guid periodGroupId = (Guid)drGroup["ID"];                       //周期分组ID
                decimal objectiveWeightCount = PeriodKPICategoryGroup.GetObjectiveWeightCount(periodGroupId);
                // The column is unboxed straight to int, so a DBNull or non-int value throws an
                // InvalidCastException.
                int defaultFlag = (int)drGroup["DefaultFlag"];  //只有当周期初始化时，才会有默认分组的产生
                //1:默认方案即默认组的被考核对象包括考核方案的被考核对象和考核方案种类改变时增加的被考核对象
                DataTable groupPerformerDt;
                // The default group covers the solution's performers of this exam type who are not
                // placed in another group. Every other group uses its own member list.
                if (defaultFlag == 1)
                {
                    //默认方案即默认组的被考核对象包括考核方案的被考核对象和考核方案种类改变时增加的被考核对象
                    //特别注意，已经移到默认组中的指标下达时要剔除掉
                    groupPerformerDt = SolutionPerformer.GetPerformerListNotInGroup(solutionid, periodGroupId, examtype.ToString());
                    //检查默认分组中是否有重复的被评估对象
                    ArrayList arrRedundancy = GetRedundance(groupPerformerDt, "ID");
                    // Any duplicated performer in the default group aborts the whole send, with a
                    // message that lists the duplicated names. For example rows A, B, A list "A".
                    if (arrRedundancy.Count > 0)
                    {
                        StringBuilder sbRedundancyRecord = new StringBuilder();
                        sbRedundancyRecord.Append(HRResource.GetResource("评估对象中有重复的对象导致默认分组中有重复记录。请检查评估对象并删除以下重复的对象：", "009036050512"));
                        foreach (DataRow dr in arrRedundancy)
                        {
                            sbRedundancyRecord.Append(string.Format("{0},", dr["PerformerName"].ToString()));
                        }
                        // ToString(0, Length - 1) drops the trailing comma left by the name loop.
                        throw new Exception(sbRedundancyRecord.ToString(0, sbRedundancyRecord.Length - 1));
                    }
                }
                else
                {
                    groupPerformerDt = GroupPerformer.GetPerformerListInGroup(periodGroupId, examtype.ToString());
                }

                //检查分组中每个被考核对象已经有的目标权重和不能超过最大权重值
                Solution solution = Solution.GetSolution(solutionid);
                // The weight check runs once per group, comparing each performer's existing
                // objective total with this group's total, before any objective of the group is
                // inserted.
                CheckPerformerObjectiveWeight(groupPerformerDt, periodid, objectiveWeightCount, (int)solution.ObjectiveWeightType, examtype);
                //取出分组中的指标
                DataTable groupKPI = PeriodKPI.GetDataTableListInGroup(periodGroupId);
                // Each performer gets one objective per KPI row of the group, so 3 performers and
                // 4 rows insert 12 objectives.
                foreach (DataRow drPerformer in groupPerformerDt.Rows)
                {
                    Guid performerId = DbUtils.GetGuidValue(drPerformer["PerformerID"]);
                    //被考核子母保存父ID的初值
                    Guid parentId = Guid.Empty;
                    //对每个被考核对象创建考核指标
                    foreach (DataRow drKPI in groupKPI.Rows)
                    {
                        Guid categoryId = DbUtils.GetGuidValue(drKPI["CategoryID"]);
                        decimal targetWeight = DbUtils.GetDecimalValue(drKPI["Weight"], 0);
                        string content = drKPI["Content"].ToString();
                        string standard = "";
                        // Flag "0" marks a KPI whose standard text is copied as is. Any other flag
                        // marks a competency, whose standard is built from its levels joined by
                        // blank lines: levels A(x) and B(y) give "A(x)\r\n\r\nB(y)", with no
                        // trailing break.
                        if (drKPI["Flag"].ToString() == "0")
                        {
                            standard = drKPI["Standard"].ToString();
                        }
                        else
                        {

                            ArrayList list = CompetencyStandard.List(new Guid(drKPI["TargetID"].ToString()));
                            StringBuilder s = new StringBuilder();
                            int itemNo = 0, count = list.Count;
                            foreach (CompetencyStandard cpt in list)
                            {
                                itemNo++;
                                if (itemNo != count)
                                {
                                    s.Append(cpt.LevelName + "(" + cpt.LevelDescription + ")" + "\r\n" + "\r\n");
                                }
                                else
                                {
                                    s.Append(cpt.LevelName + "(" + cpt.LevelDescription + ")");
                                }
                            }
                            standard = s.ToString();
                        }

                        string code = drKPI["Code"].ToString();                         //目标的编码
                        Guid targetId = DbUtils.GetGuidValue(drKPI["TargetID"]);        //绩效指标或素质字典ID
                        Guid formulaId = DbUtils.GetGuidValue(drKPI["FormulaID"]);      //评分公式ID
                        Guid essentialityId = DbUtils.GetGuidValue(drKPI["EssentialityId"]);//分组关键性ID 
                        int flevel = DbUtils.GetInt32Value(drKPI["FLevel"]); //新增目标级别0-考核方案,1-周期分组,2-考核指标(下达中只有 1 和 2)
                        Guid retObjectiveId = Guid.Empty;
                        // Level 1 rows become top-level objectives, and their id is kept as the
                        // parent for the level 2 rows that follow. The group's KPI rows must
                        // therefore list each level 1 row before its children. A level 2 row that
                        // comes before any level 1 row gets Guid.Empty as its parent, and parentId
                        // restarts for each performer.
                        if (flevel == 1)
                        {
                            retObjectiveId = Objective.Insert(validFrom, validTo, categoryId, targetWeight, content, standard,
                                createDate, createBy, performerId, isCanModify, isCanDelete, periodid, approver, targetId,
                                showItemId, formulaId, collectable, essentialityId, code, examtype, Guid.Empty, 1);
                            parentId = retObjectiveId;
                        }
                        else if (flevel == 2)
                        {
                            retObjectiveId = Objective.Insert(validFrom, validTo, categoryId, targetWeight, content, standard,
                                createDate, createBy, performerId, isCanModify, isCanDelete, periodid, approver, targetId,
                                showItemId, formulaId, collectable, essentialityId, code, examtype, parentId, 2);
                        }
                        // An audit entry is written after every KPI row, using the localized "sent
                        // from period KPI" text and the id returned by the insert.
                        ObjectiveChangeEventAudit.WriteEntry(retObjectiveId, HRResource.GetResource("周期指标下达", "009036041897"));
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns the rows whose value in the named column already appeared in an earlier row; the
        /// first occurrence is not included. Example: IDs A, B, A, A return the third and fourth
        /// rows. ArrayList.Contains compares with Equals, so boxed Guid values match by value.
        /// </summary>
        private ArrayList GetRedundance(DataTable dt, string columnName)
        {
            ArrayList alFirst = new ArrayList();
            ArrayList alRecord = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                if (alFirst.Contains(dr[columnName]))
                {
                    if (!alRecord.Contains(dr)) alRecord.Add(dr);
                }
                else
                {
                    alFirst.Add(dr[columnName]);
                }
            }
            return alRecord;
        }
        /// <summary>
        /// 客户端重新下达绩效目标--带事务
        /// </summary>
        /// <returns></returns>
        private string doSenderAgainWithTran()
        {
            string result;
            try
            {
                // Same wrapper as doSenderWithTran: it runs DoSenderAgain and replies "true" or
                // the exception message.
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.DoSenderAgain);
                transAction.Run(action);
                transAction.Dispose();
                result = "true";
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 检查每个被考核对象所有已经下达的目标加上当前要下达的目标的权重和不能超过最大权重值
        /// </summary>
        /// <param name="performerDt"></param>
        /// <param name="periodId"></param>
        /// <param name="totalObjectiveWeightInGroup"></param>
        private void CheckPerformerObjectiveWeight(DataTable performerDt, Guid periodId, decimal totalObjectiveWeightInGroup, int iObjectiveWeightType, int examType)
        {
            // Sum of the weights of the performer's existing objectives in this period, as
            // returned by the data layer. It is compared with the group total below.
            decimal totalObjectiveWeightp;          //每个被考核对象已经有的目标权重和
            Guid employee;
            Period period = Period.GetPeriod(periodId);
            Solution solution = period.Solution;
            // Throws on the first performer that would go over the limit, so a single over-limit
            // performer stops the whole send.
            foreach (DataRow dr in performerDt.Rows)
            {
                employee = DbUtils.GetGuidValue(dr["PerformerID"]);
                totalObjectiveWeightp = Objective.GetObjectiveTotalWeightOfPerformer(periodId, employee);
                // In percent mode, existing 60 plus a group total of 50 gives 110, which is over
                // 100 and throws unless the solution's WeightOver is 1. A sum of exactly 100
                // passes.
                if (iObjectiveWeightType == (int)ObjectiveWeightEnum.IsPercent)
                {
                    if ((totalObjectiveWeightp + totalObjectiveWeightInGroup) > 100 && solution.WeightOver != 1)
                    {
                        string errString = HRResource.GetResource("被考核对象[{0}]已有的目标权重和[{1}]与将要下达的目标权重和[{2}]的总和大于100%！", "009036041895");

                        // The rounded values are used only in the message text; the comparison
                        // above uses the unrounded sums.
                        string a = Decimal.Round(totalObjectiveWeightp,2).ToString();
                        string b = Decimal.Round(totalObjectiveWeightInGroup,2).ToString();
                        string name = "";
                        // Exam type 0 treats the id as an employee for the name. Any other value
                        // treats it as an organizational unit; a null unit leaves the name empty.
                        if (examType == 0)
                        {
                            Employee emp = new Employee(employee);
                            if (emp != null) name = emp.Name;
                        }
                        else
                        {
                            OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(employee);
                            if (org != null) name = org.Name;
                        }
                        errString = string.Format(errString, name, a, b);
                        throw new Exception(errString);
                    }
                }
                else
                {
                    // Score mode has no override flag. The sum is compared with the solution's
                    // MaxScore, so existing 40 plus a group total of 70 against a maximum of 100
                    // throws.
                    decimal fullMark = solution.MaxScore;
                    if ((totalObjectiveWeightp + totalObjectiveWeightInGroup) > fullMark)
                    {
                        string errString = HRResource.GetResource("被考核对象[{0}]已有的目标分值和[{1}]与将要下达的目标分值和[{2}]的总和大于该考核方案的最大评分范围[{3}]！", "009036041881");
                        string a = Decimal.Round(totalObjectiveWeightp,2).ToString();
                        string b = Decimal.Round(totalObjectiveWeightInGroup,2).ToString();
                        string f = Decimal.Round(fullMark,2).ToString();
                        string name = "";
                        if (examType == 0)
                        {
                            Employee emp = new Employee(employee);
                            if (emp != null) name = emp.Name;
                        }
                        else
                        {
                            OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(employee);
                            if (org != null) name = org.Name;
                        }
                        errString = string.Format(errString, name, a, b, f);
                        throw new Exception(errString);
                    }
                }
            }
        }


        /// <summary>
        /// 客户端下达绩效目标
        /// </summary>
        /// <returns></returns>
        private void DoSenderAgain()
        {
            // Top-up version of DoSender. It reads the same request values but creates objectives
            // only for performers that have none yet in each group. It does not change the
            // period's send mode, update category status, check for duplicates or write audit
            // entries.
            Guid periodid = Guid.Empty,
                employeeid = Guid.Empty,
                solutionid = Guid.Empty;
            int examtype = 0;

            //------获取请求的参数------
            if (Request["periodid"] != null && Request["periodid"].Length > 0)
            {
                periodid = new Guid(Request["periodid"]);
            }
            if (Request["employeeid"] != null && Request["employeeid"].Length > 0)
            {
                employeeid = new Guid(Request["employeeid"]);
            }
            if (Request["solutionid"] != null && Request["solutionid"].Length > 0)
            {
                solutionid = new Guid(Request["solutionid"]);
            }
            if (Request["examtype"] != null && Request["examtype"].Length > 0)
            {
                examtype = int.Parse(Request["examtype"]);
            }
            Period period = Period.GetPeriod(periodid);
            DateTime validFrom = period.ValidFrom, //生效期间
            validTo = period.ValidTo;     //失效期间
            DateTime createDate = System.DateTime.Now;      //保存日期
            Guid createBy = employeeid;     //操作人
            bool isCanModify = false;           //是否在执行界面修改
            bool isCanDelete = true;            //是否在执行界面删除
            Guid approver = employeeid;         //审核人
            Guid showItemId = Guid.Empty;       //目标项，考核方案里面没指定目标项，所以为空
            bool collectable = true;            //目标分是否加入得分

            #region 具体保存Objective详细别
            DataTable periodGroupDt = PeriodKPICategoryGroup.GetGroupListInPeriod(periodid);
            foreach (DataRow drGroup in periodGroupDt.Rows)
            {
                Guid periodGroupId = (Guid)drGroup["ID"];                       //周期分组ID
                decimal objectiveWeightCount = PeriodKPICategoryGroup.GetObjectiveWeightCount(periodGroupId);
                int defaultFlag = (int)drGroup["DefaultFlag"];  //只有当周期初始化时，才会有默认分组的产生
                DataTable groupPerformerDt;
                //1:默认方案即默认组的被考核对象包括考核方案的被考核对象和考核方案种类改变时增加的被考核对象
                if (defaultFlag == 1)
                {
                    //默认方案即默认组的被考核对象包括考核方案的被考核对象和考核方案种类改变时增加的被考核对象
                    //特别注意，已经移到默认组中的指标下达时要剔除掉
                    //补齐的时候，只对未下达目标值的默认考核对象进行下达
                    groupPerformerDt = SolutionPerformer.GetPerformerListNotInGroupNotObjective(solutionid, periodGroupId, examtype.ToString());
                }
                else
                {
                    //补齐的时候，只对未下达目标值的非默认考核对象进行下达
                    groupPerformerDt = GroupPerformer.GetPerformerInGroupNotObjective(periodid, periodGroupId, examtype.ToString());
                }
                //取出分组中的指标
                DataTable groupKPI = PeriodKPI.GetDataTableListInGroup(periodGroupId);

                Solution solution = Solution.GetSolution(solutionid);
                // As in DoSender, the weight check covers all of the group's selected performers
                // before any objective of that group is inserted.
                CheckPerformerObjectiveWeight(groupPerformerDt, periodid, objectiveWeightCount, (int)solution.ObjectiveWeightType, examtype);

                foreach (DataRow drPerformer in groupPerformerDt.Rows)
                {
                    Guid PerformerID = DbUtils.GetGuidValue(drPerformer["PerformerID"]);

                    //被考核子母保存父ID的初值
                    Guid parentId = Guid.Empty;

                    //对每个被考核对象创建考核指标
                    foreach (DataRow drKPI in groupKPI.Rows)
                    {
                        Guid categoryId = DbUtils.GetGuidValue(drKPI["CategoryID"]);
                        decimal targetWeight = DbUtils.GetDecimalValue(drKPI["Weight"], 0);
                        string content = drKPI["Content"].ToString();
                        string standard = "";
                        if (drKPI["Flag"].ToString() == "0")
                        {
                            standard = drKPI["Standard"].ToString();
                        }
                        else
                        {

                            ArrayList list = CompetencyStandard.List(new Guid(drKPI["TargetID"].ToString()));
                            StringBuilder s = new StringBuilder();
                            int itemNo = 0, count = list.Count;
                            foreach (CompetencyStandard cpt in list)
                            {
                                itemNo++;
                                if (itemNo != count)
                                {
                                    s.Append(cpt.LevelName + "(" + cpt.LevelDescription + ")" + "\r\n" + "\r\n");
                                }
                                else
                                {
                                    s.Append(cpt.LevelName + "(" + cpt.LevelDescription + ")");
                                }
                            }
                            standard = s.ToString();
                        }
                        string code = drKPI["Code"].ToString();                         //目标的编码
                        Guid targetId = DbUtils.GetGuidValue(drKPI["TargetID"]);        //绩效指标或素质字典ID
                        Guid formulaId = DbUtils.GetGuidValue(drKPI["FormulaID"]);      //评分公式ID
                        Guid essentialityId = DbUtils.GetGuidValue(drKPI["EssentialityId"]);//分组关键性ID 
                        int flevel = DbUtils.GetInt32Value(drKPI["FLevel"]); //新增目标级别0-考核方案,1-周期分组,2-考核指标(下达中只有 1 和 2)
                        Guid retObjectiveId = Guid.Empty;
                        // Parent handling matches DoSender: a level 2 row attaches to the most
                        // recent level 1 objective created for the same performer.
                        if (flevel == 1)
                        {
                            retObjectiveId = Objective.Insert(validFrom, validTo, categoryId, targetWeight, content, standard,
                                createDate, createBy, PerformerID, isCanModify, isCanDelete, periodid, approver, targetId,
                                showItemId, formulaId, collectable, essentialityId, code, examtype, Guid.Empty, 1);
                            parentId = retObjectiveId;
                        }
                        else if (flevel == 2)
                        {
                            retObjectiveId = Objective.Insert(validFrom, validTo, categoryId, targetWeight, content, standard,
                                createDate, createBy, PerformerID, isCanModify, isCanDelete, periodid, approver, targetId,
                                showItemId, formulaId, collectable, essentialityId, code, examtype, parentId, 2);
                        }

                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 检测被评估对象是否有下达目标
        /// </summary>
        /// <returns></returns>
        private string CheckHasKPIForSendDown()
        {
            // Returns the names of the period's groups that contain no objectives, each followed
            // by "\t\n", for example "Sales\t\nOps\t\n". An empty string means every group has
            // content, or no period was sent.
            string result = "";
            if (Request["period"] != null && Request["period"] != null)
            {
                Guid periodId = new Guid(Request["period"].ToString());
                DataTable groupListInPeriod = PeriodKPICategoryGroup.GetGroupListInPeriod(periodId);
                foreach (DataRow dr in groupListInPeriod.Rows)
                {
                    Guid periodKPICategoryGroupID = (Guid)dr["ID"];
                    ArrayList periodKPIAL = PeriodKPICategoryGroup.GetObjectListInGroup(periodKPICategoryGroupID);
                    if (periodKPIAL.Count < 1)
                    {
                        result = result + dr["Name"].ToString() + "\t\n";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 保存绩效申诉流程方案
        /// </summary>
        /// <returns></returns>
        private string doSaveAppealWorkflow()
        {
            // Replies with the new appeal record id, or "false" when processid or solutionid is
            // missing.
            string appealId = "false";
            if (Request["processid"] != null && Request["solutionid"] != null)
            {
                Guid processId = new Guid(Request["processid"].ToString());
                Guid solutionId = new Guid(Request["solutionid"].ToString());
                Guid id = System.Guid.NewGuid();             
                AppealSolution appealSolution=new AppealSolution();
                appealSolution.FId=id;
                appealSolution.FProcessID=processId;
                appealSolution.FSolutionID=solutionId;
                appealSolution.Save();
                appealId = id.ToString();   
            }
            return appealId;
        }

        /// <summary>
        /// 检测考核结果是否已审核
        /// </summary>
        /// <returns></returns>
        private string CheckResultIsAudited(string gatherId)
        {
            // Parses the given id and replies "true" when AppraisalResultManage.IsAudited reports
            // it audited, otherwise "false".
            Guid peroidid = new Guid(gatherId);
            bool isAudited = AppraisalResultManage.IsAudited(peroidid);
            if (isAudited)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }
        /// <summary>
        /// 删除绩效申诉流程方案
        /// </summary>
        /// <returns></returns>
        private string deleteAppealWorkFlowWithTran()
        {
            try
            {
                // Failures reply "Error:" followed by the exception message. Success replies
                // "true".
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.doDeleteAppealWorkflow);
                transAction.Run(action);
                return "true";
            }
            catch (Exception ex)
            {
                return "Error:" + ex.Message;
            }
        }
        private void doDeleteAppealWorkflow()
        {
            if (Request["processid"] != null)
            {
                string processId = Request["processid"].ToString();
                ProcessManage pm = new ProcessManage();
                // The workflow process is deleted using the connection information held in session
                // under "ConnectionInfo". The appeal record linked to the process id is looked up
                // after that.
                pm.Delete((Kingdee.BOS.SystemFramework.KDConnectionInfo)HttpContext.Current.Session["ConnectionInfo"], processId);
                Guid appealSolutionID = AppealSolution.GetAppealIdByProcessId(processId);
                // When no appeal record is linked, only the process delete has taken place.
                if (appealSolutionID != Guid.Empty)
                {
                    AppealSolution appealsolution = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppealSolution(appealSolutionID);
                    appealsolution.Delete();
                }
            }
        }

        #region 排序参数设置与业务数据
        /// <summary>
        /// 新建排序参数设置
        /// </summary>
        /// <returns></returns>
        private string InsertSortSettingData()
        {
            try
            {
                // Any exception from the insert is reduced to "false", with no detail for the
                // client.
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.doInsertSortSettingData);
                transAction.Run(action);
                return "true";
            }
            catch
            {
                return "false";
            }
        }

        private void doInsertSortSettingData()
        {
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            // The body is the spreadsheet control's changed-cells XML, which KDSpread turns into a
            // DataTable of the edited rows. That table goes to the data layer as is.
            DataTable changedData = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(dom);
            SortParameterSetting.InsertSortSettingData(changedData);
        }

        /// <summary>
        /// 修改排序参数设置
        /// </summary>
        /// <returns></returns>
        private string UpdateSortSettingData()
        {
            try
            {
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.doUpdateSortSettingData);
                transAction.Run(action);
                return "true";
            }
            catch
            {
                return "false";
            }
        }

        private void doUpdateSortSettingData()
        {
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            // Same conversion as the insert path; the changed rows are handed to
            // UpdateSortSettingData.
            DataTable changedData = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(dom);
            SortParameterSetting.UpdateSortSettingData(changedData);
        }

        /// <summary>
        /// 修改业务数据
        /// </summary>
        /// <returns></returns>
        private string UpdateActualDetailData()
        {
            // A missing or empty busiTypeId fetches the field definitions for Guid.Empty.
            Guid busiTypeId = Guid.Empty;
            if (Request["busiTypeId"] != null && Request["busiTypeId"] != "")
            {
                busiTypeId = new Guid(Request["busiTypeId"]);
            }
            TableFieldCollection fields = ActualDetail.GetFields(busiTypeId);
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            DataTable dt = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(dom);
            string result = "false";
            // Rows are saved one at a time. The loop stops at the first row whose command throws,
            // and the reply is then "false".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Hashtable sqlByTable = new Hashtable();
                string updateFormat = " Update {0} SET {1}";
                // For each table, one upsert is built: insert a row with this id if none exists,
                // otherwise update it. The update part gets its WHERE clause later.
                string insertFormat = "IF NOT EXISTS(SELECT 1 FROM {0} Where ID = {1}) INSERT INTO {0}(ID,{2}) VALUES({1},{3}) ELSE ";
                string setClause = "";
                string id = dt.Rows[i][0].ToString();
                string employeeId = dt.Rows[i]["EM_ID"].ToString();
                // Data columns start at index 7. The field definition for column j is taken as
                // fields[j - 7], so the field collection must be in the same order as these
                // columns.
                for (int j = 7; j < dt.Columns.Count; j++)
                {
                    // A column named "Field$Table" targets that table, after the name is reduced
                    // by ToSqlName. A name without '$' targets AP_ACTUALDETAIL.
                    string[] nameParts = dt.Columns[j].ToString().Split('$');
                    string fieldName = nameParts[0];
                    string tableName;
                    if (nameParts.Length == 1)
                    {
                        tableName = "AP_ACTUALDETAIL";
                    }
                    else
                    {
                        tableName = ToSqlName(nameParts[1].ToUpper());
                    }
                    string value = dt.Rows[i][j].ToString();
                    // Only user-defined fields, whose names contain "hrms_userfield_" in any case,
                    // with a non-empty value are written. Blank cells produce no SQL for that
                    // field.
                    if (value != null && fieldName.ToLower().IndexOf("hrms_userfield_") >= 0 && value != string.Empty)
                    {
                        string columnName = ToSqlName(fieldName);
                        string sqlValue;
                        SqlDbType dataType = fields[j - 7].DataType;
                        // Decimal, float, int, bit, tinyint and money go through ToSqlNumber.
                        // Every other type is quoted with apostrophes doubled.
                        if (dataType == SqlDbType.Decimal || dataType == SqlDbType.Float || dataType == SqlDbType.Int || dataType == SqlDbType.Bit || dataType == SqlDbType.TinyInt || dataType == SqlDbType.Money)
                        {
                            sqlValue = ToSqlNumber(value);
                            setClause = columnName + "=" + sqlValue;
                        }
                        else
                        {
                            sqlValue = QuoteSqlValue(value);
                            setClause = columnName + "=" + sqlValue;
                        }
                        // Each fragment ends with the placeholders {0}, {1} and {2}, so that the
                        // next field for the same table can be spliced in by string.Format.
                        // Example with F1=1 then F2=2: after F1 the insert reads "(ID,F1,{0})
                        // VALUES('x',1,{1})" and the update "SET F1=1,{2}"; after F2 they read
                        // "(ID,F1,F2,{0})", "('x',1,2,{1})" and "SET F1=1,F2=2,{2}".
                        string insertColumns = columnName + ",{0}";
                        sqlValue += ",{1}";
                        setClause += ",{2}";
                        // Statements are keyed by employee id plus table name, so each table
                        // touched by the row gets one combined upsert.
                        string key = employeeId + tableName;
                        if (sqlByTable.ContainsKey(key))
                        {
                            string sql = (string)sqlByTable[key];
                            sqlByTable[key] = string.Format(sql, insertColumns, sqlValue, setClause);
                        }
                        else
                        {
                            string insertSql = string.Format(insertFormat, tableName, QuoteSqlValue(id), insertColumns, sqlValue);
                            string updateSql = string.Format(updateFormat, tableName, setClause);
                            sqlByTable.Add(key, insertSql + updateSql);
                        }
                    }
                }
                try
                {
                    // setClause holds text only when at least one field qualified. A row with
                    // nothing to write runs no SQL and still counts as success.
                    if (setClause != "")
                    {
                        string commandText = "";
                        foreach (DictionaryEntry entry in sqlByTable)
                        {
                            string sql = (string)entry.Value;
                            // The leftover placeholders are removed and the WHERE clause for the
                            // update branch is appended. Then all of the row's table statements
                            // run together as one command text.
                            sql = sql.Replace(",{0}", "").Replace(",{1}", "").Replace(",{2}", "") + " Where ID = " + QuoteSqlValue(id);
                            commandText = commandText + " " + sql;
                        }
                        DbUtils.RunCommand(commandText, new IDbDataParameter[0]);
                    }
                    result = "true";
                }
                catch
                {
                    result = "false";
                }
                if (result == "false")
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 新增业务数据
        /// </summary>
        /// <returns></returns>
        private string AddActualDetailData()
        {
            // Same business-type lookup as the update path; a missing id uses Guid.Empty.
            Guid busiTypeId = Guid.Empty;
            if (Request["busiTypeId"] != null && Request["busiTypeId"] != "")
            {
                busiTypeId = new Guid(Request["busiTypeId"]);
            }
            TableFieldCollection fields = ActualDetail.GetFields(busiTypeId);
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            DataTable dt = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(dom);
            string result = "false";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Hashtable sqlByTable = new Hashtable();
                string insertFormat = "INSERT INTO {0}({1}) VALUES({2})";
                // Each new row gets one fresh id, used for its ID column and as the link column in
                // the other tables.
                string newId = Guid.NewGuid().ToString();
                string employeeId = dt.Rows[i]["EM_ID"].ToString();
                // Every column except the last is read, by name rather than by position.
                for (int j = 0; j < dt.Columns.Count - 1; j++)
                {
                    string sqlValue = "";
                    string columnName = "";
                    string[] nameParts = dt.Columns[j].ToString().Split('$');
                    string fieldName = nameParts[0];
                    string tableName;
                    if (nameParts.Length == 1)
                    {
                        tableName = "AP_ACTUALDETAIL";
                    }
                    else
                    {
                        tableName = ToSqlName(nameParts[1].ToUpper());
                    }
                    string value = dt.Rows[i][j].ToString();
                    // The NAME column is never written.
                    if (fieldName.ToUpper() != "NAME")
                    {
                        // User fields take their type from the field collection by name here,
                        // unlike the update path, which looks them up by position.
                        if (value != string.Empty && fieldName.ToUpper().IndexOf("HRMS_USERFIELD_") >= 0)
                        {
                            SqlDbType dataType = fields[fieldName].DataType;
                            if (dataType == SqlDbType.Decimal || dataType == SqlDbType.Float || dataType == SqlDbType.Int || dataType == SqlDbType.Bit || dataType == SqlDbType.TinyInt || dataType == SqlDbType.Money)
                            {
                                columnName = ToSqlName(fieldName);
                                sqlValue = ToSqlNumber(value);
                            }
                            else
                            {
                                columnName = ToSqlName(fieldName);
                                sqlValue = QuoteSqlValue(value);
                            }
                        }
                        else if (fieldName.ToUpper() == "EM_ID" || fieldName.ToUpper() == "ACTUALPERIODID")
                        {
                            // EM_ID and ACTUALPERIODID are copied as quoted text. An ID column
                            // receives the generated id.
                            columnName = fieldName;
                            sqlValue = QuoteSqlValue(value);
                        }
                        else if (fieldName.ToUpper() == "ID")
                        {
                            columnName = fieldName;
                            sqlValue = "'" + newId + "'";
                        }
                        // Columns that match none of the cases leave columnName empty and are
                        // skipped, so every table statement stays well formed.
                        if (columnName.Length != 0)
                        {
                            // The placeholders {0} and {1} keep the column and value lists open
                            // for the next field of the same table; each later field is spliced in
                            // with string.Format.
                            columnName += ",{0}";
                            sqlValue += ",{1}";
                            string key = employeeId + tableName;
                            if (sqlByTable.ContainsKey(key))
                            {
                                string sql = (string)sqlByTable[key];
                                sqlByTable[key] = string.Format(sql, columnName, sqlValue);
                            }
                            else
                            {
                                sqlByTable.Add(key, string.Format(insertFormat, tableName, columnName, sqlValue));
                            }
                        }
                    }
                }
                try
                {
                    string commandText = "";
                    // Key of the main table's statement: a 36-character employee id plus the 15
                    // characters of "AP_ACTUALDETAIL" gives 51 characters.
                    string mainTableKey = Guid.Empty.ToString() + "AP_ACTUALDETAIL";
                    foreach (DictionaryEntry entry in sqlByTable)
                    {
                        if (commandText.Length != 0)
                        {
                            commandText += " ";
                        }
                        string statement;
                        // The entry whose key has that length gets BusiTypeID filled into its open
                        // placeholders. Every other table gets an ID column set to the row's new
                        // id. Example: "INSERT INTO AP_ACTUALDETAIL(EM_ID,{0}) VALUES('e',{1})"
                        // becomes "(EM_ID,BusiTypeID) VALUES('e','t')" where t is the busiTypeId.
                        if (((string)entry.Key).Length == mainTableKey.Length)
                        {
                            statement = string.Format((string)entry.Value, "BusiTypeID", "'" + busiTypeId.ToString() + "'");
                        }
                        else
                        {
                            statement = string.Format((string)entry.Value, "ID", "'" + newId + "'");
                        }
                        commandText += statement;
                    }
                    // A row with no writable columns builds no command and still sets "true".
                    if (commandText.Length != 0)
                    {
                        DbUtils.RunCommand(commandText, new IDbDataParameter[0]);
                    }
                    result = "true";
                }
                catch
                {
                    result = "false";
                }
                if (result == "false")
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps the value in apostrophes and doubles any embedded ones, so O'Neil becomes
        /// 'O''Neil'.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Float, so "3.50" and "1e2" are
        /// written back as "3.50" and "100". Text that does not parse, such as "1,5" or "abc", is
        /// quoted as a string instead.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            decimal number;
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return QuoteSqlValue(value);
        }

        /// <summary>
        /// Keeps only letters, digits and underscores, so "HRMS_UserField_1 x" becomes
        /// "HRMS_UserField_1x". char.IsLetterOrDigit also accepts non-Latin letters.
        /// </summary>
        private static string ToSqlName(string name)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in name)
            {
                if (char.IsLetterOrDigit(c) || c == '_')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 修改排序结果
        /// </summary>
        /// <returns></returns>
        private string UpdateSortResultData()
        {
            try
            {
                // Same wrapper as the sort-setting saves: "true" on success and "false" on any
                // exception.
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.doUpdateSortResultData);
                transAction.Run(action);
                return "true";
            }
            catch
            {
                return "false";
            }
        }

        private void doUpdateSortResultData()
        {
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            DataTable changedData = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(dom);
            SortParameterSetting.UpdateSortResultData(changedData);
        }

        /// <summary>
        /// ids is passed to the data layer as it arrives. An empty string replies "false" without
        /// calling the delete.
        /// </summary>
        private string doDeleteSortSettingData(string ids)
        {
            if (ids != "")
            {
                SortParameterSetting.DeleteSortSettingData(ids);
                return "true";
            }
            return "false";
        }

        /// <summary>
        /// Input is "styleNumber,sortId". The reply holds two flags and the stored style number, so
        /// "true|false|5" means the level percentages total 100 but the stored style number 5
        /// differs from the one sent. Empty input replies an empty string.
        /// </summary>
        private string doCheckSortSettingData(string ids)
        {
            string result = "";
            if (ids != "")
            {
                string[] info = ids.Split(',');
                int styleNumber = Convert.ToInt32(info[0].ToString());
                Guid sortId = new Guid(info[1].ToString());
                DataTable dt = SortParameterSetting.SumSortSettingBySortID(sortId);
                // LevelPercent is read from the first row of the summed settings. Multiplying by
                // 100 and converting to int gives 10000 for a total of 100.00; Convert.ToInt32
                // rounds to the nearest integer, with halves going to the even value.
                decimal percent = decimal.Parse(dt.Rows[0]["LevelPercent"].ToString()) * 100;
                int totalPercent = Convert.ToInt32(percent);
                if (totalPercent == 10000)
                {
                    result = "true|";
                }
                else
                {
                    result = "false|";
                }
                // The second flag compares the stored style number with the number sent. The
                // stored number is appended either way, so the client can show it.
                if (Convert.ToInt32(dt.Rows[0]["StyleNumber"].ToString()) == styleNumber)
                {
                    result = result + "true|" + dt.Rows[0]["StyleNumber"].ToString();
                }
                else
                {
                    result = result + "false|" + dt.Rows[0]["StyleNumber"].ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Input is "id1,id2|examType|solutionId". The reply is the comma-joined ObjName values of
        /// the rows returned for those ids; an empty solution id passes Guid.Empty.
        /// </summary>
        private string IsExitsSortObjectData(string ids)
        {
            string result = "";
            if (ids != "")
            {
                string[] info = ids.Split('|');
                // The ids become a quoted list with apostrophes doubled, so "a,b" becomes
                // "'a','b'".
                string objectIds = "'" + info[0].Replace("'", "''").Replace(",", "','") + "'";
                int examType = Convert.ToInt32(info[1]);
                Guid solutionId = Guid.Empty;
                if (info[2] != "")
                {
                    solutionId = new Guid(info[2]);
                }
                DataTable dt = SortResult.GetExitsObjectBySolutionId(solutionId, objectIds, examType);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (result != "")
                        {
                            result += ",";
                        }
                        result += dt.Rows[i]["ObjName"].ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds sort numbers that appear more than once. Each number is added to a one-column
        /// table, and Select counts the equal values seen so far. A value is recorded when it is
        /// first seen twice. Example: "1,2,2,3,3,3" gives "2,3".
        /// </summary>
        private string IsExitsSortNumData(string nums)
        {
            // result starts and ends with a comma so that the IndexOf test matches whole numbers
            // only: searching for ",2," does not match inside ",12,".
            string result = ",";
            DataTable dt = new DataTable();
            if (nums != "")
            {
                string[] sortOrders = nums.Split(',');
                dt.Columns.Add("SortOrder");
                for (int i = 0; i < sortOrders.Length; i++)
                {
                    DataRow row = dt.NewRow();
                    row[0] = sortOrders[i];
                    dt.Rows.Add(row);
                    DataRow[] sameRows = dt.Select("SortOrder = '" + sortOrders[i].Replace("'", "''") + "'");
                    if (sameRows.Length > 1 && result.IndexOf("," + sortOrders[i] + ",") == -1)
                    {
                        result = result + sortOrders[i] + ",";
                    }
                }
            }
            // Strips the surrounding commas. A result of just "," means no duplicates and becomes
            // an empty string.
            if (result.Length > 2)
            {
                result = result.Substring(1, result.Length - 2);
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Input is "ids|examType". The ids go to the data layer unchanged, and the reply is the
        /// comma-joined ObjName values it returns.
        /// </summary>
        private string IsAuditingData(string ids)
        {
            string result = "";
            if (ids != "")
            {
                string[] info = ids.Split('|');
                string objectIds = info[0].ToString();
                int examType = Convert.ToInt32(info[1].ToString());
                DataTable dt = SortResult.GetExitsAuditingId(objectIds, examType);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (result != "")
                        {
                            result += ",";
                        }
                        result += dt.Rows[i]["ObjName"].ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The three query values are passed to the data layer unchanged. Any exception replies
        /// "false".
        /// </summary>
        private string SaveAdjustParam(string sortID, string bigAdjust, string smallAdjust)
        {
            try
            {
                SortParameterSetting.SaveAdjustParam(sortID, bigAdjust, smallAdjust);
                return "true";
            }
            catch
            {
                return "false";
            }
        }

        /// <summary>
        /// 按比例计算各等级的人数
        /// </summary>
        private string CountSortSettingSwatchNum(string parameter)
        {
            // Input is "percents|x|total|bigAdjust|smallAdjust", with comma-separated percentages,
            // one per level. The reply is the rounded counts alone, "rounded|adjusted", or "NG"
            // when the adjust list cannot absorb the difference.
            string result = "";
            string[] info = parameter.Split('|');
            string[] percents = info[0].Split(',');
            int.Parse(info[1]);
            int totalNum = int.Parse(info[2]);
            string bigAdjust = info[3];
            string smallAdjust = info[4];
            decimal[] exactNums = new decimal[percents.Length];
            int[] roundNums = new int[percents.Length];
            int sum = 0;
            for (int i = 0; i < percents.Length; i++)
            {
                // Example: percents 10,20,40,20,10 with total 9 give exact counts 0.9, 1.8, 3.6,
                // 1.8, 0.9, which round to 1, 2, 4, 2, 1 with a sum of 10.
                decimal exact = Convert.ToDecimal(percents[i]) * totalNum / 100;
                exactNums[i] = exact;
                roundNums[i] = Convert.ToInt32(DbUtils.KDRound(exact, 0));
                sum += roundNums[i];
            }
            result = ReturnArrayString(roundNums);
            // When the rounded counts already add up to the total, only the rounded list is
            // returned, with no '|' part.
            if (sum == totalNum)
            {
                return result;
            }
            // The difference is the rounded sum minus the total. In the example the difference is
            // 1; with bigAdjust "0", one is taken from level 0 and the reply is
            // "1,2,4,2,1|0,2,4,2,1".
            string adjusted = AdjustParam(sum - totalNum, bigAdjust, smallAdjust, roundNums);
            if (adjusted.Length > 0)
            {
                if (adjusted == "NG")
                {
                    return "NG";
                }
                return result + "|" + adjusted;
            }
            // Fallback used when no adjust list applies. minusFlags marks the level after each
            // level that rounded up, and plusFlags marks levels that rounded down.
            int[] firstAdjust = new int[percents.Length];
            int[] finalNums = new int[percents.Length];
            int[] minusFlags = new int[percents.Length];
            int[] plusFlags = new int[percents.Length];
            sum = 0;
            for (int i = 0; i < percents.Length; i++)
            {
                // In the example every level except the last rounded up, so levels 1 to 4 are
                // marked -1.
                if (roundNums[i] > exactNums[i] && i < percents.Length - 1)
                {
                    minusFlags[i + 1] = -1;
                }
                // A level that rounded to zero loses any minus mark, so this step cannot take it
                // below zero.
                if (roundNums[i] == 0)
                {
                    minusFlags[i] = 0;
                }
                if (exactNums[i] > roundNums[i])
                {
                    plusFlags[i] = 1;
                }
                sum += roundNums[i];
            }
            int firstSum = 0;
            // If the sum already matches, the counts stay. Otherwise each marked level loses one;
            // in the example this gives 1,1,3,1,0 with a sum of 6.
            for (int i = 0; i < percents.Length; i++)
            {
                if (sum == totalNum)
                {
                    firstAdjust[i] = roundNums[i];
                }
                else
                {
                    firstAdjust[i] = roundNums[i] + minusFlags[i];
                }
                firstSum += firstAdjust[i];
            }
            // The remaining shortfall is filled first by levels that rounded down, one each while
            // any shortfall remains. The example has none.
            int remain = totalNum - firstSum;
            sum = 0;
            for (int i = 0; i < percents.Length; i++)
            {
                if (remain <= 0)
                {
                    finalNums[i] = firstAdjust[i];
                }
                else
                {
                    finalNums[i] = firstAdjust[i] + plusFlags[i];
                    remain -= plusFlags[i];
                }
                sum += finalNums[i];
            }
            // Any gap left is filled by minus-marked levels in index order. The example restores
            // levels 1, 2 and 3, giving 1,2,4,2,0 with a sum of 9 and the reply
            // "1,2,4,2,1|1,2,4,2,0".
            if (sum < totalNum)
            {
                int lack = totalNum - sum;
                for (int i = 0; i < percents.Length; i++)
                {
                    if (minusFlags[i] == -1)
                    {
                        finalNums[i]++;
                        lack--;
                    }
                    if (lack <= 0)
                    {
                        break;
                    }
                }
            }
            return result + "|" + ReturnArrayString(finalNums);
        }

        /// <summary>
        /// 按调整参数修正各等级人数
        /// </summary>
        private string AdjustParam(int deltaNum, string bigAd, string smallAd, int[] roundNum)
        {
            // Visits the listed level indexes in turn, round-robin, until the difference is used
            // up. A positive difference takes one per visit from a level above zero; a negative
            // one adds one per visit. Example: a difference of -2 with "2,3" adds one to level 2
            // and one to level 3. An empty list returns "" so that the caller falls back. The
            // array is changed in place.
            string adjust = "";
            if (deltaNum > 0)
            {
                if (bigAd.Length == 0)
                {
                    return "";
                }
                adjust = bigAd;
            }
            else
            {
                if (smallAd.Length == 0)
                {
                    return "";
                }
                adjust = smallAd;
            }
            // Indexes may be separated by an ASCII comma or a full-width comma.
            string[] indexes = adjust.Split(new char[] { ',', '，' });
            int remain = deltaNum;
            int position = -1;
            while (remain != 0)
            {
                position++;
                if (position == indexes.Length)
                {
                    position = 0;
                }
                if (deltaNum > 0)
                {
                    // Checked on every visit, so removal stops with "NG" as soon as every listed
                    // level has reached zero, instead of looping without end.
                    if (GetIntArrNum(indexes, roundNum) == 0)
                    {
                        return "NG";
                    }
                    if (roundNum[int.Parse(indexes[position])] != 0)
                    {
                        roundNum[int.Parse(indexes[position])]--;
                        remain--;
                    }
                }
                else
                {
                    roundNum[int.Parse(indexes[position])]++;
                    remain++;
                }
            }
            return ReturnArrayString(roundNum);
        }

        /// <summary>
        /// Adds up the counts at the listed indexes; an index outside the array throws.
        /// </summary>
        private int GetIntArrNum(string[] adjust, int[] arrNum)
        {
            int total = 0;
            for (int i = 0; i < adjust.Length; i++)
            {
                total += arrNum[int.Parse(adjust[i])];
            }
            return total;
        }

        /// <summary>
        /// Joins the numbers with commas: {1,2,4} gives "1,2,4", and an empty array gives an empty
        /// string.
        /// </summary>
        private string ReturnArrayString(int[] numArray)
        {
            string result = "";
            for (int i = 0; i < numArray.Length; i++)
            {
                if (result != "")
                {
                    result += ",";
                }
                result += numArray[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// 按人数计算各等级的比例(万分比)
        /// </summary>
        private string CountSortSettingPercent(string parameter)
        {
            // Input is "counts|x|total". The reply is comma-separated shares in units of 1/10000,
            // adjusted toward a sum of 10000. A total of 0 makes the decimal division throw.
            string result = "";
            string[] info = parameter.Split('|');
            string[] nums = info[0].Split(',');
            int.Parse(info[1]);
            int total = int.Parse(info[2]);
            decimal[] exactPercents = new decimal[nums.Length];
            int[] roundPercents = new int[nums.Length];
            int[] firstAdjust = new int[nums.Length];
            int[] finalPercents = new int[nums.Length];
            int[] minusFlags = new int[nums.Length];
            int[] plusFlags = new int[nums.Length];
            int sum = 0;
            for (int i = 0; i < nums.Length; i++)
            {
                // Example: counts 1,1,1 out of 3 give an exact share of 3333.33 each; they round
                // to 3333 each with a sum of 9999, and all three are plus-marked because rounding
                // went down.
                exactPercents[i] = Convert.ToDecimal(nums[i]) / total * 10000;
                // Convert.ToInt32 on a decimal rounds halves to even, so 2.5 becomes 2 and 3.5
                // becomes 4.
                roundPercents[i] = Convert.ToInt32(Convert.ToDecimal(nums[i]) / total * 10000);
                sum += roundPercents[i];
                if (roundPercents[i] > exactPercents[i] && i < nums.Length - 1)
                {
                    minusFlags[i + 1] = -1;
                }
                if (roundPercents[i] == 0)
                {
                    minusFlags[i] = 0;
                }
                if (exactPercents[i] > roundPercents[i])
                {
                    plusFlags[i] = 1;
                }
            }
            // diff is 1 in the example, so no minus marks are applied.
            int diff = 10000 - sum;
            int firstSum = 0;
            for (int i = 0; i < nums.Length; i++)
            {
                // While diff is zero or negative, each level takes its minus mark and diff moves
                // with it. Once diff becomes positive, the remaining levels keep their rounded
                // value.
                if (diff <= 0)
                {
                    firstAdjust[i] = roundPercents[i] + minusFlags[i];
                    diff += minusFlags[i];
                }
                else
                {
                    firstAdjust[i] = roundPercents[i];
                }
                firstSum += firstAdjust[i];
            }
            // In the example remain is 1, so the first plus-marked level takes the extra unit and
            // the reply is "3334,3333,3333".
            int remain = 10000 - firstSum;
            int finalSum = 0;
            for (int i = 0; i < nums.Length; i++)
            {
                if (remain <= 0)
                {
                    finalPercents[i] = firstAdjust[i];
                }
                else
                {
                    finalPercents[i] = firstAdjust[i] + plusFlags[i];
                    remain -= plusFlags[i];
                }
                finalSum += finalPercents[i];
            }
            // Any shortfall still left is given to minus-marked levels in index order, one each.
            if (finalSum < 10000)
            {
                int lack = 10000 - finalSum;
                for (int i = 0; i < nums.Length; i++)
                {
                    if (minusFlags[i] == -1)
                    {
                        finalPercents[i]++;
                        lack--;
                    }
                    if (lack <= 0)
                    {
                        break;
                    }
                }
            }
            for (int i = 0; i < nums.Length; i++)
            {
                if (result != "")
                {
                    result += ",";
                }
                result += finalPercents[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// The reply is "names|styles", with '^' between entries, for example "A^B|5^3".
        /// Guid.Empty, or a sort with no rows, gives "|".
        /// </summary>
        private string doGetSortSettingData(Guid sortid)
        {
            string result = "";
            string levelNames = "";
            string styleNumbers = "";
            if (sortid != Guid.Empty)
            {
                DataTable dt = SortParameterSetting.GetSortSettingBySortID(sortid);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (levelNames != "")
                    {
                        levelNames += "^";
                        styleNumbers += "^";
                    }
                    levelNames += dt.Rows[i]["LevelName"].ToString();
                    styleNumbers += dt.Rows[i]["StyleNumber"].ToString();
                }
            }
            result = levelNames + "|" + styleNumbers;
            return result;
        }
        #endregion

        #region 其它客户端请求
        /// <summary>
        /// An objectiveid longer than 12 characters filters on RefObjID equal to it, with
        /// apostrophes doubled. A shorter or missing id searches without that filter.
        /// </summary>
        private string GetSubOjbectives()
        {
            string result = "";
            DataTable dt = new DataTable();
            string filter = "";
            if (Request["objectiveid"] != null && Request["objectiveid"].Length > 12)
            {
                filter = " and A.RefObjID='" + Request["objectiveid"].ToString().Replace("'", "''") + "' ";
            }
            string extraFilter = "";
            string searchMode = "1";
            dt = Objective.GetObjectiveList_ObjectiveSearch(filter, extraFilter, searchMode);
            // Rows are serialized as XML with a root named Data and one Row element per record. An
            // empty result replies with an empty string.
            if (dt.Rows.Count > 0)
            {
                dt.DataSet.DataSetName = "Data";
                dt.TableName = "Row";
                result = dt.DataSet.GetXml();
            }
            return result;
        }

        /// <summary>
        /// An empty id replies "0.00". Otherwise the reply is the level's point rounded to two
        /// decimals, so 7.456 gives "7.46".
        /// </summary>
        private string getLevelScore(string levelScoreId)
        {
            decimal point = 0;
            if (levelScoreId != "")
            {
                point = LevelScore.GetPointByLevelID(new Guid(levelScoreId));
            }
            return decimal.Round(point, 2).ToString("0.00");
        }

        /// <summary>
        /// The reply is formatted with two decimals. A missing or malformed groupId makes the Guid
        /// constructor throw.
        /// </summary>
        protected string GetScoreMetric(string GroupId)
        {
            return LevelScoreGroup.GetGroupScoreMetric(new Guid(GroupId)).ToString("0.00");
        }

        /// <summary>
        /// Finds the executor's process records that overlap the range: stop time on or after
        /// dtstart and start time on or before dtend, excluding deleted ones. The reply is the
        /// latest start time, or an empty string.
        /// </summary>
        private string GetStartTime()
        {
            string empId = Request["empid"];
            string dtStart = Request["dtstart"];
            string dtEnd = Request["dtend"];
            DataTable dt;
            string sql = "Select HM_EM_ProcessManage.RecordID, HM_Employees.Name AS ExecutorName, HM_EM_ProcessManage.ExecutorID, "
                + "HM_EM_ProcessManage.StartTime, HM_EM_ProcessManage.StopTime, HM_EM_ProcessManage.Mark, HM_EM_ProcessManage.MarkType "
                + "From HM_EM_ProcessManage, HM_Employees "
                + "Where HM_Employees.EM_ID=HM_EM_ProcessManage.ExecutorID "
                + "AND HM_EM_ProcessManage.DeletedFlag=0 "
                + "AND HM_EM_ProcessManage.ExecutorID=? "
                + "and HM_EM_ProcessManage.StopTime>=? "
                + "and HM_EM_ProcessManage.StartTime<=? "
                + "order by HM_EM_ProcessManage.StartTime DESC";
            // The three values are bound in order to the positional '?' markers as strings of up
            // to 50 characters; a missing value becomes an empty string.
            IDbDataParameter[] parameters = new IDbDataParameter[3];
            parameters[0] = DbUtils.MakeNVarCharInParam("", empId ?? string.Empty, 50);
            parameters[1] = DbUtils.MakeNVarCharInParam("", dtStart ?? string.Empty, 50);
            parameters[2] = DbUtils.MakeNVarCharInParam("", dtEnd ?? string.Empty, 50);
            DbUtils.RunSelectCommand(sql, out dt, parameters);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["StartTime"].ToString();
            }
            return "";
        }

        /// <summary>
        /// Input is "solutionId^empIds". An empty solution id uses Guid.Empty, and the employee id
        /// list goes to the data layer unchanged.
        /// </summary>
        private string GetEmpPerformer(string parameters)
        {
            string[] info = parameters.Split('^');
            Guid solutionId = Guid.Empty;
            if (info[0] != "")
            {
                solutionId = new Guid(info[0]);
            }
            string empIds = info[1];
            return Solution.GetEmpPerformerNames(solutionId, empIds);
        }

        /// <summary>
        /// The reply is "employeeNames|positionNames". The first part lists employees holding the
        /// positions who are not yet performers of the solution; the second lists the position
        /// names, skipping blank ones.
        /// </summary>
        private string GetPositionPerformer(string parameters)
        {
            string[] info = parameters.Split('^');
            Guid solutionId = Guid.Empty;
            if (info[0] != "")
            {
                solutionId = new Guid(info[0]);
            }
            string positionIds = info[1].ToLower();
            // empNames starts with ',' and every name adds a trailing ',', so ",A,B," is trimmed
            // to "A,B" and a lone "," becomes empty.
            string empNames = ",";
            string positionNames = "";
            DataTable empDt = Solution.GetPositionPerformerDt(solutionId, positionIds);
            for (int i = 0; i < empDt.Rows.Count; i++)
            {
                Guid empId = Guid.Empty;
                if (empDt.Rows[i]["EmID"].ToString() != "")
                {
                    empId = new Guid(empDt.Rows[i]["EmID"].ToString());
                }
                if (!Solution.ExistsPerformer(solutionId, empId, 0))
                {
                    empNames = empNames + empDt.Rows[i]["EmpName"].ToString() + ",";
                }
            }
            DataTable positionDt = Solution.GetPositionDt(solutionId, positionIds);
            for (int i = 0; i < positionDt.Rows.Count; i++)
            {
                if (positionDt.Rows[i]["PositionName"].ToString() != "")
                {
                    if (positionNames != "")
                    {
                        positionNames += ",";
                    }
                    positionNames += positionDt.Rows[i]["PositionName"].ToString();
                }
            }
            if (empNames == ",")
            {
                empNames = "";
            }
            else
            {
                empNames = empNames.Substring(1, empNames.Length - 2);
            }
            return empNames + "|" + positionNames;
        }

        /// <summary>
        /// Input is "solutionId^empId1,empId2", with the period from the periodID query value.
        /// Employees are split into those that can be added and those already examined, and the
        /// reply is "ids|names", for example "e1,e3|NameOfE2".
        /// </summary>
        private string GetAddOrNotEmps(string parameters)
        {
            string periodId = Request["periodID"];
            string[] info = parameters.Split('^');
            string solutionId = info[0].ToString();
            string empIds = info[1].ToString();
            string[] empIdArr = empIds.Split(',');
            string addIds = "";
            string existNames = "";
            Solution solution = Solution.GetSolution(new Guid(solutionId));
            for (int i = 0; i < empIdArr.Length; i++)
            {
                Guid empId = new Guid(empIdArr[i]);
                Employee employee = new Employee(empId);
                Guid positionId = employee.PrimaryPosition.ID;
                bool isExamed = false;
                Position position = new Position(positionId);
                EmployeeCollection excludedEmployees = solution.ExcludedEmployees;
                EmployeeCollection owners = position.Owners;
                // An employee counts as examined when the first owner of their primary position
                // that is not excluded and is not an employee-type performer already has a gather
                // record. The search stops at that owner whatever the result.
                for (int j = 0; j < owners.Count; j++)
                {
                    if (owners[j].PrimaryPosition.ID == positionId)
                    {
                        bool isExcluded = false;
                        foreach (Employee excluded in excludedEmployees)
                        {
                            if (excluded.ID == owners[j].ID)
                            {
                                isExcluded = true;
                                break;
                            }
                        }
                        if (!isExcluded)
                        {
                            Guid ownerId = owners[j].ID;
                            if (!SolutionPerformer.IsEmployeeObject(ownerId))
                            {
                                if (AppraiseGather.GetGatherId(ownerId, new Guid(periodId)) != "")
                                {
                                    isExamed = true;
                                }
                                break;
                            }
                        }
                    }
                }
                // If no owner decided it, the employee's own gather record decides.
                if (!isExamed && AppraiseGather.GetGatherId(empId, new Guid(periodId)) != "")
                {
                    isExamed = true;
                }
                if (isExamed)
                {
                    if (existNames == "")
                    {
                        existNames += employee.Name;
                    }
                    else
                    {
                        existNames = existNames + "," + employee.Name;
                    }
                }
                else if (addIds == "")
                {
                    addIds += empIdArr[i];
                }
                else
                {
                    addIds = addIds + "," + empIdArr[i];
                }
            }
            return addIds + "|" + existNames;
        }

        /// <summary>
        /// Same reply shape as GetAddOrNotEmps, but for positions.
        /// </summary>
        private string GetAddOrNotPositions(string parameters)
        {
            string periodId = Request["periodID"];
            string[] info = parameters.Split('^');
            string solutionId = info[0].ToString();
            string positionIds = info[1].ToString();
            string[] positionIdArr = positionIds.Split(',');
            string addIds = "";
            string existNames = "";
            Solution solution = Solution.GetSolution(new Guid(solutionId));
            for (int i = 0; i < positionIdArr.Length; i++)
            {
                Guid positionId = new Guid(positionIdArr[i]);
                bool isExamed = false;
                Position position = new Position(positionId);
                EmployeeCollection excludedEmployees = solution.ExcludedEmployees;
                EmployeeCollection owners = position.Owners;
                for (int j = 0; j < owners.Count; j++)
                {
                    // A position counts as examined as soon as any owner whose primary position it
                    // is, and who is not excluded, has a gather record in the period.
                    if (owners[j].PrimaryPosition.ID == positionId)
                    {
                        bool isExcluded = false;
                        foreach (Employee excluded in excludedEmployees)
                        {
                            if (excluded.ID == owners[j].ID)
                            {
                                isExcluded = true;
                                break;
                            }
                        }
                        if (!isExcluded)
                        {
                            Guid ownerId = owners[j].ID;
                            if (AppraiseGather.GetGatherId(ownerId, new Guid(periodId)) != "")
                            {
                                isExamed = true;
                                break;
                            }
                        }
                    }
                }
                if (isExamed)
                {
                    if (existNames == "")
                    {
                        existNames += position.Name;
                    }
                    else
                    {
                        existNames = existNames + "," + position.Name;
                    }
                }
                else if (addIds == "")
                {
                    addIds += positionIdArr[i];
                }
                else
                {
                    addIds = addIds + "," + positionIdArr[i];
                }
            }
            return addIds + "|" + existNames;
        }

        /// <summary>
        /// Input is "solutionId^empIds^isRemove". With isRemove "1", the employees are first
        /// removed from the exclusion list and from the position performers. Then each employee not
        /// already a performer is added. Any exception replies "false".
        /// </summary>
        private string AddEmpDelPosition(string parameters)
        {
            string[] info = parameters.Split('^');
            string solutionId = info[0].ToString();
            string empIds = info[1].ToString();
            string isRemove = info[2].ToString();
            Solution solution = Solution.GetSolution(new Guid(solutionId));
            string result;
            try
            {
                if (isRemove == "1")
                {
                    solution.RemoveExcludeEmployee(empIds);
                    solution.MRemovePositionPerformer(empIds);
                }
                ArrayList employees = EmployeeArrayDeserialize(empIds);
                for (int i = 0; i < employees.Count; i++)
                {
                    Employee employee = (Employee)employees[i];
                    if (!solution.ExistsPerformer(employee))
                    {
                        solution.AddPerformer(employee);
                    }
                }
                result = "true";
            }
            catch
            {
                result = "false";
            }
            return result;
        }

        /// <summary>
        /// Input is "solutionId^positionIds^isRemove". With "1", employee performers tied to those
        /// positions are removed first. Then each position not already a performer is added.
        /// </summary>
        private string AddPositionDelEmp(string parameters)
        {
            string[] info = parameters.Split('^');
            string solutionId = info[0].ToString();
            string positionIds = info[1].ToString();
            string isRemove = info[2].ToString();
            Solution solution = Solution.GetSolution(new Guid(solutionId));
            string result;
            try
            {
                if (isRemove == "1")
                {
                    solution.MRemoveEmpPerformer(positionIds);
                }
                ArrayList positions = PositionArrayDeserialize(positionIds);
                for (int i = 0; i < positions.Count; i++)
                {
                    Position position = (Position)positions[i];
                    if (!solution.ExistsPerformer(position))
                    {
                        solution.AddPerformer(position);
                    }
                }
                result = "true";
            }
            catch
            {
                result = "false";
            }
            return result;
        }

        /// <summary>
        /// Ids that resolve to null are dropped. A malformed id throws, and the callers turn that
        /// into "false".
        /// </summary>
        private ArrayList PositionArrayDeserialize(string pram_value)
        {
            string[] ids = pram_value.Split(',');
            ArrayList positions = new ArrayList(ids.Length);
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i];
                Position position = Position.GetPosition(new Guid(id));
                if (position != null)
                {
                    positions.Add(position);
                }
            }
            return positions;
        }

        /// <summary>
        /// Same rules as PositionArrayDeserialize, applied to employee ids.
        /// </summary>
        private ArrayList EmployeeArrayDeserialize(string pram_value)
        {
            string[] ids = pram_value.Split(',');
            ArrayList employees = new ArrayList(ids.Length);
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i];
                Employee employee = Employee.GetEmployee(new Guid(id));
                if (employee != null)
                {
                    employees.Add(employee);
                }
            }
            return employees;
        }

        /// <summary>
        /// 表现评估保存评分和点评
        /// </summary>
        private string SaveObjectiveScoreRemark(string pram_value)
        {
            // The body text is passed to DoSaveObjectiveScoreRemark as its only argument. Failures
            // reply "save error:" followed by the exception message.
            object[] paramsList = new object[] { pram_value };
            RunInTransaction transAction = new RunInTransaction();
            RunInTransactionWithParamsDelegate action = new RunInTransactionWithParamsDelegate(this.DoSaveObjectiveScoreRemark);
            try
            {
                transAction.Run(action, paramsList);
                return "true";
            }
            catch (Exception ex)
            {
                return "save error:" + ex.Message;
            }
        }

        /// <summary>
        /// Input is "comments|scoreRows|periodId|performerId|isLevelScore|totalScore". Comments are
        /// '^'-separated and URL-encoded, one per appraiser activity. Score rows are '!'-separated,
        /// one per activity, each a comma list with one entry per objective. Positions must follow
        /// the order in which the two lists are returned.
        /// </summary>
        private void DoSaveObjectiveScoreRemark(params object[] paramsList)
        {
            string[] info = paramsList[0].ToString().Split('|');
            string[] comments = info[0].Split('^');
            string[] scoreRows = info[1].Split('!');
            string isLevelScore = info[4];
            string totalScore = info[5];
            Guid periodId = new Guid(info[2]);
            Guid performerId = new Guid(info[3]);
            ArrayList activities = HistoryObjectiveActivity.GetHistoryObjectiveActivityList(performerId, periodId);
            ArrayList objectives = HistoryObjective.GetHistoryObjectiveList(performerId, periodId);
            for (int i = 0; i < activities.Count; i++)
            {
                HistoryObjectiveActivity activity = (HistoryObjectiveActivity)activities[i];
                activity.Comment = Server.UrlDecode(comments[i]);
                string[] scores = scoreRows[i].Split(',');
                for (int j = 0; j < objectives.Count; j++)
                {
                    HistoryObjective objective = (HistoryObjective)objectives[j];
                    // With isLevelScore "false", numeric scores are stored. Otherwise only
                    // 36-character entries, read as level ids, are stored, and shorter entries are
                    // ignored.
                    if (isLevelScore == "false")
                    {
                        HistoryObjectiveActivity.UpdateObjectiveActivityScore(activity.Id, objective.Id, Convert.ToDecimal(scores[j]));
                    }
                    else if (scores[j].Length == 36)
                    {
                        HistoryObjectiveActivity.UpdateObjectiveActivityLevelScore(activity.Id, objective.Id, new Guid(scores[j]));
                    }
                }
            }
            // Each objective's point is the appraiser-weighted score times the objective's weight.
            // Example: scores 80 and 90 with appraiser weights 0.6 and 0.4 give 84, and an
            // objective weight of 0.3 gives 25.2.
            for (int j = 0; j < objectives.Count; j++)
            {
                decimal point = 0;
                HistoryObjective objective = (HistoryObjective)objectives[j];
                for (int i = 0; i < activities.Count; i++)
                {
                    HistoryObjectiveActivity activity = (HistoryObjectiveActivity)activities[i];
                    string score = scoreRows[i].Split(',')[j];
                    decimal scoreValue = 0;
                    if (isLevelScore == "true" && score.Length == 36)
                    {
                        scoreValue = LevelScore.GetPointByLevelID(new Guid(score));
                    }
                    else
                    {
                        // An empty score counts as 0; other non-level text must parse as a decimal
                        // or the save throws.
                        scoreValue = decimal.Parse(score == "" ? "0" : score);
                    }
                    point += scoreValue * activity.AppraiserWeight;
                }
                objective.Point = point * objective.Weight;
            }
            // Without a total score, the gather record is left as it is.
            if (totalScore == "")
            {
                return;
            }
            // TotalScore is recomputed as ObjectiveWeight times the new score plus SurveyWeight
            // times the stored survey score. The total is bound twice because each '?' takes one
            // parameter, in order.
            string sql = "update APD_Gather set ObjectiveScore = ?,TotalScore = (ObjectiveWeight*? + SurveyWeight*SurveyScore) where EM_ID = ? and PeriodID = ?";
            IDbDataParameter[] parameters = new IDbDataParameter[4];
            parameters[0] = DbUtils.MakeDecimalInParam("", Convert.ToDecimal(totalScore));
            parameters[1] = DbUtils.MakeDecimalInParam("", Convert.ToDecimal(totalScore));
            parameters[2] = DbUtils.MakeGuidInParam("", performerId);
            parameters[3] = DbUtils.MakeGuidInParam("", periodId);
            DbUtils.RunCommand(sql, parameters);
        }

        /// <summary>
        /// Input is "schemeId|urlEncodedName". The reply is "true" or "false" in lower case.
        /// </summary>
        private string IsExistRoleSchemeByName(string pram_value)
        {
            string[] info = pram_value.Split('|');
            string schemeId = info[0];
            string name = Server.UrlDecode(info[1]);
            bool isExist = HistoryObjectiveActivity.IsExistRoleSchemeByName(schemeId, name);
            return isExist.ToString().ToLower();
        }

        /// <summary>
        /// 保存目标角色
        /// </summary>
        private string SaveObjectiveRole(string pram_value)
        {
            // The body text is passed to DoSaveObjectiveRole inside the transaction. Any exception
            // replies "false".
            object[] paramsList = new object[] { pram_value };
            RunInTransaction transAction = new RunInTransaction();
            RunInTransactionWithParamsDelegate action = new RunInTransactionWithParamsDelegate(this.DoSaveObjectiveRole);
            try
            {
                transAction.Run(action, paramsList);
                return "true";
            }
            catch
            {
                return "false";
            }
        }

        /// <summary>
        /// Input is "names|weights|schemaId|schemaName|roleIds|operation". Names are URL-encoded,
        /// and every list is comma-separated in the same order.
        /// </summary>
        private void DoSaveObjectiveRole(params object[] paramsList)
        {
            string[] info = paramsList[0].ToString().Split('|');
            string[] names = info[0].Split(',');
            string[] weights = info[1].Split(',');
            string roleSchemaId = info[2];
            string roleSchemaName = Server.UrlDecode(info[3]);
            string[] roleIds = info[4].Split(',');
            string operation = info[5];
            string sql;
            // For "insert", each non-blank row becomes a role numbered by its position from 1
            // upward; the scheme's own name is not touched.
            if (operation == "insert")
            {
                for (int i = 0; i < names.Length; i++)
                {
                    // A row is skipped only when both its name and its weight are empty. A name
                    // with an empty weight makes decimal.Parse throw, and the save replies
                    // "false".
                    if (names[i] != "" || weights[i] != "")
                    {
                        sql = "insert into APD_Objective_Role (FID,FRoleSchemaID,FName,FWeight,FNumber) values (?,?,?,?,?)";
                        IDbDataParameter[] insertParameters = new IDbDataParameter[5];
                        insertParameters[0] = DbUtils.MakeGuidInParam("", Guid.NewGuid());
                        insertParameters[1] = DbUtils.MakeGuidInParam("", new Guid(roleSchemaId));
                        insertParameters[2] = DbUtils.MakeNVarCharInParam("", Server.UrlDecode(names[i]), 50);
                        insertParameters[3] = DbUtils.MakeDecimalInParam("", decimal.Parse(weights[i]));
                        insertParameters[4] = DbUtils.MakeInt32InParam("", i + 1);
                        DbUtils.RunCommand(sql, insertParameters);
                    }
                }
                return;
            }
            // Any other operation renames the scheme and updates the roles whose ids sit at the
            // same positions in roleIds.
            sql = "update APD_Objective_RoleSchema set FName = ? where FID = ?";
            IDbDataParameter[] schemaParameters = new IDbDataParameter[2];
            schemaParameters[0] = DbUtils.MakeNVarCharInParam("", roleSchemaName, 50);
            schemaParameters[1] = DbUtils.MakeGuidInParam("", new Guid(roleSchemaId));
            DbUtils.RunCommand(sql, schemaParameters);
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] != "" || weights[i] != "")
                {
                    sql = "update APD_Objective_Role set FName=?,FWeight=? where FID = ?";
                    IDbDataParameter[] updateParameters = new IDbDataParameter[3];
                    updateParameters[0] = DbUtils.MakeNVarCharInParam("", Server.UrlDecode(names[i]), 50);
                    updateParameters[1] = DbUtils.MakeDecimalInParam("", decimal.Parse(weights[i]));
                    updateParameters[2] = DbUtils.MakeGuidInParam("", new Guid(roleIds[i]));
                    DbUtils.RunCommand(sql, updateParameters);
                }
            }
        }

        /// <summary>
        /// Links each item returned for fieldId to the business type given by the busiTypeId query
        /// value, skipping items that are already linked. New links start with IsForbid 0. Any
        /// exception replies "false".
        /// </summary>
        private string AddSubiItem(string fieldId)
        {
            string result = "";
            try
            {
                DataTable dt = BusiItem.GetItemByItemId(fieldId);
                string busiTypeIdText = Request["busiTypeId"];
                Guid busiTypeId = new Guid(busiTypeIdText);
                int isForbid = 0;
                Guid itemId = Guid.Empty;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    itemId = new Guid(dt.Rows[i]["ItemID"].ToString());
                    if (!BusiItem.IsExistItemId(itemId, busiTypeId))
                    {
                        BusiItem item = new BusiItem();
                        item.ID = Guid.NewGuid();
                        item.TableName = dt.Rows[i]["TableName"].ToString();
                        item.BusiTypeID = busiTypeId;
                        item.IsForbid = isForbid;
                        item.ItemID = itemId;
                        item.Save();
                    }
                }
                result = "true";
            }
            catch
            {
                result = "false";
            }
            return result;
        }

        /// <summary>
        /// Input is "fieldId|employeeIds|busiTypeId|periodId", each part trimmed. The reply lists
        /// the names already present, for example "A,B" followed by the localized "already exists"
        /// text; an empty reply means none.
        /// </summary>
        private string CheckExistEmp(string fieldId)
        {
            string result = "";
            string[] info = fieldId.Split('|');
            fieldId = info[0].Trim();
            string employeeIds = info[1].Trim();
            string busiTypeId = info[2].Trim();
            string periodId = info[3].Trim();
            DataTable dt = new DataTable();
            dt = ActualDetail.CheckExistEmp(fieldId, employeeIds, busiTypeId, periodId);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                result = result + dt.Rows[i]["Name"] + ",";
            }
            if (result != "")
            {
                result = result.Substring(0, result.Length - 1);
                result += HRResource.GetResource("已经存在！", "009036041898");
            }
            return result;
        }

        /// <summary>
        /// The id text is passed to BusiType.getNameByIds unchanged.
        /// </summary>
        private string GetBusiTypeName(string busiTypeId)
        {
            return BusiType.getNameByIds(busiTypeId);
        }

        /// <summary>
        /// Ids are comma-separated and trimmed. Each object not yet linked to the business type
        /// gets a new link with IsForbid 0; a malformed id replies "false".
        /// </summary>
        private string AddEmpUnit(string fieldId)
        {
            string result = "";
            try
            {
                string busiTypeIdText = Request["busiTypeId"];
                string[] objectIds = fieldId.Split(',');
                Guid busiTypeId = new Guid(busiTypeIdText);
                int isForbid = 0;
                Guid objectId = Guid.Empty;
                for (int i = 0; i < objectIds.Length; i++)
                {
                    objectId = new Guid(objectIds[i].Trim());
                    if (!Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject.IsExistItemId(objectId, busiTypeId))
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject busiTypeObject = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject();
                        busiTypeObject.ID = Guid.NewGuid();
                        busiTypeObject.ObjID = objectId;
                        busiTypeObject.IsForbid = isForbid;
                        busiTypeObject.BusiTypeID = busiTypeId;
                        busiTypeObject.Save();
                    }
                }
                result = "true";
            }
            catch
            {
                result = "false";
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 取消考核结果校正
        /// </summary>
        /// <returns></returns>
        private string CancelRefSortreSult(string periodId)
        {
            // Replies "succeed", or "fail" when the id is malformed or the cancel throws.
            string result = "";
            try
            {
                Guid editor = CurrentEmployee.ID;
                AppraisalResultManage.CancelRefSortreSult(new Guid(periodId));
                result = "succeed";
            }
            catch
            {
                result = "fail";
            }
            return result;
        }
        /// <summary>
        /// 获取相影响的被评估对象
        /// </summary>
        /// <returns></returns>
        private string GetAffectPerformers(string paramsInfo)
        {
            // Input is "gatherId!examType". The reply is the comma-joined names of the performers
            // returned.
            string[] infoArr = paramsInfo.Split('!');
            Guid gatherID = new Guid(infoArr[0]);
            int examType = int.Parse(infoArr[1]);
            DataTable dt=AppraisalResultManage.GetPerformers(gatherID,examType);
            string result = "";
            foreach (DataRow dr in dt.Rows)
            {
                if ("" != result)
                {
                    result += ",";
                }
                result += dr["PerformerName"].ToString();
            }
            return result;
        }

        /// <summary>
        /// 检测是否存在汇总过的方案
        /// </summary>
        /// <returns></returns>
        private string IsExistCollectSolution(string periodId)
        {
            // Replies "true" when a collect solution exists for the period, otherwise "false".
            Guid peroidid = new Guid(periodId);
            bool isExist = CollectSolution.IsExistCollectSolution(peroidid);
            if (isExist)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }
        /// <summary>
        /// 检测是否存在考核结果校正
        /// </summary>
        /// <returns></returns>
        private string IsRefSortreSult(string gatherId)
        {
            // Replies "true" when a result correction exists for the given id, otherwise "false".
            Guid peroidid = new Guid(gatherId);
            bool isExist = AppraisalResultManage.IsExistRefSortResult(peroidid);
            if (isExist)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }
        /// <summary>
        /// 保存考核结果校正
        /// </summary>
        /// <returns></returns>
        private string SaveRefSortResul(string paramsInfo)
        {
            //判断操作员是否有对排序界面考核结果进行校正权限
            Guid competencyUseType = new Guid("b92a5e84-99d2-4bd1-850a-46bba2db1c4e");
            // The user's organization ranges for the use-type id above are passed to the save
            // together with the other inputs.
            string[] orgPermissionRanges = WebUtils.GetUserPermissionRanges(competencyUseType);
            // Input is "gatherIds!isAllChange!accompany!schemeId", with gather ids ';'-separated;
            // only the first gather id is passed on. isAllChange must be an integer, and accompany
            // is true only for "true" in any letter case.
            string[] info = paramsInfo.Split('!');
            int isAllChange = Int32.Parse(info[1]);
            bool IsAccompanyChange = info[2].ToLower() == "true" ? true : false;
            Guid schemeId = new Guid(info[3]);
            string[] gatherIDs = info[0].Split(';');
            string result = "";
            if (gatherIDs.Length > 0)
            {
                try
                {
                    Guid editor = CurrentEmployee.ID;
                    AppraisalResultManage.SaveRefSortResult(new Guid(gatherIDs[0]), schemeId, editor, isAllChange, orgPermissionRanges, IsAccompanyChange);
                    result = "succeed";
                }
                catch
                {
                    result = "fail";
                }
            }
            return result;
        }
        /// <summary>
        /// 获取流程管理信息
        /// </summary>
        private string GetProcessInfo(string paramsInfo)
        {
            // Input is "solutionId!employeeId". The reply is "definitionId!instanceId" from the
            // first row, or empty when there is no row or either id is null.
            string[] infoArr = paramsInfo.Split('!');
            Guid solutionID=new Guid(infoArr[0]);
            Guid empID=new Guid(infoArr[1]);
            DataTable dt = ObjectiveProcInsts.GetProcessInfo(solutionID,empID);
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            if ((DBNull.Value == dt.Rows[0]["FProcessDefId"]) || (DBNull.Value == dt.Rows[0]["WfProcInstId"]))
            {
                return "";
            }
            string processIds = "";
            processIds = dt.Rows[0]["FProcessDefId"].ToString() + "!" + dt.Rows[0]["WfProcInstId"].ToString();
            return processIds;
        }
        /// <summary>
        /// 判断是否进升级工作流process表
        /// </summary>
        private string IsUpgradeWorkflow()
        {
            // The reply is inverted relative to the call: "false" when the process table still
            // needs an upgrade, "true" otherwise.
            if (Process.IsNeedUpgrade(base.ConnectionInfo))
            {
                return "false";
            }
            return "true";
        }

        /// <summary>
        /// 保存表总中的具体内容
        /// </summary>
        /// <returns></returns>
        private string SaveObjectiveSummarize()
        {
            // Any failure replies "failed", and the exception is discarded.
            string retStr = "failed";
            try
            {
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.DoSave);
                transAction.Run(action);
                transAction.Dispose();
                retStr = "succeed";
            }
            catch (Exception)
            {
            }
            return retStr;
        }

        private void DoSave()
        {
            // The fields are set before the helpers run, because InsertValues, UpdateValues and
            // SaveHereInfo read them rather than taking parameters.
            _periodId = new Guid(Request["periodid"]);
            _performerId = new Guid(Request["performerId"]);
            // Only "true" in any letter case counts. A missing value makes ToLower throw, and the
            // save then replies "failed".
            _isExistRecordHereInfo = Request["isExistRecordHereInfo"].ToLower() == "true" ? true : false;
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);

            string globalChangedInfo = dom.DocumentElement.InnerText;
            string myMSplitFlag = Request["msplitFlag"];
            _splitFlag = Request["splitFlag"].ToCharArray();
            _msplitFlag = myMSplitFlag.ToCharArray();
            // The payload sections split on msplitFlag are 0 objective ids, 1 summaries and 3
            // summary ids; section 2 is not read.
            string[] changedValues = globalChangedInfo.Split(_msplitFlag);
            _objectiveIDs = changedValues[0];//目标ID 
            _summarizes = changedValues[1];//总结说明
            _summarizeIds = changedValues[3];//总结ID
            // Any summary id present selects an update pass, which also creates the "newid" rows.
            // Otherwise every row is inserted under a new appraiser record.
            if (_summarizeIds.Length > 0)
            {
                UpdateValues();
            }
            else
            {
                InsertValues();
            }
        }
        /// <summary>
        /// 插入值
        /// </summary>
        private void InsertValues()
        {
            //插入到考核工作表
            Guid summarizeId = System.Guid.NewGuid();
            // One appraiser record groups the summaries of this save. It uses a new id and stores
            // the period's gather period, the solution, the current employee and the current time.
            Guid appraiserId = CurrentEmployee.ID;
            ObjectiveAppraiser appraiser = new ObjectiveAppraiser();
            appraiser.FID = summarizeId;
            Period period = Period.GetPeriod(_periodId);
            appraiser.FGatherPeriodId = period.GatherPeriodID;
            appraiser.FSolutionId = period.Solution.Id;
            appraiser.EM_ID = appraiserId;
            appraiser.FSummarizeDate = DateTime.Now;
            appraiser.Save();
            //保存主管信息
            SaveHereInfo();

            // Ids and summaries are split in parallel; a summary list shorter than the id list
            // throws an index error.
            string[] objectiveIDArr = _objectiveIDs.Split(_splitFlag);
            string[] summarizes = _summarizes.Split(_splitFlag);
            //插入具体的目标总结
            for (int i = 0; i < objectiveIDArr.Length; i++)
            {
                Guid objectiveId = new Guid(objectiveIDArr[i]);
                string summarize = summarizes[i];
                ObjectiveSummarize sum = new ObjectiveSummarize();
                sum.FID = System.Guid.NewGuid();
                sum.FObjectiveID = objectiveId;
                sum.FSummarize = summarize;
                sum.FAppraiserId = summarizeId;
                sum.Save();
            }
        }

        /// <summary>
        /// 更新值
        /// </summary>
        private void UpdateValues()
        {
            // The supervisor snapshot is saved first. Existing summaries are then rewritten in
            // place, and new ones are collected for a second pass.
            SaveHereInfo();
            string[] summarizeDataArr = _summarizes.Split(_splitFlag);
            string[] summarizeIdArr = _summarizeIds.Split(_splitFlag);
            string tmpSummarizeData;
            Guid sumarizeId;
            string newRows = "";
            //修改已经存在的记录
            string appraiserId="";
            string[] objectiveIDArr = _objectiveIDs.Split(_splitFlag);
            for (int i = 0; i < summarizeDataArr.Length; i++)
            {
                // A "newid" entry is deferred. Its new id, text and objective id are packed with
                // splitFlag and collected comma-separated for the second pass.
                if (summarizeIdArr[i] == "newid")
                {
                    if (newRows != "")
                    {
                        newRows += ",";
                    }
                    //遇到新的行
                    newRows = newRows + Guid.NewGuid().ToString() + new string(_splitFlag) + summarizeDataArr[i] + new string(_splitFlag) + objectiveIDArr[i];
                }
                else
                {
                    tmpSummarizeData = summarizeDataArr[i];
                    sumarizeId = new Guid(summarizeIdArr[i]);
                    // The appraiser id is read from the first existing summary and reused for
                    // every new row. If every entry is "newid", it stays empty and creating the
                    // new rows throws.
                    if (appraiserId == "")
                    {
                        ObjectiveSummarize objsum = new ObjectiveSummarize(sumarizeId);
                        appraiserId = objsum.FAppraiserId.ToString();//获得评估人ID
                    }
                    ObjectiveSummarize.Save(sumarizeId, tmpSummarizeData);
                }
            }

            if ("" != newRows)
            {
                string[] dataInfos = newRows.Split(',');
                foreach (string dataInfo in dataInfos)
                {
                    string[] rowArr = dataInfo.Split(_splitFlag);
                    ObjectiveSummarize objsum = new ObjectiveSummarize();
                    objsum.FID = new Guid(rowArr[0]);
                    objsum.FObjectiveID = new Guid(rowArr[2]);
                    objsum.FSummarize = rowArr[1];
                    objsum.FAppraiserId = new Guid(appraiserId);
                    objsum.Save();
                }
            }

        }

        /// <summary>
        /// 保存表总上级评估人的信息
        /// </summary>
        /// <returns></returns>
        private void SaveHereInfo()
        {
            // Returns at once when the client reports that a supervisor record already exists.
            if (_isExistRecordHereInfo)
            {
                return;
            }
            Period period = Period.GetPeriod(_periodId);
            Guid gatherPeriodId = period.GatherPeriodID;
            Guid solutionId = period.Solution.Id;

            // Copies the performer's unit id and name, entry date, primary position, and the
            // owners of the superior position into a new record tied to the gather period and
            // solution.
            RecordHereInfoOfObjSummarize recordHereInfo = new RecordHereInfoOfObjSummarize();
            recordHereInfo.FID = System.Guid.NewGuid();
            recordHereInfo.FGatherPeriodId = gatherPeriodId;
            recordHereInfo.FSolutionId = solutionId;
            recordHereInfo.FPerformerId = _performerId;

            EmployeeWorkInfo emp = new EmployeeWorkInfo(_performerId);

            recordHereInfo.FSelfOrgUnitId = emp.OrganizationalUnit.ID;
            recordHereInfo.FSelfOrgUnitName = emp.OrgUnitName;
            recordHereInfo.FSelfEnterDate = emp.EnterDate;
            Position selfPosi = emp.PrimaryPosition;
            string empIds = "";
            string empNames = "";

            if (selfPosi != null)
            {
                recordHereInfo.FSelfPositionId = selfPosi.ID;
                recordHereInfo.FSelfPositionName = selfPosi.Name;
                Position higherUpPosi = selfPosi.HigherUp;
                if (higherUpPosi != null)
                {
                    // Superiors are joined by commas in both ids and names. An owner whose primary
                    // position is not the superior position gets the localized part-time marker
                    // after the name.
                    foreach (Employee superior in higherUpPosi.Owners)
                    {
                        if ("" != empIds)
                        {
                            empIds += ",";
                            empNames += ",";
                        }
                        Guid posiId = superior.PrimaryPosition.ID;
                        string addInfo = "";
                        if (higherUpPosi.ID != posiId)
                        {
                            addInfo = Kingdee.ERP.HRMS.Common.HRResource.GetResource("(兼职)", "009036041896");
                        }
                        empIds += superior.ID.ToString();
                        empNames = empNames + superior.Name + addInfo;
                    }
                }
            }
            else
            {
                // Without a primary position, the position fields are cleared and the superior
                // fields are saved empty.
                recordHereInfo.FSelfPositionId = Guid.Empty;
                recordHereInfo.FSelfPositionName = null;
            }
            recordHereInfo.FDirectSuperiorEM_ID = empIds;
            recordHereInfo.FDirectSuperiorName = empNames;
            recordHereInfo.Save();
        }

        /// <summary>
        /// 批量保存考核等级结果
        /// </summary>
        /// <returns></returns>
        private string SaveAPlevelBachResult()
        {
            // Input is "employeeId~periodId~levelId~reason~mode". isAudit is true only when the
            // mode is "auditing" in any letter case. Success replies "succeed"; failure replies
            // the exception message.
            string retStr = "succeed";
            try
            {
                XmlDocument dom = new XmlDocument();
                dom.Load(Request.InputStream);
                string saveString = dom.DocumentElement.InnerText;

                string[] arrPram = saveString.Split('~');

                string employeeId = arrPram[0];
                string periodId = arrPram[1];
                string aPLevelId = arrPram[2];
                string reason = arrPram[3];
                bool isAudit = arrPram[4].ToLower() == "auditing";

                Guid editorId = CurrentEmployee.ID;

                AppraiseLevelBatchResult.SaveBatchResult(employeeId, periodId, aPLevelId, reason, editorId, isAudit);
            }
            catch (Exception ex)
            {
                retStr = ex.Message;
            }
            return retStr;

        }

        /// <summary>
        /// 批量反审核考核等级结果
        /// </summary>
        /// <returns></returns>
        private string DeApproveAPlevelBachResult()
        {
            // Input is "employeeId~periodId". Failures reply "failed" without detail.
            string retStr = "succeed";
            try
            {
                XmlDocument dom = new XmlDocument();
                dom.Load(Request.InputStream);
                string deApproveString = dom.DocumentElement.InnerText;

                string[] arrPram = deApproveString.Split('~');

                string employeeId = arrPram[0];
                string periodId = arrPram[1];

                Guid deEditorId = CurrentEmployee.ID;

                AppraiseLevelBatchResult.DeApproveAPlevelBatchResult(employeeId, periodId, deEditorId);
            }
            catch
            {
                retStr = "failed";
            }
            return retStr;
        }

        /// <summary>
        /// 批量考核结果审核
        /// </summary>
        /// <returns></returns>
        private string GetAudingInfo()
        {
            // Input is "empIds~periodIds~etIds~levelIds~solutionIds", each ';'-separated and
            // parallel by position. The employees the current user may approve are kept, and the
            // reply is "ids~periods~ets~levels$deniedNames", for example "e1~p1~t1~l1$NameOfE2".
            string retStr = "";
            string retStrPeriodId = "";
            string retStrETId = "";
            string retStrAPlevelId = "";
            string retNoStrEmId = "";

            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            string auditingString = dom.DocumentElement.InnerText;

            string[] arrPram = auditingString.Split('~');

            string[] arrId = arrPram[0].Split(';');
            string[] arrPriodId = arrPram[1].Split(';');
            string[] arrETId = arrPram[2].Split(';');
            string[] arAPlevelId = arrPram[3].Split(';');
            string[] noArrId = arrPram[4].ToString().Split(';');

            Guid currentEmployeeId = CurrentEmployee.ID;
            for (int i = 0; i < arrId.Length; i++)
            {
                bool isApprover = false;
                Employee employee = null;
                Guid empId = new Guid(arrId[i]);

                // Approvers configured for the solution and employee are looked up first. When
                // there are none, the owners of the employee's superior position are checked
                // instead.
                DataTable dt=SolutionPerformer.GetSolution_Employee(new Guid(noArrId[i]), empId, 2);

                if (dt.Rows.Count == 0)
                {
                    employee = Employee.GetEmployee(empId);
                    Position higherPosition = Position.GetPosition(employee.PrimaryPosition.ID).HigherUp;
                    if (higherPosition != null)
                    {
                        EmployeeCollection approvers = higherPosition.Owners;
                        if (approvers.Count > 0)
                        {
                            foreach (Employee approver in approvers)
                            {
                                if (currentEmployeeId == approver.ID)
                                {
                                    isApprover = true;
                                    break;
                                }
                            }
                        }

                    }
                }
              
                // This loop runs after the fallback as well. With no configured rows it finds
                // nothing, so the fallback's answer stands.
                foreach (DataRow dr in dt.Rows)
                {
                    if (currentEmployeeId == (Guid)dr["EM_ID"])
                    {
                        isApprover = true;
                        break;
                    }
                 }
                 
                if (isApprover)
                {
                    if (retStr != "")
                    {
                        retStr = retStr + ";";
                        retStrPeriodId = retStrPeriodId + ";";
                        retStrETId = retStrETId + ";";
                        retStrAPlevelId = retStrAPlevelId + ";";
                    }
                    retStr = retStr + arrId[i];
                    retStrPeriodId = retStrPeriodId + arrPriodId[i];
                    retStrETId = retStrETId + arrETId[i];
                    retStrAPlevelId = retStrAPlevelId + arAPlevelId[i];
                }
                else
                {
                    if (retNoStrEmId != "")
                    {
                        retNoStrEmId = retNoStrEmId + ";";
                    }
                    // The name is looked up only when the fallback has not already loaded the
                    // employee.
                    if (employee == null) employee = Employee.GetEmployee(empId);
                    retNoStrEmId = retNoStrEmId + employee.Name;
                }
            }

            return retStr + "~" + retStrPeriodId + "~" + retStrETId + "~" + retStrAPlevelId + "$" + retNoStrEmId;
        }

        /// <summary>
        /// 批量考核结果反审核
        /// </summary>
        /// <returns></returns>
        private string GetDeAudingInfo()
        {
            // Input is "empIds~periodIds~solutionIds". It uses the same approver test as
            // GetAudingInfo, and the reply is "ids~periods~$deniedNames" with an empty middle
            // part.
            string retStr = "";
            string retStrPeriodId = "";
            string retNoStrEmId = "";

            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            string auditingString = dom.DocumentElement.InnerText;

            string[] arrPram = auditingString.Split('~');

            string[] arrId = arrPram[0].Split(';');
            string[] arrPriodId = arrPram[1].Split(';');
            string[] noArrId = arrPram[2].ToString().Split(';');

            Guid currentEmployeeId = CurrentEmployee.ID;
            for (int i = 0; i < arrId.Length; i++)
            {
                bool isApprover = false;
                Employee employee = null;
                Guid empId = new Guid(arrId[i]);
                DataTable dt = SolutionPerformer.GetSolution_Employee(new Guid(noArrId[i]), empId, 2);
                if (dt.Rows.Count == 0)
                {
                    employee = Employee.GetEmployee(empId);
                    Position higherPosition = Position.GetPosition(employee.PrimaryPosition.ID).HigherUp;
                    if (higherPosition != null)
                    {
                        EmployeeCollection approvers = higherPosition.Owners;
                        if (approvers.Count > 0)
                        {
                            foreach (Employee approver in approvers)
                            {
                                if (currentEmployeeId == approver.ID)
                                {
                                    isApprover = true;
                                    break;
                                }
                            }
                        }

                    }
                }
                else
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (currentEmployeeId == (Guid)dr["EM_ID"])
                        {
                            isApprover = true;
                            break;
                        }
                    }
                }
                if (isApprover)
                {
                    if (retStr != "")
                    {
                        retStr = retStr + ";";
                        retStrPeriodId = retStrPeriodId + ";";
                    }
                    retStr = retStr + arrId[i];
                    retStrPeriodId = retStrPeriodId + arrPriodId[i];
                }
                else
                {
                    if (retNoStrEmId != "")
                    {
                        retNoStrEmId = retNoStrEmId + ";";
                    }
                    if (employee == null) employee = Employee.GetEmployee(empId);
                    retNoStrEmId = retNoStrEmId + employee.Name;
                }
            }

            return retStr + "~" + retStrPeriodId + "~$" + retNoStrEmId;
        }

        /// <summary>
        /// 获取被评估对象在该分类下的目标数量
        /// </summary>
        private string GetObjectiveNo(Guid periodId, Guid performerId, Guid categoryId)
        {
            // Replies with the objective count for the period, performer and category as a decimal
            // number string.
            int objectiveCount = Objective.GetObjectiveCount(periodId, performerId, categoryId);
            return objectiveCount.ToString();
        }

        /// <summary>
        /// Session entry that holds the set of key names stored through AddSessionValue.
        /// </summary>
        private const string ClientSessionKeysName = "ClientGetData.ClientSessionKeys";

        /// <summary>
        /// Lets client script store a string in session under a name it chooses, but never
        /// overwrites an existing entry unless that entry was itself stored here. A key already set
        /// elsewhere is left unchanged, while a key stored earlier through this method can be
        /// replaced.
        /// </summary>
        private void AddSessionValue(string tagName, string tagValues)
        {
            HashSet<string> clientKeys = Session[ClientSessionKeysName] as HashSet<string>;
            if (clientKeys == null)
            {
                clientKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                Session[ClientSessionKeysName] = clientKeys;
            }
            // The tracking set ignores letter case when it checks whether a name was stored here
            // before.
            if (Session[tagName] != null && !clientKeys.Contains(tagName))
            {
                return;
            }
            clientKeys.Add(tagName);
            Session[tagName] = tagValues;
        }
        /// <summary>
        /// 保存绩效周期设置页面数据
        /// </summary>
        /// <returns></returns>
        private string SaveSurveyType()
        {
            // Any failure replies "failed", and the exception is discarded.
            string retStr = "failed";
            try
            {
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.UpdateSurveyType);
                transAction.Run(action);
                transAction.Dispose();
                retStr = "succeed";
            }
            catch (Exception)
            {
            }
            return retStr;
        }
        private void UpdateSurveyType()
        {
            // The period id is a constant in code, not taken from the request, and every updated
            // survey type is stamped with it.
            Guid periodid = new Guid("D76EBBFF-6411-4ED4-8196-122B425E7D91");
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            string globalChangedInfo = dom.DocumentElement.InnerText;
            char[] splitFlag = Request["splitFlag"].ToCharArray();
            char[] msplitFlag = Request["msplitFlag"].ToCharArray();
            // Four msplitFlag sections hold the ids and the descriptions in three languages. Each
            // is split on splitFlag and read in parallel, and every id must parse as an integer.
            string[] changedValues = globalChangedInfo.Split(msplitFlag);
            string strId = changedValues[0];
            string strDescription = changedValues[1];
            string strDescription_Cht = changedValues[2];
            string strDescription_EN = changedValues[3];
            string[] ids = strId.Split(splitFlag);
            string[] descriptions = strDescription.Split(splitFlag);
            string[] descriptions_Cht = strDescription_Cht.Split(splitFlag);
            string[] descriptions_En = strDescription_EN.Split(splitFlag);
            for (int i = 0; i < ids.Length; i++)
            {
                SurveyType surveyType = new SurveyType();
                surveyType.FPeriodID = periodid;
                surveyType.FID = Convert.ToInt32(ids[i]);
                surveyType.FDescription = descriptions[i];
                surveyType.FDescription_Cht = descriptions_Cht[i];
                surveyType.FDescription_EN = descriptions_En[i];
                surveyType.UpdateCurrentSurveyType();
            }
        }

        #region 另存为考核流程节点配置
        /// <summary>
        /// 另存为绩效考核流程节点配置
        /// </summary>
        /// <returns></returns>
        private string SaveAsConfigureScheme()
        {
            // Any failure replies "failed", and the exception is discarded.
            string retStr = "failed";
            try
            {
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.SaveAsConfigureSchemeData);
                transAction.Run(action);
                transAction.Dispose();
                retStr = "succeed";
            }
            catch (Exception)
            {
            }
            return retStr;

        }

        /// <summary>
        /// 另存为绩效考核流程节点配置
        /// </summary>
        /// <returns></returns>
        private void SaveAsConfigureSchemeData()
        {
            // The body root must hold SchemeItem, SchemeInfo, SummaryStruct and ConfirmStruct. A
            // missing element makes SelectSingleNode return null, and the save fails.
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);

            #region 依次获取方案项目信息、方案信息、绩效评价小结构造信息、绩效确认小结构造信息
            string schemeItems = dom.SelectSingleNode("root/SchemeItem").InnerXml;
            string schemeInfo = dom.SelectSingleNode("root/SchemeInfo").InnerXml;
            string periodSummarys = dom.SelectSingleNode("root/SummaryStruct").InnerXml;
            string periodConfirms = dom.SelectSingleNode("root/ConfirmStruct").InnerXml;
            #endregion

            #region 获取方案信息
            // SchemeInfo is "newId|code|name|remark|version".
            string[] shemeInfo = schemeInfo.Split('|');
            Guid newSchemeID = new Guid(shemeInfo[0]);
            SaveSchemeInfo(newSchemeID, shemeInfo[1], shemeInfo[2], shemeInfo[3], shemeInfo[4]);
            #endregion

            #region 获取绩效评价小结和确认小结构造信息
            // The scheme being copied is named by the oldschemeid query value.
            Guid oldShemeid = new Guid(Request.QueryString["oldschemeid"].ToString());
            SavePeriodSummary(newSchemeID, oldShemeid, periodSummarys);
            SavePeriodConfirm(newSchemeID, oldShemeid, periodConfirms);
            #endregion

            #region 获取方案项目信息
            string xmlItemTypeID = "";
            // The literal "null" in SchemeItem means there are no grid edits. Otherwise the item
            // type ids that appear in the grid are collected.
            if (schemeItems != "null")
            {
                xmlItemTypeID = GetItemXmlTypeID(dom);
            }
            #endregion

            #region 构造方案项目数据
            DataTable itemTypeInfoDt = GetConfigureItemType(oldShemeid);
            // Each item type of the old scheme is copied under a new id into the new scheme.
            foreach (DataRow drItemType in itemTypeInfoDt.Rows)
            {
                //获取方案项目信息
                Guid addNewItemTypeID = System.Guid.NewGuid();
                Guid oldItemTypeID = new Guid(drItemType["FID"].ToString());
                //添加方案项目信息
                SaveConfigureItemType(newSchemeID, addNewItemTypeID, drItemType);
                // With no grid edits, all items of the type are copied from the old scheme.
                if (schemeItems == "null")
                {
                    #region 直接从老的方案项目信息获取数据 添加 老方案和新方案中相同的方案项目且数据用老方案
                    InsertItemByTypeID(addNewItemTypeID, oldItemTypeID);
                    #endregion
                }
                else
                {
                    XmlNodeList rows = dom.SelectNodes("root/SchemeItem/root/row");
                    if (rows != null)
                    {
                        #region 用新方案的数据添加数据
                        // Types with no edited row are copied whole. The test is a substring
                        // search in the comma-joined id list.
                        if (xmlItemTypeID.IndexOf(oldItemTypeID.ToString()) == -1)
                        {
                            //直接从老的方案项目信息获取数据 添加 老方案和新方案中相同的方案项目且数据用老方案
                            InsertItemByTypeID(addNewItemTypeID, oldItemTypeID);
                        }
                        else
                        {
                            #region 添加方案项目中的具体项目信息
                            //获取方案项目中的具体项目信息
                            DataTable itemInfoTypeDt = GetConfigureItem(oldItemTypeID);
                            //循环取得每一行项目明细信息数据
                            foreach (DataRow drItem in itemInfoTypeDt.Rows)
                            {
                                // Within an edited type, an item matched by the id in column 0
                                // takes sequence, display, defined name and remark from the grid;
                                // unmatched items copy the old values.
                                bool isSameItem = false;
                                //循环取得每一行中的每个列的数据
                                foreach (XmlNode row in rows)
                                {
                                    XmlNodeList cols = row.ChildNodes;
                                    string itemId = drItem["FID"].ToString();
                                    if (itemId == cols[0].InnerXml)
                                    {
                                        isSameItem = true;
                                        InsertItem(drItem, cols, addNewItemTypeID);
                                        break;
                                    }
                                }
                                if (!isSameItem)
                                {
                                    InsertItem(drItem, addNewItemTypeID);
                                }
                            }
                            #endregion
                        }
                        #endregion

                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 方案信息
        /// </summary>
        /// <returns></returns>
        private void SaveSchemeInfo(Guid shemeID, string sCode, string sName, string sRemark, string versionNumber)
        {
            // A scheme saved here is never the default and always has the Synergy setting type.
            APConfigureItemScheme itemScheme = new APConfigureItemScheme();
            itemScheme.ID = shemeID;
            itemScheme.Code = sCode;
            itemScheme.Name = sName;
            itemScheme.Remark = sRemark;
            itemScheme.Default = 0;
            itemScheme.VersionNumber = versionNumber;
            itemScheme.SettingType = (int)SettingTypes.Synergy;
            itemScheme.Save();
        }

        /// <summary>
        ///指标摘要：绩效评价小结的构造
        /// </summary>
        /// <param name="newSchemeid"></param>
        private void SavePeriodSummary(Guid newSchemeid, Guid oldShemeid, string periodSummaryStruct)
        {
            // An empty structure copies the old scheme's summary structure into the new scheme.
            if (periodSummaryStruct.Length == 0)
            {
                APConfigurePeriodSummary periodSummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(oldShemeid, (int)ConfigInfoType.ObjSummary);
                periodSummaryStruct = periodSummary.PeriodSummaryStruct;
            }
            APConfigurePeriodSummary newPeriodSummary = new APConfigurePeriodSummary();
            newPeriodSummary.ID = System.Guid.NewGuid();
            newPeriodSummary.SchemeID = newSchemeid;
            newPeriodSummary.PeriodSummaryStruct = periodSummaryStruct;
            newPeriodSummary.Type = ConfigInfoType.ObjSummary;
            newPeriodSummary.Save();
        }

        /// <summary>
        /// 绩效确认小结的构造
        /// </summary>
        /// <param name="newSchemeid"></param>
        private void SavePeriodConfirm(Guid newSchemeid, Guid oldShemeid, string periodConfirmStruct)
        {
            // Same rule as SavePeriodSummary, applied to the confirm structure.
            if (periodConfirmStruct.Length == 0)
            {
                APConfigurePeriodSummary periodSummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(oldShemeid, (int)ConfigInfoType.ObjConfirm);
                periodConfirmStruct = periodSummary.PeriodSummaryStruct;
            }
            APConfigurePeriodSummary newPeriodSummary = new APConfigurePeriodSummary();
            newPeriodSummary.ID = System.Guid.NewGuid();
            newPeriodSummary.SchemeID = newSchemeid;
            newPeriodSummary.PeriodSummaryStruct = periodConfirmStruct;
            newPeriodSummary.Type = ConfigInfoType.ObjConfirm;
            newPeriodSummary.Save();

        }

        /// <summary>
        /// 获取老的的方案项目数据
        /// </summary>
        private DataTable GetConfigureItemType(Guid oldSchemeid)
        {
            // Returns the item type rows of the given scheme.
            APConfigureItemType tempItemType = new APConfigureItemType();
            return tempItemType.GetItemTypeInfoBySchemeID(oldSchemeid);
        }

        /// <summary>
        /// 方案项目数据
        /// </summary>
        private void SaveConfigureItemType(Guid newSchemeID, Guid newItemTypeID, DataRow drItemType)
        {
            // FCode must parse as an integer; the three name columns are copied as text.
            APConfigureItemType itemType = new APConfigureItemType();
            itemType.ID = newItemTypeID;
            itemType.SchemeID = newSchemeID;
            itemType.Code = int.Parse(drItemType["FCode"].ToString());
            itemType.Name = drItemType["FName"].ToString();
            itemType.Name_CHT = drItemType["FName_CHT"].ToString();
            itemType.Name_EN = drItemType["FName_EN"].ToString();
            itemType.Save();
        }

        /// <summary>
        /// 获取项目数据ID
        /// </summary>
        /// <returns></returns>
        private string GetItemXmlTypeID(XmlDocument dom)
        {
            // Joins column 1 of every grid row with commas, so rows a and b give "a,b".
            string xmlItemTypeID = "";
            XmlNodeList rows = dom.SelectNodes("root/SchemeItem/root/row");
            if (rows != null)
            {
                XmlNodeList cols;
                foreach (XmlNode row in rows)
                {
                    cols = row.ChildNodes;
                    xmlItemTypeID = xmlItemTypeID + cols[1].InnerXml + ",";
                }
                xmlItemTypeID = xmlItemTypeID.Substring(0, xmlItemTypeID.Length - 1);
            }
            return xmlItemTypeID;
        }

        /// <summary>
        /// 直接从老的方案项目信息获取数据 添加 老方案和新方案中相同的方案项目且数据用老方案
        /// </summary>
        private void InsertItemByTypeID(Guid newItemTypeID, Guid oldItemTypeID)
        {
            // Copies every item of the old type under the new type id.
            APConfigureItemObjective objectItem = new APConfigureItemObjective();
            objectItem.InsertItemByTypeId(newItemTypeID, oldItemTypeID);
        }

        /// <summary>
        /// 获取老的 项目数据
        /// </summary>
        private DataTable GetConfigureItem(Guid oldItemTypeID)
        {
            // Returns the item rows of the given type.
            APConfigureItemObjective itemObject = new APConfigureItemObjective();
            return itemObject.GetItemInfoDataByTypeId(oldItemTypeID);
        }


        /// <summary>
        /// 添加方案项目中的具体项目信息
        /// </summary>
        private void InsertItem(DataRow drItem, XmlNodeList cols, Guid newItemTypeID)
        {
            // Grid columns used: 4 sequence, 6 display flag, 7 defined name, 8 remark. All other
            // values come from the old item.
            APConfigureItemObjective itemObj = new APConfigureItemObjective();
            itemObj.Id = System.Guid.NewGuid();
            itemObj.ItemTypeId = newItemTypeID;

            itemObj.RefTableName = drItem["FRefTableName"].ToString();
            itemObj.RefFieldName = drItem["FRefFieldName"].ToString();
            itemObj.Sequence = int.Parse(cols[4].InnerXml);
            itemObj.Name = drItem["FName"].ToString();
            itemObj.Name_Cht = drItem["FName_CHT"].ToString();
            itemObj.Name_En = drItem["FName_EN"].ToString();
            itemObj.IsDisplay = int.Parse(cols[6].InnerXml);
            itemObj.DefinedName = cols[7].InnerXml;
            itemObj.Remark = cols[8].InnerXml;
            itemObj.ElementWidth = int.Parse(drItem["FElementWidth"].ToString());
            itemObj.IsEditable = int.Parse(drItem["FIsEditable"].ToString());
            itemObj.SaveItem();
        }

        /// <summary>
        /// 添加方案项目中的具体项目信息
        /// </summary>
        private void InsertItem(DataRow drItem, Guid newItemTypeID)
        {
            // Copies every value from the old item, giving it a new id under the new type.
            APConfigureItemObjective itemObj = new APConfigureItemObjective();
            itemObj.Id = System.Guid.NewGuid();
            itemObj.ItemTypeId = newItemTypeID;

            itemObj.RefTableName = drItem["FRefTableName"].ToString();
            itemObj.RefFieldName = drItem["FRefFieldName"].ToString();
            itemObj.Sequence = int.Parse(drItem["FSequence"].ToString());
            itemObj.Name = drItem["FName"].ToString();
            itemObj.Name_Cht = drItem["FName_CHT"].ToString();
            itemObj.Name_En = drItem["FName_EN"].ToString();
            itemObj.IsDisplay = int.Parse(drItem["FIsDisplay"].ToString());
            itemObj.DefinedName = drItem["FDefinedName"].ToString();
            itemObj.Remark = drItem["FRemark"].ToString();
            itemObj.ElementWidth = int.Parse(drItem["FElementWidth"].ToString());
            itemObj.IsEditable = int.Parse(drItem["FIsEditable"].ToString());
            itemObj.SaveItem();
        }

        /// <summary>
        /// 保存绩效节点配置
        /// </summary>
        /// <returns></returns>
        private string UpdateConfigureScheme()
        {
            // Any failure replies "failed", and the exception is discarded.
            string retStr = "failed";
            try
            {
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.UpdateConfigureSchemeData);
                transAction.Run(action);
                transAction.Dispose();
                retStr = "succeed";
            }
            catch (Exception)
            {
            }
            return retStr;
        }

        /// <summary>
        /// 保存绩效节点配置
        /// </summary>
        /// <returns></returns>
        private void UpdateConfigureSchemeData()
        {
            // Updates the scheme named by the schemeid query value. The summary and confirm
            // structures are written when non-empty, then every grid row when SchemeItem is not
            // "null".
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            string schemeItem = dom.SelectSingleNode("root/SchemeItem").InnerXml;
            Guid schemeID = new Guid(Request.QueryString["schemeid"].ToString());
            string periodSummary = dom.SelectSingleNode("root/SummaryStruct").InnerXml;
            UpdatePeriodSummary(schemeID, periodSummary);
            string periodConfirm = dom.SelectSingleNode("root/ConfirmStruct").InnerXml;
            UpdatePeriodConfirm(schemeID, periodConfirm);
            if (schemeItem != "null")
            {
                XmlNodeList rows = dom.SelectNodes("root/SchemeItem/root/row");
                if (rows != null)
                {
                    XmlNodeList cols;
                    foreach (XmlNode row in rows)
                    {
                        cols = row.ChildNodes;
                        UpdateItem(cols);
                    }
                }
            }
        }

        /// <summary>
        /// 修改项目中的具体项目信息
        /// </summary>
        private void UpdateItem(XmlNodeList cols)
        {
            // Loads the item by the id in column 0 and changes only its sequence, display flag,
            // defined name and remark.
            Guid id = new Guid(cols[0].InnerXml);
            APConfigureItemObjective itemObj = new APConfigureItemObjective(id);
            itemObj.Sequence = int.Parse(cols[4].InnerXml);
            itemObj.IsDisplay = int.Parse(cols[6].InnerXml);
            itemObj.DefinedName = cols[7].InnerXml;
            itemObj.Remark = cols[8].InnerXml;
            itemObj.SaveItem();
        }

        /// <summary>
        /// 更新绩效指评价小节构造信息
        /// </summary>
        /// <param name="schemeID"></param>
        /// <param name="periodSummary"></param>
        private void UpdatePeriodSummary(Guid schemeID, string periodSummary)
        {
            // An empty structure leaves the stored summary unchanged.
            if (periodSummary.Length != 0)
            {
                APConfigurePeriodSummary configurePeriod = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, (int)ConfigInfoType.ObjSummary);
                configurePeriod.PeriodSummaryStruct = periodSummary;
                configurePeriod.Save();
            }
        }

        /// <summary>
        /// 更新绩效确认小节构造信息
        /// </summary>
        /// <param name="schemeID"></param>
        /// <param name="periodConfirm"></param>
        private void UpdatePeriodConfirm(Guid schemeID, string periodConfirm)
        {
            // An empty structure leaves the stored confirm structure unchanged.
            if (periodConfirm.Length != 0)
            {
                APConfigurePeriodSummary configurePeriod = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, (int)ConfigInfoType.ObjConfirm);
                configurePeriod.PeriodSummaryStruct = periodConfirm;
                configurePeriod.Save();
            }
        }
        #endregion

        #region 创建下级KPI目标
        /// <summary>
        /// 保存子KPI
        /// </summary>
        /// <returns></returns>
        private string CreateChildKpi()
        {
            // The XML holds root/content as "ids^codes^categories^names^standards^rowNumbers",
            // each '~'-separated with a trailing '~'. It also holds root/userfield with one
            // '~'-separated key~value list per row, rows split by '^'.
            string retStr = "";
            string tempSavedSuccessfullyRowIds = "";
            string tempSavedFaildRowIds = "";
            StringBuilder tempSbKPIRowInfo = new StringBuilder();
            int iSuccessful = 0;
            int iFaild = 0;
            Guid parentID = new Guid(Request["parentID"].ToString());
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            string kpiInfo = dom.SelectSingleNode("root/content").InnerText;
            string[] kpiInfos = kpiInfo.Split('^');
            string ids = kpiInfos[0];
            string codes = kpiInfos[1];
            string categorys = kpiInfos[2];
            string targetNames = kpiInfos[3];
            string standard = kpiInfos[4];
            string rowIds = kpiInfos[5];
            string checkUserField = dom.SelectSingleNode("root/userfield").InnerText;
            string[] checkUserFieldInfos = checkUserField.Split('^');
            string value = string.Empty;
            string[] idsArr = ids.Split('~');
            string[] codesArr = codes.Split('~');
            string[] categorysArr = categorys.Split('~');
            string[] targetNamesArr = targetNames.Split('~');
            string[] standardArr = standard.Split('~');
            string[] rowIdsArr = rowIds.Split('~');
            try
            {
                // The trailing '~' leaves an empty last element, so Length - 1 rows are processed:
                // "a~b~" gives two rows.
                for (int i = 0; i < idsArr.Length - 1; i++)
                {
                    KPI childKpi = new KPI();
                    childKpi.Code = codesArr[i];
                    childKpi.Content = targetNamesArr[i];
                    childKpi.Standard = standardArr[i];
                    childKpi.CategoryID = new Guid(categorysArr[i]);
                    string[] tempUserfields = checkUserFieldInfos[i].Split('~');
                    Hashtable ht = new Hashtable();
                    int index = 0;
                    string key = string.Empty; string val = string.Empty;
                    bool isKeyExist = false, isValExist = false;
                    // Entries alternate key and value, and an empty key ends the parsing. Example:
                    // "F1~x~F2~y~" gives F1=x and F2=y; a key with no value is dropped.
                    foreach (string part in tempUserfields)
                    {
                        if (index % 2 == 0)
                        {
                            key = part;
                            if (string.IsNullOrEmpty(key))
                            {
                                break;
                            }
                            else
                            {
                                isKeyExist = true;
                            }
                        }
                        else
                        {
                            val = part;
                            isValExist = true;
                        }
                        if (isKeyExist)
                        {
                            if (isValExist)
                            {
                                ht.Add(key, val);
                                isKeyExist = false;
                                isValExist = false;
                            }
                        }
                        index++;
                    }
                    // An empty id means a new KPI. Its code must not already exist, and it is
                    // stored as a level 2 child of parentID together with its user fields.
                    if (idsArr[i] == "")
                    {
                        if (KPI.IsExistKPI(codesArr[i]))
                        {
                            tempSbKPIRowInfo.Append(string.Format(HRResource.GetResource("第{0}行无法保存成功，目标编码“{1}”已经存在！", "009036041894"), rowIdsArr[i], codesArr[i]) + "\n");
                            iFaild++;
                        }
                        else
                        {
                            value = CheckUserFieldLength(ht, rowIdsArr[i]);
                            if (string.IsNullOrEmpty(value))
                            {
                                childKpi.ParentID = parentID;
                                childKpi.Level = 2;
                                tempSavedSuccessfullyRowIds = tempSavedSuccessfullyRowIds + childKpi.Store(ht).ToString() + ",";
                                // This list collects the row numbers of rows that saved, paired by
                                // position with the saved ids.
                                tempSavedFaildRowIds = tempSavedFaildRowIds + rowIdsArr[i] + ",";
                                tempSbKPIRowInfo.Append(string.Format(HRResource.GetResource("第{0}行保存成功！", "009036041893"), rowIdsArr[i]) + "\n");
                                iSuccessful++;
                            }
                            else
                            {
                                tempSbKPIRowInfo.Append(value + "\n");
                                iFaild++;
                            }
                        }
                    }
                    else
                    {
                        // An existing KPI is checked with both its id and its code, then stored
                        // without user fields or the length check.
                        if (KPI.IsExistKPI(idsArr[i], codesArr[i]))
                        {
                            tempSbKPIRowInfo.Append(string.Format(HRResource.GetResource("第{0}行无法保存成功，目标编码“{1}”已经存在！", "009036041894"), rowIdsArr[i], codesArr[i]) + "\n");
                            iFaild++;
                        }
                        else
                        {
                            childKpi.ID = new Guid(idsArr[i]);
                            tempSavedSuccessfullyRowIds = tempSavedSuccessfullyRowIds + childKpi.Store().ToString() + ",";
                            tempSavedFaildRowIds = tempSavedFaildRowIds + rowIdsArr[i] + ",";
                            tempSbKPIRowInfo.Append(string.Format(HRResource.GetResource("第{0}行保存成功！", "009036041893"), rowIdsArr[i]) + "\n");
                            iSuccessful++;
                        }
                    }
                }
                // The summary message is one of three: all failed, all saved, or counts of each.
                if (iSuccessful == 0)
                {
                    retStr = HRResource.GetResource("所有的子指标保存失败！", "009036041892");
                }
                else if (iSuccessful == (idsArr.Length - 1))
                {
                    retStr = HRResource.GetResource("所有的子指标保存成功！", "009036041891");
                }
                else
                {
                    retStr = string.Format(HRResource.GetResource("{0}条子指标保存成功，{1}条子指标保存失败！", "009036041890"), iSuccessful, iFaild);
                }
                // The reply is "savedIds^savedRowNumbers^summary^perRowLines". Any exception
                // replaces it with "failed".
                retStr = tempSavedSuccessfullyRowIds + "^"
                  + tempSavedFaildRowIds + "^"
                  + retStr + "^" + tempSbKPIRowInfo.ToString();
            }
            catch (Exception)
            {
                retStr = "failed";
            }
            return retStr;
        }

        /// <summary>
        /// 检查自定义字段长度
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private string CheckUserFieldLength(Hashtable ht, string row)
        {
            string result = string.Empty;
            // Every KPI user field definition is checked against the row's values, and the
            // localized error for the first value longer than DataLength is returned. A field
            // missing from ht makes ToString throw, which the callers turn into "failed".
            DataTable dt = KPI.GetKPIUserFieldDataTable();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (ht[dt.Rows[i]["sys_field_name_"].ToString()].ToString().Length > Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()))
                {
                    result = string.Format(HRResource.GetResource("第{0}行无法保存成功，自定义字段[{1}]的长度不能大于[{2}]！", "009036053949"), row, dt.Rows[i]["Name"].ToString(), dt.Rows[i]["DataLength"].ToString());
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// 保存修改子KPI
        /// </summary>
        /// <returns></returns>
        private string ModifyChildKpi()
        {
            // Takes the same input as CreateChildKpi, but every row is an existing KPI, updated
            // with its user fields after the code and length checks. The reply is
            // "summary^perRowLines".
            string retStr = "";
            StringBuilder tempSbKPIRowInfo = new StringBuilder();
            int iSuccessful = 0;
            int iFaild = 0;

            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            string kpiInfo = dom.SelectSingleNode("root/content").InnerText;
            string[] kpiInfos = kpiInfo.Split('^');
            string ids = kpiInfos[0];
            string codes = kpiInfos[1];
            string categorys = kpiInfos[2];
            string targetNames = kpiInfos[3];
            string standard = kpiInfos[4];
            string rowIds = kpiInfos[5];
            string checkUserField = dom.SelectSingleNode("root/userfield").InnerText;
            string[] checkUserFieldInfos = checkUserField.Split('^');
            string value = string.Empty;
            string[] idsArr = ids.Split('~');
            string[] codesArr = codes.Split('~');
            string[] categorysArr = categorys.Split('~');
            string[] targetNamesArr = targetNames.Split('~');
            string[] standardArr = standard.Split('~');
            string[] rowIdsArr = rowIds.Split('~');
            try
            {
                for (int i = 0; i < idsArr.Length - 1; i++)
                {
                    string[] temp = checkUserFieldInfos[i].Split('~');
                    Hashtable ht = new Hashtable();
                    int index = 0;
                    string key = string.Empty; string val = string.Empty;
                    bool isKeyExist = false, isValExist = false;
                    foreach (string part in temp)
                    {
                        if (index % 2 == 0)
                        {
                            key = part;
                            if (string.IsNullOrEmpty(key))
                            {
                                break;
                            }
                            else
                            {
                                isKeyExist = true;
                            }
                        }
                        else
                        {
                            val = part;
                            isValExist = true;
                        }
                        if (isKeyExist)
                        {
                            if (isValExist)
                            {
                                ht.Add(key, val);
                                isKeyExist = false;
                                isValExist = false;
                            }
                        }
                        index++;
                    }
                    // A conflicting code counts the row as failed and moves on to the next row.
                    if (KPI.IsExistKPI(idsArr[i], codesArr[i]))
                    {
                        tempSbKPIRowInfo.Append(string.Format(HRResource.GetResource("第{0}行无法保存成功，目标编码“{1}”已经存在！", "009036041894"), rowIdsArr[i], codesArr[i]) + "\n");
                        iFaild++;
                    }
                    else
                    {
                        value = CheckUserFieldLength(ht, rowIdsArr[i]);
                        if (string.IsNullOrEmpty(value))
                        {
                            KPI childKpi = new KPI();
                            childKpi.ID = new Guid(idsArr[i]);
                            childKpi.Code = codesArr[i];
                            childKpi.Content = targetNamesArr[i];
                            childKpi.Standard = standardArr[i];
                            childKpi.CategoryID = new Guid(categorysArr[i]);
                            childKpi.Store(ht);
                            tempSbKPIRowInfo.Append(string.Format(HRResource.GetResource("第{0}行保存成功！", "009036041893"), rowIdsArr[i]) + "\n");
                            iSuccessful++;
                        }
                        else
                        {
                            tempSbKPIRowInfo.Append(value + "\n");
                            iFaild++;
                        }
                    }
                }
                if (iSuccessful == 0)
                {
                    retStr = HRResource.GetResource("所有的子指标保存失败！", "009036041892");
                }
                else if (iSuccessful == (idsArr.Length - 1))
                {
                    retStr = HRResource.GetResource("所有的子指标保存成功！", "009036041891");
                }
                else
                {
                    retStr = string.Format(HRResource.GetResource("{0}条子指标保存成功，{1}条子指标保存失败！", "009036041890"), iSuccessful, iFaild);
                }
                retStr = retStr + "^" + tempSbKPIRowInfo;
            }
            catch (Exception)
            {
                retStr = "failed";
            }
            return retStr;
        }
        #endregion
        #region 保存考核分析
       /// <summary>
       /// 保存考核分析 
       /// </summary>
       /// <returns></returns>
        private string SaveAppraisalEvaluate()
        {
            // Any failure replies "failed", and the exception is discarded.
            string retStr = "failed";

            try
            {
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.SaveSummaryInfo);

                transAction.Run(action);
                transAction.Dispose();
                retStr = "succeed";
            }
            catch (Exception)
            {
            }
            return retStr;
        }
        /// <summary>
        /// 回调函数 
        /// </summary>
        private void SaveSummaryInfo()
        {
            // periodId and performerId are read from the query string. An empty or missing value
            // leaves the field as it was, which is Guid.Empty for a new page.
            if ((Request["periodId"] != null) && (Request.QueryString["periodId"].Length != 0))
            {
                _periodId = new Guid(Request.QueryString["periodId"]);
            }
            if ((Request["performerId"] != null) && (Request.QueryString["performerId"].Length != 0))
            {
                _performerId = new Guid(Request.QueryString["performerId"]);
            }

            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);


            // The body root holds Object, OriginData, ViewConfirm and AppraiseLevel, and each
            // section is saved only when it has content. A missing element makes SelectSingleNode
            // return null, and the save fails.
            string objectSummary = dom.SelectSingleNode("root/Object").InnerXml;
            if (objectSummary != "null")
            {
                SaveObjectSummary(objectSummary);
            }

            string originData = dom.SelectSingleNode("root/OriginData").InnerXml; 
            if (originData.Length > 0)
            {
                SavePeriodSummaryData(originData, _periodId,_performerId, ConfigInfoType.ObjSummary);
            }

            string ViewConfirm = dom.SelectSingleNode("root/ViewConfirm").InnerXml; 
            if (ViewConfirm.Length > 0)
            {
                SavePeriodSummaryData(ViewConfirm, _periodId, _performerId, ConfigInfoType.ObjConfirm);
            }

            // "|||" is the AppraiseLevel value whose four parts are all empty, and it is skipped.
            string AppraiseLevel = dom.SelectSingleNode("root/AppraiseLevel").InnerXml; ;
            if (AppraiseLevel != "|||")
            {
                SaveAppraiseLevel(AppraiseLevel, _periodId, _performerId);
            }

        
        }

        /// <summary>
        /// 保存目标小结
        /// </summary>
        /// <param name="objectSummaryChangeXML"></param>
        private void SaveObjectSummary(string objectSummaryChangeXML)
        {

            // Apostrophes are doubled before the XML is parsed, so values reach
            // Objective.SaveObjectSummary already doubled.
            objectSummaryChangeXML = objectSummaryChangeXML.Replace("'", "''");
            XmlDocument dom = new XmlDocument();
            dom.LoadXml(objectSummaryChangeXML);

            XmlNodeList rows = dom.SelectNodes("root/row");
            XmlNodeList cols = dom.SelectNodes("root/col");

            // The first col element lists the column names in row order. Three grid names are
            // mapped to their F-prefixed storage names, and the others pass unchanged.
            XmlNodeList colNameNodes = cols[0].ChildNodes;

            foreach (XmlNode colName in colNameNodes)
            {

                if (colName.InnerXml.Equals("ProcessSummary", StringComparison.OrdinalIgnoreCase))
                {
                    colName.InnerXml = "FProcessSummary";
                }
                else if (colName.InnerXml.Equals("ProcessAppraise", StringComparison.OrdinalIgnoreCase))
                {
                    colName.InnerXml = "FProcessAppraise";
                }
                else if (colName.InnerXml.Equals("ProcessGrade", StringComparison.OrdinalIgnoreCase))
                {
                    colName.InnerXml = "FProcessGrade";
                }
            }


            if (rows != null)
            {
                XmlNodeList colNames;
                foreach (XmlNode row in rows)
                {
                    colNames = row.ChildNodes;
                    // Each row's children are saved against the shared column-name list, matched
                    // by position.
                    Objective.SaveObjectSummary(colNames, colNameNodes);
                }
            }
            //保存主管信息
            _isExistRecordHereInfo = Request["isExistRecordHereInfo"].ToLower() == "true" ? true : false;
            // The supervisor snapshot is written after the rows, with the flag taken from the
            // request; a missing flag throws.
            SaveHereInfo();
        }



        /// <summary>
        /// 保存绩效小结
        /// </summary>
        /// <param name="newPeriodSummaryDataXML"></param>
        /// <param name="periodID"></param>
        /// <param name="performerID"></param>
        private void SavePeriodSummaryData(string newPeriodSummaryDataXML,Guid periodID,Guid performerID,ConfigInfoType type)
        {
            // Keeps one summary per performer, period and type. An existing summary gets the new
            // XML; otherwise one is inserted. A supervisor snapshot is then attached when the
            // summary has none.
            PeriodSummary oldPs = PeriodSummary.GetPeriodSummary(performerID,periodID,(int)type);
            Guid periodSummaryID = Guid.Empty;
            if (oldPs != null)
            {
                periodSummaryID = oldPs.ID;
                UpdatePeriodSummaryValues(periodSummaryID, newPeriodSummaryDataXML);
            }
            else
            {
                periodSummaryID = InsertPeriodSummaryValues(newPeriodSummaryDataXML, periodID, performerID, type);
            }
            SavePeriodSummaryHereInfo(periodSummaryID,performerID);
        }


        private Guid InsertPeriodSummaryValues(string newPeriodSummaryDataXML, Guid periodID, Guid performerID, ConfigInfoType type)
        {
            //插入到考核工作表
            Guid periodSummaryID = System.Guid.NewGuid();
            // Creates the summary with a new id and returns that id so the supervisor snapshot can
            // refer to it.
            PeriodSummary periodSummary = new PeriodSummary();
            periodSummary.ID = periodSummaryID;
            periodSummary.PerformerID = performerID;
            periodSummary.PeriodID = periodID;
            periodSummary.Summary = newPeriodSummaryDataXML;
            periodSummary.Type = type;
            periodSummary.Save();
            return periodSummaryID;
        }
        private void UpdatePeriodSummaryValues(Guid periodSummaryID, string newPeriodSummaryDataXML)
        {
            // Replaces only the summary XML of the existing record.
            PeriodSummary periodSummary = new PeriodSummary(periodSummaryID);
            periodSummary.Summary = newPeriodSummaryDataXML;
            periodSummary.Save();
        }

        private void SavePeriodSummaryHereInfo(Guid periodSummaryID, Guid performerID)
        {
            // Written only once per summary. Unlike SaveHereInfo, the part-time marker comes from
            // base.Resources under the key "10011".
            RecordHereInfoOfAPSummary recordHereInfo = RecordHereInfoOfAPSummary.GetHereInfo(periodSummaryID);

            //已经存在工作计划总结的主管信息，或者工作计划总结不存在时不记录主管信息
            if (recordHereInfo != null || periodSummaryID == Guid.Empty)
            {
                return;
            }


            EmployeeWorkInfo emp = new EmployeeWorkInfo(performerID);

            recordHereInfo = new RecordHereInfoOfAPSummary();
            recordHereInfo.FID = System.Guid.NewGuid();
            recordHereInfo.FWorkPlanSummaryId = periodSummaryID;
            recordHereInfo.FSelfOrgUnitId = emp.OrganizationalUnit.ID;
            recordHereInfo.FSelfOrgUnitName = emp.OrgUnitName;
            recordHereInfo.FSelfEnterDate = emp.EnterDate;
            Position selfPosi = emp.PrimaryPosition;
            string empIds = "";   //主管岗位上的主管ID集合
            string empNames = "";   //主管岗位上的主管名字集合

            if (selfPosi != null)
            {
                recordHereInfo.FSelfPositionId = selfPosi.ID;
                recordHereInfo.FSelfPositionName = selfPosi.Name;
                Position higherUpPosi = selfPosi.HigherUp;
                if (higherUpPosi != null)
                {
                    foreach (Employee superior in higherUpPosi.Owners)
                    {
                        if ("" != empIds)
                        {
                            empIds += ",";
                            empNames += ",";
                        }
                        Guid posiId = superior.PrimaryPosition.ID;
                        string addInfo = "";
                        if (higherUpPosi.ID != posiId)
                        {
                            addInfo = base.Resources["10011"];
                        }
                        empIds += superior.ID.ToString();
                        empNames = empNames + superior.Name + addInfo;
                    }
                }
            }
            else
            {
                recordHereInfo.FSelfPositionId = Guid.Empty;
                recordHereInfo.FSelfPositionName = null;
            }
            recordHereInfo.FDirectSuperiorEM_ID = empIds;
            recordHereInfo.FDirectSuperiorName = empNames;
            recordHereInfo.Save();
        }
        /// <summary>
        /// 保存被考评工作指标总计考核等级
        /// </summary>
        /// <param name="appraiseLevelBlockInfo"></param>
        /// <param name="periodID"></param>
        /// <param name="performerID"></param>
        private void SaveAppraiseLevel(string appraiseLevelBlockInfo, Guid periodID, Guid performerID)
        {
            // The block is '|'-separated. A non-empty first part is "levelId$other"; an empty
            // second part is passed as null, '#' is passed as the separator, and the level is
            // saved against the gather record of the field values. The whole block is then saved
            // for the parameter performer and period.
            if (appraiseLevelBlockInfo.Length != 0)
            {
                string[] blockInfos = appraiseLevelBlockInfo.Split('|');
                if (blockInfos[0] != "")
                {
                    string[] levelLists = blockInfos[0].Split('$');
                    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = CurrentEmployee.User;
                    Guid appraiser = CurrentEmployee.ID;
                    string gatherId = AppraiseGather.GetGatherId(_performerId, _periodId);
                    AppraiseGather.SaveAppraiseLevel(gatherId, levelLists[0], (levelLists[1] == "") ? null : levelLists[1], '#', appraiser);
                }
                AppraiseGather.SaveAppraiseLevelBlock(appraiseLevelBlockInfo, performerID, periodID);
            }
        }
        #endregion
        #region 保存总结评估
        /// <summary>
        /// 保存总结评估 文本框
        /// </summary>
        /// <returns></returns>
        private string SaveNewObjectSummarize()
        {
            // Any failure replies "failed", and the exception is discarded.
            string retStr = "failed";
            try
            {
                RunInTransaction transAction = new RunInTransaction();
                RunInTransactionDelegate action = new RunInTransactionDelegate(this.SaveNewObjectSummaryInfo);
                transAction.Run(action);
                transAction.Dispose();
                retStr = "succeed";
            }
            catch (Exception)
            {
            }
            return retStr;

        }
        /// <summary>
        /// 保存总结评估 文本框
        /// </summary>
        /// <returns></returns>
        private void SaveNewObjectSummaryInfo()
        {
            // Reads the ids the same way as SaveSummaryInfo but saves only the Object section,
            // which also writes the supervisor snapshot.
            if ((Request["periodId"] != null) && (Request.QueryString["periodId"].Length != 0))
            {
                _periodId = new Guid(Request.QueryString["periodId"]);
            }
            if ((Request["performerId"] != null) && (Request.QueryString["performerId"].Length != 0))
            {
                _performerId = new Guid(Request.QueryString["performerId"]);
            }

            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);


            string objectSummary = dom.SelectSingleNode("root/Object").InnerXml;
            if (objectSummary != "null")
            {
                SaveObjectSummary(objectSummary);
            }


        }
        #endregion
        #region 获取绩效周期状态
        /// <summary>
        /// 获取绩效周期状态
        /// </summary>
        /// <returns></returns>
        private string GetPeriodStatus()
        {
            // Maps Executing to "Active", Ready to "Inactive" and History to "Completed". Any
            // other status, or no periodId, replies an empty string.
            string retStr = "";
            if ((Request["periodId"] != null) && (Request["periodId"].Length != 0))
            {
                Guid periodId = new Guid(Request["periodId"]);
                Period period = Period.GetPeriod(periodId);

                switch (period.Status)
                {
                    case PeriodStatus.Executing://正在执行期间
                        retStr = "Active";
                        break;
                    case PeriodStatus.Ready://准备期间
                        retStr = "Inactive";
                        break;
                    case PeriodStatus.History://历史期间
                        retStr = "Completed";
                        break;
                    default:
                        retStr = "";
                        break;
                }
            }
            return retStr;
        }
        #endregion
        #region 创建下级目标
        /// <summary>
        /// 创建下级目标
        /// </summary>
        /// <returns></returns>
        private string CreateChildObjective()
        {
            // The body text has fourteen '^' sections: ids, codes, categories, names, standards,
            // valid-from, valid-to, weights, workflow codes, collect flags, reference types,
            // reference ids, row numbers and criteria. Each is '~'-separated with a trailing '~',
            // so Length - 1 rows are saved.
            string retStr = "";
            string tempSavedSuccessfullyRowIds = "";
            string tempSavedFaildRowIds = "";
            string tempSavedFaildRowStates = "";
            StringBuilder tempSbObjectRowInfo = new StringBuilder();
            Guid parentID = new Guid(Request["parentID"].ToString());
            Guid createBy = CurrentEmployee.ID;
            Guid performerId = new Guid(Request["performerID"].ToString());
            Guid periodId = new Guid(Request["periodID"].ToString());
            XmlDocument dom = new XmlDocument();
            dom.Load(Request.InputStream);
            string objectiveInfo = dom.DocumentElement.InnerText;
            string[] objectInfos = objectiveInfo.Split('^');
            string ids = objectInfos[0];
            string codes = objectInfos[1];
            string categorys = objectInfos[2];
            string names = objectInfos[3];
            string standards = objectInfos[4];
            string validFroms = objectInfos[5];
            string validTos = objectInfos[6];
            string weights = objectInfos[7];
            string wfCodes = objectInfos[8];
            string collects = objectInfos[9];
            string types = objectInfos[10];
            string typeids = objectInfos[11];
            string rowIds = objectInfos[12];
            string criterions = objectInfos[13];
            string[] idArr = ids.Split('~');
            string[] codeArr = codes.Split('~');
            string[] categoryArr = categorys.Split('~');
            string[] nameArr = names.Split('~');
            string[] standardArr = standards.Split('~');
            string[] validFromArr = validFroms.Split('~');
            string[] validToArr = validTos.Split('~');
            string[] weightArr = weights.Split('~');
            string[] wfCodeArr = wfCodes.Split('~');
            string[] collectArr = collects.Split('~');
            string[] typeArr = types.Split('~');
            string[] typeidArr = typeids.Split('~');
            string[] rowIdArr = rowIds.Split('~');
            string[] criterionArr = criterions.Split('~');
            try
            {
                //保存对象
                for (int i = 0; i < idArr.Length - 1; i++)
                {
                    DateTime newValidFrom = Convert.ToDateTime(validFromArr[i]);
                    DateTime newValidTo = Convert.ToDateTime(validToArr[i]);
                    Guid newCategory = new Guid(categoryArr[i]);
                    decimal newWeight = 0;
                    // An empty weight stays 0. Otherwise it is rounded to two decimals, halves to
                    // even, so 12.345 gives 12.34.
                    if (weightArr[i].Length != 0)
                    {
                        newWeight = Math.Round(decimal.Parse(weightArr[i]), 2);
                    }
                    Guid approver = Guid.Empty;
                    Guid competenceId = Guid.Empty;
                    Guid kpiId = Guid.Empty;
                    Guid categoryId = Guid.Empty;
                    Guid targetId = Guid.Empty;
                    bool collectable = false;
                    Guid showItemId = Guid.Empty;
                    // Only the exact text "True" marks an objective as collectable, which also
                    // makes the creator its approver and sends it down after saving.
                    if (collectArr[i] == "True")
                    {
                        collectable = true;
                        approver = createBy;
                    }
                    else
                    {
                        collectable = false;
                    }
                    // The reference type chooses which id receives the row's reference id: refduty
                    // the category, refkpi the KPI, refcompetence the competence, refojb the
                    // target. Unknown types leave all four empty.
                    switch (typeArr[i])
                    {
                        case "refduty":
                            categoryId = new Guid(typeidArr[i]);
                            break;
                        case "refkpi":
                            kpiId = new Guid(typeidArr[i]);
                            break;
                        case  "refcompetence":
                            competenceId = new Guid(typeidArr[i]);
                            break;
                        case  "refojb":
                            targetId = new Guid(typeidArr[i]);
                            break;
                    }
                    Guid retObjectiveId = default(Guid);
                    // An empty id creates a managerial single-performer objective under parentID.
                    // Otherwise the objective is updated. Each branch writes its own audit entry.
                    if (idArr[i] == "")
                    {
                        Objective objective = Objective.CreateObjective(codeArr[i], 
                            newValidFrom, 
                            newValidTo, 
                            newCategory, 
                            newWeight, 
                            nameArr[i], 
                            standardArr[i], 
                            createBy, 
                            performerId, 
                            collectable, 
                            periodId, 
                            approver, 
                            categoryId, 
                            kpiId, 
                            competenceId, 
                            showItemId, 
                            false,
                            (int)ExamTypeEnum.SinglePerformer,
                            targetId,
                            parentID, 
                            Convert.ToInt32(ObjectiveTypeEnum.Managerial),
                            wfCodeArr[i], 
                            criterionArr[i]);
                        retObjectiveId = objective.Id;
                        ObjectiveChangeEventAudit.WriteEntry(retObjectiveId, HRResource.GetResource("新建目标", "009036041888"));
                    }
                    else
                    {
                        retObjectiveId = new Guid(idArr[i]);
                        Objective.Update(retObjectiveId, codeArr[i], newValidFrom, newValidTo, newCategory, newWeight, nameArr[i], standardArr[i], collectable, periodId, approver, categoryId, kpiId, competenceId, targetId, wfCodeArr[i], criterionArr[i]);
                        ObjectiveChangeEventAudit.WriteEntry(retObjectiveId, HRResource.GetResource("修改目标", "009036041884"), createBy);
                    }
                    if (collectable)
                    {
                        ObjectiveChangeEventAudit.SendDownObjective(retObjectiveId, createBy);
                    }
                    tempSavedSuccessfullyRowIds = tempSavedSuccessfullyRowIds + retObjectiveId + ",";
                    tempSavedFaildRowIds = tempSavedFaildRowIds + rowIdArr[i] + ",";
                    tempSavedFaildRowStates = tempSavedFaildRowStates + collectArr[i] + ",";
                    tempSbObjectRowInfo.Append(string.Format(HRResource.GetResource("第{0}行保存成功！", "009036041893"), rowIdArr[i]) + "\n");
                }
                // The reply is "savedIds^collectFlags^rowNumbers^perRowLines". An exception on any
                // row replaces it with "failed".
                retStr = tempSavedSuccessfullyRowIds + "^" + tempSavedFaildRowStates + "^" + tempSavedFaildRowIds + "^" + tempSbObjectRowInfo.ToString();
            }
            catch (Exception)
            {
                retStr = "failed";
            }
            return retStr;

        }
        #endregion
        /// <summary>
        /// 检测是否重复的群组与考核内容
        /// </summary>
        /// <returns></returns>
        private string IsExistCategoryInGroup()
        {
            // Replies "true" when the category is already in the group, otherwise "false"; missing
            // ids throw.
            string result = "";
            Guid groupId = new Guid(Request["groupid"].ToString());
            Guid categoryId = new Guid(Request["categoryid"].ToString());
            if (!PeriodKPICategory.IsExistGroupCategory(groupId, categoryId))
            {
                result = "false";
            }
            else
            {
                result = "true";
            }
            return result;
        }

        private string CheckHasPerformer()
        {
            // Exam type 0 lists employee performers; any other value lists unit performers. The
            // reply is "true" when any exist, and an empty string otherwise or when solutionid is
            // missing.
            string result = "";
            if (Request["solutionid"] != null && Request["solutionid"].Length != 0)
            {
                int examtype = 0;
                if (Request["examtype"] != null && Request["examtype"].Length > 0)
                {
                    examtype = int.Parse(Request["examtype"]);
                }
                Guid solutionID = new Guid(Request["solutionid"].ToString());
                Solution s = Solution.GetSolution(solutionID);
                DataTable dt = new DataTable();
                if (examtype == 0)
                {
                    dt = s.GetPerformersList(solutionID);
                }
                else
                {
                    dt = s.GetUnitPerformersList(solutionID);
                }
                if (dt.Rows.Count > 0)
                {
                    result = "true";
                }
            }
            return result;
        }

        protected override void OnInit(EventArgs e)
        {
            // Page_Load is attached to the Load event through InitializeComponent, before the base
            // initialization runs.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
