using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 业务类别（AP_BusiType）：实际业绩明细按业务类别归集；ObjType 为适用的对象类型，
    /// IsForbid 为 EnumBusiTypeIsProtect（1 禁用）。
    /// </summary>
    public class BusiType
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的业务类别（设好 ID 与属性后 Save）。
        /// </summary>
        public BusiType()
        {
            _entity = EntityRow.New(BusiTypeDB.Instance);
        }

        private BusiType(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取；不存在时为 null。
        /// </summary>
        public static BusiType GetBusiType(Guid id)
        {
            EntityRow entity = EntityRow.Find(BusiTypeDB.Instance, id);
            return entity == null ? null : new BusiType(entity);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        public string Description
        {
            get { return DbUtils.GetStringValue(Row["Description"]); }
            set { Row["Description"] = value; }
        }

        public int IsForbid
        {
            get { return DbUtils.GetInt32Value(Row["IsForbid"], 0); }
            set { Row["IsForbid"] = value; }
        }

        public int ObjType
        {
            get { return DbUtils.GetInt32Value(Row["ObjType"], 0); }
            set { Row["ObjType"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 业务类别列表：列表页给出的选择列（空为全部）、条件、排序和高级条件（均为页面拼好的 SQL 片段）。
        /// </summary>
        public static DataTable GetBusiTypeList(string select, string where, string sort, string advance)
        {
            return BusiTypeDB.GetList(select, where, sort, advance);
        }

        /// <summary>
        /// 某对象类型中禁用标记为 isForbid 的业务类别，按编码。
        /// </summary>
        public static DataTable GetBusiTypeList(int isForbid, int objType)
        {
            return BusiTypeDB.GetByType(isForbid, objType);
        }

        public static bool IsExistBusiType(string code, int objType)
        {
            return BusiTypeDB.Instance.Exist(new string[] { "Code", "ObjType" }, new object[] { code, objType });
        }

        public static bool IsExistName(int objType, string name)
        {
            return BusiTypeDB.Instance.Exist(new string[] { "ObjType", "Name" }, new object[] { objType, name });
        }

        /// <summary>
        /// 以逗号分隔的 ID 对应的名称，以逗号连接。
        /// </summary>
        public static string getNameByIds(string ids)
        {
            string names = string.Empty;
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length == 0)
                {
                    continue;
                }
                BusiType type = GetBusiType(new Guid(id.Trim()));
                if (type != null)
                {
                    names += (names.Length == 0 ? string.Empty : ",") + type.Name;
                }
            }
            return names;
        }

        /// <summary>
        /// 业务类别已被业务项目引用时返回其名称，否则为空串。
        /// </summary>
        public static string IsReference(string id)
        {
            Guid typeId = new Guid(id);
            return BusiItemDB.Instance.Exist("BusiTypeID", typeId) ? GetBusiType(typeId).Name : string.Empty;
        }

        /// <summary>
        /// flag：“1”删除，“2”禁用，其他为启用。
        /// </summary>
        public static void DelBusiTypeByIds(string id, string flag)
        {
            Guid typeId = new Guid(id);
            if (flag == "1")
            {
                BusiTypeDB.Instance.Delete(typeId.ToString());
                return;
            }
            BusiType type = GetBusiType(typeId);
            type.IsForbid = flag == "2" ? (int)EnumBusiTypeIsProtect.ISPROTECT : (int)EnumBusiTypeIsProtect.UNPROTECT;
            type.Save();
        }

        #endregion
    }

    /// <summary>
    /// 业绩项目的类别（AP_ItemType，一棵树：ParentId 为上级类别；编码以“.”分级）。
    /// </summary>
    public class ItemType
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        public ItemType()
        {
            _entity = EntityRow.New(ItemTypeDB.Instance);
        }

        private ItemType(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public ItemType(Guid id)
        {
            _entity = EntityRow.Load(ItemTypeDB.Instance, id);
        }

        /// <summary>
        /// 按 ID 取；不存在时为 null。
        /// </summary>
        public static ItemType GetItemType(Guid id)
        {
            EntityRow entity = EntityRow.Find(ItemTypeDB.Instance, id);
            return entity == null ? null : new ItemType(entity);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        public string Description
        {
            get { return DbUtils.GetStringValue(Row["Description"]); }
            set { Row["Description"] = value; }
        }

        public Guid ParentId
        {
            get { return DbUtils.GetGuidValue(Row["ParentId"]); }
            set { Row["ParentId"] = value == Guid.Empty ? (object)DBNull.Value : value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        public void Delete()
        {
            ItemTypeDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 全部类别（ID、Code、Name、Description、ParentId），按编码。
        /// </summary>
        public static DataTable GetItemTypeList()
        {
            return ItemTypeDB.GetAll();
        }

        /// <summary>
        /// 类别下的统计项目（ID、Code、TypeName、Name、DataType、DataLength、FWeiSu、Remark …，见 ItemObjDB.GetByType）。
        /// </summary>
        public static DataTable GetItemList(Guid typeId)
        {
            return ItemObjDB.GetByType(typeId);
        }

        public static bool IsExistItem(Guid typeId)
        {
            return ItemObjDB.Instance.Exist("ItemTypeID", typeId);
        }

        public static bool IsExistChildType(Guid typeId)
        {
            return ItemTypeDB.Instance.Exist("ParentId", typeId);
        }

        public static bool IsExistItemType(string code)
        {
            return ItemTypeDB.Instance.Exist("Code", code);
        }

        /// <summary>
        /// 同一上级下是否已有该名称。
        /// </summary>
        public static bool IsExistName(Guid parentId, string name)
        {
            return ItemTypeDB.ExistName(parentId, name);
        }

        public static Guid GetIdByCode(string code)
        {
            return ItemTypeDB.GetIdByCode(code);
        }

        #endregion
    }
}
