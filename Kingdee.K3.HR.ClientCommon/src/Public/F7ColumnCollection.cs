/*
 * Pairs a source column name with a list of returned columns (F7Column) and keeps such pairs in a
 * CollectionBase-backed list whose indexer casts items back to F7Column.
 */
using System.Collections.Generic;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    public class F7Column
    {
        private string f7SrcColumn = string.Empty;

        /// <summary>
        /// Stays null until a caller assigns it, so readers must check before they enumerate it.
        /// </summary>
        private System.Collections.ArrayList f7RefColumns;

        /// <summary>
        /// 字段显示名
        /// </summary>
        public string F7SrcColumn
        {
            get { return f7SrcColumn; }
            set { f7SrcColumn = value; }
        }

        /// <summary>
        /// F7返回字段
        /// </summary>
        public System.Collections.ArrayList F7RefColumns
        {
            get { return f7RefColumns; }
            set { f7RefColumns = value; }
        }
    }

    public class F7ColumnCollection:System.Collections.CollectionBase 
    {
        public F7ColumnCollection()
		{
		}

        public F7Column this[int index]
        {
            get
            {
                return ((F7Column)this.List[index]);
            }
        }

        public void Add(F7Column col)
        {
            List.Add(col);
        }

        /// <summary>
        /// An out-of-range index is ignored without throwing.
        /// </summary>
        public void Remove(int index)
        {
            if (index > Count - 1 || index < 0)
            {
                return;
            }
            List.RemoveAt(index);
        }
    }
}
