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
    }
}
