/*
 * Moves one teacher type record (name, description, code, ID, parent ID, create date) between a
 * DataRow and fields, and persists it through TrainTeacherTypeDB. It also offers static list,
 * class-id and full-name helpers. Loading, caching in _valueCache and the Save choice between
 * insert and update follow the same pattern as PaperItem. Here, however, insert, update and delete
 * all run as delegates inside RunInTransaction. Insert and update first call IsCodeExist with this
 * ID and Code, and throw a resource message instead of saving when it returns true. Delete first
 * calls CanBeDelete. GetFullName walks ParentID links upward to build a slash-joined path of
 * names.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	[Serializable]
	public class TrainTeacherType
	{
		//缓存
		private System.Data.DataRow _valueCache;
		/// <summary>
		/// Set only by the default constructor and cleared after a successful insert. Save reads it
		/// to pick DoInsert or DoUpdate.
		/// </summary>
		private bool _isNullInstance;

		#region 构造函数
		public TrainTeacherType()
		{
			_isNullInstance = true;
		}
		public TrainTeacherType(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}
		public TrainTeacherType(System.Data.DataRow row)
		{
			_isNullInstance = false;
			_valueCache=row;
			Initialize(_valueCache);
		}
		private void Initialize(Guid ID)
		{
			System.Data.DataTable table = TrainTeacherTypeDB.Instance.GetEntityData(ID.ToString());

			//insure item is existed
			if (table.Rows.Count == 0)
			{
				throw new System.ArgumentNullException();
			}

			_valueCache = table.Rows[0];
			Initialize(_valueCache);
		}
		private void Initialize(System.Data.DataRow row)
		{
			_name = DbUtils.GetStringValue(row["Name"]);
			_description = DbUtils.GetStringValue(row["Description"]);
			_code = DbUtils.GetStringValue(row["Code"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_parentid = DbUtils.GetGuidValue(row["ParentID"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
		}
		#endregion
		//属性变量
		#region 属性

		//name文本名称
		private string _name;
		public string Name
		{
			get{ return _name; }
			set{ _name = value; }
		}
		//description备注
		private string _description;
		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}
		//code编码
		private string _code;
		public string Code
		{
			get{ return _code; }
			set{ _code = value; }
		}
		//ID
		private Guid _id;
		public Guid ID
		{
			get{ return _id; }
			set{ _id = value; }
		}
		//ParentID
		private Guid _parentid;
		public Guid ParentID
		{
			get{ return _parentid; }
			set{ _parentid = value; }
		}
		//createDate创建日期
		private DateTime _createdate;
		public DateTime CreateDate
		{
			get{ return _createdate; }
			set{ _createdate = value; }
		}
		#endregion
		#region 事件

		public void Save()
		{

			RunInTransaction runInTransaction = new RunInTransaction();
			RunInTransactionDelegate runInTransactionDelegate;
			if(_isNullInstance)
			{
				runInTransactionDelegate=new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				runInTransactionDelegate=new RunInTransactionDelegate(DoUpdate);
			}

			// Run executes the chosen delegate. A failed code check inside it throws before any
			// row is written.
			runInTransaction.Run(runInTransactionDelegate);
		}
		public void Delete()
		{

			RunInTransaction runInTransaction = new RunInTransaction();
			RunInTransactionDelegate runInTransactionDelegate = new RunInTransactionDelegate(DoDelete);

			runInTransaction.Run(runInTransactionDelegate);
		}
		//增加操作
		private void DoInsert()
		{
			// The item's own ID is passed along with Code; only a false result lets the row be
			// written.
			if (!TrainTeacherTypeDB.IsCodeExist(this.ID.ToString(), this.Code))
			{
				System.Data.DataTable table = TrainTeacherTypeDB.Instance.EmptyTable;
				System.Data.DataRow row = table.NewRow();
				CopyTo(row);
				table.Rows.Add(row);
				TrainTeacherTypeDB.Instance.Save(table);
				_valueCache = row;
				_isNullInstance = false;
			}
			else
			{
				throw (new Exception(HRResource.GetResource("类别编码已经存在，保存失败！", "009004026847")));
			}
            
		}

		//更新操作
		private void DoUpdate()
		{
			// The update writes through the cached row and saves its whole table. This needs an
			// instance loaded by id or by row, or already inserted; a default-built one has no row.
			if (!TrainTeacherTypeDB.IsCodeExist(this.ID.ToString(), this.Code))
			{
				CopyTo(_valueCache);
				TrainTeacherTypeDB.Instance.Save(_valueCache.Table);
			}
			else
			{
				throw (new Exception(HRResource.GetResource("类别编码已经存在，保存失败！", "009004026847")));
			}
		}

		//删除操作
		private void DoDelete()
		{
			Guid id = this.ID;
			// Deletion goes ahead only when CanBeDelete approves this ID. Otherwise a plain
			// Exception is thrown and no row is removed.
			if (TrainTeacherTypeDB.CanBeDelete(id.ToString()))
			{
				TrainTeacherTypeDB.Instance.Delete(this.ID.ToString());
			}
			else
			{
				throw new Exception("delete failed!");
			}
		}

		private void CopyTo(System.Data.DataRow row)
		{
			if (row == null)
			{
				throw new System.ArgumentNullException();
			}

			//name
			row["Name"] = DbUtils.GetNullValue(this.Name);
			//description
			row["Description"] = DbUtils.GetNullValue(this.Description);
			//code
			row["Code"] = DbUtils.GetNullValue(this.Code);
			//ID
			row["ID"] = DbUtils.GetNullValue(this.ID);
			//ParentID
			row["ParentID"] = DbUtils.GetNullValue(this.ParentID);
			//createDate
			row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);
		}
		#endregion
		/// <summary>
		/// These static helpers pass straight through to TrainTeacherTypeDB with no caching or
		/// conversion.
		/// </summary>
		public static System.Data.DataTable GetList()
		{
			return DataAccess.TRSystemDB.TrainTeacherTypeDB.GetList();
		}
		public static System.Data.DataTable GetList(string fSQLTableName)
		{
			return DataAccess.TRSystemDB.TrainTeacherTypeDB.GetList(fSQLTableName);
		}
		public static Guid GetClassId(string fSQLTableName)
		{
			return DataAccess.TRSystemDB.TrainTeacherTypeDB.GetClassId(fSQLTableName);
		}
		public static string GetFullName(Guid id)
		{
			//空的GUID应该一律返回空字符串
			if(id==System.Guid.Empty)
			{
				return "";
			}

			// Any failure while loading a node, such as a parent id with no row, is caught here.
			// An empty string is returned instead of a partial path.
			try
			{
				TrainTeacherType typeItem=new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainTeacherType(id);
				Guid parentId=typeItem.ParentID;
				string fullName=typeItem.Name;
				// Example: item C has parent B, B has parent A, and A's ParentID equals this fixed
				// GUID. The start is "C"; loading B gives "B/C"; loading A gives "A/B/C". A's
				// parent then matches, so the loop stops.
				while(parentId.ToString().ToUpper() !="3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7")
				{
					typeItem=new TrainTeacherType(parentId);
					parentId = typeItem.ParentID;
					fullName = typeItem.Name + "/" + fullName;
				}
				return fullName;
			}
			catch
			{
				return "";
			}
		}
	}
}
