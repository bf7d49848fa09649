/*
 * Builds and runs one SQL batch that returns hr_ats_empeditattend records for one employee on a
 * given set of days, with the columns chosen at run time from field metadata. GetMyEmpEditAttend
 * first gets the text for a temporary #AttendDay table from BuildTempDateTable. It then queries
 * HRMS_Fields and HRMS_Tables for the columns to show, with labels in the current UI culture.
 * ParseSelectedFields turns each metadata row into a select expression, and for reference fields
 * ParseJoinSql appends a left join to the shared _fromClause field. For this reason the select
 * list must be built before _fromClause is read, and any joins appended to it stay on the instance
 * for later calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.K3.HR.Common;
using Kingdee.ERP.HRMS.Web.Utils;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
	/// <summary>
    /// 描述:补签卡记录的业务逻辑处理类
	/// </summary>
	public class EmpEditAttendManage
    {
        #region 私有变量
        /// <summary>
        /// Start of the FROM clause. Each hr_ats_empeditattend row is kept only if its employee and
        /// day pair is in #AttendDay, and it is joined to the employee, to the employee's primary
        /// position (IsPrimary = '1') and to that position's unit where the position is not
        /// deleted. ParseJoinSql appends left joins to this string, so it grows over the life of
        /// the instance.
        /// </summary>
        private string _fromClause = @" hr_ats_empeditattend inner join #AttendDay on hr_ats_empeditattend.FEmpID=#AttendDay.FEmpID AND hr_ats_empeditattend.FAttendDay = #AttendDay.FAttendDay
										Inner Join HM_Employees ON  hr_ats_empeditattend.FEmpID = HM_Employees.EM_ID
														Inner Join ORG_Position_Employee  on ORG_Position_Employee.EmID = HM_Employees.EM_ID
														Inner Join ORG_Position on ORG_Position_Employee.PositionID = ORG_Position.ID AND ORG_Position_Employee.IsPrimary = '1'
														Inner Join ORG_Unit on ORG_Unit.ID = ORG_Position.UnitID AND ORG_Position.IsDelete = '0' 
									   ";//组合FROM子句
        /// <summary>
        /// Nothing in this class changes it. 1=1 gives the WHERE keyword a valid condition, so all
        /// filtering comes from the inner joins in _fromClause.
        /// </summary>
        private string _whereClause = " 1=1 ";//组合WHERE子句       
        /// <summary>
        /// Results come back with the earliest attendance day first.
        /// </summary>
        private string _orderClause = " hr_ats_empeditattend.fattendday asc";//组合ORDER子句
        #endregion

        #region 构造函数
        public EmpEditAttendManage()
        {

        }
        #endregion

        /// <summary>
        /// 获得个人补签卡记录
        /// </summary>
        /// <param name="empId">员工ID</param>
        /// <param name="attendDay">考勤日期</param>
        public DataTable GetMyEmpEditAttend(Guid empId,System.DateTime[] attendDay)
        {
            // The temp-table text goes at the start of the final batch, so #AttendDay exists in
            // the same session when the FROM clause joins it. An empty attendDay array leaves the
            // table empty, and the inner join then returns no rows.
            string sql = BuildTempDateTable(empId,attendDay);

            DataTable _selectedFields;
            string sMultiLanguage="tab.Name";
            string sFieldsLanguage="field.Name";
            string strTableType="field.FRefShowFieldName";
            // Picks which metadata columns supply the labels. Simplified Chinese and any culture
            // not listed here use the base columns. For example, culture en makes the {0}, {1} and
            // {2} slots below read field.Name_EN, tab.Name_EN and field.FRefShowFieldName_EN.
            switch (HRResource.GetCultureInfo().Name)
            {
                case "zh-CHS": //简体
                    sMultiLanguage = "tab.Name";
                    sFieldsLanguage = "field.Name";
                    strTableType = "field.FRefShowFieldName";
                    break;
                case "zh-CHT": //繁体
                    sMultiLanguage = "tab.Name_CHT";
                    sFieldsLanguage = "field.Name_Cht";
                    strTableType = "field.FRefShowFieldName_CHT";
                    break;
                case "en": //英文
                    sMultiLanguage = "tab.Name_EN";
                    sFieldsLanguage = "field.Name_EN";
                    strTableType = "field.FRefShowFieldName_EN";
                    break;
                default:
                    sMultiLanguage = "tab.Name";
                    sFieldsLanguage = "field.Name";
                    strTableType = "field.FRefShowFieldName";
                    break;
            }
            // The metadata query gives four fixed rows (employee code, employee name, attendance
            // day and unit name) sequence 10000 to 10003. It then appends every other
            // hr_ats_empeditattend field not in the excluded list, adding 10004 to its own
            // Sequence_ when that value is positive. For example, a field with Sequence_ 3 sorts
            // as 10007, after the fixed four, while a field with Sequence_ 0 or below keeps its
            // value and sorts before them. A fixed field that is absent from HRMS_Fields simply
            // yields no row.
            string strSql = @"Declare @sequence as int
set @sequence = 10000
--职员代码
SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name ={0},
                        field.sys_field_name_ as SysName,
                        TableName = {1},
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        @sequence Sequence_,--field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = {2},
                        field.FBusinessTypeID                           
				 into #temp_hr_ats_empeditattend
                 From HRMS_Fields field 
                     Inner join HRMS_Tables tab on field.TableId = tab.ID   
                 Where tab.sys_table_name = 'hm_employees' and field.sys_field_name_ = 'code'
                 ORDER BY field.Sequence_,
                             field.Name
set @sequence=@sequence+1
--姓名
insert into #temp_hr_ats_empeditattend
SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name ={0},
                        field.sys_field_name_ as SysName,
                        TableName = {1},
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        @sequence Sequence_,--field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = {2},
                        field.FBusinessTypeID
                 From HRMS_Fields field 
                     Inner join HRMS_Tables tab on field.TableId = tab.ID   
                 Where tab.sys_table_name = 'hm_employees' and field.sys_field_name_ = 'name'
                 ORDER BY field.Sequence_,
                             field.Name
set @sequence=@sequence+1
--考勤日期
insert into #temp_hr_ats_empeditattend
SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name ={0},
                        field.sys_field_name_ as SysName,
                        TableName = {1},
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        @sequence Sequence_,--field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = {2},
                        field.FBusinessTypeID
                 From HRMS_Fields field 
                     Inner join HRMS_Tables tab on field.TableId = tab.ID   
                 Where tab.sys_table_name = 'hr_ats_empeditattend' and field.sys_field_name_ = 'fattendday'
                 ORDER BY field.Sequence_,
                             field.Name
set @sequence=@sequence+1
--组织单元
insert into #temp_hr_ats_empeditattend
SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name ={0},
                        field.sys_field_name_ as SysName,
                        TableName = {1},
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        @sequence Sequence_,--field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = {2},
                        field.FBusinessTypeID
                 From HRMS_Fields field 
                     Inner join HRMS_Tables tab on field.TableId = tab.ID   
                 Where tab.sys_table_name = 'org_unit' and field.sys_field_name_ = 'Name'
                 ORDER BY field.Sequence_,
                             field.Name
set @sequence=@sequence+1
--补签卡记录的字段
insert into #temp_hr_ats_empeditattend
SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name ={0},
                        field.sys_field_name_ as SysName,
                        TableName = {1},
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        case when field.Sequence_>0 then field.Sequence_ + @sequence else field.Sequence_ end as Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = {2},
                        field.FBusinessTypeID
                 From HRMS_Fields field 
                     Inner join HRMS_Tables tab on field.TableId = tab.ID   
                 Where tab.sys_table_name = 'hr_ats_empeditattend' and field.sys_field_name_ not in 
					('FAttendDay','fid','fempid','foperatorip','foperator','foperatetime','foperatorhost')
                 ORDER BY field.Sequence_,
                             field.Name
select *
from #temp_hr_ats_empeditattend
order by Sequence_

drop table #temp_hr_ats_empeditattend";
            // {0} is the field label column, {1} the table label column and {2} the reference
            // display column, as chosen by the switch above.
            strSql = string.Format(strSql, sFieldsLanguage, sMultiLanguage, strTableType);
            // Runs the metadata batch at read-uncommitted isolation. The temp table is created and
            // dropped inside the batch, and the rows come back in Sequence_ order, which becomes
            // the column order of the final result.
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out _selectedFields);//查询员工字段
            // This must run before _fromClause is appended below, because it adds the left joins
            // that the select expressions refer to.
            string select = ParseSelectedFields(_selectedFields);

            // The final batch is the temp-table creation and inserts, then the SELECT list, the
            // FROM clause with its joins, the WHERE placeholder and ORDER BY attendance day.
            StringBuilder strbSql = new StringBuilder();
            strbSql.Append(sql);
            strbSql.Append("SELECT\r\n");
            strbSql.Append(select);//组合SELECT子句
            strbSql.Append("\r\nFROM\r\n");
            strbSql.Append(_fromClause);//组合FROM子句
            strbSql.Append("\r\nWHERE\r\n");
            strbSql.Append(_whereClause);
            strbSql.Append(" ORDER BY ");
            strbSql.Append(_orderClause);//组合ORDER子句
            string fmlSql = strbSql.ToString();

            EmpEditAttendDB dataDao = new EmpEditAttendDB();
            // The whole batch, including the temp-table statements, is passed to the data-access
            // layer as one string.
            return dataDao.GetEmpEditAttendByFilterSql(fmlSql);
        }

        /// <summary>
        /// 解析选择的字段
        /// </summary>
        private string ParseSelectedFields(DataTable selectedFields)
        {
            // With no metadata rows, the select list is an empty string.
            if (selectedFields.Rows.Count == 0)
            {
                return "";
            }

            StringBuilder selectSql = new StringBuilder();
            foreach (DataRow row in selectedFields.Rows)
            {
                // By default a column is addressed by its own table and field, for example
                // hm_employees.code.
                string sysTableName = row["sys_table_name"].ToString().Trim();
                string sysFieldName = row["SysName"].ToString().Trim();
                string fullColumnName = sysTableName + "." + sysFieldName;
                // Name holds the label in the current culture and becomes the column alias.
                string colunmName = row["Name"].ToString();

                // A non-empty FRefFieldName marks a reference field. Its stored value is a key
                // into FRefTableName, so the value shown comes from a joined row.
                if (row["FRefFieldName"].ToString().Length > 0)//解析引用表
                {
                    string refTableName = row["FRefTableName"].ToString();
                    // The join alias is the table name followed by FRefTableNameAs, so two
                    // references to one table can get different aliases. For example, a table T
                    // with suffixes 1 and 2 becomes T1 and T2.
                    string refTableNameAs = row["FRefTableName"].ToString() + row["FRefTableNameAs"].ToString();
                    string refFieldName = row["FRefFieldName"].ToString();
                    string refShowFieldName = row["FRefShowFieldName"].ToString();
                    string businessTypeId = "";
                    // DBNull and an empty string both mean the join gets no business-type filter.
                    if (System.DBNull.Value != row["FBusinessTypeID"]
                        && row["FBusinessTypeID"].ToString().Length > 0)
                    {
                        businessTypeId = row["FBusinessTypeID"].ToString();
                    }
                    else
                    {
                        businessTypeId = "";
                    }
                    ParseJoinSql(sysTableName, sysFieldName, refTableName, refTableNameAs, refFieldName, refShowFieldName, businessTypeId);
                    // The column now reads the display field from the joined alias instead of the
                    // key itself.
                    fullColumnName = refTableNameAs + "." + refShowFieldName;
                }

                // When a format code is present, the code and the column expression are passed to
                // EmpCalcAttendManage.GetFieldDataFormat, and its return value replaces the
                // expression.
                if (row["FDataTypeFormat"]!=System.DBNull.Value)
                {
                    fullColumnName = EmpCalcAttendManage.GetFieldDataFormat(System.Convert.ToInt32(row["FDataTypeFormat"]), fullColumnName);
                }

                // Each column is written as expression AS 'label' followed by a comma; the last
                // comma is removed after the loop.
                selectSql.Append(fullColumnName + " AS " + "'" + colunmName + "',");//解析字段
            }
            if (selectSql.Length > 0)
            {
                //去掉最后一个字段的标识符
                selectSql.Remove(selectSql.Length - 1, 1);
            }

            return selectSql.ToString();
        }

        /// <summary>
        /// 解析引用表
        /// </summary>
        private void ParseJoinSql(string sysTableName, string sysFieldName, string refTableName, string refTableNameAs, string refFieldName, string refShowFieldName, string businessTypeId)
        {
            // The alias is searched for anywhere in the current FROM text, and if it is found no
            // join is added. This stops a second field with the same alias, or a later call on
            // this instance, from adding the same join again. Any text that contains the alias,
            // such as a longer name, also counts as a match.
            if (_fromClause.IndexOf(refTableNameAs) < 0)
            {
                StringBuilder joinSql = new StringBuilder();
                joinSql.Append("\r\n");
                joinSql.Append(" Left join ");
                joinSql.Append(refTableName);
                joinSql.Append(" AS ");
                joinSql.Append(refTableNameAs);
                joinSql.Append(" ON ");

                joinSql.Append(sysTableName);
                joinSql.Append(".");
                joinSql.Append(sysFieldName);
                joinSql.Append("=");

                joinSql.Append(refTableNameAs);
                joinSql.Append(".");
                joinSql.Append(refFieldName);
                // A business type limits the join to referenced rows whose FCategoryTypeID equals
                // it, so a reference table holding several categories matches only that one.
                if (businessTypeId.Length > 0)
                {
                    joinSql.Append(" AND ");
                    joinSql.Append(refTableNameAs);
                    joinSql.Append(".FCategoryTypeID=");
                    joinSql.Append("'");
                    joinSql.Append(businessTypeId);
                    joinSql.Append("'");
                }
                // The join is added to the instance field, so it stays in the FROM clause for
                // every later query this object builds.
                this._fromClause += joinSql.ToString();
            }
        }


        /// <summary>
        /// 建立考勤日期临时表
        /// </summary>
        private string BuildTempDateTable(Guid empId, System.DateTime[] attendDay)
        {
            // Only statement text is returned here; nothing runs. #AttendDay gets one employee and
            // day row per array element.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(@"
							Create Table #AttendDay
							(
								FEmpID uniqueidentifier,
								FAttendDay DateTime
							)
							");
            // Each date becomes its own sp_executesql insert. Duplicate dates give duplicate rows,
            // and the inner join then repeats the matching records once per copy.
            foreach (System.DateTime day in attendDay)
            {

                // Dates are written as yyyy-MM-dd, so any time of day in the input is dropped. The
                // inserted value is midnight of that day, and the join compares it for equality
                // with FAttendDay.
                sbSql.AppendFormat(@"
						exec sp_executesql N'Insert Into #AttendDay Values (@empid,@date)', 
						N'@empid uniqueidentifier,@date DateTime',
						@empid={0},@date={1}", "'" + empId.ToString() + "'", "'" + day.ToString("yyyy-MM-dd") + "'");
            }
            // The clustered index is on (FEmpID, FAttendDay), the same columns the FROM clause
            // joins on.
            sbSql.Append(@"
					create clustered index idx_f on #AttendDay(FEmpID,FAttendDay)
				");
            return sbSql.ToString();
        }
	}
}
