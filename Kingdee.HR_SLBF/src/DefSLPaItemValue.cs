using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 定薪计算：职员薪酬记录的各项目金额取其定级（HR_PL_DefGrade 中该项目所定的薪点标准行）的标准金额。
    /// </summary>
    public class DefSLPaItemValue : SLBFBase
    {
        public DefSLPaItemValue()
        {
        }

        /// <summary>
        /// 计算一条记录：有定级的项目金额为所定薪点标准的金额，没有定级的项目不变
        /// </summary>
        internal static void CalcRecord(Guid recordID)
        {
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_SalaryLayout_DefAmount where FID = ?", GuidParam("FID", recordID))) == 0)
            {
                Execute("insert into HR_PL_SalaryLayout_DefAmount (FID, FStatus) values (?, ?)", GuidParam("FID", recordID), IntParam("FStatus", (int)OperateStatus.Plan));
            }
            foreach (DataRow item in SLReport.GetSlItemTitleData().Rows)
            {
                string f = Col(item["FEmpField"].ToString());
                Execute("update HR_PL_SalaryLayout_DefAmount set " + f + " = coalesce((select S.FAmount from HR_PL_DefGrade G inner join HR_PL_SPStandard S on S.FID = G." + f
                    + " where G.FID = HR_PL_SalaryLayout_DefAmount.FID), " + f + ") where FID = ?", GuidParam("FID", recordID));
            }
        }

        /// <summary>
        /// 计算前检查：1 可以计算；-6 薪酬标准不是发布状态，-7 定级定薪版本不是规划状态，-2 薪酬标准没有标准数据，-3 定级定薪版本没有记录
        /// </summary>
        public int ExistsData(Guid gradeVerID, Guid spStandardVerID)
        {
            SalaryVersion version = new SalaryVersion();
            if (version.getVerStateByGuid(spStandardVerID) != 2)
            {
                return -6;
            }
            if (version.getVerStateByGuid(gradeVerID) != 0)
            {
                return -7;
            }
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_SPStandard S inner join HR_PL_StandardSItem I on I.FID = S.FStandardSItemID where I.FVersionID = ?",
                GuidParam("FVersionID", spStandardVerID))) == 0)
            {
                return -2;
            }
            if (Convert.ToInt32(Scalar("select count(*) from HR_PL_SalaryLayout_DefProp where FVersionID = ? and FBillID is null", GuidParam("FVersionID", gradeVerID))) == 0)
            {
                return -3;
            }
            return 1;
        }

        /// <summary>
        /// 按方案定薪：lst 为 定级定薪版本ID, 薪酬标准版本ID, 方案ID。计算版本中定薪未审核的记录；有记录时返回 "10003"，没有时 "10012"。
        /// </summary>
        public string DefValueCalcByScheme(params object[] lst)
        {
            DataTable dt = SelectTable("select FID from HR_PL_SalaryLayout_DefProp where FVersionID = ? and FBillID is null and FDefValueState = 0",
                GuidParam("FVersionID", (Guid)lst[0]));
            foreach (DataRow dr in dt.Rows)
            {
                CalcRecord((Guid)dr["FID"]);
            }
            return dt.Rows.Count > 0 ? "10003" : "10012";
        }

        /// <summary>
        /// 定级定薪版本所按的薪酬标准版本（定级计算时记下）；没有时为 Guid.Empty
        /// </summary>
        public Guid getSPStandardVerIDByGradeVerID(Guid gradeVerID)
        {
            object id = Scalar("select FStandardVerID from HR_PL_Version where FID = ?", GuidParam("FID", gradeVerID));
            return id == null || id == DBNull.Value ? Guid.Empty : (Guid)id;
        }

        /// <summary>
        /// 按版本定薪：lst 为 定级定薪版本ID, 薪酬标准版本ID
        /// </summary>
        public void DefValueCalcByGradeVerID(params object[] lst)
        {
            DefValueCalcByScheme(lst[0], lst[1], Guid.Empty);
        }
    }
}
