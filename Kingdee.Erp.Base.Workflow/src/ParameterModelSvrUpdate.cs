/*
 * Writes rows of t_wf_Parameter from a ListDictionary by building SQL text for KDDataAccess under
 * a required COM+ transaction. Text fields are quoted after SqlText.Escape, while numeric fields
 * go in unquoted after passing through Number.
 */
using System.EnterpriseServices;
using System.Collections.Specialized;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 业务参数定义
    /// </summary>
    [Transaction( TransactionOption.Required )]
    public class ParameterUpdate:ServicedComponent
    {
        public ParameterUpdate()
        {
        }

        /// <summary>
        /// 新增业务参数
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="list"></param>
        [ AutoComplete( true )]
        public void Add(KDConnectionInfo connInfo,ListDictionary list)
        {  
            // fdescription is always written as an empty string here, and Update never sets it.
            // DataType, Sequence and Mode are written bare, so a non-numeric value makes Number
            // throw before any SQL runs, which aborts the transaction.
            string sql = "insert into t_wf_Parameter(fid,fname,falias,fdescription,FDataType,fsequence,FParentID,FInitialValue,FMode) \r\n\t\t\t\t\t\t\tvalues('"+SqlText.Escape(list["Id"])+"','"+SqlText.Escape(list["Name"])+"','"+SqlText.Escape(list["Alias"])+"','',"+Number(list["DataType"])+","+Number(list["Sequence"])+",'"+SqlText.Escape(list["ParentId"])+"','"+SqlText.Escape(list["InitValue"])+"',"+Number(list["Mode"])+")";
            KDDataAccess.ExecuteSQL(connInfo,sql);
        }

        /// <summary>
        /// 修改业务参数
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="list"></param>
        [ AutoComplete( true )]
        public void Update(KDConnectionInfo connInfo,ListDictionary list)
        {  
            string sql = "update t_wf_Parameter set fname ='"+SqlText.Escape(list["Name"])+"',falias='"+SqlText.Escape(list["Alias"])+"',fsequence="+Number(list["Sequence"])+",FDataType="+Number(list["DataType"])+",FInitialValue='"+SqlText.Escape(list["InitValue"])+"',FMode="+Number(list["Mode"])+",FParentID='"+SqlText.Escape(list["ParentId"])+"' where fid='"+SqlText.Escape(list["Id"])+"'";
            KDDataAccess.ExecuteSQL(connInfo,sql);  
        }

        /// <summary>
        /// 删除业务参数
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="parentId"></param>
        [ AutoComplete( true )]
        public void Delete(KDConnectionInfo connInfo,string parentId)
        {  
            // Deletes by FParentID, not fid, so every parameter under the given parent goes in one
            // statement; a parent with none deletes nothing.
            string sql = "delete from t_wf_Parameter where FParentID='"+SqlText.Escape(parentId)+"'";
            KDDataAccess.ExecuteSQL(connInfo,sql); 
        }

        private static string Number(object value)
        {
            // Parsing and printing with the invariant culture keeps '.' as the decimal mark, so
            // 2.5 stays 2.5 instead of 2,5, which would split the SQL value list. Null becomes 0,
            // and a decimal keeps its scale, so 2.50m prints as 2.50.
            return System.Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// 业务参数信息
    /// </summary>
    [Transaction( TransactionOption.Supported )]
    public class ParameterInfo:ServicedComponent
    {
        public ParameterInfo()
        {
        }
    }
}
