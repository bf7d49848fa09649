/*
 * Turns a report schema XML document into a SQL Server SELECT statement and exposes its Advance,
 * StatMode, RunCondition and SendCondition nodes. The constructor always reads those four nodes.
 * Only when makeSql is true does it build the FROM text, then joins for each JoinTable, then the
 * select list (which adds a LEFT JOIN per referenced lookup table), then WHERE and ORDER BY, and
 * concatenate them into Sql. The static helpers create a parser with makeSql false only to reuse
 * the instance join and where builders. CreateSchema builds an empty skeleton at the paths
 * ParseXml queries.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem {
    public class SchemaContentParser {
        /// <summary>
        /// Remains an empty string when the parser is built with makeSql false.
        /// </summary>
        private string _sql = string.Empty;
        private XmlNode _advance;
        private XmlNode _statMode;
        private XmlNode _runCondition;
        private XmlNode _sendCondition;

        /// <summary>
        /// Holds only the inner WHERE conditions, without the " WHERE (" wrapper, and stays empty
        /// if no Where fields exist or SQL was not built.
        /// </summary>
        private string sqlWhere = string.Empty;
        /// <summary>
        /// Holds the JoinTable joins only. It is captured before any lookup-table LEFT JOINs are
        /// added from the select list.
        /// </summary>
        private string sqlJoin = string.Empty;
        public SchemaContentParser(XmlDocument doc, Boolean makeSql) {
            ParseXml(doc, makeSql);
        }
        public string Sql {
            set { _sql = value; }
            get { return _sql; }
        }
        public XmlNode Advance {
            set { _advance = value; }
            get { return _advance; }
        }
        public XmlNode StatMode {
            set { _statMode = value; }
            get { return _statMode; }
        }
        public XmlNode RunCondition {
            set { _runCondition = value; }
            get { return _runCondition; }
        }
        public XmlNode SendCondition {
            set { _sendCondition = value; }
            get { return _sendCondition; }
        }
        public string SqlWhere {
            set { sqlWhere = value; }
            get { return sqlWhere; }
        }
        public string SqlJoin {
            set { sqlJoin = value; }
            get { return sqlJoin; }
        }
        /// <summary>
        /// Each of the four nodes is null when its element is missing. Returning early when makeSql
        /// is false keeps the parser usable on documents that lack a From section.
        /// </summary>
        private void ParseXml(XmlDocument doc, Boolean makeSql) { 
            XmlNode advance = doc.SelectSingleNode("//Schema/Advance");
            _advance = advance;
            XmlNode statMode = doc.SelectSingleNode("//Schema/StatMode");
            _statMode = statMode;
            XmlNode runCondition = doc.SelectSingleNode("//Schema/RunCondition");
            _runCondition = runCondition;
            XmlNode sendCondition = doc.SelectSingleNode("//Schema/SendCondition");
            _sendCondition = sendCondition;

			if(makeSql==false) return;
			
            StringBuilder sql = new StringBuilder();
            StringBuilder selectSql = new StringBuilder();
            StringBuilder fromSql = new StringBuilder();
            StringBuilder whereSql = new StringBuilder();
            StringBuilder orderSql = new StringBuilder();
            StringBuilder joinSql = new StringBuilder();
            //六个StringBuilder分别用于sql语句,select子句,from子句,where子句,order子句,join子句的构造

			//from子句
            XmlNode tableNode = doc.SelectSingleNode("//Schema/From/FromTable");
            // When makeSql is true, the document must have a FromTable element; otherwise
            // tableNode is null and reading InnerText throws.
            string tableName = tableNode.InnerText;

			fromSql.Append("\n");
			fromSql.Append( " FROM " + tableName + " ");
			fromSql.Append( "\n");
			
			
			//join子句
			
			XmlNodeList joinNodeList = doc.SelectNodes("//Schema/From/JoinTable");
            Dictionary<string, string> hashTable = new Dictionary<string, string>();
			for(int i=0;i<joinNodeList.Count;i++){
				string joinTable=joinNodeList[i].InnerText;
				// The duplicate key joins the table name, the main table and the node's inner XML.
				// Two JoinTable entries with the same text are therefore emitted only once.
				if(!hashTable.ContainsKey(joinTable+tableName+joinNodeList[i].InnerXml)){
					joinSql=MakeJoinSql(joinNodeList[i],tableName,joinTable,joinSql);
                    hashTable.Add(joinTable + tableName + joinNodeList[i].InnerXml, null);
				}
			}


			
            

			
			// Copied here, before the select loop appends lookup joins to fromSql, so SqlJoin
			// never contains those LEFT JOINs.
			sqlJoin=joinSql.ToString();
			fromSql.Append(sqlJoin);
			
			//select子句
            XmlNodeList nodes = doc.SelectNodes("//Schema/Select/Field");
			for(int i=0;i<nodes.Count;i++){
                // tableName, sysName, showName, refTable, refField and showField must all be
                // present on every Field; a missing attribute gives null and .Value throws.
                string tableN = nodes[i].Attributes["tableName"].Value.Trim();
                string sysName = nodes[i].Attributes["sysName"].Value.Trim();
                string showName = nodes[i].Attributes["showName"].Value.Trim();
                string refTable = nodes[i].Attributes["refTable"].Value.Trim();
                string refField = nodes[i].Attributes["refField"].Value.Trim();
                string showField = nodes[i].Attributes["showField"].Value.Trim();
                // Defaults to "1" when refTableType is absent or empty. Only "2" later triggers
                // the singleton-value condition.
                string refTableType = "1";
                if (nodes[i].Attributes["refTableType"] != null && nodes[i].Attributes["refTableType"].Value != string.Empty)
                {
                    refTableType = nodes[i].Attributes["refTableType"].Value.Trim();
                }
                string businessType = "";
                string refTableAlias = "";
                if (nodes[i].Attributes["fBusinessTypeID"] != null && nodes[i].Attributes["fBusinessTypeID"].Value != string.Empty)
                {
                    businessType = nodes[i].Attributes["fBusinessTypeID"].Value.Trim();
                }
                // The first field opens the statement with SELECT, and every later field is
                // prefixed with a comma; this relies on document order.
                if (i == 0)
                {
                    if (refTable == "")
                    {
                        //添加特例
                        if ((tableN == "HM_EM_Resumes") && (sysName == "EndTime"))
                        {
                            // HM_EM_Resumes.EndTime is output as a localized resource text when
                            // null, and otherwise as unpadded year-month-day text, e.g. 2020-03-05
                            // becomes "2020-3-5".
                            selectSql.Append("select [" + showName + "] = case when " + tableN + "." + sysName + " is null then '" + HRResource.GetResource("至今", "009004027059") + "' else Cast(Year( " + tableN + "." + sysName + " ) as varchar(4)) + '-' + Cast(Month( " + tableN + "." + sysName + " ) as varchar(2)) + '-' +  Cast(day( " + tableN + "." + sysName + " ) as varchar(2)) end ");
                        }
                        else
                        {
                            selectSql.Append("SELECT " + tableN + "." + sysName + " AS [" + showName + "]");
                        }
                    }
                    else
                    {
                        // Adds a LEFT JOIN for the lookup table to the same FROM builder and
                        // returns the alias to select from, so repeated lookups of one table get
                        // distinct aliases.
                        fromSql = MakeRefTableJoinSql(fromSql, tableN, sysName, refTable, refField, refTableType, businessType, out refTableAlias);
                        selectSql.Append("SELECT " + refTableAlias + "." + showField + " AS [" + showName + "]");
                    }
                }
                else
                {
                    if (refTable == "")
                    {
                        //添加特例,处理离职时间为空的情况
                        if ((tableN == "HM_EM_Resumes") && (sysName == "EndTime"))
                        {
                            selectSql.Append(",  [" + showName + "] = case when " + tableN + "." + sysName + " is null then '" + HRResource.GetResource("至今", "009004027059") + "' else Cast(Year(" + tableN + "." + sysName + " ) as varchar(4)) + '-' + Cast(Month(" + tableN + "." + sysName + ") as varchar(2)) + '-' +  Cast(day(" + tableN + "." + sysName + ") as varchar(2)) end ");
                        }
                        else
                        {

                            selectSql.Append(", " + tableN + "." + sysName + " AS [" + showName + "]");
                        }
                    }
                    else
                    {
                        fromSql = MakeRefTableJoinSql(fromSql, tableN, sysName, refTable, refField, refTableType, businessType, out refTableAlias);
                        // For fields after the first, a public-code name column is switched by the
                        // current culture: "en" selects FName_EN, "zh-cht" selects FName_CHT, and
                        // any other culture keeps the column as written. The table name is
                        // compared case-sensitively here.
                        if (refTable == "hr_base_publiccode" && showField.ToLower() == "fname")
                        {
                            string vCurUserCulture = HRResource.GetCultureInfo().Name.ToLower();
                            if (vCurUserCulture == "en")
                            {
                                showField += "_EN";
                            }
                            else if (vCurUserCulture == "zh-cht")
                            {
                                showField += "_CHT";
                            }
                        }
                        selectSql.Append(", " + refTableAlias + "." + showField + " AS [" + showName + "]");
                    }
                }
				
			}
			
			//where子句
			XmlNodeList whereNodeList = doc.SelectNodes("//Schema/Where/Field");
			whereSql=MakeWhereSql(whereSql, whereNodeList);
			
			//order子句
			XmlNodeList oderNodeList = doc.SelectNodes("//Schema/Order/Field");
			orderSql=MakeOrderSql(orderSql, oderNodeList);
			
			//sql语句



            selectSql.Append(fromSql.ToString());
			selectSql.Append(whereSql.ToString());
			selectSql.Append(orderSql.ToString());
			// The final text is SELECT list, FROM, JoinTable joins and lookup joins, then WHERE,
			// then ORDER BY, in that order.
			_sql=selectSql.ToString();
        }

        //构造order by子句
        private StringBuilder MakeOrderSql(StringBuilder order,XmlNodeList nodes){
            // Returns the builder unchanged when there are no Order fields, so no ORDER BY keyword
            // is emitted.
            if (nodes.Count == 0) return order;
            order.Append(" ORDER BY ");
            for (int i = 0; i < nodes.Count; i++)
            {
                if (i != 0) order.Append(",");
                order.Append(nodes[i].Attributes["tableName"].Value);
                order.Append(".");
                order.Append(nodes[i].Attributes["sysName"].Value);
                order.Append(" ");
                // The sort attribute is copied verbatim, e.g. fields T.A asc and T.B desc give "
                // ORDER BY T.A asc,T.B desc".
                order.Append(nodes[i].Attributes["sort"].Value);
            }
            return order;
        }
        //生成where子句
        private StringBuilder MakeWhereSql(StringBuilder where, XmlNodeList nodes) {
            // With no Where fields, nothing is added and sqlWhere keeps its earlier value.
            if (nodes.Count == 0) return where;
            where.Append(" WHERE (");
            StringBuilder sbSqlWhere = new StringBuilder();
            for(int i=0;i<nodes.Count;i++){
                // Nodes that are not elements are skipped entirely, including their link text.
                if (nodes[i] != null && nodes[i].NodeType == XmlNodeType.Element)
                {
                    XmlElement element = (XmlElement)nodes[i];
                    if (element.GetAttribute("valueType").Trim().ToLower() == "string" || element.GetAttribute("valueType").Trim().ToLower() == "text")
                    {
                        // For string or text fields tested with is null or is not null, an extra
                        // "(" is opened before the left text, and the empty-string check below
                        // closes it.
                        if (element.GetAttribute("compare").Trim().ToLower() == "is not null" || element.GetAttribute("compare").Trim().ToLower() == "is null")
                        {
                            sbSqlWhere.Append("(");
                        }
                    }
                    // left, tableName, sysName, compare, value, right and link are read through
                    // the indexer, so each must exist on every Where field.
                    sbSqlWhere.Append(nodes[i].Attributes["left"].Value);
                    if (element.GetAttribute("compare").Trim().ToLower() == "<>")
                    {
                        // For "<>", the comparison is wrapped so that NULL rows also match. For
                        // example, left "(", T.Name <> 'x', right ")" and link "AND" produce
                        // "((T.Name <> 'x' or T.Name  IS NULL )) AND ".
                        sbSqlWhere.Append("(");
                    }
                    sbSqlWhere.Append(nodes[i].Attributes["tableName"].Value);
                    sbSqlWhere.Append(".");
                    sbSqlWhere.Append(nodes[i].Attributes["sysName"].Value);
                    // The branch checks use the trimmed, lowercased compare value, but the raw
                    // attribute text is what goes into the SQL.
                    sbSqlWhere.Append(" " + nodes[i].Attributes["compare"].Value + " ");
                    if (element.GetAttribute("valueType").Trim().ToLower() == "string")
                    {
                        if (element.GetAttribute("compare").Trim().ToLower() == "is not null")
                        {
                            // A string field counts as empty when NULL or ''. For example, "is
                            // null" gives "(T.Name is null or T.Name = '') " followed by value,
                            // right and link.
                            sbSqlWhere.Append("and " + element.GetAttribute("tableName") + "." + element.GetAttribute("sysName") + " <> '') ");
                        }
                        else if (element.GetAttribute("compare").Trim().ToLower() == "is null")
                        {
                            sbSqlWhere.Append("or " + element.GetAttribute("tableName") + "." + element.GetAttribute("sysName") + " = '') ");
                        }
                    }
                    //解决SQLServer中的text类型的判断
                    if (element.GetAttribute("valueType").Trim().ToLower() == "text")
                    {
                        if (element.GetAttribute("compare").Trim().ToLower() == "is not null")
                        {
                            // Uses like and not like against '' instead of = and <>, giving the
                            // same empty test for text columns.
                            sbSqlWhere.Append("and " + element.GetAttribute("tableName") + "." + element.GetAttribute("sysName") + " not like '') ");
                        }
                        else if (element.GetAttribute("compare").Trim().ToLower() == "is null")
                        {
                            sbSqlWhere.Append("or " + element.GetAttribute("tableName") + "." + element.GetAttribute("sysName") + " like '') ");
                        }
                    }
                    sbSqlWhere.Append(nodes[i].Attributes["value"].Value);
                    if (element.GetAttribute("compare").Trim().ToLower() == "<>")
                    {
                        sbSqlWhere.Append(" or " + element.GetAttribute("tableName") + "." + element.GetAttribute("sysName") + "  IS NULL ");
                        sbSqlWhere.Append(")");
                    }
                    sbSqlWhere.Append(nodes[i].Attributes["right"].Value);
                    // The link is appended after every field, including the last, so the last
                    // field's link text sits just before the closing parenthesis.
                    sbSqlWhere.Append(" " + nodes[i].Attributes["link"].Value + " ");
                }
            }
            // The inner conditions are also stored in sqlWhere, so the SqlWhere property reflects
            // the most recent call.
            sqlWhere=sbSqlWhere.ToString();
            where.Append(sqlWhere);
            where.Append(")");
            where.Append("\n");
            return where;
        }

        private StringBuilder MakeRefTableJoinSql(StringBuilder from, string tableName, string sysName, string refTable, string refField, string refTableType, string fBusinessType, out string refTableAlias)
        {
            // The search is a case-insensitive substring match on the whole FROM text built so
            // far, including the main table and earlier joins.
            if (from.ToString().ToUpper().IndexOf(refTable.ToUpper()) != -1)
            {
                // A repeated table is aliased by the position of its last occurrence. For example,
                // if HR_BASE_PUBLICCODE last appears at index 120, the alias is
                // hr_base_publiccode120. Each new join appends the name again, so later aliases
                // differ.
                refTableAlias = refTable + from.ToString().ToUpper().LastIndexOf(refTable.ToUpper()).ToString();
            }
            else
            {
                refTableAlias = refTable;
            }
            if (fBusinessType != string.Empty && refTable.ToUpper() == "HR_BASE_PUBLICCODE")
            {
                // For public-code lookups with a business type, the category filter goes into the
                // ON clause and single quotes in the value are doubled.
                from.Append("LEFT JOIN " + refTable + " "+refTableAlias+" ON " +refTableAlias + "." + refField + " = " + tableName + "." + sysName + " And " + refTableAlias + ".FCategoryTypeID = '" + fBusinessType.Replace("'", "''") + "'");
            }
            else
            {
                from.Append( "LEFT JOIN " + refTable + " " + refTableAlias + " ON " + refTableAlias + "." + refField + " = " + tableName + "." + sysName + " ");
            }
            // The session value must parse as a boolean ("True"/"False"), or bool.Parse throws.
            // The condition applies only inside a web request whose session flag is true and only
            // for lookup type "2".
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString())
                &&  refTableType.ToLower().Trim() == "2")
            {
                from.Append(" and " + refTableAlias + ".IsDefaultSingletonValue = 1 ");
            }
            from.Append("\n");
            return from;
        }

        //生成join子句
        public StringBuilder MakeJoinSql(XmlNode node,string fromTableName,string joinTableName,StringBuilder from) 
        {
            // The catergory attribute is read under that exact spelling, and mode is copied in
            // front of JOIN, e.g. mode "LEFT" gives "LEFT JOIN". A missing catergory or mode
            // attribute throws.
            if (node.Attributes["catergory"].Value == "Employee" || node.Attributes["catergory"].Value == "WorkFlow" || node.Attributes["catergory"].Value == "Attendance")
            {
                from.Append( node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".EM_ID = " + joinTableName + ".EM_ID ");
                from.Append("\n");
            }
            else if (node.Attributes["catergory"].Value == "Position")
            {
                //岗位表通过PositionID关联
                if (joinTableName.ToUpper() == "ORG_POSITION")
                {
                    from.Append(node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".PositionID = " + joinTableName + ".ID ");
                    from.Append("\n");
                }//向老的空缺申请表和部门任务表和编制申请表关联使用
                else
                {
                    from.Append(node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".PositionID = " + joinTableName + ".PositionID ");
                    from.Append("\n");
                }
            }
            else if (node.Attributes["catergory"].Value == "OrgUnit")
            {
                //组织单元和岗位表通过UnitId关联
                if (joinTableName.ToUpper() == "ORG_UNIT")
                {
                    from.Append(node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".UnitID = " + joinTableName + ".ID ");
                    from.Append("\n");
                }//老的组织单元和岗位表和编制申请表关联使用
                else
                {
                    from.Append(node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".UnitID = " + joinTableName + ".UnitID ");
                    from.Append("\n");
                }
            }           
            else if(node.Attributes["catergory"].Value=="RCSystem"){
                // Recruitment-category tables always join on ApplicantID, with the same column
                // name on both sides.
                from.Append( node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".ApplicantID = " + joinTableName + ".ApplicantID ");
                 from.Append( "\n");
            }
            else if (node.Attributes["catergory"].Value == "TRSystem")
            {
                //员工培训记录表通过EM_ID关联
                if (joinTableName.ToLower() == "hr_tr_emptrainnote")
                {
                    from.Append(node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".EM_ID = " + joinTableName + ".EmployeeID ");
                    from.Append("\n");
                }
                else
                {
                    from.Append(node.Attributes["mode"].Value + " JOIN " + joinTableName + " ON " + fromTableName + ".TrainningNoteID = " + joinTableName + ".TrainningNoteID ");
                    from.Append("\n");
                }
            }
            else
            {
                // Any catergory value not listed above stops SQL building with an exception.
                throw new Exception("This catergory is not supported!");
            }
            //组装多表单例值
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString())
                && node.Attributes["tabletype"] != null && node.Attributes["tabletype"].Value != string.Empty && node.Attributes["tabletype"].Value.ToLower().Trim() == "2")
            {
                from.Append(" and " + joinTableName + ".IsDefaultSingletonValue = 1 ");
            }
            from.Append("\n");
            return from;
        }
        /// <summary>
        /// Builds Schema with children in the order Select, Where, Advance, StatMode, RunCondition,
        /// SendCondition and From. From holds an empty FromTable, and only Advance gets text.
        /// </summary>
        public static XmlDocument CreateSchema(string advString) {
            XmlDocument doc = new XmlDocument();
            XmlElement schema = doc.CreateElement("Schema");
            XmlElement select = doc.CreateElement("Select");
            XmlElement where = doc.CreateElement("Where");
            XmlElement advance = doc.CreateElement("Advance");
            advance.InnerText = advString;
            XmlElement statMode = doc.CreateElement("StatMode");
            XmlElement runCondition = doc.CreateElement("RunCondition");
            XmlElement sendCondition = doc.CreateElement("SendCondition");
            XmlElement from = doc.CreateElement("From");
            XmlElement tableName = doc.CreateElement("FromTable");
            from.AppendChild(tableName);
            schema.AppendChild(select);
            schema.AppendChild(where);
            schema.AppendChild(advance);
            schema.AppendChild(statMode);
            schema.AppendChild(runCondition);
            schema.AppendChild(sendCondition);
            schema.AppendChild(from);
            doc.AppendChild(schema);
            return doc;
        }

		//取得join子句字符串
		public static string MakeJoinSql(XmlDocument doc,string fromTableName,string fromSql)
		{			
			string joinTable="";
			//join子句
			StringBuilder joinSql= new StringBuilder();
			// Parsing with makeSql false needs no From section; the parser is used only to call
			// the instance join builder.
			SchemaContentParser schemaParser=new SchemaContentParser(doc, false);
			XmlNodeList nodes = doc.SelectNodes("//Schema/From/JoinTable");
			for(int i=0;i<nodes.Count;i++){
				joinTable=nodes[i].InnerText;
				// Unlike the constructor's duplicate key, this skips any join table whose name
				// already appears anywhere in fromSql as a case-sensitive substring.
				if(fromSql.IndexOf(joinTable)==-1){
					joinSql=schemaParser.MakeJoinSql(nodes[i],fromTableName,joinTable,joinSql);
				}
			}				
			// Returns only the join text, without the main FROM table.
			return joinSql.ToString();
			
		}
		//取得where子句字符串
		public static string MakeWherewSql(XmlDocument doc)
		{			
			StringBuilder whereSql=new StringBuilder();
			SchemaContentParser schemaParser=new SchemaContentParser(doc, false);
			//where子句
			XmlNodeList whereNodeList = doc.SelectNodes("//Schema/Where/Field");	
			// Returns " WHERE (...)" plus a newline, or an empty string when the document has no
			// Where fields.
			whereSql=schemaParser.MakeWhereSql(whereSql, whereNodeList);	
			return whereSql.ToString();
		}
    }
}
