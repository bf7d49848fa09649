/*
 * Maps one row of an activity message table onto an ActivityMsg object, and offers static helpers
 * that query rows, manage SMS receivers and send SMS text. An instance is loaded by ID or from an
 * existing DataRow, edited through its properties, then written back by Save, SaveWithTrans or
 * Delete. The _isNullInstance flag picks insert or update, and _valueCache holds the row an update
 * writes into. ActivityMsgCollection loads one instance per Guid found in the first column of a
 * reader or table.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem 
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Xml;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.DataAccess;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

	public class ActivityMsg
	{
		/// <summary>
		/// Row the fields came from. DoUpdate copies the properties back into it and saves its
		/// whole Table, so with the DataRow constructor the caller's own row is changed.
		/// </summary>
		private System.Data.DataRow _valueCache;

		/// <summary>
		/// Set only by the parameterless constructor and cleared by the first insert; it makes Save
		/// and SaveWithTrans insert instead of update.
		/// </summary>
		private bool _isNullInstance;

		private System.Guid _id;
		private string _subject;
		private string _content;
		private bool _sendflag;
		private int _smsflag;
   
		public ActivityMsg()
		{
			_isNullInstance = true;			
		}

		public ActivityMsg(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}

		public ActivityMsg(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}        

		private void Initialize(Guid ID)
		{
			DataTable dt = ActivityMsgDB.Instance.GetEntityData(ID.ToString());
			// An unknown ID returns no rows and throws ArgumentNullException rather than leaving
			// an empty instance.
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
			  _subject=DbUtils.GetStringValue(row["Subject"]);
			  _content=DbUtils.GetStringValue(row["Content"]);
			  _sendflag=DbUtils.GetBooleanValue(row["SendFlag"]);
			  _smsflag=DbUtils.GetInt32Value(row["SMSFlag"]);
		}

		#region public properties

		public System.Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Subject
		{
			get { return _subject; }
			set { _subject = value; }
		}
		public string Content
		{
			get { return _content; }
			set { _content = value; }
		}
		public bool SendFlag
		{
			get { return _sendflag; }
			set { _sendflag = value; }
		}
		public int SMSFlag
		{
			get { return _smsflag; }
			set { _smsflag = value; }
		}
		#endregion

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
		public void SaveWithTrans()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate transaction;
			if(_isNullInstance)
			{
				// Makes the same insert-or-update choice as Save, but hands the chosen method to
				// RunInTransaction.Run as a delegate.
				transaction = new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				transaction = new RunInTransactionDelegate(DoUpdate); 
			}
			run.Run(transaction);
		}
		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate transaction = new RunInTransactionDelegate(DoDelete) ;
			run.Run(transaction);
		}

        public static bool Exist(string fieldName, string fieldValue)
		{
			return ActivityMsgDB.Instance.Exist(fieldName, fieldValue);
		}
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return ActivityMsgDB.Instance.Exist(fieldNames, fieldValues);
		}

		private void DoInsert()
		{
			DataTable dt = ActivityMsgDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			CopyTo(row);
			dt.Rows.Add(row);
			ActivityMsgDB.Instance.Save(dt);
			// Keeping the new row and clearing the flag makes a second Save update this row
			// instead of inserting it again.
			_valueCache = row;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);
			ActivityMsgDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			// Receiver rows for this message are deleted before the message row itself.
			ActivityMsgDB.Instance.DeleteSMSReceiver(this.ID.ToString());
			ActivityMsgDB.Instance.Delete(ID.ToString());
			
		}

		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new System.ArgumentNullException();
			}

			// Each property goes through DbUtils.GetNullValue into the column of the same name
			// that Initialize reads, so the two lists must stay in step.
			row["ID"] = DbUtils.GetNullValue(ID);
			row["Subject"] = DbUtils.GetNullValue(Subject);
			row["Content"] = DbUtils.GetNullValue(Content);
			row["SendFlag"] = DbUtils.GetNullValue(SendFlag);
			row["SMSFlag"] = DbUtils.GetNullValue(SMSFlag);
		}

		public static DataTable GetList(string condition, string sort)
		{
			return ActivityMsgDB.GetList(condition, sort);
		}

		public static void AddSMSReceiver(Guid activityMsgID, Guid receiverID, int type)
		{
			ActivityMsgDB.AddSMSReceiver(activityMsgID, receiverID, type);
		}
		public static void ClearAllReceiver(Guid activityMsgID)
		{
			ActivityMsgDB.ClearAllReceiver(activityMsgID);
		}
		/// <summary>
		/// Sends the same body once per returned receiver row, so a mobile number that appears in
		/// two rows gets two messages; an empty result sends nothing.
		/// </summary>
		public static void SendSMS(XmlNodeList nodeList, string body)
		{            
			DataTable dt = ActivityMsgDB.GetReceiverList(nodeList);
			if (dt.Rows.Count > 0)
			{
				string mobile;
				SynSendToSmsTask sendSms;
				foreach (DataRow dr in dt.Rows)
				{
					mobile = dr["Mobile"].ToString();
                    sendSms = new SynSendToSmsTask(mobile, body, true);
					sendSms.SendSms();
				}
			}
		}

		public static DataTable GetSMSReceiverList(Guid msgId)
		{
			return ActivityMsgDB.GetSMSReceiverList(msgId);
		}
	}

	public class ActivityMsgCollection : ICollection
	{
		private ArrayList _arrayList;

		public ActivityMsgCollection(System.Data.IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}			
			_arrayList = new ArrayList();

			// Only the Guid in column 0 is read, and the ActivityMsg(Guid) constructor reloads the
			// full row, so each row costs one more query.
			while (datareader.Read()
				)
			{
				System.Guid ID = datareader.GetGuid(0);
				Add(new ActivityMsg(ID));
			}
			datareader.Close();
		}
		
		public ActivityMsgCollection()
		{			
			_arrayList = new ArrayList();
		}

		public ActivityMsgCollection(System.Data.DataTable dataTable)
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
				Add(new ActivityMsg(ID));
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

		public ActivityMsg this [int index]
		{
			get { return (ActivityMsg)_arrayList[index]; }
		}

		public int Add(ActivityMsg item)
		{
			return _arrayList.Add(item);
		}	
		
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}	
		
		/// <summary>
		/// ArrayList.Remove compares with Equals, which ActivityMsg does not override, so only the
		/// same instance is removed, not another object with an equal ID.
		/// </summary>
		public void Remove(ActivityMsg item)
		{
			_arrayList.Remove(item);
		}	
	}
}
