using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB
{
	/// <summary>
	/// 个人（员工 HR_CMP_EmployeeCompetency.EM_ID，应聘者 HR_CMP_ApplicantCompetency.ApplicantID）具备的能力：
	/// ID, 人, CompetencyID, LevelID, Comment, IsDefaultSingletonValue。
	/// </summary>
	public class PersonalCompetencyDB : CompetencyEntityDB
	{
		private static PersonalCompetencyDB s_employee;
		private static PersonalCompetencyDB s_applicant;
		private readonly string m_personColumn;

		private PersonalCompetencyDB(string tableName, string personColumn) : base(tableName, "ID")
		{
			m_personColumn = personColumn;
		}

		/// <summary>员工的能力（HR_CMP_EmployeeCompetency，人列 EM_ID）</summary>
		public static PersonalCompetencyDB Employee
		{
			get
			{
				if (s_employee == null)
					s_employee = new PersonalCompetencyDB("HR_CMP_EmployeeCompetency", "EM_ID");
				return s_employee;
			}
		}

		/// <summary>应聘者的能力（HR_CMP_ApplicantCompetency，人列 ApplicantID）</summary>
		public static PersonalCompetencyDB Applicant
		{
			get
			{
				if (s_applicant == null)
					s_applicant = new PersonalCompetencyDB("HR_CMP_ApplicantCompetency", "ApplicantID");
				return s_applicant;
			}
		}

		/// <summary>人列（EM_ID 或 ApplicantID）</summary>
		public string PersonColumn
		{
			get { return m_personColumn; }
		}

		/// <summary>个人的能力：id, categoryName, content, competencyID, realLevelName, LevelID, comment, IsDefaultSingletonValue，按能力类别与编码排列。</summary>
		public DataTable GetPersonalCompetencyList(Guid personID)
		{
			return Select(@"SELECT P.ID AS id, G.Name AS categoryName, C.Content AS content, P.CompetencyID AS competencyID, L.Name AS realLevelName,
					P.LevelID, P.Comment AS comment, P.IsDefaultSingletonValue
					FROM " + TableName + @" P INNER JOIN HR_CMP_Competency C ON C.ID = P.CompetencyID
					LEFT OUTER JOIN HR_CMP_CompetencyCategory G ON G.ID = C.CategoryID
					LEFT OUTER JOIN HR_CMP_CompetencyLevel L ON L.ID = P.LevelID
					WHERE P." + m_personColumn + " = ? ORDER BY G.Code, C.Code", P(m_personColumn, personID));
		}
	}
}
