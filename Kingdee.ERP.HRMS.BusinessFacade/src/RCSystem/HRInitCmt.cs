/*
 * Wraps one record made of a Guid FID and a string FName, and loads and saves it through
 * HRInitCmtDB. Initialize copies the two columns out of a DataRow kept in _valueCache. CopyTo
 * writes them back into a row before DoInsert or DoUpdate passes its table to HRInitCmtDB.Save.
 * _isNullInstance chooses insert or update and is cleared after an insert, so each object inserts
 * at most once and updates from then on. The static GetList reads the REC_HRInitCmt table directly
 * through DbUtils instead of HRInitCmtDB.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class HRInitCmt 
	{

		#region fileds

									/// <summary>
									/// The row the values came from or were last inserted into.
									/// DoUpdate writes into it and saves the table it belongs to,
									/// so the update path fails if it is null.
									/// </summary>
									DataRow _valueCache = null;
                /// <summary>
                /// True only for an object built with no arguments that has not yet been inserted.
                /// It alone decides whether Save inserts or updates.
                /// </summary>
                private bool _isNullInstance;
					private Guid _fid;
					
					private string _fname;
					



		#endregion // end fileds

		#region constructors

		/// <summary>
		/// isNullInstance用来处理本类的实例为null时的情况，
		/// 针对这种情况根据业务的不同，系统可能会抛出异常，
		/// 但为了不至于因为异常而导致系统瘫痪的问题，所以
		/// 设计了此属性。
		/// 当isNullInstance为true时，系统不应报异常，而是让系统
		/// 像访问实体里的内容一样去访问空对象内容，空对象内部
		/// 定义好的针对不同的类型的缺省值
		/// </summary>
		public HRInitCmt()
		{
			_isNullInstance = true;
		}
		/// <summary>
		/// 基于ID的构造函数
		/// </summary>
		/// <param name="FID"></param>
		public HRInitCmt(Guid FID)
		{
			_isNullInstance = false;
			Initialize(FID);
		}


		/// <summary>
		/// Adopts the caller's row as the cache, so an update changes that row and saves the
		/// caller's whole table. The row needs FID and FName columns, or the indexer throws.
		/// </summary>
		public HRInitCmt(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		#endregion

		#region Initialization
		
		private void Initialize(Guid FID)
		{
			DataTable dt = HRInitCmtDB.Instance.GetEntityData(FID.ToString());
			// An FID with no record throws ArgumentNullException. Any rows after the first are
			// ignored.
			if(dt.Rows.Count == 0)
				throw new ArgumentNullException();
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
					_fid = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["FID"]);
					_fname = Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["FName"]);
					

		}
		#endregion // end Initialization
		#region propertys


		public Guid FID
		{
			get {return _fid;}
			set {_fid = value;}
		}
		
		public string FName
		{
			get {return _fname;}
			set {_fname = value;}
		}
		

		#endregion // end propertys

		#region Save

		/// <summary>
		/// 保存对象 无事务处理
		/// </summary>
		public void Save()
		{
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
		/// 保存对象 存在事务
		/// </summary>
		public void SaveWithTrans()
		{
			// Chooses DoInsert or DoUpdate exactly as Save does, but executes it through
			// RunInTransaction.Run. The using block disposes the transaction object even on
			// failure.
			using(RunInTransaction rt = new RunInTransaction())
			{
                RunInTransactionDelegate runDelegate;
				if(_isNullInstance)
				{
					runDelegate = new RunInTransactionDelegate(DoInsert); 
				
				}
				else
				{
                    runDelegate = new RunInTransactionDelegate(DoUpdate); 
				
				}
				rt.Run(runDelegate);
			}

		}

		#endregion

		#region Delete

		/// <summary>
		/// 删除对象
		/// </summary>
		public void Delete()
		{
	
			//事务，因为主要对象可能由多个对象匹配,所以需要启用事务
			using(RunInTransaction rt = new RunInTransaction())
			{
				RunInTransactionDelegate runDelegate = new RunInTransactionDelegate(DoDelete);
				rt.Run(runDelegate);
			}
	
		}
		#endregion

					


		#region Exist

		#region Exist(string fieldName, string fieldValue) 
		/// <summary>
		/// 是否存在符合要求的内容
		/// </summary>
		/// <param name="fieldName">字段名称</param>
		/// <param name="fieldValue">字段中要匹配的值</param>
		/// <returns>是否存在</returns>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return HRInitCmtDB.Instance.Exist(fieldName, fieldValue);
		}
		#endregion
		
		#region Exist(string[] fieldNames, string[] fieldValues)
		/// <summary>
		/// 是否存在符合要求的内容
		/// </summary>
		/// <param name="fieldNames">字段名称数组</param>
		/// <param name="fieldValues">字段中要匹配的值数组</param>
		/// <returns>是否存在</returns>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return HRInitCmtDB.Instance.Exist(fieldNames, fieldValues);
		}
		#endregion
		#endregion


		#region private methods
		private void DoInsert()
		{
			DataTable dt = HRInitCmtDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            // The values are filled in before the row joins the table. A failed Save leaves
            // _isNullInstance set, so a retry inserts again.
            CopyTo(row);
            dt.Rows.Add(row);

            HRInitCmtDB.Instance.Save(dt);
            _valueCache = row;
            _isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);   //ValueCache中保留的是该entity对象在修改前的所有值
			// Saving the entire table also sends any other pending changes in a caller-supplied
			// table.
			HRInitCmtDB.Instance.Save(_valueCache.Table);
		}


		private void DoDelete()
		{
			// Uses the FID property as it stands now, so reassigning FID after loading changes
			// which record is deleted.
			HRInitCmtDB.Instance.Delete(FID.ToString());
		}

		//将本类的成员变量与传进来的DataRow的字段关联起来
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}
				    
					row["FID"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(FID);  
					row["FName"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(FName);  
					

		}

		#endregion // end private methods
        /// <summary>
        /// 获取所有的数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetList()
        {
            DataTable dt;
            // Returns every column of every row with no filter or ordering. RunSelectCommand hands
            // the result back through its out parameter.
            string sql = "select * from REC_HRInitCmt";
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }
	}


}
