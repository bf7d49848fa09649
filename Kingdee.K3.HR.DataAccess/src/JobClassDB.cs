/*
 * Reads job classes from the database and returns each result as a DataTable from DbUtils: every
 * job class paired with each position of its job, the job classes for one position, or the name of
 * one job class by ID.
 */
namespace Kingdee.K3.HR.DataAccess
{
    using Kingdee.K3.HR.ServerCommon.Data;
    using System;
    using System.Data;

    public class JobClassDB
    {
        public DataTable GetJobClasses()
        {
            // Joining through Org_Position yields one row per position of the job, so a job class
            // ID (FID) appears once for each such position. Only job classes and jobs not marked
            // deleted are kept. The left join to the grade table keeps classes with no grade while
            // still ordering the rest by grade index.
            string sql = "SELECT Position.ID AS PositionID,\r\n\t                    JC.ID AS FID, \r\n\t                    JC.Name AS FName,\r\n\t                    JC.JobID AS JobID\r\n                    FROM Org_JobClass  AS JC\r\n                    INNER JOIN Org_Job AS Job ON JC.JobID = Job.ID \r\n\t                    AND JC.IsDeleted = 0 AND Job.IsDelete = 0 \r\n                    INNER JOIN Org_Position AS Position  ON  Job.ID = Position.JobID \r\n                    LEFT OUTER JOIN ORG_JobGrade JG ON JC.GradeID = JG.ID\r\n                    ORDER BY JG.Index_ ";
            return DbUtils.ExecuteDataTable(sql, new IDbDataParameter[0]);
        }

        public DataTable GetJobClassesByPosition(Guid positionID)
        {
            string sql = "SELECT Position.ID AS PositionID, JC.ID, JC.Name\r\n                           FROM Org_Position AS Position INNER JOIN Org_Job AS Job ON\r\n                           Job.ID = Position.JobID AND Job.IsDelete = 0 AND Position.ID = @positionID\r\n                           INNER JOIN Org_JobClass AS JC ON   JC.JobID = Job.ID AND JC.IsDeleted = 0\r\n                           Left outer join ORG_JobGrade grade on JC.GradeID = grade.ID\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t   order by grade.index_ \r\n                        ";
            return DbUtils.ExecuteDataTable(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@positionID", positionID) });
        }

        public string GetJobClassName(Guid jobClassID)
        {
            string sql = "SELECT NAME FROM Org_JobClass WHERE ID=@jobClassID";
            DataTable table = DbUtils.ExecuteDataTable(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@jobClassID", jobClassID) });
            string name = "";
            // Any count other than exactly one row, such as an unknown ID, leaves the name as an
            // empty string instead of raising an error.
            if ((table != null) && (table.Rows.Count == 1))
            {
                name = table.Rows[0]["NAME"].ToString();
            }
            return name;
        }
    }
}
