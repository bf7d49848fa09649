using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 人力资源统计报表（HumanSystem.Report）：公司及其各下级公司的在职员工（主岗位所在组织单元的编码为公司编码或其下级）
	/// 按性别、婚姻状况、年龄段、连续工龄、工作期限、学历、职系分组的人数。每张统计表一行一个公司与一个分组：
	/// CompanyCode、Item、EmpCount（推断：没有调用者显示结果的列）。
	/// </summary>
	public class ReportDB : RowDB
	{
		public ReportDB()
		{
		}

		/// <summary>在职员工、其主岗位所在的组织单元与工作资料</summary>
		private const string EmployeeUnits = @" FROM HM_Employees E
			INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
			INNER JOIN ORG_Position P ON P.ID = PE.PositionID
			INNER JOIN ORG_Unit U ON U.ID = P.UnitID
			LEFT OUTER JOIN HM_Em_WorkInfo W ON W.EM_ID = E.EM_ID
			LEFT OUTER JOIN ORG_Job J ON J.ID = P.JobID
			LEFT OUTER JOIN ORG_JobCategory JC ON JC.ID = J.JobCategoryID
			WHERE E.Status = 1 AND (U.Code = ? OR U.Code LIKE ?)";

		/// <summary>年龄段（推断：25、35、45、55 岁为界）</summary>
		private const string AgeBand = @"CASE WHEN DATEDIFF(year, E.Birthday, GETDATE()) < 25 THEN '25岁以下'
			WHEN DATEDIFF(year, E.Birthday, GETDATE()) < 35 THEN '25-34岁' WHEN DATEDIFF(year, E.Birthday, GETDATE()) < 45 THEN '35-44岁'
			WHEN DATEDIFF(year, E.Birthday, GETDATE()) < 55 THEN '45-54岁' ELSE '55岁以上' END";

		/// <summary>员工的最高学历（Employee.GetEmpDiploma 所读的视图）</summary>
		private const string Diploma = "(SELECT MAX(D.DiplomaType) FROM V_HM_EM_TOPDiplomaDetail D WHERE D.EM_ID = E.EM_ID)";

		/// <summary>公司（及给出的各下级公司）按 item 分组的人数；enterDate 不为空时只计该日及以前入职的员工</summary>
		private static DataTable Stat(string item, string companycode, string[] companys, object enterDate)
		{
			var codes = new ArrayList();
			codes.Add(companycode);
			if (companys != null)
				codes.AddRange(companys);
			DataTable result = null;
			foreach (string code in codes)
			{
				string sql = "SELECT " + item + " AS Item, COUNT(*) AS EmpCount" + EmployeeUnits
					+ (enterDate == null ? "" : " AND W.EnterDate <= ?") + " GROUP BY " + item + " ORDER BY 1";
				DataTable dt = enterDate == null
					? Select(sql, P("Code", code), P("Code", code + ".%"))
					: Select(sql, P("Code", code), P("Code", code + ".%"), P("EnterDate", (DateTime) enterDate));
				dt.Columns.Add("CompanyCode", typeof(string)).SetOrdinal(0);
				foreach (DataRow row in dt.Rows)
					row["CompanyCode"] = code;
				if (result == null)
					result = dt;
				else
					result.Merge(dt);
			}
			return result;
		}

		public DataTable GetCompanySexStat(Guid companyid, string companycode, string[] companys)
		{
			return Stat("E.Sex", companycode, companys, null);
		}

		public DataTable GetCompanyMarriedStatusStat(Guid companyid, string companycode, string[] companys)
		{
			return Stat("E.MarriedStatus", companycode, companys, null);
		}

		public DataTable GetCompanyAgeStat(Guid companyid, string companycode, string[] companys)
		{
			return Stat(AgeBand, companycode, companys, null);
		}

		public DataTable GetCompanyConWorkTimeStat(Guid companyid, string companycode, string[] companys)
		{
			return Stat("E.ContinueWorkTime", companycode, companys, null);
		}

		public DataTable GetCompanyWorkTerm(Guid companyid, string companycode, string[] companys)
		{
			return Stat("E.WorkTerm", companycode, companys, null);
		}

		public DataTable GetCompanyDiploma(Guid companyid, string companycode, string[] companys)
		{
			return Stat(Diploma, companycode, companys, null);
		}

		public DataTable GetCompanyJobCategoryStat(Guid companyid, string companycode, string[] companys)
		{
			return Stat("JC.Name", companycode, companys, null);
		}

		/// <summary>职系中序号为 index 的职务（推断：index 为 ORG_Job.Index_）</summary>
		public DataTable GetJobName(Guid jobcategoryid, byte index)
		{
			return Select("SELECT ID, Name FROM ORG_Job WHERE JobCategoryID = ? AND Index_ = ? AND IsDelete = 0", P("JobCategoryID", jobcategoryid), P("Index_", index));
		}

		/// <summary>
		/// EMS 报表的员工：报表对象（组织单元编码，空为整个公司）下于 EnterDate 及以前入职的在职员工（推断）
		/// </summary>
		public DataTable GetEmployees(string ReportObject, string CompanyCode, DateTime EnterDate)
		{
			string code = string.IsNullOrEmpty(ReportObject) ? CompanyCode : ReportObject;
			return Select("SELECT E.EM_ID, E.Code, E.Name, E.Sex, E.Birthday, W.EnterDate, U.Code AS UnitCode, U.Name AS UnitName" + EmployeeUnits
				+ " AND W.EnterDate <= ? ORDER BY U.Code, E.Code", P("Code", code), P("Code", code + ".%"), P("EnterDate", EnterDate));
		}

		/// <summary>公司于 EnterDate 及以前入职的在职员工按性别、婚姻状况、年龄段、学历的人数（推断）</summary>
		public DataTable[] GetHrInfoStatDB(string CompanyCode, DateTime EnterDate)
		{
			return new DataTable[]
			{
				Stat("E.Sex", CompanyCode, null, EnterDate), Stat("E.MarriedStatus", CompanyCode, null, EnterDate),
				Stat(AgeBand, CompanyCode, null, EnterDate), Stat(Diploma, CompanyCode, null, EnterDate)
			};
		}

		/// <summary>公司下类别（ORG_Unit.CategoryID）为 UnitType 的在用组织单元</summary>
		public DataTable GetNextUnitDB(string CompanyCode, string UnitType)
		{
			return Select("SELECT * FROM ORG_Unit WHERE Code LIKE ? AND CategoryID = ? AND StatusID = 1 ORDER BY Code",
				P("Code", CompanyCode + ".%"), P("CategoryID", int.Parse(UnitType)));
		}
	}
}
