/*
 * Wraps the ID of one feedback log record and reads or writes each of its values straight through
 * the database classes on every property access, with nothing cached. Instances come only from
 * GetD_FeedbackLog, which returns null for an empty ID, or from AddD_FeedbackLog, which inserts a
 * record and wraps the new ID.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.EvateSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// 说明:D_FeedbackLog
	/// </summary>
	public class D_FeedbackLog
	{
		#region 构造函数
		
		private System.Guid m_id;
		private D_FeedbackLog(System.Guid id)
		{
		    m_id = id;		
		}
		#endregion
		#region 属性
		
		public System.Guid ID
		{
			get
			{
				return m_id;
			}
		}
		public System.Guid D_CheckObjectID
		{
			get
			{
				D_FeedbackLogDBInfo db=new D_FeedbackLogDBInfo();
				return db.GetCheckObjectID(m_id);
			}
		}
		public D_CheckObject D_CheckObject
		{
			get
			{
				return D_CheckObject.GetD_CheckObject(this.D_CheckObjectID);
			}
		}
		public decimal Score
		{
			get
			{
				D_FeedbackLogDBInfo db=new D_FeedbackLogDBInfo();
				return db.GetScore(m_id);
			}
			set
			{
				D_FeedbackLogDBUpdate db=new D_FeedbackLogDBUpdate();
				// The setter writes at once; there is no separate save step.
				db.SetScore(m_id,value);
			}

		}
		public decimal WeightScore
		{
			get
			{
				// Score and weight are both read from the database on each call; a score of 8 with
				// weight 5 gives 8*5/10 = 4.
				return this.Score*this.Weight/10;
			}
		}
		public string Mean
		{
			get
			{
				D_FeedbackLogDBInfo db=new D_FeedbackLogDBInfo();
				return db.GetMean(m_id);
			}
			set
			{
				D_FeedbackLogDBUpdate db=new D_FeedbackLogDBUpdate();
				db.SetMean(m_id,value);
			}
		}

		/// <summary>
		/// 权重
		/// </summary>
		public decimal Weight
		{
			get
			{
				D_FeedbackLogDBInfo feedDB = new D_FeedbackLogDBInfo();
				return feedDB.GetWeight(m_id);
			}
		}
		#endregion

		#region 公共方法
		public static D_FeedbackLog GetD_FeedbackLog(System.Guid id)
		{
			if ( id == System.Guid.Empty )
			{
				return null;
			}
			return new D_FeedbackLog(id);
		}

		/// <summary>
		/// 获取反馈记录集,按检查项目分类
		/// </summary>
		/// <param name="objectid">被检查人</param>
		/// <returns></returns>
		public static D_FeedbackLogCollection GetD_FeedbackLogList(System.Guid objectid)
		{
			D_FeedbackLogDBInfo info=new D_FeedbackLogDBInfo();
			// Builds the collection from the rows returned for that checked object.
			return new D_FeedbackLogCollection(info.GetD_FeedbackLogList(objectid));
		}

		public static D_FeedbackLog AddD_FeedbackLog(System.Guid objectid,System.Guid objectpaperid)
		{
			D_FeedbackLogDBUpdate info=new D_FeedbackLogDBUpdate();			
			return  GetD_FeedbackLog(info.AddD_FeedbackLog(objectid,objectpaperid));
		}
		#endregion
	}
}
