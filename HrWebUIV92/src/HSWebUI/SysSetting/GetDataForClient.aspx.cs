/*
 * Serves as a single request endpoint. Page_Load reads the "source" request value, runs one
 * private handler, and writes that handler's string as the whole response body. Most handlers load
 * an XML document from the request body with its XmlResolver cleared. They read IDs or grid rows
 * from it, then either call business classes (Employee, EmployeeWorkInfo, TableFactory,
 * PositionPropertyHistory, HistoryRelation) or build SQL text that DbUtils.RunCommand runs as one
 * batch. Replies are plain strings the client splits: "ok", status codes joined with "|", row
 * lists ending in "#", or collected validation messages. Attendance insert and update share one
 * validation chain and one cell layout, where cells 4 and 5 are the begin and end dates and cells
 * from index 7 on map to column names.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.K3.HR.Common.Log;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

namespace HSWebUI.SysSetting
{
    /// <summary>
    /// GetDataForClient 的摘要说明。
    /// </summary>
    public class GetDataForClient : KDBasePage
    {
        /// <summary>
        /// Handles every request to this page. It picks a handler by the "source" value, and
        /// whatever that handler returns becomes the entire response text.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(GetDataForClient));

            // If "source" is missing or matches no case, strRet stays empty and the client gets an
            // empty body.
            string strRet = "";
            switch (Request["source"])
            {
                case "parttime":
                    strRet = SetPartTime();
                    break;
                case "PartTimeCheck":
                    strRet = PartTimeCheck();
                    break;
                case "SaveSingletonInput":
                    strRet = SaveSingletonInput();
                    break;
                case "TableMutiEdit":
                    strRet = TableMutiEdit();
                    break;
                case "GetEmpPos":
                    strRet = GetEmpPos();
                    break;
                case "SaveAttendanceRecord":
                    // Only the exact value "add" inserts new attendance records. Any other mode,
                    // including a missing one, goes to the update path, which expects a record ID
                    // in cell 0 instead of a position pair.
                    if (Request["mode"] == "add")
                    {
                        strRet = SaveAttendanceRecord();
                    }
                    else
                    {
                        strRet = UpdateAttendanceRecord();
                    }
                    break;
                case "UpdateReservedStatus":
                    strRet = UpdateReservedStatus();
                    break;
                case "GetReservedCount":
                    strRet = GetReservedCount();
                    break;
                case "GetPosPro":
                    strRet = GetPosProCount();
                    break;
                case "DelPosPro":
                    strRet = DelPosProCount();
                    break;
                case "SaveHistoryRelation":
                    strRet = SaveHistoryRelation();
                    break;
                case "GetHistoryRelationSql":
                    strRet = GetHistoryRelationSql();
                    break;
                case "DelHistoryRelation":
                    strRet = DelHistoryRelation();
                    break;
                case "SaveHistoryRelationDetail":
                    strRet = SaveHistoryRelationDetail();
                    break;
                case "DelHistoryRelationDetail":
                    strRet = DelHistoryRelationDetail();
                    break;
                case "GetHistoryRelationDetailSql":
                    strRet = GetHistoryRelationDetailSql();
                    break;
                default:
                    break;
            }

            // Clear drops any buffered page output so the body holds only the handler's string.
            // End then finishes the request, so nothing later in the page lifecycle adds to it.
            Response.Clear();
            Response.Write(strRet);
            Response.End();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal. For example,
        /// O'Neil becomes O''Neil. A null value stays null and adds nothing when concatenated.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a column name in square brackets and doubles any closing bracket inside it. For
        /// example, a]b becomes [a]]b]. A null name becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Returns one entry per employee found, in the form
        /// EM_ID|employeename|positionname|PositionID^UnitID#. For example: E1|Li|Clerk|P1^U1#. The
        /// PositionID^UnitID pair has the same shape SaveAttendanceRecord splits out of a row's
        /// first cell. If no rows are found, the result is an empty string.
        /// </summary>
        private string GetEmpPos()
        {
            StringBuilder StrRet = new StringBuilder("");
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                // Clearing the resolver keeps Load from fetching external DTDs or entities named
                // in the posted XML. Every handler below that loads the request body does the
                // same.
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                // The whole document text is passed unchanged as the ID list. Its format is
                // whatever GetEmployeesByEmpIDs accepts.
                String strEMIDS = xml.DocumentElement.InnerText;
                DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployeesByEmpIDs(strEMIDS);
                foreach (DataRow dr in dt.Rows)
                {
                    StrRet.Append(dr["EM_ID"].ToString() + "|" + dr["employeename"].ToString() + "|" + dr["positionname"].ToString() + "|" + dr["PositionID"].ToString() + "^" + dr["UnitID"].ToString() + "#");
                }
            }
            return StrRet.ToString();
        }
        /// <summary>
        /// Validates each posted attendance row and builds one INSERT per valid row into a single
        /// batch. It returns "ok" when there are no messages. Otherwise it returns the 1-based
        /// numbers of the saved rows, each followed by "#", then "@", then the messages, as in
        /// "1#3#@...". Rows whose first cell does not split into exactly two parts are neither
        /// reported nor counted as saved.
        /// </summary>
        private string SaveAttendanceRecord()
        {
            StringBuilder strMessage = new StringBuilder("");//提示信息
            StringBuilder strInsert = new StringBuilder("");//插入语句
            String strSuccessLines = "";//保存成功的记录行数
            int iLine = 0;
            if (Request.InputStream != null)
            {
                string str_strSD = Request["sd"];
                string str_strED = Request["ed"];
                string str_periodid = Request["periodid"];
                // The current user's name is stored as RecorderName. base.EmployeeID must be GUID
                // text, or this line throws before any row is read.
                string str_Self = Employee.GetEmployee(new Guid(base.EmployeeID)).Name;


                // The "sd" and "ed" values bound the allowed period. A missing or unparseable
                // value throws here and fails the whole request.
                DateTime dtStart = DateTime.Parse(str_strSD);
                DateTime dtEnd = DateTime.Parse(str_strED);

                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                // Column names are taken by index, so cell i of a row is written to the column
                // named by iddata[i]. The two lists must line up position by position.
                XmlNodeList iddata = xml.SelectNodes("/root/col/items");
                XmlNodeList alldata = xml.SelectNodes("/root/row");
                AttendanceRecord _AttendanceRecord = new AttendanceRecord();
                foreach (XmlNode xn in alldata)
                {
                    // The counter goes up for every row, including skipped ones, so the reported
                    // numbers match the rows' positions in the posted XML.
                    iLine++;
                    XmlNodeList xnl = xn.ChildNodes;
                    string ArrayName = "";
                    string ArrayValue = "";

                    // Cell 0 must be "PositionID^UnitID", for example "P1^U1". A value with no
                    // caret, or with more than one, skips the row.
                    string PosPos = xnl[0].InnerXml;
                    string[] ArrayPos = PosPos.Split('^');

                    if (ArrayPos.Length == 2)
                    {
                        String eid = xnl[1].InnerXml;
                        String empName = xnl[2].InnerXml;
                        String bstr = xnl[4].InnerXml;//开始日期
                        // Checks run in a fixed order: begin date empty, begin date outside the
                        // period, begin date inside another record, then the same three for the
                        // end date, then overlap with another record, then end before begin.
                        // Because the checks are nested, only the first failure for a row is
                        // reported.
                        if (bstr == "")
                        {
                            strMessage.Append(empName + HRResource.GetResource("的开始日期不能为空；", "009019027678") + " \r\n");
                        }
                        else
                        {
                            DateTime bdt = DateTime.Parse(bstr);
                            // The period bounds are inclusive. A begin date equal to sd or ed
                            // passes, and only dates strictly before sd or after ed are rejected.
                            if (bdt < dtStart || bdt > dtEnd)
                            {
                                strMessage.Append(empName + HRResource.GetResource("的开始日期不能在考勤周期之外；", "009019027681") + " \r\n");
                            }
                            else
                            {
                                // A non-empty return lists the existing date ranges that contain
                                // this date. That text is added to the message under the
                                // employee's name.
                                String strReturn = AttendanceRecord.DateInOtherAttendanceRecord(bstr, eid);
                                if (strReturn != null && strReturn != string.Empty)
                                {
                                    strMessage.Append(empName + HRResource.GetResource("的开始日期不应存在于以下起止日期中   ", "009019027677") + " \r\n " + strReturn + " \r\n");
                                }
                                else
                                {
                                    String estr = xnl[5].InnerXml;//结束日期
                                    if (estr == "")
                                    {
                                        strMessage.Append(empName + HRResource.GetResource("的结束日期不能为空；", "009019027680") + " \r\n");
                                    }
                                    else
                                    {
                                        DateTime edt = DateTime.Parse(estr);
                                        if (edt < dtStart || edt > dtEnd)
                                        {
                                            strMessage.Append(empName + HRResource.GetResource("的结束日期不能在考勤周期之外；", "009019027682") + " \r\n");
                                        }
                                        else
                                        {
                                            strReturn = AttendanceRecord.DateInOtherAttendanceRecord(estr, eid);
                                            if (strReturn != null && strReturn != string.Empty)
                                            {
                                                strMessage.Append(empName + HRResource.GetResource("的结束日期不应存在于以下起止日期中   ", "009019027679") + " \r\n " + strReturn + " \r\n");
                                            }
                                            else
                                            {
                                                // This check compares the whole begin-to-end span
                                                // against the employee's other records, catching a
                                                // span that encloses another record even when
                                                // neither endpoint falls inside it.
                                                String strReturn1 = AttendanceRecord.PeriodInOtherAttendanceRecord(bstr, estr, eid);
                                                if (strReturn1 != null && strReturn1 != string.Empty)
                                                {
                                                    strMessage.Append(empName + HRResource.GetResource("的开始、结束日期不应与以下起止日期有重叠   ", "009019027683") + " \r\n " + strReturn1 + " \r\n");
                                                }
                                                else if (DateTime.Compare(edt, bdt) < 0)
                                                {
                                                    strMessage.Append(empName + HRResource.GetResource("结束日期不应在开始日期之前！", "009019027600") + " \r\n");
                                                }
                                                else
                                                {
                                                    // The fixed columns come first. AuditStatus and
                                                    // IsReference are always written as 0 for new
                                                    // records.
                                                    strInsert.Append(@"INSERT INTO HM_EM_Attendance_Records(ID,EM_ID,PositionID,UnitID,BeginDate,EndDate,PeriodID,AuditStatus,IsReference,RecorderID,RecorderName");

                                                    // Optional columns are cells 7 through Count-2, so
                                                    // the last cell is never written, and cells 3 and 6
                                                    // are not read here. Empty cells are left out
                                                    // entirely, so those columns keep whatever the
                                                    // database supplies on insert.
                                                    for (int i = 7; i < xnl.Count - 1; i++)
                                                    {
                                                        string val = xnl[i].InnerXml;
                                                        if (val != "")
                                                        {
                                                            string name = iddata[i].InnerXml;
                                                            ArrayName = ArrayName + "," + QuoteIdentifier(name);
                                                            ArrayValue = ArrayValue + ",'" + EscapeSql(val) + "'";
                                                        }
                                                    }
                                                    // The placeholders fill in order: a new GUID as ID,
                                                    // EM_ID, position, unit, begin, end, period, then
                                                    // recorder ID and recorder name. ArrayName is
                                                    // appended before ")values", so optional column
                                                    // names follow RecorderName. ArrayValue supplies
                                                    // their values in the same order after the fixed
                                                    // ones.
                                                    string strFirst = @")values('{0}','{1}','{2}','{3}','{4}','{5}','{6}',0,0,'{7}','{8}'";
                                                    strInsert.Append(ArrayName + string.Format(strFirst, Guid.NewGuid().ToString(), EscapeSql(eid), EscapeSql(ArrayPos[0]), EscapeSql(ArrayPos[1]), EscapeSql(bstr), EscapeSql(estr), EscapeSql(str_periodid), base.EmployeeID, EscapeSql(str_Self)) + ArrayValue + ")\r\n");
                                                    // The row number is recorded only after its INSERT
                                                    // text has been added, so the list names exactly the
                                                    // rows included in the batch.
                                                    strSuccessLines += iLine + "#";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // All collected INSERTs run as one command. If it throws, the database message is
                // added and the success list is cleared, so the client sees no row numbers before
                // "@".
                String sql = strInsert.ToString();
                if (sql != "")
                {
                    try
                    {
                        DbUtils.RunCommand(sql);
                    }
                    catch (Exception Ex)
                    {
                        strMessage.Append(Ex.Message + " \r\n");//执行批量插入数据库时发生数据库异常
                        strSuccessLines = "";
                    }
                }
            }
            // An empty message text means every row passed and the batch ran. When no rows were
            // posted at all, the result is also "ok".
            String strResult = strMessage.ToString();
            if (strResult == "")
            {
                return "ok";
            }
            else
            {
                return strSuccessLines + "@" + strResult;
            }
        }
        /// <summary>
        /// Runs the same validation chain as SaveAttendanceRecord, but each date lookup also
        /// receives the record's own ID. Each valid row becomes one UPDATE in a single batch. The
        /// result is only the collected messages, so an empty string means success here, not "ok".
        /// </summary>
        private string UpdateAttendanceRecord()
        {
            StringBuilder strMessage = new StringBuilder("");//提示信息
            StringBuilder strUpdate = new StringBuilder("");//更新语句

            if (Request.InputStream != null)
            {
                string str_strSD = Request["sd"];
                string str_strED = Request["ed"];
                // The recorder name and the period bounds are read as in the insert path. Missing
                // or bad "sd" or "ed" values throw before any row is processed.
                string str_Self = Employee.GetEmployee(new Guid(base.EmployeeID)).Name;
                DateTime dtStart = DateTime.Parse(str_strSD);
                DateTime dtEnd = DateTime.Parse(str_strED);

                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                XmlNodeList iddata = xml.SelectNodes("/root/col/items");
                XmlNodeList alldata = xml.SelectNodes("/root/row");
                // Cell types are read by the same index as the column names. They decide what an
                // empty cell is written as.
                XmlNodeList celldata = xml.SelectNodes("/root/celltype/items");

                AttendanceRecord _AttendanceRecord = new AttendanceRecord();

                foreach (XmlNode xn in alldata)
                {
                    XmlNodeList xnl = xn.ChildNodes;
                    // In update rows, cell 0 is the record ID used in the WHERE clause, not the
                    // position pair that the insert path reads.
                    string id = xnl[0].InnerXml; //id
                    string eid = xnl[1].InnerXml; //em_id
                    string empName = xnl[2].InnerXml; //姓名

                    String bstr = xnl[4].InnerXml;//开始时间
                    if (bstr == "")
                    {
                        strMessage.Append(empName + HRResource.GetResource("的开始日期不能为空；", "009019027678") + " \r\n");
                    }
                    else
                    {
                        DateTime bdt = DateTime.Parse(bstr);
                        if (bdt < dtStart || bdt > dtEnd)
                        {
                            strMessage.Append(empName + HRResource.GetResource("的开始日期不能在考勤周期之外；", "009019027681") + " \r\n");
                        }
                        else
                        {
                            String strReturn = AttendanceRecord.DateInOtherAttendanceRecord(bstr, eid, id);
                            if (strReturn != null && strReturn != string.Empty)
                            {
                                strMessage.Append(empName + HRResource.GetResource("的开始日期不应存在于以下起止日期中   ", "009019027677") + " \r\n " + strReturn + " \r\n");
                                // Skips the remaining checks for this row after a begin-date
                                // conflict. Later rows are still validated.
                                continue;
                            }
                            String estr = xnl[5].InnerXml;//结束日期
                            if (estr == "")
                            {
                                strMessage.Append(empName + HRResource.GetResource("的结束日期不能为空；", "009019027680") + " \r\n");
                            }
                            else
                            {
                                DateTime edt = DateTime.Parse(estr);
                                if (edt < dtStart || edt > dtEnd)
                                {
                                    strMessage.Append(empName + HRResource.GetResource("的结束日期不能在考勤周期之外；", "009019027682") + " \r\n");
                                }
                                else
                                {
                                    strReturn = AttendanceRecord.DateInOtherAttendanceRecord(estr, eid, id);
                                    if (strReturn != null && strReturn != string.Empty)
                                    {
                                        strMessage.Append(empName + HRResource.GetResource("的结束日期不应存在于以下起止日期中   ", "009019027679") + " \r\n " + strReturn + " \r\n");
                                    }
                                    else
                                    {
                                        String strReturn1 = AttendanceRecord.PeriodInOtherAttendanceRecord(bstr, estr, eid, id);
                                        if (strReturn1 != null && strReturn1 != string.Empty)
                                        {
                                            strMessage.Append(empName + HRResource.GetResource("的开始、结束日期不应与以下起止日期有重叠   ", "009019027683") + " \r\n " + strReturn1 + " \r\n");
                                        }
                                        else if (DateTime.Compare(edt, bdt) < 0)
                                        {
                                            strMessage.Append(empName + HRResource.GetResource("结束日期不应在开始日期之前！", "009019027600") + " \r\n");
                                        }
                                        else
                                        {
                                            // Each UPDATE first sets the recorder fields and the
                                            // two dates, then sets one column for every optional
                                            // cell.
                                            strUpdate.Append(@" update HM_EM_Attendance_Records" +
                                                " set RecorderID='" + base.EmployeeID + "',RecorderName='" + EscapeSql(str_Self) + "'");
                                            strUpdate.Append(",BeginDate='" + EscapeSql(bstr) + "',EndDate='" + EscapeSql(estr) + "'");
                                            // Uses the same range as the insert path: cells 7
                                            // through Count-2, with the last cell excluded.
                                            for (int i = 7; i < xnl.Count - 1; i++)
                                            {
                                                string val = xnl[i].InnerXml;
                                                string name = iddata[i].InnerXml;
                                                string type = celldata[i].InnerXml;
                                                // Unlike the insert, empty cells are written. Type
                                                // "0" or "1" clears the column to SQL null, and any
                                                // other type stores '0'. For example, an empty cell
                                                // of type "2" produces [col]='0'.
                                                if (val == "")
                                                {
                                                    if (type == "0" || type == "1")
                                                    {
                                                        val = "null";
                                                    }
                                                    else
                                                    {
                                                        val = "'0'";
                                                    }
                                                }
                                                else
                                                {
                                                    val = "'" + EscapeSql(val) + "'";
                                                }
                                                strUpdate.Append("," + QuoteIdentifier(name) + "=" + val);
                                            }
                                            // Each statement ends with a line break, so all row
                                            // updates are sent together as one batch.
                                            strUpdate.Append(" where ID='" + EscapeSql(id) + "'\r\n");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A database failure only adds its message. The caller cannot tell from the text
                // which updates, if any, took effect.
                String sql = strUpdate.ToString();
                if (sql != "")
                {
                    try
                    {
                        DbUtils.RunCommand(sql);
                    }
                    catch (Exception Ex)
                    {
                        strMessage.Append(Ex.Message + " \r\n");//执行批量插入数据库时发生数据库异常
                    }
                }
            }
            return strMessage.ToString();
        }

        #region 生成职位兼职
        /// <summary>
        /// 生成职位兼职
        /// </summary>
        private string SetPartTime()
        {
            string resultValue = string.Empty;
            string h_issucces = "1";
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                // Id holds one position ID or several joined by commas. EndDate must parse as a
                // date, or the handler throws before the try block.
                string PositionId = xml.DocumentElement["Id"].InnerText;
                DateTime Enddate = System.DateTime.Parse(xml.DocumentElement["EndDate"].InnerText);
                // EmployeeID is parsed outside the try block, so a missing or bad value is not
                // sent to the error page.
                Guid EmployeeId = new Guid(((Page)this).Page.Request["EmployeeID"].ToString());
                TableFactory tf = new TableFactory();
                try
                {
                    // With an empty Id, the per-position records are skipped, but the calls after
                    // this block still run with the empty string.
                    if (PositionId != string.Empty)
                    {
                        Employee emp = new Employee(EmployeeId);
                        EmployeeRecorder recorder = new EmployeeRecorder();
                        recorder.OperatorID = WebUtils.CurrentUser.ID;
                        string[] postArray = PositionId.Split(',');
                        // Each position ID is recorded on its own. Record is called after every
                        // EndPartTime, so one change is saved per position.
                        foreach (string postId in postArray)
                        {
                            recorder.EndPartTime(emp, postId, HRResource.GetResource("兼职结束", "009019027674"), Enddate);
                            recorder.Record();
                        }
                    }
                    EmployeeWorkInfo info = new EmployeeWorkInfo();
                    info.DropPartTimePosition(PositionId);
                    // Replace turns "a,b" into "a','b", the quoted-list shape passed to
                    // SaveInPositionHistionry. The end date is passed as short date text.
                    EmployeeWorkInfo.SaveInPositionHistionry(EmployeeId.ToString(), PositionId.Replace(",", "','"), "", 2, Enddate.ToShortDateString());
                    tf.EndPartTime(PositionId, Enddate, EmployeeId);

                    // A sync job is created only when IsFromOutOfPosition is present, non-empty
                    // and not "true" (case and surrounding spaces ignored). If the value is
                    // absent, no job is created.
                    if (((Page)this).Page.Request["IsFromOutOfPosition"] != null && ((Page)this).Page.Request["IsFromOutOfPosition"].ToString() != string.Empty && ((Page)this).Page.Request["IsFromOutOfPosition"].ToString().ToLower().Trim() != "true")
                    {
                        Employee.CreatePaSyncJobForModify(new Guid(Request.QueryString["EmployeeID"]), System.DateTime.Now);
                    }
                }
                catch (System.Exception ex)
                {
                    // On any failure the request goes to the error page. The two URL-encoded parts
                    // of the message are joined with "~".
                    string strerr = ((Page)this).Server.UrlEncode(HRResource.GetResource("保存成功！", "009019027592"));
                    string errmess = ((Page)this).Server.UrlEncode(ex.Message.ToString());
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strerr + "~" + errmess;
                    ((Page)this).Server.Transfer(url);
                    return "0" + "|" + resultValue + "|" + h_issucces;
                }
                return "1" + "|" + resultValue + "|" + h_issucces;
            }
            else
            {
                return "0" + "|" + resultValue + "|" + h_issucces;
            }

        }
        #endregion

        /// <summary>
        /// 检查编辑身份
        /// </summary>
        private string PartTimeCheck()
        {
            if (((Page)this).Page.Request["PositionId"] != null && ((Page)this).Page.Request["PositionId"].ToString() != string.Empty)//选择的职位
            {
                System.Guid positionID = new System.Guid(((Page)this).Page.Request["PositionId"].ToString());
                bool isInPositionSetting = false;
                if (((Page)this).Page.Request["EmployeeID"] != null && ((Page)this).Page.Request["EmployeeID"].ToString() != string.Empty)//职员ID
                {
                    System.Guid employeeID = new System.Guid(((Page)this).Page.Request["EmployeeID"].ToString());
                    EmployeeWorkInfo employeeIinfo = new EmployeeWorkInfo(employeeID);
                    object pos = employeeIinfo.Positions;
                    System.Guid posid = employeeIinfo.PrimaryPosition.ID;
                    // Both GUIDs are compared as uppercase text with IndexOf. Since both are full
                    // GUID strings, this only matches when they are equal.
                    if (posid.ToString().ToUpper().Trim().IndexOf(positionID.ToString().ToUpper().Trim()) != -1)
                    {
                        return HRResource.GetResource("该职员已经为所选择职位的任职人，请重新选择职位!", "009019027675");
                    }
                    else
                    {
                        // RowId stays Guid.Empty when the client sends none. That empty ID is
                        // passed on to the existence check.
                        System.Guid RowId = System.Guid.Empty;
                        if (((Page)this).Page.Request["RowId"] != null && ((Page)this).Page.Request["RowId"].ToString() != string.Empty) //行ID
                        {
                            RowId = new System.Guid(((Page)this).Page.Request["RowId"].ToString());
                        }
                        if (employeeIinfo.IsExistPartTimePosition(RowId, employeeID, positionID))
                        {
                            return HRResource.GetResource("该职员已经在该职位兼职了，请重新选择职位!", "009019027676");
                        }
                        else
                        {
                            isInPositionSetting = Employee.IsEmpInPosSetting(employeeID, positionID);
                        }
                    }
                }
                // The client's IsInPositionSetting value defaults to "0" and is passed straight to
                // IsEnableToAddEmp.
                string strIsInPositionSetting = "0";
                if (((Page)this).Page.Request["IsInPositionSetting"] != null && ((Page)this).Page.Request["IsInPositionSetting"].ToString() != string.Empty)
                {
                    strIsInPositionSetting = ((Page)this).Page.Request["IsInPositionSetting"].ToString();
                }
                // If EmployeeID was not supplied, isInPositionSetting stays false, and the result
                // always comes from IsEnableToAddEmp.
                if (isInPositionSetting)
                    return "";
                else
                    return Position.IsEnableToAddEmp(positionID, "", "", strIsInPositionSetting);
            }
            else
            {
                return "0";

            }
        }

        /// <summary>
        /// 保存单值输入子页面
        /// </summary>
        private string SaveSingletonInput()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            // Loading happens before TableID and OID are parsed. A bad body or a missing GUID
            // throws outside the try block below, so the generic error message is not returned for
            // those cases.
            xmldoc.Load(Request.InputStream);

            string keyItemName = Request["keyItemName"];//更新依据的字段名称
            string HasData = Request["HasData"];//判断记录是否存在
            Guid tableId = new Guid(Request["TableID"]);
            Guid OID = new Guid(Request["OID"]);
            // SourceID, rowid and accessoryID are optional. Each stays Guid.Empty when absent or
            // empty, and the branches below test for that value.
            Guid rowid = Guid.Empty;
            Guid subordinateID = Guid.Empty;
            Guid accessoryID = Guid.Empty;

            if (Request["SourceID"] != null && Request["SourceID"].ToString() != string.Empty)
            {
                subordinateID = new Guid(Request["SourceID"]);
            }
            if (Request["rowid"] != null && Request["rowid"].ToString() != string.Empty)
            {
                rowid = new Guid(Request["rowid"]);
            }
            if (Request["accessoryID"] != null && Request["accessoryID"].ToString() != string.Empty)
            {
                accessoryID = new Guid(Request["accessoryID"]);
            }

            //取所有字段
            XmlNodeList nlFields = xmldoc.SelectNodes("root/Field");
            SqlDbType sqlType = SqlDbType.BigInt;
            StringBuilder sbFieldValuesSet = new StringBuilder();
            StringBuilder sbFieldSet = new StringBuilder();
            StringBuilder sbFieldValue = new StringBuilder();
            object val;
            string sysName = string.Empty;

            bool IsDefaultSingletonValue = false;
            // Every Field element is examined. The fragments grow in document order, so field
            // order in the XML sets the column order in the SQL.
            for (int j = 0; j < nlFields.Count; j++)
            {
                XmlElement xep = (XmlElement)nlFields[j];
                val = xep.GetAttribute("ID").Trim();
                string name = xep.GetAttribute("name").Trim();
                sysName = xep.GetAttribute("SysName").Trim();
                string type = xep.GetAttribute("DataType").Trim();
                string inptype = xep.GetAttribute("InputType").Trim();
                string allowNull = xep.GetAttribute("AllowNull").Trim();
                string tableid = xep.GetAttribute("TableID").Trim();
                string fieldValue = xep.GetAttribute("FieldValue").Trim();
                //如果是密码需要加密
                if (inptype.ToLower() == "password")
                    fieldValue = new Cryptography().Encrypto(fieldValue);

                // Fields whose TableID attribute equals this fixed ID, in any letter case, add
                // nothing to any fragment.
                if (tableid.ToLower() != "ED4D348C-8CBF-40AA-8192-3E3AA0797B27".ToLower())//修改职员
                {
                    //职员不能修改
                    if (sysName == keyItemName)
                    {
                        //只有是单值记录才创建FIELDVALUESET
                        SqlDbType _SqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), type, true);
                    }
                    else
                    {
                        // The key field and the field named "ID" are left out of all three
                        // fragments. The key's value is matched through the condition built after
                        // the loop instead.
                        if (sysName != "ID")
                        {
                            //如果是单值记录，需要解析对应值并跳过
                            sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType), type, true);
                            OrganizationalSingletonInputControl oricontrol = new OrganizationalSingletonInputControl();
                            // The DataType attribute must name a SqlDbType member, in any letter
                            // case, or Enum.Parse throws. The converted value is then turned into
                            // SQL literal text by GetValueSql.
                            object value = oricontrol.Convert(sqlType, fieldValue);
                            // For a non-empty builder, PadRight(1) returns the text unchanged. So
                            // a comma goes before every field after the first. For example, "[A] =
                            // 1" followed by B becomes "[A] = 1,[B] = 2".
                            if (!(sbFieldValuesSet.ToString().PadRight(1) == "," || sbFieldValuesSet.ToString() == ""))
                                sbFieldValuesSet.Append(",");
                            string fieldvalue = TableFactory.GetValueSql(sqlType, value);
                            // The converted value is cast to bool. A non-null value of another
                            // type would throw and return the generic error message.
                            if (sysName == "IsDefaultSingletonValue")
                            {
                                if (value != null)
                                    IsDefaultSingletonValue = (bool)value;
                            }
                            sbFieldValuesSet.Append(QuoteIdentifier(sysName) + " = ");
                            sbFieldValuesSet.Append(fieldvalue);

                            // These two builders always start each entry with a comma, for example
                            // ",[A]" and ",1", unlike the SET list.
                            sbFieldSet.Append("," + QuoteIdentifier(sysName));
                            sbFieldValue.Append("," + fieldvalue);

                            // For one fixed table and one fixed field ID, the field value is read
                            // as a position GUID. The position's job ID (when it has a job) and
                            // its org unit ID are added to all three fragments as [jobID] and
                            // [UnitID].
                            if (tableId == new Guid("0597D86F-4EBF-475D-9E99-B210BBADF0D2") && val.ToString().ToUpper() == "198D6B22-77D4-4304-9997-622E254C6072")
                            {
                                Position pos = new Position(new Guid(value.ToString()));
                                if (pos != null)
                                {
                                    if (pos.Job != null)
                                    {
                                        string jobId = pos.Job.ID.ToString();

                                        sbFieldValuesSet.Append(",[jobID] = ");
                                        sbFieldValuesSet.Append("'" + jobId + "'");

                                        sbFieldSet.Append(",[jobID]");
                                        sbFieldValue.Append(",'" + jobId + "'");
                                    }
                                    string unitid = pos.OrgUnitID.ToString();
                                    sbFieldValuesSet.Append(",[UnitID] = ");
                                    sbFieldValuesSet.Append("'" + unitid + "'");

                                    sbFieldSet.Append(",[UnitID]");
                                    sbFieldValue.Append(",'" + unitid + "'");
                                }
                            }
                        }
                    }
                }
            }

            // Because condition starts empty, the AND step adds nothing, and the final condition
            // is ([key] = '<OID>'), with key being the quoted keyItemName.
            string condition = "";
            if (condition.PadRight(1) != "AND " && condition != "")
            {
                condition += " AND ";
            }
            condition += "(" + QuoteIdentifier(keyItemName) + " = '" + OID + "')";

            bool fromAccessoryTable = false;
            // A non-empty accessoryID selects the CreateRowWithSingletonValueSet overloads that
            // take the accessory ID.
            if (accessoryID != System.Guid.Empty)
            {
                fromAccessoryTable = true;
            }

            // SourceID is added only to the insert fragments, so updates never change it.
            if (subordinateID != System.Guid.Empty)
            {
                sbFieldSet.Append(",[SourceID]");
                sbFieldValue.Append(",'" + subordinateID + "'");
            }

            //增加对复合主键的判断
            bool multiInput = false;
            // MultiInput counts as true only for the text "true", ignoring case and surrounding
            // spaces. Any other value leaves it false.
            string multiInputValue = Request["MultiInput"];
            if (multiInputValue != null && multiInputValue.ToLower().Trim() == "true")
                multiInput = true;

            TableFactory tf = new TableFactory();
            try
            {
                #region 记录日志

                // OID is read as an employee ID for the log entry, which records that employee's
                // name and code before any save. A failure to load the employee also falls into
                // the catch below.
                if (Request["OID"] != null && !string.IsNullOrEmpty(Request["OID"]))
                {
                    Guid employeeId = new Guid(Request["OID"]);
                    Employee employee = Employee.GetEmployee(employeeId);
                    LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), employee.Name, employee.Code));
                }
                #endregion
                // Decision order: if HasData is "true", a non-empty rowid updates that row.
                // Otherwise a single-input form updates by the condition, and a multi-input form
                // creates a row. If HasData is not "true", a row is created: with the accessory ID
                // when given, otherwise by MultiInput.
                if (HasData != null && HasData != string.Empty && HasData.ToLower().Trim() == "true")
                {
                    if (rowid != System.Guid.Empty)
                    {
                        tf.UpdateMulti(tableId, sbFieldValuesSet.ToString(), rowid, keyItemName, OID, IsDefaultSingletonValue);
                    }
                    else
                    {
                        if (multiInput == false)
                        {
                            tf.UpdateSingleton(tableId, sbFieldValuesSet.ToString(), condition);
                            Table t = new Table(tableId);
                            // After a singleton update on a table in this fixed category, a sync
                            // job is queued for the OID employee. The non-accessory create path
                            // below does the same.
                            if (t.InCategory(new TableCategory(new Guid("6E1D1B8A-127D-4F92-AD56-3646A8CF0215"))))
                            {
                                //修改职员
                                Employee.CreatePaSyncJobForModify(OID, System.DateTime.Now);
                            }
                        }
                        else
                        {
                            if (fromAccessoryTable == false)
                            {
                                tf.CreateRowWithSingletonValueSet(tableId, sbFieldSet.ToString(), sbFieldValue.ToString(), keyItemName, OID, IsDefaultSingletonValue);
                            }
                            else
                            {
                                tf.CreateRowWithSingletonValueSet(tableId, sbFieldSet.ToString(), sbFieldValue.ToString(), accessoryID, keyItemName, OID, IsDefaultSingletonValue);
                            }
                        }
                    }
                }
                else
                {
                    if (fromAccessoryTable == false)
                    {
                        if (multiInput == true)
                        {
                            tf.CreateRowWithSingletonValueSet(tableId, sbFieldSet.ToString(), sbFieldValue.ToString(), keyItemName, OID, IsDefaultSingletonValue);
                        }
                        else
                        {
                            tf.CreateRow(tableId, sbFieldSet.ToString(), sbFieldValue.ToString(), OID, keyItemName);
                        }
                        Table t = new Table(tableId);
                        if (t.InCategory(new TableCategory(new Guid("6E1D1B8A-127D-4F92-AD56-3646A8CF0215"))))
                        {
                            //修改职员
                            Employee.CreatePaSyncJobForModify(OID, System.DateTime.Now);
                        }
                    }
                    else
                    {
                        tf.CreateRowWithSingletonValueSet(tableId, sbFieldSet.ToString(), sbFieldValue.ToString(), accessoryID, keyItemName, OID, IsDefaultSingletonValue);
                    }
                }
            }
            catch
            {
                // Any exception from logging, saving or the category check returns the same
                // localized message. The exception text is not sent to the client.
                StringBuilder errorstr = new StringBuilder(); ;
                string str = HRResource.GetResource("信息输入有误，请修正后重新保存！", "009019027687");
                errorstr.Append(str);
                return errorstr.ToString();

            }

            return "";
        }

        /// <summary>
        /// 子表继续操作
        /// </summary>
        private string TableMutiEdit()
        {
            if (Session["continued"] != null && Session["continued"].ToString() != string.Empty)
            {
                Session["continued"] = "false";//每次操作完成都要还原session continued为false
            }
            return "1";
        }

        /// <summary>
        /// 改变离退职员工任免状态
        /// </summary>
        private string UpdateReservedStatus()
        {
            int result;
            Guid employeeId = new Guid(((Page)this).Page.Request["EmployeeID"].ToString());
            int status = Convert.ToInt32(((Page)this).Page.Request["Status"].ToString());
            result = Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem.MothballManpower.UpdateReservedStatus(employeeId, status);
            return result.ToString();
        }

        /// <summary>
        /// Returns the count for the given employee as text. A missing or malformed EmployeeID
        /// throws.
        /// </summary>
        private string GetReservedCount()
        {
            int result;
            Guid employeeId = new Guid(((Page)this).Page.Request["EmployeeID"].ToString());
            result = Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem.MothballManpower.GetReservedCountByEMID(employeeId);
            return result.ToString();
        }

        #region 取职位属性个数
        /// <summary>
        /// 职位属性变动历史记录——取职位属性个数
        /// </summary>
        private string GetPosProCount()
        {
            string strRandomNumber = string.Empty;
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                String strIDS = xml.DocumentElement["IDS"].InnerText;
                string tempPositionPropertyName = string.Empty;
                string temp = string.Empty;
                try
                {
                    if (strIDS != null && strIDS.ToString() != string.Empty)
                    {
                        DataTable returnDt = null;
                        PositionPropertyHistory history = new PositionPropertyHistory();
                        returnDt = history.GetPositionTypeProperty(strIDS);
                        for (int i = 0; i < returnDt.Rows.Count; i++)
                        {
                            if (returnDt.Rows[i]["name"] != null && returnDt.Rows[i]["name"].ToString() != string.Empty)
                                tempPositionPropertyName = returnDt.Rows[i]["name"].ToString();
                            else
                                tempPositionPropertyName = "-";

                            strRandomNumber += tempPositionPropertyName + "\t\t";
                            if (returnDt.Rows[i]["FBeginDate"] != null && returnDt.Rows[i]["FBeginDate"].ToString() != string.Empty)
                            {
                                try
                                {
                                    DateTime FPnoteDate = DateTime.Parse(returnDt.Rows[i]["FBeginDate"].ToString());
                                    // Dates are normalised to yyyy-MM-dd text. A value that fails
                                    // to parse becomes "-" instead of aborting the list.
                                    temp = FPnoteDate.ToString("yyyy-MM-dd");
                                }
                                catch
                                {
                                    temp = "-";
                                }
                            }
                            else
                                temp = "-";
                            strRandomNumber += temp + "\t";
                            if (returnDt.Rows[i]["FEndDate"] != null && returnDt.Rows[i]["FEndDate"].ToString() != string.Empty)
                            {
                                try
                                {
                                    temp = (DateTime.Parse(returnDt.Rows[i]["FEndDate"].ToString())).ToString("yyyy-MM-dd");
                                }
                                catch
                                {
                                    temp = "-";
                                }
                            }
                            else
                                temp = "-";
                            strRandomNumber += temp + "\n";
                        }
                        // This check runs after the list is built, so every prefix other than 0
                        // carries the full list.
                        if (history.IsExistUnableDeletedRecord(strIDS))
                        {
                            if (returnDt.Rows.Count == 1)
                                return "1" + "|" + strRandomNumber;
                            else
                                return "2" + "|" + strRandomNumber;
                        }
                        else
                            return "3" + "|" + strRandomNumber;
                    }
                    else
                        return "0" + "|" + strRandomNumber;
                }
                catch
                {
                    // On an error, the lines built so far are still returned after the "0|"
                    // prefix.
                    return "0" + "|" + strRandomNumber;
                }
            }
            else
            {
                return "0" + "|" + strRandomNumber;
            }
        }
        #endregion

        #region 删除职位属性
        /// <summary>
        /// 职位属性变动历史记录——删除职位属性
        /// </summary>
        private string DelPosProCount()
        {
            string strRandomNumber = string.Empty;
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                String strIDS = xml.DocumentElement["IDS"].InnerText;
                try
                {
                    if (strIDS != null && strIDS.ToString() != string.Empty)
                    {
                        PositionPropertyHistory history = new PositionPropertyHistory();
                        history.DeleteSelectedRecord(strIDS);
                        strRandomNumber = "1" + "|";
                        if (Request["EmployeeID"] != null)
                        {
                            Guid employeeId = new Guid(Request["EmployeeID"]);
                            Employee employee = Employee.GetEmployee(employeeId);
                            LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), employee.Name, employee.Code));
                        }
                    }
                    else
                        strRandomNumber = "0" + "|";
                }
                catch
                {
                    strRandomNumber = "2" + "|";
                }
            }
            else
            {
                strRandomNumber = "0" + "|";
            }
            return strRandomNumber;
        }
        #endregion

        #region 业务关系表保存
        /// <summary>
        /// Saves the changed rows posted from a grid. The inner XML of the first Datas element is
        /// parsed as a separate document and turned into a DataTable. Each row loads the existing
        /// relation when FID is set, or starts a new one with a fresh ID, then saves it. The return
        /// is always an empty string. Errors propagate instead of being reported in the text.
        /// </summary>
        private string SaveHistoryRelation()
        {
            string strRandomNumber = string.Empty;
            DataTable returnDt = new DataTable();
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                XmlNodeList nl = xml.GetElementsByTagName("Datas");
                // The Datas element's content must itself be well-formed XML with a single root,
                // since LoadXml parses it as a whole document.
                string xmlrow = nl.Item(0).InnerXml;
                XmlDocument xml2 = new XmlDocument();
                xml2.LoadXml(xmlrow);
                returnDt = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(xml2);

                HistoryRelation hisRelation;
                string forbiddenName = "";
                for (int i = 0; i < returnDt.Rows.Count; i++)
                {
                    forbiddenName = returnDt.Rows[i]["FID"].ToString();
                    if (forbiddenName != null && forbiddenName != "")
                    {
                        DataRow row = returnDt.Rows[i];
                        hisRelation = new HistoryRelation(new Guid(forbiddenName));
                    }
                    else
                    {
                        hisRelation = new HistoryRelation();
                        hisRelation.ID = Guid.NewGuid();
                    }
                    // ID cells may carry extra text after a newline. Only the part before the
                    // first "\n" is parsed as the GUID. For example, "abc…\nText" uses "abc…".
                    hisRelation.HisTypeID = new Guid(returnDt.Rows[i]["FHisTypeID"].ToString().Split('\n')[0]);
                    hisRelation.BusiTypeID = new Guid(returnDt.Rows[i]["FBusiTypeID"].ToString().Split('\n')[0]);
                    hisRelation.HisTableID = new Guid(returnDt.Rows[i]["FHisTableID"].ToString().Split('\n')[0]);
                    hisRelation.BusiTableID = new Guid(returnDt.Rows[i]["FBusiTableID"].ToString().Split('\n')[0]);
                    hisRelation.HisWhere = returnDt.Rows[i]["FHisWhere"].ToString();
                    hisRelation.BusiWhere = returnDt.Rows[i]["FBusiWhere"].ToString();

                    // The operation type and used flag arrive as text and are converted to
                    // integers by DbUtils.GetInt32Value.
                    hisRelation.OperType = DbUtils.GetInt32Value(returnDt.Rows[i]["FOperType"].ToString());
                    hisRelation.IsUsed = DbUtils.GetInt32Value(returnDt.Rows[i]["FIsUsed"].ToString());
                    hisRelation.Remark = returnDt.Rows[i]["FRemark"].ToString();

                    hisRelation.Save();
                }
            }
            return strRandomNumber;
        }

        /// <summary>
        /// Returns a script that re-creates the relation record identified by the posted FID. It
        /// has an IF NOT EXISTS guard, an INSERT and a closing GO, with the parts separated by
        /// "&lt;br&gt;" for display. If FID does not parse as a GUID, the handler throws.
        /// </summary>
        private string GetHistoryRelationSql()
        {
            StringBuilder strRandomNumber = new StringBuilder();
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                XmlNodeList nl = xml.GetElementsByTagName("FID");
                string FID = nl.Item(0).InnerXml;
                HistoryRelation hisRelation = new HistoryRelation(new Guid(FID));
                // Single quotes in the two where-clause texts are doubled so they can sit inside
                // the generated string literals. Only the loaded object is changed, and nothing is
                // saved.
                hisRelation.HisWhere = hisRelation.HisWhere.Replace("'", "''");
                hisRelation.BusiWhere = hisRelation.BusiWhere.Replace("'", "''");

                strRandomNumber.Append("IF NOT EXISTS(SELECT 1 FROM HR_HIS_Relation WHERE FID='" + FID + "')");
                strRandomNumber.Append("<br>");
                strRandomNumber.Append("INSERT INTO HR_HIS_Relation(FID,FHisTypeID,FBusiTypeID,FHisTableID,FBusiTableID,FHisWhere,FBusiWhere,FOperType,FIsUsed,FRemark)");
                strRandomNumber.Append("<br>");
                strRandomNumber.Append("VALUES(");
                strRandomNumber.Append("'" + hisRelation.ID + "',");
                strRandomNumber.Append("'" + hisRelation.HisTypeID + "',");
                strRandomNumber.Append("'" + hisRelation.BusiTypeID + "',");
                strRandomNumber.Append("'" + hisRelation.HisTableID + "',");
                strRandomNumber.Append("'" + hisRelation.BusiTableID + "',");

                strRandomNumber.Append("'" + hisRelation.HisWhere + "',");
                strRandomNumber.Append("'" + hisRelation.BusiWhere + "',");
                // OperType and IsUsed are written without quotes because they are integers.
                strRandomNumber.Append("" + hisRelation.OperType + ",");
                strRandomNumber.Append("" + hisRelation.IsUsed + ",");
                strRandomNumber.Append("'" + hisRelation.Remark + "')");
                strRandomNumber.Append("<br>");
                strRandomNumber.Append("GO");
            }
            return strRandomNumber.ToString();
        }

        /// <summary>
        /// Deletes the relation whose FID is posted and returns "1". "0" is returned only when
        /// there is no input stream, and errors propagate.
        /// </summary>
        private string DelHistoryRelation()
        {
            string strRandomNumber = "0";
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                XmlNodeList nl = xml.GetElementsByTagName("FID");
                string FID = nl.Item(0).InnerXml;
                HistoryRelation hisRelation = new HistoryRelation(new Guid(FID));
                hisRelation.Delete();
                strRandomNumber = "1";
            }
            return strRandomNumber;
        }
        #endregion

        #region 业务关系表详细信息保存
        /// <summary>
        /// Works like SaveHistoryRelation for detail rows. Each grid row updates the detail named
        /// by FID or creates one with a new ID, taking the relation and field GUIDs from the text
        /// before each cell's first newline. It always returns an empty string.
        /// </summary>
        private string SaveHistoryRelationDetail()
        {
            string strRandomNumber = string.Empty;
            DataTable returnDt = new DataTable();
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                XmlNodeList nl = xml.GetElementsByTagName("Datas");
                string xmlrow = nl.Item(0).InnerXml;
                XmlDocument xml2 = new XmlDocument();
                xml2.LoadXml(xmlrow);
                returnDt = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(xml2);

                HistoryRelationDetail hisRelationDetail;
                string forbiddenName = "";
                for (int i = 0; i < returnDt.Rows.Count; i++)
                {
                    forbiddenName = returnDt.Rows[i]["FID"].ToString();
                    if (forbiddenName != null && forbiddenName != "")
                    {
                        DataRow row = returnDt.Rows[i];
                        hisRelationDetail = new HistoryRelationDetail(new Guid(forbiddenName));
                    }
                    else
                    {
                        hisRelationDetail = new HistoryRelationDetail();
                        hisRelationDetail.ID = Guid.NewGuid();
                    }
                    hisRelationDetail.RelationID = new Guid(returnDt.Rows[i]["FRelationID"].ToString().Split('\n')[0]);
                    hisRelationDetail.HisFieldID = new Guid(returnDt.Rows[i]["FHisFieldID"].ToString().Split('\n')[0]);
                    hisRelationDetail.BusiFieldID = new Guid(returnDt.Rows[i]["FBusiFieldID"].ToString().Split('\n')[0]);
                    hisRelationDetail.Remark = returnDt.Rows[i]["FRemark"].ToString();

                    hisRelationDetail.Save();
                }
            }
            return strRandomNumber;
        }

        /// <summary>
        /// Builds one guarded INSERT block, ending in GO and "&lt;br&gt;", for each detail of the
        /// posted relation FID. A relation with no details gives an empty string.
        /// </summary>
        private string GetHistoryRelationDetailSql()
        {
            StringBuilder strRandomNumber = new StringBuilder();
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                XmlNodeList nl = xml.GetElementsByTagName("FID");
                string FID = nl.Item(0).InnerXml;
                HistoryRelationDetailCollection collectionDetail = HistoryRelationDetail.GetBusinessRelationDetail(new Guid(FID));
                foreach (HistoryRelationDetail detailItem in collectionDetail)
                {
                    strRandomNumber.Append("IF NOT EXISTS(SELECT 1 FROM HR_HIS_RelationDetail WHERE FID='" + detailItem.ID + "')");
                    strRandomNumber.Append("<br>");
                    // The column list puts FBusiFieldID before FHisFieldID, and the values below
                    // follow that same order.
                    strRandomNumber.Append("INSERT INTO HR_HIS_RelationDetail(FID,FRelationID,FBusiFieldID,FHisFieldID,FRemark)");
                    strRandomNumber.Append("<br>");
                    strRandomNumber.Append("VALUES(");
                    strRandomNumber.Append("'" + detailItem.ID + "',");
                    strRandomNumber.Append("'" + detailItem.RelationID + "',");
                    strRandomNumber.Append("'" + detailItem.BusiFieldID + "',");
                    strRandomNumber.Append("'" + detailItem.HisFieldID + "',");


                    strRandomNumber.Append("'" + detailItem.Remark + "')");
                    strRandomNumber.Append("<br>");
                    strRandomNumber.Append("GO");
                    strRandomNumber.Append("<br>");
                }
            }
            return strRandomNumber.ToString();
        }


        /// <summary>
        /// Deletes the detail record whose FID is posted and returns "1". "0" is returned only when
        /// there is no input stream.
        /// </summary>
        private string DelHistoryRelationDetail()
        {
            string strRandomNumber = "0";
            if (Request.InputStream != null)
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(Request.InputStream);
                XmlNodeList nl = xml.GetElementsByTagName("FID");
                string FID = nl.Item(0).InnerXml;
                HistoryRelationDetail hisRelationDetail = new HistoryRelationDetail(new Guid(FID));
                hisRelationDetail.Delete();
                strRandomNumber = "1";
            }
            return strRandomNumber;
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches Page_Load to the Load event before base.OnInit runs, so the handler is in place
        /// when the page raises Load.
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
