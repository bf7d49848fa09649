using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪点项目数据：薪点项目（HR_PL_SalaryPointItem）下的各个取值，薪点标准（HR_PL_SPStandard.FSPointDataID）按它定额。
    /// </summary>
    public class SalaryPointItemData : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_SPointItemData"; }
        }

        public SalaryPointItemData()
        {
        }

        /// <summary>
        /// 按条件（如 "FSPItemID = '...'"）取薪点项目数据：FID, FSPItemID, FCode, FName, FName_Cht, FName_En, FRemark，
        /// 以及是否已被薪点标准使用 FisUsedName（是/否），按代码排序
        /// </summary>
        public override DataTable GetList(string strWhere)
        {
            string strSql = "select FID, FSPItemID, FCode, FName, FName_Cht, FName_En, FRemark,"
                + " case when exists (select 1 from HR_PL_SPStandard S where S.FSPointDataID = HR_PL_SPointItemData.FID) then '是' else '否' end as FisUsedName"
                + " from HR_PL_SPointItemData";
            if (strWhere != null && strWhere.Trim() != "")
            {
                strSql += " where " + strWhere;
            }
            return SelectTable(strSql + " order by FCode");
        }
    }
}
