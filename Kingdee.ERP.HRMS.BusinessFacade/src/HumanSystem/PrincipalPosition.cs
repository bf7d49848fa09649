/*
 * Handles positions marked as principal within their unit. Create makes an ordinary Position and
 * then flags it, IsPrincipal checks whether an employee holds such a position in a given unit, and
 * PrincipalOrgUnit returns the inherited unit.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class PrincipalPosition : Position
    {
        public PrincipalPosition( System.Guid id) : base(id) { }

        public OrganizationalUnit PrincipalOrgUnit
        {
            get
            {
                return this.OrganizationalUnit;
            }
        }


        public static bool IsPrincipal(System.Guid employeeId, System.Guid unitId)
        {
            DataTable data ;
            // True when the employee is linked to a non-deleted position flagged IsPrincipal in
            // that unit and the unit has StatusID 1. The parameters fill the ? markers in the
            // order they are passed.
            string SqlInsertUnitIntoEntity = @"SELECT 1
							FROM ORG_Position_Employee A 
							INNER JOIN ORG_Position B ON A.PositionID=B.ID AND B.IsPrincipal = 1 AND B.IsDelete = 0
							INNER JOIN ORG_Unit C ON B.UnitID = C.ID AND C.StatusID = 1 
							WHERE A.EmId=? AND C.ID=?";
            DbUtils.RunSelectCommand(SqlInsertUnitIntoEntity, out data, DbUtils.MakeGuidInParam("EmId", employeeId), DbUtils.MakeGuidInParam("ID", unitId));
            return data.Rows.Count > 0 ;
        }

        public static Guid Create( string name, Guid unitid, Guid jobid, int number, Guid parentid)
        {
            // The position is created first, and only then is its new id flagged as principal.
            Guid positionId = Position.Create(name, unitid, jobid, number, parentid);
            PositionDB.SetPrincipal(positionId);
            return positionId;
        }
    }
}
