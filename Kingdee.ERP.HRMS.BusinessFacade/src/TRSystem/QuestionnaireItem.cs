/*
 * Holds one questionnaire item as an object with typed fields and saves or deletes it through
 * QuestionnaireItemDB, with a collection type that loads items by id. It uses the same lifecycle
 * as BasePublicCode: _isNullInstance chooses between insert and update, DoInsert clears the flag
 * and caches the new row, and later Save calls update that row. QuestionPointName is read from a
 * CodeName column but never written back.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	public class QuestionnaireItem
	{
			/// <summary>
			/// Holds the row last loaded or inserted; DoUpdate writes into it, so it stays null
			/// until a load or an insert.
			/// </summary>
			private DataRow _valueCache;
			/// <summary>
			/// True only for an instance from the parameterless constructor that has not been
			/// inserted yet.
			/// </summary>
			private bool _isNullInstance;
			private string _name;
			private string _content;
			private System.Guid _id;
			private System.Guid _qnid;
			private decimal _score;
			private int _number;
			private System.Guid _questionpoint;
            private string _questionpointName;
			
			
		#region 构造方法
			public QuestionnaireItem()
			{
				_isNullInstance = true;
			}
			/// <summary>
			/// Loads by ID at once; if no row matches, it throws ArgumentNullException.
			/// </summary>
			public QuestionnaireItem(System.Guid ID)
			{
				_isNullInstance = false;
				Initialize(ID);
			}
			/// <summary>
			/// Uses the given row as it is, so the row must have every column Initialize reads,
			/// CodeName included.
			/// </summary>
			public QuestionnaireItem(DataRow row)
			{
				_isNullInstance = false;
				_valueCache = row;
				Initialize(_valueCache);
			}
		#endregion
		#region 初始化
			private void Initialize(System.Guid ID)
			{
				DataTable dataTable = QuestionnaireItemDB.Instance.GetEntityData(ID.ToString());   
				if (dataTable.Rows.Count == 0)
				{
					throw new ArgumentNullException();
				}
				_valueCache = dataTable.Rows[0];
				Initialize(_valueCache);
			}
			private void Initialize(DataRow row)
			{
				_name = DbUtils.GetStringValue(row["Name"]);
				_content = DbUtils.GetStringValue(row["Content"]);
				_id = DbUtils.GetGuidValue(row["ID"]);
				_qnid = DbUtils.GetGuidValue(row["QnID"]);
				_score = DbUtils.GetDecimalValue(row["Score"]);
				_number = DbUtils.GetInt32Value(row["Number"]);
				_questionpoint = DbUtils.GetGuidValue(row["QuestionPoint"]);
                // CodeName is read only here. It is null for an item built by the parameterless
                // constructor, and CopyTo never writes it.
                _questionpointName = DbUtils.GetStringValue(row["CodeName"]);
			}
		#endregion

		#region Property
			public int Number
			{
				get{ return _number; }
				set{ _number = value; }
			}
			public string Name
			{
				get{ return _name; }
				set{ _name = value; }
			}
			public string Content
			{
				get{ return _content; }
				set{ _content = value; }
			}
			public System.Guid ID
			{
				get{ return _id; }
				set{ _id = value; }
			}
			public System.Guid QnID
			{
				get{ return _qnid; }
				set{ _qnid = value; }
			}
			public decimal Score
			{
				get{ return _score; }
				set{ _score = value; }
			}
			public System.Guid QuestionPoint
			{
				get{ return _questionpoint; }
				set{ _questionpoint = value; }
			}
            /// <summary>
            /// This property has no setter, and only Initialize assigns the field, so changing
            /// QuestionPoint does not change this name until the item is loaded again.
            /// </summary>
            public string QuestionPointName
            {
                get { return _questionpointName; }
                
            }
		#endregion

		#region 持久化

			/// <summary>
			/// Insert or update follows the constructor and any earlier insert; no transaction.
			/// </summary>
			public void Save()
			{
				if (_isNullInstance)
				{
					DoInsert();
					return;
				}
				DoUpdate();
			}
			

			public void Delete()
			{
				// Runs DoDelete through RunInTransaction, keyed on the current ID property.
				RunInTransaction trans = new RunInTransaction();

				RunInTransactionDelegate runDelegate = new RunInTransactionDelegate(DoDelete);
				trans.Run(runDelegate);
				
			}

			private void DoInsert()
			{
				// Fills a new row built from the table's schema, saves it, and caches it. Clearing
				// the flag makes the next Save update this row instead of inserting again.
				DataTable dataTable = QuestionnaireItemDB.Instance.EmptyTable;
				DataRow row = dataTable.NewRow();
				CopyTo(row);
				dataTable.Rows.Add(row);
				QuestionnaireItemDB.Instance.Save(dataTable);
				_valueCache = row;
				_isNullInstance = false;
			}
			private void DoUpdate()
			{
				// Writes the properties into the cached row and passes that row's whole table to
				// Save.
				CopyTo(_valueCache);
				QuestionnaireItemDB.Instance.Save(_valueCache.Table);
			}
			private void DoDelete()
			{
				QuestionnaireItemDB.Instance.Delete(this.ID.ToString());
			}
			private void CopyTo(DataRow row)
			{
				if (row == null)
				{
					throw new ArgumentNullException();
				}
					// Every persistent field is written, ID included, so an ID changed through the
					// property is stored in the row.
					row["Name"] = DbUtils.GetNullValue(this.Name);
					row["Content"] = DbUtils.GetNullValue(this.Content);
					row["ID"] = DbUtils.GetNullValue(this.ID);
					row["QnID"] = DbUtils.GetNullValue(this.QnID);
					row["Score"] = DbUtils.GetNullValue(this.Score);
					row["Number"] = DbUtils.GetNullValue(this.Number);
					row["QuestionPoint"] = DbUtils.GetNullValue(this.QuestionPoint);
			}
		#endregion
        /// <summary>
        /// 得到问卷明细列表
        /// </summary>
        public static DataTable GetQuestionnaireItemList(Guid questionnaireId)
        {
            // Returns raw rows for one questionnaire; no QuestionnaireItem objects are built.
            return QuestionnaireItemDB.GetQuestionnaireItemList(questionnaireId);
        }
	}
	/// <summary>
	/// Stores QuestionnaireItem objects in an untyped ArrayList, and the indexer casts them back.
	/// </summary>
	public class QuestionnaireItemCollection : System.Collections.ICollection
	{
		private System.Collections.ArrayList _arrayList;
		public QuestionnaireItemCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}

			this._arrayList = new System.Collections.ArrayList();

			while (datareader.Read()) 
			{
				// Column 0 must be a Guid, and each id causes its own database load; the reader is
				// closed after the last row.
				System.Guid id = datareader.GetGuid(0);
				this.Add(new QuestionnaireItem(id));
			}
			datareader.Close();
		}
		public QuestionnaireItemCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}
		public QuestionnaireItemCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}

			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				// Column 0 is cast to Guid, so a DBNull or non-Guid value throws
				// InvalidCastException.
				System.Guid id = (System.Guid)dataTable.Rows[i][0];
				this.Add( new QuestionnaireItem(id));
			}
		} 
		
		public int Count
		{
			get{ return _arrayList.Count; }
		}

		public bool IsSynchronized
		{
			get{ return  _arrayList.IsSynchronized; }
		}

		public object SyncRoot
		{
			get{ return  _arrayList.SyncRoot; }
		}

		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		public QuestionnaireItem this[int index]
		{
			get{ return  (QuestionnaireItem)_arrayList[index]; }
		}

		public int Add(QuestionnaireItem item)
		{
			return  _arrayList.Add( item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(QuestionnaireItem item)
		{
			_arrayList.Remove(item);
		}
	}
}
