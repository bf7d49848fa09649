/*
 * Builds, stores and checks employee codes in HM_Employees.Code. A built-in code is the two-digit
 * birth year, a sex letter, the two-digit entry year and a five-digit serial taken from a counter
 * row in HM_AutoCodingBase. GenerateAllCoding first clears every code and resets that counter,
 * then walks employees in entry-date order, so serials follow hiring order. Rule-based coding is
 * left to the stored procedure SP_HR_GenerateCodingByUserRule. Static members read and write
 * on/off switches in HRMS_IsUseSysGen and count how many employees already hold a code.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 员工编码生成器
	/// </summary>
	public class EmployeeCoding
	{
		public EmployeeCoding()
		{
		}

		/// <summary>
		/// 重建所有员工的编码。 
		/// </summary>
		public void GenerateAllCoding()
		{
			//两步完成工作， 
			//先清空所有的员工编码，

			ClearAllCoding();

			//再重建员工编码。读取所有员工信息，并根据其出生日期和入职日期，重建编码，再更新编码字段

			DataTable dt;
			// The inner join skips employees with no HM_EM_WorkInfo row. Sorting by EnterDate
			// makes the earliest hire get serial 00001 after the reset.
			string cmdText = @"SELECT HM_Employees.Name, HM_Employees.Sex, 
						HM_Employees.Birthday, HM_EM_WorkInfo.EnterDate, 
						HM_Employees.EM_ID
					FROM HM_Employees INNER JOIN
						HM_EM_WorkInfo ON HM_Employees.EM_ID = HM_EM_WorkInfo.EM_ID 
                    ORDER BY EnterDate ";
			HRMS.Data.DbUtils.RunSelectCommand(cmdText, out dt);

			// Each row reads and writes the shared counter once, so rows must be handled one after
			// another.
			foreach(DataRow dr in dt.Rows)
			{
                GenerateCoding(dr);
			}
		}

        /// <summary>
        /// 按业务规则，重建所有员工的编码。 
        /// </summary>
        public void GenerateAllCodingByUserRule(int OptType)
        {

            // With @IsChangeAll = 1 and an empty @EmpID, the procedure is asked to recode every
            // employee. Any result it returns is not read here.
            string sql = "SP_HR_GenerateCodingByUserRule";
            IDbDataParameter[] param = new IDbDataParameter[3]; 

            param[0] = DbUtils.MakeInt32InParam("@OptType", OptType);
            param[1] = DbUtils.MakeInt32InParam("@IsChangeAll", 1);//是否更新所有的
            param[2] = DbUtils.MakeGuidInParam("@EmpID", Guid.Empty);

            DbUtils.RunStoredProcedure(sql, param);

        }

		/// <summary>
		/// 清空所有的员工编码。 
		/// </summary>
		public void ClearAllCoding()
		{
			//清空Code列
			string cmdText = "UPDATE HM_Employees SET Code=null";
			// Codes are nulled before the counter is reset, so an employee skipped later keeps no
			// stale code.
			DbUtils.RunCommand(cmdText);


			//再清空编码基准
			cmdText = "UPDATE HM_AutoCodingBase SET MaxValue='0' Where ID = '015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2'";
			// Resetting the counter to '0' makes the next AutoGenerateCoding call hand out 00001.
			DbUtils.RunCommand(cmdText);

		}


		/// <summary>
		/// 生成编码
		/// </summary>
		/// <param name="dr">使用当前的指针所指向的员工数据；原理为：员工出生年份（后两位）＋性别码＋入职年份（后两位）＋5位流水号</param>
		private void GenerateCoding(DataRow dr)
		{
			//如果生日或入职日期未填，则不进行编码运算
			if(dr["birthday"] == System.DBNull.Value || dr["EnterDate"] == System.DBNull.Value||dr["sex"] == System.DBNull.Value)
			{
				// Returning here, before AutoGenerateCoding, uses no serial, so the next
				// employee's numbering has no gap.
				return ;
			}
			// Substring(2,2) assumes the text starts with a four-digit year. For example,
			// "1985-03-12 0:00:00" gives "85".
			string birthday = dr["Birthday"].ToString();
			string enterDate = dr["EnterDate"].ToString();
			string strSex =  dr["sex"].ToString();
			string code;
			// "1" maps to M and "2" maps to F. Any other non-null value maps to N.
			if(strSex == "1")
				code = birthday.Substring(2,2) + "M"+ enterDate.Substring(2,2) + AutoGenerateCoding();
			else if(strSex == "2")
                code = birthday.Substring(2,2) + "F"+ enterDate.Substring(2,2) + AutoGenerateCoding();
			else
                code = birthday.Substring(2,2) +  "N"+ enterDate.Substring(2,2) + AutoGenerateCoding();

			// Quotes in the code and id are doubled by EscapeSqlText before being placed in the
			// literal.
			string cmdText = "UPDATE HM_Employees SET Code='" + EscapeSqlText(code) + "' WHERE EM_ID='" + EscapeSqlText(dr["EM_ID"].ToString())+"'";
			DbUtils.RunCommand(cmdText);
			
		}

        /// <summary>
        /// 按业务规则生成员工编码
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        public bool GenerateCoding(Employee emp)
        {
            //如果生日或入职日期未填，则不进行编码运算
            if (emp.Birthday == "" || emp.WorkInfo.EnterDate == DateTime.MinValue || emp.Sex == 0)
            {
                // An empty birthday, an EnterDate of DateTime.MinValue or a Sex of 0 all mean the
                // code is not built. No serial is used and the caller gets false.
                return false;
            }
            EmployeeWorkInfo ewi = emp.WorkInfo;
            string birthday = emp.Birthday;
            // ToShortDateString follows the current culture. The year digits come from
            // Substring(2,2) only when the culture puts the four-digit year first.
            string enterDate = ewi.EnterDate.ToShortDateString();
            string strSex = emp.Sex.ToString();
            string code;
            if (strSex == "1")
                code = birthday.Substring(2, 2) + "M" + enterDate.Substring(2, 2) + AutoGenerateCoding();
            else if (strSex == "2")
                code = birthday.Substring(2, 2) + "F" + enterDate.Substring(2, 2) + AutoGenerateCoding();
            else
                code = birthday.Substring(2, 2) + "N" + enterDate.Substring(2, 2) + AutoGenerateCoding();

            string cmdText = "UPDATE HM_Employees SET Code='" + EscapeSqlText(code) + "' WHERE EM_ID='" + EscapeSqlText(emp.ID.ToString()) + "'";
            DbUtils.RunCommand(cmdText);
            // True means the update was sent. The code does not check whether a row matched.
            return true;

        }

        /// <summary>
        /// 按业务规则生成员工编码
        /// </summary>
        /// <param name="OptType">操作类型</param>
        /// <param name="empid">员工编号</param>
        /// <returns></returns>
        public bool GenerateCodingByUserRule(int OptType,Guid empid)
        {

            DataTable dt;
            string i_Result="";

            string sql = "SP_HR_GenerateCodingByUserRule";
            IDbDataParameter[] param = new IDbDataParameter[3]; 

            param[0] = DbUtils.MakeInt32InParam("@OptType", OptType);
            // @IsChangeAll = 0 limits the procedure to the single employee in @EmpID.
            param[1] = DbUtils.MakeInt32InParam("@IsChangeAll", 0);
            param[2] = DbUtils.MakeGuidInParam("@EmpID", empid);


            DbUtils.RunStoredProcedure(sql, out dt, param);

            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the first column of the first returned row is read.
                i_Result = DbUtils.GetStringValue(dt.Rows[0][0]);
            }

            // Only the text "1" counts as success. No rows, or any other value, gives false.
            if (i_Result == "1")
            {
                return true;
            
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// 生成员工自动编码
		/// </summary>
		/// <returns></returns>
		private string AutoGenerateCoding()
		{
			// The counter is read, incremented and written back as three separate steps. The
			// serial is used up even if the caller's later update fails.
			int baseNumber = GetBaseNumber();
			baseNumber++;
			SetBaseNumber(baseNumber);
			// Adding 100000 and dropping the first digit pads the number to five digits. For
			// example, 7 becomes 100007, which becomes "00007".
			int newcode = baseNumber + 100000;
			int len = newcode.ToString().Length;
			return newcode.ToString().Substring(1, len - 1);
		}

		/// <summary>
		/// 获取当前编码基数
		/// </summary>
		/// <returns></returns>
		private int GetBaseNumber()
		{
			int maxValue = 0;
			DataTable dt;
			
			
			string cmdText = @"SELECT MaxValue
				       FROM HM_AutoCodingBase
				          WHERE ID='015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2'";
			
			DbUtils.RunSelectCommand(cmdText, out dt);

			// With no counter row, the count starts from 0.
			if(dt.Rows.Count > 0)
			{
				// MaxValue is stored as text, so it is converted through ToString before parsing.
				maxValue = Data.DbUtils.GetInt32Value(dt.Rows[0]["MaxValue"].ToString());
			}

			return maxValue;
		}

		/// <summary>
		/// 设置下一次编码基数
		/// </summary>
		/// <param name="maxValue"></param>
		/// <returns></returns>
		private void SetBaseNumber(int maxValue)
		{
			// The value is written quoted, in the same text form that ClearAllCoding uses for '0'.
			string cmdText = "UPDATE HM_AutoCodingBase SET MaxValue='" + maxValue.ToString() + "' Where ID = '015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2'";
			DbUtils.RunCommand(cmdText);
		}

		/// <summary>
		/// 获取编码设置参数
		/// </summary>
		/// <returns></returns>
		public static int GetCodingSetting()
		{
			DataTable dt;

			string cmdText = "SELECT IsUseSysGen FROM HRMS_IsUseSysGen WHERE id='368DF83E-97EF-4538-B9CD-F9E82445BA54'";
			DbUtils.RunSelectCommand(cmdText, out dt);
			// Rows[0] is read without a count check, so a missing setting row throws.
			return Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(dt.Rows[0]["IsUseSysGen"]);
		}

		/// <summary>
		/// 设置编码参数
		/// </summary>
		/// <param name="isUse">是否启用编码： 1：是；0：否</param>
		public static void SetCodingSetting(int isUse)
		{
			string cmdText = "UPDATE HRMS_IsUseSysGen SET IsUseSysGen=" + isUse.ToString() + @" Where ID = '368DF83E-97EF-4538-B9CD-F9E82445BA54'";
			DbUtils.RunCommand(cmdText);
		}

        /// <summary>
        /// 获取入司规则设置参数
        /// </summary>
        /// <returns></returns>
        public static bool GetReInPosSystemRule()
        {
            DataTable dt;

            string cmdText = "SELECT IsUseSysGen FROM HRMS_IsUseSysGen WHERE id='C6026659-0491-44BC-BFDD-B50CB9846FD0'";
            DbUtils.RunSelectCommand(cmdText, out dt);

            // Only a stored 1 turns the rule on. Every other value returns false.
            if (Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(dt.Rows[0]["IsUseSysGen"]) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 设置入司规则参数
        /// </summary>
        /// <param name="iInPosSystemRule">是否启用： 1：是；0：否</param>
        public static void SetReInPosSystemRule(int iInPosSystemRule)
        {
            string cmdText = "UPDATE HRMS_IsUseSysGen SET IsUseSysGen=" + iInPosSystemRule + @" Where ID = 'C6026659-0491-44BC-BFDD-B50CB9846FD0'";
            DbUtils.RunCommand(cmdText);
        }

		/// <summary>
		/// 检查编码是否唯一
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static bool CheckCodeAlone(string code)
		{
			DataTable dt;
			string cmdText= @"SELECT code FROM HM_Employees WHERE code='" + EscapeSqlText(code) + "'";
			DbUtils.RunSelectCommand(cmdText, out dt);
			// True means no employee holds this exact code.
			if(dt.Rows.Count > 0)
			{
				return false;
			}
			else
			{
				return true;
			}	
		}
		/// <summary>
		/// 检查编码是否重复
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static bool CheckCodeAlone(Guid emid,string code)
		{
			DataTable dt;
			string cmdText= @"SELECT em_id,code FROM HM_Employees WHERE code='" + EscapeSqlText(code) + "'";
			DbUtils.RunSelectCommand(cmdText, out dt);
			if(dt.Rows.Count > 0)
			{
				// A single match is allowed only when it belongs to emid. The ids are compared as
				// upper-cased, trimmed text, so letter case in the GUID text does not matter.
				if (dt.Rows.Count ==1)
				{
                    if(dt.Rows[0]["EM_ID"].ToString().ToUpper().Trim() != emid.ToString().ToUpper().Trim())
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
				}
				else
				{
					// Two or more holders return false, even if one of them is emid.
					return false;
				}
			}
			else
			{
				return true;
			}	
		}
		/// <summary>
		/// 返回已存在编码
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static int GetCodeCount(string code)
		{
			DataTable dt;
			string cmdText= @"SELECT code FROM HM_Employees WHERE code='" + EscapeSqlText(code) + "'";
			DbUtils.RunSelectCommand(cmdText, out dt);
			// Returns 0 when the code is unused. A value above 1 means the code is shared.
			return dt.Rows.Count;
		}
		/// <summary>
		/// 取新建员工时，界面的字段设置（HRMS_NewEmpSetting）
		/// 取出：员工代码是否指定必填
		/// </summary>
		/// <returns></returns>
		public static bool GetNewEmpSettingInfo()
		{
			DataTable dt;
			string cmdText= 
				@"select 1 from HRMS_NewEmpSetting where SysTableName='HM_Employees' and SysFieldName='Code' and MustFill=1";
			DbUtils.RunSelectCommand(cmdText, out dt);
			// True when the new-employee screen settings mark HM_Employees.Code as must-fill.
			if(dt.Rows.Count > 0)
			{
				return true;
			}
			else
			{
				return false;
			}	
		}

		/// <summary>
		/// 转义SQL文本中的单引号
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private static string EscapeSqlText(string text)
		{
			// Null passes through unchanged. Each single quote is doubled, so a'b becomes a''b.
			return text == null ? null : text.Replace("'", "''");
		}
	}
}
