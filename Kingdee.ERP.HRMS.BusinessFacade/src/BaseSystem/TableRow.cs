/*
 * Identifies a single row by its ID together with the table it belongs to. On demand it reads that
 * row's values from the database as a collection of field ID and value pairs. Table metadata comes
 * from a Table object, either built from a table ID or passed in, and row data from
 * TableDB.GetTableRow.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// 表的行, 一种实体, 可以使用物理行或虚行
    /// 物理行, 某张真实表中的某行
    /// 虚行, 通过TableJoinInfo定义的, 由两张以上的表生成的虚拟表中的行
    /// </summary>
    /// <remarks>
    /// eg. TableRow student=new TableRow(studentId, studentTableId);
    /// eg. TableRow region=new TableRow(createAccessRegionID, v_hronregionTableId);
    /// eg. TableRow birthPlace=new TableRow(birthPlaceId, v_hroncityTableId);
    /// </remarks>
    public class TableRow
	{
        #region constructors, 构造函数
        /// <param name="id">行ID</param>
        /// <param name="tableid">表ID</param>
        public TableRow(System.Guid id, System.Guid tableid)
		{
            this.m_id = id;
            // Builds a new Table from the ID; the other constructor reuses a Table the caller
            // already has.
            this.m_table = new Table(tableid);
		}
        /// <param name="id">行ID</param>
        /// <param name="table">表</param>
        public TableRow(System.Guid id, Table table)
        {
            this.m_id = id;
            this.m_table = table;
        }
        #endregion

        #region Properties, 属性
        /// <summary>
        /// 行ID
        /// </summary>
        public System.Guid ID
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public Table Table
        {
            get { return m_table; }
        }

        public FieldValueCollection Items
        {
            get
            {
                // Queried afresh on every read of Items, so two reads can differ if the row
                // changes in between.
                System.Data.DataTable table = TableDB.GetTableRow(this.m_table.ID, this.m_id);
                if (table.Rows.Count == 0)
                    throw new Exception("table 's sysname is '" + this.m_table.SysName + "', id is '" +  this.m_id + "'");
                FieldValueCollection myFV = new FieldValueCollection();
                TableFieldCollection fields = this.m_table.Fields;

                for (int i = 0; i < fields.Count; i++)
                {
                    int controlType = (int)fields[i].InputControlType;

                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        // Columns are matched to fields by system name ignoring case; a field with
                        // no matching column is left out, and the result follows the order of the
                        // table's fields.
                        if (table.Columns[j].ColumnName.ToLower() == fields[i].SysName.ToLower() && table.Rows.Count > 0)
                        {
                            FieldValue fv = new FieldValue(fields[i].ID, table.Rows[0][j]);
                            myFV.Add(fv);
                        }
                    }
                }
                return myFV;
            }
        }

        #endregion

        #region Fields, 字段
        private System.Guid m_id;
        private Table m_table;
        #endregion

    }
}
