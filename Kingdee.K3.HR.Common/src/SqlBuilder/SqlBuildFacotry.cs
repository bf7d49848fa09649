using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.K3.HR.Common.SqlBuilder.Metadata;

namespace Kingdee.K3.HR.Common.SqlBuilder
{
    /// <summary>
    /// 表单取数的SQL构造器：加入的各表（TableDef）的选中字段，按表间关系（RelationDef）连接，加上过滤条件与排序。
    /// 客户端表单（015 HrForm）为每个表单的表建一个，取数时复制一份设条件，交服务端（IBaseProvider.GetPageDataByStringBuilder）执行。
    /// </summary>
    [Serializable]
    public class SqlBuildFacotry : ICloneable
    {
        private List<TableDef> _tableDefs = new List<TableDef>();
        private List<RelationDef> _relations = new List<RelationDef>();

        public SqlBuildFacotry()
        {
        }

        /// <summary>
        /// 过滤条件（WHERE 之后的部分）；空时不过滤
        /// </summary>
        public string WhereFilter { get; set; }

        /// <summary>
        /// 排序（ORDER BY 之后的部分）；空时不排序
        /// </summary>
        public string Order { get; set; }

        /// <summary>
        /// 加入表：第一个加入的表为主表（FROM），其余的表由表间关系连接
        /// </summary>
        public void AddDef(TableDef tableDef)
        {
            _tableDefs.Add(tableDef);
        }

        /// <summary>
        /// 加入表间关系
        /// </summary>
        public void AddRelation(RelationDef relationDef)
        {
            _relations.Add(relationDef);
        }

        /// <summary>
        /// 复制：各表与表间关系共用，条件与排序各自设置
        /// </summary>
        public object Clone()
        {
            SqlBuildFacotry clone = (SqlBuildFacotry)MemberwiseClone();
            clone._tableDefs = new List<TableDef>(_tableDefs);
            clone._relations = new List<RelationDef>(_relations);
            return clone;
        }

        /// <summary>
        /// 选择语句：select 表.字段 as 列名, … from 主表 连接方式 表 on 左表.字段 = 右表.字段 …, 未连接的表 where 条件 order by 排序
        /// </summary>
        public string BuildSql()
        {
            StringBuilder fields = new StringBuilder();
            foreach (TableDef tableDef in _tableDefs)
            {
                foreach (DataFieldMetadata field in tableDef.SelectedFields)
                {
                    if (fields.Length > 0)
                    {
                        fields.Append(", ");
                    }
                    fields.AppendFormat("{0}.{1} AS {2}", tableDef.Table.Name, field.Name, field.FormatStr);
                }
            }

            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("SELECT {0} FROM {1}", fields, _tableDefs[0].Table.Name);
            List<string> joined = new List<string>();
            joined.Add(_tableDefs[0].Table.Name.ToLower());
            foreach (RelationDef relation in _relations)
            {
                sql.AppendFormat(" {0} {1} ON ", relation.RelationType, relation.RightTable);
                for (int i = 0; i < relation.RelationDetails.Count; i++)
                {
                    RelationDetail detail = relation.RelationDetails[i];
                    sql.AppendFormat("{0}{1}.{2} = {3}.{4}", i > 0 ? " AND " : "", relation.LeftTable, detail.LeftField,
                        relation.RightTable, detail.RightField);
                }
                joined.Add(relation.RightTable.ToLower());
            }
            // 没有表间关系的表列在连接之后
            foreach (TableDef tableDef in _tableDefs)
            {
                if (!joined.Contains(tableDef.Table.Name.ToLower()))
                {
                    sql.AppendFormat(", {0}", tableDef.Table.Name);
                    joined.Add(tableDef.Table.Name.ToLower());
                }
            }
            if (!string.IsNullOrEmpty(WhereFilter))
            {
                sql.AppendFormat(" WHERE {0}", WhereFilter);
            }
            if (!string.IsNullOrEmpty(Order))
            {
                sql.AppendFormat(" ORDER BY {0}", Order);
            }
            return sql.ToString();
        }
    }
}

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 表单分页取数的一页数据
    /// </summary>
    [Serializable]
    public class PageData
    {
        /// <summary>
        /// 数据：列名为各字段的列名（DataFieldMetadata.FormatStr）
        /// </summary>
        public DataTable Data { get; set; }
    }
}
