/*
 * Wraps a saved query record and builds ad-hoc employee queries over tables and fields described
 * by metadata. An instance is bound to a record ID that is checked at construction, and it
 * forwards drop, update and info calls to QueryDB or QueryDBUpdate under that ID. The static
 * GetResult overloads turn comma-separated table and field GUID lists into Table and TableField
 * objects. They pass these to the matching BuildSql overload, which composes a select over
 * HM_Employees with left joins, and run the resulting text through QueryDB.ResultDB. The scheme
 * methods read HM_TreeQueryScheme with a single positional parameter, or hand writes to
 * QueryDBUpdate.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using HumanSystemDB = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.Data;
#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class Query
    {
        /// <summary>
        /// m_id is assigned only in the constructor, and only after Exists has confirmed the
        /// record.
        /// </summary>
        private Guid m_id;

        public Query(Guid id)
        {
            // An unknown ID throws before any field is set, so an instance never holds an ID that
            // was missing when it was constructed.
            if (!Exists(id))
            {
                throw new Exception(HRResource.GetResource("query对象不存在！", "009004027361"));
            }

            m_id = id;
        }

        /// <summary>
        /// Every entry in showtbfids, and in a non-empty selectedtbids, must be a well-formed GUID,
        /// because new Guid throws on anything else. Conditions are separated by '~', and each one
        /// is a comma-separated group of six fields that BuildSql reads.
        /// </summary>
        public static DataTable GetResult(string selectedtbids, string showtbfids, string conditions, bool indue,string _rsql)
        {
            string[] showfields = showtbfids.Split(',');
            string[] conds = conditions.Split('~');
            TableCollection tabs = new TableCollection();

            if (selectedtbids != "")
            {
                string[] ids = selectedtbids.Split(',');

                foreach (string id in ids)
                {
                    Table tab = new Table(new Guid(id));
                    tabs.Add(tab);
                }
            }

            TableFieldCollection viewfields = new TableFieldCollection();

            foreach (string id in showfields)
            {
                TableField viewtf = TableField.GetTableField(new Guid(id));
                viewfields.Add(viewtf);
            }

            string sql = BuildSql(tabs, viewfields, conds, indue,_rsql);
            try
            {
                DataTable result = HumanSystemDB.QueryDB.ResultDB(sql);
                return result;
            }
            catch
            {
                // If the query fails, the exception that is thrown carries the generated SQL text
                // as its message, and the original exception is not passed along.
                throw new Exception(sql);
            }
        }

        public Guid ID
        {
            get { return m_id; }
        }

        public static bool Exists(Guid id)
        {
            return HumanSystemDB.QueryDB.Exists(id);
        }

        /// <summary>
        /// Only text that is blank, "and" or "or" is accepted once parentheses are removed and case
        /// is ignored. For example, "((" reduces to "" and passes, ") AND" reduces to "and" and
        /// passes, and "1=1" fails.
        /// </summary>
        private static bool IsSafeConditionPart(string part)
        {
            string rest = part.Replace("(", "").Replace(")", "").Trim().ToLower();
            return rest == "" || rest == "and" || rest == "or";
        }

        /// <summary>
        /// The operator is trimmed and lowercased before comparison, so " LIKE " passes and "in" or
        /// "between" fail.
        /// </summary>
        private static bool IsSafeOperator(string sign)
        {
            string op = sign.Trim().ToLower();
            return op == "=" || op == "<>" || op == "!=" || op == ">" || op == "<"
                || op == ">=" || op == "<=" || op == "like" || op == "not like";
        }

        /// <summary>
        /// Builds the SQL string in this order: the select list, the FROM clause with the
        /// selected-table joins followed by the reference joins, the bracketed condition text, the
        /// employee status filter, and an optional subquery restricting EM_ID.
        /// </summary>
        private static string BuildSql(TableCollection tbs, 
            TableFieldCollection viewtfs, 
            string[] conditions, bool indue,string rightsql)
        {

            string strSql, strFrom, strWhere;
            string strJoin = "";
            string moreTab = "";
            TableCollection sonTbCollection = new TableCollection();

            // The select list always starts with EM_ID aliased as 'ID'. Each view field then adds
            // a column with a trailing comma and is aliased by its display Name.
            strSql = "select distinct HM_Employees.EM_ID  'ID',";
            strFrom = " from HM_Employees ";
            strWhere = " where ";

            Guid MainTableID = new Guid("{F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F}");//人员信息表
            foreach (TableField tf in viewtfs)
            {
                Table tb = tf.Table;

                if (tf.RefField == null)
                {
                    string temp = tb.SysName + ".[" + tf.SysName + "] '" + tf.Name + "' ,";
                    strSql += temp;
                }
                else
                {
                    // A reference field shows the display field of the referenced table instead of
                    // its own value, but keeps its own Name as the alias. Its table is joined on
                    // the referencing column equal to RefField, unless the referenced table is
                    // MainTableID, which is already in FROM.
                    TableField reftf = tf.RefDisplayField;
                    Table reftab = reftf.Table;

                    string temp = reftab.SysName + ".[" + reftf.SysName + "] '" + tf.Name + "' ,";

                    strSql += temp;

                    if (reftab.ID != MainTableID)
                    {
                        strJoin += " left join " + reftab.SysName + " on " + tf.Table.SysName + ".[" + tf.SysName +
                                  "]=" + reftab.SysName + ".[" + tf.RefField.SysName + "]";
                    }
                }
            }
            // Only the last comma is removed. With no view fields, that is the comma after 'ID',
            // so the select list still contains the ID column.
            strSql = strSql.Remove(strSql.LastIndexOf(","), 1);

            Guid PhotoTableID = new Guid("{1BD55F2A-CBE3-40B0-9030-29651BB76B0D}");//员工照片信息表

            foreach (Table tb in tbs)
            {

                // Each selected table other than MainTableID is left-joined. The join condition
                // comes from the first of its fields whose RefField ID equals PhotoTableID, and
                // the loop stops at that field.
                if (tb.ID != MainTableID)
                {
                    strFrom = strFrom + " left join " + tb.SysName + " on  ";

                    foreach (TableField tf in tb.Fields)
                    {
                        if (tf.RefField != null && tf.RefField.ID == PhotoTableID)
                        {
                            strFrom += "HM_Employees.EM_ID=" + tb.SysName + ".[" + tf.SysName + "]";
                            break;
                        }
                    }
                }
            }
            // The reference-field joins are placed after all selected-table joins in the FROM
            // clause.
            strFrom += strJoin;

            if (sonTbCollection.Count > 0)
            {
                foreach (Table tb in sonTbCollection)
                {
                    string temp = " , " + tb.SysName + " ";
                    strFrom += temp;
                }            
            }

            string strCondition = "";

            // Each condition's six comma fields are: an opening part, a field GUID, an operator, a
            // value, and two closing or connector parts. For example, "(,<guid>,=,Smith,),and"
            // becomes "( T.[Col]  = 'Smith' ) and ". A condition with fewer than six fields throws
            // an index exception, and so does an empty conditions string, which still splits into
            // one empty part.
            foreach (string s in conditions)
            {
                string[] temp = s.Split(',');
                Guid tempGuid = new Guid(temp[1]);

                TableField tf = TableField.GetTableField(tempGuid);
                // The GUID is replaced by the table-qualified, bracketed column name taken from
                // the field metadata.
                temp[1] = tf.Table.SysName + ".[" + tf.SysName + "] ";

                string sign = temp[2];
                string value = temp[3];

                // Any part outside the accepted operators or connectors rejects the whole request
                // with an ArgumentException before any SQL is run.
                if (!IsSafeOperator(sign) || !IsSafeConditionPart(temp[0])
                    || !IsSafeConditionPart(temp[4]) || !IsSafeConditionPart(temp[5]))
                {
                    throw new ArgumentException("conditions");
                }

                // The substring test matches both "like" and "not like". The value is wrapped as a
                // contains pattern with single quotes doubled, so O'Neil becomes '%O''Neil%'.
                if (sign.ToLower().IndexOf("like") != -1)
                {
                    temp[3] = " '%" + value.Replace("'", "''") + "%' ";
                }
                else if (tf.DataType == SqlDbType.UniqueIdentifier
                      || tf.DataType == SqlDbType.NVarChar
                      || tf.DataType == SqlDbType.NChar
                      || tf.DataType == SqlDbType.Char
                      || tf.DataType == SqlDbType.DateTime
                      || tf.DataType == SqlDbType.VarChar
                      || tf.DataType == SqlDbType.SmallDateTime)
                {
                    // GUID, character and date columns are quoted as literals, with embedded
                    // single quotes doubled.
                    temp[3] = " '" + value.Replace("'", "''") + "' ";
                }
                else
                {
                    double parsedNumber;
                    // Any other type must parse as a float in the invariant culture: "3.5" and
                    // "1e3" pass, while "3,5" throws. The original text is then inserted unquoted.
                    if (!double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsedNumber))
                    {
                        throw new ArgumentException("conditions");
                    }
                }

                // The six parts are joined with spaces and the conditions are concatenated
                // directly, so the connector in one condition's last part links it to the next
                // condition.
                for (int i = 0; i < 6; i++)
                {
                    strCondition += (temp[i] + " ");
                }
            }

            string inJob;

            // indue chooses between Status=1 and Status=2; no other status can be queried.
            if (indue == true)
            {
                inJob = " and HM_Employees.Status=1  ";
            }
            else
            {
                inJob = " and HM_Employees.Status=2  ";
            }

            string strSql1 = "";
            //增加员工权限
            if (rightsql == null)
            {
                // A null rightsql adds no permission restriction. Any other value, including an
                // empty string, is inserted as an EM_ID in(...) subquery.
                strSql1 = strSql + strFrom + strWhere + "(" + strCondition + ")" + moreTab + inJob;
            }
            else
            {
                strSql1 = strSql + strFrom + strWhere + "(" + strCondition + ")" + moreTab + inJob + "and HM_Employees.EM_ID in("+ rightsql +")";
            }
            return strSql1;
        }

        public static Guid Create(string name, Guid userid, string selectedtableids, string showtableids, string conditions)
        {
            return HumanSystemDB.QueryDB.Create(name, userid, selectedtableids, showtableids, conditions);
        }

        public void Drop()
        {
            HumanSystemDB.QueryDB.Drop(m_id);
        }

        public void Update(string selectedtableids, string showtableids, string conditions)
        {
            // A new QueryDBUpdate is created for each write and always acts on the instance's
            // m_id.
            QueryDBUpdate QueryDBUpd = new QueryDBUpdate();
            QueryDBUpd.Update(m_id, selectedtableids, showtableids, conditions);
        }

        public static DataTable GetUserQueries(Guid userid)
        {
            return HumanSystemDB.QueryDB.GetUserQueries(userid);
        }

        public DataTable GetQueryInfo()
        {
            return HumanSystemDB.QueryDB.GetQueryInfo(m_id);
        }
        #region 查询方案

        public static DataTable GetQuerySchemesList(Guid userid)
        {
            // The ? placeholder is positional and filled by the single parameter passed. Rows come
            // back in creation order.
            string strSql = @"
							SELECT * 
								FROM HM_TreeQueryScheme
									 WHERE UserID = ?
								ORDER BY CreateTime
						";

            DataTable dt;
            new DbInfo().RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("UserID", userid));
            return dt;
        }

        public static DataTable GetQuerySchemesList(string schemeType)
        {
            string strSql = @"
							SELECT *
								FROM HM_TreeQueryScheme
									 WHERE SchemeType = ?
								ORDER BY CreateTime
						";

            DataTable dt;
            // schemeType is sent as an NVarChar parameter of length 50.
            new DbInfo().RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("@SchemeType", schemeType, 50));
            return dt;
        }

        public static DataTable GetDefaultScheme(string schemeType)
        {
            // IsDefault is compared with the string '1'. More than one default can match, and all
            // matches are returned ordered by CreateTime.
            string strSql = @"
							SELECT *
								FROM HM_TreeQueryScheme
									 WHERE SchemeType = ?
										AND IsDefault = '1'
								ORDER BY CreateTime
						";

            DataTable dt;
            new DbInfo().RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("@SchemeType", schemeType, 50));
            return dt;
        }

        public static DataTable GetQueryScheme(Guid schemeId)
        {
            // This returns a table rather than a single row, so an unknown ID gives an empty
            // table.
            string strSql = @"
							SELECT * 
								FROM HM_TreeQueryScheme
									 WHERE ID = ?
								ORDER BY CreateTime
						";

            DataTable dt;
            new DbInfo().RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("@ID", schemeId));
            return dt;
        }

        /// <summary>
        /// The new scheme's ID comes from QueryDBUpdate.CreateQueryScheme.
        /// </summary>
        public static Guid CreateQueryScheme(Guid userId, string schemeName)
        {
            Guid returnValue;
            QueryDBUpdate dbUpdate = new QueryDBUpdate();
            returnValue = dbUpdate.CreateQueryScheme(userId, schemeName);
            return returnValue;
        }

        public static void UpdateQueryScheme(Guid schemeId, string tables, string fields)
        {
            QueryDBUpdate dbUpdate = new QueryDBUpdate();
            dbUpdate.UpdateQueryScheme(schemeId, tables, fields);
        }

        public static void RemoveQuerySchemeFields(Guid schemeId, string tableIds, string fieldIds, string selectedIds)
        {
            QueryDBUpdate dbUpdate = new QueryDBUpdate();
            dbUpdate.RemoveQuerySchemeFields(schemeId, tableIds, fieldIds, selectedIds);
        }

        public static void SetQuerySchemeName(Guid schemeId, string schemeName)
        {
            QueryDBUpdate dbUpdate = new QueryDBUpdate();
            dbUpdate.SetQuerySchemeName(schemeId, schemeName);
        }

        public static void DeleteQueryScheme(Guid schemeId)
        {
            QueryDBUpdate dbUpdate = new QueryDBUpdate();
            dbUpdate.DeleteQueryScheme(schemeId);
        }

        #endregion

        /// <summary>
        /// 获取查询结果
        /// </summary>
        public static DataTable GetResult(string selectedtbids, string showtbfids, string employeeIds)
        {
            // Same parsing as the conditions overload, except that rows are filtered by an
            // explicit list of employee IDs instead of field conditions.
            string[] showfields = showtbfids.Split(',');
            TableCollection tabs = new TableCollection();

            if (selectedtbids != "")
            {
                string[] ids = selectedtbids.Split(',');

                foreach (string id in ids)
                {
                    Table tab = new Table(new Guid(id));
                    tabs.Add(tab);
                }
            }

            TableFieldCollection viewfields = new TableFieldCollection();

            foreach (string id in showfields)
            {
                TableField viewtf = TableField.GetTableField(new Guid(id));
                viewfields.Add(viewtf);
            }

            string sql = BuildSql(tabs, viewfields, employeeIds);
            try
            {
                DataTable result = HumanSystemDB.QueryDB.ResultDB(sql);
                return result;
            }
            catch
            {
                throw new Exception(sql);
            }
        }
        /// <summary>
        /// 构造SQL
        /// </summary>
        private static string BuildSql(TableCollection tbs, TableFieldCollection viewtfs, string employeeIds)
        {
            #region 构造查询相关表关联SQL

            string strSql, strFrom, strWhere;
            string strJoin = "";
            TableCollection sonTbCollection = new TableCollection();

            strSql = "select distinct HM_Employees.EM_ID  'ID',";
            strFrom = " from HM_Employees ";
            strWhere = " where ";
            //人员信息子表

            Guid MainTableID = new Guid("{F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F}");//人员信息表
            foreach (TableField tf in viewtfs)
            {
                Table tb = tf.Table;

                if (tf.RefField == null)
                {
                    string temp = tb.SysName + ".[" + tf.SysName + "] '" + tf.Name + "' ,";
                    strSql += temp;
                }
                else
                {
                    TableField reftf = tf.RefDisplayField;
                    Table reftab = reftf.Table;

                    string temp = reftab.SysName + ".[" + reftf.SysName + "] '" + tf.Name + "' ,";
                    strSql += temp;

                    if (reftab.ID != MainTableID)
                    {
                        strJoin += " left join " + reftab.SysName + " on " + tf.Table.SysName + ".[" + tf.SysName +
                                  "]=" + reftab.SysName + ".[" + tf.RefField.SysName + "]";
                    }
                }
            }
            // As in the other overload, an empty field list leaves only the ID column.
            strSql = strSql.Remove(strSql.LastIndexOf(","), 1);

            Guid PhotoTableID = new Guid("{1BD55F2A-CBE3-40B0-9030-29651BB76B0D}");//员工照片信息表
            foreach (Table tb in tbs)
            {
                if (tb.ID != MainTableID)
                {
                    strFrom = strFrom + " left join " + tb.SysName + " on  ";
                    foreach (TableField tf in tb.Fields)
                    {
                        if (tf.RefField != null && tf.RefField.ID == PhotoTableID)
                        {
                            strFrom += "HM_Employees.EM_ID=" + tb.SysName + ".[" + tf.SysName + "]";
                            break;
                        }
                    }
                }
            }
            strFrom += strJoin;

            if (sonTbCollection.Count > 0)
            {
                foreach (Table tb in sonTbCollection)
                {
                    string temp = " , " + tb.SysName + " ";
                    strFrom += temp;
                }
            }

            #endregion 构造查询相关表关联SQL

            // Each comma-separated ID is quoted with its single quotes doubled, so "a,b" becomes
            // 'a','b'. An empty employeeIds string still produces one empty literal ''.
            string[] employeeIdAry = employeeIds.Split(',');
            string employeeIdStr = "";
            foreach (string empid in employeeIdAry)
            {
                if (employeeIdStr != "")
                    employeeIdStr += ",";
                employeeIdStr += "'";
                employeeIdStr += empid.Replace("'", "''");
                employeeIdStr += "'";
            }
            // EM_ID is cast to CHAR(36) so that it can be compared with the quoted text IDs. Only
            // rows with Status '1' are returned, and no permission subquery is applied.
            string strWhere1 = " CAST(HM_Employees.EM_ID AS CHAR(36)) in (" + employeeIdStr + ")";
            strWhere1 += " AND HM_Employees.Status = '1'";
            string sql = strSql + strFrom + strWhere + "(" + strWhere1 + ")";
            return sql;
        }
    }
}
