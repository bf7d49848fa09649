namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    ///单位集合类
    /// </summary>
    public class CompanyCollection : IList, ICollection, IEnumerable
    {
        private ArrayList listitems;

        #region 构造函数

        /// <summary>
        /// 创建一个空集合
        /// </summary>
        public CompanyCollection()
        {
            listitems = new ArrayList();
        }

        /// <summary>
        /// 根据DataTable创建一个集合
        /// </summary>
        /// <param name="dt">数据表</param>
        public CompanyCollection(DataTable dt) : this()
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The ID column must hold a Guid; a DBNull or other type makes this cast throw
                // InvalidCastException. Each row costs one Company.GetCompany call.
                Guid _ID = (Guid)dt.Rows[i]["ID"];

                this.Add(Company.GetCompany(_ID));
            }
        }


        /// <summary>
        /// 实体类集合构造函数
        /// </summary>
        /// <param name="datareader">物理名称集合</param>
        public CompanyCollection(IDataReader datareader) : this()
        {
            // The reader is read to the end but not closed here, so the caller still owns it.
            // Column 0 must be a Guid.
            while (datareader.Read())
            {
                Guid _ID = datareader.GetGuid(0);

                this.Add(Company.GetCompany(_ID));
            }
        }

        #endregion

        #region 方法和属性

        #region #ICollection Members

        /// <summary>
        ///此集合的计数
        /// </summary>
        public int Count
        {
            get { return listitems.Count; }
        }

        /// <summary>
        ///返回集合是否同步
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        ///同步对象
        /// </summary>
        public object SyncRoot
        {
            // No locking is done anywhere in this class. SyncRoot is the collection itself, so a
            // caller who needs thread safety must lock on it.
            get { return this; }
        }

        /// <summary>
        ///从特定的 ICollection 索引处开始，将 ArrayList 的元素复制到一个 Array 中
        /// </summary>
        /// <param name="array">目标数组</param>
        /// <param name="index">索引</param>
        public void CopyTo(Array array, int index)
        {
            listitems.CopyTo(array, index);
        }

        #endregion

        /// <summary>
        /// 列表中的指定索引出删除元素
        /// </summary>
        /// <param name="index">索引</param>
        public void RemoveAt(int index)
        {
            listitems.RemoveAt(index);
        }

        /// <summary>
        /// 清空列表
        /// </summary>
        public void Clear()
        {
            listitems.Clear();
        }

        #region #IEnumerable Members

        /// <summary>
        /// 返回循环访问集合的枚举数
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return listitems.GetEnumerator();
        }

        #endregion

        #region IList Members

        /// <summary>
        /// 列表是否是固定长度
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// 集合是否只读
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// 获得集合实体类成员
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>指定实体类成员</returns>
        public Company this[int index]
        {
            get
            {
                // Read-only and typed. An out-of-range index throws ArgumentOutOfRangeException
                // from the ArrayList.
                return (Company) this.listitems[index];
            }
        }

      /// <summary>
      /// 重载ToString方法，以便程序用分隔符分隔集合成员的值
      /// </summary>
      /// <returns>集合成员用分隔符分隔后的字符串</returns>
      public override string ToString()
      {
        string result = "";
        for (int i = 0; i < this.Count; i++)
        {
          // Every name is followed by ";", including the last one. For units A and B the result is
          // "A;B;", and an empty collection gives "".
          result = result + this[i].Name + ";";
        }
        return result;
      }


      /// <summary>
      /// 向列表中添加元素
      /// </summary>
      /// <param name="item">实体类</param>
      public void Add(Company item)
      {
        this.listitems.Add(item);
      }

      /// <summary>
      /// 搜索指定实体类，并返回整个集合中第一个匹配项的从零开始的索引
      /// </summary>
      /// <param name="item">实体类</param>
      /// <returns>匹配项的索引</returns>
      public int IndexOf(Company item)
      {
        return this.listitems.IndexOf(item);
      }

      /// <summary>
      /// 在列表的指定索引处插入实体类元素
      /// </summary>
      /// <param name="index">索引</param>
      /// <param name="item">实体类</param>
      public void Insert(int index, Company item)
      {
        this.listitems.Insert(index, item);
      }

      /// <summary>
      /// 从列表中移除指定实体类元素
      /// </summary>
      /// <param name="item">实体类</param>
      public void Remove(Company item)
      {
        // Removing an item that is not in the list does nothing and does not throw. Matching uses
        // Equals.
        int index = this.listitems.IndexOf(item);
        if (index >= 0)
          this.listitems.RemoveAt(index);
      }

        /// <summary>
        /// 向列表中添加元素
        /// </summary>
        /// <param name="item">实体类</param>
      int IList.Add(object item)
      {
        // A non-Company argument throws InvalidCastException here. A null argument passes the cast
        // and is added as an element.
        Company myitem = (Company) item;
        int len = this.listitems.Add(myitem);

        // This is the index of the new element, as returned by ArrayList.Add, not the new count.
        return len;
      }

        /// <summary>
        /// 判断实体类是否为列表成员
        /// </summary>
        /// <param name="item">实体类</param>
        /// <returns>判断结果</returns>
        bool IList.Contains(object item)
        {
          return this.listitems.Contains(item);
        }

        /// <summary>
        /// 搜索指定实体类，并返回整个集合中第一个匹配项的从零开始的索引
        /// </summary>
        /// <param name="item">实体类</param>
        /// <returns>匹配项的索引</returns>
        int IList.IndexOf(object item)
        {
          return this.listitems.IndexOf(item);
        }

         /// <summary>
        /// 在列表的指定索引处插入实体类元素
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="item">实体类</param>
        void IList.Insert(int index, object item)
        {
           // The typed Insert is reused, so a non-Company argument throws InvalidCastException
           // before anything is inserted.
           this.Insert(index, (Company)item);
        }

        /// <summary>
        /// 从列表中移除指定实体类元素
        /// </summary>
        /// <param name="item">实体类</param>
        void IList.Remove(object item)
        {
            this.listitems.Remove(item);
        }

        /// <summary>
        /// 列表是否是固定长度
        /// </summary>
        bool IList.IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// 获得集合实体类成员
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>指定实体类成员</returns>
        object IList.this[int index]
        {
            get
            {
                return this.listitems[index];
            }
            set
            {
                // Unlike Add and Insert, this setter stores any object without a cast. Reading
                // that slot through the typed indexer then throws InvalidCastException.
                this.listitems[index] = value;
            }
        }

        #endregion
        #endregion
    }
}
