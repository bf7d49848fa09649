/*
 * Wraps one row of the grant-user table (ID, EM_ID) and also provides static helpers that add,
 * remove and list granted users. An instance either comes from a DataRow that it caches or starts
 * empty, and that state decides whether Save inserts or updates. Static removal runs in a
 * transaction that first revokes the user's grants, then deletes the user, then deletes the mail
 * recipients. The query helpers join employees to their primary position, unit and job.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	public class GrantUser
	{

        private Guid _id;
        private Guid _em_id;

		/// <summary>
		/// The row most recently loaded or saved; DoUpdate writes into it and saves its table, so
		/// an update only works once a row has been cached.
		/// </summary>
		private System.Data.DataRow _valueCache;

		/// <summary>
		/// True until the first insert; Save and SaveWithTrans read it to choose between insert and
		/// update.
		/// </summary>
		private bool _isNullInstance;

        /// <summary>
        /// Leaves ID and EM_ID as Guid.Empty until the caller sets them, and marks the object as
        /// new so the first Save inserts.
        /// </summary>
        public GrantUser() {
            _isNullInstance = true;
        }

		public GrantUser(Guid ID) {
            _isNullInstance = false;
			Initialize(ID);
		}

		/// <summary>
		/// Uses the caller's row directly as the cache, so later updates write into the table that
		/// row belongs to.
		/// </summary>
		public GrantUser(DataRow row) {
            _isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID) {
			DataTable table = GrantUserDB.Instance.GetEntityData(ID.ToString());
			// An ID with no matching row throws ArgumentNullException, with no message, instead of
			// giving an empty object.
			if(table.Rows.Count == 0) {
				throw new System.ArgumentNullException();
			}
			_valueCache = table.Rows[0];
			Initialize(_valueCache);
		}

        private void Initialize(DataRow row) {
            _id = DbUtils.GetGuidValue(row["ID"]);
            _em_id = DbUtils.GetGuidValue(row["EM_ID"]);
        }

        public Guid ID
        {
            get { return _id; }
            set{_id = value; }
        }
        public Guid EM_ID
        {
            get { return _em_id; }
            set{_em_id = value; }
        }

        /// <summary>
        /// Runs outside a transaction; SaveWithTrans does the same work inside one.
        /// </summary>
        public void Save()
        {
            if (_isNullInstance)
            {
                DoInsert();
            }
            else
            {
                DoUpdate();
            }
        }

        public void SaveWithTrans()
        {
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionDelegate activeDelegate = null;
            if (_isNullInstance)
            {
                activeDelegate = new RunInTransactionDelegate(DoInsert);
            }
            else
            {
                activeDelegate = new RunInTransactionDelegate(DoUpdate);
            }
            rt.Run(activeDelegate);
            rt.Dispose();
        }

        public void Delete() {
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionDelegate activeDelegate = new RunInTransactionDelegate(DoDelete);
            rt.Run(activeDelegate);
            rt.Dispose();
        }

		public static bool Exist(string fieldName,string fieldValue) {
			return GrantUserDB.Instance.Exist(fieldName,fieldValue);
		}
		
		public static bool Exist(string[] fieldNames,string[] fieldValues) {
			return GrantUserDB.Instance.Exist(fieldNames,fieldValues);
		}

		private void DoInsert() {
			DataTable table = GrantUserDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			GrantUserDB.Instance.Save(table);
			// After the insert, the new row becomes the cache and the flag is cleared, so a second
			// Save updates this row and does not insert again.
			_valueCache = row;
			_isNullInstance = false;
		}

		private void DoUpdate() {
			CopyTo(_valueCache);
			GrantUserDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete() {
			// Deletes by the ID property, so changing ID before Delete removes a different record.
			GrantUserDB.Instance.Delete(ID.ToString());
		}

		private void CopyTo(DataRow row) {
			if(row == null) {
				throw new System.ArgumentNullException();
			}
            // Each value passes through GetNullValue before it is stored in the row.
            row["ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ID);
            row["EM_ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(EM_ID);
		}

        /// <summary>
        /// Guid.Empty returns without touching the database; any other ID is added in its own
        /// transaction.
        /// </summary>
        public static void AddUser(Guid em_id) {
            if (em_id.Equals(Guid.Empty))
            {
                return;
            }
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionWithParamsDelegate ac = new RunInTransactionWithParamsDelegate(doAddUser);
            rt.Run(ac,em_id);
            rt.Dispose();
        }

        private static void doAddUser(params object[] list)
        {
            // The employee ID comes through the params array as its first element, the value
            // passed to rt.Run.
            Guid em_id = (Guid)list[0];
            GrantUserDB.Instance.AddUser(em_id);
            
        }

        public static void DeleteUser(Guid em_id) {
            if (em_id.Equals(Guid.Empty)) {
                return;
            }
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionWithParamsDelegate ac = new RunInTransactionWithParamsDelegate(doDeleteUser);
            rt.Run(ac, em_id);
            rt.Dispose();
        }

        /// <summary>
        /// All three steps run in one transaction, so a failure in any of them leaves the user's
        /// grants, the user row and the mail recipients as they were.
        /// </summary>
        private static void doDeleteUser(params object[] list)
        {
            Guid em_id = (Guid)list[0];
            //删除授权过的数据
            UserGrantManager.RevokeUserAllGrangedSchema(em_id);

            //从 HR_TS_User 表中删除相应的记录
            GrantUserDB.Instance.DeleteUser(em_id);

            //删除指定邮件接收人
            //表 HR_REP_IndexMailSetting 单人多指标邮件接收设置--表 HR_REP_IndexMailRecipient 单人多指标邮件接收者
           HRIndexMailSetting.DeleteRecipientByID(em_id);
        }

        /// <summary>
        /// 获得数据中所有的EM_ID
        /// </summary>
        /// <returns></returns>
        public static System.Collections.ArrayList GetAllUser() {
            string sql = "select EM_ID from HR_TS_User";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            // Returns null rather than an empty list when no users exist, so callers must check
            // for null before iterating.
            if (dt.Rows.Count > 0)
            {
                System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Holds the raw column values as stored, not converted to Guid.
                    arrayList.Add(dt.Rows[i][0]);
                }
                return arrayList;
            }
            return null;
        }

        /// <summary>
        /// 获得指标体系-指标-设置-授权用户-详细信息（人员，职位，组织，岗位）的表
        /// </summary>
        /// <param name="em_id"></param>
        /// <returns></returns>
        public static DataTable GetUserDetailInfo(Guid em_id)
        {
            //生成查询sql
            string sql = @"select e.Name,p.Name,u.Name,j.Name from HR_TS_User tsu
					inner join hm_employees e on tsu.em_id = e.em_id
					inner join org_position_employee pe on tsu.em_id = pe.emid and pe.isprimary = 1
					inner join org_position p on pe.positionid = p.id and p.isdelete = 0
					inner join org_unit u on p.unitid = u.id and u.statusID = 1
					left join org_job j on p.jobid = j.id
					where tsu.em_id = ?";
            DataTable dt;
            // The question-mark placeholder is bound by position to the single em_id parameter.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("em_id", em_id));
            // Inner joins drop a user who has no primary position, whose position is deleted, or
            // whose unit has a status other than 1; in those cases the method returns null.
            if (dt.Rows.Count > 0)
            {
                return dt;
            }
            return null;
        }

        /// <summary>
        /// 取得授权用户详细资料
        /// </summary>
        public static DataTable GetAllUserDetailInfo()
        {
            // Uses the same joins as GetUserDetailInfo with named aliases; unlike it, this returns
            // the table even when it has no rows.
            string Sql =@"select e.EM_ID,e.Name as EmployeeName,p.Name as PositionName,u.Name as UnitName,j.Name as JobName from HR_TS_User tsu
					inner join hm_employees e on tsu.em_id = e.em_id
					inner join org_position_employee pe on tsu.em_id = pe.emid and pe.isprimary = 1
					inner join org_position p on pe.positionid = p.id and p.isdelete = 0
					inner join org_unit u on p.unitid = u.id and u.statusID = 1
					left join org_job j on p.jobid = j.id";
            DataTable dt;
            DbUtils.RunSelectCommand(Sql, out dt);

            return dt;
        }
	}
}
