/*
 * Holds the fields of a database table in an ArrayList and looks them up by position, by Guid ID
 * or by system name. The DataTable constructor turns each row into a TableField through Add,
 * keeping row order. Lookups by ID and by name scan in list order and return the first match,
 * because Add does not reject duplicates. Remove matches on ID, while Contains and IndexOf use the
 * ArrayList's own matching.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// 数据库中表的字段集合
    /// </summary>
    public class TableFieldCollection : ICollection, IEnumerable
	{
        #region constructors, 构造函数
        public TableFieldCollection()
        {
            // The list starts empty; fields arrive only through Add or Insert.
            m_table = new ArrayList();
        }
        /// <summary>
        /// Only the DataRow path is supported. Passing false throws.
        /// </summary>
        public TableFieldCollection(DataTable dt, bool useDataRow)
        {
            // Pre-sizes the list to the row count, so loading every row does not make it regrow.
            m_table = new ArrayList(dt.Rows.Count);
            if (useDataRow)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Fields keep the DataTable row order, so index i of the collection matches
                    // row i.
                    Add(new TableField(dt.Rows[i]));
                }
            }
            else
            {
                throw new Exception("TODO");
            }
        }
        #endregion

        #region ICollection 成员

        public int Count
        {
            get
            {
                return m_table.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return m_table.IsFixedSize;
            }
        }

        public object SyncRoot
        {
            get
            {
                return m_table.SyncRoot;
            }
        }

        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        #endregion

        #region IEnumerable 成员

        public IEnumerator GetEnumerator()
        {
            // The enumerator is the ArrayList's own, so adding or removing items during a foreach
            // makes its next step throw InvalidOperationException.
            return m_table.GetEnumerator();
        }

        #endregion

        #region IList 成员

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public TableField this[int index]
        {
            get
            {
                // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
                // ArrayList.
                return (TableField)m_table[index];
            }
        }

        /// <summary>
        /// Linear search by field ID. Returns null when no field matches, and assignment throws.
        /// </summary>
        public TableField this[System.Guid fieldId]
        {
            get
            {
                // Scans in list order, so when two fields share an ID the one added first is
                // returned.
                foreach (TableField field in m_table)
                {
                    if (field.ID == fieldId)
                    {
                        return field;
                    }
                }
                return null;
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        /// <summary>
        /// Case-sensitive match on SysName, unlike TableRow.Items. Returns null when no field
        /// matches.
        /// </summary>
        public TableField this[string sysName]
        {
            get
            {
                foreach (TableField field in m_table)
                {
                    if (field.SysName == sysName)
                    {
                        return field;
                    }
                }
                return null;
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        public int Add(TableField value)
        {
            // Returns the zero-based position the field took; no duplicate check is made.
            return m_table.Add(value);
        }

        /// <summary>字段的类别（TableField.Categories 以本集合交出字段的类别）</summary>
        public int Add(TableFieldCategory value)
        {
            // Stores into the same list as fields, so a category counts toward Count and takes up
            // an index.
            return m_table.Add(value);
        }

        public void Clear()
        {
            m_table.Clear();
        }

        public bool Contains(TableField value)
        {
            // Uses the ArrayList's Equals-based search, unlike Remove, which compares IDs.
            return m_table.Contains(value);
        }

        public int IndexOf(TableField value)
        {
            return m_table.IndexOf(value);
        }

        public void Insert(int index, TableField value)
        {
            // The index may range from 0 to Count; Count appends at the end, and anything outside
            // that range throws.
            m_table.Insert(index, value);
        }

        /// <summary>
        /// Matches by ID, not by reference, and removes only the first match. A value with no match
        /// is ignored, and a null value throws.
        /// </summary>
        public void Remove(TableField value)
        {
            for (int i = 0; i < m_table.Count;i++)
            {
                if (((TableField)m_table[i]).ID == value.ID)
                {
                    m_table.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveAt(int index)
        {
            m_table.RemoveAt(index);
        }
        #endregion

        #region Fields,字段
        /// <summary>
        /// The one backing list for every member; both constructors create it, so it is never null
        /// once construction finishes.
        /// </summary>
        private ArrayList m_table = null;
        #endregion
    }
}
