using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// HR类表：表元数据与选中字段的集合，DataTableSqlAccess 按它保存临时表。
    /// 人员信息录入表单（HrFormModule）的表也是它：以 ID 为数据集中的表名，字段以字段元数据ID文字为键，其字段所在的各数据库表
    /// 按主键表（KeyTable）在前的次序（tempTableBySequence）保存（014 HrFormProvider）
    /// </summary>
    [Serializable]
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

        #region 表单的表

        /// <summary>
        /// 表单中的表名（数据集 DataSet 中的表名）
        /// </summary>
        public string ID;

        /// <summary>
        /// 主键表：表单的行以它的主键（主表）或外键（子表）对应职员
        /// </summary>
        public HrTable KeyTable;

        /// <summary>
        /// 只读（不保存）
        /// </summary>
        public bool ReadOnly;

        private List<HrTable> _tempTableBySequence = new List<HrTable>();

        /// <summary>
        /// 表单的表的字段所在的各数据库表的保存次序（主键表在前）
        /// </summary>
        public List<HrTable> tempTableBySequence
        {
            get { return _tempTableBySequence; }
            set { _tempTableBySequence = value; }
        }

        /// <summary>
        /// 表名：数据库表为表元数据的名称，表单的表为 ID
        /// </summary>
        public string Name
        {
            get { return _hrTableMetaData != null ? _hrTableMetaData.Name : ID; }
        }

        /// <summary>
        /// 字段（表单的表以字段元数据ID文字为键，数据库表以字段元数据ID为键）；没有时为 null
        /// </summary>
        public HrField GetHrFieldByFieldID(string fieldID)
        {
            HrField field = _htFieldList[fieldID.ToLower()] as HrField;
            Guid id;
            if (field == null && Guid.TryParse(fieldID, out id))
            {
                field = _htFieldList[id] as HrField;
            }
            return field;
        }

        #endregion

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
