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

        #region 职员属性的维护（SLDataDispose）

        /// <summary>
        /// 属性在薪酬记录表中的列名："表!字段"（同 SLFilterXml 中的 [表!字段]）
        /// </summary>
        internal static string PropColumn(object sqlTableName, object sqlFieldName)
        {
            return sqlTableName + "!" + sqlFieldName;
        }

        /// <summary>
        /// 属性表（SqlFieldName "表!字段", FDataType, FLength, FPrecision）中各属性在薪酬记录表中的列（没有的加上）
        /// </summary>
        internal static DataTable AddPropColumns(DataTable props)
        {
            foreach (DataRow dr in props.Rows)
            {
                EnsureColumn("HR_PL_SalaryLayout_DefProp", dr["SqlFieldName"].ToString(), SqlType(Convert.ToString(dr["FDataType"]),
                    dr["FLength"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FLength"]), dr["FPrecision"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FPrecision"])));
            }
            return props;
        }

        /// <summary>
        /// 数据库类型名对应的列类型（长度、精度按属性的设置）
        /// </summary>
        internal static string SqlType(string dataType, int length, int precision)
        {
            switch ((dataType ?? "").Trim().ToLower())
            {
                case "int":
                case "smallint":
                case "tinyint":
                case "bigint":
                case "bit":
                    return "int";
                case "decimal":
                case "numeric":
                case "money":
                case "float":
                case "real":
                    return "numeric(18, " + Math.Max(0, Math.Min(precision, 8)) + ")";
                case "datetime":
                case "smalldatetime":
                case "date":
                    return "timestamp";
                case "uniqueidentifier":
                case "guid":
                    return "uuid";
                default:
                    return "varchar(" + (length > 0 ? length : 255) + ")";
            }
        }

        /// <summary>
        /// 保存职员属性：lst 为 属性ID, 是否显示, 顺序, SqlTF, 数据类型, 长度, 精度。新的属性在薪酬记录表
        /// HR_PL_SalaryLayout_DefProp 中加一列 "表!字段"。
        /// </summary>
        public void EmpAtbSave(params object[] lst)
        {
            Guid id = (Guid)lst[0];
            IDbDataParameter[] values = new IDbDataParameter[] { IntParam("FisVisibled", Convert.ToInt32(lst[1])), TextParam("FSqlTF", Convert.ToString(lst[3])),
                IntParam("FLength", Convert.ToInt32(lst[5])), IntParam("FPrecision", Convert.ToInt32(lst[6])), GuidParam("FID", id) };
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_EntityProp where FID = ?", GuidParam("FID", id))) > 0)
            {
                Execute("update HR_PL_EntityProp set FisVisibled = ?, FSqlTF = ?, FLength = ?, FPrecision = ? where FID = ?", values);
            }
            else
            {
                Execute("insert into HR_PL_EntityProp (FisVisibled, FSqlTF, FLength, FPrecision, FID) values (?, ?, ?, ?, ?)", values);
            }
            Execute("update HR_V_PL_EntityPropPool set FIndex = ? where FID = ?", IntParam("FIndex", Convert.ToInt32(lst[2])), GuidParam("FID", id));
            DataTable pool = SelectTable("select FSqlTableName, FSqlFieldName from HR_V_PL_EntityPropPool where FID = ?", GuidParam("FID", id));
            if (pool.Rows.Count > 0)
            {
                EnsureColumn("HR_PL_SalaryLayout_DefProp", PropColumn(pool.Rows[0]["FSqlTableName"], pool.Rows[0]["FSqlFieldName"]),
                    SqlType(Convert.ToString(lst[4]), Convert.ToInt32(lst[5]), Convert.ToInt32(lst[6])));
            }
        }

        /// <summary>
        /// 删除职员属性：lst 为 属性ID, 是否显示, 顺序, SqlTF, 数据类型, 长度, 名称。已被薪酬方案使用的不删除。返回结果文字。
        /// </summary>
        public string EmpAtbDel(params object[] lst)
        {
            Guid id = (Guid)lst[0];
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_VersionProperty where FPropertyID = ?", GuidParam("FPropertyID", id))) > 0)
            {
                return "删除失败，该属性已被薪酬方案使用";
            }
            Execute("delete from HR_PL_EntityProp where FID = ?", GuidParam("FID", id));
            return "删除成功";
        }

        /// <summary>
        /// 可加入的职员属性（属性池中尚未加入的）：FID, 表名, 字段名, sys_table_name, sys_field_name, FDataType, FLength
        /// </summary>
        public DataTable GetEmpPropertyF7(string args)
        {
            return SelectTable("select P.FID, coalesce(T.Name, P.FSqlTableName) as FTableName, P.FFieldName, P.FSqlTableName, P.FSqlFieldName, P.FDataType, 0 as FLength"
                + " from HR_V_PL_EntityPropPool P left join HRMS_Tables T on T.sys_table_name = P.FSqlTableName"
                + " where not exists (select 1 from HR_PL_EntityProp E where E.FID = P.FID) order by P.FIndex");
        }

        /// <summary>
        /// 已加入的职员属性：FID, 表名, 字段名, SqlTF, Atb（记录表中的列 "表!字段"）, FDataType, FLength, FPrecision
        /// </summary>
        public DataTable GetEmpAtbF7(string args)
        {
            return SelectTable("select P.FID, coalesce(T.Name, P.FSqlTableName) as FTableName, P.FFieldName, E.FSqlTF, P.FSqlTableName || '!' || P.FSqlFieldName as Atb,"
                + " P.FDataType, E.FLength, E.FPrecision from HR_PL_EntityProp E inner join HR_V_PL_EntityPropPool P on P.FID = E.FID"
                + " left join HRMS_Tables T on T.sys_table_name = P.FSqlTableName order by P.FIndex");
        }

        #endregion
    }
}
