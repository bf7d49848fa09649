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
}
