/*
 * Runs report queries on employee status changes within an organisation range over a date window.
 * There is one static method per kind of change, and each calls a named stored procedure and
 * returns its result set as a DataTable. Every method sends the same base parameters: @BeginDate,
 * @EndDate, @RangeCode (NVarChar, up to 1000), @DisplayLevel and @displayDeleteUnit. Some methods
 * add a culture code or a job-level flag. No state is shared between calls, and exceptions from
 * DbUtils.RunStoredProcedure reach the caller unchanged.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.DataAccess.ReportDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	public class EmpStatusChangeInfo
	{
		/// <summary>
		/// Every query method is static, so an instance holds nothing and is never needed to run a
		/// report.
		/// </summary>
		public EmpStatusChangeInfo(){}

		#region  当前机构进入员工（新增）
		public static DataTable GetEnterEmployees(string ranges, int displayLevel,DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// dataTable is passed as out below, so RunStoredProcedure must assign it. The table
			// returned is the one it supplies.
			DataTable dataTable = new DataTable();			
			// The procedure name must match the database exactly. Names in this class use several
			// prefixes (SP_HR_, HR_SP_, p_HR_), so copy each one as written.
			string spName = "SP_HR_EmpStatusChangeInfo_Enter";
			// The array length must equal the number of parameters filled in. Adding a parameter
			// means growing this size too, or the extra index throws IndexOutOfRangeException.
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			// ranges is sent as NVarChar with size 1000, so the whole range list must fit in that
			// length.
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit); 
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构调离员工
		public static DataTable GetIndueEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// Same parameter set and order as GetEnterEmployees; only the procedure differs.
			DataTable dataTable = new DataTable();			
			string spName = "SP_HR_EmpStatusChangeInfo_Indue";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构离职员工
		public static DataTable GetDimissionEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// Same five parameters as the other base queries. The procedure alone decides which
			// leavers fall inside the dates.
			DataTable dataTable = new DataTable();			
			string spName = "SP_HR_EmpStatusChangeInfo_Dimission";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构退休员工
		public static DataTable GetRetireEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// Identical parameter construction to the departure query; only the stored procedure
			// name changes.
			DataTable dataTable = new DataTable();			
			string spName = "SP_HR_EmpStatusChangeInfo_Retire";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构内岗位调整
		public static DataTable GetRedeployInnerEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// Base five parameters only. Moves within the range are picked out by the procedure.
			DataTable dataTable = new DataTable();			
			string spName = "SP_HR_EmpStatusChangeInfo_RedeployInner";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构岗位调入
		public static DataTable GetRedeployOutEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// The procedure name here is used exactly as written, including its lower-case suffix.
			DataTable dataTable = new DataTable();			
			string spName = "SP_HR_EmpStatusChangeInfo_Redeployout";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构岗位调出
		public static DataTable GetRedeployInEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// Same base parameters. Keep this name paired with this method when editing, since the
			// neighbouring method calls a similar procedure.
			DataTable dataTable = new DataTable();			
			string spName = "SP_HR_EmpStatusChangeInfo_RedeployIn";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构在岗变为离岗
		public static DataTable GetInToUnEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit)
		{
			// The procedure name here starts with HR_SP_, not SP_HR_ as in the methods above.
			DataTable dataTable = new DataTable();			
			string spName = "HR_SP_EmpStatusChangeInfo_InToUn";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构离岗变为在岗
		public static DataTable GetUnToInEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, string culture,int displayDeleteUnit)
		{
			DataTable dataTable = new DataTable();			
			string spName = "HR_SP_EmpStatusChangeInfo_UnToIn";
			IDbDataParameter[] spParams = new IDbDataParameter[6];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            // culture is limited to 10 characters as NVarChar.
            spParams[4] = DbUtils.MakeNVarCharInParam("@Culture", culture, 10);
			spParams[5] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构调动转出员工(注意区分行政单位和组织的概念)
		/// <summary>
		/// Takes culture like GetUnToInEmployees, so callers must pass it in the fifth argument
		/// position, before displayDeleteUnit.
		/// </summary>
		public static DataTable GetTransferOutEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, string culture,int displayDeleteUnit)
		{
			DataTable dataTable = new DataTable();			
			string spName = "HR_SP_EmpStatusChangeInfo_TransferOut";
			IDbDataParameter[] spParams = new IDbDataParameter[6];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            spParams[4] = DbUtils.MakeNVarCharInParam("@Culture", culture, 10);
			spParams[5] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  主要注意地区的转入是否考虑含跨地区所属行政单位的调动转出
		/// <summary>
		/// Same six parameters as GetTransferOutEmployees, sent to a separate procedure for the
		/// cross-area case.
		/// </summary>
		public static DataTable GetTransferOutinEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, string culture,int displayDeleteUnit)
		{
			DataTable dataTable = new DataTable();			
			string spName = "HR_SP_EmpStatusChangeInfo_TransferOutin";
			IDbDataParameter[] spParams = new IDbDataParameter[6];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            spParams[4] = DbUtils.MakeNVarCharInParam("@Culture", culture, 10);
			spParams[5] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  当前机构调动转入员工
		/// <summary>
		/// Unlike the transfer-out queries, this one takes no culture, so it has five parameters.
		/// </summary>
		public static DataTable GetTransferInEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate,int displayDeleteUnit)
		{
			DataTable dataTable = new DataTable();			
			string spName = "HR_SP_EmpStatusChangeInfo_TransferIn";
			IDbDataParameter[] spParams = new IDbDataParameter[5];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit" ,displayDeleteUnit);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion

		#region  岗位职级变动(分别注意岗位职级调入、调出、内部)
		public static DataTable GetJobLevelChangeInEmployees(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, int displayDeleteUnit, int isStatRedeployJobLevelChange)
		{
			DataTable dataTable = new DataTable();			
			string spName = "p_HR_EmpStatusChangeInfo_JobLevel";
			IDbDataParameter[] spParams = new IDbDataParameter[6];
			spParams[0] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
			spParams[1] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
			spParams[2] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
			spParams[3] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
			spParams[4] = DbUtils.MakeInt32InParam("@displayDeleteUnit", displayDeleteUnit);
			spParams[5] = DbUtils.MakeInt32InParam("@DisplayJobLevelInRedeploy", isStatRedeployJobLevelChange);
			DbUtils.RunStoredProcedure(spName, out dataTable, spParams);
			return dataTable;
		}
		#endregion
        
	}
}
