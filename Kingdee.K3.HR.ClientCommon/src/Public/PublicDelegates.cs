/*
 * Declares delegate signatures for callbacks. They cover async completion and F7 value events with
 * custom args, filling UI controls from one or two DataTables, and a query that returns a
 * DataTable through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    public delegate void AsyncOperationFinishedHandler(object sender, AsyncOperationFinishedEventArgs e);

    public delegate void F7ValueUpdatedHandler(object sender, F7ValueUpdatedEventArgs e);

    public delegate void FillUIControlHandler(DataTable dt);

    public delegate void FillUIControl2Handler(DataTable dt1, DataTable dt2);

    public delegate void GetEmpAttendDailyHandler(List<Guid> empIdList, DateTime startDate, DateTime endDate, DataTable selectedFields, out DataTable dt);
}
