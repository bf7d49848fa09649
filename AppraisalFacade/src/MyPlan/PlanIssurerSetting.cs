using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.WebUI;

namespace Kingdee.ERP.HRMS.BusinessFacade.MyPlan
{
    /// <summary>
    /// 计划下达人设置（HM_EM_PlanIssurer）：谁（下达人）可查看（权限 1）或查看并下达（3）谁（执行人）的计划；
    /// 当前登录人另可设是否允许直接下级查看其计划（HM_EM_PlanIssurerView）。
    /// </summary>
    public class PlanIssurerSetting
    {
        #region 属性

        public Guid Id { get; set; }

        /// <summary>
        /// 下达人（员工 ID）。
        /// </summary>
        public Guid Issurer { get; set; }

        /// <summary>
        /// 执行人（员工 ID）。
        /// </summary>
        public Guid Executer { get; set; }

        /// <summary>
        /// 0 无，1 查看，3 查看并下达。
        /// </summary>
        public int Permission { get; set; }

        #endregion

        #region 方法

        public void Save()
        {
            PlanIssurerDB.Insert(Id, Issurer, Executer, Permission);
        }

        public static bool IsExistRecord(Guid issurer, Guid executer)
        {
            return PlanIssurerDB.Exist(issurer, executer);
        }

        /// <summary>
        /// 员工是否为当前登录人的（多层）下属。
        /// </summary>
        public static bool IsSubordinate(Guid employeeId)
        {
            foreach (Employee underling in ProcessManager.GetUnderlings(CurrentEmployee()))
            {
                if (underling.ID == employeeId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 以逗号分隔的记录是否都是当前登录人的（他是其下达人或执行人），只有这样的记录可删除。
        /// </summary>
        public static bool IsDelete(string ids)
        {
            Guid self = CurrentEmployee().ID;
            foreach (string id in Split(ids))
            {
                DataTable row = PlanIssurerDB.Get(new Guid(id));
                if (row.Rows.Count == 0 || (DbUtils.GetGuidValue(row.Rows[0]["FIssurerID"]) != self
                    && DbUtils.GetGuidValue(row.Rows[0]["FExecuterID"]) != self))
                {
                    return false;
                }
            }
            return true;
        }

        public static void BatchDelete(string ids)
        {
            foreach (string id in Split(ids))
            {
                PlanIssurerDB.Delete(new Guid(id));
            }
        }

        /// <summary>
        /// 当前登录人的设置：他下达给下属的（FIsSubordinate 为 "1"）与别人下达给他的（"0"）。列：FID、
        /// FExecuterName、FExecuterPosition、FIssurerName、FIssurerPosition、FIsSubordinate、FPermission。
        /// </summary>
        public static DataTable GetPlanIssurerList()
        {
            Guid self = CurrentEmployee().ID;
            DataTable rows = PlanIssurerDB.GetByEmployee(self);
            DataTable table = new DataTable();
            table.Columns.Add("FID", typeof(Guid));
            table.Columns.Add("FExecuterName", typeof(string));
            table.Columns.Add("FExecuterPosition", typeof(string));
            table.Columns.Add("FIssurerName", typeof(string));
            table.Columns.Add("FIssurerPosition", typeof(string));
            table.Columns.Add("FIsSubordinate", typeof(string));
            table.Columns.Add("FPermission", typeof(string));
            foreach (DataRow row in rows.Rows)
            {
                Employee executer = Employee.GetEmployee(DbUtils.GetGuidValue(row["FExecuterID"]));
                Employee issurer = Employee.GetEmployee(DbUtils.GetGuidValue(row["FIssurerID"]));
                table.Rows.Add(DbUtils.GetGuidValue(row["FID"]), executer.Name, PositionName(executer), issurer.Name,
                    PositionName(issurer), issurer.ID == self ? "1" : "0", DbUtils.GetInt32Value(row["FPermission"], 0).ToString());
            }
            return table;
        }

        /// <summary>
        /// 保存权限：fids 与 permissions 均以 ';' 分隔、一一对应；isShowSelf 为 1 时允许直接下级查看当前登录人的计划。
        /// </summary>
        public static void BatchUpdate(string fids, string permissions, int isShowSelf)
        {
            string[] ids = fids.Split(';');
            string[] codes = permissions.Split(';');
            for (int i = 0; i < ids.Length && i < codes.Length; i++)
            {
                if (ids[i].Trim() != "")
                {
                    PlanIssurerDB.SetPermission(new Guid(ids[i].Trim()), int.Parse(codes[i].Trim()));
                }
            }
            PlanIssurerDB.SetShowSelf(CurrentEmployee().ID, isShowSelf);
        }

        /// <summary>
        /// 当前登录人是否允许直接下级查看上级计划。
        /// </summary>
        public static bool GetViewHighupPermission()
        {
            return PlanIssurerDB.GetShowSelf(CurrentEmployee().ID) == 1;
        }

        private static Employee CurrentEmployee()
        {
            return User.GetUser(WebUtils.GetCurrentUserName()).Owner;
        }

        private static string PositionName(Employee employee)
        {
            Position primary = employee.PrimaryPosition;
            return primary == null ? "" : primary.Name;
        }

        private static string[] Split(string ids)
        {
            return ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        #endregion
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;

    /// <summary>
    /// 计划下达人（HM_EM_PlanIssurer）与“允许直接下级查看上级计划”（HM_EM_PlanIssurerView）。
    /// </summary>
    public static class PlanIssurerDB
    {
        public static void Insert(Guid id, Guid issurerId, Guid executerId, int permission)
        {
            DbUtils.RunCommand("INSERT INTO HM_EM_PlanIssurer (FID, FIssurerID, FExecuterID, FPermission) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", id),
                DbUtils.MakeGuidInParam("FIssurerID", issurerId),
                DbUtils.MakeGuidInParam("FExecuterID", executerId),
                DbUtils.MakeInt32InParam("FPermission", permission));
        }

        public static bool Exist(Guid issurerId, Guid executerId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM HM_EM_PlanIssurer WHERE FIssurerID = ? AND FExecuterID = ?",
                DbUtils.MakeGuidInParam("FIssurerID", issurerId),
                DbUtils.MakeGuidInParam("FExecuterID", executerId))) > 0;
        }

        public static DataTable Get(Guid id)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanIssurer WHERE FID = ?", out dataTable,
                DbUtils.MakeGuidInParam("FID", id));
            return dataTable;
        }

