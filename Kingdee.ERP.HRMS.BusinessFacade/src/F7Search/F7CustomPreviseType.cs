/*
 * Builds and runs SQL lookups over HR_Base_Item that return only items of one item class reachable
 * by one employee. An item qualifies when its FNumber starts with the FNumber of an item that
 * MS_Previse_TypeOwner assigns to the employee, either directly or through one of the employee's
 * non-deleted positions, that position's job, or its unit with statusid 1. The three F7Base
 * overrides follow one sequence: a fixed select prefix, then MakeSelectSql adds columns from the
 * xmlNode, then the ownership join and MakeTableJoinSql, then a condition builder, then ordering
 * by FNumber. The class ID arrives in conditionParams and must be stored in FItemClassID before
 * the FROM text is built. The employee ID arrives as rangs[0]. GetItemListByBusinessTypeIDAndEmID
 * runs the same join directly from two Guids.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// 自定义类别表F7类
    /// </summary>
    public class F7CustomPreviseType : F7Base
    {
        private static readonly string TYPE = "customprevisetype";
        /// <summary>
        /// Holds the item class ID copied from conditionParams by GetSearchResult and
        /// GetAdvSearchResult. It stays empty until one of them runs, and it keeps its value
        /// between calls on the same instance.
        /// </summary>
        private string m_itemClassID = "";

        public F7CustomPreviseType() { }

        /// <summary>
        /// Returns a new object, so an FItemClassID set on this instance does not carry over into
        /// the instance it creates.
        /// </summary>
        public override IF7Manager NewInstance
        {
            get { return new F7CustomPreviseType(); }
        }

        public override string Type
        {
            get { return TYPE; }
        }
        public override string Name
        {
            get { return Kingdee.ERP.HRMS.Common.HRResource.GetResource("自定义类别表F7查询", "009004027426"); }
        }

        /// <summary>
        /// Every select string here starts with HR_Base_Item.FItemID, so this key column is present
        /// in each result.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "FItemID"; }
        }
        /// <summary>
        /// 获取或设置所选过级序号的类型ID
        /// </summary>
        public string FItemClassID
        {
            get { return m_itemClassID; }
            set { m_itemClassID = value; }
        }
        /// <summary>
        /// conditionParams carries the item class ID here, not condition text. If the query throws,
        /// the exception is caught and an empty DataTable with no columns is returned instead.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder select = new StringBuilder();
            StringBuilder from = new StringBuilder();
            FItemClassID = conditionParams;
            // The employee key defaults to the text of Guid.Empty. A non-empty rangs[0] replaces
            // it, after its quotes have been doubled.
            Guid tempID = Guid.Empty;
            string strKey = tempID.ToString();
            if (rangs != null && rangs[0] != string.Empty)
                strKey = EscapeSql(rangs[0]);
            // Cleared after its value has been saved, so MakeConditionSql receives an empty
            // parameter string rather than the class ID.
            conditionParams = "";
            // distinct is required because one item can match through several owners (employee,
            // position, job, unit) and through several prefix items, which would otherwise repeat
            // rows.
            select.Append(" SELECT distinct HR_Base_Item.FItemID,HR_Base_Item.FNumber ");
            select = MakeSelectSql(select, xmlNode, conditionField);
            select.Append("\n");


            // Subquery a lists the employee's ID with each position, job and unit ID. Subquery b
            // keeps items of the class whose OwnerID equals any of those IDs. The outer join then
            // takes every item of the same class whose FNumber starts with a b number: granting
            // item 01 also brings in 01.02 and 0103 through LIKE '01%'.
            from.Append(" \tfrom HR_Base_Item\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin (\r\n"+
                                    "\t\t\t\t\t\t\t\tselect hi.* from HR_Base_Item hi\r\n"+
                                    "\t\t\t\t\t\t\t\tjoin HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID \r\n"+
                                    "\t\t\t\t\t\t\t\tjoin MS_Previse_TypeOwner mto on hi.fitemid=mto.itemid\r\n"+
                                    "\t\t\t\t\t\t\t\tjoin \r\n"+
                                    "\t\t\t\t\t\t\t\t(\r\n"+
                                    "\t\t\t\t\t\t\t\tselect distinct ope.emid as EM_ID,op.id AS PositionID,oj.id AS JobID,ou.id AS UnitID from org_position_employee ope \r\n"+                                    
                                    "\t\t\t\t\t\t\t\tjoin org_position op on op.id=ope.positionid and op.isdelete=0\r\n" +
                                    "\t\t\t\t\t\t\t\tleft join org_job oj on oj.id=op.jobid  and oj.isdelete=0 \r\n" +
                                    "\t\t\t\t\t\t\t\tleft join org_unit ou on ou.id=op.unitid \r\n" +
                                    "\t\t\t\t\t\t\t\twhere   ou.statusid=1 And ope.emid = '"+ strKey +
                                    "') a on mto.OwnerID = a.EM_ID or (mto.OwnerID = a.PositionID) or(mto.OwnerID = a.JobID) or (mto.OwnerID = a.UnitID)\r\n"+
                                    "\t\t\t\t\t\t\t\tWhere HR_Base_ItemClass.FItemClassid ='"+ EscapeSql(FItemClassID)+
                                    "')  b on HR_Base_Item.Fnumber like b.fnumber + '%' and HR_Base_Item.FItemClassid='" + EscapeSql(FItemClassID) +
                                    "'");
            from.Append("\n");
            string tblMainName = "";
            // MakeTableJoinSql appends the extra joins and returns a table name through
            // tblMainName, which MakeConditionSql then receives.
            from = MakeTableJoinSql(from, xmlNode, conditionField, "HR_Base_Item", out tblMainName);
            from.Append("\n");
            StringBuilder where = new StringBuilder();
            where = MakeConditionSql(where, conditionField, conditionValue, tblMainName, conditionParams, strCompare);
            // The pieces must be joined in this order (select, from, where) before ORDER BY is
            // added.
            strSql = select.ToString() + from.ToString() + where.ToString();
            strSql += " order By HR_Base_Item.FNumber  ";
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
        /// Reloads rows for known item IDs. conditionSql is placed inside IN (...) as it stands, so
        /// it must be a list or a subquery of FItemID values. An empty string gives where 1=2,
        /// which returns the columns with no rows. There is no class filter and no catch, so items
        /// of any class reachable by the employee qualify, and query errors reach the caller.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";
            StringBuilder select = new StringBuilder();
            StringBuilder from = new StringBuilder();
            Guid tempID = Guid.Empty;
            string strKey = tempID.ToString();
            if (rangs != null && rangs[0] != string.Empty)
                strKey = EscapeSql(rangs[0]);

            select.Append(" SELECT distinct HR_Base_Item.FItemID,HR_Base_Item.FNumber");
            select = MakeSelectSql(select, xmlNode, "");
            select.Append("\n");


            from.Append(" \tfrom HR_Base_Item\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin (\r\n" +
                                    "\t\t\t\t\t\t\t\tselect hi.* from HR_Base_Item hi\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID \r\n" +
                                    "\t\t\t\t\t\t\t\tjoin MS_Previse_TypeOwner mto on hi.fitemid=mto.itemid\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin \r\n" +
                                    "\t\t\t\t\t\t\t\t(\r\n" +
                                    "\t\t\t\t\t\t\t\tselect distinct ope.emid as EM_ID,op.id AS PositionID,oj.id AS JobID,ou.id AS UnitID from org_position_employee ope \r\n" +
                                    "\t\t\t\t\t\t\t\tjoin org_position op on op.id=ope.positionid and op.isdelete=0\r\n" +
                                    "\t\t\t\t\t\t\t\tleft join org_job oj on oj.id=op.jobid  and oj.isdelete=0 \r\n" +
                                    "\t\t\t\t\t\t\t\tleft join org_unit ou on ou.id=op.unitid \r\n" +
                                    "\t\t\t\t\t\t\t\twhere   ou.statusid=1 And ope.emid = '" + strKey +
                                    "') a on mto.OwnerID = a.EM_ID or (mto.OwnerID = a.PositionID) or(mto.OwnerID = a.JobID) or (mto.OwnerID = a.UnitID)\r\n" +
                                    "\t\t\t\t\t\t\t\t" +
                                    ")  b on HR_Base_Item.Fnumber like b.fnumber + '%' " +
                                    "");
            from.Append("\n");
            // The cast makes the call pick the string[] overload of MakeTableJoinSql.
            from = MakeTableJoinSql(from, xmlNode, (string[])null, "HR_Base_Item");
            from.Append("\n");

            StringBuilder where = new StringBuilder();
            where.Append(" where  ");
            if (conditionSql != "")
            {
                where.Append("HR_Base_Item.FItemID in (" + conditionSql + ")");
            }
            else
            {
                where.Append(" 1=2");
            }
            strSql = select.ToString() + from.ToString() + where.ToString();
            strSql += " order By HR_Base_Item.FNumber  ";
            DataTable objDT;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out objDT);
            return objDT;
        }

        /// <summary>
        /// Works like GetSearchResult but takes several condition fields and a prepared condition
        /// string. conditionParams is again taken as the class ID and then cleared. The call uses
        /// the default isolation and has no catch, so query errors propagate.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string strSql = "";
            StringBuilder select = new StringBuilder();
            StringBuilder from = new StringBuilder();
            Guid tempID = Guid.Empty;
            string strKey = tempID.ToString();
            if (rangs != null && rangs[0] != string.Empty)
                strKey = EscapeSql(rangs[0]);
            this.FItemClassID = conditionParams;
            conditionParams = "";
            select.Append(" SELECT distinct HR_Base_Item.FItemID,HR_Base_Item.FNumber");
            select = MakeSelectSql(select, xmlNode, "");
            select.Append("\n");


            from.Append(" \tfrom HR_Base_Item\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin (\r\n" +
                                    "\t\t\t\t\t\t\t\tselect hi.* from HR_Base_Item hi\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID \r\n" +
                                    "\t\t\t\t\t\t\t\tjoin MS_Previse_TypeOwner mto on hi.fitemid=mto.itemid\r\n" +
                                    "\t\t\t\t\t\t\t\tjoin \r\n" +
                                    "\t\t\t\t\t\t\t\t(\r\n" +
                                    "\t\t\t\t\t\t\t\tselect distinct ope.emid as EM_ID,op.id AS PositionID,oj.id AS JobID,ou.id AS UnitID from org_position_employee ope \r\n" +
                                    "\t\t\t\t\t\t\t\tjoin org_position op on op.id=ope.positionid and op.isdelete=0\r\n" +
                                    "\t\t\t\t\t\t\t\tleft join org_job oj on oj.id=op.jobid  and oj.isdelete=0 \r\n" +
                                    "\t\t\t\t\t\t\t\tleft join org_unit ou on ou.id=op.unitid \r\n" +
                                    "\t\t\t\t\t\t\t\twhere   ou.statusid=1 And ope.emid = '" + strKey +
                                    "') a on mto.OwnerID = a.EM_ID or (mto.OwnerID = a.PositionID) or(mto.OwnerID = a.JobID) or (mto.OwnerID = a.UnitID)\r\n" +
                                    "\t\t\t\t\t\t\t\tWhere HR_Base_ItemClass.FItemClassid ='" + EscapeSql(FItemClassID) +
                                    "')  b on HR_Base_Item.Fnumber like b.fnumber + '%' and HR_Base_Item.FItemClassid='" + EscapeSql(FItemClassID) +
                                    "'");
            from.Append("\n");
            from = MakeTableJoinSql(from, xmlNode, conditionFields, "HR_Base_Item");
            from.Append("\n");

            StringBuilder where = new StringBuilder();
            where = MakeConditionSql(where, conditionString, conditionParams);
            strSql = select.ToString() + from.ToString() + where.ToString();
            strSql += " order By HR_Base_Item.FNumber ";
            DataTable retDT;
            DbUtils.RunSelectCommand(strSql, out retDT);
            return retDT;
        }
        /// <summary>
        /// Runs the same ownership and prefix join without the F7 builders: id is the item class
        /// and emid the employee. It returns every HR_Base_Item column, and distinct removes
        /// repeated matches. Guids are written in their default string form, which contains no
        /// quotes.
        /// </summary>
        public DataTable GetItemListByBusinessTypeIDAndEmID(Guid id, Guid emid)
        {

            String strSql;
            DataTable retDT;

            strSql = "\tselect distinct HR_Base_Item.* from HR_Base_Item\r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tjoin (\r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tselect hi.* from HR_Base_Item hi\r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tjoin HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID \r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tjoin MS_Previse_TypeOwner mto on hi.fitemid=mto.itemid\r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tjoin \r\n" +
									"\t\t\t\t\t\t\t\t\t\t\t(\r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tselect distinct ope.emid as EM_ID,op.id AS PositionID,oj.id AS JobID,ou.id AS UnitID from org_position_employee ope \r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tjoin org_position op on op.id=ope.positionid and op.isdelete=0\r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tleft join org_job oj on oj.id=op.jobid  and oj.isdelete=0 \r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tleft join org_unit ou on ou.id=op.unitid \r\n" +
									"\t\t\t\t\t\t\t\t\t\t\twhere   ou.statusid=1 And ope.emid = '" + emid + "') a on mto.OwnerID = a.EM_ID or (mto.OwnerID = a.PositionID) or(mto.OwnerID = a.JobID) or (mto.OwnerID = a.UnitID)\r\n" +
									"\t\t\t\t\t\t\t\t\t\t\tWhere HR_Base_ItemClass.FItemClassid ='" + id.ToString() + "')  b on HR_Base_Item.Fnumber like b.fnumber + '%' and HR_Base_Item.FItemClassid='" + id.ToString() + "'";
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out retDT);
            return retDT;
        }

        /// <summary>
        /// Doubles single quotes so a value fits inside a '...' literal, so O'Neil becomes O''Neil.
        /// A null input returns null, which concatenates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
