using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 绩效等级转换：按期间（归档的考核周期或汇总方案）取结果所属的期间。
    /// 转换的计算（StartCalculate）没有写：没有文件给出公式右边的取数项。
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
    }
}
