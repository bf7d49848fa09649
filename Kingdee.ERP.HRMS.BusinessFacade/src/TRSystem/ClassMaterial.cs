/*
 * Wraps one stored row that links a class to a material. An instance is either new, from the
 * parameterless constructor, or loaded from a row fetched by ID or handed in by the caller, and
 * Save chooses insert or update from that. Loading copies the ID, ClassID and MaterialID columns
 * into fields and keeps the source row in _valueCache. Updates write the properties back into that
 * same row and save its table through ClassMaterialDB. The static members pass straight through to
 * ClassMaterialDB queries.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

	public class ClassMaterial
	{
		#region Constructor && Initialize
		/// <summary>
		/// Row the instance was loaded from, which DoUpdate writes into. It stays null for
		/// instances built with the parameterless constructor, and DoInsert does not set it.
		/// </summary>
		private DataRow _valueCache = null;

		/// <summary>
		/// Set to true only by the parameterless constructor, and it is what sends Save to
		/// DoInsert. DoInsert never clears it, so every Save on such an instance goes to DoInsert.
		/// </summary>
		private bool _isNullInstance= false;
		private Guid _id;
		private Guid _classid;
		private Guid _materialid;

		public ClassMaterial()
		{ 
			_isNullInstance = true;
		}

		public ClassMaterial(Guid ID)
		{
			_isNullInstance= false;
			Initialize( ID);
		}

		public ClassMaterial(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID)
		{
			// The lookup uses the ID's string form. An empty result raises ArgumentNullException
			// rather than leaving the fields at their defaults.
			DataTable dataTable = ClassMaterialDB.Instance.GetEntityData( ID.ToString());
			if(dataTable.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// Reads columns by name, so the row must carry ID, ClassID and MaterialID columns, or the
		/// DataRow indexer throws.
		/// </summary>
		private void Initialize(DataRow row)
		{
			this._id = DbUtils.GetGuidValue( row[ "ID"]);
			this._classid = DbUtils.GetGuidValue( row[ "ClassID"]);
			this._materialid = DbUtils.GetGuidValue( row[ "MaterialID"]);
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

		public Guid MaterialID
		{
			get{ return this._materialid;}
			set{ this._materialid = value;}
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
		/// Deletes by the current ID property, not by the loaded row, so whatever ID is set at call
		/// time is deleted. DoDelete is passed as a delegate to RunInTransaction.Run instead of
		/// being called directly.
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate transDelegate= new RunInTransactionDelegate(this.DoDelete);
			trans.Run( transDelegate);
		}

		private void DoInsert()
		{
			// Starting from ClassMaterialDB's empty table gives the new row that table's columns
			// before CopyTo fills them.
			DataTable table = ClassMaterialDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			this.CopyTo(row);
			table.Rows.Add( row);
			ClassMaterialDB.Instance.Save(table);
		}

		private void DoUpdate()
		{
			// Reached only for loaded instances, whose constructors always set _valueCache. The
			// row's whole Table is saved; for an instance built from a caller's DataRow, that is
			// the caller's table.
			this.CopyTo( this._valueCache);
			ClassMaterialDB.Instance.Save( this._valueCache.Table);
		}

		private void DoDelete()
		{
			ClassMaterialDB.Instance.Delete( this.ID.ToString());
		}

		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			row[ "ID"] = DbUtils.GetNullValue( this.ID);
			row[ "ClassID"] = DbUtils.GetNullValue( this.ClassID);
			row[ "MaterialID"] = DbUtils.GetNullValue( this.MaterialID);
		}
		#endregion

		#region Other
		/// <summary>
		/// 根据教材取班级
		/// </summary>
		/// <param name="materialId"></param>
		/// <returns></returns>
		public static DataTable GetListByMaterial( string materialId)
		{
			return ClassMaterialDB.GetListByMaterial( materialId);
		}

		/// <summary>
		/// 根据课程取教材
		/// </summary>
		/// <param name="classId"></param>
		/// <returns></returns>
		public static DataTable GetMaterialListByClass( string classId)
		{
			return ClassMaterialDB.GetMaterialListByClass( classId);
		}

		/// <summary>
		/// 根据课程取附件
		/// </summary>
		/// <param name="classId"></param>
		/// <returns></returns>
		public static DataTable GetAttachFilesListByClass( string classId)
		{
			return ClassMaterialDB.GetAttachFilesListByClass( classId);
		}
		#endregion
	}
}
