/*
 * Turns one source data row into an insert into a history table, following a relation's field
 * mapping. BuildInsertSQL maps each detail's business field to its history field and quotes the
 * values. It then calls the InitOtherFieldValue and UpdateBeforeInsert hooks, so subclasses can
 * add extra columns to nameValueCollection and run work beforehand. The extra columns are written
 * before the mapped ones. BuildUpdateSQL returns an empty string here.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{    
	using System;    
	using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;    
	using System.Data;    
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;    
	using System.Text;    
	using System.Collections.Specialized;        
	/// <summary>    
	/// 解析并执行单条规则（插入） 
	/// </summary>    
	public class ParseRuleInsert : ParseRule
	{        
		#region Fields        
		/// <summary>
		/// Holds the extra column names and values that subclasses fill in InitOtherFieldValue; a
		/// null value is written as SQL null. The collection is not cleared between calls, and Add
		/// on a repeated key joins the values with commas.
		/// </summary>
		protected NameValueCollection nameValueCollection;
		#endregion                
				

		#region Construct               
		///<summary>
		///ParseRuleInsert
		///</summary>
		public ParseRuleInsert(HistoryRelation historyRelation,HistoryRelationDetailCollection historyRelationDetailCollection,Guid emID)
            : base(historyRelation,historyRelationDetailCollection,emID)        
		{       
			nameValueCollection = new NameValueCollection();
		}
		#endregion
		#region Fucntions                                                                                        
		///<summary>    
		///组装生成发布SQL    
		///</summary>    
		protected override string BuildInsertSQL(DataRow dr,TableFieldCollection sourceTableFields)
		{                   
			StringBuilder sb = new StringBuilder();                        
			StringBuilder FieldSb = new StringBuilder();
            StringBuilder FieldValueSb = new StringBuilder();        

			//目标表
			Table goalTable = new Table(_historyRelation.HisTableID);
			string goalTableName = goalTable.SysName;
			TableFieldCollection goalTableFields = goalTable.Fields;

			//组装字段值的集合
			string strSourceFieldName,strGoalFieldName;		

			// GetFieldName resolves each detail's field ID against its own table's fields; an
			// empty name on either side skips the pair.
			foreach(HistoryRelationDetail relationDetail in _historyRelationDetail)
			{
				//获取字段名称
				strSourceFieldName = GetFieldName(sourceTableFields,relationDetail.BusiFieldID);
				strGoalFieldName = GetFieldName(goalTableFields,relationDetail.HisFieldID);
						
				//如果字段不存在，则不处理
				if (strSourceFieldName == "" || strGoalFieldName=="") 
				{
					continue;
				}
                // The source column must exist in dr, or the indexer throws. Values are written as
                // quoted text with single quotes doubled, so O'Neil becomes 'O''Neil', and DBNull
                // becomes an unquoted null.
                if (dr[strSourceFieldName] == System.DBNull.Value)
                {
                    FieldSb.Append(strGoalFieldName);
                    FieldSb.Append(",");
                    FieldValueSb.Append("null");
                    FieldValueSb.Append(",");
                }
                else
                {
                    FieldSb.Append(strGoalFieldName);
                    FieldSb.Append(",");
                    FieldValueSb.Append("'");
                    FieldValueSb.Append(dr[strSourceFieldName].ToString().Replace("'", "''"));
                    FieldValueSb.Append("'");
                    FieldValueSb.Append(",");
                }
			}
            // If no pair was mapped, the hooks are skipped and an empty string is returned.
            if (FieldSb.Length > 0)
            {
                
                //建立默认数据
                InitOtherFieldValue();
                //如果执行Update前有操作的话（如：职位属性,取得-更新的数据也需要改变）
                UpdateBeforeInsert(goalTableName);

                // Drops the trailing comma that each list gets after its last item.
                FieldSb = FieldSb.Remove(FieldSb.Length - 1, 1);
                FieldValueSb = FieldValueSb.Remove(FieldValueSb.Length - 1, 1);
                sb.Append("insert into ");
                sb.Append(goalTableName);
                sb.Append("(");
                string[] keys = nameValueCollection.AllKeys;
                foreach (string key in keys)
                {
                    // Example: keys ID and Flag with mapped columns X and Y give insert into
                    // T(ID,Flag,X,Y) values('…','…','O''Neil',null).
                    sb.Append(key);
                    sb.Append(",");
                }

                sb.Append(FieldSb.ToString());


                sb.Append(") values(");
               
                foreach (string key in keys)
                {
                    string value = nameValueCollection.Get(key);
                    if (value == null)
                    {
                        sb.Append("null");
                        sb.Append(",");
                    }
                    else
                    {
                        sb.Append("'");
                        sb.Append(value);
                        sb.Append("',");
                    }
                }

                sb.Append(FieldValueSb);
                sb.Append(")");
                return sb.ToString();
            }
            return "";
		}
		#endregion

        #region
        /// <summary>
        /// Empty by default, so this class inserts only the mapped columns; UpdateBeforeInsert
        /// likewise does nothing here.
        /// </summary>
        virtual protected void InitOtherFieldValue()
        {
        }
        virtual protected void UpdateBeforeInsert(String goalTableName)
        {
            //什么也不做
        }
		#endregion
        #region 重置版本函数

        protected override string BuildUpdateSQL(DataRow dr, TableFieldCollection sourceTableFields)
        {
            return "";
        }        
        #endregion

	}
}
