/*
 * Gathers EmpTrainNote objects into an ArrayList-backed ICollection with typed indexing, Add and
 * Remove. Both filling constructors take a Guid from column 0 of each row and build one
 * EmpTrainNote per row from it; the empty constructor starts with no items.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	#region 员工培训记录集合类
	public class EmpTrainNoteCollection : ICollection
	{
		private ArrayList _arrayList;

		public EmpTrainNoteCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
            this._arrayList = new System.Collections.ArrayList();
            while (datareader.Read())
            {
                // Column 0 must hold a Guid; other columns are not read.
                System.Guid id = datareader.GetGuid(0);
                Add(new EmpTrainNote(id));
            }
            // The reader is closed before the constructor returns, so callers cannot reuse it.
            datareader.Close();
		}

		public EmpTrainNoteCollection()
		{
            this._arrayList = new System.Collections.ArrayList();
		}

        public EmpTrainNoteCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }
            this._arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            System.Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Unboxing cast: DBNull or a non-Guid value in the first column throws
                // InvalidCastException.
                id = (System.Guid)dataTable.Rows[i][0];
                Add(new EmpTrainNote(id));
            }
        }

		public int Count
		{
			get
			{
				return this._arrayList.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
                return this._arrayList.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
                return this._arrayList.SyncRoot;
			}
		}

		public void CopyTo(Array array, int index)
		{
            this._arrayList.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator()
		{
            return this._arrayList.GetEnumerator();
		}

		public EmpTrainNote this[int index]
		{
			get
			{
                return (EmpTrainNote)this._arrayList[index];
			}
		}

        public int Add(EmpTrainNote item)
		{
            // Returns the new item's index; the same item can be added twice.
            return this._arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
            this._arrayList.RemoveAt(index);
		}

        public void Remove(EmpTrainNote item)
		{
			this._arrayList.Remove(item);
		}
	}
	#endregion
}
