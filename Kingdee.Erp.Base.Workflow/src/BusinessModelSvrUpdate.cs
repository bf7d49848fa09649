/*
 * Stores and reads rows of t_wf_BusinessObject by building SQL text and passing it to
 * KDDataAccess. BusinessObjectUpdate holds the writes and runs under a required COM+ transaction,
 * while BusinessObjectInfo holds static reads. Every caller value goes through SqlText.Escape
 * before it is placed inside a single-quoted SQL literal, and the writes take their fields from a
 * ListDictionary keyed by names such as Id, Code and Table.
 */
using System;
using System.EnterpriseServices;
using System.Collections.Specialized;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 业务对象定义
    /// </summary>
    [Transaction( TransactionOption.Required )]
    public class BusinessObjectUpdate:ServicedComponent
    {
        public BusinessObjectUpdate()
        {
        }

        /// <summary>
        /// 新增对象目录
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="list"></param>
        [ AutoComplete( true )]
        public void Add(KDConnectionInfo connInfo,ListDictionary list)
        {  
            // A missing key yields null, which Escape turns into an empty string, so that column
            // gets ''. FIsSysData is always written as 1 for rows added here.
            string sql = "insert into t_wf_BusinessObject(fid,fnumber,fname,falias,fbusinesstypeid,FRelativeTable,FAssemblyName,FFullClassName,FIsSysData) \r\n\t\t\t\t\t\t\tvalues('"+SqlText.Escape(list["Id"])+"','"+SqlText.Escape(list["Code"])+"','"+SqlText.Escape(list["Name"])+"','"+SqlText.Escape(list["Alias"])+"','"+SqlText.Escape(list["BusinessTypeID"])+"','"+SqlText.Escape(list["Table"])+"','"+SqlText.Escape(list["AssemblyName"])+"','"+SqlText.Escape(list["ClassName"])+"',1)";
            // With AutoComplete, a normal return votes to commit the surrounding transaction and
            // an exception from ExecuteSQL votes to abort it.
            KDDataAccess.ExecuteSQL(connInfo,sql);
        }

        /// <summary>
        /// 修改对象目录
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="list"></param>
        [ AutoComplete( true )]
        public void Update(KDConnectionInfo connInfo,ListDictionary list)
        {  
            // Rewrites every column that Add sets except fid and FIsSysData; the row is chosen by
            // the Id entry, and an Id matching no row makes the statement affect nothing.
            string sql = "update t_wf_BusinessObject set fnumber ='"+SqlText.Escape(list["Code"])+"',fname='"+SqlText.Escape(list["Name"])+"',falias ='"+SqlText.Escape(list["Alias"])+"',fbusinesstypeid='"+SqlText.Escape(list["BusinessTypeID"])+"',FRelativeTable='"+SqlText.Escape(list["Table"])+"',FAssemblyName='"+SqlText.Escape(list["AssemblyName"])+"',FFullClassName='"+SqlText.Escape(list["ClassName"])+"' where fid='"+SqlText.Escape(list["Id"])+"'";
            KDDataAccess.ExecuteSQL(connInfo,sql);  
        }

        /// <summary>
        /// 删除对象目录
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="id"></param>
        [ AutoComplete( true )]
        public void Delete(KDConnectionInfo connInfo, string id)
        {  
            string sql = "delete from t_wf_BusinessObject where fid='"+SqlText.Escape(id)+"'";
            KDDataAccess.ExecuteSQL(connInfo,sql); 
        }
    }

    /// <summary>
    /// 业务对象定义
    /// </summary>
    [Transaction( TransactionOption.Supported )]
    public class BusinessObjectInfo:ServicedComponent
    {
        public BusinessObjectInfo()
        {
        }

        /// <summary>
        /// 得到对象目录
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="businessTypeId"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetList(KDConnectionInfo connInfo,string businessTypeId)
		{
			string sql = "select * from t_wf_BusinessObject where fbusinesstypeid='" + SqlText.Escape(businessTypeId) + "'";
			return KDDataAccess.GetTable(connInfo,sql);
		}

        /// <summary>
        /// 读出业务对象
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="id"></param>
        /// <returns></returns>
		public static System.Data.DataTable GetBusinessObject(KDConnectionInfo connInfo,string id)
		{
			string sql = "select * from t_wf_BusinessObject where fid='" + SqlText.Escape(id) + "'";
			return KDDataAccess.GetTable(connInfo,sql);
		}

        /// <summary>
        /// 是否存在业务对象
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="tableId"></param>
        /// <returns></returns>
		public static bool IsExist(KDConnectionInfo connInfo,string tableId)
		{
			// Matches on FRelativeTable, not on fid, so the result tells whether any object is
			// linked to the given table value.
			string sql = "select * from t_wf_BusinessObject where FRelativeTable='" + SqlText.Escape(tableId) + "'";
			System.Data.DataTable dt = KDDataAccess.GetTable(connInfo,sql);
			// A null table from GetTable counts as no match instead of throwing.
			return(dt!=null && dt.Rows.Count>0);
		}
    }

    /// <summary>
    /// SQL 字符串值转义
    /// </summary>
    internal sealed class SqlText
    {
        private SqlText()
        {
        }

        public static string Escape(object value)
        {
            // Doubling each quote keeps the value inside its literal, e.g. it's becomes it''s,
            // which the caller wraps as 'it''s'.
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