        public static DataTable GetByEmployee(Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanIssurer WHERE FIssurerID = ? OR FExecuterID = ?", out dataTable,
                DbUtils.MakeGuidInParam("FIssurerID", employeeId),
                DbUtils.MakeGuidInParam("FExecuterID", employeeId));
            return dataTable;
        }

        public static void Delete(Guid id)
        {
            DbUtils.RunCommand("DELETE FROM HM_EM_PlanIssurer WHERE FID = ?", DbUtils.MakeGuidInParam("FID", id));
        }

        public static void SetPermission(Guid id, int permission)
        {
            DbUtils.RunCommand("UPDATE HM_EM_PlanIssurer SET FPermission = ? WHERE FID = ?",
                DbUtils.MakeInt32InParam("FPermission", permission),
                DbUtils.MakeGuidInParam("FID", id));
        }

        public static int GetShowSelf(Guid employeeId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT FIsShowSelf FROM HM_EM_PlanIssurerView WHERE FEmployeeID = ?",
                DbUtils.MakeGuidInParam("FEmployeeID", employeeId)), 0);
        }

        public static void SetShowSelf(Guid employeeId, int isShowSelf)
        {
            DbUtils.RunCommand("DELETE FROM HM_EM_PlanIssurerView WHERE FEmployeeID = ?",
                DbUtils.MakeGuidInParam("FEmployeeID", employeeId));
            DbUtils.RunCommand("INSERT INTO HM_EM_PlanIssurerView (FEmployeeID, FIsShowSelf) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FEmployeeID", employeeId),
                DbUtils.MakeInt32InParam("FIsShowSelf", isShowSelf));
        }
    }
}
