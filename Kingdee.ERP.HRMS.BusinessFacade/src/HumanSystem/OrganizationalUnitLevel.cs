/*
 * Wraps one organizational unit level row and passes data work to OrganizationalUnitLevelDB.
 * Instance properties read the cached DataRow, while Children, HasChildren and GetAllOrgUnit query
 * the database by Code each time they are used. The static methods create, insert, update, delete,
 * load and check names without an instance. Delete first loads the level by ID to get the Code
 * that the data layer deletes by.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 机构级次类
    /// </summary>
    public class OrganizationalUnitLevel
    {
        #region 初始化

        private DataRow _rowCache = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrganizationalUnitLevel(DataRow dr)
        {
            // A null row is rejected here so the property getters can index _rowCache without
            // checks.
            if (dr == null)
            {
                throw new ArgumentNullException();
            }
            _rowCache = dr;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 机构级次ID
        /// </summary>
        public Guid ID
        {
            get
            {
                // Parses the ID column's text; a DBNull there gives an empty string, and the Guid
                // constructor throws FormatException.
                return new Guid(_rowCache["ID"].ToString());
            }
        }

        /// <summary>
        /// 机构级差编码
        /// </summary>
        public string Code
        {
            get
            {
                return _rowCache["Code"].ToString();
            }
        }

        /// <summary>
        /// 机构级次的描述
        /// </summary>
        public string Name
        {
            get
            {
                return _rowCache["Name"].ToString();
            }
        }

        /// <summary>
        /// 是否存在子机构
        /// </summary>
        public bool HasChildren
        {
            get
            {
                // Each read runs the children query; a null result from Children leads to a
                // NullReferenceException here.
                return this.Children.Count > 0;
            }
        }

        /// <summary>
        /// 子机构
        /// </summary>
        public ArrayList Children
        {
            get
            {
                // The query uses this level's Code, not its ID; a null table is returned as null,
                // while an empty table gives an empty list.
                DataTable dt = OrganizationalUnitLevelDB.HasChildren(this.Code);
                if (dt == null)
                {
                    return null;
                }

                ArrayList result = new ArrayList();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    result.Add(new OrganizationalUnitLevel(dt.Rows[i]));
                }

                return result;
            }
        }

        #endregion

        #region 操作

        /// <summary>
        /// 创建机构级次。
        /// </summary>
        /// <param name="parentId">父节点</param>
        /// <param name="name">描述</param>
        static public Guid Create(Guid parentId, string name)
        {
            return OrganizationalUnitLevelDB.Create(parentId, name);
        }

        /// <summary>
        /// 插入机构级次。
        /// </summary>
        /// <param name="selectedId">前节点</param>
        /// <param name="name">描述</param>
        static public Guid Insert(Guid selectedId, string name)
        {
            return OrganizationalUnitLevelDB.Insert(selectedId, name);
        }

        /// <summary>
        /// 更新机构级次。
        /// </summary>
        /// <param name="id">机构级次ID</param>
        /// <param name="name">描述</param>
        static public void Update(Guid id, string name)
        {
            OrganizationalUnitLevelDB.Update(id, name);
        }

        /// <summary>
        /// 删除机构级次。
        /// </summary>
        /// <param name="id">机构级次ID</param>
        static public void Delete(Guid id)
        {
            // Loads the level first because the data layer deletes by Code, which costs one extra
            // query per delete.
            OrganizationalUnitLevelDB.Delete(GetOrganizationalUnitLevel(id).Code);
        }

        /// <summary>
        /// 获取指定机构级次。
        /// </summary>
        /// <param name="id">机构级次ID</param>
        static public OrganizationalUnitLevel GetOrganizationalUnitLevel(Guid id)
        {
            DataAccess.HumanSystemDB.OrganizationalUnitLevelDB db = new OrganizationalUnitLevelDB(id);
            // The row from LoadData goes to the constructor, so a null row there raises
            // ArgumentNullException.
            return new OrganizationalUnitLevel(db.LoadData());
        }

        /// <summary>
        /// 递归取得所有机构级次。
        /// </summary>
        static public DataTable GetOrgUnitLevelDataTable()
        {
            return OrganizationalUnitLevelDB.GetOrgUnitLevelDataTable();
        }

        /// <summary>
        /// 验证重名字
        /// </summary>
        /// <param name="name">重名</param>
        static public bool ExistsName(string name)
        {
            return OrganizationalUnitLevelDB.ExistsName(name);
        }


        /// <summary>
        /// 返回所选机构和子机构
        /// </summary>
        public OrganizationalUnitCollection GetAllOrgUnit()
        {
            DataTable ldt = OrganizationalUnitLevelDB.GetAllOrgUnit(this.Code);
            // An empty result returns null rather than an empty collection, so callers have to
            // check for null.
            if (ldt.Rows.Count > 0)
            {
                return new OrganizationalUnitCollection(ldt);
            }
            else
                return null;

        }

        #endregion
    }

}
