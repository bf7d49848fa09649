using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.Human
{
    /// <summary>
    /// 业务是否走工作流（HRMS_Services.IsUseWorkflow：0 不用工作流，1 只走工作流，2 两者皆可）
    /// </summary>
    public enum ServiceOperationType
    {
        Disable = 0,
        Enable = 1,
        Both = 2
    }

    /// <summary>
    /// 业务（HRMS_Services）：一类可由工作流处理的人事业务，如入职、转正、调动、离职、培训申请。
    /// </summary>
    [Serializable]
    public partial class Service
    {
        #region 变量定义
        private Guid m_id;
        /// <summary>业务名称（业务类型管理页直接读取此字段）</summary>
        public string m_name;
        private string m_description;
        private Guid m_tableID;
        private int m_isUseWorkflow;
        private bool m_isBuildIn;
        private int m_handleId;
        #endregion

        internal Service(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["ID"]);
            m_name = DbUtils.GetStringValue(row["Name"]);
            m_description = DbUtils.GetStringValue(row["Description"]);
            m_tableID = DbUtils.GetGuidValue(row["TableID"]);
            m_isUseWorkflow = DbUtils.GetInt32Value(row["IsUseWorkflow"], 0);
            m_isBuildIn = DbUtils.GetInt32Value(row["IsBuildIn"], 0) == 1;
            m_handleId = DbUtils.GetInt32Value(row["HandlerID"], 0);
        }

        #region 属性
        public Guid ID
        {
            get { return m_id; }
        }

        public Guid Id
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// 0 不用工作流，1 只走工作流，2 两者皆可
        /// </summary>
        public int IsUseWorkflow
        {
            get { return m_isUseWorkflow; }
        }

        /// <summary>
        /// 系统内置业务
        /// </summary>
        public bool IsBuildIn
        {
            get { return m_isBuildIn; }
        }

        /// <summary>
        /// 处理程序：大于 0 为人事业务，0 为内置或自定义表单，小于 0 为外部处理程序
        /// </summary>
        public int HandleId
        {
            get { return m_handleId; }
        }

        /// <summary>
        /// 业务单据的表；没有时为 null
        /// </summary>
        public Table Table
        {
            get { return m_tableID == Guid.Empty ? null : new Table(m_tableID); }
        }
        #endregion

        public override string ToString()
        {
            return m_name;
        }
    }

    /// <summary>
    /// 业务对象集合的基类
    /// </summary>
    [Serializable]
    public class BaseCollection : CollectionBase
    {
    }

    /// <summary>
    /// 业务集合
    /// </summary>
    [Serializable]
    public class ServiceCollection : BaseCollection
    {
        public ServiceCollection()
        {
        }

        internal ServiceCollection(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                List.Add(new Service(row));
            }
        }

        public Service this[int index]
        {
            get { return (Service)List[index]; }
        }

        public int Add(Service service)
        {
            return List.Add(service);
        }
    }

    /// <summary>
    /// 取得、建立、修改和删除业务，并判断员工能否发起某业务的流程。
    /// </summary>
    public class ServiceFactory
    {
        private static readonly ServiceFactory s_instance = new ServiceFactory();

        private const string SelectServices = "SELECT ID, Name, Description, TableID, IsUseWorkflow, IsBuildIn, HandlerID FROM HRMS_Services";

        private ServiceFactory()
        {
        }

        public static ServiceFactory Instance
        {
            get { return s_instance; }
        }

        private static ServiceCollection GetServices(string where, params IDbDataParameter[] prams)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(SelectServices + where + " ORDER BY Name", out dt, prams);
            return new ServiceCollection(dt);
        }

        #region 查询
        /// <summary>
        /// 按ID取业务；不存在时为 null
        /// </summary>
        public Service GetService(Guid id)
        {
            ServiceCollection services = GetServices(" WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
            return services.Count == 0 ? null : services[0];
        }

        /// <summary>
        /// 流程定义所属的业务；流程不属于任何业务时为 null
        /// </summary>
        public Service GetServiceByProcessId(string processId)
        {
            ServiceCollection services = GetServices(" WHERE CAST(ID AS varchar(36)) = (SELECT lower(FServiceID) FROM t_Wf_DefProcess WHERE FProcessID = ?)",
                DbUtils.MakeNVarCharInParam("FProcessID", processId, 36));
            return services.Count == 0 ? null : services[0];
        }

        /// <summary>
        /// 流程定义所属的业务（版本参数不区分）
        /// </summary>
        public Service GetServiceByProcessId(string processId, int version)
        {
            return GetServiceByProcessId(processId);
        }

        public ServiceCollection GetServiceList()
        {
            return GetServices("");
        }

        /// <summary>
        /// 人事业务：有处理程序的业务（推断：人事事务页面所列的还有离退休 5 到返聘 10（撤消页面的业务类型）、请假 11、转正 12 与销假 13）
        /// </summary>
        public ServiceCollection GetHumanServices()
        {
            return GetServices(" WHERE HandlerID > 0");
        }

        /// <summary>
        /// 启用了工作流的业务
        /// </summary>
        public ServiceCollection GetOpenedServiceList()
        {
            return GetServices(" WHERE IsUseWorkflow <> 0");
        }

        /// <summary>
        /// 自定义（非内置）业务
        /// </summary>
        public ServiceCollection GetCustomServiceList()
        {
            return GetServices(" WHERE IsBuildIn = 0");
        }

        /// <summary>
        /// 某一大类的业务（HRMS_Services.FTopClassID）
        /// </summary>
        public ServiceCollection GetServicesByType(int type)
        {
            return GetServices(" WHERE FTopClassID = ?", DbUtils.MakeInt32InParam("FTopClassID", type));
        }

        /// <summary>
        /// 考核方案（AP_Solutions）的 Id、name：考核业务流程按方案列出
        /// </summary>
        public DataTable GetSolutionListData()
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT ID AS Id, Name AS name FROM AP_Solutions ORDER BY Sequence, Name", out dt);
            return dt;
        }

        /// <summary>
        /// 业务的流程是否须绑定表单：人事业务（FTopClassID 40）与自定义业务以表单填写，其余业务用各自的单据页面（推断）
        /// </summary>
        public static bool IsNeedForm(Guid serviceId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Services WHERE ID = ? AND (FTopClassID = 40 OR IsBuildIn = 0)",
                DbUtils.MakeGuidInParam("ID", serviceId)), 0) > 0;
        }

        /// <summary>
        /// 一个拥有者能否拥有该业务的几个流程：人事业务的拥有者只有一个流程（发起时按拥有者取其流程），其余业务可以多个（推断）
        /// </summary>
        public static bool CanSetMoreOwner(Guid serviceId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Services WHERE ID = ? AND FTopClassID = 40",
                DbUtils.MakeGuidInParam("ID", serviceId)), 0) == 0;
        }

        public bool Exists(string name)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Services WHERE Name = ?",
                DbUtils.MakeNVarCharInParam("Name", name, 100)), 0) > 0;
        }

        /// <summary>
        /// 除给定业务外是否已有同名业务
        /// </summary>
        public bool Exists(Guid id, string name)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Services WHERE Name = ? AND ID <> ?",
                DbUtils.MakeNVarCharInParam("Name", name, 100), DbUtils.MakeGuidInParam("ID", id)), 0) > 0;
        }

        /// <summary>
        /// 员工能否发起该业务的流程：有一个已发布、启用的非内置流程属于该员工本人、其岗位、其职务，
        /// 或其岗位所在单元及上级单元。
        /// </summary>
        public bool ExistProcess(Service service, Employee employee)
        {
            if (service == null || employee == null)
            {
                return false;
            }
            return GetOwnedProcessIds(service.ID, employee, true).Count > 0;
        }

        /// <summary>
        /// 属于员工本人、其岗位、其职务，或其岗位所在单元及上级单元的该业务的非内置流程ID；
        /// published 为 true 时只取已发布、启用的流程
        /// </summary>
        public ArrayList GetOwnedProcessIds(Guid serviceId, Employee employee, bool published)
        {
            string sql = @"SELECT DISTINCT A.FProcessID FROM t_Wf_DefProcess A
                    INNER JOIN HRMS_ServiceProcesses B ON B.ProcessId = A.FProcessID
                    WHERE lower(A.FServiceID) = ? AND A.BuiltIn <> 1" + (published ? " AND A.FPublishStatus = 1 AND A.FUseStatus = 1" : "") + @"
                    AND (lower(B.OwnerId) = ?
                        OR lower(B.OwnerId) IN (SELECT CAST(PE.PositionID AS varchar(36)) FROM ORG_Position_Employee PE WHERE PE.EmID = ?)
                        OR lower(B.OwnerId) IN (SELECT CAST(P.JobID AS varchar(36)) FROM ORG_Position_Employee PE
                            INNER JOIN ORG_Position P ON P.ID = PE.PositionID WHERE PE.EmID = ?)
                        OR lower(B.OwnerId) IN (SELECT CAST(U.ID AS varchar(36)) FROM ORG_Unit U, ORG_Position_Employee PE
                            INNER JOIN ORG_Position P ON P.ID = PE.PositionID
                            INNER JOIN ORG_Unit C ON C.ID = P.UnitID
                            WHERE PE.EmID = ? AND (C.Code = U.Code OR C.Code LIKE CONCAT(U.Code, '.%'))))";
            string emid = employee.ID.ToString();
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeNVarCharInParam("FServiceID", serviceId.ToString(), 36),
                DbUtils.MakeNVarCharInParam("OwnerId", emid, 36),
                DbUtils.MakeGuidInParam("EmID", employee.ID), DbUtils.MakeGuidInParam("EmID2", employee.ID),
                DbUtils.MakeGuidInParam("EmID3", employee.ID));
            ArrayList list = new ArrayList();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(row[0].ToString());
            }
            return list;
        }
        #endregion

        #region 维护
        /// <summary>
        /// 建立自定义业务（非内置）：流程业务页建立的业务走工作流（IsUseWorkflow 1），流程业务列表与流程定义树只列走工作流的业务（推断）
        /// </summary>
        public Service CreateService(string name, string description, int type)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand(@"INSERT INTO HRMS_Services (ID, Name, Description, IsUseWorkflow, IsBuildIn, HandlerID, FTopClassID)
                    VALUES (?, ?, ?, 1, 0, 0, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("Name", name, 100),
                DbUtils.MakeNVarCharInParam("Description", description, 500), DbUtils.MakeInt32InParam("FTopClassID", type));
            return GetService(id);
        }

        public void UpdateService(Guid id, string name, string description)
        {
            DbUtils.RunCommand("UPDATE HRMS_Services SET Name = ?, Description = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("Name", name, 100), DbUtils.MakeNVarCharInParam("Description", description, 500),
                DbUtils.MakeGuidInParam("ID", id));
        }

        /// <summary>
        /// 删除以逗号分隔的各业务；内置业务不删
        /// </summary>
        public void DropService(string ids)
        {
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length == 0)
                {
                    continue;
                }
                DbUtils.RunCommand("DELETE FROM HRMS_Services WHERE ID = ? AND IsBuildIn = 0",
                    DbUtils.MakeGuidInParam("ID", new Guid(id.Trim())));
            }
        }

        /// <summary>
        /// 设置业务是否走工作流
        /// </summary>
        public void SetIsUseWorkFlow(Service service, ServiceOperationType type)
        {
            DbUtils.RunCommand("UPDATE HRMS_Services SET IsUseWorkflow = ? WHERE ID = ?",
                DbUtils.MakeInt32InParam("IsUseWorkflow", (int)type), DbUtils.MakeGuidInParam("ID", service.ID));
        }
        #endregion
    }
}
