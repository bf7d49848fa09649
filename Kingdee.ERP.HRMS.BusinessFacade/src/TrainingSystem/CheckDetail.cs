using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 考核明细：只持有主键（CheckDetailCollection 按各行的 ID 取得）。
	/// </summary>
	public class CheckDetail
	{
		private Guid m_id;

		private CheckDetail(Guid id)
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
		public static CheckDetail GetCheckDetail(Guid id)
		{
			if (id == Guid.Empty)
			{
				return null;
			}
			return new CheckDetail(id);
		}
	}
}
