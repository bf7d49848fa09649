/*
 * Business objects for job grades and grade systems, plus a typed list of ContractCategory items.
 * GradeSystem and Grade each wrap one DataRow and read their properties from it. Their static
 * methods either build SQL over ORG_JobGrade, ORG_JobGradeSystem, ORG_Company and
 * ORG_BusinessGroup or call GradeDB, then wrap each returned row. A unit reaches its grade system
 * through the position system key of its company record or its business group record, chosen by
 * the unit's category. ContractCategoryCollection keeps items at the front of a growable array and
 * counts changes for its enumerator; it can also be wrapped in locking or read-only views.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem {
    using System;
    using System.Data;
    using System.EnterpriseServices;
    using System.Collections;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;

    /// <summary>
    /// Grade 的摘要说明。
    /// </summary>
    public class GradeSystem
    {
        /// <summary>
        /// Row from the grade system queries; every property reads from it, and the constructor
        /// refuses null.
        /// </summary>
        private DataRow _rowCache;

        public GradeSystem(DataRow dataRow) {
            if(dataRow == null) {
                throw new ArgumentNullException();
            }

            _rowCache = dataRow;
        }

        /// <summary>
        /// Unboxes the column directly, so a DBNull or non-Guid value throws InvalidCastException.
        /// </summary>
        public Guid GradeSystemID {
            get {
                if(_rowCache != null) {
                    return (Guid) _rowCache["GradeSystemID"];
                }
                return Guid.Empty;
            }
        }
        /// <summary>
        /// 职位体系 ID
        /// </summary>
        public Guid PositionSystemKey {
            get {
                if(_rowCache != null) {
                    return (Guid) _rowCache["PositionSystemKey"];
                }
                return Guid.Empty;
            }
        }

        public string GradeSystemName {
            get {
                if(_rowCache != null) {
                    // Fills the {0} slot of the localized text with the row's GradeSystemName
                    // column, which GradeSystemList fills with the owning unit's name (c.name).
                    string strName = HRResource.GetResource("[{0}]职务体系的职等", "009004027304");
                    string strOrgUnit = _rowCache["GradeSystemName"].ToString();
                    return string.Format(strName, strOrgUnit);
                }
                return string.Empty;
            }
        }

        public bool IsReferrence_GS {
            get {
                if (_rowCache != null) {
                    // Parses the text form of the column, so a boolean column giving True or False
                    // works, while 1 or 0 would throw FormatException.
                    return bool.Parse(_rowCache["IsReferrence_GS"].ToString());
                }
                return true;
            }
        }

        public ArrayList GradeList {
            get {
                if (_rowCache != null) {
                    // Queries the database on every read, with no caching. Rows come back in
                    // Index_ order and, unlike the SQL in Grade's list methods, are not filtered
                    // on isdelete.
                    string sql = "SELECT * FROM ORG_JobGrade where gradeSystemid = ? ORDER BY Index_";
                    DataTable dt;
                    DbInfo dbInfo = new DbInfo();
                    dbInfo.RunSelectCommand(sql,out dt,DbUtils.MakeGuidInParam("", this.GradeSystemID));
                    ArrayList resultList = new ArrayList(dt.Rows.Count);
                    foreach (DataRow tmpRow in dt.Rows) {
                        // Grade(DataRow) reads the ID column, so this select must keep returning
                        // it.
                        Grade grade = new Grade(tmpRow);
                        resultList.Add(grade);
                    }
                    return resultList;
                }
                return new ArrayList();
            }
        }

        /// <summary>
        /// 按组织编码范围得到职等体系
        /// </summary>
        /// <param name="rangs"></param>
        /// <returns></returns>
        public static ArrayList GradeSystemList(string[] rangs) {
            // Builds one LIKE clause per prefix, joined with OR. For rangs {"01","02"} the filter
            // is " AND ( ( Code Like ? ) OR ( Code Like ? ) )", with patterns 01% and 02%. A null
            // array throws NullReferenceException at rangs.Length.
            string filter = "";
            ArrayList firstParams = new ArrayList();
            ArrayList secondParams = new ArrayList();
            for (int i = 0; i < rangs.Length; i++)
            {
                if (i == 0)
                {
                    filter = " AND ( ";
                }
                else
                {
                    filter += " OR ";
                }
                filter = filter + " ( Code Like ? ) ";
                string pattern = rangs[i] + "%";
                // Two identical parameter lists are built because the filter text is pasted into
                // both halves of the UNION, and each half needs its own set.
                firstParams.Add(DbUtils.MakeVarCharInParam("", pattern, pattern.Length));
                secondParams.Add(DbUtils.MakeVarCharInParam("", pattern, pattern.Length));
            }
            if (filter != "")
            {
                filter += ")";
            }
            else
            {
                // With no prefixes the filter is a condition that is always true, so no unit code
                // restricts the result.
                filter = " AND (1<>2)";
            }

            // The filter follows the last join's ON clause and there is no WHERE, so its AND
            // extends the join condition on org_unit c. The second half keeps only companies and
            // grade systems whose reference flags are 0, and UNION drops rows found by both
            // halves.
            string strSql = @"
					SELECT a.*,c.name as GradeSystemName FROM ORG_JobGradeSystem a
						inner join ORG_BusinessGroup b on a.PositionSystemKey = b.PositionSytemKey
						inner join org_unit c on b.unitid = c.id " + filter + @"
					union
					SELECT a.*,c.name as GradeSystemName FROM ORG_JobGradeSystem a
						inner join ORG_Company b on a.PositionSystemKey = b.PositionSystemKey and b.IsReferrence_ps=0 and a.IsReferrence_gs=0
						inner join org_unit c on b.unitid = c.id " + filter;

            // First-half parameters go before second-half ones, matching the order of the ?
            // placeholders in the text.
            firstParams.AddRange(secondParams);
            // ToArray with a type requires every element to be an IDbDataParameter; otherwise it
            // throws InvalidCastException.
            IDbDataParameter[] parameters = (IDbDataParameter[])firstParams.ToArray(typeof(IDbDataParameter));

            DataTable dt;
            DbInfo dbInfo = new DbInfo();
            dbInfo.RunSelectCommand(strSql, out dt, parameters);
            ArrayList resultList = new ArrayList(dt.Rows.Count);
            foreach (DataRow tmpRow in dt.Rows)
            {
                GradeSystem tg = new GradeSystem(tmpRow);
                resultList.Add(tg);
            }
            return resultList; 
        }

        /// <summary>
        /// 不提交，由外部事务提交
        /// </summary>
        /// <param name="positionSystemKey"></param>
        public static void CreateGradeSystem(Guid positionSystemKey) {
            GradeDB.CreateGradeSystem(positionSystemKey);
        }
        /// <summary>
        /// 职务系统 引用
        /// </summary>
        /// <param name="positionSystemKey">被引用的职务系统</param>
        /// <param name="refPositionSystemKey">新的职务系统</param>
        public static void RefGradeSystem(Guid positionSystemKey,Guid refPositionSystemKey, Guid unitid) {
            GradeDB.RefGradeSystem(positionSystemKey, refPositionSystemKey,unitid);
        }

        /// <summary>
        /// 由职务体系查找被引用的职务体系
        /// </summary>
        /// <param name="jobSystemKey"></param>
        public static OrganizationalUnit GetOrgUnitByJobSystemKey(Guid jobSystemKey) {
            //职务体系只有公司和组织下面的会被引用
            string sql = "Select UnitID From org_company Where PositionSystemKey = ? AND IsReferrence_PS = 0";
            DataTable dt;
            // Looks first for a company that uses its own position system (IsReferrence_PS = 0);
            // when several match, the first row wins.
            DbUtils.RunSelectCommand(sql, out dt,DbUtils.MakeGuidInParam("", jobSystemKey));
            if(dt.Rows.Count > 0) {
                OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(new Guid(dt.Rows[0]["UnitID"].ToString()));
                return ou;
            }
            // The second lookup goes to a business group with that key, and this query has no
            // reference-flag condition.
            sql = "Select UnitID From org_businessgroup Where PositionSytemKey = ?";
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("", jobSystemKey));
            if(dt.Rows.Count > 0) {
                OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(new Guid(dt.Rows[0]["UnitID"].ToString()));
                return ou;
            }
            // When neither table holds the key, a plain Exception is thrown instead of returning
            // null.
            throw new Exception("reference unit is null!");
        }

        /// <summary>
        /// 通过组织gaid时进入职等管理界面操作职等时，此时只处理本单位对应和引用关系所对应的职等视图，其他存在引用关系的职等不处理
        /// </summary>
        /// <param name="jobSystemKey"></param>
        public static GradeSystem GetGradeSystem(Guid jobSystemKey) {
            // A null row from GradeDB makes the constructor throw ArgumentNullException.
            DataRow dr = GradeDB.GetGradeSystem(jobSystemKey);
            GradeSystem gs = new GradeSystem(dr);
            return gs;
        }
    }

    /// <summary>
    /// Typed array-backed list with ArrayList-like members. Items occupy m_array[0..m_count-1], and
    /// slots beyond m_count are spare capacity. Every change raises m_version so that enumerators
    /// can detect modification.
    /// </summary>
    [Serializable]
    public class ContractCategoryCollection :
        System.Collections.IList,
        System.Collections.ICollection,
        System.Collections.IEnumerable,
        System.ICloneable
    {
        #region Private Implementation (System.Array wrapper)

        /// <summary>
        /// Capacity used by the parameterless constructor, by Clear, and when growing from a
        /// zero-length array.
        /// </summary>
        private const int DEFAULT_CAPACITY = 16;

        private ContractCategory[] m_array;
        /// <summary>
        /// Number of live items; never more than m_array.Length.
        /// </summary>
        private int m_count = 0;
        /// <summary>
        /// Change counter copied by each enumerator; any difference makes MoveNext throw.
        /// </summary>
        private int m_version = 0;

        #endregion

        #region Construction

        public static ContractCategoryCollection Synchronized(
                                                        ContractCategoryCollection list)
        {
            if (list == null)
            {
                throw new System.ArgumentNullException("list");
            }
            // The wrapper keeps a reference to the given list rather than copying it, so both see
            // the same items.
            return new SyncContractCategoryCollection(list);
        }
        public static ContractCategoryCollection ReadOnly(
                                                        ContractCategoryCollection list)
        {
            if (list == null)
            {
                throw new System.ArgumentNullException("list");
            }
            return new ReadOnlyContractCategoryCollection(list);
        }

        public ContractCategoryCollection() 
        {
            m_array = new ContractCategory[DEFAULT_CAPACITY];
        }
        public ContractCategoryCollection(int capacity)
        {
            // Capacity 0 is allowed, and the first Add then grows the array to DEFAULT_CAPACITY; a
            // negative value throws OverflowException from the array allocation.
            m_array = new ContractCategory[capacity];
        }
        public ContractCategoryCollection(ContractCategoryCollection c)
        {
            // The array is sized exactly to c.Count, but AddRange grows on equality. Copying 5
            // items therefore ends with capacity 10, and copying an empty list ends with 16. A
            // null argument throws NullReferenceException.
            m_array = new ContractCategory[c.Count];
            AddRange(c);
        }
        public ContractCategoryCollection(ContractCategory[] a)
        {
            m_array = new ContractCategory[a.Length];
            AddRange(a);
        }

        #endregion

        #region Operations (type-safe ICollection)

        public virtual int Count
        {
            get
            {
                return m_count; 
            }
        }

        public virtual void CopyTo(ContractCategory[] array)
        {
            this.CopyTo(array, 0);
        }
        public virtual void CopyTo(ContractCategory[] array, int start)
        {
            // Room left is array.Length - start, since GetUpperBound(0) + 1 is the length of a
            // zero-based array. A 10-slot array with start 4 holds 6 items, so copying 7 throws
            // ArgumentException.
            if (m_count > array.GetUpperBound(0) + 1 - start)
            {
                throw new System.ArgumentException("Destination array was not long enough.");        
            }
                    
            // Only the live items are copied; spare slots are not.
            Array.Copy(m_array, 0, array, start, m_count);
        }

        public virtual bool IsSynchronized
        {
            get 
            { 
                // Array.IsSynchronized is false for arrays, so the base list never reports itself
                // synchronized.
                return m_array.IsSynchronized; 
            }
        }

        public virtual object SyncRoot
        {
            get
            { 
                // Array.SyncRoot is the array itself, so this returns the current backing array,
                // which Clear and capacity changes replace.
                return m_array.SyncRoot; 
            }
        }

        #endregion

        #region Operations (type-safe IList)

        public virtual ContractCategory this[int index]
        {
            get
            {
                ValidateIndex(index); // throws
                return m_array[index];
            }
            set
            {
                ValidateIndex(index); // throws
                // Replacing an item counts as a change, so an enumerator in progress fails on its
                // next MoveNext.
                ++m_version;
                m_array[index] = value; 
            }
        }

        public virtual int Add(ContractCategory item)
        {
            if (m_count == m_array.Length)
            {
                EnsureCapacity(m_count + 1); 
            }
                    
            m_array[m_count] = item;
            m_version++;

            // Returns the new item's index. With 3 items, the new item lands in slot 3, 3 is
            // returned, and the count becomes 4.
            return m_count++;
        }

        public virtual void Clear()
        {
            ++m_version;

            // Replaces the array rather than clearing it, so capacity drops back to
            // DEFAULT_CAPACITY.
            m_array = new ContractCategory[DEFAULT_CAPACITY]; 
                    
            m_count = 0;
        }

        public virtual object Clone()
        {
            // The clone is sized to Count, filled through the virtual CopyTo, and given the same
            // version. Called on a synchronized or read-only wrapper, these calls reach the
            // wrapped list, so the result is a plain writable list. Items are copied by
            // Array.Copy, not cloned themselves.
            ContractCategoryCollection newColl = new ContractCategoryCollection(this.Count);
            this.CopyTo(newColl.m_array, 0);
            // The new array has exactly Count slots, so its length equals the number of items
            // copied.
            newColl.m_count = newColl.m_array.Length;
            newColl.m_version = m_version;
            
            return newColl;
        }

        public virtual bool Contains(ContractCategory item)
        {
            // Linear scan of the live items, calling each stored item's Equals with the argument.
            for (int i=0; i != m_count; ++i) 
            {
                if (m_array[i].Equals(item))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual int IndexOf(ContractCategory item)
        {
            // Returns the position of the first match, so duplicates after it are never reported;
            // -1 when nothing matches.
            for (int i=0; i != m_count; ++i) 
            {
                if (m_array[i].Equals(item))
                {
                    return i;
                } 
            }
            return -1;
        }

        public virtual void Insert(int index, ContractCategory item)
        {
            // The index may equal Count, which appends; anything beyond throws
            // ArgumentOutOfRangeException.
            ValidateIndex(index, true); // throws
                  
            if (m_count == m_array.Length)
            {
                EnsureCapacity(m_count + 1); 
            }

            if (index < m_count) 
            {
                // Shifts the tail right by one. With 4 items, inserting at 1 moves slots 1..3 to
                // 2..4 before the new item goes into slot 1.
                Array.Copy(m_array, index, m_array, index + 1, m_count - index);
            }

            m_array[index] = item;
            m_count++;
            m_version++;
        }
                
        public virtual void Remove(ContractCategory item)
        {
            // An item that is not found throws ArgumentException. The version is raised here and
            // again in RemoveAt.
            int i = IndexOf(item);
            if (i < 0)
            {
                throw new System.ArgumentException("Cannot remove the specified item because it was not found in the specified Collection.");    
            }

            ++m_version;
            RemoveAt(i);            
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index); // throws

            // The count drops first, so m_count - index is the number of items after the removed
            // one. With 5 items, removing index 1 copies slots 2..4 onto 1..3.
            m_count--;

            if (index < m_count) 
            {
                Array.Copy(m_array, index + 1, m_array, index, m_count - index);
            }

            // We can't set the deleted entry equal to null, because it might be a value type.
            // Instead, we'll create an empty single-element array of the right type and copy it 
            // over the entry we want to erase.
            ContractCategory[] temp = new ContractCategory[1];
            // After the shift, slot m_count holds a leftover copy of the former last item, and
            // this overwrites it.
            Array.Copy(temp, 0, m_array, m_count, 1);
            m_version++;
        }

        public virtual bool IsFixedSize
        {
            get 
            { 
                return false; 
            }   
        }

        public virtual bool IsReadOnly
        {
            get 
            { 
                return false; 
            }   
        }

        #endregion

        #region Operations (type-safe IEnumerable)

        public virtual IContractCategoryCollectionEnumerator GetEnumerator()
        {
            // The enumerator takes a snapshot of m_version now, so any later change makes it
            // throw.
            return new Enumerator(this);
        }
                
        #endregion

        #region Public helpers (just to mimic some nice features of ArrayList)

        public virtual int Capacity
        {
            get
            {
                return m_array.Length; 
            }
            set
            {
                // Requests below the item count are raised to it, so capacity never drops under
                // Count.
                if (value < m_count)
                {
                    value = m_count;
                }

                if (value != m_array.Length) 
                {
                    // A non-positive value only gets here when the list is empty, and it resets
                    // the array to DEFAULT_CAPACITY. TrimToSize on an empty 32-slot list therefore
                    // leaves 16 slots, not 0.
                    if (value > 0) 
                    {
                        ContractCategory[] temp = new ContractCategory[value]; 
                                
                        // Only the live items move to the new array.
                        Array.Copy(m_array, temp, m_count);
                        m_array = temp;
                    }
                    else 
                    {
                        m_array = new ContractCategory[DEFAULT_CAPACITY];
                    }
                }
            }
        }

        public virtual int AddRange(ContractCategoryCollection x)
        {
            // Grows when the result would reach or pass the current length, so even an exact fit
            // allocates a larger array.
            if ((m_count + x.Count) >= m_array.Length)
            {
                EnsureCapacity(m_count + x.Count); 
            }

            // Copies through x's CopyTo, so a wrapper argument contributes the wrapped items.
            x.CopyTo(m_array, m_count);
            // x.Count is read after the copy but before m_count changes, so adding the list to
            // itself doubles it.
            m_count += x.Count;
            m_version++;

            // Returns the new count, not the index of the first added item.
            return m_count;
        }

        public virtual int AddRange(ContractCategory[] x)
        {
            // A null array throws NullReferenceException here; growth follows the same rule as the
            // collection overload.
            if ((m_count + x.Length) >= m_array.Length)
            {
                EnsureCapacity(m_count + x.Length);
            }

            Array.Copy(x, 0, m_array, m_count, x.Length);
            m_count += x.Length;
            m_version++;

            return m_count;
        }

        public virtual void TrimToSize()
        {
            // Goes through the Capacity setter, so an empty list ends with DEFAULT_CAPACITY slots.
            this.Capacity = m_count;
        }
                
        #endregion

        #region Implementation (helpers)

        private void ValidateIndex(int i)
        {
            ValidateIndex(i, false);
        }
        private void ValidateIndex(int i, bool allowEqualEnd)
        {
            // Valid indexes are 0..Count-1, or 0..Count when allowEqualEnd is true, which Insert
            // uses. On an empty list max is -1, so every get, set and RemoveAt throws.
            int max = (allowEqualEnd) ? (m_count) : (m_count-1);
            if (i < 0 || i > max)
            {
                throw new System.ArgumentOutOfRangeException("Index was out of range.  Must be non-negative and less than the size of the collection.", (object)i, "Specified argument was out of the range of valid values.");
            }
        }

        private void EnsureCapacity(int min)
        {
            // Doubles the current length, starts at DEFAULT_CAPACITY from zero, and takes min if
            // that is larger. A 16-slot list needing 40 gets 40; needing 20 it gets 32.
            int newCapacity = ((m_array.Length == 0) ? 
                            DEFAULT_CAPACITY : m_array.Length * 2);
            if (newCapacity < min) 
            {
                newCapacity = min;
            }

            this.Capacity = newCapacity;
        }

                #endregion
        #region Explicit interface implementation (ICollection, IList and IEnumerable typeunsafe helpers)

        void System.Collections.ICollection.CopyTo(System.Array array, int start)
        {
            // Throws InvalidCastException when the target is not a ContractCategory array.
            this.CopyTo((ContractCategory[])array, start);
        }

        object System.Collections.IList.this[int i]
        {
             get
             {
                return this[i]; 
             }
            set
            {
                // A value of another type throws InvalidCastException before the typed setter
                // checks the index.
                this[i] = (ContractCategory)value; 
            }
        }

        int System.Collections.IList.Add(object x)
        {
            return(this.Add(((ContractCategory)x)));
        }

        bool System.Collections.IList.Contains(object x)
        {
            return(this.Contains(((ContractCategory)x)));
        }

        int System.Collections.IList.IndexOf(object x)
        {
            return(this.IndexOf(((ContractCategory)x)));
        }

        void System.Collections.IList.Insert(int pos, object x)
        {
            this.Insert(pos, ((ContractCategory)x));
        }

        void System.Collections.IList.Remove(object x)
        {
            this.Remove(((ContractCategory)x));
        }

        void System.Collections.IList.RemoveAt(int pos)
        {
            this.RemoveAt(pos);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The cast holds because Enumerator implements IEnumerator, and the wrappers also hand
            // back the wrapped list's Enumerator.
            return (System.Collections.IEnumerator)(this.GetEnumerator());
        }
                #endregion
        #region Private Enumerator class (could be implemented publicly)

        /// <summary>
        /// Walks the collection by index through its indexer and fails once the collection's
        /// m_version differs from the value captured at creation.
        /// </summary>
        private class Enumerator : System.Collections.IEnumerator, IContractCategoryCollectionEnumerator
        {
            #region Implementation (data)

            private ContractCategoryCollection m_collection;
            private int m_index;
            private int m_version;

            #endregion
            #region Construction

            internal Enumerator(ContractCategoryCollection tc)
            {
                m_collection = tc;
                // Starts before the first item, so Current throws ArgumentOutOfRangeException
                // until MoveNext has returned true.
                m_index = -1;
                m_version = tc.m_version;
            }

            #endregion
            #region Operations (type-safe IEnumerator)

            public ContractCategory Current
            {
                get 
                { 
                    // Goes through the bounds-checked indexer, so reading past the end also throws
                    // ArgumentOutOfRangeException; no version check happens here.
                    return m_collection[m_index];
                }
            }

			public bool MoveNext() {
				// The version check comes before the step, so a modification throws even on the
				// call that would end the walk.
				if (m_version != m_collection.m_version) {
					throw new System.InvalidOperationException("Collection was modified; enumeration operation may not execute.");               
				}
				++m_index;
				return (m_index < m_collection.Count);
			}
			

            public void Reset()
            {
                // Only rewinds. The version snapshot stays, so an enumerator of a changed
                // collection keeps throwing after Reset.
                m_index = -1;                
            }

            #endregion
        
            #region Explicit interface implementation (type-unsafe IEnumerator)

            object System.Collections.IEnumerator.Current
            {
                get 
                { 
                    return Current; 
                }
            }
			#endregion
        }

        #endregion
        #region Private SyncContractCategoryCollection class (could be implemented publicly)

        /// <summary>
        /// Locking view: every overridden member locks on the wrapped list's SyncRoot, captured at
        /// construction, and forwards the call. Inherited members that are not overridden run the
        /// base code. For example, TrimToSize passes the wrapper's own count of 0 to the overridden
        /// Capacity setter, and the wrapped list raises that to its item count, so the wrapped list
        /// is trimmed.
        /// </summary>
        private class SyncContractCategoryCollection : ContractCategoryCollection
        {
            #region Implementation (data)

            private ContractCategoryCollection m_collection;
            private object m_root;

            #endregion
            #region Construction

            internal SyncContractCategoryCollection(ContractCategoryCollection list) 
            { 
                // The root is fixed here, so callers locking on this wrapper's SyncRoot share the
                // wrapper's lock object.
                m_root = list.SyncRoot; 
                m_collection = list; 
            }

            #endregion
            #region Type-safe ICollection

            public override void CopyTo(ContractCategory[] array)
            {
                lock (this.m_root)
                {
                    m_collection.CopyTo(array);
                }
            }
            public override void CopyTo(ContractCategory[] array, int start)
            {
                lock (this.m_root)
                {
                    m_collection.CopyTo(array, start);
                }
            }
            public override int Count
            {
                get 
                { 
                    lock (this.m_root)
                    {
                        return m_collection.Count;
                    }
                }
            }

            public override bool IsSynchronized
            {
                get 
                { 
                    // Always true for this view, whatever the wrapped list reports.
                    return true; 
                }
            }

            public override object SyncRoot
            {
                get 
                { 
                    return this.m_root;
                }
            }
            #endregion
            #region Type-safe IList

            public override ContractCategory this[int i]
            {
                get
                {
                    lock (this.m_root)
                    {
                        return m_collection[i]; 
                    }
                }
                set
                {
                    lock (this.m_root)
                    {
                        m_collection[i] = value; 
                    }
                }
            }

            public override int Add(ContractCategory x)
            {
                lock (this.m_root)
                {
                    return m_collection.Add(x); 
                }
            }

            public override void Clear()
            {
                lock (this.m_root)
                {
                    m_collection.Clear();
                }
            }

            public override bool Contains(ContractCategory x)
            {
                lock (this.m_root)
                {
                    return m_collection.Contains(x);
                }
            }

            public override int IndexOf(ContractCategory x)
            {
                lock (this.m_root)
                {
                    return m_collection.IndexOf(x);
                }
            }

            public override void Insert(int pos, ContractCategory x)
            {
                lock (this.m_root)
                {
                    m_collection.Insert(pos, x);
                }
            }

            public override void Remove(ContractCategory x)
            {
                lock (this.m_root)
                {
                    m_collection.Remove(x);
                }
            }

            public override void RemoveAt(int pos)
            {
                lock (this.m_root)
                {
                    m_collection.RemoveAt(pos);
                }
            }

            public override bool IsFixedSize
            {
                get 
                { 
                    return m_collection.IsFixedSize; 
                }   
            }

            public override bool IsReadOnly
            {
                get 
                { 
                    return m_collection.IsReadOnly; 
                }   
            }
            #endregion
            #region Type-safe IEnumerable

            public override IContractCategoryCollectionEnumerator GetEnumerator()
            {
                // The lock covers only creating the enumerator. Iteration afterwards runs
                // unlocked, and the enumerator checks the wrapped list's version.
                lock (this.m_root)
                {
                    return m_collection.GetEnumerator();
                }
            }
            #endregion
            #region Public Helpers
            
            // (just to mimic some nice features of ArrayList)
            //
            public override int Capacity
            {
                get 
                { 
                    lock (this.m_root)
                    {
                        return m_collection.Capacity; 
                    }
                }
                set
                {
                    lock (this.m_root)
                    {
                        m_collection.Capacity = value; 
                    }
                }
            }

            public override int AddRange(ContractCategoryCollection x)
            {
                lock (this.m_root)
                {
                    return m_collection.AddRange(x); 
                }
            }

            public override int AddRange(ContractCategory[] x)
            {
                lock (this.m_root)
                {
                    return m_collection.AddRange(x); 
                }
            }

            #endregion
        }

        #endregion
        #region Private ReadOnlyContractCategoryCollection class (could be implemented publicly)

        /// <summary>
        /// Read-only view over the same list, not a copy. Reads forward to it; every mutator, the
        /// Capacity setter and so TrimToSize throw NotSupportedException. Changes made through the
        /// original list still show through this view.
        /// </summary>
        private class ReadOnlyContractCategoryCollection : ContractCategoryCollection
        {
            #region Implementation (data)

            private ContractCategoryCollection m_collection;

            #endregion
            #region Construction

            internal ReadOnlyContractCategoryCollection(ContractCategoryCollection list) 
            { 
                m_collection = list; 
            }

            #endregion
            #region Type-safe ICollection

            public override void CopyTo(ContractCategory[] array)
            {
                m_collection.CopyTo(array);
            }
            public override void CopyTo(ContractCategory[] array, int start)
            {
                m_collection.CopyTo(array, start);
            }
            public override int Count
            {
                get 
                { 
                    return m_collection.Count;
                }
            }

            public override bool IsSynchronized
            {
                get 
                { 
                    return m_collection.IsSynchronized;
                }
            }

            public override object SyncRoot
            {
                get 
                { 
                    return m_collection.SyncRoot;
                }
            }
            #endregion
            #region Type-safe IList

            public override ContractCategory this[int i]
            {
                get
                {
                    return m_collection[i];
                }
                set
                {
                    throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
                }
            }

            public override int Add(ContractCategory x)
            {
                throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
            }

            public override void Clear()
            {
                throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
            }

            public override bool Contains(ContractCategory x)
            {
                return m_collection.Contains(x);
            }

            public override int IndexOf(ContractCategory x)
            {
                return m_collection.IndexOf(x);
            }

            public override void Insert(int pos, ContractCategory x)
            {
                throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
            }

            public override void Remove(ContractCategory x)
            {
                throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
            }

            public override void RemoveAt(int pos)
            {
                throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
            }

            public override bool IsFixedSize
            {
                get 
                { 
                    // Reports fixed size even though the wrapped list can still grow through its
                    // own reference.
                    return true; 
                }   
            }

            public override bool IsReadOnly
            {
                get 
                { 
                    return true; 
                }   
            }
            #endregion
            #region Type-safe IEnumerable

            public override IContractCategoryCollectionEnumerator GetEnumerator()
            {
                // Returns the wrapped list's enumerator, so writes to the original during a walk
                // still make it throw.
                return m_collection.GetEnumerator();
            }
            #endregion
            #region Public Helpers
            
            // (just to mimic some nice features of ArrayList)
            //
            public override int Capacity
            {
                get 
                { 
                    return m_collection.Capacity; 
                }
                set
                {
                    throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
                }
            }

            public override int AddRange(ContractCategoryCollection x)
            {
                throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
            }

            public override int AddRange(ContractCategory[] x)
            {
                throw new System.NotSupportedException("This is a Read Only Collection and can not be modified");  
            }

            #endregion
        }

        #endregion

        #region Nested enumerator class (could be some public interface)

        /// <summary>
        /// Typed counterpart of IEnumerator returned by GetEnumerator, so foreach over the
        /// collection yields ContractCategory items without casts.
        /// </summary>
        public interface IContractCategoryCollectionEnumerator
        {
            #region Operations (type-safe enumerator)

            ContractCategory Current
            {
                get; 
            }

			bool MoveNext();
			

            void Reset();

            #endregion
        }

        #endregion
}
}

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 职等。
	/// </summary>	
	public class Grade 
	{
		// 职等编号。
		private Guid m_id;
		// 查询结果缓存。
		private DataRow RowCache;

		/// <summary>
		/// 初始化Grade类的新实例。
		/// </summary>		
		public Grade(Guid id)
		{
			// Guid.Empty is rejected with ArgumentNullException before any database read.
			if (id == Guid.Empty) 
			{
				throw new ArgumentNullException();
			}

			// If GradeDB.GetGrade returns null, the properties return null, 0 or Guid.Empty, while
			// ID still returns this id.
			m_id = id;
						// 一次获取这个职等的所有数据，缓存起来，这样客户端可以即时展示获取的信息。
			RowCache = GradeDB.GetGrade(id);
		}

		/// <summary>
		/// 初始化Grade类的新实例。
		/// </summary>		
		public Grade(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}

			RowCache = row;
			// The ID column must hold a Guid, or unboxing throws InvalidCastException. The row is
			// kept as given and never re-read.
			m_id = (Guid)row["ID"];
		}

		/// <summary>
		/// 得到职等编号。
		/// </summary>		
		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// 得到名称。
		/// </summary>		
		public string Name
		{
			get
			{
				if (this.RowCache != null)
				{
					// A DBNull Name throws InvalidCastException rather than returning null.
					return (string)this.RowCache["Name"];
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// 得到编码。
		/// </summary>		
		public int Index
		{
			get
			{
				if (this.RowCache != null)
				{
					// Unboxing needs a column of type Int32 exactly; any other numeric type throws
					// InvalidCastException.
					return (int)this.RowCache["Index_"];
				}
				else
				{
					return 0;
				}
			}
		}
        /// <summary>
        /// 职类体系
        /// </summary>
        public Guid PositionSystemKey
        {
            get
            {
                if (this.RowCache != null)
                {
                    return (Guid)this.RowCache["PositionSystemKey"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }
        public Guid GradeSystemID
        {
            get
            {
                if (this.RowCache != null)
                {
                    return (Guid)this.RowCache["GradeSystemID"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }
        
        public ArrayList JobLevels
        {
            get
            {
                // Queries GradeDB.GetJobLevels with this grade's ID on every read; nothing is
                // cached.
                DataTable table = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.GradeDB.GetJobLevels(this.ID);

                ArrayList al = new ArrayList(table.Rows.Count);
                foreach (DataRow row in table.Rows)
                {
                    JobLevel a = new JobLevel(row);
                    al.Add(a);
                }
                return al;
            }
        }
        public static bool Exists(Guid id)
        {
            return GradeDB.Exists(id);
        }
        /// <summary>
        /// 存在名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool ExistsName(string name, Guid GradeSystemID)
        {
            return GradeDB.ExistsName(name, GradeSystemID);
        }

        public static Guid Create(Guid positionSystemKey, string name, int index, Guid GradeSystemID)
        {
            // GradeDB takes index before name, the reverse of this method's parameter order.
            return GradeDB.Create(positionSystemKey, index, name, GradeSystemID);
        }

        public static void Delete(Guid id)
        {
            // Delete and DeleteGrade both go to GradeDB.Quash; this one takes any id, while
            // DeleteGrade uses the instance's own.
            GradeDB.Quash(id);
        }

        public void DeleteGrade()
        {
            GradeDB.Quash(m_id);
            
        }
        public void Update(Guid id,string name ,int index )
        {
            // Updates the row for the id argument, which need not be this instance's ID. RowCache
            // is left as it was, so Name and Index keep showing the old values.
            GradeDB.Update(id, index,name );
        }

        public static ArrayList List(bool isDesc)
        {
            // Each row from GradeDB.List must carry an ID column for the Grade constructor.
            DataTable table = GradeDB.List(isDesc);

            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }
        
        /// <summary>     
        /// 按公司ID取级别组类别列表   
        /// </summary>    
        /// <returns></returns>     
        public static ArrayList List(bool isDesc ,Guid unitid)
        {
            string sql_Select;
            // The sort direction is appended after the text, which ends in ORDER BY Index_ plus
            // whitespace, so isDesc true gives ORDER BY Index_ desc.
            string sql_Desc = isDesc ? " desc" : " asc";

            OrganizationalUnit organizationalUnit = OrganizationalUnit.GetOrganizationalUnit(unitid);
            // Units other than companies are matched through ORG_BusinessGroup, and companies
            // through ORG_Company.
            if (organizationalUnit.Category != OrganizationalUnitCategory.Company)
            {
                sql_Select = @"
					SELECT a.* FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						inner join ORG_BusinessGroup c on  b.PositionSystemKey = c.PositionSytemKey 
						WHERE a.isdelete=0 and c.unitid= ?
						ORDER BY Index_
					";
            }
            else
            {
                sql_Select = @"
					SELECT a.* FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						inner join ORG_Company c on b.PositionSystemKey = c.PositionSystemKey 
						WHERE a.isdelete=0 and c.unitid = ?
						ORDER BY Index_
					";
            }
            DataTable table;
            
            DbInfo dbInfo = new DbInfo();

            dbInfo.RunSelectCommand(sql_Select + sql_Desc, out table,
                                        DbUtils.MakeGuidInParam("", unitid));
            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }

        public static ArrayList GetListByPositionSystemKey(bool isDesc, Guid PositionSystemKey)
        {
            string sql_Select;
            // Same ordering scheme as List(bool, Guid), filtered only by position system key and
            // isdelete=0.
            string sql_Desc = isDesc ? " desc" : " asc";

            sql_Select = @"
					SELECT a.* FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						WHERE a.isdelete=0 and b.PositionSystemKey = ?
						ORDER BY Index_
					";
            DataTable table;

            DbInfo dbInfo = new DbInfo();

            dbInfo.RunSelectCommand(sql_Select + sql_Desc, out table,
                                        DbUtils.MakeGuidInParam("", PositionSystemKey));
            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }
        public static DataTable GetGradeList(Guid positionSystemKey)
        {
            // Returns only ID, Name and IsDelete, always ascending by Index_. Because the filter
            // includes isdelete=0, every returned IsDelete is 0.
            string sqlSelect = @"
					SELECT a.ID,a.Name,a.IsDelete FROM ORG_JobGrade a
						inner join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
						WHERE a.isdelete=0 and b.PositionSystemKey = ?
						ORDER BY Index_
            ";
            DbInfo dbInfo = new DbInfo();
            DataTable dtGrade;
            dbInfo.RunSelectCommand(sqlSelect, out dtGrade, DbUtils.MakeGuidInParam("", positionSystemKey));

            return dtGrade;
        }
         /// <summary>     
        /// 按职类ID取级别组类别列表   
        /// </summary>    
        /// <returns></returns>     
        public static ArrayList GetListByJobID(bool isDesc, Guid JobID)
        {
            string sql_Select;
            // Reaches grades from a job through its category's position system key; the sort
            // direction is appended after ORDER BY a.Index_.
            string sql_Desc = isDesc ? " desc" : " asc";

            sql_Select = @"
					select a.* from ORG_JobGrade a
							join ORG_JobGradeSystem b on a.GradeSystemID = b.GradeSystemID
							join ORG_JobCategory c on c.PositionSystemKey = b.PositionSystemKey
							join ORG_Job d on c.id = d.JobCategoryID
							where a.IsDelete = 0 And d.id = ?
						ORDER BY a.Index_
					";
            DataTable table;

            DbInfo dbInfo = new DbInfo();

            dbInfo.RunSelectCommand(sql_Select + sql_Desc, out table,
                                        DbUtils.MakeGuidInParam("", JobID));
            ArrayList al = new ArrayList(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Grade a = new Grade(row);
                al.Add(a);
            }
            return al;
        }

         public static DataTable GetListByCompanyID(bool isDesc, Guid unitID,string[] rangs)
         {
             string sql_Select;
             string sql_Desc = isDesc ? " desc" : " asc";
             // Rows from GradeControl.GetDisabledGrades are read below through their
             // gradesystemid, minIndex and maxIndex columns.
             DataTable dt = GradeControl.GetDisabledGrades(unitID.ToString(), rangs);
             if ((dt != null) && (dt.Rows.Count > 0))
             {
                 Guid gradeID = GetGradeSystemID(unitID);
                 // Finds the disabled range for this unit's grade system by comparing the Guid's
                 // text in a DataTable filter expression.
                 DataRow[] drs = dt.Select("gradesystemid = '" + gradeID.ToString () + "'");
                 if (drs.Length > 0)
                 {
                     // BETWEEN includes both ends, so with minIndex 3 and maxIndex 5, grades 3, 4
                     // and 5 are left out. Only the first matching row's range is used.
                     sql_Select = @"
					select * from ORG_JobGrade where isdelete=0 and (index_ not between ? and ?) and (gradesystemid = ?)
						ORDER BY Index_
					";
                     DbInfo dbInfo = new DbInfo();
                     // dt is overwritten with the grade query result, and that table is what the
                     // method returns.
                     dbInfo.RunSelectCommand(sql_Select + sql_Desc, out dt,
                                              DbUtils.MakeInt32InParam("firstIndex", int.Parse(drs[0]["minIndex"].ToString())),
                                              DbUtils.MakeInt32InParam("lastIndex", int.Parse(drs[0]["maxIndex"].ToString())),
                                              DbUtils.MakeGuidInParam("GradeSystemID", gradeID));
                 }
                 else
                 {
                     sql_Select = @"
					select * from ORG_JobGrade where  isdelete=0 and (gradesystemid = ?)
						ORDER BY Index_
					";
                     DbInfo dbInfo = new DbInfo();
                     dbInfo.RunSelectCommand(sql_Select + sql_Desc, out dt,
                             DbUtils.MakeGuidInParam("GradeSystemID", gradeID));


                 }
             }
             else
             {
                 // Without disabled rows, every non-deleted grade of the unit's grade system is
                 // returned.
                 Guid gradeID = GetGradeSystemID(unitID);
                 sql_Select = @"
					select * from ORG_JobGrade where  isdelete=0 and (gradesystemid = ?)
						ORDER BY Index_
					";
                 DbInfo dbInfo = new DbInfo();
                 dbInfo.RunSelectCommand(sql_Select + sql_Desc, out dt,
                         DbUtils.MakeGuidInParam("GradeSystemID", gradeID));
             }
             return dt;

         }
        public static Guid GetGradeSystemID(Guid unitid)
         {
             string sql_Select;
             
             OrganizationalUnit organizationalUnit = OrganizationalUnit.GetOrganizationalUnit(unitid);
             // Same company or business-group split as List(bool, Guid). The first row's
             // GradeSystemID is returned, or Guid.Empty when no row matches.
             if (organizationalUnit.Category != OrganizationalUnitCategory.Company)
             {
                  sql_Select = @"
					SELECT GradeSystemID FROM  ORG_JobGradeSystem b 
						inner join ORG_BusinessGroup c on  b.PositionSystemKey = c.PositionSytemKey 
						WHERE  c.unitid= ?
					";
             }
             else
             {
                 sql_Select = @"
					SELECT GradeSystemID FROM  ORG_JobGradeSystem b 
						inner join ORG_Company c on  b.PositionSystemKey = c.PositionSystemKey 
						WHERE  c.unitid= ?
					";
             }
             DataTable table;

             DbInfo dbInfo = new DbInfo();

             dbInfo.RunSelectCommand(sql_Select , out table,
                                         DbUtils.MakeGuidInParam("", unitid));
             if (table != null && table.Rows.Count != 0)
             {
                 return new Guid(table.Rows[0]["GradeSystemID"].ToString());
             }
             else
             { 
                 return Guid.Empty;
             }
         }
		/// <summary>     
		/// 获取记录该职等序列是公司体系的公司还是职类体系的职类ID  
		/// </summary>    
		/// <returns></returns>    
		public static Guid GetRefUnitID(Guid GradeSystemID)
		{
			// 当前是公司体系，则先返回公司的ID.
			string sql = @"
					select a.* from org_company a 
							join ORG_JobGradeSystem b on b.PositionSystemKey = a.PositionSystemKey and b.IsReferrence_gS = 0
							where a.IsReferrence_PS = 0 and b.GradeSystemID = ?
					";
			DataTable table;
			DbInfo dbInfo = new DbInfo();
			// First checks for a company that uses its own position system and grade system, with
			// both reference flags 0; the first row's unitid wins.
			dbInfo.RunSelectCommand(sql, out table,
				DbUtils.MakeGuidInParam("", GradeSystemID));
			if (table != null && table.Rows.Count != 0)
			{
				return new Guid(table.Rows[0]["unitid"].ToString());
			}       

			// 当前是职类体系，则先返回公司的ID.
			// 这样做的目的是当职等序列的职类体系时，该序列在不同公司有不同的参照，那么每个公司的参照等级只对应该公司。
			sql = @"
					select a.* from ORG_BusinessGroup a 
							join ORG_JobGradeSystem b on b.PositionSystemKey = a.PositionSytemKey
							where b.GradeSystemID = ?
					";
			// Next tries the first business group sharing the position system key, with no
			// reference-flag condition; returns Guid.Empty when neither query finds a row.
			dbInfo = new DbInfo();
			dbInfo.RunSelectCommand(sql, out table,
				DbUtils.MakeGuidInParam("", GradeSystemID));
			if (table != null && table.Rows.Count != 0) 
			{
				return new Guid(table.Rows[0]["unitid"].ToString());
			}       

			return Guid.Empty;
		}
    }
}
