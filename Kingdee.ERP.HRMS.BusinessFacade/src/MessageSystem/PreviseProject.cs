/*
 * Wraps rows of the MS_Previse_Project table as read-only objects exposing an ID and a Name, and
 * offers static lookups that return them. Each lookup builds its SQL from the current culture: for
 * "zh-cht" or "en" it selects Name_Cht or Name_EN aliased as Name, and otherwise it selects every
 * column. It then runs the query through DbUtils.RunSelectCommand and wraps the resulting rows.
 * Because of the alias, the Name property reads the same column whatever the language.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    public class PreviseProject
    {
        /// <summary>
        /// The row behind both properties; it is read on every access, so later changes to the row
        /// show through the properties.
        /// </summary>
        DataRow _rowCache;

        #region 构造函数

        public PreviseProject(DataRow dataRow)
        {
            // Rejecting null here means the properties can index the row without checking it
            // again.
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            _rowCache = dataRow;
        }

        #endregion

        #region 属性

        /// <summary>
        /// project的ID
        /// </summary>
        public Guid ID
        {
            get
            {
                // The GUID is parsed from the column's text each time, so a DBNull or malformed
                // value fails when ID is read, not when the object is built.
                return new Guid(_rowCache["ID"].ToString());
            }
        }

        /// <summary>
        /// project名称
        /// </summary>
        public string Name
        {
            get
            {
                return _rowCache["Name"].ToString();
            }
        }

        #endregion


        #region 静态方法

        public static ArrayList GetPreviseProjectList()
        {
            ArrayList list = new ArrayList();
            // The default query depends on the table having a column literally named Name; the
            // localized queries alias their columns to that name so the Name property works
            // unchanged.
            string sql = "Select * From MS_Previse_Project";
            // The culture name is lowercased before the comparison; any other culture, for example
            // "zh-chs", keeps the default query.
            if (Common.HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                sql = "Select ID,Name_Cht as Name From MS_Previse_Project";
            }
            else if (Common.HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                sql = "Select ID,Name_EN as Name From MS_Previse_Project";
            }
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            // An empty table yields an empty list, never null.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                list.Add(new PreviseProject(dt.Rows[i]));
            }
            return list;
        }

        /// <summary>
        /// 得到系统的预警项目
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSystemPreviseProjectList()
        {
            // Each "--" SQL comment ends at the "\r\n" that starts the next fragment; without that
            // line break, the following "and id<>" condition would be commented out as well. Four
            // fixed project ids are excluded.
            string sql = "Select id,name From MS_Previse_Project \r\n                            where id<>'0501D831-D105-44E2-A129-17C2693C2481' " +
                         "--离退休人员生日\r\n\t\t\t\t\t\t\t  and id<>'AF6453FD-5FD4-43B7-8047-DD39D2E23DC3'" +
                         "--不在职职员生日预警\r\n\t\t\t\t\t\t\t  and id<>'0F026F0D-704C-434E-B76C-1083362EA8F9'" +
                         "--离职人员生日预警\r\n                              and id<>'D2F74236-22CD-4BEE-9F57-EB8EB7C1BC5C' " +
                         "--自定义预警";
            if (Common.HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                // The Replace call is case-sensitive, so it only rewrites the lowercase "name" in
                // the select list; any lowercase "name" added to this query later would be
                // rewritten too.
                sql = sql.Replace("name", "Name_Cht as Name");
            }
            else if (Common.HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                sql = sql.Replace("name", "Name_EN as Name");
            }
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }

        /// <summary>
        /// 根据ID得到对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static PreviseProject GetPreviseProject(Guid id)
        {
            // The id is not placed in the SQL text; it is passed as a parameter built by
            // DbUtils.MakeGuidInParam.
            string sql = "Select * From MS_Previse_Project Where id = ?";
            if (Common.HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                sql = "Select ID,Name_Cht as Name From MS_Previse_Project Where id = ?";
            }
            else if (Common.HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                sql = "Select ID,Name_EN as Name From MS_Previse_Project Where id = ?";
            }
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("ID", id));
            // If no row matches, the method returns null; otherwise only the first row is wrapped.
            if (dt.Rows.Count <= 0)
            {
                return null;
            }
            return new PreviseProject(dt.Rows[0]);
        }

        /// <summary>
        /// 根据ID得到对象
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cultrueName"></param>
        /// <returns></returns>
        public static PreviseProject GetPreviseProject(Guid id, string cultrueName)
        {
            string sql = "Select * From MS_Previse_Project Where id = ?";
            // Unlike the overload above, this compares cultrueName exactly as given, with no
            // lowercasing, so "EN" or "zh-CHT" fall back to the default query; a null cultrueName
            // throws here.
            if (cultrueName.Equals("zh-cht"))
            {
                sql = "Select ID,Name_Cht as Name From MS_Previse_Project Where id = ?";
            }
            else if (cultrueName.Equals("en"))
            {
                sql = "Select ID,Name_EN as Name From MS_Previse_Project Where id = ?";
            }
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("ID", id));
            if (dt.Rows.Count <= 0)
            {
                return null;
            }
            return new PreviseProject(dt.Rows[0]);
        }
        #endregion



    }
}
