/*
 * Holds D_CheckPeriod objects in a growable array that Add fills through a wrapping write
 * position, and exposes them through an int indexer and a nested enumerator that both read that
 * same array. Every member shares _array, _size and _capacity: _size counts stored items, while
 * _capacity is the slot the next Add writes to, not an array size. The two loading constructors
 * read Guid IDs from a table or a reader, fetch each object with D_CheckPeriod.GetD_CheckPeriod
 * and pass it through Add, so objects already present by == are skipped. Insert and RemoveAt shift
 * array slots in place and then adjust _capacity and _size.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem {
   /// <summary>
   /// A CollectionBase class for types D_CheckPeriod<br>
   /// This collection implements the ICollection, IEnumerable Interfaces
   /// </summary>
   public class D_CheckPeriodCollection: ICollection, IEnumerable {

      /// <summary>
      /// Standard D_CheckPeriodEnumerator
      /// </summary>
      public class D_CheckPeriodEnumerator: IEnumerator {
         /// <summary>
         /// The enumerator reads the collection's _array, _size and GetElement live rather than
         /// taking a copy.
         /// </summary>
         private D_CheckPeriodCollection _lc;
         /// <summary>
         /// Next position to read, or -1 once the end has been passed or when the collection was
         /// empty at construction.
         /// </summary>
         private int _index;
         
         // This is kept here instead of calling GetValue() to make things faster.
         private object _curentelement;
   
         internal D_CheckPeriodEnumerator( D_CheckPeriodCollection lc) {
            _lc = lc;
            _index=0;
            // The array reference itself serves as a sentinel for "no current item"; Current
            // throws while it is in place.
            _curentelement = _lc._array;
            if (_lc._size==0) _index = -1;
         }
   
         public virtual bool MoveNext()  {
            if (_index<0) {
               _curentelement= _lc._array;
               return false;
            }

            // GetElement wraps the position modulo the array length.
            _curentelement= _lc.GetElement(_index);
      
            _index++;
            // After the last item the position becomes -1, so the next call returns false and
            // restores the sentinel; e.g. with _size 2 the calls return true, true, then false.
            if (_index==_lc._size) _index=-1;
      
            return true;      
         }
    
         public  virtual void Reset() {
            if (_lc._size == 0)
               _index = -1;
            else
              _index= 0;
            // Restoring the sentinel means Current throws again until MoveNext succeeds.
            _curentelement= _lc._array;
         }
    
         public virtual object Current {
            get { 
               // The sentinel is detected by reference; both branches throw the same exception
               // type.
               if  (_curentelement == _lc._array) {
                  if (_index == 0) 
                     throw new InvalidOperationException( "Invalid Operation" );
                  else
                     throw new InvalidOperationException( "Invalid operation" );
               }
               else
                  return _curentelement;
            }
         }
      }
   
      /// <summary>
      /// Smallest step used when growing, and smallest array length allowed when RemoveAt shrinks.
      /// </summary>
      private const int _MinimumGrow = 4;
      private D_CheckPeriod[] _array;
      private int _size;
      /// <summary>
      /// Write position for the next Add, always kept modulo the array length.
      /// </summary>
      private int _capacity;


	#region constructors
      /// <summary>
      /// Default constructor
      /// </summary>
      public D_CheckPeriodCollection() {
			// Starts with 16 empty slots; a write position of 0 means the first Add fills slot 0.
			_array = new D_CheckPeriod[ 16 ];
			_capacity = 0;
			_size = 0;

      }

 		/// <summary>
      /// Constructs the collection based on a datatable.<br>
      /// The source should contain an ID column<br>
      /// This methods calls D_CheckPeriod.GetD_CheckPeriod(id) for each row in the table.
      /// </summary>
      public D_CheckPeriodCollection( DataTable dt) {
			_array = new D_CheckPeriod[ 16 ];
			_capacity = 0;
			_size = 0;

			foreach (DataRow dr in dt.Rows){
				// The ID column must hold a Guid; a null or differently typed value makes this
				// cast throw InvalidCastException.
				Guid rid = (Guid) dr["ID"];
				Add(D_CheckPeriod.GetD_CheckPeriod(rid));}

      }

		/// <summary>
      /// Constructs a collection based on a data reader.<br>
      /// This methods calls D_CheckPeriod.GetD_CheckPeriod(id) for each row in the reader.
      /// </summary>
		public D_CheckPeriodCollection( IDataReader dr) {
			_array = new D_CheckPeriod[ 16 ];
			_capacity = 0;
			_size = 0;

			while (dr.Read()){
				// Only column 0 of each record is read, and it must hold a Guid.
				Guid rid = dr.GetGuid(0);
				Add(D_CheckPeriod.GetD_CheckPeriod(rid));
			}
		}
      #endregion

      #region ICollection implementation

      /// <summary>
      /// Returns the number of itens in the collection
      /// </summary>
      public int Count {
		get {return _size;}
      }

      /// <summary>
      /// This method always returs false.
      /// </summary>
      public bool IsSynchronized { get { return false;}}
      
      /// <summary>
      /// Returns a reference to the object itself.
      /// </summary>
      public object SyncRoot { get { return this;}}

      /// <summary>
      /// Required for the implementation of ICollection.<br>To be suplied
      /// </summary>
      /// <param name="array"></param>
      /// <param name="index"></param>
      public void CopyTo(Array array, int index){throw new Exception("To be suplied");}

      #endregion

      #region private D_CheckPeriodCollection internals
   
      /// <summary>
      /// Internal method to retrive items stored in the ring buffer.
      /// </summary>
      internal D_CheckPeriod GetElement(int i) {
         // Any non-negative i maps to a slot because it is reduced modulo the array length.
         return _array[ i % _array.Length ];
      }
      #endregion

      #region IEnumerable implementation

      /// <summary>
      /// The method returns an enumerator. The enumerator is an instance of inner class D_CheckPeriodEnumerator.
      /// </summary>
      public IEnumerator GetEnumerator() {
         // Each call yields a fresh enumerator positioned before the first item.
         return new D_CheckPeriodEnumerator( this );
      }

      #endregion

      #region IList methods and properties
      /// <summary>
      /// Always returns false
      /// </summary>
      public bool IsFixedSize { get { return false; } }

      /// <summary>
      /// Returns a boolean indicating if the collection is read-only.<br>
      /// At present this method always returns false
      /// </summary>
      public bool IsReadOnly { get {return false;} }

      /// <summary>
      /// Allows the user to retrive any instance of the object contained in the collection.<br>
      /// For example:<br>
      /// <code>
      /// foreach (D_CheckPeriod mInstance in myCollection)<br>
      /// {<br>
      /// coding;<br>
      /// }<br>
      /// </code>
      /// </summary>
      public D_CheckPeriod this[int index]{
			get 
            {
				// Indexes at or beyond _size throw a localised resource message; others read
				// _array directly, without the modulo that GetElement applies.
				if (index < this._size)
					return (D_CheckPeriod) _array[index];
				else
					throw new Exception(HRResource.GetResource("数组越界", "009004026803"));
			}
			// Assigning through the int indexer always throws.
			set {throw new Exception("To be suplied");}
      }

      /// <summary>
      /// Allows the user to retrive any instance of the object containing the itemname value in the DB.
      /// </summary>
      public D_CheckPeriod this[string itemname]{
			get {throw new Exception("To be suplied");}
			set {throw new Exception("To be suplied");}
		}

      /// <summary>
      /// Adds an instance of type D_CheckPeriod to the end of this collection.<br>
      /// The method has been optimized for speed by adopting the circular ring buffer strategy.
      /// </summary>
      public int Add(D_CheckPeriod value) {
         // Scans every array slot, not just the first _size, and returns -1 without storing when
         // an equal (==) object is already held; otherwise it returns the new count.
         foreach (D_CheckPeriod item in _array) if (item != null && value == item) return -1; 

         if ( _size == _array.Length ) {
            int newCapacity = _array.Length*2;
            // Doubles the length, but grows by at least _MinimumGrow; e.g. 16 slots become 32,
            // while 2 slots would become 6, since 4 is less than 2 + 4.
            if   ( newCapacity < _array.Length+_MinimumGrow ) newCapacity = _array.Length + _MinimumGrow;
            this.SetCapacity( newCapacity );
         }            
    		
         _array[_capacity] = value;
         // With 16 slots, writing slot 15 moves the next write position back to 0.
         _capacity = (_capacity+1) % _array.Length;
         _size ++;
         return _size;
      }
      
      /// <summary>
      /// Inner private method for the expansion of the internal ring buffer
      /// </summary>
      private void SetCapacity(int capacity) {
         D_CheckPeriod[] newarray = new D_CheckPeriod[ capacity ];
         // When the write position is non-zero, the first _size slots are copied in order;
         // otherwise the whole old array is copied.
         if ( _size > 0 )
            if ( _capacity > 0 ) {
               Array.Copy( _array, 0, newarray, 0, _size );
            } else {
               Array.Copy( _array, 0, newarray, 0, _array.Length );
               Array.Copy( _array, 0, newarray, _array.Length, _capacity);
            }
			
         _array = newarray;
         // The next Add writes right after the copied items.
         _capacity = _size;
      }
      
      /// <summary>
      /// Clears the collection
      /// </summary>
      public void Clear() {
         // Nulls the used slots and resets both counters so the next Add writes slot 0; the array
         // keeps its current length.
         if (_capacity>0) {
            Array.Clear(_array,0,_size);
         } else {
            Array.Clear(_array,0,_array.Length);
            Array.Clear(_array,0,_capacity);
         }

         _capacity = 0;
         _size = 0;
      }

      /// <summary>
      /// Returns a boolean indicating if an object exists in the collection.
      /// </summary>
      public bool Contains( D_CheckPeriod value ) {
         // Null slots are skipped, and every slot is scanned, whatever _size is.
         foreach (D_CheckPeriod item in _array) if (item!=null && value == item) return true;
         return false;
      }

      /// <summary>
      /// Returns the index in the collection that contains the value object. If the item is not in the collection, -1 is returned.
      /// </summary>
      public int IndexOf( D_CheckPeriod value ) {
         for(int i=0;i< _array.Length;i++) {
            // Returns the raw array slot of the first match.
            if ((_array[i] != null) && (value==_array[i])) return i;
         } return -1;
      }

      /// <summary>
      /// Inserts a value at a given position in the collection.
      /// </summary>
      public void Insert(int index, D_CheckPeriod value) {
         if ( value== null ) 
            throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
         // Inserting an object already held (by ==) throws instead of returning -1 as Add does.
         foreach (D_CheckPeriod item in _array) if (item != null && value == item) throw new Exception(HRResource.GetResource("目标在集合中", "009004026806")); 
    		
         if ( _size == _array.Length ) {
            int newCapacity = _array.Length*2;
            if   ( newCapacity < _array.Length+_MinimumGrow ) newCapacity = _array.Length + _MinimumGrow;
            this.SetCapacity( newCapacity );
         }
			
         // Shifts slots from the end down to index one step right, then writes value at index;
         // e.g. [A,B,C,null] with index 1 becomes [A,value,B,C].
         for(int i=_array.Length - 1;i>=index; i--) {
            if (i != index) {
               _array[i] = _array[i-1];
            } else {
               _array[i] = value;
            }
         }
            
         // Advances the write position the same way Add does.
         _capacity = (_capacity+1) % _array.Length;
         _size ++;
      }
   
      /// <summary>
      /// Removes the value from the collection.
      /// </summary>
      public void Remove( D_CheckPeriod value ) {
         // A null value is ignored silently.
         if ( value == null ) return;
         for(int i=0;i<_array.Length;i++) {
            if ( (_array[i] != null ) && (value == _array[i]) ) {
               RemoveAt(i);
               return ;
            }
         }
      }

      /// <summary>
      /// Removes the value at index position from the collection.
      /// </summary>
      public void RemoveAt(int index) {    
         // Shifts every later slot one step left and nulls the last one; e.g. [A,B,C,null] with
         // index 0 becomes [B,C,null,null].
         for(int i=index;i<_array.Length; i++) {
            if (i != _array.Length - 1) {
               _array[i] = _array[i+1];
            } else {
               _array[i] = null;
            }
         }
			
         // Adding the length before the modulo keeps the result non-negative; e.g. with 16 slots,
         // position 0 becomes 15.
         _capacity= (_capacity - 1 + _array.Length) % _array.Length;
         _size--;
      
         // Shrinks when the count drops to half the array length, halving it but never below
         // _MinimumGrow; e.g. 32 slots holding 16 items become 16 slots.
         if ( _size == _array.Length/2 ){
            int newCapacity = _array.Length/2;
            if   ( newCapacity < _MinimumGrow ) newCapacity = _MinimumGrow;
            this.SetCapacity(newCapacity);
         }
			
      }

      #endregion
   }
}
