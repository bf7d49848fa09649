/*
 * Turns a saved report schema XML (Schema with Select, Where, Order, Advance and StatMode
 * children) into SQL fragments and field lists. Each static method reads one part independently: a
 * select list, a where clause, an order list, raw advanced-condition text, the statistics mode,
 * and lists of selected field names. The fragments carry no SELECT, WHERE or ORDER BY keywords, so
 * the caller assembles them. GetAttribute returns "" for a missing attribute, so a missing name
 * still produces a dotted fragment.
 */
using System;
using System.Collections;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// SchemaConvert的摘要说明。
	/// </summary>
	public class SchemaConvert
	{
        /// <summary>
        /// The class holds no state, and every method is static.
        /// </summary>
        public SchemaConvert()
		{}

		/// <summary>
		/// 返回sql字段集字符串
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		public static string GetSqlSelect(XmlDocument schemaContentDoc)
		{
			System.Text.StringBuilder sbSqlSelect = new System.Text.StringBuilder("");
			XmlNodeList xmlnodeSelect = schemaContentDoc.SelectNodes("./Schema/Select/Field");
			for (int i = 0; i < xmlnodeSelect.Count; i++)
			{
				if (xmlnodeSelect[i] != null && xmlnodeSelect[i].NodeType == XmlNodeType.Element)
				{
					XmlElement xe = (XmlElement)xmlnodeSelect[i];
					// A comma goes before every field after the first, giving "t.a AS [A],t.b AS
					// [B]".
					if(i!=0)
						sbSqlSelect.Append(",");
					// The bracketed alias lets show names contain spaces or other characters that
					// are not valid in a plain identifier.
					sbSqlSelect.Append(xe.GetAttribute("tableName")+"."+xe.GetAttribute("sysName")+" AS [" +xe.GetAttribute("showName")+ "]");
				}
			}
			return sbSqlSelect.ToString();
		}

		/// <summary>
		/// 返回sql条件字符串
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		public static string GetSqlWhere(XmlDocument schemaContentDoc)
		{
			System.Text.StringBuilder sbSqlWhere = new System.Text.StringBuilder("");
			string strLeft = "";
			string strtableName = "";
			string strsysName = "";
			string strcompare = "";
			string strValue = "";
			string strRight = "";
			string strLink = "";
			string strType = "";
			XmlNodeList xmlnodeWhere = schemaContentDoc.SelectNodes("./Schema/Where/Field");
			for (int i = 0; i < xmlnodeWhere.Count; i++)
			{
				if (xmlnodeWhere[i] != null && xmlnodeWhere[i].NodeType == XmlNodeType.Element)
				{
					XmlElement xe = (XmlElement)xmlnodeWhere[i];
					strLeft = xe.GetAttribute("left");
					strtableName = xe.GetAttribute("tableName") ;
					strsysName = xe.GetAttribute("sysName");
					strcompare = xe.GetAttribute("compare").Trim().ToLower();
					strType = xe.GetAttribute("valueType").Trim().ToLower();
					strValue = xe.GetAttribute("value");
					strRight = xe.GetAttribute("right");
					strLink = xe.GetAttribute("link");
					// A condition is skipped unless tableName, sysName and compare are all set; it
					// also needs a value unless compare is "is null" or "is not null".
					if(strtableName.Length>0 && strsysName.Length>0 && strcompare.Length>0)
					{
						if(strValue.Length>0 || strcompare=="is null" || strcompare=="is not null"){
							// With like on int, bit or decimal, the value is wrapped as '%v%'; for
							// other types it is used exactly as stored, so it must already be a
							// quoted pattern.
							if(strcompare=="like")
							{
								if(strType=="int" || strType=="bit" || strType=="decimal"){
									strValue = "'%"+strValue+"%'";
								}
							}
							// This if is separate from the like test, so a like condition still
							// passes through the else-if chain below without a match. For not
							// like, rows with NULL are kept too: "( t.c not like '%a%' OR t.c IS
							// NULL )".
							if(strcompare=="not like")
							{
								if(strType=="int" || strType=="bit" || strType=="decimal"){
									strValue = "'%"+strValue+"%'";
								}
								strLeft = strLeft +"(";
								strValue = strValue+" OR "+strtableName+"."+strsysName+" IS NULL ";
								strValue = strValue+")";
							}
							else if(strcompare=="is null")
							{
								// For types outside this list, such as string, an empty string
								// also counts as null: "( t.c is null  OR t.c='')". The stored
								// value is replaced.
								if(strType!="guid" && strType!="text" && strType!="datetime" && strType!="int" 
									&& strType!="bit" && strType!="decimal" && strType!="numeric")
								{
									strLeft = strLeft +"(";
									strValue = " OR "+strtableName+"."+strsysName+"=''";
									strValue = strValue+")";
								}
							}
							else if(strcompare=="is not null")
							{
								// The value is dropped; for string, empty strings are also
								// excluded: "( t.c is not null  AND t.c<>'')".
								strValue="";
								if(strType=="string")
								{
									strLeft = strLeft +"(";
									strValue = " AND "+strtableName+"."+strsysName+"<>''";
									strValue = strValue+")";
								}
							}
							else if(strcompare=="<>")
							{
								// <> also keeps NULL rows: "( t.c <> 5 OR t.c IS NULL )".
								strLeft = strLeft +"(";
								strValue = strValue+" OR "+strtableName+"."+strsysName+" IS NULL ";
								strValue = strValue+")";
							}
							// left and right carry the schema's own grouping parentheses, and link
							// carries the AND/OR that joins this condition to the next; the last
							// field's link is appended as well.
							sbSqlWhere.Append(" "+strLeft+" "+strtableName+"."+strsysName+" "+strcompare+" "+strValue+strRight+" "+strLink+" ");

						}
					}
				}
			}
			return sbSqlWhere.ToString();
		}

		/// <summary>
		/// 返回sql排序字符串
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		public static string GetSqlOrder(XmlDocument schemaContentDoc)
		{
			System.Text.StringBuilder sbSqlOrder = new System.Text.StringBuilder("");
			XmlNodeList xmlnodeOrder = schemaContentDoc.SelectNodes("./Schema/Order/Field");
			for (int i = 0; i < xmlnodeOrder.Count; i++)
			{
				if (xmlnodeOrder[i] != null && xmlnodeOrder[i].NodeType == XmlNodeType.Element)
				{
					XmlElement xe = (XmlElement)xmlnodeOrder[i];
					if(i!=0)
						sbSqlOrder.Append(",");
					// The sort attribute, such as ASC or DESC, is appended verbatim.
					sbSqlOrder.Append(xe.GetAttribute("tableName")+"."+xe.GetAttribute("sysName")+" "+xe.GetAttribute("sort"));
				}
			}
			return sbSqlOrder.ToString();
		}

		/// <summary>
		/// 返回sql高级条件字符串
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		public static string GetSqlAdvance(XmlDocument schemaContentDoc)
		{
			XmlNode xnAdvance = schemaContentDoc.SelectSingleNode("./Schema/Advance");
			// SelectSingleNode returns null when there is no Advance element, and reading
			// InnerText then throws NullReferenceException; GetSqlStatMode behaves the same for
			// StatMode.
			return xnAdvance.InnerText;
		}

		/// <summary>
		/// 返回数据集合统计方式字符串，"Xml","SqlHaving","TwoData"
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		public static string GetSqlStatMode(XmlDocument schemaContentDoc)
		{
			XmlNode xnStatMode = schemaContentDoc.SelectSingleNode("./Schema/StatMode");
			return xnStatMode.InnerText;
		}

		/// <summary>
		/// 从表中只获取字段sys_name
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		public static ArrayList GetSelectFields(XmlDocument schemaContentDoc)
		{
			ArrayList FieldSelect = new ArrayList();
			XmlNodeList xmlnodeSelect = schemaContentDoc.SelectNodes("./Schema/Select/Field");
			for (int i = 0; i < xmlnodeSelect.Count; i++)
			{
				if (xmlnodeSelect[i] != null && xmlnodeSelect[i].NodeType == XmlNodeType.Element)
				{
					XmlElement xe = (XmlElement)xmlnodeSelect[i];
					// Only sysName is collected, in the same order as the select list from
					// GetSqlSelect.
					FieldSelect.Add(xe.GetAttribute("sysName"));
				}
			}
			return FieldSelect;
		}
		/// <summary>
		/// 从表中只获取字段sys_name, show_name,
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		public static ArrayList GetSelectFieldsWithName(XmlDocument schemaContentDoc)
		{
			ArrayList FieldSelect = new ArrayList();
			XmlNodeList xmlnodeSelect = schemaContentDoc.SelectNodes("./Schema/Select/Field");
			for (int i = 0; i < xmlnodeSelect.Count; i++)
			{
				if (xmlnodeSelect[i] != null && xmlnodeSelect[i].NodeType == XmlNodeType.Element)
				{
					XmlElement xe = (XmlElement)xmlnodeSelect[i];
					// Key is sysName and Value is showName; the DictionaryEntry struct is boxed
					// into the ArrayList.
					DictionaryEntry de=new DictionaryEntry();
					de.Key=xe.GetAttribute("sysName");
					de.Value=xe.GetAttribute("showName");
					FieldSelect.Add(de);
				}
			}
			return FieldSelect;
		}
	}
}
