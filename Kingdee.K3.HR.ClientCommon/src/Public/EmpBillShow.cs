/*
 * Declares two callback signatures for loading employee data; results come back through out
 * DataTable parameters, not return values.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.HR.ClientCommon.Public
{
	public delegate void GetEmpBillHandler(List<KeyValuePair<Guid, DateTime>> empDataList, out System.Data.DataTable dt1, out System.Data.DataTable dt2);

	public delegate void GetEmpDataGeneralHandler(List<Guid> empIdList, DateTime startDate, DateTime endDate, out System.Data.DataTable dt);

}
