/*
 * Builds SELECT statements as strings for HR search and reference-picker lookups, runs each one at
 * once and returns the resulting DataTable. Every method follows one pattern: a fixed base query,
 * then optional SQL fragments from the caller spliced in as extra columns, join text or WHERE
 * conditions, then a fixed ORDER BY. A new DbInfo runs the query, except in GetData, which uses
 * the static DbUtils. The class holds no state, so calls are independent and may come in any
 * order. Here, single quotes are doubled only in the range codes of GetOrg, GetPos and GetEmp and
 * in the fieldID of GetNomEnum; every other fragment goes in exactly as the caller wrote it.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 简单高级查询
	/// </summary>
	public class SearchSelect
	{
		/// <summary>
		/// Nothing to set up, because every query method builds its own SQL text and its own
		/// executor.
		/// </summary>
		public SearchSelect()
		{
		}
		/// <summary>
		/// 根据表名称组，查字段。
		/// </summary>
		/// <param name="tables"></param>
		/// <param name="fields"></param>
		/// <param name="condition"></param>
		/// <returns></returns>
		public DataTable GetData(System.Collections.ArrayList tables, System.Collections.ArrayList fields, string condition)
		{
			// The select list comes from fields, the FROM and join text from tables, and condition
			// is added at the end exactly as given.
			string sql = "SELECT ";
			string sTemp = "";
			System.Collections.IEnumerator _enumerators = fields.GetEnumerator();
			while (_enumerators.MoveNext())
			{
				sql = sql + _enumerators.Current.ToString() + ",";
			}
			// Drops the comma left after the last field. For example, fields {"A.NAME","A.CODE"}
			// give "SELECT A.NAME,A.CODE," and then "SELECT A.NAME,A.CODE".
			sql = sql.Substring(0, sql.Length-1);
			System.Collections.IEnumerator _enumeratort = tables.GetEnumerator();
			while (_enumeratort.MoveNext())
			{
				// The case-sensitive search for "FROM" puts those entries straight after the
				// select list, with no separator, so such an entry must begin with a space. All
				// other entries are collected in sTemp and placed after them, so a list like
				// {"LEFT JOIN B ...", " FROM A"} still produces the FROM before the join.
				if (_enumeratort.Current.ToString().IndexOf("FROM") >= 0) 
				{
					sql = sql + _enumeratort.Current.ToString() + " " ;
				}
				else
				{
					sTemp = sTemp + _enumeratort.Current.ToString() + " ";
				}
			}
			// condition follows the joins directly, so it must bring its own WHERE keyword if it
			// filters.
			sql = sql + " " + sTemp + condition;
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt);
			return dt;
		}
		/// <summary>
		/// 组织结构
		/// </summary>
		/// <param name="field"></param>
		/// <param name="rangs"></param>
		/// <returns></returns>
		public DataTable GetOrg(string [] field,string[] rangs)
		{
			// field needs at least three entries: [0] adds select columns, [1] adds join text
			// after ORG_UNIT A, and [2] adds an AND condition. An empty string skips that part,
			// and a shorter array throws IndexOutOfRangeException.
			string sql = "SELECT A.ID,A.NAME,A.FULLNAME,A.K3UNITCODE,A.SELFCODE, A.Code as ACode ";
			if(field[0]!="")
			{
				sql = sql + "," + field[0] + " ";
			}
			sql += " FROM ORG_UNIT A ";
			if(field[1]!="")
			{
				sql = sql + " " + field[1] + " ";
			}
			sql +="  where A.StatusID=1 ";
			if(field[2]!="")
			{
				sql = sql + " and " + field[2] + " ";
			} 
			// rangs holds unit codes. The result is limited to those units and everything below
			// them in the dotted code hierarchy.
			int j = rangs.Length;
			if(j > 0)
			{
				// The clause starts with 1=0 so that each valid code can add an OR branch. For
				// example, {"01","02"} gives "and (1=0 or (a.code ='01' or a.code like '01.%') or
				// (...'02'...))", which matches 01 and 01.03.07 but not 010. If every code is
				// empty or null, the clause stays 1=0 and no rows come back.
				string scondition =" and (1=0";
				for (int i=0; i < j; i++)
				{
					string s = rangs[i];
					if (s!="" && s!=string.Empty && s != null)
					{
						// Doubling the single quotes keeps the code inside its SQL string literal.
						s = s.Replace("'", "''");
						scondition = scondition + " or (a.code ='" + s + "' or a.code like '" + s + ".%')";
					}
				}
				sql = sql + scondition + ")";
			}
			else
			{
				// An empty range array gives no rows at all, not every unit.
				sql += "and 1=0";
			}
			sql+=" order by ordercode asc";
			Kingdee.ERP.HRMS.Data.DbInfo sexecute =new DbInfo();
			DataTable orgs;
			sexecute.RunSelectCommand(sql,out orgs);
			return orgs;
		}
		/// <summary>
		/// 岗位结构
		/// </summary>
		/// <param name="field"></param>
		/// <param name="rangs"></param>
		/// <returns></returns>
		public DataTable GetPos(string [] field,string[] rangs)
		{
			// DISTINCT collapses the repeated rows caused by joining a position's job to several
			// job-class and grade rows. Extra columns added through field[0] can bring those
			// repeats back.
			string sql= @"SELECT DISTINCT A.ID,A.NAME,B.NAME AS UNITNAME,C.NAME AS PARENTNAME,
							A.NUMBER_ AS NUMBER,B.CODE,A.CODE,B.ORDERCODE ";
			if(field[0]!="")
			{
				sql = sql + "," + field[0] + " ";
			}
			sql += @"FROM ORG_POSITION A   
					  LEFT JOIN ORG_UNIT B ON B.ID = A.UNITID  
					  LEFT JOIN ORG_POSITION C ON C.ID = A.PARENTID 
					  LEFT JOIN ORG_JOB D ON D.ID = A.JOBID 
					  LEFT JOIN ORG_JOBCATEGORY E ON D.JOBCATEGORYID = E.ID  
					  LEFT JOIN ORG_JOBCLASS F ON F.JOBID = D.ID 
					  LEFT JOIN ORG_JOBGRADE G ON F.GRADEID = G.ID  ";
			// field[1] can refer to any of the aliases A to G from the joins above.
			if(field[1]!="")
			{
				sql = sql + " " + field[1] + " ";
			}
			sql +=" where A.isdelete=0 ";
			if(field[2]!="")
			{
				sql = sql + " and " + field[2];
			} 
			// Here the range is tested against B.code, the unit that owns the position. It works
			// the same way as in GetOrg.
			int j = rangs.Length;
			if(j > 0)
			{
				string scondition =" and (1=0";
				for (int i=0; i < j; i++)
				{
					string s = rangs[i];
					if (s!="" && s!=string.Empty && s != null)
					{
						s = s.Replace("'", "''");
						scondition = scondition + " or (b.code ='" + s + "' or b.code like '" + s + ".%')";
					}
				}
				sql = sql + scondition + ")";
			}
			else
			{
				sql += "and 1=0";
			}
			sql +=" ORDER BY B.OrderCODE ,A.code";
			Kingdee.ERP.HRMS.Data.DbInfo sexecute =new DbInfo();
			DataTable positions;
			sexecute.RunSelectCommand(sql,out positions);
			return positions;
		}
		/// <summary>
		/// 员工
		/// </summary>
		/// <param name="field"></param>
		/// <param name="rangs"></param>
		/// <returns></returns>
		public DataTable GetEmp(string [] field,string[] rangs)
		{
			// The position-name column shows the plain name for a primary post with no temporary
			// transfer. For a non-primary post it adds a localized marker, and for
			// TempTransferType 0 or 1 it adds the marker that belongs to that type. Any other
			// combination gives NULL. Sex and status codes are also turned into localized labels
			// while the query is built. There is no DISTINCT, so an employee with several
			// ORG_Position_Employee rows appears once for each.
			string sql = @" SELECT A.EM_ID,A.NAME AS EMPLOYEENAME,
								'POSITIONNAME' = CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN c.name 
								WHEN B.IsPrimary <> '1' and B.TempTransferType is NULL THEN C.NAME +'"+HRResource.GetResource("[兼职]", "009004025515")+@"'
								WHEN  B.TempTransferType = 0 THEN C.NAME +'"+HRResource.GetResource("[借调调出]", "009004027284")+@"'
								WHEN  B.TempTransferType = 1 THEN C.NAME +'"+HRResource.GetResource("[借调调入]", "009004027285")+@"'
								END,D.NAME AS JOBNAME,
								W.NAME AS LEVELNAME,F.NAME AS GRADENAME,M.NAME AS UNITNAME, m.ordercode AS UnitOrderCode,c.code AS PositionCode, 
								CASE A.SEX WHEN '1' THEN '"+HRResource.GetResource("男", "009004027053")+"' WHEN '2' THEN '"+HRResource.GetResource("女", "009004027054")+"' ELSE '"+HRResource.GetResource("未说明", "009004026913")+@"' END AS SEX,
								A.CODE,A.IDCARDID  ,CASE A.STATUS WHEN '1' THEN '"+HRResource.GetResource("在职", "009004027376")+@"'/*在职*/ WHEN '2' THEN '"+HRResource.GetResource("离职", "009004027377")+@"'/*离职*/ WHEN '3' THEN '"+HRResource.GetResource("离退休", "009004027378")+@"'/*离退休*/  ELSE '"+HRResource.GetResource("不在职", "009004027379")+@"'END AS Status";
			if(field[0]!="")
			{
				sql = sql + "," + field[0] + " ";
			}
			// The verbatim string keeps its line breaks, so each "--" makes SQL ignore only the
			// rest of its own line, which disables that join's extra condition.
			sql +=@" FROM HM_EMPLOYEES A  
						LEFT JOIN HM_Em_WorkInfo u ON a.EM_ID = u.EM_ID 
						LEFT JOIN HM_EM_WorkType v ON v.ID = u.Type_  
						LEFT JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID --AND b.IsPrimary = '1'  
						LEFT JOIN ORG_Position c ON b.PositionID = c.ID --AND c.IsDelete = '0'  
						LEFT JOIN ORG_Unit m ON m.ID = c.UnitID --AND m.StatusID = '1'  
						LEFT JOIN ORG_Unit x ON x.ID = m.ID --AND x.StatusID = '1' 
						LEFT JOIN ORG_Unit y ON y.ID = x.ID --AND y.StatusID = '1'  
						LEFT JOIN ORG_Unit z ON z.ID = x.ID --AND z.StatusID = '1'  
						LEFT JOIN Org_JobClass w ON w.ID = u.GradeID --AND w.IsDeleted = '0'  
						LEFT JOIN ORG_Job d ON c.JobID = d.ID --AND d.IsDelete = '0'   
						LEFT JOIN Org_JobGrade f ON f.ID = w.GradeID  ";
			if(field[1]!="")
			{
				sql = sql + " " + field[1] + " ";
			}
			// Starting the WHERE with 1=1 lets every later condition begin with "and".
			sql += "WHERE 1=1 ";
			if(field[2]!="")
			{
				sql += " and " + field[2];
			} 
			// The range is tested against m.code, the unit of the position. An employee with no
			// position has a null m.code, so they never pass this filter.
			int j = rangs.Length;
			if(j > 0)
			{
				string scondition =" and (1=0";
				for (int i=0; i < j; i++)
				{
					string s = rangs[i];
					if (s!="" && s!=string.Empty && s != null)
					{
						s = s.Replace("'", "''");
						scondition = scondition + " or (m.code ='" + s + "' or m.code like '" + s + ".%')";
					}
				}
				sql = sql + scondition + ")";
			}
			else
			{
				sql += " and 1=0 ";
			}
			// Rows are sorted by status code in descending order, then by unit order, position
			// code and b.index_.
			sql+=@" order by A.Status DESC , m.ordercode,c.code,b.index_";
			Kingdee.ERP.HRMS.Data.DbInfo sexecute =new DbInfo();
			DataTable employees;
			sexecute.RunSelectCommand(sql,out employees);
			return employees;
		}
		/// <summary>
		/// 查询中表的引用的值，其值的意义为枚举项。引用存储在HRMS_TABLECATEGORYMEMBERS表中，类型ID=3DE32DA9-B832-458B-9EC4-C4CC5D13B084
		/// </summary>
		/// <param name="tf"></param>
		/// <returns></returns>
		public DataTable GetRefEnum(TableField tf)
		{
			// Returns every row of the table behind tf.RefField.Table, but only if that table's ID
			// is listed in hrms_tablecategorymembers under the fixed category ID. The subquery
			// does not depend on the outer row, so the result is either all rows or none.
			string sql = @"select * from "+ tf.RefField.Table.SysName+ @" a  
							where (select count(*) from hrms_tablecategorymembers d 
							where d.tableid = '"+ tf.RefField.Table.ID+@"'  
							and d.categoryid='3DE32DA9-B832-458B-9EC4-C4CC5D13B084' )>0 
						 ";
			Kingdee.ERP.HRMS.Data.DbInfo sexecute =new DbInfo();
			DataTable enumRows;
			sexecute.RunSelectCommand(sql,out enumRows);
			return enumRows;
		}

		/// <summary>
		/// 查询一般枚举，其值要到工资单设置中录入。最好在ADO_Common中实现，因要用到List<>泛型
		/// </summary>
		/// <param name="fieldID"></param>
		/// <returns></returns>
		public DataTable GetNomEnum(string fieldID)
		{
			// Single quotes in fieldID are doubled so the value stays inside the literal.
			string sql = @"select * from hrms_fields_inputoptions where fieldid = '" + (fieldID == null ? null : fieldID.Replace("'", "''")) + "'";
			DataTable inputOptions;
			Kingdee.ERP.HRMS.Data.DbInfo sexecute =new DbInfo();
			sexecute.RunSelectCommand(sql,out inputOptions);
			return inputOptions;
		}

		/// <summary>
		/// 员工类型
		/// </summary>
		/// <returns></returns>
		public DataTable GetEmpType()
		{
			// Returns every column and row of HM_EM_WORKType, unfiltered and unsorted. The
			// overload below takes a filter and sorts by index_.
			string sql = "SELECT * FROM HM_EM_WORKType";
			DataTable empTypes;
			DbInfo sexecute =new DbInfo();
			sexecute.RunSelectCommand(sql,out empTypes);
			return empTypes;
		}
		/// <summary>
		/// 高级查询中取某表某字段的某一行数据
		/// </summary>
		/// <param name="tablename"></param>
		/// <param name="fieldname"></param>
		/// <param name="fieldvalue"></param>
		/// <param name="param"></param>
		/// <returns></returns>
		public DataTable GetSelectForAdv(string tablename, string fieldname, string fieldvalue, string param)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// fieldname is aliased NAME and fieldvalue is aliased ID, so any table comes back in
			// the same two-column shape.
			sb.Append(@"SELECT " + fieldname + @" as NAME, " + fieldvalue + @" as ID FROM " + tablename);
			// param is added with no separator, so it must start with a space, for example " WHERE
			// ...". A null param throws NullReferenceException when Length is read.
			if(param.Length != 0)
			{
				sb.Append(param);
			}
			DataTable dtDs;
			DbInfo sexecute = new DbInfo();
			sexecute.RunSelectCommand(sb.ToString(), out dtDs);
			return dtDs;	
		}
		#region 引用

		/// <summary>
		/// 取得职务
		/// </summary>
		/// <param name="field">条件过滤字段</param>
		/// <returns></returns>
		public DataTable GetJob( string field)
		{
			// The inner-joined subquery is a UNION of active companies with IsReferrence_PS = 0
			// and active business groups under the fixed framework ID. UNION also removes
			// duplicate rows. A job is kept only if its category's positionsystemkey matches one
			// of these systems, and systemname is that owning unit's name.
			string sql = @"select a.id,a.name as jobname, b.name as categoryname,a.description,c.unitname systemname from org_job a  
							inner join org_jobcategory b on b.id = a.jobcategoryid  
							inner join ( 
							Select A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As UnitCode 
							From ORG_Company A  
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
							Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
							And A.IsReferrence_PS = 0  
							AND B.StatusID = 1  
							union Select PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As UnitCode 
							From ORG_BusinessGroup A   
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
							Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
							And B.StatusID = 1  
							) c on c.jobsystemid  = b.positionsystemkey ";
            // The isdelete filters on jobs and categories are added only together with a non-empty
            // field. With an empty field, rows of any isdelete value are returned.
            if (field != "")
            {
                sql = sql + " where a.isdelete=0 and b.isdelete=0 and " + field;
            }
            sql += " order by b.Index_,a.Index_";
            DbInfo sexecute =new DbInfo();
            DataTable jobs;
            sexecute.RunSelectCommand(sql,out jobs);
            return jobs;
        }
        /// <summary>
        /// 取得职位族
        /// </summary>
        /// <param name="field">条件过滤字段</param>
        /// <returns></returns>
        public DataTable GetJobCategory(string field)
        {
            // Uses the same company and business-group subquery as GetJob to attach each
            // category's system name.
            string sql = "select B.ID,b.name as categoryname,c.unitname systemname from  org_jobcategory b " +
                         @"
							inner join ( 
							Select A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As UnitCode 
							From ORG_Company A  
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
							Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
							And A.IsReferrence_PS = 0  
							AND B.StatusID = 1  
							union Select PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As UnitCode 
							From ORG_BusinessGroup A   
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
							Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
							And B.StatusID = 1  
							) c on c.jobsystemid  = b.positionsystemkey ";
            // As in GetJob, b.isdelete =0 is applied only when a filter is passed.
            if (field != "")
            {
                sql = sql + " where b.isdelete =0 and " + field;
            }
            sql += " order by b.index_";

            DbInfo sexecute =new DbInfo();
            DataTable jobCategories;
            sexecute.RunSelectCommand(sql,out jobCategories);
            return jobCategories;
        }
        /// <summary>
        /// 取得职等
        /// </summary>
        /// <param name="field">条件过滤字段</param>
        /// <returns></returns>
        public DataTable GetGrade(string field)
        {
            // Grades reach a system through their grade system's positionsystemkey. Here
            // isdelete=0 is always applied, so field is added with "and".
            string sql = @"SELECT a.id, a.index_ number, a.name gradename,c.unitname as systemname
								FROM ORG_JobGrade a
								inner join ORG_JobGradeSystem b on a.gradesystemid = b.gradesystemid
								inner join(
								Select A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
								B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								From ORG_Company A  
								INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
								Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
								And A.IsReferrence_PS = 0  
								AND B.StatusID = 1  
								union Select PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
								B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								From ORG_BusinessGroup A   
								INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
								Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
								And B.StatusID = 1  
								) c on b.positionsystemkey = c.jobsystemid
								WHERE a.isdelete=0 ";
            if (field != "")
            {
                sql = sql + " and " + field;
            }
            // Grades are grouped by system name and, within each system, sorted by index.
            sql += " ORDER BY c.unitname,a.Index_  ";

            DbInfo sexecute =new DbInfo();
            DataTable grades;
            sexecute.RunSelectCommand(sql,out grades);
            return grades;
        }

        /// <summary>
        /// 取得员工类型
        /// </summary>
        /// <param name="field">where条件过滤字段</param>
        /// <returns></returns>
        public DataTable GetEmpType(string field)
        {
            // field is a full WHERE body without the keyword, for example "a.name like 'x%'".
            string sql = @" Select a.id,a.name From HM_EM_WorkType a ";
            if (field != "")
            {
                sql = sql + " where " + field;
            }
            sql += "order by a.index_";

            DbInfo sexecute =new DbInfo();
            DataTable empTypes;
            sexecute.RunSelectCommand(sql,out empTypes);
            return empTypes;
        }
		/// <summary>
		/// 取得特殊技能
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public DataTable GetSpeciality(string field)
		{
			// The inner joins drop any speciality whose category or level row is missing.
			string sql = @"SELECT a.ID, a.Name as SpecialityName,b.Name as SpecialityCategoryName, 
							c.name as SpecialityLevelName, a.description
							FROM HM_EM_Speciality a
							inner join HM_EM_Speciality_Category b on b.id  = a.categoryid
							inner join HM_EM_Speciality_Level c on c.id = a.levelid
							";
			if (field != "")
			{
				sql = sql + " where " + field;
			}
			sql += " order by a.index_  ";

			DbInfo sexecute =new DbInfo();
			DataTable specialities;
			sexecute.RunSelectCommand(sql,out specialities);
			return specialities;
		}
		/// <summary>
		/// 取得特殊技能类别
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public DataTable GetSpecialityCategory(string field)
		{
			string sql = @" SELECT a.id,a.name,a.description FROM HM_EM_Speciality_Category a ";
			if (field != "")
			{
				sql = sql + " where " + field;
			}
			sql += " order by a.index_  ";

			DbInfo sexecute =new DbInfo();
			DataTable specialityCategories;
			sexecute.RunSelectCommand(sql,out specialityCategories);
			return specialityCategories;
		}
		/// <summary>
		/// 取得特殊技能等级
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public DataTable GetSpecialityLevel(string field)
		{
			string sql = @" SELECT a.id,a.name,a.description FROM HM_EM_Speciality_Level a ";
			if (field != "")
			{
				sql = sql + " where " + field;
			}
			sql += " order by a.index_  ";

			DbInfo sexecute =new DbInfo();
			DataTable specialityLevels;
			sexecute.RunSelectCommand(sql,out specialityLevels);
			return specialityLevels;
		}

		/// <summary>
		/// 取得离职原因
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public DataTable GetDimissionReason(string field)
		{
			// A reason's ID is turned into text and compared with FrefID after its braces are
			// removed, so references stored as "{id}" still match. The left joins keep reasons
			// that have no reference, and a reason with several references appears once for each.
			string sql = @" Select a.*,c.FName
                                From HM_EM_Code_DimmissionReason a  
                                left join HR_Base_ItemRef b on convert (nvarchar(200),a.ID)=replace(replace(b.FrefID,'{',''),'}','') 
                                left join HR_Base_Item c on b.FItemID=c.FItemid  
                                left join HR_Base_Itemclass d on d.FItemClassID=c.FItemClassid  ";

			if (field != "")
			{
				sql = sql + " where " + field;
			}
			sql += " order by a.index_  ";

			DbInfo sexecute =new DbInfo();
			DataTable dimissionReasons;
			sexecute.RunSelectCommand(sql,out dimissionReasons);
			return dimissionReasons;
		}
        /// <summary>
        /// 招聘广告里的计划职位帮助
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public DataTable GetPlanPosition(string field)
        {
            // ID joins the position ID and the activity ID with '*', so the caller must split on
            // '*' to get both back. Style 126 cut to char(10) gives yyyy-mm-dd, so activityDate
            // reads like "2020-01-01 ~ 2020-03-31". RepNumber adds the regular and temporary
            // requested headcounts. Only rows with AnnouceStatus '2', a non-deleted position and
            // an active unit are returned.
            string sql = @"

						select ra.Name as activityName,convert(char(10),ra.StartDate,126) + ' ~ ' + convert(char(10),ra.EndDate,126) as activityDate,
						cast(op.ID as varchar(100))+'*'+cast(ra.ID as varchar(100)) AS ID, op.Name AS PositionName, ou.FullName AS UnitName,rp.RepNumber
						from REC_RecruitActivity ra
						join 
						(
						select ID,activityID,UnitID,PositionID,AnnouceStatus,(ReqNumber+ReqTempNumber)as RepNumber,AnnouceType,CreateDate from REC_RecruitPosition
						) rp on ra.ID=rp.activityID
						JOIN ORG_Position op ON rp.PositionID = op.ID
						JOIN ORG_Unit ou ON rp.UnitID = ou.ID
                        where rp.AnnouceStatus='2' and op.IsDelete = 0 and ou.StatusID = 1 
							";
            // The base query already has a WHERE, so field is added with "and".
            if (field != "")
            {
                sql = sql + " and " + field;
            }
            // Sorts by announcement type, then shows the most recently created positions first.
            sql+=" ORDER BY rp.AnnouceType ASC, rp.CreateDate DESC  ";
			

            DbInfo sexecute = new DbInfo();
            DataTable planPositions;
            sexecute.RunSelectCommand(sql, out planPositions);
            return planPositions;
        }
		#endregion
	}
}
