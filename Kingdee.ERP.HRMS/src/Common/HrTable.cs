using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// HR类表：表元数据与选中字段的集合，DataTableSqlAccess 按它保存临时表。
    /// 人员信息录入表单（HrFormModule）的表也是它：以 ID 为数据集中的表名，字段以字段元数据ID文字为键，其字段所在的各数据库表
    /// 按主键表（KeyTable）在前的次序（tempTableBySequence）保存（014 HrFormProvider）。
    /// 客户端表单（015 HrForm）建表单的表时不带元数据，按其字段所在的数据库表建各表（tempTable），按它们的选择语句（SqlBuild）取数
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

        /// <summary>
        /// 表单的表（没有表元数据）
        /// </summary>
        public HrTable()
        {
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
        /// 表名：数据库表为表元数据的名称，表单的表为其主键表的名称（没有主键表时为 ID）
        /// </summary>
        public string Name
        {
            get { return _hrTableMetaData != null ? _hrTableMetaData.Name : KeyTable != null && KeyTable != this ? KeyTable.Name : ID; }
        }

        /// <summary>
        /// 主键表的表元数据ID（文字）；没有时取职员基本信息表
        /// </summary>
        public string KeyTableStr;

        /// <summary>
        /// 显示样式：单行（逐字段的编辑框）或表格
        /// </summary>
        public TableShowStyle ShowStyle;

        /// <summary>
        /// 是否为表格建控件
        /// </summary>
        public bool isCreateControl = true;

        /// <summary>
        /// 客户端的附加信息（如表单的表的类别与分组，015 HrTableTag）；不传到服务端
        /// </summary>
        [NonSerialized]
        public object Tag;

        /// <summary>
        /// 表格单元格是否允许编辑；不传到服务端
        /// </summary>
        [NonSerialized]
        public CheckCellAllowEditDelegate CheckCellAllowEditHandler;

        /// <summary>
        /// 表单的表取数的选择语句（Kingdee.K3.HR.Common.SqlBuilder.SqlBuildFacotry，本程序集不引用它，按 ICloneable 保存；推断）
        /// </summary>
        public ICloneable SqlBuild;

        private Hashtable _tempTable = new Hashtable();

        /// <summary>
        /// 表单的表的字段所在的各数据库表，以表元数据ID文字（小写）为键
        /// </summary>
        public Hashtable tempTable
        {
            get { return _tempTable; }
        }

        /// <summary>
        /// 表单的表中是否有该字段（字段元数据ID文字）
        /// </summary>
        public bool HrFieldContainsKey(string fieldID)
        {
            return GetHrFieldByFieldID(fieldID) != null;
        }

        /// <summary>
        /// 表中出错的行：错误信息为该类别的行（HrFormModule.GetInfoType）
        /// </summary>
        public DataRow[] GetRowError(HrFormInfoType type)
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in datatablesource.GetErrors())
            {
                if (row.RowError.Length > 0 && HrFormModule.GetInfoType(row.RowError) == type)
                {
                    rows.Add(row);
                }
            }
            return rows.ToArray();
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
        /// 按表元数据的主键字段建立主键字段（只读的控制列），并加入字段列表
        /// </summary>
        public void CreateKeyField()
        {
            HrFieldMetaData keyMetaData = _hrTableMetaData.HtFieldList[_hrTableMetaData.PrimaryKeyID] as HrFieldMetaData;
            if (keyMetaData == null)
                throw new InvalidOperationException("The table " + _hrTableMetaData.Sys_table_name + " has no primary key field.");
            _keyField = new HrField(keyMetaData);
            _keyField.ReadOnly = true;
            AddHrField(_keyField);
        }

        /// <summary>
        /// 加入字段；只带字段ID的字段（表单的字段）取本表元数据中该字段的定义。
        /// 可写的字段使表可写（客户端表单的各表先设为只读，推断：由用户可写的列决定保存哪些表）
        /// </summary>
        public void AddHrField(HrField field)
        {
            if (!field.ReadOnly)
            {
                ReadOnly = false;
            }
            HrFieldMetaData metaData = _hrTableMetaData == null ? null : _hrTableMetaData.HtFieldList[field.DictField.ID] as HrFieldMetaData;
            if (metaData != null && field.DictField != metaData)
            {
                field.DictField = metaData;
            }
            _htFieldList[field.DictField.ID] = field;
        }

        /// <summary>
        /// 按表元数据中的字段建立字段（只读的控制列），并加入字段列表
        /// </summary>
        public HrField CreateHrField(Guid fieldID)
        {
            HrField field = new HrField(_hrTableMetaData.HtFieldList[fieldID] as HrFieldMetaData);
            field.ReadOnly = true;
            AddHrField(field);
            return field;
        }

        /// <summary>
        /// 外键字段：表中已有的该字段（外键即主键时为主键字段），没有时按表元数据建立
        /// </summary>
        public void CreateForeignKeyField()
        {
            if (_hrTableMetaData.ForeignKeyID != Guid.Empty)
            {
                ForeignKey = _htFieldList[_hrTableMetaData.ForeignKeyID] as HrField ?? CreateHrField(_hrTableMetaData.ForeignKeyID);
            }
        }

        /// <summary>
        /// "主要"字段：表中已有的该字段，没有时按表元数据建立；表元数据中没有该字段时不建
        /// </summary>
        public void CreateDefaultSingletonField()
        {
            if (_hrTableMetaData.HtFieldList.ContainsKey(_hrTableMetaData.DefaultSingletonValueFieldID))
            {
                DefaultSingletonField = _htFieldList[_hrTableMetaData.DefaultSingletonValueFieldID] as HrField
                    ?? CreateHrField(_hrTableMetaData.DefaultSingletonValueFieldID);
            }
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
