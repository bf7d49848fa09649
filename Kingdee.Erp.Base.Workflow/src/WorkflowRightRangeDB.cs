/*
 * Reads and writes the HR_WF_RightRange table, which links a process and an owner (ID plus numeric
 * type) to ORG_UNIT rows stored in FRange. Every call goes through the one shared Instance and
 * runs SQL via DbUtils. Range lookups join to ORG_UNIT to return unit codes, IDs or full names,
 * and the writers insert, delete or retarget rows by process and owner.
 */
using System;
using Kingdee.ERP.HRMS.Data;
using System.Data;

namespace Kingdee.Erp.Base.Workflow
{
    public class WorkflowRightRangeDB : BaseDB
    {
        private WorkflowRightRangeDB()
        {
        }

        /// <summary>
        /// Created lazily on the first read of Instance and reused for every later call.
        /// </summary>
        private static WorkflowRightRangeDB _instance;

        public static WorkflowRightRangeDB Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WorkflowRightRangeDB();
                }
                return _instance;
            }
        }

        public override string TableName
        {
            get 
            {
                return "HR_WF_RightRange";
            }
        }

        public override string PrimaryKeyName
        {
            get 
            {
                return "FID";
            }
        }

        /// <summary>
        /// Returns the codes of the active range units for a process and owner, or null when none
        /// match.
        /// </summary>
        public DataTable GetDetailProcessRangeCode(Guid paraID, Guid processID, int ownerType)
        {
            string sql = "";
            // For owner type 15 the owner is not matched directly; any active unit in the fixed
            // framework whose code is a prefix of the given unit's code counts, so for a unit
            // coded 0102, owners coded 01 and 0102 both match.
            if (ownerType == 15)
            {
                sql = @"SELECT B.CODE 
						FROM HR_WF_RightRange A
						INNER JOIN ORG_UNIT B ON B.ID=A.FRange and B.StatusID=1 AND (B.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b')
						WHERE FPROCESSID=? AND FOWNERID 
						IN 
						(SELECT C.ID
						FROM ORG_Unit C
						WHERE (C.StatusID = 1) AND (C.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b')
						AND 
						EXISTS(SELECT 1 FROM ORG_Unit 
						WHERE CHARINDEX(C.Code,CODE)=1 
						AND (StatusID = 1) AND (FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b') 
						AND ( ID=?))
						) 
						AND FOwnerType = ? 
						";
            }
            else
            {
                sql = @"SELECT B.CODE 
							From HR_WF_RightRange A
							INNER JOIN ORG_UNIT B ON A.FRange=B.ID  
							WHERE A.FProcessID=? AND A.FOwnerID=? AND A.FOwnerType=? 
							AND B.StatusID = 1 
						";
            }

            DataTable dt = new DataTable();
            // The ? placeholders are positional, so the parameters must be added in SQL order:
            // process, owner, then type, which both query branches share.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("FProcessID", processID),
                DbUtils.MakeGuidInParam("FOwnerID", paraID),
                DbUtils.MakeInt32InParam("FOwnerType", ownerType));
            // An empty result becomes null, so callers must check for null rather than for zero
            // rows.
            if (dt.Rows.Count == 0)
            {
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// 删除某个流程配置的执行范围
        /// </summary>
        public void DeleteProcessRange(Guid processID)
        {
            string sql = "DELETE FROM HR_WF_RightRange WHERE FProcessID = ?";

            DbUtils.RunCommand(sql,
                DbUtils.MakeGuidInParam("FProcessID", processID));
        }

        /// <summary>
        /// 删除某个流程配置的执行范围
        /// </summary>
        public void DeleteProcessRange(Guid processID, Guid ownerID,int ownerType)
        {
            // Removes only the rows for this process and owner pair, leaving other owners of the
            // same process intact.
            string sql = @"DELETE FROM HR_WF_RightRange 
						WHERE FProcessID = ? AND FOwnerID=? AND FOwnerType=?";

            DbUtils.RunCommand(sql,
                DbUtils.MakeGuidInParam("FProcessID", processID),
                DbUtils.MakeGuidInParam("FOwnerID", ownerID),
                DbUtils.MakeInt32InParam("FOwnerType", ownerType));
        }

        /// <summary>
        /// 删除个流程配置的执行范围
        /// </summary>
        public void DeleteProcessRange(string filter)
        {
            string sql = @"DELETE FROM HR_WF_RightRange 
						WHERE {0}";

            // The filter text becomes the whole WHERE condition as written, so the caller supplies
            // complete SQL.
            sql = string.Format(sql,filter);
            DbUtils.RunCommand(sql);
        }

        /// <summary>
        /// 更换流程ID
        /// </summary>
        public void UpdateProcessID(Guid serviceID, Guid ownerID, Guid newProcessID)
        {
            // Moves this owner's rows to newProcessID, but only rows whose current process is
            // linked to the given service for the same owner in HRMS_ServiceProcesses.
            string sql = @"
						UPDATE HR_WF_RightRange 
							SET FProcessID = ?
							WHERE FProcessID IN
							(select DISTINCT FProcessID
							from HR_WF_RightRange  A
							inner join HRMS_ServiceProcesses  B on A.FProcessID=B.ProcessId  AND A.FOwnerID=B.OwnerID
							WHERE B.ServiceId = ? AND A.FOwnerID = ?) AND FOwnerID = ?
						";

            // The owner ID is passed twice because the SQL has two owner placeholders, one in the
            // subquery and one in the outer filter.
            DbUtils.RunCommand(sql,
                DbUtils.MakeGuidInParam("FProcessID", newProcessID),
                DbUtils.MakeGuidInParam("ServiceId", serviceID),
                DbUtils.MakeGuidInParam("FOWNERID", ownerID),
                DbUtils.MakeGuidInParam("FOWNERID", ownerID));
        }

        /// <summary>
        /// 设置流程处理范围
        /// </summary>
        public void SetProcessRange(Guid processID, Guid ownerID,int ownerType, string codes)
        {
            // Inserts one row per ORG_Unit whose Code is in codes, each with a fresh newID() key;
            // codes must already be a SQL value list such as '01','0102', and no matching codes
            // inserts nothing.
            string sql = "Insert Into HR_WF_RightRange(FID,FProcessID,FOwnerID,FOwnerType,FRange) "
                       + "Select newID(),'" + processID.ToString() + "','" + ownerID.ToString()
                       + "'," + ownerType.ToString()
                       + ",ID From ORG_Unit Where Code In (" + codes + ")";

            DbUtils.RunCommand(sql);
        }

        /// <summary>
        /// 获取流程处理范围的单位ID
        /// </summary>
        /// <returns>范围DataTable</returns>
        public DataTable GetRangeByProcessAndOwner(Guid processID, Guid ownerID)
        {
            string sql = @"SELECT FRange 
							From HR_WF_RightRange 
							WHERE FProcessID=? AND FOwnerID=?  
						";

            DataTable dt = new DataTable();
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeGuidInParam("FProcessID", processID),
                DbUtils.MakeGuidInParam("FOwnerID", ownerID));
            // As with the code lookup, no rows gives null instead of an empty table.
            if (dt.Rows.Count == 0)
            {
                dt = null;
            }

            return dt;
        }

        public DataTable GetRangesOfAll(Guid processID, Guid ownerID)
        {
            string sql = @"select A.FID,B.FULLNAME from HR_WF_RightRange A
							INNER JOIN ORG_UNIT B ON A.FRANGE=B.ID
							WHERE A.FProcessID=? 
							AND A.FOwnerID=?";
            // Unlike the other lookups, an empty result comes back as an empty table, not null.
            DataTable dt = new DataTable();
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeGuidInParam("FProcessID", processID),
                DbUtils.MakeGuidInParam("FOwnerID", ownerID));
            return dt;
        }
    }
}
