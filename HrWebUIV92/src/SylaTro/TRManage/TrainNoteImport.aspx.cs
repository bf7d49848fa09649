/*
 * Imports employee training records from an uploaded Excel worksheet, one sheet row per record.
 * The OK button handler checks the upload first: a file must be present, a sheet name given, the
 * name must end in .xls and the size must be at most 4 MB. It then loads the sheet into a
 * DataTable and reads the custom extension field definitions for HR_TR_TrainNoteEx. Both tables go
 * to RunInTransaction.Run together with ImportData. ImportData walks the rows by fixed column
 * positions, resolving names and codes to IDs through the lookup helpers; any failing check
 * appends a message and skips the row. Each valid row becomes a saved EmpTrainNote plus optional
 * contract, certificate and extension rows, and the hidden input-mode field chooses between adding
 * new notes and overwriting matching ones.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace SylaTro.TRManage
{
    /// <summary>
    /// 员工课程记录导入
    /// </summary>
    public class TrainNoteImport : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Only this button's caption is set in this page; no click handler is attached to it here.
        /// </summary>
        protected KDErpButton imgBtn2;
        /// <summary>
        /// Worksheet name handed to ExcelLoader together with the upload stream; the click handler
        /// rejects an empty value before loading.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSheetName;
        protected KDErpButton imgBtnOk;
        /// <summary>
        /// Receives JavaScript text such as alert('...') and is the main channel for feedback from
        /// the click handler and from ImportData.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Source of the uploaded workbook; its PostedFile is checked for presence, extension and
        /// size before its InputStream is read.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        /// <summary>
        /// "0" means add new notes and reject rows that already have a matching note; "1" means
        /// overwrite and reject rows with no match. At save time any value other than "0" takes the
        /// overwrite branch, which fetches the existing note.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInputMode;

        /// <summary>
        /// Runs on every request because InitializeComponent wires it to Load, but it only logs on
        /// the first, non-postback request.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Called on postbacks too, so the page's resources are prepared before the click
            // handler builds any localized message.
            PrepareResources(typeof(TrainNoteImport));

            if (!IsPostBack)
            {
                // The start handle returned here must be passed to LogEnd so both calls refer to
                // the same timing entry.
                int iTimeLog = SystemManager.K3Log.LogStart(this);

                SystemManager.K3Log.LogEnd(iTimeLog);//结束
            }
        }

        #region WebForm 设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Click and Load handlers and the
        /// button captions are in place before the page's later events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
            imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion


        #region 页面事件处理
        /// <summary>
        /// 点开始导入按钮处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            // The checks run in a fixed order and each failure returns at once, so the user sees
            // only the first problem; an empty file counts the same as no file.
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.ContentLength <= 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("上传文件不能空！ ", "009039045787") + "');";
                return;
            }

            // The sheet name is compared untrimmed, so a name made only of spaces passes this
            // check and reaches ExcelLoader.
            if (this.txtSheetName.Text == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("工作表名称不能为空！", "009039045791") + "');";
                return;
            }

            // Lower-casing makes the test case-insensitive ("DATA.XLS" passes), but only the .xls
            // ending is accepted, so a .xlsx file is rejected here.
            if (uploadFile.PostedFile.FileName.ToLower().EndsWith(".xls") == false)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件格式必须是Excel！ ", "009039045788") + "');";
                return;
            }

            // The limit is 1024*1024*4 = 4,194,304 bytes; a file of exactly that size still passes
            // because the test is strictly greater-than.
            if (uploadFile.PostedFile.ContentLength > 1024*1024*4)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("导入的文件大小不能超过4M！ ", "009039045789") + "');";
                return;
            }

            try
            {

                // Reads the named sheet from the posted stream; every later column index in
                // ImportData refers to positions in the table this returns.
                ExcelLoader Loader = new ExcelLoader(uploadFile.PostedFile.InputStream,this.txtSheetName.Text);
                DataTable tbl = Loader.Load();
                // Selects the non-built-in field definitions of HR_TR_TrainNoteEx, ordered by
                // sys_field_name_. ImportData pairs row k of this result with sheet column 42+k,
                // so the template's extension columns must follow this same order.
                string sql = @"SELECT a.Name,a.DataType,a.sys_field_name_,a.AllowNull
							FROM HRMS_Fields a inner join HRMS_Tables b on a.TableID=b.ID
							where b.sys_table_name = 'HR_TR_TrainNoteEx' and a.Built_in = 0
							order by a.sys_field_name_
							";
                DataTable colTable = null;
                // colTable is filled here and later read only by position, never by field name.
                DbUtils.RunSelectCommand(sql, out colTable);

                RunInTransaction action = new RunInTransaction();
                // ImportData reads its arguments by position, so tbl must come before colTable in
                // the Run call below.
                RunInTransactionWithParamsDelegate act = new RunInTransactionWithParamsDelegate(ImportData);
                action.Run(act, tbl, colTable);
            }
            catch (Exception ex)
            {
                // Catches loader and query errors as well as anything ImportData rethrows; the
                // message goes through EscapeString before it is placed inside the quoted alert
                // text.
                ltscript.Text = "alert('" + EscapeString(ex.Message) + "');";
            }
        }

        #endregion

        #region 自定义方法
        /// <summary>
        /// 根据组织全称，职位名称，姓名，员工代码获取员工ID
        /// </summary>
        /// <param name="unitName"></param>
        /// <param name="posName"></param>
        /// <param name="empName"></param>
        /// <param name="empCode"></param>
        /// <returns></returns>
        private Guid GetEmpID(string unitName, string posName, string empName, string empCode)
        {

            // Starts from each employee's primary position (IsPrimary = '1'), then that position's
            // unit, keeping only units with StatusID = 1. It matches employee name, position name
            // and unit full name exactly.
            string sql = @"SELECT  A.EM_ID
							FROM HM_Employees A 
								INNER JOIN ORG_Position_Employee X ON X.EmID = A.EM_ID AND X.IsPrimary = '1'
								INNER JOIN ORG_Position Y ON Y.ID = X.PositionID
								INNER Join ORG_Unit K ON Y.UnitID = K.ID AND K.StatusID = 1
								WHERE A.Name=? AND Y.Name=? AND K.FullName=?
								";
            // The placeholders are positional '?' markers, so the array order must follow the SQL:
            // name, position, unit, then code when present.
            IDbDataParameter[] p;
            
            // A blank code matches only employees whose code is NULL or empty, so leaving the code
            // out never widens the search to every employee with that name.
            if (empCode.Length == 0)
            {
                sql += " AND (A.Code IS NULL OR A.Code = '')";
                p = new IDbDataParameter[3];
            }
            else
            {
                // The code condition is appended after the three base conditions, which is why its
                // parameter takes index 3.
                sql = sql + " AND A.Code = ?";
                p = new IDbDataParameter[4];
                p[3] = MakeTextInParam("empCode", empCode);
            }
            p[0] = MakeTextInParam("empName", empName);
            p[1] = MakeTextInParam("posName", posName);
            p[2] = MakeTextInParam("unitName", unitName);
            
            

            // 执行查询
            DataTable dt=null;
            // With several matching employees, the first returned row wins; the query has no ORDER
            // BY, so which row that is isn't fixed.
            DbUtils.RunSelectCommand(sql, out dt, p);
            if (dt.Rows.Count > 0)
            {
                return (Guid)dt.Rows[0][0];
            }

            // Guid.Empty is the not-found value that ImportData caches and then rejects.
            return Guid.Empty;
        }

        /// <summary>
        /// 根据课程编码获取课程ID
        /// </summary>
        /// <param name="classCode"></param>
        /// <returns></returns>
        private Guid GetClassID(string classCode)
        {
            // An exact match on the course code; if several courses share the code, the first row
            // returned is used.
            string sql = @"select ID from HR_TR_TrainClass where code = ?";

            // 执行查询
            IDbDataParameter[] p = new IDbDataParameter[1];
            p[0] = MakeTextInParam("code", classCode);
            DataTable dt=null;
            DbUtils.RunSelectCommand(sql, out dt, p);

            // 检查结果
            if (dt.Rows.Count > 0)
            {
                return (Guid)dt.Rows[0][0];
            }

            // 找不到指定编码的课程
            return Guid.Empty;
        }


        /// <summary>
        /// 根据培训记录状态名称得到状态码
        /// </summary>
        /// <param name="trainStatus"></param>
        /// <returns></returns>
        private int GetTrainStatusCode(string trainStatus)
        {
            // Compares against the localized labels from HRResource, so the sheet must use the
            // wording of the current resource language; -1 means unrecognized and makes ImportData
            // reject the row.
            int result = -1;

            if (trainStatus==HRResource.GetResource("未开始","009039044498"))
            {
                result = 0;
            }
            else if (trainStatus == HRResource.GetResource("进行中", "009039044499"))
            {
                result = 1;
            }
            else if (trainStatus == HRResource.GetResource("已完成", "009039045792"))
            {
                result = 2;
            }

            return result;
        }


        /// <summary>
        /// 翻译考分等级
        /// </summary>
        /// <param name="examCode"></param>
        /// <returns></returns>
        private string GetExamCode(string examCode)
        {
            // Maps the four grade labels to the stored codes "000" to "003"; "" means the label
            // was not recognized, which ImportData treats as an error only when the cell was
            // non-empty.
            string result = "";

            if (examCode == HRResource.GetResource("优秀", "009039044663"))
            {
                result = "000";
            }
            else if (examCode == HRResource.GetResource("良好", "009039044664"))
            {
                result = "001";
            }
            else if (examCode == HRResource.GetResource("合格", "009039044665"))
            {
                result = "002";
            }
            else if (examCode == HRResource.GetResource("不合格", "009039044666"))
            {
                result = "003";
            }

      
            return result;
        }


        /// <summary>
        /// 根据课程性质名称得到课程性质Id
        /// </summary>
        /// <param name="classType"></param>
        /// <returns></returns>
        private Guid GetClassTypeCode(string classType)
        {
            Guid result = Guid.Empty;
            // Resolves the course-nature name through TrainClass; ImportData treats Guid.Empty as
            // not found.
            result = TrainClass.GetBaseCalssTypeIdByName(classType);

            return result;
        }
        /// <summary>
        /// 根据培训类型名称得到培训类型Id
        /// </summary>
        /// <param name="trainType"></param>
        /// <returns></returns>
        private Guid GetTrainTypeCode(string trainType)
        {
            Guid result = Guid.Empty;
            // Uses the same TrainClass lookup for the training-type name, again with Guid.Empty
            // read as not found by ImportData.
            result = TrainClass.GetBaseCalssTypeIdByName(trainType);
            return result;
        }


        /// <summary>
        /// 
        /// 获得时间
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DateTime GetDateTime(string dt)
        {
            try
            {
                // DateTime.Parse follows the current thread culture, so ambiguous day/month text
                // is read according to the server's culture settings.
                DateTime parsedDate = DateTime.Parse(dt);
                // Keeps parsed values between 1753-01-01 and 9999-12-31 midnight, the span a
                // database datetime column can store. A value such as 1700-05-01 parses but is
                // turned into the failure value.
                if (parsedDate < DateTime.Parse("1753-01-01") || parsedDate > DateTime.Parse("9999-12-31"))
                {
                    // DateTime.MinValue is the sentinel for "invalid"; callers test for it and
                    // check blank cells before calling, so a blank is never confused with a bad
                    // date.
                    return DateTime.MinValue;
                }
                return parsedDate;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// 获得整数
        /// </summary>
        /// <param name="integ"></param>
        /// <returns></returns>
        private int GetInt(string integ)
        {
            try
            {
                // int.Parse uses the current culture; a value with decimals such as "3.5" throws
                // and comes back as the sentinel.
                return int.Parse(integ);
            }
            catch
            {
                // int.MinValue marks failure, so a cell holding exactly -2147483648 cannot be told
                // apart from invalid text and is rejected by callers.
                return int.MinValue;
            }
        }

        /// <summary>
        /// 获得小数
        /// </summary>
        /// <param name="decim"></param>
        /// <returns></returns>
        private decimal GetDecimal(string decim)
        {
            try
            {
                // decimal.Parse accepts culture-formatted text such as "1,200.50" under a culture
                // using comma grouping.
                return decimal.Parse(decim);
            }
            catch
            {
                // decimal.MinValue is the failure sentinel tested by ImportData for class hours,
                // exam score and each fee.
                return decimal.MinValue;
            }
        }

        /// <summary>
        /// 获得渠道ID
        /// </summary>
        /// <param name="channelName"></param>
        /// <returns></returns>
        private Guid GetChannelID(string channelName)
        {
            // Channels are matched on their exact name, not a code; the first matching row is
            // used.
            string sql = @"select ID from HR_TR_TrainChannel where name = ?";

            // 执行查询
            IDbDataParameter[] p = new IDbDataParameter[1];
            p[0] = MakeTextInParam("name", channelName);
            DataTable dt = null;
            DbUtils.RunSelectCommand(sql, out dt, p);

            // 检查结果
            if (dt.Rows.Count > 0)
            {
                return (Guid)dt.Rows[0][0];
            }

            // 找不到指定名称的渠道
            return Guid.Empty;
        }

        /// <summary>
        /// 获得讲师ID
        /// </summary>
        /// <param name="teacherCode"></param>
        /// <returns></returns>
        private Guid GetTeacherID(string teacherCode)
        {
            // Teachers are matched on their exact code; the first matching row is used.
            string sql = @"select ID from HR_TR_TrainTeacher where code = ?";

            // 执行查询
            IDbDataParameter[] p = new IDbDataParameter[1];
            p[0] = MakeTextInParam("code", teacherCode);
            DataTable dt = null;
            DbUtils.RunSelectCommand(sql, out dt, p);

            // 检查结果
            if (dt.Rows.Count > 0)
            {
                return (Guid)dt.Rows[0][0];
            }

            // 找不到指定编码的讲师
            return Guid.Empty;
        }

        /// <summary>
        /// 替换'为''
        /// </summary>
        /// <param name="sqlText"></param>
        /// <returns></returns>
        private string replaceChar(string sqlText)
        {
            // Doubles every single quote; for example O'Neil becomes O''Neil.
            return sqlText.Replace("'", "''");
        }

        private IDbDataParameter MakeTextInParam(string name, string value)
        {
            // Sizes the NVarChar parameter to the value's length, with a minimum of 1 so an empty
            // string still gets a valid size; for example "abc" gives size 3.
            return DbUtils.MakeNVarCharInParam(name, value, Math.Max(value.Length, 1));
        }

        /// <summary>
        /// 这里的替换只针对另个选项，翻译成0和1
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private int GetYesNoValue(string input)
        {
            // Returns 1 or 0 for the localized yes/no labels and -1 for anything else, including
            // an empty string; callers check the cell length before reading -1 as an error.
            if (input == HRResource.GetResource("是", "009039044467"))
            {
                return 1;
            }
            else if (input == HRResource.GetResource("否", "009039044468"))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Same pattern for the pass/fail labels. ImportData stores this result unconditionally, so
        /// a blank cell is saved as IsPass = -1.
        /// </summary>
        private int GetIsPassValue(string input)
        {
            if (input == HRResource.GetResource("通过", "009039044469"))
            {
                return 1;
            }
            else if (input == HRResource.GetResource("未通过", "009039044470"))
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 判断日期格式数据的有效性
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool IsDateTimeValid(DataRow dr, int point)
        {
            // Treats an empty cell as valid and only rejects non-empty text that GetDateTime
            // cannot parse or that falls outside its date range.
            bool result = true;

            // A DBNull cell turns into "" through ToString, so an empty Excel cell counts as blank
            // rather than invalid.
            string temp = dr[point].ToString().Trim();
            DateTime dt = DateTime.MinValue;
            if (temp!= "")
            {
                dt = this.GetDateTime(temp);
                if (dt == DateTime.MinValue)
                {
                    return  false;
                }
            }
            
            return result;
        }

        /// <summary>
        ///  判断整数数据的有效性
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool IsIntValid(DataRow dr, int point)
        {
            bool result = true;

            // As with dates, a blank cell passes and only non-empty text must parse as an int
            // other than int.MinValue.
            string temp = dr[point].ToString().Trim();
            int i = int.MinValue;
            if (temp != "")
            {
                i = this.GetInt(temp);
                if (i == int.MinValue)
                {
                    return false;
                }
            }

            return result;
        }

        /// <summary>
        /// 判断实数数据的有效性
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool IsFloatValid(DataRow dr, int point)
        {
            bool result = true;

            string temp = dr[point].ToString().Trim();
            if (temp != "")
            {
                try
                {
                    // The parsed value is not kept; the call only tests that the text reads as a
                    // float under the current culture.
                    float f = float.Parse(temp);
                }
                catch
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// 获取证书类型Id
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private Guid GetCertificateID(string name)
        {
            // Looks the certificate class up by its exact FName and returns the ID from column 0
            // of the first matching row.
            string sql = @"select ID,FName from HM_EM_CertificateClass where FName=?";
            IDbDataParameter[] p = new IDbDataParameter[1];
            p[0] = MakeTextInParam("name", name);
            DataTable dt=null;
            DbUtils.RunSelectCommand(sql, out dt, p);
            if (dt.Rows.Count > 0)
            {
                return (Guid)dt.Rows[0][0];
            }

            // 找不到指定名称的证书类型
            return Guid.Empty;
        }



        /// <summary>
        /// 判断Excel中的列，哪写列有录入数据
        /// </summary>
        /// <param name="row"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private bool IsFeildHasInput(DataRow row, int start, int end)
        {
            // The range is inclusive at both ends; for example (32, 34) inspects columns 32, 33
            // and 34.
            for (int i = start; i < end+1; i++)
            {
                // Whitespace-only cells are trimmed to "" and so do not count as input.
                string temp = row[i].ToString().Trim();
                if (temp.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 添加证书记录
        /// </summary>
        /// <param name="row"></param>
        /// <param name="certificateId"></param>
        /// <param name="noteId"></param>
        /// <param name="emId"></param>
        private void AddOneCertificateRecord(DataRow row, Guid certificateId, Guid noteId, Guid emId)
        {
            // Reads the certificate block at columns 36 to 41 of the same row that ImportData has
            // already validated.
            int isDefaultSingletonValue = 0;

            int cellPoint = 36;
            // Column 36 holds the certificate name, which ImportData has already turned into
            // certificateId, so the text read here isn't kept.
            row[cellPoint++].ToString().Trim();//证书名称

            // The cursor is set to 37 explicitly instead of relying on the increment above.
            cellPoint = 37;
            float usefulLife = 0;
            // An empty cell gives a validity of 0; otherwise DbUtils.GetFloatValue converts the
            // text with 0 as its fallback.
            if (row[cellPoint] == null || Convert.IsDBNull(row[cellPoint]))
            {
                usefulLife = 0;
            }
            else
            {
                usefulLife = DbUtils.GetFloatValue(row[cellPoint].ToString().Trim(), 0);
            }
            // Moves past column 37 so the next three reads take columns 38, 39 and 40 in order.
            cellPoint++;

            // Start and end dates come from columns 38 and 39; a blank cell reaches the insert as
            // DateTime.MinValue, since GetDateTime is called without a blank check.
            DateTime beginDate = GetDateTime(row[cellPoint++].ToString().Trim());
            DateTime endDate = GetDateTime(row[cellPoint++].ToString().Trim());
            // Column 40 is the description, which ImportData does not validate.
            string desc = row[cellPoint++].ToString().Trim();

            // Column 41 is the sequence number; empty or DBNull gives 0, and GetInt32Value also
            // falls back to 0.
            cellPoint = 41;
            int index = 0;
            if (row[cellPoint] == null || Convert.IsDBNull(row[cellPoint]))
            {
                index = 0;
            }
            else
            {
                index = DbUtils.GetInt32Value(row[cellPoint].ToString().Trim(), 0);
            }

            // 执行插入
            string strSql = @"INSERT INTO [HM_EM_Certificate] (ID,EM_ID,[IsDefaultSingletonValue],[FName],[UsefulLife],[beginDate],
							[endDate],[Description],[index_],[SourceID]) VALUES (?,?,?,?,?,?,?,?,?,?)";
            IDbDataParameter[] p = new IDbDataParameter[10];
            p[0] = DbUtils.MakeGuidInParam("id", Guid.NewGuid());
            p[1] = DbUtils.MakeGuidInParam("emId", emId);
            p[2] = DbUtils.MakeInt32InParam("isDefaultSingletonValue", isDefaultSingletonValue);
            // The resolved certificate class ID is the value written to the FName column.
            p[3] = DbUtils.MakeGuidInParam("certificateId", certificateId);
            p[4] = DbUtils.MakeFloatInParam("usefulLife", usefulLife);
            p[5] = DbUtils.MakeDateTimeInParam("beginDate", beginDate);
            p[6] = DbUtils.MakeDateTimeInParam("endDate", endDate);
            // The description parameter is declared with size 400.
            p[7] = DbUtils.MakeNVarCharInParam("desc", desc, 400);
            p[8] = DbUtils.MakeInt32InParam("index", index);
            // SourceID ties the certificate row to the training note saved just before, so the
            // note must already have its final ID.
            p[9] = DbUtils.MakeGuidInParam("sourceID", noteId);
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strSql, p);
        }


        /// <summary>
        /// 添加合同的记录
        /// </summary>
        /// <param name="row"></param>
        /// <param name="contractID"></param>
        /// <param name="noteId"></param>
        /// <param name="emId"></param>
        private void AddOneContractRecord(DataRow row, Guid contractID,Guid noteId,Guid emId)
        {
            // Reads the contract block at columns 32 to 34 of a row whose contract fields
            // ImportData has already checked.
            int isDefaultSingletonValue = 0;
            // Every imported contract is written with this one fixed status value.
            Guid contractStatus = new Guid("2A25A63D-51BD-410F-BE19-7189A29FDB09");//当前可用

            int cellPoint = 32;
            // Column 32 is the serial number, which ImportData has already confirmed is not used
            // by an existing contract.
            string serialNo = row[cellPoint++].ToString().Trim();//合同编号
            // Column 33, the contract name, was resolved to contractID by ImportData, so its text
            // isn't kept here.
            row[cellPoint++].ToString().Trim();//合同名称
            // Column 34 is the effective date; a blank cell reaches the insert as
            // DateTime.MinValue.
            DateTime beginDate = GetDateTime(row[cellPoint++].ToString().Trim());//开始日期

            // Nine positional placeholders; the parameter array below follows this column list one
            // for one.
            string strSql = @"INSERT INTO [HM_EM_Contracts] (ID,SerialNo,[ContractID],[BeginDate],[EM_ID],[IsDefaultSingletonValue],[ContractStatus],[IsCurrentStatus],[SourceID])
							VALUES (?,?,?,?,?,?,?,?,?)
							";
            IDbDataParameter[] p = new IDbDataParameter[9];
            p[0] = DbUtils.MakeGuidInParam("id", Guid.NewGuid());
            p[1] = DbUtils.MakeNVarCharInParam("SerialNo", serialNo, 100);
            p[2] = DbUtils.MakeGuidInParam("ContractID", contractID);
            p[3] = DbUtils.MakeDateTimeInParam("beginDate", beginDate);
            p[4] = DbUtils.MakeGuidInParam("em_id", emId);
            p[5] = DbUtils.MakeInt32InParam("isDefaultSingletonValue", isDefaultSingletonValue);
            p[6] = DbUtils.MakeGuidInParam("ContractStatus", contractStatus);
            // IsCurrentStatus is bound as a float parameter with the value 1.0.
            p[7] = DbUtils.MakeFloatInParam("IsCurrentStatus", 1.0f);
            // SourceID links the contract to the training note saved earlier in the same row's
            // processing.
            p[8] = DbUtils.MakeGuidInParam("sourceID", noteId);
            DbUtils.RunCommand(strSql, p);
        }


        /// <summary>
        /// 判断值，并且根据判断结果增加字段和值到待执行的sql中
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="columnName"></param>
        /// <param name="fieldName"></param>
        /// <param name="allowNull"></param>
        /// <param name="rowValue"></param>
        /// <param name="rowNum"></param>
        /// <param name="fullEmpName"></param>
        /// <param name="sql1"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        private string ValueCheck(string dataType, string columnName, string fieldName, int allowNull, string rowValue, int rowNum, string fullEmpName, ref string sql1, ref string sql)
        {
            // Returns "" on success or one error line ending in "\r\n". On success it grows sql1
            // (column names) and sql (value fragments) together, each with a leading comma, so the
            // two lists stay aligned.
            string result = "";

            // A blank value adds nothing to either list, so the column is left out of the insert;
            // it only produces an error when the field does not allow nulls.
            if (rowValue == "")
            {
                if (allowNull != 1)
                {
                    result = fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！{1}不允许为空。", "009039050444"), rowNum, columnName) + "\r\n";
                }
                
                return result;
            }

            switch (dataType)
            {
                case "uniqueidentifier":
                    try
                    {
                        // The text is parsed as a Guid and written back in its standard string
                        // form inside quotes.
                        sql += ",'" + new Guid(rowValue).ToString() + "'";
                    }
                    catch
                    {
                        result = fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！{1}不是有效唯一标识。", "009039050445"), rowNum, columnName) + "\r\n";
                    }
                    break;
                case "bit":
                    // Only the literal text "0" or "1" is accepted for bit fields; "true" or the
                    // yes/no labels fail.
                    if (rowValue == "0" || rowValue == "1")
                    {
                        sql += "," + rowValue;
                    }
                    else
                    {
                        result = fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！{1}不是有效逻辑值。", "009039050446"), rowNum, columnName) + "\r\n";
                    }
                    break;
                case "datetime":
                    try
                    {
                        // The date is parsed and rendered again with DateTime.ToString() under the
                        // current culture, then embedded as a quoted literal.
                        sql += ",'" + DateTime.Parse(rowValue).ToString() + "'";
                    }
                    catch
                    {
                        result = fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！{1}不是有效时间。", "009039050447"), rowNum, columnName) + "\r\n";
                    }
                    break;
                case "nvarchar":
                    // Text values become a '?' placeholder; ImportData adds the matching parameter
                    // in the same order.
                    sql += ",?";
                    break;
                case "int":
                    try
                    {
                        // A parsed integer is appended as a literal; for example " 42" trims to
                        // "42" and adds ",42".
                        sql += "," + int.Parse(rowValue);
                    }
                    catch
                    {
                        result = fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！{1}不是有效整数。", "009039050448"), rowNum, columnName) + "\r\n";
                    }
                    break;
                case "decimal":
                    try
                    {
                        // The parsed decimal is appended as text through its default ToString.
                        sql += "," + decimal.Parse(rowValue);
                    }
                    catch
                    {
                        result = fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！{1}不是有效实数。", "009039050449"), rowNum, columnName) + "\r\n";
                    }
                    break;
            }



            // The field name is added only when the value was accepted.
            if (result == "")
            {
                sql1 += "," + fieldName;
            }

            return result;
        }

        /// <summary>
        /// An empty serial number returns false without querying, so contracts without a number
        /// never conflict.
        /// </summary>
        private bool IsContractNoExist(string no)
        {
            if (no.Length < 1)
            {
                return false;
            }

            string strSql = @"select count(*) as num from HM_EM_Contracts where SerialNo=? ";
            IDbDataParameter[] p = new IDbDataParameter[1];
            p[0] = DbUtils.MakeNVarCharInParam("SerialNo", no, 100);
            // The scalar count(*) is cast directly to int.
            int count = (int)DbUtils.RunScalarCommand(strSql, p);
            if (count > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="list"></param>
        private void ImportData(params Object[] list)
        {
            // Clears any earlier script text so only this import's result is emitted.
            ltscript.Text = "";

            try
            {
                // Arguments arrive in the order passed to RunInTransaction.Run: the sheet rows
                // first, the extension field definitions second.
                DataTable dt = (DataTable)list[0];
                DataTable colTable = (DataTable)list[1];
                // The total row count, skipped rows included, is what the summary later uses to
                // compute the number of failed rows.
                int length = dt.Rows.Count;

                if (length > 0)
                {
                    string errorMsg = "";
                    // rowNum counts data rows from 1 in DataTable order; messages quote it, not
                    // the Excel sheet row number.
                    int rowNum = 0;  //当前判断的行（用于输出）
                    int successNum = 0;//成功计数

                    // The four caches live for one import call. Misses are stored as Guid.Empty
                    // too, so a repeated unknown name or code is not queried again.
                    Hashtable empIDHT = new Hashtable();
                    Hashtable classIDHT = new Hashtable();
                    Hashtable teacherIDHT = new Hashtable();
                    Hashtable channelIDHT = new Hashtable();
                    #region Excel行迭代
                    // Each validation failure appends a line to errorMsg and continues to the next
                    // row, so one bad row does not stop the rest.
                    foreach (DataRow dr in dt.Rows)
                    {
                        rowNum++;

                        // Column 0 is not read; columns 1 to 6 hold unit, position, name, employee
                        // code, course code and record status, and column 12 holds the exam paper
                        // name.
                        string unitName = dr[1].ToString().Trim();
                        string posName = dr[2].ToString().Trim();
                        string eName = dr[3].ToString().Trim();
                        string eCode = dr[4].ToString().Trim();
                        string trainCode = dr[5].ToString().Trim();
                        string trainStatus = dr[6].ToString().Trim();
                        string examPaperName = dr[12].ToString().Trim();
                        // Prefix for every message about this row, for example "[Sales/Clerk/Li]
                        // ".
                        string fullEmpName = "[" + unitName + "/" + posName + "/" + eName + "] ";

                        // The required fields are checked in this order and only the first empty
                        // one is reported; the employee code is optional.
                        if (unitName == "")
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！组织单元全称为空。", "009039050450"), rowNum) + "\r\n";
                            continue;
                        }

                        if (posName == "")
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！职位为空。", "009039050451"), rowNum) + "\r\n";
                            continue;
                        }

                        if (eName == "")
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！姓名为空。", "009039050452"), rowNum) + "\r\n";
                            continue;
                        }

                        if (trainCode == "")
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！课程编码为空。", "009039050453"), rowNum) + "\r\n";
                            continue;
                        }

                        if (trainStatus == "")
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！培训记录状态为空。", "009039050454"), rowNum) + "\r\n";
                            continue;
                        }


                        // 根据组织全称，职位名称，姓名，员工代码获取员工ID
                        Guid empId;
                        // The cache key is the four strings joined with no separator.
                        if (empIDHT.ContainsKey(unitName+posName+eName+eCode))
                        {
                            empId = (Guid)empIDHT[unitName + posName + eName + eCode];
                        }
                        else
                        {
                            empId = GetEmpID(unitName, posName, eName, eCode);
                            // Stored even when empty, so a later row with the same key hits the
                            // cache and fails the same way.
                            empIDHT.Add(unitName + posName + eName + eCode, empId);
                        }
                        // 检查结果
                        if (empId == Guid.Empty)
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！组织单元全称、职位、姓名和职员代码不全存在。", "009039050455"), rowNum) + "\r\n";
                            continue;
                        }


                        //根据课程代码获取课程ID
                        Guid classId;
                        // Same caching scheme for course IDs, keyed by course code.
                        if (classIDHT.ContainsKey(trainCode))
                        {
                            classId = (Guid)classIDHT[trainCode];
                        }
                        else
                        {
                            classId = GetClassID(trainCode);
                            classIDHT.Add(trainCode, classId);
                        }
                        
                        // 检查结果
                        if (classId == Guid.Empty)
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！课程编码不存在。", "009039050456"), rowNum) + "\r\n";
                            continue;
                        }

                        // 根据培训记录状态名称获取状态码                   
                        int trainStatusCode = GetTrainStatusCode(trainStatus);
                        // 检查结果
                        if (trainStatusCode == -1)
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！培训记录状态不存在。", "009039050457"), rowNum) + "\r\n";
                            continue;
                        }


                        // 根据输入状态取值
                        string classType = dr[7].ToString().Trim();
                        Guid classTypeCode = Guid.Empty;
                        if (classType.ToString() != "")
                        {
                            classTypeCode = GetClassTypeCode(classType);
                            if (
                                classTypeCode == Guid.Empty)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！课程性质不存在。", "009039050458"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        //根据培训类型获取ID                   
                        string trainType = dr[8].ToString().Trim();
                        Guid trainTypeCode = Guid.Empty;
                        if (trainType != "")
                        {
                            trainTypeCode = GetTrainTypeCode(trainType);
                            // 检查结果
                            if (trainTypeCode == Guid.Empty)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！培训类型不存在。", "009039050459"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        // 获得实际开课时间
                        string strdt = dr[9].ToString().Trim();
                        DateTime dtStartDate = DateTime.MinValue;
                        if (strdt != "")
                        {
                            dtStartDate = this.GetDateTime(strdt);
                            if (dtStartDate == DateTime.MinValue)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！实际开始时间不是有效时间格式。", "009039050460"), rowNum) + "\r\n";
                                continue;
                            }

                        }


                        // 获得实际结课时间
                        strdt = dr[10].ToString().Trim();
                        DateTime dtEndDate = DateTime.MinValue;
                        if (strdt != "")
                        {
                            dtEndDate = this.GetDateTime(strdt);
                            if (dtEndDate == DateTime.MinValue)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！实际结束时间不是有效时间格式。", "009039050461"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        // 根据组织单元全称，职位，姓名，职员代码，课程编码，实际开课时间，实际结课时间获取是否已经存在 
                        if (EmpTrainNote.IsEmpHasClassNote(Guid.Empty,empId,classId, dtStartDate, dtEndDate))
                        {
                            // Add mode rejects a row that matches an existing note.
                            if (hdInputMode.Value == "0")
                            {
                                // 收集错误信息，继续循环
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！已经存在组织单元全称、职位、姓名、职员代码、课程编码、实际开课时间、实际结课时间相同的培训记录。", "009039050462"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                        else
                        {
                            // 更新导入时，不存在对应的记录
                            if (hdInputMode.Value == "1")
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行覆盖导入失败！未找到组织单元全称、职位、姓名、职员代码、课程编号、实际开课时间、实际结课时间完全匹配的培训记录。", "009039052450"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                        
                          // 获得课时
                        string innCost = dr[11].ToString().Trim();
                        decimal cost = decimal.MinValue;
                        if (innCost != "")
                        {
                            cost = this.GetDecimal(innCost);
                            if (cost == decimal.MinValue)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！课时不是有效小数。", "009039050463"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                        

                        // 获得考分等级
                        string examRes = dr[13].ToString().Trim();
                        if (examRes != "")
                        {
                            examRes = GetExamCode(examRes);
                            //检测合法性
                            if (examRes == "")
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！考分等级不存在。", "009039050464"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        // 获得考试分数
                        string ecost = dr[14].ToString().Trim();
                        decimal eloc = decimal.MinValue;
                        if (ecost != "")
                        {

                            eloc = this.GetDecimal(ecost);
                            if (eloc == decimal.MinValue)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！考试分数不是有效小数。", "009039050465"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        // 获得是否通过
                        string strPass = dr[15].ToString().Trim();
                        //检测合法性
                        int isPass = GetIsPassValue(strPass);
                        if (strPass.Length > 0)
                        {
                            if (isPass == -1)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！[是否通过]数据不正确。", "009039050466"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        // 获得是否请假
                        int cellPoint = 16;
                        string isAbsence = dr[cellPoint++].ToString().Trim();
                        int isAbsenceValue = int.MinValue;
                        if (isAbsence != "")
                        {
                            isAbsenceValue = GetYesNoValue(isAbsence);
                            // Rejects an unrecognized absence label (-1), and also rejects the row
                            // when the exam score equals int.MinValue converted to decimal.
                            if (eloc == new decimal(int.MinValue) || isAbsenceValue == -1)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！是否请假数据不正确。", "009039050467"), rowNum) + "\r\n";
                                continue;
                            }
                        }                    

                        // 应出勤次数
                        string reqCount = dr[cellPoint++].ToString().Trim();
                        int reqCountInt = int.MinValue;
                        if (reqCount != "")
                        {
                            reqCountInt = this.GetInt(reqCount);
                            if (reqCountInt == int.MinValue)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！应出勤次数不是有效整数。", "009039050468"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                        

                        // 实出勤次数
                        string realCount = dr[cellPoint++].ToString().Trim();
                        int realCountInt = int.MinValue;
                        if (realCount != "")
                        {
                            realCountInt = this.GetInt(realCount);
                            if (realCountInt == int.MinValue)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！实出勤次数不是有效整数。", "009039050469"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                        
                                            
                        //根据培训渠道名称获取ID                   
                        string channeName = dr[cellPoint++].ToString().Trim();
                        Guid channelId = Guid.Empty;
                        if (channeName != "")
                        {
                            if (channelIDHT.ContainsKey(channeName))
                            {
                                channelId = (Guid)channelIDHT[channeName];
                            }
                            else
                            {
                                channelId = GetChannelID(channeName);
                                channelIDHT.Add(channeName, channelId);
                            }
                            
                            // 检查结果
                            if (channelId == Guid.Empty)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！培训渠道不存在。", "009039050470"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        //根据培训讲师编码获取ID                   
                        string teacherCode = dr[cellPoint++].ToString().Trim();
                        Guid teacherId = Guid.Empty;
                        if (teacherCode != "")
                        {
                            if (teacherIDHT.ContainsKey(teacherCode))
                            {
                                teacherId=(Guid)teacherIDHT[teacherCode];
                            }
                            else
                            {
                                teacherId = GetTeacherID(teacherCode);
                                teacherIDHT.Add(teacherCode, teacherId);
                            }
                            
                            // 检查结果
                            if (teacherId == Guid.Empty)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！培训讲师编码不存在。", "009039050471"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        // 培训地点
                        string trainAdress = dr[cellPoint++].ToString().Trim();

                        // 培训费用
                        string[] flow = new string[9];
                        decimal[] flo = new decimal[9];
                        decimal partsTotal = new decimal(0);                  
                        bool feeValid = true;
                        for (int j = 0; j < 9; j++)
                        {
                            flow[j] = dr[22 + j].ToString().Trim();
                            if (flow[j] != "")
                            {
                                flo[j] = GetDecimal(flow[j]);
                                // On the first bad fee, the message names the sheet's column
                                // header, the loop stops and the row is skipped.
                                if (flo[j] == decimal.MinValue)
                                {
                                    errorMsg = errorMsg +fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！{1}不是有效小数。", "009039050472"), rowNum, dt.Columns[22 + j].ColumnName) + "\r\n";
                                    feeValid = false;
                                    break;
                                }
                            }

                            // Only the eight part fees are summed; the total itself is left out.
                            if (j > 0)
                            {
                                partsTotal += flo[j];
                            }
                        }
                        if (!feeValid)
                        {
                            continue;
                        }
                        // The total must be at least the sum of the parts; for example a total of
                        // 100 against parts of 30+50+40 = 120 is rejected. A blank total counts as
                        // 0, so any positive part rejects the row.
                        if (flo[0] < partsTotal)
                        {
                            errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！培训费用小于其他8项费用的总和。", "009039050473"), rowNum) + "\r\n";
                            continue;
                        }


                        //是否有合同
                        cellPoint = 31;
                        string hasContract = dr[cellPoint].ToString().Trim();
                        int hasContractValue = GetYesNoValue(hasContract);
                        if (hasContract.Length > 0)
                        {
                            if (hasContractValue == -1)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！[本次课程是否有合同]数据不正确。", "009039050474"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                        // When the flag is blank or "no", columns 32 to 34 must all be empty so
                        // that contract details are not silently dropped.
                        if (hasContractValue != 1)
                        {
                            if (IsFeildHasInput(dr, 32, 34))
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！导入模板中本次课程是否有合同为空或者为‘否’，但是导入模板中录入具体的合同。", "009039050488"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        //如果有合同，则检查合同
                        Guid contractId = Guid.Empty;
                        if (hasContractValue == 1)
                        {
                            // The contract name in column 33 is required and must exist in the
                            // system; the serial number in column 32 must not already be in use.
                            string contractName = dr[33].ToString().Trim();//合同名称
                            if (contractName.Length < 1)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！本次课程是否有合同设为‘是’，但是合同名称为空，数据不正确。", "009039050476"), rowNum) + "\r\n";
                                continue;
                            }

                            //检查合同编号是否已经存在
                            bool has = IsContractNoExist(dr[32].ToString().Trim());
                            if (has)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！导入模板中录入的合同编号已经存在。", "009039050477"), rowNum) + "\r\n";
                                continue;
                            }
                            //检查合同名称是否已经存在
                            DataTable cTable = ContractInfo.GetContractInfo(contractName);
                            if (cTable.Rows.Count < 1)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！导入模板中录入的合同在系统中不存在。", "009039050478"), rowNum) + "\r\n";
                                continue;
                            }
                            contractId=(Guid)cTable.Rows[0]["ContractID"];

                            //生效日期
                            if (!IsDateTimeValid(dr, 34))
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！合同生效日期不是有效时间格式。", "009039050479"), rowNum) + "\r\n";
                                continue;
                            }

                        }


                        //是否有证书
                        cellPoint = 35;
                        string hasCertificate = dr[cellPoint].ToString().Trim();
                        int hasCertificateValue = GetYesNoValue(hasCertificate);
                        if (hasCertificate.Length > 0)
                        {
                            if (hasCertificateValue == -1)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！[本次课程是否有证书]数据不正确。", "009039050480"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                        if (hasCertificateValue != 1)
                        {
                            // When the flag is blank or "no", the certificate columns 36 to 41
                            // must all be empty.
                            if (IsFeildHasInput(dr, 36, 41))
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！导入模板中本次课程是否有证书为空或者为‘否’，但是导入模板中录入具体的证书。", "009039050481"), rowNum) + "\r\n";
                                continue;
                            }
                        }


                        Guid certificateId = Guid.Empty;
                        if (hasCertificateValue == 1)
                        {
                            // With a certificate, column 36's name must match a certificate class;
                            // columns 37 (validity), 38 and 39 (dates) and 41 (sequence) are
                            // checked, while column 40 is not.
                            string certificateName = dr[36].ToString().Trim();//证书名称
                            if (certificateName.Length < 1)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！本次课程是否有证书设为‘是’，但是证书名称为空，数据不正确。", "009039050482"), rowNum) + "\r\n";
                                continue;
                            }
                            certificateId=GetCertificateID(certificateName);
                            if (certificateId == Guid.Empty)
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！导入模板中录入的证书在系统中不存在。", "009039050483"), rowNum) + "\r\n";
                                continue;
                            }

                            //证书有效期
                            if (!IsFloatValid(dr, 37))
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！证书有效期（月）不是有效数值。", "009039050484"), rowNum) + "\r\n";
                                continue;
                            }
                            //证书起始日期
                            if (!IsDateTimeValid(dr, 38))
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！证书开始日期不是有效时间格式。", "009039050485"), rowNum) + "\r\n";
                                continue;
                            }
                            //证书结束日期
                            if (!IsDateTimeValid(dr, 39))
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！证书结束日期不是有效时间格式。", "009039050486"), rowNum) + "\r\n";
                                continue;
                            }
                            //证书顺序号
                            if (!IsIntValid(dr, 41))
                            {
                                errorMsg = errorMsg + fullEmpName + string.Format(HRResource.GetResource("第{0}行导入失败！证书顺序号不是有效整数。", "009039050487"), rowNum) + "\r\n";
                                continue;
                            }
                        }
                    
                        // 扩展字段的处理
                        string strCol1 = "";//用来存放需要添加的列名
                        string strCol2 = ""; ;//用来存放需要添加的值
                        ArrayList extParams = new ArrayList();
                        // 开始添加扩展字段
                        cellPoint = 42;
                        if (dt.Columns.Count > cellPoint)
                        {
                            bool extFieldsValid = true;
                            // colTable must have a row for every sheet column past 41, otherwise
                            // indexing throws and the exception goes to ImportData's catch.
                            for (int i = cellPoint; i < dt.Columns.Count; i++)
                            {
                                string dataType = colTable.Rows[i - cellPoint]["DataType"].ToString();
                                string fieldName = colTable.Rows[i - cellPoint]["sys_field_name_"].ToString();
                                // AllowNull is compared as lower-cased text, so a boolean column
                                // whose text reads "True" counts as allowing nulls.
                                int allowNull = colTable.Rows[i - cellPoint]["AllowNull"].ToString().ToLower() == "true" ? 1 : 0;
                                string columnName = dt.Columns[i].ColumnName;
                                string rowValue = dr[i].ToString().Trim();
                                // Any error ends the loop and skips the row; the columns already
                                // added to strCol1/strCol2 are dropped because they are rebuilt
                                // for each row.
                                string temp = ValueCheck(dataType, columnName, fieldName,allowNull, rowValue, rowNum, fullEmpName, ref strCol1, ref strCol2);
                                if (temp != "")
                                {
                                    errorMsg += temp;
                                    extFieldsValid = false;
                                    break;
                                }
                                // A parameter is added only for a non-blank text value, matching
                                // the single '?' ValueCheck wrote; they are named p0, p1 and so on
                                // in column order.
                                if (dataType == "nvarchar" && rowValue != "")
                                {
                                    extParams.Add(MakeTextInParam("p" + extParams.Count, rowValue));
                                }
                            }
                            if (!extFieldsValid)
                            {
                                continue;
                            }
                        }
                     
                        // 这里所有的取得值操作都完毕了，开始执行
                        Guid noteId = Guid.Empty;
                        EmpTrainNote record;
                        // Add mode creates a note with a new ID. Any other mode loads the existing
                        // note matched on employee, course and dates and keeps its ID.
                        if (hdInputMode.Value == "0")
                        {
                            record = new EmpTrainNote(); 
                            noteId = Guid.NewGuid();
                            record.ID = noteId;
                        }
                        else
                        {
                            record = EmpTrainNote.GetEmpTrainNote(empId,classId,dtStartDate,dtEndDate);
                            noteId = record.ID;
                        }
                        // Optional values are assigned only when they differ from their sentinel,
                        // so in overwrite mode a blank cell keeps the note's current value for
                        // those fields.
                        record.EmployeeID = empId;
                        record.ClassID = classId;
                        if (channelId != Guid.Empty)
                        {
                            record.ChannelID = channelId;
                        }
                        if (teacherId != Guid.Empty)
                        {
                            record.TeacherID = teacherId;
                        }
                        record.NoteStatus = trainStatusCode;
                        // Course nature, training type, exam code, place and the fees are always
                        // assigned, so in overwrite mode blank cells set them to Guid.Empty, "" or
                        // 0.
                        record.ClassType = classTypeCode;
                        record.TrainType = trainTypeCode;
                        if (dtStartDate != DateTime.MinValue)
                        {
                            record.StartDate = dtStartDate;
                        }
                        if (dtEndDate != DateTime.MinValue)
                        {
                            record.EndDate = dtEndDate;
                        }
                        if (cost != decimal.MinValue)
                        {
                            record.ClassHours = cost;
                        }
                        record.ExamCode = examRes;
                        if (eloc != decimal.MinValue)
                        {
                            record.ExamPoint = eloc;
                        }
                        if (isAbsenceValue != int.MinValue)
                        {
                            // HasAttended receives the mapped value of the absence column.
                            record.HasAttended = isAbsenceValue;
                        }
                        if (reqCountInt != int.MinValue)
                        {
                            record.RequireTimes = reqCountInt; //应出勤
                        }
                        if (realCountInt != int.MinValue)
                        {
                            record.RealTimes = realCountInt; //实出勤
                        }                  
                        record.TrainPlace = trainAdress;
                        // The nine fees go to the record in the same order as sheet columns 22 to
                        // 30.
                        record.TrainCost = flo[0];
                        record.TeacherCost = flo[1];
                        record.MaterialCost = flo[2];
                        record.PlaceCost = flo[3];
                        record.MachineCost = flo[4];
                        record.StationeryCost = flo[5];
                        record.BusinessCost = flo[6];
                        record.EateryCost = flo[7];
                        record.OtherCost = flo[8];
                        // CreateDate is set to the current time in both modes.
                        record.CreateDate = DateTime.Now;
                        record.ExamPaperName = examPaperName;
                        record.IsPass = isPass;
                        record.HasCertificate = hasCertificateValue;
                        record.HasContract = hasContractValue;
                        // The note is saved before its child rows, because the contract,
                        // certificate and extension rows all store its ID.
                        record.Save();
                        // Contract and certificate rows are inserted as new rows in both modes.
                        if (hasContractValue == 1)
                        {
                            AddOneContractRecord(dr, contractId, noteId,empId);
                        }
                        if (hasCertificateValue == 1)
                        {
                            AddOneCertificateRecord(dr, certificateId, noteId,empId);
                        }
                        
                        // 执行插入:扩展
                        if (strCol2 != "")
                        {
                            // For example, strCol1 ",F1,F2" and strCol2 ",5,?" give "insert into
                            // HR_TR_TrainNoteEx(ID,TrainningNoteID,F1,F2) values('<new id>','<note
                            // id>',5,?)".
                            strCol2 = "insert into HR_TR_TrainNoteEx(ID,TrainningNoteID" + strCol1 + ") values('" + Guid.NewGuid().ToString() + "','" + record.ID.ToString() + "'" + strCol2 + ")";
                            // The parameters are bound in the order they were added, which matches
                            // the order of the '?' markers in the statement.
                            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strCol2, (IDbDataParameter[])extParams.ToArray(typeof(IDbDataParameter)));
                        }

                        // 增加的记录条数
                        successNum++;
                    } 
                    #endregion

                    // No messages means every row was imported, so a plain alert with the count is
                    // enough.
                    if (errorMsg == "")
                    {
                        ltscript.Text = "alert('" + string.Format(HRResource.GetResource("导入数据成功，共导入{0}条数据！", "009039046658"), successNum) + "');";
                    }
                    else
                    {
                        // Otherwise a message block shows the counts plus every error line; for
                        // example 10 rows with 7 saved reports 3 failures.
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", string.Format(HRResource.GetResource("导入数据完成，成功导入{0}条数据，有{1}条数据未成功导入！", "009039046659"), successNum, length - successNum), errorMsg));
                    }

                }
                else
                {
                    // An empty sheet only triggers this alert and nothing is written.
                    ltscript.Text = "alert('" + HRResource.GetResource("导入文件没有数据！", "009039045832") + "');";
                }
            }
            catch (Exception ex)
            {
                // The alert is set and the exception rethrown, so RunInTransaction.Run sees the
                // failure and the click handler's catch then sets the alert again.
                ltscript.Text = "alert('" + EscapeString(ex.Message) + "');";
                throw;
            }
        }
        #endregion        
    }
}
