/*
 * Writes rows of the t_wf_Method table inside a COM+ transaction, which it joins if the caller has
 * one and starts otherwise. The record fields come from a ListDictionary under the keys Id, Name,
 * Alias, Description, Sequence and Static. Text fields are bound as string parameters built by one
 * shared helper. The two integer fields are converted and written into the SQL text.
 */
using System;
using Kingdee.BOS;
using Kingdee.ERP.HRMS.Data;
using System.EnterpriseServices;
using System.Collections.Specialized;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
    // 插入，更新，删除方法
    [Transaction(TransactionOption.Required)]
    public class MethodUpdate: ServicedComponent
    {
        public MethodUpdate ()
        {
        }

        /// <summary>
        /// AutoComplete votes to commit the transaction when the method returns and to abort it
        /// when it throws. The return type is always written as 0. A missing Sequence or Static key
        /// gives null, which Convert.ToInt32 turns into 0.
        /// </summary>
        [AutoComplete]
        public void Add (KDConnectionInfo connInfo,ListDictionary list)
        {
            string sql = @"insert into t_wf_Method(fid,fname,falias,fdescription,freturntype,fsequence,FIsStatic) 
							values(@Id,@Name,@Alias,@Description,0," + Convert.ToInt32(list["Sequence"]) + @"," + Convert.ToInt32(list["Static"]) + @")";
            KDDataAccess.ExecuteSQL(connInfo, sql,
                MakeStringParam(connInfo, "@Id", list["Id"]),
                MakeStringParam(connInfo, "@Name", list["Name"]),
                MakeStringParam(connInfo, "@Alias", list["Alias"]),
                MakeStringParam(connInfo, "@Description", list["Description"]));
        }
        [AutoComplete]
        public void Update (KDConnectionInfo connInfo,ListDictionary list)
        {
            // Only the text columns are bound as parameters, and the Id parameter selects the row.
            // Sequence and Static are converted and written into the SQL text, in the same way as
            // in Add.
            string sql = @"update t_wf_Method set fname =@Name,fdescription=@Description,falias=@Alias,fsequence="
                + Convert.ToInt32(list["Sequence"]) + @",FIsStatic=" + Convert.ToInt32(list["Static"]) + @" where fid=@Id";
            KDDataAccess.ExecuteSQL(connInfo, sql,
                MakeStringParam(connInfo, "@Name", list["Name"]),
                MakeStringParam(connInfo, "@Description", list["Description"]),
                MakeStringParam(connInfo, "@Alias", list["Alias"]),
                MakeStringParam(connInfo, "@Id", list["Id"]));
        }
        [AutoComplete]
        public void Delete (KDConnectionInfo connInfo,string id)
        {
            string sql = "delete from t_wf_Method where fid=@Id";
            KDDataAccess.ExecuteSQL(connInfo, sql, MakeStringParam(connInfo, "@Id", id));
        }

        /// <summary>
        /// Convert.ToString turns a null value into an empty string, so a missing key is sent as an
        /// empty string. The declared size is the text length but at least 1. For example, "abc"
        /// gives size 3 and an empty value gives size 1.
        /// </summary>
        private static KDParameter MakeStringParam (KDConnectionInfo connInfo, string name, object value)
        {
            string stringValue = Convert.ToString(value);
            KDParameter para = new KDParameter(name, KDDataType.KDString, Math.Max(stringValue.Length, 1), connInfo.DataBaseType);
            para.Value = stringValue;
            return para;
        }
    }
}
