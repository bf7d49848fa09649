/*
 * Computes a monthly count statistic for one target. Both public calculation methods run
 * doHandCalculate inside a RunInTransaction; it deletes last month's stored rows for the target,
 * then doCalculate runs SP_HR_TS_StaticCount once for each type code 0, 1 and 2. QueryResult reads
 * one stored result back from HR_TS_StaticData, filtered by organisation unit code, type code,
 * period and build-time window. Both constructors set _targetID and _tg, and every later method
 * depends on them.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// 离职人数
	/// </summary>
	public class DimissionEmployee:ICalculator{
		
		/// <summary>
		/// _targetID filters every delete, procedure call and query, and _tg supplies the
		/// data-build window used by doHandCalculate.
		/// </summary>
		private Guid _targetID;
		private Target _tg;
		/// <summary>
		/// Reads Target_ID from the given target, so a null target throws a NullReferenceException
		/// here.
		/// </summary>
		public DimissionEmployee(Target target)
		{
			_targetID = target.Target_ID;
			_tg = target;
		}

		/// <summary>
		/// Builds its own Target from the id, so _tg is set on this path as well.
		/// </summary>
		public DimissionEmployee(Guid targetID)
		{
			_targetID = targetID;
			_tg = new Target(_targetID);
		}
		#region ICalculator 成员
		/// <summary>
		/// 计算离职人数统计指标
		/// </summary>
		public void Calculate()
		{
			// Runs doHandCalculate, not doCalculate, so the delete and the recount are passed to
			// RunInTransaction as one delegate, exactly as in HandCalculate.
			RunInTransaction transaction = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(doHandCalculate);
			transaction.Run(del);
			transaction.Dispose();
		}
		/// <summary>
		/// 定时每天计算状态，计算上月
		/// </summary>
		private void doCalculate()
		{
			DateTime staticTimeStart, staticTimeEnd,currentFiestOfMonth;
			currentFiestOfMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1); //当前月份的第一天
			// For a day in January, the first of the month is 1 January, so this gives 31 December
			// of the previous year and the start below is 1 December.
			staticTimeEnd = currentFiestOfMonth.AddDays(-1);// 上月份的最后一天
			staticTimeStart = currentFiestOfMonth.AddMonths(-1); //上月份的第一天

			// The procedure and the three parameter blocks below differ only in the third value,
			// the type code.
			string sqlCom = "SP_HR_TS_StaticCount";
			//统计员工离职人数 在职类型为0
			IDbDataParameter[] sqlParam = new IDbDataParameter[4]{DbUtils.MakeDateTimeInParam("",staticTimeStart),
                                    DbUtils.MakeDateTimeInParam("",staticTimeEnd),
                                    DbUtils.MakeInt32InParam("",0),
                                    DbUtils.MakeCharInParam("",_targetID.ToString(),36)};

			DbUtils.RunStoredProcedure(sqlCom, sqlParam);

            string sqlCom1 = "SP_HR_TS_StaticCount";
			//统计员工离职人数 在职类型为1
			IDbDataParameter[] sqlParam1 = new IDbDataParameter[4]  { DbUtils.MakeDateTimeInParam("",staticTimeStart),
                                DbUtils.MakeDateTimeInParam("",staticTimeEnd),
                                DbUtils.MakeInt32InParam("",1),
                                DbUtils.MakeCharInParam("",_targetID.ToString(),36)};
			
			DbUtils.RunStoredProcedure(sqlCom1, sqlParam1);


            string sqlCom2 = "SP_HR_TS_StaticCount";
			//统计员工离职人数 在职类型为2
			IDbDataParameter[] sqlParam2 = new IDbDataParameter[4]  { DbUtils.MakeDateTimeInParam("",staticTimeStart),
                                DbUtils.MakeDateTimeInParam("",staticTimeEnd),
                                DbUtils.MakeInt32InParam("",2),
                                DbUtils.MakeCharInParam("",_targetID.ToString(),36)};
			DbUtils.RunStoredProcedure(sqlCom2, sqlParam2);
            
        }
		/// <summary>
		/// 重载手工调用计算方法
		/// </summary>
		public void HandCalculate()
		{
			RunInTransaction transaction = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(doHandCalculate);
			transaction.Run(del);
			transaction.Dispose();
		}
		/// <summary>
		/// 手工调用离职人数统计指标
		/// </summary>
		private void doHandCalculate()
		{
			DateTime staticTimeStart, staticTimeEnd, currentFiestOfMonth, dataBuildTimeStart, dataBuildTimeEnd;
			currentFiestOfMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1); //当前月份的第一天
			staticTimeEnd = currentFiestOfMonth.AddDays(-1);// 上月份的最后一天
			staticTimeStart = currentFiestOfMonth.AddMonths(-1); //上月份的第一天
			// Fills the data-build bounds from the target, so the delete covers only rows whose
			// build time lies in the target's window.
			_tg.GetDataBuidStartAndEndTime(out dataBuildTimeStart, out dataBuildTimeEnd);

			//调用前先删除上月的记录
			StaticDataDB.DeleteStaticDataByTarget(_targetID, staticTimeStart, staticTimeEnd,dataBuildTimeStart,dataBuildTimeEnd);

			//统计
			doCalculate();
		}

		/// <summary>
		/// Missing DateTime keys throw on unboxing, and a missing or non-numeric In_Position_Type
		/// makes int.Parse throw.
		/// </summary>
		public float QueryResult(Hashtable parameterTable)
		{
			string orgUnit = (string)parameterTable["ORG_UNIT"];
			string inPositionType = (string)parameterTable["In_Position_Type"];

			DateTime STATIC_START_TIME = (DateTime)parameterTable["STATIC_START_TIME"];
			DateTime STATIC_END_TIME = (DateTime)parameterTable["STATIC_END_TIME"];
			DateTime DATABUILD_START_TIME = (DateTime)parameterTable["DATABUILD_START_TIME"];
			DateTime DATABUILD_END_TIME = (DateTime)parameterTable["DATABUILD_END_TIME"];
			string strSql = @"select Result from HR_TS_StaticData s
					inner join org_unit u on s.unit_id = u.id 
					where u.code = ? and s.InPositionType = ?
					and s.Target_ID = ? and StaticStartTime = ?
					and s.StaticEndTime = ? and s.DataBuildTime > ? and s.DataBuildTime < ?";
			DataTable dt;
			// The seven parameters are listed in the same order as the ? placeholders; the
			// build-time bounds are exclusive on both ends.
			DbUtils.RunSelectCommand(strSql, out dt,
              DbUtils.MakeVarCharInParam("u.code", orgUnit, 80),
              DbUtils.MakeInt32InParam("s.InPositionType", int.Parse(inPositionType)),
              DbUtils.MakeGuidInParam("Target_ID", _targetID),
              DbUtils.MakeDateTimeInParam("s.StaticStartTime", STATIC_START_TIME),
              DbUtils.MakeDateTimeInParam("s.StaticEndTime", STATIC_END_TIME),
              DbUtils.MakeDateTimeInParam("s.DataBuildTime", DATABUILD_START_TIME),
              DbUtils.MakeDateTimeInParam("s.DataBuildTime", DATABUILD_END_TIME)
              );
			// When several rows match, only the first is used; when none match, the result is 0.
			if (dt.Rows.Count > 0)
			{
				return float.Parse(dt.Rows[0][0].ToString());
			}
			else
			{
				return 0;
			}
		}
		#endregion
	}
}
