/*
 * Turns an entity class's attributes into an EntityMetaData by reflection and caches the result
 * per Type for the life of the process. GetMetaData is the single entry point: under a lock it
 * returns the cached instance, or parses the type once and stores it. The column, key and
 * table-name helpers all read through GetMetaData, so every caller shares the same metadata
 * objects. ColumnMapAttribute marks columns, SubObjectAttribute marks sub-objects and
 * ReferenceObjectAttribute marks references; ExclusiveAttribute removes a property entirely.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 元数据管理器
    /// </summary>
    internal static class MetaDataManager
    {
        /// <summary>
        /// 元数据缓存
        /// </summary>
        private static Dictionary<Type, EntityMetaData> metaDataCache = new Dictionary<Type, EntityMetaData>();

        /// <summary>
        /// 获取元数据
        /// </summary>
        public static EntityMetaData GetMetaData(Type type)
        {
            EntityMetaData entityMetaData = null;

            //取实体元数据，如果已分析则直接取，否则进行分析
            lock (metaDataCache)
            {
                // Parsing runs inside the lock, so two threads asking for the same type cannot
                // both parse it and then collide on Add.
                if (metaDataCache.ContainsKey(type))
                {
                    entityMetaData = metaDataCache[type];
                }
                else
                {
                    // If ParseMetaData throws, nothing is cached, and the next call for that type
                    // parses again.
                    entityMetaData = ParseMetaData(type);
                    metaDataCache.Add(type, entityMetaData);
                }
            }
            // The cached instance itself is returned, so a change made by one caller is seen by
            // all later callers.
            return entityMetaData;
        }

        /// <summary>
        /// 解析元数据
        /// </summary>
        private static EntityMetaData ParseMetaData(Type type)
        {
            //获取属性列表
            //TableMapAttribute---记录entity上标识的SQLServer的表名
            //ColumnMapAttribute---记录成员变量上标识的SQLServer中的列名
            //创建EntityMetaData,依次分别填写类名、Entity的类型EntityType
            EntityMetaData entityMetaData = new EntityMetaData();
            entityMetaData.ClassName = type.Name;
            entityMetaData.EntityType = type;

            //TableMapAttribute---记录entity上标识的SQLServer的表名
            //entityMetaData填写表名、主键、是否为多主键
            TableMapAttribute tableMapAttribute = Attribute.GetCustomAttribute(type, typeof(TableMapAttribute)) as TableMapAttribute;
            // The type must carry TableMapAttribute; without it the cast yields null and this line
            // throws NullReferenceException.
            entityMetaData.MapTable = tableMapAttribute.TableName;

            // An empty table name falls back to the class name, so a class Employee maps to table
            // Employee.
            if (entityMetaData.MapTable == "")
            {
                entityMetaData.MapTable = type.Name;
            }

            entityMetaData.PrimaryKeys = tableMapAttribute.PrimaryKeys;
            // Keys are composite only when more than one is declared; one key or an empty array
            // counts as a single key.
            if (entityMetaData.PrimaryKeys.Length > 1)
            {//是多主键
                entityMetaData.IsMultiPrimaryKey = true;
            }
            else
            {
                entityMetaData.IsMultiPrimaryKey = false;
            }


            //ColumnMapAttribute---记录成员变量上标识的SQLServer中的列名
            PropertyInfo[] propertyInfos = type.GetProperties();
            entityMetaData.FieldMetaDatas = new Dictionary<string, FieldMetaData>(propertyInfos.Length);

            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                ExclusiveAttribute exclusiveAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(ExclusiveAttribute))
                                                                as ExclusiveAttribute;
                if (exclusiveAttribute == null)
                {//属性未被排除，继续分析
                    FieldMetaData fieldMetaData = new FieldMetaData();
                    fieldMetaData.PropertyInfo = propertyInfo;
                    fieldMetaData.PropertyName = propertyInfo.Name;
                    fieldMetaData.DeclaringType = propertyInfo.DeclaringType;

                    //ColumnMapAttribute---记录成员变量上标识的SQLServer中的列名
                    ColumnMapAttribute columnMapAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(ColumnMapAttribute))
                                                                    as ColumnMapAttribute;
                    SubObjectAttribute subObjectAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(SubObjectAttribute))
                                                                    as SubObjectAttribute;
                    // A column mapping takes precedence, so a property with both
                    // ColumnMapAttribute and SubObjectAttribute is treated as a column and never
                    // listed as a sub-object.
                    if (columnMapAttribute != null)
                    {
                        fieldMetaData.ColumnName = columnMapAttribute.ColumnName;
                        fieldMetaData.DbType = columnMapAttribute.DbType;
                        fieldMetaData.DefaultValue = columnMapAttribute.DefaultValue;
                    }
                    else
                    {
                        // Properties with neither attribute are skipped before the reference and
                        // auto-increase checks. A reference or auto-increase attribute on its own
                        // therefore does not bring a property into the metadata.
                        if (subObjectAttribute == null)
                        //columnMapAttribute为空并且subObjectAttribute不为null，则为子对象，将对应的子对象名称加入到子对象列表
                        //否则既不是数据库对象，也不是子对象，直接忽略即可
                        {
                            //既不是数据库列，也不是子对象，不进行处理
                            continue;
                        }

                        fieldMetaData.IsSubObject = true;
                        fieldMetaData.SubObjectType = subObjectAttribute.SubObjectType;
                        fieldMetaData.PrimaryKey = subObjectAttribute.PrimaryKey;
                        fieldMetaData.ForeignKey = subObjectAttribute.ForeignKey;
                        // A sub-object has no column of its own, which is why GetDbColumns leaves
                        // it out.
                        fieldMetaData.ColumnName = null;

                        entityMetaData.SubObjects.Add(fieldMetaData.PropertyName);
                    }

                    ReferenceObjectAttribute referenceObjectAttribute = Attribute
                                                                         .GetCustomAttribute(propertyInfo, typeof(ReferenceObjectAttribute))
                                                                            as ReferenceObjectAttribute;
                    // Columns and sub-objects are both checked here. On a sub-object that is also
                    // a reference, the reference keys replace the PrimaryKey and ForeignKey set
                    // above.
                    if (referenceObjectAttribute != null)//不为空则为引用对象
                    {
                        fieldMetaData.IsReferenceObject = true;
                        fieldMetaData.ReferenceType = referenceObjectAttribute.ReferenceType;
                        fieldMetaData.PrimaryKey = referenceObjectAttribute.PrimaryKey;
                        fieldMetaData.ForeignKey = referenceObjectAttribute.ForeignKey;

                        entityMetaData.ReferenceObjects.Add(fieldMetaData.PropertyName);
                    }

                    AutoIncreaseAttribute autoIncrementAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(AutoIncreaseAttribute))
                                                                    as AutoIncreaseAttribute;
                    // Each auto-increase property overwrites AutoIncreaseProperty, so with several
                    // of them the last in GetProperties order is recorded.
                    if (autoIncrementAttribute != null)//不为空则表示该字段为自增字段
                    {
                        fieldMetaData.AutoIncrease = true;
                        fieldMetaData.Step = autoIncrementAttribute.Step;

                        entityMetaData.HasAutoIncreaseProperty = true;
                        entityMetaData.AutoIncreaseProperty = fieldMetaData.PropertyName;
                    }

                    //将属性存入entityMetaData
                    entityMetaData.FieldMetaDatas.Add(fieldMetaData.PropertyName, fieldMetaData);
                }
            }
            return entityMetaData;
        }

        /// <summary>
        /// 获取数据库对象(对应的数据表)包含的列
        /// </summary>
        public static List<string> GetDbColumns(Type entityType)
        {
            //MetaDataManager这个类用于保存实体类的MetaData，它帮助实体类所对应的Data访问层直接访问数据表

            //GetMetaData函数用于返回实体类的元数据
            EntityMetaData entityMetaData = GetMetaData(entityType);

            //列数据集metaDataList
            List<string> metaDataList = new List<string>();
            //遍历属性数据集(类的字段)
            foreach (FieldMetaData fieldMetaData in entityMetaData.FieldMetaDatas.Values)
            {
                // Sub-objects contribute nothing, and a reference contributes its ForeignKey
                // instead of its ColumnName. For example, Id mapped to ID, Name mapped to NAME,
                // Dept as a reference with foreign key DeptID, and Items as a sub-object give ID,
                // NAME and DeptID.
                if (!fieldMetaData.IsSubObject)//不是子对象
                {
                    if (fieldMetaData.IsReferenceObject)
                    {
                        metaDataList.Add(fieldMetaData.ForeignKey);//外键是用来标记数据记录的
                    }
                    else
                    {
                        metaDataList.Add(fieldMetaData.ColumnName);//普通属性
                    }
                }
            }

            // A new list is built on every call, so callers may change it without touching the
            // cached metadata.
            return metaDataList;
        }

        /// <summary>
        /// 获取主键列
        /// </summary>
        public static string[] GetPrimaryKeyColumns(Type entityType)
        {
            return GetMetaData(entityType).PrimaryKeys;
        }

        /// <summary>
        /// 获取非主键的属性
        /// </summary>
        public static List<string> GetColumnsExceptPrimaryKey(Type entityType)
        {
            //获取主键
            string[] primaryKeys = GetPrimaryKeyColumns(entityType);
            //获取所有的列
            List<string> dbColumns = GetDbColumns(entityType);

            //遍历主键，将主键从dbColumns中删除
            for (int i = 0; i < primaryKeys.Length; i++)
            {
                // List.Remove drops only the first case-sensitive match and ignores keys that are
                // absent. A key that matches no column name leaves the list unchanged.
                dbColumns.Remove(primaryKeys[i]);
            }
            return dbColumns;
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        public static string GetTableName(Type entityType)
        {
            // The table name comes from TableMapAttribute, or from the class name when that name
            // is empty.
            return GetMetaData(entityType).MapTable;
        }
    }
}
