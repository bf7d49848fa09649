/*
 * Builds the SQL that copies one business-table row into a history table, for a ParseRule subclass
 * that only produces updates. The SET clause is built from the relation's detail mappings: each
 * business field's value in the row goes to its paired history field. The WHERE clause is the
 * relation's HisWhere text, with every @field placeholder replaced by a value from the same row.
 * The relation and detail collection come from the base constructor, and BuildInsertSQL returns an
 * empty string, so no inserts are generated.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Text;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Process;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	public class ParseRuleUpdate : ParseRule
	{
		public ParseRuleUpdate(HistoryRelation historyRelation, HistoryRelationDetailCollection historyRelationDetailCollection, Guid emID) : base(historyRelation, historyRelationDetailCollection, emID)
		{
		}

		protected override string BuildUpdateSQL(DataRow dr, TableFieldCollection sourceTableFields)
		{
			StringBuilder sb = new StringBuilder();
            StringBuilder sbFiled = new StringBuilder();
            // The history table's system name and field list are looked up from the relation's
            // HisTableID.
            Table hisTable = new Table(_historyRelation.HisTableID);
            string hisTableName = hisTable.SysName;

            TableFieldCollection hisTableFields = hisTable.Fields;
 
            foreach (HistoryRelationDetail detail in _historyRelationDetail)
            {
                // A mapping is used only when both its business field and its history field
                // resolve to a non-empty name.
                string busiFileldName = this.GetFieldName(sourceTableFields, detail.BusiFieldID);
                string hisFieldName = this.GetFieldName(hisTableFields, detail.HisFieldID);
                if(busiFileldName != "" && hisFieldName != "")
                {
                    // DBNull becomes an unquoted null. Any other value becomes a quoted string
                    // with apostrophes doubled, and numbers or dates are rendered by ToString() in
                    // the current culture.
                    if(dr[busiFileldName] == System.DBNull.Value)
                    {
                        sbFiled.Append(hisFieldName);
                        sbFiled.Append("=");
                        sbFiled.Append("null");
                        sbFiled.Append(",");
                    }
                    else
                    {
                        sbFiled.Append(hisFieldName);
                        sbFiled.Append("=");
                        sbFiled.Append("'");
                        sbFiled.Append(dr[busiFileldName].ToString().Replace("'", "''"));
                        sbFiled.Append("'");
                        sbFiled.Append(",");
                    }                                             
                }
            }
            if (sbFiled.Length > 0)
            {
                // Drops the trailing comma. For example, "A='1',B=null," becomes "A='1',B=null".
                sbFiled = sbFiled.Remove(sbFiled.Length - 1, 1);

                sb.Append("update ");
                sb.Append(hisTableName);
                sb.Append(" set ");
                sb.Append(sbFiled.ToString());
                sb.Append(" ");
                sb.Append(this.ReplaceUpdateSQLWhere(dr, sourceTableFields, hisTableFields));

                return sb.ToString();
            }
            // An empty string means no mapping matched, which is the same as what BuildInsertSQL
            // returns.
            return "";
		}

        private string ReplaceUpdateSQLWhere(DataRow dr, TableFieldCollection sourceTableFields, TableFieldCollection goalTableFields)
        {
            
            string exeSql = _historyRelation.HisWhere;
            while(true)
            {
                // Repeats until no '@' remains. Each placeholder runs from '@' up to the next
                // apostrophe, so it must sit inside quotes, as in FEmpID='@FEmpID'. An '@' with no
                // later apostrophe makes Substring throw.
                int begin = exeSql.IndexOf("@");
                if (begin == -1)
                {
                    break;
                }
                int end = exeSql.IndexOf("'", begin);
                string replaceField = exeSql.Substring(begin, end - begin);
                string goalFieldName = replaceField.Substring(1, replaceField.Length - 1);
                string sourceFieldName = "";
                // The name after '@' is treated as a history field and matched case-insensitively
                // against the mapped history fields. For example, '@FEmpID' finds the detail whose
                // history field is FEmpID and takes the value from its business column.
                foreach (HistoryRelationDetail detail in _historyRelationDetail)
                {
                    string tempGoalFieldName = this.GetFieldName(goalTableFields, detail.HisFieldID);
                    if(tempGoalFieldName.ToLower() == goalFieldName.ToLower())
                    {
                        sourceFieldName = this.GetFieldName(sourceTableFields, detail.BusiFieldID);
                        break;
                    }
                }
                string value = "";
                if (sourceFieldName == "")
                {
                    // If no mapping names this field, the row column with the same name is used. A
                    // missing column makes the DataRow indexer throw.
                    value = dr[goalFieldName].ToString().Replace("'", "''");
                    // Replace substitutes every occurrence of this placeholder at once, so a
                    // repeated placeholder is handled in a single pass.
                    exeSql = exeSql.Replace(replaceField , value);

                }
                else
                {
                    value = dr[sourceFieldName].ToString().Replace("'", "''");
                    exeSql = exeSql.Replace(replaceField, value);
                }
                
            }
            return exeSql;
        }

        protected override string BuildInsertSQL(DataRow dr, TableFieldCollection sourceTableFields)
        {
            // Inserts are never generated: the update rule always returns an empty insert
            // statement.
            return "";
        }
	}
}
