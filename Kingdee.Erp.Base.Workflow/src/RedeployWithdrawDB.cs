/*
 * Undoes an employee's redeployment on the HR tables. It runs a fixed sequence of separate
 * statements: grade, primary position, in-position history, work-info dates, speciality. Later
 * steps depend on earlier ones. The history record made current again is the one the dates are
 * read from. Each statement goes through DbUtils on its own.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// Has no fields, so instances hold no state between calls.
    /// </summary>
    public class RedeployWithdrawDB
    {

        /// <summary>
        /// gradeId and specialityId are skipped when empty. Otherwise they must parse as Guids: new
        /// Guid throws on null or malformed text. apvDate must equal the DimissionDate stored on
        /// the history record to be restored.
        /// </summary>
        public void UpdateEmployeeInfo(string gradeId, Guid positionId, DateTime apvDate, string specialityId,Guid em_id)
        {
            string strSql = "";
            if (gradeId != string.Empty && gradeId != "")
            {
                // Sets the grade only if that ID exists in Org_JobClass. Otherwise it clears
                // GradeID to NULL.
                strSql = @"IF EXISTS (SELECT 1 FROM Org_JobClass 
						WHERE ID=?)
							Update HM_EM_WorkInfo
							set GradeID=?
							WHERE EM_ID=?
						ELSE 
							Update HM_EM_WorkInfo
							set GradeID=NULL
							WHERE EM_ID=?
				";
                DbUtils.RunCommand(strSql,
                    DbUtils.MakeGuidInParam("", new Guid(gradeId)),
                    DbUtils.MakeGuidInParam("", new Guid(gradeId)),
                    DbUtils.MakeGuidInParam("", em_id),
                    DbUtils.MakeGuidInParam("", em_id)
                );
            }
            // Moves the employee's primary position back to positionId.
            strSql = @"
				UPDATE ORG_Position_Employee 
				set PositionID = ? 
				where EmID = ? 
				and IsPrimary = 1
				";
            DbUtils.RunCommand(strSql,
                DbUtils.MakeGuidInParam("", positionId),
                DbUtils.MakeGuidInParam("", em_id)
            );
            //删除入职信息
            strSql = @"Delete WF_Biz_InpositionInfo
					where EM_ID=? AND IsCurStatus=1 AND IsPrimary=1
				";
            // The current primary record is deleted before the older one is revived. This leaves
            // only one current primary record for the read that follows.
            DbUtils.RunCommand(strSql,
                DbUtils.MakeGuidInParam("", em_id)
            );

            //取历史入职纪录
            strSql = @"UPDATE wf_biz_InpositionInfo
					SET DimissionDate=NULL,IsCurStatus=1
					where id in
					(
					select top 1 id from wf_biz_InpositionInfo
						WHERE EM_ID=?
							AND IsCurStatus=0 AND PositionID=?
							AND IsPrimary = 1 AND DimissionDate=?
					order by DimissionDate desc,EnterCompanyDate asc
					)";
            DbUtils.RunCommand(strSql,
                DbUtils.MakeGuidInParam("", em_id),
                DbUtils.MakeGuidInParam("", positionId),
                DbUtils.MakeDateTimeInParam("", apvDate)
            );

            //更新员工入职日期信息
            DataTable dt;
            strSql = @"
				SELECT EnterCompanyDate,EnterDeptDate,InPositionDate
					From WF_Biz_InPositionInfo
					Where EM_ID=? AND IsCurStatus=1 AND IsPrimary=1 
			";
            DbUtils.RunSelectCommand(strSql, out dt,
               DbUtils.MakeGuidInParam("", em_id)
            );

            // If no current primary record exists after the revival, the work-info dates are left
            // unchanged.
            if (dt.Rows.Count > 0)
            {
                DateTime enterCompanyDate = (DateTime)dt.Rows[0]["EnterCompanyDate"];
                DateTime enterDeptDate = (DateTime)dt.Rows[0]["EnterDeptDate"];
                DateTime inPositionDate = (DateTime)dt.Rows[0]["InPositionDate"];
                strSql = @"
				Update hm_em_workinfo SET
				enterdate=?, enterdeptdate=?, InPositionDate=? WHERE EM_ID=?
			";
                DbUtils.RunCommand(strSql,
                    DbUtils.MakeDateTimeInParam("", enterCompanyDate),
                    DbUtils.MakeDateTimeInParam("", enterDeptDate),
                    DbUtils.MakeDateTimeInParam("", inPositionDate),
                    DbUtils.MakeGuidInParam("", em_id)
                );
            }

            // Replaces the speciality on every HM_EM_Speciality_Employee row of the employee.
            if (specialityId != string.Empty && specialityId != "")
            {
                strSql = @"
				Update  HM_EM_Speciality_Employee
					set SpecialityID=?
					where EM_ID=?
				";
                DbUtils.RunCommand(strSql,
                    DbUtils.MakeGuidInParam("", new Guid(specialityId)),
                    DbUtils.MakeGuidInParam("", em_id)
                );

            }

        }
    }
}
