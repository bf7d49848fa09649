/*
 * Supplies the F7 lookup for retire types. Each of the three search methods builds the same SELECT
 * over Wf_biz_RetireType, left-joined through HR_Base_ItemRef, HR_Base_Item and HR_Base_Itemclass.
 * It lets the inherited F7Base helpers add columns, extra joins and filter text, sorts by index_,
 * and runs the query read-uncommitted. GetSearchResult handles a single-field search,
 * GetAdvSearchResult a multi-field search, and GetLastSearchResult reloads rows from a list of
 * IDs. Type, Name, PrimaryKeyField and NewInstance describe the lookup through the overridden
 * IF7Manager members.
 */
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using System.Data;
using System.Text;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// F7RetireType 的摘要说明。
	/// </summary>
    public class F7RetireType : F7Base
    {
        /// <summary>
        /// F7查询类型标识
        /// </summary>
       private static readonly string TYPE = "retiretype";
        public F7RetireType()
        {

        }
        /// <summary>
		/// 返回实例
		/// </summary>
		public override Kingdee.ERP.HRMS.BusinessFacade.F7Search.IF7Manager NewInstance
		{
			// Every read builds a new F7RetireType rather than returning this one.
			get { return new F7RetireType(); }
		}
		/// <summary>
		/// F7查询类型
		/// </summary>
		public override string Type
		{
			get { return F7RetireType.TYPE; }
		}
		/// <summary>
		/// F7查询名称
		/// </summary>
		public override string Name
		{
			// The display name comes from HRResource, which is given both the Chinese text and the
			// resource key.
			get { return HRResource.GetResource("职员离退休类别F7查询", "009004027442"); }
		}


        /// <summary>
        /// 主键
        /// </summary>
        public override string PrimaryKeyField
        {
            // Matches the Wf_biz_RetireType.id column that every query selects first.
            get { return "ID"; }
        }

		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="conditionField">查询字段</param>
		/// <param name="conditionValue">查询值</param>
		/// <param name="xmlNode">xml节点</param>
		/// <param name="rangs">公司编码范围</param>
		/// <param name="conditionParams">过滤条件</param>
		/// <returns></returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {

            string strSql = "";
            StringBuilder stbSqlIni = new StringBuilder();
            StringBuilder stbFromIni = new StringBuilder();

            // The id column always comes first; MakeSelectSql then appends further columns chosen
            // from xmlNode and conditionField.
            stbSqlIni.Append(" SELECT Wf_biz_RetireType.id ");
            stbSqlIni = MakeSelectSql(stbSqlIni, xmlNode, conditionField);
            stbSqlIni.Append("\n");
            // Braces are stripped from FrefID so that a GUID stored as "{...}" text can equal the
            // ID converted to nvarchar(200). Left joins keep retire types that have no matching
            // item.
            stbFromIni.Append(" 	From Wf_biz_RetireType   \n" +
                            "                            left join HR_Base_ItemRef    on convert (nvarchar(200),Wf_biz_RetireType.ID)= replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','')\n" +
                            "                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  \n" +
                            "                            left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid    ");
            stbFromIni.Append("\n");

            string joinSql = "";
            // The join text returned in joinSql is handed to MakeConditionSql, so the filter is
            // built with knowledge of the extra joins.
            stbFromIni = MakeTableJoinSql(stbFromIni, xmlNode, conditionField, "Wf_biz_RetireType", out joinSql);

            stbFromIni.Append("\n");

            StringBuilder stbSqlCondition = new StringBuilder();
            // An always-true clause, so whatever MakeConditionSql appends still follows a valid
            // WHERE, and an empty condition returns every row.
            stbSqlCondition.Append(" where 1<>2 ");
            stbSqlCondition = MakeConditionSql(stbSqlCondition, conditionField, conditionValue, joinSql, conditionParams, strCompare);
            strSql = stbSqlIni.ToString() + stbFromIni.ToString() + stbSqlCondition.ToString();
            // All three methods sort by index_, so the lookup lists rows in the same order.
            strSql += " order by Wf_biz_RetireType.index_  ";

            DataTable dt;
            try
            {
                // Any failure while running the query yields an empty DataTable with no columns
                // instead of an exception. The other two methods let exceptions propagate.
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out dt);
            }
            catch
            {
                dt = new DataTable();
            }
            return dt;
        }

        /// <summary>
        /// 按当前条件查询
        /// </summary>
        /// <param name="conditionSql">ID查询条件</param>
        /// <param name="xmlNode">xml节点</param>
        /// <param name="rangs">公司编码范围</param>
        /// <returns></returns>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";
            StringBuilder stbSqlIni = new StringBuilder();
            StringBuilder stbFromIni = new StringBuilder();

            stbSqlIni.Append(" SELECT Wf_biz_RetireType.id ");
            // No search field applies here, so an empty field name is passed when choosing
            // columns.
            stbSqlIni = MakeSelectSql(stbSqlIni, xmlNode, "");
            stbSqlIni.Append("\n");
            stbFromIni.Append(" 	From Wf_biz_RetireType   \n" +
                            "                            left join HR_Base_ItemRef    on convert (nvarchar(200),Wf_biz_RetireType.ID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','') \n" +
                            "                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  \n" +
                            "                            left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid    ");

            stbFromIni.Append("\n");

            stbFromIni = MakeTableJoinSql(stbFromIni, xmlNode, (string[])null, "Wf_biz_RetireType");

            stbFromIni.Append("\n");

            StringBuilder stbSqlCondition = new StringBuilder();
            stbSqlCondition.Append(" where  ");
            // conditionSql is placed verbatim inside the IN list. For example, "'x','y'" produces
            // " Wf_biz_RetireType.ID in ('x','y')". An empty string produces "1=2", which returns
            // no rows but keeps the column layout.
            if (conditionSql != "")
            {
                stbSqlCondition.Append(" Wf_biz_RetireType.ID in (" + conditionSql + ")");
            }
            else
            {
                stbSqlCondition.Append(" 1=2");
            }
            strSql = stbSqlIni.ToString() + stbFromIni.ToString() + stbSqlCondition.ToString();
            strSql += " order by Wf_biz_RetireType.index_  ";

            DataTable dt;
            // Unlike GetSearchResult, a query failure here is not caught.
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out dt);
            return dt;
        }
		/// <summary>
		/// //根据条件查询
		/// </summary>
		/// <param name="conditionFields">查询字段集合</param>
		/// <param name="conditionString">查询条件</param>
        /// <param name="xmlNode">xml节点</param>
		/// <param name="rangs">公司编码范围</param>
		/// <param name="conditionParams">过滤条件</param>
		/// <returns></returns>
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string strSql = "";
			StringBuilder stbSqlIni = new StringBuilder();
			StringBuilder stbFromIni = new StringBuilder();

            stbSqlIni.Append(" SELECT Wf_biz_RetireType.id ");
            // The field array overload of MakeSelectSql is used, so columns can depend on several
            // search fields at once.
            stbSqlIni = MakeSelectSql(stbSqlIni, xmlNode, conditionFields);
			stbSqlIni.Append("\n");
            stbFromIni.Append(" 	From Wf_biz_RetireType   \n" +
                            "                            left join HR_Base_ItemRef    on convert (nvarchar(200),Wf_biz_RetireType.ID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','') \n" +
                            "                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  \n" +
                            "                            left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid    ");

			stbFromIni.Append("\n");

            stbFromIni = MakeTableJoinSql(stbFromIni, xmlNode, conditionFields, "Wf_biz_RetireType");

			stbFromIni.Append("\n");

			StringBuilder stbSqlCondition = new StringBuilder();
			stbSqlCondition.Append(" where 1<>2 ");
			// The whole conditionString and conditionParams go to the base helper, which appends
			// them after the always-true clause.
			stbSqlCondition = MakeConditionSql(stbSqlCondition, conditionString, conditionParams);
			strSql = stbSqlIni.ToString() + stbFromIni.ToString() + stbSqlCondition.ToString();
			strSql += " order by Wf_biz_RetireType.index_  ";

            DataTable dt;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out dt);
			return dt;
		}

    }
}
