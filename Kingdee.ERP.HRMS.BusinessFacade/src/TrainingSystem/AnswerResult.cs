using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 答题结果：只持有主键（AnswerResultCollection 按各行的 ID 取得）。
	/// </summary>
	public class AnswerResult
	{
		private Guid m_id;

		private AnswerResult(Guid id)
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
		public static AnswerResult GetAnswerResult(Guid id)
		{
			if (id == Guid.Empty)
			{
				return null;
			}
			return new AnswerResult(id);
		}
	}
}
