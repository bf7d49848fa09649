/*
 * Applies leave records to attendance records inside a JobTransaction. Each public sync method
 * stores its arguments in instance fields, then runs a private worker that reads those fields, so
 * concurrent calls on one instance would share that state. mapList holds Pair entries whose First
 * is a leave type ID and whose Second is an attendance field ID. A leave row whose type is not
 * mapped is skipped. The between-sync adds leave time to existing attendance records and can
 * insert new records for a period; the cross-sync applies remaining time and either marks the
 * leave synchronized or stores what is left.
 */
using System;
using System.Data;
using System.Collections;
using System.Transactions;
using System.Web.UI;

using Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common.Schedule;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
    /// <summary>
    /// 描述：处理选定人员休假记录到考勤记录的转换
    /// </summary>
    public class VocationToAttendance
    {
        #region 常量
        /// <summary>
        /// 全部同步
        /// </summary>
        public const int Synchronized = 1;

        /// <summary>
        /// 部分同步
        /// </summary>
        public const int HalfSynchronized = 2;

        /// <summary>
        /// 未同步
        /// </summary>
        public const int UnSynchronized = 0;

        #endregion

        #region 私有字段
        /// <summary>
        /// These fields carry SynBetweenVocationInfo's arguments into DoSynBetweenVocationInfo,
        /// which takes no parameters.
        /// </summary>
        private String[] rangeCodes;
        private string condString;
        private ArrayList mapList;
        /// <summary>
        /// Starts at 0 for a new instance and is only incremented, so the reported count covers
        /// every between-sync run on this instance.
        /// </summary>
        private int successNum;
        private Guid periodID;
        private Employee emp;
        #endregion

        #region 公有方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public VocationToAttendance()
        { 
        }

        /// <summary>
        /// 判断是否存在交叉的休假记录
        /// </summary>
        /// <param name="rangeCodes">人员范围</param>
        /// <param name="conditionString">过滤条件</param>
        /// <returns>若存在则返回true 否则返回false</returns>
        public bool HasCrossVocationInfo(String[] rangeCodes, string conditionString)
        {
            VocationToAttendanceDB toAttDB = new VocationToAttendanceDB();
            return toAttDB.HasCrossVocationInfo(rangeCodes, conditionString);
        }

        /// <summary>
        /// 根据指定ID查找休假记录的信息
        /// </summary>
        /// <param name="employeeID">人员ID</param>
        /// <param name="recordID">休假记录ID</param>
        /// <returns>休假记录的信息</returns>
        public DataTable GetVocationInfo(Guid employeeID, Guid recordID)
        {
            VocationToAttendanceDB toAttDB = new VocationToAttendanceDB();
            return toAttDB.GetVocationInfo(employeeID, recordID);
        }


        /// <summary>
        /// 根据过滤条件条件查找交叉的休假记录信息
        /// </summary>
        /// <param name="rangeCodes">范围条件</param>
        /// <param name="conditionString">SQL条件</param>
        /// <returns>交叉的休假记录信息</returns>
        public DataTable GetCrossVocationInfo(String[] rangeCodes, string conditionString)
        {
            VocationToAttendanceDB toAttDB = new VocationToAttendanceDB();
            return toAttDB.GetCrossVocationInfo(rangeCodes, conditionString);
        }

        /// <summary>
        /// 休假记录与考勤记录同步
        /// </summary>
        /// <param name="rangeCodes">人员范围</param>
        /// <param name="conditionString">过滤条件</param>
        /// <param name="mapList">休假记录与考勤记录对照列表</param>
        /// <param name ="successNum">成功同步的记录行数</param>
        /// <param name="periodID">同步后填充的考勤记录所属的批号</param>
        /// <param name="emp">同步后填充的考勤记录所属的操作员</param>
        public void SynBetweenVocationInfo(String[] rangeCodes, string conditionString, ArrayList mapList, out int successNum,
            Guid periodID,Employee emp)
        {
            this.rangeCodes = rangeCodes;
            this.condString = conditionString;
            this.mapList = mapList;
            this.periodID = periodID;
            this.emp = emp;

            // The worker is wrapped in a delegate and executed by JobTransaction.RunInTransaction.
            RunInTransaction transaction = new RunInTransaction(DoSynBetweenVocationInfo);

            JobTransaction transactionScope = new JobTransaction();
            transactionScope.RunInTransaction(transaction);

            // Read only after the transaction call returns, once the worker has finished counting.
            successNum = this.successNum;
        }

        /// <summary>
        /// 处理交叉休假
        /// </summary>
        /// <param name="dataTable">交叉的休假记录</param>
        /// <param name="mapList">休假记录与考勤记录对照列表</param>
        public void SynCrossVocationInfo(DataTable dataTable, ArrayList mapList)
        {
            // Only mapList is set here; the cross-sync worker receives its rows as an argument
            // instead.
            this.mapList = mapList;

            RunInTransactionWithDataTable transaction = new RunInTransactionWithDataTable(DoSynCrossVocationInfo);

            JobTransaction transactionScope = new JobTransaction();
            transactionScope.RunInTransaction(transaction, dataTable);
        }
        #endregion

        #region 内部方法
        private void DoSynBetweenVocationInfo()
        {
            VocationToAttendanceDB toAttDB = new VocationToAttendanceDB();

            DataTable attDataTable;

            // Returns the leave rows matched to existing attendance records. The out table
            // attDataTable holds leave rows, with ID, times and type, that may become new records
            // in the second phase.
            DataTable crossVocationTable = toAttDB.GetBetweenVocationInfo(rangeCodes, condString, out attDataTable);
            Table attendanceRecordTable = new Table(AttendanceRecord.AttendanceTableID);

            if (crossVocationTable != null && crossVocationTable.Rows.Count > 0)
            {
                for (int i = 0; i < crossVocationTable.Rows.Count; i++)
                {
                    // Guid.Empty marks "no mapped field". A DBNull type or a type missing from
                    // mapList leaves it there and skips the row.
                    Guid fieldID = Guid.Empty;
                    if (!Convert.IsDBNull(crossVocationTable.Rows[i]["VocationTypeID"]))
                    {
                        Guid vocationTypeID = (Guid)crossVocationTable.Rows[i]["VocationTypeID"];
                        if (mapList != null)
                        {
                            foreach (Pair fieldIDPair in mapList)
                            {
                                // Compares the GUID text case-insensitively, so an upper- or
                                // lower-case Guid string in First matches. The first matching pair
                                // wins.
                                if (fieldIDPair.First.ToString().ToUpper() == vocationTypeID.ToString().ToUpper())
                                {
                                    fieldID = new Guid(fieldIDPair.Second.ToString());
                                    break;
                                }
                            }

                        }
                    }
                    if (fieldID != Guid.Empty)
                    {
                        Guid recordID = (Guid)crossVocationTable.Rows[i]["RecordID"];
                        TableRow tableRow = new TableRow(recordID, attendanceRecordTable);
                        FieldValue value = attendanceRecordTable.GetFieldValue(tableRow,
                            TableField.GetTableField(fieldID));
                        // Adds the leave length to the mapped field's current value; for example,
                        // 8 hours already recorded plus VacationInterval 4 gives 12.
                        value.Value = Convert.ToDecimal(value.Value) + Convert.ToDecimal(crossVocationTable.Rows[i]["VacationInterval"]);
                        FieldValueCollection fieldValues = new FieldValueCollection();
                        fieldValues.Add(value);
                        attendanceRecordTable.UpdateRow(tableRow, fieldValues);
                        //同步成功则更新数据源表数据的状态
                        toAttDB.SetAttendanceStatus((Guid)crossVocationTable.Rows[i]["ID"], Synchronized);

                        // Matching rows are collected first and removed afterwards, because
                        // removing rows while enumerating Rows throws InvalidOperationException.
                        // The removal keeps a leave already applied here from being inserted again
                        // in the period phase below.
                        ArrayList rws = new ArrayList();
                        foreach (DataRow row in attDataTable.Rows)
                        {
                            if ((Guid)crossVocationTable.Rows[i]["ID"] == (Guid)row["ID"])
                            {
                                rws.Add(row);
                            }
                        }
                        foreach (DataRow row in rws)
                        {
                            attDataTable.Rows.Remove(row);
                        }


                        successNum++;
                    }
                }
            }


            // Guid.Empty skips the insertion phase entirely, leaving only updates to existing
            // records.
            if (periodID != Guid.Empty)
            {
                AttBizPeriod period = new AttBizPeriod(periodID);
                DateTime beginDate = DateTime.MinValue, 
                    endDate = DateTime.MinValue;

                VocationToAttendanceDB vocationToAttendanceDB = new VocationToAttendanceDB();

                foreach (DataRow row in attDataTable.Rows)
                {
                    // Rows missing either time are skipped.
                    if (!Convert.IsDBNull(row["EndTime"]) && !Convert.IsDBNull(row["BeginTime"]))
                    {
                        beginDate = Convert.ToDateTime(row["BeginTime"]);
                        endDate = Convert.ToDateTime(row["EndTime"]);
                        // A row qualifies when it starts on or after FromDate and ends no later
                        // than one day after ToDate. For a period ending on the 31st, a leave
                        // ending at 00:00 on the 1st qualifies; one ending at 08:00 on the 1st
                        // does not.
                        if (beginDate >= period.FromDate)
                        {
                            if (endDate<=period.ToDate.AddDays(1))
                            {
                                Guid fieldID = Guid.Empty;
                                if (!Convert.IsDBNull(row["VocationTypeID"]))
                                {
                                    Guid vocationTypeID = (Guid)row["VocationTypeID"];
                                    if (mapList != null)
                                    {
                                        foreach (Pair fieldIDPair in mapList)
                                        {
                                            if (fieldIDPair.First.ToString().ToUpper() == vocationTypeID.ToString().ToUpper())
                                            {
                                                fieldID = new Guid(fieldIDPair.Second.ToString());
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (fieldID != Guid.Empty)
                                {
                                    TableField field = TableField.GetTableField(fieldID);
                                    // A failure on one row is swallowed: that row is neither
                                    // marked nor counted, and the loop continues. emp.ID is read
                                    // inside the try, so a null emp makes every insert skip
                                    // silently.
                                    try
                                    {
                                        vocationToAttendanceDB.InsertNewRecord(row, periodID, field.SysName, emp.ID, emp.Name);
                                        //同步成功则更新数据源表数据的状态
                                        toAttDB.SetAttendanceStatus((Guid)row["ID"], Synchronized);

                                        successNum++;
                                    }
                                    catch { }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works on caller-supplied rows: each mapped row's current AttendanceRemainTime is added
        /// to the attendance field. The leave is then either marked synchronized or has its stored
        /// remaining time reduced.
        /// </summary>
        private void DoSynCrossVocationInfo(DataTable dataTable)
        {
            VocationToAttendanceDB toAttDB = new VocationToAttendanceDB();
            Table attendanceRecordTable = new Table(AttendanceRecord.AttendanceTableID);

            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    //先获得对应 非源查找的的字段
                    Guid fieldID = Guid.Empty;
                    if (!Convert.IsDBNull(dataTable.Rows[i]["VocationTypeID"]))
                    {
                        Guid vocationTypeID = (Guid)dataTable.Rows[i]["VocationTypeID"];
                        if (mapList != null)
                        {
                            foreach (Pair fieldIDPair in mapList)
                            {
                                if (fieldIDPair.First.ToString().ToUpper() == vocationTypeID.ToString().ToUpper())
                                {
                                    fieldID = new Guid(fieldIDPair.Second.ToString());
                                    break;
                                }
                            }
                        }
                    }


                    if (fieldID != Guid.Empty)
                    {
                        Guid recordID = (Guid)dataTable.Rows[i]["RecordID"];
                        TableRow tableRow = new TableRow(recordID, attendanceRecordTable);
                        FieldValue value = attendanceRecordTable.GetFieldValue(tableRow,
                            TableField.GetTableField(fieldID));
                        // timeIndex is the row's current value, the amount to apply now. The
                        // Original version below is the value as loaded.
                        float timeIndex = Convert.ToSingle(dataTable.Rows[i]["AttendanceRemainTime"]);
                        float vacationInterval;
                        // Reading DataRowVersion.Original throws VersionNotFoundException for rows
                        // in the Added state, so rows must come from a load, not NewRow. A DBNull
                        // original falls back to VacationInterval.
                        if (Convert.IsDBNull(
                            dataTable.Rows[i]["AttendanceRemainTime", DataRowVersion.Original]))
                        {
                            vacationInterval =
                                Convert.ToSingle(dataTable.Rows[i]["VacationInterval"]);
                        }
                        else
                        {
                            vacationInterval = Convert.ToSingle(
                                dataTable.Rows[i]["AttendanceRemainTime", DataRowVersion.Original]);
                        }
                        // Adds the amount to the field; for example, a field at 8 plus timeIndex 4
                        // becomes 12.
                        value.Value = Convert.ToSingle(value.Value) + timeIndex;
                        FieldValueCollection fieldValues = new FieldValueCollection();
                        fieldValues.Add(value);
                        attendanceRecordTable.UpdateRow(tableRow, fieldValues);

                        //同步成功则更新数据源表数据的状态
                        Guid vacationRecordID = (Guid)dataTable.Rows[i]["ID"];
                        // The remaining time is re-read from the database rather than taken from
                        // the row, so the comparison uses the stored value.
                        float vacationNotUsedTime = toAttDB.GetAttendanceRemainTime(vacationRecordID);
                        // The leave counts as fully synchronized if it ends inside the period, or
                        // if the applied amount covers the original or stored remaining time
                        // within 0.0000001. Otherwise the stored remaining time is reduced; for
                        // example, 16 stored with 8 applied, ending after the period, is stored as
                        // 8.
                        if (IsEndInAttendancePeriod(dataTable.Rows[i])|| ((vacationInterval - timeIndex)<=0.0000001f)
                              || (vacationNotUsedTime - timeIndex) <= 0.0000001f)
                        {
                            toAttDB.SetAttendanceStatus((Guid)dataTable.Rows[i]["ID"], Synchronized);
                        }
                        else
                        {
                            toAttDB.SetAttendanceRemainTime((Guid)dataTable.Rows[i]["ID"], 
                                vacationNotUsedTime - timeIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when EndTime is strictly after BeginDate and not after EndDate.
        /// Convert.ToDateTime throws InvalidCastException if any of the three columns is DBNull.
        /// </summary>
        private bool IsEndInAttendancePeriod(DataRow row)
        {
            bool result = false;
            DateTime endDate = Convert.ToDateTime(row["EndTime"]);
            DateTime beginDate = Convert.ToDateTime(row["BeginDate"]);
            DateTime periodEndDate = Convert.ToDateTime(row["EndDate"]);
            if (endDate > beginDate && endDate <= periodEndDate)
            {
                result = true;
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// 休假记录的考勤同步状态（AttendanceStatus，取值同 VocationToAttendance 的常量）
    /// </summary>
    public enum VacationGetStatus
    {
        /// <summary>
        /// Each member takes its value from the matching constant (0, 1 and 2), so the enum and the
        /// constants cannot drift apart.
        /// </summary>
        未同步 = VocationToAttendance.UnSynchronized,
        已同步 = VocationToAttendance.Synchronized,
        部分同步 = VocationToAttendance.HalfSynchronized
    }
}
