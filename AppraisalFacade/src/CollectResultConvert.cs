using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 绩效等级转换：按期间（归档的考核周期或汇总方案）取结果所属的期间。
    /// 转换（StartCalculate）对期间未审核的结果执行绩效等级公式。
    /// </summary>
    public class CollectResultConvert
    {
        private static readonly CollectResultConvert _instance = new CollectResultConvert();

        private CollectResultConvert()
        {
        }

        public static CollectResultConvert Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 结果所属的期间；没有时为 null。
        /// </summary>
        public BasePeriod GetPeriod(Guid id)
        {
            return BasePeriod.GetBasePeriod(id);
        }

        /// <summary>
        /// 绩效等级转换：对期间每个未审核的结果执行绩效等级公式（左值 [LeftRootId] 为绩效等级），记下得到的等级。
        /// 公式的右值项目为结果的三项得分，以汇总项目的 ID 命名：[目标得分 ID]、[360度考核得分 ID]、[周期总分 ID]（推断）。
        /// </summary>
        public void StartCalculate(BasePeriod basePeriod, Guid formulaId)
        {
            Kingdee.GARTEDOR.Operator objOperator = AppraisalFormula.Load(formulaId);
            foreach (DataRow result in CollectResult.List(basePeriod.Id).Rows)
            {
                if (DbUtils.GetInt32Value(result["IsAuditing"], 0) == 1)
                {
                    continue;
                }
                Hashtable values = AppraisalFormula.Run(objOperator, delegate(string name)
                {
                    int index = Array.IndexOf(CollectFormula.ItemIds, ToGuid(name));
                    return index < 0 ? null : result[new string[] { "ObjectiveScore", "SurveyScore", "TotalScore" }[index]];
                });
                if (values.ContainsKey("LeftRootId"))
                {
                    CollectResultDB.SetLevel(DbUtils.GetInt32Value(result["IsCollect"], 0) == 1, DbUtils.GetGuidValue(result["ID"]),
                        Convert.ToString(values["LeftRootId"]));
                }
            }
        }

        private static Guid ToGuid(string name)
        {
            Guid id;
            return Guid.TryParse(name, out id) ? id : Guid.Empty;
        }
    }
}
