using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.UserSystemDB
{
	/// <summary>
	/// 职员的字段权限（HRMS_EmployeeRight_Field：ID、EM_ID、FieldID、rightType：0 不可见、1 只读、2 可修改）。
	/// 字段没有为职员设权限时不受限制。按岗位设置的对象是在该岗位任职的职员。
	/// </summary>
	public class FieldRightDB : RowDB
	{
		public FieldRightDB()
		{
		}

		private const string PositionHolders = "SELECT EmID FROM ORG_Position_Employee WHERE PositionID = ?";

		public void UpdateEmployeeRightForField(Guid id, int rightType)
		{
			DbUtils.RunCommand("UPDATE HRMS_EmployeeRight_Field SET rightType = ? WHERE ID = ?", P("rightType", rightType), P("ID", id));
		}

		public void InsertEmployeeRightForField(string empid, string fieldid, int rightType)
		{
			DbUtils.RunCommand("INSERT INTO HRMS_EmployeeRight_Field (ID, EM_ID, FieldID, rightType) VALUES (?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("EM_ID", new Guid(empid)), P("FieldID", new Guid(fieldid)), P("rightType", rightType));
		}

		/// <summary>
		/// 岗位上的职员对所有字段得到可修改的权限（已有权限的字段不变）。
		/// </summary>
		public void SetEmployeeRightForField(Guid positionID)
		{
			DbUtils.RunCommand(@"INSERT INTO HRMS_EmployeeRight_Field (ID, EM_ID, FieldID, rightType)
					SELECT newid(), H.EmID, F.ID, 2 FROM (" + PositionHolders + @") H CROSS JOIN HRMS_Fields F
					WHERE NOT EXISTS (SELECT 1 FROM HRMS_EmployeeRight_Field R WHERE R.EM_ID = H.EmID AND R.FieldID = F.ID)",
				P("PositionID", positionID));
		}

		/// <summary>删除岗位上的职员的字段权限</summary>
		public void DeleteEmployeeRightForField(Guid positionID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_EmployeeRight_Field WHERE EM_ID IN (" + PositionHolders + ")", P("PositionID", positionID));
		}

		public void DeleteFieldRightOfEmployee(Guid employeeID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_EmployeeRight_Field WHERE EM_ID = ?", P("EM_ID", employeeID));
		}

		private static int RightType(Guid fieldid, Guid employeeID)
		{
			object value = DbUtils.RunScalarCommand("SELECT rightType FROM HRMS_EmployeeRight_Field WHERE FieldID = ? AND EM_ID = ?",
				P("FieldID", fieldid), P("EM_ID", employeeID));
			return value == null || value is DBNull ? 2 : Convert.ToInt32(value);
		}

		/// <summary>可见（只读或可修改）</summary>
		public bool HasRight(Guid fieldid, Guid employeeID)
		{
			return RightType(fieldid, employeeID) > 0;
		}

		/// <summary>可修改</summary>
		public bool HasUpdateRight(Guid fieldid, Guid employeeID)
		{
			return RightType(fieldid, employeeID) == 2;
		}
	}

	/// <summary>
	/// 职员的表权限（HRMS_EmployeeRight_Table：ID、EM_ID、TableID、rightType，含义同字段权限）。
	/// </summary>
	public class TableRightDB : RowDB
	{
		public TableRightDB()
		{
		}

		/// <summary>删除岗位上的职员的表权限</summary>
		public void DeleteEmployeeRightForTable(Guid positionID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_EmployeeRight_Table WHERE EM_ID IN (SELECT EmID FROM ORG_Position_Employee WHERE PositionID = ?)",
				P("PositionID", positionID));
		}
	}
}
