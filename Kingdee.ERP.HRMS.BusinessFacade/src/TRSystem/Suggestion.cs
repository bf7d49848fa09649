/*
 * Maps one row of the suggestion table onto a Suggestion object, using the same load, insert,
 * update and delete flow as ActivityMsg but without its SMS helpers or SaveWithTrans. The ID and
 * DataRow constructors fill the fields through Initialize. Save picks DoInsert or DoUpdate from
 * _isNullInstance, and CopyTo writes the properties back to the columns that Initialize reads.
 * SuggestionCollection loads one Suggestion for each Guid found in the first column of a reader or
 * table.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem 
{
	using System;
	using System.Data;
	using System.Collections;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.DataAccess;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

	public class Suggestion
	{
		/// <summary>
		/// Row the instance was loaded from. DoUpdate writes into it and saves its table, and it
		/// stays null for a new instance until its first insert.
		/// </summary>
		private System.Data.DataRow _valueCache;

		/// <summary>
		/// Set only by the parameterless constructor; Save reads it to choose insert over update.
		/// </summary>
		private bool _isNullInstance;

		private System.Guid _id;
		private System.Guid _suggestiveempid;
		private string _content;
		private string _title;
		private string _companycode;
		private DateTime _suggestivetime;
   
		public Suggestion()
		{
			_isNullInstance = true;			
		}

		public Suggestion(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}

		public Suggestion(DataRow row)
		{
			_isNullInstance = false;
			// The caller's row becomes the cache, so a later Save writes changes straight into it
			// and saves that row's whole Table.
			_valueCache = row;
			Initialize(_valueCache);
		}        

		private void Initialize(Guid ID)
		{
			DataTable dt = SuggestionDB.Instance.GetEntityData(ID.ToString());
			// When no row matches, ArgumentNullException is thrown, so a Suggestion built from an
			// ID that returns has its fields loaded.
			if(dt.Rows.Count == 0)
			{
				throw new System.ArgumentNullException();
			}
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
			  _id=DbUtils.GetGuidValue(row["ID"]);
			  _suggestiveempid=DbUtils.GetGuidValue(row["SuggestiveEmpID"]);
			  _content=DbUtils.GetStringValue(row["Content"]);
			  _title=DbUtils.GetStringValue(row["Title"]);
			  _companycode=DbUtils.GetStringValue(row["CompanyCode"]);
			  _suggestivetime=DbUtils.GetDateTimeValue(row["SuggestiveTime"]);
		}

		#region public properties

		public System.Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
		public System.Guid SuggestiveEmpID
		{
			get { return _suggestiveempid; }
			set { _suggestiveempid = value; }
		}
		public string Content
		{
			get { return _content; }
			set { _content = value; }
		}
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		public string CompanyCode
		{
			get { return _companycode; }
			set { _companycode = value; }
		}
		public System.DateTime SuggestiveTime
		{
			get { return _suggestivetime; }
			set { _suggestivetime = value; }
		}
		#endregion

		/// <summary>
		/// Unlike Delete, Save runs outside RunInTransaction. DoInsert clears the flag, so a second
		/// Save of a new instance updates the inserted row.
		/// </summary>
		public void Save()
		{
			if(_isNullInstance)
			{
				DoInsert();
				return;
			}
			else
			{
				DoUpdate();
			}
		}

		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate transaction = new RunInTransactionDelegate(DoDelete) ;
			run.Run(transaction);
		}

		private void DoInsert()
		{
			DataTable dt = SuggestionDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			CopyTo(row);
			dt.Rows.Add(row);
			SuggestionDB.Instance.Save(dt);
			// The row is cached and the flag cleared only after SuggestionDB.Save returns. If that
			// call throws, the instance stays new and the next Save inserts again.
			_valueCache = row;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);
			SuggestionDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			// Deletes only the suggestion row, found by the string form of ID. For an instance
			// that was never loaded, ID is whatever was set, or Guid.Empty by default.
			SuggestionDB.Instance.Delete(ID.ToString());
		}

		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new System.ArgumentNullException();
			}

			// The column names written here must match the ones Initialize reads, or values are
			// lost on a load and save round trip.
			row["ID"] = DbUtils.GetNullValue(ID);
			row["SuggestiveEmpID"] = DbUtils.GetNullValue(SuggestiveEmpID);
			row["Content"] = DbUtils.GetNullValue(Content);
			row["Title"] = DbUtils.GetNullValue(Title);
			row["CompanyCode"] = DbUtils.GetNullValue(CompanyCode);
			row["SuggestiveTime"] = DbUtils.GetNullValue(SuggestiveTime);
		}

		public static DataTable GetList(string[] unitCodes, string condition, string sort)
		{
			return SuggestionDB.GetList(unitCodes, condition, sort);
		}

		
	}

	public class SuggestionCollection : ICollection
	{
		private ArrayList _arrayList;

		public SuggestionCollection(System.Data.IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}			
			_arrayList = new ArrayList();

			while (datareader.Read()
				)
			{
				// Each Guid triggers a separate load through the Suggestion(Guid) constructor,
				// which throws if that ID has no row. The reader is closed after the loop ends.
				System.Guid ID = datareader.GetGuid(0);
				Add(new Suggestion(ID));
			}
			datareader.Close();
		}
		
		public SuggestionCollection()
		{			
			_arrayList = new ArrayList();
		}

		public SuggestionCollection(System.Data.DataTable dataTable)
		{
			if(dataTable == null)
			{
				throw new System.ArgumentNullException("dataTable");
			}
			_arrayList = new ArrayList(dataTable.Rows.Count);

			System.Guid ID ;
			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				// Column 0 of every row must hold a Guid, or the cast throws.
				ID = (System.Guid)dataTable.Rows[i][0];
				Add(new Suggestion(ID));
			}
		}

		#region ICollection 成员

		public int Count
		{
			get { return _arrayList.Count; }
		}

		public bool IsSynchronized
		{
			get { return _arrayList.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return _arrayList.SyncRoot; }
		}

		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index );;
		}

		#endregion

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{			
			return _arrayList.GetEnumerator();
		}		
		
		#endregion

		public Suggestion this [int index]
		{
			get { return (Suggestion)_arrayList[index]; }
		}

		public int Add(Suggestion item)
		{
			return _arrayList.Add(item);
		}	
		
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}	
		
		/// <summary>
		/// ArrayList.Remove matches by Equals, which Suggestion does not override, so only the
		/// identical instance is removed.
		/// </summary>
		public void Remove(Suggestion item)
		{
			_arrayList.Remove(item);
		}	
	}
}
