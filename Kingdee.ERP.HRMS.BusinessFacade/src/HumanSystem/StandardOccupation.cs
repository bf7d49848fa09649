/*
 * Represents one standard occupation, identified by its code and backed by a row from
 * HM_EM_Occupation_Code joined to HM_EM_Occupation_Category. An instance built from a code holds
 * no row until Name, CategoryName or Description first calls Load. An instance built from a row
 * reads its code from that row. SubItems and the static List run their own queries and wrap each
 * result row in a new object, so those objects never need a further lookup. Both Grant overloads
 * write this code into HM_EM_Speciality_Employee for one employee, updating that employee's
 * existing row or inserting one if none exists.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 标准职业
	/// </summary>
	public class StandardOccupation : BusinessFacade.HumanSystem.ISpeciality
	{
        /// <summary>
        /// Cached row with Code, Name, Description and CategoryName columns; it stays null for
        /// code-built instances until Load fills it.
        /// </summary>
        protected DataRow RowCache;
        private string m_code;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="code">职业代码</param>
        public StandardOccupation(string code)
        {
            // No database access happens here; the getters fetch the row lazily on first use.
            m_code = code;
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="row">数据记录</param>
        public StandardOccupation(DataRow row)
		{
			if ( row == null )
			{
				throw new ArgumentNullException();
			}
			
			RowCache = row;
            // The code is copied from the row so both constructors leave m_code set and Code never
            // touches the cache.
            this.m_code = DbUtils.GetStringValue(this.RowCache["Code"]);
		}

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                if (RowCache == null)
                {
                    // Load throws when the code is no longer in the table, so this getter can
                    // throw on first access.
                    Load(this.m_code);
                }
                return DbUtils.GetStringValue(this.RowCache["Name"]);
            }
        }

        /// <summary>
        /// 所属类别
        /// </summary>
        public string CategoryName
        {
            get
            {
                if (RowCache == null)
                {
                    Load(this.m_code);
                }
                return DbUtils.GetStringValue(this.RowCache["CategoryName"]);
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get
            {
                if (RowCache == null)
                {
                    Load(this.m_code);
                }
                // The second argument is the fallback for a null column, and every query in this
                // class selects NULL for Description, so rows loaded here yield "".
                return DbUtils.GetStringValue(this.RowCache["Description"], "");
            }
        }

        /// <summary>
        /// 职业编号
        /// </summary>
        public string Code
        {
            get
            {
                return this.m_code;
            }
        }

        /// <summary>
        /// 是否类别
        /// </summary>
        public bool IsCatrgory
        {
            get
            {
                // Only two-character codes count as categories: "01" gives true, "012" gives
                // false.
                if (m_code.Length == 2)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// 获取子集
        /// </summary>
        public ArrayList SubItems
        {
            get
            {
                ArrayList arrayList = new ArrayList();
                DataTable dt; string sql;
                // The LIKE prefix plus the inequality returns every longer code that starts with
                // this one, not only direct children. For code "01" it returns "011", "0112" and
                // so on, but never "01" itself, and ordering by ID places parents before their
                // children.
                sql = @"SELECT TOP 100 PERCENT dbo.HM_EM_Occupation_Code.ID AS Code, 
					dbo.HM_EM_Occupation_Code.Name AS Name, NULL AS Description, 
					dbo.HM_EM_Occupation_Category.Name AS CategoryName
				FROM dbo.HM_EM_Occupation_Category INNER JOIN
					dbo.HM_EM_Occupation_Code ON 
					dbo.HM_EM_Occupation_Category.ID = dbo.HM_EM_Occupation_Code.CategoryID
				WHERE dbo.HM_EM_Occupation_Code.ID like '" + EscapeSql(m_code) + "%' and dbo.HM_EM_Occupation_Code.ID <> '" + EscapeSql(m_code) + "' ORDER BY dbo.HM_EM_Occupation_Code.ID";
                DbUtils.RunSelectCommand(sql, out dt);
                foreach (DataRow row in dt.Rows)
                {
                    // Each child gets its row at construction, so reading its Name does not query
                    // again.
                    arrayList.Add(new StandardOccupation(row));
                }
                return arrayList;
            }
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="code">代码</param>
        protected void Load(string code)
        {
            DataTable tb;
            // The inner join means a code whose category row is missing is also not found and
            // triggers the exception below.
            string strSql = @"SELECT TOP 100 PERCENT dbo.HM_EM_Occupation_Code.ID AS Code, 
					dbo.HM_EM_Occupation_Code.Name AS Name, NULL AS Description, 
					dbo.HM_EM_Occupation_Category.Name AS CategoryName
				FROM dbo.HM_EM_Occupation_Category INNER JOIN
					dbo.HM_EM_Occupation_Code ON 
					dbo.HM_EM_Occupation_Category.ID = dbo.HM_EM_Occupation_Code.CategoryID
				WHERE (dbo.HM_EM_Occupation_Code.ID = '"
            + EscapeSql(code.ToString())
            + @"')ORDER BY dbo.HM_EM_Occupation_Code.ID";
            DbUtils.RunSelectCommand(strSql, out tb);

            if (tb.Rows.Count == 0)
            {
                // The message is built from two localized resource strings placed around the
                // missing code.
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前code：", "009004027275") + code.ToString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("在表HM_EM_Occupation_Code中已不存在", "009004027387"));
            }
            // Only the first row is kept.
            this.RowCache = tb.Rows[0];
        }

        /// <summary>
        /// 分配一个职业，可指定员工编码
        /// </summary>
        /// <param name="connectionString">数据库连接</param>
        /// <param name="emID"></param>
        public void Grant(string connectionString, Guid emID)
        {
            // The count decides between insert and update, so each employee ID keeps a single row
            // in HM_EM_Speciality_Employee. The Guid's text contains only hex digits and dashes,
            // so it is not escaped.
            string strSql = "Select count(*) From HM_EM_Speciality_Employee Where ID = '" + emID.ToString() + "'";
            int ret = (int)DbHelper.ExecuteScalar(connectionString, strSql);

            if (ret <= 0)
            {                
                strSql = "Insert Into HM_EM_Speciality_Employee(ID,Code) Values('" + emID.ToString() + "','" + EscapeSql(m_code) + "')";
                DbHelper.RunCommand(connectionString, strSql);
            }
            else
            {
                strSql = "Update HM_EM_Speciality_Employee Set Code = '" + EscapeSql(m_code) + "' where ID = '" + emID.ToString() + "'";
                DbHelper.RunCommand(connectionString, strSql);
            }
        }

        /// <summary>
        /// 分配一个职业，可指定员工编码
        /// </summary>
        /// <param name="emID"></param>
        public void Grant(Guid emID)
        {
            // Same insert-or-update as the overload above, but it runs on DbUtils' own connection
            // and decides by whether any row comes back.
            DataTable tb;
            string strSql = "Select * From HM_EM_Speciality_Employee Where ID = '" + emID.ToString() + "'";
            DbUtils.RunSelectCommand(strSql, out tb);

            if (tb.Rows.Count <= 0)
            {
                strSql = "Insert Into HM_EM_Speciality_Employee(ID,Code) Values('" + emID.ToString() + "','" + EscapeSql(m_code) + "')";
                DbUtils.RunCommand(strSql);
            }
            else
            {
                strSql = "Update HM_EM_Speciality_Employee Set Code = '" + EscapeSql(m_code) + "' where ID = '" + emID.ToString() + "'";
                DbUtils.RunCommand(strSql);
            }
        }

        /// <summary>
        /// 返回所有的职业
        /// </summary>
        /// <returns></returns>
        public static ArrayList List()
        {
            ArrayList arrayList = new ArrayList();
            DataTable dt; string sql;
            // Codes of length 3 get two leading &nbsp; entities so that they appear indented under
            // their category when rendered as HTML.
            sql = @"SELECT TOP 100 PERCENT dbo.HM_EM_Occupation_Code.ID AS Code, 
      (CASE WHEN len(dbo.HM_EM_Occupation_Code.ID) 
      = 3 THEN '&nbsp;&nbsp;' + dbo.HM_EM_Occupation_Code.Name ELSE dbo.HM_EM_Occupation_Code.Name
       END) AS Name, NULL AS Description, 
      dbo.HM_EM_Occupation_Category.Name AS CategoryName
FROM dbo.HM_EM_Occupation_Category INNER JOIN
      dbo.HM_EM_Occupation_Code ON 
      dbo.HM_EM_Occupation_Category.ID = dbo.HM_EM_Occupation_Code.CategoryID
ORDER BY dbo.HM_EM_Occupation_Code.ID";
            DbUtils.RunSelectCommand(sql, out dt);
            foreach (DataRow row in dt.Rows)
            {
                // Each row becomes a StandardSpeciality object, so callers receive that type, with
                // the indented names produced by the query.
                arrayList.Add(new StandardSpeciality(row));
            }
            return arrayList;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null becomes an empty string, and each quote is doubled, so O'Brien becomes O''Brien
            // inside the literal.
            return value == null ? string.Empty : value.Replace("'", "''");
        }
    }

}
