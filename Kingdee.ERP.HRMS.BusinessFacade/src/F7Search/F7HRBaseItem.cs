/*
 * Serves the lookup dialog for items in a shared category table, where each search is limited to
 * one item class. The two searches that filter by class receive the class id through the
 * conditionParams argument. They copy it into FItemClassID and then clear the argument, so
 * F7Base's condition builder never sees it. The table text always joins each item to its class,
 * MakeTableJoinSql adds any joins the requested columns need, and every result is ordered by item
 * number.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search 
{
	using System;
	using System.Data;
	using System.Text;
	
	using System.Web.UI.WebControls;
	using System.Xml;

using Kingdee.ERP.HRMS.Data;
	
	using DbOperation = Kingdee.ERP.HRMS.Data.DbUtils;
	
    /// <summary>
    /// 公共类别管理F7
    /// </summary>
	public class F7HRBaseItem : F7Base
	{
		#region ===================Define=====================

		/// <summary>
		/// Keeps the class id from the most recent GetSearchResult or GetAdvSearchResult on this
		/// instance until the next one replaces it.
		/// </summary>
		string m_itemClassID = "";	//一次查询的类别ID

		#endregion ================Define=====================

		#region ============ =======Static========= ===========
		/// <summary>
		/// 类型
		/// </summary>
		private static readonly string TYPE = "hrbaseitem";
		#endregion // Static

		#region ===============Construction============

		public F7HRBaseItem()
		{
		}
		#endregion //构造函数
		
		#region ====================Property==============
		/// <summary>
		/// 返回一个当前BusinessRule的新实例
		/// </summary>
		public override IF7Manager NewInstance
		{
			get{return  new F7HRBaseItem(); }
		}

		/// <summary>
		/// 业务类型，  与Metadata.config配置对应
		/// </summary>
		public override string Type
		{
			get{ return TYPE;}
		}

		/// <summary>
		/// 描述
		/// </summary>
		public override string Name
		{
			get{return Kingdee.ERP.HRMS.Common.HRResource.GetResource("公共类别表F7查询", "009018052244");}
		}

		/// <summary>
		/// 返回该记录集主键属性的名字
		/// </summary>
		public override string PrimaryKeyField
		{
			get{return "FItemID";}
		}

        /// <summary>
        /// 当前类别对应的类别编码
        /// </summary>
        public string FItemClassID
        {
            get { return m_itemClassID; }
            set { m_itemClassID = value; }
        }
		#endregion //属性
		#region =======================Method==========================

        /// <summary>
        /// 获得通过制定查询要素确认的查询结果
        /// </summary>
        /// <param name="conditionField">要素名</param>
        /// <param name="conditionValue">要素值</param>
        /// <param name="xmlNode">结果集要素</param>
        /// <param name="rangs">返回值约束要素</param>
        /// <returns>查询出的DataTable</returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder selectSqlBuilder = new StringBuilder();
            StringBuilder tableSqlBuilder = new StringBuilder();

            // Copying must happen before conditionParams is cleared.
            FItemClassID = conditionParams;
            conditionParams = "";

            selectSqlBuilder.Append(" SELECT HR_Base_Item.FItemID,HR_Base_Item.FNumber ");
            selectSqlBuilder = MakeSelectSql(selectSqlBuilder, xmlNode, conditionField);
            selectSqlBuilder.Append("\n");

            tableSqlBuilder.Append(" \tFrom HR_Base_Item\r\n" +
                "                            join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=HR_Base_Item.FItemClassID ");
            tableSqlBuilder.Append("\n");

            string tempOut = "";
            // tempOut, which the join step produces, is passed to MakeConditionSql below, so this
            // call has to come first.
            tableSqlBuilder = MakeTableJoinSql(tableSqlBuilder, xmlNode, conditionField, "HR_Base_Item", out tempOut);
            tableSqlBuilder.Append("\n");

            StringBuilder whereSqlBuilder = new StringBuilder();
            // The id is written into the SQL as a literal with single quotes doubled. The class
            // filter comes first, so any condition appended after it narrows the search within
            // that class.
            whereSqlBuilder.Append(" where HR_Base_ItemClass.FItemClassid = '" + (FItemClassID ?? "").Replace("'", "''") + "' ");
            whereSqlBuilder = MakeConditionSql(whereSqlBuilder, conditionField, conditionValue, tempOut, conditionParams, strCompare);

            strSql = selectSqlBuilder.ToString() + tableSqlBuilder.ToString() + whereSqlBuilder.ToString();

            strSql += " order By HR_Base_Item.FNumber  ";

            DataTable returnDataTable;
            // A failed query gives an empty table with no columns instead of an error. The other
            // two searches let errors propagate.
            try
            {
                DbUtils.RunSelectCommand(strSql, Isolation.ReadCommitted, out returnDataTable);
            }
            catch
            {
                returnDataTable = new DataTable();
            }

            return returnDataTable;
        }

		/// <summary>
		/// 得到最近搜索条件的结果
		/// </summary>
		/// <param name="conditionSql">查询结果集合SQL</param>
		/// <param name="xmlNode">结果集要素</param>
		/// <param name="rangs">返回值约束要素</param>
		/// <returns></returns>
		public override DataTable GetLastSearchResult(string conditionSql,XmlNode xmlNode,string[] rangs)
		{
			string strSql = "";
			StringBuilder selectSqlBuilder = new StringBuilder();
			StringBuilder tableSqlBuilder = new StringBuilder();

            selectSqlBuilder.Append(" SELECT HR_Base_Item.FItemID,HR_Base_Item.FNumber");
			selectSqlBuilder = MakeSelectSql(selectSqlBuilder
				,xmlNode
				,"");
			selectSqlBuilder.Append("\n");

            tableSqlBuilder.Append(" \tFrom HR_Base_Item\r\n" +
                "                            join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=HR_Base_Item.FItemClassID ");
			tableSqlBuilder.Append("\n");
            // The null is cast to string[] to pick the overload that takes a field array, so the
            // join list is built from the result columns alone.
            tableSqlBuilder = MakeTableJoinSql(tableSqlBuilder
                    , xmlNode
                    , (string[])null, "HR_Base_Item");
			tableSqlBuilder.Append("\n");

			StringBuilder whereSqlBuilder = new StringBuilder();
			whereSqlBuilder.Append(" where  ");
			// Unlike the other searches, this one is not limited to FItemClassID: it trusts
			// conditionSql to name the item ids. Empty text gives 1=2, which returns no rows.
			if(conditionSql!="")
            {
                whereSqlBuilder.Append("HR_Base_Item.FItemID in (" + conditionSql + ")");
			}
			else
			{
				whereSqlBuilder.Append(" 1=2");
			}

			strSql = selectSqlBuilder.ToString()+tableSqlBuilder.ToString()+whereSqlBuilder.ToString();

			strSql += " order By HR_Base_Item.FNumber  ";
			
			DataTable returnDataTable;
			DbUtils.RunSelectCommand(strSql,Isolation.ReadCommitted,out returnDataTable);
			return returnDataTable;
		}

		
		/// <summary>
		/// 高级搜索
		/// </summary>
		/// <param name="conditionFields">指定要素数组形式</param>
		/// <param name="xmlNode">结果集要素</param>
		/// <param name="rangs">返回值约束要素</param>
		/// <returns></returns>
		public override DataTable GetAdvSearchResult(string[] conditionFields,string conditionString,XmlNode xmlNode,string[] rangs,string conditionParams)
		{
			string strSql = "";
			StringBuilder selectSqlBuilder = new StringBuilder();
			StringBuilder tableSqlBuilder = new StringBuilder();

            FItemClassID = conditionParams;
            conditionParams = "";

            selectSqlBuilder.Append(" SELECT HR_Base_Item.FItemID,HR_Base_Item.FNumber");
			// The select list is built from xmlNode alone, while conditionFields reaches only the
			// join step.
			selectSqlBuilder = MakeSelectSql(selectSqlBuilder
				,xmlNode
				,"");
			selectSqlBuilder.Append("\n");

            tableSqlBuilder.Append(" \tFrom HR_Base_Item\r\n" +
                "                            join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=HR_Base_Item.FItemClassID ");
			tableSqlBuilder.Append("\n");
            tableSqlBuilder = MakeTableJoinSql(tableSqlBuilder
                    , xmlNode
                    , conditionFields,"HR_Base_Item");
			tableSqlBuilder.Append("\n");

			StringBuilder whereSqlBuilder = new StringBuilder();
            // Filters on the item's own FItemClassID column, which the join makes equal to the
            // class filter used in GetSearchResult.
            whereSqlBuilder.Append("  where HR_Base_Item.FItemClassID = '" + (FItemClassID ?? "").Replace("'", "''") + "' ");
            whereSqlBuilder = MakeConditionSql(whereSqlBuilder, conditionString, conditionParams);

			strSql = selectSqlBuilder.ToString()+tableSqlBuilder.ToString()+whereSqlBuilder.ToString();

			strSql += " order By HR_Base_Item.FNumber ";

			DataTable returnDataTable;
			DbUtils.RunSelectCommand(strSql,Isolation.ReadCommitted,out returnDataTable);
			return returnDataTable;
		}

        /// <summary>
        /// 获取公共类别列表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetItemListByBusinessTypeID(Guid id)
        {
            // select * returns the columns of both joined tables. The class id is bound through
            // the positional ? parameter rather than taken from FItemClassID.
            string sql = @"select * from HR_Base_Item
                            join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=HR_Base_Item.FItemClassID 
                            where HR_Base_ItemClass.FItemClassid = ? ";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("FItemClassid", id));
            return dt;
        }
		#endregion  Method
	}
}
