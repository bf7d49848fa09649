/*
 * Keeps PresiveCustomTables objects in an ArrayList, built from the first column of IDs in a
 * reader or table. Each ID makes a PresiveCustomTables that loads its own row. The ICollection
 * members, enumeration, indexing, Add and the removals all pass straight to the list, so order is
 * insertion order and duplicates are allowed. A second class with only an empty constructor is
 * declared alongside.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// PresiveCustomTablesCollection 的摘要说明
    /// </summary>
    public class PresiveCustomTablesCollection : ICollection
    {
        #region 构造函数
        private ArrayList _arrayList ;
        /// <summary>
        /// 初始化
	    /// </summary>
		/// <param name="datareader">IDataReader</param>
        public PresiveCustomTablesCollection(System.Data.IDataReader datareader)
        {
            // A null reader throws before the list is created.
            if(datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}

            _arrayList=new ArrayList();
           
			// Each row's first column must be a Guid; every ID triggers a separate load in the
			// PresiveCustomTables constructor, which throws if that ID has no row.
			while(datareader.Read())
			{
				System.Guid ID=datareader.GetGuid(0);
				Add(new PresiveCustomTables(ID));
			}
			// The reader is closed after the last row, so the caller cannot read it again.
			datareader.Close();			
        }

		/// <summary>
		/// 初始化类的一个新实例。
		/// </summary>
		public PresiveCustomTablesCollection()
        {
            _arrayList=new ArrayList();
        }

        /// <summary>
        /// 根据传入的DataTable建立BO集合（只适合查询返回的结果集是单表信息）。 
        /// </summary>
        public PresiveCustomTablesCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Sized to the row count so filling does not resize the list.
            _arrayList = new ArrayList(dataTable.Rows.Count);

            for(int i=0; i<dataTable.Rows.Count; i++)
            {
                // Takes column 0 by position, not by name; a DBNull there fails the Guid unboxing.
                System.Guid ID = (Guid)dataTable.Rows[i][0];

                this.Add(new PresiveCustomTables(ID));
            }
        }


        #endregion

        #region ICollection Members

        /// <summary>
        /// 获取ArrayList中实际包含的元素数。
        /// </summary>
        public int Count
        {
            get
            {
                return this._arrayList.Count;
            }
        }

        /// <summary>
        /// 获取一个值，该值指示是否同步对 ArrayList 的访问（线程安全）。
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return _arrayList.IsSynchronized;
            }
        }


        /// <summary>
        /// 获取可用于同步对 ArrayList 的访问的对象。
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return _arrayList.SyncRoot;
            }
        }


        /// <summary>
        /// 将 ArrayList 或它的一部分的元素复制到一维数组中。
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array,index);
        }


        #region IEnumerable Members

        /// <summary>
        /// 返回循环访问 System.Collections.ArrayList 的枚举数。
        /// </summary>
        /// <returns> System.Collections.ArrayList 的 System.Collections.IEnumerator。</returns>
        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        #endregion

        #endregion

        #region 自定义方法

        /// <summary>
        /// 列索引。
        /// </summary>
        public PresiveCustomTables this[int index]
        {
            get
            {
                // Out-of-range indexes throw ArgumentOutOfRangeException from ArrayList.
                return ((PresiveCustomTables) (_arrayList[index])); 
            }
        }

        /// <summary>
        /// 将项添加到 ArrayList 的结尾处。
        /// </summary>
        public int Add(PresiveCustomTables item)
        {
            // Returns the list index of the new item; duplicates are not checked.
            return this._arrayList.Add(item);
        }

        /// <summary>
        /// 移除 ArrayList 的指定索引处的元素。
        /// </summary>
        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }


        /// <summary>
        /// 从 ArrayList 中移除特定对象的第一个匹配项。
        /// </summary>
        public void Remove(PresiveCustomTables item)
        {
            // PresiveCustomTables declares no Equals override, so only the same object reference
            // is removed; an item not in the list is ignored.
            this._arrayList.Remove(item);
        }

        #endregion
    }

    public class MessageSenderAttachmentColletion
    {
        public MessageSenderAttachmentColletion()
        {
        }
    }
}
