/*
 * Runs as a scheduled job that unpacks a delimited argument string and passes the values to
 * Employee.UpdatePositionHistory.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    using Kingdee.ERP.HRMS.Common.Schedule;
    using System;
    using System.Text.RegularExpressions;

    public class JobEmployeeUpdateSalary : IScheduledJob
    {
        public void Execute(JobEntry job)
        {
            // Expects at least five "@#@"-separated parts: a Guid, an int, a Guid, then two
            // strings. Fewer parts throw IndexOutOfRangeException, and bad values throw
            // FormatException.
            string[] strArr = Regex.Split(job.ArgsString, "@#@");
            Guid emId = new Guid(strArr[0]);
            int positionChangeID = int.Parse(strArr[1]);
            Guid positionChangeType = new Guid(strArr[2]);
            string psHisEumm = strArr[3];
            string posHisAdjNo = strArr[4];
            Employee.UpdatePositionHistory(emId, positionChangeID, positionChangeType, psHisEumm, posHisAdjNo);
        }

        /// <summary>
        /// Trace has an empty body, so its input is ignored.
        /// </summary>
        public static void Trace(string input)
        {
        }
    }
}
