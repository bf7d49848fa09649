using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
	/// <summary>
	/// 假期期间（HRMS_VocationPeriod：ID, PeriodName, BeginDate, EndDate, Content）。
	/// 假期额度（HRMS_VocationTypeQuota）以起止日期与期间对应。
	/// </summary>
	public class VocationPeriod
	{
		private const string SelectSql = "SELECT ID, PeriodName, BeginDate, EndDate, Content FROM HRMS_VocationPeriod";

		private DataRow _dataRow;
		private Guid _id;
		private string _name;
		private string _beginDate;
		private string _endDate;
		private string _content;

		public VocationPeriod()
		{
		}

		public VocationPeriod(DataRow dataRow)
		{
			_dataRow = dataRow;
			_id = (Guid)dataRow["ID"];
			_name = DbUtils.GetStringValue(dataRow["PeriodName"]);
			_beginDate = DateString(dataRow["BeginDate"]);
			_endDate = DateString(dataRow["EndDate"]);
			_content = DbUtils.GetStringValue(dataRow["Content"]);
		}

		#region 属性
		public Guid ID { get { return _id; } }
		/// <summary>
		/// 期间名称
		/// </summary>
		public string Name { get { return _name; } set { _name = value; } }
		/// <summary>
		/// 开始日期（短日期串）
		/// </summary>
		public string BeginDate { get { return _beginDate; } set { _beginDate = value; } }
		/// <summary>
		/// 结束日期（短日期串）
		/// </summary>
		public string EndDate { get { return _endDate; } set { _endDate = value; } }
		/// <summary>
		/// 说明
		/// </summary>
		public string Content { get { return _content; } set { _content = value; } }
		#endregion

		#region 静态方法
		/// <summary>
		/// 取得一个假期期间，不存在时为 null
		/// </summary>
		public static VocationPeriod GetVocationPeriod(Guid id)
		{
			DataTable table = Select(SelectSql + " WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
			return table.Rows.Count > 0 ? new VocationPeriod(table.Rows[0]) : null;
		}

		/// <summary>
		/// 所有假期期间，按开始日期排列
		/// </summary>
		public static DataTable VocationPeriodList()
		{
			return Select(SelectSql + " ORDER BY BeginDate");
		}

		/// <summary>
		/// 已选的假期期间；ids 为逗号分隔的 ID 串（可带引号），空串时取全部
		/// </summary>
		public static DataTable VocationPeriodListByIds(string ids)
		{
			IDbDataParameter[] prams = IdParams(ids);
			if (prams.Length == 0)
				return VocationPeriodList();
			return Select(SelectSql + " WHERE ID IN (" + Marks(prams.Length) + ") ORDER BY BeginDate", prams);
		}

		/// <summary>
		/// 期间名称是否已被使用
		/// </summary>
		public static bool IsVocationPeriodNameExist(string name)
		{
			return Count("SELECT COUNT(*) FROM HRMS_VocationPeriod WHERE PeriodName = ?", Text("PeriodName", name)) > 0;
		}

		/// <summary>
		/// 期间名称是否已被 id 以外的期间使用
		/// </summary>
		public static bool IsVocationPeriodNameExist(string name, Guid id)
		{
			return Count("SELECT COUNT(*) FROM HRMS_VocationPeriod WHERE PeriodName = ? AND ID <> ?",
				Text("PeriodName", name), DbUtils.MakeGuidInParam("ID", id)) > 0;
		}

		/// <summary>
		/// 与 [beginDate, endDate] 互相包含的期间，每个为“名称[开始--结束]”，以 &lt;br&gt; 分隔；没有时为空串
		/// </summary>
		public static string PeriodInVocationPeriod(string beginDate, string endDate)
		{
			return PeriodInVocationPeriod(beginDate, endDate, Guid.Empty);
		}

		/// <summary>
		/// 同上，不计期间 id 本身（编辑时）
		/// </summary>
		public static string PeriodInVocationPeriod(string beginDate, string endDate, Guid id)
		{
			DateTime begin = DateTime.Parse(beginDate), end = DateTime.Parse(endDate);
			string names = "";
			foreach (DataRow row in VocationPeriodList().Rows)
			{
				if ((Guid)row["ID"] == id)
					continue;
				DateTime rowBegin = DbUtils.GetDateTimeValue(row["BeginDate"]), rowEnd = DbUtils.GetDateTimeValue(row["EndDate"]);
				if ((begin <= rowBegin && end >= rowEnd) || (begin >= rowBegin && end <= rowEnd))
				{
					VocationPeriod period = new VocationPeriod(row);
					names += (names.Length == 0 ? "" : "<br>") + period.Name + "[" + period.BeginDate + "--" + period.EndDate + "]";
				}
			}
			return names;
		}

		/// <summary>
		/// 包含日期 date 的假期期间，没有时为 null
		/// </summary>
		public static VocationPeriod DateInVocationPeriod(string date)
		{
			DataTable table = Select(SelectSql + " WHERE BeginDate <= ? AND EndDate >= ? ORDER BY BeginDate",
				DbUtils.MakeDateTimeInParam("BeginDate", DateTime.Parse(date).Date),
				DbUtils.MakeDateTimeInParam("EndDate", DateTime.Parse(date).Date));
			return table.Rows.Count > 0 ? new VocationPeriod(table.Rows[0]) : null;
		}

		/// <summary>
		/// 请假的开始日期与结束日期是否落在不同的假期期间（额度按期间计，跨期间的请假不能以一个期间的余额判断）
		/// </summary>
		public static bool DateInDiffVocationPeriod(string beginDate, string endDate, string vocationType)
		{
			VocationPeriod begin = DateInVocationPeriod(beginDate);
			VocationPeriod end = DateInVocationPeriod(endDate);
			if (begin == null || end == null)
				return begin != end;
			return begin.ID != end.ID;
		}

		public static void CreateVocationPeriod(string name, string beginDate, string endDate, string content)
		{
			DbUtils.RunCommand("INSERT INTO HRMS_VocationPeriod (ID, PeriodName, BeginDate, EndDate, Content) VALUES (?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
				Text("PeriodName", name),
				DbUtils.MakeDateTimeInParam("BeginDate", DateTime.Parse(beginDate)),
				DbUtils.MakeDateTimeInParam("EndDate", DateTime.Parse(endDate)),
				Text("Content", content));
		}

		/// <summary>
		/// 以本期间的名称、起止日期与说明保存（编辑时）
		/// </summary>
		public void Update()
		{
			DbUtils.RunCommand("UPDATE HRMS_VocationPeriod SET PeriodName = ?, BeginDate = ?, EndDate = ?, Content = ? WHERE ID = ?",
				Text("PeriodName", _name),
				DbUtils.MakeDateTimeInParam("BeginDate", DateTime.Parse(_beginDate)),
				DbUtils.MakeDateTimeInParam("EndDate", DateTime.Parse(_endDate)),
				Text("Content", _content),
				DbUtils.MakeGuidInParam("ID", _id));
		}

		/// <summary>
		/// 删除期间；ids 为逗号分隔的 ID 串（可带引号）
		/// </summary>
		public static void DeleteVocationPeriod(string ids)
		{
			IDbDataParameter[] prams = IdParams(ids);
			if (prams.Length > 0)
				DbUtils.RunCommand("DELETE FROM HRMS_VocationPeriod WHERE ID IN (" + Marks(prams.Length) + ")", prams);
		}

		/// <summary>
		/// ids 中已有假期额度数据的期间（ID, PeriodName）
		/// </summary>
		public static DataTable HasDataVocationPeriods(string ids)
		{
			IDbDataParameter[] prams = IdParams(ids);
			if (prams.Length == 0)
				return Select(SelectSql + " WHERE 1 = 0");
			return Select("SELECT DISTINCT B.ID, B.PeriodName FROM HRMS_VocationPeriod B INNER JOIN HRMS_VocationTypeQuota A " +
				"ON A.BeginDate = B.BeginDate AND A.EndDate = B.EndDate WHERE B.ID IN (" + Marks(prams.Length) + ")", prams);
		}
		#endregion

		#region 内部方法
		private static string DateString(object value)
		{
			return value == null || value is DBNull ? "" : Convert.ToDateTime(value).ToShortDateString();
		}

		private static IDbDataParameter[] IdParams(string ids)
		{
			ArrayList prams = new ArrayList();
			foreach (string part in (ids == null ? "" : ids).Split(','))
			{
				Guid id;
				if (Guid.TryParse(part.Trim().Trim('\'').Trim(), out id))
					prams.Add(DbUtils.MakeGuidInParam("ID" + prams.Count, id));
			}
			return (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter));
		}

		private static string Marks(int count)
		{
			string marks = "?";
			for (int i = 1; i < count; i++)
				marks += ", ?";
			return marks;
		}

		private static IDbDataParameter Text(string name, string value)
		{
			return DbUtils.MakeNVarCharInParam(name, value, value == null || value.Length < 1 ? 1 : value.Length);
		}

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		private static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}
		#endregion
	}
}
