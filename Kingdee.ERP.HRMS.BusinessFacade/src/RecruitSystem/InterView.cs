/*
 * Defines InterViewCollection, a growable array of InterView objects, and InterView, a handle on
 * one interview Guid. The collection is filled one by one or from column 0 of a data reader; _size
 * counts entries, _capacity marks the slot the next Add writes, Add and Insert refuse entries
 * already present, RemoveAt shifts later slots left, and SetCapacity resizes. Every InterView
 * property except ID and InterViewFlow builds a new InterViewDBInfo to read or InterViewDBUpdate
 * to write, keyed by m_id, so the object holds no copy of the values. The static members need no
 * instance and either call those classes or run SQL through DbInfo against RC_InterviewDatas and
 * v_Rc_InterView, converting results with DbUtils.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
   
    public class InterViewCollection : ICollection
        //ICollection操作集合
    {
        //数组容纳
        private const int _MinimumGrow = 4;

        // Set default initial capacity = 16.
        private InterView[] _array;
        /// <summary>
        /// Count of stored interviews; Count, the int indexer and the enumerator stop at it.
        /// </summary>
        private int _size;
        /// <summary>
        /// Slot where the next Add writes, kept below the array length by modulo; it wraps to 0
        /// when Add fills the last slot, and SetCapacity resets it to _size.
        /// </summary>
        private int _capacity;

        public InterViewCollection()
        {
            //初始化
            this._array = new InterView[16];
            this._capacity = 0;
            _size = 0;
        }

        public InterViewCollection(IDataReader datareader)
        {
            _array = new InterView[16];
            _capacity = 0;
            _size = 0;
            // Each row's column 0 must read as a Guid and becomes a new InterView passed through
            // Add, so Add's duplicate and growth rules apply; the caller's reader is closed after
            // the last row.
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                this.Add(new InterView(id));
            }
            datareader.Close();
        }
        //有几个属性ICollection的几个属性
        public int Count
        {
            get
            {
                return _size;
            }
        }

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
            throw new Exception("To be suplied");
        }

        internal InterView GetElement(int i)
        {
            // The enumerator calls this with positions 0 to _size-1; the modulo maps any
            // non-negative value into the array.
            return (InterView)_array[i % _array.Length];
        }
        public IEnumerator GetEnumerator()
        {
            //返回对象
            return new InterViewEnumerator(this);
        }
        public bool IsFixedSize
        {
            get
            {
                return false;
                //集合大小是否固定
            }
        }
        public bool IsReadOnly
        {
            get
            {
                //集合是否只读
                return false;
            }
        }
        public InterView this[int index]
        {
            get
            {
                // Only index >= _size is turned into the custom exception; the read itself is a
                // plain array access by position.
                if (index < _size)
                    return (InterView)_array[index];

                else throw new Exception("数组越界");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }
        //索引
        public InterView this[string itemname]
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
        //增加集合的长度
        public int Add(InterView value)
        {
            // All slots are checked with ==, including those past _size, with nulls skipped; an
            // interview already present makes Add return -1 without storing it.
            foreach (InterView a in _array)
            {
                if (a != null)
                {
                    if (value == a)
                    {
                        return -1;
                    }
                }
            }
            // Grows only when every slot is used, to max(2 × length, length + 4), so 16 slots
            // become 32.
            if (_size == _array.Length)
            {
                int newCapacity = _array.Length * 2;
                if (newCapacity < _array.Length + _MinimumGrow)
                    newCapacity = _array.Length + _MinimumGrow;

                this.SetCapacity(newCapacity);
            }
            // Stores at the write slot, advances it modulo the length and returns the new count.
            // Example: the third Add into an empty collection writes slot 2 and returns 3.
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }
        //新建
        private void SetCapacity(int capacity)
        {
            InterView[] newarray = new InterView[capacity];
            // A positive write slot means the first _size slots are copied; 0, as after Add fills
            // every slot, means the whole old array is copied and the second copy moves nothing.
            // Example: 16 full slots grown to 32 keep slots 0..15, and the next Add writes slot
            // 16.
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, newarray, 0, _size);
                }

                else
                {
                    Array.Copy(_array, 0, newarray, 0, _array.Length);
                    Array.Copy(_array, 0, newarray, _array.Length, _capacity);
                }
            }
            _array = newarray;
            _capacity = _size;
        }
        //清空集合
        public void Clear()
        {
            //清空集合，主要是清空对象里面的属性
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);
            }
            else
            {
                Array.Clear(_array, 0, _array.Length); //Clear the elements so that the gc can reclaim the references.
                Array.Clear(_array, 0, _capacity);
            }
            // Resetting both counters makes the next Add write slot 0; the branch above clears the
            // first _size slots when the write slot is positive and the whole array when it is 0.
            _capacity = 0;
            _size = 0;
        }
        //包含对象
        public bool Contains(InterView value)
        {
            // Looks at all slots, including those past _size, and returns true on the first ==
            // match.
            foreach (InterView a in _array)
            {
                if (a != null)
                {
                    if (value == a)
                        return true;
                }
            }
            return false;
        }

        //IndexOf和Contains不同的地方，Contains知道对象和包含对象，返回true和false ，IndexOf知道对象，返回包含对象的索引
        public int IndexOf(InterView value)
        {
            // The result is the physical array slot of the first match from slot 0, or -1.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null)
                {
                    if (value == (InterView)_array[i])
                        return i;
                }
            }
            return -1;
        }

        //index指向的地方插入值
        public void Insert(int index, InterView value)
        {
            //首先判断插入的值是否存在
            if (value == null)
            {
                // A null interview is refused here and a duplicate by the scan below, each with
                // its own message; Add instead returns -1 for a duplicate.
                throw new Exception("插入对象不能为空");
            }
            foreach (InterView a in _array)
            {
                if (a != null)
                {
                    if (value == a)
                    {
                        throw new Exception("目标在集合中");
                    }
                }
            }

            if (_size == _array.Length)
            {
                int newCapacity = _array.Length * 2;
                if (newCapacity < _array.Length + _MinimumGrow)
                    newCapacity = _array.Length + _MinimumGrow;

                this.SetCapacity(newCapacity);
            }

            //从最里层开始插入
            for (int i = _array.Length - 1; i >= index; i--)
            {
                //如果没有找到插入的位置，继续遍历插入位置的下一个值.
                if (i != index)
                {
                    // On the first pass, the last slot's old content is overwritten by its left
                    // neighbour.
                    _array[i] = (InterView)_array[i - 1];

                }
                //找到index指向的位置，插入值
                else _array[i] = value;
            }

            // The counters advance as they do for Add, although value went to index rather than
            // the write slot. Example: with 16 slots, entries at 0..2 and Insert at 0, value lands
            // in slot 0, the old entries sit at 1..3 and _capacity goes from 3 to 4.
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }


        //删除对象
        public void Remove(InterView value)
        {
            if (value == null)
            {
                return;
            }
            // Only the first match from slot 0 is removed, via RemoveAt; a null or absent value
            // changes nothing.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null)
                {
                    if (value == (InterView)_array[i])
                    {
                        RemoveAt(i);
                        return;
                    }
                }
            }
        }
        //通过索引删除
        public void RemoveAt(int index)
        {
            // Closes the gap by moving every later slot one place left across the whole array and
            // setting the last slot to null.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                {
                    _array[i] = (InterView)_array[i + 1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;

            // Shrinks only when the count equals exactly half the length, and never below 4 slots.
            // Example: with 32 slots and 17 entries, one removal leaves 16 and the array becomes
            // 16 slots.
            if (_size == _array.Length / 2)
            {
                int newCapacity = _array.Length / 2;
                if (newCapacity < _MinimumGrow)
                    newCapacity = _MinimumGrow;
                this.SetCapacity(newCapacity);
            }
        }


        //实现枚举的方法
        public class InterViewEnumerator : IEnumerator
        {
            InterViewCollection _lc;
            /// <summary>
            /// Next position to read; -1 means exhausted, or that the collection was empty at
            /// construction or Reset.
            /// </summary>
            int _index;
            /// <summary>
            /// Holds the current interview, or the collection's backing array as a marker that
            /// nothing is current.
            /// </summary>
            object _curentelement;

            internal InterViewEnumerator(InterViewCollection lc)
            {
                _lc = lc;
                _index = 0;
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
                _curentelement = _lc.GetElement(_index);
                _index++;
                // Reaching _size ends the run, but the element just read is still returned with
                // true. Example: one entry gives true once, then false.
                if (_index == _lc._size)
                    _index = -1;
                return true;
            }
            public virtual void Reset()
            {
                if (_lc._size == 0)
                    _index = -1;
                else _index = 0;
                _curentelement = _lc._array;
            }
            public virtual object Current
            {
                get
                {
                    // Both branches throw InvalidOperationException, before the first MoveNext and
                    // after the end alike.
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                        {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        else
                            throw new InvalidOperationException("Invalid operation");
                    }
                    return _curentelement;
                }
            }
        }
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
    using System;
    using System.Data;

    public class InterView
    {
        /// <summary>
        /// The only field; it is set once in the constructor and keys every instance read, write
        /// and Drop.
        /// </summary>
        private Guid m_id;

        public InterView(Guid ID)
        {
            this.m_id = ID;
        }

        /// <summary>
        /// Returns the Guid that InterViewDBUpdate.Create gives back for the applicant; pass it to
        /// the constructor to use the instance members.
        /// </summary>
        public static Guid Create(Guid Applicant_ID)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            return update.Create(Applicant_ID);
        }

        /// <summary>
        /// The object keeps its Guid after Drop, so its properties still call the data-access
        /// classes with it.
        /// </summary>
        public void Drop()
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.Drop(this.m_id);
        }

        public static ApplicantCollection GetFinishedApplicant()
        {
            InterViewDBInfo info = new InterViewDBInfo();
            return new ApplicantCollection(info.GetFinishedAppIDS());
        }

        public static Guid GetInterView(Guid Applicant_ID)
        {
            InterViewDBInfo info = new InterViewDBInfo();
            return info.GetInterViewID(Applicant_ID);
        }

        public static int GetInterviewResult(Guid applicantId)
        {
            // TOP 1 keeps one row; with no ORDER BY, the query does not fix which row is returned
            // if several match the applicant.
            string strSql = @"
							SELECT TOP 1 Result 
								from RC_InterviewDatas 
									where ApplicantID = ?
						";
            object result = new DbInfo().RunScalarCommand(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ApplicantID", applicantId) });
            // A null scalar is returned as 0; any other value goes through DbUtils.GetInt32Value.
            if (result == null)
            {
                return 0;
            }
            return DbUtils.GetInt32Value(result);
        }

        public static DataTable GetInterviewFlowDetail(Guid applicantId)
        {
            // Selects every column of v_Rc_InterView for the applicant, with rows sorted by
            // Sequence ascending; the table comes back through RunSelectCommand's out parameter.
            string strSql = @"
							SELECT * 
								FROM v_Rc_InterView
									where ApplicantID = ?
										ORDER BY Sequence ASC
						";
            DataTable table;
            new DbInfo().RunSelectCommand(strSql, out table, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ApplicantID", applicantId) });
            return table;
        }

        public static string GetExamGrade(Guid procInstId)
        {
            // Keyed by process instance rather than applicant; unlike GetInterviewResult, this
            // method passes the scalar to DbUtils.GetStringValue with no null check.
            string strSql = @"
							select Exam_Grade 
								from RC_InterviewDatas 
									where ProcInstID = ?
						";
            object grade = new DbInfo().RunScalarCommand(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ProcInstID", procInstId) });
            return DbUtils.GetStringValue(grade);
        }

        public static Guid GetInterViewDataID(Guid procInstId)
        {
            // Reads the ID column of RC_InterviewDatas for a process instance and converts it with
            // DbUtils.GetGuidValue, with no null check here.
            string strSql = @"
							SELECT ID  
								FROM RC_InterviewDatas
									where ProcInstID = ?
						";
            object dataId = new DbInfo().RunScalarCommand(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ProcInstID", procInstId) });
            return DbUtils.GetGuidValue(dataId);
        }

        public static void UpdateInterviewGrade(string examGrade, Guid procInstId)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.UpdateInterviewGrade(examGrade, procInstId);
        }

        public static void UpdateInterviewScore(int examScore, Guid dataId, Guid nodeId)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.UpdateInterviewScore(examScore, dataId, nodeId);
        }

        public static void CreateInterviewScore(Guid dataId, Guid nodeId, Guid examinerId, string comment, int score, int sequence)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.CreateInterviewScore(dataId, nodeId, examinerId, comment, score, sequence);
        }

        public static void CreateInterviewInitData(Guid applicantId, Guid hrEmployeeId, Guid procInstId)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.CreateInterviewInitData(applicantId, hrEmployeeId, procInstId);
        }

        /// <summary>
        /// Writes the result by applicant, while the InterViewResult property writes it by
        /// interview Guid through SetInterViewResult.
        /// </summary>
        public static void UpdateInterviewResult(Guid applicantId, int result)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.UpdateInterviewResult(applicantId, result);
        }

        /// <summary>
        /// Each get calls a new InterViewDBInfo and each set a new InterViewDBUpdate with m_id;
        /// nothing is cached, so two reads make two calls. The other data-backed properties below
        /// follow the same pattern.
        /// </summary>
        public DateTime InterViewTime
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewTime(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewTime(this.m_id, value);
            }
        }

        public string InterViewPlace
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewPlace(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewPlace(this.m_id, value);
            }
        }

        public string ContactPerson
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetContactPerson(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetContactPerson(this.m_id, value);
            }
        }

        public string ContactPhone
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetContactPhone(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetContactPhone(this.m_id, value);
            }
        }

        public int ConfirmStatus
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetConfirmStatus(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetConfirmStatus(this.m_id, value);
            }
        }

        public DateTime ReplyDeadline
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetReplyDeadline(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetReplyDeadline(this.m_id, value);
            }
        }

        public Guid ID
        {
            get
            {
                return this.m_id;
            }
        }

        /// <summary>
        /// Returns the same fixed text for every interview; m_id is not consulted.
        /// </summary>
        public string InterViewFlow
        {
            get
            {
                return "面试流程1";
            }
        }

        /// <summary>
        /// Compare the static GetInterviewResult, which queries RC_InterviewDatas by applicant and
        /// returns 0 for a null result.
        /// </summary>
        public int InterViewResult
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewResult(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewResult(this.m_id, value);
            }
        }

        public int InterViewStatus
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewStatus(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewStatus(this.m_id, value);
            }
        }

        public string ReplyResult
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetReplyResult(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetReplyResult(this.m_id, value);
            }
        }

        public DateTime LatestWorkDate
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetLatestWorkDate(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetLatestWorkDate(this.m_id, value);
            }
        }

        public int LowestSalary
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetLowestSalary(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetLowestSalary(this.m_id, value);
            }
        }
    }
}
