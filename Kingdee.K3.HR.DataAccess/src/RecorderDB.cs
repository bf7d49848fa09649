/*
 * Gives one entry point for the record data. Almost every method creates a new RecoderInfo (for
 * reads) or RecoderUpdate (for writes) and passes the call through unchanged, so no state is kept
 * between calls. Only Exists(emid, positionFullName) runs its own query, counting
 * HM_EM_PositionHistory rows for an employee and a position name.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.DataAccess
{
	/// <summary>
	/// 记录单管理-数据库访问类
	/// </summary>
	public class RecorderDB
    {

        /// <summary>
        /// 是否存在记录单
        /// </summary>
        /// <param name="recoderId"></param>
        /// <returns></returns>
        public bool Exists(Guid recoderId)
        {
            // This delegates to the ID count on ORG_Record_Info, and any count above 0 returns
            // true.
            RecoderInfo recoderInfo = new RecoderInfo();
            return recoderInfo.Exists(recoderId);
        }

        /// <summary>
        /// 判断是否存在记录单
        /// </summary>
        /// <param name="emid"></param>
        /// <param name="positionFullName"></param>
        /// <returns></returns>
        public bool Exists(Guid emid, string positionFullName)
        {
            // The match is on the PositionName text that SaveData fills from fullName, so the
            // position is identified by its exact full name, not by its ID.
            string sql = @"SELECT count(1)
					FROM HM_EM_PositionHistory
					where  EM_ID = @emid and PositionName =@positionFullName 
					";

            DataTable dt = DbUtils.ExecuteDataTable(sql,
                DbUtils.MakeGuidInParam("@emid", emid),
                DbUtils.MakeNVarCharInParam("@positionFullName", positionFullName, 800)
                );
            bool result = false;

            if (dt != null && dt.Rows.Count == 1)
            {
                // The count is in column 0, and a table that is null or not a single row gives
                // false.
                int count = int.Parse(dt.Rows[0][0].ToString());
                if (count > 0)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// This changes every history row from oldStatus to status, across all employees.
        /// </summary>
        public void UpdateStatus(int status, int oldStatus)
        {
            RecoderUpdate recoderUpdate = new RecoderUpdate();
            recoderUpdate.UpdateStatus(status, oldStatus);
        }

        /// <summary>
        /// 保存记录
        /// </summary>
        /// <param name="emId"></param>
        /// <param name="employeeName"></param>
        /// <param name="positionId"></param>
        /// <param name="fullName"></param>
        /// <param name="entryDate"></param>
        /// <param name="status"></param>
        public void SaveData(Guid emId, string employeeName, Guid positionId, string fullName, DateTime entryDate, string status)
        {
            // RecoderUpdate.SaveData returns the new row's ID, but this wrapper is void and
            // discards it.
            RecoderUpdate recoderUpdate = new RecoderUpdate();
            recoderUpdate.SaveData(emId, employeeName, positionId, fullName, entryDate, status);
        }

        /// <summary>
        /// With status "1" only open rows get an EndDate; any other status sets EndDate on all rows
        /// for this employee and position.
        /// </summary>
        public void UpdateData(Guid emId, string employeeName, Guid positionId, string fullName, string status, DateTime date)
        {
            RecoderUpdate recoderUpdate = new RecoderUpdate();
            recoderUpdate.UpdateData(emId, employeeName, positionId, fullName, status, date);
        }

        /// <summary>
        /// 获取记录单列表
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            // This returns every ORG_Record_Info row without a filter.
            RecoderInfo recoderInfo = new RecoderInfo();
            return recoderInfo.List();
        }
        /// <summary>
        /// 获取记录单列表
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public DataTable List(int type, Guid sourceId)
        {
            // Rows are filtered by source and type, earliest CreateDate first.
            RecoderInfo recoderInfo = new RecoderInfo();
            return recoderInfo.List(type, sourceId);
        }
        /// <summary>
        /// Empty text returns an empty DataTable without a query; otherwise the text is run as
        /// given.
        /// </summary>
        public DataTable LoadData(string sql)
        {
            RecoderInfo recoderInfo = new RecoderInfo();
            return recoderInfo.LoadData(sql);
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
        public Guid Create(int type, Guid sourceId, string sourceName, Guid operatorID, string xmlData, DateTime createDate,string status)
        {
            // The returned ID is generated in code before the insert, and status must convert to
            // an integer.
            RecoderUpdate recoderUpdate = new RecoderUpdate();
            return recoderUpdate.Create(type, sourceId, sourceName, operatorID, xmlData, createDate,status);
        }
        /// <summary>
        /// 删除记录单
        /// </summary>
        /// <param name="id"></param>
        public void Drop(Guid id)
        {
            // This deletes the ORG_Record_Info row with this ID.
            RecoderUpdate recoderUpdate = new RecoderUpdate();
            recoderUpdate.Drop(id);
        }

        /// <summary>
        /// 更新记录单
        /// </summary>
        /// <param name="recoderId"></param>
        /// <param name="createDate"></param>
        /// <param name="xmlData"></param>
        public void Update(Guid recoderId,DateTime createDate,string xmlData)
        {
            // Passing DateTime.MinValue keeps the stored CreateDate and replaces only Description.
            RecoderUpdate recoderUpdate = new RecoderUpdate();
            recoderUpdate.Update(recoderId,createDate, xmlData);
        }
        /// <summary>
        /// 记录单
        /// </summary>
        /// <param name="recoderId"></param>
        public void Delete(Guid recoderId)
        {
            // This has the same effect as Drop and removes the ORG_Record_Info row by ID.
            RecoderUpdate recoderUpdate = new RecoderUpdate();
            recoderUpdate.Delete(recoderId);
        }

	}
}
