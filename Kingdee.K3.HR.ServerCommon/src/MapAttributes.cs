using System;
using System.Data;

namespace Kingdee.K3.HR.ServerCommon.Data
{
    /// <summary>
    /// 标识实体类对应的表名及主键
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TableMapAttribute : Attribute
    {
        public TableMapAttribute(string tableName, params string[] primaryKeys)
        {
            TableName = tableName;
            PrimaryKeys = primaryKeys;
        }

        public string TableName { get; set; }
        public string[] PrimaryKeys { get; set; }
    }

    /// <summary>
    /// 标识属性对应的列
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnMapAttribute : Attribute
    {
        public ColumnMapAttribute(string columnName, DbType dbType)
        {
            ColumnName = columnName;
            DbType = dbType;
        }

        public string ColumnName { get; set; }
        public DbType DbType { get; set; }
        public object DefaultValue { get; set; }
    }

    /// <summary>
    /// 标识不参与映射的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExclusiveAttribute : Attribute
    {
    }

    /// <summary>
    /// 标识子对象属性(子表记录)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SubObjectAttribute : Attribute
    {
        public SubObjectAttribute(Type subObjectType, string primaryKey, string foreignKey)
        {
            SubObjectType = subObjectType;
            PrimaryKey = primaryKey;
            ForeignKey = foreignKey;
        }

        public Type SubObjectType { get; set; }
        public string PrimaryKey { get; set; }
        public string ForeignKey { get; set; }
    }

    /// <summary>
    /// 标识引用对象属性(经外键引用的记录)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReferenceObjectAttribute : Attribute
    {
        public ReferenceObjectAttribute(Type referenceType, string primaryKey, string foreignKey)
        {
            ReferenceType = referenceType;
            PrimaryKey = primaryKey;
            ForeignKey = foreignKey;
        }

        public Type ReferenceType { get; set; }
        public string PrimaryKey { get; set; }
        public string ForeignKey { get; set; }
    }

    /// <summary>
    /// 标识自增字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncreaseAttribute : Attribute
    {
        public AutoIncreaseAttribute(int step)
        {
            Step = step;
        }

        public int Step { get; set; }
    }
}
