/*
 * Holds Applicant objects in two places: the List inherited from InternalCollectionBase, which the
 * indexer and IndexOf read, and a private array that only AddItem fills, writing each value to
 * both. The constructors build one Applicant per row from the Guid in the first column and go
 * through Add, so their items reach List only.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	public class ApplicantCollection:InternalCollectionBase
	{
     
         #region 初始化
        const int _MinimumGrow = 4;
        /// <summary>
        /// AddItem checks for duplicates only in this array, so items added by the constructors do
        /// not block a repeat.
        /// </summary>
        private Applicant[] _array;
        private int _size;
        /// <summary>
        /// Next array slot that AddItem writes to. It wraps to 0 when the array fills.
        /// </summary>
        private int _capacity;

       public ApplicantCollection()
        {
            _array = new Applicant[16];
            _capacity = 0;
            _size = 0;
        }
        public ApplicantCollection(System.Data.DataTable dt)
        {
            _array = new Applicant[16];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid ID = (Guid)dt.Rows[i][0];
                this.Add(new Applicant(ID));  
            }
        }
        /// <summary>
        /// Reads the reader to the end but leaves closing it to the caller.
        /// </summary>
        public ApplicantCollection(System.Data.IDataReader dr)
        {
            _array = new Applicant[16];
            while (dr.Read())
            {
                Guid ID = dr.GetGuid(0);
                this.Add(new Applicant(ID));
            }
           
        }
        #endregion
            public Applicant this[int index]
	       {
		    get{return   (Applicant)List[index]; }
	        }
		//获取在集合中的索引
		public int IndexOf(Applicant applicant)
		{
			// Matches by ID rather than by reference. When nothing matches it returns -1.
			int count=List.Count;
			for(int i=0; i<count; i++)
			{
				Applicant icount=(Applicant)List[i];
				if(applicant.ID==icount.ID)
				{
					return i;
				}
			}

			return -1;
		}
		//加载对象
		internal void Add(Applicant Applicant)
		{
			List.Add(Applicant);
		}

        /// <summary>
        /// Returns -1 for a value already in the array by ==, otherwise the new array count. After
        /// 16 calls _capacity has wrapped to 0, so the 17th call grows the array to 32, SetCapacity
        /// copies all 16 slots and resets _capacity to 16, and the value is written to slot 16.
        /// </summary>
        public int AddItem(Applicant value)
        {
            foreach (Applicant item in _array)
            {
                if (item != null)
                {
                    if (value == item)
                        return -1;
                }
            }
            if (_size == _array.Length)
            {
                int newcapacity = _array.Length * 2;
                if (newcapacity < _array.Length + _MinimumGrow)
                    newcapacity = _array.Length + _MinimumGrow;
                SetCapacity(newcapacity);
            }
            _array[_capacity] = value;
            this.Add(value);
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }
        private void SetCapacity(int capacity)
        {
            Applicant[] newarray = new Applicant[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    System.Array.Copy(_array, 0, newarray, 0, _size);
                }
                else
                {
                    System.Array.Copy(_array, 0, newarray, 0, _array.Length);
                    System.Array.Copy(_array, 0, newarray, _array.Length, _capacity);
                }
            }
            _array = newarray;
            _capacity = _size;
        }
	}
}
