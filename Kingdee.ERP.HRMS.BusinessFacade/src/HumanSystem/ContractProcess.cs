/*
 * Maps one contract-process record between ContractProcessDB and typed properties, and back again.
 * An instance is loaded by ID or from a DataRow, edited through its properties, written by Save or
 * SaveWithTrans, and removed by Delete. The _isNullInstance flag chooses between insert and
 * update. _valueCache holds the DataRow that an update writes into, and DoInsert replaces it with
 * the row it inserts. ContractProcessCollection gathers instances by reading an ID from the first
 * column of each source record and loading every entity with its own query.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Web.Utils;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem {
	/// <summary>
	/// 类ContractProcess。
	/// </summary>
	public class ContractProcess{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ContractProcess(){
			// A parameterless instance has no cached row, so its first Save inserts; until set,
			// fields keep their language defaults (Guid.Empty, null, 0, DateTime.MinValue, false).
			_isNullInstance = true;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="ID">主键 Guid</param>
		public ContractProcess(Guid ID){
			_isNullInstance = false;
			// If no row matches the ID, Initialize throws and the constructor fails, so no
			// instance is returned.
			Initialize(ID);
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="row">包含实体值的DataRow</param>
		public ContractProcess(DataRow row){
			_isNullInstance = false;
			// The caller's row becomes the cache, so a later Save writes the property values back
			// into that same row and passes that row's whole table to ContractProcessDB.Save.
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID){			
			// The lookup passes the ID's string form; when several rows come back, only the first
			// is used.
			DataTable tbl = ContractProcessDB.Instance.GetEntityData(ID.ToString());
			// A missing record raises ArgumentNullException rather than a not-found error, so
			// callers that handle absent IDs must catch this type.
			if (tbl.Rows.Count == 0) throw new ArgumentNullException(); 
			_valueCache = tbl.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row){
			// Every column is read by name, so the row must contain all of these columns; a
			// missing one makes the DataRow indexer throw. These names match those written by
			// CopyTo, which keeps a load-then-save round trip aligned.
			_a_delegateperson = DbUtils.GetGuidValue(row["A_DelegatePerson"]);
			_contractfile = DbUtils.GetGuidValue(row["ContractFile"]);
			_contractstatus = DbUtils.GetGuidValue(row["ContractStatus"]);
			_em_id = DbUtils.GetGuidValue(row["EM_ID"]);
			_sourceid = DbUtils.GetGuidValue(row["SourceID"]);
			_a_unitid = DbUtils.GetGuidValue(row["A_UnitID"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_contractid = DbUtils.GetGuidValue(row["ContractID"]);
			_contractcategoryid = DbUtils.GetGuidValue(row["ContractCategoryID"]);
			_serialno = DbUtils.GetStringValue(row["SerialNo"]);
			_remark = DbUtils.GetStringValue(row["Remark"]);
			_b_cardid = DbUtils.GetStringValue(row["B_CardID"]);
			_changereason = DbUtils.GetStringValue(row["ChangeReason"]);
			_endreason = DbUtils.GetStringValue(row["EndReason"]);
			_a_address = DbUtils.GetStringValue(row["A_Address"]);
			_b_address = DbUtils.GetStringValue(row["B_Address"]);
			_continuereason = DbUtils.GetStringValue(row["ContinueReason"]);
			_expiration = DbUtils.GetInt32Value(row["Expiration"]);
			// IsCurrentStatus is read as an int, not a bool, and is written back the same way.
			_iscurrentstatus = DbUtils.GetInt32Value(row["IsCurrentStatus"]);
			_enddate = DbUtils.GetDateTimeValue(row["EndDate"]);
			_signaturedate = DbUtils.GetDateTimeValue(row["SignatureDate"]);
			_terminatedate = DbUtils.GetDateTimeValue(row["TerminateDate"]);
			_begindate = DbUtils.GetDateTimeValue(row["BeginDate"]);
			_isdefaultsingletonvalue = DbUtils.GetBooleanValue(row["IsDefaultSingletonValue"]);
		}

		#endregion
		#region Properties

		#region A_DelegatePerson
		private Guid _a_delegateperson; 
		/// <summary>
		/// （委托方）经办人
		/// </summary>
		public Guid A_DelegatePerson{
			get { return _a_delegateperson; }
			set { _a_delegateperson = value; }
		}
		#endregion

		#region ContractFile
		private Guid _contractfile; 
		/// <summary>
		/// 合同材料
		/// </summary>
		public Guid ContractFile{
			get { return _contractfile; }
			set { _contractfile = value; }
		}
		#endregion

		#region ContractStatus
		private Guid _contractstatus; 
		/// <summary>
		/// 合同状态
		/// </summary>
		public Guid ContractStatus{
			get { return _contractstatus; }
			set { _contractstatus = value; }
		}
		#endregion

		#region EM_ID
		private Guid _em_id; 
		/// <summary>
		/// 雇员ID
		/// </summary>
		public Guid EM_ID{
			get { return _em_id; }
			set { _em_id = value; }
		}
		#endregion

		#region SourceID
		private Guid _sourceid; 
		/// <summary>
		/// 劳动关系ID
		/// </summary>
		public Guid SourceID{
			get { return _sourceid; }
			set { _sourceid = value; }
		}
		#endregion

		#region A_UnitID
		private Guid _a_unitid; 
		/// <summary>
		/// 基准单位
		/// </summary>
		public Guid A_UnitID{
			get { return _a_unitid; }
			set { _a_unitid = value; }
		}
		#endregion

		#region ID
		private Guid _id; 
		/// <summary>
		/// ID
		/// </summary>
		public Guid ID{
			get { return _id; }
			set { _id = value; }
		}
		#endregion

		#region ContractID
		private Guid _contractid; 
		/// <summary>
		/// 合同ID
		/// </summary>
		public Guid ContractID{
			get { return _contractid; }
			set { _contractid = value; }
		}
		#endregion

		#region ContractCategoryID
		private Guid _contractcategoryid; 
		/// <summary>
		/// 合同类别ID
		/// </summary>
		public Guid ContractCategoryID{
			get { return _contractcategoryid; }
			set { _contractcategoryid = value; }
		}
		#endregion

		#region SerialNo
		private string _serialno; 
		/// <summary>
		/// 合同流水号
		/// </summary>
		public string SerialNo{
			get { return _serialno; }
			set { _serialno = value; }
		}
		#endregion

		#region Remark
		private string _remark; 
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark{
			get { return _remark; }
			set { _remark = value; }
		}
		#endregion

		#region B_CardID
		private string _b_cardid; 
		/// <summary>
		/// （被委托方即雇员）证件号
		/// </summary>
		public string B_CardID{
			get { return _b_cardid; }
			set { _b_cardid = value; }
		}
		#endregion

		#region ChangeReason
		private string _changereason; 
		/// <summary>
		/// 变更原因
		/// </summary>
		public string ChangeReason{
			get { return _changereason; }
			set { _changereason = value; }
		}
		#endregion

		#region EndReason
		private string _endreason; 
		/// <summary>
		/// 劳动合同终止原因
		/// </summary>
		public string EndReason{
			get { return _endreason; }
			set { _endreason = value; }
		}
		#endregion

		#region A_Address
		private string _a_address; 
		/// <summary>
		/// （委托方）住所地
		/// </summary>
		public string A_Address{
			get { return _a_address; }
			set { _a_address = value; }
		}
		#endregion

		#region B_Address
		private string _b_address; 
		/// <summary>
		/// （被委托方即雇员）住所地
		/// </summary>
		public string B_Address{
			get { return _b_address; }
			set { _b_address = value; }
		}
		#endregion

		#region ContinueReason
		private string _continuereason; 
		/// <summary>
		/// 延续原因
		/// </summary>
		public string ContinueReason{
			get { return _continuereason; }
			set { _continuereason = value; }
		}
		#endregion

		#region Expiration
		private int _expiration; 
		/// <summary>
		/// 转正期限（月）
		/// </summary>
		public int Expiration{
			get { return _expiration; }
			set { _expiration = value; }
		}
		#endregion

		#region IsCurrentStatus
		private int _iscurrentstatus; 
		/// <summary>
		/// 是否当前状态 
		/// </summary>
		public int IsCurrentStatus{
			get { return _iscurrentstatus; }
			set { _iscurrentstatus = value; }
		}
		#endregion

		#region EndDate
		private DateTime _enddate; 
		/// <summary>
		/// 合同止期
		/// </summary>
		public DateTime EndDate{
			get { return _enddate; }
			set { _enddate = value; }
		}
		#endregion

		#region SignatureDate
		private DateTime _signaturedate; 
		/// <summary>
		/// 签署日期
		/// </summary>
		public DateTime SignatureDate{
			get { return _signaturedate; }
			set { _signaturedate = value; }
		}
		#endregion

		#region TerminateDate
		private DateTime _terminatedate; 
		/// <summary>
		/// 劳动合同终止日期
		/// </summary>
		public DateTime TerminateDate{
			get { return _terminatedate; }
			set { _terminatedate = value; }
		}
		#endregion

		#region BeginDate
		private DateTime _begindate; 
		/// <summary>
		/// 合同首期
		/// </summary>
		public DateTime BeginDate{
			get { return _begindate; }
			set { _begindate = value; }
		}
		#endregion

		#region IsDefaultSingletonValue
		private bool _isdefaultsingletonvalue; 
		/// <summary>
		/// 是否默认单例值
		/// </summary>
		public bool IsDefaultSingletonValue{
			get { return _isdefaultsingletonvalue; }
			set { _isdefaultsingletonvalue = value; }
		}
		#endregion

		#endregion // Properties
		#region Methods

		/// <summary>
		/// 保存
		/// </summary>
		public void Save(){
			// New instances insert and loaded ones update; after DoInsert the instance counts as
			// loaded, so a second Save updates the row.
			if (_isNullInstance){
				DoInsert();
				return;
			}
			DoUpdate(); 
		}

		/// <summary>
		/// 使用事务机制保存
		/// </summary>
		public void SaveWithTrans(){
			// Makes the same insert-or-update choice as Save, but runs the chosen method as a
			// delegate through RunInTransaction.
			RunInTransaction runner = new RunInTransaction();
			RunInTransactionDelegate trans;
			if (_isNullInstance){
				trans = new RunInTransactionDelegate(DoInsert);
			}else{
				trans = new RunInTransactionDelegate(DoUpdate);
			}
			runner.Run(trans);
			runner.Dispose();
		}

		/// <summary>
		/// 删除
		/// </summary>
		public void Delete(){
			// Deletion always runs through RunInTransaction and is keyed only on ID;
			// _isNullInstance and the cached row are left as they were.
			RunInTransaction runner = new RunInTransaction();			
			RunInTransactionDelegate trans = new RunInTransactionDelegate(DoDelete);			
			runner.Run(trans);
			runner.Dispose();
		}

		/// <summary>
		/// 将实例值复制到DataRow
		/// </summary>
		/// <param name="row">Datarow实例</param>
		private void CopyTo(DataRow row){
			// A null row is rejected before any column is written.
			if(row == null) throw new ArgumentNullException();
			
			// All 24 columns are written, including ID. Nothing here generates an ID, so whatever
			// the ID property holds is what gets stored, which is Guid.Empty for a new instance
			// that was never assigned one.
			row["A_DelegatePerson"] = DbUtils.GetNullValue(this.A_DelegatePerson);
			row["ContractFile"] = DbUtils.GetNullValue(this.ContractFile);
			row["ContractStatus"] = DbUtils.GetNullValue(this.ContractStatus);
			row["EM_ID"] = DbUtils.GetNullValue(this.EM_ID);
			row["SourceID"] = DbUtils.GetNullValue(this.SourceID);
			row["A_UnitID"] = DbUtils.GetNullValue(this.A_UnitID);
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["ContractID"] = DbUtils.GetNullValue(this.ContractID);
			row["ContractCategoryID"] = DbUtils.GetNullValue(this.ContractCategoryID);
			row["SerialNo"] = DbUtils.GetNullValue(this.SerialNo);
			row["Remark"] = DbUtils.GetNullValue(this.Remark);
			row["B_CardID"] = DbUtils.GetNullValue(this.B_CardID);
			row["ChangeReason"] = DbUtils.GetNullValue(this.ChangeReason);
			row["EndReason"] = DbUtils.GetNullValue(this.EndReason);
			row["A_Address"] = DbUtils.GetNullValue(this.A_Address);
			row["B_Address"] = DbUtils.GetNullValue(this.B_Address);
			row["ContinueReason"] = DbUtils.GetNullValue(this.ContinueReason);
			row["Expiration"] = DbUtils.GetNullValue(this.Expiration);
			row["IsCurrentStatus"] = DbUtils.GetNullValue(this.IsCurrentStatus);
			row["EndDate"] = DbUtils.GetNullValue(this.EndDate);
			row["SignatureDate"] = DbUtils.GetNullValue(this.SignatureDate);
			row["TerminateDate"] = DbUtils.GetNullValue(this.TerminateDate);
			row["BeginDate"] = DbUtils.GetNullValue(this.BeginDate);
			row["IsDefaultSingletonValue"] = DbUtils.GetNullValue(this.IsDefaultSingletonValue);
		}

		#endregion // Methods

		#region Methods Of ServicesBase

		/// <summary>
		/// 插入实例数据
		/// </summary>
		private void DoInsert(){ 
			// A fresh empty table gets one new row, which Save then inserts; the row is kept as
			// this instance's cached row.
			DataTable tbl = ContractProcessDB.Instance.EmptyTable;
			DataRow     row = tbl.NewRow();
			CopyTo(row);
			tbl.Rows.Add(row);
			ContractProcessDB.Instance.Save(tbl);
			// The cache and flag change only after ContractProcessDB.Save returns. If the save
			// throws, the instance stays new and the next Save tries an insert again.
			_valueCache = row;
			_isNullInstance = false;
		}

		/// <summary>
		/// 更新实例数据
		/// </summary>
		private void DoUpdate(){
			// _valueCache is set by loading, by the DataRow constructor or by DoInsert, so DoUpdate
			// depends on the instance having been loaded or saved.
			CopyTo(_valueCache);
			// The cached row's whole table is passed to the save. For an instance built from a
			// caller's DataRow, that is the caller's table.
			ContractProcessDB.Instance.Save(_valueCache.Table);
		}

		/// <summary>
		/// 删除实例数据
		/// </summary>
		private void DoDelete(){
			// Deletion uses the current ID property, so changing ID before Delete targets a
			// different record.
			ContractProcessDB.Instance.Delete(this.ID.ToString());
		}

		#endregion // Methods Of ServicesBase

		#region Methods Of Static

		/// <summary>
		/// 检查是否已存在同名的记录
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue){
			// Passes the field name and value straight to the data layer without checking them.
			return ContractProcessDB.Instance.Exist(fieldName, fieldValue);  
		}

		/// <summary>
		/// 判断单据是否已经存在
		/// </summary>
		public static bool Exist(string[] fieldNames, string[] fieldValues){
			// Passes both arrays to the data layer unchanged; their pairing and lengths are not
			// checked here.
			return ContractProcessDB.Instance.Exist(fieldNames, fieldValues);
		}
		#endregion // Methods Of Static

		#region members
		/// <summary>
		/// True means no database row is cached yet, so saving inserts. The Guid and DataRow
		/// constructors set it to false, and DoInsert clears it after a successful insert.
		/// </summary>
		private bool _isNullInstance = false;

		/// <summary>
		/// The row that DoUpdate copies values into. It is set by loading, by the DataRow
		/// constructor, or by DoInsert.
		/// </summary>
		private DataRow _valueCache;
		#endregion // members
	}

	/// <summary>
	/// 类ContractProcessCollection。
	/// </summary>
	public class ContractProcessCollection:ICollection {
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="datareader">IDataReader</param>
		public ContractProcessCollection(IDataReader datareader){
			if (datareader == null) throw new ArgumentNullException("datareader");
			_arrayList = new ArrayList();
			while (datareader.Read()){
				// Only the first column is read, and it must hold a Guid. Each ID then causes a
				// separate database load through ContractProcess(Guid).
				Guid ID = datareader.GetGuid(0);
				Add(new ContractProcess (ID));
			}
			// The reader is closed here once every record has been read, so a caller does not
			// close it after a successful build.
			datareader.Close();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ContractProcessCollection(){
			_arrayList = new ArrayList();
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="dataTable">DataTable</param>
		public ContractProcessCollection(DataTable dataTable){
			if (dataTable == null) throw new ArgumentNullException("dataTable");
			// Capacity is preset to the row count so the list does not grow while filling.
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for(int i=0;i<dataTable.Rows.Count;i++){
				// The first column is unboxed to Guid, so it must hold a Guid; any other value
				// type or DBNull throws InvalidCastException. Other columns of the row are
				// ignored, and each entity is reloaded from the database.
				Guid ID = (Guid)dataTable.Rows[i][0];		
				Add(new ContractProcess(ID));
			}
		}

		#endregion
		#region Properties and Methods
		
		/// <summary>
		/// Count 属性
		/// </summary>
		public int Count{
			// Count and the sync members below report the underlying ArrayList directly.
			get {return _arrayList.Count;}
		}

		/// <summary>
		/// IsSynchronized 属性
		/// </summary>
		public bool IsSynchronized{
			get {return _arrayList.IsSynchronized;}
		}

		/// <summary>
		/// SyncRoot 属性
		/// </summary>
		public object SyncRoot{
			get {return _arrayList.SyncRoot;}
		}

		/// <summary>
		/// CopyTo方法
		/// </summary>
		/// <param name="array">Array</param>
		/// <param name="index">int</param>
		public void CopyTo(Array array, int index){
			// Copies the stored ContractProcess references into the target array starting at
			// index, with ArrayList's bounds checks.
			_arrayList.CopyTo(array,index);
		}

		/// <summary>
		/// GetEnumerator方法
		/// </summary>
		public IEnumerator GetEnumerator(){
			return _arrayList.GetEnumerator();
		}
		
		/// <summary>
		/// 取int类型的index值
		/// </summary>
		public ContractProcess this[int index]{
			// An index outside 0..Count-1 makes ArrayList throw ArgumentOutOfRangeException.
			get {return (ContractProcess)_arrayList[index];}
		}

		/// <summary>
		/// Add方法
		/// </summary>
		/// <param name="item">ContractProcess</param>
		/// <returns>索引值；int类型</returns>
		public int Add(ContractProcess item){
			// Returns the position the item was stored at. Duplicates and null are accepted.
			return _arrayList.Add(item);
		}

		/// <summary>
		/// RemoveAt方法  
		/// </summary>
		/// <param name="index">索引值；int类型</param>
		public void RemoveAt(int index){
			_arrayList.RemoveAt(index);
		}
		/// <summary>
		/// Remove方法
		/// </summary>
		/// <param name="item">ContractProcess</param>
		public void Remove(ContractProcess item){
			// ContractProcess does not override Equals, so Remove matches by reference. It drops
			// only the first match and does nothing when the item is absent.
			_arrayList.Remove(item);
		}
		#endregion

		#region members
		private ArrayList _arrayList;
		#endregion
	}
};
