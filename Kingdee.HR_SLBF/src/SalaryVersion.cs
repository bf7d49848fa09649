using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬版本（薪酬方案 FVerType=1，定级定薪版本 FVerType=2）。
    /// 状态 FState：0 规划，1 审核，2 发布；只有规划状态的版本可以修改和删除。
    /// </summary>
    public class SalaryVersion : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_Version"; }
        }

        public SalaryVersion()
        {
            Heads = "FID|代码|名称|状态|创建日期|规划开始日期|规划结束日期|发布日期";
            Widths = "0|80|150|60|80|90|90|80";
            Aligns = "0|0|0|0|0|0|0|0";

            KDGridSingleWidths = "100|200|";
        }

        /// <summary>
        /// 状态名称的 SQL 表达式
        /// </summary>
        internal static string StateNameSql(string alias)
        {
            return "case " + alias + "FState when 1 then '审核' when 2 then '发布' else '规划' end";
        }

        /// <summary>
        /// 版本列表：verType 类型的版本，rang 为用户的权限范围（组织单元代码，含下级）；未指定组织单元的版本都列出。
        /// </summary>
        public DataTable GetListTbl2(string verType, string[] rang)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select V.FID, V.FCode, V.FName, " + StateNameSql("V.") + " as FStateName, V.FCreateDate, V.FStartDate, V.FEndDate, V.FPublishDate");
            sql.Append(" from HR_PL_Version V left join ORG_Unit U on U.ID = V.FUnitID where V.FVerType = ?");
            System.Collections.ArrayList prams = new System.Collections.ArrayList();
            prams.Add(IntParam("FVerType", ToInt(verType, 1)));
            sql.Append(" and (V.FUnitID is null");
            if (rang != null)
            {
                for (int i = 0; i < rang.Length; i++)
                {
                    sql.Append(" or U.Code = ? or U.Code like ?");
                    prams.Add(TextParam("Code" + i, rang[i]));
                    prams.Add(TextParam("CodeLike" + i, rang[i] + ".%"));
                }
            }
            sql.Append(") order by V.FCode");
            return SelectTable(sql.ToString(), (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
        }

        /// <summary>
        /// 单个版本的编辑数据（ids 为版本ID，可带制表符；为空时返回空表供新增）
        /// </summary>
        public override DataTable GetList(string ids)
        {
            Guid id = ToGuid(ids);
            return SelectTable("select FID, 1 as rowNum, FCode, FName, FStartDate, FEndDate, FPublishDate, " + StateNameSql("")
                + " as FStateName, FRemark from HR_PL_Version where FID = ?", GuidParam("FID", id));
        }

        /// <summary>
        /// 按附加条件取版本（含状态名称 FStateName）
        /// </summary>
        public override DataTable GetAnyTable(string filter)
        {
            return SelectTable("select FID, FCode, FName, FVerType, FState, " + StateNameSql("") + " as FStateName, FCreateDate, FStartDate, FEndDate, FPublishDate, FUnitID, FRemark, FIsShow"
                + " from HR_PL_Version where 1=1 " + (filter ?? "") + " order by FCode");
        }

        /// <summary>
        /// 薪酬方案基本信息（含组织单元名称 FUnitName）
        /// </summary>
        public DataTable GetSchemeInfoByID(Guid schemeID)
        {
            return SelectTable("select V.FID, V.FCode, V.FName, V.FUnitID, U.Name as FUnitName, V.FStartDate, V.FEndDate, V.FPublishDate, V.FRemark, V.FIsShow, V.FState, V.FVerType"
                + " from HR_PL_Version V left join ORG_Unit U on U.ID = V.FUnitID where V.FID = ?", GuidParam("FID", schemeID));
        }

        /// <summary>
        /// 版本状态；版本不存在时抛出异常
        /// </summary>
        public int getVerStateByGuid(Guid verID)
        {
            return Convert.ToInt32(GetField(verID, "FState"));
        }

        /// <summary>
        /// 版本类型（1 薪酬方案/薪点，2 定级定薪）；版本不存在时抛出异常
        /// </summary>
        public int getVerTypeByGuid(Guid verID)
        {
            return Convert.ToInt32(GetField(verID, "FVerType"));
        }

        /// <summary>
        /// 版本名称；不存在时为空串
        /// </summary>
        public static string GetVersionName(Guid verID)
        {
            object name = Scalar("select FName from HR_PL_Version where FID = ?", GuidParam("FID", verID));
            return name == null || name == DBNull.Value ? "" : name.ToString();
        }

        private object GetField(Guid verID, string field)
        {
            DataTable dt = SelectTable("select FState, FVerType from HR_PL_Version where FID = ?", GuidParam("FID", verID));
            if (dt.Rows.Count == 0)
            {
                throw new ApplicationException("薪酬版本不存在");
            }
            return dt.Rows[0][field];
        }

        /// <summary>
        /// 保存单个版本：data 为 "字段\t值\n" 串；ids 为空时新增，并把新版本ID写回 ids。
        /// 返回 "保存成功|版本ID"，代码或名称与其他版本重复时返回失败信息。
        /// </summary>
        public string SaveSingleRec(ref string ids, string data)
        {
            string code = GetFromArgStr("FCode", data, "", "\t", "\n").Trim();
            string name = GetFromArgStr("FName", data, "", "\t", "\n").Trim();
            Guid id = ToGuid(ids);
            Guid saveID = id == Guid.Empty ? Guid.NewGuid() : id;

            object count = Scalar("select count(*) from HR_PL_Version where (FCode = ? or FName = ?) and FID <> ?",
                TextParam("FCode", code), TextParam("FName", name), GuidParam("FID", saveID));
            if (Convert.ToInt32(count) > 0)
            {
                return HRResource.GetResource("保存失败，代码或名称重复", "009024037270");
            }

            IDbDataParameter[] values = new IDbDataParameter[] {
                TextParam("FCode", code), TextParam("FName", name),
                DateParam("FStartDate", GetFromArgStr("FStartDate", data, "", "\t", "\n").Trim()),
                DateParam("FEndDate", GetFromArgStr("FEndDate", data, "", "\t", "\n").Trim()),
                DateParam("FPublishDate", GetFromArgStr("FPublishDate", data, "", "\t", "\n").Trim()),
                TextParam("FRemark", GetFromArgStr("FRemark", data, "", "\t", "\n")),
                GuidParam("FID", saveID) };
            if (id == Guid.Empty)
            {
                Execute("insert into HR_PL_Version (FCode, FName, FStartDate, FEndDate, FPublishDate, FRemark, FID, FVerType, FState, FCreateDate)"
                    + " values (?, ?, ?, ?, ?, ?, ?, ?, 0, ?)",
                    values[0], values[1], values[2], values[3], values[4], values[5], values[6],
                    IntParam("FVerType", ToInt(GetFromArgStr("FVerType", data, "1", "\t", "\n"), 1)),
                    DbUtils_Now());
                ids = values[6].Value.ToString();
            }
            else
            {
                Execute("update HR_PL_Version set FCode = ?, FName = ?, FStartDate = ?, FEndDate = ?, FPublishDate = ?, FRemark = ? where FID = ?", values);
            }
            return HRResource.GetResource("保存成功", "009024037241") + "|" + values[6].Value.ToString();
        }

        /// <summary>
        /// 批量删除：arg 为 "ID\tID..\n名称\t名称..\n"。只删除规划状态的版本（连同其薪酬项目、薪点标准和薪酬属性）；返回逐个版本的结果。
        /// </summary>
        public string BatchDelete(string arg)
        {
            string[] lines = arg.Split('\n');
            string[] arrId = lines[0].Split('\t');
            string[] arrName = lines.Length > 1 ? lines[1].Split('\t') : new string[0];
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arrId.Length; i++)
            {
                Guid id = ToGuid(arrId[i]);
                if (id == Guid.Empty)
                {
                    continue;
                }
                string name = i < arrName.Length ? arrName[i] : "";
                sb.Append("[" + name + "]");
                DataTable dt = SelectTable("select FState from HR_PL_Version where FID = ?", GuidParam("FID", id));
                if (dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0]["FState"]) > 0)
                {
                    sb.Append("删除失败，只可删除处于规划状态的版本");
                }
                else
                {
                    Execute("delete from HR_PL_SPStandard where FStandardSItemID in (select FID from HR_PL_StandardSItem where FVersionID = ?)", GuidParam("FVersionID", id));
                    Execute("delete from HR_PL_StandardSItem where FVersionID = ?", GuidParam("FVersionID", id));
                    Execute("delete from HR_PL_VersionProperty where FVersionID = ?", GuidParam("FVersionID", id));
                    Execute("delete from HR_PL_Version where FID = ?", GuidParam("FID", id));
                    sb.Append("删除成功");
                }
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 修改状态：arg 为 "ID\tID..\n名称\t名称..\n状态\n操作用户ID\n"。发布（2）时未填发布日期的记为当天。返回逐个版本的结果。
        /// </summary>
        public string UpdateStatus(string arg)
        {
            string[] lines = arg.Split('\n');
            string[] arrId = lines[0].Split('\t');
            string[] arrName = lines[1].Split('\t');
            int status = ToInt(lines[2], 0);
            Guid operatorID = ToGuid(lines[3]);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arrId.Length; i++)
            {
                Guid id = ToGuid(arrId[i]);
                if (id == Guid.Empty)
                {
                    continue;
                }
                Execute("update HR_PL_Version set FState = ?, FCheckUser = ? where FID = ?",
                    IntParam("FState", status), GuidParam("FCheckUser", operatorID), GuidParam("FID", id));
                if (status == 2)
                {
                    Execute("update HR_PL_Version set FPublishDate = ? where FID = ? and FPublishDate is null", DbUtils_Now(), GuidParam("FID", id));
                }
                sb.Append("[" + (i < arrName.Length ? arrName[i] : "") + "]" + "操作成功" + Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 复制定级定薪版本：新版本为规划状态，代码和名称加后缀，连同其薪酬项目。
        /// </summary>
        public void CopyGradeVersion(Guid verID)
        {
            CopyVersion(verID);
        }

        /// <summary>
        /// 复制版本行及其薪酬项目，返回 旧薪酬项目ID -> 新薪酬项目ID 的对照。
        /// </summary>
        internal static System.Collections.Hashtable CopyVersion(Guid verID)
        {
            DataTable dt = SelectTable("select FCode, FName from HR_PL_Version where FID = ?", GuidParam("FID", verID));
            if (dt.Rows.Count == 0)
            {
                throw new ApplicationException("薪酬版本不存在");
            }
            string code = dt.Rows[0]["FCode"].ToString(), name = dt.Rows[0]["FName"].ToString();
            int n = 1;
            while (Convert.ToInt32(Scalar("select count(*) from HR_PL_Version where FCode = ? or FName = ?",
                TextParam("FCode", code + "_" + n), TextParam("FName", name + "_" + n))) > 0)
            {
                n++;
            }
            Guid newID = Guid.NewGuid();
            Execute("insert into HR_PL_Version (FID, FCode, FName, FVerType, FState, FCreateDate, FStartDate, FEndDate, FUnitID, FRemark, FIsShow)"
                + " select ?, ?, ?, FVerType, 0, ?, FStartDate, FEndDate, FUnitID, FRemark, FIsShow from HR_PL_Version where FID = ?",
                GuidParam("NewID", newID), TextParam("FCode", code + "_" + n), TextParam("FName", name + "_" + n), DbUtils_Now(), GuidParam("FID", verID));

            System.Collections.Hashtable map = new System.Collections.Hashtable();
            DataTable items = SelectTable("select FID from HR_PL_StandardSItem where FVersionID = ?", GuidParam("FVersionID", verID));
            foreach (DataRow dr in items.Rows)
            {
                Guid newItem = Guid.NewGuid();
                Execute("insert into HR_PL_StandardSItem (FID, FVersionID, FSItemID, FIsWage, FIsAdjust, FSequence)"
                    + " select ?, ?, FSItemID, FIsWage, FIsAdjust, FSequence from HR_PL_StandardSItem where FID = ?",
                    GuidParam("NewItem", newItem), GuidParam("NewVersion", newID), GuidParam("FID", (Guid)dr["FID"]));
                map[(Guid)dr["FID"]] = newItem;
            }
            Execute("insert into HR_PL_VersionProperty (FID, FPropertyID, FVersionID, FSequence, Fselected)"
                + " select " + "gen_random_uuid()" + ", FPropertyID, ?, FSequence, Fselected from HR_PL_VersionProperty where FVersionID = ?",
                GuidParam("NewVersion", newID), GuidParam("FVersionID", verID));
            return map;
        }

        private static IDbDataParameter DbUtils_Now()
        {
            return Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("Now", DateTime.Now);
        }

        internal static Guid ToGuid(string s)
        {
            s = (s ?? "").Replace("\t", "").Trim();
            if (s == "" || s.ToUpper() == "NULL")
            {
                return Guid.Empty;
            }
            return new Guid(s);
        }

        internal static int ToInt(string s, int defVal)
        {
            int v;
            return int.TryParse((s ?? "").Trim(), out v) ? v : defVal;
        }

        #region 版本目录树（SLDataDispose）

        private static DataTable VersionTree(string where, params IDbDataParameter[] prams)
        {
            return SelectTable("select V.FID, V.FCode, V.FName, V.FCreateDate, V.FStartDate, V.FEndDate, V.FPublishDate from HR_PL_Version V where " + where + " order by V.FCode", prams);
        }

        /// <summary>
        /// 定级定薪版本（FVerType 2）：FID, FCode, FName, FCreateDate, FStartDate, FEndDate, FPublishDate
        /// </summary>
        public DataTable GetSLGradeVer()
        {
            return VersionTree("V.FVerType = 2");
        }

        /// <summary>
        /// 已发布的定级定薪版本
        /// </summary>
        public DataTable GetSLPulishGradeVer()
        {
            return VersionTree("V.FVerType = 2 and V.FState = 2");
        }

        /// <summary>
        /// 已发布的薪点方案（FVerType 1）
        /// </summary>
        public DataTable GetPublishSLSPointVer()
        {
            return VersionTree("V.FVerType = 1 and V.FState = 2");
        }

        /// <summary>
        /// 职员可用的已发布薪点方案：未指定组织单元的，或指定的组织单元是职员任职单元或其上级的
        /// </summary>
        public DataTable GetPublishSLSPointVerByEmpRight(Guid empID)
        {
            return VersionTree("V.FVerType = 1 and V.FState = 2 and (V.FUnitID is null or exists (select 1 from ORG_Unit U, HR_V_SLDefGradeCalc_EmployeeInfo E"
                + " where U.ID = V.FUnitID and E.EM_ID = ? and (E.K3UnitCode = U.Code or E.K3UnitCode like U.Code || '.%')))", GuidParam("EM_ID", empID));
        }

        /// <summary>
        /// 版本下是否已有职员的薪酬记录：有为 1，没有为 0
        /// </summary>
        public int CheckDataExistBF(Guid verID)
        {
            return Convert.ToInt32(Scalar("select count(*) from HR_PL_SalaryLayout_DefProp where FVersionID = ?", GuidParam("FVersionID", verID))) > 0 ? 1 : 0;
        }

        #endregion
    }
}
