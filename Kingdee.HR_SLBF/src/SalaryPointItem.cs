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

        #region 薪点项目的维护（SLDataDispose）

        /// <summary>
        /// 保存前检查：strwhere 为 "字段\t值\n" 串（FID 为空或 NULL 时新增）。代码或名称与其他薪点项目重复时返回 "-2"，否则 "1"。
        /// </summary>
        public string CheckSLItemExists(string strwhere)
        {
            Guid id = SalaryVersion.ToGuid(GetFromArgStr("FID", strwhere));
            id = id == Guid.Empty ? Guid.NewGuid() : id; // 新增：与任何已有的都不同（Guid.Empty 作参数为 null）
            object count = Scalar("select count(*) from HR_PL_SalaryPointItem where (FCode = ? or FName = ?) and FID <> ?",
                TextParam("FCode", GetFromArgStr("FCODE", strwhere).Trim()), TextParam("FName", GetFromArgStr("FNAME", strwhere).Trim()),
                GuidParam("FID", id));
            return Convert.ToInt32(count) > 0 ? "-2" : "1";
        }

        /// <summary>
        /// 保存薪点项目：lst 为 原ID（Guid.Empty 为新增）, 代码, 名称, 繁体名称, 英文名称, 类型, 备注, 定级字段名, 薪点字段名, 新ID。
        /// 新增的薪点项目在薪点标准表 HR_PL_SPStandard 中有一列（薪点字段名，空时按新ID取），存放该项目的薪点数据ID。
        /// </summary>
        public void SaveSalaryPointItem(params object[] lst)
        {
            Guid id = (Guid)lst[0];
            if (id == Guid.Empty)
            {
                Guid newID = (Guid)lst[9];
                string field = Convert.ToString(lst[8]).Trim();
                if (field == "")
                {
                    field = "FSP" + newID.ToString("N").Substring(0, 8); // 推断：未给字段名时的列名
                }
                string gradeField = Convert.ToString(lst[7]).Trim();
                Execute("insert into HR_PL_SalaryPointItem (FID, FCode, FName, FName_Cht, FName_En, FType, FRemark, FDefGradeSqlName, FSPointFieldName, FCreateDate)"
                    + " values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    GuidParam("FID", newID), TextParam("FCode", Convert.ToString(lst[1]).Trim()), TextParam("FName", Convert.ToString(lst[2]).Trim()),
                    TextParam("FName_Cht", Convert.ToString(lst[3])), TextParam("FName_En", Convert.ToString(lst[4])),
                    IntParam("FType", SalaryVersion.ToInt(Convert.ToString(lst[5]), 1)), TextParam("FRemark", Convert.ToString(lst[6])),
                    TextParam("FDefGradeSqlName", gradeField == "" ? field : gradeField), TextParam("FSPointFieldName", field),
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("FCreateDate", DateTime.Now));
                EnsureColumn("HR_PL_SPStandard", field, "uuid");
            }
            else
            {
                Execute("update HR_PL_SalaryPointItem set FCode = ?, FName = ?, FName_Cht = ?, FName_En = ?, FRemark = ? where FID = ?",
                    TextParam("FCode", Convert.ToString(lst[1]).Trim()), TextParam("FName", Convert.ToString(lst[2]).Trim()),
                    TextParam("FName_Cht", Convert.ToString(lst[3])), TextParam("FName_En", Convert.ToString(lst[4])),
                    TextParam("FRemark", Convert.ToString(lst[6])), GuidParam("FID", id));
            }
        }

        /// <summary>
        /// 薪点项目类型：0 为程序内置（不可删除，推断），1 为新增，2 为由职员属性引入
        /// </summary>
        public int GetItemType(Guid id)
        {
            object type = Scalar("select FType from HR_PL_SalaryPointItem where FID = ?", GuidParam("FID", id));
            return type == null || type == DBNull.Value ? 0 : Convert.ToInt32(type);
        }

        /// <summary>
        /// 删除前检查：被薪酬标准的项目使用时 "-1"，有薪点数据时 "-3"，可以删除时 "1"
        /// </summary>
        public string CheckDataBeforeDelSalaryItem(Guid id)
        {
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_StandardSPoint where FSPItemID = ?", GuidParam("FSPItemID", id))) > 0)
            {
                return "-1";
            }
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_SPointItemData where FSPItemID = ?", GuidParam("FSPItemID", id))) > 0)
            {
                return "-3";
            }
            return "1";
        }

        /// <summary>
        /// 删除薪点项目：lst[0] 为薪点项目ID
        /// </summary>
        public void DeleteSPItem(params object[] lst)
        {
            Execute("delete from HR_PL_SalaryPointItem where FID = ?", GuidParam("FID", (Guid)lst[0]));
        }

        /// <summary>
        /// 职员属性（属性池 FID）是否已作为薪点项目引入
        /// </summary>
        public bool CheckDataExist(Guid propID)
        {
            return Convert.ToInt32(Scalar("select count(*) from HR_PL_SalaryPointItem where FID = ?", GuidParam("FID", propID))) > 0;
        }

        /// <summary>
        /// 把职员属性（属性池 FID）引入为薪点项目：ID、代码、字段名取属性的，名称取属性名称，类型 2（推断）
        /// </summary>
        public void SaveSPItem(Guid propID)
        {
            DataTable dt = SelectTable("select FSqlFieldName, FFieldName, FFieldName_CHT, FFieldName_EN from HR_V_PL_EntityPropPool where FID = ?", GuidParam("FID", propID));
            DataRow row = dt.Rows[0];
            string field = row["FSqlFieldName"].ToString();
            SaveSalaryPointItem(Guid.Empty, field, row["FFieldName"], row["FFieldName_CHT"], row["FFieldName_EN"], 2, "", field, field, propID);
        }

        /// <summary>
        /// 薪点项目的薪点数据（F7）：LedgerDataDispose 串，列 FID, 代码, 名称
        /// </summary>
        public string GetSalaryPointItemDataF7(Guid id)
        {
            Kingdee.ERP.HRMS.Common.DataDispose.LedgerDataDispose ldd = new Kingdee.ERP.HRMS.Common.DataDispose.LedgerDataDispose();
            ldd.ColHead = "FID|代码|名称|";
            ldd.ColWidth = "0|100|150|";
            ldd.ColAlign = "2|1|1|";
            return ldd.Parking(SelectTable("select FID, FCode, FName from HR_PL_SPointItemData where FSPItemID = ? order by FCode", GuidParam("FSPItemID", id)));
        }

        #endregion

        #region 薪点标准明细报表（SLPointSTDetailRpt）

        /// <summary>
        /// 报表的列：[0] 台头, [1] 字段, [2] 列宽，台头为 薪酬项目 | 方案中的列（"表.字段 AS [名称]" 的名称） | 金额
        /// </summary>
        public string[] getKDSpreadPropStr(string type, string sqlSelect)
        {
            System.Collections.ArrayList heads = new System.Collections.ArrayList(), fields = new System.Collections.ArrayList();
            heads.Add("项目");
            fields.Add("FItemName");
            foreach (string[] col in SLGradeModify.SelectColumns(sqlSelect))
            {
                heads.Add(col[1]);
                fields.Add(col[1]);
            }
            heads.Add("金额");
            fields.Add("FAmount");
            string widths = "100";
            for (int i = 1; i < heads.Count; i++)
            {
                widths += "|80";
            }
            return new string[] { string.Join("|", (string[])heads.ToArray(typeof(string))), string.Join("|", (string[])fields.ToArray(typeof(string))), widths };
        }

        /// <summary>
        /// 薪点标准明细：薪酬方案中各项目（hpss，即 HR_PL_SPStandard 连同其项目 FSItemID 与方案 FVersionID）的标准行，
        /// 每个薪点项目的薪点数据以其字段名为别名联接，"HR_PL_SalaryPointItem.字段" 为该薪点数据的名称。
        /// sqlWhereAdvance 中第一个 GUID 为薪酬方案（推断：高级条件页给出方案）。
        /// </summary>
        public DataTable GetKDSpreadData(string type, string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance)
        {
            DataTable items = SelectTable("select FSPointFieldName, FName from HR_PL_SalaryPointItem where FSPointFieldName is not null and FSPointFieldName <> ''");
            System.Text.StringBuilder names = new System.Text.StringBuilder("select hpss.FID");
            System.Text.StringBuilder joins = new System.Text.StringBuilder();
            foreach (DataRow dr in items.Rows)
            {
                string f = dr["FSPointFieldName"].ToString();
                EnsureColumn("HR_PL_SPStandard", f, "uuid");
                joins.Append(" left join HR_PL_SPointItemData " + Col(f) + " on " + Col(f) + ".FID = hpss." + Col(f));
                names.Append(", " + Col(f) + ".FName as " + Col(f));
            }
            string from = " from (select S.*, I.FSItemID, I.FVersionID from HR_PL_SPStandard S inner join HR_PL_StandardSItem I on I.FID = S.FStandardSItemID) hpss"
                + joins.ToString();
            string select = "select P.FItemName as \"FItemName\"";
            foreach (string[] col in SLGradeModify.SelectColumns(sqlSelect))
            {
                select += ", " + col[0] + " as " + Col(col[1]);
            }
            string sql = select + ", hpss.FAmount as \"FAmount\"" + from
                + " inner join (" + names.ToString() + from + ") HR_PL_SalaryPointItem on HR_PL_SalaryPointItem.FID = hpss.FID"
                + " left join HR_PL_SLItem SI on SI.FID = hpss.FSItemID left join t_PAItem P on P.FItemID = SI.FItemID where 1=1";
            System.Collections.ArrayList prams = new System.Collections.ArrayList();
            foreach (string part in (sqlWhereAdvance ?? "").Split('~'))
            {
                Guid version;
                if (Guid.TryParse(part.Trim(), out version))
                {
                    sql += " and hpss.FVersionID = ?";
                    prams.Add(GuidParam("FVersionID", version));
                    break;
                }
            }
            if (sqlWhere != null && sqlWhere.Trim() != "")
            {
                sql += " and (" + sqlWhere + ")";
            }
            sql += " order by " + (sqlOrder != null && sqlOrder.Trim() != "" ? sqlOrder : "P.FItemName, hpss.FAmount");
            return SelectTable(sql, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
        }

        #endregion
    }
}
