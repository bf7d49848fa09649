/*
 * Gives remote callers access to system parameters and to formula parameter sets kept under a
 * profile key. Each method passes its arguments unchanged to the static HrSystemProfileUtils and
 * returns its result, so this class holds no state and all storage rules live in that helper.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.K3.HR.DataAccess.Public;
using Kingdee.K3.HR.BusinessFacade.Interface;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class HrSystemProfile : MarshalByRefObject, IHrSystemProfile
    {
        public void SaveSystemParameter(string key, string value)
        {
            HrSystemProfileUtils.SaveSystemParameter(key, value);
        }

        public string GetSystemParameter(string key)
        {
            return HrSystemProfileUtils.GetSystemParameter(key);
        }

        public void SaveFormulaParamsForSysProfile(string profileKey, int formulaID, Hashtable parameters)
        {
            HrSystemProfileUtils.SaveFormulaParamsForSysProfile(profileKey, formulaID, parameters);
        }

        /// <summary>
        /// The helper fills the formula ID through the out parameter and also returns the parameter
        /// Hashtable.
        /// </summary>
        public Hashtable GetFormulaParametersFromSysProfile(string profileKey, out int formulaID)
        {
            return HrSystemProfileUtils.GetFormulaParametersFromSysProfile(profileKey, out formulaID);
        }

        public DataTable GetFormulaParametersForSysProfile(string profileKey, int formulaID)
        {
            return HrSystemProfileUtils.GetFormulaParametersForSysProfile(profileKey, formulaID);
        }
    }
}
