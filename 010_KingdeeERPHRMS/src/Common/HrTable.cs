using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// HR类表：表元数据与选中字段的集合，DataTableSqlAccess 按它保存临时表
    /// </summary>
    public class HrTable
    {
        /// <summary>
        /// 临时表（界面编辑的数据）
        /// </summary>
        public DataTable datatablesource;

        private HrTableMetaData _hrTableMetaData;
        private Hashtable _htFieldList = new Hashtable();
        private HrField _keyField;

        public HrTable(HrTableMetaData hrTableMetaData)
        {
            _hrTableMetaData = hrTableMetaData;
        }

        /// <summary>
        /// 表元数据
        /// </summary>
        public HrTableMetaData HrTableMetaData1
        {
            get { return _hrTableMetaData; }
        }

        /// <summary>
        /// 选中的字段，以字段元数据ID为键
        /// </summary>
        public Hashtable HtFieldList
        {
            get { return _htFieldList; }
        }

        /// <summary>
        /// 主键字段
        /// </summary>
        public HrField KeyField
        {
            get { return _keyField; }
        }

        /// <summary>
        /// 按表元数据的主键字段建立主键字段，并加入字段列表
        /// </summary>
        public void CreateKeyField()
        {
            HrFieldMetaData keyMetaData = _hrTableMetaData.HtFieldList[_hrTableMetaData.PrimaryKeyID] as HrFieldMetaData;
            if (keyMetaData == null)
                throw new InvalidOperationException("The table " + _hrTableMetaData.Sys_table_name + " has no primary key field.");
            _keyField = new HrField(keyMetaData);
            AddHrField(_keyField);
        }

        /// <summary>
        /// 加入字段
        /// </summary>
        public void AddHrField(HrField field)
        {
            _htFieldList[field.DictField.ID] = field;
        }

        /// <summary>
        /// 多行表中指向主表（职员）的字段，如 EM_ID（由客户端表单设定）
        /// </summary>
        public HrField ForeignKey;

        /// <summary>
        /// 多行表中标记"主要"（默认）一行的字段（由客户端表单设定，没有时为 null）
        /// </summary>
        public HrField DefaultSingletonField;

        /// <summary>
        /// 表中 ID（字段元数据 ID 文字）为 fieldID 的字段；没有时为 null
        /// </summary>
        public HrField GetEntryFieldByFieldID(string fieldID)
        {
            return _htFieldList[new Guid(fieldID)] as HrField;
        }

        /// <summary>
        /// 表中是否有 ID 为 fieldID 的字段
        /// </summary>
        public bool EntryFieldContainsKey(string fieldID)
        {
            return _htFieldList.ContainsKey(new Guid(fieldID));
        }
    }
}
