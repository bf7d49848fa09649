/*
 * Holds one family-member record of an applicant as eight fields that are read from and written
 * back to a DataRow through FamilyRelationDB. The constructor used picks the mode: the
 * parameterless one marks the object as new, so Save and SaveWithTrans insert, while the key and
 * row constructors load the fields and keep the row in _valueCache, so saves update it. After a
 * successful insert the new row becomes the cache and the flag is cleared, so later saves update
 * that row. Delete and the Exist checks work from key or field values alone.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class FamilyRelation
	{
	   #region Local Field

		/// <summary>
		/// Row backing this object, set by the key or row constructor or by DoInsert; DoUpdate
		/// writes into it, so it must be set before any update.
		/// </summary>
		private DataRow _valueCache = null;
		/// <summary>
		/// True while no stored row backs the object; Save and SaveWithTrans use it to choose
		/// insert over update.
		/// </summary>
		private bool _isNullInstance;
        private  System.Guid _fid;
        private  System.Guid _fapplicantid;
        private  System.Guid _fdegreeid;
        private  System.String _fphone;
        private  System.String _ftitle;
        private  System.String _fname;
        private  System.String _fworkplace;
        private  System.Int32 _fage;//年龄

		#endregion

		public FamilyRelation()
		{
			_isNullInstance = true;
		}		

        public FamilyRelation(System.Guid FID)
        {
            _isNullInstance = false;
            Initialize(FID);
        }
        /// <summary>
        /// Keeps a reference to the caller's row, not a copy, so a later update writes into that
        /// row and saves its whole table. The row needs all eight columns read in Initialize.
        /// </summary>
        public FamilyRelation(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }
		private void Initialize(System.Guid FID)
		{
			// Only the first matching row is used; an empty result throws ArgumentNullException.
			DataTable dataTable = FamilyRelationDB.Instance.GetEntityData(FID.ToString());
			if(dataTable.Rows.Count == 0)
			{
			   throw new ArgumentNullException();
			}
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}

        private void Initialize(DataRow row)
        {
            this._fid = DbUtils.GetGuidValue(row["FID"]);
            this._fapplicantid = DbUtils.GetGuidValue(row["FApplicantID"]);
            this._fdegreeid = DbUtils.GetGuidValue(row["FDegreeID"]);
            this._fphone = DbUtils.GetStringValue(row["FPhone"]);
            this._ftitle = DbUtils.GetStringValue(row["FTitle"]);
            this._fname = DbUtils.GetStringValue(row["FName"]);
            this._fworkplace = DbUtils.GetStringValue(row["FWorkPlace"]);
            this._fage = DbUtils.GetInt32Value(row["FAge"]);
        }
        #region  Constructor of Property of Database
		/// <summary>
		/// 成员主键
		/// </summary>
        public System.Guid FID
		{
			get { return _fid; }
			set { _fid = value; }
		}
		/// <summary>
		/// 应聘者FID
		/// </summary>
        public System.Guid FApplicantID
		{
			get { return _fapplicantid; }
			set { _fapplicantid = value; }
		}
		/// <summary>
		/// 亲属关系
		/// </summary>
		public System.Guid FDegreeID
		{
			get { return _fdegreeid; }
			set { _fdegreeid = value; }
		}
		/// <summary>
		/// 联系电话
		/// </summary>
        public System.String FPhone
		{
			get { return _fphone; }
			set { _fphone = value; }
		}
		/// <summary>
		/// 职务
		/// </summary>
        public System.String FTitle
		{
			get { return _ftitle; }
			set { _ftitle = value; }
		}
		/// <summary>
		/// 成员姓名
		/// </summary>
        public System.String FName
		{
			get { return _fname; }
			set { _fname = value; }
		}
		/// <summary>
		/// 工作地点
		/// </summary>
        public System.String FWorkPlace
		{
			get { return _fworkplace; }
			set { _fworkplace = value; }
		}
		/// <summary>
		/// 年龄
		/// </summary>
		public System.Int32 FAge
		{
			get { return _fage; }
			set { _fage = value; }
		}

#endregion

		public void Save()
		{
			// A new instance inserts on its first Save; later calls update the inserted row.
			if (_isNullInstance)   //insert
			{
				this.DoInsert();
			}
			else   //update
			{
				this.DoUpdate();
			}
		}

		/// <summary>
		/// Same insert-or-update choice as Save, but the chosen method runs through
		/// RunInTransaction.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction runTrans = new RunInTransaction();
			RunInTransactionDelegate delegateMethod;
			if (_isNullInstance)
			{
				delegateMethod = new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				delegateMethod = new RunInTransactionDelegate(DoUpdate);
			}
			runTrans.Run(delegateMethod);
			runTrans.Dispose();
		}

		public void Delete()
		{
			RunInTransaction runTrans = new RunInTransaction();
			// Deletes by the current FID property alone and leaves _isNullInstance and _valueCache
			// unchanged.
			RunInTransactionDelegate delegateMethod = new RunInTransactionDelegate(this.DoDelete);
			runTrans.Run(delegateMethod);
			runTrans.Dispose();
			}

		/// <summary>
		/// Both Exist overloads are static and pass straight to FamilyRelationDB, so they need no
		/// loaded instance.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return FamilyRelationDB.Instance.Exist(fieldName, fieldValue);
		}

		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return FamilyRelationDB.Instance.Exist(fieldNames,fieldValues);
		}


		#region Private Method
		private void DoInsert()
		{
			// EmptyTable provides the table the new row is built from; the key written is whatever
			// FID holds, since nothing here assigns one.
			DataTable table = FamilyRelationDB.Instance.EmptyTable;
			DataRow r = table.NewRow();
			this.CopyTo(r);
			table.Rows.Add(r);
			FamilyRelationDB.Instance.Save(table);
			// Caching the row and clearing the flag only after Save returns means a failed save
			// leaves the object still in insert mode.
			_valueCache = r;
			_isNullInstance = false;
		}

		/// <summary>
		/// Writes the properties into the cached row and saves its whole table. This needs an
		/// instance built from a key or a row, or already inserted, where the cache is set.
		/// </summary>
		private void DoUpdate()
		{
			this.CopyTo(_valueCache);
			FamilyRelationDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			FamilyRelationDB.Instance.Delete(this.FID.ToString());
		}


		/// <summary>
		/// Throws on a null row, which is what DoUpdate passes when no row was ever cached.
		/// </summary>
		private void CopyTo(DataRow row)
		{
            if(row == null)
			{
				throw new ArgumentNullException();
			}
            row["FID"] = DbUtils.GetNullValue(this.FID);
			row["FApplicantID"] = DbUtils.GetNullValue(this.FApplicantID);
			row["FDegreeID"] = DbUtils.GetNullValue(this.FDegreeID);
			row["FPhone"] = DbUtils.GetNullValue(this.FPhone);
			row["FTitle"] = DbUtils.GetNullValue(this.FTitle);
			row["FName"] = DbUtils.GetNullValue(this.FName);
			row["FWorkPlace"] = DbUtils.GetNullValue(this.FWorkPlace);
			row["FAge"] = DbUtils.GetNullValue(this.FAge);
        }

		#endregion

	}
}
