/*
 * Runs one of two stored procedures for the position-setting report, one named for units and one
 * for positions, and returns its result set as a DataTable. Both methods build the same three
 * parameters through DbUtils in the same order, so a change to one parameter list must be made in
 * both.
 */
using System.Data;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class PositionSettingReport
    {
        #region Constructors
        public PositionSettingReport()
        {
        }
        #endregion

        #region Methods
        public DataTable GetPositionSettingByUnit(string orgRange, int displayLevel, int isRepeateCount)
        {
            // This empty table is always replaced, because RunStoredProcedure assigns it through
            // its out argument before the method returns.
            DataTable rntTable = new DataTable();

            string sStoreName = "HR_SP_PositionSettingForUnit";
            IDbDataParameter[] dPs = new IDbDataParameter[3];
            // The organisation scope is sent as an NVARCHAR parameter declared with size 1000.
            dPs[0] = DbUtils.MakeNVarCharInParam("@OrgScope", orgRange, 1000);
            dPs[1] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            dPs[2] = DbUtils.MakeInt32InParam("@IsRepeatCount", isRepeateCount);
            DbUtils.RunStoredProcedure(sStoreName, out rntTable, dPs);

            return rntTable;
        }

        public DataTable GetPositionSettingByPosition(string orgRange, int displayLevel, int isRepeateCount)
        {
            DataTable rntTable = new DataTable();

            string sStoreName = "HR_SP_PositionSettingForPosition";
            IDbDataParameter[] dPs = new IDbDataParameter[3];
            dPs[0] = DbUtils.MakeNVarCharInParam("@OrgScope", orgRange, 1000);
            dPs[1] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            dPs[2] = DbUtils.MakeInt32InParam("@IsRepeatCount", isRepeateCount);
            DbUtils.RunStoredProcedure(sStoreName, out rntTable, dPs);

            return rntTable;
        }
        #endregion
    }
}
