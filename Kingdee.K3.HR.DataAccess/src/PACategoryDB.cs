/*
 * Returns the pay categories in t_Pa_Pama whose FMulti is 0, each with the org unit linked to it
 * through t_PA_HrOrg. Admins see every such category; other users see only the categories their
 * access-control rows grant.
 */
using System.Data;

using DBA = Kingdee.K3.HR.ServerCommon.Data.DbUtils;
using Kingdee.K3.HR.Common.Model.PAMaintainScheme;

namespace Kingdee.K3.HR.DataAccess
{
    public class PACategoryDB
    {
        public DataTable GetPaCategoryByUser(int k3UserID, bool isAdmin) {
            string sql = @" SELECT Distinct b.FClsID ,b.FClsName, 
                unitID=isnull(convert(nvarchar(40),c.ID),''), 
                K3UnitCode=isnull(c.k3UnitCode,''),unitname=isnull(c.Name,''), 
                b.FYear,b.FPeriod,b.FPutNo,b.FMulti 
                From t_Pa_Pama b  
                LEFT JOIN t_PA_HrOrg a ON b.FclsID=a.FclsId  
                LEFT JOIN Org_Unit c ON a.FOrgID=c.ID ";
            DataTable dataTable = new DataTable();
            if (!isAdmin) {

                // A category is kept only if an access row names it, or has FObjectID 0, with bit
                // 1 of FAccessMask set and object type 89. That row must belong to the user or to
                // a nonzero group the user is in, and DISTINCT folds the repeats that several
                // matching rows would give.
                sql += @" INNER JOIN t_AccessControl tac
                on (b.FClsID = tac.FObjectID or tac.FObjectID=0)
                AND tac.FAccessMask&1=1
                AND tac.FObjectType=89
                AND ((tac.FUserID in (
                SELECT FGroupID FROM t_Group WHERE FGroupID <> 0 AND FUserID=@k3UserID)) 
                or tac.FUserID=@k3UserID) ";
            }
            // The WHERE clause is appended after the optional join, so in both branches it stays
            // the last clause of the statement.
            sql += " WHERE b.FMulti=0 ";
            if (!isAdmin)
            {
                dataTable = DBA.ExecuteDataTable(sql, DBA.MakeInt32InParam("@k3UserID", k3UserID));
            }
            else {
                dataTable = dataTable = DBA.ExecuteDataTable(sql);
            }

            return dataTable;
        }
    }
}
