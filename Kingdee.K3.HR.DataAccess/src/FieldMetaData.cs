using System;
using System.Data;
using System.Reflection;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 实体类属性的元数据(由MetaDataManager从属性上的映射特性读出)
    /// </summary>
    public class FieldMetaData
    {
        /// <summary>属性</summary>
        public PropertyInfo PropertyInfo { get; set; }
        /// <summary>属性名</summary>
        public string PropertyName { get; set; }
        /// <summary>声明该属性的类型</summary>
        public Type DeclaringType { get; set; }
        /// <summary>对应的列名</summary>
        public string ColumnName { get; set; }
        /// <summary>列的数据类型</summary>
        public DbType DbType { get; set; }
        /// <summary>列的缺省值</summary>
        public object DefaultValue { get; set; }
        /// <summary>是否子对象</summary>
        public bool IsSubObject { get; set; }
        /// <summary>子对象类型</summary>
        public Type SubObjectType { get; set; }
        /// <summary>是否引用对象</summary>
        public bool IsReferenceObject { get; set; }
        /// <summary>引用对象类型</summary>
        public Type ReferenceType { get; set; }
        /// <summary>主键</summary>
        public string PrimaryKey { get; set; }
        /// <summary>外键</summary>
        public string ForeignKey { get; set; }
        /// <summary>是否自增字段</summary>
        public bool AutoIncrease { get; set; }
        /// <summary>自增步长</summary>
        public int Step { get; set; }
    }
}
