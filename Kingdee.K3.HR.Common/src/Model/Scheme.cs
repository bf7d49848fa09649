using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model.PAMaintainScheme;

namespace Kingdee.K3.HR.Common.Model.DynamicMaintainScheme
{
    /// <summary>
    /// 方案的调用来源
    /// </summary>
    public enum CallFromType
    {
        FromPM,
        FromPA
    }

    /// <summary>
    /// 字段权限类型：字段权限（RightType）0 无（不显示）、1 只读、2 可写（推断：方案按权限给出的 1、2 与强制可写、只读的字段）
    /// </summary>
    public enum FieldRihtType
    {
        None = 0,
        InVisible = None,
        READ = 1,
        ReadOnly = READ,
        Disabled = READ,
        Write = 2,
        ReadWrite = Write
    }

    /// <summary>
    /// 维护方案
    /// </summary>
    [Serializable]
    public class SchemeInfo
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public Guid TypeID { get; set; }
        public Guid CreatorID { get; set; }
        public DateTime CreateTime { get; set; }
        public bool IsPublic { get; set; }
        public bool IsInit { get; set; }
        public bool HasLayoutEdited { get; set; }
        public string LayoutSetting { get; set; }
        public List<SchemeDisplayItem> SchemeDisplayItemList { get; set; } = new List<SchemeDisplayItem>();
        public List<SchemeSingleGroup> SchemeSingleGroupList { get; set; } = new List<SchemeSingleGroup>();
        public List<SchemeMultiGroup> SchemeMultiGroupList { get; set; } = new List<SchemeMultiGroup>();
        public List<PAItemSchemeGroup> PAItemSchemeGroupList { get; set; } = new List<PAItemSchemeGroup>();

        /// <summary>
        /// 单行表的全部明细（各分组的明细依次）
        /// </summary>
        public List<SchemeSingleDetail> SchemeSingleDetail
        {
            get
            {
                List<SchemeSingleDetail> details = new List<SchemeSingleDetail>();
                foreach (SchemeSingleGroup group in SchemeSingleGroupList)
                {
                    details.AddRange(group.SchemeSingleDetailList);
                }
                return details;
            }
        }
    }

    /// <summary>
    /// 方案显示项(单行、多行表分组的明细同样是表、字段、顺序、可空及权限)
    /// </summary>
    [Serializable]
    public class SchemeDisplayItem
    {
        public Guid TableID { get; set; }
        public Guid FieldID { get; set; }
        public int Sequence { get; set; }
        public bool AllowNull { get; set; }
        public FieldRihtType FieldRightType { get; set; }
    }

    /// <summary>
    /// 单行表分组
    /// </summary>
    [Serializable]
    public class SchemeSingleGroup
    {
        public Guid GroupID { get; set; }
        public string GroupName { get; set; }
        public List<SchemeSingleDetail> SchemeSingleDetailList { get; set; } = new List<SchemeSingleDetail>();
    }

    /// <summary>
    /// 单行表分组明细
    /// </summary>
    [Serializable]
    public class SchemeSingleDetail : SchemeDisplayItem
    {
    }

    /// <summary>
    /// 多行表分组
    /// </summary>
    [Serializable]
    public class SchemeMultiGroup
    {
        public Guid TableID { get; set; }
        public string TableName { get; set; }
        public int Sequence { get; set; }
        public List<SchemeMultiDetail> SchemeMultiDetailList { get; set; } = new List<SchemeMultiDetail>();
    }

    /// <summary>
    /// 多行表分组明细
    /// </summary>
    [Serializable]
    public class SchemeMultiDetail : SchemeDisplayItem
    {
    }

    /// <summary>
    /// 用户的默认方案
    /// </summary>
    [Serializable]
    public class SchemeDefault
    {
        public Guid ID { get; set; }
        public Guid SchemeID { get; set; }
        public Guid TypeID { get; set; }
        public Guid UserID { get; set; }
        public CallFromType Source { get; set; }
    }
}
