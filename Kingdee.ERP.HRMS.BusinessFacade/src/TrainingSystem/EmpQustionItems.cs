/*
 * A handle for one employee questionnaire item that holds only its Guid key. It is obtained only
 * through GetEmpQustionItems, which returns null for Guid.Empty.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 员工问卷答题项：只持有主键（EmpQustionItemsCollection 按各行的 ID 取得）。
	/// </summary>
	public class EmpQustionItems
	{
		private Guid m_id;

		private EmpQustionItems(Guid id)
		{
			m_id = id;
		}

		/// <summary>
		/// 主键
		/// </summary>
		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// 按主键取对象；主键为空时返回 null。
		/// </summary>
		public static EmpQustionItems GetEmpQustionItems(Guid id)
		{
			if (id == Guid.Empty)
			{
				return null;
			}
			return new EmpQustionItems(id);
		}
	}
}
