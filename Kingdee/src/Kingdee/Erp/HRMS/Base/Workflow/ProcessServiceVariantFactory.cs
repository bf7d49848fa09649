using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 业务的流程变量（Wf_ServiceVariants）：列出、新建、删除。业务的流程建立时按这些变量建立流程的关键数据
    /// （BizInfoHandler）；IsAllowChange 为 0 的变量不能修改或删除。
    /// </summary>
    public class ProcessServiceVariantFactory
    {
        private static readonly ProcessServiceVariantFactory s_instance = new ProcessServiceVariantFactory();

        private ProcessServiceVariantFactory()
        {
        }

        public static ProcessServiceVariantFactory Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 业务的变量列表
        /// </summary>
        public DataTable GetProcessServiceVariantList(Guid serviceId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(@"SELECT Id AS ID, ServiceId, Name, DataType, DefaultValue, Name_CHT, Name_EN, IsAllowChange
                FROM Wf_ServiceVariants WHERE ServiceId = ? ORDER BY Name", out dt, DbUtils.MakeGuidInParam("ServiceId", serviceId));
            return dt;
        }

        /// <summary>
        /// 流程向导所列的业务变量（同 GetProcessServiceVariantList）
        /// </summary>
        public DataTable GetProcessServiceVariantInfo(Guid serviceId)
        {
            return GetProcessServiceVariantList(serviceId);
        }

        /// <summary>
        /// 按ID取变量；没有时为 null
        /// </summary>
        public ProcessServiceVariant GetVariant(Guid variantId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT Id, ServiceId, Name, DataType, DefaultValue FROM Wf_ServiceVariants WHERE Id = ?", out dt,
                DbUtils.MakeGuidInParam("Id", variantId));
            return dt == null || dt.Rows.Count == 0 ? null : new ProcessServiceVariant(dt.Rows[0]);
        }

        /// <summary>
        /// 新建业务的变量：每个新业务带系统变量“职员姓名”（员工型，不可修改、删除），业务数据处理程序以它取流程所涉职员（推断）。
        /// type 为业务的大类（FTopClassID）
        /// </summary>
        public void CloneProcessServiceVariant(Guid serviceId, int type)
        {
            if (ExistsVariant("职员姓名", serviceId))
            {
                return;
            }
            DbUtils.RunCommand(@"INSERT INTO Wf_ServiceVariants (Id, ServiceId, Name, DataType, DefaultValue, Name_CHT, Name_EN, IsAllowChange)
                VALUES (?, ?, '职员姓名', ?, '', '職員姓名', 'Employee name', 0)",
                DbUtils.MakeGuidInParam("Id", Guid.NewGuid()), DbUtils.MakeGuidInParam("ServiceId", serviceId),
                DbUtils.MakeInt32InParam("DataType", (int)DataType.Employee));
        }

        /// <summary>
        /// 业务中是否已有同名变量
        /// </summary>
        public bool ExistsVariant(string name, Guid serviceId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM Wf_ServiceVariants WHERE ServiceId = ? AND Name = ?",
                DbUtils.MakeGuidInParam("ServiceId", serviceId), DbUtils.MakeNVarCharInParam("Name", name, 100)), 0) > 0;
        }

        /// <summary>
        /// 新建变量（可修改、删除）
        /// </summary>
        public Guid CreateProcessServiceVariant(Guid serviceId, DataType type, string name, string defaultValue)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand(@"INSERT INTO Wf_ServiceVariants (Id, ServiceId, Name, DataType, DefaultValue, IsAllowChange)
                VALUES (?, ?, ?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("Id", id), DbUtils.MakeGuidInParam("ServiceId", serviceId),
                DbUtils.MakeNVarCharInParam("Name", name, 100), DbUtils.MakeInt32InParam("DataType", (int)type),
                DbUtils.MakeNVarCharInParam("DefaultValue", defaultValue ?? string.Empty, 255));
            return id;
        }

        /// <summary>
        /// 变量能否修改、删除
        /// </summary>
        public bool IsAllowUpdate(Guid variantId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT IsAllowChange FROM Wf_ServiceVariants WHERE Id = ?",
                DbUtils.MakeGuidInParam("Id", variantId)), 0) == 1;
        }

        /// <summary>
        /// 删除变量
        /// </summary>
        public void DropProcessServiceVariant(Guid variantId)
        {
            DbUtils.RunCommand("DELETE FROM Wf_ServiceVariants WHERE Id = ?", DbUtils.MakeGuidInParam("Id", variantId));
        }
    }

    /// <summary>
    /// 业务的一个流程变量（Wf_ServiceVariants 的一行）
    /// </summary>
    [Serializable]
    public class ProcessServiceVariant
    {
        private Guid m_id;
        private Guid m_serviceId;
        private string m_name;
        private DataType m_dataType;
        private string m_defaultValue;

        internal ProcessServiceVariant(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["Id"]);
            m_serviceId = DbUtils.GetGuidValue(row["ServiceId"]);
            m_name = DbUtils.GetStringValue(row["Name"]);
            m_dataType = (DataType)DbUtils.GetInt32Value(row["DataType"], 0);
            m_defaultValue = DbUtils.GetStringValue(row["DefaultValue"]);
        }

        public Guid ID
        {
            get { return m_id; }
        }

        public Guid ServiceId
        {
            get { return m_serviceId; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public DataType DataType
        {
            get { return m_dataType; }
        }

        public string DefaultValue
        {
            get { return m_defaultValue; }
        }
    }
}
