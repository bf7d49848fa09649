/*
 * Typed list of DemocracyAppraised built on CollectionBase's InnerList. The DataTable constructor
 * wraps each row's ID column through GetDemocracyAppraised, so a row holding Guid.Empty adds a
 * null entry.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// DemocracyAppraised 的集合：由 ID 列的表构造（DemocracyAppraised.GetDemocracyAppraiseds）。
	/// </summary>
	public class DemocracyAppraisedCollection : CollectionBase
	{
		#region 构造函数
		public DemocracyAppraisedCollection()
		{
		}

		public DemocracyAppraisedCollection(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				// The unboxing cast needs a Guid in ID; a DBNull value throws
				// InvalidCastException.
				this.Add(DemocracyAppraised.GetDemocracyAppraised((Guid)row["ID"]));
			}
		}
		#endregion

		#region 公共方法
		public DemocracyAppraised this[int index]
		{
			// Read-only indexer; an index out of range throws from InnerList.
			get { return (DemocracyAppraised)this.InnerList[index]; }
		}

		public int Add(DemocracyAppraised value)
		{
			return this.InnerList.Add(value);
		}
		#endregion
	}
}
