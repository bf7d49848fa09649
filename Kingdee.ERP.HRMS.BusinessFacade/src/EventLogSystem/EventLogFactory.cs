/*
 * Reads event log entries from HRMS_EventLogEntries, always newest first by TimeGenerated, and
 * looks up a log's ID by name in HRMS_EventLogs. Each method creates its own DbInfo, builds SQL
 * with ? placeholders, binds values through DbUtils and returns the result, so no state is shared
 * apart from the lazily created Instance. GetEventLogIDFromName yields the Guid that the ID-taking
 * GetLogList overloads filter on.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
	public class EventLogFactory
	{
		private static EventLogFactory _instance=null;
		/// <summary>
		/// 获取事件日志实例
		/// </summary>
		public static EventLogFactory Instance
		{
			get
			{
				// Created on first access only; the constructor is public, so other instances can
				// still be made directly.
				if(_instance==null)
				{
					_instance = new EventLogFactory();
				}
				return _instance;
			}
		}
		
		/// <summary>
		/// 默认创建函数
		/// </summary>
		public EventLogFactory()
		{

		}

		/// <summary>
		/// 获取事件日志列表，参数为事件日志id
		/// </summary>
		/// <param name="eventlogID">参数为事件日志id</param>
		/// <returns></returns>
        public DataTable GetLogList(Guid eventlogID)
        {
            DbInfo dbi = new DbInfo();
            // SELECT * returns every column and has no row limit, unlike the overloads below,
            // which return a fixed column list.
            string strSql = @"SELECT * 	FROM HRMS_EventLogEntries A WHERE EventLogID = ?  ORDER BY A.TimeGenerated DESC" ;
            DataTable tb;
            dbi.RunSelectCommand(strSql, out tb,
                DbUtils.MakeGuidInParam("EventLogID", eventlogID));
            return tb;
        }

		/// <summary>
		///  获取事件日志列表，参数为事件日志id和返回的最大记录条数
		/// </summary>
		/// <param name="eventlogID">参数为事件日志id</param>
		/// <param name="maxreturn">访问返回的最大记录数</param>
		/// <returns></returns>	      
		public DataTable GetLogList(Guid eventlogID, int maxreturn)
		{
			DbInfo dbi = new DbInfo();
			// maxreturn is written into the SQL text as the TOP count, e.g. 50 gives "SELECT TOP
			// 50 ...", the 50 newest entries of that log.
			string strSql = @"SELECT TOP " + maxreturn.ToString() + @"	ID, UserAccount, EventLogID, Category, EntryType, Message,  Source, TimeGenerated, TimeWritten  FROM HRMS_EventLogEntries A WHERE EventLogID = ?  ORDER BY A.TimeGenerated DESC" ;
			 DataTable tb;
			 dbi.RunSelectCommand(strSql, out tb, DbUtils.MakeGuidInParam("EventLogID", eventlogID));
			return tb;
		}
		/// <summary>
		///  获取事件日志列表，参数为事件日志id和返回的最大记录条数
		/// </summary>
		/// <param name="eventlogID">参数为事件日志id</param>
		/// <param name="maxreturn">返回的最大记录条数</param>
		/// <param name="searchoption">搜索条件</param>
		/// <returns></returns>	      
		public DataTable GetLogList(Guid eventlogID, int maxreturn, string searchoption)
		{
			DbInfo dbi = new DbInfo();
			// searchoption is inserted verbatim before "AND EventLogID = ?", so it must be a
			// complete condition on the entry columns, e.g. "Category = 1".
			string strSql = @"SELECT TOP " + maxreturn.ToString() + @"	ID, UserAccount, EventLogID, Category, EntryType, Message,  Source, TimeGenerated, TimeWritten  FROM HRMS_EventLogEntries A WHERE " + searchoption + @" AND EventLogID = ?   ORDER BY A.TimeGenerated DESC" ;
			DataTable tb;
			dbi.RunSelectCommand(strSql, out tb,DbUtils.MakeGuidInParam("EventLogID", eventlogID));
			return tb;
		}
		/// <summary>
		///  获取事件日志列表，参数为返回的最大记录条数
		/// </summary>
		/// <param name="maxreturn">访问返回的最大记录数</param>
		/// <returns></returns>	      
		public DataTable GetLogList(int maxreturn)
		{
			DbInfo dbi = new DbInfo();
			string strSql = @"SELECT TOP " + maxreturn.ToString() + @"	ID, UserAccount, EventLogID, Category, EntryType, Message,  Source, TimeGenerated, TimeWritten  FROM HRMS_EventLogEntries A ORDER BY A.TimeGenerated DESC" ;
			DataTable tb;
			// No parameter is bound, so this overload spans entries from all logs.
			dbi.RunSelectCommand(strSql, out tb);
			return tb;
		}
		/// <summary>
		/// 获取事件日志id
		/// </summary>
		/// <param name="evengLogName">事件日志名称</param>
		/// <returns></returns>
		public Guid GetEventLogIDFromName(string evengLogName)
		{
			DbInfo dbi = new DbInfo();
			string strSql = @"
				select ID 
					from HRMS_EventLogs
						where Name = ?
				";           
			// A scalar command returns the ID from the first matching row, and
			// DbUtils.GetGuidValue converts that object to a Guid.
			object o = dbi.RunScalarCommand(strSql,
				DbUtils.MakeNVarCharInParam("Name", evengLogName, 50));
			return DbUtils.GetGuidValue(o);
		}
	}
}
