/*
 * Builds the SQL pieces for an attendance list query by overriding the CommonSqlBase members
 * FromSql, SelectSql, SelectCountSql, SetSqlSort and SetSqlFiltrate. The constructor loads field
 * metadata and builds the filter and projection definitions. It also turns the shift name and
 * shift code filter columns into F7 pickers that compare shift IDs. Callers set EmpTempTableSql,
 * FiltrateTabList, UseMendCar and the date bounds before SQL is generated. EmpTempTableSql is
 * prepended to both the select and the count text, and the temporary #EmpSelected table read by
 * FromSql is dropped by the sort text or by EndSql. Public string properties expose fixed ID lists
 * and the where and order text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 增加页面列表查询统一Sql生成公共类
    /// </summary>
    public class AttendFiltrateSql : CommonSqlBase
    {
        // 考勤统计表
        /// <summary>
        /// 过滤的Sql语句
        /// </summary>
        private string _EmpTempTableSql;
        /// <summary>
        /// Each tab becomes one parenthesised group in the where text, and the groups are joined
        /// with or, so a row passes if it matches any tab.
        /// </summary>
        private IList<FiltrateTab> _FiltrateTabList;
        /// <summary>
        /// When true, SetSqlFiltrate keeps only attendance days that have no row in
        /// HR_ATS_EMPEDITATTEND.
        /// </summary>
        private bool _UseMendCar;
        /// <summary>
        /// Left at DateTime.MinValue, which is the default, a date adds no bound to the where text;
        /// the same holds for _EndDate.
        /// </summary>
        private DateTime _StartDate;
        private DateTime _EndDate;
        /// <summary>
        /// Copied into _parseFiltrate.schemaName once the filter definition is built.
        /// </summary>
        private string _SchemeName = "ATTENDANCEMAINTAINREPORT";

        /// <summary>
        /// 构造方法
        /// </summary>
        public AttendFiltrateSql()
        {
            // Runs first, so _parseFiltrate exists when _selectTable is read below;
            // _FiltrateTabList then starts as an empty list, which SetSqlFiltrate treats the same
            // as no tabs.
            SetParseFiltrate();
            // 复制一下结构
            _FiltrateTabList = new List<FiltrateTab>();
            // The projection rows, built from every metadata row, are handed to the inherited
            // _selectTable.
            _selectTable = _parseFiltrate.projectTab.projectDatas;
        }

        /// <summary>
        /// Loads the field metadata for the listed objects, groups and types through the inherited
        /// _tableInfo, then builds three things from it: the _VisiableData list of single-column
        /// fields, the filter definition and the projection definition.
        /// </summary>
        private void SetParseFiltrate()
        {
            // 据选择的字段，进行过滤
            // 视图关联：员工排班情况统计过滤HRM信息类、考勤信息类、班次信息类中的
            // 字段
            List<Guid> objList = new List<Guid>();
            objList.Add(new Guid("7E25590E-2516-43D7-8952-E1EB17DAAC1B")); //HRM基础信息类
            objList.Add(new Guid("6172EB7C-DAAB-47D1-9104-3DF8D465263F")); //HRM工作信息类

            List<Guid> typeList = new List<Guid>();
            typeList.Add(new Guid("CE47BE59-EC4A-439F-9E9B-8DF5000B5422"));//考勤统计信息
            typeList.Add(new Guid("D496EE83-2D04-416D-BB0C-81BF7677CB7A"));//考勤明细信息

            List<Guid> groupList = new List<Guid>();
            groupList.Add(new Guid("065CD138-7D3E-4261-8302-8F9EABB659FE"));	// 基本信息	HRM基础信息类
            groupList.Add(new Guid("FFD960C6-5DEE-40ED-8658-529E68C01E70"));	// 考勤基本信息	考勤统计信息
            groupList.Add(new Guid("A8831895-6BD6-49A0-B6AC-AC3E7E7B692B"));	// 考勤信息	考勤统计信息
            groupList.Add(new Guid("9D03F238-82E4-4998-B3C1-DF3C771185B6"));	// 工作信息	HRM工作信息类
            groupList.Add(new Guid("BF60B411-9D2F-4BB6-80C6-7C287AD80994"));	// 班次排班	考勤明细信息
            groupList.Add(new Guid("CE5DD689-FDFD-4518-8AC4-6BAA0D87BD30"));	//班次排班统计	考勤统计信息

            // The steps below read FieldID, sys_table_name, sys_field_name_, tabFsequence,
            // Sequence_ and Name from each returned row, so the table must carry those columns.
            DataTable filtrateData = _tableInfo.GetHRMSFieldInfo(objList, groupList, typeList);

            // 过滤掉指定字段
            DataRow[] ssFilterRow =
                filtrateData.Select(
                    "FieldID<>'C7B6D878-999D-47A2-9B45-BE72AA80BD58'",
                    "tabFsequence, Sequence_, Name");


            //过虑出进行单列查询的列
            _VisiableData = "";
            StringBuilder sbvisdata = new StringBuilder();
            // Walks every metadata row, including the field excluded from ssFilterRow, because
            // that ID also appears in VisiableDataID.
            foreach (DataRow row in filtrateData.Rows)
            {
                // VisiableDataID is one string of quoted upper-case IDs, so this is a substring
                // test on the upper-cased FieldID; an ID found anywhere in that text counts as a
                // match.
                if (VisiableDataID.IndexOf(row["FieldID"].ToString().ToUpper()) >= 0)
                {
                    // Each match adds an upper-cased TABLE#FIELD entry followed by a comma; for
                    // example table hr_x with field fy gives "HR_X#FY,".
                    sbvisdata.Append(row["sys_table_name"].ToString().ToUpper());
                    sbvisdata.Append("#");
                    sbvisdata.Append(row["sys_field_name_"].ToString().ToUpper());
                    sbvisdata.Append(",");
                }
            }
            // 由于没有班次编码和班次名称字段，添加
            sbvisdata.Append("HR_ATS_ShiftInfo#FName");
            // _VisiableData was just set to an empty string, so it ends up as the matched entries
            // followed by the shift name entry, with no trailing comma.
            _VisiableData += sbvisdata.ToString();

            // 使用select生成whereSql语句，填充slectTable和table
            _parseFiltrate = new ParseFiltrate();
            // The filter definition uses only the rows left after dropping the one excluded
            // FieldID, sorted by tabFsequence, Sequence_ and Name, while the projection below uses
            // every row, so that field can be shown but not filtered on.
            _parseFiltrate.BuildFilter(ssFilterRow);
            _parseFiltrate.BuildProject(filtrateData.Rows);
            _parseFiltrate.schemaName = _SchemeName;

            _parseFiltrate.filtrateTab.TabVisible = true;
            // 修改HRM~~FNAME字段的控制类型
            foreach (FiltrateColoumn col in _parseFiltrate.filtrateTab.FiltrateColoumnsCol)
            {
                // Both sides are upper-cased, so table and field names stored in any case still
                // match.
                if (col.SourceTable.ToUpper() == "HR_ATS_SHIFTINFO"
                    && col.Field.ToUpper() == "FNAME")
                {
                    // The shift name and shift code columns are changed to string values chosen
                    // through an F7 picker, and both are pointed at the FShiftID column, so the
                    // chosen shift is compared by its ID rather than by its text.
                    col.ValueType = "string";
                    col.CurControlType = ChildControlType.F7;
                    col.F7FieldInfo = new FieldF7Info("shift~~FSHIFTNAME");
                    col.Field = "FShiftID";
                }
                else if (col.SourceTable.ToUpper() == "HR_ATS_SHIFTINFO"
                    && col.Field.ToUpper() == "FCODE")
                {
                    col.ValueType = "string";
                    col.CurControlType = ChildControlType.F7;
                    col.F7FieldInfo = new FieldF7Info("shift~~FSHIFTCODE");
                    col.Field = "FShiftID ";
                }
            }
        }

        /// <summary>
        /// 过滤的Sql语句
        /// </summary>
        public string EmpTempTableSql
        {
            // Prepended unchanged to both SelectSql and SelectCountSql; a null value adds nothing,
            // since C# string concatenation treats null as empty.
            get { return _EmpTempTableSql; }
            set { _EmpTempTableSql = value; }
        }

        /// <summary>
        /// 外部生成from语句
        /// </summary>
        protected override string FromSql
        {
            get
            {
                // #EmpSelected is aliased as HM_EMPLOYEES so the rest of the query can use that
                // name. The inner joins keep only employees who have calculated attendance rows
                // and a primary position (IsPrimary = '1') whose IsDelete is '0'. The left joins
                // keep each day even when it has no total, shift or edited attendance row, leaving
                // those columns null.
                string formSql = "From [#EmpSelected] [HM_EMPLOYEES]\r\n" +
                        "                        Inner Join [HR_ATS_EMPCALCATTEND] on HM_EMPLOYEES.FEmpID =  HR_ATS_EMPCALCATTEND.FEmpID\r\n" +
                        "                        Inner Join [ORG_POSITION_EMPLOYEE] on ORG_Position_Employee.EmID = HM_EMPLOYEES.FEmpID\r\n" +
                        "                        Inner Join [ORG_POSITION] on ORG_Position_Employee.PositionID = ORG_Position.ID AND ORG_Position_Employee.IsPrimary = '1' \r\n" +
                        "                        Inner Join [ORG_UNIT] on ORG_Unit.ID = ORG_Position.UnitID AND ORG_Position.IsDelete = '0'\r\n" +
                        "                        Left Join [HR_ATS_EMPATTENDTOTAL] on HR_ATS_EMPCALCATTEND.FEmpID = HR_ATS_EMPATTENDTOTAL.FEMPID and HR_ATS_EMPCALCATTEND.FATTENDDAY=HR_ATS_EMPATTENDTOTAL.FATTENDDAY\r\n" +
                        "                        Left Join [HR_ATS_SHIFTINFO] on HR_ATS_ShiftInfo.FShiftID = HR_ATS_EMPCALCATTEND.FShiftID\r\n" +
                        "                        Left Join [HR_ATS_EMPEDITATTEND] on HR_ATS_EmpEditAttend.FEmpID  = HR_ATS_EMPCALCATTEND.FEmpID and HR_ATS_EmpEditAttend.FAttendDay = HR_ATS_EMPCALCATTEND.FAttendDay ";

                return formSql;
            }
        }

        protected override string MainTable
        {
            // Names the same temporary table that FromSql reads and that SetSqlSort and EndSql
            // drop.
            get { return "#EmpSelected"; }
        }


        protected override string MainField
        {
            // 修复考勤统计查询误统计重复问题
            get { return "EM_ID,FEmpID"; }
        }

        /// <summary>
        /// select语句
        /// </summary>
        protected override string SelectSql
        {
            // The text is EmpTempTableSql followed by fixed columns. FLastCheckOut takes the
            // highest-numbered non-null check-out, so a shift with only FCheckOut1 and FCheckOut2
            // set yields FCheckOut2, and one with none set yields null. Aliases such as
            // HR_ATS_EMPCALCATTEND#FShiftID use the same TABLE#FIELD form as _VisiableData. The
            // text ends with a comma, so more columns must be appended before FromSql.
            get
            {
                // The shift name column follows ResourceProxy.Language: CHT reads FName_Cht, EN
                // reads FName_EN and any other value keeps FName; whichever is chosen is exposed
                // under the alias HR_ATS_ShiftInfo#FName_Multi.
                string fNameField = "FName";
                switch (ResourceProxy.Language.ToUpper())
                {
                    case "CHT":
                        fNameField = "FName_Cht";
                        break;
                    case "EN":
                        fNameField = "FName_EN";
                        break;

                }
                // 因之前的代码中存在很多类似COUNT（*）直接进行取值的方法，容易出现问题，故进行修改，但是为了避免对程序基础
                // 产生影响，采用这种做法，使select *固定输出指定的消息。
                return EmpTempTableSql + " Select HR_ATS_EMPCALCATTEND.FID, HR_ATS_EMPCALCATTEND.FEmpID,HR_ATS_EMPCALCATTEND.FAttendDay,\r\n"
                        + "                                        HR_ATS_EMPATTENDTOTAL.FID as HR_ATS_EMPATTENDTOTAL#FID,\r\n"
                        + "                                        HM_EMPLOYEES.UnitName as HM_EMPLOYEES#UnitName,HR_ATS_EMPCALCATTEND.FShiftID as HR_ATS_EMPCALCATTEND#FShiftID,\r\n"
                        + "                                        HR_ATS_ShiftInfo.FCheckIn1,HR_ATS_ShiftInfo.FCheckOut1,\r\n"
                        + "                                        HR_ATS_ShiftInfo.FCheckIn2,HR_ATS_ShiftInfo.FCheckOut2,\t\r\n"
                        + "                                        HR_ATS_ShiftInfo.FCheckIn3,HR_ATS_ShiftInfo.FCheckOut3,\r\n"
                        + "                                        HR_ATS_ShiftInfo.FCheckIn4,HR_ATS_ShiftInfo.FCheckOut4,\r\n"
                        + "                                        HR_ATS_ShiftInfo.FCheckIn5,HR_ATS_ShiftInfo.FCheckOut5,\r\n"
                        + "                                        HR_ATS_ShiftInfo.FCheckIn1 as FFirstCheckIn,\r\n"
                        + "                                        Case\r\n"
                        + "                                          when HR_ATS_ShiftInfo.FCheckOut5 is not null then HR_ATS_ShiftInfo.FCheckOut5\r\n"
                        + "                                          when HR_ATS_ShiftInfo.FCheckOut4 is not null then HR_ATS_ShiftInfo.FCheckOut4\r\n"
                        + "                                          when HR_ATS_ShiftInfo.FCheckOut3 is not null then HR_ATS_ShiftInfo.FCheckOut3\r\n"
                        + "                                          when HR_ATS_ShiftInfo.FCheckOut2 is not null then HR_ATS_ShiftInfo.FCheckOut2\r\n"
                        + "                                          when HR_ATS_ShiftInfo.FCheckOut1 is not null then HR_ATS_ShiftInfo.FCheckOut1\r\n"
                        + "                                        end as FLastCheckOut,\r\n"
                        + "                                        HR_ATS_ShiftInfo.FLaborHour,HR_ATS_ShiftInfo." + fNameField + " as HR_ATS_ShiftInfo#FName_Multi,";
            }
        }

        /// <summary>
        /// selectCount语句
        /// </summary>
        protected override string SelectCountSql
        {
            get
            {
                // The count text carries the same EmpTempTableSql prefix as the select text and
                // then counts rows with count(1).
                return EmpTempTableSql + " Select count(1) ";
            }
        }

        /// <summary>
        /// 排序
        /// </summary>
        protected override void SetSqlSort()
        {
            // Besides the order columns (employee CODE, then attendance day), the sort text
            // carries the statements that drop the index and the temporary table, so that cleanup
            // runs wherever this sort text is placed after the select.
            _sortSql = "HM_EMPLOYEES.CODE,HR_ATS_EMPCALCATTEND.FAttendDay" + 
                "\r\n" + 
"                        Drop Index #EmpSelected.idx_EmpSelected\r\n" + 
"                        Drop Table #EmpSelected";
        }

        /// <summary>
        /// 过滤连接Tab对象集合，以便生成sqlWhere
        /// </summary>
        public IList<FiltrateTab> FiltrateTabList
        {
            get { return _FiltrateTabList; }
            set { _FiltrateTabList = value; }
        }

        /// <summary>
        /// 使用补卡记录进行过滤
        /// </summary>
        public bool UseMendCar
        {
            get { return _UseMendCar; }
            set { _UseMendCar = value; }
        }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate { get => _StartDate; set => _StartDate = value; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate { get => _EndDate; set => _EndDate = value; }

        /// <summary>
        /// Where语句
        /// </summary>
        protected override void SetSqlFiltrate()
        {
            // Rebuilds the where text from scratch on each call, using the current tabs, flag and
            // dates.
            StringBuilder sbFiltrateSql = new StringBuilder();

            // The constant true clause lets every following part begin with And, whichever parts
            // are present.
            sbFiltrateSql.Append(@"(1=1)");


            // A null list and an empty list both add nothing here.
            if (_FiltrateTabList != null && _FiltrateTabList.Count > 0)
            { // 生成过滤SQL语句
                // With two tabs A and B the text becomes (1=1)And ((A) or (B)); the closing
                // parenthesis is added after the last tab.
                sbFiltrateSql.Append("And (");
                for (int index = 0; index < _FiltrateTabList.Count; index++)
                {
                    sbFiltrateSql.AppendFormat("({0})", GetSqlByFiltrate(_FiltrateTabList[index]));
                    if (index < _FiltrateTabList.Count - 1)
                    {
                        sbFiltrateSql.Append(" or ");
                    }
                    else
                    {
                        sbFiltrateSql.Append(")");
                    }
                }
            }

            if (_UseMendCar)
            {
                // HR_ATS_EMPEDITATTEND is left-joined on employee and day, so a null FAttendDay
                // there means that day has no edited attendance row.
                string sqlMendCra = "And (HR_ATS_EMPEDITATTEND.FAttendDay is null)";

                sbFiltrateSql.Append(sqlMendCra);
            }
            // DateTime.MinValue means no bound. The bound is also applied to
            // HR_ATS_EMPATTENDTOTAL where a total row exists, so days without one are kept by the
            // left join. For example 2024-03-05 yields FAttendDay >= '2024-03-05'.
            if (_StartDate != DateTime.MinValue)
            {
                sbFiltrateSql.AppendFormat(" And HR_ATS_EMPCALCATTEND.FAttendDay >= '{0}' And (HR_ATS_EMPATTENDTOTAL.FAttendDay is null or HR_ATS_EMPATTENDTOTAL.FAttendDay >= '{0}')",
                    _StartDate.ToString("yyyy-MM-dd"));
            }
            if (_EndDate != DateTime.MinValue)
            {
                // Only the yyyy-MM-dd part of EndDate is written, so any time of day on it is
                // dropped, and the bound includes that date itself.
                sbFiltrateSql.AppendFormat(" And HR_ATS_EMPCALCATTEND.FAttendDay <= '{0}' And (HR_ATS_EMPATTENDTOTAL.FAttendDay is null or HR_ATS_EMPATTENDTOTAL.FAttendDay <= '{0}')",
                    _EndDate.ToString("yyyy-MM-dd"));
            }

            // Stored in the inherited _filtrateSql, which WhereSql returns after calling this
            // method.
            _filtrateSql = sbFiltrateSql.ToString();
        }


        /// <summary>
        /// Sets the time format on matching columns of the given tab in place, so the change stays
        /// on the caller's FiltrateTab objects; repeated calls set the same value again.
        /// </summary>
        private string GetSqlByFiltrate(FiltrateTab filtrateTab)
        { // 根据每一个过滤Tab生成一段sql语句
            foreach (FiltrateColoumn col in filtrateTab.FiltrateColoumnsCol)
            {
                // TimeSqlField is one comma-separated string, so a column counts as a time field
                // when its upper-cased name occurs anywhere in that text, for example FDUTYFROM1.
                if (TimeSqlField.IndexOf(col.Field.ToUpper()) >= 0)
                {
                    col.FDataTypeFormat = "HH:mm";
                }
            }
            // The tab's SQL is produced by ParseDataRow.GetfiltrateSql, and SetSqlFiltrate wraps
            // the returned text in parentheses.
            return ParseDataRow.GetfiltrateSql(filtrateTab.FiltrateColoumnsCol);
        }


        /// <summary>
        /// 时间段字段
        /// </summary>
        private string TimeSqlField
        {
            get
            {
                // Fourteen upper-case names: FDUTYFROM and FDUTYTO numbered 1 to 5, and FTEMPFROM
                // and FTEMPTO numbered 1 and 2.
                return
                    "FDUTYFROM1,FDUTYTO1,FDUTYFROM2,FDUTYTO2,FDUTYFROM3,FDUTYTO3,FDUTYFROM4,FDUTYTO4,FDUTYFROM5,FDUTYTO5,FTEMPFROM1,FTEMPTO1,FTEMPFROM2,FTEMPTO2";
            }
        }

        /// <summary>
        /// 单列查询的字段ID
        /// </summary>
        public string VisiableDataID
        {
            get
            {
                // Quoted IDs separated by commas, line breaks and tabs. SetParseFiltrate only
                // tests whether an upper-cased FieldID occurs in this text, so the separators and
                // quotes do not affect the match. The IDs are written in upper case, which that
                // upper-cased test relies on.
                return
                    "'CE47BE59-EC4A-439F-9E9B-8DF5000B5422',   \r\n"
                    + "                        'D496EE83-2D04-416D-BB0C-81BF7677CB7A',  \r\n" 
                    + "                        'D085B3F0-1F19-4F76-8625-5D4ABF738E00',\r\n"
                    + "                        'F6930722-E94B-48F9-980C-81ECD86F799A',\r\n"
                    + "                        'C7B6D878-999D-47A2-9B45-BE72AA80BD58',	\r\n"
                    + "                        'B516BE77-2A02-4FA7-A40A-C32830C9ED5C',	\r\n"
                    + "                        'AE122C07-3F55-4419-838E-B3EBDA065FB2',	\r\n"
                    + "                        'EB3F261C-0B29-4CEF-A76A-6B21F855D40A',	\r\n"
                    + "                        'FEEE6D8D-4664-454C-8228-B684E9161259',	\r\n"
                    + "                        'C642449F-194C-4530-B7EB-BE7933C93B12',	\r\n"
                    + "                        '63FA1E7A-10BB-477D-8F22-356823D61ECC',	\r\n"
                    + "                        'E4B9556A-3773-4445-A233-B64862ADEB65',	\r\n"
                    + "                        '3DA271BA-A584-4A4B-A18C-955234766A4D',	\r\n"
                    + "                        'CD1EB0CD-B932-4A7A-B6B6-7F75D96A9433',	\r\n"
                    + "                        '3DB4088F-E9FD-4961-895E-5685DE0517BB',	\r\n"
                    + "                        '170BAEF7-04A3-4F3E-980C-FC3F148B4162',	\r\n"
                    + "                        '3760933D-DBF1-49FE-B5D3-21C93BA49788',	\r\n"
                    + "                        '921D89C4-D4E3-4EF4-B433-2706790DB504',	\r\n"
                    + "                        'EFA5BF4D-6970-488F-96B8-CE5805AA3DAA',	\r\n"
                    + "                        '58006213-188C-4326-B815-DFCA9B54E825',	\r\n"
                    + "                        '294B63E3-521F-444E-89C6-1437D064669F',	\r\n"
                    + "                        '399DF5D6-4573-44B7-9696-EA75BB19F2F3',	\r\n"
                    + "                        '81BD5C0B-E40A-45DD-A275-BF5293DB30D7',	\r\n"
                    + "                        'D2F50A60-F718-4349-835F-E391FF5A2EF7',	\r\n"
                    + "                        'AE8ADE7A-8297-4126-9B81-48BC99E53C35',	\r\n"
                    + "                        'F9B03D13-80B8-4C1A-92CB-C4BCF8B9A6B1',	\r\n"
                    + "                        '37EE738D-2A7B-4681-92CE-E78F5C0BBA42'";
            }
        }

        /// <summary>
        /// 考勤统计表不允许查询的字段
        /// </summary>
        public string AttendTotalNotEnabledFieldID
        {
            // Same quoted, comma-separated form as VisiableDataID, holding five IDs.
            get
            {
                //此处无字段标识，根据后台表实际的字段描述
                return
                    "'F82D6ACD-334F-460F-910A-BB74742F00EF',	\r\n"
                    + "                    'D3FA98CA-2313-4B36-B0B5-1EAE82F9D2D4',	\r\n"
                    + "                    'E49E1ECA-F0CF-4E81-B5C7-E0899425EB03',	\r\n"
                    + "                    '416A339F-ACE2-400B-BC77-19FFC1894A47',	\r\n"
                    + "                    '33399179-8471-4404-828F-3A181BF2672D'";

            }
        }

        /// <summary>
        /// 默认加载的查询方案
        /// </summary>
        public string DefaultSchemaID
        {
            get
            {
                // Each language has its own five comma-separated IDs without quotes: CHT and EN
                // switch to their own set, and any other language keeps this one. The language
                // comes from ClientInfo.UserSelf, whereas SelectSql reads ResourceProxy.Language.
                string ids = "EA061EAD-E2A2-405A-B9C3-72815AF69886,1BC267C6-770B-45F2-A158-9FA846A13495,15C14E28-9E7A-496F-9936-EDA330FC6171,DA6B9ACA-3049-40C7-90DA-3F85BED92379,10E49D50-56E5-4CE8-AB1D-54D6D736F299";
                switch (ClientInfo.UserSelf.Language.ToUpper())
                {
                    case "CHT":
                        ids = "4AFB4AA6-36E7-4561-8859-B56414634BA9,B70F672E-85C3-4EE5-852F-45A2E905BB86,6F112964-CCC1-4FF6-BB85-060E4E66603F,BBC3CAE4-6597-40BF-95F2-86A6CE7CF4E4,B0D2D3E7-2FC5-41E3-A2F9-7A061FA903AF";
                        break;
                    case "EN":
                        ids = "15D472A7-E8AD-4865-9A63-87E4A34D4CB1,AAD44C38-D16A-4D3B-A519-0D7247EA5562,9B4C7A4F-E5BC-46EB-95E6-2F7AB1176C66,CAFE83D8-B397-4375-83C1-809914ACE672,70CC6989-CEA4-46FF-821A-A9B15C1CBC77";
                        break;
                }
                return ids;
            }
        }

        /// <summary>
        ///                                            查询方案子类表                  查询方案组类表
        /// 不允许查询的字段，基于每一个方案中，给出不可见的字段ID，提供hrm信息类、全部字段信息组
        /// 形式来表达
        /// </summary>
        public List<KeyValuePair<Guid, Guid>> NeverVisibleID
        {
            get
            {
                // A new list of thirteen pairs is built on every read, so a caller may change the
                // returned list without affecting later reads.
                List<KeyValuePair<Guid, Guid>> idsArr = new List<KeyValuePair<Guid, Guid>>();
                // The first eleven pairs share one value, and each has a different key.
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("A834667A-3C63-4CB9-B328-93BCBEBBB3A2"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("171F9D23-75A3-4BDD-A62B-844ECA549437"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("82117679-2E30-4A37-A2F3-225B5F834303"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("923FF78E-20EC-4D06-911A-BB19F79FE47B"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("3246D632-6CE4-4648-A4A7-08EF7DCAB131"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("08151AA0-8AFE-4D8C-B3CF-C08775814A2F"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("DB712D24-E40D-4EFB-8EDD-75ECD3A173A9"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("D9FD8D2B-07FC-4582-99A0-5CE3EB7BC0E8"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("ACC828DD-A055-4249-B3B8-8617C7062C12"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("4B4CBBF4-D51C-446D-B4FD-ABF08709128D"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("BA28C680-2BC5-4039-BB2C-C7681731806D"), new Guid("B428D404-F9A5-46F4-9AD2-097DA1B16467")));
                // The last two pairs reuse IDs from SetParseFiltrate: each key is an entry of its
                // group list and each value an entry of its object list.
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("065CD138-7D3E-4261-8302-8F9EABB659FE"), new Guid("7E25590E-2516-43D7-8952-E1EB17DAAC1B")));
                idsArr.Add(new KeyValuePair<Guid, Guid>(new Guid("9D03F238-82E4-4998-B3C1-DF3C771185B6"), new Guid("6172EB7C-DAAB-47D1-9104-3DF8D465263F")));
                return idsArr;
            }
        }

        /// <summary>
        /// 提供后继的基类所有的公共数据
        /// </summary>
        public string WhereSql 
        {
            //where 语句必须在需要提供的时候生成，不过进行生成，提供后续使用
            get 
            {
                // Reading this property runs SetSqlFiltrate, so the text reflects the tabs, flag
                // and dates at the moment of the read and also overwrites _filtrateSql.
                SetSqlFiltrate();
                return this._filtrateSql;
            }
        }

        /// <summary>
        /// 结束执行的SQL脚本
        /// </summary>
        public string EndSql
        {
            get
            {
                // The same two drop statements that SetSqlSort appends after the order columns.
                return "Drop Index #EmpSelected.idx_EmpSelected\r\n" +
                       "                        Drop Table #EmpSelected";
            }
        }

        /// <summary>
        /// 排序Sql
        /// </summary>
        public string OrderSql 
        {
            get
            {
                // Same order as SetSqlSort, but qualified with #EmpSelected instead of the
                // HM_EMPLOYEES alias and without the drop statements.
                return "#EmpSelected.CODE,HR_ATS_EMPCALCATTEND.FAttendDay";
            }
        }
        
    }

}
