/*
 * Stores TrainingProgram objects in its own growable array and enumerates them with a nested
 * enumerator. _size counts the stored items, while _capacity serves as the next write slot and
 * wraps modulo the array length. Add and Insert scan the whole array and reject a value already
 * present by ==. When the array is full it grows to double its length. RemoveAt shifts the later
 * items left and shrinks the array once _size falls to half its length. The enumerator reads the
 * items through GetElement.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common.Enum;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using System.Collections.Generic;
using System.Data.Common;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class TrainingProgramCollection : ICollection,IEnumerable
	{
		/// <summary>
		/// The smallest step used when growing the array, and the floor used when shrinking it.
		/// </summary>
		private const int _MinimumGrow = 4;
		private TrainingProgram[] _array;
		/// <summary>
		/// Number of stored items. Count returns it, and the indexer checks reads against it.
		/// </summary>
		private int _size;
		/// <summary>
		/// Index where Add writes next, kept modulo the array length. Despite its name, it is not
		/// the array size.
		/// </summary>
		private int _capacity;

        /// <summary>
        /// constructor
        /// </summary>
		public TrainingProgramCollection()
		{
			this._array = new TrainingProgram[16];
			this._capacity = 0;
			this._size = 0;
		}
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dt">DataTable</param>
		public TrainingProgramCollection(DataTable dt)
		{
			this._array = new TrainingProgram[16];
			this._capacity = 0;
			this._size = 0;


			// dt must not be null, and every row needs a Guid in the "ID" column. Each row costs
			// one TrainingProgram.GetTrainingProgram call.
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				Guid programId = (Guid)dt.Rows[i]["ID"];
				this.Add(TrainingProgram.GetTrainingProgram(programId));
			}
		}
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dr">IDataReader</param>
		public TrainingProgramCollection(IDataReader dr)
		{
			this._array = new TrainingProgram[16];
			this._capacity = 0;
			this._size = 0;

			// The reader is left open here, so closing it is up to the caller.
			while (dr.Read())
			{
				Guid programId = dr.GetGuid(0);
				this.Add(TrainingProgram.GetTrainingProgram(programId));
			}
		}

		#region ICollection interface
        /// <summary>
        /// 集合保存实体的数量
        /// </summary>
		public int Count
		{
			get { return this._size; }
		}
        /// <summary>
        /// 是否线程同步
        /// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}
        /// <summary>
        /// 线程安全的同步器
        /// </summary>
		public object SyncRoot
		{
			// The collection itself serves as the lock object.
			get { return this; }
		}
        /// <summary>
        /// 从第几个位置开始复制
        /// </summary>
        /// <param name="array">array</param>
        /// <param name="index">index</param>
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}
        /// <summary>
        /// 指定位置的实体
        /// </summary>
        /// <param name="i">int</param>
        /// <returns>TrainingProgram</returns>
		internal TrainingProgram GetElement(int i)
		{
			// Wraps i by the array length. The enumerator only passes indices from 0 to _size - 1.
			return this._array[i%this._array.Length];
		}
        /// <summary>
        /// IEnumerable interface
        /// </summary>
        /// <returns>TrainingProgramEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return new TrainingProgramEnumerator(this);
		}
		#endregion

		#region IList interface
        /// <summary>
        /// 集合大小是否可变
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
        /// 通过索引取值
        /// </summary>
        /// <param name="index">int</param>
        /// <returns>TrainingProgram</returns>
		public TrainingProgram this[int index]
		{
			get 
			{
				// Only the upper bound is checked here. A negative index reaches the array and
				// throws IndexOutOfRangeException.
				if (index < this._size)
				{
					return this._array[index];
				}
				else
				{
					throw new Exception("数组越界");
				}
			}		
			set 
			{ 
				throw new Exception("To be suplied");
			}
		}

		public TrainingProgram this[string itemname]
		{
			get 
			{
                throw new Exception("To be suplied");
			}
			set 
			{ 
				throw new Exception("To be suplied");
			}
		}

		public int Add(TrainingProgram value)
		{
			// Scans every slot, including empty ones past _size. A match by == returns -1 and adds
			// nothing.
			foreach (TrainingProgram trainingProgram in this._array)
			{
				if (trainingProgram != null && value == trainingProgram)
				{
					return -1;
				}
			}
			if (this._size == this._array.Length)
			{
				// Example: the 17th Add on the initial 16 slots finds _size 16 equal to the
				// length, so it grows to 32. Because _capacity has wrapped to 0, SetCapacity
				// copies all 16 items and then sets _capacity to 16, which becomes the new write
				// slot.
				int size = this._array.Length * 2;
				if (size < this._array.Length + _MinimumGrow)
				{
					size = this._array.Length + _MinimumGrow;
				}
				this.SetCapacity(size);
			}
			this._array[this._capacity] = value;
			this._capacity = (this._capacity + 1)%this._array.Length;
			this._size ++;
			// Returns the new count, not the slot used; the first Add returns 1.
			return _size;
		}

		private void SetCapacity(int capacity)
		{
			TrainingProgram[] temp = new TrainingProgram[capacity];
			if (this._size > 0)
			{
				if (_capacity > 0)
				{
					Array.Copy(this._array,0,temp,0,this._size);
				}
				else
				{
					Array.Copy(this._array,0,temp,0,this._array.Length);
					Array.Copy(this._array,0,temp,this._array.Length,this._capacity);
				}
			}
			this._array = temp;
			// After a resize the next write slot equals the item count.
			this._capacity = this._size;
		}

		public void Clear()
		{
			// When _capacity is positive, only the first _size slots are cleared; otherwise the
			// whole array is cleared.
			if (this._capacity > 0)
			{
				Array.Clear(this._array, 0, this._size);
			}
			else
			{
				Array.Clear(this._array, 0, this._array.Length);
				Array.Clear(this._array, 0, this._capacity);
			}

			this._capacity = 0;
			this._size = 0;
		}

		public bool Contains(TrainingProgram value)
		{
			foreach (TrainingProgram trainingProgram in this._array)
			{
				if (trainingProgram != null && value == trainingProgram)
				{
					return true;
				}
			}
			return false;
		}

		public int IndexOf(TrainingProgram value)
		{
			// Returns the raw array slot of the first match, scanning beyond _size as well.
			for (int i = 0; i < this._array.Length; i ++)
			{
				if (this._array[i] != null && value == this._array[i])
				{
					return i;
				}
			}
			return -1;
		}

		public void Insert(int index, TrainingProgram value)
		{
			if (value == null)
			{
				throw new Exception("插入对象不能为空");
			}
			// Throws on a value already present, whereas Add returns -1 in that case.
			foreach (TrainingProgram trainingProgram in this._array)
			{
				if (trainingProgram != null && value == trainingProgram)
				{
					throw new Exception("目标在集合中");
				}
			}
			if (this._size == this._array.Length)
			{
				int size = this._array.Length * 2;
				if (size < this._array.Length + _MinimumGrow)
				{
					size = this._array.Length + _MinimumGrow;
				}
				this.SetCapacity(size);
			}
			// Moves each slot from the end down to index one place to the right, then writes value
			// at index. Whatever was in the last slot is dropped.
			for (int i = this._array.Length - 1; i >= index ;i --)
			{
				if (i != index)
				{
					this._array[i] = this._array[i -1];
				}
				else
				{
					this._array[i] = value;
				}
			}
			this._capacity = (this._capacity + 1)%this._array.Length;
			this._size ++;
			
		}

		public void Remove(TrainingProgram value)
		{
			// A null value returns at once without removing anything.
			if(value==null) return;
			for (int i = 0; i < this._array.Length ; i ++)
			{
				if (this._array[i] != null && value == this._array[i])
				{
					this.RemoveAt(i);
					return;
				}
			}
		}

		public void RemoveAt(int index)
		{
			// Shifts every later slot left across the full array and sets the last slot to null.
			// The index is not checked against _size.
			for (int i = index; i < this._array.Length; i ++)
			{
				if (i != this._array.Length - 1)
				{
					this._array[i] = this._array[i + 1];
				}
				else
				{
					this._array[i] = null;
				}
			}
			this._capacity = (this._capacity - 1 + this._array.Length)%this._array.Length;
			this._size --;
			// Example: with 32 slots, removing down to 16 items shrinks the array to 16. A shrink
			// never goes below _MinimumGrow slots.
			if (this._size == this._array.Length/2)
			{
				int temp = this._array.Length/2;
				if (temp < _MinimumGrow)
				{
					temp = _MinimumGrow;
				}
				this.SetCapacity(temp);
			}
		}
		#endregion

		public class TrainingProgramEnumerator : IEnumerator
		{
			private TrainingProgramCollection _lc;
			private int _index;
			/// <summary>
			/// Holds the collection's array reference as a marker for "not positioned" until
			/// MoveNext stores an item here.
			/// </summary>
			private object _curentelement;

			internal TrainingProgramEnumerator(TrainingProgramCollection lc)
			{
				_lc = lc;
				_index = 0;
				_curentelement = this._lc._array;
				if (this._lc._size == 0)
				{
					// -1 marks an empty or finished walk, so MoveNext returns false.
					_index = -1;
				}
			}

			#region IEnumerator interface

			public virtual bool MoveNext()
			{
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				// Returns the item at _index and then advances. After the last item, _index
				// becomes -1, so the next call resets the marker and returns false.
				_curentelement = this._lc.GetElement(this._index);
				_index ++;
				if (_index == this._lc._size)
				{
					_index = -1;
				}
				return true;
			}

			public virtual void Reset()
			{
				if (_lc._size == 0)
				{
					_index = -1;
				}
				else
				{
					_index = 0;
				}
				_curentelement = this._lc._array;
			}

			public virtual object Current
			{
				get 
				{
					// Reading Current before the first MoveNext, or after the walk ends, throws
					// InvalidOperationException.
					if (_curentelement == _lc._array)
					{
						if (_index == 0)
						{
							throw new System.InvalidOperationException("Invalid Operation");
						}
						throw new System.InvalidOperationException("Invalid operation");

					}
					return _curentelement;
				}
			}
			#endregion
		}
	}
}
