using System;
using System.Collections;
using System.Data;
using Triplet = System.Web.UI.Triplet;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 实际业绩明细的导入（ActualDetailWizard3）：Excel 的每一行按编码列找到员工（考核级别 1 为组织单元），
    /// 按映射（mapping 元素：sourceid 为 Excel 列，destid 为业绩项目字段的 ID）写入该对象在期间、业务类别下的明细；
    /// 已有明细的改写映射的值。导入不了的行记入 NotValidToSave（Triplet：“行号|1 部分 / 0 全部”、行、原因）。
    /// </summary>
    public class ActualDetailImport
    {
        #region 字段

        private readonly DataTable _source;
        private readonly XmlElement _mapping;
        private readonly string _codeColumn;
        private readonly Guid _busiTypeId;
        private readonly int _examType;
        private readonly ArrayList _notValidToSave = new ArrayList();
        private int _importDataSum;

        #endregion

        #region 构造

        /// <param name="codeColumn">Excel 中对象编码所在的列</param>
        public ActualDetailImport(DataTable source, XmlElement mapping, string codeColumn, Guid actualPeriodId, Guid busiTypeId, int examType)
        {
            _source = source;
            _mapping = mapping;
            _codeColumn = codeColumn;
            _busiTypeId = busiTypeId;
            _examType = examType;
        }

        #endregion

        #region 属性

        public ArrayList NotValidToSave
        {
            get { return _notValidToSave; }
        }

        /// <summary>
        /// 写入的行数。
        /// </summary>
        public int ImportDataSum
        {
            get { return _importDataSum; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 导入 document 的各行到期间 actualPeriodId；对象须在权限范围 rangeCodes（组织单元编码前缀，null 为不限）内。
        /// </summary>
        public void LoadFromSource(string[] rangeCodes, DataTable document, Guid actualPeriodId, Employee emp)
        {
            Hashtable fields = new Hashtable();
            foreach (TableField field in ItemObj.GetAllField(_busiTypeId, 0))
            {
                fields[field.ID] = field;
            }
            XmlNodeList mappings = _mapping.SelectNodes("./mapping");
            bool isUnit = _examType == 1;
            int line = 1;
            foreach (DataRow row in (document ?? _source).Rows)
            {
                line++;
                Guid objectId = ActualDetailDB.GetObjectIdByCode(Convert.ToString(row[_codeColumn]).Trim(), isUnit, rangeCodes);
                if (objectId == Guid.Empty)
                {
                    _notValidToSave.Add(new Triplet(line + "|0", row, "编码不存在或不在权限范围内。"));
                    continue;
                }
                Hashtable values = new Hashtable();
                string failed = string.Empty;
                foreach (XmlElement mapping in mappings)
                {
                    TableField field = (TableField)fields[new Guid(mapping.GetAttribute("destid"))];
                    object value = row[mapping.GetAttribute("sourceid")];
                    if (field == null || value == DBNull.Value || Convert.ToString(value).Trim().Length == 0)
                    {
                        continue;
                    }
                    try
                    {
                        values[field.SysName] = ToFieldValue(field.DataType, value);
                    }
                    catch (FormatException)
                    {
                        failed += (failed.Length == 0 ? string.Empty : ",") + field.Name;
                    }
                }
                ActualDetailDB.SaveDetail(actualPeriodId, objectId, _busiTypeId, _examType, values);
                _importDataSum++;
                if (failed.Length > 0)
                {
                    _notValidToSave.Add(new Triplet(line + "|1", row, failed + " 的值格式不对。"));
                }
            }
        }

        private static object ToFieldValue(SqlDbType type, object value)
        {
            string valueText = Convert.ToString(value).Trim();
            switch (type)
            {
                case SqlDbType.Bit:
                    return valueText == "1" || valueText == HRResource.GetResource("是", "009036039565") || valueText.ToLower() == "true";
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                    return int.Parse(valueText);
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney:
                case SqlDbType.Float:
                case SqlDbType.Real:
                    return decimal.Parse(valueText);
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime:
                case SqlDbType.Date:
                    return value is DateTime ? value : DateTime.Parse(valueText);
                default:
                    return valueText;
            }
        }

        #endregion
    }
}
