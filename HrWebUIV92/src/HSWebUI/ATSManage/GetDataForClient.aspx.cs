/*
 * Answers posted requests from the client pages for four kinds of attendance application: service
 * type 1 holiday, 2 trip, 3 overtime and 4 edit-attendance. Page_Load dispatches on the "source"
 * parameter and writes the chosen handler's string as the whole response. Saving decodes a Base64
 * packet of nested dictionaries, turns each entry into a DataRow through SetValueToDataTable and
 * the per-type row builders, and hands the table to the type's save method; a save counts as
 * successful when the text after its first '@' is empty. Submitting and resubmitting save first,
 * then start or advance a workflow process for each sub-bill. When the first activity lets the
 * user pick a participant, or splits with Or, the handlers gather an XML document of choices in
 * _xmlnextActivityDoc and return it behind "choosenext" or "choosenextman"; the client later posts
 * the completed XML back to the SubmitByChooseNext, ReStartByChooseNext or
 * CancelSubmitByChooseNext sources.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Text;
using System.Diagnostics;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow;
using Activity = Kingdee.Erp.Base.Workflow.Model.Activity;

namespace HSWebUI.ATSManage
{
    /// <summary>
    /// A page instance serves one request, so every field below carries state only between the
    /// methods called for that request and nothing is kept from one request to the next.
    /// </summary>
    public class GetDataForClient : Kingdee.HR.Base.KDPoxyPage
    {
        /// <summary>
        /// Workflow object names. SubmitATSSingleFlowData assigns one of them to the flow object by
        /// type 1 to 4, and ReSubmitSingleEvent and GetATSApproveInfo pick them by the same type
        /// numbers.
        /// </summary>
        const string HOLIDAYOBJECTNAME = "HR_ATS_Holiday";
        const string TRIPOBJECTNAME = "HR_ATS_Trip";
        const string OVERTIMEOBJECTNAME = "HR_ATS_OverTimeInfo";//加班对象名称
        const string EDITATTENDOBJECTNAME = "HR_ATS_EmpEditAttend";//补签卡申请对象名称
        /// <summary>
        /// billStatus is the request's Status, parsed once per save. Status is reassigned by each
        /// row builder from that same request value, so all rows of one save carry the same status.
        /// maxRow records how many entries were posted.
        /// </summary>
        private int billStatus, Status, maxRow, SumOption;
        /// <summary>
        /// Filled together with _splitType from the process's first tool activity, the first time a
        /// submit or resubmit in this request consults the workflow client. When true it takes
        /// precedence over an Or split.
        /// </summary>
        private bool _isAllowChooseParticipant;

        /// <summary>
        /// BillID, Subject, SheetNo and ServiceType are set from the request by the handlers.
        /// Helpers then read them: SubmitATSSingleFlowData uses them for the URL and title, and the
        /// XML builders write BillID into the BillId element. A handler must therefore set them
        /// before calling those helpers.
        /// </summary>
        private string BillID = string.Empty;
        private string Subject = string.Empty;
        private string SheetNo = string.Empty;
        private string ServiceType = string.Empty;
        
        /// <summary>
        /// With the default And, and no participant choice, a submit starts the process directly.
        /// An Or split makes the submit return the list of next activities for the user to choose
        /// from instead.
        /// </summary>
        private SplitType _splitType = SplitType.And;
        /// <summary>
        /// Null until the first choice is collected. Each sub-bill that needs a choice adds one
        /// Approve element to it, so several sub-bills in one submit share one document.
        /// </summary>
        private XmlDocument _xmlnextActivityDoc;


        /// <summary>
        /// Set once the split mode has been read. Later sub-bills in the same request then reuse
        /// _splitType and _isAllowChooseParticipant without asking the workflow client again, so
        /// all of them are handled in the same mode as the first.
        /// </summary>
        private bool isConverted = false;

        /// <summary>
        /// The handler's result string becomes the entire response body. Each handler therefore
        /// encodes success and failure in its return text rather than through HTTP status codes.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Loads the page's localised resources before any handler builds messages through
            // HRResource.
            PrepareResources(typeof(GetDataForClient));

            string rst = "";
            // An unknown or missing source leaves rst empty, so the client receives an empty body.
            switch (Request["source"])
            {
                case "AddSelEmployess":
                    rst = AddSelEmployess();
                    break;
                case "SaveATSFlowDataDetail":
                    rst = SaveATSFlowDataDetail();
                    break;
                case "SaveATSFlowData":
                    rst = SaveATSFlowData();
                    break;
                case "SubmitATSFlowData":
                    rst = SubmitATSFlowData();
                    break;
                case "ReSubmitATSData":
                    rst = ReSubmitFlow();
                    break;
                case "DeleteATSData":
                    rst = DeleteATSFlowData();
                    break;

                // 选择下一活动、下一处理人
                case "SubmitByChooseNext":
                    rst = SubmitATSFlowDataByChooseNext();
                    break;
                case "CancelSubmitByChooseNext":
                    rst = CancelSubmitATSFlowDataByChooseNext();
                    break;
                case "ReStartByChooseNext":
                    rst = ReStartATSFlowDataByChooseNext();
                    break;
                case "CheckATSLength":
                    rst = CheckATSLength();
                    break;
                default:
                    break;
            }
            // Clearing first drops anything already buffered, so the client sees only rst.
            // Response.End then stops the page, so nothing is rendered after it.
            Response.Clear();
            Response.Write(rst);
            Response.End();
        }

        /// <summary>
        /// Looks up the employees whose IDs the client posted and returns them as a Base64 packet.
        /// The outer dictionary is keyed "0", "1", … by row index. Each value is the Base64 of a
        /// dictionary that maps every column name to that cell's string. Any failure returns the
        /// exception message instead of a packet.
        /// </summary>
        private string AddSelEmployess()
        {
            string rst = "";

            try
            {
                XmlDocument xdoc = new XmlDocument();
                // With no resolver, the loader does not fetch external resources referenced by the
                // posted XML.
                xdoc.XmlResolver = null;
                xdoc.Load(Request.InputStream);

                string SelEmployeeID = "";
                // The document element's text is split on commas into a quoted list. Any quote
                // inside an ID is doubled first. For example, a,b becomes 'a','b', and a,b'c
                // becomes 'a','b''c'.
                SelEmployeeID = xdoc.DocumentElement.InnerText;
                SelEmployeeID = SelEmployeeID.Replace("'", "''");
                SelEmployeeID = SelEmployeeID.Replace(",", "','");
                SelEmployeeID = "'" + SelEmployeeID + "'";

                DataTable dt = new DataTable();
                dt = ATSWfInfoBF.GetEmployeeInfoByID(SelEmployeeID);

                KDWebPacket.PacketClass pc = new KDWebPacket.PacketClass();
                KFO.Dictionary dictAll = pc.GetEmptyDictionary();

                // Every cell is stored through ToString, so a DBNull cell becomes an empty string
                // and the client receives no typed values.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    KFO.Dictionary dictRow = pc.GetEmptyDictionary();
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        object objValue = dt.Rows[i][j].ToString();
                        dictRow.let_Value(dt.Columns[j].ColumnName, ref objValue);
                    }
                    object objValue2 = pc.GetBase64FromObject(dictRow);
                    dictAll.let_Value(i.ToString(), ref objValue2);
                }
                // The packet's Base64Data reflects the dictionary assigned here, so this
                // assignment must come before Base64Data is read.
                pc.Dictionary = dictAll;
                rst = pc.Base64Data;
            }
            catch (Exception ex)
            {
                rst = ex.Message;
            }
            return rst;
        }

        /// <summary>
        /// Saves one bill of the requested service type from the posted packet and returns the save
        /// method's text. When a message ID comes with the request and the save succeeds, each
        /// newly created detail is reloaded and its sub-bills in status 2 are bound to that
        /// message. On an exception, the inner exception's message is returned if there is one,
        /// otherwise the exception's own message.
        /// </summary>
        private string SaveATSFlowData()
        {
            string rst = "";

            BillID = Request["BillID"];
            Subject = Request["Subject"].Trim();
            SheetNo = Request["SheetNo"].Trim();
            ServiceType = Request["serviceType"];
            billStatus = Convert.ToInt32(Request["Status"]);

            //工作流生命周期活动暂存需要
            bool isSavedDraft = false;
            // A non-empty processID means the bill belongs to a running process. The save
            // overloads that also take the process Guid are then used below.
            if ((Request["processID"] != null) && (Request["processID"].ToString() != ""))
            {
                isSavedDraft = true;
            }

            try
            {
                // The body is read as UTF-8 text and decoded as a Base64 packet with one
                // dictionary per detail row.
                System.IO.StreamReader reader = new System.IO.StreamReader(Request.InputStream, System.Text.Encoding.UTF8);
                string strContent = reader.ReadToEnd();
                reader.Close();
                KDWebPacket.PacketClass pc = new KDWebPacket.PacketClass();
                KFO.Dictionary dictAll = (KFO.Dictionary)pc.GetObjectFromBase64(strContent);

                //获取消息ID
                string msgID = Request["msgid"];
                //组织最后获取的结果集合
                DataRow[] drs = null;
                //声明一个流程对象业务BF层
                ATSFlowObjBF atsFlowObj = new ATSFlowObjBF();

                // A new bill gets its GUID here, before the rows are built, because every row
                // copies BillID into FBillID.
                if (BillID == "")
                {
                    BillID = System.Guid.NewGuid().ToString();
                }
                maxRow = dictAll.Count;

                DataTable dt = new DataTable();

                // Service types other than "1" to "4" fall through with rst left empty.
                switch (ServiceType)
                {
                    case "1"://假期
                        WfATSHolodayBF atsHolidayBF = new WfATSHolodayBF();
                        dt = WfATSHolodayBF.EmptyTable;
                        // The holiday table gets three extra columns that the save and
                        // CheckATSHolidayLength read alongside the stored fields: the employee
                        // code, the employee name and the client's detail-changed flag.
                        dt.Columns.Add("EmpCode");
                        dt.Columns.Add("EmpName");
                        dt.Columns.Add("IsChangedDetail");
                        SetValueToDataTable(dictAll, dt, 1, BillID, SheetNo);
                        if (isSavedDraft)
                        {
                            Guid _processID = new Guid(Request["processID"].ToString());
                            rst = atsHolidayBF.SaveHolidayBill(dt, Subject, BillID, base.UserID, _processID, billStatus, Request["source"]);
                        }
                        else
                        {
                            rst = atsHolidayBF.SaveHolidayBill(dt, Subject, BillID, base.UserID, billStatus, Request["source"]);
                        }
                        if (!string.IsNullOrEmpty(msgID))
                        {
                            // New rows are bound to the message only after a successful save, that
                            // is, when nothing follows the first '@'.
                            if (!string.IsNullOrEmpty(rst) && rst.Split('@')[1].Length <= 0)
                            {
                                DataRow[] dataRowsHoliday = null;
                                //获取NEW的新建的数据
                                drs = dt.Select("FHolidayID < 0 Or FHolidayID = 0");
                                // drs is an array taken before the loop. Reassigning dt inside the
                                // loop to each reloaded bill therefore does not disturb the rows
                                // still to be visited.
                                foreach (DataRow drTmp in drs)
                                {
                                    // Each new row is reloaded by employee, time span and bill.
                                    // Only the reloaded rows in status 2 have their FSubBillID
                                    // bound to the message.
                                    dt = atsHolidayBF.GetHolidayBill((Guid)drTmp["FEmpID"], (DateTime)drTmp["FStartTime"], (DateTime)drTmp["FEndTime"], (Guid)drTmp["FBillID"]);
                                    dataRowsHoliday = dt.Select("FStatus = 2");
                                    foreach (DataRow item in dataRowsHoliday)
                                    {
                                        atsFlowObj.BindBizDataToMsg(new Guid(msgID), (Guid)item["FSubBillID"]);
                                    }
                                }
                            }
                        }
                        break;
                    // Trip bills follow the holiday steps. They use the same three extra columns
                    // and the draft-or-not save overload. After a successful save, new rows
                    // (FTripID zero or negative) are reloaded and their status-2 sub-bills are
                    // bound to the message.
                    case "2":
                        dt = WfATSTripsBF.EmptyTable;
                        dt.Columns.Add("EmpCode");
                        dt.Columns.Add("EmpName");
                        dt.Columns.Add("IsChangedDetail");
                        SetValueToDataTable(dictAll, dt, 2, BillID, SheetNo);
                        WfATSTripsBF wfAtsTrip = new WfATSTripsBF();
                        if (isSavedDraft)
                        {
                            Guid _processID = new Guid(Request["processID"].ToString());
                            rst = wfAtsTrip.SaveTripBill(dt, Subject, BillID, base.UserID, _processID, billStatus, Request["source"]);
                        }
                        else
                        {
                            rst = wfAtsTrip.SaveTripBill(dt, Subject, BillID, base.UserID, billStatus, Request["source"]);
                        }
                       
                        if (!string.IsNullOrEmpty(msgID))
                        {
                            if (!string.IsNullOrEmpty(rst) && rst.Split('@')[1].Length <= 0)
                            {
                                DataRow[] dataRowsTrip = null;

                                drs = dt.Select("FTripID < 0 Or FTripID = 0");
                                foreach (DataRow dr in drs)
                                {
                                    dt = wfAtsTrip.GetTripBill((Guid)dr["FEmpID"], (DateTime)dr["FStartTime"], (DateTime)dr["FEndTime"], (Guid)dr["FBillID"]);
                                    dataRowsTrip = dt.Select("FStatus = 2");
                                    foreach (DataRow item in dataRowsTrip)
                                    {
                                        atsFlowObj.BindBizDataToMsg(new Guid(msgID), (Guid)item["FSubBillID"]);
                                    }
                                }
                            }
                        }
                        break;
                    // Overtime tables get no extra columns, because SaveOverTimeValue writes only
                    // stored fields. The message binding after the save matches the holiday case,
                    // keyed on FOverTimeID.
                    case "3"://加班   处理类型
                        dt = WfATSOverTimesBF.EmptyTable;
                        SetValueToDataTable(dictAll, dt, 3, BillID, SheetNo);
                        WfATSOverTimesBF wfATSOverTime = new WfATSOverTimesBF();
                        if (isSavedDraft)
                        {
                            Guid _processID = new Guid(Request["processID"].ToString());
                            rst = wfATSOverTime.SaveOverTimeBill(dt, Subject, BillID, base.UserID, _processID, billStatus, Request["source"]);
                        }
                        else
                        {
                            rst = wfATSOverTime.SaveOverTimeBill(dt, Subject, BillID, base.UserID, billStatus, Request["source"]);
                        }
                        if (!string.IsNullOrEmpty(msgID))
                        {
                            if (!string.IsNullOrEmpty(rst) && rst.Split('@')[1].Length <= 0)
                            {
                                drs = dt.Select("FOverTimeID < 0 Or FOverTimeID = 0");
                                DataRow[] dataRowsOverTime = null;
                                foreach (DataRow dr in drs)
                                {
                                    dt = wfATSOverTime.GetOverTimeBill((Guid)dr["FEmpID"], (DateTime)dr["FStartTime"], (DateTime)dr["FEndTime"], (Guid)dr["FBillID"]);
                                    dataRowsOverTime = dt.Select("FStatus = 2");
                                    foreach (DataRow item in dataRowsOverTime)
                                    {
                                        atsFlowObj.BindBizDataToMsg(new Guid(msgID), (Guid)item["FSubBillID"]);
                                    }
                                }
                            }
                        }
                        break;
                    case "4":
                        // Edit-attendance rows are matched on FID and reloaded by employee, bill
                        // and attendance day rather than by a time span.
                        dt = WfATSEmpAttendBF.EmptyTable;
                        SetValueToDataTable(dictAll, dt, 4, BillID, SheetNo);
                        WfATSEmpAttendBF wfEmpAttend = new WfATSEmpAttendBF();
                        if (isSavedDraft)
                        {
                            System.Guid _processID = new System.Guid(Request["processID"].ToString());
                            rst = wfEmpAttend.SaveEditAttendBill(dt, Subject, BillID, base.UserID, _processID, billStatus, Request["source"]);
                        }
                        else
                        {
                            rst = wfEmpAttend.SaveEditAttendBill(dt, Subject, BillID, base.UserID, billStatus, Request["source"]);
                        }
                        
                        if (!string.IsNullOrEmpty(msgID))
                        {
                            if (!string.IsNullOrEmpty(rst) && rst.Split('@')[1].Length <= 0)
                            {
                                drs = dt.Select("FID < 0 Or FID = 0");
                                DataRow[] dataRowsEdit = null;
                                foreach (DataRow dr in drs)
                                {
                                    dt = wfEmpAttend.GetEditAttendBill((Guid)dr["FEmpID"], (Guid)dr["FBillID"], (DateTime)dr["FAttendDay"]);
                                    dataRowsEdit = dt.Select("FStatus = 2");
                                    foreach (DataRow item in dataRowsEdit)
                                    {
                                        atsFlowObj.BindBizDataToMsg(new Guid(msgID), (Guid)item["FSubBillID"]);
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The message returned here goes to the client in place of the save result.
                // Callers such as SubmitATSFlowData return a result without '@' unchanged.
                rst = ex.Message;
                if (ex.InnerException != null)
                {
                    rst = ex.InnerException.Message;
                }
            }
            return rst;
        }

        /// <summary>
        /// Saves edited lengths of existing holiday or trip details. Returns "OK@", which matches
        /// the save result format with an empty error part, or the exception or inner-exception
        /// message on failure.
        /// </summary>
        private string SaveATSFlowDataDetail()
        {
            string rst = "OK@";
            ServiceType = Request["serviceType"];

            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(Request.InputStream, System.Text.Encoding.UTF8);
                string strContent = reader.ReadToEnd();
                reader.Close();
                KDWebPacket.PacketClass pc = new KDWebPacket.PacketClass();
                KFO.Dictionary dictAll = (KFO.Dictionary)pc.GetObjectFromBase64(strContent);

                SaveDetail(dictAll, ServiceType);


            }
            catch (Exception ex)
            {
                rst = ex.Message;
                if (ex.InnerException != null)
                {
                    rst = ex.InnerException.Message;
                }
            }
            return rst;
        }

        /// <summary>
        /// Walks the posted entries by 1-based position through get_Name, as SetValueToDataTable
        /// does. Service type "1" reads the info ID from FHolidayID; every other type is treated as
        /// a trip and reads FTripID. An entry with an empty FLength is skipped, and each update is
        /// followed by a recount of the bill's total length. An empty FID or info ID makes
        /// Convert.ToInt32 throw; that ends the loop and reaches the caller's catch.
        /// </summary>
        private void SaveDetail(KFO.Dictionary DictAll, string ServiceType)
        {
            BillID = Request["BillID"];
            ATSSubjectInfo atsSubject = new ATSSubjectInfo();
            for (int i = 1; i <= DictAll.Count; i++)
            {
                KFO.Dictionary Dict = (KFO.Dictionary)DictAll.GetValue(DictAll.get_Name(i), null);

                int detailID = Convert.ToInt32(Dict.GetValue("FID", "").ToString());

                int infoId;
                if (ServiceType == "1")//假期
                {
                    infoId = Convert.ToInt32(Dict.GetValue("FHolidayID", "").ToString());
                }
                else//出差
                {
                    infoId = Convert.ToInt32(Dict.GetValue("FTripID", "").ToString());
                }

                // Only the string "1" counts as a full day; anything else, including an empty
                // value, gives false.
                bool isFullDay = Dict.GetValue("FIsFullDay", "").ToString() == "1" ? true : false;

                if (Dict.GetValue("FLength", "").ToString() != "")
                {
                    decimal FLength = Convert.ToDecimal(Dict.GetValue("FLength", "").ToString());

                    atsSubject.UpdateDetail(detailID, infoId, FLength, ServiceType, isFullDay);
                    //重新计算信息单的总时间长度
                    if (ServiceType == "1")//假期
                    {
                        // The total is recomputed after every single detail update. With three
                        // changed details it is recomputed three times, and the last pass reflects
                        // all of them.
                        WfATSHolodayBF.UpdateHolidayTotalLength(BillID);
                    }
                    else//出差
                    {
                        WfATSTripsBF.UpdateTripTotalLength(BillID);
                    }
                }
            }
        }



        /// <summary>
        /// Fills dt in place from the posted entries, one row per non-null entry, using the builder
        /// for Type 1 to 4; any other Type adds no rows. Callers ignore the return value and read
        /// dt itself. Entries are addressed by positions 1 to Count through get_Name, so with three
        /// entries the names at positions 1, 2 and 3 are read. AcceptChanges marks every added row
        /// as Unchanged before the table reaches a save method.
        /// </summary>
        private DataTable SetValueToDataTable(KFO.Dictionary DictAll, DataTable dt, int Type, string BillID, string SheetNo)
        {
            for (int i = 1; i <= DictAll.Count; i++)
            {
                if (DictAll.GetValue(DictAll.get_Name(i), null) != null)
                {
                    KFO.Dictionary Dict = (KFO.Dictionary)DictAll.GetValue(DictAll.get_Name(i), null);
                    DataRow dr;

                    if (Type == 1)
                    {
                        dr = SaveHolidayValue(Dict, dt.NewRow(), BillID, SheetNo, i);
                        dt.Rows.Add(dr);
                    }
                    if (Type == 2)
                    {
                        dr = SaveTripValue(Dict, dt.NewRow(), BillID, SheetNo, i);
                        dt.Rows.Add(dr);
                    }
                    if (Type == 3)
                    {
                        dr = SaveOverTimeValue(Dict, dt.NewRow(), BillID, SheetNo, i);
                        dt.Rows.Add(dr);
                    }
                    if (Type == 4)
                    {
                        dr = SaveEditAttendValue(Dict, dt.NewRow(), BillID, SheetNo);
                        dt.Rows.Add(dr);
                    }
                }
            }
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Maps one posted holiday entry onto a new row. ID must be numeric, because an empty ID
        /// makes Convert.ToInt32 throw. Start and end are the date and time strings joined by a
        /// space: StartDate D with StartTime "09:00" gives D 09:00. Blank lengths default to 0, and
        /// a blank reason defaults to the Guid.Empty string.
        /// </summary>
        private DataRow SaveHolidayValue(KFO.Dictionary Dict, DataRow drRow, string BillID, string SheetNo, int No)
        {
            drRow["FHolidayID"] = Convert.ToInt32(Dict.GetValue("ID", "").ToString());
            drRow["FEmpID"] = Dict.GetValue("EmpID", "").ToString();
            drRow["EmpCode"] = Dict.GetValue("EmpCode", "").ToString(); //加个职员代码用于验证
            drRow["EmpName"] = Dict.GetValue("EmpName", "").ToString(); //加个职员名称用于验证
            drRow["FBillID"] = BillID;
            drRow["FHolidayTypeID"] = Dict.GetValue("HolidayTypeID", "").ToString();
            drRow["FSheetNo"] = SheetNo;

            string rsStartDate = Dict.GetValue("StartDate", "").ToString();
            string rsEndDate = Dict.GetValue("EndDate", "").ToString();
            string rsStartTime = Dict.GetValue("StartTime", "").ToString();
            string rsEndTime = Dict.GetValue("EndTime", "").ToString();

            // FLeaveDate defaults to the start date and is replaced by the date part of FLeaveDate
            // when the client sends one.
            drRow["FLeaveDate"] = Convert.ToDateTime(rsStartDate);
            string rFLeaveDate= Dict.GetValue("FLeaveDate", "").ToString();

            if (rFLeaveDate != "")
            {
                drRow["FLeaveDate"] = Convert.ToDateTime(rFLeaveDate).Date;
            
            }
            
            string startTime = rsStartDate + " " + rsStartTime;
            drRow["FStartTime"] = startTime != "" ? Convert.ToDateTime(startTime) : DateTime.MinValue;

            string endTime = rsEndDate + " " + rsEndTime;
            drRow["FEndTime"] = endTime != "" ? Convert.ToDateTime(endTime) : DateTime.MinValue;
            string rsFLeaveLength = Dict.GetValue("FLength", "").ToString();
            drRow["FLeaveLength"] = rsFLeaveLength != "" ? Convert.ToDecimal(rsFLeaveLength) : Convert.ToDecimal(0);
            string rsFRefLength = Dict.GetValue("FRefLength", "").ToString();
            drRow["FRefLength"] = rsFRefLength != "" ? Convert.ToDecimal(rsFRefLength) : Convert.ToDecimal(0);
            drRow["FUnit"] = Dict.GetValue("FUnit", "").ToString();
            drRow["FLeaveReason"] = Dict.GetValue("FReason", "").ToString() != "" ? Dict.GetValue("FReason", "").ToString() : Guid.Empty.ToString();
            drRow["FSubmitDate"] = DateTime.Now;
            // Maps the request's Status: "1" gives 2, "2" gives 5, "3" gives 3, and anything else
            // gives 1. All four row builders use the same mapping.
            switch (Request["Status"])
            {
                case "1":
                    Status = 2;
                    break;
                case "2":
                    Status = 5;
                    break;
                case "3":
                    Status = 3;
                    break;
                default:
                    Status = 1;
                    break;
            }

            drRow["FStatus"] = Status;
            drRow["FIsAgree"] = Dict.GetValue("FIsAgree", "").ToString() == "1" ? true : false;
            // FCheckUser and FCheckTime record the current employee and the current time on every
            // save, whatever the status.
            drRow["FCheckUser"] = base.EmployeeID;
            drRow["FAgreeUser"] = Dict.GetValue("SPUser", "").ToString();
            drRow["FCheckTime"] = DateTime.Now;
            drRow["FRemark"] = Dict.GetValue("FRemark", "").ToString();
            drRow["FOperator"] = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID.ToString();
            // Operator, IP address and reverse-resolved host are captured per row, so a bill with
            // many rows performs one host lookup per row.
            drRow["FOperatorIP"] = Request.UserHostAddress.Trim();
            drRow["FOperatorHost"] = GetCustomerName();
            drRow["FOperateTime"] = System.DateTime.Now;
            // The raw DetailChanged value is kept. CheckATSHolidayLength and CheckATSTripLength
            // compare it with the string "1".
            drRow["IsChangedDetail"] = Dict.GetValue("DetailChanged", "");

            return drRow;
        }

        /// <summary>
        /// Resolves the client's REMOTE_ADDR to a host name by reverse DNS. If the address does not
        /// parse or the lookup fails, the request's UserHostName is returned instead.
        /// </summary>
        private String GetCustomerName()
        {
            try
            {
                String IP = Request.ServerVariables["REMOTE_ADDR"];
                System.Net.IPAddress myIP = System.Net.IPAddress.Parse(IP);
                System.Net.IPHostEntry myEntry = System.Net.Dns.GetHostByAddress(myIP);
                return myEntry.HostName.Trim();
            }
            catch (Exception)
            {
                return Request.UserHostName;
            }
        }

        /// <summary>
        /// Maps one posted trip entry onto a new row. Unlike the holiday builder, an empty ID is
        /// allowed and leaves FTripID at the column's default. FTripDate defaults to the start date
        /// and is replaced by FTripDate's date part when one is sent.
        /// </summary>
        private DataRow SaveTripValue(KFO.Dictionary Dict, DataRow drRow, string BillID, string SheetNo, int No)
        {
            if (Dict.GetValue("ID", "").ToString() != "")
            {
                drRow["FTripID"] = Convert.ToInt32(Dict.GetValue("ID", "").ToString());
            }
            drRow["FEmpID"] = Dict.GetValue("EmpID", "").ToString();
            drRow["EmpCode"] = Dict.GetValue("EmpCode", "").ToString(); //暂时加个职员代码用于验证
            drRow["EmpName"] = Dict.GetValue("EmpName", "").ToString(); //暂时加个职员名称用于验证
            drRow["FBillID"] = BillID;
            drRow["FSheetNo"] = SheetNo;


            string rsStartDate = Dict.GetValue("StartDate", "").ToString();
            string rsEndDate = Dict.GetValue("EndDate", "").ToString();
            string rsFTripDate = Dict.GetValue("FTripDate", "").ToString();
            string rsStartTime = Dict.GetValue("StartTime", "").ToString();
            string rsEndTime = Dict.GetValue("EndTime", "").ToString();
            string startTime = Dict.GetValue("StartDate", "").ToString() + " " + rsStartTime;
            drRow["FStartTime"] = startTime != "" ? Convert.ToDateTime(startTime) : DateTime.MinValue;

            string endTime = Dict.GetValue("EndDate", "").ToString() + " " + rsEndTime;
            drRow["FEndTime"] = endTime != "" ? Convert.ToDateTime(endTime) : DateTime.MinValue;

            drRow["FTripDate"] =Convert.ToDateTime(rsStartDate).Date;
            if (rsFTripDate != "")
                drRow["FTripDate"] = Convert.ToDateTime(rsFTripDate).Date;

            string rsFTripLength = Dict.GetValue("FLength", "").ToString();
            drRow["FTripLength"] = rsFTripLength != "" ? Convert.ToDecimal(rsFTripLength) : Convert.ToDecimal(0);
            drRow["FUnit"] = Dict.GetValue("FUnit", "").ToString();
            string rsFRefLength = Dict.GetValue("FRefLength", "").ToString();
            drRow["FRefLength"] = rsFRefLength != "" ? Convert.ToDecimal(rsFRefLength) : Convert.ToDecimal(0);
            drRow["FStartAddress"] = Dict.GetValue("StartAddress", "").ToString();
            drRow["FEndAddress"] = Dict.GetValue("EndAddress", "").ToString();
            drRow["FReason"] = Dict.GetValue("FReason", "").ToString() != "" ? Dict.GetValue("FReason", "").ToString() : Guid.Empty.ToString();
            // Only "1" sets these two include flags. They are stored as booleans, and
            // CheckATSTripLength reads them back through ToString and compares with "True".
            drRow["FIsIncludeLegal"] = Dict.GetValue("IsLegal", "").ToString() == "1" ? true : false;
            drRow["FIsIncludeRest"] = Dict.GetValue("IsRest", "").ToString() == "1" ? true : false;
            switch (Request["Status"])
            {
                case "1":
                    Status = 2;
                    break;
                case "2":
                    Status = 5;
                    break;
                case "3":
                    Status = 3;
                    break;
                default:
                    Status = 1;
                    break;
            }

            drRow["FStatus"] = Status;
            drRow["FIsAgree"] = Dict.GetValue("FIsAgree", "").ToString() == "1" ? true : false;
            drRow["FCheckUser"] = base.EmployeeID;
            drRow["FAgreeUser"] = Dict.GetValue("SPUser", "").ToString();
            drRow["FCheckDate"] = DateTime.Now;
            drRow["FRemark"] = Dict.GetValue("FRemark", "").ToString();
            drRow["FOperator"] = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID.ToString();
            drRow["FOperatorIP"] = Request.UserHostAddress.Trim();
            drRow["FOperatorHost"] = GetCustomerName();
            drRow["FOperateTime"] = System.DateTime.Now;
            drRow["IsChangedDetail"] = Dict.GetValue("DetailChanged", "");

            return drRow;
        }

        /// <summary>
        /// Maps one posted overtime entry. Both ends are built from the single StartDate plus a day
        /// offset taken from startflag and endflag, so a shift that crosses midnight is expressed
        /// through the flags. For example, StartDate D, StartTime "22:00", startflag 0, EndTime
        /// "02:00" and endflag 1 give 22:00 on D to 02:00 on D+1. Both flags are required; an empty
        /// flag makes int.Parse throw.
        /// </summary>
        private DataRow SaveOverTimeValue(KFO.Dictionary Dict, DataRow drRow, string BillID, string SheetNo, int No)
        {
            if (Dict.GetValue("ID", "").ToString() != "")
            {
                drRow["FOverTimeID"] = Convert.ToInt32(Dict.GetValue("ID", "").ToString());
            }
            drRow["FEmpID"] = Dict.GetValue("EmpID", "").ToString();
            drRow["FBillID"] = BillID;
            drRow["FSheetNo"] = SheetNo;
            string rsStartDate = Dict.GetValue("StartDate", "").ToString();
            string rsStartTime = Dict.GetValue("StartTime", "").ToString();
            string rsEndTime = Dict.GetValue("EndTime", "").ToString();
            int startflag = int.Parse(Dict.GetValue("startflag", "").ToString());
            int endflag = int.Parse(Dict.GetValue("endflag", "").ToString());

            // FDateTime keeps only the start date, or DBNull when none is sent. The next two lines
            // carry full date-times.
            drRow["FDateTime"] = rsStartDate != "" ? DateTime.Parse(rsStartDate) : Convert.DBNull;
            drRow["FStartTime"] = DateTime.Parse(rsStartDate + " " + rsStartTime).AddDays(startflag);
            drRow["FEndTime"] = DateTime.Parse(rsStartDate + " " + rsEndTime).AddDays(endflag);

            // A blank rest time is stored as 0, whereas a blank length leaves FHours as DBNull.
            // FFactHours is always DBNull when the row is built.
            if (Dict.GetValue("FRestTime", "").ToString().Length > 0)
            {
                drRow["FRestTime"] = Convert.ToDecimal(Dict.GetValue("FRestTime", "").ToString());
            }
            else
            {
                drRow["FRestTime"] = 0;
            }


            if (Dict.GetValue("FLength", "").ToString().Length > 0)
            {
                drRow["FHours"] = Convert.ToDecimal(Dict.GetValue("FLength", "").ToString());
            }
            else
            {
                drRow["FHours"] = Convert.DBNull;
            }

            drRow["FFactHours"] = Convert.DBNull;
            // A non-empty reason must be a GUID string, since new Guid throws on anything else.
            // The same holds for FType below.
            drRow["FReason"] = Dict.GetValue("FReason", "").ToString() != "" ? new Guid(Dict.GetValue("FReason", "").ToString()) : Convert.DBNull;

            switch (Request["Status"])
            {
                case "1"://保存并提交
                    Status = 2;
                    break;
                case "2"://重新提交
                    Status = 5;
                    break;
                case "3"://保存并审批
                    Status = 3;
                    break;
                default://保存
                    Status = 1;
                    break;
            }

            drRow["FStatus"] = Status;
            drRow["FIsAgree"] = Dict.GetValue("FIsAgree", "").ToString() == "1" ? true : false;
            drRow["FAuditUser"] = base.EmployeeID;
            drRow["FAgreeUser"] = Dict.GetValue("SPUser", "").ToString();
            drRow["FAuditTime"] = DateTime.Now;
            drRow["FRemark"] = Dict.GetValue("FRemark", "").ToString();
            drRow["FOperator"] = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID.ToString();
            drRow["FOperatorIP"] = Request.UserHostAddress.Trim();
            drRow["FOperatorHost"] = GetCustomerName();
            drRow["FOperateTime"] = System.DateTime.Now;
            // FSubmitDate stores today's date without the time part, unlike the holiday row's full
            // timestamp.
            drRow["FSubmitDate"] = DateTime.Now.Date;

            if (Dict.GetValue("FType", "").ToString().Length>0)
            {
                drRow["FType"] = new Guid(Dict.GetValue("FType", "").ToString());
            }
            else
            {
                drRow["FType"] = Convert.DBNull;
            }

            return drRow;
        }

        /// <summary>
        /// Maps one posted edit-attendance entry. Every punch time is built through GetDateByFlag
        /// from the single FAttendDay plus a time and a day offset. FDutyFrom1 with FromFlag1 "1"
        /// therefore lands on the day after FAttendDay. A pair with either value blank becomes
        /// DBNull.
        /// </summary>
        private DataRow SaveEditAttendValue(KFO.Dictionary Dict, DataRow drRow, string BillID, string SheetNo)
        {
            if (Dict.GetValue("ID", "").ToString() != "")
            {
                drRow["FID"] = Convert.ToInt32(Dict.GetValue("ID", "").ToString());
            }
            drRow["FEmpID"] = Dict.GetValue("EmpID", "").ToString();
            drRow["FBillID"] = BillID;
            drRow["FSheetNo"] = SheetNo;
            // The reason GUID comes from FReasonID here, not from FReason as in the other
            // builders.
            if (Dict.GetValue("FReasonID", "").ToString().Length > 0)
            {
                drRow["FReason"] = new Guid(Dict.GetValue("FReasonID", "").ToString());
            }
            else
            {
                drRow["FReason"] = Convert.DBNull;
            }
            string FAttendDay = Dict.GetValue("FAttendDay", "").ToString();
            drRow["FAttendDay"] = FAttendDay != "" ? DateTime.Parse(FAttendDay) : Convert.DBNull;

            drRow["FTempFrom1"] = GetDateByFlag(FAttendDay, Dict, "FTempFrom1", "TempFromFlag1");
            drRow["FTempTo1"] = GetDateByFlag(FAttendDay, Dict, "FTempTo1", "TempToFlag1");
            drRow["FTempFrom2"] = GetDateByFlag(FAttendDay, Dict, "FTempFrom2", "TempFromFlag2");
            drRow["FTempTo2"] = GetDateByFlag(FAttendDay, Dict, "FTempTo2", "TempToFlag2");

            drRow["FDutyFrom1"] = GetDateByFlag(FAttendDay, Dict, "FDutyFrom1", "FromFlag1");
            drRow["FDutyTo1"] = GetDateByFlag(FAttendDay, Dict, "FDutyTo1", "ToFlag1");

            drRow["FDutyFrom2"] = GetDateByFlag(FAttendDay, Dict, "FDutyFrom2", "FromFlag2");
            drRow["FDutyTo2"] = GetDateByFlag(FAttendDay, Dict, "FDutyTo2", "ToFlag2");

            drRow["FDutyFrom3"] = GetDateByFlag(FAttendDay, Dict, "FDutyFrom3", "FromFlag3");
            drRow["FDutyTo3"] = GetDateByFlag(FAttendDay, Dict, "FDutyTo3", "ToFlag3");

            drRow["FDutyFrom4"] = GetDateByFlag(FAttendDay, Dict, "FDutyFrom4", "FromFlag4");
            drRow["FDutyTo4"] = GetDateByFlag(FAttendDay, Dict, "FDutyTo4", "ToFlag4");

            drRow["FDutyFrom5"] = GetDateByFlag(FAttendDay, Dict, "FDutyFrom5", "FromFlag5");
            drRow["FDutyTo5"] = GetDateByFlag(FAttendDay, Dict, "FDutyTo5", "ToFlag5");

            switch (Request["Status"])
            {
                case "1"://保存并提交
                    Status = 2;
                    break;
                case "2"://重新提交
                    Status = 5;
                    break;
                case "3"://保存并审批
                    Status = 3;
                    break;
                default://保存
                    Status = 1;
                    break;
            }

            drRow["FStatus"] = Status;
            drRow["FCheckUser"] = base.EmployeeID;
            drRow["FCheckTime"] = DateTime.Now;
            drRow["FRemark"] = Dict.GetValue("FRemark", "").ToString();
            drRow["FIsAgree"] = Dict.GetValue("FIsAgree", "").ToString() == "1" ? true : false;
            drRow["FAgreeUser"] = Dict.GetValue("SPUser", "").ToString();
            // FIsBalance always starts false for rows saved here.
            drRow["FIsBalance"] = false;
            drRow["FOperator"] = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID.ToString();
            drRow["FOperatorIP"] = Request.UserHostAddress.Trim();
            drRow["FOperatorHost"] = GetCustomerName();
            drRow["FOperateTime"] = System.DateTime.Now;

            return drRow;
        }

        /// <summary>
        /// Builds a date-time from dateValue plus the entry's time field, shifted by the whole
        /// number of days in the flag field. For example, dateValue D, time "08:30" and flag "-1"
        /// give 08:30 on the day before D. If either the time or the flag is empty, the result is
        /// DBNull; a non-numeric flag makes int.Parse throw.
        /// </summary>
        private object GetDateByFlag(string dateValue, KFO.Dictionary dict, string timeField, string flagField)
        {
            string timeValue = dict.GetValue(timeField, "").ToString();
            string flagValue = dict.GetValue(flagField, "").ToString();
            if (string.IsNullOrEmpty(timeValue) || string.IsNullOrEmpty(flagValue))
            {
                return DBNull.Value;
            }
            return DateTime.Parse(dateValue + " " + timeValue).AddDays(int.Parse(flagValue));
        }

        /// <summary>
        /// 提交考勤流程
        /// </summary>
        /// <returns>这里返回流程提交的结果</returns>
        private string SubmitATSFlowData()
        {
            // Submits a bill to the workflow in several steps. It rejects a bill whose status is
            // already non-zero, saves the bill, sets the batch status, and gives each sub-bill an
            // ID if it has none. Then it starts the process or processes. The result is the last
            // start's text ("instance@"), "choosenext@xml" or "choosenextman@xml" when the user
            // must choose, or an error text.
            string rst = "OK";

            string[] sa;

            Guid subBillID = new Guid();
            int infoID = 0;
            string processDefId = Request.QueryString["ProcessID"];//系统参数中所配置的流程方案 

            DataTable dt = new DataTable();
            BillID = Request["BillID"];
            if (BillID == "")
            {
                BillID = System.Guid.NewGuid().ToString();
            }
            // A non-zero status means the bill has already gone to the workflow. The returned text
            // starts with '@', so the message sits in the error part that callers split out.
            int status = ATSSubjectInfo.GetStatusByBillID(new System.Guid(BillID));
            if (status != 0)
            {
                rst = "@" + HRResource.GetResource("该流程已经提交到工作流!", "009019050294");
                return rst;
            }
            // SaveATSFlowData reads BillID from the request again and, when it is empty, assigns
            // its own new GUID. From here on the field holds the ID the rows were actually saved
            // under, not the one checked above.
            rst = SaveATSFlowData();//保存临时单据
            // A save result without '@' is an exception message from the save and goes back
            // unchanged.
            if (rst.IndexOf("@") == -1)//参数包含“@”时
            {
                return rst;
            }
            sa = rst.Split('@');//将传入的参数转为数组

            if (sa[1].Length <= 0)//如果是空时
            {
                #region 流程主体
                try
                {
                    ATSFlowObjBF atsFlowObj = new ATSFlowObjBF();
                    dt = atsFlowObj.GetBatchBillList(BillID, ServiceType);

                    // The batch status is set to 1 before any process starts.
                    // CancelSubmitATSFlowDataByChooseNext sets it back to 0 when the user abandons
                    // the choice.
                    atsFlowObj.SetBatchBillStatus(new System.Guid(BillID), 1);
                    int type = Convert.ToInt32(ServiceType);
                    // With the IsATSWFSetting profile off, one process is started per sub-bill
                    // inside the loop. With it on, the loop only assigns sub-bill IDs, and a
                    // single process starts afterwards for the last row's sub-bill. Three rows
                    // therefore give three processes in the first case and one in the second.
                    bool isATSWFSetting = BaseInfo.IsSystemProfileSetTrue("IsATSWFSetting");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string temp = dt.Rows[i]["FSubBillID"].ToString().Trim();
                        infoID = Convert.ToInt32(dt.Rows[i]["FInfoID"].ToString());
                        // A sub-bill without an ID gets a new GUID. It is written back through
                        // UpDateSubBillID, so the stored row and the workflow object share the
                        // same ID.
                        if (temp.Length == 0)
                        {
                            subBillID = System.Guid.NewGuid();
                            atsFlowObj.UpDateSubBillID(infoID, subBillID, type);
                        }
                        else
                        {
                            subBillID = new Guid(temp);
                        }
                        if (!isATSWFSetting)
                        {
                            atsFlowObj.ID = subBillID;
                            rst = SubmitATSSingleFlowData(atsFlowObj, processDefId, subBillID, type);
                        }
                    }
                    if (isATSWFSetting)
                    {
                        atsFlowObj.ID = subBillID;
                        rst = SubmitATSSingleFlowData(atsFlowObj, processDefId, subBillID, type);
                    }
                }
                catch (Exception ex)
                {
                    // The error message is appended to whatever rst already held. A failure after
                    // a process start therefore keeps that start's text ahead of the message.
                    rst = rst + base.EscapeString(ex.Message);
                    return rst;
                }
                #endregion
            }
            // Only the marker from the last SubmitATSSingleFlowData call is checked. The XML,
            // however, holds one Approve element for each sub-bill that was processed in choose
            // mode.
            if (rst == "choosenext" || rst == "choosenextman")
            {
                return rst + "@" + _xmlnextActivityDoc.InnerXml;
            }

            return rst;
        }







        /// <summary>
        /// Starts the workflow for one sub-bill. It builds the link URL and a localised title
        /// containing Subject, sets the object name by type, and reads the first tool activity's
        /// out mode once per request. If that activity allows choosing a participant, or splits
        /// with Or, the process is started through StartProcessByChooseActivity and that method's
        /// marker is returned. Otherwise the process starts directly and the bill status is set to
        /// 2, or to 5 when the engine reports the flow already closed and completed; the instance
        /// ID followed by '@' is returned.
        /// </summary>
        private string SubmitATSSingleFlowData(ATSFlowObjBF objBus, string processDefId, System.Guid subBillID, int type)
        {
            string rst = "";
            string url = "";
            string result = "";
            string title = "";
            // Holiday and trip bills link to the Ext page; overtime and edit-attendance link to
            // the other page.
            if (ServiceType != "3" && ServiceType != "4")
            {
                url = "WfATSHolidayExt.aspx";
            }
            else
            {
                url = "WfATSHoliday.aspx";
            }
            // Only Subject is URL-encoded; the other values go into the query string unchanged.
            url = "ATSManage/" + url + "?&serviceType=" + ServiceType + "&BillId=" + BillID + "&Subject=" +
                            Server.UrlEncode(Subject) + "&Approved=1" + "&ProcessID=" + processDefId;

            Employee emp = CurrentEmployee;
            User us = emp.User;

            // A type outside 1 to 4 leaves the title empty and the object name as it was.
            switch (type)
            {
                case 1:
                    title = HRResource.GetResource("考勤职员假期申请-{0}", "009019033311");
                    title = String.Format(title, Subject);
                    objBus.ObjectName = HOLIDAYOBJECTNAME;
                    break;
                case 2:
                    title = HRResource.GetResource("考勤职员出差申请-{0}", "009019033312");
                    title = String.Format(title, Subject);
                    objBus.ObjectName = TRIPOBJECTNAME;
                    break;
                case 3:
                    title = HRResource.GetResource("考勤职员加班申请-{0}", "009019033313");
                    title = String.Format(title, Subject);
                    objBus.ObjectName = OVERTIMEOBJECTNAME;
                    break;
                case 4:
                    title = HRResource.GetResource("考勤职员补签卡申请-{0}", "009019056430");
                    title = String.Format(title, Subject);
                    objBus.ObjectName = EDITATTENDOBJECTNAME;
                    break;
                default:
                    break;

            }


            #region 获取下一活动的方式
            WfClientManager client = new WfClientManager();
            Activity activity;
            // Only the first call in a request asks the workflow client. Every branch below sets
            // isConverted, so later sub-bills reuse the cached mode.
            if (!isConverted)
            {
                //获取第一个工具活动的外出方式
                _splitType = client.Client.GetFirstToolActivityOutMode(processDefId, out activity);
                _isAllowChooseParticipant = activity.IsAllowChooseParticipant;
            }

            if (_isAllowChooseParticipant)
            {
                //选择下一处理人
                isConverted = true;
                return StartProcessByChooseActivity(processDefId, us.Owner.Name, objBus, url, title, type, 1);
            }
            else if (_splitType == SplitType.Or)
            {
                //选择下一活动
                isConverted = true;
                return StartProcessByChooseActivity(processDefId, us.Owner.Name, objBus, url, title, type, 0);
            }
            else
            {
                isConverted = true;
                // The returned instance ID is parsed with new Guid for ChkFlowCompleted below, so
                // the start has to return a GUID string.
                result = ProcessManage.StartProcess(processDefId, us.Owner.Name, objBus, url, title);
                // 设置单据生成状态
                objBus.SetBillStatus(subBillID, 2, type);
                // chk BizObj 工作流引擎是否确认关闭
                rst = objBus.ChkFlowCompleted(new System.Guid(result), new System.Guid(base.UserID));
                // The comparison ignores case, so "Closed.Completed" also counts as completed.
                if (rst.ToLower() == "closed.completed")
                {
                    // 更新 BizObj 状态 -- 说明流程被自动审批通过
                    objBus.SetBillStatus(subBillID, 5, type);
                }
                // The trailing '@' makes the caller's split find an empty error part.
                return result + "@";
            }
            #endregion
        }


        /// <summary>
        /// Resubmits a returned bill. It saves the bill, then resubmits its workflow assignments
        /// through ReSubmitEvent. It returns "choosenextman@xml" or "choosenext@xml" when the user
        /// must choose; otherwise it marks the request's message as dealt with and returns the save
        /// result. Any exception text is appended to the result.
        /// </summary>
        private string ReSubmitFlow()
        {
            string rst = "OK";
            rst = SaveATSFlowData();

            if (rst.IndexOf("@") == -1)//参数包含“@”时
            {
                return rst;
            }




           
            string[] sa = rst.Split('@');

            // A result that contains '@' splits into at least two parts, so the index below always
            // exists.
            if (sa.Length > 1)
            {
                if (sa[1].Length <= 0)
                {
                    try
                    {
                            #region 重新提交工作流
                            ReSubmitEvent();//重新提交工作流
                            // These fields are filled during ReSubmitEvent. If no assignment
                            // reached the workflow lookup, they keep their defaults, and this
                            // branch falls through to marking the message as dealt with.
                            if (_isAllowChooseParticipant)
                            {
                                rst = "choosenextman@" + _xmlnextActivityDoc.InnerXml;
                            }
                            else if (_splitType == SplitType.Or)
                            {
                                rst = "choosenext@" + _xmlnextActivityDoc.InnerXml;
                            }
                            else
                            {
                                // A missing msgid makes new Guid throw; the catch below appends
                                // that message to the result.
                                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(new Guid(Request["msgid"]));
                            }
                            #endregion
                    }
                    catch (Exception ex)
                    {
                        rst = rst + base.EscapeString(ex.Message);
                    }
                }
            }
            return rst;
        }

        /// <summary>
        /// Resubmits every assignment bound to the request's message. With none bound, only the
        /// assignment and business object named in the request are resubmitted. For bills from the
        /// older workflow, the first sub-bill is attached to the request's assignment, all
        /// sub-bills are bound to the message and the list is reloaded; a missing ProcessID is then
        /// taken from the assignment's information. Each bound row without an assignment ID starts
        /// a fresh process, and the rest go through ReSubmitSingleEvent.
        /// </summary>
        private void ReSubmitEvent()
        {
            // msgid must be a GUID string, and it is parsed before anything else is changed.
            Guid msgID = new Guid(Request["msgid"]);
            string processDefId = Request.QueryString["ProcessID"];//系统参数中所配置的流程方案  
            ATSFlowObjBF atsFlowObj = new ATSFlowObjBF();
            DataTable dtAssignment = atsFlowObj.GetAssignmentsByMsgID(msgID);
            if (dtAssignment.Rows.Count == 0)
            {
                ReSubmitSingleEvent(processDefId, Request["assignmentId"], Request["BizObjId"]);
                return;
            }
            ATSSubjectInfo atsSubject = new ATSSubjectInfo();
            // SaveATSFlowData has already set BillID, so it holds a GUID string here.
            Guid billId = new Guid(BillID);
            if (atsSubject.IsOldWokflowBill(billId))
            {
                DataTable atsData = atsFlowObj.GetBatchBillList(BillID, ServiceType);
                DataRowCollection rows = atsData.Rows;

                // Only the first sub-bill is tied to the request's existing assignment. After the
                // reload, rows that come back without an assignment ID start new processes in the
                // loop below.
                atsFlowObj.UpdateSubBillIDForAssignment((Guid)rows[0]["FSubBillID"], Request["assignmentId"]);
                for (int i = 0; i < rows.Count; i++)
                {
                    atsFlowObj.BindBizDataToMsg(msgID, (Guid)rows[i]["FSubBillID"]);
                }
                dtAssignment = atsFlowObj.GetAssignmentsByMsgID(msgID);

                if (string.IsNullOrEmpty(processDefId))
                {
                    Hashtable ht = GetWfAssignmentInfo(Request["assignmentId"]);
                    processDefId = (string)ht["ProcessDefId"];
                }
            }
            foreach (DataRow dr in dtAssignment.Rows)
            {
                // An assignment ID that is DBNull or empty means the sub-bill has no running
                // assignment, so a new process is started for it instead of a resubmit.
                if ((dr["FAssignmentID"] == DBNull.Value) || (string.IsNullOrEmpty((string)dr["FAssignmentID"])))
                {
                    atsFlowObj.ID = (Guid)dr["FSubBillID"];
                    SubmitATSSingleFlowData(atsFlowObj, processDefId, atsFlowObj.ID, int.Parse(ServiceType));
                    continue;
                }
                ReSubmitSingleEvent(processDefId, (string)dr["FAssignmentID"], dr["FSubBillID"].ToString());
            }
        }


        /// <summary>
        /// Resubmits one assignment. In choose-participant or Or-split mode it only collects the
        /// choice data for this sub-bill into the Type 1 group of the XML, through
        /// GetATSApproveInfo. Otherwise it submits the assignment at once under the object name for
        /// ServiceType. An unknown ServiceType returns without submitting anything.
        /// </summary>
        private void ReSubmitSingleEvent(string processDefId, string assignmentID, string bizObjID)
        {
            #region 获取下一环节方式-决定选择环节界面
            WfClientManager client = new WfClientManager();
            Activity activity;
            if (!isConverted)
            {
                _splitType = client.Client.GetFirstToolActivityOutMode(processDefId, out activity);
                _isAllowChooseParticipant = activity.IsAllowChooseParticipant;
            }

            if (_isAllowChooseParticipant)
            {
                //选择下一处理人
                isConverted = true;
                GetATSApproveInfo(assignmentID, bizObjID, int.Parse(ServiceType), 1);
                return;
            }
            else if (_splitType == SplitType.Or)
            {
                //选择下一活动
                isConverted = true;
                GetATSApproveInfo(assignmentID, bizObjID, int.Parse(ServiceType), 0);
                return;
            }
            else
            {
                //无选择环节选择处理人时
                base.AssignmentID = assignmentID;
                base.Operation = "EditFixedBill";
                string bizName;
                switch (ServiceType)
                {
                    case "1":
                        bizName = HOLIDAYOBJECTNAME;
                        break;
                    case "2":
                        bizName = TRIPOBJECTNAME;
                        break;
                    case "3":
                        bizName = OVERTIMEOBJECTNAME;
                        break;
                    case "4":
                        bizName = EDITATTENDOBJECTNAME;
                        break;
                    default:
                        return;
                }
                base.SubmitAssignment(bizObjID, bizName, "");

            }
            #endregion
        }

        /// <summary>
        /// Runs DeleteData inside a RunInTransaction. Returns "OK" when it finishes and the
        /// exception message when it throws.
        /// </summary>
        private string DeleteATSFlowData()
        {
            try
            {
                RunInTransaction atsDelTran = new RunInTransaction();
                RunInTransactionDelegate dele = new RunInTransactionDelegate(DeleteData);

                atsDelTran.Run(dele);
                return "OK";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Deletes one detail by its numeric ID and service type. If the detail may be removed from
        /// its workflow message, it is unbound first; when that yields an assignment ID, the
        /// related process instance is deleted too. Whether or not the workflow step ran, the
        /// detail itself is deleted afterwards.
        /// </summary>
        private void DeleteData()
        {
            ServiceType = Request["serviceType"];
            int ID = Convert.ToInt32(Request["ID"]);
            ATSSubjectInfo atsSubject = new ATSSubjectInfo();
            ATSFlowObjBF atsFlowObj = new ATSFlowObjBF();
            if (atsFlowObj.CanDeleteBizData(ID, ServiceType))
            {
                string assignmentID = (string)atsFlowObj.DeleteBizDataFromMsg(ID, ServiceType);
                if (!string.IsNullOrEmpty(assignmentID))
                {
                    WfClientManager mgr = new WfClientManager();
                    mgr.Client.DeleteProcessInstance(assignmentID);
                }
            }
            atsSubject.DeleteATSFlowDataByID(ID, ServiceType);

        }

        /// <summary>
        /// 开始流程实施
        /// </summary>
        /// <param name="processId">流程Id</param>
        /// <param name="employeeName">启动流程的人</param>
        /// <param name="atsFlowObject">业务对象</param>
        /// <param name="url">页面链接地址</param>
        /// <param name="title">流程标题</param>
        private string StartProcessByChooseActivity(string processId, string employeeName, ATSFlowObjBF atsFlowObject,
                                          string url, string title, int type, int showFlag)
        {
            // Only one of these is filled, depending on showFlag. AssemblyNextActivityInfo reads
            // only the one that matches the flag, so the other may stay null.
            ArrayList nextActivityLst = null;
            Hashtable nextParticipantInfo = null;

            string result;
            string assignmentId;

            // showFlag 0 starts the process with the overload that returns the next activities.
            // Any other value uses the overload that returns each next activity with its candidate
            // participants. Neither path changes the bill status here, unlike the direct start.
            // The returned marker has no '@'; SubmitATSFlowData appends one and the XML.
            if (showFlag == 0)
            {   //选择下一处理活动
                result = ProcessManage.StartProcess(processId, employeeName, atsFlowObject, url, title, out assignmentId, out nextActivityLst);
                AssemblyNextActivityInfo(nextActivityLst, nextParticipantInfo, processId, result, assignmentId, atsFlowObject, type, showFlag);
                return "choosenext";
            }
            //选择下一处理人
            result = ProcessManage.StartProcess(processId, employeeName, atsFlowObject, url, title, out assignmentId, out nextParticipantInfo);
            AssemblyNextActivityInfo(nextActivityLst, nextParticipantInfo, processId, result, assignmentId, atsFlowObject, type, showFlag);
            return "choosenextman";
        }

        /// <summary>
        /// 组装下一处理活动节点的信息
        /// </summary>
        /// <param name="nextActivityLst">选择时的下一处理活动集合</param>
        /// <param name="nextParticipantInfo">选择时的下一处理活动节点的处理人</param>
        /// <param name="processId">流程方案实例化Id</param>
        /// <param name="processInstId">流程实例Id</param>
        /// <param name="assignmentId">任务Id</param>
        /// <param name="atsFlowObject">流程实例对象-业务对象</param>
        /// <param name="type">单据类型（1-假期 2-出差 3-加班 4-补签卡）</param>
        /// <param name="showWhat">展现内容(0代表活动设置页面；1代表处理人设置页面)</param>
        private void AssemblyNextActivityInfo(ArrayList nextActivityLst, Hashtable nextParticipantInfo,
                                              string processId, string processInstId, string assignmentId,
                                              ATSFlowObjBF atsFlowObject, int type, int showWhat)
        {
            // These hold display values from the first detail row. Only the ones for the given
            // type are filled, and only those are written as attributes.
            string empCode = "";
            string empName = "";
            string holidayType = "";
            string startTime = "";
            string endTime = "";//补签卡申请时没有这两个值而有FAttendDay 和 FReason
            string FAttendDay = "";
            string FReason = "";
            string fromDate = "";
            string toTime = "";

            DataTable subListData = null;
            if (type == 1)
            {
                // When the sub-bill has no detail row, the method returns without adding an
                // Approve element, so that sub-bill is absent from the XML sent to the client.
                subListData = WfATSHolodayBF.GetHolidayInfo(atsFlowObject.ID);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();
                holidayType = dr["HolidayType"].ToString();
                startTime = dr["StartDate"].ToString();
                endTime = dr["EndDate"].ToString();
            }
            else if (type == 2)
            {
                subListData = WfATSTripsBF.GetTriptInfo(atsFlowObject.ID);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();
                startTime = dr["StartDate"].ToString();
                endTime = dr["EndDate"].ToString();
            }
            else if (type == 3)
            {
                subListData = WfATSOverTimesBF.GetOverTiemInfo(atsFlowObject.ID);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();
                startTime = dr["StartDate"].ToString();
                // Overtime reports the start date plus short start and end times, instead of a
                // start date and an end date.
                fromDate = ((DateTime)dr["StartTime"]).ToShortTimeString();
                toTime = ((DateTime)dr["EndTime"]).ToShortTimeString();
            }
            else if (type == 4)
            {
                subListData = WfATSEmpAttendBF.GetEmpEditAttendInfo(atsFlowObject.ID);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();
                // Edit-attendance reports the attendance day, formatted by GetDateStr and empty
                // when DBNull, together with the reason.
                FAttendDay = GetDateStr(dr["FAttendDay"]);
                FReason = dr["FReason"].ToString();
            }

            XmlElement xmlRootElement;
            XmlElement xmlApproveElement;
            // The document is created once per request. Root holds BillId and an Approves element
            // with Type 0, the group for newly started processes. GetATSApproveInfo adds a Type 1
            // group to the same document for resubmitted assignments.
            if (_xmlnextActivityDoc == null)
            {
                _xmlnextActivityDoc = new XmlDocument();
                xmlRootElement = _xmlnextActivityDoc.CreateElement("Root");

                XmlElement xmlBillIdElement = _xmlnextActivityDoc.CreateElement("BillId");
                xmlBillIdElement.InnerText = BillID;
                xmlRootElement.AppendChild(xmlBillIdElement);

                xmlApproveElement = _xmlnextActivityDoc.CreateElement("Approves");
                xmlApproveElement.SetAttribute("Type", "0");
                xmlRootElement.AppendChild(xmlApproveElement);

                _xmlnextActivityDoc.AppendChild(xmlRootElement);
            }
            else
            {
                xmlRootElement = (XmlElement)_xmlnextActivityDoc.SelectSingleNode("/Root");
                // When the document already exists, possibly created by GetATSApproveInfo, the
                // Type 0 group is reused or added. New approvals therefore never land in the Type
                // 1 group.
                XmlNode node = _xmlnextActivityDoc.SelectSingleNode("/Root/Approves[@Type='0']");
                if (node == null)
                {
                    xmlApproveElement = _xmlnextActivityDoc.CreateElement("Approves");
                    xmlApproveElement.SetAttribute("Type", "0");
                    xmlRootElement.AppendChild(xmlApproveElement);
                }
                else
                {
                    xmlApproveElement = (XmlElement)node;
                }

            }

            XmlElement approveElement = _xmlnextActivityDoc.CreateElement("Approve");
            // New processes get a fresh random Id. ReStartATSFlowDataByChooseNext reads Id as a
            // storage ID only for Type 1 entries.
            approveElement.SetAttribute("Id", System.Guid.NewGuid().ToString());
            approveElement.SetAttribute("EmpCode", empCode);
            approveElement.SetAttribute("EmpName", empName);
            if (type == 1)
            {
                approveElement.SetAttribute("HolidayType", holidayType);
                approveElement.SetAttribute("StartDate", startTime);
                approveElement.SetAttribute("EndDate", endTime);
            }
            else if (type == 2)
            {
                approveElement.SetAttribute("StartDate", startTime);
                approveElement.SetAttribute("EndDate", endTime);
            }
            else if (type == 3)
            {
                approveElement.SetAttribute("StartDate", startTime);
                approveElement.SetAttribute("StartTime", fromDate);
                approveElement.SetAttribute("EndTime", toTime);
            }
            else if (type == 4)
            {
                approveElement.SetAttribute("FAttendDay", FAttendDay);
                approveElement.SetAttribute("FReason", FReason);
            }

            XmlElement activitysElement = _xmlnextActivityDoc.CreateElement("NextActivitys");
            //写入选择下一处理活动节点设置

            if (showWhat == 0)
            {
                // showWhat 0 lists the next activities with only their Id and Name.
                foreach (Activity nextActivity in nextActivityLst)
                {
                    XmlElement activityElement = _xmlnextActivityDoc.CreateElement("Activity");
                    activityElement.SetAttribute("Id", nextActivity.Id);
                    activityElement.SetAttribute("Name", nextActivity.Name);
                    activitysElement.AppendChild(activityElement);
                }
            }
            else
            {
                // Otherwise each key is a next activity and each value is its set of candidate
                // participants. Every participant is written with its employee ID and name, its
                // position name and the position's organisation unit full name.
                foreach (DictionaryEntry de in nextParticipantInfo)
                {
                    //决定码表下的下一处理活动节点集合
                    Activity nextActivity = de.Key as Activity;

                    XmlElement activityElement = _xmlnextActivityDoc.CreateElement("Activity");
                    activityElement.SetAttribute("Id", nextActivity.Id);
                    activityElement.SetAttribute("Name", nextActivity.Name);
                    activitysElement.AppendChild(activityElement);
                    WfResourceCollection assinments = de.Value as WfResourceCollection;
                    foreach (WfResource quan in assinments)
                    {
                        Employee employee = new Employee(new Guid(quan.Key));
                        XmlElement participantElement = _xmlnextActivityDoc.CreateElement("Participant");
                        participantElement.SetAttribute("EM_ID", quan.Key);
                        participantElement.SetAttribute("EmployeeName", employee.Name);
                        string comName = "";
                        string positionName = "";
                        Position position = new Position(new Guid(quan.ResourcePostionId));
                        if (position != null)
                        {
                            positionName = position.Name;
                            comName = position.OrgUnitFullName;
                        }
                        participantElement.SetAttribute("UnitFullName", comName);
                        participantElement.SetAttribute("PositionName", positionName);
                        activityElement.AppendChild(participantElement);
                        // Appending a node that is already a child moves it to the end rather than
                        // copying it, so each Activity still appears once in NextActivitys.
                        activitysElement.AppendChild(activityElement);
                    }
                }
            }

            // The Approve element ends up as NextActivitys, AssignmentId, ProcessDefId,
            // ProcessInstId, ObjectName, then empty NextActivityId and ParticipantId for the
            // client to fill in. SubmitATSFlowDataByChooseNext and ReStartATSFlowDataByChooseNext
            // read all of these back except ProcessDefId.
            approveElement.AppendChild(activitysElement);


            activitysElement = _xmlnextActivityDoc.CreateElement("AssignmentId");
            activitysElement.InnerText = assignmentId;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ProcessDefId");
            activitysElement.InnerText = processId;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ProcessInstId");
            activitysElement.InnerText = processInstId;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ObjectName");
            activitysElement.InnerText = atsFlowObject.ObjectName;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("NextActivityId");
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ParticipantId");
            approveElement.AppendChild(activitysElement);

            xmlApproveElement.AppendChild(approveElement);
        }

        /// <summary>
        /// Turns a day offset into a localised word: "0" gives today, "1" tomorrow and "-1"
        /// yesterday. DBNull and any other value give an empty string.
        /// </summary>
        private string GetIntStr(object rowData)
        {
            if (rowData == DBNull.Value)
                return "";
            if (rowData.ToString() == "0")
            {
                return HRResource.GetResource("今天", "009019056625");
            }
            else if (rowData.ToString() == "1")
            {
                return HRResource.GetResource("明天", "009019056626");
            }
            else if (rowData.ToString() == "-1")
            {
                return HRResource.GetResource("昨天", "009019056627");
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// Returns the value's text, or an empty string for DBNull.
        /// </summary>
        private string GetTimeStr(object rowData)
        {

            if (rowData == DBNull.Value)
                return "";
            return rowData.ToString();
        }

        /// <summary>
        /// Formats a date cell with the current culture's short date pattern, or returns an empty
        /// string for DBNull. Any other non-date value fails the cast.
        /// </summary>
        private string GetDateStr(object rowData)
        {
            if (rowData == DBNull.Value)
                return "";
            return ((DateTime)rowData).ToShortDateString();
        }

        /// <summary>
        /// 提交考勤选择流程
        /// </summary>
        /// <returns></returns>
        private string SubmitATSFlowDataByChooseNext()
        {
            // Completes each newly started assignment with the activity and participant the user
            // picked. The posted XML is the one built by AssemblyNextActivityInfo, with
            // NextActivityId and ParticipantId filled in. The first Approves element is used,
            // whatever its Type. Returns "1|" followed by the last process instance ID, or the
            // exception message on failure.
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(Request.InputStream);

            XmlNode approveInstNode = xdoc.SelectSingleNode("/Root/Approves");
            string procIstId = Guid.Empty.ToString();

            try
            {
                foreach (XmlNode activityRow in approveInstNode.ChildNodes)
                {
                    XmlNode actNode = activityRow.SelectSingleNode("NextActivityId");
                    string nextActivityId = actNode.InnerText;
                    actNode = activityRow.SelectSingleNode("ParticipantId");
                    string nextParticipantId = actNode.InnerText;
                    actNode = activityRow.SelectSingleNode("AssignmentId");
                    string assignmentId = actNode.InnerText;
                    actNode = activityRow.SelectSingleNode("ProcessInstId");
                    // Each entry overwrites procIstId, so with several entries the result carries
                    // only the last instance ID.
                    procIstId = actNode.InnerText;
                    actNode = activityRow.SelectSingleNode("ObjectName");
                    string objName = actNode.InnerText;
                    AssignmentManager.CompleteAssignment(assignmentId, procIstId, objName, nextActivityId, nextParticipantId);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "1|" + procIstId;
        }



        /// <summary>
        ///重新提交考勤选择流程
        /// 1. 找活动节点
        /// 2. 跳转
        /// </summary>
        /// <returns></returns>
        private string ReStartATSFlowDataByChooseNext()
        {
            // 加载data
            XmlDocument xdoc = new XmlDocument();
            // Finishes a resubmission once the user's choices come back. Type 1 entries, gathered
            // by GetATSApproveInfo, resubmit existing assignments with the entry's Id as the
            // business object. Type 0 entries, gathered by AssemblyNextActivityInfo for sub-bills
            // that needed a new process, complete the new assignments. Either group may be absent.
            // An exception in either loop returns its message before the message status is
            // touched.
            xdoc.XmlResolver = null;
            xdoc.Load(Request.InputStream);

            // 获取data

            XmlNode approveBillNode = xdoc.SelectSingleNode("/Root/Approves[@Type='1']");
            try
            {
                if (approveBillNode != null)
                {
                    foreach (XmlNode activityRow in approveBillNode.ChildNodes)
                    {
                        string storageID = activityRow.Attributes["Id"].Value;
                        XmlNode actNode = activityRow.SelectSingleNode("NextActivityId");
                        string nextActivityId = actNode.InnerText;
                        actNode = activityRow.SelectSingleNode("ParticipantId");
                        string nextParticipantId = actNode.InnerText;
                        actNode = activityRow.SelectSingleNode("AssignmentId");
                        string assignmentId = actNode.InnerText;

                        actNode = activityRow.SelectSingleNode("ObjectName");
                        string objName = actNode.InnerText;

                        // AssignmentID and Operation are set on the base page for every entry
                        // before SubmitAssignment, because each entry carries its own assignment.
                        base.AssignmentID = assignmentId;
                        base.Operation = "EditFixedBill";

                        //处理对象ID
                        base.SubmitAssignment(storageID, objName, "", nextActivityId, nextParticipantId);
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }


            // 找活动节点
            XmlNode approveInstNode = xdoc.SelectSingleNode("/Root/Approves[@Type='0']");
            // Handled as in SubmitATSFlowDataByChooseNext, but limited to the Type 0 group; the
            // instance ID is not returned here.
            string procIstId = Guid.Empty.ToString();
            try
            {
                if (approveInstNode != null)
                {
                    foreach (XmlNode activityRow in approveInstNode.ChildNodes)
                    {
                        XmlNode actNode = activityRow.SelectSingleNode("NextActivityId");
                        string nextActivityId = actNode.InnerText;
                        actNode = activityRow.SelectSingleNode("ParticipantId");
                        string nextParticipantId = actNode.InnerText;
                        actNode = activityRow.SelectSingleNode("AssignmentId");
                        string assignmentId = actNode.InnerText;
                        actNode = activityRow.SelectSingleNode("ProcessInstId");
                        procIstId = actNode.InnerText;
                        actNode = activityRow.SelectSingleNode("ObjectName");
                        string objName = actNode.InnerText;
                        AssignmentManager.CompleteAssignment(assignmentId, procIstId, objName, nextActivityId, nextParticipantId);
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            // Clearing the message comes last, so it happens only after every assignment above has
            // been submitted or completed without an exception.
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(new Guid(Request["msgid"]));//重提时才清除消息
            return "1";
        }

        /// <summary>
        /// Collects the choice data for one resubmitted assignment into the Type 1 group of the
        /// shared XML. It loads the assignment and throws a localised error when the assignment or
        /// its activity instance is missing. It then reads the sub-bill's first detail row; no row,
        /// or a row in status 6, adds nothing. Next activities or participants are fetched for the
        /// "Edit" action. The entry's Id is the sub-bill ID, which ReStartATSFlowDataByChooseNext
        /// passes back as the business object.
        /// </summary>
        private void GetATSApproveInfo(string assignmentId, string subBillIdAsObjectId, int type, int showWhat)
        {
            WfAssignment assignemnt = WfAssignmentManager.GetWfAssignment(assignmentId);
            WfActivity actInst = (null == assignemnt) ? null : assignemnt.Activity;
            if (null == actInst)
            {
                throw new Exception(HRResource.GetResource("系统找不到当前活动节点实例，流程实例可能被系统管理员删除了！", "009001024340"));
            }
            string processDefId = assignemnt.ProcessDefId;
            string processInstId = assignemnt.ProcessInstId;

            string empCode = "";
            string empName = "";
            string holidayType = "";
            string startTime = "";
            string endTime = "";
            string FAttendDay = "";
            string FReason = "";
            string fromTime = "";
            string toTime = "";
            string objName = "";

            DataTable subListData;
            Guid subBillId = new Guid(subBillIdAsObjectId);
            if (type == 1)
            {
                subListData = WfATSHolodayBF.GetHolidayInfo(subBillId);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                // Rows in status 6 are left out of the XML, so ReStartATSFlowDataByChooseNext,
                // which iterates only the posted entries, never submits them.
                if (dr["FStatus"].ToString() == "6")
                {

                    return;
                }
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();
                holidayType = dr["HolidayType"].ToString();
                startTime = dr["StartDate"].ToString();
                endTime = dr["EndDate"].ToString();
                objName = HOLIDAYOBJECTNAME;
            }
            else if (type == 2)
            {
                subListData = WfATSTripsBF.GetTriptInfo(subBillId);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                if (dr["FStatus"].ToString() == "6")
                {

                    return;
                }
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();
                startTime = dr["StartDate"].ToString();
                endTime = dr["EndDate"].ToString();
                objName = TRIPOBJECTNAME;
            }
            else if (type == 3)
            {
                subListData = WfATSOverTimesBF.GetOverTiemInfo(subBillId);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                if (dr["FStatus"].ToString() == "6")
                {

                    return;
                }
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();
                startTime = dr["StartDate"].ToString();
                fromTime = ((DateTime)dr["StartTime"]).ToShortTimeString();
                toTime = ((DateTime)dr["EndTime"]).ToShortTimeString();
                objName = OVERTIMEOBJECTNAME;
            }
            else if (type == 4)
            {
                subListData = WfATSEmpAttendBF.GetEmpEditAttendInfo(subBillId);
                if (subListData.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = subListData.Rows[0];
                if (dr["FStatus"].ToString() == "6")
                {

                    return;
                }
                empCode = dr["EmpCode"].ToString();
                empName = dr["EmpName"].ToString();

                FAttendDay = GetDateStr(dr["FAttendDay"]);
                FReason = dr["FReason"].ToString();
                objName = EDITATTENDOBJECTNAME;
            }



            XmlElement xmlRootElement;
            XmlElement xmlApproveElement;
            // Same document layout as in AssemblyNextActivityInfo, but the group is Approves with
            // Type 1. If the document already exists, the Type 1 group is reused or appended
            // beside the Type 0 group.
            if (_xmlnextActivityDoc == null)
            {
                _xmlnextActivityDoc = new XmlDocument();
                xmlRootElement = _xmlnextActivityDoc.CreateElement("Root");
                XmlElement xmlBillIdElement = _xmlnextActivityDoc.CreateElement("BillId");
                xmlBillIdElement.InnerText = BillID;
                xmlRootElement.AppendChild(xmlBillIdElement);

                xmlApproveElement = _xmlnextActivityDoc.CreateElement("Approves");
                xmlApproveElement.SetAttribute("Type", "1");
                xmlRootElement.AppendChild(xmlApproveElement);

                _xmlnextActivityDoc.AppendChild(xmlRootElement);
            }
            else
            {
                xmlRootElement = (XmlElement)_xmlnextActivityDoc.SelectSingleNode("/Root");

                XmlNode node = _xmlnextActivityDoc.SelectSingleNode("/Root/Approves[@Type='1']");
                if (node == null)
                {
                    xmlApproveElement = _xmlnextActivityDoc.CreateElement("Approves");
                    xmlApproveElement.SetAttribute("Type", "1");
                    xmlRootElement.AppendChild(xmlApproveElement);
                }
                else
                {
                    xmlApproveElement = (XmlElement)node;
                }
            }

            XmlElement approveElement = _xmlnextActivityDoc.CreateElement("Approve");
            approveElement.SetAttribute("Id", subBillIdAsObjectId);
            approveElement.SetAttribute("EmpCode", empCode);
            approveElement.SetAttribute("EmpName", empName);
            if (type == 1)
            {
                approveElement.SetAttribute("HolidayType", holidayType);
                approveElement.SetAttribute("StartDate", startTime);
                approveElement.SetAttribute("EndDate", endTime);
            }
            else if (type == 2)
            {
                approveElement.SetAttribute("StartDate", startTime);
                approveElement.SetAttribute("EndDate", endTime);
            }
            else if (type == 3)
            {
                approveElement.SetAttribute("StartDate", startTime);
                approveElement.SetAttribute("StartTime", fromTime);
                approveElement.SetAttribute("EndTime", toTime);
            }
            else if (type == 4)
            {
                approveElement.SetAttribute("FAttendDay", FAttendDay);
                approveElement.SetAttribute("FReason", FReason);
            }

            // The next-step queries below ask what follows an "Edit" of this assignment.
            string action = "Edit";


            XmlElement activitysElement = _xmlnextActivityDoc.CreateElement("NextActivitys");
            //写入选择下一处理活动节点设置

            if (showWhat == 0)
            {
                // The activity list is fetched here from the running assignment, whereas
                // AssemblyNextActivityInfo receives it from the process start.
                ArrayList nextActivityLst = AssignmentManager.GetNextActivity(ConnectionInfo, action, assignmentId,
                                                                                subBillIdAsObjectId, objName);
                foreach (Activity nextActivity in nextActivityLst)
                {
                    XmlElement activityElement = _xmlnextActivityDoc.CreateElement("Activity");
                    activityElement.SetAttribute("Id", nextActivity.Id);
                    activityElement.SetAttribute("Name", nextActivity.Name);
                    activitysElement.AppendChild(activityElement);
                }
            }
            else
            {
                Hashtable nextParticipantInfo = AssignmentManager.GetNextHandlerInfo(ConnectionInfo, action,
                                                                           assignmentId, subBillIdAsObjectId, objName);

                foreach (DictionaryEntry de in nextParticipantInfo)
                {
                    //决定码表下的下一处理活动节点集合
                    Activity nextActivity = de.Key as Activity;
                    XmlElement activityElement = _xmlnextActivityDoc.CreateElement("Activity");
                    activityElement.SetAttribute("Id", nextActivity.Id);
                    activityElement.SetAttribute("Name", nextActivity.Name);
                    activitysElement.AppendChild(activityElement);
                    WfResourceCollection assinments = de.Value as WfResourceCollection;
                    foreach (WfResource quan in assinments)
                    {
                        Employee employee = new Employee(new Guid(quan.Key));
                        XmlElement participantElement = _xmlnextActivityDoc.CreateElement("Participant");
                        participantElement.SetAttribute("EM_ID", quan.Key);
                        participantElement.SetAttribute("EmployeeName", employee.Name);
                        string comName = "";
                        string positionName = "";
                        Position position = new Position(new Guid(quan.ResourcePostionId));
                        if (position != null)
                        {
                            positionName = position.Name;
                            comName = position.OrgUnitFullName;
                        }
                        participantElement.SetAttribute("UnitFullName", comName);
                        participantElement.SetAttribute("PositionName", positionName);
                        activityElement.AppendChild(participantElement);
                        activitysElement.AppendChild(activityElement);
                    }
                }
            }

            approveElement.AppendChild(activitysElement);


            // The trailing elements match those written by AssemblyNextActivityInfo, except that
            // ProcessDefId comes from the assignment and ObjectName from the type branch above.
            activitysElement = _xmlnextActivityDoc.CreateElement("AssignmentId");
            activitysElement.InnerText = assignmentId;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ProcessDefId");
            activitysElement.InnerText = processDefId;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ProcessInstId");
            activitysElement.InnerText = processInstId;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ObjectName");
            activitysElement.InnerText = objName;
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("NextActivityId");
            approveElement.AppendChild(activitysElement);

            activitysElement = _xmlnextActivityDoc.CreateElement("ParticipantId");
            approveElement.AppendChild(activitysElement);

            xmlApproveElement.AppendChild(approveElement);
        }

        /// <summary>
        /// 取消提交考勤选择流程
        /// </summary>
        /// <returns></returns>
        private string CancelSubmitATSFlowDataByChooseNext()
        {
            #region 删除工作流实例
            // Abandons a pending choice. Unless operate is "resubmit", the batch status of the
            // bill named in /Root/BillId goes back to 0. Then every process instance listed under
            // the Type 0 group is deleted; Type 1 entries, which refer to existing assignments,
            // are left alone. Always returns an empty string.
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(Request.InputStream);

            XmlNode processIdNode = xdoc.SelectSingleNode("/Root/BillId");
            string billId = processIdNode.InnerText;

            ATSFlowObjBF atsFlowObj = new ATSFlowObjBF();
            // 如果只是删除工作流实例-置0
            if (!(Request["operate"] != null && Request["operate"] == "resubmit"))
            {
                atsFlowObj.SetBatchBillStatus(new Guid(billId), 0);
            }

            XmlNode approveInstNode = xdoc.SelectSingleNode("/Root/Approves[@Type='0']");
            if (approveInstNode == null)
            {
                return "";
            }
            XmlNode actNode;
            string tempId = "";
            // Entries with an empty ProcessInstId are skipped.
            foreach (XmlNode activityRow in approveInstNode.ChildNodes)
            {
                actNode = activityRow.SelectSingleNode("ProcessInstId");
                tempId = actNode.InnerText;
                if (tempId.Length > 0)
                {
                    WfClientManager mgr = new WfClientManager();
                    mgr.Client.DeleteProcessInstance(tempId);
                }

            }

            return "";
            #endregion
        }

        #region 逻辑参数判断

        /// <summary>
        /// 校验申请的时间长度与参考时间长度是否一致
        /// </summary>
        /// <returns>不一致的明细结果集</returns>
        private string CheckATSLength()
        {
            #region 变量
            // For holiday (1) and trip (2) bills only, checks whether the lengths the user entered
            // match the lengths the system computes; other types return an empty string. The
            // result is empty when everything matches, a bracketed list of {…} entries for
            // mismatches, or an exception message.
            string returnResult = "";
            #endregion

            ServiceType = Request["serviceType"];
            BillID = Request["BillID"];
            SheetNo = Request["SheetNo"].Trim();
            // As in SaveATSFlowData, an empty BillID gets a new GUID, so the rows built for the
            // check carry one.
            if (BillID == "")
            {
                BillID = System.Guid.NewGuid().ToString();
            }

            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(Request.InputStream, System.Text.Encoding.UTF8);
                string strContent = reader.ReadToEnd();
                reader.Close();
                KDWebPacket.PacketClass pc = new KDWebPacket.PacketClass();
                KFO.Dictionary dictAll = (KFO.Dictionary)pc.GetObjectFromBase64(strContent);

                switch (ServiceType)
                {
                    case "1"://请假申请
                        returnResult = CheckATSHolidayLength(dictAll, BillID, SheetNo);

                        break;
                    case "2"://出差申请单
                        returnResult = CheckATSTripLength(dictAll, BillID, SheetNo);
                        break;
                }
            }
            catch (Exception ex)
            {
                returnResult = ex.Message;
                if (ex.InnerException != null)
                {
                    returnResult = ex.InnerException.Message;
                }
            }

            return returnResult;
        }

        /// <summary>
        /// 校验假期申请的时间长度与参考时间长度是否一致
        /// </summary>
        /// <param name="DictAll"></param>
        /// <param name="billID"></param>
        /// <param name="sheetNo"></param>
        /// <returns>不一致的明细结果集</returns>
        private string CheckATSHolidayLength(KFO.Dictionary DictAll, string billID, string sheetNo)
        {
            #region 变量
            // Builds the holiday rows as a save would, then checks each row whose IsChangedDetail
            // is "1". The split details' FLength values are summed, or FDayLength when FUnit
            // equals the fixed GUID below, and the sum is rounded to two places. A row whose
            // entered FLeaveLength is non-zero and differs from that sum adds one entry. A zero
            // entered length is never checked.
            string returnResult = "";
            #endregion

            DataTable dt = new DataTable();
            WfATSHolodayBF atsHolidayBF = new WfATSHolodayBF();
            dt = WfATSHolodayBF.EmptyTable;
            dt.Columns.Add("EmpCode");
            dt.Columns.Add("EmpName");
            dt.Columns.Add("IsChangedDetail");
            SetValueToDataTable(DictAll, dt, 1, billID, sheetNo);
            if (dt != null && dt.Rows.Count > 0)
            {
                string rsChangedDetail = string.Empty;

                foreach (DataRow drTmp in dt.Rows)
                {
                    rsChangedDetail = drTmp["IsChangedDetail"].ToString();

                    if (rsChangedDetail=="1")
                    {

                       decimal sumHolidayTime = 0;

                    DataTable dtResult = new DataTable();
                    dtResult = atsHolidayBF.SplitHolidayDetail(Convert.ToDateTime(drTmp["FStartTime"].ToString()),
                                      Convert.ToDateTime(drTmp["FEndTime"].ToString()), new Guid(drTmp["FEmpID"].ToString()), Convert.ToInt32(drTmp["FHolidayTypeID"].ToString()));


                    if (dtResult != null && dtResult.Rows.Count > 0)
                    {
                        // The filter "true" makes Compute sum every row of the split result.
                        sumHolidayTime = Convert.ToDecimal(dtResult.Compute("sum(FLength)", "true").ToString());
                        if ((drTmp["FUnit"].ToString().ToLower().Trim()) == ("731858e3-ae70-4f8b-9b87-5203dba8ee65"))
                        {

                            sumHolidayTime = Convert.ToDecimal(dtResult.Compute("sum(FDayLength)", "true").ToString());
                        }

                        // For example, details of 0.5, 0.333 and 0.332 sum to 1.165. AwayFromZero
                        // rounds that to 1.17, where banker's rounding would give 1.16.
                        sumHolidayTime = decimal.Round(sumHolidayTime, 2, MidpointRounding.AwayFromZero);

                        if (Convert.ToDecimal(drTmp["FLeaveLength"]) != 0 && Convert.ToDecimal(drTmp["FLeaveLength"]) != sumHolidayTime)
                        {
                                // Each mismatch adds
                                // {HolidayID:'id',FRefLength:'sum',MessageInfo:'text'} followed by
                                // a comma; FRefLength carries the computed sum.
                                returnResult = returnResult + "{" +
                                             String.Format("HolidayID:'{0}',FRefLength:'{1}',MessageInfo:'" + HRResource.GetResource("职员代码为{2}的职员{3}，从{4} 到 {5}的假期申请中，“参考时间长度”与”时间长度”不一致。", "009019054180") + "'", drTmp["FHolidayID"].ToString(), sumHolidayTime.ToString(), drTmp["EmpCode"].ToString(), drTmp["EmpName"].ToString(), Convert.ToDateTime(drTmp["FStartTime"].ToString()).ToString("yyyy-MM-dd HH:mm"), Convert.ToDateTime(drTmp["FEndTime"].ToString()).ToString("yyyy-MM-dd HH:mm")) +
                                           "},";
                        }
                    }
                        
                }
            }


                // The trailing comma is dropped and the entries are wrapped in brackets, so two
                // mismatches give "[{…},{…}]".
                if (returnResult.Length>0)
                {
                    returnResult = "[" + returnResult.Substring(0,returnResult.Length-1) + "]";
                }

            }

                        return returnResult;
        }

        /// <summary>
        /// 校验出差申请的时间长度与参考时间长度是否一致
        /// </summary>
        /// <param name="DictAll"></param>
        /// <param name="billID"></param>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        private string CheckATSTripLength(KFO.Dictionary DictAll, string billID, string sheetNo)
        {
            #region 变量
            // Same check for trips, but the split always sums FDayLength and receives the row's
            // two include flags. Those flags are compared with "True" because SaveTripValue stored
            // them as booleans. The entry key is still named HolidayID but carries FTripID.
            string returnResult = "";
            #endregion

            DataTable dt = new DataTable();
            WfATSTripsBF atsHolidayBF = new WfATSTripsBF();
            dt = WfATSTripsBF.EmptyTable;
               dt.Columns.Add("EmpCode");
                    dt.Columns.Add("EmpName");
                    dt.Columns.Add("IsChangedDetail");
            SetValueToDataTable(DictAll, dt, 2, billID, sheetNo);
            if (dt != null && dt.Rows.Count > 0)
            {
                string rsChangedDetail = string.Empty;

                foreach (DataRow drTmp in dt.Rows)
                {
                    rsChangedDetail = drTmp["IsChangedDetail"].ToString();

                    if (rsChangedDetail=="1")
                    {
                        decimal sumHolidayTime = 0;

                    DataTable dtResult = new DataTable();
                    dtResult = atsHolidayBF.SplitTripDetail(Convert.ToDateTime(drTmp["FStartTime"].ToString()),
                                      Convert.ToDateTime(drTmp["FEndTime"].ToString()), new Guid(drTmp["FEmpID"].ToString()), drTmp["FIsIncludeLegal"].ToString()=="True", drTmp["FIsIncludeRest"].ToString()=="True");
                    if (dtResult != null && dtResult.Rows.Count > 0)
                    {
                        sumHolidayTime = Convert.ToDecimal(dtResult.Compute("sum(FDayLength)", "true").ToString());
                    sumHolidayTime = decimal.Round(sumHolidayTime, 2, MidpointRounding.AwayFromZero);

                        if (Convert.ToDecimal(drTmp["FTripLength"]) != 0 && Convert.ToDecimal(drTmp["FTripLength"])  != sumHolidayTime)
                        {
                            returnResult = returnResult + "{" +
                                           String.Format("HolidayID:'{0}',FRefLength:'{1}',MessageInfo:'" + HRResource.GetResource("职员代码为{2}的职员{3}，从{4} 到 {5}的出差申请中，“参考时间长度”与”时间长度”不一致。", "009019054182") + "'", drTmp["FTripID"].ToString(), sumHolidayTime.ToString(), drTmp["EmpCode"].ToString(), drTmp["EmpName"].ToString(), Convert.ToDateTime(drTmp["FStartTime"].ToString()).ToString("yyyy-MM-dd HH:mm"), Convert.ToDateTime(drTmp["FEndTime"].ToString()).ToString("yyyy-MM-dd HH:mm")) +
                                         "},";
                    
                        }
                    }}
                
            }
                if (returnResult.Length>0)
                {
                    returnResult = "[" + returnResult.Substring(0,returnResult.Length-1) + "]";
                }
            }

            return returnResult;
        }

        #endregion

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached to Load before the
        /// page lifecycle reaches that event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Page_Load is private, and this subscription is the only place it is hooked up.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
