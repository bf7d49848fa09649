/*
 * Provides a thin layer over PageSetSchemaDB for a user's saved page-setup schemas of a report.
 * Each method creates a fresh PageSetSchemaDB, passes its arguments through unchanged and returns
 * the data layer's result, so no state is kept between calls. GetSchemaList is the only method
 * that reshapes data, turning the rows read for a user and report into a flat string of schitem
 * XML elements.
 */
using System;
using System.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class PageSetSchema
    {
        public PageSetSchema()
        { }
        /// <summary>
        /// Returns whatever count or identifier InsertSchema returns; this method adds nothing to
        /// it.
        /// </summary>
        public int SaveSchema(string userID, string rptID, string name, string xmlMain, string xmlElse)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();
            return db.InsertSchema(userID, rptID, name, xmlMain, xmlElse);
        }
        public int UpdateScheme(string itemID, string rptID, string name, string xmlMain, string xmlElse)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();
            return db.UpdateScheme(itemID, rptID, name, xmlMain, xmlElse);
        }
        public int DeleteSchema(string itemID)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();
            return db.DeleteSchema(itemID);
        }

        /// <summary>
        /// Reads the same rows as GetSchemas, but returns them as concatenated schitem element text
        /// rather than as a table.
        /// </summary>
        public string GetSchemaList(string userID, string rptID)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();
            DataTable dt = null;
            dt = db.GetSchemaByUserID(userID, rptID);
            // isAll is set again for every row, so one row's flag never carries over to the next
            // row.
            string isAll = "0";
            string strItemList = "";
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The FIsAll column is compared as text, case-insensitively. A boolean True
                    // becomes "TRUE" and maps to "1", and any other value, including DBNull (an
                    // empty string), maps to "0".
                    if (dt.Rows[i]["FIsAll"].ToString().ToUpper().Equals("TRUE"))
                    {
                        isAll = "1";
                    }
                    else
                    {
                        isAll = "0";
                    }
                    // Only the title is passed through SecurityElement.Escape; the id goes in as
                    // is. For example, a row with FItemID 5, FName "A&B" and FIsAll true gives
                    // "<schitem id='5' title='A&amp;B' isAll='1'/> ", with a trailing space after
                    // each element.
                    strItemList += "<schitem id='" + dt.Rows[i]["FItemID"].ToString() + "' title='" + System.Security.SecurityElement.Escape(dt.Rows[i]["FName"].ToString()) + "' isAll='" + isAll + "'/> ";
                }
            }
            // Returns an empty string both when the data layer gives null and when it gives no
            // rows.
            return strItemList;
        }
        public DataTable GetSchemas(string userID, string rptID)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();
            DataTable dt = null;
            dt = db.GetSchemaByUserID(userID, rptID);
            return dt;
        }
        public string GetSchemeByID(string itemID)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();            
            return db.GetSchemaByID(itemID);
        }
        public int SetPublicSchema(string itemID)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();
            return db.UpdateSchemeSetCommon(itemID);
        }
        public int CancelPublicSchema(string itemID)
        {
            Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB db = new Kingdee.ERP.HRMS.DataAccess.ReportDB.PageSetSchemaDB();
            return db.UpdateSchemeCancelCommon(itemID);
        }
    }
}
