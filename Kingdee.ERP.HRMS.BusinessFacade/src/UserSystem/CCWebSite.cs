/*
 * Holds one web site record in memory, with its account, code, name and URL, and saves, deletes or
 * queries such records. An instance is either new (_isNullInstance true) or backed by a DataRow
 * loaded by ID or passed in. That flag decides whether Save and SaveWithTrans insert or update,
 * and the insert path stores its new row so the next save updates it. Save calls the insert or
 * update method directly, while SaveWithTrans and Delete run it as a delegate inside
 * RunInTransaction and dispose that object afterwards. The static methods forward to the data
 * layer, and two of them turn a returned table into a yes or no by its row count.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    public class CCWebSite
    {
		#region Private variables
            /// <summary>
            /// The row the instance is bound to; DoUpdate writes into it and saves its table.
            /// </summary>
            private DataRow _valueCache;
            /// <summary>
            /// True from the parameterless constructor until DoInsert succeeds; it alone picks
            /// insert or update.
            /// </summary>
            private bool _isNullInstance;

		    private System.Guid _id;		
		    private System.String _accountCode;		
		    private System.String _accountName;		
			private System.String	_remark;		
			private System.String	_code;		
		    private System.String _name;		
		    private System.String _uRL;		
		#endregion

		#region Constructor

        public CCWebSite()
        {
            _isNullInstance = true;            
        }

        public CCWebSite(Guid id)
        {
            _isNullInstance = false;
            Initialize(id);
        }

        public CCWebSite(DataRow row)
        {
            _isNullInstance = false;
            // Keeps the caller's row itself, so later updates change that row.
            _valueCache = row;
            Initialize(_valueCache);
        }

        private void Initialize(Guid id)
        {
            DataTable dataTable = DataAccess.UserSystemDB.CCWebSiteDB.Instance.GetEntityData(id.ToString());
            // An ID with no row throws ArgumentNullException; only the first returned row is read.
            if (dataTable.Rows.Count == 0) throw new ArgumentNullException();

            _valueCache = dataTable.Rows[0];
            Initialize(_valueCache);
        }

		private void Initialize(DataRow row)
        {
	        // Columns carry an F prefix, e.g. FURL fills URL; any column missing from the row
	        // throws from the indexer.
	        _id	= HRMS.Data.DbUtils.GetGuidValue(row["FID"])	;
	        _accountCode	= HRMS.Data.DbUtils.GetStringValue(row["FAccountCode"])	;
			_accountName	= HRMS.Data.DbUtils.GetStringValue(row["FAccountName"])	;
			_remark	= HRMS.Data.DbUtils.GetStringValue(row["FRemark"])	;
	    	_code	= HRMS.Data.DbUtils.GetStringValue(row["FCode"])	;
			_name	= HRMS.Data.DbUtils.GetStringValue(row["FName"])	;
			_uRL	= HRMS.Data.DbUtils.GetStringValue(row["FURL"])	;
        }

		#endregion
		
		#region Public properties

        public System.Guid ID
        {
            get { return _id; }
            set
            {                
				_id = value;
            }
        }

        public System.String AccountCode
        {
            get { return _accountCode; }
            set
            {                
				_accountCode = value;
            }
        }

        public System.String AccountName
        {
            get { return _accountName; }
            set
            {                
				_accountName = value;
            }
        }

        public System.String Remark
        {
            get { return _remark; }
            set
            {                
				_remark = value;
            }
        }

        public System.String Code
        {
            get { return _code; }
            set
            {                
				_code = value;
            }
        }

        public System.String Name
        {
            get { return _name; }
            set
            {                
				_name = value;
            }
        }

        public System.String URL
        {
            get { return _uRL; }
            set
            {                
				_uRL = value;
            }
        }
		#endregion



        public void Save()
        {
            if (_isNullInstance)
            {
                // A new instance is marked as loaded after the insert, so calling Save again
                // updates that row.
                DoInsert();
            }
            else
            {
                DoUpdate();
            }
        }

        public void SaveWithTrans()
        {
            Common.RunInTransaction inTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Common.RunInTransactionDelegate handle;
            // Makes the same choice as Save, but the chosen method runs inside RunInTransaction.
            if (_isNullInstance)
                handle = new Common.RunInTransactionDelegate(DoInsert);
            else
                handle = new Common.RunInTransactionDelegate(DoUpdate);
            inTrans.Run(handle);
            // Dispose is reached only after Run returns; an exception from Run leaves this line
            // unreached.
            inTrans.Dispose();
        }

        public void Delete()
        {
            Common.RunInTransaction inTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Common.RunInTransactionDelegate handle = new Common.RunInTransactionDelegate(DoDelete);
            inTrans.Run(handle);
            inTrans.Dispose();
        }

        public static bool Exist(string fieldName, string fieldValue)
        {
            // Forwards one column name and value to the data layer's check; what counts as a match
            // is decided there.
            return DataAccess.UserSystemDB.CCWebSiteDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            // Takes two arrays of names and values; how they are paired is left to the data layer.
            return DataAccess.UserSystemDB.CCWebSiteDB.Instance.Exist(fieldNames, fieldValues);
        }

        private void DoInsert()
        {
            // The empty table gives the new row the table's schema, and it holds only this row
            // when saved.
            DataTable dataTable = DataAccess.UserSystemDB.CCWebSiteDB.Instance.EmptyTable;
            DataRow row = dataTable.NewRow();
            CopyTo(row);
            dataTable.Rows.Add(row);
            DataAccess.UserSystemDB.CCWebSiteDB.Instance.Save(dataTable);
            // Set after Save, so a failed save keeps the object new and the next save inserts
            // again.
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Current properties go into the cached row before its whole table is saved.
            CopyTo(_valueCache);
            DataAccess.UserSystemDB.CCWebSiteDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            // Uses the ID property as it is at call time.
            DataAccess.UserSystemDB.CCWebSiteDB.Instance.Delete(this.ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            // Writes all seven properties, FID included, through GetNullValue; a null row throws
            // first.
            if (row == null) throw new ArgumentNullException();
            row["FID"] = HRMS.Data.DbUtils.GetNullValue(this.ID);
            row["FAccountCode"] = HRMS.Data.DbUtils.GetNullValue(this.AccountCode);
            row["FAccountName"] = HRMS.Data.DbUtils.GetNullValue(this.AccountName);
            row["FRemark"] = HRMS.Data.DbUtils.GetNullValue(this.Remark);
            row["FCode"] = HRMS.Data.DbUtils.GetNullValue(this.Code);
            row["FName"] = HRMS.Data.DbUtils.GetNullValue(this.Name);
            row["FURL"] = HRMS.Data.DbUtils.GetNullValue(this.URL);
        }


        /// <summary>
        /// 获取所有的数据
        /// </summary>
        public static DataTable GetWebSiteListAll()
        {
            return DataAccess.UserSystemDB.CCWebSiteDB.GetWebSiteListAll();
        }


        /// <summary>
        /// 根据ID获取记录
        /// </summary>
        public static DataTable GetWebSiteByID(Guid id)
        {
            return DataAccess.UserSystemDB.CCWebSiteDB.GetWebSiteByID(id);
        }

        /// <summary>
        /// 根据网站账套号码取出网站信息
        /// </summary>
        public static DataTable GetWebSiteByAccount(string account,string connection)
        {
            return DataAccess.UserSystemDB.CCWebSiteDB.GetWebSiteByAccount(account,connection);
        }


        /// <summary>
        /// 是否存在编码相同的网站
        /// </summary>
        public static bool IsExistWebCode(string webCode)
        {
            DataTable dt = DataAccess.UserSystemDB.CCWebSiteDB.ExistWebCode(webCode);
            // One or more matching rows give true, and 0 rows give false.
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否存在网站
        /// </summary>
        public static bool IsExistWebSite()
        {
            // Fetches the whole list only to check whether it has any row, so any stored site
            // makes this true.
            DataTable dt = DataAccess.UserSystemDB.CCWebSiteDB.GetWebSiteListAll();
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        

    }
}
