using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬属性（职员属性，HR_PL_EntityProp）：属性池 HR_V_PL_EntityPropPool 中的字段及其在薪酬中的显示设置。
    /// </summary>
    public class EntityProp : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_EntityProp"; }
        }

        public EntityProp()
        {
        }

        /// <summary>
        /// 取某类人员的属性，列同页面 SLEmpAtb：FTableName, FFieldName, FisFixed, FisVisibled, FIndex, SqlTF, FDataType,
        /// FLength, FID, FPrecision，按 FIndex 排序。类别为属性池的业务类型 FBusinessTypeID（推断）。
        /// </summary>
        public DataTable GetEmpAtb(Guid cateID)
        {
            return SelectTable("select coalesce(T.Name, P.FSqlTableName) as FTableName, P.FFieldName, E.FIsFixed as FisFixed, E.FisVisibled, P.FIndex,"
                + " E.FSqlTF as SqlTF, P.FDataType, E.FLength, E.FID, E.FPrecision"
                + " from HR_PL_EntityProp E inner join HR_V_PL_EntityPropPool P on P.FID = E.FID"
                + " left join HRMS_Tables T on T.sys_table_name = P.FSqlTableName"
                + " where P.FBusinessTypeID = ? order by P.FIndex",
                GuidParam("FBusinessTypeID", cateID));
        }
    }
}
