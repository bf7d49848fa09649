using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 试卷集合：按表中各行的 ID 取得。
	/// </summary>
	public class PaperCollection : CollectionBase
	{
		public PaperCollection()
		{
		}

		/// <summary>
		/// 各行须有 Guid 型的 ID 列。
		/// </summary>
		public PaperCollection(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				Add(Paper.GetPaper((Guid)row["ID"]));
			}
		}

		public Paper this[int index]
		{
			get { return (Paper)List[index]; }
		}

		public int Add(Paper value)
		{
			return List.Add(value);
		}
	}
}
