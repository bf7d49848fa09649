/*
 * Represents one job level row, keyed by its ID, with its name, description, job and grade plus
 * static lookups and edits. Built from an ID, it loads the row through JobLevelDB; built from a
 * DataRow, it uses that row as given. Getters read the cached row, return null or an empty string
 * when there is no row, and create the related Job or Grade once, then reuse it. Create, Update,
 * Delete and the reference and existence checks go straight to JobLevelDB, while GetJobLevel,
 * GetJobClassList, PositionList and ExistGrade run their own SQL.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;


namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 职级类。
	/// </summary>
	public class JobLevel
	{
		private Guid m_id;
		/// <summary>
		/// The row is never reloaded after construction, so the getters reflect it as it was when
		/// the object was built.
		/// </summary>
		private System.Data.DataRow RowCache;

		/// <summary>
		/// Both are created from the row's JobID or GradeID on first access and then kept.
		/// GradeIndex, GradeName and Grade all share m_grade, so whichever is read first loads it.
		/// </summary>
		private Job m_job;
		private Grade m_grade;

		/// <summary>
		/// 职级构造方法。
		/// </summary>
		public JobLevel(Guid id)
		{
			m_id = id;
			RowCache = JobLevelDB.GetJobLevel(id);
		}

		/// <summary>
		/// 职级构造方法。
		/// </summary>
		public JobLevel(DataRow row)
		{
			// Unlike the ID constructor, this one runs no query and takes the ID from the row's
			// "ID" column.
			if (row == null)
			{
				throw new ArgumentNullException();
			}
			RowCache = row;
			m_id = (Guid)row["ID"];
		}

		#region properties

		/// <summary>
		/// 职级ID
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_id;
			}
		}

		/// <summary>
		/// 职级名
		/// </summary>
		public string Name
		{
			get
			{
				if (RowCache != null)
				{
					// The cast requires a string in the Name cell; a DBNull value there throws
					// InvalidCastException.
					return (string)RowCache["Name"];
				}
				return null;
			}
		}

		/// <summary>
		/// 对职级的描述
		/// </summary>
		public string Description
		{
			get
			{
				if (RowCache != null)
				{
					return (string)RowCache["Description"];
				}
				return null;
			}
		}

		/// <summary>
		/// 职级所属的职务。
		/// </summary>
		public Job Job
		{
			get
			{
				if(m_job != null)
				{
					return m_job;
				}

				if (RowCache != null)
				{
					// JobID is cast directly, so a DBNull here throws, whereas GradeID below goes
					// through DbUtils.GetGuidValue.
					Guid jobID = (Guid)RowCache["JobID"];
					m_job = new Job(jobID);
					return m_job;
				}
				return null;
			}
		}


		/// <summary>
		/// 职级的级数
		/// </summary>
		public string GradeIndex
		{
			get
			{
				if(m_grade != null)
				{
					int index=m_grade.Index;
					// The grade's numeric Index is returned as text, so 3 becomes "3".
					return index.ToString();
				}

				if (RowCache != null)
				{
					Guid gradeID = Data.DbUtils.GetGuidValue(RowCache["GradeID"]);
					// An empty Guid means the level has no grade. The empty string is returned and
					// nothing is cached, so the row is checked again on the next call.
					if(gradeID == Guid.Empty)
					{
						return "";
					}

					m_grade = new Grade(gradeID);
					return m_grade.Index.ToString();
				}

				return "";
			}
		}


		/// <summary>
		/// 职级的级名
		/// </summary>
		public string GradeName
		{
			get
			{

				if(m_grade != null)
				{
					return m_grade.Name;
				}

				if (RowCache != null)
				{
					Guid gradeID = Data.DbUtils.GetGuidValue(RowCache["GradeID"]);
					if(gradeID == Guid.Empty)
					{
						return "";
					}
					m_grade = new Grade(gradeID);
					return m_grade.Name;
				}

				return "";
			}
		}
		
		/// <summary>
		/// 职级的级
		/// </summary>
		public Grade Grade
		{
			get
			{

				if(m_grade != null)
				{
					return m_grade;
				}

				if (RowCache != null)
				{
					Guid gradeID = Data.DbUtils.GetGuidValue(RowCache["GradeID"]);
					if(gradeID == Guid.Empty)
					{
						return null;
					}
					m_grade = new Grade(gradeID);
					return m_grade;
				}
				return null;
			}
		}

		/// <summary>
		/// 职务序列
		/// </summary>
		public ArrayList PositionList
		{
			get
			{
				// Runs the query on every read and returns a new list each time.
				ArrayList list = new ArrayList();

				DataTable dt = null;
				string sql =
					@"Select * From ORG_Position Where JobID IN (Select JobID From Org_JobClass Where ID = ?) AND IsDelete = 0
						AND ID IN (Select pe.PositionID From ORG_Position_Employee pe INNER JOIN HM_Em_WorkInfo w ON w.EM_ID = pe.EmID Where w.GradeID = ?)";

				// Both ? parameters are bound to this level's ID: the positions of the level's job
				// that an employee of this level holds.
				Data.DbUtils.RunSelectCommand(sql,out dt,Data.DbUtils.MakeGuidInParam("",this.ID),Data.DbUtils.MakeGuidInParam("",this.ID));

				for(int i =0; i<dt.Rows.Count;i++)
				{
					// Each row's ID is parsed back from its text form and resolved through
					// Position.GetPosition.
					list.Add(Position.GetPosition(new Guid(dt.Rows[i]["ID"].ToString())));
				}

				return list;
			}
		}

		#endregion properties

		/// <summary>
		/// 该职级是否被引用了
		/// </summary>
		public static bool IsReferenced(Guid id)
		{
			return JobLevelDB.IsReferenced(id);
		}


		/// <summary>
		/// 该职级对象是否被引用
		/// </summary>
		public bool IsReferenced()
		{
			return JobLevelDB.IsReferenced(ID);
		}

		/// <summary>
		/// 检查某ID的职级是否存在
		/// </summary>
		public static bool Exists(System.Guid id)
		{
			return JobLevelDB.Exists(id);
		
		}
		/// <summary>
		/// 按条件查找导入的表格数据对应的职级对象
		/// </summary>
        /// <param name="sConn">连接字符串</param>
		/// <param name="sUnitFullName">导入数据中组织的全名称</param>
		/// <param name="sPositionName">导入数据中导入数据中的职务名称</param>
		/// <param name="sLevelName">职级名称</param>
		public static JobLevel GetJobLevel(string sConn,string sUnitFullName,string sPositionName,string sLevelName)
		{
			// Returns null when the unit or the level is not found, and throws when either name
			// matches more than one row.
			Guid jobsystemid =Guid.Empty;

			 //根据组织的全名称获取组织单元的ID   
			string sql ="select id from  org_unit \r\n";
			// Text inputs pass through EscapeSqlText before being placed inside quoted literals;
			// the framework ID is a fixed literal in both queries.
			sql+="                                where (fullname = '"+EscapeSqlText(sUnitFullName) +"')  \r\n"; 
			sql+="                                        and StatusID = 1\r\n";
			sql+="                                        and FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'";
			DataTable dt =Data.DbHelper.ExecuteDataTable(sConn,CommandType.Text,sql);

			//判断是否找到对应的组织单元，并获取该组织的职务体系
			if(dt!=null && dt.Rows.Count>0)
			{
				if(dt.Rows.Count >1)
				{
					string sErr=HRResource.GetResource("存在多个名为：[","009004027320")+sUnitFullName+HRResource.GetResource("]的组织单元","009004027321");
					throw new Exception(sErr);
				}
				// The unit's job system decides which job categories the second query accepts.
				jobsystemid=JobSystem.GetJobSystemByUnit(new Guid(dt.Rows[0]["ID"].ToString())).JobSystemID;
			}
			else return null;

			// Joins level, job, category, position and unit, keeping rows where every table is
			// undeleted, the unit is active and all the names and the job system match; DISTINCT
			// collapses repeats the position join can produce.
			sql ="select distinct a.id from org_jobclass a\r\n";
			sql+="                                join org_job b on a.jobid = b.id\r\n";
			sql+="                                join org_jobcategory c on b.jobcategoryid = c.id\r\n";
			sql+="                                join org_position d on b.id = d.jobid\r\n";
			sql+="                                join org_unit e on d.unitid = e.id\r\n";
			sql+="                                where (e.fullname = '"+EscapeSqlText(sUnitFullName)+"') \r\n";
			sql+="                                        and (a.name = '"+EscapeSqlText(sLevelName)+"') \r\n";
			// Guid.ToString() gives the hyphenated 36-character form, which is compared as text
			// with PositionSystemKey.
			sql+="                                        and (c.PositionSystemKey = '"+jobsystemid.ToString()+"') \r\n";
			sql+="                                        and (d.name ='"+EscapeSqlText(sPositionName)+"')                                        \r\n";
			sql+="                                        and a.IsDeleted = 0\r\n";
			sql+="                                        and b.IsDelete = 0\r\n";
			sql+="                                        and c.IsDelete = 0\r\n";
			sql+="                                        and d.IsDelete = 0\r\n";
			sql+="                                        and e.StatusID = 1\r\n";
			sql+="                                        and FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'";

			dt =Data.DbHelper.ExecuteDataTable(sConn,CommandType.Text,sql);
			
			//判断是否找到对应的职级,并返回该职级对象
			if(dt!=null && dt.Rows.Count>0)
			{
				if(dt.Rows.Count >1)
				{
					string sErr=HRResource.GetResource("组织单元：","009004027277")+sUnitFullName+HRResource.GetResource("；存在多个名为：[","009004027322")+sLevelName+HRResource.GetResource("]的职级","009004027323");
					throw new Exception(sErr);
				}
				// The ID constructor loads the level row through JobLevelDB again instead of
				// reusing this query's result.
				return new JobLevel(new Guid(dt.Rows[0]["ID"].ToString()));
			}
			else return null;
		}

		/// <summary>
		/// 新增一个职级。
		/// </summary>
		public static Guid Create(string name, string desc, Guid jobID, Guid gradeID)
		{
			return JobLevelDB.Create(name,desc,jobID,gradeID);
		}
		
		/// <summary>
		/// 删除该职级
		/// </summary>
		public void Delete()
		{
			JobLevelDB.Quash(m_id);
		}

		/// <summary>
		/// 修改职级信息。
		/// </summary>
		public void Update(string name, string desc, Guid gradeID)
		{
			JobLevelDB.Update(m_id, name, desc, gradeID);
		}

		/// <summary>
		/// 列出所有职级。
		/// </summary>
		public static System.Collections.ArrayList List()
		{
			DataTable t = JobLevelDB.List();
			ArrayList arrayList = new ArrayList(t.Rows.Count);
			// Each row feeds the DataRow constructor, so no further query runs per level.
			foreach (DataRow row in t.Rows)
			{
				JobLevel jobLevel = new JobLevel(row);
				arrayList.Add(jobLevel);
			}
			return arrayList;
		}

		/// <summary>
		/// 获取一个职务类别下(职级序列)的所有职级
		/// </summary>
		public static DataTable GetJobClassList(Guid jobSystemID)
		{
			DataTable dt;
			// The WHERE test on jc.PositionSystemKey drops levels whose job or category is missing
			// or deleted, because their jc columns come back null. Results are ordered by
			// category, then job, then grade index.
			string sql=@"
                SELECT jcls.ID,jcls.Name,jcls.Description,jcls.IsDeleted FROM Org_JobClass jcls
                LEFT JOIN ORG_JobGrade jg ON jcls.GradeID = jg.ID AND jg.IsDelete = 0
                LEFT JOIN ORG_Job job ON jcls.JobID = job.ID AND job.IsDelete = 0
                LEFT JOIN ORG_JobCategory jc ON job.JobCategoryID = jc.ID AND jc.IsDelete = 0
                WHERE jc.PositionSystemKey = ? AND jcls.IsDeleted = 0
                ORDER BY jc.index_,job.index_,jg.Index_
            ";
			Data.DbUtils.RunSelectCommand(sql,out dt,Data.DbUtils.MakeGuidInParam("",jobSystemID));
			return dt;
		}

		/// <summary>
		/// 根据职务列表查出所有的职级
		/// </summary>
		/// <param name="job">职务</param>
		public static ArrayList List(Job job)
		{
			DataTable t = JobLevelDB.List(job.ID);
			ArrayList arrayList = new ArrayList(t.Rows.Count);
			foreach (DataRow row in t.Rows)
			{
				JobLevel jobLevel = new JobLevel(row);
				arrayList.Add(jobLevel);
			}
			return arrayList;
		}
		public static DataTable List(System.Guid jobID)
		{
			DataTable dt = JobLevelDB.List(jobID);
			// Returns null rather than an empty table when the job has no levels, so callers must
			// check for null.
			if(dt != null && dt.Rows.Count > 0)
			{
				return dt;
			}
			return null;
		}

		/// <summary>
		/// 指定的职务下，是否存在指定级次的任职资格。
		/// </summary>
		public static bool ExistGrade(Guid jobId, Guid gradeId, Guid oldGradeId)
		{
			// With an old grade, rows at that grade are excluded too; when gradeId equals
			// oldGradeId the two conditions contradict, so the count is 0 and the result is false.
			if (oldGradeId != Guid.Empty)
			{
				string SQLCmd =
							@"SELECT Count(*)
									FROM Org_JobClass
									Where isdeleted = 0 AND JobID = ? AND GradeID = ? AND GradeID <> ? ";

				object retObj = Data.DbUtils.RunScalarCommand(SQLCmd,
					Data.DbUtils.MakeGuidInParam("",jobId),
					Data.DbUtils.MakeGuidInParam("",gradeId),
					Data.DbUtils.MakeGuidInParam("",oldGradeId)
					);

				return (Data.DbUtils.GetInt32Value(retObj) > 0);
			}
			else
			{
				string SQLCmd =
							@"SELECT Count(*)
									FROM Org_JobClass
									Where isdeleted = 0 AND JobID = ? AND GradeID = ? ";

				object retObj = Data.DbUtils.RunScalarCommand(SQLCmd,
					Data.DbUtils.MakeGuidInParam("",jobId),
					Data.DbUtils.MakeGuidInParam("",gradeId)
					);

				return (Data.DbUtils.GetInt32Value(retObj) > 0);

			}
		}

		/// <summary>
		/// 转义SQL字符串常量中的单引号
		/// </summary>
		private static string EscapeSqlText(string text)
		{
			// Null passes through as null. Otherwise each single quote is doubled, so it's becomes
			// it''s and the text stays inside one SQL string literal.
			if (text == null)
			{
				return null;
			}
			return text.Replace("'", "''");
		}
	}
}
