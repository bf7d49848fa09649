/*
 * Keeps TrainingPlanActivity objects in an array that starts with 16 slots, grows on a full Add or
 * Insert and can shrink after RemoveAt. _size counts the stored items, and _capacity is the slot
 * the next Add writes to. Add, Insert, Contains, IndexOf and Remove scan every slot and compare
 * non-null entries with ==, and Add and Insert refuse an item that is already present. A nested
 * enumerator walks slots 0 to _size-1 through GetElement and uses the array itself as a marker for
 * the states where Current is not valid.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
using System;
using System;
using System.Data;
using System.Collections;



public class TrainingPlanActivityCollection : ICollection
{
    /// <summary>
    /// Smallest step used when growing, and the floor when shrinking.
    /// </summary>
    private const int _MinimumGrow = 4;
	private TrainingPlanActivity[] _array;
	private int _size;
	/// <summary>
	/// Index of the slot the next Add fills, kept modulo the array length; SetCapacity resets it to
	/// _size.
	/// </summary>
	private int _capacity;
	
public TrainingPlanActivityCollection()
{
    _array = new TrainingPlanActivity[16];
        _capacity = 0;
        _size = 0;
}

public TrainingPlanActivityCollection(DataTable dt)
{
    _array = new TrainingPlanActivity[16];
        _capacity = 0;
        _size = 0;
    for(int i=0;i<dt.Rows.Count;i++)
    {
        // Reads the ID column by name and loads each activity with
        // TrainingPlanActivity.GetTrainingPlanActivity.
        Guid id=(Guid)dt.Rows[i]["ID"];
        Add(TrainingPlanActivity.GetTrainingPlanActivity(id));
    }
}

public TrainingPlanActivityCollection(IDataReader dr)
{
    _array = new TrainingPlanActivity[16];
        _capacity = 0;
        _size = 0;
    // The reader is left open; closing it stays with the caller.
    while(dr.Read())
    {
        Guid id=dr.GetGuid(0);
        Add(TrainingPlanActivity.GetTrainingPlanActivity(id));
    }
}
	
public  int Count 
{
	get { return _size;	}
}
	
public  bool IsSynchronized 
{
	get { return false;	}
}
	
public  object SyncRoot 
{
	get { return this ;	}
}
	
public   void CopyTo(  System.Array array, int index   )
{
	throw new Exception("To be suplied");
}
	
internal TrainingPlanActivity GetElement(int i)
{
	// Wraps the index modulo the array length.
	return _array[i % _array.Length] ;	
}
	
public   IEnumerator GetEnumerator()
{
	return new TrainingPlanActivityEnumerator(this); 
}

public class TrainingPlanActivityEnumerator : IEnumerator
{
	private TrainingPlanActivityCollection _lc;
	private int _index;
	/// <summary>
	/// Holds the current element, or the collection's array when there is none yet or enumeration
	/// has ended.
	/// </summary>
	private object _curentelement;
	internal TrainingPlanActivityEnumerator(TrainingPlanActivityCollection lc)
	{
		_lc = lc;
		_index = 0;
		_curentelement = _lc._array;
		if (_lc._size == 0)
		{
		// An empty collection starts in the finished state, so the first MoveNext returns false.
		_index = -1 ;
		}
	}
	
public   virtual bool MoveNext()
{
	if (_index < 0 )
	{
		_curentelement = _lc._array;
		return false ;
	}
	// With two items, the first call yields slot 0 and sets _index to 1. The second yields slot 1
	// and sets _index to -1 because it reached _size. The third returns false.
	_curentelement = _lc.GetElement(_index);
	_index++;
	if (_index == _lc._size)
	{
		_index=-1;
	}
	return true;
}
	
public   virtual void Reset()
{
	if (_lc._size == 0)
	{
		_index = -1;
	}
	else
	{
		_index = 0;
	}
	_curentelement = _lc._array;
}
	
public   virtual object Current
{
	get
    {
        // The array marker means MoveNext has not yet produced an element or has already returned
        // false.
        if (_curentelement == _lc._array)
		{
			if (_index == 0)
		    {
				throw new InvalidOperationException("Invalid Operation");
			}
			else
			{
				throw new InvalidOperationException("Invalid operation");
			}
		}
		return _curentelement ;
	}
}
}

public   bool IsFixedSize
{
	get{return false;}
}
	
public   bool IsReadOnly
{
	get{ return false;}
}
	
public TrainingPlanActivity this[int index]
{
	get 
	{
		// Only the upper bound is checked; a negative index reaches the array and throws
		// IndexOutOfRangeException.
		if(index<_size)
		{
            return _array[index];
		}
		else
		{
			throw new Exception("数组越界");
		}
	}
	set{ throw new Exception("To be suplied") ; }
}
	
public TrainingPlanActivity this[string itemname]
{
	get{  throw new Exception("To be suplied") ; }
	set{ throw new Exception("To be suplied") ; }
}
	
public   int  Add(   TrainingPlanActivity value   )
{
    // Returns -1 without adding when an equal entry exists; otherwise it returns the new count,
    // not the slot index.
    foreach(TrainingPlanActivity l in _array)
		{
            if((l != null)&&(value ==  l))
			{
				//All ready in table
				return -1;
			}
		}

        if(_size == _array.Length)
        {
            // Doubles the length but grows by at least _MinimumGrow, so 16 slots become 32.
            int newcapacity=(_array.Length*2);
            if(newcapacity<(_array.Length+_MinimumGrow))
            {
                newcapacity=(_array.Length+_MinimumGrow);
            }
            SetCapacity(newcapacity);
        }
        _array[_capacity]=value;
        _capacity=(_capacity+1)%_array.Length;
        _size++;
        return _size;
}

//		//set capacity
private void SetCapacity(int capacity) {
			// With a non-zero write slot, the first _size entries are copied. Otherwise the whole
			// old array is copied, and the second copy moves _capacity entries, which is zero on
			// that path. For example, a full 16-slot array whose write slot wrapped to 0 is copied
			// whole into 32 slots, and _capacity becomes 16.
			TrainingPlanActivity[] newArray = new TrainingPlanActivity[capacity];
			if (_size > 0) {
				if (_capacity > 0) {
					Array.Copy(_array, 0, newArray, 0, _size);
				} else {
					Array.Copy(_array, 0, newArray, 0, _array.Length);
                    Array.Copy(_array,0,newArray,_array.Length,_capacity);
				}
			}
			_array = newArray;
			// The next Add writes right after the copied items.
			_capacity = _size;
		}

//		//Clear the collection
public   void Clear()
{
		// With the write slot at 0 the whole array is cleared; otherwise only the first _size
		// slots are.
		if(_capacity>0)
			{
				Array.Clear(_array, 0, _size); 
			}
			else
			{
				Array.Clear(_array, 0, _array.Length);
                Array.Clear(_array,0,_capacity);
			}
			_capacity = 0;
			_size = 0;  
}

//		//Check whether a object is in te collection
public   bool Contains(   TrainingPlanActivity value   )
{
			foreach(TrainingPlanActivity l in _array)
			{
                if((l != null)&&(value ==  l))
				{
					return true;
				}
			}
			return false;
}

//		//Find the (0-)index of a object in the collection
public   int IndexOf(   TrainingPlanActivity value   )
{
			// Returns the raw slot index of the first match, or -1.
			for(int i=0;i<_array.Length;i++)
			{
                if((_array[i]!=null)&&(value ==  _array[i]))
				{
					return i;
				}
			}
			return -1;
}
   
//		//Insert a object into the collection at a certain place
public   void Insert(   int index, TrainingPlanActivity value   )
{
			// A null value or a duplicate throws before any slot moves.
			if (value == null)
			{
				throw new Exception("插入对象不能为空");
			}
			foreach(TrainingPlanActivity l in _array)
			{
                if((l != null)&&(value ==  l))
				{
					//Already in table
					throw new Exception("目标在集合中");
				}
			}

            if(_size==_array.Length)
			{
                int newcapacity=(_array.Length*2);
                if(newcapacity<(_array.Length+_MinimumGrow))
                {
                    newcapacity=(_array.Length+_MinimumGrow);
                }
				SetCapacity(newcapacity);
			}

			// Shifts slots from the end down to index by one, then writes value at index.
			for(int i=(_array.Length-1);i>=index;i--)
			{
				// With 3 items in slots 0-2 of 16, Insert(1, x) moves each slot from 15 down to 2
				// into the one above. Old slot 1 ends up in slot 2, old slot 2 in slot 3, and x
				// lands in slot 1.
				if (i != index)
				{
					_array[i] = _array[i-1];
				}
				else
				{
					_array[i] = value;
				}
			}
			_capacity = (_capacity +1) % _array.Length;
			_size++;
}
    
//		//Remove a object from the collection
public   void Remove(   TrainingPlanActivity value   )
{
			// A null value is ignored rather than rejected.
			if (value == null)
			{
				return ;
			}
			for(int i=0;i<_array.Length;i++)
			{
                if((_array[i]!=null)&&(value ==  _array[i]))
				{
					RemoveAt(i);
					return;
				}
			}
}
    
//		//Remove a object from the collection at (0-)index
public   void RemoveAt(   int index   )
{
			// Moves every later slot down by one and empties the last slot.
			for(int i=index;i<_array.Length;i++)
			{
					if (i != (_array.Length-1))
					{
						_array[i] = _array[i+1];
					}
					else
					{
						_array[i] = null;
					}
			}

			// Adding the length before the modulo keeps the write slot non-negative, so 0 becomes
			// length-1.
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size--;
			
            // Shrinks when the count falls to exactly half the length, but never below
            // _MinimumGrow; for example, 32 slots holding 16 items become 16 slots.
            if(_size==(_array.Length/2))
			{
				int newcapacity=(_array.Length/2);
                if(newcapacity<_MinimumGrow)
                {
                    newcapacity=_MinimumGrow;
                }
				SetCapacity(newcapacity);
			}
}

}
}
