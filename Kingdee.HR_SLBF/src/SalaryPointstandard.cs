using System;
using System.Collections;
using System.Text;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪点标准：薪酬方案（版本）下的薪酬项目（HR_PL_StandardSItem，FID 即页面的 FStandardSItemID）、
    /// 各项目的薪点标准数据（HR_PL_SPStandard）和方案的薪酬属性（HR_PL_VersionProperty）。
    /// </summary>
    public class SalaryPointstandard : SLBFBase
    {
        private Guid _fVersionID = Guid.Empty;
        private Guid _fSLItemID = Guid.Empty;
        private Guid _fStandardSItemID = Guid.Empty;
        private Guid _fSPItemID = Guid.Empty;

        /// <summary>
        /// 版本（方案）ID
        /// </summary>
        public Guid FVersionID
        {
            get { return _fVersionID; }
            set { _fVersionID = value; }
        }

        /// <summary>
        /// 薪酬项目ID（HR_PL_SLItem.FID）
        /// </summary>
        public Guid FSLItemID
        {
            get { return _fSLItemID; }
            set { _fSLItemID = value; }
        }

        /// <summary>
        /// 方案中的薪酬项目ID（HR_PL_StandardSItem.FID）
        /// </summary>
        public Guid FStandardSItemID
        {
            get { return _fStandardSItemID; }
            set { _fStandardSItemID = value; }
        }

        /// <summary>
        /// 薪点项目ID（HR_PL_SalaryPointItem.FID）
        /// </summary>
        public Guid FSPItemID
        {
            get { return _fSPItemID; }
            set { _fSPItemID = value; }
        }

        protected override string TableName
        {
            get { return "HR_PL_StandardSItem"; }
        }

        public SalaryPointstandard()
        {
        }

        /// <summary>
        /// 按附加条件取方案（版本），含状态名称 FStateName
        /// </summary>
        public override DataTable GetAnyTable(string filter)
        {
            return new SalaryVersion().GetAnyTable(filter);
        }

        /// <summary>
        /// 方案（FVersionID）下的薪酬项目：FID, FVersionID, FSItemID, FItemName, FIsWage, FIsAdjust, FSequence
        /// </summary>
        public DataTable GetSItemByVersion()
        {
            return SelectTable("select S.FID, S.FVersionID, S.FSItemID, P.FItemName, S.FIsWage, S.FIsAdjust, S.FSequence"
                + " from HR_PL_StandardSItem S inner join HR_PL_SLItem I on I.FID = S.FSItemID left join t_PAItem P on P.FItemID = I.FItemID"
                + " where S.FVersionID = ? order by S.FSequence, P.FItemName", GuidParam("FVersionID", FVersionID));
        }

        /// <summary>
        /// 薪酬项目（FSLItemID）是否已在方案（FVersionID）中
        /// </summary>
        public bool IsSlItemExist()
        {
            object count = Scalar("select count(*) from HR_PL_StandardSItem where FVersionID = ? and FSItemID = ?",
                GuidParam("FVersionID", FVersionID), GuidParam("FSItemID", FSLItemID));
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// 把薪酬项目（FSLItemID）加入方案（FVersionID），排在最后；已在方案中的不重复加入
        /// </summary>
        public void SaveSalaryItem()
        {
            if (IsSlItemExist())
            {
                return;
            }
            object max = Scalar("select max(FSequence) from HR_PL_StandardSItem where FVersionID = ?", GuidParam("FVersionID", FVersionID));
            int seq = (max == null || max == DBNull.Value) ? 1 : Convert.ToInt32(max) + 1;
            Execute("insert into HR_PL_StandardSItem (FID, FVersionID, FSItemID, FIsWage, FIsAdjust, FSequence) values (?, ?, ?, 1, 1, ?)",
                GuidParam("FID", Guid.NewGuid()), GuidParam("FVersionID", FVersionID), GuidParam("FSItemID", FSLItemID), IntParam("FSequence", seq));
        }

        /// <summary>
        /// 方案中的薪酬项目（FStandardSItemID）是否已有薪点标准数据
        /// </summary>
        public bool IsExistDataInSPStandard()
        {
            object count = Scalar("select count(*) from HR_PL_SPStandard where FStandardSItemID = ?", GuidParam("FStandardSItemID", FStandardSItemID));
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// 方案中的薪酬项目（FStandardSItemID）所用的薪点项目：FID（薪点项目ID）, FCode, FName, FType, FRemark, FSequence，按顺序
        /// </summary>
        public DataTable GetAllSPointBySLItem()
        {
            return SelectTable("select P.FID, P.FCode, P.FName, P.FType, P.FRemark, L.FSequence from HR_PL_StandardSPoint L"
                + " inner join HR_PL_SalaryPointItem P on P.FID = L.FSPItemID where L.FStandardSItemID = ? order by L.FSequence, P.FCode",
                GuidParam("FStandardSItemID", FStandardSItemID));
        }

        /// <summary>
        /// 方案的薪酬属性：FID, FPropertyID, FversionID, FTableName, FFieldName, FisFixed, FSequence, Fselected
        /// </summary>
        public static DataTable GetSalaryProperty(Guid versionID)
        {
            string nameField = "E.FFieldName";
            string culture = HRResource.GetCultureInfo().Name;
            if (culture.Equals("zh-CHT"))
            {
                nameField = "E.FFieldName_CHT";
            }
            else if (culture.Equals("en"))
            {
                nameField = "E.FFieldName_EN";
            }
            return SelectTable("select VP.FID, VP.FPropertyID, VP.FVersionID as FversionID, E.FSqlTableName as FTableName, " + nameField + " as FFieldName,"
                + " P.FIsFixed as FisFixed, VP.FSequence, VP.Fselected from HR_PL_VersionProperty VP"
                + " inner join HR_V_PL_EntityPropPool E on E.FID = VP.FPropertyID left join HR_PL_EntityProp P on P.FID = VP.FPropertyID"
                + " where VP.FVersionID = ? order by VP.FSequence", GuidParam("FVersionID", versionID));
        }

        /// <summary>
        /// 复制薪点方案（FVersionID）：新方案为规划状态，连同其薪酬项目、薪酬属性、各项目的薪点项目和薪点标准数据
        /// </summary>
        public void CopySPointVersion()
        {
            Hashtable map = SalaryVersion.CopyVersion(FVersionID);
            foreach (DictionaryEntry item in map)
            {
                Execute("insert into HR_PL_StandardSPoint (FID, FStandardSItemID, FSPItemID, FSequence) select newid(), ?, FSPItemID, FSequence"
                    + " from HR_PL_StandardSPoint where FStandardSItemID = ?", GuidParam("FNewID", (Guid)item.Value), GuidParam("FStandardSItemID", (Guid)item.Key));
                DataTable rows = SelectTable("select FSPItemID, FSPointDataID, FAmount from HR_PL_SPStandard where FStandardSItemID = ?",
                    GuidParam("FStandardSItemID", (Guid)item.Key));
                foreach (DataRow dr in rows.Rows)
                {
                    IDbDataParameter amount = Kingdee.ERP.HRMS.Data.DbUtils.MakeDecimalInParam("FAmount", 0m);
                    amount.Value = dr["FAmount"];
                    IDbDataParameter spItem = GuidParam("FSPItemID", Guid.Empty);
                    spItem.Value = dr["FSPItemID"];
                    IDbDataParameter spData = GuidParam("FSPointDataID", Guid.Empty);
                    spData.Value = dr["FSPointDataID"];
                    Execute("insert into HR_PL_SPStandard (FID, FStandardSItemID, FSPItemID, FSPointDataID, FAmount) values (?, ?, ?, ?, ?)",
                        GuidParam("FID", Guid.NewGuid()), GuidParam("FStandardSItemID", (Guid)item.Value), spItem, spData, amount);
                }
            }
        }

        #region 薪点标准的维护（GetDataForClient）

        private Guid _fID = Guid.Empty;
        private string _fSPItemStr = "";

        /// <summary>
        /// 方案中的薪酬项目ID（HR_PL_StandardSItem.FID），删除时用
        /// </summary>
        public Guid FID
        {
            get { return _fID; }
            set { _fID = value; }
        }

        /// <summary>
        /// 要加入的薪点项目ID串（以 | 或 , 分隔）
        /// </summary>
        public string FSPItemStr
        {
            get { return _fSPItemStr; }
            set { _fSPItemStr = value; }
        }

        /// <summary>
        /// 从方案中删除薪酬项目（FID）及其薪点项目和薪点标准数据
        /// </summary>
        public void DeleteSalaryItem()
        {
            Execute("delete from HR_PL_SPStandard where FStandardSItemID = ?", GuidParam("FStandardSItemID", FID));
            Execute("delete from HR_PL_StandardSPoint where FStandardSItemID = ?", GuidParam("FStandardSItemID", FID));
            Execute("delete from HR_PL_StandardSItem where FID = ?", GuidParam("FID", FID));
        }

        /// <summary>
        /// 薪点项目（FSPItemID）是否已在方案的薪酬项目（FStandardSItemID）中
        /// </summary>
        public bool IsSPointExist()
        {
            return Convert.ToInt32(Scalar("select count(*) from HR_PL_StandardSPoint where FStandardSItemID = ? and FSPItemID = ?",
                GuidParam("FStandardSItemID", FStandardSItemID), GuidParam("FSPItemID", FSPItemID))) > 0;
        }

        /// <summary>
        /// 把 FSPItemStr 中的薪点项目加入方案的薪酬项目（FStandardSItemID），排在最后；已加入的不重复加入
        /// </summary>
        public void SaveSalaryPoint()
        {
            foreach (string s in FSPItemStr.Split(new char[] { '|', ',' }))
            {
                if (s.Trim() == "")
                {
                    continue;
                }
                FSPItemID = new Guid(s.Trim());
                if (IsSPointExist())
                {
                    continue;
                }
                object max = Scalar("select max(FSequence) from HR_PL_StandardSPoint where FStandardSItemID = ?", GuidParam("FStandardSItemID", FStandardSItemID));
                Execute("insert into HR_PL_StandardSPoint (FID, FStandardSItemID, FSPItemID, FSequence) values (?, ?, ?, ?)",
                    GuidParam("FID", Guid.NewGuid()), GuidParam("FStandardSItemID", FStandardSItemID), GuidParam("FSPItemID", FSPItemID),
                    IntParam("FSequence", max == null || max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1));
                EnsureColumn("HR_PL_SPStandard", Convert.ToString(Scalar("select FSPointFieldName from HR_PL_SalaryPointItem where FID = ?", GuidParam("FID", FSPItemID))), "uuid");
            }
        }

        /// <summary>
        /// 从方案的薪酬项目（ID 以逗号分隔）中删除薪点项目
        /// </summary>
        public void DeleteSalaryPoint(string standardSItemIDs, Guid spItemID)
        {
            foreach (string s in standardSItemIDs.Split(','))
            {
                if (s.Trim() != "")
                {
                    Execute("delete from HR_PL_StandardSPoint where FStandardSItemID = ? and FSPItemID = ?",
                        GuidParam("FStandardSItemID", new Guid(s.Trim())), GuidParam("FSPItemID", spItemID));
                }
            }
        }

        /// <summary>
        /// 修改方案中薪酬项目的顺序（推断：页面以 FStandardSItemID 和整数值调用）
        /// </summary>
        public void UpdateSalaryPoint(Guid standardSItemID, string value)
        {
            Execute("update HR_PL_StandardSItem set FSequence = ? where FID = ?", IntParam("FSequence", int.Parse(value)), GuidParam("FID", standardSItemID));
        }

        /// <summary>
        /// 方案薪酬项目（FStandardSItemID）的薪点标准行：FID, 各薪点项目的薪点字段（薪点数据名称）, FAmount
        /// </summary>
        private DataTable StandardRows(DataTable points)
        {
            StringBuilder sql = new StringBuilder("select S.FID");
            StringBuilder joins = new StringBuilder();
            for (int i = 0; i < points.Rows.Count; i++)
            {
                string f = points.Rows[i]["FSPointFieldName"].ToString();
                EnsureColumn("HR_PL_SPStandard", f, "uuid");
                sql.Append(", D" + i + ".FName as " + Col(f));
                joins.Append(" left join HR_PL_SPointItemData D" + i + " on D" + i + ".FID = S." + Col(f));
            }
            return SelectTable(sql.ToString() + ", S.FAmount as \"FAmount\" from HR_PL_SPStandard S" + joins.ToString()
                + " where S.FStandardSItemID = ? order by S.FAmount", GuidParam("FStandardSItemID", FStandardSItemID));
        }

        private DataTable StandardPoints()
        {
            return SelectTable("select P.FID, P.FName, P.FSPointFieldName from HR_PL_StandardSPoint L inner join HR_PL_SalaryPointItem P on P.FID = L.FSPItemID"
                + " where L.FStandardSItemID = ? order by L.FSequence, P.FCode", GuidParam("FStandardSItemID", FStandardSItemID));
        }

        /// <summary>
        /// 方案薪酬项目（FStandardSItemID）的薪点标准：[0] 一行，各薪点项目的名称；[1] 一行，各薪点项目的薪点字段名；
        /// [2] 标准行：FID, 各薪点字段（薪点数据名称）, FAmount。标准行为各薪点项目薪点数据的全部组合，没有的组合先加上（金额为空）。
        /// </summary>
        public DataSet GetALlSLStandardBySlItem()
        {
            DataTable points = StandardPoints();
            DataTable names = new DataTable(), fields = new DataTable();
            for (int i = 0; i < points.Rows.Count; i++)
            {
                names.Columns.Add("C" + i);
                fields.Columns.Add("C" + i);
            }
            DataRow nameRow = names.NewRow(), fieldRow = fields.NewRow();
            StringBuilder cols = new StringBuilder(), values = new StringBuilder(), from = new StringBuilder(), match = new StringBuilder();
            ArrayList prams = new ArrayList();
            prams.Add(GuidParam("FStandardSItemID", FStandardSItemID));
            for (int i = 0; i < points.Rows.Count; i++)
            {
                string f = Col(points.Rows[i]["FSPointFieldName"].ToString());
                nameRow[i] = points.Rows[i]["FName"];
                fieldRow[i] = points.Rows[i]["FSPointFieldName"].ToString().ToLowerInvariant();
                cols.Append(", " + f);
                values.Append(", D" + i + ".FID");
                from.Append((i == 0 ? " from " : " cross join ") + "HR_PL_SPointItemData D" + i);
                match.Append((i == 0 ? " where " : " and ") + "D" + i + ".FSPItemID = ?");
                prams.Add(GuidParam("FSPItemID" + i, (Guid)points.Rows[i]["FID"]));
            }
            names.Rows.Add(nameRow);
            fields.Rows.Add(fieldRow);
            if (points.Rows.Count > 0)
            {
                StringBuilder exists = new StringBuilder(" and not exists (select 1 from HR_PL_SPStandard S where S.FStandardSItemID = ?");
                prams.Add(GuidParam("FStandardSItemID2", FStandardSItemID));
                for (int i = 0; i < points.Rows.Count; i++)
                {
                    exists.Append(" and S." + Col(points.Rows[i]["FSPointFieldName"].ToString()) + " = D" + i + ".FID");
                }
                Execute("insert into HR_PL_SPStandard (FID, FStandardSItemID" + cols + ") select newid(), ?" + values + from + match + exists + ")",
                    (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(names);
            ds.Tables.Add(fields);
            ds.Tables.Add(StandardRows(points).Copy());
            return ds;
        }

        /// <summary>
        /// 保存薪点标准（页面改动的行：FID, 各薪点字段, FAmount）：有 FID 的行改其金额；没有 FID 的行为方案薪酬项目
        /// （FStandardSItemID）新增一行，薪点字段的值为薪点数据ID或其名称。
        /// </summary>
        public void UpdataSLStandardData(DataTable data)
        {
            foreach (DataRow row in data.Rows)
            {
                Guid id = data.Columns.Contains("FID") ? SalaryVersion.ToGuid(row["FID"].ToString()) : Guid.Empty;
                if (id == Guid.Empty)
                {
                    id = Guid.NewGuid();
                    Execute("insert into HR_PL_SPStandard (FID, FStandardSItemID) values (?, ?)", GuidParam("FID", id), GuidParam("FStandardSItemID", FStandardSItemID));
                    foreach (DataRow point in StandardPoints().Rows)
                    {
                        string f = point["FSPointFieldName"].ToString();
                        if (!data.Columns.Contains(f))
                        {
                            continue;
                        }
                        string value = row[f].ToString().Trim();
                        Guid dataID;
                        if (!Guid.TryParse(value, out dataID))
                        {
                            object found = Scalar("select FID from HR_PL_SPointItemData where FSPItemID = ? and FName = ?", GuidParam("FSPItemID", (Guid)point["FID"]), TextParam("FName", value));
                            dataID = found == null || found == DBNull.Value ? Guid.Empty : (Guid)found;
                        }
                        Execute("update HR_PL_SPStandard set " + Col(f) + " = ? where FID = ?", GuidParam("Data", dataID), GuidParam("FID", id));
                    }
                }
                if (data.Columns.Contains("FAmount"))
                {
                    Execute("update HR_PL_SPStandard set FAmount = ? where FID = ?", DecimalParam("FAmount", row["FAmount"]), GuidParam("FID", id));
                }
            }
        }

        /// <summary>
        /// 方案选中的薪酬属性：FID, FSqlTableName, FSqlFieldName, FFieldName（按顺序）
        /// </summary>
        public static DataTable GetSchemeProperty(Guid versionID)
        {
            return SelectTable("select P.FID, P.FSqlTableName, P.FSqlFieldName, P.FFieldName from HR_PL_VersionProperty VP inner join HR_V_PL_EntityPropPool P on P.FID = VP.FPropertyID"
                + " where VP.FVersionID = ? and VP.Fselected = 1 order by VP.FSequence", GuidParam("FVersionID", versionID));
        }

        /// <summary>
        /// 保存方案的薪酬属性（没有则新增）；成功返回 "1"
        /// </summary>
        public static string SaveSalaryProperty(Guid id, Guid propertyID, Guid schemeID, int sequence, int selected)
        {
            IDbDataParameter[] values = new IDbDataParameter[] { GuidParam("FPropertyID", propertyID), GuidParam("FVersionID", schemeID),
                IntParam("FSequence", sequence), IntParam("Fselected", selected), GuidParam("FID", id) };
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_VersionProperty where FID = ?", GuidParam("FID", id))) > 0)
            {
                Execute("update HR_PL_VersionProperty set FPropertyID = ?, FVersionID = ?, FSequence = ?, Fselected = ? where FID = ?", values);
            }
            else
            {
                Execute("insert into HR_PL_VersionProperty (FPropertyID, FVersionID, FSequence, Fselected, FID) values (?, ?, ?, ?, ?)", values);
            }
            return "1";
        }

        /// <summary>
        /// 修改方案中的薪酬项目（是否调薪、是否定薪、顺序）；成功返回 "1"
        /// </summary>
        public static string UpdateSalaryItem(Guid id, int isAdjust, int isWage, int sequence)
        {
            Execute("update HR_PL_StandardSItem set FIsAdjust = ?, FIsWage = ?, FSequence = ? where FID = ?",
                IntParam("FIsAdjust", isAdjust), IntParam("FIsWage", isWage), IntParam("FSequence", sequence), GuidParam("FID", id));
            return "1";
        }

        /// <summary>
        /// 薪酬标准报表：职员（EM_ID 以逗号分隔）在定级定薪版本中的定级所对应的各薪酬项目标准金额。
        /// 列：职员代码, 姓名, 各项目（其工资项目名称）；hash 返回 "width" 与 "align"。
        /// </summary>
        public static DataTable GetSLStandard(Guid versionID, string empIDs, ref Hashtable hash)
        {
            DataTable items = SalaryItem.GetValidSalaryItem();
            StringBuilder sql = new StringBuilder("select E.Code as \"职员代码\", E.Name as \"姓名\"");
            string width = "80|80", align = "1|1";
            foreach (DataRow item in items.Rows)
            {
                string f = Convert.ToString(Scalar("select FEmpField from t_PAItem where FItemID = ?", IntParam("FItemID", Convert.ToInt32(item["FItemID"]))));
                SalaryItem.AddItemColumns(f);
                sql.Append(", (select S.FAmount from HR_PL_SPStandard S where S.FID = G." + Col(f) + ") as " + Col(item["FItemName"].ToString()));
                width += "|80";
                align += "|2";
            }
            sql.Append(" from HR_PL_SalaryLayout_DefProp A inner join HM_Employees E on E.EM_ID = A.EM_ID left join HR_PL_DefGrade G on G.FID = A.FID"
                + " where A.FVersionID = ? and A.FBillID is null and A.EM_ID in (" + SLGradeModify.GuidList(empIDs) + ") order by E.Code");
            hash["width"] = width;
            hash["align"] = align;
            return SelectTable(sql.ToString(), GuidParam("FVersionID", versionID));
        }

        #endregion
    }
}
