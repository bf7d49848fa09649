using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_TrainingProgram：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class TrainingProgramDBInfo : ItemDB
	{
		public DateTime GetEndTime(Guid id)
		{
			return GetDateTime("TR_TrainingProgram", id, "EndTime");
		}

		public DateTime GetAcceptTime(Guid id)
		{
			return GetDateTime("TR_TrainingProgram", id, "AcceptTime");
		}

		public short GetStatus(Guid id)
		{
			return GetShort("TR_TrainingProgram", id, "Status");
		}

		public string GetCompanyCode(Guid id)
		{
			return GetString("TR_TrainingProgram", id, "CompanyCode");
		}

		public DateTime GetStartTime(Guid id)
		{
			return GetDateTime("TR_TrainingProgram", id, "StartTime");
		}

		public DataTable GetTrainingPrograms(string code)
		{
			return Select("SELECT ID FROM TR_TrainingProgram WHERE CompanyCode = ? AND COALESCE(IsCopy, 0) = 0 ORDER BY StartTime", code);
		}

		public DataTable GetTrainingPrograms(string code, short status)
		{
			return Select("SELECT ID FROM TR_TrainingProgram WHERE CompanyCode = ? AND COALESCE(IsCopy, 0) = 0 AND Status = ? ORDER BY StartTime", code, status);
		}

		/// <summary>公司最近一期实施计划的结束时间；没有时为 DateTime.MinValue。</summary>
		public DateTime GetLastTime(string code)
		{
			return DbUtils.GetDateTimeValue(Scalar("SELECT MAX(EndTime) FROM TR_TrainingProgram WHERE CompanyCode = ? AND COALESCE(IsCopy, 0) = 0", code));
		}

		/// <summary>
		/// 除 id 外、与 dt 相邻的实施计划：type 为 0 时取 dt 之前最近的结束时间，否则取 dt 之后最近的开始时间。
		/// </summary>
		public DateTime GetLastTime(string code, Guid id, DateTime dt, int type)
		{
			string sql = type == 0
				? "SELECT MAX(EndTime) FROM TR_TrainingProgram WHERE CompanyCode = ? AND ID <> ? AND COALESCE(IsCopy, 0) = 0 AND EndTime <= ?"
				: "SELECT MIN(StartTime) FROM TR_TrainingProgram WHERE CompanyCode = ? AND ID <> ? AND COALESCE(IsCopy, 0) = 0 AND StartTime >= ?";
			return DbUtils.GetDateTimeValue(Scalar(sql, code, id, dt));
		}
	}

	/// <summary>
	/// 更新 TR_TrainingProgram：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class TrainingProgramDBUpdate : ItemDB
	{
		public void SetStartTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingProgram", id, "StartTime", value);
		}

		public void SetEndTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingProgram", id, "EndTime", value);
		}

		public void SetAcceptTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingProgram", id, "AcceptTime", value);
		}

		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_TrainingProgram", id, "Status", value);
		}

		public Guid CreateTrainingProgram(string code, DateTime startTime, DateTime endTime)
		{
			return Insert("TR_TrainingProgram", "StartTime", startTime, "EndTime", endTime, "Status", (short)0, "CompanyCode", code, "IsCopy", 0);
		}

		public void DropTrainingProgram(Guid id)
		{
			Delete("TR_TrainingProgram", id);
		}
	}
}
