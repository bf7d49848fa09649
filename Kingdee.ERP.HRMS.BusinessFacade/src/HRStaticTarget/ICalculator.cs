/*
 * Calculation contract: automatic and manual runs, plus float queries keyed by a Hashtable.
 */
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    public interface ICalculator
    {
        void Calculate();

        void HandCalculate();

        float QueryResult(Hashtable parameterTable);
    }
}
