/*
 * Represents one custom early-warning condition row and the transactional writes that keep it
 * consistent with its parent PreviseRule. An instance is filled from a DataRow, either looked up
 * by ID through PreviseRuleCustomDB or passed in. Its properties are written back through CopyTo,
 * and the _isNullInstance flag decides whether a save inserts or updates. The parameterised
 * SaveWithTrans and Delete run inside RunInTransaction, so the parent rule, this condition row and
 * its item reference via PresiveCustomRuleType change together. InitFields and CheckRelation help
 * build a condition: one lists a table's fields as XML with a key field pre-selected, the other
 * tests whether the table joins to v_report_relation. PreviseRuleCustomCollection holds instances
 * loaded one by one from a list of IDs.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Text;
using Kingdee.ERP.HRMS.BusinessRules.MessageSystem;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// Custom early-warning condition on one data-table field, linked to a PreviseRule row through
    /// RuleID. Whether Save inserts or updates depends on which constructor built the instance
    /// and whether it was inserted already.
    /// </summary>
    public class PreviseRuleCustom
    {
        #region Fields
        /// <summary>
        /// Backing row for the instance, set by the DataRow constructor, by Initialize(Guid) or by
        /// DoInsert; DoUpdate copies the properties into it and saves its whole Table, and it stays
        /// null for an instance built by the parameterless constructor until the first insert.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only while an instance from the parameterless constructor has not been inserted;
        /// every save path checks it to choose DoInsert over DoUpdate, and DoInsert clears it.
        /// </summary>
        private bool _isNullInstance;
        private Guid _fieldid;
        private Guid _relationfieldid;
        private Guid _id;
        private Guid _ruleid;
        private Guid _tableid;
        private string _linktype;
        private string _fieldvalue;
        private int _datatype;
        private int _relationtype;
		private string _projectxml;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// Starts an unsaved instance whose Guid fields are Guid.Empty and whose strings are null
        /// until the caller sets them; the next save inserts.
        /// </summary>
        public PreviseRuleCustom()
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// Loads the row by ID at once, so a missing ID surfaces as the exception thrown from
        /// Initialize(Guid).
        /// </summary>
        public PreviseRuleCustom(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        /// <summary>
        /// Keeps a reference to the caller's row rather than a copy, so a later DoUpdate writes
        /// into that row and saves the table it belongs to.
        /// </summary>
        public PreviseRuleCustom(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }
        #region Initialize instance by data row
        private void Initialize(Guid ID)
        {
            // The lookup takes the ID as a string; when no row matches, the method raises
            // ArgumentNullException, which is what callers loading by ID must expect.
            DataTable tb = PreviseRuleCustomDB.Instance.GetEntityData(ID.ToString());
            if (tb.Rows.Count == 0)
                throw new ArgumentNullException();
            _valueCache = tb.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// Reads each column by name through the DbUtils converters; the row must carry all ten
        /// columns, because the DataRow indexer throws ArgumentException for a missing column.
        /// </summary>
        private void Initialize(DataRow row)
        {
            _fieldid = DbUtils.GetGuidValue(row["FieldID"]);
            _relationfieldid = DbUtils.GetGuidValue(row["RelationFieldID"]);
            _id = DbUtils.GetGuidValue(row["ID"]);
            _ruleid = DbUtils.GetGuidValue(row["RuleID"]);
            _tableid = DbUtils.GetGuidValue(row["TableID"]);
            _linktype = DbUtils.GetStringValue(row["linkType"]);
            _fieldvalue = DbUtils.GetStringValue(row["FieldValue"]);
            _datatype = DbUtils.GetInt32Value(row["DataType"]);
            _relationtype = DbUtils.GetInt32Value(row["RelationType"]);
            _projectxml = DbUtils.GetStringValue(row["ProjectXml"]);
        }
        #endregion Initialize instance by data row
        #endregion Constructors
        #region Properties
        public Guid FieldID
        {
            get { return _fieldid; }
            set { _fieldid = value; }
        }
        public Guid RelationFieldID
                {
                    get { return _relationfieldid; }
                    set { _relationfieldid = value; }
                }
        public Guid ID
                {
                    get { return _id; }
                    set { _id = value; }
                }
        public Guid RuleID
                {
                    get { return _ruleid; }
                    set { _ruleid = value; }
                }
        public Guid TableID
                {
                    get { return _tableid; }
                    set { _tableid = value; }
                }
        public string linkType
                {
                    get { return _linktype; }
                    set { _linktype = value; }
                }
        public string FieldValue
                {
                    get { return _fieldvalue; }
                    set { _fieldvalue = value; }
                }
        public int DataType
                {
                    get { return _datatype; }
                    set { _datatype = value; }
                }
        public int RelationType
                {
                    get { return _relationtype; }
                    set { _relationtype = value; }
                }
        public string ProjectXml
        {
            get { return _projectxml; }
            set { _projectxml = value; }
        }

		/// <summary>
		/// Runs a query on every read, with no caching: it finds the item whose
		/// HR_Base_ItemRef.FRefid, with braces stripped, equals this ID as text. A null result or
		/// an empty value gives "".
		/// </summary>
		public string ItemNumber
		{
			get
			{
                String sql = @"Select FNumber From HR_Base_Item hi
                                    join HR_Base_ItemRef hr on hi.FItemID = hr.FItemID
                             where replace(replace(hr.FRefid,'{',''),'}','') = convert (nvarchar(200),?)";
                object itemNumber = DbUtils.RunScalarCommand(sql
                    , DbUtils.MakeGuidInParam("", this.ID));
                if (itemNumber != null && itemNumber.ToString() != string.Empty)
                    return itemNumber.ToString();
				return ""; 
			}
		}
		
		/// <summary>
		/// Same lookup as ItemNumber but returns FName, so reading both properties costs two
		/// separate queries.
		/// </summary>
		public string ItemName
		{
			get
			{
				String sql = @"Select FName From HR_Base_Item hi
                                    join HR_Base_ItemRef hr on hi.FItemID = hr.FItemID
                             where replace(replace(hr.FRefid,'{',''),'}','') = convert (nvarchar(200),?)";
				object itemName = DbUtils.RunScalarCommand(sql
					, DbUtils.MakeGuidInParam("", this.ID));
				if(itemName != null && itemName.ToString() != string.Empty)
					return itemName.ToString();
				return ""; 
			}
		}
        #endregion Properties

        #region Method
        /// <summary>
        /// Returns an XML text with one Item per field of tableID, in the row order of
        /// GetTableFields, each carrying the field ID, name, data type and whether it references
        /// another field. Items written with selected="true" type="1" mark the key field. Which
        /// field is marked depends on the mode: the fixed category sets isMy and marks employee
        /// fields. Otherwise a configured relation field is marked. Failing both, the first
        /// employee, position or unit field is marked.
        /// </summary>
        public string InitFields(Guid tableID, Guid categoryID)
        {
            bool isMy = false;
            bool ishasunit = false;
            bool hasemp = false;
            bool hasPosition = false;
            bool hasChanged = false;
            TableFactory tableFactory = new TableFactory();
            DataTable tb = tableFactory.GetTableFields(tableID);
            StringBuilder sql = new StringBuilder();
            sql.Append(@"<?xml version=""1.0"" encoding=""gb2312"" ?>
<Root>
");
            // Guid.ToString yields lowercase hex, so the value is upper-cased before comparing it
            // with the upper-case constant.
            if (categoryID.ToString().ToUpper() == ("6E1D1B8A-127D-4F92-AD56-3646A8CF0215"))
            {
                isMy = true;
            }
            string relationFieldId = "";
            if (!isMy)
            {
                //获取数据表的关联字段
                DataTable tblRelation = PresiveCustomTables.GetRelation(tableID);
                // Only the first relation row counts; its field ID is turned into that field's
                // system name, which the second loop compares against each upper-cased sysName.
                if ((tblRelation != null) && (tblRelation.Rows.Count > 0))
                {
                    string strRelationFieldID = tblRelation.Rows[0]["relationfieldid"].ToString();
                    relationFieldId = tableFactory.GetFieldSysName(new Guid(strRelationFieldID));
                    string strRelationType = tblRelation.Rows[0]["relationType"].ToString().Trim();
                }
            }
            //加入必须显示的字段明细
            foreach (DataRow row in tb.Rows)
            {
                // The first pass only records which of the employee, position and unit columns
                // exist; it stops at the first employee column because that flag outranks the
                // other two.
                if (row["sysName"].ToString().Trim().ToUpper() == "EM_ID" || row["sysName"].ToString().Trim().ToUpper() == "EMID")
                {
                    hasemp = true;
                    break;
                }
                if (row["sysName"].ToString().Trim().ToUpper() == "POSITIONID")
                {
                    hasPosition = true;
                }
                if (row["sysName"].ToString().Trim().ToUpper() == "UNITID")
                {
                    ishasunit = true;
                }

            }
            // Applies the priority employee over position over unit, so at most one of the three
            // flags is true after these lines.
            if (hasemp)
            {
                hasPosition = false;
                ishasunit = false;
            }
            if (hasPosition)
            {

                ishasunit = false;
            }
            // Second pass emits exactly one Item per field, choosing only whether it is written as
            // selected.
            foreach (DataRow row in tb.Rows)
            {
                string strSysName = row["sysName"].ToString().Trim().ToUpper();
                string FieldID = row["id"].ToString().Trim();

                // IsRef is "1" whenever RefFieldID holds a value, "0" when it is DBNull.
                string isref = "0";
                if (row["RefFieldID"] != DBNull.Value)
                {
                    isref = "1";
                }
                if (isMy)
                {
                    // In this mode every field named EM_ID or EMID is marked, so a table having
                    // both columns gets two selected Items.
                    if (strSysName == "EM_ID" || strSysName == "EMID")
                    {
                        sql.Append(@"<Item selected=""true"" type=""1""><FieldID>");
                        sql.Append(FieldID);
                        sql.Append(@"</FieldID><FieldName>");
                        sql.Append(row["name"].ToString());
                        sql.Append(@"</FieldName><DataType>");
                        sql.Append(row["dataType"].ToString());
                        sql.Append(@"</DataType><IsRef>");
                        sql.Append(isref);
                        sql.Append(@"</IsRef></Item>");
                        sql.Append("\r\n");
                    }
                    else
                    {
                        sql.Append(@"<Item><FieldID>");
                        sql.Append(FieldID);
                        sql.Append(@"</FieldID><FieldName>");
                        sql.Append(row["name"].ToString());
                        sql.Append(@"</FieldName><DataType>");
                        sql.Append(row["dataType"].ToString());
                        sql.Append(@"</DataType><IsRef>");
                        sql.Append(isref);
                        sql.Append(@"</IsRef></Item>");
                        sql.Append("\r\n");
                    }
                }
                else if (relationFieldId.Length > 0)
                {
                    // strSysName is already trimmed and upper-cased, so upper-casing the relation
                    // field name makes the match case-insensitive.
                    if (strSysName == relationFieldId.ToUpper())
                    {
                        sql.Append(@"<Item selected=""true"" type=""1""><FieldID>");
                        sql.Append(FieldID);
                        sql.Append(@"</FieldID><FieldName>");
                        sql.Append(row["name"].ToString());
                        sql.Append(@"</FieldName><DataType>");
                        sql.Append(row["dataType"].ToString());
                        sql.Append(@"</DataType><IsRef>");
                        sql.Append(isref);
                        sql.Append(@"</IsRef></Item>");
                        sql.Append("\r\n");
                    }
                    else
                    {
                        sql.Append(@"<Item><FieldID>");
                        sql.Append(FieldID);
                        sql.Append(@"</FieldID><FieldName>");
                        sql.Append(row["name"].ToString());
                        sql.Append(@"</FieldName><DataType>");
                        sql.Append(row["dataType"].ToString());
                        sql.Append(@"</DataType><IsRef>");
                        sql.Append(isref);
                        sql.Append(@"</IsRef></Item>");
                        sql.Append("\r\n");
                    }
                }
                else
                {
                    // Fallback mode marks only the first of the four key columns met in row order,
                    // whichever it is; the flags only decide that hasChanged is set afterwards.
                    // Example: fields UNITID, NAME, EM_ID in that order give UNITID selected and
                    // EM_ID written as a plain Item.
                    if (strSysName == "EM_ID" || strSysName == "EMID" || strSysName == "POSITIONID" || strSysName == "UNITID")
                    {
                        if (!hasChanged)
                        {
                            if ((hasemp == true) || (hasPosition == true) || (ishasunit == true))
                            {
                                hasChanged = true;
                            }
                            sql.Append(@"<Item selected=""true"" type=""1""><FieldID>");
                            sql.Append(FieldID);
                            sql.Append(@"</FieldID><FieldName>");
                            sql.Append(row["name"].ToString());
                            sql.Append(@"</FieldName><DataType>");
                            sql.Append(row["dataType"].ToString());
                            sql.Append(@"</DataType><IsRef>");
                            sql.Append(isref);
                            sql.Append(@"</IsRef></Item>");
                            sql.Append("\r\n");
                            // Skips the plain Item below so the marked field is not emitted a
                            // second time.
                            continue;
                        }
                    }
                    sql.Append(@"<Item><FieldID>");
                    sql.Append(FieldID);
                    sql.Append(@"</FieldID><FieldName>");
                    sql.Append(row["name"].ToString());
                    sql.Append(@"</FieldName><DataType>");
                    sql.Append(row["dataType"].ToString());
                    sql.Append(@"</DataType><IsRef>");
                    sql.Append(isref);
                    sql.Append(@"</IsRef></Item>");
                    sql.Append("\r\n");
                }

            } 
            sql.Append("</Root>");
            return sql.ToString();
        }

        /// <summary>
        /// Returns true when rows of tableID joined on relationFieldID match at least one row of
        /// v_report_relation. It returns false if either system name is empty. relationType 1, 2
        /// and 3 pick the employee, position and unit column, and any other value throws
        /// ArgumentNullException.
        /// </summary>
        public bool CheckRelation(Guid tableID, Guid relationFieldID, int relationType)
        {
            //检查关联类型
            Table table = new Table(tableID);
            string tableName = table.SysName;
            TableField tableField = TableField.GetTableField(relationFieldID);
            string tableFieldName = tableField.SysName;

            if (tableName == "" || tableFieldName == "")
            {
                return false;
            }
            string whereCon = "";
            switch (relationType)
            {
                case 1:
                    whereCon = "a.em_id";
                    break;
                case 2:
                    whereCon = "a.positionid";
                    break;
                case 3:
                    whereCon = "a.unitid";
                    break;
                default:
                    throw new System.ArgumentNullException();
            }
            // Example: table T_Emp, field em_id and relationType 1 give "SELECT count(*) FROM
            // v_report_relation a INNER JOIN T_Emp b ON b.em_id=a.em_id".
            string sql = @"SELECT count(*) FROM v_report_relation a 
						INNER JOIN " + tableName + @" b ON b." + tableFieldName + "="+whereCon ;
            // The count runs at ReadUncommitted isolation, so it can see rows other transactions
            // have not committed yet.
            object Result = DbUtils.RunScalarCommand(sql, Isolation.ReadUncommitted);
            if (Result != null && Convert.ToInt32 (Result)>=1)
            {
                return true ;
            }
            return false;
        }
        #region Save instance
        /// <summary>
        /// Writes only this condition row, outside any transaction, and leaves the parent rule and
        /// item reference untouched.
        /// </summary>
        public void Save()
        {
            if (_isNullInstance)
                DoInsert();
            else
                DoUpdate();
        }

        /// <summary>
        /// Same insert-or-update choice as Save, but run through RunInTransaction, which is
        /// disposed after the call.
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction run = new RunInTransaction();
            RunInTransactionDelegate _delegate;
            if (_isNullInstance)
                _delegate = new RunInTransactionDelegate(DoInsert);
            else
                _delegate = new RunInTransactionDelegate(DoUpdate);
            run.Run(_delegate);
            run.Dispose();

        }
        /// <summary>
        /// Insert needs projectId and SchemaID to create the parent rule, while update leaves both
        /// out. The same values therefore sit at different positions in the two argument arrays,
        /// and each list must stay in step with the indexes read by the matching DoInsert or
        /// DoUpdate overload.
        /// </summary>
        public void SaveWithTrans(Guid projectId, string name, string comment,
            string unitIds, string recipientsIds, bool isSendParty, decimal
            aheadDays, int statisticFrequency, DateTime startDateTime,
            Guid attachment_id, string userDefaultIndex, string userDefaultBody,
            Guid SchemaID, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit
            , decimal range, int rangePreviseUnit,string unitCode, string itemNumber)
        {
            RunInTransaction run = new RunInTransaction();
            RunInTransactionWithParamsDelegate _delegate;
            if (_isNullInstance)
            {
                _delegate = new RunInTransactionWithParamsDelegate(DoInsert);
                // Passes twenty values that DoInsert(params) reads as objlist[0] to objlist[19].
                run.Run(_delegate, projectId, name, comment,
                 unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency,
                 startDateTime, attachment_id, userDefaultIndex, userDefaultBody, SchemaID,
                 SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit,unitCode,itemNumber);
            }
            else
            {
                _delegate = new RunInTransactionWithParamsDelegate(DoUpdate);
                // Passes eighteen values that DoUpdate(params) reads as objlist[0] to objlist[17].
                run.Run(_delegate, name, comment,
                unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency,
                startDateTime, attachment_id, userDefaultIndex, userDefaultBody,
                SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit,unitCode,itemNumber);
            }
            run.Dispose();
        }
        #endregion Save instance

        #region Delete instance
        /// <summary>
        /// Removes the parent rule, owner entries, this condition and its item reference in one
        /// transaction, using only ID and RuleID, so both must already be set.
        /// </summary>
        public void Delete()
        {
            RunInTransaction run = new RunInTransaction();
            RunInTransactionDelegate _delegate;
            _delegate = new RunInTransactionDelegate(DoDelete);
            run.Run(_delegate);
            run.Dispose();
        }
        #endregion Delete instance

        #region Determine if exist
        /// <summary>
        /// Passes straight through to the data layer; the field name is taken as given.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return PreviseRuleCustomDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return PreviseRuleCustomDB.Instance.Exist(fieldNames, fieldValues);
        }
        #endregion Determine if exist

        #region transaction methods
        /// <summary>
        /// Builds a fresh row from the data layer's empty table, saves it, then caches that row and
        /// clears the flag. After this, a second Save on the same instance updates instead of
        /// inserting again.
        /// </summary>
        private void DoInsert()
        {
            DataTable tb = PreviseRuleCustomDB.Instance.EmptyTable;
            DataRow row = tb.NewRow();
            CopyTo(row);
            tb.Rows.Add(row);
            PreviseRuleCustomDB.Instance.Save(tb);
            _valueCache = row;
            _isNullInstance = false;

        }

        /// <summary>
        /// Each argument goes through ToString and is parsed back, so a null entry throws
        /// NullReferenceException and a malformed one throws FormatException, failing the
        /// surrounding transaction.
        /// </summary>
        private void DoInsert(params Object[] objlist)
        {
            //得到参数
          
            Guid projectId = new Guid(objlist[0].ToString());
            string name = objlist[1].ToString();
            string comment = objlist[2].ToString();
            string unitIds = objlist[3].ToString();
            string recipientsIds = objlist[4].ToString();
            bool isSendParty=bool.Parse(objlist[5].ToString());
            decimal aheadDays = decimal.Parse(objlist[6].ToString());
            int statisticFrequency = int.Parse(objlist[7].ToString());
            DateTime startDateTime = Convert.ToDateTime(objlist[8]);
            Guid attachment_id = new Guid(objlist[9].ToString());
            string userDefaultIndex = objlist[10].ToString();
            string userDefaultBody = objlist[11].ToString();
            Guid SchemaID = new Guid(objlist[12].ToString());
            Guid SenderID = new Guid(objlist[13].ToString());
            int aheadPreviseUnit = int.Parse(objlist[14].ToString());
            int freqPreviseUnit = int.Parse(objlist[15].ToString());
            decimal range = decimal.Parse(objlist[16].ToString());
            int rangePreviseUnit = int.Parse(objlist[17].ToString());
			string unitCode = objlist[18].ToString();
			string itemNumber = objlist[19].ToString();

			// The parent rule must exist first: its new ID is assigned to RuleID before DoInsert,
			// because CopyTo writes RuleID into the condition row. itemNumber is not part of the
			// rule and is linked only afterwards.
			Guid ruleID = PreviseRule.Create(projectId, name, comment, unitIds, recipientsIds, 
                isSendParty, aheadDays, statisticFrequency, startDateTime, attachment_id, userDefaultIndex
                , userDefaultBody, SchemaID, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit, unitCode);
            this.RuleID = ruleID;
            //插入子规则  
            DoInsert();
            //更新规则引用的项目
			PresiveCustomRuleType.RefItem(itemNumber,this.ID.ToString());
        }

        /// <summary>
        /// Updates the condition row, then the parent rule found through RuleID, then the item
        /// reference, in that order, inside the caller's transaction; projectId and SchemaID cannot
        /// change on this path.
        /// </summary>
        private void DoUpdate(params Object[] objlist)
        {
            //得到参数
            string name = objlist[0].ToString();
            string comment = objlist[1].ToString();
            string unitIds = objlist[2].ToString();
            string recipientsIds = objlist[3].ToString();
            bool isSendParty=bool.Parse(objlist[4].ToString());
            decimal aheadDays =decimal.Parse(objlist[5].ToString());
            int statisticFrequency = int.Parse(objlist[6].ToString());
            DateTime startDateTime = Convert.ToDateTime(objlist[7]);
            Guid attachment_id = new Guid(objlist[8].ToString());
            string userDefaultIndex = objlist[9].ToString();
            string userDefaultBody = objlist[10].ToString();
            Guid SenderID = new Guid(objlist[11].ToString());
            int aheadPreviseUnit = int.Parse(objlist[12].ToString());
            int freqPreviseUnit = int.Parse(objlist[13].ToString());
            decimal range = decimal.Parse(objlist[14].ToString());
            int rangePreviseUnit = int.Parse(objlist[15].ToString());
			string unitCode = objlist[16].ToString();
			string itemNumber = objlist[17].ToString();

            //更新规则主体
            DoUpdate();
            //更新规则引用
            PreviseRule rule = PreviseRule.GetPreviseRule(RuleID);

            rule.Update(name, comment, unitIds, recipientsIds,isSendParty,
                aheadDays, statisticFrequency, startDateTime, attachment_id,
                userDefaultIndex, userDefaultBody, SenderID, aheadPreviseUnit, freqPreviseUnit,
                range, rangePreviseUnit, unitCode);
			//更新规则引用的项目
			PresiveCustomRuleType.RefItem(itemNumber,this.ID.ToString());
        }

        /// <summary>
        /// Only valid for loaded or already inserted instances. An instance not yet inserted has a
        /// null _valueCache, and CopyTo throws on it.
        /// </summary>
        private void DoUpdate()
        {
            CopyTo(_valueCache);
            PreviseRuleCustomDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// Deletes in the order parent rule, owner entries of this condition, condition row, item
        /// reference; Delete runs them in one transaction, so a failure at any step rolls back the
        /// rest.
        /// </summary>
        private void DoDelete()
        {
            //删除规则主体
            PreviseRule rule = PreviseRule.GetPreviseRule(RuleID);

            rule.Delete();
            //删除明细



            PresiveCustomOwner.DeleteCustomRule(ID);
            //删除条件
            PreviseRuleCustomDB.Instance.Delete(ID.ToString());
        	PresiveCustomRuleType.DeleteRefItem(ID.ToString());
        }
        #endregion transaction methods
        #region Copy from or to data row
        /// <summary>
        /// Writes all ten properties through DbUtils.GetNullValue; a null row throws
        /// ArgumentNullException, which is how DoUpdate fails on an instance that was never
        /// inserted.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
                throw new ArgumentNullException();
            
            row["FieldID"] = DbUtils.GetNullValue(FieldID);
            row["RelationFieldID"] = DbUtils.GetNullValue(RelationFieldID);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["RuleID"] = DbUtils.GetNullValue(RuleID);
            row["TableID"] = DbUtils.GetNullValue(TableID);
            row["linkType"] = DbUtils.GetNullValue(linkType);
            row["FieldValue"] = DbUtils.GetNullValue(FieldValue);
            row["DataType"] = DbUtils.GetNullValue(DataType);
            row["RelationType"] = DbUtils.GetNullValue(RelationType);
            row["ProjectXml"] = DbUtils.GetNullValue(ProjectXml);
        }
        #endregion Copy from or to data row

        /// <summary>
        /// 得到预警自定义规则对象实例
        /// </summary>
        public static PreviseRuleCustom GetRuleCustomByRuleID(Guid ruleID)
        {
            // Returns null when the rule has no condition and wraps only the first row when
            // several share the rule ID.
            DataTable table = PreviseRuleCustomDB.GetRuleCustomByRuleID(ruleID);
            if (table.Rows.Count < 1) return null;
            return new PreviseRuleCustom(table.Rows[0]);
        }
        /// <summary>
		/// 获取类别名
        /// </summary>
		public static string GetCustomTypeNameByRuleID(Guid ruleID)
		{
			string CustomTypeName = string.Empty;
			DataTable table = PreviseRuleCustomDB.GetCustomTypeByRuleID(ruleID);
			// A DBNull FName still reaches ToString and comes back as an empty string.
			if (table.Rows.Count < 1 || table.Rows[0]["FName"] == null) return string.Empty;
			return table.Rows[0]["FName"].ToString();
		}
        #endregion Method
	}

    /// <summary>
    /// Thin ICollection over an ArrayList; the members delegate to the list, so synchronisation and
    /// copying behave as ArrayList does.
    /// </summary>
    public class PreviseRuleCustomCollection : ICollection
    {
        ArrayList _arrayList;

        #region Constructors
        /// <summary>
        /// Reads the first column of each record as the ID and loads every instance with its own
        /// query; the reader is closed once all records are read.
        /// </summary>
        public PreviseRuleCustomCollection(IDataReader datareader)
        {
            if (datareader == null)
                throw new ArgumentNullException("datareader");
            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                Guid ID = datareader.GetGuid(0);
                Add(new PreviseRuleCustom(ID));
            }
            datareader.Close();
        }

        public PreviseRuleCustomCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// Column 0 of each row is cast straight to Guid, so a DBNull or non-Guid value throws
        /// InvalidCastException; each instance is then loaded again by ID.
        /// </summary>
        public PreviseRuleCustomCollection(DataTable dataTable)
        {
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");
            
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                Guid ID = (Guid)dataTable.Rows[i][0];
                Add(new PreviseRuleCustom(ID));
            }
        }
        #endregion Constructors

        #region Explicit implementation of ICollection interface
        public int Count
        {
            get { return _arrayList.Count; }
        }

        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        #endregion
        #region Explicit implementation of IEnumerable interface
        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Casts the stored object back; an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException from ArrayList.
        /// </summary>
        public PreviseRuleCustom this[int index]
        {
            get { return (PreviseRuleCustom)_arrayList[index]; }
        }

        /// <summary>
        /// Returns the zero-based position the item was stored at; null and duplicate instances are
        /// accepted.
        /// </summary>
        public int Add(PreviseRuleCustom item)
        {
            return _arrayList.Add(item);
        }

        /// <summary>
        /// Shifts the following items down by one, so indexes held from before the call move.
        /// </summary>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

    }//end class PreviseRuleCustomCollection
}
