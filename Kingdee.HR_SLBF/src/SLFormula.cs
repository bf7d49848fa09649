using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬计算公式（定薪规则）。公式由公式编辑器（006 FormulaManage/FormulaEditFrame，type=66 定薪）
    /// 经 Library.Formula 存入 HR_PUB_Formula，这里按该类型列出。
    /// </summary>
    public class SLFormula : SLBFBase
    {
        /// <summary>
        /// 定薪公式的公式类型：FormulaEditFrame 中 case 66 //定薪（推断：列表只取该类型）
        /// </summary>
        public const int SalaryFormulaType = 66;

        protected override string TableName
        {
            get { return "HR_PUB_Formula"; }
        }

        public SLFormula()
        {
            Heads = "FID|名称|描述|";
            Widths = "0|200|400|";
            Aligns = "0|1|1";
        }

        /// <summary>
        /// 公式列表（FID, FName, FDesc），按名称排序
        /// </summary>
        public DataTable GetListTbl()
        {
            return SelectTable("select ID as FID, Name as FName, FDesc from HR_PUB_Formula where Type = ? order by Name",
                IntParam("Type", SalaryFormulaType));
        }

        /// <summary>
        /// F7 选择用的公式列表（FID, FName）
        /// </summary>
        public DataTable GetListTblF7()
        {
            return SelectTable("select ID as FID, Name as FName from HR_PUB_Formula where Type = ? order by Name",
                IntParam("Type", SalaryFormulaType));
        }

        /// <summary>
        /// 定薪公式是否存在
        /// </summary>
        public bool IsFormulaExists(Guid formulaID)
        {
            object count = Scalar("select count(*) from HR_PUB_Formula where ID = ? and Type = ?",
                GuidParam("ID", formulaID), IntParam("Type", SalaryFormulaType));
            return Convert.ToInt32(count) > 0;
        }

        #region 公式编辑器的参照项目（FormulaEditFrame 按名称反射调用）

        /// <summary>
        /// 左值项目：有效的薪酬项目（FID, FItemName），取法同 SLFilterXml 的薪酬项目
        /// </summary>
        public DataTable GetFItemList()
        {
            return SelectTable("select I.FID, P.FItemName from HR_PL_SLItem I inner join t_PAItem P on (P.FItemID = I.FItemID and I.FisValidation = 1) order by P.FEmpField");
        }

        /// <summary>
        /// 薪点项目（FID, FName），按代码排序
        /// </summary>
        public DataTable GetSLName()
        {
            return SelectTable("select FID, FName from HR_PL_SalaryPointItem order by FCode");
        }

        /// <summary>
        /// 薪点项目的薪点数据（FID, FName），按代码排序
        /// </summary>
        public DataTable GetSLDataFormSLItem(string spItemID)
        {
            return SelectTable("select FID, FName from HR_PL_SPointItemData where FSPItemID = ? order by FCode",
                GuidParam("FSPItemID", new Guid(spItemID)));
        }

        /// <summary>
        /// 薪酬属性：显示的实体属性（FID, FName），取法同 SLFilterXml 的薪酬属性
        /// </summary>
        public DataTable GetSPName()
        {
            return SelectTable("select P.FID, P.FFieldName as FName from HR_PL_EntityProp E inner join HR_V_PL_EntityPropPool P on E.FID = P.FID where E.FisVisibled = 1 order by P.FIndex");
        }

        /// <summary>
        /// 人事信息表（TableID, TblName）：HRMS_Tables 中的全部表（推断：页面未给出筛选）
        /// </summary>
        public DataTable GetHRInfoTableList()
        {
            return SelectTable("select ID as TableID, Name as TblName from HRMS_Tables order by Name");
        }

        /// <summary>
        /// 人事信息表的字段（FieldID, FldName），按字段顺序
        /// </summary>
        public DataTable GetFldNameFromTblID(string tableID)
        {
            return SelectTable("select ID as FieldID, Name as FldName from HRMS_Fields where TableID = ? order by Sequence_",
                GuidParam("TableID", new Guid(tableID)));
        }

        #endregion

        /// <summary>
        /// 批量删除定薪公式：arg 为 "IDs=ID\tID..\nNames=名称\t名称..\n"（也可以逗号分隔）；返回逐个公式的结果
        /// </summary>
        public string BatchDelete(string arg)
        {
            char[] split = new char[] { '\t', ',' };
            string[] ids = GetFromArgStr("IDs", arg, "", "=", "\n").Split(split);
            string[] names = GetFromArgStr("Names", arg, "", "=", "\n").Split(split);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < ids.Length; i++)
            {
                Guid id = SalaryVersion.ToGuid(ids[i]);
                if (id == Guid.Empty)
                {
                    continue;
                }
                Execute("delete from HR_PUB_Formula where ID = ? and Type = ?", GuidParam("ID", id), IntParam("Type", SalaryFormulaType));
                sb.Append("[" + (i < names.Length ? names[i] : "") + "]删除成功\n");
            }
            return sb.ToString();
        }
    }
}
