/*
 * Holds what MetaDataManager learns about an entity class by reflection: its table name, its
 * primary key columns, FieldMetaData for each property, and which properties are sub-objects,
 * references or auto-increment. Every member is a plain get/set over a private field with no
 * checks. Consistency between the members, such as IsMultiPrimaryKey agreeing with the length of
 * PrimaryKeys, is kept only by the code that fills them in.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 实体类元数据
    /// </summary>
    public class EntityMetaData
    {
        /// <summary>
        /// 类名
        /// </summary>
        private string className;
        /// <summary>
        /// 实体类型
        /// </summary>
        private Type entityType;
        /// <summary>
        /// 对应的表名
        /// </summary>
        private string mapTable;
        /// <summary>
        /// 判断是否为复合主键
        /// </summary>
        private bool isMultiPrimaryKey;
        /// <summary>
        /// 主键
        /// </summary>
        private string[] primaryKeys;
        /// <summary>
        /// 判断是否为自增字段
        /// </summary>
        private bool hasAutoIncreaseProperty;
        /// <summary>
        /// 自增属性
        /// </summary>
        private string autoIncreaseProperty;
        /// <summary>
        /// 属性集合
        /// </summary>
        private Dictionary<string, FieldMetaData> fieldMetaDatas;
        /// <summary>
        /// 子对象列表
        /// </summary>
        private List<string> subObjects = new List<string>();
        /// <summary>
        /// 引用对象列表
        /// </summary>
        private List<string> referenceObjects = new List<string>();


        #region 属性
        /// <summary>
        /// 类名
        /// </summary>
        public string ClassName
        {
            get { return className; }
            set { className = value; }
        }

        /// <summary>
        /// 实体类型
        /// </summary>
        public Type EntityType
        {
            get { return entityType; }
            set { entityType = value; }
        }

        /// <summary>
        /// 对应的表名
        /// </summary>
        public string MapTable
        {
            // MetaDataManager falls back to the class name when the mapped table name is empty.
            get { return mapTable; }
            set { mapTable = value; }
        }

        /// <summary>
        /// 是否为复合主键
        /// </summary>
        public bool IsMultiPrimaryKey
        {
            get { return isMultiPrimaryKey; }
            set { isMultiPrimaryKey = value; }
        }

        /// <summary>
        /// 主键
        /// </summary>
        public string[] PrimaryKeys
        {
            // Returns the stored array itself, so changing its elements changes the metadata seen
            // by every holder of this instance.
            get
            {
                return primaryKeys;
            }
            set { primaryKeys = value; }
        }

        /// <summary>
        /// 是否含自增字段
        /// </summary>
        public bool HasAutoIncreaseProperty
        {
            get
            {
                // MetaDataManager sets this to true once any property carries the auto-increase
                // attribute and never sets it back to false.
                return hasAutoIncreaseProperty;
            }
            set
            {
                hasAutoIncreaseProperty = value;
            }
        }

        /// <summary>
        /// 自增字段
        /// </summary>
        public string AutoIncreaseProperty
        {
            get
            {
                // Holds a single property name, so when several properties are auto-increment only
                // the last one processed is kept.
                return autoIncreaseProperty;
            }
            set
            {
                autoIncreaseProperty = value;
            }
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        public Dictionary<string, FieldMetaData> FieldMetaDatas
        {
            // Null until assigned. MetaDataManager creates it keyed by property name, so each name
            // appears at most once.
            get { return fieldMetaDatas; }
            set { fieldMetaDatas = value; }
        }

        /// <summary>
        /// 子对象列表
        /// </summary>
        public List<string> SubObjects
        {
            // Starts as an empty list, so MetaDataManager can add names to it without creating it
            // first.
            get { return subObjects; }
            set { subObjects = value; }
        }

        /// <summary>
        /// 引用对象列表
        /// </summary>
        public List<string> ReferenceObjects
        {
            // Also starts empty and collects the names of properties marked as references.
            get { return referenceObjects; }
            set { referenceObjects = value; }
        }
        #endregion
    }
}
