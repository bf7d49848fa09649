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

        #region 薪点数据的维护（SLDataDispose）

        /// <summary>
        /// 保存前检查：data 为 "字段\t值\n" 串（FID、FSPItemID、RefID、FCode、FName …）。同一薪点项目下代码（非空时）或名称重复时 "-2"，
        /// 引用来源 RefID 已引入过时 "-3"，否则 "1"。
        /// </summary>
        public string CheckSLItemDataExists(string data)
        {
            Guid id = SalaryVersion.ToGuid(GetFromArgStr("FID", data));
            id = id == Guid.Empty ? Guid.NewGuid() : id; // 新增：与任何已有的都不同（Guid.Empty 作参数为 null）
            Guid itemID = SalaryVersion.ToGuid(GetFromArgStr("FSPItemID", data));
            string code = GetFromArgStr("FCode", data).Trim(), refID = GetFromArgStr("RefID", data).Trim();
            object count = Scalar("select count(*) from HR_PL_SPointItemData where FSPItemID = ? and FID <> ? and ((FCode = ? and FCode <> '') or FName = ?)",
                GuidParam("FSPItemID", itemID), GuidParam("FID", id), TextParam("FCode", code), TextParam("FName", GetFromArgStr("FName", data).Trim()));
            if (Convert.ToInt32(count) > 0)
            {
                return "-2";
            }
            if (refID != "" && Convert.ToInt32(Scalar("select count(*) from HR_PL_SPointItemData where FSPItemID = ? and FRefID = ? and FID <> ?",
                GuidParam("FSPItemID", itemID), TextParam("FRefID", refID), GuidParam("FID", id))) > 0)
            {
                return "-3";
            }
            return "1";
        }

        /// <summary>
        /// 保存薪点数据：lst[0] 为 "字段\t值\n" 串，FID 为空或 NULL 时新增
        /// </summary>
        public void SaveSLItemData(params object[] lst)
        {
            string data = (string)lst[0];
            Guid id = SalaryVersion.ToGuid(GetFromArgStr("FID", data));
            IDbDataParameter[] values = new IDbDataParameter[] {
                TextParam("FCode", GetFromArgStr("FCode", data).Trim()), TextParam("FName", GetFromArgStr("FName", data).Trim()),
                TextParam("FName_Cht", GetFromArgStr("FName_Cht", data)), TextParam("FName_En", GetFromArgStr("FName_En", data)),
                TextParam("FRemark", GetFromArgStr("FRemark", data)), GuidParam("FID", id == Guid.Empty ? Guid.NewGuid() : id) };
            if (id == Guid.Empty)
            {
                Execute("insert into HR_PL_SPointItemData (FCode, FName, FName_Cht, FName_En, FRemark, FID, FSPItemID, FRefID) values (?, ?, ?, ?, ?, ?, ?, ?)",
                    values[0], values[1], values[2], values[3], values[4], values[5],
                    GuidParam("FSPItemID", SalaryVersion.ToGuid(GetFromArgStr("FSPItemID", data))), TextParam("FRefID", GetFromArgStr("RefID", data).Trim()));
            }
            else
            {
                Execute("update HR_PL_SPointItemData set FCode = ?, FName = ?, FName_Cht = ?, FName_En = ?, FRemark = ? where FID = ?", values);
            }
        }

        /// <summary>
        /// 删除薪点数据：lst[0] 为 "ID\tID..\n名称\t名称..\n"
        /// </summary>
        public void DeleteSLItemData(params object[] lst)
        {
            foreach (string id in ((string)lst[0]).Split('\n')[0].Split('\t'))
            {
                if (SalaryVersion.ToGuid(id) != Guid.Empty)
                {
                    Execute("delete from HR_PL_SPointItemData where FID = ?", GuidParam("FID", SalaryVersion.ToGuid(id)));
                }
            }
        }

        /// <summary>
        /// 定级字段名为 gradeName 的薪点项目的薪点数据：FID, FCode, FName, FRemark
        /// </summary>
        public DataTable GetSPItemDataByGradeTableName(string gradeName)
        {
            return SelectTable("select D.FID, D.FCode, D.FName, D.FRemark from HR_PL_SPointItemData D inner join HR_PL_SalaryPointItem P on P.FID = D.FSPItemID"
                + " where P.FDefGradeSqlName = ? order by D.FCode", TextParam("FDefGradeSqlName", gradeName.Trim()));
        }

        #endregion
    }
}
