/*
 * Static helpers for the link between a notice and organizational units. Every method except
 * IsSend opens a ReqRecruitNoticeDB in a using block for one call, so that object is disposed even
 * when the call throws.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
    using System;
    using System.Data;
    using System.EnterpriseServices;

    public class ReqRecruitNotice
    {
        public static void AddUnit(Guid reqrecruitid, Guid unitid)
        {
            using (ReqRecruitNoticeDB sb = new ReqRecruitNoticeDB())
            {
                sb.AddUnit(reqrecruitid, unitid);
            }
        }

        public static void DeleteUnit(Guid reqrecruitid, Guid unitid)
        {
            using (ReqRecruitNoticeDB sb = new ReqRecruitNoticeDB())
            {
                sb.DeleteUnit(reqrecruitid, unitid);
            }
        }

        /// <summary>
        /// Returns the status ReqRecruitNoticeDB holds for the notice and unit pair, which
        /// SetReplyStatus writes.
        /// </summary>
        public static int GetReplyStatus(Guid reqrecruitid, Guid unitid)
        {
            using (ReqRecruitNoticeDB sb = new ReqRecruitNoticeDB())
            {
                return sb.GetReplyStatus(reqrecruitid, unitid);
            }
        }

        public static DataTable GetUnitList(Guid reqrecruitid)
        {
            using (ReqRecruitNoticeDB sb = new ReqRecruitNoticeDB())
            {
                return sb.GetUnitList(reqrecruitid);
            }
        }

        /// <summary>
        /// Runs its own query instead of going through ReqRecruitNoticeDB. The parameters fill the
        /// two ? placeholders in order, reqrecruitid first, so the array order must match the SQL.
        /// Any matching row gives true, and no row gives false.
        /// </summary>
        public static bool IsSend(Guid noticeid, Guid unitid)
        {
            string strSql = "select * from rec_reqrecruitnotice where reqrecruitid=? and unitid=?";
            DataTable table;
            IDbDataParameter[] parameters = new IDbDataParameter[] { DbUtils.MakeGuidInParam("@reqrecruitid", noticeid), DbUtils.MakeGuidInParam("@unitid", unitid) };
            DbUtils.RunSelectCommand(strSql, out table, parameters);
            if (table.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        public static void SetReplyStatus(Guid reqrecruitid, Guid unitid, int status)
        {
            using (ReqRecruitNoticeDB sb = new ReqRecruitNoticeDB())
            {
                sb.SetReplyStatus(reqrecruitid, unitid, status);
            }
        }
    }
}
