using System;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 动态表单（HrForm）中表的附加信息：表的类别（单行表、多行表）与其方案分组或明细
    /// </summary>
    public class HrTableTag
    {
        /// <summary>
        /// 单行表：按分组显示的字段（Tag 为 List&lt;SchemeSingleGroup&gt;）
        /// </summary>
        public const string SINGLETABLE = "SingleTable";

        /// <summary>
        /// 多行表（Tag 为 List&lt;SchemeMultiDetail&gt;）
        /// </summary>
        public const string MULTITABLE = "MultiTable";

        private string _tableType;
        private object _tag;

        public HrTableTag(string tableType, object tag)
        {
            _tableType = tableType;
            _tag = tag;
        }

        public string TableType
        {
            get { return _tableType; }
        }

        public object Tag
        {
            get { return _tag; }
        }
    }
}
