/*
 * RecruitChannel holds one recruitment channel record in memory. Its constructors fill the fields
 * from a DataRow, or from a row looked up by ID through RecruitChannelDB. The properties only
 * change those fields, and Save copies them back into a row and passes that row's table to
 * RecruitChannelDB.Instance.Save. The static methods hand their arguments straight to
 * RecruitChannelDB and either wrap the returned rows or return the tables as they are.
 * RecruitChannelCollection wraps an ArrayList and fills it by reading a Guid from column 0 of a
 * reader or table, then loading each channel separately by that ID.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class RecruitChannel
	{
		// data cache
		private DataRow _valueCache;
		// data state
		private bool _isNullInstance;
		private Guid _id;
		private string _remark;
		private string _city;
		private string _contact;
		private string _baseinfo;
		private string _name;
		private string _viablemode;
		private string _province;
		private DateTime _createdate;
		private Guid _channeltypeid;
		/// <summary>
		/// Initialize reads this field from the row, but CopyTo never writes it, so setting
		/// ChannelTypeName does not change what Save stores.
		/// </summary>
		private string _channeltypename;
		
		
		#region public methods
		/// <summary>
		/// _isNullInstance is true only for an object built with the parameterless constructor that
		/// has not been saved yet; DoInsert clears it, so a second Save updates the row that was
		/// just inserted.
		/// </summary>
		public void Save()
		{
			if (_isNullInstance)
				DoInsert();
			else
				DoUpdate();
		}

		/// <summary>
		/// DoDelete runs inside RunInTransaction and deletes by the current ID; _valueCache and
		/// _isNullInstance stay as they were, so the object keeps its old values afterwards.
		/// </summary>
		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			run.Run(new RunInTransactionDelegate(DoDelete));
		}
		#endregion

		#region public properties

		/// <summary>
		/// None of the setters touches the database; changes reach storage only through Save.
		/// </summary>
		public Guid ID
		{
			get{ return _id;}
			set
			{
								
				_id = value;
			}
		}

		public string Remark
		{
			get{ return _remark;}
			set
			{
								
				_remark = value;
			}
		}

		public string City
		{
			get{ return _city;}
			set
			{
								
				_city = value;
			}
		}

		public string Contact
		{
			get{ return _contact;}
			set
			{
								
				_contact = value;
			}
		}

		public string BaseInfo
		{
			get{ return _baseinfo;}
			set
			{
								
				_baseinfo = value;
			}
		}

		public string Name
		{
			get{ return _name;}
			set
			{
								
				_name = value;
			}
		}

		public string ViableMode
		{
			get{ return _viablemode;}
			set
			{
								
				_viablemode = value;
			}
		}

		public string Province
		{
			get{ return _province;}
			set
			{
								
				_province = value;
			}
		}

		public DateTime CreateDate
		{
			get{ return _createdate;}
			set
			{
								
				_createdate = value;
			}
		}

		public Guid ChannelTypeID
		{
			get{ return _channeltypeid;}
			set
			{
								
				_channeltypeid = value;
			}
		}

		public string ChannelTypeName
		{
			get{ return _channeltypename;}
			set
			{
								
				_channeltypename = value;
			}
		}

        #endregion 
		
		#region Constructors

		/// <summary>
		/// Every field keeps its default value, so ID stays Guid.Empty unless it is set before
		/// Save, because CopyTo writes ID exactly as it is.
		/// </summary>
		public RecruitChannel()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// Initialize(Guid) throws ArgumentNullException when no row matches ID.
		/// </summary>
		public RecruitChannel(Guid ID)
		{
			_isNullInstance = false;	
			Initialize(ID);
		}
		
		/// <summary>
		/// Keeping the caller's row as _valueCache means a later Save writes into that row and
		/// saves the table it belongs to, for example the whole table that GetList read.
		/// </summary>
		public RecruitChannel(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		#endregion

		#region static methods
		/// <summary>
		/// Each row is wrapped through the DataRow constructor, so no further query runs per item;
		/// condition and sort go to RecruitChannelDB without change.
		/// </summary>
		public static ArrayList GetList(string condition, string sort)
		{
			DataTable dt = RecruitChannelDB.GetList(condition, sort);
			ArrayList result = new ArrayList(dt.Rows.Count);
			foreach(DataRow row in dt.Rows)
			{
				RecruitChannel obj = new RecruitChannel(row);
				result.Add(obj);
			}
			return result;
		}

        /// <summary>
        /// 根据渠道类型获取渠道
        /// </summary>
        public static ArrayList GetListByType(Guid channelTypeId)
        {
            DataTable dt = RecruitChannelDB.GetListByType(channelTypeId);
            ArrayList result = new ArrayList(dt.Rows.Count);
            foreach (DataRow row in dt.Rows)
            {
                RecruitChannel obj = new RecruitChannel(row);
                result.Add(obj);
            }
            return result;
        }
		
        /// <summary>
        /// 名称是否重复
        /// </summary>
        public static bool IsNameExist(string id, string name)
        {
            return RecruitChannelDB.IsNameExist(id,name);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public static bool Deletes(string ids)
        {
            bool result;

            // CanBeDelete is checked once for the whole ids string; when it returns false nothing
            // is deleted and false is returned.
            result = RecruitChannelDB.CanBeDelete(ids);
            if (result)
            {
                RecruitChannelDB.Deletes(ids);
            }
            return result;
        }

        /// <summary>
        /// 获取招聘渠道类型
        /// </summary>
        public static DataTable GetChannelTypeList()
        {
            return RecruitChannelDB.GetChannelTypeList();
        }
        /// <summary>
        /// 根据招聘渠道类型获取渠道ID
        /// </summary>
        public static DataTable GetChannelIdByName(string channelTypeName)
        {
            return RecruitChannelDB.GetChannelIdByName(channelTypeName);
        }
        /// <summary>
        /// 根据招聘渠道名获取渠道ID和渠道类型。作为外部渠道导入到内部时取数用
        /// </summary>
        public static System.Data.DataTable GetChannelIdAndTypeIdByChannelName(String channelName)
        {
            return RecruitChannelDB.GetChannelIdAndTypeIdByChannelName(channelName);
        }

		#endregion

		#region private methods

		private void DoInsert()
		{
			// The new row takes its schema from EmptyTable and is cached after saving, which turns
			// later Save calls into updates of this same row.
			DataTable table = RecruitChannelDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			RecruitChannelDB.Instance.Save(table);
			_valueCache = row;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{			
			// The whole table the cached row belongs to is passed to Save, not just this one row.
			CopyTo(_valueCache);
			RecruitChannelDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			RecruitChannelDB.Instance.Delete(ID.ToString());
		}

		/// <summary>
		/// ChannelTypeName is the only property with no matching column write here.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			// _valueCache is null for an instance built with the parameterless constructor until
			// its first insert, so DoUpdate cannot run on it before then.
			if (row==null)
				throw new ArgumentNullException();			
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["Remark"] = DbUtils.GetNullValue(this.Remark);
			row["City"] = DbUtils.GetNullValue(this.City);
			row["Contact"] = DbUtils.GetNullValue(this.Contact);
			row["BaseInfo"] = DbUtils.GetNullValue(this.BaseInfo);
			row["Name"] = DbUtils.GetNullValue(this.Name);
			row["ViableMode"] = DbUtils.GetNullValue(this.ViableMode);
			row["Province"] = DbUtils.GetNullValue(this.Province);
			row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);
			row["ChannelTypeID"] = DbUtils.GetNullValue(this.ChannelTypeID);
		}

		private void Initialize(Guid ID)
		{
			// Only the first matching row is used.
			DataTable table = RecruitChannelDB.Instance.GetEntityData(ID.ToString());
			if (table.Rows.Count == 0)
				throw new ArgumentNullException();
			_valueCache = table.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// The row must contain a ChannelTypeName column as well as the columns CopyTo writes, or
		/// the DataRow indexer throws.
		/// </summary>
		private void Initialize(DataRow row )
		{
			_id = DbUtils.GetGuidValue(row["ID"]);
			_remark = DbUtils.GetStringValue(row["Remark"]);
			_city = DbUtils.GetStringValue(row["City"]);
			_contact = DbUtils.GetStringValue(row["Contact"]);
			_baseinfo = DbUtils.GetStringValue(row["BaseInfo"]);
			_name = DbUtils.GetStringValue(row["Name"]);
			_viablemode = DbUtils.GetStringValue(row["ViableMode"]);
			_province = DbUtils.GetStringValue(row["Province"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
			_channeltypeid = DbUtils.GetGuidValue(row["ChannelTypeID"]);
			_channeltypename = DbUtils.GetStringValue(row["ChannelTypeName"]);
		}

		#endregion
	}

	public class RecruitChannelCollection : ICollection
	{
		private ArrayList _arrayList;
		/// <summary>
		/// Each record triggers a separate RecruitChannel(Guid) lookup, so N records mean N further
		/// queries; the reader is closed only after the loop finishes.
		/// </summary>
		public RecruitChannelCollection(IDataReader datareader)
		{		
			if (datareader == null)
				throw new ArgumentNullException("datareader");	
			_arrayList = new ArrayList();
			while (datareader.Read())
			{
                Guid id = datareader.GetGuid(0);			
				this.Add(new RecruitChannel(id));
			}
			datareader.Close();
		}
	
		public RecruitChannelCollection()
		{
			_arrayList = new ArrayList();
		}
		
		public RecruitChannelCollection(DataTable dataTable)
		{
			if (dataTable == null)
				throw new ArgumentNullException("dataTable");				
			_arrayList = new ArrayList(dataTable.Rows.Count);
			
			for (int i = 0; i<dataTable.Rows.Count;i++)
			{
                // Column 0 is cast straight to Guid, so a DBNull or non-Guid value throws
                // InvalidCastException.
                Guid id =(Guid) dataTable.Rows[i][0];
				this.Add(new RecruitChannel(id));
			}
		}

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
			_arrayList.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		public RecruitChannel this[int index]
		{
			get
			{
				return (RecruitChannel) _arrayList[index];
			}
		}
		public int Add(RecruitChannel item)
		{			
			return _arrayList.Add(item);					
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		/// <summary>
		/// RecruitChannel does not override Equals, so Remove only takes out the very same
		/// instance, not another object with the same ID.
		/// </summary>
		public void Remove(RecruitChannel item)
		{
			_arrayList.Remove(item);
		}
	}	
}
