/*
 * Maps one row that ties a rule id (PreviseID) to one owner unit code, loaded either by id or from
 * a given DataRow. Loading keeps the source row in _valueCache, and saving picks insert or update
 * from _isNullInstance. An insert fills a new row from EmptyTable and caches it, so later saves
 * update that row. AddMuil turns a comma-separated list of unit codes into one saved row per code.
 * UpdateMuil replaces a rule's owners by deleting all of them and then adding the new list.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// Summary description for PreviseRuleOwner.
	/// Object Type: AMS Entity
	/// Code Generater(2003.9.3)
	/// Please don't modify any code in this file.
	/// </summary>
	public class PreviseRuleOwner	
	{	
		#region Class Data Members
		/// <summary>
		/// Source row: DoUpdate writes into it and saves its table. It is null only for a
		/// parameterless instance before its first insert.
		/// </summary>
		private DataRow _valueCache;
		private bool _isNullInstance;

		private Guid _id;
		private Guid _previseid;

		private string _ownerunitcode;

		#endregion		//End of Class Data Members

		#region Constructors

		public PreviseRuleOwner()	{_isNullInstance = true;}

		public PreviseRuleOwner ( Guid ID )	
		{
			_isNullInstance = false;
			Initialize( ID );
		}

		public PreviseRuleOwner ( System.Data.DataRow row )	
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize( _valueCache );
		}

		private void Initialize ( Guid ID )
		{
			DataTable tbl = PreviseRuleOwnerDB.Instance.GetEntityData ( ID.ToString () );
			if ( tbl.Rows.Count == 0 )
			{
				// A missing id surfaces as ArgumentNullException, not as a not-found error, and
				// only the first matching row is used.
				throw new ArgumentNullException ();
			}
			_valueCache = tbl.Rows [ 0 ];
			Initialize ( _valueCache );
		}

		private void Initialize ( System.Data.DataRow row )
		{
			this._id = DbUtils.GetGuidValue(row["ID"]);
			this._previseid = DbUtils.GetGuidValue(row["PreviseID"]);
			this._ownerunitcode = DbUtils.GetStringValue(row["OwnerUnitCode"]);
		}
		#endregion		//End of Class Constructors

		#region Properties

		
		
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public Guid PreviseID
		{
			get { return _previseid; }
			set { _previseid = value; }
		}

		public string OwnerUnitCode
		{
			get { return _ownerunitcode; }
			set { _ownerunitcode = value; }
		}

		#endregion		//End of Class Properties

		#region Business Methods

		public void Save ()
		{
			if ( _isNullInstance )
			{
				DoInsert() ;
			}
			else
			{
				DoUpdate() ;
			}
		}

		/// <summary>
		/// Makes the same insert-or-update choice as Save, but runs it through RunInTransaction.
		/// </summary>
		public void SaveWithTrans ()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate dele;
			if ( _isNullInstance )
			{
				dele = new RunInTransactionDelegate(DoInsert );
			}
			else
			{
				dele = new RunInTransactionDelegate(DoUpdate );
			}
			trans.Run ( dele );
			trans.Dispose();
		}

		public void Delete()
		{
			// Deletes by the current ID property, so changing ID beforehand deletes a different
			// row.
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate dele = new RunInTransactionDelegate(DoDelete);
			trans.Run(dele);
			trans.Dispose();
		}
		
        public static  bool Exist ( string fieldName, string fieldValue )
        {
			return PreviseRuleOwnerDB.Instance.Exist ( fieldName, fieldValue ) ;
        }
        public static bool Exist ( string[] fieldNames, string[] fieldValues )
        {
			return PreviseRuleOwnerDB.Instance.Exist ( fieldNames, fieldValues ) ;
		}

		public static DataTable GetSinglePreviseOwner(Guid previseID)
		{
			return PreviseRuleOwnerDB.GetSinglePreviseOwner(previseID);
		}
		public static void DeleteSinglePreviseOwner(Guid previseID)
		{
			PreviseRuleOwnerDB.DeleteSinglePreviseOwner(previseID);
		}
		/***数据库操作***/
		private void  DoInsert()
		{
			DataTable dtbl = PreviseRuleOwnerDB.Instance.EmptyTable ;
			DataRow row = dtbl.NewRow();
			CopyTo(row);
			dtbl.Rows.Add(row);
			PreviseRuleOwnerDB.Instance.Save(dtbl);
			_valueCache = row;
			_isNullInstance = false;
		}

		private void  DoUpdate()
		{
			this.CopyTo(this._valueCache);
			PreviseRuleOwnerDB.Instance.Save(this._valueCache.Table);
		}
		
		private void  DoDelete()
		{
			PreviseRuleOwnerDB.Instance.Delete(this.ID.ToString());
		}

		/// <summary>
		/// Column names must match those read in Initialize, so a new field needs an entry in both.
		/// </summary>
		private  void  CopyTo(DataRow row)
		{
			if (row==null)
			{
				throw new ArgumentNullException();
		
			}
			row[ "ID" ] = DbUtils.GetNullValue( this.ID ) ;
			row[ "PreviseID" ] =  DbUtils.GetNullValue( this.PreviseID ) ;
			row[ "OwnerUnitCode" ] = DbUtils.GetNullValue( this.OwnerUnitCode ) ;
		}
		#endregion
		/// <summary>
		/// Empty segments are skipped but nothing is trimmed. So "A,,B" saves A and B, while "A, B"
		/// saves " B" with its leading space. Each owner gets a new Guid and its own Save.
		/// </summary>
		public static void AddMuil(string ownerUnitCode,Guid ruleID)
		{
			PreviseRuleOwner ruleOwner=null;
			foreach(string strOwnerID in ownerUnitCode.Split (','))
			{
				if(strOwnerID.Length>=1)
				{
					ruleOwner = new PreviseRuleOwner();
					ruleOwner.ID = Guid.NewGuid();
					ruleOwner.PreviseID = ruleID;
					ruleOwner.OwnerUnitCode = strOwnerID;
					ruleOwner.Save();
				}
			}
		}
		public static void UpdateMuil(string ownerUnitCode,Guid ruleID)
		{
			// The delete runs before the adds, with no shared transaction in this method, so if an
			// add fails the earlier owners are already gone.
			PreviseRuleOwner.DeleteSinglePreviseOwner(ruleID);
			PreviseRuleOwner.AddMuil(ownerUnitCode,ruleID);
		}
	}
}
