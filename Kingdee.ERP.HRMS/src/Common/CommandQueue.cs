/*
 * Wraps a non-generic System.Collections.Queue so it can be exposed as an ICollection and cloned
 * through ICloneable. Every member forwards to the inner queue, so count, copying, enumeration
 * order and synchronization all come from it. Cloning goes through the copy constructor, which
 * gives the clone its own queue object.
 */
using System;
using System.Collections;

namespace Kingdee.ERP.HRMS.Common
{	
	#region[Class] 队列类
	/// <summary>
	/// Queue 的摘要说明。
	/// </summary>
	[Serializable]
	public class CommandQueue:ICollection, ICloneable
	{
		#region[Field]
		/// <summary>
		/// The only state; each member below reads or changes this queue and nothing else.
		/// </summary>
		private Queue m_queque;
		#endregion[Field]

        #region[Constructor] 构造函数
        /// <summary>
		/// 构造函数。
		/// </summary>
		public CommandQueue()
		{
			m_queque = new Queue();
		}
		public CommandQueue(CommandQueue queue):this()
		{
			// Queue.Clone is a shallow copy: the new wrapper gets its own order and count, but it
			// holds references to the same item objects as the source. The empty queue made by
			// this() is replaced here.
			m_queque = (Queue)queue.m_queque.Clone();
		}
		#endregion[Constructor] 构造函数
		
		#region[Property]
		public int Count 
		{
			get
			{
				return m_queque.Count;
			}
		}
		#endregion[Property]
		
		#region[Method]
		
		
		public void Clear()
		{
			m_queque.Clear();
		}

		public CommandQueue Clone()
		{
			return new CommandQueue(this);
		}

		public bool Contains(ICommand command)
		{
			return m_queque.Contains(command);
		}
				
		public void CopyTo(Array array,int index)
		{
			m_queque.CopyTo(array,index);
		}

		System.Collections.IEnumerator  System.Collections.IEnumerable.GetEnumerator() 
		{
			return m_queque.GetEnumerator();
		}

		object System.ICloneable.Clone() 
		{
			return this.Clone();
		}

		bool System.Collections.ICollection.IsSynchronized 
		{
			get
			{
				return m_queque.IsSynchronized;
			}
		}

		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				return m_queque.SyncRoot;
			}
		}
		#endregion[Method]
	}
	#endregion[Class] 队列类
		
}
