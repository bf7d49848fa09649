using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.SqlBuilder.Metadata;

namespace Kingdee.K3.HR.Common.SqlBuilder
{
    /// <summary>
    /// SQL构造器中的表：表的元数据与选中的字段
    /// </summary>
    [Serializable]
    public class TableDef
    {
        private List<DataFieldMetadata> _selectedFields = new List<DataFieldMetadata>();

        public TableDef(DataTableMetadata table)
        {
            Table = table;
        }

        public DataTableMetadata Table { get; private set; }

        /// <summary>
        /// 选中的字段
        /// </summary>
        public List<DataFieldMetadata> SelectedFields
        {
            get { return _selectedFields; }
        }

        /// <summary>
        /// 选中表的全部字段
        /// </summary>
        public void SeletAllFields()
        {
            _selectedFields = new List<DataFieldMetadata>(Table.Fields);
        }
    }
}
