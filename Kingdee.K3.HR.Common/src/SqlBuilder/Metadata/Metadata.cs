using System;
using System.Collections.Generic;

namespace Kingdee.K3.HR.Common.SqlBuilder.Metadata
{
    /// <summary>
    /// 表的类别
    /// </summary>
    public enum TableType
    {
        Normal,
        View
    }

    /// <summary>
    /// 表的元数据：库中表名、类别与字段
    /// </summary>
    [Serializable]
    public class DataTableMetadata
    {
        public DataTableMetadata(string name)
        {
            Name = name;
            Fields = new List<DataFieldMetadata>();
        }

        /// <summary>
        /// 库中表名
        /// </summary>
        public string Name { get; set; }

        public TableType Type { get; set; }

        public List<DataFieldMetadata> Fields { get; set; }
    }

    /// <summary>
    /// 字段的元数据：库中字段名与选出的列名（FormatStr）
    /// </summary>
    [Serializable]
    public class DataFieldMetadata
    {
        public DataFieldMetadata(string table, string name, int typeID)
        {
            Table = table;
            Name = name;
            TypeID = typeID;
        }

        public string Table { get; set; }

        /// <summary>
        /// 库中字段名
        /// </summary>
        public string Name { get; set; }

        public int TypeID { get; set; }

        public int Size { get; set; }

        public bool IsNullable { get; set; }

        public string DefaultValueStr { get; set; }

        /// <summary>
        /// 选出的列名
        /// </summary>
        public string FormatStr { get; set; }
    }

    /// <summary>
    /// 表间关系："左表:右表"，连接方式（如 LEFT JOIN）与连接的字段
    /// </summary>
    [Serializable]
    public class RelationDef
    {
        private List<RelationDetail> _relationDetails = new List<RelationDetail>();

        public RelationDef(string tables)
        {
            string[] names = tables.Split(':');
            LeftTable = names[0];
            RightTable = names[1];
            RelationType = "INNER JOIN";
        }

        public string LeftTable { get; private set; }

        public string RightTable { get; private set; }

        /// <summary>
        /// 连接方式，如 LEFT JOIN
        /// </summary>
        public string RelationType { get; set; }

        public IList<RelationDetail> RelationDetails
        {
            get { return _relationDetails; }
        }

        public void AddRelationDetail(RelationDetail relationDetail)
        {
            _relationDetails.Add(relationDetail);
        }
    }

    /// <summary>
    /// 表间关系中连接的字段："左表字段:右表字段"
    /// </summary>
    [Serializable]
    public class RelationDetail
    {
        public RelationDetail(string fields)
        {
            string[] names = fields.Split(':');
            LeftField = names[0];
            RightField = names[1];
        }

        public string LeftField { get; private set; }

        public string RightField { get; private set; }
    }
}
