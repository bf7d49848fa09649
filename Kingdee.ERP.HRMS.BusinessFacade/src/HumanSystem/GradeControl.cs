/*
 * Reads and changes job-grade control records, which tie a company or business group to a first
 * and last job grade. Query methods build SQL text by joining organisation-unit code prefixes into
 * a filter, run it through DbInfo, and return either a DataTable or GradeControl objects that wrap
 * single rows. Each GradeControl keeps one DataRow and exposes its columns as read-only
 * properties. Create, modify, delete, open and lock calls pass straight to GradeDB. Only instances
 * hold state; the static methods share none and need no call order.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    using System;
    using System.Collections;
    using System.Data;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

    /// <summary>
    /// 职位管理体系编辑业务实体对象
    /// </summary>
    public class GradeControl
    {
        #region 变量定义

        /// <summary>
        /// 记录缓存
        /// </summary>
        private DataRow _rowCache = null;
        #endregion

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public GradeControl()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataRow">数据</param>
        public GradeControl(System.Data.DataRow dataRow)
        {
            // A null row is rejected here, so inside the properties a null _rowCache can only mean
            // the default constructor was used.
            if (dataRow == null)
            {
                throw new System.ArgumentNullException();
            }
            // DataRow is a reference type, so the field holds the caller's row object and the
            // properties read its current values on every call.
            _rowCache = dataRow;
        }
        #endregion

        #region 对象属性

        /// <summary>
        /// 编辑ID（绑定编辑的业务实体对象）
        /// </summary>
        public System.Guid ID
        {                
            // Every Guid property uses this same pattern and reads the row directly each time.
            get
            {
                if (_rowCache != null)
                {
                    // Unboxing to Guid throws InvalidCastException when the column holds DBNull,
                    // and the DataRow indexer throws ArgumentException when the row has no column
                    // of that name.
                    return (System.Guid)_rowCache["ID"];
                }

                // An entity built with the default constructor has no row and reports Guid.Empty
                // instead of throwing.
                return System.Guid.Empty;
            }
        }        
        /// <summary>
        /// 公司ID
        /// </summary>
        public System.Guid CompanyID
        {                
            get
            {
                if (_rowCache != null)
                {
                    // Queries in this class fill this column from ORG_JobGradeControl.CompanyID,
                    // which is the key they join to org_unit.id.
                    return (System.Guid)_rowCache["CompanyID"];
                }

                return System.Guid.Empty;
            }
        }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string GradeControlName
        {
            get
            {
                if (_rowCache != null)
                {
                    // The column exists only in rows from queries that alias c.name as
                    // GradeControlName. ToString turns DBNull into an empty string, so unlike the
                    // Guid properties a null value does not throw here.
                    return _rowCache["GradeControlName"].ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// 职级开始ID
        /// </summary>
        public System.Guid FirstGradeID
        {                
            get
            {
                if (_rowCache != null)
                {
                    // The first and last grade IDs mark the two ends of the controlled interval;
                    // the queries below compare the index_ values of these two grades.
                    return (System.Guid)_rowCache["FirstGradeID"];
                }

                return System.Guid.Empty;
            }
        }
        
        /// <summary>
        /// 职级结束ID
        /// </summary>
        public System.Guid LastGradeID
        {                
            get
            {
                if (_rowCache != null)
                {
                    return (System.Guid)_rowCache["LastGradeID"];
                }

                return System.Guid.Empty;
            }
        }

        /// <summary>
        /// 结构化对象条件ID
        /// </summary>
        public System.Guid Range
        {                
            get
            {
                if (_rowCache != null)
                {
                    // Read as a Guid like the other key columns, so a non-Guid value in the Range
                    // column throws on access.
                    return (System.Guid)_rowCache["Range"];
                }

                return System.Guid.Empty;
            }
        }
        #endregion

        #region 获取资源实体
        /// <summary>
        /// 获取职等控制
        /// </summary>
        /// <returns>返回职位管理体系编辑实体列表</returns>
        public static ArrayList GradeControlList(string[] rangs)
        {
            string sqlSelectCommand;
            DbInfo dbInfo;
            DataTable dataTable;
            // An empty condition string is the signal, after the loop, that no range codes were
            // given.
            string condition = "";
            for (int i = 0; i < rangs.Length; i++)
            {
                if (i == 0)
                    condition = " AND ( ";
                else
                    condition += " OR ";

                // Each code becomes a prefix match, with single quotes doubled. For {"01","02.05"}
                // the result is " AND ( ( Code Like '01%') OR ( Code Like '02.05%') )". A null
                // entry becomes "", so it matches every code.
                condition += " ( Code Like '" + (rangs[i] ?? "").Replace("'", "''") + "%') ";
            }
            // With an empty array the filter becomes " AND (1<>2)", which is true, so no rows are
            // filtered out.
            if (condition != "")
                condition += ")";
            else
                condition = " AND (1<>2)";

            // There is no WHERE here, so the condition becomes part of the ON clause of the join
            // to org_unit. The same text goes into both branches. UNION removes duplicate rows
            // between the business-group branch and the company branch, and the company branch
            // keeps only companies with IsReferrence_ps = 0.
            sqlSelectCommand = @"
					SELECT a.*,c.name as GradeControlName FROM ORG_JobGradeControl a
						inner join ORG_BusinessGroup b on a.PositionSystemKey = b.PositionSytemKey
						inner join org_unit c on b.unitid = c.id " + condition + @"
					union
					SELECT a.*,c.name as GradeControlName FROM ORG_JobGradeControl a
						inner join ORG_Company b on a.PositionSystemKey = b.PositionSystemKey and b.IsReferrence_ps=0 
						inner join org_unit c on b.unitid = c.id " + condition;

            dbInfo = new DbInfo();
            dbInfo.RunSelectCommand(sqlSelectCommand, out dataTable);
            // One GradeControl is built per returned row, and the list capacity is preset to the
            // row count.
            System.Collections.ArrayList beInfos = new ArrayList(dataTable.Rows.Count);
            
            GradeControl beInfo;
            foreach (System.Data.DataRow drRow in dataTable.Rows)
            {
                beInfo = new GradeControl(drRow);
                beInfos.Add(beInfo);
            }
            return beInfos;
        }
        /// <summary>
        /// 获取职等控制
        /// </summary>
        /// <returns>返回职等控制数据表</returns>
        public static DataTable GetGradeControlList(string[] rangs)
        {
            string sqlSelectCommand;
            DbInfo dbInfo;
            DataTable dataTable;
            // Same prefix filter as GradeControlList. An empty array again gives " AND (1<>2)",
            // which filters nothing.
            string condition = "";
            for (int i = 0; i < rangs.Length; i++)
            {
                if (i == 0)
                    condition = " AND ( ";
                else
                    condition += " OR ";

                condition += " ( Code Like '" + (rangs[i] ?? "").Replace("'", "''") + "%') ";
            }
            if (condition != "")
                condition += ")";
            else
                condition = " AND (1<>2)";

            // Here the control row joins org_unit directly through companyid. Grade names and
            // index_ values are added for both ends. Both grade joins are LEFT, but the WHERE
            // tests d.isdelete and e.isdelete, so a row drops out when either grade is missing or
            // flagged as deleted. Results are sorted by the unit's ordercode.
            sqlSelectCommand = @"
					SELECT a.*,d.Name as FirstGradeName,d.index_ as firstIndex,e.Name as LastGradeName,
                            e.index_ as lastIndex,c.name as GradeControlName,c.ordercode 
                        FROM ORG_JobGradeControl a
						inner join org_unit c on a.companyid = c.id 
                        left  join Org_jobGrade d on d.id = a.firstGradeID 
                        left  join Org_jobGrade e on e.id = a.lastGradeID
                        where c.statusid =1 and c.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
                                and d.isdelete = 0 and e.isdelete=0 " + condition + @" order by c.ordercode";
            dbInfo = new DbInfo();
            dbInfo.RunSelectCommand(sqlSelectCommand, out dataTable);
            return dataTable;
        }        
        #endregion
        #region 操作方法
        /// <summary>
        /// 开启职等控制
        /// </summary>
        public static void OpenGradeControl()
        {
            // Opening, locking, creating, modifying and dropping do no checks here; all validation
            // and persistence happen in GradeDB.
            GradeDB.OpenGradeControl();
        }
        /// <summary>
        /// 锁定职等职级
        /// </summary>
        public static void LockGradeControl()
        {
            GradeDB.LockGradeControl();
        }
        /// <summary>
        /// 新增职等控制
        /// </summary>
        public static void CreateGradeControl(Guid positionSystemKey,Guid firstGradeID,Guid lastGradeID,Guid range)
        {
            // The page hands the chosen company (or group) as the first argument; the range Guid is stored as given.
            GradeDB.CreateGradeControl(positionSystemKey, firstGradeID, lastGradeID,range);
        }

        /// <summary>
        /// 更新职等控制
        /// </summary>
        public static void ModifyGradeControl(Guid id, Guid firstGradeID, Guid lastGradeID)
        {
            GradeDB.ModifyGradeControl(id,firstGradeID, lastGradeID);
        }       
        
        /// <summary>
        /// 删除职等控制
        /// </summary>
        public static void DropGradeControl(Guid id)
        {
            GradeDB.DropGradeControl(id);
        }
        /// <summary>
        /// 按公司ID获取职等控制实体
        /// </summary>
        public static GradeControl GetGradeControl(System.Guid unitid)
        {
            // Only active units (statusid = 1) with the fixed FrameWorkID match. When several rows
            // match, only the first one is wrapped; when none match, the method returns null.
            string sqlSelectCommand = @"
					SELECT a.*,c.name as GradeControlName FROM ORG_JobGradeControl a
						inner join org_unit c on a.companyid = c.id 
                        where a.companyid ='" + unitid.ToString() + @"' and c.statusid =1 and c.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'";
            DbInfo dbInfo = new DbInfo();
            DataTable dataTable;
            dbInfo.RunSelectCommand(sqlSelectCommand, out dataTable);
            if (dataTable != null && dataTable.Rows.Count > 0)
                return new GradeControl(dataTable.Rows[0]);
            else
                return null;
        }
        /// <summary>
        /// 按职等控制ID获取职等控制实体
        /// </summary>
        public static GradeControl GetGradeControlByGradeControlID(System.Guid gradeControlID)
        {
            // Same lookup as GetGradeControl, but keyed by the control record's own id. It returns
            // null when the unit is inactive or outside the framework.
            string sqlSelectCommand = @"
					SELECT a.*,c.name as GradeControlName FROM ORG_JobGradeControl a
						inner join org_unit c on a.companyid = c.id 
                        where c.statusid =1 and c.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' and a.id = '" + gradeControlID.ToString() + "'";
            DbInfo dbInfo = new DbInfo();
            DataTable dataTable;
            dbInfo.RunSelectCommand(sqlSelectCommand, out dataTable);
            if (dataTable != null && dataTable.Rows.Count > 0)
                return new GradeControl(dataTable.Rows[0]);
            else
                return null;
        }
        /// <summary>
        /// 判断公司是否已经有了职等控制。
        /// </summary>
        public static bool IsExistsGradeControl(System.Guid unitid)
        {
            // The count has no status or FrameWorkID filter, so this can return true for a unit
            // for which GetGradeControl returns null.
            string sqlSelectCommand = @"
					SELECT count(*) FROM ORG_JobGradeControl
                        where companyid ='" + unitid.ToString() + "'";
            DbInfo dbInfo = new DbInfo();
            object count = dbInfo.RunScalarCommand(sqlSelectCommand);
            // A scalar count greater than zero means at least one control row exists for the unit.
            if(DbUtils.GetInt32Value(count)>0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 按范围获取职等控制中的职等区间
        /// </summary>
        public static System.Data.DataTable GetGradeListInControl(string[] rangs)
        {
            string sqlSelectCommand;
            string condition = "";
            DbInfo dbInfo;
            DataTable dataTable;
            // The prefix filter is on B.Code, the org_unit alias used in the query below.
            for (int i = 0; i < rangs.Length; i++)
            {
                if (i == 0)
                    condition = " AND (";
                else
                    condition += " OR ";

                condition += " ( B.Code Like '" + (rangs[i] ?? "").Replace("'", "''") + "%') ";
            }
            // Unlike the two list methods, an empty array gives " AND (1=2)", so the query returns
            // no rows.
            if (condition != "")
                condition += ")";
            else
                condition = " AND (1=2)";
            // Each branch keeps the largest first-grade index and the smallest last-grade index
            // per grade system. The outer query does the same across both branches, which gives
            // the overlap of all matching intervals: controls over 2–8 and 4–10 yield minIndex 4
            // and maxIndex 8. A control whose two grades are in different grade systems leaves d
            // null, then e and b null, so b.statusid = 1 drops it.
            sqlSelectCommand = @"
                        select max(minIndex) as minIndex, min(maxIndex) as maxIndex,a.gradesystemid
                        from( select max(f.index_) as minIndex ,min(c.index_) as maxIndex,d.gradesystemid from org_jobGradeControl a	
	                                                    left join org_jobGrade f on a.firstGradeID = f.id
	                                                    left join org_jobGrade c on a.lastGradeID = c.id
	                                                    left join ORG_JobGradeSystem d on d.gradesystemid = f.gradesystemid 
                                                                                    and d.gradesystemid = c.gradesystemid
	                                                    left join ORG_Company e on e.PositionSystemKey = d.PositionSystemKey and e.unitid=a.companyid
				                        left join org_unit b on e.unitid = b.id
				                        where b.statusid=1 and b.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                        				" + condition
                        + @"
				                        group by d.gradesystemid
                        union
                        select max(f.index_) as minIndex ,min(c.index_) as maxIndex,d.gradesystemid from org_jobGradeControl a	
	                                                    left join org_jobGrade f on a.firstGradeID =f.id
	                                                    left join org_jobGrade c on a.lastGradeID = c.id
	                                                    left join ORG_JobGradeSystem d on d.gradesystemid = f.gradesystemid 
                                                                                    and d.gradesystemid = c.gradesystemid
	                                                    left join ORG_BusinessGroup e on e.PositionSytemKey = d.PositionSystemKey and e.unitid=a.companyid
				                        left join org_unit b on e.unitid = b.id
				                        where b.statusid=1 and b.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                        				" + condition
                        + @"      
				                        group by d.gradesystemid) a
                        group by a.gradesystemid";

            dbInfo = new DbInfo();
            dbInfo.RunSelectCommand(sqlSelectCommand, out dataTable);
            return dataTable;
        }
        /// <summary>
        /// Takes the unit id as text; new Guid throws FormatException when the text is not a Guid.
        /// A null entry in rangs makes StartsWith throw ArgumentNullException.
        /// </summary>
        public static System.Data.DataTable GetGradeListInControl(string unitid, string[] rangs)
        {
            string sqlSelectCommand;
            string condition = "";
            DbInfo dbInfo;
            DataTable dataTable;
            #region 从范围集合里找到本身所处公司,并只能找到第一个
            string orgBusiness = "";
            // The unit's own code is fetched first and then possibly shortened to a matching range
            // code.
            orgBusiness = OrganizationalUnit.GetCode(new Guid(unitid));
            foreach (string range in rangs)
            {
                // The first range code that starts the unit's code replaces that code. Later
                // matches are ignored, so the order of rangs matters. If nothing matches, the
                // unit's own code is used.
                if (orgBusiness.StartsWith(range, StringComparison.Ordinal))
                {
                    orgBusiness = range;
                    break;
                }
            }
            #endregion

            string code = orgBusiness;
            #region 组条件字符
            // The code is split on dots into segments for building ancestor prefixes.
            string[] code_strs = code.Split('.');
            // The array holds one fewer entry than there are segments, so the unit's own full code
            // is left out. For "01.02.03" it becomes {"01","01.02"}.
            string[] codeSearch_str = new string[code_strs.Length - 1];
            for (int i = 0; i < code_strs.Length - 1; i++)
            {
                if (i == 0)
                    codeSearch_str[i] = code_strs[i];
                else
                    codeSearch_str[i] = codeSearch_str[i - 1] + '.' + code_strs[i];
            }
            for (int i = 0; i < codeSearch_str.Length; i++)
            {
                // The prefixes are joined as a quoted, comma-separated list, with a leading comma
                // that Substring(1) strips off.
                condition = condition + ",'" + codeSearch_str[i].Replace("'", "''") + "'";
            }
            // A single-segment code gives no ancestors, so " and 1=2 " makes the result empty.
            if (condition != "")
                condition = " and b.code in(" + condition.Substring(1) + ")";
            else
                condition = " and 1=2 ";
            #endregion
            // Unlike the string[]-only overload, this takes the smallest first index and the
            // largest last index. Controls over 2–8 and 4–10 on ancestor units give minIndex 2 and
            // maxIndex 10, the widest span.
            sqlSelectCommand = @"
                        select min(minIndex) as minIndex, max(maxIndex) as maxIndex,a.gradesystemid
                        from( select min(f.index_) as minIndex ,max(c.index_) as maxIndex,d.gradesystemid from org_jobGradeControl a	
	                                                    left join org_jobGrade f on a.firstGradeID = f.id
	                                                    left join org_jobGrade c on a.lastGradeID = c.id
	                                                    left join ORG_JobGradeSystem d on d.gradesystemid = f.gradesystemid 
                                                                                    and d.gradesystemid = c.gradesystemid
	                                                    left join ORG_Company e on e.PositionSystemKey = d.PositionSystemKey and e.unitid=a.companyid
				                        left join org_unit b on e.unitid = b.id
				                        where b.statusid=1 and b.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                        				" + condition
                        + @"
				                        group by d.gradesystemid
                        union
                        select min(f.index_) as minIndex ,max(c.index_) as maxIndex,d.gradesystemid from org_jobGradeControl a	
	                                                    left join org_jobGrade f on a.firstGradeID =f.id
	                                                    left join org_jobGrade c on a.lastGradeID = c.id
	                                                    left join ORG_JobGradeSystem d on d.gradesystemid = f.gradesystemid 
                                                                                    and d.gradesystemid = c.gradesystemid
	                                                    left join ORG_BusinessGroup e on e.PositionSytemKey = d.PositionSystemKey and e.unitid=a.companyid
				                        left join org_unit b on e.unitid = b.id
				                        where b.statusid=1 and b.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                        				" + condition
                        + @"
				                        group by d.gradesystemid) a
                        group by a.gradesystemid";

            dbInfo = new DbInfo();
            dbInfo.RunSelectCommand(sqlSelectCommand, out dataTable);
            return dataTable;
        }
        /// <summary>
        /// 取得指定业务单元范围中设置的职等范围中禁用的职等
        /// </summary>
        public static DataTable GetDisabledGrades(string unitid, string[] rangs)
        {
            // Reads the same columns as the overload above. The only difference is the list of
            // unit codes it matches.
            string sqlSelectCommand;
            string condition = "";
            DbInfo dbInfo;
            DataTable dataTable;
            #region 从范围集合里找到本身所处公司,并只能找到第一个
            string orgBusiness = "";
            // The unit code is looked up and then matched against the range codes in the same way
            // as in the overload above.
            orgBusiness = OrganizationalUnit.GetCode(new Guid(unitid));
            foreach (string range in rangs)
            {
                // Same matching rule as the overload above: the first range code that starts the
                // unit's code wins.
                if (orgBusiness.StartsWith(range, StringComparison.Ordinal))
                {
                    orgBusiness = range;
                    break;
                }
            }
            #endregion

            string code = orgBusiness;
            #region 组条件字符
            string[] code_strs = code.Split('.');
            // Unlike the overload, this includes the unit's own code. "01.02.03" gives
            // {"01","01.02","01.02.03"}. Split returns at least one element, so the list is never
            // empty.
            string[] codeSearch_str = new string[code_strs.Length];
            for (int i = 0; i < code_strs.Length; i++)
            {
                if (i == 0)
                    codeSearch_str[i] = code_strs[i];
                else
                    codeSearch_str[i] = codeSearch_str[i - 1] + '.' + code_strs[i];
            }
            for (int i = 0; i < codeSearch_str.Length; i++)
            {
                condition = condition + ",'" + codeSearch_str[i].Replace("'", "''") + "'";
            }
            if (condition != "")
                condition = " and b.code in(" + condition.Substring(1) + ")";
            else
                condition = " and 1=2 ";
            #endregion
            // The SQL text is the same as in the overload above, so the widest interval per grade
            // system is returned for the unit and its ancestors.
            sqlSelectCommand = @"
                        select min(minIndex) as minIndex, max(maxIndex) as maxIndex,a.gradesystemid
                        from( select min(f.index_) as minIndex ,max(c.index_) as maxIndex,d.gradesystemid from org_jobGradeControl a	
	                                                    left join org_jobGrade f on a.firstGradeID = f.id
	                                                    left join org_jobGrade c on a.lastGradeID = c.id
	                                                    left join ORG_JobGradeSystem d on d.gradesystemid = f.gradesystemid 
                                                                                    and d.gradesystemid = c.gradesystemid
	                                                    left join ORG_Company e on e.PositionSystemKey = d.PositionSystemKey and e.unitid=a.companyid
				                        left join org_unit b on e.unitid = b.id
				                        where b.statusid=1 and b.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                        				" + condition
                        + @"
				                        group by d.gradesystemid
                        union
                        select min(f.index_) as minIndex ,max(c.index_) as maxIndex,d.gradesystemid from org_jobGradeControl a	
	                                                    left join org_jobGrade f on a.firstGradeID =f.id
	                                                    left join org_jobGrade c on a.lastGradeID = c.id
	                                                    left join ORG_JobGradeSystem d on d.gradesystemid = f.gradesystemid 
                                                                                    and d.gradesystemid = c.gradesystemid
	                                                    left join ORG_BusinessGroup e on e.PositionSytemKey = d.PositionSystemKey and e.unitid=a.companyid
				                        left join org_unit b on e.unitid = b.id
				                        where b.statusid=1 and b.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                        				" + condition
                        + @"
				                        group by d.gradesystemid) a
                        group by a.gradesystemid";

            dbInfo = new DbInfo();
            dbInfo.RunSelectCommand(sqlSelectCommand, out dataTable);
            return dataTable;
        }
        /// <summary>
        /// 判断职位是否在职等控制区
        /// </summary>
        /// <param name="jobID">职位ID</param>
        /// <param name="companyID">公司ID</param>
        public static bool IsJobInGradeControl(Guid jobID,Guid companyID)
        {
            //是否包含职位和职位层次
            string sqlSelectCommand = @"select count(d.name) from org_jobGradeControl a	
	                            left join org_jobGrade b on a.firstGradeID = b.id
	                            left join org_jobGrade c on a.lastGradeID = c.id
	                            left join org_jobGrade d on (d.index_ between b.index_ and  c.index_)  
                                                            and d.gradesystemid = b.gradesystemid 
                                                            and d.gradesystemid = c.gradesystemid
	                            left join org_jobClass e on e.gradeid = d.id 
	                            where e.jobid ='" + jobID.ToString() + "' and companyid='"+companyID+"'";
            // The query expands each control's interval into every grade d whose index_ lies
            // between the first and last grade in the same grade system, then joins job classes on
            // those grades. Filtering on e.jobid keeps only rows where the job sits on one of
            // those grades for the given company.
            DbInfo dbInfo = new DbInfo();
            object count = dbInfo.RunScalarCommand(sqlSelectCommand);
            // count(d.name) counts only non-null grade names, so any matching grade with a name
            // makes the job count as inside the interval.
            if(DbUtils.GetInt32Value(count)<=0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 判断职等层次是否在职等控制区
        /// </summary>
        /// <param name="jobLevelID">职位层次ID</param>
        /// <param name="companyID">公司ID</param>
        public static bool IsJobLevelInGradeControl(Guid jobLevelID, Guid companyID)
        {
            //是否包含职位和职位层次
            string sqlSelectCommand = @"select count(d.name) from org_jobGradeControl a	
	                            left join org_jobGrade b on a.firstGradeID = b.id
	                            left join org_jobGrade c on a.lastGradeID = c.id
	                            left join org_jobGrade d on (d.index_ between b.index_ and  c.index_)  
                                                            and d.gradesystemid = b.gradesystemid 
                                                            and d.gradesystemid = c.gradesystemid
	                            left join org_jobClass e on e.gradeid = d.id 
	                            where e.id ='" + jobLevelID.ToString() + "' and companyid='" + companyID + "'";
            // Same expansion as IsJobInGradeControl, but it matches the org_jobClass row by its
            // own id instead of by job id.
            DbInfo dbInfo = new DbInfo();
            object count = dbInfo.RunScalarCommand(sqlSelectCommand);
            // A count of zero or less means no controlled grade carries this job level for the
            // company.
            if (DbUtils.GetInt32Value(count) <= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 判断职等职级启用控制是否启用。
        /// </summary>
        public static bool IsEnabledGradeControl()
        {
            // The on/off switch is a row in t_SystemProfile with category HRMS and key
            // GradeInControl, not a column on the control table.
            string sqlSelectCommand = "select FValue from t_SystemProfile where FCategory='HRMS' and FKey='GradeInControl'";

            DbInfo dbInfo = new DbInfo();
            
            object gradeInControl = dbInfo.RunScalarCommand(sqlSelectCommand);
            // The FValue scalar is turned into a bool by DbUtils.GetBooleanValue.
            return DbUtils.GetBooleanValue(gradeInControl);
        }

        #endregion
    }
}
