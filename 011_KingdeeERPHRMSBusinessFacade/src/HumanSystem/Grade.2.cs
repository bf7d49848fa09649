using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 职等。
	/// </summary>	
	public class Grade 
	{
		// 职等编号。
		private Guid m_id;
		// 查询结果缓存。
		private DataRow RowCache;

		/// <summary>
		/// 初始化Grade类的新实例。
		/// </summary>		
		public Grade(Guid id)
		{
			// An empty id is rejected with ArgumentNullException even though a Guid cannot be
			// null.
			if (id == Guid.Empty) 
			{
				throw new ArgumentNullException();
			}

			// The row is fetched once here; later property reads come from this cached row and do
			// not see database changes made afterwards.
			m_id = id;
						// 一次获取这个职等的所有数据，缓存起来，这样客户端可以即时展示获取的信息。
			RowCache = GradeDB.GetGrade(id);
		}

		/// <summary>
		/// 初始化Grade类的新实例。
		/// </summary>		
		public Grade(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}

			// The row must carry ID, Name, Index_, PositionSystemKey and GradeSystemID, because
			// the properties cast these columns directly and a DBNull throws InvalidCastException.
			RowCache = row;
			m_id = (Guid)row["ID"];
		}

		/// <summary>
		/// 得到职等编号。
		/// </summary>		
		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// 得到名称。
		/// </summary>		
		public string Name
		{
			get
			{
				// If GetGrade returned null, the properties fall back to null, 0 or Guid.Empty
				// instead of throwing.
				if (this.RowCache != null)
				{
					return (string)this.RowCache["Name"];
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// 得到编码。
		/// </summary>		
		public int Index
		{
			get
			{
				if (this.RowCache != null)
				{
					return (int)this.RowCache["Index_"];
				}
				else
				{
					return 0;
				}
			}
		}
        /// <summary>
        /// 职类体系
        /// </summary>
        public Guid PositionSystemKey
        {
            get
            {
                if (this.RowCache != null)
                {
                    return (Guid)this.RowCache["PositionSystemKey"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }
        public Guid GradeSystemID
        {
            get
            {
                if (this.RowCache != null)
                {
                    return (Guid)this.RowCache["GradeSystemID"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }
        
        public ArrayList JobLevels
        {
            get
            {
                // This hits the database on every read, and each call builds a new list.
                DataTable table = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.GradeDB.GetJobLevels(this.ID);

                ArrayList al = new ArrayList(table.Rows.Count);
                foreach (DataRow row in table.Rows)
                {
                    JobLevel a = new JobLevel(row);
                    al.Add(a);
                }
                return al;
            }
        }
        public static bool Exists(Guid id)
        {
            return GradeDB.Exists(id);
        }
        /// <summary>
        /// 存在名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool ExistsName(string name, Guid GradeSystemID)
        {
            return GradeDB.ExistsName(name, GradeSystemID);
        }

        public static Guid Create(Guid positionSystemKey, string name, int index, Guid GradeSystemID)
        {
            // The argument order differs from this method's own: index comes before name here.
            return GradeDB.Create(positionSystemKey, index, name, GradeSystemID);
        }

        public static void Delete(Guid id)
        {
            GradeDB.Quash(id);
        }

        public void DeleteGrade()
        {
            GradeDB.Quash(m_id);
            
        }
        /// <summary>
        /// This updates the grade identified by the id argument, not this instance, and the cached
        /// row is not refreshed.
        /// </summary>
        public void Update(Guid id,string name ,int index )
        {
            GradeDB.Update(id, index,name );
        }

        public static ArrayList List(bool isDesc)
        {
            DataTable table = GradeDB.List(isDesc);

            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }
        
        /// <summary>     
        /// 按公司ID取级别组类别列表   
        /// </summary>    
        /// <returns></returns>     
        public static ArrayList List(bool isDesc ,Guid unitid)
        {
            string sql_Select;
            string sql_Desc = isDesc ? " desc" : " asc";

            OrganizationalUnit organizationalUnit = OrganizationalUnit.GetOrganizationalUnit(unitid);
            // Any unit that is not a Company is looked up as a business group; the
            // ORG_BusinessGroup column is spelled PositionSytemKey and the join must keep that
            // spelling.
            if (organizationalUnit.Category != OrganizationalUnitCategory.Company)
            {
                sql_Select = @"
					SELECT a.* FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						inner join ORG_BusinessGroup c on  b.PositionSystemKey = c.PositionSytemKey 
						WHERE a.isdelete=0 and c.unitid= ?
						ORDER BY Index_
					";
            }
            else
            {
                sql_Select = @"
					SELECT a.* FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						inner join ORG_Company c on b.PositionSystemKey = c.PositionSystemKey 
						WHERE a.isdelete=0 and c.unitid = ?
						ORDER BY Index_
					";
            }
            DataTable table;
            
            DbInfo dbInfo = new DbInfo();

            // The direction word is appended after the final ORDER BY, so it must stay the last
            // clause of every query here; adding anything after ORDER BY breaks this
            // concatenation.
            dbInfo.RunSelectCommand(sql_Select + sql_Desc, out table,
                                        DbUtils.MakeGuidInParam("", unitid));
            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }

        public static ArrayList GetListByPositionSystemKey(bool isDesc, Guid PositionSystemKey)
        {
            string sql_Select;
            string sql_Desc = isDesc ? " desc" : " asc";

            sql_Select = @"
					SELECT a.* FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						WHERE a.isdelete=0 and b.PositionSystemKey = ?
						ORDER BY Index_
					";
            DataTable table;

            DbInfo dbInfo = new DbInfo();

            dbInfo.RunSelectCommand(sql_Select + sql_Desc, out table,
                                        DbUtils.MakeGuidInParam("", PositionSystemKey));
            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }
        public static DataTable GetGradeList(Guid positionSystemKey)
        {
            string sqlSelect = @"
					SELECT a.ID,a.Name,a.IsDelete FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						WHERE a.isdelete=0 and b.PositionSystemKey = ?
						ORDER BY Index_
            ";
            // This query takes no sort direction and always lists ascending by Index_, returning
            // only ID, Name and IsDelete.
            DbInfo dbInfo = new DbInfo();
            DataTable dtGrade;
            dbInfo.RunSelectCommand(sqlSelect, out dtGrade, DbUtils.MakeGuidInParam("", positionSystemKey));

            return dtGrade;
        }
         /// <summary>     
        /// 按职类ID取级别组类别列表   
        /// </summary>    
        /// <returns></returns>     
        public static ArrayList GetListByJobID(bool isDesc, Guid JobID)
        {
            string sql_Select;
            string sql_Desc = isDesc ? " desc" : " asc";

            sql_Select = @"
					select a.* from ORG_JobGrade a
							join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
							join ORG_JobCategory c on c.PositionSystemKey = b.PositionSystemKey
							join ORG_Job d on c.id = d.JobCategoryID
							where a.IsDelete = 0 And d.id = ?
						ORDER BY a.Index_
					";
            DataTable table;

            DbInfo dbInfo = new DbInfo();

            dbInfo.RunSelectCommand(sql_Select + sql_Desc, out table,
                                        DbUtils.MakeGuidInParam("", JobID));
            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }

         public static DataTable GetListByCompanyID(bool isDesc, Guid unitID,string[] rangs)
         {
             string sql_Select;
             string sql_Desc = isDesc ? " desc" : " asc";
             DataTable dt = GradeControl.GetDisabledGrades(unitID.ToString(), rangs);
             // When no disabled ranges come back, this falls through to the else branch, which
             // returns every undeleted grade of the unit's grade system.
             if ((dt != null) && (dt.Rows.Count > 0))
             {
                 Guid gradeID = GetGradeSystemID(unitID);
                 // Keeps only the disabled-range row for this unit's grade system; the filter is
                 // built by string concatenation, so the value must be a Guid string with no
                 // quotes.
                 DataRow[] drs = dt.Select("gradesystemid = '" + gradeID.ToString () + "'");
                 if (drs.Length > 0)
                 {
                     sql_Select = @"
					select * from ORG_JobGrade where isdelete=0 and (index_ not between ? and ?) and (gradesystemid = ?)
						ORDER BY Index_
					";
                     DbInfo dbInfo = new DbInfo();
                     // Only the first matching disabled row is applied; its minIndex and maxIndex
                     // are bound inclusively, so with min 3 and max 5, grades with Index_ 3, 4 and
                     // 5 are left out.
                     dbInfo.RunSelectCommand(sql_Select + sql_Desc, out dt,
                                              DbUtils.MakeInt32InParam("firstIndex", int.Parse(drs[0]["minIndex"].ToString())),
                                              DbUtils.MakeInt32InParam("lastIndex", int.Parse(drs[0]["maxIndex"].ToString())),
                                              DbUtils.MakeGuidInParam("GradeSystemID", gradeID));
                 }
                 else
                 {
                     sql_Select = @"
					select * from ORG_JobGrade where  isdelete=0 and (gradesystemid = ?)
						ORDER BY Index_
					";
                     DbInfo dbInfo = new DbInfo();
                     dbInfo.RunSelectCommand(sql_Select + sql_Desc, out dt,
                             DbUtils.MakeGuidInParam("GradeSystemID", gradeID));


                 }
             }
             else
             {
                 // GetGradeSystemID returns Guid.Empty when the unit has no grade system, and the
                 // query then looks for grade system Empty.
                 Guid gradeID = GetGradeSystemID(unitID);
                 sql_Select = @"
					select * from ORG_JobGrade where  isdelete=0 and (gradesystemid = ?)
						ORDER BY Index_
					";
                 DbInfo dbInfo = new DbInfo();
                 dbInfo.RunSelectCommand(sql_Select + sql_Desc, out dt,
                         DbUtils.MakeGuidInParam("GradeSystemID", gradeID));
             }
             return dt;

         }
        public static Guid GetGradeSystemID(Guid unitid)
         {
             string sql_Select;
             
             OrganizationalUnit organizationalUnit = OrganizationalUnit.GetOrganizationalUnit(unitid);
             if (organizationalUnit.Category != OrganizationalUnitCategory.Company)
             {
                  sql_Select = @"
					SELECT GradeSystemID FROM  ORG_JobGradeSystem b 
						inner join ORG_BusinessGroup c on  b.PositionSystemKey = c.PositionSytemKey 
						WHERE  c.unitid= ?
					";
             }
             else
             {
                 sql_Select = @"
					SELECT GradeSystemID FROM  ORG_JobGradeSystem b 
						inner join ORG_Company c on  b.PositionSystemKey = c.PositionSystemKey 
						WHERE  c.unitid= ?
					";
             }
             DataTable table;

             DbInfo dbInfo = new DbInfo();

             dbInfo.RunSelectCommand(sql_Select , out table,
                                         DbUtils.MakeGuidInParam("", unitid));
             if (table != null && table.Rows.Count != 0)
             {
                 // Only the first row is used when a unit maps to more than one grade system.
                 return new Guid(table.Rows[0]["GradeSystemID"].ToString());
             }
             else
             { 
                 return Guid.Empty;
             }
         }
		/// <summary>     
		/// 获取记录该职等序列是公司体系的公司还是职类体系的职类ID  
		/// </summary>    
		/// <returns></returns>    
		public static Guid GetRefUnitID(Guid GradeSystemID)
		{
			// 当前是公司体系，则先返回公司的ID.
			string sql = @"
					select a.* from org_company a 
							join ORG_JobGradeSystem b on b.PositionSystemKey = a.PositionSystemKey and b.IsReferrence_gS = 0
							where a.IsReferrence_PS = 0 and b.GradeSystemID = ?
					";
			DataTable table;
			DbInfo dbInfo = new DbInfo();
			dbInfo.RunSelectCommand(sql, out table,
				DbUtils.MakeGuidInParam("", GradeSystemID));
			// The company lookup runs first and requires both the company and the grade system to
			// be non-referencing; only when it finds nothing is the business group owning the same
			// position system tried.
			if (table != null && table.Rows.Count != 0)
			{
				return new Guid(table.Rows[0]["unitid"].ToString());
			}       

			// 当前是职类体系，则先返回公司的ID.
			// 这样做的目的是当职等序列的职类体系时，该序列在不同公司有不同的参照，那么每个公司的参照等级只对应该公司。
			sql = @"
					select a.* from ORG_BusinessGroup a 
							join ORG_JobGradeSystem b on b.PositionSystemKey = a.PositionSytemKey
							where b.GradeSystemID = ?
					";
			dbInfo = new DbInfo();
			dbInfo.RunSelectCommand(sql, out table,
				DbUtils.MakeGuidInParam("", GradeSystemID));
			if (table != null && table.Rows.Count != 0) 
			{
				return new Guid(table.Rows[0]["unitid"].ToString());
			}       

			// Empty is returned when neither a company nor a business group owns the grade system.
			return Guid.Empty;
		}
    }
}
