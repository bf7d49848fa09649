/*
 * Reads and switches the job system management mode stored in ORG_JobSystem, and finds which
 * organization unit owns a given job system key. Reading the mode is a single query. Setting it
 * first compares with the stored mode, and only when moving to Public does it do more: it rebinds
 * each company on another key to the business group's key, clears job and grade links on their
 * positions and employees, and deletes the job classes, jobs and categories of the abandoned keys.
 * The new Type is written last.
 */
using System;
using Kingdee.K3.HR.Common.Model;
using System.Data.SqlClient;
using System.Data;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 职位体系
    /// </summary>
    public class JobSystemDB
    {
        #region Method
        /// <summary>
        /// 通过职位体系Key获得对应的组织单元名称
        /// </summary>
        public string GetOrgUnitNameByJobSystemKey(Guid jobSystemKey)
        {
            // A company owning the key (IsReferrence_PS = 0) is tried first, and the business
            // group is checked only if none matches. When neither returns a row the result is an
            // empty string, and otherwise only the first row's NAME is used.
            string strSQL = @"Select UnitID,ORG_UNIT.NAME From org_company 
            INNER JOIN ORG_UNIT ON ORG_UNIT.ID=org_company.UnitID
            Where PositionSystemKey = @PositionSystemKey AND IsReferrence_PS = 0";

            DataTable dt = DbUtils.ExecuteDataTable(strSQL, DbUtils.MakeGuidInParam("@PositionSystemKey", jobSystemKey));
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["NAME"].ToString();
            }
            else
            {
                strSQL = @"Select UnitID,ORG_UNIT.NAME From org_businessgroup 
                    INNER JOIN ORG_UNIT ON ORG_UNIT.ID=org_businessgroup.UnitID
                    Where PositionSytemKey = @PositionSystemKey";

                dt = DbUtils.ExecuteDataTable(strSQL, DbUtils.MakeGuidInParam("@PositionSystemKey", jobSystemKey));
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0]["NAME"].ToString();
                }
            }

            return string.Empty;
        }
        #endregion

        #region Property
        public static JobSystemType ManageModel
        {
            get
            {
                string strSQL = "Select Type From ORG_JobSystem";
                DataTable dt = DbUtils.ExecuteDataTable(strSQL);
                // Only the first row's Type is read. An empty table and any Type other than
                // Independence both give Public, so Public is the default mode.
                if (dt.Rows.Count <= 0)
                {
                    return JobSystemType.Public;
                }
                else if (int.Parse(dt.Rows[0]["Type"].ToString()) == (int)JobSystemType.Independence)
                {
                    return JobSystemType.Independence;
                }
                else
                {
                    return JobSystemType.Public;
                }
            }
            set
            {
                // The getter runs a query here. When the mode is unchanged the setter returns
                // before writing anything, so assigning the current value has no effect.
                JobSystemType oldValue = ManageModel;
                string strSQL = string.Empty;
                if (value == oldValue)
                {
                    return;
                }

                // Switching to Independence skips this block and only updates Type below, leaving
                // all company and job data as it is.
                if (value == JobSystemType.Public)
                {
                    strSQL = "Select PositionSytemKey from ORG_BusinessGroup";
                    // ExecuteScalar gives the first column of the first row, so the business
                    // group's key becomes the shared job system key.
                    Guid jobSystemKey = new Guid(DbUtils.ExecuteScalar(strSQL).ToString());

                    strSQL = "SELECT UnitID FROM Org_Company Where PositionSystemKey <> @PositionSystemKey";
                    DataTable dt = DbUtils.ExecuteDataTable(strSQL, DbUtils.MakeGuidInParam("@PositionSystemKey", jobSystemKey));

                    // The old keys are read before the companies are rebound to the shared key.
                    strSQL = @"SELECT distinct positionSystemKey
									FROM Org_Company Where PositionSystemKey <> @JobSystemKey";
                    DataTable oldKeys = DbUtils.ExecuteDataTable(strSQL, DbUtils.MakeGuidInParam("@JobSystemKey", jobSystemKey));

                    // For each company bound to another key, positions of the company itself
                    // (CategoryID 2, matched by id) and of its departments (CategoryID 4, matched
                    // through ORG_Department.CompanyID) lose their JobID. Employees in those
                    // positions then lose their GradeID, and finally the company is rebound to the
                    // shared key. Only positions with IsDelete = 0 in units with StatusID = 1 are
                    // touched.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Guid companyID = new Guid(dt.Rows[i]["unitid"].ToString());
                        // 岗位-置为空标准职位
                        strSQL = @"UPDATE org_position SET JobID = null 
							WHERE unitID IN
								(SELECT A.unitID
								From ORG_Unit B INNER JOIN org_position A ON A.unitID = B.ID 
								LEFT JOIN ORG_Department C ON A.unitID = C.unitID
								WHERE A.IsDelete = 0 
								AND B.StatusID = 1 
								AND( (B.CategoryID = 2  AND B.id = @CompanyID) 
								OR (B.CategoryID = 4 AND C.CompanyID = @CompanyID)))";
                        DbUtils.ExecuteNonQuery(strSQL, DbUtils.MakeGuidInParam("@CompanyID", companyID), DbUtils.MakeGuidInParam("@CompanyID", companyID));

                        // 员工岗位，职等-置为空
                        strSQL = @"UPDATE HM_Em_WorkInfo SET GradeID = null
							WHERE EM_ID IN
								(SELECT B.EmID FROM ORG_Position_Employee B 
								INNER JOIN org_position C ON B.PositionID = C.ID
								INNER JOIN ORG_Unit D ON C.unitID = D.ID 
								LEFT JOIN ORG_Department E ON C.unitID = E.unitID							
								Where C.IsDelete = 0 
								AND D.StatusID = 1 
								AND( (D.CategoryID = 2  AND D.id =  @CompanyID) 
								OR (D.CategoryID = 4 AND E.CompanyID =  @CompanyID)))";
                        DbUtils.ExecuteNonQuery(strSQL, DbUtils.MakeGuidInParam("@CompanyID", companyID), DbUtils.MakeGuidInParam("@CompanyID", companyID));

                        //公司表职位体系关系修改
                        strSQL = @"UPDATE ORG_Company
									SET PositionSystemKey = @JobSystemKey,IsReferrence_PS = 1
										WHERE UnitID = @CompanyID";
                        DbUtils.ExecuteNonQuery(strSQL, DbUtils.MakeGuidInParam("@JobSystemKey", jobSystemKey), DbUtils.MakeGuidInParam("@CompanyID", companyID));
                    }

                    // The old keys were read before the rebinding, so each old job system is found.
                    dt = oldKeys;

                    //删除职等，职系和相关数据
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Rows are deleted from children to parents: first job classes tied to
                        // jobs in this key's categories, then those jobs, then the categories.
                        // This order leaves no job class or job referring to a removed row.
                        Guid jobSK = new Guid(dt.Rows[i]["positionSystemKey"].ToString());
                        //先删除受影响的职等
                        strSQL = @"DELETE Org_JobClass WHERE JobID IN(
							Select A.ID From ORG_Job A INNER JOIN ORG_JobCategory B ON A.JobCategoryID = B.ID
							Where B.PositionSystemKey = @JobSK)";
                        DbUtils.ExecuteNonQuery(strSQL, DbUtils.MakeGuidInParam("@JobSK", jobSK));

                        strSQL = @"DELETE ORG_Job WHERE JobCategoryID IN(
							Select ID From ORG_JobCategory WHERE PositionSystemKey = @JobSK)";
                        DbUtils.ExecuteNonQuery(strSQL, DbUtils.MakeGuidInParam("@JobSK", jobSK));

                        strSQL = @"DELETE ORG_JobCategory WHERE PositionSystemKey = @JobSK";
                        DbUtils.ExecuteNonQuery(strSQL, DbUtils.MakeGuidInParam("@JobSK", jobSK));
                    }

                    // Every company row, not only the rebound ones, is marked as referencing the
                    // shared system.
                    strSQL = @"Update Org_Company Set IsReferrence_PS = 1 ";
                    DbUtils.ExecuteNonQuery(strSQL);

                }
                //修改系统参数
                strSQL = @"Update ORG_JobSystem Set Type = @JobSystemType";
                // The new mode is written to every row of ORG_JobSystem, the table the getter
                // reads.
                DbUtils.ExecuteNonQuery(strSQL, DbUtils.MakeInt32InParam("@JobSystemType", (int)value));

            }
        }
        #endregion
    }
}
