/*
 * Represents one competency rule record, linking a competency, the required level, the employee's
 * actual level and a match value by their Guids. Save writes it as a new row: it takes the
 * repository's empty table, copies the five properties into a new row through CopyTo, and saves
 * that table.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	/// <summary>
	/// 说明:CompetencyRule
	/// </summary>
	public class CompetencyRule
	{
		#region 构造函数		
		
		private System.Guid _id;		
		private System.Guid _competencyid;		
		private System.Guid _competencyLevelid;		
		private System.Guid _reallevelid;		
		private System.Guid _matchid;		
		

		public CompetencyRule()
		{
		}
		
		#endregion;
		
		#region 属性
		
		/// <summary>
		/// 编码：uniqueidentifier,16
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id=value; 
			}
		}
		
		/// <summary>
		/// 胜任特征：uniqueidentifier,16
		/// </summary>
		public System.Guid CompetencyID
		{
			get
			{
				return _competencyid;
			}
			set
			{
				_competencyid=value; 
			}
		}
		
		/// <summary>
		/// 员工职级要求：uniqueidentifier,16
		/// </summary>
		public System.Guid CompetencyLevelID
		{
			get
			{
				return _competencyLevelid;
			}
			set
			{
				_competencyLevelid=value; 
			}
		}
		
		/// <summary>
		/// 员工实际职级：uniqueidentifier,16
		/// </summary>
		public System.Guid RealLevelID
		{
			get
			{
				return _reallevelid;
			}
			set
			{
				_reallevelid=value; 
			}
		}
		
		/// <summary>
		/// 匹配度：uniqueidentifier,16
		/// </summary>
		public System.Guid MatchID
		{
			get
			{
				return _matchid;
			}
			set
			{
				_matchid=value; 
			}
		}
		
		#endregion;

        #region == 公共方法 ==		
		/// <summary>
		/// 保存
		/// </summary>
		public void Save()
		{
			// Save only inserts, so calling it twice on one object attempts a second insert. No ID
			// is generated here, so ID must be set beforehand.
			this.DoInsert();
		}

		/// <summary>
		/// 增加
		/// </summary>
		private void DoInsert()
		{
			DataTable dataTable = CompetencyRuleDB.Instance.EmptyTable;
			DataRow dataRow = dataTable.NewRow();
			this.CopyTo(dataRow);
			dataTable.Rows.Add(dataRow);
			CompetencyRuleDB.Instance.Save(dataTable);
		}

		/// <summary>
		/// 把属性的值，COPY到DATAROW中
		/// </summary>
		/// <param name="row"></param>
		private void CopyTo(DataRow row)
		{
			// Each column name matches a property name, and every value passes through
			// DbUtils.GetNullValue before being stored.
			if (row == null)
				throw new ArgumentNullException();
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["CompetencyID"] = DbUtils.GetNullValue(this.CompetencyID);
			row["CompetencyLevelID"] = DbUtils.GetNullValue(this.CompetencyLevelID);
			row["RealLevelID"] = DbUtils.GetNullValue(this.RealLevelID);
			row["MatchID"] = DbUtils.GetNullValue(this.MatchID);

		}
		#endregion;
    }
}
