using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HistoryDB
{
	/// <summary>
	/// 归档数据（HR_HistoryData：ID、Name、DbName 归档库、BackupDate、Operator、Remark）与正在使用归档库的用户
	/// （HR_HistoryLogin：UserID、DataID）。归档即把当前库备份为另一个库，这要由数据库服务器完成：
	/// 这里的 PostgreSQL 不提供，Backup 抛出 NotSupportedException。
	/// </summary>
	public class HistoryDataDB : RowDB
	{
		public HistoryDataDB()
		{
		}

		public static DataTable List()
		{
			return Select("SELECT * FROM HR_HistoryData ORDER BY BackupDate DESC");
		}

		public static void Delete(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HR_HistoryLogin WHERE DataID = ?", P("DataID", id));
			DbUtils.RunCommand("DELETE FROM HR_HistoryData WHERE ID = ?", P("ID", id));
		}

		public void Backup(string name, Guid userId, string remark, string connString)
		{
			throw new NotSupportedException("Archiving copies the database on the database server, which this installation does not offer.");
		}

		/// <summary>用户改用归档库，返回归档库名</summary>
		public string SwitchToOldDB(Guid dataId, string connString, Guid userId)
		{
			DbUtils.RunCommand("DELETE FROM HR_HistoryLogin WHERE UserID = ?", connString, P("UserID", userId));
			DbUtils.RunCommand("INSERT INTO HR_HistoryLogin (UserID, DataID) VALUES (?, ?)", connString, P("UserID", userId), P("DataID", dataId));
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT DbName FROM HR_HistoryData WHERE ID = ?", connString, P("ID", dataId)));
		}

		/// <summary>用户回到当前库</summary>
		public void SwitchToNewDB(string baseName, string connString, Guid userId)
		{
			DbUtils.RunCommand("DELETE FROM HR_HistoryLogin WHERE UserID = ?", connString, P("UserID", userId));
		}
	}

	/// <summary>
	/// 归档数据的查询。
	/// </summary>
	public class HistoryDataInfo : RowDB
	{
		public HistoryDataInfo()
		{
		}

		/// <summary>最近一次归档的时间；没有归档时为 DateTime.MinValue。</summary>
		public DateTime GetLastBackupTime()
		{
			return DbUtils.GetDateTimeValue(DbUtils.RunScalarCommand("SELECT MAX(BackupDate) FROM HR_HistoryData"));
		}

		public DataTable GetHistoryData(Guid dataId)
		{
			return Select("SELECT * FROM HR_HistoryData WHERE ID = ?", P("ID", dataId));
		}

		/// <summary>用户正在使用的归档库（DataID、Name、DbName）；用当前库时没有行。</summary>
		public DataTable GetHistoryLoginInfo(Guid userId)
		{
			return Select(@"SELECT L.DataID, D.Name, D.DbName FROM HR_HistoryLogin L INNER JOIN HR_HistoryData D ON D.ID = L.DataID
					WHERE L.UserID = ?", P("UserID", userId));
		}

		/// <summary>归档文件的目录（t_SystemProfile 的 HR / BackupDir）</summary>
		public string GetBackupDirPath(string connString)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FValue FROM t_SystemProfile WHERE FCategory = 'HR' AND FKey = 'BackupDir'", connString));
		}
	}
}
