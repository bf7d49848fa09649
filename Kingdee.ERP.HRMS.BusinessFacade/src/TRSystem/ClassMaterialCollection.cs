using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// Collection of ClassMaterial objects built from the first column of a query result; each item
	/// is created from its Guid only.
	/// </summary>
	public class ClassMaterialCollection :ICollection
	{
		private ArrayList _arrayList;
		/// <summary>
		/// Reads every row, then closes the reader, so the caller must not read from it afterwards.
		/// </summary>
		public  ClassMaterialCollection(System.Data.IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}

			_arrayList = new ArrayList( );
			while (datareader.Read())
			{
				Guid id	;
				
				// Column 0 must hold a non-null uniqueidentifier; GetGuid throws on DBNull or
				// another type.
				id = datareader.GetGuid(0);
				Add(new ClassMaterial (id));
			}

			// Close is skipped if a row throws, leaving the reader open for the caller to dispose.
			datareader.Close();
		}

		public ClassMaterialCollection()
		{
			_arrayList = new ArrayList();
		}

		public ClassMaterialCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}

			// Initial capacity is the row count, so filling the list never reallocates.
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				Guid id;
				
				// The cast throws InvalidCastException when the first column is DBNull or not a
				// Guid.
				id = (Guid)dataTable.Rows[i][0];
				Add(new ClassMaterial(id));
			}
		}

		 #region ICollection Members

        /// <summary>
        /// 取得集合中管理或包含的项的数量。
        /// </summary>
        public int Count
        {
            get 
            {
                return this._arrayList.Count;
            }
        }

        /// <summary>
        /// 获取一个值，该值指示是否同步对 <see cref="T:System.Collections.ICollection"></see> 的访问（线程安全）。
        /// </summary>
        /// <returns>如果对 <see cref="T:System.Collections.ICollection"></see> 的访问是同步的（线程安全），则为 true；否则为 false。</returns>
        public bool IsSynchronized
        {
            get
            {
                // The ArrayList created here is not a synchronized wrapper, so this is false and
                // callers must lock SyncRoot themselves.
                return this._arrayList.IsSynchronized;
            }
        }

        /// <summary>
        /// 获取可用于同步对 <see cref="T:System.Collections.ICollection"></see> 的访问的对象。
        /// </summary>
        /// <returns>可用于同步对 <see cref="T:System.Collections.ICollection"></see> 的访问的对象。</returns>
        public object SyncRoot
        {
            get 
            {
                return this._arrayList.SyncRoot;
            }
        }

        /// <summary>
        /// 从特定的 <see cref="T:System.Array"></see> 索引处开始，将 <see cref="T:System.Collections.ICollection"></see> 的元素复制到一个 <see cref="T:System.Array"></see> 中。
        /// </summary>
        /// <param name="array">作为从 <see cref="T:System.Collections.ICollection"></see> 复制的元素的目标位置的一维 <see cref="T:System.Array"></see>。<see cref="T:System.Array"></see> 必须具有从零开始的索引。</param>
        /// <param name="index">
        /// <paramref name="array"></paramref> 中从零开始的索引，从此处开始进行复制。</param>
        public void CopyTo(Array array, int index)
        {
            this._arrayList.CopyTo(array, index);
        }

        /// <summary>
        /// 返回循环访问集合的枚举数。
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this._arrayList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// 获取集合中指定索引处的 <see cref="ClassMaterial"/>元素。
        /// </summary>
        /// <returns>The <see cref="ClassMaterial"/> element at the specified index.</returns>	
        public  ClassMaterial this[int index]  
        {
            get  
            {
				return (ClassMaterial)this._arrayList[index];
            }		
        }

        /// <summary>
        /// 向集合中添加一个 <see cref="ClassMaterial"/> 记录对象。
        /// </summary>
        /// <param name="item"> <see cref="ClassMaterial"/> 对象.</param>
        /// <returns>The index at which the item has been added.</returns>	
        public int Add(ClassMaterial item)
        {
            // Duplicates are allowed; the same material can appear more than once.
            return this._arrayList.Add(item);
        }

        /// <summary>
        /// 从集合指定的位置Index删除一个 <see cref="ClassMaterial"/> 记录对象。
        /// </summary>
        /// <param name="index">索引.</param>
        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 从集合删除一个 <see cref="ClassMaterial"/> 记录对象。
        /// </summary>
        /// <param name="item"> <see cref="ClassMaterial"/> 对象.</param>
        public void Remove(ClassMaterial item)
        {
            // Removes only the first equal item and does nothing when none matches.
            this._arrayList.Remove(item);
        }
	}
}
