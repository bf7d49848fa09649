/*
 * Decides which fields of the attendance record table are shown, and returns their field metadata.
 * A single static AttendanceItemDisplayRecordDB is shared by every instance and by the static
 * IsAllowedDisplay, and whichever runs first creates it. The set of hidden items is read and
 * written through that DB object. The two list methods query HRMS_Fields joined to HRMS_Tables for
 * table HM_EM_Attendance_Records directly, pick the name column from the current UI culture and
 * sort by Sequence_ then sys_field_name_. GetItemDisplayList returns every field that is not
 * hidden, while GetAttendanceRecodeItem returns only the fields it is given by name, hidden or
 * not.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
	/// <summary>
	/// AttendanceItemDisplayRecord 的摘要说明。
	/// </summary>
	public class AttendanceItemDisplayRecord
	{
		#region - private attribute
		//AttendanceItemDisplayRecordDB object
		private static AttendanceItemDisplayRecordDB attendanceItemDisplayRecordDB;
		#endregion
		#region - Constructor
		/// <summary>
		/// 默认的构造函数，实现初始化
		/// </summary>
		public AttendanceItemDisplayRecord()
		{
			// This is a shared static field, so the first instance creates it and later instances
			// reuse it. Because of that, the instance methods below can use it without a null
			// check.
			if(attendanceItemDisplayRecordDB == null)
				attendanceItemDisplayRecordDB = new AttendanceItemDisplayRecordDB();
		}
		#endregion
		#region - public method
		/// <summary>
		/// 判断考勤指标是否允许显示
		/// </summary>
		/// <param name="field">考勤指标字段</param>
		/// <returns>true:表示允许，false:表示不允许</returns>
		public static bool IsAllowedDisplay(TableField field)
		{
			if(field != null)
			{
				// A static call can come before any instance exists, so the shared DB object is
				// created here as well.
				if(attendanceItemDisplayRecordDB == null)
					attendanceItemDisplayRecordDB = new AttendanceItemDisplayRecordDB();
				return attendanceItemDisplayRecordDB.IsAllowedDisplay(field.ID);
			} 
			else
			{
				// A null field raises ArgumentException instead of returning false.
				throw new ArgumentException("field is null");
			}
		}
		/// <summary>
		/// 获得考勤指标中不允许显示的指标
		/// </summary>
		/// <returns></returns>
		public Guid[] GetItemNotToDisplay()
		{
			return attendanceItemDisplayRecordDB.GetItemNotToDisplay();
		}
		/// <summary>
		/// 设置显示的指标
		/// </summary>
		/// <param name="guids"></param>
		public void SetItemToDisplay( ArrayList guids)
		{
			// A null list is ignored and nothing is written. SetItemNotToDisplay follows the same
			// rule.
			if(guids != null)
				attendanceItemDisplayRecordDB.SetItemToDisplay(guids);
		}
		/// <summary>
		/// 设置不允许显示的指标
		/// </summary>
		public void SetItemNotToDisplay( ArrayList guids)
		{
			if(guids != null)
				attendanceItemDisplayRecordDB.SetItemNotToDisplay(guids);
		}
		/// <summary>
		/// 获得允许显示的指标列表
		/// 增加中英文属性的返回
		/// </summary>
		/// <returns></returns>
		public DataTable GetItemDisplayList()
		{
			DataTable result;
			string strSQL;
			Guid[] guids  = GetItemNotToDisplay();
			string guidStr = "";
			long i;

			//获得不允许显示字段的id字串
			for(i = 0; i < guids.Length; i ++)
			{
				// Builds a quoted, comma-separated ID list for the NOT IN clause. For two hidden
				// IDs a and b the result is 'a','b'.
				if(guidStr == "")
				{
					guidStr = "'" + guids[i].ToString() + "'";
				}
				else
				{
					guidStr = guidStr + ",'" + guids[i].ToString() + "'";
				}
			}
			// When nothing is hidden, a single quoted Guid.Empty keeps the NOT IN list from being
			// empty, because an empty list would not be valid SQL.
			if(guidStr == "")
			{
				guidStr = "'" + Guid.Empty.ToString() + "'";
			}

			//获得所有允许显示的指标列表
			switch(HRResource.GetCultureInfo().Name.ToLower())			//查询语言
			{
				// The lowercased culture name picks the name column. For zh-cht and en, Name_cht
				// and Name_en are returned under the alias name, while zh-chs and any other
				// culture read Name.
				case "zh-chs":
					strSQL = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND
							  (HRMS_Fields.ID Not In (" + guidStr + "))";
					break;
				case "zh-cht":
					strSQL = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name_cht as name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND
							  (HRMS_Fields.ID Not In (" + guidStr + "))";
					break;
				case "en":
					strSQL = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name_en as name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND
							  (HRMS_Fields.ID Not In (" + guidStr + "))";
					break;
				default:
					strSQL = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND
							  (HRMS_Fields.ID Not In (" + guidStr + "))";
					break;
			}

            //排序
            strSQL += " order by HRMS_Fields.Sequence_,HRMS_Fields.sys_field_name_";

			//执行命令，得到结果
            Data.DbInfo dbInfo = new Data.DbInfo();
			// Any failure is replaced by a plain Exception with a fixed message. The original
			// exception is not attached, so callers only learn that the query failed.
			try
			{
                dbInfo.RunSelectCommand(strSQL, out result);
			}
			catch(Exception)
			{
				throw new Exception("GetItemDisplayList failed!");
			}

			return result;
		}

        /// <summary>
        /// 区分“请假、加班、考勤”指标显示控制
        /// 获得特定的考勤表（考勤主界面）指标
        /// 入参：字段名称，若多个字段则以","分割，eg.field1,field2,field3
        /// </summary>
        /// <returns>返回被选字段信息</returns>
        public DataTable GetAttendanceRecodeItem(string strFields)
        {
            DataTable result;
            string whereStr = "";
            string strSql;
            //字段名拆分
            string[] fields = new string[0];
            // A null or empty argument leaves fields empty. Names are split on commas but not
            // trimmed, so "a, b" looks for " b".
            if (strFields != null && strFields != "")
                fields = strFields.Split(',');

            //生成where后的子句
            for (int i = 0; i < fields.Length; i++)
            {
                // Each name becomes an equality test with its single quotes doubled. For "a,b"
                // this yields sys_field_name_= 'a'OR sys_field_name_= 'b'.
                if (i == 0)
                {
                    whereStr += "sys_field_name_= '" + fields[i].Replace("'", "''") + "'";
                }
                else
                {
                    whereStr += "OR sys_field_name_= '" + fields[i].Replace("'", "''") + "'";
                }
            }
            if (whereStr == "")
            {
                // With no names, 1=0 makes the query match no rows.
                whereStr = "1=0";
            }

            //生成SQL语句
            switch (HRResource.GetCultureInfo().Name.ToLower())			//查询语言
            {
                // This uses the same culture rule and ordering as GetItemDisplayList but has no
                // hidden-item filter, so a named field is returned even if it is set not to
                // display.
                case "zh-chs":
                    strSql = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND (" + whereStr + ")";
                    break;
                case "zh-cht":
                    strSql = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name_cht as name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND (" + whereStr + ")";
                    break;
                case "en":
                    strSql = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name_en as name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND (" + whereStr + ")";
                    break;
                default:
                    strSql = @"SELECT HRMS_Fields.sys_field_name_, 
							HRMS_Fields.ID, 
							HRMS_Fields.Name,
							HRMS_Fields.DataType,
                            AllowNull
						FROM HRMS_Fields INNER JOIN
							HRMS_Tables ON HRMS_Fields.TableID = HRMS_Tables.ID
						WHERE (HRMS_Tables.sys_table_name = 'HM_EM_Attendance_Records') AND (" + whereStr + ")";
                    break;
            }

            //排序
            strSql += " order by HRMS_Fields.Sequence_,HRMS_Fields.sys_field_name_";

            //执行命令，得到结果
            Data.DbInfo dbInfo = new Data.DbInfo();
            // Failures are reported with the GetItemDisplayList message, so the message alone does
            // not show which of the two methods failed.
            try
            {
                dbInfo.RunSelectCommand(strSql, out result);
            }
            catch (Exception)
            {
                throw new Exception("GetItemDisplayList failed!");
            }

            return result;

        }
		#endregion
	}
}
