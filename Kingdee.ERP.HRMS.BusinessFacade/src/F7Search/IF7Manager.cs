/*
 * Contract for a lookup provider that returns search results as DataTables; NewInstance yields
 * another provider of the same contract, and the three search methods differ in how conditions are
 * passed.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// Summary description for IF7Manager.
	/// </summary>
	public interface IF7Manager
	{
		IF7Manager NewInstance { get; }
		string Type { get; }
		string Name { get; }
		string PrimaryKeyField { get;}
		DataTable GetSearchResult(string conditionField,string conditionValue,XmlNode xmlNode,string[] rangs, string conditionParams,string strCompare);
		DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode,  string[] rangs);
		/// <summary>
		/// Takes several condition fields with one condition string, unlike GetSearchResult's
		/// single field and value.
		/// </summary>
		DataTable GetAdvSearchResult(string[] conditionFields,string conditionString,XmlNode xmlNode,string[] rangs, string conditionParams);
	}
}
