/*
 * Translates SQL text into a given database server's dialect and caches each result. The two
 * ConvertDBType overloads map between the DbServerType and DB enumerations; any unmapped value
 * throws. ConvertSql converts the server type before calling the shared static translator, and the
 * static cache is shared by all callers.
 */
using System;
using System.Collections;
using Kingdee.BOS.SystemFramework;
using Kingdee.BOS.SystemFramework.Constraint;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// 一些关于Sql语句处理的功能...
	/// </summary>
	public class SqlUtils
	{
		#region 缓冲原来的SQL到新的SQL
		static Hashtable sqlCache=new Hashtable();//SQL缓冲...
		static Translate sqlTran=new Translate();//转换器..

		[CLSCompliant(false)]
		public static DB ConvertDBType(DbServerType serverType){
			switch(serverType){
				case DbServerType.Oracle:return DB.Oracle;
				case DbServerType.SqlServer:return DB.Sqlserver;
				case DbServerType.Sybase:return DB.Sybase;
				case DbServerType.DB2:return DB.DB2;
				default:
					throw new Exception("TODO");
			}
		}

        [CLSCompliant(false)]
		public  static DbServerType ConvertDBType(DB db)
		{
			switch(db){
				case DB.Oracle:return  DbServerType.Oracle;
				case DB.Sqlserver:return  DbServerType.SqlServer;
				case DB.Sybase:return  DbServerType.Sybase;
				case DB.DB2:return  DbServerType.DB2;
				default:
					throw new Exception("TODO");
			}
		}

		public  static string ConvertSql(string original_sql,DbServerType serverType){
			// The key joins the enum name and the SQL text, e.g. "Oracle : SELECT 1", so the same
			// text gets one entry per server type.
			string buffKey=serverType.ToString()+" : "+original_sql;
			if (sqlCache.Contains(buffKey)) {
				return (string)sqlCache[buffKey];
			}
			DB db=ConvertDBType(serverType);
			lock(sqlCache) {
				// Checked again under the lock because another thread may have added the key since
				// the unlocked check; Add would throw on a duplicate.
				if (sqlCache.Contains(buffKey)) {
					return (string)sqlCache[buffKey];
				}
				string newSql=sqlTran.TranSql(original_sql,db);
				sqlCache.Add(buffKey,newSql);
				return newSql;
			}
		}

		#endregion
	}
}
