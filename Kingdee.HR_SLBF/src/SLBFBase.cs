using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬业务对象基类：列表显示定义（台头、列宽、对齐及 KDGrid 定义串）、参数串解析和按表取数。
    /// </summary>
    public class SLBFBase : ISLBFObject
    {
        /// <summary>
        /// 台头串
        /// </summary>
        public string Heads = "";
        /// <summary>
        /// 列宽串
        /// </summary>
        public string Widths = "";
        /// <summary>
        /// 对齐串
        /// </summary>
        public string Aligns = "";

        /// <summary>
        /// KDGridView控件定义
        /// </summary>
        public string KDGridAligns = "";
        public string KDGridFTypes = "";
        public string KDGridListItem = "";
        public string KDGridTexts = "";
        public string KDGridSingleWidths = "";

        /// <summary>
        /// 本对象的主表（GetList 所取的表）
        /// </summary>
        protected virtual string TableName
        {
            get { return ""; }
        }

        public SLBFBase()
        {
        }

        #region ISLBFObject

        /// <summary>
        /// 按条件取主表列表
        /// </summary>
        public virtual DataTable GetList(string strWhere)
        {
            string strSql = "select * from " + TableName;
            if (strWhere != null && strWhere.Trim() != "")
            {
                strSql += " where " + strWhere;
            }
            return SelectTable(strSql);
        }

        /// <summary>
        /// 按附加条件取主表数据
        /// </summary>
        public virtual DataTable GetAnyTable(string filter)
        {
            return SelectTable("select * from " + TableName + " where 1=1 " + (filter ?? ""));
        }

        #endregion

        /// <summary>
        /// 获取按Name存放参数：argStr 按 rowSplit 分行，每行按 colSplit 分为名称和值，名称不分大小写。
        /// </summary>
        /// <param name="Name">参数名</param>
        /// <param name="argStr">参数字符串</param>
        /// <param name="defVal">默认值</param>
        /// <param name="colSplit">名称与值的分隔符</param>
        /// <param name="rowSplit">行分隔符</param>
        public string GetFromArgStr(string Name, string argStr, string defVal, string colSplit, string rowSplit)
        {
            string sRet = defVal;
            foreach (string sArg in argStr.Split(new string[] { rowSplit }, StringSplitOptions.None))
            {
                int pos = sArg.IndexOf(colSplit);
                if (pos >= 0 && sArg.Substring(0, pos).Trim().ToLower() == Name.ToLower())
                {
                    sRet = sArg.Substring(pos + colSplit.Length);
                    break;
                }
            }
            return sRet;
        }

        /// <summary>
        /// 按Name取参数：页面提交的数据串，每行 "名称\t值"，行间以 "\n" 分隔；没有时为空串。
        /// </summary>
        public string GetFromArgStr(string Name, string argStr)
        {
            return GetFromArgStr(Name, argStr, "", "\t", "\n");
        }

        /// <summary>
        /// 取某类公共选项（TextField 显示文本, ValueField 值），如 "PutDateUnit" 薪酬项目的时间单位，按顺序
        /// </summary>
        public DataTable GetPublicDataByCateType(string cateType)
        {
            return SelectTable("select FText as TextField, FValue as ValueField from HR_PL_PublicData where FCateType = ? order by FIndex",
                TextParam("FCateType", cateType));
        }

        #region 数据访问

        protected static DataTable SelectTable(string strSql, params IDbDataParameter[] prams)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt, prams);
            return dt;
        }

        protected static object Scalar(string strSql, params IDbDataParameter[] prams)
        {
            return DbUtils.RunScalarCommand(strSql, prams);
        }

        protected static void Execute(string strSql, params IDbDataParameter[] prams)
        {
            DbUtils.RunCommand(strSql, prams);
        }

        protected static IDbDataParameter GuidParam(string name, Guid value)
        {
            return DbUtils.MakeGuidInParam(name, value);
        }

        protected static IDbDataParameter TextParam(string name, string value)
        {
            return DbUtils.MakeNVarCharInParam(name, value ?? "", 500);
        }

        protected static IDbDataParameter IntParam(string name, int value)
        {
            return DbUtils.MakeInt32InParam(name, value);
        }

        protected static IDbDataParameter DateParam(string name, string value)
        {
            IDbDataParameter p = DbUtils.MakeDateTimeInParam(name, DateTime.Now);
            p.Value = (value == null || value.Trim() == "") ? (object)DBNull.Value : Convert.ToDateTime(value);
            return p;
        }

        /// <summary>
        /// 电子表格单元类型串中日期列的类型：cellTypes 以 | 分隔，未带类型（无 "="）的字段在 dt 中为日期列时改为 "字段=Date"
        /// </summary>
        public static string ReplaceSpreadDateType(DataTable dt, string cellTypes)
        {
            string[] types = cellTypes.Split('|');
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i].IndexOf('=') < 0 && dt.Columns.Contains(types[i]) && dt.Columns[types[i]].DataType == typeof(DateTime))
                {
                    types[i] = types[i] + "=Date";
                }
            }
            return string.Join("|", types);
        }

        /// <summary>
        /// 给薪酬表加一列（已有则不加）：薪酬项目的 FEmpField、薪酬属性的 "表!字段"、薪点项目的 FSPointFieldName。
        /// 列名取自这些定义，小写并加引号，同页面 SQL 中 [名称] 的写法。
        /// </summary>
        protected static void EnsureColumn(string table, string column, string sqlType)
        {
            if (column == null || column.Trim() == "")
            {
                return;
            }
            Execute("alter table " + table + " add column if not exists \"" + column.Trim().ToLowerInvariant().Replace("\"", "") + "\" " + sqlType);
        }

        /// <summary>
        /// 列名的 SQL 写法（同 EnsureColumn）
        /// </summary>
        protected static string Col(string column)
        {
            return "\"" + column.Trim().ToLowerInvariant().Replace("\"", "") + "\"";
        }

        protected static IDbDataParameter DecimalParam(string name, object value)
        {
            IDbDataParameter p = DbUtils.MakeDecimalInParam(name, 0m);
            p.Value = value == null || value.ToString().Trim() == "" ? (object)DBNull.Value : Convert.ToDecimal(value);
            return p;
        }

        protected static IDbDataParameter ObjectGuidParam(string name, object value)
        {
            IDbDataParameter p = DbUtils.MakeGuidInParam(name, Guid.Empty);
            p.Value = value == null || value == DBNull.Value || value.ToString().Trim() == "" ? (object)DBNull.Value : new Guid(value.ToString());
            return p;
        }

        #endregion
    }
}
