/*
 * Runs parameterised report queries for a set of employees given as one comma-separated ID string.
 * MakeEmpIdList turns that string into a run of positional "?" placeholders and adds one GUID
 * parameter for each entry. Each public method formats those placeholders into the IN clause of
 * its SQL and returns the DataTable from DbUtils.RunSelectCommand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class CydaLixRpt
    {
        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private CydaLixRpt()
        { }

        private static string MakeEmpIdList(string empIds, string prefix, List<IDbDataParameter> prams)
        {
            string[] parts = empIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                    sb.Append(',');
                sb.Append('?');
                prams.Add(DbUtils.MakeGuidInParam(prefix + i.ToString(), new Guid(parts[i].Trim().Trim('\'').Trim())));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取人员基本资料列表
        /// </summary>
        /// <param name="empIds"></param>
        /// <returns></returns>
        public static DataTable GetEmpBaseInfo(string empIds)
        {
            DataTable dt;
            string strSQL 
                = @"
						SELECT EM_ID, Name, SexType, Birthday, PoliticsStatus, MarridStatus, 
							BirthPlace, NationName, StartWordTime, DiplomaType,
							GradauteSchool, Speciality, UnitName, JobName, Title
						FROM v_Report_EmployeeDetailInfo
							WHERE EM_ID IS NOT NULL 
								AND EM_ID IN ({0})
					";
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            string fsql = string.Format(strSQL, MakeEmpIdList(empIds, "@EM_ID", prams));
            DbUtils.RunSelectCommand(fsql, out dt, prams.ToArray());
            return dt;
        }

        /// <summary>
        /// 获取经历资料
        /// </summary>
        /// <param name="empIds"></param>
        /// <returns></returns>
        public static DataTable GetWorkInfo(string empIds)
        {
            DataTable dt;
            // The UNION merges education rows and resume rows into one result. Columns take their
            // names from the first SELECT, so resume start and end times appear under
            // EnrollmentTime and GraduateTime.
            string strSQL
                = @"
						SELECT A.EM_ID, A.EnrollmentTime, A.GraduateTime, GradauteSchool, B.DiplomaType 
							FROM HM_EM_Diploma_Degree A
								JOIN HM_EM_Diploma_Code B ON A.Diploma = B.ID
						WHERE A.EM_ID IN ({0})
						UNION
						SELECT EM_ID, StartTime, EndTime, UbietyCorporation, DoWork
							FROM HM_EM_Resumes
						WHERE EM_ID IN ({1})
							ORDER BY A.EnrollmentTime DESC
					";
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            // Placeholders are positional, so the first list's parameters must be added before the
            // second list's to match the order of {0} and {1} in the SQL.
            string firstList = MakeEmpIdList(empIds, "@A_EM_ID", prams);
            string secondList = MakeEmpIdList(empIds, "@B_EM_ID", prams);
            string fsql = string.Format(strSQL, firstList, secondList);
            DbUtils.RunSelectCommand(fsql, out dt, prams.ToArray());
            return dt;
        }

        /// <summary>
        /// 获取家庭亲友资料
        /// </summary>
        /// <param name="empIds"></param>
        /// <returns></returns>
        public static DataTable GetFamilyRelationInfo(string empIds)
       {
            DataTable dt;
            string strSQL 
                = @"
						SELECT A.EM_ID, B.Name AS FamilyRelation, A.Name AS MemberName, A.Work_Corporation_Duty 
							FROM HM_EM_Family_Society A
								JOIN HM_familyrelation_code B ON A.Self_Relation = B.ID
						WHERE EM_ID IN ({0})
					";
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            string fsql = string.Format(strSQL, MakeEmpIdList(empIds, "@EM_ID", prams));
            DbUtils.RunSelectCommand(fsql, out dt, prams.ToArray());
            return dt;
 
        }
    }
}
