using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核结果汇总（AP_Gather）：考核对象在周期内的目标得分、调查得分和总分
    /// （总分 = 目标权重 × 目标得分 + 调查权重 × 调查得分），以及考核等级。
    /// </summary>
    public class AppraiseGather
    {
        /// <summary>
        /// 考核对象在周期内的汇总 ID；尚未汇总（周期未启动）时为空串。
        /// </summary>
        public static string GetGatherId(Guid performerId, Guid periodId)
        {
            DataTable table = AppraiseGatherDB.GetGather(periodId, performerId);
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0]["ID"].ToString();
        }

        /// <summary>
        /// 考核对象在周期内的汇总结果：ObjectiveScore、SurveyScore、TotalScore、AppraiseLevel、AppraiseLevelId 等。
        /// </summary>
        public static DataTable GetResult(Guid periodId, Guid performerId)
        {
            return AppraiseGatherDB.GetGather(periodId, performerId);
        }

        /// <summary>
        /// 周期内要录入绩效等级的考核对象（performerIds 以逗号分隔）的考核结果：ID、OrgName、position、PerformerName、OrgFullName、
        /// PrincipalName、TargetScore、AppraiseLevel、Periodid、PerformerId、IsNotCanViewLevel。下拉选择等级时 AppraiseLevel 为等级 ID。
        /// 按 sortIndex（0 目标总分，1 绩效等级，2 组织单元）与 sortFlag（ASC/DESC）排列。
        /// </summary>
        public static DataTable GetNeedInputLevelPerformers(Guid periodId, string performerIds, ExamTypeEnum examType, int sortIndex, string sortFlag,
            AppraiseLevelInputModeEnum inputMode)
        {
            DataTable table = AppraiseGatherDB.GetLevelInputs(periodId, PerformerSql.ParseIds(performerIds), sortIndex, sortFlag);
            table.Columns.Add("OrgName", typeof(string));
            table.Columns.Add("position", typeof(string));
            table.Columns.Add("PerformerName", typeof(string));
            table.Columns.Add("IsNotCanViewLevel", typeof(int));
            foreach (DataRow row in table.Rows)
            {
                row["OrgName"] = row["UnitName"];
                row["position"] = row["PositionName"];
                row["PerformerName"] = row["Name"];
                if (inputMode != AppraiseLevelInputModeEnum.InputedByUser)
                {
                    row["AppraiseLevel"] = row["AppraiseLevelId"] == DBNull.Value ? string.Empty : row["AppraiseLevelId"].ToString();
                }
                row["IsNotCanViewLevel"] = 0; // 推断：录入人都可看到等级
            }
            return table;
        }

        /// <summary>
        /// 保存考核表的评定结果区：blockInfo 为“等级$等级ID|本人确认|上级确认|确认日期”，后三项记入考核对象在周期内的考核结果
        /// （等级本身由 SaveAppraiseLevel 保存）。
        /// </summary>
        public static void SaveAppraiseLevelBlock(string blockInfo, Guid performerId, Guid periodId)
        {
            string[] parts = blockInfo.Split('|'); // 推断：第 2-4 项为本人确认、上级确认、确认日期（页面的 FSelfAffirm、FSuperiorAffirm 与日期）
            AppraiseGatherDB.SetAffirm(periodId, performerId, parts.Length > 1 ? parts[1] : string.Empty,
                parts.Length > 2 ? parts[2] : string.Empty, parts.Length > 3 ? parts[3] : string.Empty);
        }

        /// <summary>
        /// 保存绩效等级：gatherIds、levels（等级名）与 levelIds（等级 ID，可为 null）以 splitFlag 分隔、一一对应。
        /// </summary>
        public static void SaveAppraiseLevel(string gatherIds, string levels, string levelIds, char splitFlag, Guid modifierId)
        {
            string[] ids = gatherIds.Split(splitFlag);
            string[] names = (levels ?? string.Empty).Split(splitFlag);
            string[] levelIdList = levelIds == null ? new string[0] : levelIds.Split(splitFlag);
            for (int i = 0; i < ids.Length; i++)
            {
                Guid gatherId;
                if (!Guid.TryParse(ids[i].Trim(), out gatherId))
                {
                    continue;
                }
                Guid levelId;
                IDbDataParameter levelParam = i < levelIdList.Length && Guid.TryParse(levelIdList[i].Trim(), out levelId)
                    ? DbUtils.MakeGuidInParam("AppraiseLevelId", levelId) : DbUtils.MakeGuidInParam("AppraiseLevelId");
                AppraiseGatherDB.SetAppraiseLevel(gatherId, i < names.Length ? names[i] : string.Empty, levelParam);
            }
        }
    }
}
