using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// D_CheckObject 的集合：由 ID 列的表构造（D_CheckObject.GetD_CheckObjects）。
	/// </summary>
	public class D_CheckObjectCollection : CollectionBase
	{
		#region 构造函数
		public D_CheckObjectCollection()
		{
		}

		public D_CheckObjectCollection(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				this.Add(D_CheckObject.GetD_CheckObject((Guid)row["ID"]));
			}
		}
		#endregion

		#region 公共方法
		public D_CheckObject this[int index]
		{
			get { return (D_CheckObject)this.InnerList[index]; }
		}

		public int Add(D_CheckObject value)
		{
			return this.InnerList.Add(value);
		}
		#endregion
	}
}
