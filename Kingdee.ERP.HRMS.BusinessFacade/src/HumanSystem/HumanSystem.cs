/*
 * Stores specialities in HM_EM_Speciality and links them to employees through
 * HM_EM_Speciality_Employee, and wraps SkillDB for skills. A Speciality object holds one cached
 * DataRow. Its property setters change only that row in memory, and Update later writes the values
 * back with SQL built by string concatenation, with EscapeSql doubling single quotes in text
 * values. Each constructor takes a snapshot of the row's name, level ID and category ID, so Update
 * can tell a description-only edit from a change that needs a uniqueness check through Exist.
 * Level and Category are loaded from the row's IDs on first access and then cached. Skill passes
 * storage and lookups to SkillDB and keeps the level, importance and inheritance flag that callers
 * supply.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem 
{/// <summary>
/// 专长类
/// </summary>
public class Speciality 
{
    /// <summary>
    /// 员工专业信息
    /// </summary>
    public class EmployeeSpeciality
    {
        /// <summary>
        /// These fields are internal so that GetEmployeeSpeciality can fill them. Code outside the
        /// assembly reads them only through Title and AwardDate.
        /// </summary>
        internal Speciality speciality;
        internal DateTime awardDate;
        /// <summary>
        /// 专业
        /// </summary>
        public Speciality  Title
        {
              get
              {
                  return speciality;
              }
        }
        /// <summary>
        /// 发放日期
        /// </summary>
        public DateTime AwardDate
        {
              get
              {
                  return awardDate;
              }
        }
        /// <summary>
        /// The constructor is internal, so only this assembly can create the object;
        /// GetEmployeeSpeciality does so. The defaults, null and DateTime.MinValue, mark a record
        /// that has not been filled.
        /// </summary>
        internal EmployeeSpeciality()
        {
            speciality =null;
            awardDate=DateTime.MinValue;
        }
    }

	// Fields
	private DataRow cacheRow;
	/// <summary>
	/// Null until the Level or Category getter loads it, or a setter assigns it. Update reads the
	/// IDs from these objects, not from the cached row.
	/// </summary>
	private SpecialLevel level;
	private SpecialCategory category;
        // 20070625新增，为了实现专长树对节点数据的修改操作
        private string oldName;
        private string oldLevelID;
        private string oldCategoryID;

	// Methods
    /// <summary>
    /// 初始化Speciality的新实例
    /// </summary>
    /// <param name="dataRow">HM_EM_Speciality表的记录行</param>
    public Speciality(DataRow dataRow)
	{
          // Failing here, before any column is read, keeps a null row from reaching the snapshot
          // lines below.
          if ( dataRow == null)
          {
                throw new System.NullReferenceException();
          }
          cacheRow = dataRow;
          // The same three columns are read by Update's comparison, so the snapshot must come from
          // the row as it was loaded.
          oldName=  DbUtils.GetStringValue(cacheRow["Name"] );
          oldLevelID = DbUtils.GetStringValue( cacheRow["LevelID"] );
          oldCategoryID = DbUtils.GetStringValue(cacheRow["CategoryID"] );
	}
    /// <summary>
    /// 初始化Speciality的新实例
    /// </summary>
    /// <param name="id">专业ID</param>
    public Speciality(Guid id)
    {
          // Get runs a query by ID and returns null when no row matches. This constructor turns
          // that null into an exception.
          DataRow row =  Get(id);
          if ( row == null)
          {
                throw new Exception( HRResource.GetResource("对象不存在", "009004027386"));
          }
          cacheRow =row;
          oldName=  DbUtils.GetStringValue(cacheRow["Name"] );
          oldLevelID = DbUtils.GetStringValue( cacheRow["LevelID"] );
          oldCategoryID = DbUtils.GetStringValue(cacheRow["CategoryID"] );
    }
    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string EscapeSql(string value)
    {
          // Example: O'Brien becomes O''Brien, so the value stays inside the single-quoted SQL
          // literal. Null stays null, which string concatenation then treats as an empty string.
          return value == null ? null : value.Replace("'", "''");
    }
    /// <summary>
    /// 创建新专业，成功则返回true，否则返回false
    /// </summary>
    public static bool Create( string name,  string description, SpecialCategory category, SpecialLevel level )
	{
          // Uniqueness is checked on the whole triple of name, category and level, so the same
          // name may exist under another category or level. Both category and level must be
          // non-null because their ID is read.
          if ( !Exist( name,category.ID,level.ID) )
          {
                string sql;
                // The key is generated here in code rather than by the database, and it is not
                // returned to the caller.
                Guid id = Guid.NewGuid();
                sql = "Insert into HM_EM_Speciality(ID,Name,Description,LevelID,CategoryID) values('"+ id
                + "','" +EscapeSql(name) +
                "','"+ EscapeSql(description) +
                "','"+ level.ID+
                "','" + category.ID+
                "')";
                // The existence check and the insert run as two separate commands.
                DbUtils.RunCommand(sql);
                return true;
          }
          else
          {
                return false;
          }
	}
    /// <summary>
    /// 返回指定员工的专长信息，如果员工没有专长则返回null对象。
    /// </summary>
    /// <param name="employee">员工</param>
    /// <returns>专长</returns>
    public static EmployeeSpeciality GetEmployeeSpeciality(Employee employee)
	{
          // The object is created before the query runs and is discarded when no row matches.
          EmployeeSpeciality  speciality = new EmployeeSpeciality();
          DataTable dataTable;
          string sql = "SELECT HM_EM_Speciality.*,HM_EM_Speciality_Employee.AwardDate" +
                        "\r\n                        FROM HM_EM_Speciality INNER JOIN HM_EM_Speciality_Employee ON " +
                           "\r\n                           HM_EM_Speciality.ID = HM_EM_Speciality_Employee.SpecialityID" +
                              "\r\n                              WHERE (HM_EM_Speciality_Employee.EM_ID = '" + employee.ID.ToString() + "')";
          DbUtils.RunSelectCommand( sql, out dataTable );
          // Only the first row is used. GrandEmloyee deletes all of an employee's rows before
          // inserting one, so an employee normally has at most one row.
          if ( dataTable.Rows.Count > 0 )
          {

                // The joined row contains every HM_EM_Speciality column plus AwardDate, so the
                // constructor finds Name, LevelID and CategoryID.
                speciality.speciality = new Speciality( dataTable.Rows[0] );
                speciality.awardDate =DbUtils.GetDateTimeValue( dataTable.Rows[0]["AwardDate"] );
                return speciality;
          }
          return null;
	}
    /// <summary>
    /// 返回指定员工的专长信息，如果员工没有专长则返回null对象。
    /// </summary>
    /// <param name="empID">员工ID</param>
    /// <returns>专长</returns>
    public static EmployeeSpeciality GetEmployeeSpeciality(System.Guid empID)
	{
          EmployeeSpeciality  speciality = new EmployeeSpeciality();
          DataTable dataTable;
          string sql = "SELECT HM_EM_Speciality.*,HM_EM_Speciality_Employee.AwardDate" +
                        "\r\n                        FROM HM_EM_Speciality INNER JOIN HM_EM_Speciality_Employee ON " +
                           "\r\n                           HM_EM_Speciality.ID = HM_EM_Speciality_Employee.SpecialityID" +
                              "\r\n                              WHERE (HM_EM_Speciality_Employee.EM_ID = ?)";
          // This overload passes the employee ID as a parameter bound to the ? placeholder,
          // instead of placing it in the SQL text as the Employee overload does.
          DbUtils.RunSelectCommand( sql, out dataTable,DbUtils.MakeGuidInParam("@emid",empID) );
          if ( dataTable.Rows.Count > 0 )
          {

                speciality.speciality = new Speciality( dataTable.Rows[0] );
                speciality.awardDate =DbUtils.GetDateTimeValue( dataTable.Rows[0]["AwardDate"] );
                return speciality;
          }
          return null;
	}
    /// <summary>
    /// 返回所有的专业
    /// </summary>
    /// <returns></returns>
	public static ArrayList GetAllSpeciality()
	{
          DataTable dataTable;
          ArrayList titleList = new ArrayList();
          // Rows are ordered by category and then by index_, so specialities of one category come
          // next to each other in their index order.
          string sql = "SELECT * FROM HM_EM_Speciality order by categoryID,index_";
          DbUtils.RunSelectCommand( sql, out dataTable);
          Speciality speciality;
          foreach ( DataRow row in dataTable.Rows )
          {
                speciality = new Speciality( row );
                titleList.Add(speciality);
          }
          return titleList;
	}
    /// <summary>
    /// 返回所有的专业, 结果集格式为：SpecID,SpecName,CateID,CateName
    /// </summary>
    /// <returns></returns>
    public static DataTable GetAllSpecialityTableFormat()
    {
            DataTable dataTable;
            // The left join keeps specialities that have no matching category; for those rows
            // CateID and CateName are null.
            string sql = "SELECT A.ID as SpecID ,A.Name as SpecName ,B.ID as CateID,B.Name as" +
                       "\r\n                       CateName FROM HM_EM_Speciality A left join HM_EM_Speciality_Category B " +
                          "\r\n                          on A.CategoryID = B.ID order by B.ID" ;
            DbUtils.RunSelectCommand( sql, out dataTable);
            return dataTable;
    }
    /// <summary>
    /// 返回指定的专业，专业存在返回Speciality对象，否则返回null对象。
    /// </summary>
    /// <param name="id">专业ID</param>
    /// <returns>专业</returns>
    private DataRow Get(Guid id)
	{
          DataTable dataTable;
          string sql = "SELECT *\r\n" +
                           "\t\t\t\t       FROM HM_EM_Speciality\r\n" +
                            "\t\t\t\t          WHERE ID='" + id.ToString() + "'";
              DbUtils.RunSelectCommand( sql, out dataTable);
              // The ID is the key, so there is at most one row. A missing row gives null, which
              // the Guid constructor turns into an exception.
              if ( dataTable.Rows.Count > 0 )
              {
                    return dataTable.Rows[0];
              }
              else
              {
                    return null;
              }
	}
    /// <summary>
    /// 返回指定的特长对象
    /// </summary>
    /// <param name="categoryName">特长分类名称</param>
    /// <param name="specName">特长名称</param>
    /// <returns>特长对象</returns>
    public static Speciality GetSpeciality(string categoryName,string specName )
    {
        DataTable dataTable;
        // Both names must match, and they are joined through the category ID. When a row is found,
        // a second query loads the full record through the Guid constructor.
        string sql = "SELECT A.ID" +
                          "\r\n\t\t\t\t       FROM HM_EM_Speciality A inner join HM_EM_Speciality_Category B ON A.categoryID = B.ID" +
                      "\r\n\t\t\t\t          WHERE A.Name='" + EscapeSql(specName) + "'" +
                     " AND B.Name='" + EscapeSql(categoryName) + "'";
        DbUtils.RunSelectCommand( sql, out dataTable);
        if ( dataTable.Rows.Count > 0 )
        {
            // The ID column is converted to text and parsed back into a Guid for the constructor.
            return new Speciality( new Guid ( dataTable.Rows[0]["ID"].ToString() ) );
        }
      else
      {
          return null;
      }
    }
    /// <summary>
    /// 返回指定的专业，专业存在返回true，否则返回fasle。
    /// </summary>
    /// <param name="Name">名称</param>
    /// <param name="CategoryID">分类</param>
    /// <param name="LevelID">级别</param>
    /// <returns>是否存在</returns>
    private static bool Exist( string Name, Guid CategoryID, Guid LevelID)
	{
          DataTable dataTable;
          // The same triple as Create's check. Text comparison follows the database collation.
          string sql = "SELECT *\r\n" +
                           "\t\t\t\t       FROM HM_EM_Speciality\r\n" +
                            "\t\t\t\t          WHERE Name='" + EscapeSql(Name)+ "'"+
                  "AND CategoryID='" + CategoryID.ToString()+ "'"+
                  "AND LevelID='" + LevelID.ToString()+ "'";
          DbUtils.RunSelectCommand( sql, out dataTable);
          if ( dataTable.Rows.Count > 0 )
          {
                return true;
          }
          else
          {
                return false;
          }
	}
    /// <summary>
    /// 专业ID
    /// </summary>
	public Guid ID
	{
        get
        {
            // Read from the cached row on every call; nothing can change it, since ID has no
            // setter.
            return DbUtils.GetGuidValue( cacheRow["ID"] );
        }
	}
    /// <summary>
    /// 专业名称
    /// </summary>
	public string Name
	{
        get
        {
            return DbUtils.GetStringValue( cacheRow["Name"] );
        }
        set
        {
            // Changes only the cached row. Nothing reaches the database until Update runs.
            cacheRow["Name"] = value;
        }
	}

    /// <summary>
    /// 专业描述
    /// </summary>
	public string Description
	{
          get
          {
                return DbUtils.GetStringValue( cacheRow["Description"] );
          }
          set
          {
                cacheRow["Description"] = value;
          }
	}
    /// <summary>
    /// 序号
    /// </summary>
    public int Index
    {
        get
        {
            // index_ is only read here. Create and Update never write it.
            return DbUtils.GetInt32Value(cacheRow["index_"]);
        }
    }
    /// <summary>
    /// 级别
    /// </summary>
	public SpecialLevel Level
	{
          get
          {
                // Loaded once from the row's LevelID and then reused. The setter replaces the
                // cached object but leaves cacheRow["LevelID"] unchanged, so Update uses Level.ID.
                if ( level == null )
                {
                      Guid levelID = new Guid( cacheRow["LevelID"].ToString() );
                      level = new SpecialLevel( levelID);
                      return level;
                }
                else
                {
                      return level;
                }
          }
          set
          {
                level = value;
          }
	}
    /// <summary>
    /// 分类，
    /// </summary>
	public SpecialCategory Category
	{
          get
          {
                if( category == null )
                {
                      Guid categoryID = new Guid( cacheRow["CategoryID"].ToString() );
                      category = new SpecialCategory( categoryID );
                      return category;
                }
                else
                {
                      return category;
                }
          }
          set
          {
                category = value;
          }
	}

    /// <summary>
    /// 发放专长给员工
    /// </summary>
    /// <param name="employee">员工</param>
    /// <param name="awardDate">获得日期</param>
    public void GrandEmloyee( Employee employee, string awardDate )
	{
          // All existing speciality rows for the employee are removed first, so granting a new
          // speciality replaces the old one and the employee keeps at most one.
          string sql = "DELETE HM_EM_Speciality_Employee Where EM_ID"
                          + " = '"
                          + employee.ID.ToString() + "'";
          DbUtils.RunCommand( sql );
          sql = String.Empty;

          // A null or empty date is stored as SQL null. Any other text is stored as given, and the
          // database converts it to a date.
          if ( awardDate != null && awardDate != "" )
          {
                sql = "Insert into HM_EM_Speciality_Employee(EM_ID,SpecialityID,AwardDate) values('" + employee.ID.ToString()
                      + "','" + this.ID.ToString() + "','" + EscapeSql(awardDate) + "')";
          }
          else
          {
                sql = "Insert into HM_EM_Speciality_Employee(EM_ID,SpecialityID,AwardDate) values('" + employee.ID.ToString()
                      + "','" + this.ID.ToString() + "',null)";
          }
          DbUtils.RunCommand( sql );
	}
    /// <summary>
    /// 收回员工专长
    /// </summary>
    /// <param name="employee">员工</param>
    public void DisgrandEmloyee(Employee employee)
	{
          string sql;
          // Deletes every speciality row for the employee, whichever speciality this object
          // represents.
          sql = "DELETE HM_EM_Speciality_Employee Where EM_ID"
                      + " = '"
                      + employee.ID.ToString() + "'";
          DbUtils.RunCommand( sql );
	}
    /// <summary>
    /// 修改专业信息，如果有唯一性冲突，则返回false，否则返回true；
    /// </summary>
    /// <returns></returns>
	public bool Update()
	{
          // 20070625 专长树修改，不是以分类为单位添加、修改的，为了能统一修改，修改为更灵活的方式
          if ( oldCategoryID == Category.ID.ToString() && oldLevelID == Level.ID.ToString() && oldName == Name)
          {
                // When name, category ID and level ID all equal the snapshot, only Description is
                // written and no uniqueness check is made. Example: renaming "A" to "B" in the
                // same category skips this branch and goes on to Exist.
                string sql = "UPDATE HM_EM_Speciality" + 
                                " SET Description='" + EscapeSql(Description) + "' Where "
                                      + "ID = '"
                                      + ID.ToString() + "'";
                DbUtils.RunCommand( sql );
                return true;
          }
          // Exist would find this same row if its identity were unchanged. That is why the branch
          // above returns before this check. A match here means another speciality already has the
          // new triple.
          if ( Exist( Name, Category.ID, Level.ID ) )
          {
                return false;
          }
          // Writes all four editable columns together. index_ is left as it is.
          string sq2 = "UPDATE HM_EM_Speciality" + 
                    " SET Name='" + EscapeSql(Name) 
                          + "',Description='" + EscapeSql(Description) 
                          + "',LevelID='" + Level.ID.ToString() 
                          + "',CategoryID='" + Category.ID.ToString() 
                          + "' Where "
                          + "ID = '"
                          + ID.ToString()+ "'";
          DbUtils.RunCommand( sq2 );
          return true;
	}
    /// <summary>
    /// 删除该专业，如果该专业被使用则返回false，否则返回true。    
    /// </summary>
    /// <returns>是否删除成功</returns>
    public bool delete( )
	{
          // Counts the employees who hold this speciality. A non-zero count blocks the delete, and
          // the method returns false.
          string sql = "SELECT count(*)\r\n" +
                      "\t         FROM HM_EM_Speciality_Employee \r\n"+
                      "                  WHERE SpecialityID = '" 
                      + this.ID.ToString()+ "'";
          // The count(*) result is unboxed straight to int.
          int count = (int)DbUtils.RunScalarCommand( sql );
          if ( count > 0 )
          {
                return false;
          }
          sql = "DELETE HM_EM_Speciality Where ID = '"
                          + this.ID.ToString() + "'";
          DbUtils.RunCommand( sql );
          return true;
	}
}
/// <summary>
/// 技能
/// </summary>
public class Skill
{
    private Guid m_id;
    /// <summary>
    /// Loaded from the store in every constructor. Name and Category read through it.
    /// </summary>
    private SkillDB m_SkillDB;
    /// <summary>
    /// Zero means no value was supplied. The Level and Importance getters throw on zero, so only
    /// the constructors that take these values make them readable.
    /// </summary>
    private byte m_level;           //技能的等级
    private byte m_importance;       //技能的重要性
    /// <summary>
    /// The Guid-only constructor leaves this false, the bool default.
    /// </summary>
    private bool m_isinherits;       //在人才测评中，判断显示的技能是自己编辑的技能还是从职位说明书中继承过来的技能，默认是true(继承)
    /// <summary>
    /// 技能对象的构造函数
    /// </summary>
    public Skill(Guid id)
    {
        this.m_id = id;
        m_SkillDB = new SkillDB(id);
    }
    /// <summary>
    /// 技能对象的构造函数
    /// </summary>
    public Skill(Guid id, byte level,bool inherits)
    {
        this.m_id = id;
        m_SkillDB = new SkillDB(id);
        m_isinherits = inherits;
        this.m_level = level;
    }
    /// <summary>
    /// 技能对象的构造函数，增加了重要性参数
    /// </summary>
    public Skill(Guid id, byte level,byte importance,bool inherits)
    {
        this.m_id = id;
        m_SkillDB = new SkillDB(id);
        this.m_level = level;
        this.m_importance = importance;
        m_isinherits = inherits;
    }
    /// <summary>
    /// 技能的id
    /// </summary>
    public Guid ID
    {
        get
        {
            return this.m_id;
        }
    }
    /// <summary>
    /// 技能的名称
    /// </summary>
    public string Name
    {
        get
        {
            return this.m_SkillDB.Name;
        }
    }
    /// <summary>
    /// 技能了所属的分类目录
    /// </summary>
    public SkillCategory Category
    {
        get
        {
            Guid categoryid = m_SkillDB.CategoryID;
            // A new SkillCategory is built on every access; it is not cached.
            return new SkillCategory(categoryid);
        }
    }
    /// <summary>
    /// 需要该技能的职位
    /// </summary>
    public JobCollection Jobs
    {
        get
        {
            // The job list is queried again on every access.
            DataTable table = SkillDB.GetJobIDs(m_id);
            return new JobCollection(table);
        }
    }
    /// <summary>
    /// 判断id所对应的技能是否存在
    /// </summary>
    /// <param name="id">技能的id</param>
    /// <returns>是否存在</returns>
    public static bool Exists(Guid id)
    {
        return SkillDB.Exists(id);
    }
    /// <summary>
    /// 创建一项技能
    /// </summary>
    /// <param name="categoryid">分类的id</param>
    /// <param name="name">技能的名称</param>
    /// <returns>新创建的技能的id</returns>
    public static Guid Create(Guid categoryid,string name)
    {
        return SkillDB.Create(categoryid,name);
    }
    /// <summary>
    /// 删除该技能
    /// </summary>
    public void Drop()
    {
        SkillDB.Drop(m_id);
    }
    /// <summary>
    /// 取消该技能的分类
    /// </summary>
    public void Quash()
    {
        SkillDB.Quash(m_id);
    }
    /// <summary>
    /// 更新一项技能
    /// </summary>
    /// <param name="id">技能对应的id</param>
    /// <param name="name">需要更新后的技能名称</param>
    public static void Update(Guid id,string name)
    {
        SkillDB.Update(id,name);
    }
    /// <summary>
    /// 更新该技能
    /// </summary>
    /// <param name="name">技能的名称</param>
    public void Update(string name)
    {
        SkillDB.Update(m_id,name);
    }
    /// <summary>
    /// 指定分类下的所有技能
    /// </summary>
    /// <param name="categoryid">技能分离的id，如果Guid.empty表示所有</param>
    /// <returns>技能集合</returns>
    public static SkillCollection List(Guid categoryid)
    {
        // The category ID is passed unchanged to SkillDB.List, and the rows are wrapped in a
        // collection.
        DataTable table = SkillDB.List(categoryid);
        return new SkillCollection(table);
    }
    /// <summary>
    /// 技能所需要的等级
    /// </summary>
    public byte Level
    {
        get
        {
            // Example: new Skill(id) leaves the level at 0, so this getter throws; new Skill(id,
            // 3, true) returns 3.
            if (m_level == 0)
            {
                throw new Exception(HRResource.GetResource("技能等级必须在职位说明书和员工中存在！", "009004027384"));
            }
            return m_level;
        }
    }
    /// <summary>
    /// 技能对职位的重要性
    /// </summary>
    public byte Importance
    {
        get
        {
            // Only the four-argument constructor sets importance. Skills built with the other
            // constructors throw here.
            if (m_importance == 0)
            {
                throw new Exception(HRResource.GetResource("技能重要性必须在职位说明书中存在！", "009004027385"));
            }
            return m_importance;
        }
    }
    /// <summary>
    /// 判断技能是否是继承的
    /// </summary>
    public bool IsInherits
    {
        get
        {
            return this.m_isinherits;
        }
    }

}}
