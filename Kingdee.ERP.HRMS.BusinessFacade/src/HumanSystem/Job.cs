/*
 * Wraps one job record, held as a cached DataRow, and offers static helpers that return DataTables
 * of jobs, positions and the employees assigned to them. An instance is built either from an ID,
 * which loads the row through JobDB, or from a row already fetched. Its category, job levels and
 * positions are loaded on first access and then kept. Creation, update, deletion and listing pass
 * straight to JobDB, while the query helpers run SQL through DbInfo with positional ? parameters.
 * The employee queries add a part-time suffix to post names, taken from the current culture or
 * from resource text, and can be narrowed to unit-code prefixes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem{
    public class Job{
        private Guid m_id;
        /// <summary>
        /// The job's record; the getters treat null as no record and return null or -1 instead of
        /// reading columns.
        /// </summary>
        private DataRow RowCache;
        private JobCategory m_category;
        private ArrayList m_jobLevels;
        private PositionCollection m_positions;

        /// <summary>
        /// Guid.Empty is rejected with ArgumentNullException; otherwise the row is fetched at once,
        /// so each Job built this way costs one database read.
        /// </summary>
        public Job(Guid id) {
            if (id == Guid.Empty) {
                throw new ArgumentNullException();
            } else {
                m_id = id;
                RowCache = JobDB.GetJob(id);
            }
        }

        /// <summary>
        /// Takes a row already loaded, for example by a list query, and reads the ID from its ID
        /// column, which must hold a Guid.
        /// </summary>
        public Job(DataRow row) {
            if (row == null) {
                throw new ArgumentNullException();
            } else {
                RowCache = row;
                m_id = (Guid)row["ID"];
            }
        }

        public Guid ID {
            get {
                return m_id;
            }
        }

        public string Name {
            get {
                if (RowCache != null){
                    // Casting the column to string throws InvalidCastException if it holds DBNull.
                    string strResult = (string)RowCache["Name"];
                    return strResult;
                }else{
                    return null;
                }
            }
        }

        public string Description {
            get {
                if (RowCache != null) {
                    return (string)RowCache["Description"];
                } else {
                    return null;
                }
            }
        }

        public int Index {
            get {
                if (RowCache != null) {
                    // -1 stands for no cached row.
                    return (int)RowCache["Index_"];
                } else {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Created from the row's JobCategoryID on first access and cached. Without a row it
        /// returns null and caches nothing, so the next call checks again.
        /// </summary>
        public JobCategory Category {
            get {
                if (m_category != null) {
                    return m_category;
                } else {
                    if (RowCache != null) {
                        Guid catid = (Guid)RowCache["JobCategoryID"];
                        m_category = new JobCategory(catid);
                        return m_category;
                    } else {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Loaded once through JobLevel.List and cached. AddJobLevel and RemoveJobLevel do not
        /// clear this list, so a list read before those calls does not show their changes.
        /// </summary>
        public ArrayList JobLevels {
            get {
                if (m_jobLevels == null) {
                    m_jobLevels = JobLevel.List(this);
                }
                return m_jobLevels;
            }
        }

        /// <summary>
        /// Built from the job's position IDs on first access and kept for the life of this object.
        /// </summary>
        public PositionCollection Positions {
            get {
                if (m_positions == null) {
                    m_positions = new PositionCollection (JobDB.GetPositionIDs(this.ID));
                }
                return m_positions;
            }
        }

        /// <summary>
        /// Creates the level in the database from this job's ID and the grade's ID; grade must not
        /// be null, because its ID is read.
        /// </summary>
        public void AddJobLevel(string name, string desc, Grade grade) {
            JobLevel.Create(name, desc, m_id, grade.ID);
        }

        public void RemoveJobLevel(JobLevel level) {
            level.Delete();
        }

        /// <summary>
        /// [静态]判断指定的岗位类型是否存在.
        /// </summary>
        /// <param name="id">岗位类型ID.</param>
        /// <exception cref="ArgumentNullException">抛出ArgumentNullException表示指定参数为空.</exception>
        /// <returns>如果存在则返回true,否则返回false.</returns>
        public static bool Exists(Guid id) {
            return JobDB.Exists(id);
        }

        /// <summary>
        /// [静态]创建新的岗位类型.
        /// </summary>
        /// <param name="categoryid">岗位类别ID.</param>
        /// <param name="name">新岗位类型名称.</param>
        /// <param name="description">新岗位类型描述.</param>
        /// <param name="index">新岗位类型顺序号.</param>
        /// <exception cref="ArgumentNullException">抛出ArgumentNullException表示指定名称为空.</exception>
        /// <exception cref="ArgumentException">抛出ArgumentException表示指定父类别ID不存在, 或者岗位类型名称描述已存在.</exception>
        public static Guid Create(Guid categoryid, string name, string description, int index) {
            return JobDB.Create(categoryid, name, description, index);
        }


        /// <summary>
        /// 删除岗位分类用于更新
        /// </summary>
        public void Drop() {
            JobDB.Drop(m_id);
        }

        /// <summary>
        /// 取消岗位分类用于Session回滚
        /// </summary>
        public void Quash() {
            JobDB.Quash(m_id);
        }

        /// <summary>
        /// 更新岗位类型.
        /// </summary>
        /// <param name="name">新岗位类型名称.</param>
        /// <param name="description">新岗位类型描述.</param>
        /// <param name="index">新岗位类型顺序号.</param>
        /// <exception cref="ArgumentNullException">抛出ArgumentNullException表示指定名称为空.</exception>
        /// <exception cref="ArgumentException">抛出ArgumentException表示指定父类别ID不存在, 或者岗位类型名称描述已存在.</exception>
        public void Update(string name, string description, int index) {
            JobDB.Update(m_id, name, description, index);
        }

        /// <summary>
        /// [静态]取得岗位类型清单.
        /// </summary>
        /// <param name="categoryid">岗位类别ID.</param>
        /// <returns>返回岗位类型清单.</returns>
        public static JobCollection List(Guid categoryid) {
            DataTable dt = JobDB.List(categoryid);
            return new JobCollection(dt);
        }

        public static DataTable GetAllJobNameList() {
            // Returns only the Name column of each job not marked deleted, with no order given.
            string strSql = @"
								SELECT Name
									FROM ORG_Job
										WHERE (IsDelete = '0')
						";
            DbInfo info = new DbInfo();
            DataTable dt;
            info.RunSelectCommand(strSql, out dt);
            return dt;

        }
        public static DataTable GetAllJobAndCategoryList() {
            // The join on ORG_BusinessGroup keeps only categories whose position system key
            // matches a business group, and each job appears once per matching group. Rows are
            // sorted by category name, then by job Index_.
            string strSql = @"
								SELECT A.ID AS JobCategoryID,A.Name AS JobCategoryName, B.Name AS JobName, B.ID AS JobID  FROM ORG_JobCategory A 
									JOIN ORG_Job B ON B.JobCategoryID = A.ID AND B.IsDelete = '0' 
									JOIN ORG_BusinessGroup C ON A.PositionSystemKey = C.PositionSytemKey
								WHERE A.IsDelete = '0'
								ORDER BY A.Name, B.Index_
						";
            DbInfo info = new DbInfo();
            DataTable dt;
            info.RunSelectCommand(strSql, out dt);
            return dt;
        }
        public static DataTable GetAllJobList(Guid jobSysId) {
            string strSql = @"
								SELECT A.ID AS JobCategoryID,A.Name AS JobCategoryName, B.Name AS JobName, B.ID AS JobID  
								FROM ORG_JobCategory A 
									JOIN ORG_Job B ON B.JobCategoryID = A.ID AND B.IsDelete = '0' 
								WHERE A.IsDelete = '0' AND A.PositionSystemKey = ?
								ORDER BY A.Name, B.Index_
						";
            DbInfo info = new DbInfo();
            DataTable dt;
            // The single ? is bound to jobSysId, limiting the list to one position system.
            info.RunSelectCommand(strSql, out dt
                , DbUtils.MakeGuidInParam("@PositionSystemKey", jobSysId)
                );
            return dt;

        }
        public static DataTable GetEmployeeByJob(Guid jobId) {

            string partTimeText;
            // Picks the part-time suffix from the culture name, lowercased for comparison. Only
            // the exact names zh-chs, zh-cht and en match, so a culture named en-US becomes en-us
            // and falls to the default, which is the same text as zh-chs.
            switch (HRResource.GetCultureInfo().Name.ToLower()) {
                case "zh-chs":
                    partTimeText = "(兼职)";
                    break;
                case "zh-cht":
                    partTimeText = "(兼職)";
                    break;
                case "en":
                    partTimeText = "(Part-Time)";
                    break;
                default:
                    partTimeText = "(兼职)";
                    break;
            }

            // Lists active employees in positions of this job, where the job and position are not
            // deleted and the unit is active in one fixed framework. UnitName is prefixed with the
            // company name and a backslash when the unit's department has a company. PostName gets
            // the suffix when the assignment is not primary. The suffix is written into the SQL
            // text rather than bound, so the only ? is the job ID.
            string strSql = @"
						
						Select D.Name As EmpName, 
							UnitName = Case When I.ID is null Then F.Name Else I.Name + '\' + F.Name END ,
                            PostName = Case C.IsPrimary When 1 Then B.Name Else B.Name + '" + 
                            partTimeText + @"' END,
							E.Name As JobClassName,c.index_
							From ORG_Job A 
							INNER JOIN Org_Position B ON A.ID = B.JobID
							INNER JOIN Org_Position_Employee C ON B.ID = C.PositionID
							INNER JOIN HM_Employees D ON C.EmID = D.EM_ID
							INNER JOIN Org_Unit F ON B.UnitID = F.ID
							INNER JOIN HM_Em_WorkInfo G ON D.EM_ID = G.EM_ID
							LEFT OUTER JOIN Org_JobClass E ON G.GradeID = E.id
							LEFT OUTER JOIN ORG_Department H ON H.UnitID = B.UnitID
							LEFT OUTER JOIN ORG_Unit I ON H.CompanyID = I.ID
							Where A.IsDelete = 0
							AND B.IsDelete = 0
							AND D.Status = 1
							AND F.StatusID = 1
							AND F.FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
							AND A.ID = ?	
							Order by c.index_,E.id Desc,F.Code,F.ID";

            DbInfo info = new DbInfo();
            DataTable dt;
            info.RunSelectCommand(strSql, out dt
                , DbUtils.MakeGuidInParam("", jobId)
                );
            return dt;

        }
        /// <summary>
        /// Unlike the one-argument version, post suffixes come from HRResource.GetResource, and
        /// TempTransferType 0 and 1 get their own suffixes; range adds unit-code prefix filters. A
        /// null range throws at range.Length, and an empty range adds no filter.
        /// </summary>
        public static DataTable GetEmployeeByJob(Guid jobId, string[] range) {
            string strSql;
            DataTable dt;
            int ctRange;
            string strCondition = "";
            ctRange = range.Length;

            // A row whose TempTransferType is not null, 0 or 1 matches no WHEN, and because the
            // CASE has no ELSE its PostName is null.
            strSql = @"
						
						Select D.Name As EmpName, 
							UnitName = Case When I.ID is null Then F.Name Else I.Name + '\' + F.Name END ,
                            PostName = Case When C.IsPrimary='1' and C.TempTransferType is NULL Then B.Name
										WHEN C.IsPrimary <> '1' and C.TempTransferType is NULL THEN B.Name +'" + HRResource.GetResource("(兼职)", "009004027317") + @"'
" + @"WHEN C.TempTransferType = 0 THEN B.Name +'" + HRResource.GetResource("(借调调出)", "009004027318") + @"'
" + @"WHEN C.TempTransferType = 1 THEN B.Name +'" + HRResource.GetResource("(借调调入)", "009004027319") + @"'
" + @"END,
							E.Name As JobClassName,c.index_
							From ORG_Job A 
							INNER JOIN Org_Position B ON A.ID = B.JobID
							INNER JOIN Org_Position_Employee C ON B.ID = C.PositionID
							INNER JOIN HM_Employees D ON C.EmID = D.EM_ID
							INNER JOIN Org_Unit F ON B.UnitID = F.ID
							INNER JOIN HM_Em_WorkInfo G ON D.EM_ID = G.EM_ID
							LEFT OUTER JOIN Org_JobClass E ON G.GradeID = E.id
							LEFT OUTER JOIN ORG_Department H ON H.UnitID = B.UnitID
							LEFT OUTER JOIN ORG_Unit I ON H.CompanyID = I.ID
							Where A.IsDelete = 0
							AND B.IsDelete = 0
							AND D.Status = 1
							AND F.StatusID = 1
							AND F.FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
							AND A.ID = ? 
			";

            // Builds one OR group of prefix matches on the unit code, doubling each quote in a
            // prefix before it goes into the literal. For range {"01", "0203"} the text is AND ( (
            // F.Code Like '01%')  OR  ( F.Code Like '0203%') ). It is appended after the final
            // A.ID = ? and before ORDER BY, so it joins the WHERE clause.
            if (ctRange > 0) {
                for (int i = 0; i < ctRange; i++) {
                    if (i == 0) {
                        strCondition = " AND (";
                    } else {
                        strCondition += " OR ";
                    }
                    strCondition += " ( F.Code Like '" + ("" + range[i]).Replace("'", "''") + "%') ";
                }
                if (strCondition != "") {
                    strCondition += ")";
                }
            }

            strSql += strCondition;
            strSql += @"
							Order by c.index_,E.id Desc,F.Code,F.ID
			";

            DbInfo info = new DbInfo();

            info.RunSelectCommand(strSql, out dt
                , DbUtils.MakeGuidInParam("", jobId)
                );

            return dt;

        }
        /// <summary>
        /// Returns each non-deleted position of the job with its unit's full name, sorted by
        /// orderCode.
        /// </summary>
        public static DataTable GetPositionByJob(Guid jobId) {


            string strSql = @"SELECT B.fullName,A.Name AS PositionName FROM Org_Position A JOIN Org_Unit B 
                          ON A.unitID = B.ID WHERE A.IsDelete = 0 AND A.JobID=? ORDER BY orderCode ";
            DbInfo info = new DbInfo();
            DataTable dt;
            info.RunSelectCommand(strSql, out dt
                , DbUtils.MakeGuidInParam("", jobId)
                );
            return dt;
        }
        
        public static DataTable GetPositionByJob(Guid jobId, string searchKeyword) {


            // The keyword matches anywhere in the position name. Its quotes are doubled and the
            // text is placed in the SQL literal, while the job ID stays a bound parameter.
            string strSql = @"SELECT B.fullName,A.Name AS PositionName FROM Org_Position A JOIN Org_Unit B 
                          ON A.unitID = B.ID WHERE A.IsDelete = 0 AND A.JobID=? AND A.Name like '%" + ("" + searchKeyword).Replace("'", "''") + "%' ORDER BY orderCode ";
            DbInfo info = new DbInfo();
            DataTable dt;
            info.RunSelectCommand(strSql, out dt
                , DbUtils.MakeGuidInParam("", jobId)
                );
            return dt;
        }


        /// <summary>
        /// Same query as GetEmployeeByJob(Guid), plus a filter on the position ID. The two
        /// parameters are bound in the order of the ? marks, job ID first.
        /// </summary>
        public static DataTable GetEmployeeByPosition(Guid jobId, Guid posId) {
            string partTimeText;
            switch (HRResource.GetCultureInfo().Name.ToLower()) {
                case "zh-chs":
                    partTimeText = "(兼职)";
                    break;
                case "zh-cht":
                    partTimeText = "(兼職)";
                    break;
                case "en":
                    partTimeText = "(Part-Time)";
                    break;
                default:
                    partTimeText = "(兼职)";
                    break;
            }

            string strSql = @"
						
						Select D.Name As EmpName, 
							UnitName = Case When I.ID is null Then F.Name Else I.Name + '\' + F.Name END ,
							PostName = Case C.IsPrimary When 1 Then B.Name Else B.Name + '" + 
                            partTimeText + @"' END,
							E.Name As JobClassName,c.index_
							From ORG_Job A 
							INNER JOIN Org_Position B ON A.ID = B.JobID
							INNER JOIN Org_Position_Employee C ON B.ID = C.PositionID
							INNER JOIN HM_Employees D ON C.EmID = D.EM_ID
							INNER JOIN Org_Unit F ON B.UnitID = F.ID
							INNER JOIN HM_Em_WorkInfo G ON D.EM_ID = G.EM_ID
							LEFT OUTER JOIN Org_JobClass E ON G.GradeID = E.id
							LEFT OUTER JOIN ORG_Department H ON H.UnitID = B.UnitID
							LEFT OUTER JOIN ORG_Unit I ON H.CompanyID = I.ID
							Where A.IsDelete = 0
							AND B.IsDelete = 0
							AND D.Status = 1
							AND F.StatusID = 1
							AND F.FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
							AND A.ID = ? AND B.ID = ? 
							Order by c.index_,E.id Desc,F.Code,F.ID";

            DbInfo info = new DbInfo();
            DataTable dt;
            info.RunSelectCommand(strSql, out dt
                , DbUtils.MakeGuidInParam("", jobId)
                , DbUtils.MakeGuidInParam("", posId)
                );
            return dt;

        }

        /// <summary>
        /// Combines the position filter with the unit-code prefix clause of GetEmployeeByJob(Guid,
        /// string[]). Its post suffix, though, comes from the culture switch and marks only
        /// non-primary assignments.
        /// </summary>
        public static DataTable GetEmployeeByPosition(Guid jobId, Guid posId, string[] range) {
            string strSql;
            DataTable dt;
            int ctRange;
            string strCondition = "";
            ctRange = range.Length;

            string partTimeText;
            switch (HRResource.GetCultureInfo().Name.ToLower()) {
                case "zh-chs":
                    partTimeText = "(兼职)";
                    break;
                case "zh-cht":
                    partTimeText = "(兼職)";
                    break;
                case "en":
                    partTimeText = "(Part-Time)";
                    break;
                default:
                    partTimeText = "(兼职)";
                    break;
            }

            strSql = @"
						
						Select D.Name As EmpName, 
							UnitName = Case When I.ID is null Then F.Name Else I.Name + '\' + F.Name END ,
							PostName = Case C.IsPrimary When 1 Then B.Name Else B.Name + '" + 
                            partTimeText + @"' END,
							E.Name As JobClassName,c.index_
							From ORG_Job A 
							INNER JOIN Org_Position B ON A.ID = B.JobID
							INNER JOIN Org_Position_Employee C ON B.ID = C.PositionID
							INNER JOIN HM_Employees D ON C.EmID = D.EM_ID
							INNER JOIN Org_Unit F ON B.UnitID = F.ID
							INNER JOIN HM_Em_WorkInfo G ON D.EM_ID = G.EM_ID
							LEFT OUTER JOIN Org_JobClass E ON G.GradeID = E.id
							LEFT OUTER JOIN ORG_Department H ON H.UnitID = B.UnitID
							LEFT OUTER JOIN ORG_Unit I ON H.CompanyID = I.ID
							Where A.IsDelete = 0
							AND B.IsDelete = 0
							AND D.Status = 1
							AND F.StatusID = 1
							AND F.FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
							AND A.ID = ? AND B.ID = ? 
" ;

            // Same prefix clause as in GetEmployeeByJob(Guid, string[]). It contains no ? marks,
            // so the bound job and position IDs keep their order.
            if (ctRange > 0) {
                for (int i = 0; i < ctRange; i++) {
                    if (i == 0) {
                        strCondition = " AND (";
                    } else {
                        strCondition += " OR ";
                    }
                    strCondition += " ( F.Code Like '" + ("" + range[i]).Replace("'", "''") + "%') ";
                }
                if (strCondition != "") {
                    strCondition += ")";
                }
            }

            strSql += strCondition;
            strSql += @"
							Order by c.index_,E.id Desc,F.Code,F.ID
			";

            DbInfo info = new DbInfo();

            info.RunSelectCommand(strSql, out dt
                , DbUtils.MakeGuidInParam("", jobId)
                , DbUtils.MakeGuidInParam("", posId)
                );

            return dt;
        }

    }
}
