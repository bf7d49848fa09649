using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// 公共附件：挂在某一单据（SourceID）下、按类别（Type）区分的上传文件。
	/// </summary>
	public class PubAttachmentFile
	{
		private Guid _id;
		private string _name;
		private string _fileName;
		private byte[] _content;
		private string _contentType;
		private int _fileSize;
		private DateTime _uploadDate;
		private Guid _sourceID;
		private string _type;
		private Guid _emId;

		public PubAttachmentFile()
		{
		}

		/// <summary>
		/// 按主键读取附件（含内容）
		/// </summary>
		public PubAttachmentFile(Guid id)
		{
			DataTable table = PubAttachmentFileDB.Instance.GetEntityData(id.ToString());
			if (table.Rows.Count == 0)
				throw new ArgumentNullException();
			DataRow row = table.Rows[0];
			_id = DbUtils.GetGuidValue(row["FID"]);
			_name = DbUtils.GetStringValue(row["FName"]);
			_fileName = DbUtils.GetStringValue(row["FFileName"]);
			_content = row["FContent"] as byte[];
			_contentType = DbUtils.GetStringValue(row["FContentType"]);
			_fileSize = DbUtils.GetInt32Value(row["FFileSize"]);
			_uploadDate = DbUtils.GetDateTimeValue(row["FUploadDate"]);
			_sourceID = DbUtils.GetGuidValue(row["FSourceID"]);
			_type = DbUtils.GetStringValue(row["FType"]);
			_emId = DbUtils.GetGuidValue(row["EM_ID"]);
		}

		#region 属性
		public Guid ID { get { return _id; } set { _id = value; } }
		public string Name { get { return _name; } set { _name = value; } }
		public string FileName { get { return _fileName; } set { _fileName = value; } }
		public byte[] Content { get { return _content; } set { _content = value; } }
		public string ContentType { get { return _contentType; } set { _contentType = value; } }
		public int FileSize { get { return _fileSize; } set { _fileSize = value; } }
		public DateTime UploadDate { get { return _uploadDate; } set { _uploadDate = value; } }
		/// <summary>所属单据</summary>
		public Guid SourceID { get { return _sourceID; } set { _sourceID = value; } }
		/// <summary>附件类别</summary>
		public string Type { get { return _type; } set { _type = value; } }
		/// <summary>上传的职员</summary>
		public Guid EM_ID { get { return _emId; } set { _emId = value; } }
		#endregion

		/// <summary>
		/// 新增附件
		/// </summary>
		public void Save()
		{
			DataTable table = PubAttachmentFileDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			row["FID"] = DbUtils.GetNullValue(_id);
			row["FName"] = DbUtils.GetNullValue(_name);
			row["FFileName"] = DbUtils.GetNullValue(_fileName);
			row["FContent"] = _content == null ? (object)DBNull.Value : _content;
			row["FContentType"] = DbUtils.GetNullValue(_contentType);
			row["FFileSize"] = _fileSize;
			row["FUploadDate"] = DbUtils.GetNullValue(_uploadDate);
			row["FSourceID"] = DbUtils.GetNullValue(_sourceID);
			row["FType"] = DbUtils.GetNullValue(_type);
			row["EM_ID"] = DbUtils.GetNullValue(_emId);
			table.Rows.Add(row);
			PubAttachmentFileDB.Instance.Save(table);
		}

		/// <summary>
		/// 按主键删除附件
		/// </summary>
		public void Delete()
		{
			PubAttachmentFileDB.Instance.Delete(_id.ToString());
		}

		/// <summary>
		/// 单据 sourceId 下类别为 type 的附件（FID, FName, FFileName, FContentType, FFileSize, FUploadDate, FSourceID, FType）；type 为 "ALL" 时不分类别
		/// </summary>
		public static DataTable GetListBySourceId(string type, string sourceId)
		{
			return PubAttachmentFileDB.GetListBySourceId(type, new Guid(sourceId));
		}
	}
}
