using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 定级：按定级方案（过滤方案，HighLevels 的 10 定级定薪版本、11 薪酬标准版本、12 定级规则）给方案中的职员在定级定薪版本中
    /// 建薪酬记录并定级；薪酬单据的记录（InertSalaryHistory 等）也在这里建。
    /// </summary>
    public class DefSLItemGrade : SLBFBase
    {
        public DefSLItemGrade()
        {
        }

        /// <summary>
        /// 版本（ID 串）：FID, FCode, FName, FState, FVerType；ID 不是 GUID 或不存在时为空表
        /// </summary>
        public DataTable GetVerList(string verID)
        {
            Guid id;
            Guid.TryParse((verID ?? "").Trim(), out id);
            return SelectTable("select FID, FCode, FName, FState, FVerType from HR_PL_Version where FID = ?", GuidParam("FID", id));
        }

        /// <summary>
        /// 薪酬属性是否（仍）存在：定级方案的显示项目为 "表,字段,名称,选中"（SLFilterXml 定级方案的属性项目 table、field 为属性的
        /// FSqlTableName、FSqlFieldName），propID、mainFormID 即属性的表和字段
        /// </summary>
        public bool IsDefPropExist(string propID, string mainFormID)
        {
            return Convert.ToInt32(Scalar("select count(*) from HR_PL_EntityProp E inner join HR_V_PL_EntityPropPool P on P.FID = E.FID"
                + " where lower(P.FSqlTableName) = lower(?) and lower(P.FSqlFieldName) = lower(?)",
                TextParam("Table", propID.Trim()), TextParam("Field", mainFormID.Trim().Trim('[', ']')))) > 0;
        }

        /// <summary>
        /// 定级方案中的职员（方案条件取 HR_V_SLDefGradeCalc_EmployeeInfo，ranges 为以逗号分隔的组织单元代码）：EM_ID, Code, Name
        /// </summary>
        public DataTable GetEmsListBySchemaID(Guid schemaID, Guid gradeVerID, string ranges)
        {
            FilterSchema fs = new FilterSchema(schemaID);
            string where = fs.Content == null ? "" : SchemaConvert.GetSqlWhere(fs.Content);
            ArrayList prams = new ArrayList();
            string sql = "select EM_ID, Code, Name from HR_V_SLDefGradeCalc_EmployeeInfo where 1=1"
                + SLGradeModify.RangeSql((ranges ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), "HR_V_SLDefGradeCalc_EmployeeInfo.K3UnitCode", prams);
            if (where.Trim() != "")
            {
                sql += " and (" + where + ")";
            }
            return SelectTable(sql + " order by Code", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
        }

        /// <summary>
        /// 方案中的职员在定级定薪版本中定级状态为 state 的：EM_ID, Name
        /// </summary>
        public DataTable GetAllAuditEmsBySchemaID(Guid schemaID, Guid gradeVerID, string ranges, int state)
        {
            DataTable emps = GetEmsListBySchemaID(schemaID, gradeVerID, ranges);
            DataTable dt = SelectTable("select A.EM_ID, E.Name from HR_PL_SalaryLayout_DefProp A inner join HM_Employees E on E.EM_ID = A.EM_ID"
                + " where A.FVersionID = ? and A.FBillID is null and A.FDefGradeState = ?", GuidParam("FVersionID", gradeVerID), IntParam("State", state));
            DataTable result = dt.Clone();
            foreach (DataRow dr in dt.Rows)
            {
                if (emps.Select("EM_ID = '" + dr["EM_ID"] + "'").Length > 0)
                {
                    result.ImportRow(dr);
                }
            }
            return result;
        }

        /// <summary>
        /// 定级计算：给职员（emps 的 EM_ID）在定级定薪版本中建记录（已有的沿用，定级已审核的不算），记下属性，按定级规则定级。
        /// 规则（定薪公式，HR_PUB_Formula.Content）中的右值项目为薪酬属性名称（其值为职员的属性值），左值项目 "薪酬项目名.薪点项目名"
        /// 的值为薪点数据名称：该项目在薪酬标准版本中薪点数据都相同的标准行即为所定的级（推断：编辑器的左值树为 项目→薪点项目）。
        /// 返回 ""；没有职员时 "EmNotExist:…"，版本或规则不对时 "OpError:…"。
        /// </summary>
        public string DefGradeCalculate(Guid schemaID, DataTable emps)
        {
            string[] highLevels = new FilterSchema(schemaID).HighLevels.Split('~');
            Guid gradeVerID = new Guid(highLevels[10]), spVerID = new Guid(highLevels[11]);
            if (emps == null || emps.Rows.Count == 0)
            {
                return "EmNotExist:没有符合定级方案条件的职员！";
            }
            object content = Scalar("select Content from HR_PUB_Formula where ID = ?", GuidParam("ID", new Guid(highLevels[12])));
            Kingdee.GARTEDOR.Operator rule = new Kingdee.GARTEDOR.Operator();
            rule.Formula = Convert.ToString(content);
            if (!rule.SyntaxCheck())
            {
                return "OpError:定级规则有误：" + rule.SyntaxError.Message;
            }
            Execute("update HR_PL_Version set FStandardVerID = ? where FID = ?", GuidParam("FStandardVerID", spVerID), GuidParam("FID", gradeVerID));
            DataTable props = SalaryPointstandard.GetSchemeProperty(spVerID);
            ArrayList tables = new ArrayList(), fields = new ArrayList();
            foreach (DataRow p in props.Rows)
            {
                tables.Add(p["FSqlTableName"].ToString());
                fields.Add(p["FSqlFieldName"].ToString());
            }
            foreach (DataRow emp in emps.Rows)
            {
                Guid emID = (Guid)emp["EM_ID"];
                DataTable rec = SelectTable("select FID, FDefGradeState from HR_PL_SalaryLayout_DefProp where FVersionID = ? and EM_ID = ? and FBillID is null",
                    GuidParam("FVersionID", gradeVerID), GuidParam("EM_ID", emID));
                if (rec.Rows.Count > 0 && Convert.ToInt32(rec.Rows[0]["FDefGradeState"]) == 1)
                {
                    continue;
                }
                Guid recID = rec.Rows.Count > 0 ? (Guid)rec.Rows[0]["FID"] : Guid.NewGuid();
                if (rec.Rows.Count == 0)
                {
                    InertSalaryHistory(recID, Guid.Empty, emID, gradeVerID, 0, Guid.Empty);
                }
                CopyProps(recID, emID, tables, fields);
                Grade(rule, recID, props, spVerID);
            }
            return "";
        }

        /// <summary>
        /// 按规则给一条记录定级
        /// </summary>
        private static void Grade(Kingdee.GARTEDOR.Operator rule, Guid recID, DataTable props, Guid spVerID)
        {
            DataTable values = SelectTable("select * from HR_PL_SalaryLayout_DefProp where FID = ?", GuidParam("FID", recID));
            foreach (DictionaryEntry de in rule)
            {
                Kingdee.GARTEDOR.Item item = (Kingdee.GARTEDOR.Item)de.Value;
                if (item.LValue)
                {
                    continue;
                }
                foreach (DataRow p in props.Rows)
                {
                    string col = EntityProp.PropColumn(p["FSqlTableName"], p["FSqlFieldName"]).ToLowerInvariant();
                    if (string.Equals(p["FFieldName"].ToString(), item.Name, StringComparison.OrdinalIgnoreCase) && values.Columns.Contains(col))
                    {
                        item.Data.Value = values.Rows[0][col];
                    }
                }
            }
            rule.Execute();
            Hashtable byItem = new Hashtable();
            foreach (DictionaryEntry de in rule)
            {
                Kingdee.GARTEDOR.Item item = (Kingdee.GARTEDOR.Item)de.Value;
                int dot = item.Name.LastIndexOf('.');
                if (item.LValue && !item.LValueNull && dot > 0)
                {
                    string itemName = item.Name.Substring(0, dot);
                    if (byItem[itemName] == null)
                    {
                        byItem[itemName] = new Hashtable();
                    }
                    ((Hashtable)byItem[itemName])[item.Name.Substring(dot + 1)] = Convert.ToString(item.Data.Value);
                }
            }
            foreach (DictionaryEntry de in byItem)
            {
                DataTable sItem = SelectTable("select S.FID, P.FEmpField from HR_PL_StandardSItem S inner join HR_PL_SLItem I on I.FID = S.FSItemID"
                    + " inner join t_PAItem P on P.FItemID = I.FItemID where S.FVersionID = ? and P.FItemName = ?", GuidParam("FVersionID", spVerID), TextParam("FItemName", (string)de.Key));
                if (sItem.Rows.Count == 0)
                {
                    continue;
                }
                StringBuilder sql = new StringBuilder("select S.FID from HR_PL_SPStandard S where S.FStandardSItemID = ?");
                ArrayList prams = new ArrayList();
                prams.Add(GuidParam("FStandardSItemID", (Guid)sItem.Rows[0]["FID"]));
                foreach (DictionaryEntry point in (Hashtable)de.Value)
                {
                    object field = Scalar("select FSPointFieldName from HR_PL_SalaryPointItem where FName = ?", TextParam("FName", (string)point.Key));
                    if (field == null || field == DBNull.Value)
                    {
                        continue;
                    }
                    sql.Append(" and S." + Col(field.ToString()) + " in (select D.FID from HR_PL_SPointItemData D where D.FName = ?)");
                    prams.Add(TextParam("FName" + prams.Count, (string)point.Value));
                }
                object standard = Scalar(sql.ToString() + " order by S.FAmount", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
                if (standard != null && standard != DBNull.Value)
                {
                    if (Convert.ToInt32(Scalar("select count(*) from HR_PL_DefGrade where FID = ?", GuidParam("FID", recID))) == 0)
                    {
                        Execute("insert into HR_PL_DefGrade (FID) values (?)", GuidParam("FID", recID));
                    }
                    SalaryItem.AddItemColumns(sItem.Rows[0]["FEmpField"].ToString());
                    Execute("update HR_PL_DefGrade set " + Col(sItem.Rows[0]["FEmpField"].ToString()) + " = ? where FID = ?", GuidParam("Standard", (Guid)standard), GuidParam("FID", recID));
                }
            }
        }

        #region 薪酬单据的记录（GetDataForClient.AddEmpsSLHistoryRecord）

        /// <summary>
        /// 单据上已有的职员：EM_ID 文字 → 记录ID
        /// </summary>
        public static Hashtable GetBillEmployeeInfo(Guid billID)
        {
            Hashtable ht = new Hashtable();
            foreach (DataRow dr in SelectTable("select FID, EM_ID from HR_PL_SalaryLayout_DefProp where FBillID = ?", GuidParam("FBillID", billID)).Rows)
            {
                ht[dr["EM_ID"].ToString()] = dr["FID"];
            }
            return ht;
        }

        /// <summary>
        /// 建职员的薪酬记录（单据ID 为 Guid.Empty 时是版本中的记录）和其金额行（计划状态，数据来源 dataSource）
        /// </summary>
        public void InertSalaryHistory(Guid hisID, Guid billID, Guid emID, Guid versionID, int dataSource, Guid userID)
        {
            Execute("insert into HR_PL_SalaryLayout_DefProp (FID, EM_ID, FVersionID, FBillID, FCreateUser, FCreateDate) values (?, ?, ?, ?, ?, ?)",
                GuidParam("FID", hisID), GuidParam("EM_ID", emID), GuidParam("FVersionID", versionID),
                GuidParam("FBillID", billID), GuidParam("FCreateUser", userID),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("FCreateDate", DateTime.Now));
            Execute("insert into HR_PL_SalaryLayout_DefAmount (FID, FStatus, FDataSource) values (?, ?, ?)",
                GuidParam("FID", hisID), IntParam("FStatus", (int)OperateStatus.Plan), IntParam("FDataSource", dataSource));
        }

        /// <summary>
        /// 记下单据上职员记录的属性值（tables/fields 为方案属性的表和字段）
        /// </summary>
        public void UpdateEmpSalaryProp(Guid billID, Guid emID, ArrayList tables, ArrayList fields)
        {
            object id = Scalar("select FID from HR_PL_SalaryLayout_DefProp where FBillID = ? and EM_ID = ?", GuidParam("FBillID", billID), GuidParam("EM_ID", emID));
            if (id != null && id != DBNull.Value)
            {
                CopyProps((Guid)id, emID, tables, fields);
            }
        }

        /// <summary>
        /// 把职员的属性值（属性表中该职员 EM_ID 的一行）记到记录的 "表!字段" 列；属性表须有 EM_ID 列
        /// </summary>
        private static void CopyProps(Guid recID, Guid emID, ArrayList tables, ArrayList fields)
        {
            for (int i = 0; i < tables.Count; i++)
            {
                string table = (string)tables[i], field = (string)fields[i];
                DataTable cols = SelectTable("select data_type, character_maximum_length from information_schema.columns where table_name = lower(?) and column_name = lower(?)"
                    + " and exists (select 1 from information_schema.columns K where K.table_name = lower(?) and K.column_name = 'em_id')",
                    TextParam("Table", table), TextParam("Field", field), TextParam("Table2", table));
                if (cols.Rows.Count == 0)
                {
                    continue;
                }
                string column = EntityProp.PropColumn(table, field);
                string type = cols.Rows[0]["data_type"].ToString();
                EnsureColumn("HR_PL_SalaryLayout_DefProp", column, type == "character varying" ? "varchar(1000)" : type);
                Execute("update HR_PL_SalaryLayout_DefProp set " + Col(column) + " = (select " + Col(field) + " from " + table.Replace("\"", "") + " where EM_ID = ? limit 1) where FID = ?",
                    GuidParam("EM_ID", emID), GuidParam("FID", recID));
            }
        }

        /// <summary>
        /// 记下单据记录中各项目调整前的金额：职员最近启用的薪酬记录中的金额
        /// </summary>
        public static void UpdateEmpSalaryBeforeItem(Guid hisID, Guid emID, Guid versionID, int serviceType)
        {
            foreach (DataRow item in SLReport.GetSlItemTitleData().Rows)
            {
                string f = Col(item["FEmpField"].ToString()), before = Col(item["FEmpField"] + "_");
                Execute("update HR_PL_SalaryLayout_DefAmount set " + before + " = (select B." + f + " from HR_PL_SalaryLayout_DefProp A inner join HR_PL_SalaryLayout_DefAmount B on B.FID = A.FID"
                    + " where A.EM_ID = ? and B.FStatus = ? order by B.FEnabledDate desc limit 1) where FID = ?",
                    GuidParam("EM_ID", emID), IntParam("FStatus", (int)OperateStatus.Enabled), GuidParam("FID", hisID));
            }
        }

        #endregion
    }
}
