using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 考勤单据流程的公共数据访问：员工信息。
	/// </summary>
	public class ATSWfInfoDB
	{
		/// <summary>
		/// 员工信息（EM_ID, Code, Name, FCardID）；empIDs 为调用方拼好的带引号列表 'id1','id2'，逐个作为参数传入。
		/// </summary>
		public static DataTable GetEmployeeInfoByID(string empIDs)
		{
			ArrayList prams = new ArrayList();
			string marks = "";
			foreach (string part in empIDs.Split(new string[] { "','" }, StringSplitOptions.None))
			{
				string id = part.Trim().Trim('\'').Replace("''", "'");
				Guid guid;
				if (!Guid.TryParse(id, out guid))
					continue;
				marks += (marks.Length == 0 ? "?" : ", ?");
				prams.Add(DbUtils.MakeGuidInParam("EM_ID" + prams.Count, guid));
			}
			if (prams.Count == 0)
				marks = "NULL";
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT E.EM_ID, E.Code, E.Name, B.FCardID FROM HM_Employees E LEFT JOIN HR_ATS_BaseInfo B ON B.FEmpID = E.EM_ID " +
				"WHERE E.EM_ID IN (" + marks + ") ORDER BY E.Code",
				out dataTable, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return dataTable;
		}
	}
}
