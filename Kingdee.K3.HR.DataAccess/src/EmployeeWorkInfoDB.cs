/*
 * Reads and writes an employee's work record in HM_EM_WorkInfo and the employee's primary row in
 * ORG_Position_Employee, using the static DbUtils helpers to run SQL text or a stored procedure.
 * The readers turn database nulls into placeholder values: 0, Guid.Empty or DateTime.MinValue. The
 * writers turn those same placeholders back into nulls, so an object read here can be saved again
 * without gaining dates it never had. Creating a record inserts the position link before the work
 * row. Changing a type needs the work row updated before the position flags are refreshed from it.
 * Other members look up work types, job class details, past appointments and history records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// Holds no fields. Each method builds its own SQL and hands it to DbUtils, so any method can
    /// be called on its own.
    /// </summary>
    public class EmployeeWorkInfoDB
    {
        #region 职务任免操作类型
        /// <summary>
        /// 职务任免操作类型
        /// </summary>
        public enum InPositionHistoryOptType
        {
            /// <summary>
            /// 替换错误的职务
            /// </summary>
            ChangeWrongPosition = 13 
        }
        #endregion


        /// <summary>
        /// 获取雇员工作信息
        /// </summary>
        /// <param name="empID"></param>
        /// <returns></returns>
        public EmployeeWorkInfo GetEmployeeWorkInfo(Guid empID)
        {
            // Selects one work row by employee ID. Every column named here is later read from the
            // DataRow by its string name, so renaming a column means changing both places.
            string sql = @"SELECT EM_ID,
                        Type_,
                        EnterDate,
                        InDueDate,
                        ProbationTerm,
                        InPositionDate,
                        GradeID,
                        EmploymentUnitID,
                        EmploymentUnitName,
                        EnterGroupDate,
                        EnterDeptDate,
                        ReJoinGroupDate,
                        FDisposeState,
                        InJobDate,
                        FIsReserved,
                        FInJobLevelDate,
                        FIsReview,
                        FReviewStartDate,
                        FReviewEndDate,
						FPAEffectiveDate,
                        FSLStandardType 
                        FROM HM_EM_WorkInfo 
                        WHERE EM_ID=@empID";

            DataTable dtWorkInfo = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@empID", empID));
            // The object is filled only when a row is found. On every other path it is dropped and
            // the method returns null.
            EmployeeWorkInfo workInfo = new EmployeeWorkInfo();
            // A null table, no row or more than one row all fall through to the final return null,
            // so callers must test for null before using the result.
            if (dtWorkInfo != null && dtWorkInfo.Rows.Count == 1)
            {//如果有雇员工作信息
                DataRow drWorkInfo = dtWorkInfo.Rows[0];

                // Each column below maps DBNull to a placeholder: 0 for flags and counts,
                // Guid.Empty for IDs, DateTime.MinValue for dates. Create and Update read these
                // same placeholders as "not set".
                workInfo.EmpID = empID;
                // Integer columns are turned into text and parsed with int.Parse, so any stored
                // value that is not plain integer text would throw here.
                workInfo.DisposeState = drWorkInfo["FDisposeState"] == DBNull.Value ? 0 : int.Parse(drWorkInfo["FDisposeState"].ToString());
                workInfo.EmploymentUnitID = drWorkInfo["EmploymentUnitID"] == DBNull.Value ? Guid.Empty : new Guid(drWorkInfo["EmploymentUnitID"].ToString());
                workInfo.EmploymentUnitName = drWorkInfo["EmploymentUnitName"] == DBNull.Value ? null : drWorkInfo["EmploymentUnitName"].ToString();
                // Type_ defaults to 1 rather than 0 when it is null, so a row without a type reads
                // as work type 1.
                workInfo.EmpType = drWorkInfo["Type_"] == DBNull.Value ? 1 : int.Parse(drWorkInfo["Type_"].ToString());
                // Dates go through their text form and back with DateTime.Parse. Both steps use
                // the current culture, so the text that ToString writes is the text Parse reads.
                workInfo.EnterDate = drWorkInfo["EnterDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["EnterDate"].ToString());
                workInfo.EnterDeptDate = drWorkInfo["EnterDeptDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["EnterDeptDate"].ToString());
                workInfo.EnterGroupDate = drWorkInfo["EnterGroupDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["EnterGroupDate"].ToString());
                workInfo.GradeID = drWorkInfo["GradeID"] == DBNull.Value ? Guid.Empty : new Guid(drWorkInfo["GradeID"].ToString());
                workInfo.IndueDate = drWorkInfo["InDueDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["InDueDate"].ToString());
                workInfo.InJobDate = drWorkInfo["InJobDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["InJobDate"].ToString()); 
                workInfo.InJobLevelDate = drWorkInfo["FInJobLevelDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["FInJobLevelDate"].ToString());
                workInfo.InPositionDate = drWorkInfo["InPositionDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["InPositionDate"].ToString());
                workInfo.IsReserved = drWorkInfo["FIsReserved"] == DBNull.Value ? 0:int.Parse(drWorkInfo["FIsReserved"].ToString());
                workInfo.IsReview = drWorkInfo["FIsReview"] == DBNull.Value ? 0 : int.Parse(drWorkInfo["FIsReview"].ToString());
                workInfo.ProbationTerm = drWorkInfo["ProbationTerm"] == DBNull.Value ? 0 : int.Parse(drWorkInfo["ProbationTerm"].ToString());
                workInfo.ReJoinGroupDate = drWorkInfo["ReJoinGroupDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["ReJoinGroupDate"].ToString());
                workInfo.ReviewEndDate = drWorkInfo["FReviewEndDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["FReviewEndDate"].ToString());
                workInfo.ReviewStartDate = drWorkInfo["FReviewStartDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["FReviewStartDate"].ToString());
                workInfo.PaEffectiveDate = drWorkInfo["FPAEffectiveDate"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(drWorkInfo["FPAEffectiveDate"].ToString());
                workInfo.SLStandardType = drWorkInfo["FSLStandardType"] == DBNull.Value ? Guid.Empty : new Guid(drWorkInfo["FSLStandardType"].ToString());
                return workInfo;
            }
            return null;
        }

        /// <summary>
        /// 获取历史任免记录
        /// </summary>
        /// <param name="empID"></param>
        /// <returns></returns>
        public DataTable GetHistoryInpositionDate(Guid empID)
        {
            // Lists the start and leave dates of earlier primary appointments that have ended,
            // oldest first. It skips any appointment on the position that is currently primary for
            // the employee in ORG_Position_Employee.
            string sql = @"select InPositionDate,DimissionDate from Wf_biz_InPositionInfo 
                              where EM_ID= @empID And 
                                DimissionDate is not null AND IsPrimary = 1 
                                and positionid <> (SELECT TOP 1 POSITIONID FROM ORG_POSITION_EMPLOYEE 
                                WHERE EMID=@empID AND 
                                ISPRIMARY=1)
                                order by InPositionDate,DimissionDate ";
            DataTable dtInpositionDate = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@empID", empID));
            // An empty result becomes null rather than an empty table, so callers test for null
            // instead of Rows.Count.
            if (dtInpositionDate.Rows.Count > 0)
            {
                return dtInpositionDate;
            }
            return null;
        }

        /// <summary>
        /// 类型是否在编制内
        /// </summary>
        /// <param name="typeID"></param>
        public bool IsInPositionNumberType(int typeID)
        {
            // Reads the InPositionNumber flag of one work type by its integer ID.
            string sql = @"SELECT InPositionNumber 
								FROM HM_Em_WorkType
									WHERE ID = @empType";
            DataTable dt = DbUtils.ExecuteDataTable(sql, DbUtils.MakeInt32InParam("@empType", typeID));
            if (dt != null && dt.Rows.Count > 0)
            {
                string result = dt.Rows[0]["InPositionNumber"].ToString();
                // The flag is compared as text. A bit column read as Boolean prints as "True",
                // which lowercases to "true". Any other value gives false, including DBNull, which
                // prints as an empty string.
                if (result.ToLower() == "true")
                {
                    return true;
                }
                return false;
            }
            // A type ID with no matching row counts as included, so an unknown type is treated as
            // part of the position headcount.
            return true;
        }

        #region 查询GetInPositionNumberEmp
        /// <summary>
        /// 查询GetInPositionNumberEmp
        /// </summary>
        /// <param name="empIDList"></param>
        /// <returns></returns>
        public DataTable GetInPositionNumberEmp(List<Guid> empIDList)
        {
            // The inner joins keep only employees that have a work row, a linked user row and a
            // work type whose InPositionNumber is 1. An employee linked to several user rows
            // appears once per user.
            string sql = @"
							SELECT hm.EM_ID,hm.Name,U.ID,hm.Status,hw.Type_ from HM_Employees hm
                                    join hm_em_workInfo hw on hw.em_id=hm.em_id
                                    join HRMS_Users U on U.FEmpID=hm.em_id
                                    join hm_em_workType hwt on hwt.id=hw.type_
									where hwt.InPositionNumber = 1
						";
            // An empty list adds no filter, so every employee meeting the joins above is returned.
            if (empIDList.Count > 0)
            {
                string listStr = "";
                foreach (Guid li in empIDList)
                {
                    // Each GUID is quoted and followed by a comma. For example, two IDs give
                    // 'a','b', and the Substring below removes the final comma before the IN
                    // clause is appended.
                    listStr += "'" + li + "',";
                }
                listStr = listStr.Substring(0,listStr.Length-1);
                sql += " AND hm.EM_ID IN(" + listStr+ ")";
            }
            // The query runs with no parameters, because the ID list has already been written into
            // the SQL text.
            DataTable dt = DbUtils.ExecuteDataTable(sql);
            return dt;
        }
        #endregion


        /// <summary>
        /// 返回人员类型
        /// </summary>
        /// <param name="empID"></param>
        /// <returns></returns>
        public string GetEmpType(Guid empID)
        {
            // Reads only the type column of the employee's work row.
            string sql = "SELECT Type_ FROM HM_EM_WorkInfo WHERE EM_ID = @empID ";

            DataTable dt = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@empID", empID));
            // Returns the type as text. An empty string means there is no work row, and a null
            // Type_ also gives an empty string, since DBNull converts to "".
            string result = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                result = dt.Rows[0]["Type_"].ToString();
            }
            return result;
        }

        /// <summary>
        /// 获取员工类型列表
        /// </summary>
        /// <param name="inPosition">是否在编制内</param>
        /// <returns></returns>
        public DataTable GetEmployeeTypeList(int inPosition)
        {
            // Filters on the FInPosition column of the work type table, not on the
            // InPositionNumber column read by IsInPositionNumberType. The integer is written
            // straight into the SQL text.
            string sql = "select [ID], [Name] from hm_em_worktype where FInPosition=" + inPosition;
            return DbUtils.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 查询职位序列信息
        /// </summary>
        /// <param name="empID"></param>
        /// <returns></returns>
        public DataTable GetEmpJobClass(Guid empID)
        {
            // The left joins keep the work row even when GradeID is empty or points to a deleted
            // job class. In that case the job, category and class columns come back as DBNull and
            // only FInJobLevelDate is filled.
            string sql = @"SELECT JCT.ID AS JobCategoryID,JCT.NAME AS JobCategoryName,
                            JOB.ID AS JOBID,JOB.NAME AS JOBNAME,
                            JC.ID, JC.Name,WI.FInJobLevelDate 
                           FROM HM_EM_WorkInfo AS WI 
                            LEFT JOIN Org_JobClass AS JC ON 
                           JC.ID = WI.GradeID AND JC.IsDeleted = 0 
                            LEFT JOIN ORG_Job JOB ON JC.JOBID=JOB.ID 
                            LEFT JOIN ORG_JobCategory JCT on JCT.id=JOB.JobCategoryID
                           WHERE WI.EM_ID = @empID";
            // Returns the DataTable as it is. With no work row for the employee the table is
            // simply empty.
            return DbUtils.ExecuteDataTable(sql,DbUtils.MakeGuidInParam("@empID",empID));
        }

        /// <summary>
        /// 判断指定的工作信息是否存在
        /// </summary>
        /// <param name="empID"></param>
        /// <returns></returns>
        public bool IsExistWorkInfo(Guid empID)
        {
            // Counts work rows for the employee. A count above zero means a record exists.
            string sql = "SELECT COUNT(1) FROM HM_EM_WORKINFO WHERE EM_ID=@empID";
            try
            {
                // Any failure, such as a database error or an unparsable scalar, is caught and
                // reported as false. Callers therefore cannot tell "no record" apart from "lookup
                // failed".
                int result = int.Parse(DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@empID", empID)).ToString());
                if (result > 0)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 创建人员工作信息
        /// </summary>
        /// <param name="empWorkInfo"></param>
        /// <param name="postionID"></param>
        public void Create(EmployeeWorkInfo empWorkInfo, Guid postionID)
        {
            // Becomes 1 only when the employee's work type counts toward position headcount.
            // IsInPositionNumberType also answers yes for an unknown type ID.
            int IsInludedInPositionSetting = 0; //不包含

            //查询类型是否包含在编制内，包含在编制内赋值为1
            if (IsInPositionNumberType(int.Parse(empWorkInfo.EmpType.ToString())))
            {
                IsInludedInPositionSetting = 1;
            }

            //默认人员所在岗位为主岗位并且任职计入编制计数
            string sql = @"INSERT INTO ORG_Position_Employee(PositionID,EmID,IsPrimary,IsInludedInPositionSetting,IsInludedInUnitCount) 
                    VALUES(@positionID,@empID,1,@isInludedInPositionSetting,1)";
            // Links the employee to the given position as the primary post, with
            // IsInludedInUnitCount fixed at 1. Only the headcount flag depends on the work type.
            DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@positionID", postionID), DbUtils.MakeGuidInParam("@empID", empWorkInfo.EmpID), DbUtils.MakeInt32InParam("@isInludedInPositionSetting", IsInludedInPositionSetting));

            // Each DateTime.MinValue or Guid.Empty below stands for "not set" and is sent as SQL
            // NULL, mirroring the placeholders GetEmployeeWorkInfo produces.
            DateTime? inPosDate = empWorkInfo.InPositionDate;
            if (empWorkInfo.InPositionDate == DateTime.MinValue)
                inPosDate = null;

            DateTime? inDueDate = empWorkInfo.IndueDate;
            if (empWorkInfo.IndueDate == DateTime.MinValue)
                inDueDate = null;

            DateTime? enterGroupDate = empWorkInfo.EnterGroupDate;
            if (empWorkInfo.EnterGroupDate == DateTime.MinValue)
                enterGroupDate = null;

            DateTime? enterDate = empWorkInfo.EnterDate;
            if (empWorkInfo.EnterDate == DateTime.MinValue)
                enterDate = null;

            DateTime? enterDeptDate = empWorkInfo.EnterDeptDate;
            if (empWorkInfo.EnterDeptDate == DateTime.MinValue)
                enterDeptDate = null;

            // A missing rejoin date falls back to the group entry date, so a record with only a
            // group entry date stores it in both columns. If both are missing, both are stored as
            // null.
            DateTime? reJoinGroupDate = empWorkInfo.ReJoinGroupDate;
            if (empWorkInfo.ReJoinGroupDate == DateTime.MinValue)
                reJoinGroupDate = enterGroupDate;

            DateTime? reviewStartDate = empWorkInfo.ReviewStartDate;
            if (empWorkInfo.ReviewStartDate == DateTime.MinValue)
                reviewStartDate = null;

            DateTime? reviewEndDate = empWorkInfo.ReviewEndDate;
            if (empWorkInfo.ReviewEndDate == DateTime.MinValue)
                reviewEndDate = null;

            DateTime? injobLevelDate = empWorkInfo.InJobLevelDate;
            if (empWorkInfo.InJobLevelDate == DateTime.MinValue)
                injobLevelDate = null;

            DateTime? paEffectiveDate = empWorkInfo.PaEffectiveDate;
            if (empWorkInfo.PaEffectiveDate == DateTime.MinValue)
                paEffectiveDate = null;

            Guid? gradeID = empWorkInfo.GradeID;
            if (empWorkInfo.GradeID == Guid.Empty)
                gradeID = null;

            // FDisposeState, FIsReserved, FIsReview, InJobDate, ProbationTerm and the employment
            // unit columns are not written by this insert.
            sql = @"INSERT INTO HM_EM_WorkInfo(EM_ID,Type_,InPositionDate,InDueDate,EnterGroupDate,EnterDate,
                    EnterDeptDate,ReJoinGroupDate,FReviewStartDate,FReviewEndDate,FPAEffectiveDate,GradeID,FInJobLevelDate) 
                    VALUES(@empID,@empType,@inPositionDate,@inDueDate,@enterGroupDate,
                    @enterDate,@enterDeptDate,@rejoinGroupDate,@reviewStartDate,@reviewEndDate,@paEffectiveDate,@gradeID,@inJobLevelDate)";
            // The parameter order here does not matter. Parameters are matched to the SQL by name.
            DbUtils.ExecuteScalar(sql,
                DbUtils.MakeGuidInParam("@empID", empWorkInfo.EmpID),
                DbUtils.MakeInt32InParam("@empType", empWorkInfo.EmpType),
                DbUtils.MakeDateTimeInParam("@inPositionDate", inPosDate),
                DbUtils.MakeDateTimeInParam("@inDueDate", inDueDate),
                DbUtils.MakeDateTimeInParam("@enterGroupDate", enterGroupDate),
                DbUtils.MakeDateTimeInParam("@enterDate", enterDate),
                DbUtils.MakeDateTimeInParam("@enterDeptDate", enterDeptDate),
                DbUtils.MakeDateTimeInParam("@rejoinGroupDate", reJoinGroupDate),
                DbUtils.MakeDateTimeInParam("@reviewStartDate", reviewStartDate),
                DbUtils.MakeDateTimeInParam("@reviewEndDate", reviewEndDate),
                DbUtils.MakeDateTimeInParam("@paEffectiveDate", paEffectiveDate),
                DbUtils.MakeGuidInParam("@gradeID", gradeID),
                DbUtils.MakeDateTimeInParam("@inJobLevelDate", injobLevelDate));
        }

        /// <summary>
        /// 修改人员入职信息
        /// </summary>
        /// <param name="empWorkInfo"></param>
        public void Update(EmployeeWorkInfo empWorkInfo)
        {
            // Uses the same placeholder-to-null conversion as Create, so clearing a date in the
            // object clears it in the table.
            DateTime? inPosDate = empWorkInfo.InPositionDate;
            if (empWorkInfo.InPositionDate == DateTime.MinValue)
                inPosDate = null;

            DateTime? inDueDate = empWorkInfo.IndueDate;
            if (empWorkInfo.IndueDate == DateTime.MinValue)
                inDueDate = null;

            DateTime? enterGroupDate = empWorkInfo.EnterGroupDate;
            if (empWorkInfo.EnterGroupDate == DateTime.MinValue)
                enterGroupDate = null;

            DateTime? enterDate = empWorkInfo.EnterDate;
            if (empWorkInfo.EnterDate == DateTime.MinValue)
                enterDate = null;

            DateTime? enterDeptDate = empWorkInfo.EnterDeptDate;
            if (empWorkInfo.EnterDeptDate == DateTime.MinValue)
                enterDeptDate = null;

            // Like Create, a missing rejoin date takes the group entry date, or null when that is
            // missing too.
            DateTime? reJoinGroupDate = empWorkInfo.ReJoinGroupDate;
            if (empWorkInfo.ReJoinGroupDate == DateTime.MinValue)
                reJoinGroupDate = enterGroupDate;

            DateTime? reviewStartDate = empWorkInfo.ReviewStartDate;
            if (empWorkInfo.ReviewStartDate == DateTime.MinValue)
                reviewStartDate = null;

            DateTime? reviewEndDate = empWorkInfo.ReviewEndDate;
            if (empWorkInfo.ReviewEndDate == DateTime.MinValue)
                reviewEndDate = null;

            DateTime? inJobLevelDate = empWorkInfo.InJobLevelDate;
            if (empWorkInfo.InJobLevelDate == DateTime.MinValue)
                inJobLevelDate = null;

            DateTime? paEffectiveDate = empWorkInfo.PaEffectiveDate;
            if (empWorkInfo.PaEffectiveDate == DateTime.MinValue)
                paEffectiveDate = null;

            Guid? gradeID = empWorkInfo.GradeID;
            if (empWorkInfo.GradeID == Guid.Empty)
                gradeID = null;

            // Overwrites every listed column, so a field left at its placeholder is stored as NULL
            // even if the table held a value. ORG_Position_Employee is not touched, so after a
            // type change UpdatePositionSettingByEmpType must be called to refresh the headcount
            // flag.
            string sql = @"UPDATE HM_EM_WORKINFO SET Type_=@empType,
                    EnterDate=@enterDate,InPositionDate=@inPositionDate,
                    InDueDate=@inDueDate,EnterGroupDate=@enterGroupDate,
                    EnterDeptDate=@enterDeptDate,ReJoinGroupDate=@reJoinGroupDate,
                    FReviewStartDate=@reviewStartDate,FReviewEndDate=@reviewEndDate,
                    FPAEffectiveDate=@paEffectiveDate,GradeID=@gradeID,FInJobLevelDate=@injobLevelDate 
                    WHERE EM_ID=@empID ";
            // Updates only the row whose EM_ID matches. With no work row nothing changes and no
            // error is raised.
            DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@empID", empWorkInfo.EmpID),
                                       DbUtils.MakeInt32InParam("@empType", empWorkInfo.EmpType),
                                       DbUtils.MakeDateTimeInParam("@enterDate", enterDate),
                                       DbUtils.MakeDateTimeInParam("@inPositionDate", inPosDate),
                                       DbUtils.MakeDateTimeInParam("@inDueDate", inDueDate),
                                       DbUtils.MakeDateTimeInParam("@enterGroupDate", enterGroupDate),
                                       DbUtils.MakeDateTimeInParam("@enterDeptDate", enterDeptDate),
                                       DbUtils.MakeDateTimeInParam("@rejoinGroupDate", reJoinGroupDate),
                                       DbUtils.MakeDateTimeInParam("@reviewStartDate", reviewStartDate),
                                       DbUtils.MakeDateTimeInParam("@reviewEndDate", reviewEndDate),
                                       DbUtils.MakeDateTimeInParam("@paEffectiveDate", paEffectiveDate),
                                       DbUtils.MakeGuidInParam("@gradeID", gradeID),
                                       DbUtils.MakeDateTimeInParam("@inJobLevelDate", inJobLevelDate)
                                       );
        }

        /// <summary>
        /// 根据修改的人员类型变更职位属性策划
        /// </summary>
        public void UpdatePositionSettingByEmpType(Guid emid, int empType)
        {

            // Copies the work type's InPositionNumber flag into the employee's primary position
            // row. The join reads Type_ from HM_EM_WorkInfo and requires it to equal empType, so
            // nothing changes unless the new type is already stored.
            string sql = @"update ope set ope.IsInludedInPositionSetting = HM_EM_WorkType.InPositionNumber
                                    FROM ORG_Position_Employee ope
									Inner Join HM_EM_WorkInfo On  ope.EMID = HM_EM_WorkInfo.EM_ID
                                    INNER JOIN HM_EM_WorkType ON HM_EM_WorkType.ID = HM_EM_WorkInfo.TYPE_ 
										WHERE ope.EMID = @empID And HM_EM_WorkType.ID = @empType
											 AND ope.IsPrimary = 1
												 ";

            // Runs the update for the primary row only. Secondary position rows keep their
            // existing flag.
            DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@empID", emid), DbUtils.MakeInt32InParam("@empType", empType));
        }

        /// <summary>
        /// 替换员工主岗处理岗位变更
        /// </summary>
        /// <param name="empID">替换员工ID</param>
        /// <param name="sourcePositionID">被替换员工主岗ID</param>
        /// <param name="targetPositionID">将要替换的员工主岗ID</param>
        /// <param name="targetJobClassID">即将替换的员工职位序列</param>
        /// <param name="inPositionDate">任职时间</param>
        public void ChangePosition(Guid empID, Guid sourcePositionID, Guid targetPositionID, Guid? targetJobClassID, DateTime inPositionDate)
        {
            // Both updates run as one batch. The primary row moves from the source to the target
            // position only if it currently points at the source, while GradeID is set however
            // many rows the first statement matched.
            string sqlUpdate = string.Empty;
            //变更替换员工岗位为被替换员工岗位
            sqlUpdate = "UPDATE ORG_Position_Employee SET PositionID = @targetPositionID WHERE EMID = @empID AND PositionID = @sourcePositionID AND IsPrimary = 1\r\n";
            //变更员工职位序列
            sqlUpdate += "                UPDATE HM_EM_WorkInfo SET GradeID = @targetJobClassID WHERE EM_ID = @empID";
            // All five parameters are sent with the batch.
            DbUtils.ExecuteNonQuery(sqlUpdate,
                                    DbUtils.MakeGuidInParam("@empID", empID),
                                    DbUtils.MakeGuidInParam("@sourcePositionID", sourcePositionID),
                                    DbUtils.MakeGuidInParam("@targetPositionID", targetPositionID),
                                    DbUtils.MakeGuidInParam("@targetJobClassID", targetJobClassID),
                                    DbUtils.MakeDateTimeInParam("@inPositionDate", inPositionDate));

            // The second batch removes records tied to the old position. These are: the employee's
            // position history rows for the source position, all type 1 records of the employee,
            // and type 2 records of the employee or of the source position whose Description
            // contains the employee ID and does not begin with the literal '@@@' prefix.
            sqlUpdate = @"DELETE FROM HM_EM_PositionHistory WHERE EM_ID = @empID AND PositionID = @sourcePositionID
                DELETE FROM ORG_Record_Info WHERE SourceID = @empID AND Type=1
                DELETE FROM ORG_Record_Info WHERE SourceID = @empID AND Type=2 AND Description NOT LIKE '@@@%' AND Description LIKE @strEmpID
                DELETE FROM ORG_Record_Info WHERE SourceID = @sourcePositionID AND Type=2 AND Description NOT LIKE '@@@%' AND Description LIKE @strEmpID";

            // The pattern wraps the GUID text in wildcards. A 36-character GUID plus two '%' signs
            // makes 38 characters, which fits in the 50-character parameter.
            DbUtils.ExecuteNonQuery(sqlUpdate,
                                    DbUtils.MakeGuidInParam("@empID", empID),
                                    DbUtils.MakeGuidInParam("@sourcePositionID", sourcePositionID),
                                    DbUtils.MakeNVarCharInParam("@strEmpID", string.Format("%{0}%", empID.ToString()),50));
        }

        /// <summary>
        /// 更新历史职位属性人员信息
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="positionId"></param>
        /// <param name="beginDate"></param>
        public void UpdatePositionPropertyHistory(Guid empId, Guid positionId, DateTime beginDate)
        {
            // Only the open history row, the one with no FEndDate, gets the new begin date. Closed
            // rows for the same employee and position stay as they are.
            var sql = @"UPDATE HR_EM_PositionPropertyHistory SET FBeginDate = @beginDate 
								WHERE EM_ID = @empId AND FPositionId = @positionId AND FEndDate IS NULL";
            // If no open row exists for this employee and position, the update matches nothing and
            // no row is created.
            DbUtils.ExecuteScalar(sql, DbUtils.MakeDateTimeInParam("@beginDate", beginDate),
                                      DbUtils.MakeGuidInParam("@empId", empId),
                                      DbUtils.MakeGuidInParam("@positionId", positionId));
        }

        /// <summary>
        /// 记录人员的在职情况
        /// </summary>
        /// <param name="optType"></param>
        /// <param name="empID"></param>
        /// <param name="appTime"></param>
        /// <param name="enterType"></param>
        public void RecordInpositionHistory(int optType, Guid empID, DateTime appTime, Guid enterType)
        {
            // A missing operation time is replaced by the server's local current time before the
            // procedure is called.
            if (appTime == DateTime.MinValue)
                appTime = DateTime.Now;

            // This is a procedure name, not SQL text. It is run through ExcuteStoredProc below.
            string sql = "SP_HR_InPositionhistoryInfo";

            #region 添加雇员的在职信息

            // The parameter names must match those declared by the stored procedure, since they
            // are bound by name.
            IDataParameter[] parms ={
                                    DbUtils.MakeInt32InParam("@OptType", optType),      //操作类型
                                    DbUtils.MakeGuidInParam("@EmpID", empID),           //雇员ID
                                    DbUtils.MakeDateTimeInParam("@AppDate", appTime),   //操作时间
                                    DbUtils.MakeGuidInParam("@EnterType",enterType)     //人员类型
                                    };
            // What the procedure writes for each operation type is decided inside the procedure.
            // This method only passes the four values through.
            DbUtils.ExcuteStoredProc(sql, parms);
            #endregion
        }
    }
}
