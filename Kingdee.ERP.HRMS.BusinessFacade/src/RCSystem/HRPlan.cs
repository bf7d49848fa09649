/*
 * Maps one plan row for an organizational unit, holding its name, remark, approval status, and its
 * approval, execution, creation and submission dates. Instances load by id or from a DataRow into
 * private fields. Save writes those fields back through CopyTo, inserting for a new instance and
 * updating the cached row otherwise. The static methods pass queries through to HRPlanDB, and
 * GetList turns a result table into fully loaded HRPlan objects at the cost of one more query per
 * row. IsHasPosition counts linked position rows with its own SQL.
 */
using System;
using System.Data;
using System.Collections;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// Summary description for HRPlan.
	/// Object Type: AMS Entity
	/// Code Generater(2003.9.3)
	/// Please don't modify any code in this file.
	/// </summary>
	public class HRPlan
	{	
		#region Class Data Members
		/// <summary>
		/// Row the entity was read from; DoUpdate writes back into it and saves its whole table, so
		/// it stays null for instances built with the parameterless constructor until their first
		/// insert.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True for the parameterless constructor until the first insert; Save uses it to choose
		/// insert over update.
		/// </summary>
		private bool _isNullInstance;

		private Guid _id;
		private Guid _unitid;

		private string _name;
		private string _remark;

		private int _approvestatus;
		private DateTime _approvedate;
        private DateTime _submitdate;
		private DateTime _executiondate;
		private DateTime _createdate;

		/// <summary>
		/// Fixed to "HRPlan" and exposed read-only through ObjectName.
		/// </summary>
		private string m_sObjectName="HRPlan";

		#endregion		//End of Class Data Members

		#region Constructors

		public HRPlan()	{_isNullInstance = true;}

		public HRPlan ( Guid ID )	
		{
			_isNullInstance = false;
			Initialize( ID );
		}

		public HRPlan ( System.Data.DataRow row )	
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize( _valueCache );
		}

		private void Initialize ( Guid ID )
		{
			DataTable tbl = HRPlanDB.Instance.GetEntityData ( ID.ToString () );
			if ( tbl.Rows.Count == 0 )
			{
				// An unknown id throws ArgumentNullException, and only the first matching row is
				// used.
				throw new ArgumentNullException ();
			}
			_valueCache = tbl.Rows [ 0 ];
			Initialize ( _valueCache );
		}

		private void Initialize ( System.Data.DataRow row )
		{
			// The row must contain all nine columns read here, because indexing a DataRow by a
			// column name it lacks throws.
			_id = DbUtils.GetGuidValue(row["ID"]);
			_unitid = DbUtils.GetGuidValue(row["UnitID"]);
			_name = DbUtils.GetStringValue(row["Name"]);
			_remark = DbUtils.GetStringValue(row["Remark"]);
			_approvestatus = DbUtils.GetInt32Value(row["ApproveStatus"]);
			_approvedate = DbUtils.GetDateTimeValue(row["ApproveDate"]);
			_executiondate = DbUtils.GetDateTimeValue(row["ExecutionDate"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            _submitdate = DbUtils.GetDateTimeValue(row["SubmitDate"]);
		}
		#endregion		//End of Class Constructors

		#region Properties

		
		
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
		public string ObjectName
		{
			get { return (m_sObjectName); }
		}

		public Guid UnitID
		{
			get { return _unitid; }
			set { _unitid = value; }
		}

		public HumanSystem.OrganizationalUnit Unit
		{
			get 
            {
                // Looked up from the current UnitID on every access, so setting UnitID changes the
                // result and each read costs a query.
                return HumanSystem.OrganizationalUnit.GetOrganizationalUnit(this._unitid); 
			}
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Remark
		{
			get { return _remark; }
			set { _remark = value; }
		}

		public int ApproveStatus
		{
			get { return _approvestatus; }
			set { _approvestatus = value; }
		}

		public DateTime ApproveDate
		{
			get { return _approvedate; }
			set { _approvedate = value; }
		}

		public DateTime ExecutionDate
		{
			get { return _executiondate; }
			set { _executiondate = value; }
		}

		public DateTime CreateDate
		{
			get { return _createdate; }
			set { _createdate = value; }
		}

        public DateTime SubmitDate
        {
            get { return this._submitdate; }
            set { this._submitdate = value; }
        }

		#endregion		//End of Class Properties

		#region Business Methods
        /// <summary>
        /// 保存方法：判断是插入还是更新
        /// </summary>
        public void Save()
        {
            // Only construction and the first insert set the choice, so a plan loaded by ID always
            // updates, even after ID is changed.
            if (this._isNullInstance)
            {
                this.DoInsert();
            }
            else
            {
                this.DoUpdate();
            }
        }

        public void Delete()
        {
            RunInTransaction trans = new RunInTransaction();
            // Runs inside RunInTransaction and deletes by the current ID, even for a plan that was
            // never saved.
            RunInTransactionDelegate dele = new RunInTransactionDelegate(this.DoDelete);
            trans.Run(dele);
            trans.Dispose();
        }

        #region GetLIst
        private static ArrayList GetList(System.Data.DataTable dt)
        {
            ArrayList list = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Column 0 of each row must hold a Guid, and each id then costs a separate load
                // query in the HRPlan constructor.
                Guid id = (Guid)dt.Rows[i][0];
                list.Add(new HRPlan(id));
            }
            return list;
        }

        public static ArrayList GetQueryList(string[] unitCodes, string condition, string sort)
        {
            // Returns loaded HRPlan objects, while GetQueryTable returns the raw table for the
            // same arguments.
            return GetList(HRPlanDB.GetQueryList(unitCodes, condition, sort));
        }
        public static DataTable GetQueryTable(string[] unitCodes, string condition, string sort)
        {
            return HRPlanDB.GetQueryTable(unitCodes, condition, sort);
        }
        public static DataTable GetNotSubmitList(string[] codes)
        {
            return HRPlanDB.GetNotSubmitList(codes);
        }

        public static ArrayList GetRightList(string[] codes)
        {
            return GetList(HRPlanDB.GetRightList(codes));
        }
        #endregion

        public static bool IsHasPlanPosition(Guid planid)
        {
            // Asks the same question as IsHasPosition, but through HRPlanDB and with a Guid
            // instead of a string.
            return HRPlanDB.IsHasPlanPosition(planid);
        }

        public static bool IsHasPosition(string planid)
        {
            bool hasPosition = false;
            // Doubling single quotes keeps the id inside the SQL literal, so a'b becomes 'a''b'. A
            // null id concatenates as empty text, and the query then matches hrplanid=''.
            string safePlanId = planid == null ? null : planid.Replace("'", "''");
            string sql = @"select count(*) from rec_hrplanposition where hrplanid='" + safePlanId + "'";
            
            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql,out dt);
            // count(*) returns exactly one row, and any count above zero gives true.
            if (int.Parse(dt.Rows[0][0].ToString()) > 0)
            {
                hasPosition = true;
            }
            return hasPosition;
        }

        /// <summary>
        /// 得到当前人可见的计划申报的流程实例数据
        /// </summary>
        public static DataTable GetProcessInstanceList(string condition)
        {
            return HRPlanDB.GetProcessInstanceList(condition);
        }

        /***数据库操作***/
        private void DoInsert()
        {
            // After saving, the new row is cached and the flag cleared, so the next Save updates
            // instead of inserting again.
            DataTable dt = HRPlanDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            CopyTo(row);
            dt.Rows.Add(row);
            HRPlanDB.Instance.Save(dt);
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            this.CopyTo(this._valueCache);
            // Passes the cached row's whole table to Save. For a parameterless instance this works
            // only after DoInsert has cached a row; otherwise CopyTo throws.
            HRPlanDB.Instance.Save(this._valueCache.Table);
        }

        private void DoDelete()
        {
            //删除计划本身
            HRPlanDB.Instance.Delete(this.ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Column names mirror Initialize, so a new field needs entries in both. Otherwise it
            // will load but never save, or save but never load.
            row [ "ID" ] = DbUtils.GetNullValue( this.ID );
            row [ "UnitID" ] = DbUtils.GetNullValue( this.UnitID );
            row [ "Name" ] = DbUtils.GetNullValue( this.Name );
            row [ "Remark" ] = DbUtils.GetNullValue( this.Remark );
            row [ "ApproveStatus" ] = DbUtils.GetNullValue( this.ApproveStatus );
            row [ "ApproveDate" ] = DbUtils.GetNullValue( this.ApproveDate );
            row [ "ExecutionDate" ] = DbUtils.GetNullValue( this.ExecutionDate );
            row [ "CreateDate" ] = DbUtils.GetNullValue( this.CreateDate );
            row[ "SubmitDate" ] = DbUtils.GetNullValue( this.SubmitDate);
        }
		#endregion
	}
}
