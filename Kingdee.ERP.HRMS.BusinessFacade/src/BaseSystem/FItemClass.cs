/*
 * Loads one category row from HR_F7_ItemClass by its ID in the constructor, then exposes the ID,
 * key and name through read-only properties, so values never change after construction.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// F7自定义数据字典的类别(HR_F7_ItemClass: FItemClassID, FItemClassKey, FName)。
	/// </summary>
	public class FItemClass
	{
		private Guid m_itemClassID;
		private string m_itemClassKey = "";
		private string m_name = "";

		/// <summary>
		/// 按类别ID读取; 类别不存在时抛出异常
		/// </summary>
		public FItemClass(Guid itemClassID)
		{
			m_itemClassID = itemClassID;
			DataTable dt;
			// The ID is bound to the ? placeholder as a parameter.
			new DbInfo().RunSelectCommand("select FItemClassKey, FName from HR_F7_ItemClass where FItemClassID = ?", out dt,
				DbUtils.MakeGuidInParam("FItemClassID", itemClassID));
			// A missing or empty result throws, so no instance exists for an unknown ID.
			if (dt == null || dt.Rows.Count == 0)
			{
				throw new Exception("FItemClass is not exists!");
			}
			// Only the first row is read; a database null becomes an empty string.
			m_itemClassKey = dt.Rows[0]["FItemClassKey"].ToString();
			m_name = dt.Rows[0]["FName"].ToString();
		}

		public Guid FItemClassID
		{
			get { return m_itemClassID; }
		}

		public string FItemClassKey
		{
			get { return m_itemClassKey; }
		}

		public string FName
		{
			get { return m_name; }
		}
	}
}
