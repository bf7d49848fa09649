using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 汇总方案（AP_CollectSolution）：某单元在一个汇总期间内对员工（ExamType 0）或组织单元（1）的考核结果汇总。
    /// 汇总计算（StartCalculate）对每个汇总对象执行各汇总项目的公式（考核汇总公式，左值为汇总项目）。
    /// </summary>
    public class CollectSolution
    {
        #region 字段

        private DataRow _row;

        #endregion

        #region 构造

        private CollectSolution(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 按 ID 取汇总方案；不存在时为 null。
        /// </summary>
        public static CollectSolution GetCollectSolution(Guid id)
        {
            DataTable table = CollectSolutionDB.Instance.GetEntityData(id.ToString());
            return table.Rows.Count == 0 ? null : new CollectSolution(table.Rows[0]);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        public int Code
        {
            get { return DbUtils.GetInt32Value(_row["Code"], 0); }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(_row["Name"]); }
        }

        public int ExamType
        {
            get { return DbUtils.GetInt32Value(_row["ExamType"], 0); }
        }

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidFrom"], DateTime.MinValue); }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidTo"], DateTime.MinValue); }
        }

        /// <summary>
        /// 方案所属单元。
        /// </summary>
        public Guid CompanyId
        {
            get { return DbUtils.GetGuidValue(_row["UnitID"]); }
        }

        /// <summary>
        /// 汇总期间（AP_GatherPeriods.FID）。
        /// </summary>
        public Guid PeriodID
        {
            get { return DbUtils.GetGuidValue(_row["FGatherPeriodId"]); }
        }

        public string Remark
        {
            get { return DbUtils.GetStringValue(_row["Remark"]); }
        }

        /// <summary>
        /// 方案说明（即 Remark）。
        /// </summary>
        public string Comment
        {
            get { return Remark; }
        }

        /// <summary>
        /// 方案所属单元（即 CompanyId）。
        /// </summary>
        public Guid UnitId
        {
            get { return CompanyId; }
        }

        /// <summary>
        /// 方案所属单元的名称；单元不存在时为空串。
        /// </summary>
        public string UnitName
        {
            get
            {
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(UnitId);
                return unit == null ? string.Empty : unit.Name;
            }
        }

        public CollectSolutionStatus Status
        {
            get { return (CollectSolutionStatus)DbUtils.GetInt32Value(_row["Status"], 0); }
        }

        public string StatusString
        {
            get
            {
                return Status == CollectSolutionStatus.Calculated ? "已计算" : "未计算";
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 汇总计算：删除上次的汇总结果，对方案的每个汇总对象执行各汇总项目的公式，把公式给出的左值项目（汇总项目 ID）
        /// 记为汇总结果，方案改为已计算。公式的右值项目 [Period!考核周期ID!汇总项目ID] 取汇总对象在该考核周期的
        /// 目标得分、360度考核得分或周期总分（推断：没有文件给出引用对话框的返回值）。
        /// </summary>
        public void StartCalculate()
        {
            CollectResultDB.DropResults(Id);
            DataTable actors = CollectActor.ListDataTable(Id, ExamType == 0);
            foreach (CollectFormula item in CollectFormula.List(Id))
            {
                if (item.FormulaId == Guid.Empty)
                {
                    continue;
                }
                Kingdee.GARTEDOR.Operator objOperator = AppraisalFormula.Load(item.FormulaId);
                foreach (DataRow actor in actors.Rows)
                {
                    Guid actorId = DbUtils.GetGuidValue(actor["EM_ID"]);
                    Hashtable values = AppraisalFormula.Run(objOperator, delegate(string name)
                    {
                        string[] parts = AppraisalFormula.Parts(name, "Period");
                        if (parts == null || parts.Length < 3)
                        {
                            return null;
                        }
                        DataTable gather = CollectResultDB.GetGather(new Guid(parts[1]), actorId);
                        int index = Array.IndexOf(CollectFormula.ItemIds, new Guid(parts[2]));
                        return gather.Rows.Count == 0 || index < 0 ? null : gather.Rows[0][index];
                    });
                    foreach (DictionaryEntry value in values)
                    {
                        CollectResultDB.InsertResult(Id, actorId, new Guid(value.Key.ToString()), Convert.ToDecimal(value.Value));
                    }
                }
            }
            CollectResultDB.SetStatus(Id, (int)CollectSolutionStatus.Calculated);
        }

        /// <summary>
        /// 删除汇总方案。
        /// </summary>
        public void Drop()
        {
            CollectSolutionDB.Instance.Delete(Id.ToString());
        }

        /// <summary>
        /// 是否已有同名的汇总方案。
        /// </summary>
        public static bool IsExist(string name)
        {
            return CollectSolutionDB.Instance.Exist("Name", name);
        }

        /// <summary>
        /// 新建汇总方案（状态为未计算）；examType 0 员工，1 组织单元。
        /// </summary>
        public static void Insert(string name, int code, DateTime startDate, DateTime endDate, Guid companyId, string remark, Guid gatherPeriodId, int examType)
        {
            DataTable table = CollectSolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = Guid.NewGuid();
            row["Code"] = code;
            row["Name"] = name;
            row["ExamType"] = examType;
            row["ValidFrom"] = startDate;
            row["ValidTo"] = endDate;
            row["UnitID"] = companyId;
            row["Remark"] = remark;
            row["FGatherPeriodId"] = gatherPeriodId == Guid.Empty ? (object)DBNull.Value : gatherPeriodId;
            row["Status"] = (int)CollectSolutionStatus.NotCalculated;
            table.Rows.Add(row);
            CollectSolutionDB.Instance.Save(table);
        }

        /// <summary>
        /// 改汇总方案的汇总期间及起止日期。
        /// </summary>
        public static void Update(Guid id, Guid gatherPeriodId, DateTime startDate, DateTime endDate)
        {
            CollectSolutionDB.UpdatePeriod(id, gatherPeriodId, startDate, endDate);
        }

        /// <summary>
        /// 修改方案的名称、编码、起止日期、说明、汇总期间和考核类型（0 员工，1 组织单元）。
        /// </summary>
        public void Update(string name, int code, DateTime startDate, DateTime endDate, string comment, Guid gatherPeriodId, int examType)
        {
            SolutionDB.UpdateCollectSolution(Id, name, code, startDate, endDate, comment, gatherPeriodId, examType);
        }

        /// <summary>
        /// 考核周期所属汇总期间的汇总方案（CollectSolutionId、PeriodName、ValidFrom、ValidTo、CollectSolutionName、UnitName、Status）。
        /// </summary>
        public static DataTable GetPeriodCollect(string periodId)
        {
            return SolutionDB.GetPeriodCollect(new Guid(periodId), false);
        }

        /// <summary>
        /// 考核周期所属汇总期间是否有已汇总计算过的方案。
        /// </summary>
        public static bool IsExistCollectSolution(Guid periodId)
        {
            return SolutionDB.GetPeriodCollect(periodId, true).Rows.Count > 0;
        }

        /// <summary>
        /// 权限范围（单元编码）内员工（isEmpExamType）或组织单元的汇总方案。
        /// </summary>
        public static ArrayList List(string[] rangeCodes, bool isEmpExamType)
        {
            return ToList(CollectSolutionDB.List(rangeCodes, isEmpExamType ? 0 : 1, Guid.Empty));
        }

        /// <summary>
        /// 同上，只取指定的方案。
        /// </summary>
        public static ArrayList List(string[] rangeCodes, bool isEmpExamType, Guid collectSolutionId)
        {
            return ToList(CollectSolutionDB.List(rangeCodes, isEmpExamType ? 0 : 1, collectSolutionId));
        }

        private static ArrayList ToList(DataTable table)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                list.Add(new CollectSolution(row));
            }
            return list;
        }

        #endregion
    }
}
