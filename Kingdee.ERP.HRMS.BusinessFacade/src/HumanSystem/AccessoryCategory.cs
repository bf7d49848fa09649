/*
 * Wraps attachment categories kept in the database: a row read by AccessoryCategoryDB fills a
 * read-only id and name, and every other operation hands its work straight to AccessoryCategoryDB.
 * Static members act on a given id or name. Instance members act on the id captured when the
 * object was built. Create rejects a name that already exists before inserting.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
    using System;
    using System.Data;

    /// <summary>
    /// 附件类别
    ///</summary> 
    public class AccessoryCategory
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public AccessoryCategory()
        {
        }

        /// <summary>
        /// 实例化一个新对象
        /// </summary>
        public AccessoryCategory(DataRow dataRow)
        {

            // Fields are only filled here, so an object made with the parameterless constructor
            // keeps id as Guid.Empty and name as null, and its Drop, Update and Accessories then
            // work against Guid.Empty.
            DbUtils.GetValue(dataRow, "ID", out id);
            DbUtils.GetValue(dataRow, "Name", out name);
        
        }


        #endregion

        #region 方法与属性

        public Guid ID
        {
            get { return id; }
        }

        public AccessoryCollection Accessories
        {
            get
            {
                // Nothing is cached: each read of this property runs a new query by id.
                return Accessory.List(id);
            }
        }

        public string Name
        {
            get { return name;}
        }

     
        #region 成员变量

        private Guid id;
        private string name;
        
        #endregion
        /// <summary>
        /// Gives null rather than throwing when no row matches, so callers must check the result.
        /// </summary>
        public static AccessoryCategory GetInstance(Guid id)
        {
            DataRow dataRow = AccessoryCategoryDB.GetData(id);
            if (dataRow != null)
                return new AccessoryCategory(dataRow);
            else
                return null;
        }

        #endregion


        #region 公共方法

        /// <summary>
        /// 判断附件类别名称是否已经存在?
        /// </summary>
        /// <param name="name">附件类别名称</param>
        /// <returns>是否存在</returns>
        public static bool Exists(string name)
        {
            return AccessoryCategoryDB.Exists(name);
        }

        public static bool Exists(Guid id)
        {
            return AccessoryCategoryDB.Exists(id);
        }

        /// <summary>
        /// 创建附件类别
        /// </summary>
        /// <param name="name">附件类别名称</param>
        /// <param name="parentID">父节点</param>
        /// <returns>新附件类别编号</returns>
        public static Guid Create(string name, string parentID)
        {
            // The name is looked up first, and a duplicate raises ArgumentException with a
            // localized message instead of inserting; parentID goes to the data layer unchanged as
            // a string.
            if (AccessoryCategoryDB.Exists(name))
                throw new System.ArgumentException(Common.HRResource.GetResource("附件类别名称已经存在!", "009004052241"));
            return AccessoryCategoryDB.Create(name, parentID);
        }

        /// <summary>
        /// 根据ID，删除指定附件类别
        /// </summary>
        /// <param name="id">附件类别编号</param>
        public static void Drop(Guid id)
        {
            AccessoryCategoryDB.Drop(id);
        }

        /// <summary>
        /// 删除当前附件类别
        /// </summary>
        public void Drop()
        {
            // Drops the row for the id this object was built with; the object itself stays usable
            // but no longer matches a stored row.
            AccessoryCategoryDB.Drop(id);
        }


        /// <summary>
        /// 根据ID，修改附件类别
        /// </summary>
        /// <param name="catId">附件类别编号</param>
        /// <param name="name">附件类别名称</param>
        public static void Update(Guid catId,string name)
        {
            AccessoryCategoryDB.Update(catId, name);
        }

        public void Update(string name)
        {
            // Only the stored row changes; this object's name field keeps the old value until it
            // is loaded again.
            AccessoryCategoryDB.Update(id, name);
        }

        /// <summary>
        /// 获取附件类别集合
        /// </summary>
        public static AccessoryCategoryCollection List()
        {
            DataTable dt = AccessoryCategoryDB.List();
            // Runs the same query as AccessoryCategories, but wraps the rows in a collection
            // instead of returning the raw table used for tree display.
            return new AccessoryCategoryCollection(dt);
        }
        /// <summary>
        /// 附件类别(树形显示)
        /// </summary>
        public static DataTable AccessoryCategories()
        {
            DataTable dt = AccessoryCategoryDB.List();
            return dt;
        }
        /// <summary>
        /// 指定节点下的子类别(树形显示)
        /// </summary>
        public static DataTable SubCatagories(Guid catId)
        {
            DataTable dt = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.AccessoryCategoryDB.SubCatagories(catId);
            return dt;
        }

        /// <summary>
        /// 获取最后叶节点
        /// </summary>
        public static AccessoryCategoryCollection LeafageList()
        {
            // Returns only the leaf categories that the data layer reports, as a collection.
            DataTable dt = AccessoryCategoryDB.LeafageList();
            return new AccessoryCategoryCollection(dt);
        }

        #endregion
    }
}
