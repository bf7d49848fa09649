using System;
using System.Collections;
using System.Data;
using System.Text;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 定级修订与定级报表：按过滤方案（SchemaSession 的 SqlSelect/SqlWhere/SqlOrder/SqlWhereAdvance）取职员在定级定薪版本中的薪酬记录
    /// （HR_PL_SalaryLayout_DefProp，连同定级 HR_PL_DefGrade、金额 HR_PL_SalaryLayout_DefAmount 和职员 HR_V_SLDefGradeCalc_EmployeeInfo），
    /// 修改定级并审核。SqlWhereAdvance 为高级条件页的 "~" 串：6 组织单元代码，7 定级定薪版本ID（同方案 HighLevels）。
    /// </summary>
    public class SLGradeModify : SLBFBase
    {
        /// <summary>
        /// 薪酬记录及其定级、金额和职员的联接
        /// </summary>
        internal const string LayoutFrom = " from HR_PL_SalaryLayout_DefProp"
            + " left join HR_PL_DefGrade on HR_PL_DefGrade.FID = HR_PL_SalaryLayout_DefProp.FID"
            + " left join HR_PL_SalaryLayout_DefAmount on HR_PL_SalaryLayout_DefAmount.FID = HR_PL_SalaryLayout_DefProp.FID"
            + " left join HR_V_SLDefGradeCalc_EmployeeInfo on HR_V_SLDefGradeCalc_EmployeeInfo.EM_ID = HR_PL_SalaryLayout_DefProp.EM_ID";

        public SLGradeModify()
        {
        }

        /// <summary>
        /// 方案字段串（SchemaConvert.GetSqlSelect："表.字段 AS [显示名],..."）的各列：[0] 表.字段（方括号去掉）, [1] 显示名
        /// </summary>
        public static ArrayList SelectColumns(string sqlSelect)
        {
            ArrayList list = new ArrayList();
            int depth = 0, start = 0;
            string s = sqlSelect ?? "";
            for (int i = 0; i <= s.Length; i++)
            {
                if (i < s.Length && (s[i] == '(' || s[i] == '['))
                {
                    depth++;
                }
                else if (i < s.Length && (s[i] == ')' || s[i] == ']'))
                {
                    depth--;
                }
                else if (i == s.Length || (s[i] == ',' && depth == 0))
                {
                    string part = s.Substring(start, i - start).Trim();
                    start = i + 1;
                    if (part == "")
                    {
                        continue;
                    }
                    int pos = part.ToUpper().LastIndexOf(" AS ");
                    string expr = pos > 0 ? part.Substring(0, pos).Trim() : part;
                    string show = pos > 0 ? part.Substring(pos + 4).Trim().Trim('[', ']') : part;
                    list.Add(new string[] { expr.Replace("[", "").Replace("]", ""), show });
                }
            }
            return list;
        }

        /// <summary>
        /// 以逗号分隔的 GUID 串的 SQL 列表（每个都按 GUID 解析，空串得到一个不存在的值）
        /// </summary>
        public static string GuidList(string ids)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string id in (ids ?? "").Split(','))
            {
                if (id.Trim() != "")
                {
                    sb.Append((sb.Length > 0 ? "," : "") + "'" + new Guid(id.Trim()).ToString() + "'");
                }
            }
            return sb.Length > 0 ? sb.ToString() : "'" + Guid.Empty + "'";
        }

        /// <summary>
        /// 以逗号分隔的整数串（职员的 FItemID）的 SQL 列表（空串得到 null，不匹配任何行）
        /// </summary>
        internal static string IntList(string ids)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string id in ids.Split(','))
            {
                if (id.Trim() != "")
                {
                    sb.Append((sb.Length > 0 ? "," : "") + int.Parse(id.Trim()));
                }
            }
            return sb.Length > 0 ? sb.ToString() : "null";
        }

        /// <summary>
        /// 方案的一列在结果中的字段名：表.字段
        /// </summary>
        internal static string FieldName(string expr)
        {
            return expr.Replace("\"", "");
        }

        /// <summary>
        /// 列的 SQL 写法：表.字段 中的字段加引号（属性列名含 "!"）
        /// </summary>
        internal static string ExprSql(string expr)
        {
            int pos = expr.IndexOf('.');
            return pos > 0 ? expr.Substring(0, pos) + "." + Col(expr.Substring(pos + 1)) : expr;
        }

        /// <summary>
        /// 按方案取薪酬记录：FID, 方案各列（字段名为 表.字段）, FDefGradeState, FDefValueState。
        /// amountOfGrade 为真时定级列显示所定薪点标准的金额（报表），否则为薪点标准ID（修订）。
        /// </summary>
        internal static DataTable LayoutData(string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance, string[] ranges, bool amountOfGrade)
        {
            StringBuilder sql = new StringBuilder("select HR_PL_SalaryLayout_DefProp.FID as \"FID\"");
            foreach (string[] col in SelectColumns(sqlSelect))
            {
                string expr = ExprSql(col[0]);
                if (amountOfGrade && col[0].ToLower().StartsWith("hr_pl_defgrade."))
                {
                    expr = "(select S.FAmount from HR_PL_SPStandard S where S.FID = " + expr + ")";
                }
                sql.Append(", " + expr + " as " + Col(FieldName(col[0])));
            }
            sql.Append(", HR_PL_SalaryLayout_DefProp.FDefGradeState as \"FDefGradeState\", HR_PL_SalaryLayout_DefProp.FDefValueState as \"FDefValueState\"");
            sql.Append(LayoutFrom + " where HR_PL_SalaryLayout_DefProp.FBillID is null");
            ArrayList prams = new ArrayList();
            string[] advance = (sqlWhereAdvance ?? "").Split('~');
            Guid version;
            if (advance.Length > 7 && Guid.TryParse(advance[7].Trim(), out version))
            {
                sql.Append(" and HR_PL_SalaryLayout_DefProp.FVersionID = ?");
                prams.Add(GuidParam("FVersionID", version));
            }
            if (advance.Length > 6 && advance[6].Trim() != "")
            {
                sql.Append(RangeSql(new string[] { advance[6].Trim() }, "HR_V_SLDefGradeCalc_EmployeeInfo.K3UnitCode", prams));
            }
            sql.Append(RangeSql(ranges, "HR_V_SLDefGradeCalc_EmployeeInfo.K3UnitCode", prams));
            if (sqlWhere != null && sqlWhere.Trim() != "")
            {
                sql.Append(" and (" + sqlWhere + ")");
            }
            sql.Append(" order by " + (sqlOrder != null && sqlOrder.Trim() != "" ? sqlOrder : "HR_V_SLDefGradeCalc_EmployeeInfo.Code"));
            return SelectTable(sql.ToString(), (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
        }

        /// <summary>
        /// 权限范围（组织单元代码，含下级）的条件；没有范围时不限
        /// </summary>
        internal static string RangeSql(string[] ranges, string codeField, ArrayList prams)
        {
            if (ranges == null || ranges.Length == 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(" and (1=0");
            for (int i = 0; i < ranges.Length; i++)
            {
                sb.Append(" or " + codeField + " = ? or " + codeField + " like ?");
                prams.Add(TextParam("Range" + i, ranges[i]));
                prams.Add(TextParam("RangeLike" + i, ranges[i] + ".%"));
            }
            return sb.Append(")").ToString();
        }

        /// <summary>
        /// 方案各列的台头、字段和列宽：[0] 台头, [1] 字段, [2] 电子表格列宽, [3] 是否锁定（Y/N：只有定级列可改）, [4] 报表列宽。
        /// 第一列为记录ID FID（隐藏、锁定）。
        /// </summary>
        public string[] getKDSpreadPropStr(string type, string sqlSelect, string sqlWhereAdvance)
        {
            StringBuilder heads = new StringBuilder("FID"), fields = new StringBuilder("FID"), widths = new StringBuilder("0"), locks = new StringBuilder("Y");
            foreach (string[] col in SelectColumns(sqlSelect))
            {
                heads.Append("|" + col[1]);
                fields.Append("|" + FieldName(col[0]));
                widths.Append("|80");
                locks.Append(col[0].ToLower().StartsWith("hr_pl_defgrade.") ? "|N" : "|Y");
            }
            return new string[] { heads.ToString(), fields.ToString(), widths.ToString(), locks.ToString(), widths.ToString() };
        }

        /// <summary>
        /// 定级修订的数据（定级列为薪点标准ID）
        /// </summary>
        public DataTable GetKDSpreadDataA(string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance, string[] ranges)
        {
            return LayoutData(sqlSelect, sqlWhere, sqlOrder, sqlWhereAdvance, ranges, false);
        }

        /// <summary>
        /// 定级报表的数据（定级列为所定薪点标准的金额）
        /// </summary>
        public DataTable GetKDSpreadData(string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance, string[] ranges)
        {
            return LayoutData(sqlSelect, sqlWhere, sqlOrder, sqlWhereAdvance, ranges, true);
        }

        /// <summary>
        /// 修改一条记录的一项：lst 为 记录ID, 表名, 字段名, 值。只改记录表中已有的列；已审核的记录不能修改。
        /// </summary>
        internal static void EditSave(string table, string auditField, object[] lst, IDbDataParameter value)
        {
            Guid id = (Guid)lst[0];
            string field = lst[2].ToString().Trim();
            if (!string.Equals(lst[1].ToString().Trim(), table, StringComparison.OrdinalIgnoreCase)
                || Convert.ToInt32(Scalar("select count(*) from information_schema.columns where table_name = lower(?) and column_name = lower(?)",
                    TextParam("Table", table), TextParam("Field", field))) == 0)
            {
                throw new ApplicationException("没有该薪酬项目：" + lst[1] + "." + field);
            }
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_SalaryLayout_DefProp where FID = ? and " + auditField + " = 1", GuidParam("FID", id))) > 0)
            {
                throw new ApplicationException("记录已经审核，不能修改");
            }
            if (Convert.ToInt32(Scalar("select count(*) from " + table + " where FID = ?", GuidParam("FID", id))) == 0)
            {
                Execute("insert into " + table + " (FID) values (?)", GuidParam("FID", id));
            }
            Execute("update " + table + " set " + Col(field) + " = ? where FID = ?", value, GuidParam("FID", id));
        }

        /// <summary>
        /// 修改定级：lst 为 记录ID, 表名（HR_PL_DefGrade）, 字段名（薪酬项目的 FEmpField）, 薪点标准ID
        /// </summary>
        public void SLSalaryGradeEditSave(params object[] lst)
        {
            EditSave("HR_PL_DefGrade", "FDefGradeState", lst, GuidParam("Value", (Guid)lst[3]));
        }

        /// <summary>
        /// 审核/反审核（状态 1/0）一条记录的一项：lst 为 记录ID, 状态, 操作用户ID；返回结果文字
        /// </summary>
        internal static string Audit(string auditField, object[] lst)
        {
            int status = Convert.ToInt32(lst[1]);
            Execute("update HR_PL_SalaryLayout_DefProp set " + auditField + " = ? where FID = ?", IntParam("Status", status), GuidParam("FID", (Guid)lst[0]));
            return status == 1 ? "审核成功" : "反审核成功";
        }

        /// <summary>
        /// 定级审核/反审核：lst 为 记录ID, 状态（1 审核，0 反审核）, 操作用户ID
        /// </summary>
        public string SLGradeAudit(object[] lst)
        {
            return Audit("FDefGradeState", lst);
        }
    }

    /// <summary>
    /// 定薪修订与定薪报表：同 SLGradeModify，修改的是金额表 HR_PL_SalaryLayout_DefAmount 的项目金额。
    /// </summary>
    public class SLSalaryModify : SLBFBase
    {
        public SLSalaryModify()
        {
        }

        /// <summary>
        /// [0] 台头, [1] 字段（金额列带 "=Float"）, [2] 电子表格列宽, [3] 报表列宽, [4] 报表对齐（金额右对齐 2，其他 1）
        /// </summary>
        public string[] getKDSpreadPropStr(string type, string sqlSelect, string sqlWhereAdvance)
        {
            StringBuilder heads = new StringBuilder("FID"), fields = new StringBuilder("FID"), widths = new StringBuilder("0"), aligns = new StringBuilder("1");
            foreach (string[] col in SLGradeModify.SelectColumns(sqlSelect))
            {
                bool amount = col[0].ToLower().StartsWith("hr_pl_salarylayout_defamount.");
                heads.Append("|" + col[1]);
                fields.Append("|" + SLGradeModify.FieldName(col[0]) + (amount ? "=Float" : ""));
                widths.Append("|80");
                aligns.Append(amount ? "|2" : "|1");
            }
            return new string[] { heads.ToString(), fields.ToString(), widths.ToString(), widths.ToString(), aligns.ToString() };
        }

        public DataTable GetKDSpreadDataA(string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance, string[] ranges)
        {
            return SLGradeModify.LayoutData(sqlSelect, sqlWhere, sqlOrder, sqlWhereAdvance, ranges, false);
        }

        public DataTable GetKDSpreadData(string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance, string[] ranges)
        {
            return SLGradeModify.LayoutData(sqlSelect, sqlWhere, sqlOrder, sqlWhereAdvance, ranges, true);
        }

        /// <summary>
        /// 修改金额：lst 为 记录ID, 表名（HR_PL_SalaryLayout_DefAmount）, 字段名（薪酬项目的 FEmpField）, 金额
        /// </summary>
        public void SLSalaryGradeEditSave(params object[] lst)
        {
            SLGradeModify.EditSave("HR_PL_SalaryLayout_DefAmount", "FDefValueState", lst, DecimalParam("Value", lst[3]));
        }

        /// <summary>
        /// 定薪审核/反审核：审核后记录的金额启用（FStatus 5，推断），反审核回到计划（1）
        /// </summary>
        public string SLSalaryAudit(object[] lst)
        {
            int status = Convert.ToInt32(lst[1]);
            Execute("update HR_PL_SalaryLayout_DefAmount set FStatus = ?, FEnabledDate = ?, FValidDate = coalesce(FValidDate, ?) where FID = ?",
                IntParam("FStatus", status == 1 ? (int)OperateStatus.Enabled : (int)OperateStatus.Plan),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("FEnabledDate", DateTime.Now), Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("FValidDate", DateTime.Today),
                GuidParam("FID", (Guid)lst[0]));
            return SLGradeModify.Audit("FDefValueState", lst);
        }
    }
}
