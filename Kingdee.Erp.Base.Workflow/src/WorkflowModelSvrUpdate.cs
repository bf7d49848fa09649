/*
 * Writes rows of t_wf_Operate through SQL text passed to KDDataAccess under a required COM+
 * transaction. Text values are quoted after SqlText.Escape, numeric ones are printed by Number,
 * and AutoComplete commits on a normal return and aborts when a method throws.
 */
using System.EnterpriseServices;
using System.Collections.Specialized;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 业务操作定义
    /// </summary>
    [Transaction( TransactionOption.Required )]
    public class OperateUpdate:ServicedComponent
    {
        public OperateUpdate()
        {
        }

        /// <summary>
        /// 新增业务操作
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="list"></param>
        [ AutoComplete( true )]
        public void Add(KDConnectionInfo connInfo,ListDictionary list)
        {  
            // FBusinessObjectID is taken from the BizObjId key and written only here; Update
            // leaves it as inserted, so an operation cannot be moved to another object through
            // Update. OperateType and Sequence are the only unquoted values.
            string sql = "insert into t_wf_Operate(fid,fname,foperatetype,fdescription,FBusinessObjectID,falias,ftargeturl,fbomethodid,fsequence) \r\n\t\t\t\t\t\t\tvalues('"+SqlText.Escape(list["Id"])+"','"+SqlText.Escape(list["Name"])+"',"+Number(list["OperateType"])+",'"+SqlText.Escape(list["Description"])+"','"+SqlText.Escape(list["BizObjId"])+"','"+SqlText.Escape(list["Alias"])+"','"+SqlText.Escape(list["Url"])+"','"+SqlText.Escape(list["MethodId"])+"',"+Number(list["Sequence"])+")";
            KDDataAccess.ExecuteSQL(connInfo,sql);
        }

        /// <summary>
        /// 修改业务操作
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="list"></param>
        [ AutoComplete( true )]
        public void Update(KDConnectionInfo connInfo,ListDictionary list)
        {  
            string sql = "update t_wf_Operate set fname ='"+SqlText.Escape(list["Name"])+"',fdescription='"+SqlText.Escape(list["Description"])+"',falias='"+SqlText.Escape(list["Alias"])+"',foperatetype="+Number(list["OperateType"])+",ftargeturl='"+SqlText.Escape(list["Url"])+"',fsequence="+Number(list["Sequence"])+",fbomethodid='"+SqlText.Escape(list["MethodId"])+"' where fid='"+SqlText.Escape(list["Id"])+"'";
            KDDataAccess.ExecuteSQL(connInfo,sql);  
        }

        /// <summary>
        /// 删除业务操作
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="id"></param>
        [ AutoComplete( true )]
        public void Delete(KDConnectionInfo connInfo,string id)
        {  
            // Removes only the operation whose fid equals id, unlike the parameter Delete, which
            // matches on the parent.
            string sql = "delete from t_wf_Operate where fid='"+SqlText.Escape(id)+"'";
            KDDataAccess.ExecuteSQL(connInfo,sql); 
        }

        private static string Number(object value)
        {
            // Same conversion as in ParameterUpdate: invariant culture on both sides, null gives
            // 0, and text such as "abc" throws FormatException before the statement is built.
            return System.Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// 业务操作信息
    /// </summary>
    [Transaction( TransactionOption.Supported )]
    public class OperateInfo:ServicedComponent
    {
        public OperateInfo()
        {
        }
    }
}
