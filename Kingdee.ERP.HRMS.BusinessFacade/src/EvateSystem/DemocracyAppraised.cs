/*
 * Wraps one appraisal feedback record by its Guid alone and keeps no other state. Every getter and
 * setter opens a new DemocracyAppraisedDBInfo or DemocracyAppraisedDBUpdate and reads or writes
 * the stored value for m_id, so each property access is its own data call and no value is cached.
 * Objects come only from the static factories: GetDemocracyAppraised wraps an id, and the Add
 * overloads insert through the update class and wrap the id it returns. Related objects such as
 * the check unit, paper and periods are looked up from ids read here.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	public class DemocracyAppraised
	{
		/// <summary>
		/// 测评反馈ID
		/// </summary>
		private Guid m_id;

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="id"></param>
		private DemocracyAppraised(Guid id)
		{
			// The id is the only field; everything else is read from storage on demand.
			this.m_id = id;
		}

		/// <summary>
		/// 测评反馈ID
		/// </summary>
		public Guid ID
		{
			get { return this.m_id; }
		}
		/// <summary>
		/// 测评对象
		/// </summary>
		public Guid CheckUnitID
		{
			get 
			{
				DemocracyAppraisedDBInfo db = new DemocracyAppraisedDBInfo();
				return db.GetCheckUnitID(this.m_id);
			}
		}
		/// <summary>
		/// 周期列表
		/// </summary>
		public D_CheckPeriodCollection D_CheckPeriodList
		{
			get { return D_CheckPeriod.GetD_CheckPeriodList(this.m_id);}
		}
		/// <summary>
		/// 测评对象
		/// </summary>
		public CheckUnit CheckUnit
		{
			// Two data calls each time: CheckUnitID queries the id, then CheckUnit.GetCheckUnit
			// loads the object.
			get{ return CheckUnit.GetCheckUnit(this.CheckUnitID);}
		}

		/// <summary>
		/// 测评对象名称
		/// </summary>
		public string CheckUnitName
		{
			// Chains a fresh CheckUnit lookup on every read, so a loop over names repeats both
			// queries per item.
			get{ return this.CheckUnit.Name;}
		}

		/// <summary>
		/// 调查问卷
		/// </summary>
		public Guid PaperID
		{
			get 
			{
				DemocracyAppraisedDBInfo db = new DemocracyAppraisedDBInfo();
				return db.GetPaperID(this.m_id);
			}
		}
		/// <summary>
		/// 试卷调查
		/// </summary>
		public Paper Paper
		{
			get{return Paper.GetPaper(this.PaperID);}
		}

		/// <summary>
		/// 测评名称
		/// </summary>
		public string CheckName
		{
			get 
			{
				DemocracyAppraisedDBInfo db = new DemocracyAppraisedDBInfo();
				return db.GetCheckName(this.m_id);
			}
		}
		/// <summary>
		/// 权重
		/// </summary>
		public decimal WeightPrecent
		{
			get 
			{
				DemocracyAppraisedDBInfo db = new DemocracyAppraisedDBInfo();
				return db.GetWeightPrecent(this.m_id);
			}
			set 
			{
				DemocracyAppraisedDBUpdate db = new DemocracyAppraisedDBUpdate();
				// Writes straight through to storage; there is no separate save step for this
				// object.
				db.SetWeightPrecent(this.m_id,value);
			}
		}

		/// <summary>
		/// 返回权重的字符串  0：0
		/// </summary>
		public string strWeight
		{
			get
			{
				decimal dec=this.WeightPrecent;
				// The weight is shown out of 10: a stored weight of 3 gives 7 remaining and the
				// string "3：7", with a full-width colon between them.
				decimal remainingWeight=10-dec;
				return dec.ToString()+"："+remainingWeight.ToString();
			}
		}

		/// <summary>
		/// 开始日期
		/// </summary>
		public DateTime StartTime
		{
			get 
			{
				DemocracyAppraisedDBInfo db = new DemocracyAppraisedDBInfo();
				return db.GetStartTime(this.m_id);
			}
			set 
			{
				DemocracyAppraisedDBUpdate db = new DemocracyAppraisedDBUpdate();
				db.SetStartTime(this.m_id,value);
			}
		}
		/// <summary>
		/// 结束日期
		/// </summary>
		public DateTime StopTime
		{
			get 
			{
				DemocracyAppraisedDBInfo db = new DemocracyAppraisedDBInfo();
				return db.GetStopTime(this.m_id);
			}
			set 
			{
				DemocracyAppraisedDBUpdate db = new DemocracyAppraisedDBUpdate();
				db.SetStopTime(this.m_id,value);
			}
		}


		/// <summary>
		/// 获取对象
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static DemocracyAppraised GetDemocracyAppraised(Guid id)
		{
			// Guid.Empty yields null rather than an object, so callers must check the result.
			if (id == System.Guid.Empty)
				return null;
			else
				return new DemocracyAppraised(id);
		}

		/// <summary>
		/// 取得公司的当前测评反馈ID
		/// </summary>
		/// <param name="code"></param>
		/// <param name="cdate"></param>
		/// <returns></returns>
        public static Guid GetLastDemocracyAppraisedID(string code,DateTime cdate)
		{
			DemocracyAppraisedDBInfo db =new DemocracyAppraisedDBInfo();
            return db.GetLastDemocracyAppraisedID(code, cdate);		
        }
		
		/// <summary>
		/// 取得公司的测评反馈集合
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
        public static DemocracyAppraisedCollection GetDemocracyAppraiseds(string code)
		{
			DemocracyAppraisedDBInfo db =new DemocracyAppraisedDBInfo();
            // The returned table is turned into objects through its ID column by the collection
            // constructor.
            return new DemocracyAppraisedCollection(db.GetDemocracyAppraiseds(code));
		}

        /// <summary>
        /// 添加测评反馈
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="checkname"></param>
        /// <param name="checkunitid"></param>
        /// <returns></returns>
        public static DemocracyAppraised AddDemocracyAppraised(Guid companyId, string checkname, Guid checkunitid)
		{
			DemocracyAppraisedDBUpdate dbu = new DemocracyAppraisedDBUpdate();
            // If the insert returns Guid.Empty, this returns null through GetDemocracyAppraised.
            return DemocracyAppraised.GetDemocracyAppraised(dbu.AddDemocracyAppraised(companyId, checkname, checkunitid));
		}

        /// <summary>
        /// Same as the overload above but passes no check unit id to the data layer.
        /// </summary>
        public static DemocracyAppraised AddDemocracyAppraised(Guid companyId, string checkname)
        {
            DemocracyAppraisedDBUpdate dbu = new DemocracyAppraisedDBUpdate();
            return DemocracyAppraised.GetDemocracyAppraised(dbu.AddDemocracyAppraised(companyId, checkname));
        }
	}
}
