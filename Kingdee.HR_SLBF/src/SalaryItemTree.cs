using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬项目树：供选择的薪酬项目（HR_PL_SLItem 及其工资项目名称）。
    /// </summary>
    public class SalaryItemTree : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_SLItem"; }
        }

        public SalaryItemTree()
        {
        }

        /// <summary>
        /// 有效的薪酬项目：FID（HR_PL_SLItem.FID）, FItemName，按工资项目ID排序
        /// </summary>
        public DataTable GetSalaryItemTree()
        {
            return SalaryItem.GetValidSalaryItem();
        }
    }
}
