/*
 * Holds one report schema as an XML document together with the SQL fragments built for it: a
 * select list, a where clause, an ordering, an advanced where clause and a statistic clause. It
 * carries no logic of its own, so callers set and read each part through its property.
 */
using System;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// SchemaSession
	/// </summary>
	public class SchemaSession
	{
		private XmlDocument _schemaContent;
		private string _sqlSelect;
		private string _sqlWhere;
		private string _sqlOrder;
		private string _sqlWhereAdvance;
		private string _sqlStatistic;

		/// <summary>
		/// Starts with no schema loaded and every SQL fragment set to an empty string rather than
		/// null, so the fragments can be joined without null checks until a setter assigns null.
		/// </summary>
		public SchemaSession()
		{
			_schemaContent = null;
			_sqlSelect = String.Empty;
			_sqlWhere = String.Empty;
			_sqlOrder = String.Empty;
			_sqlWhereAdvance = String.Empty;
			_sqlStatistic = String.Empty;
		}

		#region properties
		/// <summary>
		/// The content of the schema.
		/// </summary>
		public XmlDocument SchemaContent
		{
			get{return _schemaContent;}
			set{_schemaContent = value;}
		}

		public string SqlSelect
		{
			get{return _sqlSelect;}
			set{_sqlSelect = value;}
		}

		public string SqlWhere
		{
			get{return _sqlWhere;}
			set{_sqlWhere = value;}
		}

		public string SqlOrder
		{
			get{return _sqlOrder;}
			set{_sqlOrder = value;}
		}

		public string SqlWhereAdvance
		{
			get{return _sqlWhereAdvance;}
			set{_sqlWhereAdvance = value;}
		}

		public string SqlStatistic
		{
			get{return _sqlStatistic;}
			set{_sqlStatistic = value;}
		}
		#endregion
	}
}
