/*
 * Keeps a list of CompanyBulletin objects in an ArrayList, filled from the first column of a
 * DataTable from CompanyBulletinColllectionDB and walked with the ArrayList's own enumerator.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	public class CompanyBulletinCollection : System.Collections.ICollection
	{
		private ArrayList _array = null;

		public class CompanyBulletinEnumerator : IEnumerator
		{
			private IEnumerator _enum;
			/// <summary>
			/// Wraps the ArrayList's enumerator, so changing the collection during a loop makes the
			/// next MoveNext throw InvalidOperationException.
			/// </summary>
			internal CompanyBulletinEnumerator(CompanyBulletinCollection lc)
			{
				_enum = lc._array.GetEnumerator();
			}

			public virtual bool MoveNext()
			{
				return _enum.MoveNext();
			}

			public virtual void Reset()
			{
				 _enum.Reset();
			}

			public virtual object Current
			{
				get{return _enum.Current;}
			}

		}// end of inner class
		public CompanyBulletinCollection()
		{
			_array = new ArrayList();
		}
		public CompanyBulletinCollection(DataTable dt)
		{
			_array=new ArrayList();
			Guid bulletinId;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Column 0 must hold a Guid; each ID becomes a new CompanyBulletin in table order.
				bulletinId=(Guid)dt.Rows[i][0];
				_array.Add(new CompanyBulletin(bulletinId));
			}
		}
		/// <summary>
		/// ifSent goes unchanged to the data layer; the parameterless overload passes no such
		/// argument.
		/// </summary>
		public static CompanyBulletinCollection GetCompanyBulletinCollection(int ifSent)
		{
			DataTable dt = CompanyBulletinColllectionDB.GetCompanyBulletinCollection(ifSent);
			return new CompanyBulletinCollection(dt);
		}
		public static CompanyBulletinCollection GetCompanyBulletinCollection()
		{
			DataTable dt = CompanyBulletinColllectionDB.GetCompanyBulletinCollection();
			return new CompanyBulletinCollection(dt);
		}


		public int Count
		{
			get
			{
				return _array.Count;
			}
		}

		public CompanyBulletin this[int index]
		{
			get
			{
				// Casts on read; an index outside 0 to Count-1 throws ArgumentOutOfRangeException
				// from ArrayList.
				return (CompanyBulletin)_array[index];
			}

			set 
			{
				_array[index] = value;
			}

		}
		
		public void Add(CompanyBulletin item)
		{
			_array.Add(item);
		}

		public void Remove(CompanyBulletin item)
		{
			// ArrayList.Remove drops only the first equal item and does nothing when none is
			// found.
			_array.Remove(item);
		}
		public IEnumerator GetEnumerator()
		{
			return new CompanyBulletinEnumerator(this);
		}

		public bool IsSynchronized
		{
			get {return false;}
		}

		public object SyncRoot
		{
			get{ return this;}
		}
		public void CopyTo(Array array,int index)
		{
			throw new Exception("To be suplied");
		}

	}
}
