/*
 * Serves short text answers to client-side script calls about positions. Page_Load reads the
 * "source" query value, runs one check or update, and writes that method's string as the whole
 * response body. Most handlers reply "1" or "0", an error message, or a list of messages prefixed
 * with "0~" or "1~", so the calling script must know which form each source returns. Yearly
 * staffing values are saved through a transaction wrapper that calls do_save with the request
 * values flattened into an argument array. CheckUnitCopy fills the _selectTable field before
 * isExistsParentUnitCode searches it, so the table must be built before that helper runs.
 */
#region

using System;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using Kingdee.ERP.Common.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.Web.Utils;
using Kingdee.HR.Base;

#endregion

namespace HSWebUI.OrganizationalManage
{
    /// <summary>
    ///     职位相关页面向客户端传送数据
    /// </summary>
    public class GetDataForClient : KDBasePage
    {
        /// <summary>
        /// Holds the rows parsed from the selected units in CheckUnitCopy. InitSelectTable rebuilds
        /// it on every call, and isExistsParentUnitCode reads it.
        /// </summary>
        private DataTable _selectTable;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (GetDataForClient)); //国际化
            // A missing or unrecognised source leaves this empty, so the client receives an empty
            // body.
            string resStr = "";
            //获取参数
            switch (Request["source"])
            {
                case "historypositionsetting":
                    resStr = SavePosSettingValue();
                    break;
                case "CheckPositionSetting":
                    resStr = CheckPositionSetting();
                    break;
                case "doDelPosSetting":
                    resStr = DeletePosSetting();
                    break;
                case "positionsettingGrand":
                    resStr = PositionSettingGrand();
                    break;
                case "positionsettingRevoke":
                    resStr = PositionSettingRevoke();
                    break;
                // Adding a position and changing its code both use the same existence check on the
                // self code.
                case "AddPosition":
                    resStr = CheckPositionSelfCode();
                    break;
                case "ModifyPositionCode":
                    resStr = CheckPositionSelfCode();
                    break;
                case "GetOrgUnitIDByPosition":
                    resStr = GetOrgUnitIDByPosition();
                    break;
                case "IsExistsPositionSetting":
                    resStr = IsExistsPositionSetting();
                    break;
                case "ModifyPositionNumber":
                    resStr = CheckPositionNumber();
                    break;
                case "CheckUnitCopy":
                    resStr = CheckUnitCopy();
                    break;
                case "CheckPositionName":
                    resStr = CheckPositionName();
                    break;
            }

