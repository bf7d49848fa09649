using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// 培训课程集合
	/// </summary>
	public class TrainClassCollection:ICollection
	{
		//内部变量
		private ArrayList _arrayList;
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="datareader">IDataReader</param>
		public TrainClassCollection(IDataReader datareader)
		{
			if(datareader==null)
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList=new ArrayList();
			while(datareader.Read())
			{
				// Each row costs one database read, because the TrainClass(Guid) constructor
				// reloads the course by the ID in column 0. An ID with no course row throws
				// partway through and leaves the reader open.
				Guid key=datareader.GetGuid(0);
				this.Add(new TrainClass(key));
			}
			// The reader is closed only after the loop ends normally.
			datareader.Close();
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public TrainClassCollection()
		{
			_arrayList=new ArrayList();
		}
		
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="dataTable">有主键值的数据表</param>
		public TrainClassCollection(DataTable dataTable)
		{
			if(dataTable==null)
			{
				throw new ArgumentNullException("dataTable");
			}
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				// Column 0 must hold a non-null Guid. DBNull or another type makes this cast throw
				// InvalidCastException.
				Guid key=(Guid)dataTable.Rows[i][0];
				this.Add(new TrainClass(key));
			}
		}
		
		//ICollection Members

		/// <summary>
		/// 集合的数
		/// </summary>
		public int Count
		{
			get
			{
				return _arrayList.Count;
			}
		}

		/// <summary>
		/// 是否同步
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return _arrayList.IsSynchronized;
			}
		}

		/// <summary>
		/// 对象
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return _arrayList.SyncRoot;
			}
		}

		/// <summary>
		/// 赋值数据到数组
		/// </summary>
		/// <param name="array">数组</param>
		/// <param name="index">位置</param>
		public void CopyTo(Array array,int index)
		{
			_arrayList.CopyTo(array,index);
		}

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		public TrainClass this[int index]
		{
			get
			{
				// Entries are cast back to TrainClass. Add only accepts TrainClass, so every entry
				// is one.
				return(TrainClass)_arrayList[index];
			}
		}
		
		/// <summary>
		/// 添加一个实体对象
		/// </summary>
		/// <param name="item">实体对象</param>
		/// <returns>添加后所在的索引位置</returns>
		public int Add(TrainClass item)
		{
			return _arrayList.Add(item);
		}
		/// <summary>
		/// 移除特定索引位置的项
		/// </summary>
		/// <param name="index">特定索引</param>
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		/// <summary>
		/// 从集合中移除第一个与指定对象匹配的值
		/// </summary>
		/// <param name="item">实体对象</param>
		public void Remove(TrainClass item)
		{
			_arrayList.Remove(item);
		}
	}
}
