using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核报表：报表页面拼好的查询经此执行。
    /// </summary>
    public partial class AppraisalReport
    {
        /// <summary>
        /// 执行报表页面给出的查询，返回结果表。
        /// </summary>
        public static DataTable RunSqlCommand(string sql)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            return dataTable;
        }

        /// <summary>
        /// 启用全部状态为未下达的目标：未下达（IsSendDown 为假）的目标都改为已下达。
        /// </summary>
        public static void StartObjective()
        {
            // 推断：“启用”即下达，页面不给范围，故为全部未下达的目标
            DbUtils.RunCommand("UPDATE AP_Objective SET IsSendDown = ? WHERE IsSendDown = ? OR IsSendDown IS NULL",
                DbUtils.MakeBitInParam("IsSendDown", true),
                DbUtils.MakeBitInParam("NotSendDown", false));
        }

        /// <summary>
        /// 按目标的业务完成数据公式（公式编辑页 type 0，左值 [leftRootId] 为最终得分）算考核对象的得分；公式不给得分时为 0。
        /// 右值项目 [ActualDetail!统计项目ID] 取考核对象在考核类型 examType 下业务完成数据中该项目之和（推断）。
        /// </summary>
        public static decimal Compute(Guid formulaId, Guid performerId, ExamTypeEnum examType)
        {
            System.Collections.Hashtable values = AppraisalFormula.Run(AppraisalFormula.Load(formulaId), delegate(string name)
            {
                string[] parts = AppraisalFormula.Parts(name, "ActualDetail");
                return parts == null || parts.Length < 2 ? null
                    : Kingdee.ERP.HRMS.DataAccess.AppraisalDB.CollectResultDB.SumActualItem(performerId, new Guid(parts[1]), (int)examType);
            });
            return values.ContainsKey("leftRootId") ? Convert.ToDecimal(values["leftRootId"]) : 0m;
        }
    }
}
