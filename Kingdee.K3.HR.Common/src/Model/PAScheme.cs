using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;

namespace Kingdee.K3.HR.Common.Model.PAMaintainScheme
{
    /// <summary>
    /// 控件显示类型
    /// </summary>
    public enum ControlShowType
    {
        EditControl,
        MultiControl,
        NumberControl,
        DateType,
        TimeType,
        CheckControl
    }

    /// <summary>
    /// 档案浮动项目(t_PAItem)的元数据
    /// </summary>
    [Serializable]
    public class HrPaItemFieldMetaData
    {
        public HrPaItemFieldMetaData()
        {
        }

        /// <summary>
        /// 由t_PAItem的一行构造
        /// </summary>
        public HrPaItemFieldMetaData(DataRow dr)
        {
            ItemID = Convert.ToInt32(dr["FItemID"]);
            ItemName = Convert.ToString(dr["FItemName"]);
            ItemNameCHT = Convert.ToString(dr["FItemName_CHT"]);
            ItemNameEN = Convert.ToString(dr["FItemName_EN"]);
            EmpField = dr["FEmpField"] == DBNull.Value ? null : dr["FEmpField"].ToString();
            IsPayRollData = dr["FIsPayRollData"] != DBNull.Value && Convert.ToBoolean(dr["FIsPayRollData"]);
            DataType = dr["FDataType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FDataType"]);
            FieldType = dr["FFieldType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FFieldType"]);
            FieldSize = dr["FFieldSize"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FFieldSize"]);
            WeiSu = dr["Fweisu"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Fweisu"]);
            IsEdit = dr["FIsEDit"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FIsEDit"]);
        }

        public int ItemID { get; set; }
        public string ItemName { get; set; }
        public string ItemNameCHT { get; set; }
        public string ItemNameEN { get; set; }
        public string EmpField { get; set; }
        public bool IsPayRollData { get; set; }
        public int DataType { get; set; }
        public int FieldType { get; set; }
        public int FieldSize { get; set; }
        public int WeiSu { get; set; }
        public int IsEdit { get; set; }
    }

    /// <summary>
    /// 档案浮动项目字段
    /// </summary>
    [Serializable]
    public class HrPaItemField
    {
        public HrPaItemField()
        {
        }

        public HrPaItemField(HrPaItemFieldMetaData dictField, string key)
        {
            DictField = dictField;
            Key = key;
            ControlType = DataTypeToControlShowType(dictField.DataType);
        }

        /// <summary>
        /// t_PAItem.FDataType: 1 数字, 2 日期, 3 布尔, 其它为文本
        /// </summary>
        public static ControlShowType DataTypeToControlShowType(int dataType)
        {
            switch (dataType)
            {
                case 1: return ControlShowType.NumberControl;
                case 2: return ControlShowType.DateType;
                case 3: return ControlShowType.CheckControl;
                default: return ControlShowType.EditControl;
            }
        }

        public string Key { get; set; }
        public string GridShowName { get; set; }
        public ControlShowType ControlType { get; set; }
        public HrPaItemFieldMetaData DictField { get; set; }
    }

    /// <summary>
    /// 档案浮动方案明细
    /// </summary>
    [Serializable]
    public class PAItemSchemeDetail
    {
        public int ItemID { get; set; }
        public int Sequence { get; set; }
        public bool AllowNull { get; set; }
        public FieldRihtType FieldRightType { get; set; }
        public HrPaItemField HRPaItemField { get; set; }
    }

    /// <summary>
    /// 档案浮动方案分组
    /// </summary>
    [Serializable]
    public class PAItemSchemeGroup
    {
        public Guid GroupID { get; set; }
        public string GroupName { get; set; }
        public List<PAItemSchemeDetail> PAItemSchemeDetailList { get; set; } = new List<PAItemSchemeDetail>();
    }

    /// <summary>
    /// 档案浮动项目的业务数据
    /// </summary>
    [Serializable]
    public class PAItemAffairData
    {
        public Guid BatchID { get; set; }
        public CallFromType CallType { get; set; }
        public bool IsSchemeChanged { get; set; }
        public DataTable PaItemData { get; set; }
        public List<PAItemSchemeDetail> PAItemSchemeDetailList { get; set; } = new List<PAItemSchemeDetail>();
    }
}
