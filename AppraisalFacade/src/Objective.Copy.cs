using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标复制（ObjectiveCopy）：选中的目标复制给其他考核对象或其他周期。
    /// </summary>
    public partial class Objective
    {
        #region 目标复制

        /// <summary>
        /// 以逗号分隔的目标 ID（可带单引号）中的合法 GUID。
        /// </summary>
        private static List<Guid> ParseIds(string ids)
        {
            List<Guid> list = new List<Guid>();
            foreach (string part in (ids ?? string.Empty).Split(','))
            {
                Guid id;
                if (Guid.TryParse(part.Trim().Trim('\'').Trim(), out id) && !list.Contains(id))
                {
                    list.Add(id);
                }
            }
            return list;
        }

        /// <summary>
        /// 这些目标所在的周期：每个周期一行（列 periodId）。
        /// </summary>
        public static DataTable ObjectivePeriods(string ids)
        {
            return ObjectiveListDB.GetPeriodsOfObjectives(ParseIds(ids).ToArray());
        }

        /// <summary>
        /// 目标行按层次排列：每个第一级目标后跟它的下级目标（逐级），上级不在表中的目标排在最后；列不变。
        /// </summary>
        public static DataTable GetObjectiveList(DataTable objectives)
        {
            DataTable result = objectives.Clone();
            List<DataRow> rest = new List<DataRow>();
            foreach (DataRow row in objectives.Rows)
            {
                rest.Add(row);
            }
            foreach (DataRow row in objectives.Rows)
            {
                Guid parentId = DbUtils.GetGuidValue(row["FParentID"]);
                if (parentId == Guid.Empty || objectives.Select("ID = '" + parentId + "'").Length == 0)
                {
                    if (DbUtils.GetInt32Value(row["FLevel"], 1) <= 1)
                    {
                        AddWithChildren(result, row, rest);
                    }
                }
            }
            foreach (DataRow row in rest.ToArray())
            {
                AddWithChildren(result, row, rest);
            }
            return result;
        }

        private static void AddWithChildren(DataTable result, DataRow row, List<DataRow> rest)
        {
            if (!rest.Remove(row))
            {
                return;
            }
            result.ImportRow(row);
            Guid id = DbUtils.GetGuidValue(row["ID"]);
            foreach (DataRow child in rest.ToArray())
            {
                if (DbUtils.GetGuidValue(child["FParentID"]) == id)
                {
                    AddWithChildren(result, child, rest);
                }
            }
        }

        /// <summary>
        /// 复制目标给考核对象 performerId 的周期 periodId（有效期 validFrom..validTo，制定人 creatorId），返回新目标的 ID（逗号分隔）。
        /// isSendDown 时复制即下达（下达人 sendDownPerformerId）；withEssentiality 时带上必要程度（权重随后按必要程度重算）；
        /// 复制到其他周期时不再引用原周期的上级目标（RefObjID）。被复制的上级目标与下级目标保持上下级，上级未复制的下级成为第一级目标。
        /// </summary>
        public static string CopyObjective(string ids, DateTime validFrom, DateTime validTo, Guid creatorId, Guid performerId,
            bool isSendDown, Guid periodId, Guid sendDownPerformerId, bool withEssentiality, bool isSamePeriod)
        {
            List<Guid> source = ParseIds(ids);
            Dictionary<Guid, Guid> newIds = new Dictionary<Guid, Guid>();
            foreach (Guid id in source)
            {
                newIds[id] = Guid.NewGuid();
            }
            List<Objective> objectives = new List<Objective>();
            foreach (Guid id in source)
            {
                Objective objective = GetObjective(id);
                if (objective != null)
                {
                    objectives.Add(objective);
                }
            }
            // 上级先于下级建立
            objectives.Sort(delegate(Objective a, Objective b) { return a.Level.CompareTo(b.Level); });
            string result = string.Empty;
            foreach (Objective objective in objectives)
            {
                Guid parentId = Guid.Empty;
                int level = 1;
                if (objective.ParentID != Guid.Empty && newIds.ContainsKey(objective.ParentID))
                {
                    parentId = newIds[objective.ParentID];
                    level = objective.Level;
                }
                Guid newId = newIds[objective.Id];
                Objective copy = Create(newId, objective.Code, validFrom, validTo, objective.ObjectiveCategoryID, objective.Weight,
                    objective.Content, objective.Comment, creatorId, performerId, isSendDown, periodId,
                    isSendDown ? sendDownPerformerId : Guid.Empty, objective.DutyID, objective.KPIID, objective.CompetencyID,
                    DbUtils.GetGuidValue(objective._row["EBBSObjectiveID"]), false, (int)objective.ExamType,
                    isSamePeriod ? objective.RefObjID : Guid.Empty, parentId, level, objective.Appraiser, objective.Remark,
                    withEssentiality ? objective.EssentialityId : Guid.Empty);
                copy.FormulaID = objective.FormulaID;
                copy.Update();
                result += (result.Length == 0 ? string.Empty : ",") + newId;
            }
            return result;
        }

        /// <summary>
        /// 按必要程度复制前的检查：必要程度须属于目标周期所属方案的必要程度分组；返回可复制的目标 ID（逗号分隔），
        /// 不能复制的目标在 message 后追加说明。
        /// </summary>
        public static string CheckObjective(ref string message, string ids, Guid performerId, Guid periodId, bool isEmployee)
        {
            Guid groupId = Period.GetPeriod(periodId).Solution.EssentialityGroupId;
            string result = string.Empty;
            foreach (Guid id in ParseIds(ids))
            {
                Objective objective = GetObjective(id);
                if (objective == null)
                {
                    continue;
                }
                Guid essentialityId = objective.EssentialityId;
                if (essentialityId != Guid.Empty && new Essentiality(essentialityId).GroupId != groupId)
                {
                    message += "目标“" + objective.Content + "”的必要程度不属于目标周期所用的必要程度分组，不能复制！\\n";
                    continue;
                }
                result += (result.Length == 0 ? string.Empty : ",") + id;
            }
            return result;
        }

        /// <summary>
        /// 员工作为组织单元负责人（FType 0）或目标下达人（FType 1）可制定目标的组织单元考核对象：
        /// unitid、unitname、em_id（单元负责人）、emname。
        /// </summary>
        public static DataTable GetUnitPerformer(string emid)
        {
            return ObjectiveListDB.GetUnitPerformers(new Guid(emid));
        }

        /// <summary>
        /// 考核对象（EID 列）之一所在、未关闭，且目标权重方式与必要程度分组同所复制目标所在方案的考核方案（Solution 的 ArrayList）。
        /// </summary>
        public static ArrayList GetSolutionsByEmIds(DataTable performers, Employee currentEmployee, ObjectiveWeightEnum weightType,
            Guid essentialityGroupId)
        {
            return GetSolutionsFor(performers, "EID", weightType, essentialityGroupId);
        }

        /// <summary>
        /// 组织单元考核对象（unitid 列）之一所在的方案；条件同 GetSolutionsByEmIds。
        /// </summary>
        public static ArrayList GetSolutionsByUnitIds(DataTable performers, Employee currentEmployee, ObjectiveWeightEnum weightType,
            Guid essentialityGroupId)
        {
            return GetSolutionsFor(performers, "unitid", weightType, essentialityGroupId);
        }

        private static ArrayList GetSolutionsFor(DataTable performers, string column, ObjectiveWeightEnum weightType, Guid essentialityGroupId)
        {
            List<Guid> ids = new List<Guid>();
            foreach (DataRow row in performers.Rows)
            {
                Guid id = DbUtils.GetGuidValue(row[column]);
                if (id != Guid.Empty && !ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
            ArrayList list = new ArrayList();
            foreach (Solution solution in ToSolutions(ObjectiveListDB.GetSolutionsOfPerformers(ids.ToArray())))
            {
                if (solution.ObjectiveWeightType == weightType && solution.EssentialityGroupId == essentialityGroupId)
                {
                    list.Add(solution);
                }
            }
            return list;
        }

        /// <summary>
        /// 员工 managerId 在方案中是否为考核对象的负责人（直接上级、组织单元负责人）或指定的目标下达人。
        /// </summary>
        public static bool IsManagerToPerformerInSolution(Guid performerId, Guid managerId, Guid solutionId, bool isEmployee)
        {
            return GetPrincipalId(solutionId, performerId) == managerId
                || IsAssignSender(performerId.ToString(), solutionId.ToString(), managerId.ToString());
        }

        #endregion
    }
}