            // Clearing drops any buffered page markup so the body holds only the result string.
            // End then stops further page processing.
            Response.Clear();
            Response.Write(resStr);
            Response.End();
        }

        /// <summary>
        ///     保存职位设置
        /// </summary>
        private string SavePosSettingValue()
        {
            // When the request omits them, the position id defaults to an empty Guid and the year
            // to the current year.
            Guid positionId = Guid.Empty;
            int year = int.Parse(DateTime.Now.Year.ToString());
            string[] MonthValues = null;
            if (Page.Request["PositionID"] != null && Page.Request["PositionID"].ToString() != String.Empty)
            {
                positionId = new Guid(Page.Request["PositionID"].ToString());
            }
            if (Page.Request["Year"] != null && Page.Request["Year"].ToString() != String.Empty)
            {
                year = int.Parse(Page.Request["Year"].ToString());
            }
            if (Page.Request["MonthValue"] != null && Page.Request["MonthValue"].ToString() != String.Empty)
            {
                string monthValue = Page.Request["MonthValue"].ToString();
                // MonthValue is expected as twelve '|'-separated entries, January first. Every
                // exception raised inside the try below, including one from indexing these
                // entries, is returned to the client as its message text.
                MonthValues = monthValue.Split('|');
            }
            try
            {
                // The transaction runs do_save with the position id, the year and the twelve month
                // values in that order, and do_save reads them by these positions.
                var t = new RunInTransaction();
                var runInTransaction = new RunInTransactionWithParamsDelegate(do_save);
                t.Run(runInTransaction, positionId, year, MonthValues[0], MonthValues[1], MonthValues[2], MonthValues[3],
                    MonthValues[4], MonthValues[5], MonthValues[6], MonthValues[7], MonthValues[8], MonthValues[9],
                    MonthValues[10], MonthValues[11]);
                t.Dispose();
                return "1";
            }
            catch (Exception oE)
            {
                return oE.Message.ToString();
            }
        }

        /// <summary>
        ///     检查职位设置信息
        /// </summary>
        private string CheckPositionSetting()
        {
            Guid positionId = Guid.Empty;
            int year = int.Parse(DateTime.Now.Year.ToString());
            string resStr = string.Empty;
            string[] MonthValues;
            if (Page.Request["PositionID"] != null && Page.Request["PositionID"].ToString() != String.Empty)
            {
                positionId = new Guid(Page.Request["PositionID"].ToString());
            }
            if (Page.Request["Year"] != null && Page.Request["Year"].ToString() != String.Empty)
            {
                year = int.Parse(Page.Request["Year"].ToString());
            }
            if (Page.Request["MonthValue"] != null && Page.Request["MonthValue"].ToString() != String.Empty)
            {
                string monthValue = Page.Request["MonthValue"].ToString();
                MonthValues = monthValue.Split('|');
                // Only the current month is checked, and only when the requested year is the
                // current year. For example, in May (month 5) MonthValues[4] is parsed. In any
                // other case the method returns an empty string without checking.
                int currentMonth = DateTime.Now.Month;
                int currentYear = DateTime.Now.Year;
                if (currentYear == year && MonthValues[currentMonth - 1].ToString().Trim() != string.Empty)
                {
                    int number = int.Parse(MonthValues[currentMonth - 1].ToString().Trim());
                    try
                    {
                        // The business check's string is passed through unchanged, and an
                        // exception's message is returned in its place.
                        resStr = Position.CheckPositionSetting(positionId, number);
                    }
                    catch (Exception oE)
                    {
                        return oE.Message.ToString();
                    }
                }
            }

            return resStr;
        }

        /// <summary>
        ///     保存职位设置详细信息
        /// </summary>
        /// <param name="objlist">The objlist.</param>
        private void do_save(params object[] objlist)
        {
            // objlist[0] is the position id, objlist[1] is the year, and objlist[2] through
            // objlist[13] hold the values for months 1 to 12.
            var positionId = new Guid(objlist[0].ToString());
            string year = objlist[1].ToString();
            PositionSettingHistory posSett = new PositionSettingHistory();
            var monthValues = new ListDictionary();
            // Keys "1" to "12" map month numbers to their values, with month i taken from
            // objlist[i + 1].
            for (int i = 1; i < 13; i++)
            {
                monthValues.Add(i.ToString(), objlist[i + 1].ToString());
            }
            //写入历史
            posSett.InsertPosSettting(positionId, year, monthValues);
            monthValues.Clear();
            //修改当前编制(默认报批当月为当前月)
            int yearNow = DateTime.Now.Year;
            int monthNow = DateTime.Now.Month;
            // Only the current month of the current year updates the live headcount, dated today.
            // For example, in March objlist[4], the third month's value, is parsed. A blank value
            // skips the update.
            if (yearNow.ToString() == year && objlist[monthNow + 1].ToString() != string.Empty)
            {
                Position.UpdateNumber(positionId, int.Parse(objlist[monthNow + 1].ToString()), DateTime.Now.Date);
            }
        }

        /// <summary>
        ///     删除职位设置
        /// </summary>
        private string DeletePosSetting()
        {
            Guid rowId = Guid.Empty;
            if (Page.Request["RowID"] != null && Page.Request["RowID"].ToString() != String.Empty)
            {
                // Any failure here, including a RowID that is not a Guid, yields "0". A reply of
                // "1" means the history row was loaded and deleted.
                try
                {
                    rowId = new Guid(Page.Request["RowID"].ToString());
                    PositionSettingHistory posSett = new PositionSettingHistory(rowId);
                    posSett.Delete();
                }
                catch
                {
                    return "0";
                }
                return "1";
            }
            return "0";
        }

        /// <summary>
        ///     职位关联批准或失去关联
        /// </summary>
        /// <returns>System.String.</returns>
        private string PositionSettingGrand()
        {
            if (Request.InputStream != null)
            {
                // The request body must be XML whose root has positionId and IsAllowExceed child
                // elements. XmlResolver is cleared so no external resources are fetched while
                // loading.
                var xdoc = new System.Xml.XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(Request.InputStream);
                string positionId = xdoc.DocumentElement["positionId"].InnerText;
                string allowExceed = xdoc.DocumentElement["IsAllowExceed"].InnerText;
                string resStr = string.Empty;
                // An empty result from the update means success and yields "1". Any other text is
                // returned as the message for the client.
                resStr = Position.UpdatePositionsAllowExceed(positionId, allowExceed);
                if (resStr != string.Empty)
                {
                    return resStr;
                }
                return "1";
            }
            return "0";
        }

        /// <summary>
        ///     职位关联批准或失去关联(点击我要关联或解除关联按钮)
        /// </summary>
        private string PositionSettingRevoke()
        {
            if (Request.InputStream != null)
            {
                // Uses the same body format and handling as PositionSettingGrand and calls the
                // same update. The client-supplied IsAllowExceed value is the only input that
                // differs between the two.
                var xdoc = new System.Xml.XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(Request.InputStream);
                string positionId = xdoc.DocumentElement["positionId"].InnerText;
                string allowExceed = xdoc.DocumentElement["IsAllowExceed"].InnerText;
                string resStr = string.Empty;
                resStr = Position.UpdatePositionsAllowExceed(positionId, allowExceed);
                if (resStr != string.Empty)
                {
                    return resStr;
                }
                return "1";
            }
            return "0";
        }

        /// <summary>
        ///     检查自定义编码是否更改
        /// </summary>
        private string CheckPositionSelfCode()
        {
            string positinSelfCode = string.Empty;
            if (Page.Request["PositionSelfCode"] != null && Page.Request["PositionSelfCode"].ToString() != String.Empty)
            {
                positinSelfCode = Page.Request["PositionSelfCode"].ToString();
            }
            bool result = false;
            // A missing code is checked as an empty string. A reply of "1" means the code already
            // exists.
            result = Position.IsExistsPositionSelfCode(positinSelfCode);
            if (result)
            {
                return "1";
            }
            return "0";
        }

        /// <summary>
        ///     检查该职位信息是否被使用与其所属的组织单元ID
        /// </summary>
        private string GetOrgUnitIDByPosition()
        {
            // Both PositionID and sourcePositionId are required, and without them the reply is
            // empty. Values that do not parse as Guids throw here.
            if ((Page.Request["PositionID"] != null) && (Page.Request["sourcePositionId"] != null))
            {
                Position pos = new Position(new Guid(Page.Request["PositionID"]));

                DataTable dt = pos.GetSourcePositionAndDestinationPositionInfo(
                    new Guid(Request["sourcePositionId"]), new Guid(Request["PositionID"]));
                // IsDelete is compared both as boolean text ("false") and as a numeric "0". A
                // false value on the first row makes the reply "0" instead of the unit id.
                if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["IsDelete"] != DBNull.Value)
                {
                    if (((dt.Rows[0]["IsDelete"].ToString().ToLower().Trim() == "false") ||
                         (dt.Rows[0]["IsDelete"].ToString() == "0")))

                    {
                        return "0";
                    }
                }
                // In every other case, including no rows or a null IsDelete, the position's
                // organisational unit id is returned.
                return pos.OrgUnitID.ToString();
            }
            return "";
        }

        /// <summary>
        ///     职位参编是否已经存在
        /// </summary>
        /// <returns>String.</returns>
        private string IsExistsPositionSetting()
        {
            Guid positionId = Guid.Empty;
            int year = int.Parse(DateTime.Now.Year.ToString());
            if (Page.Request["PositionID"] != null && Page.Request["PositionID"].ToString() != String.Empty)
            {
                positionId = new Guid(Page.Request["PositionID"].ToString());
            }
            if (Page.Request["Year"] != null && Page.Request["Year"].ToString() != String.Empty)
            {
                year = int.Parse(Page.Request["Year"].ToString());
            }
            // Field names and values are kept as parallel arrays: index 0 pairs PositionId with
            // the position id, and index 1 pairs Year with the year.
            string tableFields = "PositionId|Year";
            string[] tableFieldList = tableFields.Split('|');
            tableFields = positionId.ToString() + "|" + year.ToString();
            string[] tableFieldValueList = tableFields.Split('|');
            // A reply of "1" means a staffing history row already exists for this position and
            // year.
            if (PositionSettingHistory.Exist(tableFieldList, tableFieldValueList))
            {
                return "1";
            }
            return "0";
        }

        /// <summary>
        ///     检查职位编制数
        /// </summary>
        private string CheckPositionNumber()
        {
            int number;
            Guid positionId = Guid.Empty;
            string checkStr = string.Empty;
            if (Page.Request["PositionID"] != null && Page.Request["PositionID"].ToString() != String.Empty)
            {
                positionId = new Guid(Page.Request["PositionID"].ToString());
            }
            // Without a Number the reply is empty. A non-numeric Number throws at the parse, which
            // sits before the try and outside its catch.
            if (Page.Request["Number"] != null && Page.Request["Number"].ToString().Trim() != String.Empty)
            {
                number = int.Parse(Page.Request["Number"].ToString().Trim());
                try
                {
                    checkStr = Position.CheckPositionSetting(positionId, number);
                }
                catch (Exception oE)
                {
                    return oE.Message.ToString();
                }
            }
            return checkStr;
        }

        /// <summary>
        ///     职位在组织单元间复制时，验证
        /// </summary>
        private string CheckUnitCopy()
        {
            int i = 0;
            // The target type defaults to businessgroup when UnitType is absent. A supplied value
            // is lower-cased, so the prefix tests below ignore case.
            string currUnitType = "businessgroup"; //选择复制对象类型

            string resultStr = "";
            string tempStr = "";
            string[] selectArray;
            string[] selectUnitArray;
            string warningStr1 = "";
            string copyFormat;
            string currUnitCode = "";
            string resultValue = "";

            string unitName = "";

            //获得复制类型
            if (Page.Request["UnitType"] != null && Page.Request["UnitType"].ToString().Trim() != String.Empty)
                currUnitType = Request["UnitType"].ToString().Trim().ToLower();
            if (Page.Request["UnitName"] != null && Page.Request["UnitName"].ToString().Trim() != String.Empty)
                unitName = Request["UnitName"].ToString().Trim();
            //获得选中的组织单元
            var xdoc = new System.Xml.XmlDocument();
            xdoc.XmlResolver = null;
            // The selection arrives as the text of the root/SelectData element in the XML request
            // body.
            xdoc.Load(Request.InputStream);
            System.Xml.XmlNode rootNode = xdoc.SelectSingleNode("root/SelectData");
            tempStr = rootNode.InnerText;
            // The localized format contains a {0} placeholder, which is later replaced by each
            // unit's name.
            copyFormat = HRResource.GetResource("复制 [{0}] 至", "009019029780");

            //给dt赋值
            selectArray = tempStr.Split(',');
            InitSelectTable();
            for (i = 0; i < selectArray.Length; i++)
            {
                selectUnitArray = selectArray[i].Split('~');
                DataRow dr = _selectTable.NewRow();
                dr["UnitType"] = selectUnitArray[0];
                dr["UnitName"] = selectUnitArray[1];
                dr["UnitID"] = selectUnitArray[2];
                dr["UnitCode"] = selectUnitArray[3];
                _selectTable.Rows.Add(dr);

            }

            for (i = 0; i < _selectTable.Rows.Count; i++)
            {
                //累加到上级单位，用于验证选中单位是否存在上级单位
                currUnitCode = _selectTable.Rows[i]["UnitCode"].ToString();
                // A unit whose parent unit is also selected skips the type rules and only appears
                // in the confirmation text. For example, "01.02.03" is skipped when "01.02" is
                // selected.
                if (false == isExistsParentUnitCode(currUnitCode))
                {
                    // IndexOf(...) == 0 acts as a prefix test. A businessgroup target rejects
                    // orgunit4 units, a department target rejects orgunit2 units, and each
                    // rejection adds one line.
                    if (true == (currUnitType.ToLower().IndexOf("businessgroup") == 0))
                    {
                        //集团下面有部门
                        if (_selectTable.Rows[i]["UnitType"].ToString().ToLower().IndexOf("orgunit4") == 0) //如果是部门
                        {
                            resultStr = resultStr
                                        +
                                        "[" + _selectTable.Rows[i]["UnitName"].ToString() + "] " +
                                        HRResource.GetResource("部门不能复制在集团下面！", "009019029781")
                                        + " \r\n";
                        }
                    }
                    else if (true == (currUnitType.ToLower().IndexOf("department") == 0))
                    {
                        if (_selectTable.Rows[i]["UnitType"].ToString().ToLower().IndexOf("orgunit2") == 0) //如果是公司或中心
                        {
                            resultStr = resultStr
                                        +
                                        "[" + _selectTable.Rows[i]["UnitName"].ToString() + "] " +
                                        HRResource.GetResource("公司不能复制在部门下面！", "009019029782")
                                        + " \r\n";
                        }
                    }
                }
                // Every selected unit, whether checked or not, adds a "copy [name] to [target]"
                // line to the confirmation text.
                warningStr1 = warningStr1
                              + copyFormat.Replace("{0}", _selectTable.Rows[i]["UnitName"].ToString())
                              + " [" + unitName + "] \r\n";

            }

            // The reply is "0~" followed by the rejection lines if any rule failed, and otherwise
            // "1~" followed by the confirmation lines.
            if (resultStr.Trim() != "")
            {
                resultValue = "0~" + resultStr;
            }
            else
            {
                resultValue = "1~" + warningStr1;
            }
            return resultValue;
        }

        /// <summary>
        /// Creates a fresh table on each call, which drops any rows from an earlier call. Its
        /// column names match those read in CheckUnitCopy and isExistsParentUnitCode.
        /// </summary>
        private void InitSelectTable()
        {
            _selectTable = new DataTable();
            _selectTable.Columns.Add(new DataColumn("UnitType", typeof (string)));
            _selectTable.Columns.Add(new DataColumn("UnitName", typeof (string)));
            _selectTable.Columns.Add(new DataColumn("UnitID", typeof (Guid)));
            _selectTable.Columns.Add(new DataColumn("UnitCode", typeof (string)));
        }

        /// <summary>
        ///     判断当前组织单元的上级单元是否存在
        /// </summary>
        /// <param name="currUnitCode">The current unit code.</param>
        /// <returns>bool.</returns>
        private bool isExistsParentUnitCode(string currUnitCode)
        {
            string parentUnitCode;
            var i = 0;
            int j;
            bool returnvalue = false;
            // The parent code is everything before the last '.', so "01.02.03" has the parent
            // "01.02". A code with no '.' has no parent, and the method returns false.
            i = currUnitCode.LastIndexOf(".");
            if (i < 0)
            {
                return false;
            }
            parentUnitCode = currUnitCode.Substring(0, i);
            //在_selectTable中查找当前parentUnitCode是否存在
            j = _selectTable.Rows.Count;
            // Only the direct parent is searched for in _selectTable, so the table must already be
            // filled.
            for (i = 0; i < j; i++)
            {
                if (_selectTable.Rows[i]["UnitCode"].ToString() == parentUnitCode)
                {
                    returnvalue = true;
                    break;
                }
            }
            return returnvalue;
        }

        /// <summary>
        ///     名称重复检查
        /// </summary>
        private string CheckPositionName()
        {

            string positioName = string.Empty;
            string currentPositionID = string.Empty;
            bool exists = false;

            System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(Request.InputStream);

            // The root text of the body is "positionId~name". Both parts must be non-empty for the
            // lookup to run; otherwise the reply is "0".
            string message = xdoc.DocumentElement.InnerText;
            if (message.Trim() != null)
            {
                string[] array = message.Split('~');
                currentPositionID = array[0].ToString();
                positioName = array[1].ToString();
            }

            if (positioName != string.Empty && currentPositionID != string.Empty)
            {
                // A reply of "1" means IsExistsPositionName reported the name as taken.
                exists = Position.IsExistsPositionName(positioName, new Guid(currentPositionID));
            }
            if (exists)
            {
                return "1";
            }
            return "0";
        }

        #region Web Windows Form Designer generated code

        /// <summary>
        /// Load is wired to Page_Load before the base initialisation runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            Load += Page_Load;
        }

        #endregion
    }
}
