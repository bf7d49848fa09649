/*
 * Wraps one account-to-website permission record as an editable object backed by a DataRow. It is
 * either loaded by ID through CCAccoutRightDB or built from a row the caller supplies. Property
 * setters only change fields, while Save, SaveWithTrans and Delete push the current values to the
 * data layer, choosing insert or update by _isNullInstance. After an insert the new row becomes
 * the cache, so later saves update it. Other helpers pass queries about site lists, granted
 * accounts, existence checks and bulk right updates straight to CCAccoutRightDB.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    /// <summary>
    /// 集团用户管理---集团帐号站点权限实体操作客户端显示类
    /// </summary>
    public class CCAccoutRight
    {
        /// <summary>
        /// Row the object was loaded from or last inserted; DoUpdate writes into it, so for a
        /// parameterless instance it stays null until the first insert.
        /// </summary>
        private System.Data.DataRow _valueCache;
        /// <summary>
        /// True for the parameterless constructor until the first insert. It decides whether Save
        /// inserts a new row or updates the loaded one.
        /// </summary>
        private bool _isNullInstance;
        private System.Guid _id;
        private System.Guid _accountID;
        private System.Guid _webSiteID;
		public CCAccoutRight()
		{
			_isNullInstance = true;
		}
		public CCAccoutRight(System.Guid id)
		{
			_isNullInstance = false;
			Initialize(id);
		}
		public CCAccoutRight(System.Data.DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		private void Initialize(System.Guid id)
		{
			System.Data.DataTable childTable = Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.Instance.GetEntityData(id.ToString());
			// Looks up by the ID's string form; an empty result throws ArgumentNullException
			// instead of giving a blank object.
			if(childTable.Rows.Count == 0)
			{
			    throw new System.ArgumentNullException();
			}
			_valueCache = childTable.Rows[0];
			Initialize(_valueCache);
		}
        private void Initialize(System.Data.DataRow row)
        {
            // Each column goes through DbUtils.GetGuidValue, and the row must contain FID,
            // FAccountID and FWebSiteID or the DataRow indexer throws.
            _id = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["FID"]);
            _accountID = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["FAccountID"]);
            _webSiteID = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["FWebSiteID"]);
        }
        /// <summary>
        /// 属性FID值，集团权限表唯一码
        /// </summary>
        public System.Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 属性FAccountID值，帐号ID
        /// </summary>
        public System.Guid AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }
        /// <summary>
        /// 属性FWebSiteID值，站点ID
        /// </summary>
        public System.Guid WebSiteID
        {
            get { return _webSiteID; }
            set { _webSiteID = value; }
        }
        /// <summary>
        /// 保存当前实例
        /// </summary>
		public void Save()
		{
			// A parameterless instance inserts on its first Save, even after ID has been set to an
			// existing record's ID.
			if(_isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}
		/// <summary>
		/// 保存当前实例
		/// </summary>
		public void SaveWithTrans()
		{
			// Makes the same insert-or-update choice as Save, but the chosen method is run through
			// RunInTransaction.Run.
			Kingdee.ERP.HRMS.Common.RunInTransaction tran=new Kingdee.ERP.HRMS.Common.RunInTransaction();
			Kingdee.ERP.HRMS.Common.RunInTransactionDelegate del;
			if(_isNullInstance)
			{
				del=new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoInsert);
			}
			else
			{
				del=new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoUpdate);
			}
			tran.Run(del);
			tran.Dispose();
		}
		/// <summary>
		/// 删除当前实例
		/// </summary>
		public void Delete()
		{
			// Deletion goes by ID alone through the data layer; _valueCache and _isNullInstance
			// are left unchanged.
			Kingdee.ERP.HRMS.Common.RunInTransaction tran=new Kingdee.ERP.HRMS.Common.RunInTransaction();
			Kingdee.ERP.HRMS.Common.RunInTransactionDelegate del=new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoDelete);
			tran.Run(del);
			tran.Dispose();
		}
		/// <summary>
		/// Both overloads forward names and values unchanged to CCAccoutRightDB.Exist, e.g.
		/// Exist("FAccountID", accountId.ToString()).
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.Instance.Exist(fieldName , fieldValue);
		}
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.Instance.Exist(fieldNames , fieldValues);
		}
        private void DoInsert()
        {
            // Starting from the data layer's EmptyTable gives the new row that table's schema, and
            // the row is added before Save so the table passed to Save contains it.
            System.Data.DataTable childTable = Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.Instance.EmptyTable;
            System.Data.DataRow row = childTable.NewRow();
            CopyTo(row);
            childTable.Rows.Add(row);
            Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.Instance.Save(childTable);
            // Keeping the inserted row as the cache and clearing the flag makes the next Save or
            // SaveWithTrans call DoUpdate on this same row.
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Overwrites all three columns in the cached row, FID included, then saves the whole
            // table the row belongs to, which is the caller's table when the instance was built
            // from a supplied row.
            CopyTo(_valueCache);
            Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
		Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.Instance.Delete(ID.ToString());
        }
        /// <summary>
        /// Each Guid is converted for storage by GetNullValue; a null target row throws
        /// ArgumentNullException.
        /// </summary>
        private void CopyTo(System.Data.DataRow row)
        {
            if (row == null)
            {
                throw new System.ArgumentNullException();
            }
                row["FID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ID);
                row["FAccountID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(AccountID);
                row["FWebSiteID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(WebSiteID);
        }

        /// <summary>
        /// 获取帐号所属站点信息列表
        /// </summary>
        /// <param name="accountID">帐号编码</param>
        /// <returns>返回 站点编码，站点名称 列表</returns>
        public System.Data.DataTable GetWebsiteList(System.Guid accountID)
        {
            // Uses none of this object's state and passes the given account straight to the static
            // data-layer query.
            return Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.GetWebsiteList(accountID);
        }

        /// <summary>
        /// 获取拥有某站点权限的帐号信息列表
        /// </summary>
        /// <param name="websiteID">站点编码</param>
        /// <returns>返回 帐号编码，帐号名称 列表</returns>
        public System.Data.DataTable GetGrantedAccount(System.Guid websiteID)
        {
            return Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.GetGrantedAccount(websiteID);
        }

        /// <summary>
        /// 更新当前站点用户的帐号权限
        /// </summary>
        /// <param name="accountID">帐户编码</param>
        /// <param name="websiteIds">站点编码集</param>
        public void UpdateRight(System.Guid accountID, string websiteIds)
        {
            // websiteIds is passed on as one string; its format is decided by
            // CCAccoutRightDB.UpdateRight.
            Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccoutRightDB.UpdateRight(accountID, websiteIds);
        }
    }
}
