using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 与会记录集合：按表中各行的 ID 取得。
	/// </summary>
	public class AttendeeCollection : CollectionBase
	{
		public AttendeeCollection()
		{
		}

		/// <summary>
		/// 各行须有 Guid 型的 ID 列。
		/// </summary>
		public AttendeeCollection(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				Add(Attendee.GetAttendee((Guid)row["ID"]));
			}
		}

		public Attendee this[int index]
		{
			get { return (Attendee)List[index]; }
		}

		public int Add(Attendee value)
		{
			return List.Add(value);
		}
	}
}
