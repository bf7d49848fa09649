using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MyHRDB
{
	/// <summary>
	/// 我的团队（MyHR.MyTeam、MyHRBase）的数据访问。Heads、Widths、Aligns 描述最近一次列表查询的列
	/// （以制表符分隔的列标题、列宽与对齐）。
	/// </summary>
	public class MyTeamDB
	{
		public string Heads = "";
		public string Widths = "";
		public string Aligns = "";

		public MyTeamDB()
		{
		}

		/// <summary>
		/// 用户对应的员工ID（字符串）；用户没有对应员工时为空串。
		/// </summary>
		public string GetEMIDByUserID(Guid userID)
		{
			object emid = DbUtils.RunScalarCommand("SELECT FEmpID FROM HRMS_Users WHERE ID = ?", DbUtils.MakeGuidInParam("ID", userID));
			return emid == null || Convert.IsDBNull(emid) ? string.Empty : emid.ToString();
		}
	}
}
