/*
 * Keeps a process-wide registry of F7 search handlers and hands out new handler objects by type
 * key. It also holds one handler, F7JobCategory, which builds and runs its own SQL. The registry
 * is filled once, on the first read of Instance, by registering one prototype of each handler.
 * GetF7Search then matches the requested key against each prototype's Type and returns that
 * prototype's NewInstance. F7JobCategory builds each query from three StringBuilder parts (SELECT,
 * FROM with joins, and WHERE), lets inherited F7Base helpers extend each part, and then joins the
 * parts and orders the result by index_.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// F7查询总控类。
	/// </summary>
	public class F7Manager
	{
		/// <summary>
		/// F7的单例
		/// </summary>
		private static F7Manager instance = null;
		/// <summary>
		/// F7的类型映射列表
		/// </summary>
		private ArrayList f7Mapping = new ArrayList();
        /// <summary>
        /// F7构造函数
        /// </summary>
        public F7Manager()
		{

		}
		/// <summary>
		/// F7的单例对象，并只初始化一次
		/// </summary>
		public static F7Manager Instance
		{
			// Creates and fills the registry the first time it is read; later reads return the
			// same object. The list holds prototypes, and requests are served from their
			// NewInstance.
			get
			{
				if(instance == null)
				{
					// Registration order matters, because GetF7Search falls back to the first
					// entry, F7Item, for any unknown key. Register throws ArgumentException when
					// two entries share a Type, so a duplicate in this list makes the first read
					// of Instance throw at that point.
					instance = new F7Manager();

					// 在这里添加自定义的F7窗口
					instance.Register(new F7Item());
			        instance.Register(new F7PublicCode());
			        instance.Register(new F7DimissionReason());
			
					
					instance.Register(new F7Employee());
					instance.Register(new F7EmployeeType());
					instance.Register(new F7Job());
					instance.Register(new F7JobCategory());
					instance.Register(new F7JobGrade());
					instance.Register(new F7OrgUnit()); 

			
					instance.Register(new F7Position());
					instance.Register(new F7PlanPosition());

			
					instance.Register(new F7PositionTitle());
			        instance.Register(new F7PositionTitleCategory());
                    instance.Register(new F7PositionTitleLevel());
                    instance.Register(new F7RetireType());

                    instance.Register(new F7UnitObjective());
				    instance.Register(new F7EmployeeObjective());
				    instance.Register(new F7Salary_Item());
				    instance.Register(new F7EmployeeOutOfPosition());

			        instance.Register(new F7Salary_Dot_Data());
			        instance.Register(new F7Gz_Salary_Item());
                    instance.Register(new F7Salary_Point_Item());
			        instance.Register(new F7Solution());
			        instance.Register(new F7GatherPeriod());
                   
                    instance.Register(new F7Tables()); 
   
                   instance.Register(new F7HRBaseItem());
                   instance.Register(new F7TrainActivityClass());
                   instance.Register(new F7ReEngage());
                   instance.Register(new F7CustomPreviseType());
                   instance.Register(new F7MyPlanPeriod());
                   instance.Register(new F7ClassType());
                   instance.Register(new F7TrainType());
                   instance.Register(new F7TeacherLevel());
                   instance.Register(new F7HistorySolution());
                   instance.Register(new F7ActivitySolution());
                   instance.Register(new F7Period_Solution());

                    instance.Register(new F7NoteDirectlyPeriod());
                    instance.Register(new F7OuterLinkman());

                    instance.Register(new F7Reserved());
                    instance.Register(new F7ReservedPosition());

                    instance.Register(new F7WorkContract());
				}
				return instance;
			}
		}

		/// <summary>
		/// 根据指定的F7查询类型返回F7的对象，如果没有实现相关的F7查询对象，则默认使用职员代码的查询
		/// </summary>
		/// <param name="type">F7的类型，如：职员代码(empID)</param>
		/// <returns></returns>
		public IF7Manager GetF7Search(string type)
		{
			// Type is compared with ==, an ordinal, case-sensitive match, so "JobCategory" would
			// not find "jobcategory".
			foreach(IF7Manager f7 in f7Mapping)
			{
				if(f7.Type == type)
				{
					// The object returned is a new instance from NewInstance, not the prototype
					// kept in the list.
					return f7.NewInstance;
				}
			}
			// 如果没有相关的F7类型
			IF7Manager defaultF7 = (IF7Manager)f7Mapping[0];
			return defaultF7.NewInstance;
		}


		/// <summary>
		/// 列出当前所有可用的F7功能
		/// </summary>
		/// <returns></returns>
		public ArrayList List()
		{
			// The read-only wrapper still shows later registrations, but callers cannot add or
			// remove entries through it.
			return ArrayList.ReadOnly(f7Mapping);
		}

		/// <summary>
		/// 注册由外部定制的F7功能
		/// </summary>
		/// <param name="f7"></param>
		public void Register(IF7Manager f7)
		{
			// A linear scan over all prototypes keeps Type keys unique across the registry.
			foreach(IF7Manager f in f7Mapping)
			{
				if(f.Type == f7.Type)
				{
					throw new ArgumentException(HRResource.GetResource("F7处理器的索引不能重复!","009018052255"));
				}
			}

			f7Mapping.Add(f7);
		}

	}

    /// <summary>
    /// 职种的F7查询接口
    /// </summary>
    public class F7JobCategory : F7Base
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public F7JobCategory()
        {
        }
        /// <summary>
        /// 类型值
        /// </summary>
        private static readonly string TYPE = "jobcategory";
        /// <summary>
        /// 产生新的实例
        /// </summary>
        public override IF7Manager NewInstance
        {
            get
            {
                return new F7JobCategory();
            }
        }
        /// <summary>
        /// 查询类型
        /// </summary>
        public override string Type
        {
            get
            {
                // "jobcategory" is the key that callers pass to F7Manager.GetF7Search to reach
                // this handler.
                return TYPE;
            }
        }
        /// <summary>
        /// 查询名称
        /// </summary>
        public override string Name
        {
            get { return HRResource.GetResource("职员F7查询", "009018052243"); }
        }

        /// <summary>
        /// 查询项的主键字段
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "ID"; }
        }

        /// <summary>
        /// 查询并返回结果
        /// </summary>
        /// <param name="conditionField">查询的字段名</param>
        /// <param name="conditionValue">查询的值</param>
        /// <param name="xmlNode">配置的节点</param>
        /// <param name="rangs">可选返回字段范围</param>
        /// <param name="conditionParams">查询的方式参数</param>
        /// <param name="strCompare">查询记忆的串</param>
        /// <returns>查询出的结果集</returns>
        public override DataTable GetSearchResult(string conditionField,
            string conditionValue,
            System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder strSelectSql = new StringBuilder();
            StringBuilder strFromSql = new StringBuilder();

            // The ID column comes first, in line with PrimaryKeyField; MakeSelectSql returns the
            // builder that is used from here on.
            strSelectSql.Append(" SELECT ORG_Jobcategory.ID ");
            strSelectSql = this.MakeSelectSql(strSelectSql, xmlNode, conditionField);

            strSelectSql.Append("\n");
            // The derived JobSystem table takes units with StatusID 1 under a fixed FrameWorkID
            // from two sources: companies with IsReferrence_PS = 0, and business groups. The inner
            // join keeps only job categories whose positionsystemkey matches one of those units.
            // UNION also drops duplicate rows between the two branches.
            strFromSql.Append(@" 		FROM  ORG_Jobcategory 
						    INNER JOIN ( 
						    SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
						            B.CategoryID As UnitCategoryID,B.Code As UnitCode 
						        FROM  ORG_Company A  
						        INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
						        WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0 AND B.StatusID = 1  
						    UNION 
                                SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
						            B.CategoryID As UnitCategoryID,B.Code As UnitCode 
						        FROM  ORG_BusinessGroup A   
						        INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
						        WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  
						) JobSystem ON JobSystem.jobsystemid  = ORG_Jobcategory.positionsystemkey    ");

            strFromSql.Append("\n");
            string joinerName = "";
            // joinerName comes out of the join step and is passed to MakeConditionSql, so the
            // joins must be built before the WHERE clause.
            strFromSql = this.MakeTableJoinSql(strFromSql, xmlNode, conditionField, "ORG_Jobcategory", out joinerName);

            strFromSql.Append("\n");
            StringBuilder strWhereSql = new StringBuilder();
            // Deleted categories are excluded before the helper appends the caller's search
            // condition.
            strWhereSql.Append(" where ORG_Jobcategory.isdelete=0 ");
            strWhereSql = this.MakeConditionSql(strWhereSql, conditionField, conditionValue, joinerName, conditionParams, strCompare);

            strSql = strSelectSql.ToString() + strFromSql.ToString() + strWhereSql.ToString();
            // The finished statement is the SELECT part, then the FROM part, then the WHERE part,
            // with each part ended by the appended newlines, followed by ORDER BY
            // ORG_Jobcategory.index_.
            strSql += " order by ORG_Jobcategory.index_";

            DataTable dataTable;
            try
            {
                DbUtils.RunSelectCommand(
                    strSql,
                    Isolation.ReadCommitted,
                    out dataTable
                     );
            }
            catch
            {
                // Any failure while running the query is swallowed and an empty DataTable with no
                // columns is returned, so the caller sees no results instead of an exception.
                dataTable = new DataTable();
            }
            return dataTable;
        }

        /// <summary>
        /// 使用上一次的SQL进行查询
        /// </summary>
        /// <param name="conditionSql">SQL语句</param>
        /// <param name="xmlNode">Xml节点</param>
        /// <param name="rangs">范围</param>
        /// <returns></returns>
        public override DataTable GetLastSearchResult(string conditionSql, System.Xml.XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";

            //拼成下拉列表框的SQL查询语句            
            StringBuilder strSelectSql = new StringBuilder();
            StringBuilder strFromSql = new StringBuilder();

            strSelectSql.Append(" SELECT ORG_Jobcategory.ID ");
            // An empty condition field is passed because the rows are chosen by ID below, not by a
            // field search.
            strSelectSql = this.MakeSelectSql(strSelectSql, xmlNode, "");

            strSelectSql.Append("\n");
            strFromSql.Append(@" 		FROM  ORG_Jobcategory 
						    INNER JOIN ( 
						    SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
						            B.CategoryID As UnitCategoryID,B.Code As UnitCode 
						        FROM  ORG_Company A  
						        INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
						        WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0 AND B.StatusID = 1  
						    UNION 
                                SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
						            B.CategoryID As UnitCategoryID,B.Code As UnitCode 
						        FROM  ORG_BusinessGroup A   
						        INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
						        WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  
						) JobSystem ON JobSystem.jobsystemid  = ORG_Jobcategory.positionsystemkey    ");

            strFromSql.Append("\n");
            // The null field list is cast to string[] to select that MakeTableJoinSql overload; no
            // joiner name is needed because the WHERE clause filters only on ORG_Jobcategory.ID.
            strFromSql = this.MakeTableJoinSql(strFromSql, xmlNode, (string[])null, "ORG_Jobcategory");

            strFromSql.Append("\n");

            StringBuilder strWhereSql = new StringBuilder();
            strWhereSql.Append(" where  ");
            // conditionSql goes inside IN (...), so it must be a comma list or a subquery of IDs.
            // An empty string becomes 1=2, which returns the column layout with no rows.
            if (conditionSql != "")
            {
                strWhereSql.Append(" ORG_Jobcategory.ID in (" + conditionSql + ")");
            }
            else
            {
                strWhereSql.Append(" 1=2");
            }

            strSql = strSelectSql.ToString() + strFromSql.ToString() + strWhereSql.ToString();
            strSql += " order by ORG_Jobcategory.index_";

            DataTable dataTable;
            // There is no try/catch here, so a database error reaches the caller.
            DbUtils.RunSelectCommand(
                strSql,
                Isolation.ReadCommitted,
                out dataTable
                 );
            return dataTable;
        }

        /// <summary>
        /// 高级查询返回结果集
        /// </summary>
        /// <param name="conditionFields">查询的字段名</param>
        /// <param name="conditionString">查询的值</param>
        /// <param name="xmlNode">配置的节点</param>
        /// <param name="rangs">可选范围</param>
        /// <param name="conditionParams">查询的方式参数</param>
        /// <returns>查询出来的结果集</returns>
        public override DataTable GetAdvSearchResult(string[] conditionFields,
                string conditionString,
                System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string strSql = "";

            //拼成下拉列表框的SQL查询语句            
            StringBuilder strSelectSql = new StringBuilder();
            StringBuilder strFromSql = new StringBuilder();

            strSelectSql.Append(" SELECT ORG_Jobcategory.ID ");
            // The same conditionFields array decides both the selected columns and the joins
            // below.
            strSelectSql = this.MakeSelectSql(strSelectSql, xmlNode, conditionFields);

            strSelectSql.Append("\n");
            strFromSql.Append(@" 		FROM  ORG_Jobcategory 
						    INNER JOIN ( 
						    SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
						            B.CategoryID As UnitCategoryID,B.Code As UnitCode 
						        FROM  ORG_Company A  
						        INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
						        WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0 AND B.StatusID = 1  
						    UNION 
                                SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
						            B.CategoryID As UnitCategoryID,B.Code As UnitCode 
						        FROM  ORG_BusinessGroup A   
						        INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
						        WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  
						) JobSystem ON JobSystem.jobsystemid  = ORG_Jobcategory.positionsystemkey    ");

            strFromSql.Append("\n");
            strFromSql = this.MakeTableJoinSql(strFromSql, xmlNode, conditionFields, "ORG_Jobcategory");

            strFromSql.Append("\n");

            StringBuilder strWhereSql = new StringBuilder();
            strWhereSql.Append(" where ORG_Jobcategory.isdelete=0 ");
            // This MakeConditionSql overload takes the prepared conditionString and no joiner
            // name.
            strWhereSql = this.MakeConditionSql(strWhereSql, conditionString, conditionParams);

            strSql = strSelectSql.ToString() + strFromSql.ToString() + strWhereSql.ToString();

            strSql += " order by ORG_Jobcategory.index_";

            DataTable dataTable;
            // This overload is called without an Isolation argument.
            DbUtils.RunSelectCommand(
                strSql,
                out dataTable
                 );
            return dataTable;
        }
    }
}
