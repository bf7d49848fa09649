/*
 * Holds one contract attachment record: its content bytes, content type, file name, upload date
 * and owning contract id. The id constructors load the row with that id from
 * hm_em_contractaccessory, through either the default connection or a given connection string.
 * They set IsExists from whether a row came back. The parameterless constructor loads nothing, and
 * every property is a plain field get or set.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 合同附件
	/// </summary>
	[Serializable]
	public class ContractAccessory
	{
		private System.Guid id;//分录ID 
		private System.Guid contractid;//合同ID
		private byte[] content;//附件内容
		private string contenttype;//附件类型
		private System.DateTime createdate;//上传日期
		private string filename;//附件名称
		
		/// <summary>
		/// Set only by init, so it stays false for instances built with the parameterless
		/// constructor.
		/// </summary>
		private	bool	isExists;	//本记录是否存在。

		#region 构造函数区
		public ContractAccessory()
		{
		}
		
		public ContractAccessory(Guid id)
		{
			this.id=id;

			init();
		}
		
		public ContractAccessory(Guid id,string connectString)
		{
			this.id=id;
			
			init(connectString);
		}

		/// <summary>
		/// 创建本对象的数据，由id决定
		/// </summary>
		private void init()
		{
			// The nameless Guid parameter binds the ? placeholder by position, and the read runs
			// at RepeatableRead isolation.
			string sql = "select * from hm_em_contractaccessory where id=?";
			DataTable ContractAccessoryDT=null;
			DbUtils.RunSelectCommand(sql, Isolation.RepeatableRead, out ContractAccessoryDT, DbUtils.MakeGuidInParam("", id));
			if (ContractAccessoryDT.Rows.Count == 0)
			{
				// With no row, every other field keeps its default: Guid.Empty, null strings and
				// bytes, and DateTime.MinValue.
				isExists = false;
				return;
			}
			isExists = true;
			// Only the first row is read, and columns are fetched by name, so renaming a column
			// breaks this load.
			DataRow typeRow = ContractAccessoryDT.Rows[0];
			
			contractid = DbUtils.GetGuidValue(typeRow["contractid"]);
			contenttype = DbUtils.GetStringValue(typeRow["contenttype"]);
			filename = DbUtils.GetStringValue(typeRow["filename"]);
			createdate=DbUtils.GetDateTimeValue(typeRow["createdate"]);
			content= DbUtils.GetBinaryValue(typeRow["content"]);
		}

		private void init(string connectString)
		{
			string sql = "select * from hm_em_contractaccessory where id=?";
			DataTable ContractAccessoryDT=null;
			// Same as init() except that the query goes to the database given by connectString.
			DbUtils.RunSelectCommand(sql, Isolation.RepeatableRead,connectString, out ContractAccessoryDT, DbUtils.MakeGuidInParam("", id));
			if (ContractAccessoryDT.Rows.Count == 0)
			{
				isExists = false;
				return;
			}
			isExists = true;
			DataRow typeRow = ContractAccessoryDT.Rows[0];
			
			contractid = DbUtils.GetGuidValue(typeRow["contractid"]);
			contenttype = DbUtils.GetStringValue(typeRow["contenttype"]);
			filename = DbUtils.GetStringValue(typeRow["filename"]);
			createdate=DbUtils.GetDateTimeValue(typeRow["createdate"]);
			content= DbUtils.GetBinaryValue(typeRow["content"]);
		}
		#endregion
		
		#region  属性区
		/// <summary>
		/// 是否存在
		/// </summary>
		public bool IsExists
		{
			get{return isExists;}
		
		}

		
		/// <summary>
		/// 获取或设置记录fid
		/// </summary>
		public Guid ID
		{
			get
			{
				return id;
			}
			set
			{
				// Changing ID does not reload the other fields; they still describe any row loaded
				// earlier.
				id = value;
			}
		}
		/// <summary>
		/// 合同id
		/// </summary>
		public Guid ContractID
		{
			get
			{
				return contractid;
			}
			set
			{
				contractid = value;
			}
		}
		/// <summary>
		///附件内容
		/// </summary>
		public byte[] Content
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}
		/// <summary>
		///上传日期
		/// </summary>
		public DateTime CreateDate
		{
			get
			{
				return createdate;
			}
			set
			{
				createdate = value;
			}
		}
		
		
		/// <summary>
		///获取或设置附件类型
		/// </summary>
		public string ContentType
		{
			get
			{
				return contenttype;
			}
			set
			{
				contenttype = value;
			}
		}

		/// <summary>
		///获取或设置附件名称
		/// </summary>
		public string FileName
		{
			get
			{
				return filename;
			}
			set
			{
				filename = value;
			}
		}
		#endregion
	}
}
