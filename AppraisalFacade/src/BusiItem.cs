using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 业务类别的统计项目（AP_BusiItem：BusiTypeID、ItemID、项目字段所在的表 TableName、IsForbid 1 禁用）。
    /// </summary>
    public class BusiItem
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        public BusiItem()
        {
            _entity = EntityRow.New(BusiItemDB.Instance);
        }

        private BusiItem(EntityRow entity)
        {
            _entity = entity;
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public Guid BusiTypeID
        {
            get { return DbUtils.GetGuidValue(Row["BusiTypeID"]); }
            set { Row["BusiTypeID"] = value; }
        }

        public Guid ItemID
        {
            get { return DbUtils.GetGuidValue(Row["ItemID"]); }
            set { Row["ItemID"] = value; }
        }

        public string TableName
        {
            get { return DbUtils.GetStringValue(Row["TableName"]); }
            set { Row["TableName"] = value; }
        }

        public int IsForbid
        {
            get { return DbUtils.GetInt32Value(Row["IsForbid"], 0); }
            set { Row["IsForbid"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 业务类别中未禁用的项目（ID 为 AP_BusiItem 的 ID；ItemID、Code、Name、DataType、DataLength、FWeiSu、Remark、IsForbid …）。
        /// </summary>
        public static DataTable GetItemByTypeId(Guid busiTypeId)
        {
            return BusiItemDB.GetByType(busiTypeId, true);
        }

        /// <summary>
        /// 业务类别的全部项目（列同 GetItemByTypeId）。
        /// </summary>
        public static DataTable GetAllItemByTypeId(Guid busiTypeId)
        {
            return BusiItemDB.GetByType(busiTypeId, false);
        }

        /// <summary>
        /// 以逗号分隔的统计项目 ID 的项目与其字段所在的表（ItemID、TableName）。
        /// </summary>
        public static DataTable GetItemByItemId(string itemIds)
        {
            return BusiItemDB.GetItems(itemIds);
        }

        public static bool IsExistItemId(Guid itemId, Guid busiTypeId)
        {
            return BusiItemDB.Instance.Exist(new string[] { "ItemID", "BusiTypeID" }, new object[] { itemId, busiTypeId });
        }

        /// <summary>
        /// 以逗号分隔的 ID 的项目名称，以逗号连接。
        /// </summary>
        public static string getNameByIds(string ids)
        {
            return ItemObj.JoinNames(BusiItemDB.GetNames(ids));
        }

        /// <summary>
        /// 项目在其业务类别下已有业务完成数据时返回其名称，否则为空串。
        /// </summary>
        public static string IsReference(string id)
        {
            return BusiItemDB.GetReferenceName(new Guid(id));
        }

        /// <summary>
        /// flag：“1”删除，“2”禁用，其他为启用。
        /// </summary>
        public static void DelBusiItemByIds(string id, string flag, string busiTypeId)
        {
            Guid itemId = new Guid(id);
            if (flag == "1")
            {
                BusiItemDB.Instance.Delete(itemId.ToString());
                return;
            }
            BusiItem item = new BusiItem(EntityRow.Load(BusiItemDB.Instance, itemId));
            item.IsForbid = flag == "2" ? (int)EnumBusiTypeIsProtect.ISPROTECT : (int)EnumBusiTypeIsProtect.UNPROTECT;
            item.Save();
        }

        #endregion
    }

    /// <summary>
    /// 业务类别适用的员工或组织单元（AP_BusiTypeObject：BusiTypeID、ObjID、IsForbid 1 禁用）；对象类型随业务类别
    /// （BusiType.ObjType：2 组织单元，其他为员工）。
    /// </summary>
    public class BusiTypeObject
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        public BusiTypeObject()
        {
            _entity = EntityRow.New(BusiTypeObjectDB.Instance);
        }

        private BusiTypeObject(EntityRow entity)
        {
            _entity = entity;
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public Guid BusiTypeID
        {
            get { return DbUtils.GetGuidValue(Row["BusiTypeID"]); }
            set { Row["BusiTypeID"] = value; }
        }

        public Guid ObjID
        {
            get { return DbUtils.GetGuidValue(Row["ObjID"]); }
            set { Row["ObjID"] = value; }
        }

        public int IsForbid
        {
            get { return DbUtils.GetInt32Value(Row["IsForbid"], 0); }
            set { Row["IsForbid"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        public static bool IsExistItemId(Guid objId, Guid busiTypeId)
        {
            return BusiTypeObjectDB.Instance.Exist(new string[] { "ObjID", "BusiTypeID" }, new object[] { objId, busiTypeId });
        }

        /// <summary>
        /// 业务类别的对象（ID、ObjID、IsForbid；员工为 Name、PositionName、UnitName，组织单元为 Name、FullName、PrincipalName）；
        /// ranges 为权限范围（单元编码前缀）。
        /// </summary>
        public static DataTable GetItemByTypeId(Guid busiTypeId, int objType, string[] ranges)
        {
            return BusiTypeObjectDB.GetByType(busiTypeId, objType, ranges);
        }

        /// <summary>
        /// 可加入业务类别 busiTypeId 的员工（objType 1）或组织单元（objType 2）：Id、EmpName 与 GetItemByTypeId 的对象列。
        /// name 为页面的过滤方式，页面只传 0（不过滤）。
        /// </summary>
        public static DataTable GetItem(int name, int objType, string busiTypeId, string[] ranges)
        {
            Guid typeId = busiTypeId == null || busiTypeId.Trim().Length == 0 ? Guid.Empty : new Guid(busiTypeId.Trim());
            return BusiTypeObjectDB.GetChoices(objType, typeId, ranges);
        }

        /// <summary>
        /// 以逗号分隔的 ID 所指对象的名称，以逗号连接。
        /// </summary>
        public static string getNameByIds(string ids, int objType)
        {
            return ItemObj.JoinNames(BusiTypeObjectDB.GetNames(ids, objType));
        }

        /// <summary>
        /// 对象在业务类别下已有业务完成数据时返回其名称，否则为空串。
        /// </summary>
        public static string IsReference(string id, Guid busiTypeId)
        {
            return BusiTypeObjectDB.GetReferenceName(new Guid(id), busiTypeId);
        }

        /// <summary>
        /// flag：“1”删除，“2”禁用，其他为启用。
        /// </summary>
        public static void DelBusiTypeObjectByIds(string id, string flag, Guid busiTypeId)
        {
            Guid objectId = new Guid(id);
            if (flag == "1")
            {
                BusiTypeObjectDB.Instance.Delete(objectId.ToString());
                return;
            }
            BusiTypeObject item = new BusiTypeObject(EntityRow.Load(BusiTypeObjectDB.Instance, objectId));
            item.IsForbid = flag == "2" ? (int)EnumBusiTypeIsProtect.ISPROTECT : (int)EnumBusiTypeIsProtect.UNPROTECT;
            item.Save();
        }

        #endregion
    }
}
