/*
 * Maps one channel-teacher link row, with its own ID plus ChannelID and TeacherID, to an object
 * loaded and saved through ChannelTeacherDB. Save inserts when the object came from the
 * parameterless constructor and otherwise updates the cached row. After an insert the instance
 * counts as stored. Delete removes the row keyed by the current ID property, running DoDelete
 * through RunInTransaction.Run. GetTeacherListByChannel passes its channel id string straight to
 * ChannelTeacherDB.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
	public class ChannelTeacher
	{
		private DataRow _valueCache; 
		private bool _isNullInstance;
		private Guid _id;
		private Guid _channelid;
		private Guid _teacherid;
	
		public ChannelTeacher() 
		{
			_isNullInstance = true;
		}
	
		public ChannelTeacher(System.Guid ID) 
		{
			_isNullInstance = false;	
			Initialize(ID);
		}
	
		/// <summary>
		/// Uses the passed row as the cache, so a later Save writes into it and saves the table
		/// that row belongs to.
		/// </summary>
		public ChannelTeacher(DataRow row) 
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		private void Initialize(Guid ID)
		{
			DataTable dt = ChannelTeacherDB.Instance.GetEntityData(ID.ToString());
			if (dt.Rows.Count == 0)
				throw new ArgumentNullException();
			
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}
		
		private void Initialize(DataRow row)
		{
			_id = DbUtils.GetGuidValue(row["ID"]);
			_channelid = DbUtils.GetGuidValue(row["ChannelID"]);
			_teacherid = DbUtils.GetGuidValue(row["TeacherID"]);

		}

		public Guid ID
		{
			get { return this._id; }
			set { this._id = value; }
		}
		public Guid ChannelID
		{
			get { return this._channelid; }
			set { this._channelid = value; }
		}
		public Guid TeacherID
		{
			get { return this._teacherid; }
			set { this._teacherid = value; }
		}
		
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
			RunInTransaction t = new RunInTransaction();
			RunInTransactionDelegate d = new RunInTransactionDelegate(DoDelete);
			t.Run(d);
		}
		private void DoInsert()
		{
			DataTable dt = ChannelTeacherDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			
			CopyTo(row);
			dt.Rows.Add(row);
			
			ChannelTeacherDB.Instance.Save(dt);
			_valueCache = row;
			_isNullInstance = false;
		}
			
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			ChannelTeacherDB.Instance.Save(_valueCache.Table);
		}
			
		private void DoDelete()
		{
			// Deletes by the ID property as it stands now, which a caller may have changed since
			// loading.
			ChannelTeacherDB.Instance.Delete(this.ID.ToString());
		}
			
		/// <summary>
		/// Copies every property into the row; a null row throws ArgumentNullException.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException();
			
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["ChannelID"] = DbUtils.GetNullValue(this.ChannelID);
			row["TeacherID"] = DbUtils.GetNullValue(this.TeacherID);
		}
		#region 自定义方法
		public static DataTable GetTeacherListByChannel(string channelId)
		{
			return ChannelTeacherDB.GetTeacherListByChannel(channelId);
		}


		#endregion
	}
}
