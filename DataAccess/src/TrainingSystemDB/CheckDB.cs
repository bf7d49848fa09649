using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Check, TR_CheckDetail：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class CheckDBInfo : ItemDB
	{
		public Guid GetProcInstId(Guid id)
		{
			return GetGuid("TR_Check", id, "ProcInstId");
		}

		public DateTime GetAppTime(Guid id)
		{
			return GetDateTime("TR_Check", id, "AppTime");
		}

		public string GetLocation(Guid id)
		{
			return GetString("TR_Check", id, "Location");
		}

		public int GetStatus(Guid id)
		{
			return GetInt("TR_Check", id, "Status");
		}

		/// <summary>考核单的明细（TR_CheckDetail，ID 列）。</summary>
		public DataTable GetDetails(Guid id)
		{
			return Select("SELECT ID FROM TR_CheckDetail WHERE CheckID = ?", id);
		}

		public Guid GetApplicantID(Guid id)
		{
			return GetGuid("TR_Check", id, "ApplicantID");
		}
	}

	/// <summary>
	/// 更新 TR_Check, TR_CheckDetail：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class CheckDBUpdate : ItemDB
	{

	}
}
