using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 绩效指标（指标库 AP_KPI）：属于一个指标类别，可分解为下级指标（ParentID、Level）；
    /// 用户在 AP_KPI 上登记的自定义字段随指标保存。
    /// </summary>
    public class KPI
    {
        #region 字段

        private Guid _id = Guid.Empty;
        private Guid _categoryId = Guid.Empty;
        private Guid _parentId = Guid.Empty;
        private string _code = string.Empty;
        private string _content = string.Empty;
        private string _standard = string.Empty;
        private int _level = 1;

        #endregion

        #region 构造

        /// <summary>
        /// 新的指标；设了 ID 时 Store 改写该指标。
        /// </summary>
        public KPI()
        {
        }

        private KPI(DataRow row)
        {
            _id = DbUtils.GetGuidValue(row["ID"]);
            _categoryId = DbUtils.GetGuidValue(row["CategoryID"]);
            _parentId = DbUtils.GetGuidValue(row["FParentID"]);
            _code = DbUtils.GetStringValue(row["Code"]);
            _content = DbUtils.GetStringValue(row["Content"]);
            _standard = DbUtils.GetStringValue(row["Standard"]);
            _level = DbUtils.GetInt32Value(row["FLevel"], 1);
        }

        /// <summary>
        /// 按 ID 取指标；不存在时为 null。
        /// </summary>
        public static KPI GetKPIById(Guid id)
        {
            DataRow row = GetKPIByIDReturnRow(id);
            return row == null ? null : new KPI(row);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public Guid CategoryID
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }

        /// <summary>
        /// 上级指标（第一级为 Guid.Empty）。
        /// </summary>
        public Guid ParentID
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// 评价标准。
        /// </summary>
        public string Standard
        {
            get { return _standard; }
            set { _standard = value; }
        }

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        #endregion

        #region 保存

        /// <summary>
        /// 保存指标：ID 为空或不存在时新增，否则改写；返回指标 ID。
        /// </summary>
        public Guid Store()
        {
            return Store(null);
        }

        /// <summary>
        /// 保存指标及其自定义字段（字段系统名 → 值；空值存为 NULL）。
        /// </summary>
        public Guid Store(Hashtable userFields)
        {
            DataTable table = _id == Guid.Empty ? null : KPIDB.Instance.GetEntityData(_id.ToString());
            DataRow row;
            if (table == null || table.Rows.Count == 0)
            {
                if (_id == Guid.Empty)
                {
                    _id = Guid.NewGuid();
                }
                table = KPIDB.Instance.EmptyTable;
                row = table.NewRow();
                row["ID"] = _id;
                row["FParentID"] = _parentId == Guid.Empty ? (object)DBNull.Value : _parentId;
                row["FLevel"] = _level;
                table.Rows.Add(row);
            }
            else
            {
                row = table.Rows[0];
            }
            row["CategoryID"] = _categoryId;
            row["Code"] = _code;
            row["Content"] = _content;
            row["Standard"] = _standard;
            if (userFields != null)
            {
                foreach (DictionaryEntry entry in userFields)
                {
                    string value = entry.Value == null ? string.Empty : entry.Value.ToString();
                    row[entry.Key.ToString()] = value.Length == 0 ? (object)DBNull.Value : value;
                }
            }
            KPIDB.Instance.Save(table);
            return _id;
        }

        /// <summary>
        /// 删除指标及其下级指标。
        /// </summary>
        public static void Delete(Guid id)
        {
            foreach (DataRow row in KPIDB.GetChildren(id).Rows)
            {
                Delete(DbUtils.GetGuidValue(row["ID"]));
            }
            KPIDB.Instance.Delete(id.ToString());
        }

        #endregion

        #region 查询

        /// <summary>
        /// 指标库上用户登记的自定义字段（Name、sys_field_name_、DataLength）。
        /// </summary>
        public static DataTable GetKPIUserFieldDataTable()
        {
            return KPIDB.GetUserFields();
        }

        /// <summary>
        /// 类别下的第一级指标，连同类别名（CategoryName）和自定义字段，按编码。
        /// </summary>
        public static DataTable List(Guid categoryId)
        {
            return KPIDB.GetByCategory(categoryId);
        }

        /// <summary>
        /// 指标的下级指标，按编码。
        /// </summary>
        public static DataTable GetChildKpiListByID(Guid parentId)
        {
            return KPIDB.GetChildren(parentId);
        }

        /// <summary>
        /// 指标的一行（含类别名 CategoryName）。
        /// </summary>
        public static DataTable GetKPIByID(Guid id)
        {
            return KPIDB.GetWithCategory(id);
        }

        /// <summary>
        /// 指标的一行；不存在时为 null。
        /// </summary>
        public static DataRow GetKPIByIDReturnRow(Guid id)
        {
            DataTable table = KPIDB.GetWithCategory(id);
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }

        public static bool IsExistKPI(string code)
        {
            return KPIDB.Instance.Exist("Code", code);
        }

        /// <summary>
        /// 除指标 id（空串为新指标）外是否已有编码为 code 的指标。
        /// </summary>
        public static bool IsExistKPI(string id, string code)
        {
            Guid kpiId = IsExistKPIToGuid(code);
            return kpiId != Guid.Empty && (string.IsNullOrEmpty(id) || kpiId.ToString() != id.Trim().ToLower());
        }

        /// <summary>
        /// 编码对应的指标 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid IsExistKPIToGuid(string code)
        {
            return KPIDB.GetIdByCode(code);
        }

        /// <summary>
        /// 类别中是否已有相同内容的指标。
        /// </summary>
        public static bool IsExistKPIContent(Guid categoryId, string content)
        {
            return KPIDB.Instance.Exist(new string[] { "CategoryID", "Content" }, new object[] { categoryId, content });
        }

        /// <summary>
        /// 类别中除 kpiId 外是否已有相同内容的指标。
        /// </summary>
        public static bool IsExistKPIContent(Guid categoryId, string content, Guid kpiId)
        {
            return KPIDB.ExistContent(categoryId, content, kpiId);
        }

        public static bool IsExistChildKPI(Guid id)
        {
            return KPIDB.Instance.Exist("FParentID", id);
        }

        /// <summary>
        /// 是否有考核周期的评价分组引用了该指标。
        /// </summary>
        public static bool IsExistPeriodKPI(Guid id)
        {
            return PeriodKPIDB.Instance.Exist("TargetID", id);
        }

        /// <summary>
        /// 是否有目标引用了该指标。
        /// </summary>
        public static bool IsExistObjectiveKPI(Guid id)
        {
            return ObjectiveDB.Instance.Exist("KPIID", id);
        }

        #endregion
    }
}
