/*
 * Writes position history rows in HM_EM_PositionHistory and record entries in ORG_Record_Info.
 * SaveData inserts a history row; with status "1" it first deletes that employee's rows that have
 * PlanEnableStatus 1. UpdateData sets EndDate on the rows for an employee and position, and
 * UpdateStatus moves every row from one PlanEnableStatus to another. Create, Update, Drop and
 * Delete maintain record entries keyed by ID. Each SQL statement runs as its own DbUtils call.
 */
using System;
using System.Data;

using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
	/// <summary>
	/// 记录单操作库访问
	/// </summary>
	public class RecoderUpdate
    {
        /// <summary>
        /// 保存记录
        /// </summary>
        /// <param name="emId"></param>
        /// <param name="employeeName"></param>
        /// <param name="positionId"></param>
        /// <param name="fullName"></param>
        /// <param name="entryDate"></param>
        /// <returns></returns>
        public Guid SaveData(Guid emId, string employeeName, Guid positionId, string fullName, DateTime entryDate,string status)
        {
            // The ID is generated in code and returned, so the caller knows the new row's key
            // without reading it back.
            Guid id = Guid.NewGuid();

            string sql = "";
            // For status "1", the employee's existing rows with PlanEnableStatus 1 are removed
            // before the insert, so the new row takes their place. The delete and the insert run
            // as two separate calls.
            if (status == "1")
            {
                //如果是正式的，先删除之前数据
                sql = @"
                    delete from HM_EM_PositionHistory
                    where EM_ID= @emId and PlanEnableStatus = 1
					";
                DbUtils.ExecuteScalar(sql,
                    DbUtils.MakeGuidInParam("@emId", emId)
                    );
            }
            // fullName is stored in the PositionName column, and entryDate becomes BeginDate.
            sql = @"
                    INSERT INTO HM_EM_PositionHistory
                          (ID, EM_ID, EmployeeName, PositionID, PositionName, BeginDate,PlanEnableStatus)
                    VALUES (@id,@emId,@employeeName,@positionID,@positionName,@beginDate,@planEnableStatus)
					";
            // int.Parse(status) runs only here, so a non-numeric status throws a FormatException
            // before the insert. The delete never ran for such a value, because it runs only for
            // "1".
            DbUtils.ExecuteScalar(sql,
            DbUtils.MakeGuidInParam("@id", id),
            DbUtils.MakeGuidInParam("@emId", emId),
            DbUtils.MakeNVarCharInParam("@employeeName", employeeName, 50),
            DbUtils.MakeGuidInParam("@positionID", positionId),
            DbUtils.MakeNVarCharInParam("@positionName", fullName, 800),
            DbUtils.MakeDateTimeInParam("@beginDate", entryDate),
            DbUtils.MakeInt32InParam("@planEnableStatus", int.Parse(status))
            );

            return id;
        }

        /// <summary>
        /// The update is not limited to one employee: every row with oldStatus is changed. For
        /// example, (1, 0) turns all rows with PlanEnableStatus 0 into 1.
        /// </summary>
        public void UpdateStatus(int status, int oldStatus)
        {
            string sql = @"
                Update HM_EM_PositionHistory
                set PlanEnableStatus = @status
                where PlanEnableStatus = @oldStatus
                ";
            DbUtils.ExecuteScalar(sql,
                   DbUtils.MakeInt32InParam("@status", status),
                   DbUtils.MakeInt32InParam("@oldStatus", oldStatus)
                   );
        }

        public Guid UpdateData(Guid emId, string employeeName, Guid positionId, string fullName, string status, DateTime date)
        {
            Guid id = Guid.NewGuid();
            string sql = "";
            // Status "1" closes only open rows, where EndDate is null, for this employee and
            // position. Any other status overwrites EndDate on every row for that pair, including
            // rows that were already closed.
            if (status == "1")
            {
                sql = @"
                    Update HM_EM_PositionHistory
                    set EndDate = @endDate
                    where EM_ID=@emId and PositionID = @positionID and EndDate is null
					";
            }
            else
            {
                sql = @"
                    Update HM_EM_PositionHistory
                    set EndDate = @endDate
                    where EM_ID=@emId and PositionID = @positionID 
					";
            }
            DbUtils.ExecuteScalar(sql,
                DbUtils.MakeDateTimeInParam("@endDate", date),
                DbUtils.MakeGuidInParam("@emId", emId),
                DbUtils.MakeGuidInParam("@positionID", positionId)
                );
            return id;
        }
        /// <summary>
        /// 新建记录单
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sourceId"></param>
        /// <param name="sourceName"></param>
        /// <param name="operatorID"></param>
        /// <param name="xmlData"></param>
        /// <param name="createDate"></param>
        /// <returns></returns>
        public Guid Create(int type, Guid sourceId, string sourceName,Guid operatorID,string xmlData,DateTime createDate,string status)
        {
            Guid id = Guid.NewGuid();
            // xmlData is stored in Description as NText, and status is stored as PlanStatus.
            string sql = @"
				INSERT INTO ORG_Record_Info
					(ID, Type, SourceID, SourceName, Description, CreateDate, Operator,PlanStatus)
				VALUES (@ID, @Type, @SourceID, @SourceName, @Description, @CreateDate, @Operator,@PlanStatus)
					";
            // Convert.ToInt32 turns a null status into 0 and throws on non-numeric text, so a bad
            // status stops the insert.
            DbUtils.ExecuteScalar(sql,
                DbUtils.MakeGuidInParam("@ID", id),
                DbUtils.MakeInt32InParam("@Type", type),
                DbUtils.MakeGuidInParam("@SourceID", sourceId),
                DbUtils.MakeNVarCharInParam("@SourceName", sourceName, 200),
                DbUtils.MakeNTextInParam("@Description", xmlData),
                DbUtils.MakeDateTimeInParam("@CreateDate", createDate),
                DbUtils.MakeGuidInParam("@Operator", operatorID),
                DbUtils.MakeInt32InParam("@PlanStatus", Convert.ToInt32(status))
                );
            return id;
        }
        /// <summary>
        /// 删除记录单
        /// </summary>
        /// <param name="id"></param>
        public void Drop(Guid id)
        {
            // This deletes by ID in the same way as Delete below.
            string sql = @"	DELETE FROM ORG_Record_Info
						Where ID =@id ";

            DbUtils.ExecuteScalar(sql,
                DbUtils.MakeGuidInParam("@id", id));
        }

        /// <summary>
        /// 更新记录单
        /// </summary>
        /// <param name="recoderId"></param>
        /// <param name="createDate"></param>
        /// <param name="xmlData"></param>
        public void Update(Guid recoderId,DateTime createDate,string xmlData)
        {
            string sql = "";
            // DateTime.MinValue means "leave CreateDate as it is", and only Description is
            // replaced in that case.
            if (createDate != DateTime.MinValue)
            {
                sql = @"
					UPDATE ORG_Record_Info
						SET Description = @Description,CreateDate = @CreateDate
					where ID =@ID  ";
                DbUtils.ExecuteScalar(sql,
                    DbUtils.MakeNTextInParam("@Description", xmlData),
                    DbUtils.MakeDateTimeInParam("@CreateDate", createDate),
                    DbUtils.MakeGuidInParam("@ID", recoderId));
            }
            else
            {
                sql = @"
					UPDATE ORG_Record_Info
						SET Description = @Description 
					where ID =@ID  ";
                DbUtils.ExecuteScalar(sql,
                    DbUtils.MakeNTextInParam("@Description", xmlData),
                    DbUtils.MakeGuidInParam("@ID", recoderId));
            }
        }
        /// <summary>
        /// 记录单删除
        /// </summary>
        /// <param name="recoderId"></param>
        public void Delete(Guid recoderId)
        {
            string sql = @"
				Delete from ORG_Record_Info
				where ID =@ID  ";
            // An ID with no matching row deletes nothing, and no error is raised.
            DbUtils.ExecuteScalar(sql,
                DbUtils.MakeGuidInParam("@ID", recoderId));
        }
	}
}
