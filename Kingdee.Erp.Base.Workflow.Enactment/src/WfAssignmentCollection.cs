using System;
using System.Collections;

namespace Kingdee.Erp.Base.Workflow.Enactment 
{
	/// <summary>
	/// Summary description for WfAssignmentCollection.
	/// </summary>
	public class WfAssignmentCollection : System.Collections.CollectionBase, System.Collections.IList, ICollection, IEnumerable
	{
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public WfAssignmentCollection()
        {
        }

        #endregion


				/// <summary>
				/// 增加
				/// </summary>
				public int Add(WfAssignment assignment) 
				{
					return InnerList.Add(assignment);
				}

				/// <summary>
				/// 删除
				/// </summary>
				public void Remove(WfAssignment assignment) 
				{
					// Leaves the list unchanged when the assignment is absent; only the first
					// entry matched by Equals is removed.
					InnerList.Remove(assignment);
				}


        /// <summary>
        /// 按索引取得
        /// </summary>
        public WfAssignment this[int index]
        {
            get
            {
                return (WfAssignment)InnerList[index];
            }
        } 

				/// <summary>
				/// 插入
				/// </summary>
				public void Insert(int index, WfAssignment item) 
				{
					// An index equal to Count appends; a negative or larger index throws
					// ArgumentOutOfRangeException.
					InnerList.Insert(index, item);
				}

				/// <summary>
				/// 判断是否存在
				/// </summary>
				public bool Contains(WfAssignment assignment) 
				{
					return InnerList.Contains(assignment);
				}

				/// <summary>
				/// 复制
				/// </summary>
				public void CopyTo(WfAssignment[] assignmentArray) 
				{
					// Starts at array position 0; throws when the array is shorter than Count.
					InnerList.CopyTo(assignmentArray, 0);
				}

				/// <summary>
				/// 复制
				/// </summary>
				public void CopyTo(WfAssignment[] array, int index) 
				{
					InnerList.CopyTo(array, index);
				}

				/// <summary>
				/// 取得迭代器
				/// </summary>
				public new IEnumerator GetEnumerator()
				{
					return base.GetEnumerator();
				}

				/// <summary>
				/// 索引
				/// </summary>
				public int IndexOf(WfAssignment item) 
				{
					// Returns -1 when the assignment is absent.
					return InnerList.IndexOf(item);
				}

	} //class
}
