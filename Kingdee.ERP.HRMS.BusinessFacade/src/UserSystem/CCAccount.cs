/*
 * Represents an account record stored in the columns FID, FAccount, FName and FRemark, and offers
 * two ways to persist it. The object route loads a row into fields and writes them back through
 * CopyTo. On that route, Save runs DoInsert or DoUpdate directly, while SaveWithTrans and Delete
 * run them through a RunInTransaction that is disposed afterwards. The data methods and static
 * helpers instead pass values straight to CCAccountDB and ignore the object's own fields.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.UserSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    public class CCAccount
    {
        #region Class Members

        private DataRow _valueCache;
        /// <summary>
        /// Set only by the parameterless constructor and cleared after the first insert; both Save
        /// and SaveWithTrans read it to pick insert or update.
        /// </summary>
        private bool _isNullInstance;
        private Guid _id;
        private String _account;
        private String _name;
        private String _remark;

        #endregion

        #region Constructs

        public CCAccount()
        {
            _isNullInstance=true;
        }

        public CCAccount(Guid id)
        {
            _isNullInstance=false;
            Initialize(id);
        }
		public CCAccount( DataRow row )
        {
            _isNullInstance=false;
            _valueCache=row;
			Initialize( _valueCache );
        }

        private void Initialize(Guid id)
        {
            DataTable dataTable=CCAccountDB.Instance.GetEntityData(id.ToString());
            if(dataTable.Rows.Count==0)
                throw new ArgumentNullException();
            _valueCache=dataTable.Rows[0];
			Initialize( _valueCache ); 
        }
		private void Initialize( DataRow row )
		{
			_id = DbUtils.GetGuidValue( row["FID"] );
			_account = DbUtils.GetStringValue( row["FAccount"] );
			_name = DbUtils.GetStringValue( row["FName"] );
			_remark = DbUtils.GetStringValue( row["FRemark"] );
		}

        #endregion
		#region PropertyMembers
		public Guid ID
		{
			get{ return _id; }
			set{ _id = value; }
		}
		public String Account
		{
			get{ return _account; }
			set{ _account = value; }
		}
		public String Name
		{
			get{ return _name; }
			set{ _name = value; }
		}
		public String Remark
		{
			get{ return _remark; }
			set{ _remark = value; }
		}
		#endregion
		#region Instance Method
		public void Save()
		{
            // This makes the same insert-or-update choice as SaveWithTrans but runs without
            // RunInTransaction.
            if( _isNullInstance )
                DoInsert();
            else
                DoUpdate();
		}
        
		public void SaveWithTrans()
		{
            RunInTransaction transaction=new RunInTransaction();
            RunInTransactionDelegate delegateRun;
            // Insert or update depends on which constructor built the object and whether it was
            // inserted already, not on whether ID has been set.
            if( _isNullInstance )
                delegateRun= new RunInTransactionDelegate( DoInsert );
            else
                delegateRun= new RunInTransactionDelegate( DoUpdate );
            transaction.Run( delegateRun );
            transaction.Dispose();
		}
		public void Delete()
		{
            RunInTransaction transaction=new RunInTransaction();
            RunInTransactionDelegate delegateRun= new RunInTransactionDelegate( DoDelete );
            transaction.Run( delegateRun );
            transaction.Dispose();
		}
        public static bool Exist(string fieldName,string fieldValue)
        {
            // fieldName and fieldValue go to CCAccountDB.Exist unchanged; the array overload below
            // likewise passes both arrays through as given.
            return CCAccountDB.Instance.Exist(fieldName,fieldValue);
        }
        

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return CCAccountDB.Instance.Exist(fieldNames,fieldValues);
        }

        
        //For Save
        private void DoInsert()
        {
            // The inserted row is kept and the flag cleared, so later saves of this object update
            // the same row.
            DataTable dataTable = CCAccountDB.Instance.EmptyTable;
            DataRow dataRow = dataTable.NewRow();
            CopyTo(dataRow);
            dataTable.Rows.Add(dataRow);
            CCAccountDB.Instance.Save( dataTable );
            _valueCache = dataRow;
            _isNullInstance = false;
        }
        
        private void DoUpdate()
        {
            CopyTo(_valueCache);
            CCAccountDB.Instance.Save( _valueCache.Table );
        }
        
        private void DoDelete()
        {
            CCAccountDB.Instance.Delete(ID.ToString()); 
        }

        //For Save
        private void CopyTo(DataRow row)
        {
            // Property names differ from the F-prefixed column names, so this mapping must match
            // Initialize(DataRow) column for column.
            if(row==null)
                throw new ArgumentNullException();
            row["FID"] = DbUtils.GetNullValue( ID);
            row["FAccount"] = DbUtils.GetNullValue( Account);
            row["FName"] = DbUtils.GetNullValue( Name);
            row["FRemark"] = DbUtils.GetNullValue( Remark);
        }
		#endregion
		#region Data Methods
		/// <summary>
		/// Create, Update and Delete(Guid) ignore this object's fields and _valueCache. They pass
		/// their arguments to static CCAccountDB methods, so the object is not refreshed
		/// afterwards.
		/// </summary>
		public Guid Create( String account, String name, String remark)
		{
			return CCAccountDB.Create( account,name,remark );
		}
        
		public void Update( Guid id,String account, String name, String remark)
		{
			CCAccountDB.Update( id,account,name,remark );
		}
		public void Delete( Guid id )
		{
			// This overload deletes by the given id with no RunInTransaction, unlike the
			// parameterless Delete.
			CCAccountDB.Delete( id );
		}
		public DataTable GetAccountList()
		{
			return CCAccountDB.GetAccountList();
		}
        public DataTable GetAccountList(Guid id)
		{
			return CCAccountDB.GetAccountList(id);
		}
		#endregion
		#region static Method
		public static bool IsExistAccount(string account)
		{
			DataTable dt = CCAccountDB.ExistAccount(account);
			// Returns true when CCAccountDB.ExistAccount returns at least one row. IsGranted below
			// applies the same rule to GrantedWeb.
			return ( dt.Rows.Count >0 );
		}
		public static bool IsGranted(Guid accID)
		{
			DataTable dt = CCAccountDB.GrantedWeb(accID);
			return ( dt.Rows.Count >0 );
		}
		#endregion
	}
}
