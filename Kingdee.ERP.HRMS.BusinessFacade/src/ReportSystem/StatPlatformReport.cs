/*
 * Carries a report's name, remark, creator and ID as plain get/set properties. It also offers a
 * static lookup that answers whether a given ID appears in the t_Gartedor_WebPublish table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	public class StatPlatformReport
	{
		private string _name; // 报表名称
		private string _remark;// 备注
		private string _creator;// 创建人
		private string _id;// ID
		/// <summary>
		/// 报表名称
		/// </summary>
		public string Name
		{
			get{return _name;}
            set { _name = value; }
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get{return _remark;}
            set { _remark = value; }
		}
		/// <summary>
		/// 报表创建人
		/// </summary>
		public string Creator
		{
			get{return _creator;}
            set { _creator = value; }
		}
		/// <summary>
		/// ID
		/// </summary>
		public string ID
		{
			get{return _id;}
            set { _id = value; }
		}

		public StatPlatformReport()
		{

		}
		/// <summary>
		/// 是否是统计平台报表
		/// </summary>
		/// <param name="id">ID号</param>
		/// <returns>true,false</returns>
		public static bool IsStatPlatformReport(string id)
		{
			string strSql = "select * from t_Gartedor_WebPublish where fid=@fid";
			DataTable resultTable;
			// The id goes in as the @fid parameter, and a null id is bound as DBNull.Value instead
			// of a null object.
			DbUtils.RunSelectCommand(strSql,out resultTable,new IDbDataParameter[] { new SqlParameter("@fid", (object)id ?? DBNull.Value) });
			// Only the row count is read: one or more matching rows give true, and none gives
			// false.
			if (resultTable.Rows.Count > 0) return true; 
			return false;
		}
	}
}
