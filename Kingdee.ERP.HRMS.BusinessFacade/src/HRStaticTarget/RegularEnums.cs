/*
 * Schedule kinds for when a regular task executes, and the period granularity at which its data is
 * stored; both enums count upward from zero.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    public enum RegularExecuteType
    {
        EachDay = 0,
        EachWeek = 1,
        EachMonthDay = 2,
        EachMonthWeek = 3,
        EachQuarterMonthDay = 4,
        EachQuarterMonthWeek = 5,
        EachYearQuarterMonthDay = 6,
        EachYearQuarterMonthWeek = 7,
        WholeIntervalDay = 8,
        WholeIntervalWeek = 9,
        // Names the salary-target page uses for the same values.
        EveryDay = EachDay,
        EveryWeek = EachWeek,
        /// <summary>
        /// EveryMonth shares value 2 with EachMonthDay, so turning 2 back into a name need not give
        /// EveryMonth.
        /// </summary>
        EveryMonth = EachMonthDay
    }

    public enum RegularDataStoreType
    {
        EachDay = 0,
        EachWeek = 1,
        EachMonth = 2,
        EachQuarter = 3,
        EachYear = 4
    }

}
