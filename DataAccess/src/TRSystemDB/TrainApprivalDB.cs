using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训认可：活动各参训人培训记录（HR_TR_EmpTrainNote）上的能力评价、考试成绩与考试等级。
	/// </summary>
	public class TrainApprivalDB
	{
		private TrainApprivalDB()
		{
		}

		/// <summary>活动的培训记录（ID, EmployeeID, EmployeeName, UnitName, ClassName, AbilityApprival, ExamPoint, ExamRank），按课程、员工。</summary>
		public static DataTable GetTrainApprival(Guid activityID)
		{
			DataTable table;
			DbUtils.RunSelectCommand(@"SELECT N.ID, N.EmployeeID, E.Name AS EmployeeName, U.Name AS UnitName, C.Name AS ClassName,
					N.AbilityAppraisal AS AbilityApprival, N.ExamPoint, N.ExamCode AS ExamRank FROM HR_TR_EmpTrainNote N
					LEFT OUTER JOIN HM_Employees E ON E.EM_ID = N.EmployeeID LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = N.ClassID
					LEFT OUTER JOIN ORG_Position_Employee PE ON PE.EmID = N.EmployeeID AND PE.IsPrimary = 1
					LEFT OUTER JOIN ORG_Position POS ON POS.ID = PE.PositionID LEFT OUTER JOIN ORG_Unit U ON U.ID = POS.UnitID
					WHERE N.ActivityID = ? ORDER BY C.Name, E.Code", out table, DbUtils.MakeGuidInParam("ActivityID", activityID));
			return table;
		}

		/// <summary>
		/// 保存页面表格的各行（ROWGROUP/ROW，列同 GetTrainApprival：第 2 格的值为培训记录 ID，第 4、5 格的文字为
		/// 能力评价与考试成绩，第 6 格的值为考试等级）到该活动的培训记录。
		/// </summary>
		public static void SaveTrainApprival(string xmlData, string activityID)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml("<DATA>" + xmlData + "</DATA>");
			Guid activity = new Guid(activityID);
			foreach (XmlNode row in doc.SelectNodes("DATA/ROWGROUP/ROW"))
			{
				XmlNodeList cells = row.SelectNodes("CELL");
				if (cells.Count < 6)
					continue;
				string point = Attr(cells[4], "text").Trim();
				string rank = Attr(cells[5], "value").Trim();
				DbUtils.RunCommand("UPDATE HR_TR_EmpTrainNote SET AbilityAppraisal = ?, ExamPoint = ?, ExamCode = ? WHERE ID = ? AND ActivityID = ?",
					DbUtils.MakeNVarCharInParam("AbilityAppraisal", Attr(cells[3], "text"), 2000),
					point.Length == 0 ? DbUtils.MakeDecimalInParam("ExamPoint") : DbUtils.MakeDecimalInParam("ExamPoint", decimal.Parse(point, System.Globalization.CultureInfo.InvariantCulture)),
					DbUtils.MakeNVarCharInParam("ExamCode", rank.Length == 0 ? null : rank, 80),
					DbUtils.MakeGuidInParam("ID", new Guid(Attr(cells[1], "value"))), DbUtils.MakeGuidInParam("ActivityID", activity));
			}
		}

		private static string Attr(XmlNode node, string name)
		{
			XmlAttribute attr = node.Attributes[name];
			return attr == null ? "" : attr.Value;
		}
	}
}
