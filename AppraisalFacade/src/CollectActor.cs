using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 汇总方案的汇总对象（AP_CollectActor）：员工，或组织单元（ExamType 1）。
    /// </summary>
    public class CollectActor
    {
        #region 字段

        private readonly DataRow _row;

        #endregion

        #region 构造

        private CollectActor(DataRow row)
        {
            _row = row;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 汇总对象（员工或组织单元）的 ID。
        /// </summary>
        public Guid EmployeeId
        {
            get { return DbUtils.GetGuidValue(_row["EM_ID"]); }
        }

        public string EmployeeName
        {
            get { return DbUtils.GetStringValue(_row["Name"]); }
        }

        public string UnitName
        {
            get { return DbUtils.GetStringValue(_row["UnitName"]); }
        }

        public string PositionName
        {
            get { return DbUtils.GetStringValue(_row["PositionName"]); }
        }

        /// <summary>
        /// 是否已有汇总结果（删除对象时一并删除）。
        /// </summary>
        public bool IsReference
        {
            get { return DbUtils.GetInt32Value(_row["ResultCount"], 0) > 0; } // 推断：“引用”为已有汇总结果
        }

        #endregion

        #region 方法

        /// <summary>
        /// 方案的员工（isEmp）或组织单元汇总对象（CollectActor 的 ArrayList）。
        /// </summary>
        public static ArrayList List(Guid collectSolutionId, bool isEmp)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ListDataTable(collectSolutionId, isEmp).Rows)
            {
                list.Add(new CollectActor(row));
            }
            return list;
        }

        /// <summary>
        /// 同上，为表：ID、EM_ID、Name、UnitName、PositionName、ResultCount。
        /// </summary>
        public static DataTable ListDataTable(Guid collectSolutionId, bool isEmp)
        {
            return CollectActorDB.GetActors(collectSolutionId, isEmp ? 0 : 1);
        }

        /// <summary>
        /// 加入汇总对象；examType 0 员工，1 组织单元。
        /// </summary>
        public static void Insert(Guid collectSolutionId, Guid actorId, int examType)
        {
            DataTable table = CollectActorDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = Guid.NewGuid();
            row["FCollectSolutionID"] = collectSolutionId;
            row["EM_ID"] = actorId;
            row["ExamType"] = examType;
            table.Rows.Add(row);
            CollectActorDB.Instance.Save(table);
        }

        /// <summary>
        /// 删除汇总对象及其汇总结果。
        /// </summary>
        public static void DropActorAndGatherRecord(Guid collectSolutionId, Guid actorId)
        {
            CollectActorDB.Drop(collectSolutionId, actorId);
        }

        /// <summary>
        /// 方案各组织单元汇总对象的负责人（UnitID、Name；一个单元可有多人）。
        /// </summary>
        public static DataTable GetUnitPrincipalName(Guid collectSolutionId)
        {
            return CollectActorDB.GetUnitPrincipals(collectSolutionId);
        }

        #endregion
    }
}
