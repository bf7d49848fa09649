using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 结果排序的考核对象（AP_SortResult）：参加方案的考核周期内的考核结果，按排序方式的得分排出名次（FSortNo），
    /// 再按等级设置（SortParameterSetting）依次给出绩效等级；审核后可被考核结果引用，被引用的不能反审核。
    /// </summary>
    public class SortResult
    {
        /// <summary>
        /// 可加入排序的考核对象：参加方案在排序所属汇总周期内的考核结果（ID 为考核对象、PeriodID、Name、PositionName、UnitName、
        /// SolutionName、PeriodName）。
        /// </summary>
        public static DataTable GetAllObjectBySortId(Guid sortId, int examType)
        {
            return SortResultDB.GetCandidates(sortId, null);
        }

        /// <summary>
        /// 同上，只取名称含 condition 的（condition 为空不筛）。
        /// </summary>
        public static DataTable GetAllObjectBySortId(Guid sortId, int examType, string condition)
        {
            return SortResultDB.GetCandidates(sortId, condition); // 推断：查询条件为名称
        }

        /// <summary>
        /// 排序的考核对象（FID、UnitName、PositionName、Name、SortGather、SortNo、LevelName、IsAuditing、PeriodName、SolutionName、
        /// PerformerID、AuditStatus），按得分排列（orderBy：ASC 递增，DESC 递减）。
        /// </summary>
        public static DataTable GetObjectsBySortId(Guid sortId, int examType, string orderBy)
        {
            DataTable table = SortResultDB.GetResults(sortId, GetSortType(sortId), orderBy);
            table.Columns.Add("IsAuditing", typeof(string));
            foreach (DataRow row in table.Rows)
            {
                row["IsAuditing"] = DbUtils.GetInt32Value(row["AuditStatus"], 0) == 1 ? "已审核" : "未审核";
            }
            return table;
        }

        /// <summary>
        /// 把考核对象（objectIds，与 periodIds 一一对应，均以逗号分隔）加入排序并重排名次；返回已在排序中的对象名（以逗号分隔）。
        /// </summary>
        public static string AddSortObject(Guid sortId, string periodIds, string objectIds, int examType)
        {
            string[] periods = periodIds.Split(',');
            string[] objects = objectIds.Split(',');
            DataTable results = SortResultDB.GetResults(sortId, 0, "DESC");
            DataTable candidates = SortResultDB.GetCandidates(sortId, null);
            string names = string.Empty;
            for (int i = 0; i < objects.Length && i < periods.Length; i++)
            {
                Guid performerId, periodId;
                if (!Guid.TryParse(objects[i].Trim(), out performerId) || !Guid.TryParse(periods[i].Trim(), out periodId))
                {
                    continue;
                }
                string filter = "PerformerID = '" + performerId + "' AND PeriodID = '" + periodId + "'";
                DataRow[] exist = results.Select(filter);
                if (exist.Length > 0)
                {
                    names += (names.Length == 0 ? string.Empty : ",") + DbUtils.GetStringValue(exist[0]["Name"]);
                    continue;
                }
                if (candidates.Select("ID = '" + performerId + "' AND PeriodID = '" + periodId + "'").Length == 0)
                {
                    continue;
                }
                DataTable table = SortResultDB.Instance.EmptyTable;
                DataRow row = table.NewRow();
                row["FID"] = Guid.NewGuid();
                row["FSortID"] = sortId;
                row["FPeriodID"] = periodId;
                row["FPerformerID"] = performerId;
                row["ExamType"] = examType;
                row["FIsAuditing"] = 0;
                table.Rows.Add(row);
                SortResultDB.Instance.Save(table);
                DataRow added = results.NewRow();
                added["PerformerID"] = performerId;
                added["PeriodID"] = periodId;
                results.Rows.Add(added);
            }
            Rank(sortId);
            return names;
        }

        /// <summary>
        /// 从排序中删除考核对象（ids 为排序结果 FID，以逗号分隔）并重排名次。
        /// </summary>
        public static void DelSortObject(string ids, Guid sortId)
        {
            foreach (Guid id in PerformerSql.ParseIds(ids))
            {
                SortResultDB.Instance.Delete(id.ToString());
            }
            Rank(sortId);
        }

        /// <summary>
        /// 审核（audit）或反审核排序结果（ids 为 FID，names 为对应的名称，均以逗号分隔）。
        /// 已被考核结果引用的不能反审核，返回它们的名称（以逗号分隔）。
        /// </summary>
        public static string DoAuditing(string ids, string names, bool audit)
        {
            string[] idList = ids.Split(',');
            string[] nameList = (names ?? string.Empty).Split(',');
            string referenced = string.Empty;
            for (int i = 0; i < idList.Length; i++)
            {
                Guid id;
                if (!Guid.TryParse(idList[i].Trim(), out id))
                {
                    continue;
                }
                if (!audit && SortResultDB.IsReferenced(id))
                {
                    referenced += (referenced.Length == 0 ? string.Empty : ",") + (i < nameList.Length ? nameList[i] : string.Empty);
                    continue;
                }
                SortResultDB.SetAuditing(id, audit ? 1 : 0);
            }
            return referenced;
        }

        /// <summary>
        /// 考核对象（objectIds 为带单引号、以逗号分隔的 ID）中已在排序 sortId 中的（ObjName）。
        /// </summary>
        public static DataTable GetExitsObjectBySolutionId(Guid sortId, string objectIds, int examType)
        {
            List<Guid> ids = PerformerSql.ParseIds(objectIds);
            DataTable table = new DataTable();
            table.Columns.Add("ObjName", typeof(string));
            foreach (DataRow row in SortResultDB.GetResults(sortId, 0, "DESC").Rows)
            {
                if (ids.Contains(DbUtils.GetGuidValue(row["PerformerID"])))
                {
                    table.Rows.Add(row["Name"]);
                }
            }
            return table;
        }

        /// <summary>
        /// 排序结果（objectIds 为以逗号分隔的 FID）中已审核的（ObjName）。
        /// </summary>
        public static DataTable GetExitsAuditingId(string objectIds, int examType)
        {
            List<Guid> ids = PerformerSql.ParseIds(objectIds);
            DataTable table = new DataTable();
            table.Columns.Add("ObjName", typeof(string));
            foreach (Guid id in ids)
            {
                DataTable result = SortResultDB.Instance.GetEntityData(id.ToString());
                if (result.Rows.Count > 0 && DbUtils.GetInt32Value(result.Rows[0]["FIsAuditing"], 0) == 1)
                {
                    DataTable named = SortResultDB.GetResults(DbUtils.GetGuidValue(result.Rows[0]["FSortID"]), 0, "DESC");
                    foreach (DataRow row in named.Select("FID = '" + id + "'"))
                    {
                        table.Rows.Add(row["Name"]);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// 排序方案（ids 为带单引号、以逗号分隔的 FID）中有已审核排序结果的（FID、FSortName）。
        /// </summary>
        public static DataTable IsExitsAuditedObjectBySortId(string ids, int examType)
        {
            return SortResultDB.GetSortsWithAudited(PerformerSql.ParseIds(ids));
        }

        /// <summary>
        /// 排序方案在考核周期内已审核的排序结果（FID、FSortName、ObjName、FSortNo、FLevelName），
        /// 只取权限范围（单元编码）内的；viewDimission 为 false 时不含离职员工。
        /// </summary>
        public static DataTable GetResultBySolutionIdPeriod(Guid sortSolutionId, Guid periodId, int examType, string[] sourceRange, bool viewDimission)
        {
            return SortResultDB.GetAudited(sortSolutionId, periodId, sourceRange, viewDimission);
        }

        /// <summary>
        /// 按排序方式（0 周期总分，1 目标考核得分，2 360 度得分）与顺序（FOrderBy）排出名次 1、2、3……，
        /// 再依次按等级设置（FSortNo 顺序）给出绩效等级：每级取 FStyleNumber 个名次（为 0 时按 FLevelPercent 占全部的百分比），
        /// 超出各级之和的没有等级。
        /// </summary>
        public static void Rank(Guid sortId)
        {
            DataTable sort = SortSolutionDB.Instance.GetEntityData(sortId.ToString());
            if (sort.Rows.Count == 0)
            {
                return;
            }
            DataTable results = SortResultDB.GetResults(sortId, DbUtils.GetInt32Value(sort.Rows[0]["FSortType"], 0),
                DbUtils.GetStringValue(sort.Rows[0]["FOrderBy"]));
            DataTable bands = SortSettingDB.GetBySort(sortId);
            int band = 0;
            int used = 0;
            for (int i = 0; i < results.Rows.Count; i++)
            {
                while (band < bands.Rows.Count && used >= BandSize(bands.Rows[band], results.Rows.Count))
                {
                    band++;
                    used = 0;
                }
                string levelName = band < bands.Rows.Count ? DbUtils.GetStringValue(bands.Rows[band]["FLevelName"]) : null;
                used++;
                SortResultDB.SetPlace(DbUtils.GetGuidValue(results.Rows[i]["FID"]), i + 1, levelName);
            }
        }

        private static int BandSize(DataRow band, int count)
        {
            int size = DbUtils.GetInt32Value(band["FStyleNumber"], 0);
            return size > 0 ? size : (int)Math.Round(count * DbUtils.GetDecimalValue(band["FLevelPercent"], 0) / 100m, MidpointRounding.AwayFromZero);
        }

        private static int GetSortType(Guid sortId)
        {
            DataTable sort = SortSolutionDB.Instance.GetEntityData(sortId.ToString());
            return sort.Rows.Count == 0 ? 0 : DbUtils.GetInt32Value(sort.Rows[0]["FSortType"], 0);
        }
    }
}
