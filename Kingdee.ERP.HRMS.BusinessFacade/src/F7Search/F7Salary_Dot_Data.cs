/*
 * Builds and runs the lookup queries for salary-point item data, which is joined to its
 * salary-point item and returned as FID and FName rows sorted by FCode. All three search methods
 * assemble the statement the same way: a fixed select prefix widened by the inherited
 * MakeSelectSql, then a fixed from clause, a where clause and the order clause. The private
 * helpers at the bottom supply these fixed pieces. GetSearchResult and GetAdvSearchResult filter
 * through the inherited MakeConditionSql, while GetLastSearchResult narrows the rows to a given
 * set of FIDs.
 */
using System;
using System.Text;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using System.Xml;


namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// F7Salary_Dot_Data 的摘要说明。
    /// </summary>
    public class F7Salary_Dot_Data : F7Base
    {
        public F7Salary_Dot_Data()
        {
        }

        static readonly string TYPE ="salary_dot_data";

        public override IF7Manager NewInstance
        {
            // Returns a fresh object on every call, so separate searches share no instance state.
            get { return new F7Salary_Dot_Data(); }
        }

        public override string Type
        {
            get { return TYPE; }
        }

        public override string Name
        {
            get { return HRResource.GetResource("薪点项目F7查询", "009004027443"); }
        }
        
        //获取F7主值
        public override string PrimaryKeyField
        {
            // FID is the key column of the result rows; GetLastSearchResult filters on the same
            // column.
            get { return "FID"; }
        }

        //根据简单条件进行查询
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            // Runs a single-field search: conditionField also goes to MakeSelectSql, and
            // conditionValue, strCompare and conditionParams go to MakeConditionSql. Any failure
            // while running the query yields an empty DataTable with no columns instead of an
            // exception.
            string dotSql = "";
            StringBuilder sb = new StringBuilder();
            StringBuilder fromSb = new StringBuilder();
            
            string strSelect = GetSelectIniString();
            sb.Append(strSelect);
            sb = MakeSelectSql(sb, xmlNode, conditionField);
            sb.Append("\n");
            
            string strFrom = GetFromIniString();
            fromSb.Append(strFrom);
            fromSb.Append("\n");
            
            // No extra join is needed for this lookup, so an empty join string is passed on to
            // MakeConditionSql.
            string strJoin = "";
            fromSb.Append("\n");
            
            StringBuilder whereSb = new StringBuilder();
            // 1<>2 is always true, which gives a where clause that stays valid whatever
            // MakeConditionSql appends after it.
            whereSb.Append(" where 1<>2 ");
            whereSb = MakeConditionSql(whereSb, conditionField, conditionValue, strJoin, conditionParams, strCompare);

            // The newlines, and the tab that ends the from string, keep the clauses from running
            // together when they are concatenated.
            dotSql = sb.ToString() + fromSb.ToString() + whereSb.ToString();
            string orderString = GetOrderString();
            dotSql = dotSql + orderString;

            DataTable dt;
            try
            {
                DbUtils.RunSelectCommand(dotSql, Isolation.DirtyReads, out dt);
            }
            catch
            {
                dt=new DataTable();
            }
            return dt;
        }

        //根据已经查询出来的所有人员主键去获取最后所需显示的结果
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            // Fetches the final rows for keys found earlier. conditionSql is placed inside an IN
            // list on HR_PL_SPointItemData.FID, so it must be a list of FID values or a subquery
            // that returns them. Unlike in GetSearchResult, query errors here are not caught.
            string dotSql = "";
            StringBuilder sb = new StringBuilder();
            StringBuilder fromSb = new StringBuilder();
            
            string strSelect = GetSelectIniString();
            sb.Append(strSelect);
            sb = MakeSelectSql(sb, xmlNode, "");
            sb.Append("\n");
            
            string strFrom = GetFromIniString();
            fromSb.Append(strFrom);
            fromSb.Append("\n");
            fromSb.Append("\n");
            
            StringBuilder whereSb = new StringBuilder();
            whereSb.Append(" where  ");
            if(conditionSql != "")
            {
                whereSb.Append( " HR_PL_SPointItemData.FID in (" + conditionSql + ")");
            }
            else
            {
                // With no keys, the always-false 1=2 returns an empty result that still has the
                // usual columns, rather than the whole table.
                whereSb.Append(" 1=2");
            }
            dotSql = sb.ToString() + fromSb.ToString() + whereSb.ToString();
            string orderString = GetOrderString();
            dotSql = dotSql + orderString;

            DataTable dt;
            DbUtils.RunSelectCommand(dotSql , Isolation.DirtyReads , out dt);
            
            return dt;
        }

        //根据复杂条件进行查询
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            // Multi-field search: the field array widens the select list, and the prebuilt
            // conditionString is passed with conditionParams to MakeConditionSql. Query errors
            // propagate to the caller.
            string dotSql = "";
            StringBuilder sb = new StringBuilder();
            StringBuilder fromSb = new StringBuilder();
            
            string strSelect = GetSelectIniString();
            sb.Append(strSelect);
            sb = MakeSelectSql(sb, xmlNode, conditionFields);
            sb.Append("\n");
            
            string strFrom = GetFromIniString();
            fromSb.Append(strFrom);
            fromSb.Append("\n");

            fromSb.Append("\n");
            
            StringBuilder whereSb = new StringBuilder();
            whereSb.Append(" where 1<>2 ");
            whereSb = MakeConditionSql(whereSb, conditionString, conditionParams);
            dotSql = sb.ToString() + fromSb.ToString() + whereSb.ToString();
            string orderString = GetOrderString();
            dotSql = dotSql + orderString;

            DataTable dt;
            DbUtils.RunSelectCommand(dotSql, Isolation.DirtyReads, out dt);

            return dt;
        }

        #region 一些SQL语句
        private string GetSelectIniString()
        {
            string strSql =
                " SELECT HR_PL_SPointItemData.FID, HR_PL_SPointItemData.FName  ";
            return strSql;
        }

        private string GetFromIniString()
        {
            string strSql =
                    " FROM HR_PL_SPointItemData INNER JOIN  HR_PL_SalaryPointItem ON HR_PL_SPointItemData.FSPItemID = HR_PL_SalaryPointItem.FID\t" ;
            return strSql;
        }

        private string GetOrderString()
        {
            //按code排序
            string strSql = " order by HR_PL_SPointItemData.FCode ";
            return strSql;
        }

        #endregion


    }
}
