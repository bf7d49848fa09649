using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// 应聘者照片（每位应聘者一张，再次上传时替换）。
	/// </summary>
	public class Photo
	{
		private bool _isNew = true;
		private DataRow _row;
		private Guid _id;
		private Guid _entryID;
		private int _type;
		private byte[] _data;
		private string _fileName;
		private string _photoType;
		private DateTime _createDate;

		public Photo()
		{
		}

		/// <summary>
		/// 按主键读取照片（含内容）
		/// </summary>
		public Photo(Guid id)
		{
			DataTable table = PhotoDB.Instance.GetEntityData(id.ToString());
			if (table.Rows.Count == 0)
				throw new ArgumentNullException();
			_isNew = false;
			_row = table.Rows[0];
			_id = DbUtils.GetGuidValue(_row["FID"]);
			_entryID = DbUtils.GetGuidValue(_row["FEntryID"]);
			_type = DbUtils.GetInt32Value(_row["FType"]);
			_data = _row["FData"] as byte[];
			_fileName = DbUtils.GetStringValue(_row["FFileName"]);
			_photoType = DbUtils.GetStringValue(_row["FPhotoType"]);
			_createDate = DbUtils.GetDateTimeValue(_row["FCreateDate"]);
		}

		#region 属性
		public Guid ID { get { return _id; } set { _id = value; } }
		/// <summary>应聘者</summary>
		public Guid EntryID { get { return _entryID; } set { _entryID = value; } }
		/// <summary>照片类别（1 证件照）</summary>
		public int Type { get { return _type; } set { _type = value; } }
		public byte[] Data { get { return _data; } set { _data = value; } }
		public string FileName { get { return _fileName; } set { _fileName = value; } }
		/// <summary>内容类型（如 image/jpeg）</summary>
		public string PhotoType { get { return _photoType; } set { _photoType = value; } }
		public DateTime CreateDate { get { return _createDate; } set { _createDate = value; } }
		#endregion

		/// <summary>
		/// 保存：新建的对象插入，读出的对象更新
		/// </summary>
		public void Save()
		{
			DataTable table;
			DataRow row;
			if (_isNew)
			{
				table = PhotoDB.Instance.EmptyTable;
				row = table.NewRow();
				table.Rows.Add(row);
			}
			else
			{
				row = _row;
				table = row.Table;
			}
			row["FID"] = DbUtils.GetNullValue(_id);
			row["FEntryID"] = DbUtils.GetNullValue(_entryID);
			row["FType"] = _type;
			row["FData"] = _data == null ? (object)DBNull.Value : _data;
			row["FFileName"] = DbUtils.GetNullValue(_fileName);
			row["FPhotoType"] = DbUtils.GetNullValue(_photoType);
			row["FCreateDate"] = DbUtils.GetNullValue(_createDate);
			PhotoDB.Instance.Save(table);
			_row = row;
			_isNew = false;
		}

		public void Delete()
		{
			PhotoDB.Instance.Delete(_id.ToString());
		}

		/// <summary>
		/// 应聘者的照片（FID, FEntryID, FType, FFileName, FPhotoType, FCreateDate）
		/// </summary>
		public static DataTable GetInfoByApplicantID(Guid applicantId)
		{
			return PhotoDB.GetInfoByApplicantID(applicantId);
		}
	}
}
