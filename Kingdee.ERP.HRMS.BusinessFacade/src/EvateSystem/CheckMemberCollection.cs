using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// CheckMember 的集合：由 ID 列的表构造（CheckUnit.Members）。
	/// </summary>
	public class CheckMemberCollection : CollectionBase
	{
		#region 构造函数
		public CheckMemberCollection()
		{
		}

		public CheckMemberCollection(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				this.Add(CheckMember.GetCheckMember((Guid)row["ID"]));
			}
		}
		#endregion

		#region 公共方法
		public CheckMember this[int index]
		{
			get { return (CheckMember)this.InnerList[index]; }
		}

		public int Add(CheckMember value)
		{
			return this.InnerList.Add(value);
		}
		#endregion
	}
}
