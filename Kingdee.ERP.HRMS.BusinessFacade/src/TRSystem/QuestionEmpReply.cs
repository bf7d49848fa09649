/*
 * Wraps one questionnaire reply row, holding log ID, item ID, evaluation text and score, as an
 * object that loads from and saves to QuestionEmpReplyDB, together with a collection that builds
 * these objects from IDs. An instance made with no arguments inserts on its first save, after
 * which DoInsert keeps the new row and clears the flag so later saves update that row. Instances
 * built from an ID or a DataRow update their source row. SaveWithTrans and Delete run the same
 * private steps inside RunInTransaction, and the static methods forward queries and bulk deletes
 * to QuestionEmpReplyDB.
 */
using System;
using System.Data ;
using Kingdee.ERP.HRMS.Common ;
using Kingdee.ERP.HRMS.Data ;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB ;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem   {
	/// <summary>
	/// QuestionEmpReply object 
	/// </summary>

	
	public class QuestionEmpReply {

		#region private memebers	
		
		/// <summary>
		/// Source row for updates; set by the ID and DataRow constructors and by DoInsert, so
		/// DoUpdate can write back into it and save its table.
		/// </summary>
		private DataRow _valueCache;
		private bool _isNullInstance;		
		
		
		private Guid _id;
		private Guid _qnlogid;
		private Guid _qnitemid;
		private string  _evalute;
		private decimal  _score;
	    
		#endregion

		#region constructor 
	
		/// <summary>
		/// 构造一个新的QuestionEmpReply空引用Null实例
		/// </summary>
		public QuestionEmpReply()
		{
			_isNullInstance = true;
		}
		/// <summary>
		/// 构造一个新的QuestionEmpReply对象实例
		/// </summary>
		/// <param name="ID">主键</param>
		public QuestionEmpReply( Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID) ;
		}
		/// <summary>
		/// 使用Reader数据行构造一个对象
		/// </summary>
		public QuestionEmpReply( DataRow row)
		{	
			_isNullInstance = false;
			
			_valueCache = row ;
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// 使用数据库构造
		/// </summary>
		private void Initialize( Guid ID)
		{
			DataTable aDataTable = QuestionEmpReplyDB.Instance.GetEntityData( ID.ToString()) ;
			if(aDataTable.Rows.Count==0)	{
				// No stored row for the ID is reported as ArgumentNullException.
				throw new ArgumentNullException();
			}
			_valueCache = aDataTable.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// 使用Reader数据行构造
		/// </summary>
		private void Initialize( DataRow row)
		{
			_id = DbUtils.GetGuidValue(row[@"ID"]);
			_qnlogid = DbUtils.GetGuidValue(row[@"QnLogID"]);
			_qnitemid = DbUtils.GetGuidValue(row[@"QnItemID"]);
			_evalute = DbUtils.GetStringValue(row[@"Evalute"]);
			_score = DbUtils.GetDecimalValue(row[@"Score"]);
		}
		#endregion
		
		#region published attributes
		
		public Guid ID{
			get {return _id;}
			set {_id = value ;}
		}
		
		public Guid QnLogID{
			get {return _qnlogid;}
			set {_qnlogid = value ;}
		}
		
		public Guid QnItemID{
			get {return _qnitemid;}
			set {_qnitemid = value ;}
		}
		
		public string  Evalute{
			get {return _evalute;}
			set {_evalute = value ;}
		}
		
		public decimal  Score{
			get {return _score;}
			set {_score = value ;}
		}
		#endregion

		/// <summary>
		/// 保存QuestionEmpReply对象
		/// </summary>
		public void Save()
		{		
			// Only the flag set by the constructor and cleared by DoInsert decides insert versus
			// update; changing ID afterwards does not turn an update into an insert.
			if(_isNullInstance) {
				DoInsert();
				return;
			}
			DoUpdate() ;
		}
		
		/// <summary>
		/// 使用事务保存QuestionEmpReply对象
		/// </summary>
		public void SaveWithTrans()
		{			RunInTransaction runner=new RunInTransaction();
			RunInTransactionDelegate aDelegate ;
			// The insert or update step is chosen before the transaction starts, from the flag as
			// it stands at this call.
			if(_isNullInstance) {
				aDelegate = new RunInTransactionDelegate(DoInsert);
			}
			else {
				aDelegate = new RunInTransactionDelegate(DoUpdate) ;
			}
			runner.Run(aDelegate);
			runner.Dispose();
		}

		/// <summary>
		/// 删除QuestionEmpReply对象
		/// </summary>
		public void Delete()
		{
			RunInTransaction runner=new RunInTransaction	();
			RunInTransactionDelegate aDelegate = new RunInTransactionDelegate(DoDelete) ;
			runner.Run(aDelegate);
			runner.Dispose();
		}
			
		/// <summary>
		/// 判断表中一个字段的值是否存在
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return QuestionEmpReplyDB.Instance.Exist(fieldName, fieldValue);
		}
		
		/// <summary>
		/// 判断表中多个字段的值是否存在
		/// </summary>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return QuestionEmpReplyDB.Instance.Exist(fieldNames, fieldValues);
		}
		
		#region 数据库操作函数:DB开头
		
		/// <summary>
		/// 插入一个新对象
		/// </summary>
		private void DoInsert()
		{
			DataTable aDataTable = QuestionEmpReplyDB.Instance.EmptyTable;
			DataRow row = aDataTable.NewRow();
			CopyTo(row);
			aDataTable.Rows.Add(row);
			QuestionEmpReplyDB.Instance.Save(aDataTable);
			// Keeping the inserted row and clearing the flag makes the next Save or SaveWithTrans
			// update this same row instead of inserting a second one.
			_valueCache = row;
			_isNullInstance = false;
		}
		
		/// <summary>
		/// Update一个对象, 当在一次事务中对多个对象进行操作时,将对象数据全部更新,适用append update delete等使用时机
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			// Passes the whole table holding the cached row, so any other changed rows in that
			// table go to the same Save call.
			QuestionEmpReplyDB.Instance.Save(_valueCache.Table);	
	
		}
		
		/// <summary>
		/// 删除一个对象
		/// </summary>
		private void DoDelete()
		{
			// Deletes by the current ID property value, not by the ID the object was loaded with.
			QuestionEmpReplyDB.Instance.Delete(ID.ToString());
		}
		
		/// <summary>
		/// 复制数据到数据行
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row==null)
				throw new ArgumentNullException();
            // Every column is overwritten from the properties, including ID, so the row mirrors
            // the object's current state.
            row["ID"] = DbUtils.GetNullValue(ID);
            row["QnLogID"] = DbUtils.GetNullValue(QnLogID);
            row["QnItemID"] = DbUtils.GetNullValue(QnItemID);
            row["Evalute"] = DbUtils.GetNullValue(Evalute);
            row["Score"] = DbUtils.GetNullValue(Score);
		}
		
		#endregion		
		#region public static function
		public static DataTable GetEmpReplyRecord(Guid emid, Guid qnItemID, Guid qInstanceID) {
			return QuestionEmpReplyDB.GetEmpReplyRecord(emid, qnItemID, qInstanceID);
		}
		public static void DeleteEmpReplyByLogID(Guid qnLogID, Guid qnItemID) {
			// Forwards both IDs to QuestionEmpReplyDB without loading any QuestionEmpReply
			// objects.
			QuestionEmpReplyDB.DeleteEmpReplyByLogID(qnLogID, qnItemID);
		}

		public static DataTable GetEmpReplyRecord(Guid emid, Guid qInstanceID) {
			return QuestionEmpReplyDB.GetEmpReplyRecord(emid, qInstanceID);
		}
		#endregion
		#region 统计分析调查问卷
		public static DataTable GetEvaluteList(string qnItemID, string qInstanceID) {
			return QuestionEmpReplyDB.GetEvaluteList(qnItemID, qInstanceID);
		}
		public static DataTable GetEvaluteList(string qInstanceID) {
			return QuestionEmpReplyDB.GetEvaluteList(qInstanceID);
		}
		/// <summary>
		/// 查询每个问卷的回答情况，每个部分按员工人数分组，统计人数
		/// </summary>
		/// <param name="qInstanceID"></param>
		/// <returns></returns>
		public static DataTable GetEvaluteListSumByEmp(string qInstanceID) {
			return QuestionEmpReplyDB.GetEvaluteListSumByEmp(qInstanceID);
		}
		#endregion
	}//end of class

	/// <summary>
	/// QuestionEmpReply集合类
	/// </summary>
	public class QuestionEmpReplyCollection : System.Collections.ICollection
	{
		/// <summary>
		/// Holds QuestionEmpReply items; Add, Remove and the indexer are typed, but the enumerator
		/// and CopyTo expose the untyped ArrayList contents.
		/// </summary>
		private System.Collections.ArrayList _arrayList;
		
		public QuestionEmpReplyCollection(IDataReader datareader) {
			if (datareader == null) {
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new System.Collections.ArrayList();
			while(datareader.Read()) {
				// Column 0 of each reader row must be a Guid ID; each ID triggers a separate
				// database load through the QuestionEmpReply(Guid) constructor, and an ID with no
				// stored row throws.
				System.Guid id = datareader.GetGuid(0);
				Add(new QuestionEmpReply(id)); 
			}
			// The reader is closed here once all rows are read, so callers cannot reuse it
			// afterwards.
			datareader.Close();
		}

		public QuestionEmpReplyCollection() {
			_arrayList = new System.Collections.ArrayList();
		}
		
		public QuestionEmpReplyCollection(DataTable dataTable) {
			if (dataTable == null) {
				throw new ArgumentNullException("dataTable");
			}
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			for(int i=0; i<dataTable.Rows.Count; i++) {
				// Column 0 is cast directly to Guid, so a DBNull or non-Guid value throws
				// InvalidCastException; each ID is then reloaded from the database rather than
				// built from this row.
				System.Guid id = (Guid)dataTable.Rows[i][0];
				Add(new QuestionEmpReply(id)); 
			}
		}
		
		public int Count {
			get {
				return _arrayList.Count ;
			}
		}
		
		public bool IsSynchronized {
			get {
				return _arrayList.IsSynchronized ;
			}
		}

		public object SyncRoot {
			get{
				return _arrayList.SyncRoot ;
			}
		}
		public void CopyTo(Array array, int index) {
			_arrayList.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		
		
		public QuestionEmpReply this[int index]	{
			get {
				// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
				// ArrayList.
				return (QuestionEmpReply)_arrayList[index] ;
			}
		}

		public int Add(QuestionEmpReply item)
		{
			return _arrayList.Add(item) ;
		}
		
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index) ;
		}
		
		public void Remove(QuestionEmpReply item)
		{
			// Removes the first item equal by reference, since QuestionEmpReply does not override
			// Equals; nothing happens if the item is absent.
			_arrayList.Remove(item) ;
		}

	}//end of QuestionEmpReply collection
}
