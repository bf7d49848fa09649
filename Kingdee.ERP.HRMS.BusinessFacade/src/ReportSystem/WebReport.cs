/*
 * Serves report metadata and headcount statistics for an HR reporting front end. An instance loads
 * one report's row through ReportDBInfo when it is constructed and exposes that row's columns as
 * properties; every other member is static. The report list, create, rename, issue and delete
 * calls each forward to a new ReportDBInfo or ReportDBUpdate. The statistics methods either build
 * SQL over employee, position and unit tables, bind values through DbUtils parameter helpers and
 * run the text through a new DbInfo, or call stored procedures through DbUtils. The static methods
 * share no fields, so they can be called in any order.
 */
using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
using Kingdee.ERP.HRMS.DataAccess.SelectorCommon;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlowSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// 对管理员报表二方法的实现
	/// </summary>
	public class WebReport
	{
		/// <summary>
		/// Key the instance was built with. ID returns it without touching the database, so it is
		/// the one property that works even when no matching report row exists.
		/// </summary>
		private Guid m_id;
		/// <summary>
		/// Holds the result of ReportDBInfo.GetReport for m_id, fetched once in the constructor.
		/// Every property except ID reads its first row, so they all report values as they were at
		/// construction, not the current database state.
		/// </summary>
		private DataTable m_dataTable;

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="id"></param>
		public WebReport(Guid id)
		{
			m_id = id;
			// The lookup runs here, so each new instance costs one database round trip. Later
			// property reads never refresh the data; create a new instance to see changes.
			ReportDBInfo dataSource = new ReportDBInfo();
			//取得报表的信息
			m_dataTable = dataSource.GetReport(id);
		}
		/// <summary>
		/// 取得报表ID编号
		/// </summary>
		public Guid ID
		{
			get { return m_id; }
		}
		/// <summary>
		/// 取得报表名称
		/// </summary>
		public string Name
		{
			// Needs at least one row: if no report matched the id, Rows[0] throws. ToString on a
			// DBNull value returns an empty string instead of failing.
			get { return m_dataTable.Rows[0]["Name"].ToString(); }
		}
		/// <summary>
		/// 取得报表类型
		/// </summary>
		public int ReportType
		{
			// The direct cast unboxes, so the column must hold a boxed Int32. A DBNull or any
			// other numeric type throws InvalidCastException. IsDefault and IssueStatus below
			// follow the same rule.
			get { return (int)m_dataTable.Rows[0]["ReportType"]; }
		}
		/// <summary>
		/// 是否为默认报表（新员工、历任总经理）
		/// </summary>
		public int IsDefault
		{
			get { return (int)m_dataTable.Rows[0]["IsDefault"]; }
		}
		/// <summary>
		/// 取得报表发布状态
		/// </summary>
		public int IssueStatus
		{
			// Reads the IsIssued column, so the property name and the column name differ. The
			// static GetReportIssueStatus overloads query the database again instead of using this
			// cached row.
			get { return (int)m_dataTable.Rows[0]["IsIssued"]; }
		}
		/// <summary>
		/// 取得报表名称列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetReporNameList(int category)
		{
			// Like every data-access wrapper in this class, it creates a new ReportDBInfo for each
			// call and caches nothing, so every call reflects the rows current at that moment.
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReportNameList(category);
		}
		/// <summary>
		/// 创建报表(原方法)
		/// </summary>
		/// <param name="name"></param>
		/// <param name="userId"></param>
		/// <param name="formatXml"></param>
		public static void CreateReport(string name, Guid userId, string formatXml, int category, int languageType)
		{
			// The shorter overload passes only name, owner, format XML, category and language. How
			// report type, code, default flag and saved flag are set is left to the matching
			// ReportDBUpdate overload.
			ReportDBUpdate reportSource = new ReportDBUpdate();
			reportSource.CreateReport(name, userId, formatXml, category, languageType);
		}

		/// <summary>
		/// 创建报表
		/// </summary>
		/// <param name="name"></param>
		/// <param name="userId"></param>
		/// <param name="formatXml"></param>
		public static void CreateReport(string name, int reportType, string reportCode, Guid userId, string formatXml, int category, int isDefault, int languageType, int isSaved)
		{
			ReportDBUpdate reportSource = new ReportDBUpdate();
			// Forwards all nine arguments to ReportDBUpdate.CreateReport in the same order. Adding
			// or reordering a parameter means changing both signatures together, because several
			// arguments are ints and would still compile if swapped.
			reportSource.CreateReport(name, reportType, reportCode, userId, formatXml, category, isDefault, languageType, isSaved);
		}

		/// <summary>
		/// 覆盖报表
		/// </summary>
		/// <param name="name"></param>
		/// <param name="formatXml"></param>
		public static void CoverSaveReport(string name, string formatXml, int category)
		{
			ReportDBUpdate reportSource = new ReportDBUpdate();
			// Finds the target by name plus category, not by id, so that pair must identify the
			// report whose format XML is overwritten.
			reportSource.CoverSaveReport(name, formatXml, category);
		}
		/// <summary>
		/// 根据报表名称，取得报表所有者ID
		/// </summary>
		/// <param name="reportName"></param>
		/// <returns></returns>
		public static Guid GetReportOwnerId(string reportName, int category)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// Name and category together form the lookup key here, as they do in GetReportId,
			// GetReport(string, int), IssueReport(string, int, Guid) and
			// GetReportIssueStatus(string, int).
			return reportSource.GetReportOwnerId(reportName, category);
		}
		/// <summary>
		/// 取得报表dataTable
		/// </summary>
		/// <returns></returns>
		public static DataTable GetReportList()
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReportList();
		}
		/// <summary>
		/// 按用户取得报表列表
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="category"></param>
		/// <returns></returns>
		public static DataTable GetReportList(Guid userId, int category, int languageType, int isDefault)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// The GetReportList overloads differ only in which filters they pass. Each maps one to
			// one onto a ReportDBInfo overload with the same argument order.
			return reportSource.GetReportList(userId, category, languageType, isDefault);
		}

		public static DataTable GetReportList(int category, int languageType, int isDefault, int reportType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// Filters by category, language, default flag and report type without a user. Its
			// argument order differs from the user-based overloads, so callers must match it
			// exactly.
			return reportSource.GetReportList(category, languageType, isDefault, reportType);
		}
		public static DataTable GetReportList(Guid userId, int category, int languageType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReportList(userId, category, languageType);
		}
		/// <summary>
		/// 根据发布状态取得报表dataTable
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static DataTable GetIssuedReportList(int category, int languageType, int reportType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// Report type is a filter here as well as category and language; the issued-state
			// condition itself is applied by ReportDBInfo.
			return reportSource.GetIssuedReportList(category, languageType, reportType);
		}
		/// <summary>
		/// 根据reportId取报表名称
		/// </summary>
		/// <param name="reportId"></param>
		/// 
		/// <returns></returns>
		public static string GetReportName(Guid reportId)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReportName(reportId);
		}
		/// <summary>
		/// 根据报表名称取得ID
		/// </summary>
		/// <param name="reportName"></param>
		/// <returns></returns>
		public static Guid GetReportId(string reportName, int category)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReportId(reportName, category);
		}
		/// <summary>
		/// 获取默认报表名称
		/// </summary>
		/// <returns></returns>
		public static DataTable GetDefaultReportList()
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetDefaultReportList();
		}
		/// <summary>
		/// 更改报表名数据处理类。
		/// </summary>
		/// <param name="reportId"></param>
		/// <param name="reportName"></param>
		public static void ChangeReportName(Guid reportId, string reportName)
		{
			ReportDBUpdate reportSource = new ReportDBUpdate();
			// Renames by id, so the category and owner of the report stay as they were.
			reportSource.ChangeReportName(reportId, reportName);
		}
		/// <summary>
		/// 删除报表数据处理类
		/// </summary>
		/// <param name="reportId"></param>
		public static void DeleteReport(Guid reportId)
		{
			ReportDBUpdate reportSource = new ReportDBUpdate();
			reportSource.DeleteReport(reportId);
		}
		/// <summary>
		/// 根据报表Id取得报表信息
		/// </summary>
		/// <param name="reportId"></param>
		/// <returns></returns>
		public static DataTable GetReport(Guid reportId)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReport(reportId);
		}

		/// <summary>
		/// 根据报表名称和类型取得报表信息
		/// </summary>
		/// <param name="reportName"></param>
		/// <returns></returns>
		public static DataTable GetReport(string reportName, int category)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReport(reportName, category);
		}
		/// <summary>
		/// 发布报表
		/// </summary>
		/// <param name="reportName"></param>
		/// <param name="category"></param>
		/// <param name="menuId"></param>
		public static void IssueReport(string reportName, int category, Guid menuId)
		{
			ReportDBUpdate reportSource = new ReportDBUpdate();
			// There are two issue overloads. This one finds the report by name and category, the
			// next one by id; both attach the report to menuId.
			reportSource.IssueReport(reportName, category, menuId);
		}
		/// <summary>
		/// 发布报表
		/// </summary>
		/// <param name="reportId"></param>
		/// <param name="menuId"></param>
		public static void IssueReport(Guid reportId, Guid menuId)
		{
			ReportDBUpdate reportSource = new ReportDBUpdate();
			reportSource.IssueReport(reportId, menuId);
		}

		/// <summary>
		/// 取得报表发布状态
		/// </summary>
		/// <param name="reportName"></param>
		/// <param name="category"></param>
		/// <returns></returns>
		public static int GetReportIssueStatus(string reportName, int category)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetReportIssueStatus(reportName, category);
		}
		/// <summary>
		/// 取得报表发布状态
		/// </summary>
		/// <param name="reportId"></param>
		/// <returns></returns>
		public static int GetReportIssueStatus(Guid reportId)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// This overload looks the status up by id; the other one uses name plus category.
			return reportSource.GetReportIssueStatus(reportId);
		}
		/// <summary>
		/// 取得报表列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPemissionReportList(Guid employeeId)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// The permission lists come in employee-based and user-group-based forms; which to
			// call depends on whether the caller holds an employee id or a user id.
			return reportSource.GetPemissionReportList(employeeId);
		}

		/// <summary>
		/// 取得报表列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPemissionCydaLixRptList(Guid employeeId, int languageType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetPemissionCydaLixRptList(employeeId, languageType);
		}

		/// <summary>
		/// 取得报表列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPemissionReportList(Guid employeeId, int reportType, int languageType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetPemissionReportList(employeeId, reportType, languageType);
		}
		/// <summary>
		/// 获取操作员有权限查看内置报表
		/// </summary>
		/// <param name="employeeId"></param>
		/// <returns></returns>
		public static DataTable GetBuildInPemissionReports(Guid employeeId, Guid reportMenuID, int languageType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// The data-layer method carries a DB suffix; this facade only passes the arguments
			// through in the same order.
			return reportSource.GetBuildInPemissionReportsDB(employeeId, reportMenuID,languageType);
		}
		/// <summary>
		/// 获取操作员用户组有权限查看内置报表
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="reportMenuID"></param>
		/// <returns></returns>
		public static DataTable GetGroupBuildInPemissionReports(Guid userId, Guid reportMenuID, int languageType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			// The group form of GetBuildInPemissionReports takes a user id, not an employee id.
			return reportSource.GetGroupBuildInPemissionReportsDB(userId, reportMenuID,languageType);
		}

		/// <summary>
		/// 取得操作员用户组报表列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetGroupPemissionCydaLixRptList(Guid userId, int languageType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetGroupPemissionCydaLixRptList(userId, languageType);
		}

		/// <summary>
		/// 获取操作员用户组报表列表
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="reportType"></param>
		/// <param name="languageType"></param>
		/// <returns></returns>
		public static DataTable GetGroupPemissionReportList(Guid userId, int reportType, int languageType)
		{
			ReportDBInfo reportSource = new ReportDBInfo();
			return reportSource.GetGroupPemissionReportList(userId, reportType, languageType);
		}
		/// <summary>
		/// 创建临时表
		/// </summary>
		/// <param name="reportName"></param>
		/// <param name="tableName"></param>
		public static void CreateTempTable(string reportName, string tableName)
		{
			ReportDBUpdate reportSource = new ReportDBUpdate();
			// Forwards the report name and target table name unchanged.
			reportSource.CreateTempTable(reportName, tableName);
		}
		/// <summary>
		/// 取得单位组织的总人数方法
		/// </summary>
		/// <param name="unit"></param>
		/// <returns></returns>
		public static int GetUnitEmployeesCount(OrganizationalUnit unit)
		{
			// Stays empty unless unit.Category is one of the three cases handled below. The empty
			// check further down then returns 0 without opening a query.
			string queryCount = "";

			// Builds a prefix pattern for LIKE. Code "0102" becomes "0102%", which matches the
			// unit itself and every unit whose code starts with it, so subordinate units are
			// counted too. Business groups do not use it.
			string id = unit.Code + "%";

			switch (unit.Category)
			{
				case OrganizationalUnitCategory.BusinessGroup:

					// Business groups are matched on the exact name, not on a code prefix. That is
					// why the parameter binding below checks the category a second time.
					queryCount = @"
									SELECT COUNT(*) AS BusinessGroupEmpCount FROM v_Report_WorkInfo
										WHERE BusinessGroupName = ?
								"; // query 当查询项目组(事业群）人数时

					break;

				case OrganizationalUnitCategory.Company:

					// Companies match on CompanyCode and departments on DepartmentCode. Both use
					// the same prefix pattern, so a company total includes its sub-companies'
					// rows.
					queryCount = @"
									SELECT COUNT(*) AS CompanyEmpCount FROM v_Report_WorkInfo
										WHERE CompanyCode LIKE ?
								"; // query 当查询公司人数时

					break;

				case OrganizationalUnitCategory.Department:

					queryCount = @"
									SELECT COUNT(*) AS DepartmentEmpCount FROM v_Report_WorkInfo
										WHERE DepartmentCode LIKE ?
								"; // query 当查询部门人数时

					break;
				default:
					break;
			}

			// Any other category reaches this point with an empty query, and the method returns 0.
			if (queryCount != "")
			{
				DbInfo dataSource = new DbInfo();

				object count;

				if (unit.Category == OrganizationalUnitCategory.BusinessGroup)
				{
					// The name parameter is limited to 50 characters; the code-prefix parameter
					// below allows 200.
					count = dataSource.RunScalarCommand(queryCount, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@UnitName", unit.Name, 50)
					});
				}
				else
				{
					// The SQL uses positional ? placeholders, so the parameter name does not have
					// to match anything in the text. Company and department share this single
					// prefix parameter.
					count = dataSource.RunScalarCommand(queryCount, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@CompanyCode", id, 200)
					});
				}

				// COUNT(*) always returns one row, so for a unit with no matching employees the
				// scalar is 0, not empty.
				return DbUtils.GetInt32Value(count, 0);
			}

			return 0;
		}

		/// <summary>
		/// 取得部门结构统计表用到的基本数据（除去组织项目）（事业群）
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static DataTable GetUnitDeptEmpCountInfo(string type)
		{
			string vQuery;

			// Only the exact text of the enum member name selects business-group grouping. Any
			// other string, including null, falls through to grouping by company code.
			if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
			{
				// Returns one row per business group and job category pair, with its employee
				// count. COUNT on the grouping column does not count rows whose group name is
				// null.
				vQuery = @"
							SELECT BusinessGroupName, COUNT(BusinessGroupName) AS EmpCount, JobCategoryID
								FROM v_Report_WorkInfo
									GROUP BY BusinessGroupName, JobCategoryID
								ORDER BY BusinessGroupName
							"; // query 按事业群
			}
			else
			{
				// Groups on the exact CompanyCode, not on a prefix, so each company appears
				// separately and no totals are rolled up.
				vQuery = @"
							SELECT CompanyCode, COUNT(CompanyCode) AS EmpCount, JobCategoryID
								FROM v_Report_WorkInfo
									GROUP BY CompanyCode, JobCategoryID
								ORDER BY CompanyCode
								"; // 按行政组织
			}

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			// RunSelectCommand fills the out table, and the method returns it unchanged. The same
			// pattern ends every plain select below.
			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
        /// <summary>
        /// 取得部门结构统计表用到的基本数据（主修专长）
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DataTable GetUnitDeptEmpCountInfoForSpeciality(string type)
        {
            string vQuery;

            // Uses the same type dispatch as GetUnitDeptEmpCountInfo but reads v_Report_WorkInfo2.
            // It groups by speciality, speciality category and speciality level, so each unit gets
            // one row per distinct triple.
            if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
            {
                vQuery = @"
							SELECT BusinessGroupName, COUNT(BusinessGroupName) AS EmpCount, SpecialityID,SpecialityCategroyID,SpecialityLevelID
								FROM v_Report_WorkInfo2
									GROUP BY BusinessGroupName, SpecialityID,SpecialityCategroyID,SpecialityLevelID
								ORDER BY BusinessGroupName
							"; // query 按事业群
            }
            else
            {
                vQuery = @"
                            SELECT CompanyCode, COUNT(CompanyCode) AS EmpCount, SpecialityID,SpecialityCategroyID,SpecialityLevelID
								FROM v_Report_WorkInfo2
									GROUP BY CompanyCode, SpecialityID,SpecialityCategroyID,SpecialityLevelID
								ORDER BY CompanyCode
								"; // 按行政组织
            }

            DbInfo dataSource = new DbInfo();

            DataTable dataTable;

            dataSource.RunSelectCommand(vQuery, out dataTable);

            return dataTable;
        }

        public static DataTable GetUnitStructureCountInfo(string type)
        {

            string vQuery;

            // Uses the same type dispatch as the methods above but groups by JobID instead of job
            // category.
            if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
            {
                vQuery = @"
							SELECT BusinessGroupName, COUNT(BusinessGroupName) AS EmpCount, JobID
								FROM v_Report_WorkInfo
									GROUP BY BusinessGroupName, JobID
								ORDER BY BusinessGroupName
							"; // query 按事业群 
            }
            else
            {
                vQuery = @"
							SELECT CompanyCode, COUNT(CompanyCode) AS EmpCount, JobID
								FROM v_Report_WorkInfo
									GROUP BY CompanyCode, JobID
								ORDER BY CompanyCode
								"; // 按行政组织
            }

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}

		/// <summary>
		/// 取得集团岗位人员构成相关信息(2007-02-05修订)
		/// </summary>
		/// <returns></returns>
		public static DataTable GetUnitStructureCountInfo()
		{
			// Makes no business-group or company choice. It groups every row by UnitCode and job
			// name and orders the result by unit code.
			string queryCount = @"
									SELECT UnitCode, COUNT(UnitCode) AS EmpCount, JobName
										FROM v_Report_WorkInfo
											GROUP BY UnitCode, JobName
									ORDER BY UnitCode
								"; // query 当查询部门人数时

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(queryCount, out dataTable);

			return dataTable;
		}

		/// <summary>
		/// 取得数据词典中的最高学历(目前此名称：HM_EM_Diploma_Code)信息
		/// </summary>
		/// <returns></returns>
		public static DataTable GetAllDiplomaTypeList()
		{
			// Ordering by Index_ gives the diploma types in the dictionary's configured order,
			// which callers can use as column order.
			string vQuery = @"
								SELECT DiplomaType
									FROM HM_EM_Diploma_Code
								ORDER BY Index_
							"; // query

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}

		/// <summary>
		/// 取得统计相对用到的基本数据
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static DataTable GetUnitEduCountInfo(string type)
		{
			string vQuery;

			if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
			{
				// The LEFT JOIN keeps employees who have no top-diploma row. They are counted
				// under a NULL DiplomaType, so totals still match the work view.
				vQuery = @"
							SELECT A.BusinessGroupName, COUNT(BusinessGroupName) AS EmpCount, B.DiplomaType
								FROM v_Report_WorkInfo A 
									LEFT JOIN V_HM_EM_TOPDiplomaDetail B ON A.EM_ID = B.EM_ID   
							GROUP BY A.BusinessGroupName, B.DiplomaType
							"; // query 按事业群
			}
			else
			{
				vQuery = @"
							SELECT A.CompanyCode, COUNT(CompanyCode) AS EmpCount, B.DiplomaType
								FROM v_Report_WorkInfo A 
									LEFT JOIN V_HM_EM_TOPDiplomaDetail B ON A.EM_ID = B.EM_ID   
							GROUP BY A.CompanyCode, B.DiplomaType
							ORDER BY A.CompanyCode
							"; // 按行政组织
			}

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}

		/// <summary>
		/// 根据事业群或公司 取相应的人数（基础信息中的工龄）
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static DataTable GetUnitWorkPeriodCountInfo(string type)
		{
			string vQuery;

			if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
			{
				// This is an inner join, so an employee missing from either view is not counted.
				// Rows are grouped by the WorkPeriod value stored in the base view.
				vQuery = @"
							SELECT B.BusinessGroupName, COUNT(BusinessGroupName) AS EmpCount, A.WorkPeriod
								FROM v_Report_BaseInfo A
									JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
								GROUP BY B.BusinessGroupName, A.WorkPeriod
							
							"; // query 按事业群
			}
			else
			{
				vQuery = @"
							SELECT B.CompanyCode, COUNT(CompanyCode) AS EmpCount, A.WorkPeriod
								FROM v_Report_BaseInfo A
									JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
								GROUP BY B.CompanyCode, A.WorkPeriod
							ORDER BY B.CompanyCode
								"; // 按行政组织
			}

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 取得相应单位组织的工龄总和
		/// </summary>
		/// <param name="unit"></param>
		/// <returns></returns>
		public static int GetUnitSumWorkPeriod(OrganizationalUnit unit)
		{
			string query = "";

			// Builds the prefix pattern, as in GetUnitEmployeesCount. Business groups match on
			// name instead.
			string id = unit.Code + "%";

			switch (unit.Category)
			{
				case OrganizationalUnitCategory.BusinessGroup:
					// Sums each employee's days since StartWordTime and divides by 365.25 once.
					// For example, 3652 and 1826 days give 5478 / 365.25, about 15.0 years in
					// total, which is a sum and not a mean. Employees with a null start date are
					// left out.
					query = @"
									SELECT SUM(datediff(DY,A.StartWordTime,getdate()))/365.25 AS WorkPeriodCount FROM v_Report_BaseInfo A
										JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
											WHERE B.BusinessGroupName = ? AND A.StartWordTime IS NOT NULL
								"; // query 当查询项目组(事业群）人数时

					break;

				case OrganizationalUnitCategory.Company:
					query = @"
									SELECT SUM(datediff(DY,A.StartWordTime,getdate()))/365.25 AS WorkPeriodCount FROM v_Report_BaseInfo A
										JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
											WHERE B.CompanyCode LIKE ? AND A.StartWordTime IS NOT NULL
								"; // query 当查询公司人数时

					break;

				case OrganizationalUnitCategory.Department:
					query = @"
									SELECT SUM(datediff(DY,A.StartWordTime,getdate()))/365.25 FROM v_Report_BaseInfo A
										JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
											WHERE B.DepartmentCode LIKE ? AND A.StartWordTime IS NOT NULL
								"; // query 当查询部门人数时

					break;
				default:
					break;

			}

			// A category outside the three cases leaves the query empty, and the method returns 0.
			if (query != "")
			{
				DbInfo dataSource = new DbInfo();

				object count;

				if (unit.Category == OrganizationalUnitCategory.BusinessGroup)
				{
					// Binds the unit name for business groups and the code prefix for the other
					// categories, so the single ? lines up with the right WHERE column.
					count = dataSource.RunScalarCommand(query, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@UnitName", unit.Name, 50)
					});
				}
				else
				{
					count = dataSource.RunScalarCommand(query, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
					});
				}

				// The division returns a fractional number, and SQL SUM returns NULL when no
				// employee matches. Both results go through DbUtils.GetInt32Value with 0 as its
				// second argument.
				return DbUtils.GetInt32Value(count, 0);
			}

			return 0;
		}

		/// <summary>
		/// 取相应的公司 取相应服务期限的人数
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static DataTable GetUnitServicePeriodCountInfo(string type)
		{
			string vQuery;

			if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
			{
				// Groups by the ServicePeriod value already present in the work view, with no date
				// arithmetic here.
				vQuery = @"
							SELECT BusinessGroupName, COUNT(BusinessGroupName) AS EmpCount, ServicePeriod
								FROM v_Report_WorkInfo
									GROUP BY BusinessGroupName, ServicePeriod
								ORDER BY BusinessGroupName
							"; // query 按事业群
			}
			else
			{
				vQuery = @"
							SELECT CompanyCode, COUNT(CompanyCode) AS EmpCount, ServicePeriod
								FROM v_Report_WorkInfo
									GROUP BY CompanyCode, ServicePeriod
								ORDER BY CompanyCode
								"; // 按行政组织
			}

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 取得相应组织的服务期限总和
		/// </summary>
		/// <param name="unit"></param>
		/// <returns></returns>
		public static int GetUnitEmployeesSumServicePeriod(OrganizationalUnit unit)
		{
			string query = "";

			string id = unit.Code + "%";

			switch (unit.Category)
			{
				case OrganizationalUnitCategory.BusinessGroup:
					// Service length comes from EnterDate in the work view alone, with no join.
					// Days since entry are summed and divided by 365.25, so 730 and 365 days give
					// 1095 / 365.25, about 3.0 years in total. Null entry dates are skipped.
					query = @"
									SELECT SUM(datediff(DY, EnterDate,getdate()))/365.25 AS ServicePeriodCount FROM v_Report_WorkInfo
										WHERE BusinessGroupName = ? AND EnterDate IS NOT NULL
								"; // query 当查询项目组(事业群）人数时

					break;

				case OrganizationalUnitCategory.Company:
					query = @"
									SELECT SUM(datediff(DY, EnterDate,getdate()))/365.25 AS ServicePeriodCount FROM v_Report_WorkInfo
										WHERE CompanyCode LIKE ? AND EnterDate IS NOT NULL
								"; // query 当查询公司人数时

					break;

				case OrganizationalUnitCategory.Department:
					query = @"
									SELECT SUM(datediff(DY, EnterDate,getdate()))/365.25 AS ServicePeriodCount FROM v_Report_WorkInfo
										WHERE DepartmentCode LIKE ? AND EnterDate IS NOT NULL
								"; // query 当查询部门人数时

					break;
				default:
					break;

			}

			if (query != "")
			{
				DbInfo dataSource = new DbInfo();

				object count;

				// The binding follows the same rule as the other sum methods: name for business
				// groups, code prefix otherwise.
				if (unit.Category == OrganizationalUnitCategory.BusinessGroup)
				{
					count = dataSource.RunScalarCommand(query, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@UnitName", unit.Name, 50)
					});
				}
				else
				{
					count = dataSource.RunScalarCommand(query, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
					});
				}

				return DbUtils.GetInt32Value(count, 0);
			}

			return 0;
		}
		/// <summary>
		/// 取相应的公司 年龄
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static DataTable GetUnitAgeCountInfo(string type)
		{
			string vQuery;

			if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
			{
				// Counts employees per unit and per Ages value. The inner join drops anyone
				// missing from either view.
				vQuery = @"
							SELECT B.BusinessGroupName, COUNT(B.BusinessGroupName) AS EmpCount, A.Ages
								FROM v_Report_BaseInfo A
									JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
								GROUP BY B.BusinessGroupName, A.Ages
							
							"; // query 按事业群
			}
			else
			{
				vQuery = @"
							SELECT B.CompanyCode, COUNT(B.CompanyCode) AS EmpCount, A.Ages
								FROM v_Report_BaseInfo A
									JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
								GROUP BY B.CompanyCode, A.Ages
							ORDER BY B.CompanyCode
								"; // 按行政组织
			}

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 取得相应单位组织的年龄总和
		/// </summary>
		/// <param name="unit"></param>
		/// <returns></returns>
		public static int GetUnitEmployeesSumAgesCount(OrganizationalUnit unit)
		{
			string query = "";

			string id = unit.Code + "%";

			switch (unit.Category)
			{
				case OrganizationalUnitCategory.BusinessGroup:

					// Sums ages in days, then converts. For example, 10957 + 9131 days give 20088
					// / 365.25, about 55.0 years in total. A mean needs a count of the same
					// people; GetUnitEmployeesCount also counts employees whose Birthday is null,
					// whom this query excludes.
					query = @"
									SELECT SUM(datediff(DY,A.Birthday,getdate()))/365.25 AS EmpAgeCount FROM v_Report_BaseInfo A
										JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
											WHERE B.BusinessGroupName = ? AND A.Birthday IS NOT NULL
								"; // query 当查询项目组(事业群）人数时

					break;

				case OrganizationalUnitCategory.Company:

					query = @"
									SELECT SUM(datediff(DY,A.Birthday,getdate()))/365.25 AS EmpAgeCount FROM v_Report_BaseInfo A
										JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
											WHERE B.CompanyCode LIKE ? AND A.Birthday IS NOT NULL
								"; // query 当查询公司人数时

					break;

				case OrganizationalUnitCategory.Department:

					query = @"
									SELECT SUM(datediff(DY,A.Birthday,getdate()))/365.25 AS EmpAgeCount FROM v_Report_BaseInfo A
										JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
											WHERE B.DepartmentCode LIKE ? AND A.Birthday IS NOT NULL
								"; // query 当查询部门人数时

					break;
				default:
					break;
			}

			if (query != "")
			{
				DbInfo dataSource = new DbInfo();

				object sumAgesCount;

				// The result variable is named for ages, but the binding and conversion match the
				// other sum methods exactly.
				if (unit.Category == OrganizationalUnitCategory.BusinessGroup)
				{
					sumAgesCount = dataSource.RunScalarCommand(query, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@UnitName", unit.Name, 50)
					});
				}
				else
				{
					sumAgesCount = dataSource.RunScalarCommand(query, new IDbDataParameter[] 
					{
						DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
					});
				}

				return DbUtils.GetInt32Value(sumAgesCount, 0);
			}

			return 0;
		}

		/// <summary>
		/// 取相应的公司 性别信息
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static DataTable GetUnitSexCountInfo(string type)
		{
			string vQuery;

			if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
			{
				// Groups by SexID and SexType and returns the label as SexStatus, so each unit
				// gets one row per sex value.
				vQuery = @"
							SELECT B.BusinessGroupName, COUNT(B.BusinessGroupName) AS EmpCount, A.SexID, A.SexType AS SexStatus
								FROM v_Report_BaseInfo A
									JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
								GROUP BY B.BusinessGroupName, A.SexID, A.SexType
							"; // query 按事业群
			}
			else
			{
				vQuery = @"
							SELECT B.CompanyCode, COUNT(B.CompanyCode) AS EmpCount, A.SexID, A.SexType AS SexStatus
								FROM v_Report_BaseInfo A
									JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
								GROUP BY B.CompanyCode, A.SexID, A.SexType
							ORDER BY B.CompanyCode
								"; // 按行政组织
			}

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 取相应的公司 婚姻状况
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static DataTable GetUnitMarryCountInfo(string type)
		{
			string vQuery;

			if (type == OrganizationalUnitCategory.BusinessGroup.ToString())
			{
				// RTRIM strips trailing blanks from MarridStatus so the label comes back without
				// padding. Grouping still uses the raw column.
				vQuery = @"
							SELECT B.BusinessGroupName, COUNT(B.BusinessGroupName) AS EmpCount, 
								A.MarryID, RTRIM(A.MarridStatus) AS MarryStatus
							FROM v_Report_BaseInfo A
								JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
							GROUP BY B.BusinessGroupName, A.MarryID, A.MarridStatus
							"; // query 按事业群
			}
			else
			{
				vQuery = @"
							SELECT B.CompanyCode, COUNT(B.CompanyCode) AS EmpCount, 
								A.MarryID, RTRIM(A.MarridStatus) AS MarryStatus
									FROM v_Report_BaseInfo A
										JOIN  v_Report_WorkInfo B ON A.EM_ID = B.EM_ID
									GROUP BY B.CompanyCode, A.MarryID, A.MarridStatus
							ORDER BY B.CompanyCode
								"; // 按行政组织
			}

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}

		/// <summary>
		/// 取得人力资源编制人员相关信息
		/// </summary>
		/// <returns></returns>
		public static DataTable GetHRPlanInfo()
		{
			// Returns one row per active position and description, with duplicates removed by
			// DISTINCT. Units must have StatusID '1' and positions IsDelete '0'; the job is
			// optional through the LEFT JOIN. Company and department columns depend on the unit's
			// CategoryID. For '1' they are empty strings. For '2' the unit itself is the company
			// and the department is empty. For '4' the unit is the department and its company is
			// found through ORG_Department. Any other value gives NULL, because the CASE
			// expressions have no ELSE.
			string vQuery = @"
							SELECT DISTINCT A.ID, A.Name AS PositionName, F.Name AS JobName, B.CreateDate, 
								B.EndDate, C.Code AS UnitCode, A.Number_ AS NeedingNumber,
								'CompanyName' = 
									CASE 
										WHEN C.CategoryID = '1' THEN ''
										WHEN C.CategoryID = '2' THEN C.Name
										WHEN C.CategoryID = '4' THEN (SELECT TOP 1 Z.Name 
																		FROM ORG_Unit Y
	  																		JOIN ORG_Department X ON Y.ID = X.UnitID
																			JOIN ORG_Unit Z ON X.CompanyID = Z.ID
																		WHERE Y.ID = C.ID AND Z.StatusID = '1')
									END,
								'CompanyCode' = 
									CASE 
										WHEN C.CategoryID = '1' THEN ''
										WHEN C.CategoryID = '2' THEN C.Code
										WHEN C.CategoryID = '4' THEN (SELECT TOP 1 K.Code 
																		FROM ORG_Unit J
	  																		JOIN ORG_Department I ON J.ID = I.UnitID
																			JOIN ORG_Unit K ON I.CompanyID = K.ID
																		WHERE J.ID = C.ID AND K.StatusID = '1')
									END,
								'DepartmentName' = 
									CASE
										WHEN C.CategoryID = '1' THEN ''
										WHEN C.CategoryID = '2' THEN ''
										WHEN C.CategoryID = '4' THEN C.Name
									END,
								'DepartmentCode' = 
									CASE
										WHEN C.CategoryID = '1' THEN ''
										WHEN C.CategoryID = '2' THEN ''
										WHEN C.CategoryID = '4' THEN C.Code
									END
								
								FROM Org_Position A
								JOIN ORG_PositionDescription B ON A.ID = B.PositionID
								JOIN ORG_Unit C ON A.UnitID = C.ID AND C.StatusID = '1'
								LEFT JOIN ORG_Job F ON A.JobID = F.ID AND F.IsDelete = '0'
								WHERE A.IsDelete = '0'
								ORDER BY UnitCode
							";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionRedployInfo()
		{
			// Reads every redeploy row with no filter and no order. The caller does the matching
			// on both position columns and the date.
			string vQuery = @"
							SELECT ID, EM_ID, RedployType, B_PositionID, A_PositionID, RedployDate
								FROM Wf_biz_RedployInfo
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetEnterDateInfo()
		{
			// Returns primary positions only and drops deleted positions. Rows are ordered so that
			// all entries for one position are adjacent and sorted by date.
			string query = @"
							SELECT A.InPositionDate, C.ID AS PositionID
								FROM HM_Em_WorkInfo A
									JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID AND B.IsPrimary = '1'
									JOIN ORG_Position C ON B.PositionID = C.ID AND C.IsDelete = '0'
							ORDER BY PositionID, InPositionDate
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(query, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetEnterDateInfoAferStatDate(int year)
		{
			// Year N becomes the text "N-1-1", which DateTime.Parse reads as midnight on January 1
			// of that year under the current culture. A year outside 1 to 9999 makes Parse throw.
			string yearChar = year.ToString() + "-1-1";
			DateTime yearTime = DateTime.Parse(yearChar);
			// Uses >= so an entry dated exactly at that midnight counts as after.
			// GetEnterDateInfoBeforeStatDate uses <, so together the two methods split the rows
			// with no overlap.
			string query = @"
							SELECT A.InPositionDate, C.ID AS PositionID
								FROM HM_Em_WorkInfo A
									JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID AND B.IsPrimary = '1'
									JOIN ORG_Position C ON B.PositionID = C.ID AND C.IsDelete = '0'
							WHERE A.InPositionDate >= ?
							ORDER BY PositionID, InPositionDate
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(query, out dataTable, new IDbDataParameter[]
			{
				DbUtils.MakeDateTimeInParam("@InPositionDate", yearTime)
			});

			return dataTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetEnterDateInfoBeforeStatDate(int year)
		{
			string yearChar = year.ToString() + "-1-1";
			DateTime yearTime = DateTime.Parse(yearChar);
			// Returns an aggregate instead of a list: one row per position with the number of
			// primary holders who entered before the year began. COUNT(C.Name) does not count rows
			// whose position name is null.
			string query = @"
							SELECT C.ID AS PositionID, COUNT(C.Name) AS EmpCount
								FROM HM_Em_WorkInfo A
									JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID AND B.IsPrimary = '1'
									JOIN ORG_Position C ON B.PositionID = C.ID AND C.IsDelete = '0'
							WHERE A.InPositionDate < ?
							GROUP BY C.ID
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(query, out dataTable, new IDbDataParameter[]
			{
				DbUtils.MakeDateTimeInParam("@InPositionDate", yearTime)
			});

			return dataTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionDimissionInfo()
		{
			// Returns all dimission rows unfiltered; the caller matches them by position and date.
			string vQuery = @"
							SELECT EM_ID, PositionID, PositionName, 
								DepartmentID, DimissionDate
									FROM Wf_biz_DimissionInfo
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionRetireInfo()
		{
			string vQuery = @"
							SELECT EM_ID, PositionID, RetireDate
								FROM Wf_biz_RetireInfo
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 取得编制岗位人员相关信息
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionPlanInfo()
		{
			// Keeps only requirement rows whose Status is '1' or '2'.
			string vQuery = @"
							SELECT ID, Position_ID, Position_Name, NeedingPersonNumber,
								EnableDate, Status, RequirementType
							FROM RC_ComPositionRm
								WHERE Status = '1' OR Status = '2'
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 取得申请岗位人员相关信息
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionReqInfo()
		{
			// Keeps only department requirement rows whose ConfirmStatus is '2'.
			string vQuery = @"
							SELECT ID, Position_ID, Position_Name, NeedingPersonNumber,
								EnableDate, RequirementType, Status, ConfirmStatus
							FROM RC_DeptPositonRequirementUnit
								WHERE ConfirmStatus = '2'
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetBZInfo()
		{
			// For each SourceID, picks the newest Type 2 record whose Description starts with the
			// literal '@@@' but not with '@@@<log'. The filter appears both inside the derived
			// table and outside it, so the maximum date and the returned row come from the same
			// subset. Two records that share the newest CreateDate are both returned.
			string query = @"
							SELECT A.SourceID, A.Description, A.CreateDate
								FROM ORG_Record_Info A
									INNER JOIN 
										(SELECT SourceID, MAX(CreateDate) AS MaxCreateDate
											FROM ORG_Record_Info 
												WHERE (Type = 2) 
													AND (Description LIKE '@@@%') AND (Description NOT LIKE '@@@<log%')
											GROUP BY SourceID) AS B
									ON A.SourceID = B.SourceID AND A.CreateDate = B.MaxCreateDate
							WHERE (A.Type = 2) 
								AND (A.Description LIKE '@@@%') AND (A.Description NOT LIKE '@@@<log%')

						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(query, out dataTable);

			return dataTable;
		}

		public static string GetEmpDetailInfoStat(string[] codes)
		{
			string query;
			DbInfo dataSource;
			object empCount;
			// Collects one count per code, comma-separated in input order. For example, codes
			// {"01","0102"} could give "12,5". An empty array returns an empty string.
			string emCountStr = "";
			string s;
			foreach (string code in codes)
			{
				s = code + "%";

				// Starts from every unit, so units without positions still produce rows.
				// COUNT(v.Name) counts only rows where an employee with Status 1 holding a primary
				// position was found, so a prefix with no staff gives 0.
				query = @"
							SELECT COUNT(v.Name) AS EmpCount
								FROM (SELECT A.Code AS EmUnitCode, D.Name, C.IsPrimary FROM Org_Unit A
											LEFT JOIN ORG_Position B ON A.ID = B.UnitID AND B.IsDelete = '0'
											LEFT JOIN ORG_Position_Employee C ON C.PositionID = B.ID AND C.IsPrimary = '1'
											LEFT JOIN HM_Employees D ON C.EmID = D.EM_ID AND D.Status = 1) v
									WHERE (v.EmUnitCode LIKE ?) 
						";

				// Creates a new DbInfo and runs a separate query for each code, so the cost grows
				// with the array length.
				dataSource = new DbInfo();

				empCount = dataSource.RunScalarCommand(query, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@EmUnitCode", s, 200)
			});

				// Puts a comma before every value except the first.
				if (emCountStr != "")
				{
					emCountStr += ",";
				}

				emCountStr += DbUtils.GetStringValue(empCount);
			}

			return emCountStr;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionPlanInfoToDept(string code)
		{
			// Prefix pattern: every unit under the given code is included.
			string id = code + "%";

			// Sums the thirteen columns M0 to M12 per unit from v_Report_HrPlan, limited to the
			// code prefix and ordered by unit code.
			string vQuery = @"
							SELECT CompanyName, DepartmentName, UnitCode, UnitID, SUM(M0) AS M0, SUM(M1) AS M1, SUM(M2) AS M2,
								SUM(M3) AS M3, SUM(M4) AS M4, SUM(M5) AS M5, SUM(M6) AS M6, SUM(M7) AS M7, 
								SUM(M8) AS M8, SUM(M9) AS M9, SUM(M10) AS M10, SUM(M11) AS M11, SUM(M12) AS M12
								FROM v_Report_HrPlan
							WHERE UnitCode LIKE ?
								GROUP BY CompanyName, DepartmentName, UnitCode, UnitID
							ORDER BY UnitCode

						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
			});

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionPlanInfoToDept(string code, int length)
		{
			string id = code + "%";

			// The extra LEN test keeps only units whose code has at most length characters. For
			// example, code "01" with length 4 keeps "01" and "0102" but drops "010203".
			string vQuery = @"
							SELECT CompanyName, DepartmentName, UnitCode, UnitID, SUM(M0) AS M0, SUM(M1) AS M1, SUM(M2) AS M2,
								SUM(M3) AS M3, SUM(M4) AS M4, SUM(M5) AS M5, SUM(M6) AS M6, SUM(M7) AS M7, 
								SUM(M8) AS M8, SUM(M9) AS M9, SUM(M10) AS M10, SUM(M11) AS M11, SUM(M12) AS M12
								FROM v_Report_HrPlan
							WHERE UnitCode LIKE ? AND LEN(UnitCode) <= ?
								GROUP BY CompanyName, DepartmentName, UnitCode, UnitID
							ORDER BY UnitCode

						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			// The order matters: the prefix binds to the first ? and the length to the second.
			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeInt32InParam("@Length", length)
			});

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static DataTable GetCurrEmpToDept(string code)
		{
			string id = code + "%";

			// The WHERE test on D.Code drops rows whose LEFT JOIN to an active unit failed, so
			// only active employees under active units within the prefix are returned.
			string vQuery = @"
							SELECT A.EM_ID, D.Code AS UnitCode
								FROM HM_Employees A
									JOIN ORG_Position_Employee B ON B.EmID = A.EM_ID AND B.IsPrimary = '1'
									JOIN ORG_Position C ON B.PositionID = C.ID AND C.IsDelete = '0'
									LEFT JOIN ORG_Unit D ON D.ID = C.UnitID AND D.StatusID = '1'
							WHERE A.Status = '1' AND D.Code LIKE ?

						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
			});

			return dataTable;
		}

		public static DataTable GetEnterDateInfoToDept_Before_InPositionNumber(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// Limited to work types with InPositionNumber '1' through the HM_EM_WorkType join;
			// otherwise it is the same as GetEnterDateInfoToDept_Before(string, int).
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
                                    JOIN HM_EM_WorkType F ON F.ID = B.Type_
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ? AND F.InPositionNumber = '1'
								AND B.InPositionDate < ?
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			// The prefix comes before the date in both the SQL text and the array, matching the
			// two ? marks in order.
			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}

		public static DataTable GetEnterDateInfoToDept_After_InPositionNumber(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// Mirrors the previous method with >=, so the pair splits a unit's qualifying entries
			// at the start of the year.
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
                                    JOIN HM_EM_WorkType F ON F.ID = B.Type_
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ?  AND F.InPositionNumber = '1'
								AND B.InPositionDate >= ?
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}

		public static DataTable GetEnterDateInfoToDept_Before(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// Returns active employees in primary, non-deleted positions under active units within
			// the prefix, who entered before the year began.
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ? 
								AND B.InPositionDate < ?
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}

		public static DataTable GetEnterDateInfoToDept_Before(string[] codes, int year)
		{
			string strCode = string.Empty;
			System.Collections.Generic.List<IDbDataParameter> parameters = new System.Collections.Generic.List<IDbDataParameter>();

			// Builds "ORG_Unit.Code LIKE ? OR ORG_Unit.Code LIKE ?" with one prefix parameter per
			// code. For example, {"01","02"} gives two clauses bound to "01%" and "02%".
			for (int i = 0; i < codes.Length; i++)
			{
				if (strCode != string.Empty)
				{
					strCode += " OR ";
				}
				strCode += "ORG_Unit.Code LIKE ?";
				parameters.Add(DbUtils.MakeNVarCharInParam("@UnitCode" + i.ToString(), codes[i] + "%", 200));
			}
			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");
			// The date's ? comes before the code clauses in the SQL text, so the date parameter
			// must be first. The list ends up as [date, "01%", "02%"].
			parameters.Insert(0, DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate));
			DbInfo dataInfo;
			DataTable dataTable;

			System.Text.StringBuilder selectCommand = new System.Text.StringBuilder();
			selectCommand.Append(
				"SELECT HM_Employees.EM_ID, HM_Em_WorkInfo.InPositionDate, ORG_Unit.Code AS UnitCode "
				);
			selectCommand.Append(
				"FROM HM_Employees "
				);
			selectCommand.Append(
				"JOIN HM_Em_WorkInfo ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID "
				);
			selectCommand.Append(
				"JOIN ORG_Position_Employee ON ORG_Position_Employee.EmID = HM_Employees.EM_ID AND ORG_Position_Employee.IsPrimary = '1' "
				);
			// Unlike the single-code overload, this query applies no employee-status,
			// deleted-position or active-unit filter.
			selectCommand.Append(
				"JOIN ORG_Position ON ORG_Position_Employee.PositionID = ORG_Position.ID "
				);
			selectCommand.Append(
				"LEFT JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID "
				);
			selectCommand.Append(
				"WHERE HM_Em_WorkInfo.InPositionDate < ?"
				);
			// The OR chain is wrapped in parentheses so that it is not split by the AND of the
			// date test.
			selectCommand.Append(" AND (" +strCode+ ")");

			dataInfo = new DbInfo();
			dataInfo.RunSelectCommand(selectCommand.ToString(), out dataTable, parameters.ToArray());

			return dataTable;
		}

		public static DataTable GetEnterDateInfoToDept_After(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// Same as the single-code Before method except that it uses >=.
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ? 
								AND B.InPositionDate >= ?
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}

		public static DataTable GetEnterDateInfoToDept_After(string[] codes, int year)
		{
			string strCode = string.Empty;
			System.Collections.Generic.List<IDbDataParameter> parameters = new System.Collections.Generic.List<IDbDataParameter>();

			// Builds the clauses the same way as the Before overload; the date is again inserted
			// first.
			for (int i = 0; i < codes.Length; i++)
			{
				if (strCode != string.Empty)
				{
					strCode += " OR ";
				}
				strCode += "ORG_Unit.Code LIKE ?";
				parameters.Add(DbUtils.MakeNVarCharInParam("@UnitCode" + i.ToString(), codes[i] + "%", 200));
			}
			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");
			parameters.Insert(0, DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate));
			DbInfo dataInfo;
			DataTable dataTable;

			System.Text.StringBuilder selectCommand = new System.Text.StringBuilder();
			selectCommand.Append(
				"SELECT HM_Employees.EM_ID, HM_Em_WorkInfo.InPositionDate, ORG_Unit.Code AS UnitCode "
				);
			selectCommand.Append(
				"FROM HM_Employees "
				);
			selectCommand.Append(
				"JOIN HM_Em_WorkInfo ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID "
				);
			selectCommand.Append(
				"JOIN ORG_Position_Employee ON ORG_Position_Employee.EmID = HM_Employees.EM_ID AND ORG_Position_Employee.IsPrimary = '1' "
				);
			selectCommand.Append(
				"JOIN ORG_Position ON ORG_Position_Employee.PositionID = ORG_Position.ID "
				);
			selectCommand.Append(
				"LEFT JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID "
				);
			// This >= pairs with the < in GetEnterDateInfoToDept_Before(string[], int), so the two
			// split the same rows at the start of the year.
			selectCommand.Append(
				"WHERE HM_Em_WorkInfo.InPositionDate >= ?"
				);
			selectCommand.Append(" AND (" + strCode + ")");

			dataInfo = new DbInfo();
			dataInfo.RunSelectCommand(selectCommand.ToString(), out dataTable, parameters.ToArray());

			return dataTable;
		}

		public static DataTable GetDimissionDateInfoToDept(string code)
		{
			string id = code + "%";

			// Uses inner joins to ORG_Position and ORG_Unit with no status filters, so dimissions
			// under deleted positions or inactive units still appear.
			string vQuery = @"
							SELECT A.EM_ID, B.DimissionDate, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN Wf_biz_DimissionInfo B ON A.EM_ID = B.EM_ID
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID 
									JOIN ORG_Unit E ON E.ID = D.UnitID 
							WHERE E.Code LIKE ?
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
			});

			return dataTable;
		}

		public static DataTable GetDimissionDateInfoToDept(string[] codes)
		{
			string strCode = string.Empty;
			System.Collections.Generic.List<IDbDataParameter> parameters = new System.Collections.Generic.List<IDbDataParameter>();

			// There is no date here, so parameters stay in code order and line up with the OR
			// clauses one to one.
			for (int i = 0; i < codes.Length; i++)
			{
				if (strCode != string.Empty)
				{
					strCode += " OR ";
				}
				strCode += "ORG_Unit.Code LIKE ?";
				parameters.Add(DbUtils.MakeNVarCharInParam("@UnitCode" + i.ToString(), codes[i] + "%", 200));
			}
			DbInfo dataInfo;
			DataTable dataTable;

			System.Text.StringBuilder selectCommand = new System.Text.StringBuilder();
			selectCommand.Append(
				"SELECT HM_Employees.EM_ID, Wf_biz_DimissionInfo.DimissionDate, ORG_Unit.Code AS UnitCode "
				);
			selectCommand.Append(
				"FROM HM_Employees "
				);
			selectCommand.Append(
				"JOIN Wf_biz_DimissionInfo ON HM_Employees.EM_ID = Wf_biz_DimissionInfo.EM_ID "
				);
			selectCommand.Append(
				"JOIN ORG_Position_Employee ON ORG_Position_Employee.EmID = HM_Employees.EM_ID AND ORG_Position_Employee.IsPrimary = '1' "
				);
			selectCommand.Append(
				"JOIN ORG_Position ON ORG_Position_Employee.PositionID = ORG_Position.ID "
				);
			selectCommand.Append(
				"JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID "
				);
			// The whole condition is the parenthesized OR chain of prefix matches.
			selectCommand.Append(
				"WHERE (" + strCode + ")"
				);


			dataInfo = new DbInfo();
			dataInfo.RunSelectCommand(selectCommand.ToString(), out dataTable, parameters.ToArray());

			return dataTable;
		}

		public static DataTable GetRetireInfoToDept(string code)
		{
			string id = code + "%";

			// Same shape as GetDimissionDateInfoToDept(string), but over Wf_biz_RetireInfo and
			// RetireDate.
			string vQuery = @"
							SELECT A.EM_ID, B.RetireDate, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN Wf_biz_RetireInfo B ON A.EM_ID = B.EM_ID
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID 
									JOIN ORG_Unit E ON E.ID = D.UnitID 
							WHERE E.Code LIKE ?
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
			});

			return dataTable;
		}

		public static DataTable GetRetireInfoToDept(string[] codes)
		{
			string strCode = string.Empty;
			System.Collections.Generic.List<IDbDataParameter> parameters = new System.Collections.Generic.List<IDbDataParameter>();

			// Builds the clauses as in the dimission overload; parameter i binds to the i-th LIKE.
			for (int i = 0; i < codes.Length; i++)
			{
				if (strCode != string.Empty)
				{
					strCode += " OR ";
				}
				strCode += "ORG_Unit.Code LIKE ?";
				parameters.Add(DbUtils.MakeNVarCharInParam("@UnitCode" + i.ToString(), codes[i] + "%", 200));
			}
			DbInfo dataInfo;
			DataTable dataTable;

			System.Text.StringBuilder selectCommand = new System.Text.StringBuilder();
			selectCommand.Append(
				"SELECT HM_Employees.EM_ID, Wf_biz_RetireInfo.RetireDate, ORG_Unit.Code AS UnitCode "
				);
			selectCommand.Append(
				"FROM HM_Employees "
				);
			selectCommand.Append(
				"JOIN Wf_biz_RetireInfo ON HM_Employees.EM_ID = Wf_biz_RetireInfo.EM_ID "
				);
			selectCommand.Append(
				"JOIN ORG_Position_Employee ON ORG_Position_Employee.EmID = HM_Employees.EM_ID AND ORG_Position_Employee.IsPrimary = '1' "
				);
			selectCommand.Append(
				"JOIN ORG_Position ON ORG_Position_Employee.PositionID = ORG_Position.ID "
				);
			selectCommand.Append(
				"JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID "
				);
			selectCommand.Append(
				"WHERE (" + strCode + ")"
				);


			dataInfo = new DbInfo();
			dataInfo.RunSelectCommand(selectCommand.ToString(), out dataTable, parameters.ToArray());

			return dataTable;
		}

		/// <summary>
		/// Same construction as GetRetireInfoToDept(string[]), but over Wf_biz_FireInfo and
		/// FireDate.
		/// </summary>
		public static DataTable GetFireInfoToDept(string[] codes)
		{
			string strCode = string.Empty;
			System.Collections.Generic.List<IDbDataParameter> parameters = new System.Collections.Generic.List<IDbDataParameter>();

			for (int i = 0; i < codes.Length; i++)
			{
				if (strCode != string.Empty)
				{
					strCode += " OR ";
				}
				strCode += "ORG_Unit.Code LIKE ?";
				parameters.Add(DbUtils.MakeNVarCharInParam("@UnitCode" + i.ToString(), codes[i] + "%", 200));
			}
			DbInfo dataInfo;
			DataTable dataTable;

			System.Text.StringBuilder selectCommand = new System.Text.StringBuilder();
			selectCommand.Append(
				"SELECT HM_Employees.EM_ID, Wf_biz_FireInfo.FireDate, ORG_Unit.Code AS UnitCode "
				);
			selectCommand.Append(
				"FROM HM_Employees "
				);
			selectCommand.Append(
				"JOIN Wf_biz_FireInfo ON HM_Employees.EM_ID = Wf_biz_FireInfo.EM_ID "
				);
			selectCommand.Append(
				"JOIN ORG_Position_Employee ON ORG_Position_Employee.EmID = HM_Employees.EM_ID AND ORG_Position_Employee.IsPrimary = '1' "
				);
			selectCommand.Append(
				"JOIN ORG_Position ON ORG_Position_Employee.PositionID = ORG_Position.ID "
				);
			selectCommand.Append(
				"JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID "
				);
			selectCommand.Append(
				"WHERE (" + strCode + ")"
				);


			dataInfo = new DbInfo();
			dataInfo.RunSelectCommand(selectCommand.ToString(), out dataTable, parameters.ToArray());

			return dataTable;
		}

		public static DataTable GetRedployDateInfoToDept()
		{
			// Returns both unit ids and the date for every redeploy row, with no filter.
			string vQuery = @"
							SELECT RedployType, B_OrgUnitID, A_OrgUnitID, RedployDate
								FROM Wf_biz_RedployInfo
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}

		public static DataTable GetRedployDateInfoToDeptWithCode()
		{
			DbInfo dataInfo;
			DataTable dataTable;

			System.Text.StringBuilder selectCommand = new System.Text.StringBuilder();
			// Both unit joins are LEFT joins, so a redeploy row whose unit id has no ORG_Unit
			// match still appears, with a null code.
			selectCommand.Append(
				"SELECT A.RedployType, A.B_OrgUnitID, A.A_OrgUnitID,A.RedployDate, B.Code AS B_UnitCode, C.Code AS A_UnitCode "
				);
			selectCommand.Append(
				"FROM Wf_biz_RedployInfo A "
				);
			selectCommand.Append(
				"LEFT JOIN ORG_Unit B ON A.B_OrgUnitID = B.ID "
				);
			selectCommand.Append(
				"LEFT JOIN Org_Unit C ON A.A_OrgUnitID = C.ID "
				);
			

			dataInfo = new DbInfo();
			dataInfo.RunSelectCommand(selectCommand.ToString(), out dataTable);

			return dataTable;
		}

		public static DataTable GetUnitEmpStatConditionRanges(XmlDocument doc)
		{
			System.Text.StringBuilder queryBuilde = new System.Text.StringBuilder();
			System.Text.StringBuilder whereBuilde = new System.Text.StringBuilder();

			// Each Field node found under any Schema/Where path is one condition. With no such
			// nodes, no WHERE clause is added and every unit code is returned.
			XmlNodeList whereNodeList = doc.SelectNodes("//Schema/Where/Field");

			queryBuilde.Append(
				"SELECT Code FROM ORG_Unit "
				);
			
			if (whereNodeList.Count > 0)
			{
				whereBuilde.Append(" WHERE (");

				for (int i = 0; i < whereNodeList.Count; i++)
				{
					// Joins a table only if its name does not already appear anywhere in the query
					// text, so a repeated tableName is joined once. A name contained in text
					// already present, such as ORG_Unit itself, is not joined. Each joined table
					// must have a UnitID column.
					if (queryBuilde.ToString().IndexOf(whereNodeList[i].Attributes["tableName"].Value) == -1)
					{
						string tableName = whereNodeList[i].Attributes["tableName"].Value;

						queryBuilde.Append(
							"JOIN " + tableName + " ON " + tableName + ".UnitID = ORG_Unit.ID "
							);
					}
					// Attribute values are copied exactly as written. For example, tableName "T",
					// sysName "X", compare "=", value "'a'", left "(", right ")" and link "AND"
					// give "(T.X = 'a') AND ". The last field's link is placed just before the
					// closing parenthesis. A missing attribute throws NullReferenceException.
					whereBuilde.Append(whereNodeList[i].Attributes["left"].Value);
					whereBuilde.Append(whereNodeList[i].Attributes["tableName"].Value);
					whereBuilde.Append(".");
					whereBuilde.Append(whereNodeList[i].Attributes["sysName"].Value);
					whereBuilde.Append(" " + whereNodeList[i].Attributes["compare"].Value + " ");
					whereBuilde.Append(whereNodeList[i].Attributes["value"].Value);
					whereBuilde.Append(whereNodeList[i].Attributes["right"].Value);
					whereBuilde.Append(" " + whereNodeList[i].Attributes["link"].Value + " ");
				}
				// Closes the parenthesis opened at " WHERE (" after the last field's link.
				whereBuilde.Append(")");

				queryBuilde.Append(whereBuilde.ToString());
			}
			
			DataTable dataTable;

			DbInfo dataSource = new DbInfo();

			dataSource.RunSelectCommand(queryBuilde.ToString(), out dataTable);

			return dataTable;
		}

		public static DataTable GetPlanInfoToPosition(string code)
		{
			string id = code + "%";

			// Returns one row per position from v_Report_HrPlan within the prefix, with M0 to M12
			// unsummed, ordered by unit and then position code.
			string vQuery = @"
							SELECT PositionID, PositionName, UnitCode, UnitID, JobName, Purpose, 
								CompanyName, CompanyCode, DepartmentName, DepartmentCode, 
								M0, M1, M2, M3, M4, M5, M6, M7, M8, M9, M10, M11, M12
							FROM v_Report_HrPlan
								WHERE UnitCode LIKE ?
							ORDER BY UnitCode, PositionCode

						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
			});

			return dataTable;
		}

		public static DataTable GetPlanInfoToPosition(string code, int length)
		{
			string id = code + "%";

			// Adds the same LEN(UnitCode) <= length depth limit as
			// GetPositionPlanInfoToDept(string, int); the prefix binds first and the length
			// second.
			string vQuery = @"
							SELECT PositionID, PositionName, UnitCode, UnitID, JobName, Purpose, 
								CompanyName, CompanyCode, DepartmentName, DepartmentCode, 
								M0, M1, M2, M3, M4, M5, M6, M7, M8, M9, M10, M11, M12
							FROM v_Report_HrPlan
								WHERE UnitCode LIKE ? AND LEN(UnitCode) <= ?
							ORDER BY UnitCode, PositionCode

						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeInt32InParam("@Length", length)
			});

			return dataTable;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="year"></param>
		/// <returns></returns>
		public static DataTable GetEnterInfoToPosition_Before(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// Uses <= so an entry at exactly midnight on January 1 counts as before. The
			// department methods use < instead, and GetEnterInfoToPosition_After uses > to match
			// this one.
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, D.ID AS PositionID, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ? AND B.InPositionDate <= ?
							ORDER BY D.ID
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}

		public static DataTable GetEnterInfoToPosition_Before_InPositionNumber(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// The same as GetEnterInfoToPosition_Before plus the InPositionNumber '1' work-type
			// restriction.
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, D.ID AS PositionID, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
                                    JOIN HM_EM_WorkType F ON F.ID = B.Type_
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ? AND B.InPositionDate <= ? AND F.InPositionNumber = '1'
							ORDER BY D.ID
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="year"></param>
		/// <returns></returns>
		public static DataTable GetEnterInfoToPosition_After(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// Uses > as the strict counterpart of the <= in GetEnterInfoToPosition_Before, so the
			// two split rows without overlap.
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, D.ID AS PositionID, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ? AND B.InPositionDate > ?
							ORDER BY D.ID
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}

		public static DataTable GetEnterInfoToPosition_After_InPositionNumber(string code, int year)
		{
			string id = code + "%";

			DateTime firstDate = DateTime.Parse(year.ToString() + "-1-1");

			// The same as GetEnterInfoToPosition_After plus the InPositionNumber '1' work-type
			// restriction.
			string vQuery = @"
							SELECT A.EM_ID, B.InPositionDate, D.ID AS PositionID, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN HM_Em_WorkInfo B ON A.EM_ID = B.EM_ID
                                    JOIN HM_EM_WorkType F ON F.ID = B.Type_
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = '0'
									LEFT JOIN ORG_Unit E ON E.ID = D.UnitID AND E.StatusID = '1'
							WHERE A.Status = '1'  AND E.Code LIKE ? AND B.InPositionDate > ? AND F.InPositionNumber = '1'
							ORDER BY D.ID
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200),
				DbUtils.MakeDateTimeInParam("@InPositionDate", firstDate)
			});

			return dataTable;
		}
		/// <summary>
		/// 为统计编制岗位离职人数做查询
		/// </summary>
		/// <returns></returns>
		public static DataTable GetDimissionInfoToPosition(string code)
		{
			string id = code + "%";

			// No status filters are applied, so dimissions stay linked to deleted positions and
			// inactive units. Rows are ordered by position id for grouping.
			string vQuery = @"
							SELECT A.EM_ID, DimissionDate, D.ID AS PositionID, E.Code AS UnitCode
								FROM HM_Employees A
									JOIN Wf_biz_DimissionInfo B ON A.EM_ID = B.EM_ID
									JOIN ORG_Position_Employee C ON C.EmID = A.EM_ID AND C.IsPrimary = '1'
									JOIN ORG_Position D ON C.PositionID = D.ID 
									JOIN ORG_Unit E ON E.ID = D.UnitID 
							WHERE E.Code LIKE ? 
							ORDER BY D.ID
						";
			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable, new IDbDataParameter[] 
			{
				DbUtils.MakeNVarCharInParam("@UnitCode", id, 200)
			});

			return dataTable;
		}
		/// <summary>
		/// 取离任申请调出信息
		/// </summary>
		/// <returns></returns>
		public static DataTable GetRedployInfoToPosition()
		{
			// Returns both position and unit ids for every redeploy row, unfiltered.
			string vQuery = @"
							SELECT RedployType, B_PositionID, B_OrgUnitID, A_OrgUnitID, A_PositionID, RedployDate
								FROM Wf_biz_RedployInfo
						";

			DbInfo dataSource = new DbInfo();

			DataTable dataTable;

			dataSource.RunSelectCommand(vQuery, out dataTable);

			return dataTable;
		}

		public static DataTable GetEmpAmoutInfoByProc(string unitCode, int statLevel)
		{
			DataTable vReturnDataTable = null;
			DataTable vIsRepeatCountDT;
			try
			{
				// Reads the system parameter EmpStatRule. The value in the first row's second
				// column is parsed as an integer and passed as @IsRepeatCount. A missing row
				// throws IndexOutOfRangeException and a non-numeric value throws FormatException;
				// the catch below turns both into a plain Exception.
				vIsRepeatCountDT = BaseInfo.GetSysParamValue("EmpStatRule");

				string vProcName = "SP_HR_Rpt_CurrentStatistics";
				IDbDataParameter[] vPrams = 
				{	
					DbUtils.MakeNVarCharInParam("@Code", unitCode, 1000),
					DbUtils.MakeInt32InParam("@Level", statLevel), 
					DbUtils.MakeInt32InParam("@IsRepeatCount", int.Parse(vIsRepeatCountDT.Rows[0][1].ToString()))
				};


				// The procedure receives the unit code, the level and the repeat-count rule, and
				// fills the returned table.
				DbUtils.RunStoredProcedure(vProcName, out vReturnDataTable, vPrams);
			}
			catch (Exception ex)
			{
				// Rethrows only the message, so callers get a plain Exception without the original
				// type, stack trace or inner exception.
				throw new Exception(ex.Message);
			}

			return vReturnDataTable;
		}

		/// <summary>
		/// 按部门汇总月度增减员统计表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetYearlyHRPlanToDept(int year, int month, string unitCode, int statLevel)
		{
			DataTable vReturnDataTable = null;

			DataTable vIsRepeatCountDT;
			try
			{
				// Reads the same EmpStatRule value as GetEmpAmoutInfoByProc, with the same failure
				// cases.
				vIsRepeatCountDT = BaseInfo.GetSysParamValue("EmpStatRule");

				string vProcName = "SP_HR_Rpt_YearlyHRPlan_Dept";
				IDbDataParameter[] vPrams = 
				{	
					DbUtils.MakeInt32InParam("@Year", year),
					DbUtils.MakeInt32InParam("@Month", month),
					DbUtils.MakeNVarCharInParam("@Code", unitCode, 1000),
					DbUtils.MakeInt32InParam("@Level", statLevel), 
					DbUtils.MakeInt32InParam("@IsRepeatCount", int.Parse(vIsRepeatCountDT.Rows[0][1].ToString()))
				};
						

				// The year and month come first, then the code, the level and the rule, in the
				// order the procedure's parameters are listed.
				DbUtils.RunStoredProcedure(vProcName, out vReturnDataTable, vPrams);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}

			return vReturnDataTable;
		}

		/// <summary>
		/// 按岗位汇总月度增减员统计表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetYearlyHRPlanToPosition(int year, int month, string unitCode, int statLevel)
		{
			DataTable vReturnDataTable = null;
			DataTable vIsRepeatCountDT;
			try
			{
				vIsRepeatCountDT = BaseInfo.GetSysParamValue("EmpStatRule");

				// The same parameters as GetYearlyHRPlanToDept, but they go to the position-level
				// procedure.
				string vProcName = "SP_HR_Rpt_YearlyHRPlan_Position";
				IDbDataParameter[] vPrams = 
				{	
					DbUtils.MakeInt32InParam("@Year", year),
					DbUtils.MakeInt32InParam("@Month", month),
					DbUtils.MakeNVarCharInParam("@Code", unitCode, 1000),
					DbUtils.MakeInt32InParam("@Level", statLevel), 
					DbUtils.MakeInt32InParam("@IsRepeatCount", int.Parse(vIsRepeatCountDT.Rows[0][1].ToString()))
				};
						

				DbUtils.RunStoredProcedure(vProcName, out vReturnDataTable, vPrams);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}

			return vReturnDataTable;
		}

		/// <summary>
		/// 地区人事动态统计表（公司级）
		/// </summary>
		/// <returns></returns>
		public static DataTable GetUnitMonthlyEmpAmount(string unitCode, int statYear, int statLevel)
		{
			DataTable vReturnDataTable = null;
			DataTable vIsRepeatCountDT;
			try
			{
				vIsRepeatCountDT = BaseInfo.GetSysParamValue("EmpStatRule");

				string vProcName = "SP_HR_Rpt_MonthlyHeadCount";
				// The month is fixed at 12, so the procedure always receives 12 for @Month
				// whatever the caller wants; only the year varies.
				IDbDataParameter[] vPrams = 
				{	
					DbUtils.MakeInt32InParam("@Year", statYear),
					DbUtils.MakeInt32InParam("@Month", 12),
					DbUtils.MakeNVarCharInParam("@Code", unitCode, 1000),
					DbUtils.MakeInt32InParam("@Level", statLevel), 
					DbUtils.MakeInt32InParam("@IsRepeatCount", int.Parse(vIsRepeatCountDT.Rows[0][1].ToString()))
				};
						

				DbUtils.RunStoredProcedure(vProcName, out vReturnDataTable, vPrams);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}

			return vReturnDataTable;
		}

		/// <summary>
		/// 取离任申请调出信息
		/// </summary>
		/// <returns></returns>
		public static DataTable GetEmpRedeployInfoByProc(string unitCode, DateTime beginDate, DateTime endDate, int frequency, 
			int isNotShowDetail, int statLevel, int sumCurrentLevel)
		{
			DataTable vReturnDataTable = null;
			try
			{
				// Unlike the other procedure wrappers, this one does not read EmpStatRule. Scope,
				// levels, frequency and the detail flag come straight from the caller.
				string vProcName = "SP_HR_Rpt_RedeployInfoHeadCount";
				IDbDataParameter[] vPrams = 
				{	
					DbUtils.MakeInt32InParam("@Frequency", frequency),
					DbUtils.MakeDateTimeInParam("@BeginDate", beginDate),
					DbUtils.MakeDateTimeInParam("@EndDate", endDate),
					DbUtils.MakeNVarCharInParam("@OrgScope", unitCode, 1000),
					DbUtils.MakeInt32InParam("@DisplayLevel", statLevel),
					DbUtils.MakeInt32InParam("@SumCurrentLevel", sumCurrentLevel),
					DbUtils.MakeInt32InParam("@NotShowDetail", isNotShowDetail),
					DbUtils.MakeNVarCharInParam("@ReturnMessage", "", 1000)
				};
						

				DbUtils.RunStoredProcedure(vProcName, out vReturnDataTable, vPrams);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}

			return vReturnDataTable;
		}

		/// <summary>
		/// 取得统计分析报表列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetStatAnalysisRptList(Guid userId)
		{
			// Returns only published reports (FPubFlag '1') assigned to the given user, newest FID
			// first. It runs through the static DbUtils.RunSelectCommand instead of a DbInfo
			// instance.
			string query = @"
						SELECT A.FID, A.FClassName, A.FName 
							FROM t_Gartedor_WebPublish A
								JOIN t_Gartedor_WebUserRpt B ON A.FID = B.FReportID 
						WHERE A.FPubFlag = '1' 
							AND B.FuserID = ?
						ORDER BY A.FID DESC				
					";
			DataTable dataTable;

			DbUtils.RunSelectCommand(query, out dataTable, new IDbDataParameter[]
			{
				DbUtils.MakeGuidInParam("@UserID", userId)
			});

			return dataTable;
		}
		/// <summary>
		/// 取得统计分析报表详细信息
		/// </summary>
		/// <param name="reportId"></param>
		/// <returns></returns>
		public static DataTable GetStatAnalysisRptDetail(int reportId)
		{
			// The LEFT JOIN keeps the report even when it has no pictures. With several pictures,
			// the name and content repeat on each row, once per picture and sheet.
			string query = @"
						SELECT FName, FContent,tp.FPictureID,tp.FSheetID
						FROM t_Gartedor_WebPublish tw						
						LEFT JOIN t_Gartedor_Report_Picture tp ON tp.FReportID=tw.FID
						WHERE FID = ?
					";
			DataTable dataTable;

			DbUtils.RunSelectCommand(query, out dataTable, new IDbDataParameter[]
			{
				DbUtils.MakeInt32InParam("@FID", reportId)
			});

			return dataTable;
		}

		/// <summary>
		/// 取得统计分析报表图片信息
		/// </summary>
		/// <param name="pictureId"></param>
		/// <returns></returns>
		public static DataTable GetStatAnalysisRptPicture(int pictureId)
		{
			// FReportPictureBlob holds the stored picture data; the query returns every row whose
			// FPictureID matches.
			string query = @"
						SELECT FReportID,FPictureID,FReportPictureBlob
						FROM t_Gartedor_Report_Picture 
						WHERE FPictureID = ?
					";
			DataTable dataTable;

			DbUtils.RunSelectCommand(query, out dataTable, new IDbDataParameter[]
			{
				DbUtils.MakeInt32InParam("@FPictureID", pictureId)
			});

			return dataTable;
		}
		/// <summary>
		/// 获取机构中名称为“领导小组办公室人资部”或“人资部”对应的编码
		/// </summary>
		public static void UpdateByUpGrade()
		{
			DictReport dr = new DictReport();

			// Asks DictReport for report codes using "en". The returned array must have at least
			// two entries, or the indexing below throws.
			string[] deptComCodeForReport = dr.GetDeptComCodeForReport("en");	            

			ReportDBUpdate outPutDal = new ReportDBUpdate();
			// Passes the first two codes to ReportDBUpdate.UpdateByUpGrade in the order they were
			// returned.
			outPutDal.UpdateByUpGrade(deptComCodeForReport[0], deptComCodeForReport[1]);
		}
    }
}
