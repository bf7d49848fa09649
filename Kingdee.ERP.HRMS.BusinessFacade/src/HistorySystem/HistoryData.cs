/*
 * Offers static entry points for history database backups: list them, back up, delete, get the
 * last backup time and the backup folder, and switch between the data center database and a
 * backup. Each call creates a fresh HistoryDataDB or HistoryDataInfo, or calls a static
 * HistoryDataDB member, and passes the arguments straight through. An instance holds only an id or
 * a cached row. Its Name, BackupDate, Operator and Remark properties, as well as Restore and Drop,
 * throw.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HistoryDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	/// <summary>
	/// 历史数据库类
	/// </summary>
	public class HistoryData
	{
		/// <summary>
		/// This is set only by the DataRow constructor.
		/// </summary>
		protected DataRow RowCache;

		/// <summary>
		/// 实例化 HistoryData 类
		/// </summary>
		public HistoryData(Guid ID)
		{
			// Only the id is stored here; no record is read.
			this.m_id = ID;
		}

		public HistoryData(DataRow row)
		{
			// The id is not taken from the row, so ID stays Guid.Empty after this constructor.
			RowCache = row;
		}


		/// <summary>
		/// 历史数据库的ID
		/// </summary>
		public Guid ID
		{
			get { return m_id; }
			set { m_id = value; }
		}
		private Guid m_id;

		/// <summary>
		/// 历史数据库的名字
		/// </summary>
		public string Name
		{
			// Both accessors of this property throw, and so do those of BackupDate, Operator and
			// Remark.
			get
			{
				throw new Exception("To do!");
			}
			set
			{
				throw new Exception("To do!");
			}
		}

		/// <summary>
		/// 备份日期
		/// </summary>
		public DateTime BackupDate
		{
			get
			{
				throw new Exception("To do!");
			}
			set
			{
				throw new Exception("To do!");
			}
		}		
		
		/// <summary>
		/// 操作员
		/// </summary>
		public Guid Operator
		{
			get
			{
				throw new Exception("To do!");
			}
			set
			{
				throw new Exception("To do!");
			}
		}

		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get
			{
				throw new Exception("To do!");
			}
			set
			{
				throw new Exception("To do!");
			}
		}

		/// <summary>
		/// Empty body, and no shown member calls it.
		/// </summary>
		protected void Load(Guid ID)
		{
		}


		/// <summary>
		/// 历史数据库的名字
		/// </summary>
		/// <returns>现行数据库名</returns>
		public string Restore()
		{
			throw new Exception("To do!");
		}

		public void Drop()
		{
			throw new Exception("To do!");
		}

		public static DataTable List()
		{
			return HistoryDataDB.List();
		}

        //存储过程备份
        public static void Backup(string name, System.Guid userId, string remark, string connString)
        {
            // A new HistoryDataDB is created for each backup. The name, user, remark and
            // connection string go through unchanged.
            HistoryDataDB TheDB = new HistoryDataDB();
            TheDB.Backup(name, userId, remark, connString);

        }

 
        /// <summary>
        /// 删除数据库备份
        /// </summary>
        /// <param name="ID_list">数据库备份记录标识</param>
        public static void Delete(Guid ID_list)
        {
            // Deletes the single backup record with the given id.
            HistoryDataDB.Delete(ID_list);
        }

        /// <summary>
        /// 获取数据中心数据库最后一次备份的时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetLastBackupTime()
        {
            HistoryDataInfo theInfo = new HistoryDataInfo();
            DateTime theDateTime = theInfo.GetLastBackupTime();
            return theDateTime;
        }


        /// <summary>
        /// 获取数据中心历史备份数据。
        /// </summary>
        /// <param name="dataId"></param>
        /// <returns></returns>
        public static DataTable GetHistoryData(Guid dataId)
        {
            HistoryDataInfo theInfo=new HistoryDataInfo();
            return theInfo.GetHistoryData(dataId);
        }


        /// <summary>
        /// 切换到旧数据库
        /// </summary>
        /// <param name="dataId"></param>
        /// <param name="connString"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static string SwitchToOldDB(Guid dataId,string connString, Guid userId)
        {
            HistoryDataDB TheDB = new HistoryDataDB();
            // The string returned by the data layer is handed back to the caller unchanged.
            string currentBase = TheDB.SwitchToOldDB(dataId,connString, userId);
            return currentBase;
        }

        /// <summary>
        /// 获取备份库信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static DataTable GetHistoryLoginInfo(Guid userId)
        {
            HistoryDataInfo theInfo = new HistoryDataInfo();
            return theInfo.GetHistoryLoginInfo(userId);
        }

        /// <summary>
        /// 切换回数据中心库
        /// </summary>
        /// <param name="baseName"></param>
        /// <param name="connString"></param>
        /// <param name="userId"></param>
        public static void SwitchToNewDB(string baseName, string connString, Guid userId)
        {
            HistoryDataDB TheDB = new HistoryDataDB();
            // Takes a database name and a connection string and passes them, with the user id, to
            // a new HistoryDataDB.
            TheDB.SwitchToNewDB(baseName, connString, userId);
        }

        /// <summary>
        /// 获取备份文件路径
        /// </summary>
        /// <returns></returns>
        public static string GetBackupDirPath(string connString)
        {
            HistoryDataInfo theInfo = new HistoryDataInfo();
            // The folder path comes from HistoryDataInfo, using the given connection string.
            return theInfo.GetBackupDirPath(connString);
        }

	}
}
