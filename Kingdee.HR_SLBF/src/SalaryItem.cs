using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬项目及薪酬项目类别。类别代码按 "." 分级（如 01.02 是 01 的子类别），FLevel 为级数。
    /// </summary>
    public class SalaryItem : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_SLItem"; }
        }

        public SalaryItem()
        {
        }

        #region 薪酬项目类别

        /// <summary>
        /// 类别代码是否已存在
        /// </summary>
        public bool IsExistSalaryCategory(string strCateCode)
        {
            object count = Scalar("select count(*) from HR_PL_SLCategory where FCode = ?", TextParam("FCode", strCateCode));
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// 类别名称是否已存在
        /// </summary>
        public bool IsExistSalaryCategoryName(string cateName)
        {
            object count = Scalar("select count(*) from HR_PL_SLCategory where FName = ?", TextParam("FName", cateName));
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// 新增类别
        /// </summary>
        public void AddSalaryCategory(string strCateCode, string cateName, string strCateDesc)
        {
            Execute("insert into HR_PL_SLCategory (FID, FCode, FName, FRemark, FLevel) values (?, ?, ?, ?, ?)",
                GuidParam("FID", Guid.NewGuid()), TextParam("FCode", strCateCode), TextParam("FName", cateName),
                TextParam("FRemark", strCateDesc), IntParam("FLevel", GetLevel(strCateCode)));
        }

        /// <summary>
        /// 取类别信息（FID, FCode, FName, FRemark, FLevel）
        /// </summary>
        public DataTable GetSalaryCategoryInfoByCateID(Guid cateID)
        {
            return SelectTable("select FID, FCode, FName, FRemark, FLevel from HR_PL_SLCategory where FID = ?", GuidParam("FID", cateID));
        }

        /// <summary>
        /// 取全部类别，按代码排序
        /// </summary>
        public DataTable GetSalaryCategories()
        {
            return SelectTable("select FID, FCode, FName, FRemark, FLevel from HR_PL_SLCategory order by FCode");
        }

        /// <summary>
        /// 修改类别：list 为 类别ID, 原代码, 新代码, 新名称, 新备注。代码改变时其下子类别的代码前缀随之改变。
        /// </summary>
        public void ModifySalaryCategory(params object[] list)
        {
            Guid cateID = (Guid)list[0];
            string oldCode = list[1].ToString();
            string newCode = list[2].ToString();
            Execute("update HR_PL_SLCategory set FCode = ?, FName = ?, FRemark = ?, FLevel = ? where FID = ?",
                TextParam("FCode", newCode), TextParam("FName", list[3].ToString()), TextParam("FRemark", list[4].ToString()),
                IntParam("FLevel", GetLevel(newCode)), GuidParam("FID", cateID));
            if (oldCode != newCode)
            {
                DataTable children = SelectTable("select FID, FCode from HR_PL_SLCategory where FCode like ?", TextParam("FCode", oldCode + ".%"));
                foreach (DataRow dr in children.Rows)
                {
                    string code = newCode + dr["FCode"].ToString().Substring(oldCode.Length);
                    Execute("update HR_PL_SLCategory set FCode = ?, FLevel = ? where FID = ?",
                        TextParam("FCode", code), IntParam("FLevel", GetLevel(code)), GuidParam("FID", (Guid)dr["FID"]));
                }
            }
        }

        /// <summary>
        /// 该类别或其子类别下是否有薪酬项目
        /// </summary>
        public bool isExistPayItemInSalaryCategory(string strCategoryID)
        {
            object count = Scalar("select count(*) from HR_PL_SLItem I inner join HR_PL_SLCategory C on I.FCategoryID = C.FID"
                + " inner join HR_PL_SLCategory P on (C.FCode = P.FCode or C.FCode like P.FCode || '.%') where P.FID = ?",
                GuidParam("FID", new Guid(strCategoryID)));
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// 删除类别及其所有子类别
        /// </summary>
        public void deleteSalaryCategory(string strCategoryID)
        {
            DataTable dt = GetSalaryCategoryInfoByCateID(new Guid(strCategoryID));
            if (dt.Rows.Count == 0)
            {
                return;
            }
            string code = dt.Rows[0]["FCode"].ToString();
            Execute("delete from HR_PL_SLCategory where FCode = ? or FCode like ?", TextParam("FCode", code), TextParam("FCode2", code + ".%"));
        }

        private static int GetLevel(string code)
        {
            return code.Split('.').Length;
        }

        #endregion

        #region 薪酬项目

        /// <summary>
        /// 取有效的薪酬项目（FItemID 与工资项目的各语言名称）
        /// </summary>
        public static DataTable GetValidSalaryItem()
        {
            return SelectTable("select I.FID, P.FItemID, P.FItemName, P.FItemName_CHT as FItemName_Cht, P.FItemName_EN as FItemName_en"
                + " from HR_PL_SLItem I inner join t_PAItem P on P.FItemID = I.FItemID where I.FisValidation = ? order by P.FItemID",
                IntParam("FisValidation", 1));
        }

        /// <summary>
        /// 取类别下的薪酬项目，列同页面 SalaryCategory：FItemName, FisValidation, FPutDateUnit, FisVisibled, FID,
        /// StaValue（推断：隐藏列，保存有效状态的原值），按工资项目排序
        /// </summary>
        public DataTable GetSalaryItemDataByCataID(Guid cateID)
        {
            return SelectTable("select P.FItemName, I.FisValidation, I.FPutDateUnit, I.FisVisibled, I.FID, I.FisValidation as StaValue"
                + " from HR_PL_SLItem I inner join t_PAItem P on P.FItemID = I.FItemID where I.FCategoryID = ? order by P.FItemID",
                GuidParam("FCategoryID", cateID));
        }

        #endregion

        #region 薪酬项目的维护（SLDataDispose）

        /// <summary>
        /// 工资项目（t_PAItem.FItemID）是否已加入薪酬项目
        /// </summary>
        public bool isSalaryItemExistsByItemID(int itemID)
        {
            return Convert.ToInt32(Scalar("select count(*) from HR_PL_SLItem where FItemID = ?", IntParam("FItemID", itemID))) > 0;
        }

        /// <summary>
        /// 把工资项目加入类别：lst 为 类别ID, 工资项目ID。定级表 HR_PL_DefGrade 和金额表 HR_PL_SalaryLayout_DefAmount
        /// 随之有该项目的列（工资项目的 FEmpField；金额表另有调整前的 FEmpField_）。
        /// </summary>
        public void AddSalaryItem(params object[] lst)
        {
            int itemID = Convert.ToInt32(lst[1]);
            Execute("insert into HR_PL_SLItem (FID, FItemID, FCategoryID) values (?, ?, ?)",
                GuidParam("FID", Guid.NewGuid()), IntParam("FItemID", itemID), GuidParam("FCategoryID", (Guid)lst[0]));
            AddItemColumns(Convert.ToString(Scalar("select FEmpField from t_PAItem where FItemID = ?", IntParam("FItemID", itemID))));
        }

        /// <summary>
        /// 薪酬项目在定级表和金额表中的列
        /// </summary>
        internal static void AddItemColumns(string empField)
        {
            EnsureColumn("HR_PL_DefGrade", empField, "uuid");
            EnsureColumn("HR_PL_SalaryLayout_DefAmount", empField, "numeric(18, 4)");
            EnsureColumn("HR_PL_SalaryLayout_DefAmount", empField + "_", "numeric(18, 4)");
        }

        /// <summary>
        /// 移除薪酬项目：lst[0] 为薪酬项目ID
        /// </summary>
        public void DeleteSPItem(params object[] lst)
        {
            Execute("delete from HR_PL_SLItem where FID = ?", GuidParam("FID", (Guid)lst[0]));
        }

        /// <summary>
        /// 置为无效前检查：已在薪酬方案中使用时 "-5"，否则 "0"
        /// </summary>
        public string CheckDataBeforeSetSalaryItemInvalid(string id)
        {
            object count = Scalar("select count(*) from HR_PL_StandardSItem where FSItemID = ?", GuidParam("FSItemID", new Guid(id)));
            return Convert.ToInt32(count) > 0 ? "-5" : "0";
        }

        /// <summary>
        /// 设置有效状态：lst 为 薪酬项目ID, 状态（1 有效，0 无效）
        /// </summary>
        public void SetSalaryItemValidStatus(params object[] lst)
        {
            Execute("update HR_PL_SLItem set FisValidation = ? where FID = ?", IntParam("FisValidation", Convert.ToInt32(lst[1])), GuidParam("FID", (Guid)lst[0]));
        }

        /// <summary>
        /// 保存实发日期单位和是否显示：lst 为 薪酬项目ID, 时间单位, 是否显示
        /// </summary>
        public void Save(params object[] lst)
        {
            Execute("update HR_PL_SLItem set FPutDateUnit = ?, FisVisibled = ? where FID = ?",
                IntParam("FPutDateUnit", Convert.ToInt32(lst[1])), IntParam("FisVisibled", Convert.ToInt32(lst[2])), GuidParam("FID", (Guid)lst[0]));
        }

        #endregion
    }
}
