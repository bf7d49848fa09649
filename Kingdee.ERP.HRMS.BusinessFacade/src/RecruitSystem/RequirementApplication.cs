/*
 * Models recruitment requirement applications and recruit targets as objects that hold only a
 * Guid. Every other value is read or written through the RecruitSystemDB data-access classes at
 * the moment a property is used. The file also holds a growable array collection of
 * RecruitActivity objects with its own enumerator. Getters build a DBInfo object and setters a
 * matching DBUpdate object, so nothing is cached and each access is a separate store call. Static
 * methods create, delete, update and list records by ID, company code or department, and lists
 * come back as collections built from the returned rows. The collection keeps an item count and a
 * next-write slot apart from the array length, and its enumerator reads items from that same
 * array.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;



namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    /// <summary>
    /// Instance state is only the record key. No value read from the store is kept, so two reads of
    /// the same property can return different values if the record changes in between.
    /// </summary>
    public class RequirementApplication
    {

        /// <summary>
        /// Set by the constructor and never changed afterward; every property uses it as the key
        /// for its data-access call.
        /// </summary>
        System.Guid m_id;

        public System.Guid ID
        {
            get { return m_id; }

        }
        /// <summary>
        /// No lookup happens here, so an ID with no stored record is accepted and only comes into
        /// play when a property is read.
        /// </summary>
        public RequirementApplication(System.Guid ID)
        {
            m_id = ID;
        }

        public string Name
        {
            get
            {
                // A new data-access object is built on each call, and the name is returned
                // straight from the store with no null or empty check.
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();

                return DB.GetName(m_id);
            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();

                DB.SetName(m_id, value);
            }
        }

        public DeptPersonelRequirementNotice Notice
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                // The notice key returned by the store is wrapped in a new
                // DeptPersonelRequirementNotice on every read, so callers get a fresh object each
                // time rather than a shared one.
                return new DeptPersonelRequirementNotice(DB.GetNotice(m_id));
            }
        }

        /// <summary>
        /// 部门标识
        /// </summary>
        public Department Department
        {
            get
            {
                // Same pattern as Notice: the department key stored for this application becomes a
                // new Department object on each read.
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                Department dept = new Department(DB.GetDepartment(m_id));
                return dept;
            }
        }


        public PositionRequirementUnitCollection PositionRequirmentUnits
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                // All position requirement unit rows for this application are fetched in one call
                // and handed to the collection, which builds its items from the table.
                DataTable dt = DB.GetRequirmentUnits(m_id);
                return new PositionRequirementUnitCollection(dt);
            }
        }

        /// <summary>
        /// 提出需求的日期
        /// </summary>
        public DateTime ApplyDate
        {
            // The getter reads and the setter writes at once, through separate info and update
            // objects.
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                return DB.GetApplyDate(m_id);

            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();
                DB.SetApplyDate(m_id, value);

            }
        }

        /// <summary>
        /// 通过的日期
        /// </summary>
        public DateTime PassDate
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                return DB.GetPassDate(m_id);

            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();
                DB.SetPassDate(m_id, value);

            }
        }

        /// <summary>
        /// Status is a raw integer passed through unchanged; this class does not check its range or
        /// which values are allowed.
        /// </summary>
        public int Status
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                return DB.GetStatus(m_id);

            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();
                DB.SetStatus(m_id, value);

            }
        }

        /// <summary>
        /// There is no setter, so the application type can only be given when the record is made
        /// through Create.
        /// </summary>
        public int AppType
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                return DB.GetAppType(m_id);
            }
        }


        /// <summary>
        /// Remark can also be written together with the name through the static Update.
        /// </summary>
        public string Remark
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
                return DB.GetRemark(m_id);

            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();
                DB.SetRemark(m_id, value);

            }
        }


        /// <summary>
        /// NoticeID comes first here but third in DB.Create, after CompanyCode and Name, so a
        /// change to either signature must be matched on both sides. The method returns the key the
        /// store gives the new record; wrap it in a new RequirementApplication to read the record
        /// back.
        /// </summary>
        public static System.Guid Create(System.Guid NoticeID, string CompanyCode, string Name, System.Guid Dept_ID,
            string Remark, int AppType, System.DateTime ApplyDate)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();
            System.Guid id = DB.Create(CompanyCode, Name, NoticeID, Dept_ID, Remark, AppType, ApplyDate);
            return id;
        }


        /// <summary>
        /// Deletes by key through the update object. Existing RequirementApplication instances for
        /// this ID are not told and keep holding it.
        /// </summary>
        public static void Drop(System.Guid ID)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();
            DB.Drop(ID);
        }

        /// <summary>
        /// Update
        /// </summary>
        public static void Update(System.Guid  id,string appName,string remark)
        {
            // Writes name and remark in one data-access call, unlike the Name and Remark setters,
            // which each make their own call.
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBUpdate();
            DB.Update(id, appName, remark);
        }

        /// <summary>
        /// The two overloads differ only by key type: a string selects by company code and a Guid
        /// by department.
        /// </summary>
        public static RequirementApplicationCollection GetApplications(string CompanyCode)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
            RequirementApplicationCollection collection = new RequirementApplicationCollection(DB.GetApplications(CompanyCode));
            return collection;
        }

        public static RequirementApplicationCollection GetApplications(System.Guid Dept_ID)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
            RequirementApplicationCollection collection = new RequirementApplicationCollection(DB.GetApplications(Dept_ID));
            return collection;
        }

        public static RequirementApplicationCollection GetTempApplications(string CompanyCode)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
            // Temporary applications for the company come back as a DataTable and are turned into
            // a collection the same way as the other lists.
            DataTable dt = DB.GetTempApplications(CompanyCode);
            RequirementApplicationCollection collection = new RequirementApplicationCollection(dt);
            return collection;
        }


        /// <summary>
        /// Returns the Guid the store reports for an application that matches both the notice and
        /// the department, and callers judge that value themselves.
        /// </summary>
        public static System.Guid HasApplication(System.Guid NoticeID, System.Guid Dept_ID)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo DB
                  = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RequirementApplicationDBInfo();
            return DB.HasApplication(NoticeID, Dept_ID);
        }

    }

    /// <summary>
    /// Uses the same pattern as RequirementApplication: only the key is held, and name and remark
    /// go to the store on each access.
    /// </summary>
    public class RecruitTarget
    {
        System.Guid m_id;

        public RecruitTarget(System.Guid ID)
        {
            m_id = ID;
        }

        public System.Guid ID
        {
            get { return m_id; }
        }

    
        public string TargetName
        {
            get
            {
                string name;
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBInfo();
                name = DB.GetRecruitTargetName(m_id);
                // A missing name is treated as an error and raises a plain Exception whose message
                // is the target's Guid, so callers cannot tell it apart by type from other
                // failures.
                if (name == null)
                    throw new Exception(m_id.ToString());
                return name;
            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBUpdate();
                DB.SetRecruitTargetName(m_id, value);
            }
        }

        public string Remark
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBInfo();
                // Unlike TargetName, a null remark is returned as it is.
                return DB.GetRemark(m_id);
            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBUpdate DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBUpdate();
                DB.SetRemark(m_id, value);
            }
        }

        /// <summary>
        /// Returns the raw DataTable of targets rather than RecruitTarget objects, with whatever
        /// columns GetTargets produces.
        /// </summary>
        public static DataTable GetTagets()
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBInfo DB
                    = new Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.RecruitTargetDBInfo();
            DataTable dt = DB.GetTargets();
            return dt;
        }


    }


    /// <summary>
    /// 提供对人力资源管理系统中的　对象　的集合管理
    /// </summary>
    public class RecruitActivityCollection : ICollection
    {
        /// <summary>
        /// 申明缓冲器的最小长度
        /// </summary>
        private const int _MinimumGrow = 4;

        /// <summary>
        /// Backing array: it starts at 16 slots, doubles when full and halves on removal, never
        /// shrinking below 4.
        /// </summary>
        private RecruitActivity[] _array;

        /// <summary>
        /// Number of stored items; Count returns it and the int indexer checks against it.
        /// </summary>
        private int _size;

        /// <summary>
        /// Slot where the next Add writes, kept modulo the array length, so it wraps to 0 when the
        /// array is exactly full.
        /// </summary>
        private int _capacity;

        public RecruitActivityCollection()
        {
            _array = new RecruitActivity[16];
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Each row's first column must hold a Guid, and the reader is closed after the last row,
        /// so callers cannot read further from it.
        /// </summary>
        public RecruitActivityCollection(IDataReader datareader)
        {
            _array = new RecruitActivity[16];
            _capacity = 0;
            _size = 0;
            while (datareader.Read())
            {
                System.Guid ID = datareader.GetGuid(0);
                this.Add(new RecruitActivity(ID));
            }
            datareader.Close();
        }

        public RecruitActivityCollection(System.Data.DataTable dt)
        {
            _array = new RecruitActivity[16];
            _capacity = 0;
            _size = 0;
            System.Guid ID;
            // Column 0 of each row is cast to Guid, so a DBNull or any other type there makes the
            // cast throw.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ID = (System.Guid)dt.Rows[i][0];
                this.Add(new RecruitActivity(ID));
            }
        }

        public int Count
        {
            get
            {
                return _size;
            }
        }

        #region ICollection Members

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }


        public object SyncRoot
        {
            get
            {
                return this;
            }
        }
        public void CopyTo(Array array, int index)
        {
            throw new System.Exception("To be suplied");
        }

        #endregion
        /// <summary>
        /// Wraps the index modulo the array length, so an index equal to the length reads slot 0;
        /// the enumerator fetches items through here.
        /// </summary>
        internal RecruitActivity GetElement(int i)
        {
            return _array[(i) % _array.Length];
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return new RecruitActivityEnumerator(this);
        }


        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        public RecruitActivity this[int index]
        {
            get
            {
                // Only the upper bound is checked, and it is checked against the item count rather
                // than the array length.
                if (index < this._size)
                {
                    return _array[index];
                }
                else
                {
                    throw new System.Exception("数组越界");
                }
            }
            set
            {
                throw new System.Exception("To be suplied");
            }
        }

        public RecruitActivity this[string itemname]
        {
            get
            {
                throw new System.Exception("To be suplied");
            }
            set
            {
                throw new System.Exception("To be suplied");
            }
        }

        /// <summary>
        /// Duplicates are found by reference identity over every array slot, skipping nulls; a
        /// repeat returns -1 and changes nothing. On success the return value is the new count, not
        /// the slot index, so the first Add into an empty collection returns 1.
        /// </summary>
        public int Add(RecruitActivity value)
        {
            foreach (RecruitActivity _item in _array)
            {
                if (_item != null && (object)value == (object)_item)
                {
                    return -1;
                }
            }
            // With 16 slots and 16 items the array grows to 32; the length+4 floor only wins when
            // the array has fewer than 4 slots.
            if (_size == _array.Length)
            {
                int newCapacity = _array.Length * 2;
                if (newCapacity < (_array.Length + 4))
                {
                    newCapacity = _array.Length + 4;
                }
                SetCapacity(newCapacity);
            }
            // The item goes into the write slot, which then advances and wraps. After the 16th
            // item in a 16-slot array it is 0 until growth resets it.
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }

        /// <summary>
        /// Copies the items into a new array and sets the write slot to the item count. On the 17th
        /// Add the write slot has wrapped to 0, so the whole old array is copied, the slot becomes
        /// 16, and the new item lands at index 16 of the 32-slot array.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            RecruitActivity[] newbuffer = new RecruitActivity[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, newbuffer, 0, _size);
                }
                else
                {
                    Array.Copy(_array, 0, newbuffer, 0, _array.Length);
                    Array.Copy(_array, 0, newbuffer, _array.Length, _capacity);
                }
            }
            _array = newbuffer;
            _capacity = _size;
        }

        /// <summary>
        /// 可以删除LIST中的全部成员条目
        /// </summary>
        public void Clear()
        {
            // When the write slot is past 0, only the first Count slots are cleared; when it is 0,
            // the whole array is cleared. Both counters then reset while the array length is kept.
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);

            }
            else
            {
                Array.Clear(_array, 0, _array.Length);
                Array.Clear(_array, 0, _capacity);
            }
            _capacity = 0;
            _size = 0;           // Ths _size is zero now.
        }

        /// <summary>
        /// Membership is by reference, not by ID, so two RecruitActivity objects built from the
        /// same Guid count as different items.
        /// </summary>
        public bool Contains(RecruitActivity value)
        {
            foreach (RecruitActivity _item in _array)
            {
                if (_item != null && (object)value == (object)_item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the physical array slot of the first reference match, or -1 when none matches.
        /// </summary>
        public int IndexOf(RecruitActivity value)
        {
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && (object)value == (object)_array[i])
                {
                    return i;
                }
            }
            return -1;
        }

        public void Insert(int index, RecruitActivity value)
        {
            // Null and already-present items are rejected with exceptions, and a full array grows
            // first so there is room for one more.
            if (value == null)
            {
                throw new System.Exception("插入对象不能为空");
            }
            foreach (RecruitActivity _item in _array)
            {
                if (_item != null && (object)value == (object)_item)
                {
                    throw new System.Exception("目标在集合中");
                }
            }
            if (_size == _array.Length)
            {
                int newCapacity = _array.Length * 2;
                if (newCapacity < (_array.Length + 4))
                {
                    newCapacity = _array.Length + 4;
                }
                SetCapacity(newCapacity);
            }
            // Moves each slot from the end down to index one step right, then writes the value at
            // index. With A,B,C and index 1 the result is A,value,B,C.
            for (int i = _array.Length - 1; i >= index; i--)
            {
                if (i != index)
                {
                    _array[i] = _array[i - 1];
                }
                else
                {
                    _array[i] = value;
                }
            }
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }

        public void Remove(RecruitActivity value)
        {
            // A null argument is ignored; otherwise the first slot holding the same reference is
            // removed through RemoveAt, and nothing happens when no slot matches.
            if (value == null)
                return;
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && (object)value == (object)_array[i])
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveAt(int index)
        {
            // Moves every later slot one step left and nulls the last one, then steps the write
            // slot back with wrap-around before lowering the count.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                {
                    _array[i] = _array[i + 1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;

            // Shrinks when the count falls to exactly half the length, with a floor of 4. A
            // 32-slot array left with 16 items becomes 16 slots.
            if (_size == _array.Length / 2)
            {
                int newCapacity = _array.Length / 2;
                if (newCapacity < 4)
                {
                    newCapacity = 4;
                }
                SetCapacity(newCapacity);
            }

        }

        #endregion

        /// <summary>
        /// Uses the collection's array object itself as a marker meaning there is no current item,
        /// and an index of -1 to mean nothing is left to read.
        /// </summary>
        public class RecruitActivityEnumerator : IEnumerator
        {
            RecruitActivityCollection _lc;
            int _index;
            object _curentelement;


            internal RecruitActivityEnumerator(RecruitActivityCollection lc)
            {
                _lc = lc;
                _index = 0;
                // The marker is set before the first MoveNext, so Current throws; an empty
                // collection starts out already exhausted.
                _curentelement = _lc._array;
                if (_lc._size == 0)
                {
                    _index = -1;
                }

            }

            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                else
                {
                    // Reads the next item through GetElement, then marks the end once the index
                    // reaches the count. The last call that returns true still leaves that item in
                    // Current, and the next call returns false and sets the marker again.
                    _curentelement = _lc.GetElement(_index);
                    _index += 1;
                    if (_index == _lc._size)
                    {
                        _index = -1;
                    }
                    return true;
                }
            }

            public virtual void Reset()
            {
                // Restarts at 0, or at -1 when the collection is empty, and sets the marker again
                // so Current throws until MoveNext is called.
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

            public virtual object Current
            {
                get
                {
                    // Both branches throw the same exception type, so Current is only usable after
                    // a MoveNext that returned true.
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
                    else
                    {
                        return _curentelement;
                    }

                }
            }
        }


    }


}
