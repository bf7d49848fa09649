/*
 * Reads the standard position title table with plain SELECT statements: the distinct category
 * names, every title row in one category, or the first row with a given name. Filter values are
 * written into the SQL as quoted literals after EscapeSql doubles any single quote, so each call
 * passes an empty parameter array to DbUtils.RunSelectCommand.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class StandardTitle
    {
        #region 方法
        /// <summary>
        /// 得到所有的四级类别
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllCategory()
        {
            DataTable dt;
            IDbDataParameter[] param = new IDbDataParameter[0];
            string selectsql = @"SELECT distinct CategoryName
				       FROM HM_EM_Standard_PositionTitle";

            DbUtils.RunSelectCommand(selectsql, out dt, param);
            return dt;
        }

        /// <summary>
        /// 根据指定的四级类别得到下面的所有专业
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static DataTable GetSpecialitiesByCategory(string category)
        {
            DataTable dt;
            IDbDataParameter[] param = new IDbDataParameter[0];
            string selectsql = @"SELECT *
				       FROM HM_EM_Standard_PositionTitle
                             Where CategoryName = '" + EscapeSql(category) + "'";

            DbUtils.RunSelectCommand(selectsql, out dt, param);
            return dt;
        }

        /// <summary>
        /// 根据指定的职称名称取职称对象
        /// </summary>
        /// <param name="Name">职称名称</param>
        public static DataRow GetSpeciality(string Name)
        {
            DataTable dt;
            IDbDataParameter[] param = new IDbDataParameter[0];
            string selectsql = @"SELECT *
				       FROM HM_EM_Standard_PositionTitle
                             Where Name = '" + EscapeSql(Name) + "'";

            DbUtils.RunSelectCommand(selectsql, out dt, param);
            // Returns the first match, or null when no table or no row came back.
            if (dt != null && dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so it's becomes it''s; null passes through, and
            // concatenating null yields an empty literal, so a null filter compares against ''.
            return value == null ? value : value.Replace("'", "''");
        }
        #endregion
    }
}
