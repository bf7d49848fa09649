using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 统计项目（AP_Item）：项目类别（AP_ItemType）下的一个字段，登记在业务完成数据表（AP_ActualDetail，满了之后为
    /// AP_ActualDetail0、AP_ActualDetail1 …，见 Table.CreateTable）的 HRMS_Fields 中；编码为字段的 Sequence_。
    /// </summary>
    public class ItemObj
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
        /// 新的项目（设好 ID、FieldID、ItemTypeID 后 Save）。
        /// </summary>
        public ItemObj()
        {
            _entity = EntityRow.New(ItemObjDB.Instance);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public Guid FieldID
        {
            get { return DbUtils.GetGuidValue(Row["FieldID"]); }
            set { Row["FieldID"] = value; }
        }

        public Guid ItemTypeID
        {
            get { return DbUtils.GetGuidValue(Row["ItemTypeID"]); }
            set { Row["ItemTypeID"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        // 可选的数据类型：名称与下拉值“长度,小数位数,类型”（页面按此拆分；长度只对字符型、小数位数只对小数型可改）。 // 推断
        private static readonly string[][] DataTypes =
        {
            new string[] { "字符型", "50,,nvarchar", "nvarchar" },
            new string[] { "整数型", "4,,int", "int" },
            new string[] { "小数型", "18,2,decimal", "decimal" },
            new string[] { "货币型", "8,2,money", "money" },
            new string[] { "日期型", "8,,datetime", "datetime" },
            new string[] { "逻辑型", "1,,bit", "bit" }
        };

        /// <summary>
        /// 数据类型的下拉数据（列 text、value）。
        /// </summary>
        public static DataTable CreateDataType()
        {
            DataTable table = new DataTable();
            table.Columns.Add("text", typeof(string));
            table.Columns.Add("value", typeof(string));
            foreach (string[] type in DataTypes)
            {
                table.Rows.Add(type[0], type[1]);
            }
            return table;
        }

        /// <summary>
        /// 数据类型的中文名称；不认识的类型原样返回。
        /// </summary>
        public static string DataTypeToCn(string dataType)
        {
            foreach (string[] type in DataTypes)
            {
                if (string.Equals(type[2], (dataType ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return type[0];
                }
            }
            return dataType;
        }

        /// <summary>
        /// 项目的字段（HRMS_Fields 的列：ID 为字段 ID，Name、Sequence_、Remark、DataType、DataLength、FWeiSu、sys_field_name_）。
        /// </summary>
        public static DataTable GetItemById(Guid itemId)
        {
            return ItemObjDB.GetField(itemId);
        }

        /// <summary>
        /// 业务完成数据表（物理名以 tableName 开头的各表）中是否已有该编码的项目。
        /// </summary>
        public static bool IsExistItem(string code, string tableName)
        {
            return ItemObjDB.Exist("Sequence_", code, tableName);
        }

        public static bool IsExistItemName(string name, string tableName)
        {
            return ItemObjDB.Exist("Name", name, tableName);
        }

        /// <summary>
        /// 物理名以 tableName 开头的表中最后建的一张（新项目的字段加在其中）。
        /// </summary>
        public static Guid getLastTableId(string tableName)
        {
            return ItemObjDB.GetLastTableId(tableName);
        }

        /// <summary>
        /// 表的字段数是否已达 maxFieldNum。
        /// </summary>
        public static bool IsFullField(Guid tableId, int maxFieldNum)
        {
            return ItemObjDB.CountFields(tableId) >= maxFieldNum;
        }

        /// <summary>
        /// 表中 dataType 类型字段的长度之和加上 dataLength 是否超过 sumCount。
        /// </summary>
        public static bool IsFullNVarChar(Guid tableId, int sumCount, string dataType, int dataLength)
        {
            return ItemObjDB.SumLength(tableId, dataType) + dataLength > sumCount;
        }

        /// <summary>
        /// 新字段的物理列名（各表中唯一）。
        /// </summary>
        public static string getNewField()
        {
            return "F" + Guid.NewGuid().ToString("N").ToUpper();
        }

        /// <summary>
        /// 修改项目的字段：名称、长度（字符型的列随之加长）、小数位数、编码与说明。
        /// </summary>
        public static void UpdateField(string name, string tableName, string sysFieldName, string dataType, int length, int weiSu,
            int sequence, string remark, Guid fieldId)
        {
            ItemObjDB.UpdateField(fieldId, name, dataType, length, weiSu, sequence, remark);
        }

        /// <summary>
        /// 以逗号分隔的项目 ID 的名称，以逗号连接。
        /// </summary>
        public static string getNameByIds(string ids)
        {
            return JoinNames(ItemObjDB.GetNames(ids));
        }

        /// <summary>
        /// 项目已被业务类别引用时返回其名称，否则为空串。
        /// </summary>
        public static string GetReferenceName(string itemId)
        {
            Guid id = new Guid(itemId);
            if (!BusiItemDB.Instance.Exist("ItemID", id))
            {
                return string.Empty;
            }
            DataTable field = ItemObjDB.GetField(id);
            return field.Rows.Count == 0 ? string.Empty : DbUtils.GetStringValue(field.Rows[0]["Name"]);
        }

        /// <summary>
        /// 项目的字段 ID；没有时为空串。
        /// </summary>
        public static string GetFieldIdByItemIds(string itemId)
        {
            DataTable field = ItemObjDB.GetField(new Guid(itemId));
            return field.Rows.Count == 0 ? string.Empty : field.Rows[0]["ID"].ToString();
        }

        /// <summary>
        /// 删除项目及其在各业务类别中的记录（字段由调用者删除）。
        /// </summary>
        public static void DelItemByIds(string itemId)
        {
            ItemObjDB.DeleteItem(new Guid(itemId));
        }

        /// <summary>
        /// 业务类别中禁用标记为 isForbid 的项目的字段。
        /// </summary>
        public static TableFieldCollection GetAllField(Guid busiTypeId, int isForbid)
        {
            return new TableFieldCollection(ItemObjDB.GetFieldsOfBusiType(busiTypeId, isForbid), true);
        }

        internal static string JoinNames(DataTable names)
        {
            string result = string.Empty;
            foreach (DataRow row in names.Rows)
            {
                result += (result.Length == 0 ? string.Empty : ",") + DbUtils.GetStringValue(row[0]);
            }
            return result;
        }

        #endregion
    }
}
