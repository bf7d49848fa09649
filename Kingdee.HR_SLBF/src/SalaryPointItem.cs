using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪点项目（HR_PL_SalaryPointItem）：薪点方案列表及单条记录所取的数据。
    /// </summary>
    public class SalaryPointItem : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_SalaryPointItem"; }
        }

        public SalaryPointItem()
        {
        }

        /// <summary>
        /// 按条件（如 "FID = '...'"）取薪点项目，列序同页面台头：FID, FCode, FName, FName_Cht, FName_En, FType（类型）,
        /// FCreateDate, FDefGradeSqlName, FSPointFieldName, FRemark, FType1（类型值，隐藏列），按代码排序
        /// </summary>
        public override DataTable GetList(string strWhere)
        {
            string strSql = "select FID, FCode, FName, FName_Cht, FName_En, FType, FCreateDate, FDefGradeSqlName, FSPointFieldName, FRemark, FType as FType1"
                + " from HR_PL_SalaryPointItem";
            if (strWhere != null && strWhere.Trim() != "")
            {
                strSql += " where " + strWhere;
            }
            return SelectTable(strSql + " order by FCode");
        }
    }
}
