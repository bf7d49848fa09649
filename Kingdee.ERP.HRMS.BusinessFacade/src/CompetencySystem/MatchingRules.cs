/*
 * Holds one matching rule as five Guid fields and writes it to storage as a single new row. Save
 * only inserts: DoInsert takes an empty table from MatchingRulesDB.Instance, fills a new row
 * through CopyTo, adds it and passes the table back to the same instance to store. Reading goes
 * through the static GetListByScheme, which returns the data layer's table for a scheme id given
 * as a string.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	/// <summary>
	/// 匹配规则
	/// </summary>
	public class MatchingRules
	{
		#region Private Properties
		private Guid _id;
		private Guid _schemeid;
		private Guid _reqlevelid;
		private Guid _reallevelid;
		private Guid _matchid;
		#endregion

		#region Public Properties

		/// <summary>
		/// 注释：默认构造函数
		/// </summary>
		public MatchingRules()
		{

		}

		public Guid ID 
		{		
			set{_id=value;}
			get{return _id;}
		}

		public Guid SchemeID 
		{		
			set{_schemeid=value;}
			get{return _schemeid;}
		}

		public Guid ReqLevelID 
		{		
			set{_reqlevelid=value;}
			get{return _reqlevelid;}
		}

		public Guid RealLevelID 
		{		
			set{_reallevelid=value;}
			get{return _reallevelid;}
		}

		public Guid MatchID 
		{		
			set{_matchid=value;}
			get{return _matchid;}
		}
		#endregion

		#region 保存

		/// <summary>
		/// Always inserts; calling it twice on the same object tries to store a second row with the
		/// same ID.
		/// </summary>
		public void Save()
		{
			DoInsert();		
		}
		/// <summary>
		/// 注释：DoInsert
		/// </summary>
		private void DoInsert()
		{
			// A fresh empty table each call, so the table handed to Save holds only this object's
			// row.
			DataTable dt = MatchingRulesDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			CopyTo(row);
			dt.Rows.Add(row);
			MatchingRulesDB.Instance.Save(dt);
		}
		#endregion

		#region CopyTo方法
		private void CopyTo(DataRow row)
		{
			// CopyTo needs a row from a table that has all five named columns, or the indexer
			// assignments fail.
			if (row == null) throw new ArgumentNullException();
			
			// Each Guid goes through DbUtils.GetNullValue before it is stored, so what lands in
			// the column is whatever that helper returns for the value.
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["SchemeID"] = DbUtils.GetNullValue(this.SchemeID);
			row["ReqLevelID"] = DbUtils.GetNullValue(this.ReqLevelID);
			row["RealLevelID"] = DbUtils.GetNullValue(this.RealLevelID);
			row["MatchID"] = DbUtils.GetNullValue(this.MatchID);	
		}
		#endregion

		#region 静态方法
        /// <summary>
        /// 根据方案ID得到规则
        /// </summary>
        /// <param name="schemeId"></param>
        /// <returns></returns>
        public static DataTable GetListByScheme(string schemeId)
        {
            // Calls the data class statically, not through Instance as the save path does.
            return MatchingRulesDB.GetListByScheme(schemeId);
        }
		#endregion
	}
}
