/*
 * Wraps one row of the PUB_Filter_Schema table as a filter scheme and provides static helpers that
 * create, update, list, move and delete such rows. An instance keeps the row it was built from,
 * either loaded by ID or passed in by a list query, and its properties read columns of that row;
 * Content, HighLevels and StatMode parse the stored XML. ConditionsXML, SortsXML and ProjectsXML
 * turn the '~'- and ','-delimited Conditions, Sorts and Projects columns into fragments of
 * <Default .../> elements. When IsCheckSysDictionary is set first, those three drop entries whose
 * table and field are not in the system dictionary. Create, update and drop go through
 * FilterSchemaDBUpdate, while IsPublic and Move run their own UPDATE statements.
 */
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Xml;
using System.Text;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// 过滤方案。
	/// 因为人事的过滤方案是基于某个表而不是某个列表，因此不能直接与ReportManagerment对应。
	/// </summary>

	public class FilterSchema : ISchema
	{
        /// <summary>
        /// Snapshot of one PUB_Filter_Schema row. Every column-backed property reads from it by
        /// column name, and nothing in this class reloads it after construction, so a database
        /// write through this class does not show up in the getters of the same instance.
        /// </summary>
        protected DataRow _rowCache;

        /// <summary>
        /// Off by default. When true, ConditionsXML, SortsXML and ProjectsXML query the system
        /// dictionary once per entry of at least four fields and skip entries whose table and field
        /// it does not list.
        /// </summary>
        private bool _isCheckSysDictionary = false;
        #region 构造函数，创建对象

        /// <summary>
        /// 构造过滤方案。
        /// </summary>
        /// <param name="id">过滤方案ID。</param>
        public FilterSchema(Guid id)
        {
            // Loads the row by ID with a SELECT * so that every column the getters read by name is
            // present.
            DataTable dataTable = this.GetFilterBaseDB(id);
            if (dataTable.Rows.Count > 0)
            {
                // Only the first row is kept; the ID is expected to pick out a single scheme.
                this._rowCache = dataTable.Rows[0];
            }
            else
            {
                // An ID with no matching row ends construction with an ArgumentNullException that
                // carries no parameter name, not with a null object.
                throw new ArgumentNullException();
            }

        }

        /// <summary>
        /// 内部构造方法。
        /// </summary>
        /// <param name="dataRow"></param>
        internal FilterSchema(DataRow dataRow)
        {
            // Used by ListByUser and GetDefaultSchema to wrap rows they have already fetched, so
            // no second query is needed; the row must carry the same column names that
            // GetFilterBaseDB's SELECT * returns.
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            this._rowCache = dataRow;
        }

        /// <summary>
        /// 看当前查询类型是否需要进行过滤控制
        /// </summary>
        public bool IsCheckSysDictionary
        {
            // Must be set before reading ConditionsXML, SortsXML or ProjectsXML, because those
            // getters read the flag at the moment they build their output.
            set { this._isCheckSysDictionary = value; }
            get { return _isCheckSysDictionary; }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 过滤方案ID
        /// </summary>
        public Guid Id
        {
            get { return DbUtils.GetGuidValue(this._rowCache["ID"]); }
        }

        /// <summary>
        /// 过滤方案名称
        /// </summary>
        public string Name
        {
            get { return DbUtils.GetStringValue(this._rowCache["SchemaName"]); }
        }

        /// <summary>
        /// 报表名称
        /// </summary>
        public string ReportName
        {
            get { return DbUtils.GetStringValue(this._rowCache["ReportName"]); }
        }

        /// <summary>
        /// 过滤方案备注
        /// </summary>
        public string Remark
        {
            get { return DbUtils.GetStringValue(this._rowCache["Remark"]); }
        }

        /// <summary>
        /// 过滤方案创建人。
        /// </summary>
        public Guid Creator
        {
            get { return DbUtils.GetGuidValue(this._rowCache["UserId"]); }
        }

        /// <summary>
        /// 过滤方案共享者列表。
        /// </summary>
        public System.Collections.ArrayList Owners
        {
            // Not cached: each read asks SchemaOwnersManager again, passing this instance.
            get { return SchemaOwnersManager.Instance.GetOwners(this); }
        }

        /// <summary>
        /// 过滤方案是否公共\私有。
        /// </summary>
        public bool IsPublic
        {
            // A DBNull or unreadable IsPublic column is read as false.
            get { return DbUtils.GetBooleanValue(this._rowCache["IsPublic"], false); }
            set
            {
                // Writes straight to the table by Id. _rowCache is not updated, so the getter on
                // this instance still returns the value the row had when it was loaded.
                string updateSql = @"UPDATE PUB_Filter_Schema
									SET IsPublic = ?
									Where ID = ? ";
                // The SQL uses positional ? placeholders, so the parameters must stay in SQL
                // order: the bit value first, then the ID.
                DbUtils.RunCommand(updateSql,
                                   DbUtils.MakeBitInParam("ispublic", value),
                                   DbUtils.MakeGuidInParam("id", this.Id));
            }
        }

        /// <summary>
        /// 过滤方案是否定时运行。
        /// </summary>
        public bool RunOnTime
        {
            get { return DbUtils.GetBooleanValue(this._rowCache["RunOnTime"], false); }
        }

        /// <summary>
        /// 过滤方案是否Email发送结果。
        /// </summary>		
        public bool SendResult
        {
            get { return DbUtils.GetBooleanValue(this._rowCache["SendResult"], false); }
        }

        /// <summary>
        /// 过滤方案接收结果Email收信人。
        /// </summary>
        public EmployeeCollection Receivers
        {
            get { throw new Exception("To be supplied"); }
        }

        /// <summary>
        /// 条件的具体内容。
        /// 条件格式
        /// no,field,operator,operator name,range list,[and | or],field name,operator value,operator value ref,show type,value ref
        /// 条件文本 ,tablename,fieldname,compareid(数字),comparename,,fieldname,,textbox,,show type,value ref,and | or
        ///     允许添加自定义条件。
        /// 自定义条件格式
        /// no,Tablename,Fieldname,Comparename,Comparesql,compareid,pFields,Returnvalue,displaystyle,sqlparams,or | and 
        /// </summary>
        public XmlDocument Content
        {
            get
            {
                #region
                /* Content:
                 <Schema>
						<Fields>
									<Project tag="1" table="邮编" field="zipCode" isPrivate="0" useIndex="0" userOption="0" userSort="1" originalName="邮编" originalClickType="0"/>
						</Fields>
						<Conditions>
									<Default left="" table="邮编" field="zipCode" fieldName="邮编" showName="邮编" valueType="1" compare="57" compareName="是" value="123" valueName="" displayType="7" valueRef="" right="" link="" linkName=""></Default>
						</Conditions>
						<Sorts>
									<Default squence="" table="邮编" field="zipCode" fieldName="邮编" sort="0" sortName="升序"></Default>
						</Sorts>
                 </Schema>
                */
                #endregion

                string content = DbUtils.GetStringValue(this._rowCache["Content"], "");
                // A missing or empty Content column makes the property return null instead of an
                // empty document, which HighLevels and StatMode test for.
                if (content == null || content == string.Empty)
                {
                    return null;
                }
                // A new XmlDocument is parsed on every read, so edits to the returned document are
                // not stored, and callers that read Content twice parse it twice.
                XmlDocument doc = new XmlDocument();
                // Malformed stored XML makes LoadXml throw an XmlException out of this getter and
                // out of HighLevels and StatMode as well.
                doc.LoadXml(content);
                return doc;
            }
        }

        /// <summary>
        /// 当前视图引用的过滤方案了。
        /// </summary>
        public SchemaRefData SchemaRefData
        {
            get { throw new System.Exception("dddd"); }
        }

        /// <summary>
        /// 过滤条件
        /// </summary>
        public string Conditions
        {
            get { return DbUtils.GetStringValue(this._rowCache["Conditions"]); }
        }

        /// <summary>
        /// 排序查询
        /// </summary>
        public string Sorts
        {
            get { return DbUtils.GetStringValue(this._rowCache["Sorts"]); }
        }

        /// <summary>
        /// 显示项目
        /// </summary>
        public string Projects
        {
            get { return DbUtils.GetStringValue(this._rowCache["Projects"]); }
        }

        /// <summary>
        /// 高级选项（强制在字段表中去）
        /// </summary>
        public string HighLevels
        {
            get
            {
                // Rows without Content fall back to the plain HighLevels column; rows with Content
                // ignore that column and use the Advance element.
                if (this.Content == null)
                    return DbUtils.GetStringValue(this._rowCache["HighLevels"]);
                else
                {
                    // The path is relative to the document node, so it matches only a root element
                    // named Schema; a missing Advance element yields an empty string rather than
                    // null.
                    XmlNode node = this.Content.SelectSingleNode("./Schema/Advance");
                    if (node != null)
                        return node.InnerText;
                    else
                        return "";
                }
            }
        }

        /// <summary>
        /// 统计模式
        /// </summary>
        public string StatMode
        {
            get
            {
                if (this.Content == null)
                    return string.Empty;
                // Unlike HighLevels, this returns InnerXml, so any child markup under StatMode is
                // kept as XML text instead of being flattened to its text content.
                XmlNode node = this.Content.SelectSingleNode("./Schema/StatMode");
                if (node != null)
                    return node.InnerXml;
                return "";
            }
        }

        

        /// <summary>
        /// 过滤方案类型
        /// </summary>
        public FilterSchemeType SchemeType
        {
            get
            {
                // Any number other than 1, 2 or 3 lands in the default branch; Move writes 0,
                // which therefore reads back as PersonalScheme.
                int type = DbUtils.GetInt32Value(this._rowCache["schemetype"]);
                switch (type)
                {
                    // 1 marks the system default scheme that GetDefaultSchema looks up and that
                    // ListByUser leaves out.
                    case 1:
                        return FilterSchemeType.SystemDefaultScheme;
                    case 2:
                        return FilterSchemeType.PersonalDefaultScheme;
                    case 3:
                        return FilterSchemeType.PersonalStraightScheme;
                    default:
                        return FilterSchemeType.PersonalScheme;

                }
            }
        }

        /// <summary>
        /// 语言类型：各种语言版本下，这几个报表的名称字段显示为各种语言版本对应的名称
        /// </summary>
        public string LanguageType
        {
            // The lookup queries in this class match this column against the current culture's
            // name in lower case, for example "zh-cn", so a scheme is only found under the
            // language it was saved with.
            get { return DbUtils.GetStringValue(this._rowCache["languagetype"]); }
        }

        /// <summary>
        /// FParseSQL 是在SQL中的显示方式
        /// </summary>
        public string ParseSql
        {
            get { return DbUtils.GetStringValue(this._rowCache["FParseSQL"]); }

        }

        /// <summary>
        /// Returns true when the system dictionary lists the field for the table, meaning at least
        /// one row comes back.
        /// </summary>
        private bool IsInSysDictionaryField(string sysTableName,string sysField)
        {
            // The field is passed as a quoted SQL literal with each single quote doubled, so a
            // field text of O'X becomes 'O''X'; the table name is passed as is.
            DataTable dt = SysDictionaryManage.GetTableFields(sysTableName, "'" + sysField.Replace("'", "''") + "'");
             
            if (dt.Rows.Count > 0) return true;

            return false;
        }

        /// <summary>
        /// ,,,,
        /// !wl!8!!!!&gt;&gt;!,,!9!99999!!!!and~!wl!8!!!!&gt;&gt;!,,!9!99999!!!!and~!wl!8!!!!&gt;&gt;!,,!9!99999!!!!and~!wl!8!!!!&gt;&gt;!,,!9!99999!!!!or~!wl!8!!!!&gt;&gt;!,,!9!99999
        /// </summary>
        public string ConditionsXML
        {
            get
            {
                //<Default left="" table="邮编" field="zipCode" fieldName="邮编" showName="邮编" valueType="1" compare="57" compareName="是" value="123" valueName="" displayType="7" valueRef="" right="" link="" linkName=""></Default>
                StringBuilder result = new StringBuilder();
                // Conditions holds entries separated by '~', each made of comma-separated values;
                // a comma inside a value would split it, so values cannot contain commas.
                string conditions = this.Conditions;
                string temp;
                foreach (string @field in conditions.Split('~'))
                {
                    string[] values = @field.Split(',');

                    // Index 1 is the table and index 2 the field in both accepted layouts, so the
                    // dictionary check applies to either.
                    if (values.Length > 3 && _isCheckSysDictionary)
                    {
                        if (!IsInSysDictionaryField(values[1], values[2])) continue;
                    }

                    // Only 14- and 15-value entries produce output; any other count, including the
                    // single empty entry from an empty Conditions string, is skipped without
                    // error.
                    if (values.Length == 14)						//13前13个是字段，值区分为14或15
                    {
                        result.Append("<Default ");
                        // HtmlEncode escapes characters such as <, >, & and double quotes, so the
                        // value can sit inside a double-quoted attribute; an empty value becomes
                        // an empty attribute.
                        temp = values[0] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[0]) + "\"";
                        result.Append(" left=" + temp);
                        temp = values[1] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[1]) + "\"";
                        result.Append(" table=" + temp);
                        temp = values[2] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[2]) + "\"";
                        result.Append(" field=" + temp);
                        temp = values[3] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[3]) + "\"";
                        result.Append(" fieldName=" + temp);
                        temp = values[4] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[4]) + "\"";
                        result.Append(" valueType=" + temp);
                        temp = values[5] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[5]) + "\"";
                        result.Append(" compare=" + temp);
                        temp = values[6] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[6]) + "\"";
                        result.Append(" compareName=" + temp);
                        temp = values[7] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[7]) + "\"";
                        result.Append(" value=" + temp);
                        temp = values[8] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[8]) + "\"";
                        result.Append(" valueName=" + temp);
                        temp = values[9] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[9]) + "\"";
                        result.Append(" displayType=" + temp);
                        temp = values[10] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[10]) + "\"";
                        result.Append(" valueRef=" + temp);
                        temp = values[11] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[11]) + "\"";
                        result.Append(" right=" + temp);
                        temp = values[12] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[12]) + "\"";
                        result.Append(" link=" + temp);
                        temp = values[13] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[13]) + "\"";
                        result.Append(" linkName=" + temp);
                        result.Append(">");
                        // Each entry becomes a standalone <Default> element; the result is a
                        // fragment with no enclosing root, to be wrapped by the caller.
                        result.Append("</Default>");
                    }
                    else if (values.Length == 15)
                    {
                        result.Append("<Default ");
                        temp = values[0] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[0]) + "\"";
                        result.Append(" left=" + temp);
                        temp = values[1] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[1]) + "\"";
                        result.Append(" table=" + temp);
                        temp = values[2] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[2]) + "\"";
                        result.Append(" field=" + temp);
                        temp = values[3] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[3]) + "\"";
                        result.Append(" fieldName=" + temp);
                        temp = values[4] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[4]) + "\"";
                        // Example: "a,T,F,Name,Shown,1,57,is,123,,7,,,and,And" has 15 values, so
                        // "Shown" becomes showName and "1" becomes valueType.
                        result.Append(" showName=" + temp);
                        temp = values[5] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[5]) + "\"";
                        result.Append(" valueType=" + temp);
                        temp = values[6] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[6]) + "\"";
                        result.Append(" compare=" + temp);
                        temp = values[7] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[7]) + "\"";
                        result.Append(" compareName=" + temp);
                        temp = values[8] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[8]) + "\"";
                        result.Append(" value=" + temp);
                        temp = values[9] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[9]) + "\"";
                        result.Append(" valueName=" + temp);
                        temp = values[10] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[10]) + "\"";
                        result.Append(" displayType=" + temp);
                        temp = values[11] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[11]) + "\"";
                        result.Append(" valueRef=" + temp);
                        temp = values[12] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[12]) + "\"";
                        result.Append(" right=" + temp);
                        temp = values[13] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[13]) + "\"";
                        result.Append(" link=" + temp);
                        temp = values[14] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[14]) + "\"";
                        result.Append(" linkName=" + temp);
                        result.Append(">");
                        result.Append("</Default>");
                    }
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// 查询方案中选中的排序条件
        /// </summary>
        public string SortsXML
        {
            get
            {
                StringBuilder result = new StringBuilder();
                // Sorts entries use the same '~' and ',' delimiting as Conditions, with table and
                // field again at indexes 1 and 2.
                string sorts = this.Sorts;														//<Default squence="" table="联系人称呼" field="name" fieldName="姓名" sort="0"></Default>
                string temp;
                foreach (string @field in sorts.Split('~'))
                {
                    string[] values = @field.Split(',');

                    if (values.Length > 3 && _isCheckSysDictionary)
                    {
                        if (!IsInSysDictionaryField(values[1], values[2])) continue;
                    }

                    // A 9-value entry is accepted but only its first six values are written; its
                    // last three values are dropped from the output.
                    if (values.Length == 9 || values.Length == 6)
                    {
                        result.Append("<Default ");
                        temp = values[0] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[0]) + "\"";
                        result.Append(" squence=" + temp);
                        temp = values[1] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[1]) + "\"";
                        result.Append(" table=" + temp);
                        temp = values[2] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[2]) + "\"";
                        result.Append(" field=" + temp);
                        temp = values[3] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[3]) + "\"";
                        result.Append(" fieldName=" + temp);
                        temp = values[4] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[4]) + "\"";
                        result.Append(" sort=" + temp);
                        temp = values[5] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[5]) + "\"";
                        result.Append(" sortName=" + temp);
                        result.Append(">");
                        result.Append("</Default>");
                    }
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// 从Projects字段获取：拼接XML的返回给客户端
        /// </summary>
        public string ProjectsXML
        {
            get
            {
                StringBuilder result = new StringBuilder();
                string strProjects = this.Projects;
                string temp;
                // char.Parse("~") yields the single '~' character, so this is the same split used
                // by the other two builders.
                string[] fields = strProjects.Split(char.Parse("~"));

                // Splitting an empty Projects string gives one empty element, so this test makes
                // an empty column produce an empty result without entering the loop.
                if (fields.Length > 0 && fields[0] != string.Empty)
                {
                    foreach (string strField in fields)
                    {
                        string[] values = strField.Split(',');

                        // Project entries have no leading sequence value, so the table is at index
                        // 0 and the field at index 1 here, unlike conditions and sorts.
                        if (values.Length > 3 && _isCheckSysDictionary)
                        {
                            if (!IsInSysDictionaryField(values[0], values[1])) continue;
                        }

                        // An entry with fewer than 4 fields, including the empty one left by a
                        // trailing '~', is skipped without output.
                        if (values.Length < 4) continue;
                        result.Append("<Default ");
                        temp = values[0] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[0]) + "\"";
                        result.Append(" table=" + temp);
                        temp = values[1] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[1]) + "\"";
                        result.Append(" field=" + temp);
                        temp = values[2] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[2]) + "\"";
                        result.Append(" fieldName=" + temp);
                        temp = values[3] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[3]) + "\"";
                        result.Append(" checked=" + temp);
                        // Entries of 4, 5, 6 or more than 10 values get only the four base
                        // attributes; 7, 8, 9 and 10 values each add one more tail attribute than
                        // the previous count.
                        if (values.Length == 7)
                        {
                            temp = values[4] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[4]) + "\"";
                            result.Append(" refTable=" + temp);
                            temp = values[5] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[5]) + "\"";
                            result.Append(" refField=" + temp);
                            temp = values[6] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[6]) + "\"";
                            result.Append(" showField=" + temp);
                        }
                        else if (values.Length == 8)
                        {
                            temp = values[4] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[4]) + "\"";
                            result.Append(" refTable=" + temp);
                            temp = values[5] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[5]) + "\"";
                            result.Append(" refField=" + temp);
                            temp = values[6] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[6]) + "\"";
                            result.Append(" showField=" + temp);
                            temp = values[7] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[7]) + "\"";
                            result.Append(" fBusinessTypeID=" + temp);
                        }
                        else if (values.Length == 9)
                        {
                            temp = values[4] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[4]) + "\"";
                            result.Append(" refTable=" + temp);
                            temp = values[5] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[5]) + "\"";
                            result.Append(" refField=" + temp);
                            temp = values[6] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[6]) + "\"";
                            result.Append(" showField=" + temp);
                            temp = values[7] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[7]) + "\"";
                            result.Append(" fBusinessTypeID=" + temp);
                            temp = values[8] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[8]) + "\"";
                            // This layout writes the attribute as islock, while the 10-value
                            // layout writes isLock; XML attribute names are case-sensitive, so a
                            // reader must look for both spellings.
                            result.Append(" islock=" + temp);
                        }
                        else if (values.Length == 10)
                        {
                            temp = values[4] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[4]) + "\"";
                            result.Append(" refTable=" + temp);
                            temp = values[5] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[5]) + "\"";
                            result.Append(" refField=" + temp);
                            temp = values[6] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[6]) + "\"";
                            result.Append(" showField=" + temp);
                            temp = values[7] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[7]) + "\"";
                            result.Append(" fBusinessTypeID=" + temp);
                            temp = values[8] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[8]) + "\"";
                            result.Append(" isLock=" + temp);
                            temp = values[9] == "" ? "\"\"" : "\"" + System.Web.HttpUtility.HtmlEncode(values[9]) + "\"";
                            result.Append(" isDisabled=" + temp);
                        }
                        // Every accepted entry is closed the same way, whatever extra attributes
                        // its length added.
                        result.Append(">");
                        result.Append("</Default>");
                    }
                }
                return result.ToString();
            }
        }

        #endregion

        #region 方法

        private DataTable GetFilterBaseDB(Guid id)
        {
            // The Guid's ToString text is embedded in quotes in the query; the constructor expects
            // at most one matching row.
            string strsql = @"Select * From PUB_Filter_Schema 
							Where ID='" + id.ToString() + @"'";
            DataTable temp;
            DbUtils.RunSelectCommand(strsql, out temp);
            return temp;
        }

        /// <summary>
        /// 创建过滤方案（不含ParseSql字段）。
        /// </summary>
        /// <param name="id">内部编号</param>
        /// <param name="creatorId">创建者ID</param>
        /// <param name="name">名称</param>
        /// <param name="reportName">报表名称</param>
        /// <param name="isPublic">是否公共</param>
        /// <param name="runOnTime">是否定时</param>
        /// <param name="sendResult">是否Email发送</param>
        /// <param name="content">Content内容</param>
        /// <param name="conditions">过滤条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="projects">显示项目</param>
        public static void CreateSchema(Guid id, Guid creatorId, string name, string reportName, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects)
        {
            // The overload without parseSql leaves the FParseSQL column to FilterSchemaDBUpdate;
            // the updater is disposed after the call returns.
            FilterSchemaDBUpdate filterSchemaDb = new FilterSchemaDBUpdate();
            filterSchemaDb.CreateSchema(id, creatorId, name, reportName, isPublic, runOnTime, sendResult, content, conditions, sorts, projects);
            filterSchemaDb.Dispose();
        }

        /// <summary>
        /// 创建过滤方案。
        /// </summary>
        public static void CreateSchema(Guid id, Guid creatorId, string name, string reportName, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects, string parseSql)
        {
            // Same as the overload above but also stores parseSql, which the ParseSql property
            // later reads from the FParseSQL column.
            FilterSchemaDBUpdate filterSchemaDb = new FilterSchemaDBUpdate();
            filterSchemaDb.CreateSchema(id, creatorId, name, reportName, isPublic, runOnTime, sendResult, content, conditions, sorts, projects, parseSql);
            filterSchemaDb.Dispose();
        }

        /// <summary>
        /// 更新过滤方案内容：Name
        /// </summary>
        public static void UpdateSchema(Guid id, string name, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects)
        {
            // Updates an existing scheme by ID; the creator and report name are not among the
            // arguments, so this overload cannot change them.
            FilterSchemaDBUpdate filterSchemaDb = new FilterSchemaDBUpdate();
            filterSchemaDb.UpdateSchema(id, name, isPublic, runOnTime, sendResult, content, conditions, sorts, projects);
            filterSchemaDb.Dispose();
        }

        /// <summary>
        /// 更新过滤方案内容：Name，包括ParseSql字段
        /// </summary>
        public static void UpdateSchema(Guid id, string name, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects, string parseSql)
        {
            FilterSchemaDBUpdate filterSchemaDb = new FilterSchemaDBUpdate();
            filterSchemaDb.UpdateSchema(id, name, isPublic, runOnTime, sendResult, content, conditions, sorts, projects, parseSql);
            filterSchemaDb.Dispose();
        }

        /// <summary>
        /// 删除过滤方案。
        /// </summary>
        public static void Drop(Guid id)
        {
            // Deletion is left to FilterSchemaDBUpdate; CanBeDelete reports whether the scheme is
            // referenced from PUB_CategorySchemes.
            FilterSchemaDBUpdate filterSchemaDb = new FilterSchemaDBUpdate();
            filterSchemaDb.Drop(id);
        }

        /// <summary>
        /// 将Schema转移给某员工
        /// </summary>
        /// <param name="schemaId">方案ID</param>
        /// <param name="emId">员工ID</param>
        public static void Move(Guid schemaId, Guid emId)
        {
            // The employee must have at least one entry in userIDs; the first one becomes the new
            // owner.
            Employee employee = Employee.GetEmployee(emId);
            // Besides changing the owner, schemetype is reset to 0, so a default or straight
            // scheme becomes an ordinary personal scheme for the receiving user.
            string sql = @"
				Update PUB_Filter_Schema Set userId = ?,schemetype=0  
						Where id = ?
						";
            DbUtils.RunCommand(sql,
                DbUtils.MakeGuidInParam("userId", employee.userIDs[0]),
                DbUtils.MakeGuidInParam("id", schemaId));
        }

        /// <summary>
        /// 根据用户ID返回全部过滤方案列表。
        /// </summary>
        public static ArrayList ListByUser(Guid userId, string reportName)
        {
            // Lists the user's schemes for one report and language: types 2, 3, 0 and null are
            // included while type 1, the public system default, is excluded; descending type order
            // puts 3 first, then 2, then 0, with names descending inside each type.
            string strSql = @"
				Select A.* 
					From PUB_Filter_Schema A
						Where A.userId = ? AND A.ReportName = ? and languagetype = ? and (A.schemetype=2 or A.schemetype=0 or A.schemetype=3 or A.schemetype is null) 
						order by A.schemetype desc,A.schemaname desc
						";
            DataTable dataTable;
            ArrayList schemaList = new ArrayList();
            // Parameters are given in the order of the ? placeholders: user ID, report name, then
            // the lower-cased culture name.
            DbUtils.RunSelectCommand(strSql, out dataTable,
                DbUtils.MakeGuidInParam("userId", userId),
                DbUtils.MakeNVarCharInParam("reportname", reportName, 50),
                    DbUtils.MakeNVarCharInParam("languagetype", HRResource.GetCultureInfo().Name.ToLower(), 50));
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Rows are wrapped through the internal constructor, so no further query is issued
                // per scheme.
                schemaList.Add(new FilterSchema(dataTable.Rows[i]));
            }
            return schemaList;
        }

        public static DataTable GetPersonalSchemeByType(Guid userId, string reportName, FilterSchemeType schemeType)
        {
            DataTable datatable;
            FilterSchemaDBUpdate fsdu = new FilterSchemaDBUpdate();
            // The enum is passed as its underlying integer value; the query itself lives in
            // FilterSchemaDBUpdate.
            datatable = fsdu.GetPersonalSchemeByTypeDB(userId, reportName, (int)schemeType);
            return datatable;
        }

        public static DataTable GetSchemeByReportName(Guid userId, string reportName)
        {
            DataTable datatable;
            FilterSchemaDBUpdate fsdu = new FilterSchemaDBUpdate();
            // Returns the raw DataTable from FilterSchemaDBUpdate for this user and report,
            // without wrapping rows in FilterSchema.
            datatable = fsdu.GetSchemeByReportNameDB(userId, reportName);
            return datatable;
        }

        /// <summary>
        /// 设置方案类型
        /// </summary>
        public static void SetPersonalSchemeType(Guid schemeId, Guid userId, string reportName, FilterSchemeType schemeType)
        {
            FilterSchemaDBUpdate fsdu = new FilterSchemaDBUpdate();
            // Passes the scheme type as its integer value to FilterSchemaDBUpdate, which stores it
            // for the given scheme, user and report.
            fsdu.SetPersonalSchemeTypeDB(schemeId, userId, reportName, (int)schemeType);
        }

        /// <summary>
        /// 获公共池中的默认系统方案，SchemeType=1 
        /// </summary>
        public static FilterSchema GetDefaultSchema(string reportname)
        {
            // Searches the shared pool: there is no user filter, only report name, schemetype 1
            // and the current lower-cased culture name.
            string strSql = @"
				Select A.* 
					From PUB_Filter_Schema A
						Where A.ReportName = ? and schemetype=1 and languagetype=?";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt,
                DbUtils.MakeNVarCharInParam("reportname", reportname, 50),
                DbUtils.MakeNVarCharInParam("languagetype", HRResource.GetCultureInfo().Name.ToLower(), 50));
            // If several rows match, the first one returned by the database is used; no match
            // returns null rather than throwing.
            if (dt.Rows.Count > 0)
                return new FilterSchema(dt.Rows[0]);
            else
                return null;
        }

        /// <summary>
        /// 检查当前schem是否已经使用在某个信息类别中，如果已经使用，不允许删除
        /// </summary>
        public static bool CanBeDelete(string schemaid, string userid)
        {
            // A scheme counts as in use when any PUB_CategorySchemes row names it; the userid
            // argument plays no part in the query.
            string sql = @"
				Select A.* 
					From PUB_CategorySchemes A
						Where schemeid=?";
            DataTable dt;
            // The scheme ID is compared as text of up to 50 characters, so the string must match
            // the stored form of the ID.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("schemeid", schemaid, 50));
            if (dt.Rows.Count > 0) return false;
            return true;
        }

        /// <summary>
        /// 设置当前schema为默认方案，将其他方案转为个人方案（不含公共池方案）
        /// </summary>
        public static void SetAsPersonalDefault(string schemeid, string userid, string reportName)
        {
            FilterSchemaDBUpdate fsdu = new FilterSchemaDBUpdate();
            // Delegates to FilterSchemaDBUpdate.SetAsDefault for the given scheme, user and
            // report; the updater is disposed afterwards.
            fsdu.SetAsDefault(schemeid, userid, reportName);
            fsdu.Dispose();
        }

        /// <summary>
        /// 是否存在相同的方案名称
        /// </summary>
        public static bool IsExistUserScheme(string schemename, Guid userid, string reportname)
        {
            // A name counts as taken only within the same report, user and language, so the same
            // name may exist for another user or another culture.
            string sql = "select * from pub_filter_schema where reportname=?  and userid=? and schemaname=? and languagetype=?";
            DataTable dt;
            // The parameters have empty names and are bound by the order of the ? placeholders:
            // report name, user ID, scheme name (up to 100 characters), then the lower-cased
            // culture name.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("", reportname, 50), DbUtils.MakeGuidInParam("", userid), DbUtils.MakeNVarCharInParam("", schemename, 100), DbUtils.MakeNVarCharInParam("",HRResource.GetCultureInfo().Name.ToLower(),50));
            if (dt.Rows.Count > 0) return true;
            return false;

        }

        #endregion
	}
}
