/*
 * Reads and maintains the link between employees in the employee pool and their positions, and
 * returns each joined record as a PositionPlan holding employee, position and unit ids and names.
 * The list queries inner-join HM_EmployeePool to HM_Employees, then left-join ORG_Position and
 * ORG_Unit, so a pool employee whose position or unit is missing still appears with null position
 * or unit columns. Filtered listing builds SQL text and doubles quotes through EscapeSqlLiteral,
 * while single-record reads and writes pass Guid parameters. HM_EmployeePool and
 * ORG_Position_Employee are written by separate methods, so a caller that moves an employee must
 * call the insert and delete for each table.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    [Serializable]
    public class PositionPlan
    {
        //定义变量、属性
        private Guid _employeeID;
        private string _employeeName;
        private Guid _positionID;
        private string _positionName;
        private Guid _unitID;
        private string _unitName;

        //构造函数(两个)
        public PositionPlan()
        {
            _employeeID = System.Guid.Empty;
            _employeeName = string.Empty;
            _positionID = System.Guid.Empty;
            _positionName = string.Empty;
            _unitID = System.Guid.Empty;
            _unitName = string.Empty;
        }
        /// <summary>
        /// Expects the six aliased columns EmployeeID, EmployeeName, PositionID, PositionName,
        /// UnitID and UnitName, which every list query here selects; a row lacking any of them
        /// throws when indexed.
        /// </summary>
        internal PositionPlan(DataRow dataRow)
        {
            //判空
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            _employeeID = DbUtils.GetGuidValue(dataRow["EmployeeID"]);
            _employeeName = DbUtils.GetStringValue(dataRow["EmployeeName"]);
            _positionID = DbUtils.GetGuidValue(dataRow["PositionID"]);
            _positionName = DbUtils.GetStringValue(dataRow["PositionName"]);
            _unitID = DbUtils.GetGuidValue(dataRow["UnitID"]);
            _unitName = DbUtils.GetStringValue(dataRow["UnitName"]);
        }

        //公共属性集
        public System.Guid EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value; }
        }
        public string EmployeeName
        {
            get { return _employeeName; }
            set { _employeeName = value; }
        }
        public System.Guid PositionID
        {
            get { return _positionID; }
            set { _positionID = value; }
        }
        public string PositionName
        {
            get { return _positionName; }
            set { _positionName = value; }
        }
        public System.Guid UnitID
        {
            get { return _unitID; }
            set { _unitID = value; }
        }
        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil; null comes back as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static System.Collections.ArrayList GetEmployeeList()
        {
            string sql;
            // Returns every pool employee, sorted by unit name, then position name, then employee
            // name.
            sql = @"Select A.EM_ID AS EmployeeID, B.Name AS EmployeeName, A.PositionID, C.Name AS PositionName,
							D.ID AS UnitID, D.Name AS UnitName 
						From HM_EmployeePool A INNER JOIN HM_Employees B ON A.EM_ID = B.EM_ID
						Left OUTER JOIN ORG_Position C ON A.PositionID = C.ID
						Left OUTER JOIN ORG_Unit D ON C.UnitID = D.ID
						Order by D.Name, C.Name, B.Name
						";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            ArrayList alcResult = new ArrayList();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                alcResult.Add(new PositionPlan(dataTable.Rows[i]));
            }
            return alcResult;
        }
        public static System.Collections.ArrayList GetEmployeeList(string filter, string employeeIds)
        {
            if (filter == "" && employeeIds == "")
            {
                return GetEmployeeList();
            }
            string sql;
            string whereIDs = string.Empty;
            DataTable dataTable;
            ArrayList alcResult = new ArrayList();
            // With ids given, the result is built in two passes. The first pass takes employees
            // whose name contains filter and whose id is in the list; the second takes those whose
            // name contains filter and whose id is not. Listed employees therefore always come
            // first, and only the second pass is sorted.
            if (employeeIds != "")
            {
                // Each comma-separated id is quoted and joined, so "a1,b2" gives 'a1','b2'; a
                // trailing comma adds an empty '' entry.
                string[] ids = employeeIds.Split(Convert.ToChar(","));
                for (int i = 0; i < ids.Length; i++)
                {
                    if (whereIDs == string.Empty)
                    {
                        whereIDs = "'" + EscapeSqlLiteral(ids[i]) + "'";
                    }
                    else
                    {
                        whereIDs += ",'" + EscapeSqlLiteral(ids[i]) + "'";
                    }
                }
                // The filter sits between % wildcards, so an empty filter matches every non-null
                // name.
                sql = @"Select A.EM_ID AS EmployeeID, B.Name AS EmployeeName, A.PositionID, C.Name AS PositionName,
							D.ID AS UnitID, D.Name AS UnitName 
						From HM_EmployeePool A INNER JOIN HM_Employees B ON A.EM_ID = B.EM_ID
						Left OUTER JOIN ORG_Position C ON A.PositionID = C.ID
						Left OUTER JOIN ORG_Unit D ON C.UnitID = D.ID
						Where B.Name like '%" + EscapeSqlLiteral(filter) + "%'";
                if (whereIDs != string.Empty)
                    sql += " AND A.EM_ID IN (" + whereIDs + ")";
                DbUtils.RunSelectCommand(sql, out dataTable);
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    alcResult.Add(new PositionPlan(dataTable.Rows[i]));
                }
            }
            // Runs whether or not ids were given. When employeeIds is empty, whereIDs stays empty,
            // no NOT IN clause is added, and this query alone forms the result.
            sql = @"Select A.EM_ID AS EmployeeID, B.Name AS EmployeeName, A.PositionID, C.Name AS PositionName,
							D.ID AS UnitID, D.Name AS UnitName 
						From HM_EmployeePool A INNER JOIN HM_Employees B ON A.EM_ID = B.EM_ID
						Left OUTER JOIN ORG_Position C ON A.PositionID = C.ID
						Left OUTER JOIN ORG_Unit D ON C.UnitID = D.ID
						Where B.Name like '%" + EscapeSqlLiteral(filter) + "%'";
            if (whereIDs != string.Empty)
                sql += " AND A.EM_ID NOT IN (" + whereIDs + ")";
            sql += " Order by D.Name, C.Name, B.Name";
            DbUtils.RunSelectCommand(sql, out dataTable);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                alcResult.Add(new PositionPlan(dataTable.Rows[i]));
            }
            return alcResult;
        }
        public static PositionPlan GetPositionPlan(Guid employeeId)
        {
            // Returns the first joined row for the employee, or null when the employee has no pool
            // row.
            string sql = @"Select A.EM_ID AS EmployeeID, B.Name AS EmployeeName, A.PositionID, C.Name AS PositionName,
							D.ID AS UnitID, D.Name AS UnitName 
						From HM_EmployeePool A INNER JOIN HM_Employees B ON A.EM_ID = B.EM_ID
						Left OUTER JOIN ORG_Position C ON A.PositionID = C.ID
						Left OUTER JOIN ORG_Unit D ON C.UnitID = D.ID
						Where A.EM_ID = ?
						";
            DataTable dataTable;
            DbUtils.RunSelectCommand( sql, out dataTable, DbUtils.MakeGuidInParam("", employeeId));
            if (dataTable.Rows.Count > 0)
            {
                return new PositionPlan(dataTable.Rows[0]);
            }
            return null;
        }
        public static bool IsExistEmployee(Guid employeeId)
        {
            // Returns true when the employee has at least one pool row, whatever its position.
            string sql = @"Select *
						From HM_EmployeePool 
						Where EM_ID = ?
						";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, DbUtils.MakeGuidInParam("", employeeId));
            if (dataTable.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        public static void InsertEmployee(Guid employeeId, Guid positionId)
        {
            // The insert lists no columns, so the values are matched to the table's columns in
            // their defined order: employee id first, then position id.
            string sql = @"Insert into HM_EmployeePool 
						Values(?,?)						
						";
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", employeeId), DbUtils.MakeGuidInParam("", positionId));
        }
        public static void DeleteRelation(Guid employeeId, Guid positionId)
        {
            // Removes only the employee's link to one position in ORG_Position_Employee; the pool
            // row is left for DeleteEmployee.
            string sql = @"Delete From ORG_Position_Employee Where EmID = ? AND PositionID = ?";
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", employeeId), DbUtils.MakeGuidInParam("", positionId));
        }
        public static void DeleteEmployee(Guid employeeId, Guid oldPositionId)
        {
            // Deletes the pool row only when both the employee and the old position match, so a
            // position the employee no longer holds deletes nothing.
            string sql = @"Delete From HM_EmployeePool 
						Where EM_ID = ? AND	PositionID = ?
						";
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", employeeId), DbUtils.MakeGuidInParam("", oldPositionId));
        }
        public static void InsertRelation(Guid employeeId, Guid positionId)
        {
            // Parameters follow the column list, so positionId is passed before employeeId. The
            // link is inserted with IsPrimary 1, index_ -1 and both inclusion flags set to 1.
            const string sql = @"Insert Into ORG_Position_Employee(PositionId,EmID,IsPrimary,index_,IsInludedInPositionSetting,IsInludedInUnitCount) 
                        Values(?,?,1,-1,1,1)";
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", positionId), DbUtils.MakeGuidInParam("", employeeId));
        }

        public static DataTable GetPositionListByUnit(Guid unitId)
        {
            string sql;
            DataTable dt;
            // The unit is loaded only for its Code. Positions are then taken from units with
            // StatusID 1 in the fixed FrameworkID whose code starts with it, so the unit itself
            // and units whose codes extend it are included; code 01 also matches 0101. Deleted
            // positions are left out, and rows are sorted by unit code.
            OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(unitId);
            sql = @"Select a.ID,a.Name,b.code,c.unitid as companyid,b.name as companyname from ORG_Position a
	                        join ORG_Unit b on a.unitid = b.id
	                        left join org_company c on c.unitid = b.id
	                        Where a.IsDelete = 0 
	                        and b. FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
	                        AND b.StatusID = 1
							AND b.Code Like '" + EscapeSqlLiteral(orgUnit.Code) + "%' order by  b.code";
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }

        public static void AddNewPositionToHRPlan()
        {
            // Any exception from the stored procedure is caught and discarded, so this method
            // returns normally whether or not the procedure succeeded.
            try
            {
                DbUtils.RunStoredProcedure("SP_HR_AddNewPositionToHRPlan");
            }
            catch
            {
            }
        }

        private DataTable LoadData()
        {
            // Returns every HM_EmployeePool row, with no joins.
            string SqlCommand = "Select * From HM_EmployeePool";
            DataTable table;
            DbUtils.RunSelectCommand(SqlCommand, out table);
            return table;
        }
    }
}
