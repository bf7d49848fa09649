/*
 * Loads, edits and stores rows that assign an employee to a manage unit under a process; a row
 * counts as current while IsCurStatus is 1. An instance keeps its source DataRow. Initialize
 * copies the row's columns into fields, the properties edit those fields, and CopyTo writes them
 * back before the data layer saves the row's table. Each public SetManageUnit… method runs a
 * private Do… worker inside RunInTransaction. The per-employee workers close the employee's
 * current row and add a new current one, and one variant also writes the new unit onto a workflow
 * document table. Static helpers list the current assignments by unit ID or by unit-code prefix.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.OutOfPosition;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition
{
	/// <summary>
	///
	/// 管理单位关系变更 OutOfPositionManageUnit
	///
	/// </summary>
	public class OutOfPositionManageUnit
	{
		#region Constructors

		/// <summary>
		/// Leaves every field at its default (Guid.Empty, null, 0, DateTime.MinValue) and marks the
		/// instance as not yet stored, so its first Save inserts.
		/// </summary>
		public OutOfPositionManageUnit() : base()
		{
			this._isNullInstance = true;
		}

		/// <summary>
		/// Loads the stored row with this ID and marks the instance as stored, so Save updates that
		/// row.
		/// </summary>
		public OutOfPositionManageUnit(Guid ID) : this()
		{
			this._isNullInstance = false;

			this.Initialize(ID);
		}

		/// <summary>
		/// Keeps a reference to the caller's row, not a copy. A later Save writes the fields back
		/// into that row and passes the row's whole owning table to the data layer.
		/// </summary>
		public OutOfPositionManageUnit(DataRow row):this()
		{
			this._isNullInstance = false;

			this._valueCache = row;

			this.Initialize(this._valueCache);
		}
		#endregion

		#region Initialize and Reset methods

		/// <summary>
		/// Fetches the entity by the ID's string form. Only the first returned row is used.
		/// </summary>
		private void Initialize(Guid ID)
		{
			DataTable table = OutOfPositionManageUnitDB.Instance.GetEntityData(ID.ToString());

			// An ID with no stored row ends construction with ArgumentNullException.
			if(table.Rows.Count == 0) throw new ArgumentNullException();

			this._valueCache = table.Rows[0];

			this.Initialize(this._valueCache);
		}

		/// <summary>
		/// Reads twelve named columns. A row that lacks any of them makes the DataRow indexer
		/// throw, so callers must pass rows shaped like the entity table.
		/// </summary>
		private void Initialize(DataRow row)
		{
			this._id               = DbUtils.GetGuidValue(row["ID"]);
			this._em_id            = DbUtils.GetGuidValue(row["EM_ID"]);
			this._unitid           = DbUtils.GetGuidValue(row["UnitID"]);
			this._processid        = DbUtils.GetGuidValue(row["ProcessID"]);
			this._outofpositiontype= DbUtils.GetStringValue(row["OutOfPositionType"]);
			this._description      = DbUtils.GetStringValue(row["Description"]);
			this._employeename     = DbUtils.GetStringValue(row["EmployeeName"]);
			this._unitname         = DbUtils.GetStringValue(row["UnitName"]);
			this._unitcode         = DbUtils.GetStringValue(row["UnitCode"]);
			this._iscurstatus      = DbUtils.GetInt32Value(row["IsCurStatus"]);
			this._begindate        = DbUtils.GetDateTimeValue(row["BeginDate"]);
			this._enddate          = DbUtils.GetDateTimeValue(row["EndDate"]);
		}

		#endregion

		#region Public Properties

		public Guid ID
		{
			set{ this._id = value; }
			get{ return this._id; }
		}

		public Guid EM_ID
		{
			set{ this._em_id = value; }
			get{ return this._em_id; }
		}

		public Guid UnitID
		{
			set{ this._unitid = value; }
			get{ return this._unitid; }
		}

		public Guid ProcessID
		{
			set{ this._processid = value; }
			get{ return this._processid; }
		}

		public string OutOfPositionType
		{
			set{ this._outofpositiontype = value; }
			get{ return this._outofpositiontype; }
		}

		public string Description
		{
			set{ this._description = value; }
			get{ return this._description; }
		}

		public string EmployeeName
		{
			set{ this._employeename = value; }
			get{ return this._employeename; }
		}

		public string UnitName
		{
			set{ this._unitname = value; }
			get{ return this._unitname; }
		}

		public string UnitCode
		{
			set{ this._unitcode = value; }
			get{ return this._unitcode; }
		}

		public int IsCurStatus
		{
			set{ this._iscurstatus = value; }
			get{ return this._iscurstatus; }
		}

		public DateTime BeginDate
		{
			set{ this._begindate = value; }
			get{ return this._begindate; }
		}

		public DateTime EndDate
		{
			set{ this._enddate = value; }
			get{ return this._enddate; }
		}
		#endregion

		#region Public Methods

		public void Save()
		{
			// Choosing insert or update depends on how the instance was built and any earlier
			// insert, not on whether ID is set. An instance made with the parameterless constructor
			// inserts on its first Save, even after ID is assigned.
			if(this._isNullInstance)
				this.DoInsert();
			else
				this.DoUpdate();
		}

		/// <summary>
		/// 值对象保存-事务方式
		/// </summary>
		public void SaveWithTrans()
		{
			// Picks insert or update by the same rule as Save, but runs the chosen worker through
			// RunInTransaction, which is disposed after Run returns.
			RunInTransaction run = new RunInTransaction();
			if (this._isNullInstance)
				run.Run(new RunInTransactionDelegate(DoInsert));
			else
				run.Run(new RunInTransactionDelegate(DoUpdate));

			run.Dispose();
		}

		public void Delete()
		{
			// Deletes by the current ID inside a transaction. The instance keeps its fields and
			// its stored flag afterwards.
			RunInTransaction run = new RunInTransaction();
			run.Run(new RunInTransactionDelegate(this.DoDelete));
			run.Dispose();
		}

		/// <summary>
		/// 某字段值是否重复
		/// </summary>
		/// <param name="fieldName">待验证的字段</param>
		/// <param name="fieldValue">该字段值</param>
		public static bool Exist(string fieldName, string fieldValue)
		{
			// Passes the field name and value straight to the data layer's duplicate check.
			return OutOfPositionManageUnitDB.Instance.Exist(fieldName, fieldValue);
		}

		/// <summary>
		/// 某字段值是否重复
		/// </summary>
		/// <param name="fieldNames">待验证的字段</param>
		/// <param name="fieldValues">该字段值</param>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return OutOfPositionManageUnitDB.Instance.Exist(fieldNames,fieldValues);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Fills a fresh row from the entity's empty table and saves that table. The row is kept as
		/// the cache, and the instance is flipped to stored, so a second Save updates this row
		/// instead of inserting again.
		/// </summary>
		private void DoInsert()
		{
			DataTable table			     = OutOfPositionManageUnitDB.Instance.EmptyTable;
			DataRow newNewRow	         = table.NewRow();

			this.CopyTo(newNewRow);

			table.Rows.Add(newNewRow);

			OutOfPositionManageUnitDB.Instance.Save(table);
			this._valueCache = newNewRow;
			this._isNullInstance = false;
		}

		/// <summary>
		/// Expects a cached row, set by the ID or DataRow constructor or by an earlier insert. It
		/// overwrites that row with the current field values and saves its table.
		/// </summary>
		private void DoUpdate()
		{
			this.CopyTo(this._valueCache);
			OutOfPositionManageUnitDB.Instance.Save(this._valueCache.Table);
		}

		private void DoDelete()
		{
			OutOfPositionManageUnitDB.Instance.Delete(this.ID.ToString());
		}

		/// <summary>
		/// Writes all twelve properties into the matching columns, each passed through
		/// DbUtils.GetNullValue first.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null) throw new ArgumentNullException();

			row["ID"]               = DbUtils.GetNullValue(this.ID);
			row["EM_ID"]            = DbUtils.GetNullValue(this.EM_ID);
			row["UnitID"]           = DbUtils.GetNullValue(this.UnitID);
			row["ProcessID"]        = DbUtils.GetNullValue(this.ProcessID);
			row["OutOfPositionType"]= DbUtils.GetNullValue(this.OutOfPositionType);
			row["Description"]      = DbUtils.GetNullValue(this.Description);
			row["EmployeeName"]     = DbUtils.GetNullValue(this.EmployeeName);
			row["UnitName"]         = DbUtils.GetNullValue(this.UnitName);
			row["UnitCode"]         = DbUtils.GetNullValue(this.UnitCode);
			row["IsCurStatus"]      = DbUtils.GetNullValue(this.IsCurStatus);
			row["BeginDate"]        = DbUtils.GetNullValue(this.BeginDate);
			row["EndDate"]          = DbUtils.GetNullValue(this.EndDate);

		}
        /// <summary>
        /// Does the same as DoSetManageUnitForEmp but returns the ProcessID carried over from the
        /// closed row, which DoSetManageUnitForEmpAndWf needs to find its workflow document.
        /// </summary>
        private Guid DoSetManageUnitForEmpRet(params object[] list)
        {
            // Each argument is turned into a string and parsed, so list[0] and list[1] may be
            // Guids or Guid strings. A value that does not parse throws FormatException.
            Guid em_id = new Guid(list[0].ToString());
            Guid unitID = new Guid(list[1].ToString());
            string strOutOfPositionType = list[2].ToString();

            DateTime dtNow = DateTime.Now;
            Guid process_id = Guid.Empty;

            //在员工执行之前要在此表中找到该员工的当前行
            DataTable tb = GetCurManageUnit(em_id);
            // Closes the current row (IsCurStatus 0, EndDate now) and takes its ProcessID for the
            // new row.
            if (tb != null && tb.Rows.Count > 0)
            {
                OutOfPositionManageUnit outPos = new OutOfPositionManageUnit(tb.Rows[0]);
                outPos.IsCurStatus = 0;
                outPos.EndDate = dtNow;
                process_id = outPos.ProcessID;
                outPos.Save();
            }
            // A ProcessID is required: if there is no current row, or that row's ProcessID is
            // empty, the method throws before any new row is added.
            if (process_id == Guid.Empty)
            {
                throw new ArgumentNullException();
            }

            Employee emp = new Employee(em_id);
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(unitID);
            // The new row is built with the parameterless constructor, so its Save inserts. Its
            // BeginDate uses the same dtNow as the closed row's EndDate, so the two periods meet
            // exactly.
            OutOfPositionManageUnit outOfPOseManageUnieEntity = new OutOfPositionManageUnit();
            outOfPOseManageUnieEntity.ID = Guid.NewGuid();
            outOfPOseManageUnieEntity.EM_ID = em_id;
            outOfPOseManageUnieEntity.EmployeeName = emp.Name;
            outOfPOseManageUnieEntity.UnitID = unit.ID;
            outOfPOseManageUnieEntity.UnitName = unit.Name;
            outOfPOseManageUnieEntity.UnitCode = unit.Code;
            outOfPOseManageUnieEntity.OutOfPositionType = strOutOfPositionType;
            outOfPOseManageUnieEntity.BeginDate = dtNow;
            outOfPOseManageUnieEntity.IsCurStatus = 1;
            outOfPOseManageUnieEntity.ProcessID = process_id;
            outOfPOseManageUnieEntity.Save();
            return process_id;
        }
		/// <summary>
		/// Expects list = {employee id, unit id, type code}. For example, with an employee whose
		/// current row has ProcessID P, that row is closed and a new current row is inserted with a
		/// new ID, the unit's ID, name and code, the given type, and ProcessID P. Apart from the
		/// current-row lookup it uses no state of this instance.
		/// </summary>
		private void DoSetManageUnitForEmp(params object[] list)
		{
			Guid em_id = new Guid(list[0].ToString());
            Guid unitID = new Guid(list[1].ToString());
            string strOutOfPositionType = list[2].ToString();
            
            DateTime dtNow = DateTime.Now;
            Guid process_id = Guid.Empty;

			//在员工执行之前要在此表中找到该员工的当前行
			DataTable tb = GetCurManageUnit(em_id);
			if(tb != null && tb.Rows.Count > 0)
			{
				OutOfPositionManageUnit outPos = new OutOfPositionManageUnit(tb.Rows[0]);
				outPos.IsCurStatus = 0;
				outPos.EndDate     = dtNow;
                process_id = outPos.ProcessID;
				outPos.Save();
			}
            if (process_id==Guid.Empty)
            {
                throw new ArgumentNullException();
            }

			Employee emp = new Employee(em_id);
			OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(unitID);
            OutOfPositionManageUnit outOfPOseManageUnieEntity = new OutOfPositionManageUnit();
            outOfPOseManageUnieEntity.ID = Guid.NewGuid();
			outOfPOseManageUnieEntity.EM_ID = em_id;
			outOfPOseManageUnieEntity.EmployeeName = emp.Name;
			outOfPOseManageUnieEntity.UnitID = unit.ID;
			outOfPOseManageUnieEntity.UnitName = unit.Name;
			outOfPOseManageUnieEntity.UnitCode = unit.Code;
            outOfPOseManageUnieEntity.OutOfPositionType = strOutOfPositionType;
			outOfPOseManageUnieEntity.BeginDate = dtNow;
			outOfPOseManageUnieEntity.IsCurStatus = 1;
			outOfPOseManageUnieEntity.ProcessID = process_id;
			outOfPOseManageUnieEntity.Save();
		}

        /// <summary>
        /// Takes the ProcessID from list[3] rather than from the current row. A missing current row
        /// is allowed here: nothing is closed, and the new row is still inserted.
        /// </summary>
        private void DoSetManageUnitForEmpAndID(params object[] list)
        {
            Guid em_id = new Guid(list[0].ToString());
            Guid unitID = new Guid(list[1].ToString());
            string strOutOfPositionType = list[2].ToString();
            Guid process_id = new Guid(list[3].ToString());

            DateTime dtNow = DateTime.Now;
            //在员工执行之前要在此表中找到该员工的当前行
            DataTable tb = GetCurManageUnit(em_id);
            if (tb != null && tb.Rows.Count > 0)
            {
                OutOfPositionManageUnit outPos = new OutOfPositionManageUnit(tb.Rows[0]);
                outPos.IsCurStatus = 0;
                outPos.EndDate = dtNow;
                outPos.Save();
            }
            Employee emp = new Employee(em_id);
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(unitID);
            OutOfPositionManageUnit outOfPOseManageUnieEntity = new OutOfPositionManageUnit();
            outOfPOseManageUnieEntity.ID = Guid.NewGuid();
            outOfPOseManageUnieEntity.EM_ID = em_id;
            outOfPOseManageUnieEntity.EmployeeName = emp.Name;
            outOfPOseManageUnieEntity.UnitID = unit.ID;
            outOfPOseManageUnieEntity.UnitName = unit.Name;
            outOfPOseManageUnieEntity.UnitCode = unit.Code;
            outOfPOseManageUnieEntity.OutOfPositionType = strOutOfPositionType;
            outOfPOseManageUnieEntity.BeginDate = dtNow;
            outOfPOseManageUnieEntity.IsCurStatus = 1;
            outOfPOseManageUnieEntity.ProcessID = process_id;
            outOfPOseManageUnieEntity.Save();
        }

        /// <summary>
        /// Moves the employee to the new unit and then writes that unit onto the workflow document
        /// whose id equals the carried-over ProcessID. Both steps run in the transaction opened by
        /// SetManageUnitForEmpAndWf. The type code is checked only after the rows are saved.
        /// </summary>
        private void DoSetManageUnitForEmpAndWf(params object[] list)
        {
            Guid em_id = new Guid(list[0].ToString());
            Guid unitID = new Guid(list[1].ToString());
            string strOutOfPositionType = list[2].ToString();

            Guid id= DoSetManageUnitForEmpRet(em_id, unitID, strOutOfPositionType);
            string strTable = "";
            // The type code picks the document table: "1", "2", "3" or "4". Any other code throws
            // ArgumentNullException, so only these four fixed names are ever put into the SQL
            // text.
            switch (strOutOfPositionType)
            {
                case "1":
                    strTable = "wf_biz_inunactivatedserviceinfo";
                    
                    break;
                case "2":
                    strTable = "Wf_biz_DimissionInfo";
                    break;
                case "3":
                    strTable = "Wf_biz_FireInfo";
                    break;
                case "4":
                    strTable = "Wf_biz_RetireInfo";
                    break;
                default:
                    throw new ArgumentNullException();
            }
            //更新目标流程单据管理单位ID
            string strSql = "update " + strTable + " set outofpositionManageUnitID=? where id=? and em_id = ?";
            // The placeholders are positional, so the parameters must stay in the order unit id,
            // document id, employee id.
            DbUtils.RunCommand(strSql, new IDbDataParameter[] { 
                    DbUtils.MakeGuidInParam("@outofpositionManageUnitID", unitID),
                    DbUtils.MakeGuidInParam("@id", id),
                    DbUtils.MakeGuidInParam("@em_id", em_id) });
        }

		/// <summary>
		/// Expects list = {employee id list as a string, unit id, type code}. The whole batch is
		/// handed to the data layer, which interprets the list format.
		/// </summary>
		private static void DoSetManageUnitForEmps(params object[] list)
		{
			string empIDList = list[0].ToString();
            Guid unitID = new Guid(list[1].ToString());
            string strOutOfPositionType = list[2].ToString();
            OutOfPositionManageUnitDB.SetManageUnitForEmps(empIDList, unitID, strOutOfPositionType);
		}

        /// <summary>
        /// Does the same as DoSetManageUnitForEmps but with no type code, calling the data layer's
        /// two-argument overload.
        /// </summary>
        private static void DoSetManageUnitByEmIds(params object[] list)
        {
            string empIDList = list[0].ToString();
            Guid unitID = new Guid(list[1].ToString());

            OutOfPositionManageUnitDB.SetManageUnitForEmps(empIDList, unitID);
        }

		#endregion

		#region Private Properties

		/// <summary>
		/// Set by the ID and DataRow constructors and by DoInsert. It stays null for a
		/// parameterless instance until its first insert, and DoUpdate writes into it.
		/// </summary>
		private DataRow	_valueCache;
		/// <summary>
		/// True for instances built with the parameterless constructor until their first insert;
		/// Save uses it to choose insert over update.
		/// </summary>
		private bool    _isNullInstance =false;

		/// <summary>
		/// These defaults are what CopyTo writes for any property left unset on a new instance.
		/// </summary>
		private Guid _id= Guid.Empty;
		private Guid _em_id= Guid.Empty;
		private Guid _unitid= Guid.Empty;
		private Guid _processid= Guid.Empty;
		private string _outofpositiontype;
		private string _description;
		private string _employeename;
		private string _unitname;
		private string _unitcode;
		private int _iscurstatus;
		private DateTime _begindate= DateTime.MinValue;
		private DateTime _enddate= DateTime.MinValue;

		#endregion

		#region 扩展属性
        /// <summary>
        /// An instance method only as a wrapper. The Do… workers call it to find the employee's
        /// current row, and they read only its first row.
        /// </summary>
        public DataTable GetCurManageUnit(Guid em_id)
        {
            return OutOfPositionManageUnitDB.GetCurManageUnit(em_id);
        }

        public DataTable GetCurUnitFromIDS(string ids)
        {
            return OutOfPositionManageUnitDB.GetCurUnitFromIDS(ids);
        }

        /// <summary>
        /// 取一个人曾经被挂过的所有管理单位集合
        /// </summary>
        public DataTable GetAllManageUnit(Guid em_id)
        {
            return OutOfPositionManageUnitDB.GetAllManageUnit(em_id);
        }

        /// <summary>
        /// 根据当前管理单位ID取当前管理确定该单位的员工eID集合
        /// </summary>
        public static DataTable GetAllEmpByUnitId(Guid unitID)
        {
            DataTable tb;
            // Returns the EM_ID column of every current row (IsCurStatus 1) for the unit. The
            // parameter is bound by position, so it has no name.
            string strSql = @"SELECT EM_ID from HM_EM_OutOfPositionManageUnit where UnitID =? and IsCurStatus = 1";
            DbUtils.RunSelectCommand(strSql, out tb,
                new IDbDataParameter[] { DbUtils.MakeGuidInParam("", unitID) });
            return tb;
        }

        public static DataTable GetAllEmpByUnitCode(string unitCode)
        {
            DataTable tb;
            // Matches by code prefix: "0102" gives "0102%", which finds rows with unit codes
            // "0102" and "010203". Wildcard characters inside unitCode also act as wildcards. The
            // value is sent as NVarChar of size 80.
            string strSql = @"SELECT EM_ID,EmployeeName,UnitName from HM_EM_OutOfPositionManageUnit where UnitCode like ? and IsCurStatus = 1";
            DbUtils.RunSelectCommand(strSql, out tb,
                new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("", unitCode + "%",80) });
            return tb;
        }

        /// <summary>
        /// Runs DoSetManageUnitForEmp in a transaction. The employee must already have a current
        /// row with a ProcessID, or the worker throws.
        /// </summary>
        public void SetManageUnitForEmp(Guid em_id,Guid unitID,string strOutOfPositionType)
        {
            RunInTransaction run = new RunInTransaction();
            run.Run(new RunInTransactionWithParamsDelegate(DoSetManageUnitForEmp), em_id, unitID, strOutOfPositionType);
            run.Dispose();
        }

        /// <summary>
        /// Runs DoSetManageUnitForEmpAndID in a transaction, passing process_id as the fourth
        /// argument that the new row will carry.
        /// </summary>
        public void SetManageUnitForEmp(Guid em_id, Guid unitID, string strOutOfPositionType, Guid process_id)
        {
            RunInTransaction run = new RunInTransaction();
            run.Run(new RunInTransactionWithParamsDelegate(DoSetManageUnitForEmpAndID), em_id, unitID, strOutOfPositionType, process_id);
            run.Dispose();
        }

        /// <summary>
        /// Runs DoSetManageUnitForEmpAndWf in a transaction, so the row changes and the workflow
        /// table update are sent together.
        /// </summary>
        public void SetManageUnitForEmpAndWf(Guid em_id, Guid unitID, string strOutOfPositionType)
        {
            RunInTransaction run = new RunInTransaction();
            run.Run(new RunInTransactionWithParamsDelegate(DoSetManageUnitForEmpAndWf), em_id, unitID, strOutOfPositionType);
            run.Dispose();
        }


		/// <summary>
		/// The static batch form. The data layer does the whole change for the list inside one
		/// transaction.
		/// </summary>
		public static void SetManageUnitForEmps(string empIDList,Guid unitID,string strOutOfPositionType)
		{
			RunInTransaction run = new RunInTransaction();
            run.Run(new RunInTransactionWithParamsDelegate(DoSetManageUnitForEmps), empIDList, unitID, strOutOfPositionType);
			run.Dispose();
           
		}

        /// <summary>
        /// The static batch form without a type code, routed through DoSetManageUnitByEmIds.
        /// </summary>
        public static void SetManageUnitForEmps(string empIDList, Guid unitID)
        {
            RunInTransaction run = new RunInTransaction();
            run.Run(new RunInTransactionWithParamsDelegate(DoSetManageUnitByEmIds), empIDList, unitID);
            run.Dispose();

        }
        #endregion

	}
}
