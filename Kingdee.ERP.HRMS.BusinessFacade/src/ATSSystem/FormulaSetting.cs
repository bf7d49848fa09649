/*
 * Reads formula settings and runs a stored formula against values supplied by the caller.
 * FormulaCalculate loads the formula row through FormulaDB and checks that exactly one row exists
 * and that it is enabled. It then loads the formula's parameter definitions and passes the system
 * name, the definitions and the argument table to FormulaDB.FormulaCalculate through RunFormula.
 * ConvertToParameterIDValues builds that argument table, keyed by parameter ID, from values keyed
 * by parameter sequence number.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;
using Kingdee.ERP.HRMS.DataAccess.Public;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
    /// <summary>
    /// 公式解析
    /// </summary>
    public class FormulaSetting
    {
        /// <summary>
        /// 关键字
        /// </summary>
        private const string HOLIDAY_LIMIT_FORMULA_KEY = "HolidayLimitFormula";

        /// <summary>
        /// 节假日计件综合统计时调用的系统参数对应的公式Row
        /// </summary>
        /// <returns>公式Row</returns>
        public int GetHolidayLimitFormulaAsSysParam()
        {
            // A missing, empty or non-numeric setting fails TryParse and falls through to -1, so
            // -1 means no usable formula is configured. For example, "12" gives 12 and "abc" gives
            // -1.
            string systemValue = HrSystemProfileUtils.GetSystemParameter(HOLIDAY_LIMIT_FORMULA_KEY);
            int systemValueInt = 0;
            if (Int32.TryParse(systemValue, out systemValueInt))
                return systemValueInt;
            return -1;
        }
        /// <summary>
        /// 根据一组序值---参数集合，转换为公式参数ID---参数集合
        /// </summary>
        /// <param name="formulaID"></param>
        /// <param name="sequenceValues"></param>
        /// <returns></returns>
        public Hashtable ConvertToParameterIDValues(int formulaID, Dictionary<int, object> sequenceValues)
        {
            DataTable formulaParam = GetParameterByFormula(formulaID);
            Hashtable result = new Hashtable();
            object tempValue = null;
            foreach (DataRow row in formulaParam.Rows)
            {
                // The cast requires FSequence to come back as a boxed Int32. Sequences absent from
                // sequenceValues are skipped, and extra keys in sequenceValues are ignored.
                // Example: rows (1, P1) and (2, P2) with {1: 8.5} give {"P1": 8.5}.
                if (sequenceValues.TryGetValue((int)row["FSequence"], out tempValue))
                {
                    result[row["FParameterID"].ToString()] = tempValue;
                }
            }
            return result;
        }

        #region 公式计算
        /// <summary>
        ///1正常运行有结果;2公式已停用;3公式不存在
        /// </summary>
        public int FormulaCalculate(int formulaID, Hashtable parameter)
        {
            FormulaDB formulaDB = new FormulaDB();
            DataTable myHFormulaParameter = new DataTable();
            DataTable myFormula = new DataTable();
            string hFormulaCode;
            int myStatus = 1;
            int myRow = 0;
            int formulaResult = 1;

            myFormula = formulaDB.GetItem(formulaID);
            myRow = myFormula.Rows.Count;
            // Zero rows and more than one row both produce result 3, the "formula does not exist"
            // code.
            if (myRow == 1)
            {
                hFormulaCode = myFormula.Rows[0]["FSysName"].ToString().Trim();
                // Convert.ToInt32 throws FormatException if FStatus is empty or DBNull, because
                // both become an empty string. Any status other than 1 returns 2.
                myStatus = Convert.ToInt32(myFormula.Rows[0]["FStatus"].ToString().Trim());
                if (myStatus == 1)
                {
                    myHFormulaParameter = this.GetParameterByFormula(formulaID);
                    try
                    {
                        RunFormula(hFormulaCode, myHFormulaParameter, parameter);
                    }
                    catch (Exception ex)
                    {
                        formulaResult = 1;
                        // Only the message survives here: the original exception type and stack
                        // trace are replaced by a plain Exception.
                        throw new Exception(ex.Message);
                    }
                }
                else
                {
                    formulaResult = 2;
                }
            }
            else
            {
                formulaResult = 3;
            }
            return formulaResult;
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// Arguments are positional and cast by index: [0] is the system formula name, [1] the
        /// parameter-definition table and [2] the argument Hashtable. Passing them in another order
        /// throws InvalidCastException.
        /// </summary>
        private int RunFormula(params object[] list)
        {
            string sysformula = (string)list[0];
            DataTable hrWAge = (DataTable)list[1];                    //公式参数
            Hashtable ht = (Hashtable)list[2];                          //参数实参
            return FormulaDB.FormulaCalculate(sysformula, hrWAge, ht);
        }
 
        private DataTable GetParameterByFormula(int formulaID)
        {
            DataTable dtFormulaParam = FormulaDB.GetParameterByFormula(formulaID);
            return dtFormulaParam;
        }
        #endregion
    }
}
