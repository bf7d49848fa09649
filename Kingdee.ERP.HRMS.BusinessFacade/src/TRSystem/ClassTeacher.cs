/*
 * Wraps one stored row that links a class to a teacher, with an integer Type. Its load, insert,
 * update and delete work the same way as the other entities here: _valueCache holds the source row
 * and _isNullInstance picks insert or update. SaveList turns a submitted XML grid into new rows
 * for one activity class, and the other static members pass through to ClassTeacherDB queries.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;
	using System.Xml;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

	public class ClassTeacher
	{
		#region Constructor && Initialize
		private DataRow _valueCache = null;

		private bool _isNullInstance= false;
		private Guid _id;
		private Guid _classid;
		private Guid _teacherid;
		/// <summary>
		/// Stored in the Int32 column "Type". GetTeacherListByActivityClass filters by the same
		/// kind of value.
		/// </summary>
		private int _type;

		public ClassTeacher()
		{ 
			_isNullInstance = true;
		}

		public ClassTeacher(Guid ID)
		{
			_isNullInstance= false;
			Initialize( ID);
		}

		public ClassTeacher(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID)
		{
			// The lookup uses the ID's string form. No matching row raises ArgumentNullException.
			DataTable dataTable = ClassTeacherDB.Instance.GetEntityData( ID.ToString());
			if(dataTable.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// Reads columns by name, so the row must have ID, ClassID, TeacherID and Type columns.
		/// </summary>
		private void Initialize(DataRow row)
		{
			this._id = DbUtils.GetGuidValue( row[ "ID"]);
			this._classid = DbUtils.GetGuidValue( row[ "ClassID"]);
			this._teacherid = DbUtils.GetGuidValue( row[ "TeacherID"]);
			this._type = DbUtils.GetInt32Value( row[ "Type"]);
		}
		#endregion

		#region Property
		public Guid ID
		{
			get{ return this._id;}
			set{ this._id = value;}
		}

		public Guid ClassID
		{
			get{ return this._classid;}
			set{ this._classid = value;}
		}

		public Guid TeacherID
		{
			get{ return this._teacherid;}
			set{ this._teacherid = value;}
		}

		public int Type
		{
			get{ return this._type;}
			set{ this._type = value;}
		}
		#endregion

		#region Method
		public void Save()
		{
			if (this._isNullInstance)
			{
				this.DoInsert();
			}
			else
			{
				this.DoUpdate();
			}
		}

		/// <summary>
		/// The ID property set at call time chooses the row to delete. DoDelete runs through
		/// RunInTransaction.Run as a delegate.
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate transDelegate= new RunInTransactionDelegate(this.DoDelete);
			trans.Run( transDelegate);
		}

		private void DoInsert()
		{
			DataTable table = ClassTeacherDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			this.CopyTo(row);
			table.Rows.Add( row);
			ClassTeacherDB.Instance.Save(table);
		}

		private void DoUpdate()
		{
			this.CopyTo( this._valueCache);
			// Only loaded instances reach this line, and for them _valueCache is always set. The
			// whole table that holds the cached row is passed to Save.
			ClassTeacherDB.Instance.Save( this._valueCache.Table);
		}

		private void DoDelete()
		{
			ClassTeacherDB.Instance.Delete( this.ID.ToString());
		}

		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			row[ "ID"] = DbUtils.GetNullValue( this.ID);
			row[ "ClassID"] = DbUtils.GetNullValue( this.ClassID);
			row[ "TeacherID"] = DbUtils.GetNullValue( this.TeacherID);
			row[ "Type"] = DbUtils.GetNullValue( this.Type);
		}
		#endregion

		#region Other

		/// <summary>
		/// 根据课程取师资
		/// </summary>
		/// <param name="classId"></param>
		/// <returns></returns>
		public static DataTable GetTeacherListByClass(string classId)
		{
			return ClassTeacherDB.GetTeacherListByClass(classId);
		}

		/// <summary>
		/// 根据上课名单取师资
		/// </summary>
		/// <param name="activityClassId"></param>
		/// <param name="type">0：内部；1：外部</param>
		/// <returns></returns>
		public static DataTable GetTeacherListByActivityClass( string activityClassId, int type)
		{
			return ClassTeacherDB.GetTeacherListByActivityClass( activityClassId, type);
		}

		/// <summary>
		/// 根据提交的师资列表XML数据保存师资资料
		/// </summary>
		/// <param name="activityClassID"></param>
		/// <param name="teachers"></param>
		/// <param name="type"></param>
		public static void SaveList(Guid activityClassID,string teachers,int type)
		{
			// Null or empty XML means there is nothing to save, so the method returns without
			// touching the database.
			if (teachers == "" || teachers == null)
			{
				return;
			}
			
			// 保存师资信息
			XmlDocument dom = new XmlDocument();
			// A null XmlResolver stops LoadXml from fetching external DTDs or entities named in
			// the submitted text.
			dom.XmlResolver = null;
			dom.LoadXml(teachers);
			// Each DATA/ROWGROUP/ROW element becomes one new row; when no element matches, nothing
			// is inserted.
			XmlNodeList nodeList = dom.SelectNodes("DATA/ROWGROUP/ROW");
			if (nodeList != null)
			{
				// One parameterless instance is reused for all rows. DoInsert never clears its
				// insert flag, so each Save inserts, and the fresh Guid set per row gives each
				// insert its own ID.
				ClassTeacher item = new ClassTeacher();

				foreach (XmlNode node in nodeList)
				{
					XmlNodeList cellNodes = node.ChildNodes;
					item.ID = Guid.NewGuid();
					// Only the first child cell is read, and its value attribute must hold a Guid
					// string. A missing cell or attribute gives a NullReferenceException and a
					// malformed string a FormatException, which stops the loop at that row.
					item.TeacherID = new Guid(cellNodes[0].Attributes["value"].Value);
					item.ClassID = activityClassID;
					item.Type = type;
					item.Save();
				}
			}
		}
		#endregion
	}
}
