using System;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核公式的计算：公式编辑页（FormulaManage/FormulaEditFrame，type 0 业务完成数据、1 考核汇总、2 绩效等级）存入
    /// HR_PUB_Formula 的公式，在考勤规则与定薪公式所用的公式引擎（Kingdee.GARTEDOR）上，对一个考核对象执行一次。
    /// 右值项目的取数由调用者给出（项目名即公式中方括号内的 ID）；返回各左值项目（名称 → 值）。
    /// </summary>
    internal static class AppraisalFormula
    {
        /// <summary>
        /// 取公式并检查语法；公式不存在或有语法错误时抛出异常。
        /// </summary>
        public static Kingdee.GARTEDOR.Operator Load(Guid formulaId)
        {
            Formula formula = Formula.GetFormula(formulaId);
            if (formula == null)
            {
                throw new ArgumentException("公式不存在！", "formulaId");
            }
            Kingdee.GARTEDOR.Operator objOperator = new Kingdee.GARTEDOR.Operator();
            objOperator.Formula = formula.Content;
            if (!objOperator.SyntaxCheck())
            {
                throw new Exception(HRResource.GetResource("公式错误！", "009004027530") + " " + objOperator.SyntaxError.Message);
            }
            return objOperator;
        }

        /// <summary>
        /// 给右值项目取数（rightValue 按项目名返回值，null 为无值）后执行，返回有值的左值项目。
        /// </summary>
        public static Hashtable Run(Kingdee.GARTEDOR.Operator objOperator, Converter<string, object> rightValue)
        {
            foreach (DictionaryEntry de in objOperator)
            {
                Kingdee.GARTEDOR.Item item = (Kingdee.GARTEDOR.Item)de.Value;
                if (!item.LValue)
                {
                    object value = rightValue(item.Name);
                    item.Data.Value = value == null ? (object)DBNull.Value : value;
                }
            }
            Hashtable result = new Hashtable(StringComparer.OrdinalIgnoreCase);
            objOperator.Execute();
            foreach (DictionaryEntry de in objOperator)
            {
                Kingdee.GARTEDOR.Item item = (Kingdee.GARTEDOR.Item)de.Value;
                if (item.LValue && !item.LValueNull && item.Data.Value != null)
                {
                    result[item.Name] = item.Data.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// 项目名 prefix!a!b 的各段；不是该前缀时为 null。
        /// </summary>
        public static string[] Parts(string name, string prefix)
        {
            string[] parts = name.Split('!');
            return string.Equals(parts[0], prefix, StringComparison.OrdinalIgnoreCase) ? parts : null;
        }
    }
}
