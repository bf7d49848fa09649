/*
 * Builds the query and the HTML mail body for a user-defined alert rule. GetSearchSql reads the
 * rule's custom definition and resolves table and field system names. It then joins the select
 * from GetSelectSQL, an optional filter-schema clause from GetCondition, a two-sided range test
 * from GetWhereSQL and the unit-code prefix filter from GetUnitRangeSQL. The resolved names are
 * kept in instance fields that GetOrderBy reads later, so GetSearchSql must run first on the same
 * instance. GetMessageBody renders the result rows but leaves out the four key columns that every
 * select begins with.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// 自定义预警方式的实现
	/// </summary>
	public class PreviseJobCustom:IPreviseJobBase
	{
		/// <summary>
		/// Culture passed to the resource and field-name lookups in GetSelectSQL, so column
		/// captions follow this language.
		/// </summary>
		private string cultureName;

		/// <summary>
		/// Set by GetSearchSql to the alert table, the compared field and the relation field system
		/// names; they stay null until then.
		/// </summary>
		private string selectTable				= null;
		private string selectField				= null;
		private string selectRefField			= null;
		/// <summary>
		/// Alias under which the alert table is joined; GetSelectSQL, GetWhereSQL and GetOrderBy
		/// all refer to the table through it, so changing it here changes every clause together.
		/// </summary>
		private readonly string selectAliaTable	= "userSelectTable";           

		public PreviseJobCustom()
		{
		
		}

		public PreviseJobCustom(string cultureName) 
		{
			this.cultureName = cultureName;
		}
		
		/// <summary>
		/// 作为预警的表的名称
		/// </summary>
		public string SelectTable
		{
			get	{return selectTable;}
		}

		
		/// <summary>
		/// 作为预警的字段的名称
		/// </summary>
		public string SelectField
		{
			get	{return selectField;}
		}


		/// <summary>
		/// 作为预警的字段的名称
		/// </summary>
		public string SelectRefField
		{
			get	{return selectRefField;}
		}

		/// <summary>
		///作为预警的表的别名
		/// </summary>
		public string SelectAliaTable
		{
			get	{return selectAliaTable;}
		}

		public string CultureName
		{
			get{return cultureName;}
			set{cultureName=value;}
		}

		#region IPreviseJobBase 成员

		/// <summary>
		/// The result is SELECT ... FROM ... JOIN, then either the filter-schema joins and
		/// conditions followed by ' and ' or a bare ' where ', then the range test on the alert
		/// field, and finally the unit range. The {0}/{1} operators and the two ? parameters are
		/// left for the caller.
		/// </summary>
		public string GetSearchSql(PreviseRule rule)
		{
			//获取规则
			PreviseRuleCustom ruleCustom = PreviseRuleCustom.GetRuleCustomByRuleID(rule.ID);
			TableFactory tableFactory = new TableFactory();
			string tableName = tableFactory.GetTableSysName(ruleCustom.TableID); 
			string fieldName = tableFactory.GetFieldSysName(ruleCustom.FieldID); 
			string refName	 = tableFactory.GetFieldSysName(ruleCustom.RelationFieldID);

			// The names are stored before the check below, so a rule that throws still leaves them
			// on the instance.
			this.selectTable = tableName;
			this.selectField = fieldName;
			this.selectRefField = refName;

			// All three are needed: the table and relation field build the join, and the field
			// drives the range test and the ordering.
			if (tableName.Length == 0 || fieldName.Length ==0 || refName.Length==0) 
			{
				throw new ArgumentNullException();
			}

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(ruleCustom.ProjectXml);
			// The unit range is computed here but appended last, after the range test, because it
			// begins with its own AND.
			StringBuilder sb = new StringBuilder();
			//加入 范围条件
			string unitRange =GetUnitRangeSQL(rule.UnitCodes);
			//加入 select 语句
			sb.Append(GetSelectSQL(doc,ruleCustom.RelationType,tableName,refName));
			//加入 筛选方案
			if (rule.SchemaID != Guid.Empty) 
			{
				// GetCondition is given a single space, so its text starts separated from the last
				// join; the ' and ' that follows relies on the schema text leaving a WHERE open.
				sb.Append(GetCondition(rule," "));
				sb.Append(" and ");
			}
			else 
			{
				// Without a filter schema no WHERE exists yet, so the range test opens it.
				sb.Append(" where ");
			}

			//加入 where 语句
			sb.Append(GetWhereSQL(this.selectAliaTable,fieldName));

			sb.Append(unitRange);
			return sb.ToString();
		}

		public string GetMessageBody(DataTable dt,string cultureName,bool isFromWorkflow)
		{
			//组织邮件内容
			StringBuilder HtemBody =new StringBuilder();
			HtemBody.Append( @"<div style='overflow:auto;width:100%;height:100%'><table  cellspacing='0' cellpadding='0' class='solidborder reportTable' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr  height='19px' style='background-color:#E3E3DA;'>");
			// Columns 0 to 3 are the Userid, em_id, unitid and positionid keys that GetSelectSQL
			// always puts first, so both loops start at 4 and only columns chosen in the rule's
			// XML reach the mail.
			for(int i=4;i<dt.Columns.Count;i++)
			{
				HtemBody.Append("<td>");
				HtemBody.Append(System.Security.SecurityElement.Escape(dt.Columns[i].ColumnName));
				HtemBody.Append("</td>") ;
			}
			HtemBody.Append("</tr>");
			for(int i=0;i<dt.Rows.Count;i++)
			{
				HtemBody.Append("<tr height='19px' >");
				for(int j=4;j<dt.Columns.Count;j++)
				{
					HtemBody.Append("<td>");
					// Decimals are shown with four places, for example 3.5 becomes 3.5000. An
					// empty value is shown as empty text.
					if(dt.Columns[j].DataType == Type.GetType("System.Decimal") && dt.Rows[i][j] != DBNull.Value)
					{
						HtemBody.Append(((decimal)dt.Rows[i][j]).ToString("0.0000"));
					}
					else
					{
						HtemBody.Append(System.Security.SecurityElement.Escape(dt.Rows[i][j].ToString()));
					}
					HtemBody.Append("</td>");
				}
				HtemBody.Append("</tr>");
			}
			HtemBody.Append("</table></div>"); 
			return HtemBody.ToString();

		}

		#endregion

		#region 筛选方案相关

		/// <summary>
		/// 根据筛选方案生成Sql
		/// </summary>
		private string GetCondition(PreviseRule rule,string strSelect)
		{
			Guid schemaID = rule.SchemaID;
			// An empty schema ID yields no text; GetSearchSql calls this only when an ID is set.
			if (schemaID == Guid.Empty)
			{
				return "";
			}
			FilterSchema schema = new FilterSchema(schemaID);
			XmlDocument schemaContent = schema.Content;

			strSelect += SchemaContentParser.MakeJoinSql(schemaContent,"v_Report_Relation",strSelect);
			// The test is case-sensitive, so only the exact text 'LEFT JOIN v_Report_StatInfo'
			// counts as present; otherwise the stat view is joined on em_id, which makes its
			// columns available to the WHERE text appended next.
			if(strSelect.IndexOf("LEFT JOIN v_Report_StatInfo") < 0 )
			{
				strSelect += " left join v_report_statinfo on v_report_relation.em_id = v_report_statinfo.em_id ";
			}
			strSelect += SchemaContentParser.MakeWherewSql(schemaContent);
			return strSelect;
		}
	 #endregion


		/// <summary>
		/// Each //root/item in the rule XML names a table in its first child and a field in its
		/// second. Items on v_report_relation are selected directly. Other items hold GUIDs that
		/// TableFactory and TableField resolve: a plain field becomes one column, and a reference
		/// field adds a left join to the referenced table and selects that table's display field.
		/// </summary>
		private string GetSelectSQL(XmlDocument xmlDoc,int relationType,string tableName,string relationFieldName)
		{
			StringBuilder strJoin	= new StringBuilder();
			StringBuilder strSelect = new StringBuilder();

			//从xml格式的内容中查选选择的字段
			XmlNodeList nodes = xmlDoc.SelectNodes("//root/item");
			int count = 0;
			foreach(XmlNode childNode in nodes)
			{
					//选择的表
				string dbName = childNode.ChildNodes[0].InnerText;
					//选的字段
				string fieldID = childNode.ChildNodes[1].InnerText;
				// Only five field IDs get a localized caption; any other field on this view gets
				// the empty alias [].
				if (dbName.Trim().ToLower()=="v_report_relation")
				{//在数据库总表里面
					string fieldName ="";	
						//增加代码判断是否是[员工姓名] [职位名称] [组织单元][职员代码]
                        if (fieldID.ToLower() == "employeename")
                            fieldName = HRResource.GetResource("职员姓名", "009004027237", cultureName);
                        else if (fieldID.ToLower() == "positionname")
                            fieldName = HRResource.GetResource("职位名称", "009004027238", cultureName);
                        else if (fieldID.ToLower() == "unitname")
                            fieldName = HRResource.GetResource("组织单元", "009004027239", cultureName);
                        else if (fieldID.ToLower() == "empcode")
                            fieldName = HRResource.GetResource("职员代码", "009004026903", cultureName);
                        else if (fieldID.ToLower() == "unitfullname")
                            fieldName = HRResource.GetResource("组织单元全称", "009004027027", cultureName);
					strSelect.Append(dbName+"."+fieldID+" as ["+fieldName+"],");
					continue;
				}

				TableFactory tbFactory = new TableFactory();
				//获取字段和参照字段的信息
				TableField currField = TableField.GetTableField(new Guid(fieldID),cultureName);
				//主表名称
				string srcTable = tbFactory.GetTableSysName(new Guid(dbName));
				//主表物理名称
				string srcField = currField.SysName;
				//主表字段显示名称
				string srcFieldName = currField.Name;
				//参照表名称
				TableField refFieldInfo = currField.GetRefField(cultureName);
				// The match ignores case; a field on the alert table itself must be read through
				// the userSelectTable alias, because that table is joined only under that name.
				if(srcTable.ToUpper() == tableName.ToUpper())
				{//选择的表为预警要求的表
					srcTable = this.selectAliaTable;
				}
					//如果是主表（不是参照字段）
				if(null==refFieldInfo)
				{
					strSelect.Append(srcTable+"."+srcField+" as ["+srcFieldName+"],");
					
				}
				else
				{//参照字段
					// The referenced table is joined under its name plus count, which grows only
					// for reference fields. For example, the first reference into ORG_Unit becomes
					// ORG_Unit0 and a second becomes ORG_Unit1, so one table can be joined several
					// times without alias clashes. Both branches below emit the same SQL.
					string refTable = tbFactory.GetTableSysName(refFieldInfo.Tableid);
					string refField = refFieldInfo.SysName;

					//获取参照表的显示字段
					TableField tempRefFieldInfo = currField.GetRefDisplayField(cultureName);
					//参照表显示字段
					string refFieldName = tempRefFieldInfo.SysName;
					string refFieldNameName= tempRefFieldInfo.Name;

						//添加选择字段
					if(srcTable == this.selectAliaTable)  //源表为userSelectTable
					{
						strSelect.Append(refTable+count+"."+refFieldName+" as ["+refFieldNameName+"],");					
						strJoin.Append(" left join "+refTable+" "+refTable+count+" on "+srcTable+"."+srcField+" = "+refTable+count+"."+refField);					
					}
					else //源表为 非userSelectTable
					{
						//其中从源表指向参照表关系表的链条应该是串联，链条上的其它参照关系应该是统一的
						strSelect.Append(refTable+count+"."+refFieldName+" as ["+refFieldNameName+"],");					
						strJoin.Append(" left join "+refTable+" "+refTable+count+" on "+srcTable+"."+srcField+" = "+refTable+count+"."+refField);					
					
					}//end else
					//条件变量变动
					count ++;
				}//end else

			}

			string qrySelect =  strSelect.ToString();
			// The trailing comma is dropped and one leading comma is added, so the list follows
			// the four fixed key columns; with no items the select ends after positionid.
			if (qrySelect.Length > 0 && qrySelect.Substring(qrySelect.Length-1,1)==",")
			{
				qrySelect = qrySelect.Substring(0,qrySelect.Length -1);
			}
			if(qrySelect.Length>0)
			{
				qrySelect = "," + qrySelect;
			}//故意使前面加逗号

			//构建目标表输出 [职员ID]
			string relationTarget = "";
			string strFrom = "";

			// relationType picks which key must equal the alert table's relation field: 1 the
			// employee, 2 the position, 3 a unit.
			switch(relationType)
			{
				case 1://职员id
					relationTarget = "v_report_relation.em_id";
					break;
				case 2://职位id
					relationTarget = "v_report_relation.positionid";
					break;
				case 3://部门id
					// Matching by code prefix joins each relation row to every unit whose code
					// starts its own; for code '0102', units '01' and '0102' both match.
					strFrom =" inner join org_unit orgunit on v_report_relation.code like orgunit.code + '%' ";
					relationTarget = "orgunit.id";
					break;
			}

			return "SELECT v_report_relation.Userid, v_report_relation.em_id,v_report_relation.unitid,v_report_relation.positionid"+
				qrySelect + 
				" FROM v_report_relation "+
				strFrom+
				"\r\n						INNER JOIN "+tableName+" "+this.selectAliaTable+" ON "+this.selectAliaTable+"."+relationFieldName+"="+relationTarget
				+strJoin.ToString()//加入表联接关系串
				;
		}

		/// <summary>
		/// 构建范围选择
		/// </summary>
		private string GetWhereSQL(string tableName,string fieldName)
		{
			string strWhere="" ;

			// {0} and {1} stand between the field and each ?, so the caller supplies two
			// comparison operators by formatting and two positional values.
			strWhere = tableName+"."+fieldName+" {0} ? AND "+tableName+"."+fieldName+" {1} ?";

			return strWhere;
		}

        /// <summary>
        /// Each UCode becomes a prefix LIKE on v_report_relation.Code, ORed inside one
        /// parenthesised group led by AND, with quotes doubled. Codes '01' and '02' give ' AND (
        /// (v_report_relation.Code Like '01%') OR (v_report_relation.Code Like '02%')) '. An empty
        /// table gives an empty string and no restriction.
        /// </summary>
        private string GetUnitRangeSQL(DataTable dt)
        {
            string strUnitRangeCode = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows != null && dt.Rows[i]["UCode"] != null)
                {
                    if (strUnitRangeCode == "")
                        strUnitRangeCode = " AND ( (v_report_relation.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    else
                        strUnitRangeCode += " OR (v_report_relation.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                }
            }
            if (strUnitRangeCode != "")
                strUnitRangeCode += ") ";

            return strUnitRangeCode;
        }


		/// <summary>
		/// 获得要发邮件的员工语句
		/// </summary>
		public string GetSendMailEmployeesSQL(Guid customRuleID) 
		{
			StringBuilder sb = new StringBuilder();
			string strInitSQL = "select v.em_id from v_report_relation v";
			DataTable tbCustom = PresiveCustomOwner.GetPresiveCustomOwnerList(customRuleID);
			foreach(DataRow dr in tbCustom.Rows)
			{
				string strType = dr["ownerType"].ToString().Trim().ToLower();
				string strValue = dr["ownerid"].ToString().Trim().Replace("'", "''");
				switch(strType)
				{
					case "employee":
						sb.Append(" v.em_id = '"+strValue+"' or");
						break;
					case "position":
						sb.Append(" v.positionid = '"+strValue+"' or");
						break;
					case "job":
						sb.Append(" v.jobid = '"+strValue+"' or");
						break;
					case "unit":
						sb.Append(" v.unitid = '"+strValue+"' or");
						break;
				}
			}

			string strSQL = sb.ToString();

			// Every appended test ends with 'or', so cutting the last two characters leaves a
			// complete OR list.
			if(strSQL.Length>1 && strSQL.Substring(strSQL.Length-2,2)=="or")
				strSQL = strSQL.Substring(0,strSQL.Length-2);

			if(strSQL.Length>0)
			{
				strInitSQL = strInitSQL + " where "+strSQL;
			}

			return strInitSQL;
		}

		/// <summary>
		/// Reads selectField set by GetSearchSql, so it must follow that call on the same instance;
		/// rows sort by the compared field, then by employee.
		/// </summary>
		public string GetOrderBy()
		{
			return " order by "+this.selectAliaTable+"."+this.selectField +",v_report_relation.em_id";
		}
	}
}
