/*
 * Declares a static method that takes a Guid and is typed to return a framework RecurrencePattern.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReminderSystem
{
	public class RecurrencePatternHandler
	{
		public RecurrencePatternHandler()
		{}

		public static Kingdee.ERP.HRMS.SystemFrameworks.RecurrencePattern GetRecurrencePattern(Guid id)
		{
            throw new Exception("TODO");
		}
	}
}
