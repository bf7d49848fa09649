/*
 * Reads payroll settings and an employee's pay history from the database and passes save requests
 * to the payroll backend in SystemFrameworks.EbsPaHr. Every member is static, so the class holds
 * no per-instance state. Most methods send a single query through DbUtils, or add the connection
 * string and the current culture to a backend call. GetPersonalPayData is the longest path. It
 * maps the HR employee to a payroll id, checks that pay data exists, and loads the pay items to
 * show. GetPayTableHead then turns those items into matching SELECT lists, which are joined into a
 * detail query and a totals query under UNION ALL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// All members are static, so the public constructor is never needed to reach them.
    /// </summary>
    public class HRPay
    {
        private static string fileDirectory;

        public HRPay() { }

        /// <summary>
        /// 日志文件夹
        /// </summary>
        public static string FileDirectory
        {
            // Sets the shared field to the relative folder name on every read; GetFileName places
            // that folder beside the running assembly.
            get
            {
                fileDirectory = "log";
                return fileDirectory;
            }
        }

        /// <summary>
        /// 日志文件最大大小
        /// </summary>
        public static int MaxFileSize
        {
            get
            {
                //1M
                return 1048576;
            }
        }

        /// <summary>
        /// 日志记录
        /// </summary>
        public static void Trace(string input) {
           
        }

        /// <summary>
        /// 取当前日志文件
        /// </summary>
        /// <returns></returns>
        public static string GetFileName() {
            // The log folder is located from the folder of the assembly that defines this type,
            // not from the process working directory.
            Type t = typeof(HRPay);
            string loggerDirectory = Path.Combine(Path.GetDirectoryName(t.Assembly.Location), FileDirectory);
            if (!Directory.Exists(loggerDirectory))
            {
                Directory.CreateDirectory(loggerDirectory);
            }
            // Log files are named by timestamp, so after sorting, the last name is the newest
            // file; any other file in the folder is also included in this list.
            string[] files = Directory.GetFiles(loggerDirectory);
            if (files == null || files.Length == 0)
            {
                // With no files yet, a new name such as 20xxMMddHHmmss.txt is formed from the
                // local time; the file itself is not created here.
                return Path.Combine(loggerDirectory, DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            }
            // The fixed-width digit names sort in chronological order, which is why the last
            // element is taken as the current file.
            Array.Sort(files);
            string lastLoggerFile = files[files.Length - 1];
            FileInfo fi = new FileInfo(lastLoggerFile);
            // When the newest file has reached MaxFileSize (1048576 bytes), the caller gets a
            // fresh timestamped name, so logging moves on to a new file.
            if (fi.Length >= MaxFileSize)
            {
                return Path.Combine(loggerDirectory, DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            }
            else {
               // lastLoggerFile is already a rooted path, and Path.Combine returns a rooted second
               // argument unchanged, so the result is that same full path.
               return Path.Combine(loggerDirectory, lastLoggerFile);
            }
        }

        //取同步参数表t_SystemProfile中的同步参数数据
        public static DataTable GetSynchronizeParameter()
        {
            // Reads only the six add/modify/delete sync switches for employees and units under the
            // HRMS category; the caller gets every column of each matching row.
            string sqlString = @"Select * From t_SystemProfile
							Where FCategory = 'HRMS' and Fkey in ('SynchronizeEmployeeAddToPay','SynchronizeEmployeeModifyToPay','SynchronizeEmployeeDeleteToPay','SynchronizeUnitAddToPay','SynchronizeUnitModifyToPay','SynchronizeUnitDeleteToPay') ";
            DataTable tb;
            DbUtils.RunSelectCommand(sqlString, out tb);
            return tb;
        }
        //修改同步参数表t_SystemProfile中的同步参数数据
        public static void SetSynchronizeParameter(string sqlString)
        {
            // Runs the caller's statement exactly as given; the caller builds the whole update
            // text.
            DbUtils.RunCommand(sqlString);
        }

        #region 取起始日期方法

        /// <summary>
        /// 取工资起始日期,目前只取当前起始时间和所有类别起始时间的最大值.用于限制假勤刷新数据的相关时间
        /// </summary>
        /// <returns>FCurrentYear,FCurrentPeriod,FCurrentNo,FOtherYear,FOtherPeriod,FOtherNo</returns>
        public static string GetParameter()
        {
            string sqlString;
            //-----------------------取当前类别期初数据--------------------------
            DataTable tb;
            //取系统参数,用于确定当前年月度及次数
            string[] s = new string[6] { "", "", "", "", "", "" };
            string retString = "";
            // Loads every payroll ('Pa') system setting, then keeps only the current year, period
            // and run number keys.
            sqlString = @"Select * From t_SystemProfile
							Where FCategory = 'Pa' ";
            DbUtils.RunSelectCommand(sqlString, out tb);
            //------------------取当前起始年月期及次数----------------------
            if (tb.Rows.Count > 0)
            {
                //取所有起始时间最大值
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // Keys are matched case-sensitively, so only the exact spellings CurrentYear,
                    // CurrentPeriod and CurrentPutNo are used.
                    string strKey = tb.Rows[i]["FKey"].ToString();
                    if (strKey == "CurrentYear")
                    {
                        // Each value is written into both halves of the array, so the "other"
                        // triple always repeats the current one.
                        s[0] = tb.Rows[i]["FValue"].ToString();
                        s[3] = tb.Rows[i]["FValue"].ToString();
                    }
                    if (strKey == "CurrentPeriod")
                    {
                        s[1] = tb.Rows[i]["FValue"].ToString();
                        s[4] = tb.Rows[i]["FValue"].ToString();
                    }
                    if (strKey == "CurrentPutNo")
                    {
                        s[2] = tb.Rows[i]["FValue"].ToString();
                        s[5] = tb.Rows[i]["FValue"].ToString();
                    }
                }
                //----此处无数据判断----
                for (int i = 0; i < s.Length; i++)
                {
                    if (i == 0)
                        retString = s[i];
                    else
                        retString = retString + "," + s[i];
                }

            }
            // An empty settings table returns an empty string rather than six empty fields.
            return retString;
        }

        #endregion

        /// <summary>
        /// 保存自动匹配调整单数据
        /// </summary>
        public static string SaveAutoMatchHrData(string varArr)
        {
            // The lowered, trimmed copy is used only to look for an existing language entry, so
            // "Language~" is found in any letter case; the caller's own text is what gets sent on.
            string strArr = varArr.ToLower().Trim();
            String lan = "chs";
            if (strArr.IndexOf("language~") < 0)	//设置默认语言
            {
                // The culture name is lowercased and "zh-" is removed, so "zh-CHS" becomes "chs";
                // an empty culture name falls back to "chs".
                lan = Common.HRResource.GetCultureInfo().Name.ToLower();
                if (lan == "")
                    lan = "chs";
                else
                    lan = lan.Replace("zh-", "");
                // Entries in varArr are separated by '|' and use name~value pairs, so the language
                // is added as one more pair.
                varArr += "|Language~" + lan;
            }
            Trace(varArr);
            // The save goes to the payroll backend with the shared connection string; whatever
            // string it returns is passed back unchanged.
            return SystemFrameworks.EbsPaHr.SaveAutoMatchHrData(DbUtils.ConnectionString, varArr);
        }

        public static string SaveAutoMatchHrDataRetEmpty(string varArr)
        {
            // When getPayrollUsingResult is true, the backend result is returned as it is;
            // otherwise the result is reduced to its first segment plus an empty message.
            string strRet = SaveAutoMatchHrData(varArr);
            if (!Framework.getPayrollUsingResult())
            {
                //返回一个空值，表示成功
                if (strRet == string.Empty || strRet == null)
                {
                    // A null or empty result becomes "|RetMsg~", which callers treat as success.
                    strRet = string.Empty + "|RetMsg~";
                }
                else
                {
                    // Keeps only the text before the first '|' and adds an empty message, so
                    // "abc|RetMsg~x" becomes "abc|RetMsg~".
                    string[] s = strRet.Split('|');
                    strRet = s[0] + "|RetMsg~";
                }
            }
            return strRet;
        }

        /// <summary>
        /// 保存自动匹配职员数据
        /// </summary>
        public static string SaveHrOperationData(string userCount, int lngClsID, string varArr)
        {
            // The language code is formed the same way as in SaveAutoMatchHrData but without the
            // empty-name fallback, so "zh-CHT" becomes "cht".
            string lan = Common.HRResource.GetCultureInfo().Name.ToLower();
            lan = lan.Replace("zh-", "");

            //判断是否有工资帐套用户(有与没有构造连接字符串时的系统帐套用户id不同)
            string UserId = User.GetSalarySysCount(userCount);
            // With no payroll account user for this login, a fixed system user id and the
            // Administrator name are used in its place.
            if (UserId == "")
            {
                UserId = "16394";
                userCount = "Administrator";
            }
            // The backend takes a semicolon-separated key=value string; the database connection
            // string is wrapped in braces so that its own semicolons stay inside the ConnectString
            // value.
            string strArr = "ConnectString={" + DbUtils.ConnectionString + "};UserName=" + userCount + ";UserID=" + UserId + ";DBMS Name=Microsoft SQL Server;DBMS Version=7.0/2000;SubID=Pa;AcctType=gy;Setuptype=rlzy;Language=" + lan;

            // The language is passed twice: once as Language= in the connection settings, and once
            // as a |Language~ pair added to the data string.
            return SystemFrameworks.EbsPaHr.SaveHrOperationData(strArr, lngClsID, varArr + "|Language~" + lan);
        }


        /// <summary>
        /// 取UFDATA_001_2005.DLL(COM项目)
        /// </summary>
        public static ADODB.Recordset GetPersonPaPutData(string EmpID, string con)
        {                                           //薪资动态中的变动
            // The backend gets the caller's condition string with the full culture name added
            // after a comma, for example "cond,zh-CHS".
            ADODB.Recordset rs = SystemFrameworks.EbsPaHr.GetPersonPaPutData(DbUtils.ConnectionString, EmpID, con + "," + Common.HRResource.GetCultureInfo().Name);
            return rs;
        }
        public static ADODB.Recordset GetPersonPaFundData(string EmpID, string con)
        {
            // Builds the same "condition,culture" argument as GetPersonPaPutData, but asks the
            // backend for fund data.
            ADODB.Recordset rs = SystemFrameworks.EbsPaHr.GetPersonPaFundData(DbUtils.ConnectionString, EmpID, con + "," + Common.HRResource.GetCultureInfo().Name);
            return rs;
        }

        /// <summary>
        /// GetPaEmpCurData(取回员工各工资类别下当前年月和当前次数)
        /// </summary>
        /// <param name="type">返回类型 1为分类，2为不分类 </param>
        /// <param name="EmpID">员工HR内码,暂时不用</param>
        /// <returns></returns>
        public static ADODB.Recordset GetPaEmpCurData(int type, string EmpID)
        {
            // type and EmpID are passed on unchanged; the backend decides what each type value
            // means.
            ADODB.Recordset rs = SystemFrameworks.EbsPaHr.GetPaEmpCurData(DbUtils.ConnectionString, type, EmpID);
            return rs;
        }

        /// <summary>
        /// 得到系统参数
        /// </summary>
        public static string GetSystemProfile(string key, string category, string defaultValue)
        {
            string retString = "";
            // Category and key are sent as varchar(30) parameters through the positional '?'
            // markers, in that order.
            string sqlString = "Select FValue From t_SystemProfile Where FCategory = ? And FKey = ?";
            IDbDataParameter[] parames = new IDbDataParameter[] { DbUtils.MakeVarCharInParam("FCategory", category, 30),
                DbUtils.MakeVarCharInParam("FKey", key, 30)};
            retString = DbUtils.GetStringValue(DbUtils.RunScalarCommand(sqlString, parames));
            // An empty string from the lookup is replaced by the caller's default value.
            if (retString == "")
            {
                retString = defaultValue;
            }
            return retString;
        }

        public static bool GetMultiCls(int clsId)
        {
            // Reads the FMulti flag of one pay class and converts it with DbUtils.GetBooleanValue.
            string sqlString = "SELECT  FMulti  FROM T_PA_pama  WHERE FClsID = ?";
            IDbDataParameter[] parames = new IDbDataParameter[1] { DbUtils.MakeInt32InParam("FClsID", clsId) };
            return DbUtils.GetBooleanValue(DbUtils.RunScalarCommand(sqlString, parames));
        }


        /// <summary>
        /// 得到所有单一工资类别的工资项目内码的语句
        /// </summary>
        /// <returns></returns>
        public static String GetAllSignClsIDWhere()
        {
            //取工资系统的所有单一工资类别
            DataTable tb = new DataTable();
            // Only pay classes with Fmulti=0 are listed, ordered by id, so the id list comes out
            // in a fixed order.
            String sql = @"SELECT a.FclsID,a.FclsName 
				FROM t_PA_Pama a Where a.Fmulti=0 
				ORDER BY a.FClsID ";
            DbUtils.RunSelectCommand(sql, out tb);
            String where = "";
            // Joins the ids with commas and no spaces, for example 1, 4 and 7 give "1,4,7".
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                if (where != "")
                {
                    where += ",";
                }
                where += tb.Rows[i]["FclsID"].ToString();
            }
            // The list is wrapped for use after IN, giving " ( 1,4,7 ) "; with no classes the
            // method returns an empty string, not "()".
            if (where != "")
            {
                where = " ( " + where + " ) ";
            }
            return where;
        }


        /// <summary>
        /// 个人月度尚余资金数据明细
        /// </summary>
        public static DataTable GetPersonalFundData(String hrEmpId, int clsId, String advanceString)
        {
            DataTable retTb = new DataTable();
            // Asks the backend for the employee's fund recordset, adding the culture name to the
            // condition string as GetPersonPaFundData does.
            ADODB.Recordset rs = SystemFrameworks.EbsPaHr.GetPersonPaFundData(DbUtils.ConnectionString, hrEmpId, advanceString + "," +
               Common.HRResource.GetCultureInfo().Name);
            for (int i = 0; i < rs.Fields.Count; i++)
            {
                // Columns are added by name alone, so every column of the result table holds
                // strings.
                retTb.Columns.Add(rs.Fields[i].Name);
            }
            // BOF and EOF are both true only for an empty recordset; MoveFirst is skipped then, so
            // the loop below does not run.
            if (!(rs.BOF && rs.EOF))
                rs.MoveFirst();
            while (!rs.EOF)
            {
                DataRow dr = retTb.NewRow();
                for (int j = 0; j < rs.Fields.Count; j++)
                {
                    // Each field value is stored through ToString, so numbers and dates reach the
                    // table as text.
                    dr[j] = rs.Fields[j].Value.ToString();
                }
                retTb.Rows.Add(dr);
                rs.MoveNext();
            }
            // The recordset is closed once its rows have been copied, so callers only get the
            // detached DataTable.
            rs.Close();
            return retTb;
        }


        /// <summary>
        /// 得到个人工资明细查询单
        /// </summary>
        public static DataTable GetPersonalPayData(String hrEmpId, String selectString, String advanceString)
        {
            int type = 0;
            String fromJoins = "";
            String from = "";
            String sqlString = "";
            String fromYear = "";
            String toYear = "";
            int frY = 0;
            int frP = 0;
            int toY = 0;
            int toP = 0;
            int frN = 0;
            int toN = 0;
            DataTable tb = new DataTable();
            int filterCount = 0;
            int filterCheck = 0;
            int filterRecheck = 0;

            // 处理下拉框添置的获取查询范围
            String[] ss = advanceString.Split(',');

            // A non-empty range must have at least six comma-separated parts, in the order
            // from-year, from-period, from-run, to-year, to-period, to-run; blank parts stay 0,
            // and text that is not a number makes int.Parse throw.
            if (advanceString != "")
            {
                if (ss[0].Trim() != "")
                    frY = int.Parse(ss[0].Trim());
                if (ss[1].Trim() != "")
                    frP = int.Parse(ss[1].Trim());
                if (ss[2].Trim() != "")
                    frN = int.Parse(ss[2].Trim());
                if (ss[3].Trim() != "")
                    toY = int.Parse(ss[3].Trim());
                if (ss[4].Trim() != "")
                    toP = int.Parse(ss[4].Trim());
                if (ss[5].Trim() != "")
                    toN = int.Parse(ss[5].Trim());
            }

            //特殊数据过滤成一般的可计算的字符串
            sqlString = @"Select FKey,FValue From t_SystemProfile Where FCategory = 'pa' And FKey in ('HRViewDataCheck','HRViewDataRecheck')";
            // The result table is reused here for the two review settings; a value of 1 later
            // limits the rows to checked or rechecked pay records.
            DbUtils.RunSelectCommand(sqlString, out tb);

            for (int i = 0; i < tb.Rows.Count; i++)
            {
                if (DbUtils.GetStringValue((tb.Rows[i]["FKey"])).ToUpper() == "HRVIEWDATACHECK")
                {
                    filterCheck = DbUtils.GetInt32Value((tb.Rows[i]["FValue"]));
                }
                if (DbUtils.GetStringValue((tb.Rows[i]["FKey"])).ToUpper() == "HRVIEWDATARECHECK")
                {
                    filterRecheck = DbUtils.GetInt32Value((tb.Rows[i]["FValue"]));
                }
            }



            //找到HR员工ID对应的工资系统的ID
            sqlString = @" Select b.FitemID FROM t_PA_Item a INNER JOIN t_PA_Personal b 
				on a.FItemID = b.FItemID And a.FItemClassID=3 
				WHERE b.FHrID = ? ";
            // hrEmpId must be a valid GUID string, or the Guid constructor throws before any query
            // runs.
            IDbDataParameter[] parameters = new IDbDataParameter[1]{
                DbUtils.MakeGuidInParam("FHrID",new Guid(hrEmpId))
            };
            DbUtils.RunSelectCommand(sqlString, out tb, parameters);
            // Only employees linked to a pay item of class 3 can be queried; others get a
            // localized error.
            if (tb.Rows.Count <= 0)
            {
                throw new Exception(Common.HRResource.GetResource("当前职员在工资系统中不存在。", "009004027311"));
            }
            // The payroll id is kept in filterCount and used as FEmpID for the next check.
            filterCount = int.Parse(tb.Rows[0]["FITEMID"].ToString());

            //判断是否进行工资发放
            sqlString = @" Select Top 1 FEmpID FROM t_PANewData 
				WHERE FEmpID= ?";
            IDbDataParameter[] payEmpParameters = new IDbDataParameter[1]{
                DbUtils.MakeInt32InParam("FEmpID",filterCount)
            };
            // TOP 1 is enough to learn whether the employee has any pay data at all.
            DbUtils.RunSelectCommand(sqlString, out tb, payEmpParameters);
            if (tb.Rows.Count <= 0)
            {
                throw new Exception(Common.HRResource.GetResource("当前职员在工资系统未进行工资发放，没有工资数据。", "009004027312"));
            }


            //根据传进来的工资项目字符串过滤所有的工资项目  如果传进来的工资项目为空,那么就是查询所有的工资项目,然后加上条件过滤
            if (selectString == "")
            {
                // With no item list given, every visible query item (FType=1) of the employee's
                // pay classes is loaded, in the items' fsno order.
                sqlString = @" Select distinct b.FempField,b.FDATATYPE,b.FItemName_CHT,b.FItemName_EN,b.FItemName,b.FFieldType,b.fsno 
						FROM t_PAItem b 
						Inner JOIN t_PA_HrQueryItem a ON a.FItemID=b.FItemID and a.FType=1 
						inner join t_PA_ItemClsV c on c.FClsId = a.FClsId And c.FItemClassiD=3 
						inner join t_PA_Personal d on d.FItemID=c.FItemID 
						where d.FHrID = '{0}' 
						order by b.fsno ";
                // String.Format places the employee id into the '{0}' marker inside the quoted
                // condition.
                sqlString = String.Format(sqlString, hrEmpId);
            }
            else
            {
                //直接拿查询语句运行很有可能被攻击
                Random ran = new Random();
                // The work table name is "temp" plus a five-digit random number, so concurrent
                // calls are unlikely to use the same name.
                String temp = "temp" + ran.Next(10000, 99999);

                // A regular table holds the requested field codes and their list positions, so the
                // join below can return items in the caller's order.
                sqlString = "create table ####(FSequence int not null,FieldCode varchar(50))";
                String[] names = selectString.Split(',');
                for (int i = 0; i < names.Length; i++)
                {
                    // Each code is trimmed and its single quotes are doubled before being written
                    // as a literal; for "FYear, FPay" the rows are (0,'FYear') and (1,'FPay').
                    sqlString = sqlString + " INSERT INTO  #### select " + i + ",'" + names[i].Trim().Replace("'", "''") + "'";
                }
                // Matching trims both sides, so spaces around a code in the list or in FEmpField
                // do not prevent a match.
                sqlString = sqlString + " Select distinct b.FempField,b.FDATATYPE,b.FItemName_CHT,b.FItemName_EN,b.FItemName,b.FFieldType,e.FSequence " +
                                @" FROM t_PAItem b 
						Inner JOIN t_PA_HrQueryItem a ON a.FItemID=b.FItemID and a.FType=1 
						inner join t_PA_ItemClsV c on c.FClsId = a.FClsId And c.FItemClassiD=3 
						inner join t_PA_Personal d on d.FItemID=c.FItemID 
						Inner join #### e on ltrim(rtrim(e.FieldCode)) = ltrim(rtrim(b.FEmpField))" +
                                @"						where d.FHrID = '{0}' 
						order by e.FSequence ";
                // The table is created, filled, read and dropped in one batch, so it exists only
                // while this command runs.
                sqlString = sqlString + " drop table ####";
                sqlString = String.Format(sqlString, hrEmpId);
                // The #### placeholder is replaced after String.Format, so the same name is used
                // in the create, insert, join and drop statements.
                sqlString = sqlString.Replace("####", temp);
            }
            // An empty result means the requested codes matched no visible item, which is reported
            // as a localized error.
            DbUtils.RunSelectCommand(sqlString, out tb);
            if (tb.Rows.Count <= 0)
            {
                throw new Exception(Common.HRResource.GetResource("条件过滤中没有选择工资项目或者工资项目已经被设定为不能查看。", "009004027313"));
            }
            //自定义字段的抬头
            String selectEndField;
            String selectField;
            String selectSumField;
            // Builds three matching lists: the outer select of display names, the per-period
            // detail columns, and the totals-row columns.
            GetPayTableHead(tb, selectString, out selectEndField, out selectField, out selectSumField);


            //初始化变动查询语句
            fromJoins = @" FROM t_PANewData p INNER JOIN t_PA_Item a ON p.FEmpID = a.FItemID 
				INNER JOIN t_PA_Personal b on a.FItemID = b.FItemID And a.FItemClassID=3
				INNER JOIN t_PA_Item d ON p.FItemDepID = d.FItemID 
				INNER JOIN t_PA_DepartMent dep ON d.FItemID = dep.FItemID 
				LEFT OUTER JOIN t_PA_Item k ON p.FBankID = k.FItemID AND k.FItemclassId=81 
				LEFT OUTER JOIN t_PA_ItemRef m ON p.FEmpGroupID = m.FItemRefID AND m.FType=90 
				LEFT OUTER JOIN t_user u1 ON p.FPreparerID = u1.FuserId 
				LEFT OUTER JOIN t_user u2 ON p.FCheckerID = u2.FuserId 
				LEFT OUTER JOIN t_user u3 ON p.FReCheckerID = u3.FUserID 
				LEFT JOIN t_PANewDataIDs tpid ON tpid.FClsID = p.FClsID AND tpid.FYear = p.FYear AND tpid.FPeriod = p.FPeriod AND tpid.FEmpID = p.FEmpID AND tpid.FPutNO = p.FPutNO
				LEFT JOIN HR_Base_PublicCode hbpc ON hbpc.FID = tpid.FCostCenterID 
				LEFT JOIN HR_Base_ItemRef  hbir ON convert (nvarchar(200),hbpc.FID)=replace(replace(hbir.FrefID,'{',''),'}','') 
				LEFT JOIN HR_Base_Item hbi ON hbir.FItemID=hbi.FItemid ";
            // Every query is limited to this HR employee; the review filters read above are added
            // when their setting is 1.
            from = " WHERE b.FHrID='" + hrEmpId + "'";
            if (filterCheck == 1)
            {
                from += " AND P.FChecked=1 ";
            }
            if (filterRecheck == 1)
            {
                from += " AND P.FReChecked=1 ";
            }
            //查询限定条件 年份,月份			
            if (type == 1)
            {
                fromYear = frY * 10000 + frP * 100 + "";
                toYear = toY * 10000 + toP * 100 + "";
                if (fromYear != "0" && toYear != "0")
                {
                    from += " AND  p.Fyear*10000 + p.FPeriod*100 >=" + fromYear + " AND p.Fyear*10000 + p.FPeriod*100 <=" + toYear;
                }
            }
            else
            {
                // Year, period and run are packed into one comparable number: year 12, period 3,
                // run 2 gives 12*10000 + 3*100 + 2 = 120302.
                fromYear = frY * 10000 + frP * 100 + frN + "";
                toYear = toY * 10000 + toP * 100 + toN + "";
                // The range is applied only when both ends are non-zero, so an empty advanceString
                // or all-blank parts return every pay run.
                if (fromYear != "0" && toYear != "0")
                {
                    from += " AND  p.Fyear*10000 + p.FPeriod*100 + p.FPutNO >=" + fromYear + " AND p.Fyear*10000 + p.FPeriod*100 + p.FPutNO <=" + toYear;
                }
            }

            //生成SQL语句
            sqlString = selectField + fromJoins + from;
            // The totals query uses the same joins and filters as the detail query, so it adds up
            // exactly the rows listed.
            String sqlSumString = selectSumField + fromJoins + from;
            if (type == 1)
            {
                sqlString = sqlString + " Group by b.FHrID,p.Fyear,p.FPeriod";
                sqlSumString = sqlSumString + " Group by b.FHrID ";
            }
            else
            {
                sqlString = sqlString + " Group by b.FHrID,p.Fyear,p.FPeriod,p.FPutNo";
                sqlSumString = sqlSumString + " Group by b.FHrID ";
            }

            // Both halves have the same column count, because GetPayTableHead adds one column to
            // each list per item; without that, UNION ALL would fail.
            sqlString = sqlString + " Union ALL " + sqlSumString;
            if (type == 1)
            {
                sqlString = selectEndField + " From ( " + sqlString + " ) a order by a.Fyear desc,a.FPeriod desc ";
            }
            else
            {
                // The outer query keeps only the display-named columns, newest pay run first; the
                // totals row (FLag 2) has blanks in year, period and run.
                sqlString = selectEndField + " From ( " + sqlString + " ) a order by a.Fyear desc,a.FPeriod desc,a.FPutNo desc ";
            }
            // The final table has one row per pay run plus one totals row for the employee.
            DbUtils.RunSelectCommand(sqlString, out tb);
            return tb;
        }

        /// <summary>
        /// Fills three matching column lists from the item rows in dt. selectField is for the
        /// detail rows, selectSumField for the totals row, and selectEndField is the outer list of
        /// display names. Every item adds exactly one entry to each list, so the two halves of the
        /// UNION stay aligned.
        /// </summary>
        private static void GetPayTableHead(DataTable dt, String select, out String selectEndField, out String selectField, out String selectSumField)
        {
            int rowIndex = 0;
            String hint = "";
            selectEndField = "";
            selectSumField = "";
            selectField = "";

            // && binds before ||, so the year column is added when the list is empty or contains
            // "FYEAR" anywhere, in any case.
            if (select != "" && select.ToUpper().IndexOf("FYEAR") >= 0 || select == "")
            {
                selectEndField = "[" + Common.HRResource.GetResource("年份", "009004027305") + "]";
                selectSumField = " Null [" + Common.HRResource.GetResource("年份", "009004027305") + "]";
                selectField = "p.Fyear [" + Common.HRResource.GetResource("年份", "009004027305") + "]";
            }
            if (select != "" && select.ToUpper().IndexOf("FPERIOD") >= 0 || select == "")
            {
                if (selectEndField.Trim() != "")
                    selectEndField = selectEndField + ",";
                selectEndField = selectEndField + "[" + Common.HRResource.GetResource("期间", "009004027306") + "]";
                if (selectSumField.Trim() != "")
                    selectSumField = selectSumField + ",";
                selectSumField = selectSumField + "'" + Common.HRResource.GetResource("合计", "009004027308") + "' [" +
                    Common.HRResource.GetResource("期间", "009004027306") + "]";
                if (selectField.Trim() != "")
                    selectField = selectField + ",";
                // The localized template has a {0} slot; String.Format fills it with p.Fperiod,
                // giving a label such as "第3期" for period 3.
                selectField = selectField + Common.HRResource.GetResource("'第' + cast({0} as char(2)) + '期'", "009004027309") + " [" + Common.HRResource.GetResource("期间", "009004027306") + "]";
                selectField = String.Format(selectField, "p.Fperiod");
            }
            // The run column follows the same rule as year and period; on the totals row the run
            // is null.
            if (select != "" && select.ToUpper().IndexOf("FPUTNO") >= 0 || select == "")
            {
                if (selectEndField.Trim() != "")
                    selectEndField = selectEndField + ",";
                selectEndField = selectEndField + "[" + Common.HRResource.GetResource("次数", "009004027307") + "]";
                if (selectSumField.Trim() != "")
                    selectSumField = selectSumField + ",";
                selectSumField = selectSumField + "null [" + Common.HRResource.GetResource("次数", "009004027307") + "] ";
                if (selectField.Trim() != "")
                    selectField = selectField + ",";
                selectField = selectField + Common.HRResource.GetResource("'第' + cast({0} as char(2)) + '次'", "009004027310") + " [" + Common.HRResource.GetResource("次数", "009004027307") + "]";
                selectField = String.Format(selectField, "p.FPutno");
            }

            if (selectEndField != "")
                selectEndField = "select " + selectEndField;
            else
                selectEndField = "select ";

            // The totals row is tagged FLag 2 and has blank year, period and run; its FHrID lets
            // the outer query group it with that employee.
            if (selectSumField != "")
            {
                selectSumField = " Select 2 FLag,b.FHrID Em_ID,' ' Fyear, ' ' Fperiod, ' ' FPutNo," + selectSumField;
            }
            else
            {
                selectSumField = " Select 2 FLag,b.FHrID Em_ID,' ' Fyear, ' ' Fperiod, ' ' FPutNo";
            }
            if (selectField != "")
            {
                // Detail rows are tagged FLag 1 and always include the raw year, period and run
                // that the outer ORDER BY sorts on.
                selectField = " Select 1 FLag,b.FHrID Em_ID,p.Fyear,p.Fperiod,p.FPutno," + selectField;
            }
            else
            {
                selectField = " Select 1 FLag,b.FHrID Em_ID,p.Fyear,p.Fperiod,p.FPutno";
            }

            String dataFieldName = "";

            // The culture decides which item-name column supplies the headers and which
            // cost-center name column is shown; any culture other than zh-cht or en uses the
            // simplified names.
            switch (Common.HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-chs":
                    dataFieldName = "FItemName";
                    hint = " hbpc.FName ";
                    break;
                case "zh-cht":
                    dataFieldName = "FItemName_CHT";
                    hint = " hbpc.FName_cht ";
                    break;
                case "en":
                    dataFieldName = "FItemName_EN";
                    hint = " hbpc.FName_en ";
                    break;
                default:
                    dataFieldName = "FItemName";
                    hint = " hbpc.FName ";
                    break;

            }
            // One pass per item row, in the order the item query returned them, which sets the
            // column order of the result.
            for (rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
            {
                String strSelectField = DbUtils.GetStringValue(dt.Rows[rowIndex]["FempField"]);
                int intType = 0;
                intType = DbUtils.GetInt32Value(dt.Rows[rowIndex]["FDATATYPE"]);
                String strAs = "[" + DbUtils.GetStringValue(dt.Rows[rowIndex][dataFieldName]) + "] ";
                int filedType = DbUtils.GetInt32Value(dt.Rows[rowIndex]["FFieldType"]);
                // A comma is added only after the first name, while the list still holds just
                // "select ".
                if (selectEndField.Trim().ToUpper() != "SELECT")
                    selectEndField = selectEndField + ", ";
                selectEndField = selectEndField + strAs;
                //标准字段
                if (filedType > 0)
                {
                    // Preparer, checker and rechecker ids are shown as user names through the u1,
                    // u2 and u3 joins, and stay blank on the totals row.
                    if (strSelectField.ToUpper() == "FPREPARERID")
                    {
                        selectField = selectField + ",Min(u1.Fname)  " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        continue;
                    }
                    if (strSelectField.ToUpper() == "FCHECKERID")
                    {
                        selectField = selectField + ",Min(u2.Fname) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        continue;
                    }
                    if (strSelectField.ToUpper() == "FRECHECKERID")
                    {
                        selectField = selectField + ",Min(u3.Fname) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        continue;
                    }
                    if (strSelectField.ToUpper() == "FCOSTCENTERID")
                    {
                        selectField = selectField + ",Min(" + hint + ")" + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        continue;
                    }
                    // For other standard pay fields, the data type decides how the value is
                    // aggregated over the rows of one pay run.
                    switch (intType)
                    {
                        // Types 3, 5 and 6 are summed in both queries, so these are the only
                        // columns with real totals on the totals row.
                        case 3:
                        case 5:
                        case 6:
                            selectField = selectField + ",Sum(p." + strSelectField + ") " + strAs;
                            selectSumField = selectSumField + ",Sum(p." + strSelectField + ") " + strAs;
                            break;
                        // Type 11 is shown as localized yes/no text: 1 gives yes and any other
                        // value gives no; the totals row has null.
                        case 11:
                            selectField = selectField + ", " + strAs + "= case Min(str(p." + strSelectField + ")) when 1 then '" + Common.HRResource.GetResource("是", "009004027315") +
                                "' else '" + Common.HRResource.GetResource("否", "009004027316") + "' end";
                            selectSumField = selectSumField + ", null " + strAs;
                            break;
                        // Types 7 and 135 take the minimum per run and null on the totals row,
                        // where other types get a blank string.
                        case 7:
                        case 135:
                            selectField = selectField + ",Min(p." + strSelectField + ") " + strAs;
                            selectSumField = selectSumField + ", Null " + strAs;
                            break;
                        default:
                            selectField = selectField + ",Min(p." + strSelectField + ") " + strAs;
                            selectSumField = selectSumField + ",' ' " + strAs;
                            break;
                    }
                    continue;
                }
                //HR的职员
                switch (strSelectField.ToUpper())
                {
                    // Codes with no positive FFieldType come from the employee and department
                    // joins; each is wrapped in Min so it can sit beside the grouped columns.
                    case "FNUMBER":
                        selectField = selectField + ",Min(a." + strSelectField + ") " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FNAME":
                        selectField = selectField + ",Min(a." + strSelectField + ") " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FITEMDEPNUMBER":
                        selectField = selectField + ",Min(d.Fnumber) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FITEMDEPID":
                        selectField = selectField + ",Min(d.FName) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FDEPFULLNAME":
                        selectField = selectField + ",Min(d.FFullName) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FDEPMEMORYCODE":
                        selectField = selectField + ",Min(dep.FDepMemoryCode) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FEMPGROUPID":
                        selectField = selectField + ",Min(m.FName) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FBANKID":
                        selectField = selectField + ",Min(k.FName) " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FBANKACCOUNT":
                        selectField = selectField + ",Min(p." + strSelectField + ") " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FDUTY":
                        selectField = selectField + ",Min(p." + strSelectField + ") " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    case "FDEGREE":
                        selectField = selectField + ",Min(p." + strSelectField + ") " + strAs;
                        selectSumField = selectSumField + ",' ' " + strAs;
                        break;
                    default:
                        // Other employee fields are read from t_PA_Personal (alias b); the data
                        // type chooses the conversion and the blank value on the totals row.
                        switch (intType)//HR的职员
                        {
                            case 11:
                                selectField = selectField + ",Min(str(b." + strSelectField + ")) " + strAs;
                                selectSumField = selectSumField + ",null " + strAs;
                                break;
                            case 7:
                            case 135:
                                selectField = selectField + ",Min(b." + strSelectField + ") " + strAs;
                                selectSumField = selectSumField + ",Null " + strAs;
                                break;
                            default:
                                // Other values are converted to nvarchar(255) before Min, so they
                                // can be compared and shown as text.
                                selectField = selectField + ",Min(convert(nvarchar(255),b." + strSelectField + ")) " + strAs;
                                selectSumField = selectSumField + ",' ' " + strAs;
                                break;
                        }
                        break;
                }
            }
        }
    }
}
