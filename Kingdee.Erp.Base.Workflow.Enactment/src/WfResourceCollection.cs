using System;
using System.Collections;

namespace Kingdee.Erp.Base.Workflow.Enactment 
{
	/// <summary>
	/// Summary description for WfResourceCollection.
	/// </summary>
	public class WfResourceCollection : System.Collections.CollectionBase, System.Collections.IList, ICollection, IEnumerable
	{
        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public WfResourceCollection()
        {
        }

        #endregion

        				/// <summary>
				/// 添加资源
				/// </summary>
				public int Add(WfResource resource) 
				{
					// Returns the zero-based position of the new item.
					return InnerList.Add(resource);
				}

        /// <summary>
        /// 向IList末尾添加资源列表
        /// </summary>
        /// <param name="resources"></param>
        public void AddRange(ICollection resources)
        {
            // Elements are added without a type check, so a non-WfResource entry makes the
            // indexer's cast throw later.
            InnerList.AddRange(resources);
        }

				/// <summary>
				/// 插入资源
				/// </summary>
				public void Insert(int index, WfResource item) 
				{
					InnerList.Insert(index, item);
				}

				/// <summary>
				/// 删除资源
				/// </summary>
				public void Remove(WfResource resource) 
				{
					// Does nothing when the resource is absent; only the first entry matched by
					// Equals is removed.
					InnerList.Remove(resource);
				}

		/// <summary>
		/// 按索引取得某个资源
		/// </summary>
		public WfResource this[ int index ]  
		{
			get 
			{ 
				// Throws ArgumentOutOfRangeException when index is negative or not below Count.
				return( (WfResource) InnerList[index] ); 
			}
		}

		/// <summary>
		/// 判断是否包含
		/// </summary>
		public bool Contains(WfResource resource) 
		{
			return InnerList.Contains(resource);
		}

		/// <summary>
		/// 复制到数组
		/// </summary>
		public void CopyTo(WfResource[] array, int index) 
		{
			InnerList.CopyTo(array, index);
		}

		/// <summary>
		/// 取得循环器
		/// </summary>
		public new IEnumerator GetEnumerator()
		{
			return base.GetEnumerator();
		}

		/// <summary>
		/// 返回对象索引值
		/// </summary>
		public int IndexOf(WfResource item) 
		{
			return InnerList.IndexOf(item);
		}

	} //class
}
