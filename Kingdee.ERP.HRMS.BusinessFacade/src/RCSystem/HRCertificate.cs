/*
 * Holds one record pairing a review-exam Guid with a certificate Guid, and lets that record load,
 * save and delete itself through HRCertificateDB. Initialize reads both values from a DataRow and
 * keeps that row in _valueCache. CopyTo writes the fields back into a row before DoInsert or
 * DoUpdate hands the row's table to HRCertificateDB.Save. _isNullInstance picks insert or update
 * and is cleared after an insert succeeds, so one object inserts once and updates after that.
 * Delete removes the record by whatever FReviewExamID holds at that moment.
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
	public class HRCertificate 
	{
		#region fileds

											/// <summary>
											/// The row the fields were read from or last inserted
											/// into. DoUpdate writes into this row and saves its
											/// whole table, so the update path needs it to be
											/// non-null.
											/// </summary>
											DataRow _valueCache = null;
                        /// <summary>
                        /// Only the parameterless constructor sets this, and a successful insert
                        /// clears it. Save and SaveWithTrans read it to choose between insert and
                        /// update.
                        /// </summary>
                        private bool _isNullInstance;
					private Guid _freviewexamid;
					private Guid _fcerrificateid;
					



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
		public HRCertificate()
		{
			_isNullInstance = true;
		}
		/// <summary>
		/// 基于ID的构造函数
		/// </summary>
		/// <param name="FReviewExamID"></param>
		public HRCertificate(Guid FReviewExamID)
		{
			_isNullInstance = false;
			Initialize(FReviewExamID);
		}


		/// <summary>
		/// The caller's own row becomes the cache, so later updates change that row and save the
		/// caller's table. The row must have FReviewExamID and FCertificateID columns, or the
		/// DataRow indexer throws.
		/// </summary>
		public HRCertificate(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		#endregion

		#region Initialization
		
		private void Initialize(Guid FReviewExamID)
		{
			DataTable dt = HRCertificateDB.Instance.GetEntityData(FReviewExamID.ToString());
			// Only the first returned row is used. An ID with no row throws ArgumentNullException
			// and never produces an empty object.
			if(dt.Rows.Count == 0)
				throw new ArgumentNullException();
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
					_freviewexamid = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["FReviewExamID"]);
					_fcerrificateid = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["FCertificateID"]);
					

		}
		#endregion // end Initialization
		#region propertys


		/// <summary>
		/// 主键, 应聘人员回顾调查ID
		/// </summary>
		public Guid FReviewExamID
		{
			get {return _freviewexamid;}
			set {_freviewexamid = value;}
		}
		
		/// <summary>
		/// 应聘人员资格证书ID
		/// </summary>
		public Guid FCerrificateID
		{
			get {return _fcerrificateid;}
			set {_fcerrificateid = value;}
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
			// Makes the same insert-or-update choice as Save, but runs the chosen method through
			// RunInTransaction.Run. The using block disposes the transaction object even when the
			// save throws.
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
			return HRCertificateDB.Instance.Exist(fieldName, fieldValue);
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
			return HRCertificateDB.Instance.Exist(fieldNames, fieldValues);
		}
		#endregion
		#endregion


		#region private methods
		private void DoInsert()
		{
			DataTable dt = HRCertificateDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            // The fields are copied in before the row is attached. If Save throws, _isNullInstance
            // stays true and the next call inserts again.
            CopyTo(row);
            dt.Rows.Add(row);

            HRCertificateDB.Instance.Save(dt);
            _valueCache = row;
            _isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);   //ValueCache中保留的是该entity对象在修改前的所有值
			// The row's whole table is saved. With a caller-supplied row, any other changed rows
			// in that table go out with this one.
			HRCertificateDB.Instance.Save(_valueCache.Table);
		}


		private void DoDelete()
		{
			// Deletes by the property's current value, so an ID changed after loading deletes that
			// other record.
			HRCertificateDB.Instance.Delete(FReviewExamID.ToString());
		}

		//将本类的成员变量与传进来的DataRow的字段关联起来
		private void CopyTo(DataRow row)
		{
			// Both insert and update pass through here. If the update path runs with no cached
			// row, it ends in this exception.
			if (row == null)
			{
				throw new ArgumentNullException();
			}
				    
					row["FReviewExamID"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(FReviewExamID);  
					row["FCertificateID"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(FCerrificateID);  
					

		}

		#endregion // end private methods
	}


}
