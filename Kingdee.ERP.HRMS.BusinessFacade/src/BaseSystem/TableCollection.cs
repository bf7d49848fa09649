/*
 * Wraps an ArrayList of Table objects behind typed and untyped list members. Callers fill it from
 * a DataTable of IDs or through Add, AddRange and Insert, and read it back by index or by
 * enumeration. Every member forwards to the single private ArrayList, so count, order, equality
 * and synchronization behave exactly as the ArrayList does. The explicit IList.Add and
 * IList.Insert cast their object argument to Table, so a non-Table object fails there with
 * InvalidCastException. IList.Contains, IndexOf and Remove accept any object.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystem;


namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// 表对象选择集合类
	/// </summary>
    public class TableCollection : System.Collections.IList , System.Collections.ICollection  , System.Collections.IEnumerable
	{       
        //	返回的数组列表
        private System.Collections.ArrayList this_listitems = new System.Collections.ArrayList();

        /// <summary>
        /// 构造函数
        /// </summary>
        public TableCollection()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public TableCollection(DataTable dt):this()
        {
            Guid _approvalItemID;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row must carry a non-null Guid in column "ID". A DBNull or another type
                // fails the unboxing cast with InvalidCastException and the constructor throws,
                // and a null dt throws NullReferenceException at dt.Rows.
                _approvalItemID = (Guid)dt.Rows[i]["ID"];
                // Rows are added in table order, so index i in the collection matches row i of dt.
                this.Add(new Table(_approvalItemID));
            }
        }
 
        /// <summary>
        /// 实例方法:添加一个新量
        /// </summary>	
        /// <param name="item"></param>
        public void Add(Table item)
        {
            // There is no duplicate or null check, so the same Table can appear more than once and
            // null can be stored.
            this.this_listitems.Add(item);
        }

        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="items"></param>
        public	 void  AddRange(Table[] items)
        {
            // A null array is rejected up front, but null elements inside the array are still
            // added.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            for (int i = 0; i < items.Length; i++)
            {
                // Items are appended one by one in array order through the typed Add.
                this.Add(items[i]);
            }
        }

        /// <summary>
        /// 删除全部实体对象
        /// </summary>
        public void Clear()
        {
            this.this_listitems.Clear();
        }

        /// <summary>
        /// 判断是否等存在
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(Table item)
        {
            return this.this_listitems.Contains(item);
        }

        /// <summary>
        /// 从指定数组索引处开始将 ICollection 的元素复制到一个现有的一维 Array。
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public void CopyTo(System.Array array, int index)
        {
            // Copies in list order. The ArrayList throws if array is null, has too little room
            // after index, or has an incompatible element type.
            this.this_listitems.CopyTo(array, index);
        }

        /// <summary>
        /// 返回集合的可循环读取的枚举器
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // This is the ArrayList's own enumerator, so changing the collection during a foreach
            // makes the next MoveNext throw InvalidOperationException.
            return this.this_listitems.GetEnumerator();
        }

        /// <summary>
        /// 搜索指定的对象，并返回整个集合中第一个匹配项的从零开始的索引。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(Table item)
        {
            return this.this_listitems.IndexOf(item);
        }

        /// <summary>
        /// 在指定的索引插入元素	
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert(int index, Table item)
        {
            // index may equal Count, which appends. A negative index or one above Count throws
            // ArgumentOutOfRangeException.
            this.this_listitems.Insert(index, item);
        }

        /// <summary>
        /// 删除指定的指定的值
        /// </summary>
        /// <param name="item"></param>
        public void Remove(Table item)
        {
            // Removes only the first match found by IndexOf, which uses Equals. An item that is
            // not present is ignored rather than raising an error.
            int _ItemIndex = this.this_listitems.IndexOf(item);
            if (_ItemIndex >= 0)
                this.this_listitems.RemoveAt(_ItemIndex);
        }

        /// <summary>
        /// 删除指定索引的数组列表集合
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            this.this_listitems.RemoveAt(index);
        }

        #region 原接口的私有方法
        int System.Collections.IList.Add(object item)
        {
            // The cast rejects non-Table objects with InvalidCastException, while null passes and
            // is stored.
            Table _ApprovalItem = (Table)item;
            int ret = this.this_listitems.Add(_ApprovalItem);
            return ret;
        }

        bool System.Collections.IList.Contains(object item)
        {
            return this.this_listitems.Contains(item);
        }

        int System.Collections.IList.IndexOf(object item)
        {
            return this.this_listitems.IndexOf(item);
        }

        void System.Collections.IList.Insert(int index, object item)
        {
            this.Insert(index, (Table)item);
        }

        void System.Collections.IList.Remove(object item)
        {
            // Unlike the typed Remove, this accepts any object type, and no match means no change.
            this.this_listitems.Remove(item);
        }

        bool System.Collections.IList.IsFixedSize
        {
            get
            {
                // The list grows and shrinks, so its size is never fixed.
                return false;
            }
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this.this_listitems[index];
            }
            set
            {
                // Stores value as given, with no cast. The typed indexer casts on read, so only
                // Table objects or null should be placed here.
                this.this_listitems[index] = value;
            }
        }
        #endregion

        #region 实例属性

        /// <summary>
        /// 返回指定序号的存储在集合的实例
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Table this[int index]
        {
            get
            {
                // An out-of-range index throws ArgumentOutOfRangeException from the ArrayList, and
                // the cast assumes every stored element is a Table.
                return (Table)this.this_listitems[index];
            }
        }

        /// <summary>
        /// 返回集合中的一个只读属性，来表示包含的行值。	
        /// </summary>
        public int Count
        {
            get
            {
                return this.this_listitems.Count;
            }
        }

        /// <summary>
        /// 返回一个集合是否为只读
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this.this_listitems.IsReadOnly;
            }
        }

        /// <summary>
        /// 得到或设置该集合能够包含的元素的数量。
        /// </summary>
        public int Capacity
        {
            get
            {
                return this.this_listitems.Capacity;
            }
            set
            {
                // Setting Capacity below Count makes the ArrayList throw
                // ArgumentOutOfRangeException.
                this.this_listitems.Capacity =value;
            }
        }

        /// <summary>
        /// 返回一个值来表示是否有一个同步数组集（例如，线程安全）。默认是false。
        /// </summary>
        public bool  IsSynchronized
        {
            get
            {
                // A plain ArrayList reports false here, so callers must lock SyncRoot themselves
                // when sharing the collection across threads.
                return this.this_listitems.IsSynchronized;
            }
        }

        /// <summary>
        /// 返回对象来表示这个集合。
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this.this_listitems.SyncRoot;
            }
        }
        #endregion
	}
}
