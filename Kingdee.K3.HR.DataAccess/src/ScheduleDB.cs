/*
 * Stores background schedules in HR_Base_Schedule and their formula parameters in
 * HR_Base_ScheduleParameter, and reports which schedules are due. GetSchedule reads one row into a
 * Schedule; Add, Update and Delete write or remove that row; AddScheduleParameter replaces a
 * schedule's whole parameter set. GetJobList compares each schedule's stored FExecuteTime with the
 * current time inside its begin and end window, and UpdateExecuteTime is the call that writes a
 * new FExecuteTime. GetFormulaSchedule lists the schedules of one type with localized type,
 * formula and execute-type names.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;


namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 后台计划数据层
    /// </summary>
    public class ScheduleDB : BaseDB
    {

        /// <summary>
        /// Gives BaseDB the table and key column; Add, Update and Delete below override the base
        /// versions with schedule-specific SQL.
        /// </summary>
        public ScheduleDB()
            : base("HR_Base_Schedule", "FScheduleID")
        {
        }


        public Schedule GetSchedule(int scheduleID)
        {
            StringBuilder sql = new StringBuilder();
            Schedule schedule = null;
            sql.Append(@" Select FScheduleID,FType,FBusinessID,FExecuteDay,FExecuteWeekDay,FExecuteType,FBeginDate,
                                FEndDate,FExecuteTime,FStatus 
                         From HR_Base_Schedule
                         Where FScheduleID = @ScheduleID
                      ");
            IDataReader dr = DbUtils.ExecuteReader(sql.ToString(),
                        DbUtils.MakeInt32InParam("@ScheduleID", scheduleID));
            using (dr)
            {
                // No matching row leaves schedule null, and the using block disposes the reader
                // either way.
                if (dr.Read())
                {
                    schedule = new Schedule();
                    schedule.ScheduleID = scheduleID;
                    // A NULL FType leaves Type at whatever value the Schedule constructor gave it.
                    if (dr["FType"] != DBNull.Value)
                    {
                        schedule.Type = new Guid(dr["FType"].ToString());
                    }

                    // A NULL value falls back to 0 for the business id and to 1 for execute day,
                    // weekday and execute type.
                    schedule.BusinessID = dr["FBusinessID"] != DBNull.Value ? int.Parse(dr["FBusinessID"].ToString()) : 0;
                    schedule.ExecuteDay = dr["FExecuteDay"] != DBNull.Value ? int.Parse(dr["FExecuteDay"].ToString()) : 1;
                    schedule.ExecuteWeekDay = dr["FExecuteWeekDay"] != DBNull.Value ? int.Parse(dr["FExecuteWeekDay"].ToString()) : 1;
                    schedule.ExecuteType = dr["FExecuteType"] != DBNull.Value ? int.Parse(dr["FExecuteType"].ToString()) : 1;
                    // The three dates and the status have no NULL fallback: DBNull becomes an
                    // empty string and Parse throws, so these columns must be filled.
                    schedule.BeginDate = DateTime.Parse(dr["FBeginDate"].ToString());
                    schedule.EndDate = DateTime.Parse(dr["FEndDate"].ToString());
                    schedule.ExecuteTime = DateTime.Parse(dr["FExecuteTime"].ToString());
                    schedule.Status = int.Parse(dr["FStatus"].ToString());
                
                }
            }
            return schedule;
        }
        public override int Add(object entity)
        {
            Schedule schedule = (Schedule)entity;
            // The insert and SELECT @@IDENTITY run in one batch, so the scalar is the identity
            // value produced in this session, and it is returned as the new FScheduleID. The
            // entity's own ScheduleID is not set here.
            string sql = @"Insert Into HR_Base_Schedule
                      (FType,FBusinessID,FExecuteDay,FExecuteWeekDay,FExecuteType,FBeginDate,FEndDate,FExecuteTime,FStatus)
                    Values
                      (@Type,@BusinessID,@ExecuteDay,@ExecuteWeekDay,@ExecuteType,@BeginDate,@EndDate,@ExecuteTime,@Status)
                    SELECT @@IDENTITY AS ID
                    ";
            return Convert.ToInt32(DbUtils.ExecuteScalar(sql,
                    DbUtils.MakeGuidInParam("@Type", schedule.Type),
                    DbUtils.MakeInt32InParam("@BusinessID", schedule.BusinessID),
                    DbUtils.MakeInt32InParam("@ExecuteDay", schedule.ExecuteDay),
                    DbUtils.MakeInt32InParam("@ExecuteWeekDay", schedule.ExecuteWeekDay),
                    DbUtils.MakeInt32InParam("@ExecuteType", schedule.ExecuteType),
                    DbUtils.MakeDateTimeInParam("@ExecuteTime", schedule.ExecuteTime),
                    DbUtils.MakeDateTimeInParam("@BeginDate", schedule.BeginDate),
                    DbUtils.MakeDateTimeInParam("@EndDate", schedule.EndDate),
                    DbUtils.MakeInt32InParam("@Status", schedule.Status)
                )
                );
        }

        public override void Update(object entity)
        {
            Schedule schedule = (Schedule)entity;
            // Every column, FStatus included, is overwritten from the entity for the row matching
            // its ScheduleID; an id with no row changes nothing.
            string sql = @" Update HR_Base_Schedule 
                            Set FType = @Type,
                                FBusinessID = @BusinessID,
                                FExecuteDay = @ExecuteDay,
                                FExecuteWeekDay = @ExecuteWeekDay,
                                FExecuteType = @ExecuteType,
                                FBeginDate = @BeginDate,
                                FEndDate = @EndDate,
                                FExecuteTime = @ExecuteTime,
                                FStatus=@Status
                            Where FScheduleID = @ScheduleID
                        ";
            DbUtils.ExecuteNonQuery(sql,
                DbUtils.MakeGuidInParam("@Type", schedule.Type),
                    DbUtils.MakeInt32InParam("@BusinessID", schedule.BusinessID),
                    DbUtils.MakeInt32InParam("@ExecuteDay", schedule.ExecuteDay),
                    DbUtils.MakeInt32InParam("@ExecuteWeekDay", schedule.ExecuteWeekDay),
                    DbUtils.MakeInt32InParam("@ExecuteType", schedule.ExecuteType),
                    DbUtils.MakeDateTimeInParam("@ExecuteTime", schedule.ExecuteTime),
                    DbUtils.MakeDateTimeInParam("@BeginDate", schedule.BeginDate),
                    DbUtils.MakeDateTimeInParam("@EndDate", schedule.EndDate),
                    DbUtils.MakeInt32InParam("@Status", schedule.Status),
                DbUtils.MakeInt32InParam("@ScheduleID", schedule.ScheduleID)
                );
        }

        public override void Delete(int id)
        {
            // One batch removes the schedule's parameter rows first and then the schedule row,
            // with the same id bound under two parameter names.
            string sql = @"
                            Delete HR_Base_ScheduleParameter Where FScheduleID = @ScheID
                            Delete HR_Base_Schedule Where FScheduleID = @ScheduleID 
                            ";
            DbUtils.ExecuteNonQuery(sql,
                        DbUtils.MakeInt32InParam("@ScheID", id),
                        DbUtils.MakeInt32InParam("@ScheduleID", id)
                        );
        }

        public void AddScheduleParameter(int ScheduleID, int formulaID, Hashtable parameter)
        {
            // Replaces the whole parameter set. One batch deletes every existing parameter row of
            // the schedule, then inserts one row per Hashtable entry, with the key as FParameterID
            // and the value as text. An empty Hashtable just clears the set.
            StringBuilder sqlStr = new StringBuilder();
            int paraID;
            string paraValue;
            /// 删除原有的
            sqlStr.Append(@"Delete HR_Base_ScheduleParameter Where FScheduleID = @ScheID ");
            foreach (DictionaryEntry entry in parameter)
            {
                paraID = Convert.ToInt32(entry.Key);
                // Values are written into the SQL as quoted literals, so each single quote is
                // doubled; for example it's becomes 'it''s'. Keys must convert to int, or
                // Convert.ToInt32 throws before any SQL runs.
                paraValue = entry.Value.ToString().Replace("'", "''");
                
                sqlStr.Append(" Insert Into HR_Base_ScheduleParameter ");
                sqlStr.Append("    (FScheduleID,FFormulaID,FParameterID,FParameterValue)");
                sqlStr.Append(" Values ");
                // The schedule, formula and parameter ids are ints written straight into the text;
                // only the delete uses the bound @ScheID parameter.
                sqlStr.Append("    (" + ScheduleID + "," + formulaID + "," + paraID + ",'" + paraValue + "')");
            }
            string sql = sqlStr.ToString();
            DbUtils.ExecuteNonQuery(sql,
                    DbUtils.MakeInt32InParam("@ScheID", ScheduleID)
                );

        }

        public DataTable GetFormulaSchedule(Guid scheduleType)
        {
            string lcid = ResourceProxy.Language;
            string formulaNameCol = "formula.FName";
            string typeNameCol = "code.FName";
            string typeCateNameCol = "CodeType.FName";

            // Picks the name columns for the current language: CHT and EN take the _Cht and _EN
            // columns, and any other value keeps FName, the value the variables already start
            // with.
            switch (lcid.ToUpper())
            {
                case "CHT":
                    formulaNameCol = "formula.FName_Cht";
                    typeNameCol = "code.FName_Cht";
                    typeCateNameCol = "CodeType.FName_Cht";
                    break;

                case "EN":
                    formulaNameCol = "formula.FName_EN";
                    typeNameCol = "code.FName_EN";
                    typeCateNameCol = "CodeType.FName_EN";
                    break;

                default:
                    formulaNameCol = "formula.FName";
                    typeNameCol = "code.FName";
                    typeCateNameCol = "CodeType.FName";
                    break;
            }

            // Only the fixed column names chosen above are spliced into this text. Filtering on
            // code.FID in WHERE drops schedules whose FType has no HR_Base_PublicCode row. The
            // execute-type name comes from the public code whose FEnum equals FExecuteType within
            // one fixed category id, and the formula name comes from the formula whose id is
            // FBusinessID.
            string sql  = @" Select sche.FScheduleID,TypeID = sche.FType,TypeName="+typeNameCol+@",
                                sche.FBusinessID,FFormulaName="+formulaNameCol+@",FExecuteDay,FExecuteWeekDay,
                                FExecuteType,FExecuteTypeName="+typeCateNameCol+@",FBeginDate,FEndDate,FExecuteTime,sche.FStatus 
                            From HR_Base_Schedule sche
                            	Left Join HR_Base_PublicCode code ON code.FID = sche.FType
				                Left Join HR_Base_PublicCode CodeType ON CodeType.FEnum = sche.FExecuteType And CodeType.FCategoryTypeID='F79BCC0B-0170-4FED-978A-E13AA11214C0'
                                Left Join HR_Base_Formula formula ON formula.FFormulaID = sche.FBusinessID
                            Where code.FID = @ScheduleType
                        ";
            return DbUtils.ExecuteDataTable(sql, 
                        DbUtils.MakeGuidInParam("@ScheduleType", scheduleType)
                        );
        }

        /// <summary>
        /// 按指定时间执行后台计划
        /// </summary>
        /// <param name="scheduleID"></param>
        /// <param name="executeTime"></param>
        public void UpdateExecuteTime(int scheduleID, DateTime executeTime)
        {
            // Only FExecuteTime changes; it is the value GetJobList compares with the current
            // time.
            string sql = @" Update HR_Base_Schedule Set FExecuteTime = @ExecuteTime
                            Where FScheduleID = @ScheduleID 
                         ";
            DbUtils.ExecuteNonQuery(sql,
                        DbUtils.MakeDateTimeInParam("@ExecuteTime", executeTime),
                        DbUtils.MakeInt32InParam("@ScheduleID", scheduleID)
                        );
        }

        /// <summary>
        /// 按指定时间执行后台计划，得到对应的任务编号
        /// </summary>
        /// <returns></returns>
        public DataTable GetJobList()
        {
            // A schedule is due when FStatus is 2, both its FExecuteTime and the current time fall
            // between FBeginDate and FEndDate inclusive, and FExecuteTime is not later than now.
            // For a window from 08:00 to 18:00 on one day and an FExecuteTime of 10:00, a call at
            // 10:30 returns it, while calls at 09:30 or 18:30 do not.
            string sql = @" select FScheduleID from hr_base_schedule 
                            where FStatus = 2 
                                and (FExecuteTime Between FBeginDate And FEndDate )
                                and (@FExecuteTime Between FBeginDate And FEndDate )
                                and FExecuteTime <= @FExecuteTime "; 
            // The current time comes from the application's clock through DateTime.Now, not from
            // the database server.
            return DbUtils.ExecuteDataTable(sql,
                        DbUtils.MakeDateTimeInParam("@FExecuteTime", DateTime.Now)
                        );
        
        }
    }
}
