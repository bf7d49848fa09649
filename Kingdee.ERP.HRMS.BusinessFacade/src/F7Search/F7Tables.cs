/*
 * Builds and runs picker queries over the data dictionary table list. It also manages the folders
 * and saved filter schemas that a picker shows. F7Tables follows the F7Base pattern: each search
 * method starts a select list, a from clause and a where clause in separate builders, and lets the
 * base helpers extend each one. It then concatenates the three pieces and adds a fixed sort order.
 * F7SchemaManager reads folders and schemas with parameterized queries. It runs its multi-step
 * changes through JobTransaction, handing positional object arguments to private worker methods
 * that parse them back in the same order.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;

//注意1：业务数据查询和基本资料查询的区别，前者的ConditionParams可以为空，后者不为空
//注意2：业务数据查询的PrimaryKeyField为更改明细主键 ID

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// F7Tables 的摘要说明。
    /// </summary>
    public class F7Tables : F7Base
	{
        /// <summary>
        /// Type key that identifies this picker; Type returns it.
        /// </summary>
        private static readonly string TYPE = "table";
		
		public F7Tables()
		{
		}

        #region 过滤方案的数据表F7确保只取到含有ID,categoryid,NUMBER三个字段的表
        /// <summary>
        /// Always hands back a new object rather than this one, so callers do not share an
        /// instance.
        /// </summary>
        public override IF7Manager NewInstance
        {
            get
            {
                return new F7Tables();
            }
        }

        public override string Type
        {
            get { return  TYPE; }
        }
        public override string Name
        {
            get { return Kingdee.ERP.HRMS.Common.HRResource.GetResource("数据字典表F7查询", "009018052254"); }
        }

        /// <summary>
        /// Matches hrms_tables.id, which every query here selects as its first column and which
        /// GetLastSearchResult filters on.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "ID"; }
        }

        /// <summary>
        /// Quick search. Only the RunSelectCommand call is guarded: if running the query throws,
        /// the caller gets an empty DataTable with no columns instead of an exception.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue,XmlNode xmlNode,string[] rangs,string conditionParams,string strCompare)
		{
			string sql="";

            //查询SQL开始
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();
            // id and categoryid always come first; MakeSelectSql then appends the columns that
            // xmlNode asks for around conditionField.
            strsql.Append(" SELECT hrms_tables.id,hrms_tablecategorymembers.categoryid as categoryid ");
            strsql = MakeSelectSql(strsql, xmlNode, conditionField);

            strsql.Append("\n");

            // These are left joins, but the where clause filters on hrms_tablecategories.id. A
            // table with no membership in a listed category therefore has NULL there and is
            // dropped. A table in two listed categories comes back twice, once per categoryid.
            strsql1.Append(@" 	From hrms_tables   
                            left join hrms_tablecategorymembers  on hrms_tablecategorymembers.tableid = hrms_tables.id 
                            left join hrms_tablecategories       on hrms_tablecategories.id = hrms_tablecategorymembers.categoryid      ");
            strsql1.Append("\n");

            string table = "";
            // The base helper returns a table name through table, and that name is handed to
            // MakeConditionSql below.
            strsql1 = MakeTableJoinSql(strsql1, xmlNode, conditionField, "hrms_tables", out table);

            strsql1.Append("\n");

            //拼出where语句
            StringBuilder whereStr = new StringBuilder();
            // Restricts results to four fixed category ids; the user condition is appended after
            // this clause.
            whereStr.Append(" where  hrms_tablecategories.id IN ('6E1D1B8A-127D-4F92-AD56-3646A8CF0215','F4D496E7-EB2F-4E01-AA3A-84C4C3D48853','73FD4620-B77C-4BF3-8279-BEBC9BEDB6A1','63895CCE-C7FF-4C6C-9529-52240B8F428E') ");

            whereStr = MakeConditionSql(whereStr, conditionField, conditionValue, table, conditionParams,strCompare);
            
            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();

            // Ordering by sys_table_name is shared by all three search paths, so results come back
            // in the same order whichever path ran.
            sql += " order by hrms_tables.sys_table_name  ";

            DataTable dt;
            try
            {
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);

            }
            catch
            {
                dt= new DataTable();
            }
			
			return dt;
		}
		/// <summary>
		/// Reloads previously chosen rows. conditionSql is a ready-made list of id literals placed
		/// directly inside IN (...), and this path does not apply the four-category filter.
		/// </summary>
		public override DataTable GetLastSearchResult(string conditionSql,XmlNode xmlNode,string[] rangs)
		{
			string sql="";

		
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();

            strsql.Append(" SELECT hrms_tables.id,hrms_tablecategorymembers.categoryid as categoryid ");

            strsql = MakeSelectSql(strsql, xmlNode, "");

            strsql.Append("\n");

            strsql1.Append(@" 	From hrms_tables   
                            left join hrms_tablecategorymembers  on hrms_tablecategorymembers.tableid = hrms_tables.id 
                            left join hrms_tablecategories       on hrms_tablecategories.id = hrms_tablecategorymembers.categoryid    ");
            strsql1.Append("\n");

            // No search field applies here, so this overload gets a null field array and returns
            // no table name.
            strsql1 = MakeTableJoinSql(strsql1,xmlNode,(string[])null,"hrms_tables");

            strsql1.Append("\n");
          
            StringBuilder whereStr = new StringBuilder();

            whereStr.Append(" where  ");

            //如果是默认的则直接判断相应的值
            if (conditionSql != "")
            {
                whereStr.Append(" hrms_tables.ID in (" + conditionSql + ")");
            }
            else
            {
                whereStr.Append(" 1=2");
            }


            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();

            sql += " order by hrms_tables.sys_table_name  ";

            DataTable dt;

            // There is no try/catch here or in GetAdvSearchResult, so a database error reaches the
            // caller, unlike in GetSearchResult.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);

			return dt;

		}
        /// <summary>
        /// Advanced search. Several fields may be selected and joined, and conditionString is a
        /// prebuilt condition that the base helper adds after the category filter.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string sql = "";

            //查询SQL开始
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();

            strsql.Append(" SELECT hrms_tables.id,hrms_tablecategorymembers.categoryid as categoryid ");
            strsql = MakeSelectSql(strsql, xmlNode, conditionFields);

            strsql.Append("\n");

            strsql1.Append(@" 	From hrms_tables   
                            left join hrms_tablecategorymembers  on hrms_tablecategorymembers.tableid = hrms_tables.id 
                            left join hrms_tablecategories       on hrms_tablecategories.id = hrms_tablecategorymembers.categoryid    ");
            strsql1.Append("\n");

            strsql1 = MakeTableJoinSql(strsql1, xmlNode, conditionFields, "hrms_tables");

            strsql1.Append("\n");

            //拼出where语句
            StringBuilder whereStr = new StringBuilder();
            whereStr.Append(" where  hrms_tablecategories.id IN ('6E1D1B8A-127D-4F92-AD56-3646A8CF0215','F4D496E7-EB2F-4E01-AA3A-84C4C3D48853','73FD4620-B77C-4BF3-8279-BEBC9BEDB6A1','63895CCE-C7FF-4C6C-9529-52240B8F428E') ");

            whereStr = MakeConditionSql(whereStr, conditionString, conditionParams);

            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();

            sql += " order by hrms_tables.sys_table_name  ";

            DataTable dt;

            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);

            return dt;
        }

        #endregion 过滤方案的数据表F7确保只取到含有ID,categoryid,NUMBER三个字段的表

    }

    /// <summary>
    /// Static entry points for the picker's folder tree (HR_F7_Item rows) and its saved filter
    /// schemas (PUB_Filter_Schema rows linked through HR_F7_ItemRef).
    /// </summary>
    public class F7SchemaManager
    {
        /// <summary>
        /// Lists the folders of one item class owned by ownerID. The ? placeholders are positional,
        /// so the two parameters must stay in the order they appear in the where clause.
        /// </summary>
        public static DataTable GetSchemaTypeList(string fItemClassKey, Guid ownerID)
        {
            string strSql = @"select * from HR_F7_Item
                            join HR_F7_Itemclass  on HR_F7_Itemclass.FItemClassID=HR_F7_Item.FItemClassID 
                            where HR_F7_Itemclass.FItemClassKey = ? and HR_F7_Item.FItemOwnerID = ?";


            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt,
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("FItemClassKey", fItemClassKey, 80),Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("FItemOwnerID", ownerID));

            return dt;
        }

        public static DataTable GetSchemaList(string fItemClassKey, Guid ownerID)
        {
            // searchType is 'tree' when conditions is NULL or empty (LIKE '' matches only the
            // empty string) and 'adv' otherwise. The left joins keep schemas that have no folder;
            // their HR_F7_Item columns are NULL. The same happens when the linked item is deleted
            // or belongs to another user.
            string strSql = @"select PUB_Filter_Schema.ID,PUB_Filter_Schema.SchemaName,PUB_Filter_Schema.languagetype,
                                  PUB_Filter_Schema.Remark,
                                  'searchType'=case when conditions is null or conditions like'' then 'tree'
					                            else 'adv' end,
                                  HR_F7_Item.* from PUB_Filter_Schema 
                            left join HR_F7_ItemRef    on PUB_Filter_Schema.ID=HR_F7_ItemRef.FrefID 
                            left join HR_F7_Item       on HR_F7_ItemRef.FItemID=HR_F7_Item.FItemid  and HR_F7_Item.FDeleted=0 and HR_F7_Item.FItemOwnerID = PUB_Filter_Schema.UserID 
                            left join HR_F7_Itemclass  on HR_F7_Itemclass.FItemClassID=HR_F7_Item.FItemClassid and PUB_Filter_Schema.reportName = HR_F7_Itemclass.FItemClassKey
                            where PUB_Filter_Schema.reportName = ? 
                            and PUB_Filter_Schema.UserID= ?                             
                            ";



            DataTable dt;
            // fItemClassKey is matched against PUB_Filter_Schema.reportName and ownerID against
            // UserID, bound in placeholder order.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt,
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("FItemClassKey", fItemClassKey, 80), Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("UserID", ownerID));

            return dt;
        }

        /// <summary>
        /// Creation is left to FItem.CreateItem, and its string result is returned as is.
        /// </summary>
        public static string CreateFolder(string name, string number, string remark,Guid ownerID, string fItemClassKey)
        {
            return BusinessFacade.BaseSystem.FItem.CreateItem(name, number, remark, ownerID, fItemClassKey);
        }

        public static string UpdateFolder(Guid itemID, string name, string number, string remark)
        {
            BusinessFacade.BaseSystem.FItem f = new BusinessFacade.BaseSystem.FItem(itemID);
            return f.UpdateItem(name, number, remark);
        }

        /// <summary>
        /// Wraps DoDeleteFolder in a delegate and runs it through JobTransaction.RunInTransaction,
        /// so both deletes in the worker run under that call. itemID travels as the first
        /// positional argument.
        /// </summary>
        public static string DeleteFolder(Guid itemID)
        {
            F7SchemaManager mng = new F7SchemaManager();
            Common.Schedule.RunInTransactionWithParamsReturnString doFunObj = new Kingdee.ERP.HRMS.Common.Schedule.RunInTransactionWithParamsReturnString(mng.DoDeleteFolder);

            return (new HRMS.Common.Schedule.JobTransaction()).RunInTransaction(doFunObj, itemID);
        }

        /// <summary>
        /// Arguments are passed in the exact order DoUpdateSchema reads them: new item, old item,
        /// schema, name.
        /// </summary>
        public static string UpdateSchema(Guid newItemID, Guid oldItemID, Guid schemaID, string name)
        {
            F7SchemaManager mng = new F7SchemaManager();
            Common.Schedule.RunInTransactionWithParamsReturnString doFunObj = new Kingdee.ERP.HRMS.Common.Schedule.RunInTransactionWithParamsReturnString(mng.DoUpdateSchema);

            return (new HRMS.Common.Schedule.JobTransaction()).RunInTransaction(doFunObj, newItemID, oldItemID, schemaID, name);
        }

        public static string DeleteSchema(Guid itemID, Guid schemaID)
        {
            F7SchemaManager mng = new F7SchemaManager();
            Common.Schedule.RunInTransactionWithParamsReturnString doFunObj = new Kingdee.ERP.HRMS.Common.Schedule.RunInTransactionWithParamsReturnString(mng.DoDeleteSchema);

            return (new HRMS.Common.Schedule.JobTransaction()).RunInTransaction(doFunObj, itemID, schemaID);
        }


        /// <summary>
        /// Deletes every schema referenced by this folder, or by any folder whose number extends it
        /// after a dot, then deletes the folder itself. Example: FNumber "01" matches "01" and
        /// "01.03" but not "010". Schemas are removed first, while the item rows the subquery joins
        /// on still exist.
        /// </summary>
        private string DoDeleteFolder(params object[] list)
        {
            Guid itemID = new Guid(list[0].ToString());

            //先删除分类上的方案
            Data.DbUpdate upd = new Data.DbUpdate();
            BusinessFacade.BaseSystem.FItem f = new BusinessFacade.BaseSystem.FItem(itemID);

            // A null number becomes the empty string, and single quotes are doubled so the value
            // stays inside the SQL string literal.
            string number = (f.FNumber ?? "").Replace("'", "''");
            string sql = @"delete from PUB_Filter_Schema  where ID in ( 
                              Select hf.FRefID from HR_F7_ItemRef hf
                                        join HR_F7_Item hi on hf.FItemID = hi.FItemID Where 
                                    (hi.Fnumber ='" + number + @"' or hi.Fnumber like '" + number + @".%' ) ) ";
            upd.RunCommand(sql);

            return f.DeleteItem();
        }

        private string DoDeleteSchema(params object[] list)
        {
            Guid itemID = new Guid(list[0].ToString());
            Guid schemaID = new Guid(list[1].ToString());

            BusinessFacade.ReportSystem.FilterSchema.Drop(schemaID);


            // Guid.Empty means the schema has no folder link, so only the schema itself is
            // dropped.
            if (itemID != System.Guid.Empty)
            {
                BusinessFacade.BaseSystem.FItem.DeleteRefItem(itemID, schemaID);
            }

            // Returns "true" whenever no exception is thrown; any failure surfaces as an exception
            // from the calls above.
            return "true";
        }

        private string DoUpdateSchema(params object[] list)
        {

            Guid newItemID   = new Guid(list[0].ToString());
            Guid oldItemID = new Guid(list[1].ToString());
            Guid schemaID = new Guid(list[2].ToString());
            string name = list[3].ToString();


            // The schema is reloaded so that its current content, conditions, sorts and projects
            // are written back with only the name changed.
            BusinessFacade.ReportSystem.FilterSchema sm = new BusinessFacade.ReportSystem.FilterSchema(schemaID);
            string strProject = sm.Content.OuterXml;
            BusinessFacade.ReportSystem.FilterSchema.UpdateSchema(schemaID, name, false, false, false, strProject, sm.Conditions, sm.Sorts, sm.Projects);


            // Relinks the schema using the new and old item ids, and RefItem's result becomes the
            // method's result.
            return BusinessFacade.BaseSystem.FItem.RefItem(newItemID, oldItemID, schemaID);
        }
    }


}
