using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 在线考试集合：按表中各行的 ID 取得。
	/// </summary>
	public class OnlineExamCollection : CollectionBase
	{
		public OnlineExamCollection()
		{
		}

		/// <summary>
		/// 各行须有 Guid 型的 ID 列。
		/// </summary>
		public OnlineExamCollection(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				Add(OnlineExam.GetOnlineExam((Guid)row["ID"]));
			}
		}

		public OnlineExam this[int index]
		{
			get { return (OnlineExam)List[index]; }
		}

		public int Add(OnlineExam value)
		{
			return List.Add(value);
		}
	}
}
