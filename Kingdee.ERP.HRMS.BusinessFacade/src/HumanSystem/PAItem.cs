/*
 * Maps one payroll item row, read through PAItemDB, onto typed fields and writes them back. It
 * also provides static queries for pay classes, pay items and per-employee pay data, filtered by
 * the calling user's rights. An instance built with the parameterless constructor is marked new so
 * that Save inserts it; loading by FItemID or DataRow keeps the source row in _valueCache so that
 * Save updates that row in place. CopyTo is the single path from the properties back into a
 * DataRow for both insert and update. Most static methods first turn an account into a pay user id
 * with GetPayUserID and treat -1 as a user without rights. Otherwise they derive a rights flag
 * from GetUserIsRight and pass both to PAItemDB.
 */
using Kingdee.ERP.HRMS.Common;
using System;
using System.Data;
using System.Text;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManagement;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;
using HumanSystemDB = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{	
	public class PAItem
	{
		#region Fields
		/// <summary>
		/// Row that updates write to: set when the item is loaded or after its first insert, and
		/// saved by DoUpdate through its owning table.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True until the object is backed by a stored row; Save and SaveWithTrans use it to choose
		/// between insert and update.
		/// </summary>
		private bool _isNullInstance;
		
		
		private String _fitemname_en;
		private String _fitemname;
		private String _fempfield;
		private String _fitemname_cht;
		private int _ffieldtype;
		private int _ffieldsize;
		private int _fisedit;
		private int _fcurrencyid;
		private int _fweisu;
		private int _fdatatype;
		private int _fitemid;
		private int _fattrib;
		private int _fsno;
		private bool _fispayrolldata;
		private bool _fisredeploydata;
		private int _isManagerVisable;
		
		#endregion //Fields
		#region Constructor
		/// <summary>
		/// New item: every field is at its default and _valueCache stays null until DoInsert
		/// supplies a row, so Save takes the insert path.
		/// </summary>
		public PAItem()
		{
			this._isNullInstance = true;
		}
		
		/// <summary>
		/// Loads the item by id and throws ArgumentNullException when PAItemDB returns no row for
		/// it.
		/// </summary>
		public PAItem(int FItemID)
		{
            this._isNullInstance = false;
            this.Initialize(FItemID);
		}
		
		/// <summary>
		/// The caller's row becomes the cache, so a later Save copies the property values into that
		/// same DataRow and saves its table.
		/// </summary>
		public PAItem(DataRow row)
		{
            this._isNullInstance = false;
            this._valueCache = row;
            this.Initialize(_valueCache);
		}

		#endregion //Constructor
		#region Private Methods
		
		private void Initialize(int FItemID)
		{
			// The id is passed as a string, and only the first returned row is used.
			DataTable table = DataAccess.HumanSystemDB.PAItemDB.Instance.GetEntityData(FItemID.ToString());
			if(table.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache  = table.Rows[0];
			Initialize(_valueCache);
		}
		
		private void Initialize(DataRow row)
		{
			// Each column is converted through a DbUtils helper; these column names must match
			// those written back by CopyTo.
			_fitemname_en =  DbUtils.GetStringValue(row["FItemName_EN"]);
			_fitemname =  DbUtils.GetStringValue(row["FItemName"]);
			_fempfield =  DbUtils.GetStringValue(row["FEmpField"]);
			_fitemname_cht =  DbUtils.GetStringValue(row["FItemName_CHT"]);
			_ffieldtype =  DbUtils.GetInt32Value(row["FFieldType"]);
			_ffieldsize =  DbUtils.GetInt32Value(row["FFieldSize"]);
			_fisedit =  DbUtils.GetInt32Value(row["FIsEDit"]);
			_fcurrencyid =  DbUtils.GetInt32Value(row["FCurrencyID"]);
			_fweisu =  DbUtils.GetInt32Value(row["Fweisu"]);
			_fdatatype =  DbUtils.GetInt32Value(row["FDataType"]);
			_fitemid =  DbUtils.GetInt32Value(row["FItemID"]);
			_fattrib =  DbUtils.GetInt32Value(row["Fattrib"]);
			_fsno =  DbUtils.GetInt32Value(row["FSno"]);
			_fispayrolldata =  DbUtils.GetBooleanValue(row["FIsPayRollData"]);
			_fisredeploydata =  DbUtils.GetBooleanValue(row["FIsRedeployData"]);
			_isManagerVisable = DbUtils.GetInt32Value(row["FIsManagerVisable"]);
		}
		
		#endregion //Private Methods
		#region Public Properties
		
		public String FItemName_EN
		{
			get
			{
				return this._fitemname_en;
			}
			set
			{
				this._fitemname_en = value;
			}
		}
		
		public String FItemName
		{
			get
			{
				return this._fitemname;
			}
			set
			{
				this._fitemname = value;
			}
		}
		
		public String FEmpField
		{
			get
			{
				return this._fempfield;
			}
			set
			{
				this._fempfield = value;
			}
		}
		
		public String FItemName_CHT
		{
			get
			{
				return this._fitemname_cht;
			}
			set
			{
				this._fitemname_cht = value;
			}
		}
		
		public int FFieldType
		{
			get
			{
				return this._ffieldtype;
			}
			set
			{
				this._ffieldtype = value;
			}
		}
		
		public int FFieldSize
		{
			get
			{
				return this._ffieldsize;
			}
			set
			{
				this._ffieldsize = value;
			}
		}
		
		public int FIsEDit
		{
			get
			{
				return this._fisedit;
			}
			set
			{
				this._fisedit = value;
			}
		}
		
		public int FCurrencyID
		{
			get
			{
				return this._fcurrencyid;
			}
			set
			{
				this._fcurrencyid = value;
			}
		}
		
		public int Fweisu
		{
			get
			{
				return this._fweisu;
			}
			set
			{
				this._fweisu = value;
			}
		}
		
		public int FDataType
		{
			get
			{
				return this._fdatatype;
			}
			set
			{
				this._fdatatype = value;
			}
		}
		
		public int FItemID
		{
			get
			{
				return this._fitemid;
			}
			set
			{
				this._fitemid = value;
			}
		}
		
		public int Fattrib
		{
			get
			{
				return this._fattrib;
			}
			set
			{
				this._fattrib = value;
			}
		}
		
		public int FSno
		{
			get
			{
				return this._fsno;
			}
			set
			{
				this._fsno = value;
			}
		}
		
		public bool FIsPayRollData
		{
			get
			{
				return this._fispayrolldata;
			}
			set
			{
				this._fispayrolldata = value;
			}
		}
		
		public bool FIsRedeployData
		{
			get
			{
				return this._fisredeploydata;
			}
			set
			{
				this._fisredeploydata = value;
			}
		}

        public int IsManagerVisable
        {
            get
            {
                return this._isManagerVisable;
            }
            set
            {
                this._isManagerVisable = value;
            }
        }
		#endregion //Public Properties
		#region Public Methods
		/// <summary>
		/// The insert path clears _isNullInstance once it succeeds, so calling Save twice inserts
		/// once and then updates the row just inserted.
		/// </summary>
		public void Save()
		{
			if(this._isNullInstance)
			{
				this.DoInsert();
			}
			else
			{
				this.DoUpdate();
			}
		}
		
		/// <summary>
		/// 保存操作，以事务提交保存
		/// </summary>
		public void SaveWithTrans()
		{
			// Chooses DoInsert or DoUpdate exactly as Save does, but runs it through
			// RunInTransaction.
			RunInTransaction trans = new RunInTransaction();
			if (this._isNullInstance)
			{
                RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoInsert);
				trans.Run(del);
			}
			else
			{
				RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoUpdate);
				trans.Run(del);
			}
			trans.Dispose();
		}

		/// <summary>
		/// 删除操作，以事务提交
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans = new RunInTransaction();
			// DoDelete uses the current FItemID property, so the id held by the object, not the
			// one in the cached row, selects the record.
			RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoDelete);
			trans.Run(del);
			trans.Dispose();
		}		
		
		/// <summary>
		/// Delegates to PAItemDB.Instance.Exist with the column name and value exactly as given.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return DataAccess.HumanSystemDB.PAItemDB.Instance.Exist(fieldName, fieldValue);
		}
		
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return DataAccess.HumanSystemDB.PAItemDB.Instance.Exist(fieldNames, fieldValues);
		}
		
		#endregion

		#region Private Methods
		private void DoInsert()
		{
            // Builds the new row on PAItemDB's EmptyTable, fills it with CopyTo and saves that
            // table. The row is then cached and the flag cleared so later saves update it.
            DataTable table = DataAccess.HumanSystemDB.PAItemDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
            DataAccess.HumanSystemDB.PAItemDB.Instance.Save(table);
            this._valueCache = row;
            this._isNullInstance = false;
        }

		
		private void DoUpdate()
		{
			// Overwrites every mapped column of the cached row with the current property values,
			// then saves the row's whole table.
			CopyTo(this._valueCache);
			DataAccess.HumanSystemDB.PAItemDB.Instance.Save(this._valueCache.Table);
		}
		
		/// <summary>
		/// 删除操作
		/// </summary>
		private void DoDelete()
		{
			DataAccess.HumanSystemDB.PAItemDB.Instance.Delete(FItemID.ToString());
		}
		
		private void CopyTo(DataRow row)
		{
			// Rejects a null target row before any column is written.
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			// Each value passes through DbUtils.GetNullValue before assignment. FItemID is copied
			// like any other column, so an inserted row takes whatever id the property holds.
			row["FItemName_EN"] = DbUtils.GetNullValue(this.FItemName_EN);
			row["FItemName"] = DbUtils.GetNullValue(this.FItemName);
			row["FEmpField"] = DbUtils.GetNullValue(this.FEmpField);
			row["FItemName_CHT"] = DbUtils.GetNullValue(this.FItemName_CHT);
			row["FFieldType"] = DbUtils.GetNullValue(this.FFieldType);
			row["FFieldSize"] = DbUtils.GetNullValue(this.FFieldSize);
			row["FIsEDit"] = DbUtils.GetNullValue(this.FIsEDit);
			row["FCurrencyID"] = DbUtils.GetNullValue(this.FCurrencyID);
			row["Fweisu"] = DbUtils.GetNullValue(this.Fweisu);
			row["FDataType"] = DbUtils.GetNullValue(this.FDataType);
			row["FItemID"] = DbUtils.GetNullValue(this.FItemID);
			row["Fattrib"] = DbUtils.GetNullValue(this.Fattrib);
			row["FSno"] = DbUtils.GetNullValue(this.FSno);
			row["FIsPayRollData"] = DbUtils.GetNullValue(this.FIsPayRollData);
			row["FIsRedeployData"] = DbUtils.GetNullValue(this.FIsRedeployData);
			row["FIsManagerVisable"] = DbUtils.GetNullValue(this.IsManagerVisable);

		}

        /// <summary>
        ///  获取 表t_paitemdata 中的 工资记发数据
        /// </summary>
        /// <returns></returns> 
        public static DataTable GetList(string userAccount)
        {

            bool isUserFun;
            int userId;
            // Callers treat -1 as an account without a pay user; in that case the rights lookup is
            // skipped and a false flag is passed together with -1.
            userId = GetPayUserID(userAccount);
            if (userId == -1) {
                isUserFun = false;
            }
            else
            {
                isUserFun = PAItem.GetUserIsRight(userId);
            }

            DataTable mapTable=HumanSystemDB.PAItemDB.GetList(userId,isUserFun);
            return mapTable;
        }
        /// <summary>
        /// 取得账套核算期间
        /// 
        /// </summary>
        /// <returns></returns>
        public static Hashtable GetPeriodRange()
        {
            return HumanSystemDB.PAItemDB.GetPeriodRange();
        }

        public static string GetPeriodRange(Guid empId)
        {
            return HumanSystemDB.PAItemDB.GetPeriodRange(empId);
        }

        /// <summary>
        /// 获取 表t_paclass 中的 薪资类别名称数据
        /// mutiType==2 账套期间，==1 薪资类别
        /// </summary>
        /// <returns></returns>
        public static DataTable GetClsData(int mutiType,string userAccount)
        {

            bool isAdmin;
            int userId;
            // Unlike the other account-based methods, this flag is the negation of GetUserIsAdmin:
            // true for a non-admin user, and false for an admin or an unmatched account (-1).
            userId = GetPayUserID(userAccount);
            if (userId == -1)
            {
                isAdmin = false;
            }
            else
            {
                isAdmin = !PAItem.GetUserIsAdmin(userId);
            }

            DataTable dTable = HumanSystemDB.PAItemDB.GetClsData(mutiType, userId,isAdmin);
            return dTable;
        }

        /// <summary>
        /// Overload with no user filtering; PAItemDB returns the class data for mutiType alone.
        /// </summary>
        public static DataTable GetClsData(int mutiType)
        {
            DataTable dTable = HumanSystemDB.PAItemDB.GetClsData(mutiType);
            return dTable;
        }

        /// <summary>
        /// 获取 表t_hsschemeitem 中的 工资方案数据 
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSchemeItemData(string userAccount)
        {
            DataTable dTable= HumanSystemDB.PAItemDB.GetSchemeItemData(userAccount);
            return dTable;
        }

        /// <summary>
        /// 从表t_paclassitem 中获取方案工资项的ID
        /// </summary>
        /// <param name="clsId"></param>
        /// <returns></returns>
        public static DataTable GetPayItemData(int clsId) {
            DataTable dTable=HumanSystemDB.PAItemDB.GetPayItemData(clsId);
            return dTable;
        }

        /// <summary>
        /// 保存方案工资项到表t_paclassitem 中
        /// </summary>
        /// <param name="clsId"></param>
        /// <param name="itemIds"></param>
        public static void SavePayItemAndCls(int clsId,string itemIds,string userAccount)
        {
            int userId;
            userId = GetPayUserID(userAccount);
            // The resolved pay user id is passed on even when it is -1; no rights check is made
            // here.
            HumanSystemDB.PAItemDB.SavePayItemAndCls(clsId, itemIds,userId);
        }

        /// <summary>
        /// 获取表传t_paitem 中的工职员数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetManageList(string userAccount)
        {
            bool isUserFun;
            int userId;
            userId = GetPayUserID(userAccount);
            if (userId == -1)
            {
                isUserFun = false;
            }
            else
            {
                isUserFun = PAItem.GetUserIsRight(userId);
            }
            DataTable dTable= HumanSystemDB.PAItemDB.GetManageList(userId, isUserFun);
            return dTable;
        }

        /// <summary>
        /// 取得记发数据列对应的记发数据列表
        /// </summary>
        /// <param name="userAccount"></param>
        /// <returns></returns>
        public static DataTable GetRedeployPayItem(string userAccount)
        {
            // Starts from the user's full item list and keeps only the rows whose fisredeploydata
            // is true.
            DataTable items = GetList(userAccount);
            //清除非记发数据项
            for (int i = items.Rows.Count - 1; i >= 0; i--)
            {
                // The loop walks down from the last index so rows not yet visited keep their index
                // while rows are removed; a forward loop would skip the row that follows each
                // removal.
                DataRow dataRow = items.Rows[i];
                // Convert.ToBoolean needs a non-null value here, because a DBNull in this column
                // throws.
                if (!Convert.ToBoolean(dataRow["fisredeploydata"]))
                    items.Rows.Remove(dataRow);
            }
            // Marks the remaining rows as unchanged, so the returned table carries no pending
            // edits.
            items.AcceptChanges();
            return items;
        }
        /// <summary>
        /// 取得记发数据
        /// </summary>
        /// <param name="userAccount"></param>
        /// <param name="clsID"></param>
        /// <param name="emid"></param>
        /// <param name="dTable"></param>
        /// <returns></returns>
        public static DataTable GetPayData(string userAccount, int clsID, Guid emid,out DataTable dTable)
        {
            int userId;
            int payId;
            // GetEmployeePayID resolves the pay user from the account again on its own.
            userId = GetPayUserID(userAccount);
            payId = GetEmployeePayID(clsID, emid,userAccount);
            // The out table is the filtered redeploy item list, which tells the caller which field
            // columns the result contains.
            dTable = GetRedeployPayItem(userAccount);


            string culture = HRResource.GetCultureInfo().Name.ToLower();
            DataTable dt = new DataTable();

            //批量取数提高效率
            StringBuilder strSet = new StringBuilder();
            // Builds one column list so the data comes from a single query. For items whose
            // FEmpField values are F1 and F2 the string is "t_panewdata.F1,t_panewdata.F2,",
            // trailing comma included, and PAItemDB.GetPayData receives it unchanged.
            foreach (DataRow dr in dTable.Rows)
            {
                strSet.Append("t_panewdata.");
                strSet.Append(dr["FEmpField"].ToString().Trim());
                strSet.Append(",");
            }
            DataTable result = HumanSystemDB.PAItemDB.GetPayData(clsID,payId, strSet.ToString(), userId);

            return result;
        }


        


        #region  以下功能为角色管理的数据

        /// <summary>
        /// Every caller in this class treats a result of -1 as an account with no pay user.
        /// </summary>
        public static int  GetPayUserID(string userAccount)
        {
            return HumanSystemDB.PAItemDB.GetPayUserID(userAccount);
        }

        public static int GetEmployeePayID(int clsid, Guid emid,string userAccount)
        {
            int userId;
            bool isUserFun;
            userId = GetPayUserID(userAccount);
            if (userId == -1)
            {
                isUserFun = false;
            }
            else
            {
                isUserFun = PAItem.GetUserIsRight(userId);
            }
            // The rights flag follows the same rule as GetList: false for -1, otherwise the result
            // of GetUserIsRight.
            return HumanSystemDB.PAItemDB.GetEmployeePayID(clsid, emid, userId, isUserFun);
        }

        /// <summary>
        /// An admin gets false without check rights being consulted; for any other user the result
        /// is GetUserIsCheckRight.
        /// </summary>
        public static bool GetUserIsRight(int userID)
        {
            bool isOK=false ;
            bool isAdmin = GetUserIsAdmin(userID);
            if (isAdmin)
            {
                isOK = false;
            }
            else
            {
                isOK =GetUserIsCheckRight(userID);
            }
            return isOK;
        }
        public static bool GetUserIsAdmin(int userID) {
            return HumanSystemDB.PAItemDB.GetUserIsAdmin(userID);
        }

        public static bool GetUserIsCheckRight(int userID)
        {
            bool isRight=false;
            int val;
            // Scans the user's rows for the CheckPermiss bits, treating a DBNull FDataVokeType as
            // 0.
            DataTable dTable = HumanSystemDB.PAItemDB.GetUserIsCheckRight(userID);
            foreach (DataRow dr in dTable.Rows)
            {
                if (dr["FDataVokeType"] == DBNull.Value)
                {
                    val = 0;
                }
                else
                {
                    val = Convert.ToInt32(dr["FDataVokeType"]);
                }
                // The mask tests only the CheckPermiss bits, so a value with other flags set as
                // well still matches. The first matching row ends the scan.
                if ((val & (int)PaItemSetting.CheckPermiss) == (int)PaItemSetting.CheckPermiss)
                {
                    isRight = true;
                    break;
                }

            }
            return isRight;
        }
        
        public static bool GetUserIsViewRight(int userID)
        {
            bool isRight = false;
            DataTable dTable = PAItemDB.GetUserIsViewRight(userID);
            // Any returned row grants view rights; the row contents are not read.
            if (dTable.Rows.Count>0)
            {
                isRight = true;
            }
            return isRight;
        }
        /// <summary>
        /// 保存记发数据项
        /// </summary>
        /// <param name="itemids"></param>
        public static void SaveRedeployItems(string itemids)
        {
            // The item ids arrive as one string and are passed on unchanged.
            HumanSystemDB.PAItemDB.SaveRedeployItems(itemids);
        }
        /// <summary>
        /// 保存职员管理器显示的工资项
        /// </summary>
        /// <param name="itemids"></param>
        public static void SaveManagerItems(string itemids)
        {
            // The item ids arrive as one string and are passed on unchanged.
            HumanSystemDB.PAItemDB.SaveManagerItems(itemids);
        }
        /// <summary>
        /// Resolves the user and rights flag the same way as GetList and passes both to
        /// PAItemDB.GetPayItems.
        /// </summary>
        public static DataTable GetPayItems(string userAccount) {
            bool isUserFun;
            int userId;
            userId = GetPayUserID(userAccount);
            if (userId == -1)
            {
                isUserFun = false;
            }
            else
            {
                isUserFun = PAItem.GetUserIsRight(userId);
            }
            return HumanSystemDB.PAItemDB.GetPayItems(userId,isUserFun);
        }
        /// <summary>
        /// 获取期间
        /// </summary>
        /// <param name="clsid"></param>
        /// <param name="period"></param>
        /// <param name="putno"></param>
        /// <returns></returns>
        public static int GetPayYear(int clsid, out int period, out int putno)
        {

            // Forwards to PAItemDB.GetPayYear, which supplies the return value and both out
            // parameters for the pay class.
            return HumanSystemDB.PAItemDB.GetPayYear(clsid,out period, out putno);

        }
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public static void SaveRedeployItemsData(int clsid, Guid emid, string userAccount, string strFieldNamesValues)
        {
            int userID = PAItem.GetPayUserID(userAccount);
            int payId = PAItem.GetEmployeePayID(clsid, emid, userAccount);
            // The pay user and pay id are resolved before the transaction starts; only the write
            // runs inside it.
            RunInTransaction trans = new RunInTransaction();
            RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(PAItem.DoSaveRedeployItemsData);
            // The arguments travel as a params array whose order must match the casts in
            // DoSaveRedeployItemsData: clsid, payId, userID, then the field string.
            trans.Run(del,clsid, payId, userID, strFieldNamesValues);
            trans.Dispose();
        }

        public static void DoSaveRedeployItemsData(params object[] lists)
        {
            // The unboxing casts require exact int values at indexes 0 to 2; index 3 is turned
            // into a string with ToString.
            int clsid = (int)lists[0];
            int payId = (int)lists[1];
            int userID=(int)lists[2];
            string strFieldNamesValues = lists[3].ToString();
            HumanSystemDB.PAItemDB.SaveRedeployItemsData(clsid, payId, userID, strFieldNamesValues);
        }

        public static bool GetPayIsCheck(int clsid,Guid emid,string userAccount) {
            int userId=GetPayUserID(userAccount);
            // Only the class id and the resolved pay id reach PAItemDB.GetPayIsCheck.
            int payid=GetEmployeePayID(clsid,emid,userAccount);
            return HumanSystemDB.PAItemDB.GetPayIsCheck(clsid,payid);
        }

        /// <summary>
        /// 工资数据是否需显示当金额为0时是否显示
        /// </summary>
        /// <returns></returns>
        public static bool HRViewDataNotShowZero() {
            // Reads the HRViewDataNotShowZero key of the 'pa' category from t_systemprofile.
            string strSql = "SELECT FValue FROM t_systemprofile WHERE fcategory='pa' AND FKey = 'HRViewDataNotShowZero'";
            DataTable dt = null;
            DbUtils.RunSelectCommand(strSql, out dt);
            if (dt.Rows.Count > 0)
            {
                // Only an FValue that parses to 1 returns true. Any other integer or a missing row
                // returns false, and a non-numeric or null value makes int.Parse throw.
                if (int.Parse(dt.Rows[0]["FValue"].ToString()) == 1)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Maps a pay item data type code to a .NET type name string; any code not listed in the
        /// switch falls back to System.String.
        /// </summary>
        private static string GetFieldDataType(int dataType)
        {
            //0	字符型	SqlDbType_VARCHAR
            //1	文本类型	SqlDbType_VARCHAR
            //2	字符型	SqlDbType_VARCHAR
            //3	整数类型	SqlDbType_INT
            //4	数值类型	SqlDbType_FLOAT
            //5	数值类型	SqlDbType_FLOAT
            //6	货币类型	SqlDbType_FLOAT
            //7	日期型	SqlDbType_DATETIME
            //11	布尔型
            //129	编码类型，编码不刷新	SqlDbType_VARCHAR
            //130	编码类型，编码刷新	SqlDbType_VARCHAR
            //133	日期类型，期间起始日期	SqlDbType_DATETIME
            //134	日期类型，期间结束日期	SqlDbType_DATETIME
            //135	日期类型，单日期	SqlDbType_DATETIME
            //14 单精度 System.Single
            //200	自定义类型(Char(x))	SqlDbType_NVARCHAR
            //201	自定义类型(Text)	SqlDbType_NVARCHAR
            //202	自定义类型(Ntext)	SqlDbType_NVARCHAR
            //203	自定义类型(Varchar)	SqlDbType_NVARCHAR
            //16	自定义类型(TinyInt)	SqlDbType_SMALLINT
            //17	自定义类型(SmallInt)	SqlDbType_SMALLINT
            //18	自定义类型(Int)	SqlDbType_INT
            //19	自定义类型(BigInt)	SqlDbType_INT
            //20  SqlDbType_INT 
            //21  SqlDbType_INT 
            string fieldType = "System.String";
            switch (dataType)
            {
                case 11://布尔型
                    fieldType = "System.Boolean";
                    break;
                case 0:
                case 1:
                case 2:
                case 129:
                case 130:
                case 200:
                case 201:
                case 202:
                case 203:
                    fieldType = "System.String";
                    break;
                //数值是decimal 而sqlserver中数值对应float decimal 与此精度不同不能使用SqlDataAdapter.Fill填充DataSet

                case 6://数值是decimal 而sqlserver中的货币类型对应float decimal 与此精度不同不能使用SqlDataAdapter.Fill填充DataSet
                    fieldType = "System.Decimal";
                    break;
                case 7:
                case 133:
                case 134:
                case 135:
                    fieldType = "System.DateTime";
                    break;
                case 14:
                    fieldType = "System.Single";
                    break;
                // Codes 4 and 5 map to Decimal, the same type as code 6, while code 14 alone maps
                // to Single.
                case 4:
                case 5:
                    fieldType = "System.Decimal";
                    break;
                // Every code in this group, 19 included, yields System.Int32.
                case 3:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                    fieldType = "System.Int32";
                    break;
                default:
                    fieldType = "System.String";
                    break;
            }
            return fieldType;
        }
        #endregion
        #endregion



    }


}
