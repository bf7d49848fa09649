/*
 * Reads flags and existence from the org_position_employee table for one position and one
 * employee. GetPositionSetting and GetUnitCount both call the private GetValue, differing only in
 * the column they name. GetValue formats that column into the SELECT, adds optional filters on
 * primary status and temporary transfer type, and turns the scalar result into a bool.
 * IsExistPosition separately checks whether any row links the employee to the position.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// PositionEmployee 的摘要说明。
	/// </summary>
	public class PositionEmployee
	{
		public PositionEmployee()
		{
		}

		/// <summary>
		/// Filters: a null isPrimary adds no filter, "0" adds isPrimary = 0, and any other non-null
		/// text, such as "1" or "Y", adds isPrimary = 1. A null tempTransferType matches only rows
		/// where that column is null. Otherwise the value is converted with Convert.ToInt32 and
		/// bound as a third parameter, so non-numeric text like "A" throws FormatException.
		/// </summary>
		private bool GetValue(System.Guid pid,System.Guid emid,string isPrimary,string tempTransferType,string field)
		{
			// The column name goes into the text through string.Format, while the ids go in as
			// parameters. The placeholders are positional, so arguments must follow the order
			// positionid, emid, tempTransferType.
			const string sql = "select {0} from org_position_employee where positionid=? and emid=?";
			string strsql = string.Format(sql,field);
			if(isPrimary!=null)
			{
				if(isPrimary=="0") // 副
					strsql+=" and isPrimary = 0";
				else
					strsql+=" and isPrimary = 1";
			}

			if(tempTransferType==null)
				strsql += " and tempTransferType is null";
			else
				strsql += " and tempTransferType = ?";
			
			object storedValue = null;
			// The third parameter is bound only when the "= ?" clause was added, so the argument
			// count matches the placeholders.
			if(tempTransferType==null)
				storedValue = DbUtils.RunScalarCommand(strsql,Isolation.ReadCommitted,DbUtils.MakeGuidInParam("",pid),DbUtils.MakeGuidInParam("",emid));
			else
				storedValue = DbUtils.RunScalarCommand(strsql,Isolation.ReadCommitted,DbUtils.MakeGuidInParam("",pid),DbUtils.MakeGuidInParam("",emid),DbUtils.MakeInt32InParam("",Convert.ToInt32(tempTransferType)));
            // A null scalar throws. Any value whose text is "0" gives false, and anything else,
            // such as 1 or -1, gives true.
            if (storedValue == null) throw new ArgumentNullException();
			if(storedValue.ToString() == "0")
				return false;
			else
				return true;
		}
		/// <summary>
		/// 获取是否计编制取值
		/// </summary>
		/// <param name="pid">职位id</param>
		/// <param name="emid">人员id</param>
		/// <param name="isPrimary">主副职 null:不限制</param>
		/// <param name="tempTransferType">临时调动类型</param>
		public bool GetPositionSetting(System.Guid pid,System.Guid emid,string isPrimary,string tempTransferType)
		{
			return GetValue(pid,emid,isPrimary,tempTransferType, "IsInludedInPositionSetting");
		}
		/// <summary>
		/// 获取是否计预算人数取值
		/// </summary>
		/// <param name="pid">职位id</param>
		/// <param name="emid">人员id</param>
		/// <param name="isPrimary">主副职 null:不限制</param>
		/// <param name="tempTransferType">临时调动类型</param>
		public bool GetUnitCount(System.Guid pid, System.Guid emid,string isPrimary,string tempTransferType)
		{
			return GetValue(pid,emid,isPrimary,tempTransferType, "IsInludedInUnitCount");
		}

        /// <summary>
        /// 信息校验：判断该人是否存在该职位
        /// </summary>
        public static bool IsExistPosition(Guid empId, Guid positionId)
        {
            DataTable dt;
            string sqlStr = "SELECT 1 FROM Org_Position_Employee WHERE EmID=? AND PositionId=?";
            // The parameter names differ from the column names, so the values are matched by
            // position in the "?" list. Order: employee, then position.
            DbUtils.RunSelectCommand(sqlStr, out dt, DbUtils.MakeGuidInParam("EmpID", empId), DbUtils.MakeGuidInParam("PositionId", positionId));
            return dt.Rows.Count > 0;
        }
    }
}
