using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案的名称与其周期（历史方案取自归档的周期 APD_SolutionPeriod；当前方案取自 AP_Solutions）。
    /// </summary>
    public class HistorySolution
    {
        #region 字段

        private readonly Guid _id;
        private readonly string _name;

        #endregion

        #region 构造

        private HistorySolution(Guid id, string name)
        {
            _id = id;
            _name = name;
        }

        /// <summary>
        /// 按方案 ID 取归档的方案；没有归档的周期时为 null。
        /// </summary>
        public static HistorySolution GetHistorySolution(Guid solutionId)
        {
            DataTable table = HistorySolutionDB.GetHistorySolutions("SolutionID = ?", DbUtils.MakeGuidInParam("SolutionID", solutionId));
            return table.Rows.Count == 0 ? null : FromRow(table.Rows[0]);
        }

        private static HistorySolution FromRow(DataRow row)
        {
            return new HistorySolution(DbUtils.GetGuidValue(row["SolutionID"]), DbUtils.GetStringValue(row["SolutionName"]));
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return _id; }
        }

        /// <summary>
        /// 归档周期的方案也按其 ID 取用（ObjectiveAppraisalHistoryModify 以 Guid 读 CurrentHistorySolution）。
        /// </summary>
        public static implicit operator Guid(HistorySolution solution)
        {
            return solution.Id;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 方案归档的周期（HistoryPeriod 的 ArrayList），按开始日期。
        /// </summary>
        public ArrayList HistoryPeriods
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (DataRow row in HistorySolutionDB.GetPeriods(_id).Rows)
                {
                    list.Add(HistoryPeriod.GetHistoryPeriod(DbUtils.GetGuidValue(row["PeriodID"])));
                }
                return list;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 有归档周期的方案（考核类型 examType）。归档的周期不记组织单元，rangeCodes 不限定它们。
        /// </summary>
        public static ArrayList GetHistorySolutionList(string[] rangeCodes, int examType)
        {
            return ToList(HistorySolutionDB.GetHistorySolutions("ExamType = ?", DbUtils.MakeInt32InParam("ExamType", examType)));
        }

        /// <summary>
        /// 某汇总周期中有归档周期的方案（考核类型 performerType）。
        /// </summary>
        public static ArrayList GetHistorySolutionList(int performerType, Guid gatherPeriodId)
        {
            return ToList(HistorySolutionDB.GetHistorySolutions("ExamType = ? AND FGatherPeriodId = ?",
                DbUtils.MakeInt32InParam("ExamType", performerType),
                DbUtils.MakeGuidInParam("FGatherPeriodId", gatherPeriodId)));
        }

        /// <summary>
        /// 当前的考核方案：未指定组织单元的，和所属单元编码以 rangeCodes 之一开头的。
        /// </summary>
        public static ArrayList GetCurrentSolutionList(string[] rangeCodes)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in HistorySolutionDB.GetCurrentSolutions(rangeCodes).Rows)
            {
                list.Add(new HistorySolution(DbUtils.GetGuidValue(row["ID"]), DbUtils.GetStringValue(row["Name"])));
            }
            return list;
        }

        /// <summary>
        /// 汇总周期换了 ID 后，归档周期随之改挂新的汇总周期（名称与起止日期在汇总周期中）。
        /// </summary>
        public static void UpdateGatherPeriodId(Guid oldGatherPeriodId, Guid newGatherPeriodId, string name, DateTime start, DateTime end)
        {
            HistorySolutionDB.UpdateGatherPeriodId(oldGatherPeriodId, newGatherPeriodId);
        }

        private static ArrayList ToList(DataTable table)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                list.Add(FromRow(row));
            }
            return list;
        }

        #endregion
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class GatherPeriods
    {
        /// <summary>
        /// 汇总周期中的考核周期及其方案（PeriodID、SolutionName）：考核类型为 examType、
        /// 方案未指定组织单元或单元编码以 rangeCodes 之一开头的，按方案名。
        /// </summary>
        public DataTable GetSolutionList(string gatherPeriodId, int examType, string[] rangeCodes)
        {
            return HistorySolutionDB.GetPeriodsOfGatherPeriod(new Guid(gatherPeriodId), examType, rangeCodes);
        }
    }
}
