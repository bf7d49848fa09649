/*
 * Lists payroll items from t_PAItem, showing each item's Fattrib and FFieldType codes by name. To
 * do this it joins HR_Base_PublicCode twice, and each join is limited to its own category type.
 * Each search builds GetSelectIniString plus MakeSelectSql columns, then the fixed
 * GetFromIniString joins, then a WHERE clause, then GetOrderString's sort by pa.FSno. No
 * MakeTableJoinSql call is made, so the FROM part is the same whatever xmlNode holds. The name
 * columns read, and the aliases returned, depend on the current UI culture.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    public class F7Gz_Salary_Item : F7Base
    {
        private static readonly string TYPE = "gz_salary_item";

        public F7Gz_Salary_Item() { }

        public override IF7Manager NewInstance
        {
            get { return new F7Gz_Salary_Item(); }
        }

        public override string Type
        {
            get { return TYPE; }
        }

        public override string Name
        {
            get { return Kingdee.ERP.HRMS.Common.HRResource.GetResource("工资项目F7查询", "009004027431"); }
        }

        public override string PrimaryKeyField
        {
            get { return "FItemID"; }
        }

        /// <summary>
        /// Keeps only items with FdataType 5 or 6 and FFieldtype 1. The trailing 1&lt;&gt;2 is
        /// always true, so conditions can follow it. tblMainName stays empty and is passed to
        /// MakeConditionSql as it is. If the query throws, an empty DataTable with no columns is
        /// returned.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			string SelectIniStr = GetSelectIniString();
			select.Append(SelectIniStr);
			select = MakeSelectSql(select,xmlNode,conditionField);
			select.Append("\n");

            string FromIniStr = GetFromIniString();
			from.Append(FromIniStr);

			from.Append("\n");
			string tblMainName = "";
			from.Append("\n");
				
			StringBuilder where = new StringBuilder();				
			where.Append(" where FdataType in (5,6) and FFieldtype =1 and  1<>2 ");			
			where = MakeConditionSql(where, conditionField, conditionValue, tblMainName, conditionParams, strCompare);
            strSql = select.ToString() + from.ToString()+ where.ToString() ;
			string OrderByIniStr = GetOrderString();
			strSql += OrderByIniStr;

            DataTable retDT;
            try
            {
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out retDT);
            }
            catch
            {
                retDT = new DataTable();
            }
            return retDT;
        }

        /// <summary>
        /// Reloads items whose pa.FItemID appears in conditionSql, placed inside IN (...) as it
        /// stands. The FdataType and FFieldtype filter is not applied here. An empty string gives
        /// 1=2 and no rows, and query errors are not caught.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
		{
			string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			string SelectIniStr = GetSelectIniString();
			select.Append(SelectIniStr);
			select = MakeSelectSql(select,xmlNode,"");
			select.Append("\n");

			string FromIniStr = GetFromIniString();
			from.Append(FromIniStr);
			from.Append("\n");
			from.Append("\n");
			
			StringBuilder where = new StringBuilder();				
			where.Append(" where  ");
			if(conditionSql != "")
			{
				where.Append(" pa.FItemID in (" + conditionSql + ")");
			}
			else
			{
				where.Append(" 1=2");
			}
			strSql = select.ToString() + from.ToString() + where.ToString();
			string OrderByIniStr = GetOrderString();
			strSql += OrderByIniStr;
			
			DataTable objDT;
			DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out objDT);	
			return objDT;
		}

        /// <summary>
        /// Applies the same FdataType and FFieldtype filter as GetSearchResult, then the advanced
        /// condition. There is no catch, so query errors reach the caller.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			string SelectIniStr = GetSelectIniString();
			select.Append(SelectIniStr);
			select = MakeSelectSql(select,xmlNode,conditionFields);
			select.Append("\n");

			string FromIniStr = GetFromIniString();
			from.Append(FromIniStr);

			from.Append("\n");
			from.Append("\n");
				
			StringBuilder where = new StringBuilder();
            where.Append(" where FdataType in (5,6) and FFieldtype =1 and  1<>2 ");
			where = MakeConditionSql(where, conditionString, conditionParams);
            strSql = select.ToString() + from.ToString()+ where.ToString() ;
			string OrderByIniStr = GetOrderString();
			strSql += OrderByIniStr;
			DataTable retDT;
			DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out retDT);	
			return retDT;
        }

        /// <summary>
        /// The culture name is lower-cased and matched. "chs" and any unrecognised name read the
        /// base columns and alias them as Fattrib, FFieldType and FItemName. "cht" and "en" read
        /// the _cht or _en columns and give aliases with the same suffix, so under "en" the result
        /// column is Fattrib_EN rather than Fattrib. None of these format strings has placeholders,
        /// so string.Format returns each one unchanged.
        /// </summary>
        private string GetSelectIniString()
        {
            string strFattrib;
            string strFFieldType;
            string strItemName;
            
            switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower())
            {
                    //简体中文
                case "chs":
                    strFattrib = string.Format("pc.fname AS [Fattrib]");
                    strFFieldType = string.Format("pc2.fname AS [FFieldType]");

                    strItemName = string.Format("pa.fitemname AS [FItemName]");
                    break;

                //繁体中文
                case "cht":
                    strFattrib = string.Format("pc.fname_cht AS [Fattrib_CHT]");
                    strFFieldType = string.Format("pc2.fname_cht AS [FFieldType_CHT]");

                    strItemName = string.Format("pa.fitemname_cht AS [FItemName_CHT]");

                    break;

                //英文
                case "en":
                    strFattrib = string.Format("pc.fname_en AS [Fattrib_EN]");
                    strFFieldType = string.Format("pc2.fname_en AS [FFieldType_EN]");

                    strItemName = string.Format("pa.fitemname_en AS [FItemName_EN]");

                    break;

                default:
                    strFattrib = string.Format("pc.fname AS [Fattrib]");
                    strFFieldType = string.Format("pc2.fname AS [FFieldType]");

                    strItemName = string.Format("pa.fitemname AS [FItemName]");
                    break;
            }
			string strSelect = "select pa.FItemID," + strFattrib + "," + strFFieldType + "," + strItemName +
				",pa.Fweisu,pa.FFieldSize,pa.ffieldsize AS [FFieldSize], pa.fweisu AS [Fweisu]";
			return strSelect;
		}

        private string GetFromIniString()
        {
            // pc resolves pa.Fattrib and pc2 resolves pa.FFieldType, each within the category type
            // numbered 'Fattrib' or 'FFieldType', so the same FEnum value in another category is
            // not matched. Because these are inner joins, an item whose code has no matching
            // public code row is left out.
            string strFrom = "from t_PAItem pa\r\n" +
                                        "\t\t\t\t\t\tjoin HR_Base_PublicCode pc on pa.Fattrib=pc.FEnum \r\n" +
                                        "\t\t\t\t\t\tjoin HR_Base_CategoryType ct on pc.FCategoryTypeID = ct.FID and \r\n" +
                                        "\t\t\t\t\t\tct.FNumber = 'Fattrib'\r\n" +
                                        "\t\t\t\t\t\tjoin HR_Base_PublicCode pc2 on pa.FFieldType=pc2.FEnum \r\n" +
                                        "\t\t\t\t\t\tjoin HR_Base_CategoryType ct2 on pc2.FCategoryTypeID = ct2.FID and \r\n" +
                                        "\t\t\t\t\t\tct2.FNumber = 'FFieldType'\r\n" +
                                            "\t\t\t\t\t\t";
            return strFrom;
        }

		private string GetOrderString()
		{
            // Sorting by FSno gives every search the same item sequence.
            string strOrder = "  order by pa.FSno ";
			return strOrder;
		}
    }
}
