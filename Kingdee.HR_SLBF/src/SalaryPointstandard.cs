using System;
using System.Collections;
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
    }
}
