using System;
using System.Collections;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager 
{
	/// <summary>
	/// 将.Net Framework中集合类的操作方法重载后的代理类
	/// Minimal ICollection over a private ArrayList; derived classes reach it through List and add
	/// their own typed access.
	/// </summary>
	public class InternalCollectionBase : System.Collections.ICollection
	{
		ArrayList list;
		
		/// <summary>
		/// 用类型句柄创建ArrayList对象
		/// </summary>
		public InternalCollectionBase()
			: base()
		{
			list = new ArrayList();
		}
        
		public virtual int Count 
		{ 
			get {return List.Count;}
		}
		
		public virtual void CopyTo(System.Array array, int index)
		{
			List.CopyTo(array, index);
		}

		public virtual IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}               
        
		public virtual bool IsSynchronized 
		{
			get {return List.IsSynchronized;}
		}
        
		protected virtual ArrayList List
		{
			get {return list;}
		}

		public virtual object SyncRoot
		{
			// SyncRoot returns null, so callers cannot lock on it to synchronise access.
			get {return null;}
		}       
	}
}
