using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标的查询、下级目标，及目标的负责人、下达人（考核方案 AP_Solution_Employee：FType 0 组织单元负责人，1 目标下达人）。
    /// </summary>
    public partial class Objective
    {
        #region 查询

        /// <summary>
        /// 目标查询（ObjectiveSearchDetail、ObjectiveRelateView、ClientGetData）：filter 为页面拼好的条件（以 " and " 开头，
        /// 别名 A 目标、C 指标类别、D 员工主职、H 方案、L 汇总周期），order 为排序子句（空时按编码）；
        /// examType 为页面的考核级别（"2" 职位级时页面以 D.PositionID 过滤），查询总带着 D 的连接。
        /// 列：A.*、FullName、EmpName、UnitName、PositionName、GatherPeriodName、SolutionName、Point、
        /// ObjectiveWeight（按权重为“20%”，按分值为“20/100”）、IsSendDownString、IsAppraisalString、CompetencyLeveName。
        /// </summary>
        public static DataTable GetObjectiveList_ObjectiveSearch(string filter, string order, string examType)
        {
            DataTable table = ObjectiveListDB.Search(filter, order);
            AddDisplayColumns(table);
            return table;
        }

        /// <summary>
        /// 加上权重与是否下达、是否考核的显示列。
        /// </summary>
        private static void AddDisplayColumns(DataTable table)
        {
            string yes = HRResource.GetResource("是", "009004026723");
            string no = HRResource.GetResource("否", "009004025588");
            table.Columns.Add("ObjectiveWeight", typeof(string));
            table.Columns.Add("IsSendDownString", typeof(string));
            table.Columns.Add("IsAppraisalString", typeof(string));
            table.Columns.Add("CompetencyLeveName", typeof(string));
            foreach (DataRow row in table.Rows)
            {
                decimal weight = DbUtils.GetDecimalValue(row["Weight"], 0);
                row["ObjectiveWeight"] = DbUtils.GetInt32Value(row["ObjectiveWeightType"], 0) == (int)ObjectiveWeightEnum.Weight
                    ? weight.ToString("0.00") + "%"
                    : weight.ToString("0.00") + "/" + DbUtils.GetDecimalValue(row["MaxScore"], 0).ToString("0.00");
                row["IsSendDownString"] = DbUtils.GetBooleanValue(row["IsSendDown"], false) ? yes : no;
                row["IsAppraisalString"] = DbUtils.GetBooleanValue(row["IsAppraisal"], false) ? yes : no;
                row["CompetencyLeveName"] = string.Empty;
            }
        }

        /// <summary>
        /// 目标的下级目标（AP_Objective 的行，FParentID 为 parentId），按编码。
        /// </summary>
        public static DataTable GetChildObjectiveList(Guid parentId)
        {
            return ObjectiveListDB.GetChildren(parentId);
        }

        /// <summary>
        /// 员工可查看目标的组织单元树（ObjectiveSearchList）：主职所在单元（IsUpUnit 1，树根）及其全部下级单元（IsUpUnit 0）；
        /// 列 ID、NAME、FULLNAME、ACode（单元编码，下级为上级编码加“.”）。
        /// </summary>
        public static DataTable GetUnitListByEmid(string emid)
        {
            DataTable result = NewUnitTable();
            foreach (DataRow unit in ObjectiveListDB.GetUnitsOfEmployee(new Guid(emid), true).Rows)
            {
                string code = unit["ACode"].ToString();
                foreach (DataRow row in ObjectiveListDB.GetUnitAndDescendants(code).Rows)
                {
                    if (result.Select("ID = '" + row["ID"] + "'").Length == 0)
                    {
                        AddUnitRow(result, row, row["ACode"].ToString() == code ? 1 : 0);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 员工兼职所在的组织单元（IsUpUnit 0，upUnitCode 为上级单元编码）及其上级单元（IsUpUnit 1）；列同 GetUnitListByEmid。
        /// </summary>
        public static DataTable GetJianZhiUnitListByEmid(string emid)
        {
            DataTable result = NewUnitTable();
            foreach (DataRow unit in ObjectiveListDB.GetUnitsOfEmployee(new Guid(emid), false).Rows)
            {
                string code = unit["ACode"].ToString();
                int dot = code.LastIndexOf('.');
                string upCode = dot > 0 ? code.Substring(0, dot) : string.Empty;
                DataRow added = AddUnitRow(result, unit, 0);
                added["upUnitCode"] = upCode;
                if (upCode.Length > 0 && result.Select("ACode = '" + upCode.Replace("'", "''") + "'").Length == 0)
                {
                    foreach (DataRow up in ObjectiveListDB.GetUnitByCode(upCode).Rows)
                    {
                        AddUnitRow(result, up, 1);
                    }
                }
            }
            return result;
        }

        private static DataTable NewUnitTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(Guid));
            table.Columns.Add("NAME", typeof(string));
            table.Columns.Add("FULLNAME", typeof(string));
            table.Columns.Add("ACode", typeof(string));
            table.Columns.Add("IsUpUnit", typeof(int));
            table.Columns.Add("upUnitCode", typeof(string));
            return table;
        }

        private static DataRow AddUnitRow(DataTable table, DataRow unit, int isUpUnit)
        {
            DataRow row = table.NewRow();
            row["ID"] = unit["ID"];
            row["NAME"] = unit["NAME"];
            row["FULLNAME"] = unit["FULLNAME"];
            row["ACode"] = unit["ACode"];
            row["IsUpUnit"] = isUpUnit;
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// 员工作为直接上级或指定下达人可制定目标的考核对象（EName、EID、PName），即 F7 员工目标的“直接主管”查询。
        /// </summary>
        public static DataTable GetEmpPerformer(string emid)
        {
            return F7EmployeeObjective.GetEmpPerformer(emid);
        }


        /// <summary>
        /// 按周期选目标（ObjectiveSelectByName）：periodIds 为以“,”分隔的周期 ID；每个上级目标一行（IsParent 为“-”），
        /// 其下级目标紧随其后；列 CategoryName、IsParent、Content、IsChecked（“0”，页面按已选的勾上）。
        /// </summary>
        public static DataTable GetObjectiveByPeriodIds(string periodIds)
        {
            DataTable result = new DataTable();
            foreach (string column in new string[] { "CategoryName", "IsParent", "Content", "IsChecked" })
                result.Columns.Add(column, typeof(string));
            string[] ids = periodIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            DataTable objectives = ObjectiveListDB.GetByPeriods(Array.ConvertAll(ids, id => new Guid(id.Trim())));
            foreach (DataRow parent in objectives.Select("FParentID IS NULL"))
            {
                result.Rows.Add(parent["CategoryName"].ToString(), "-", parent["Content"].ToString(), "0");
                foreach (DataRow child in objectives.Select("FParentID = '" + parent["ID"] + "'"))
                    result.Rows.Add(child["CategoryName"].ToString(), "", child["Content"].ToString(), "0");
            }
            return result;
        }
        #endregion

        #region 负责人与下达人

        /// <summary>
        /// 考核对象在方案中的负责人：方案为它指定的组织单元负责人（FType 0）中的第一位；
        /// 未指定而考核对象是员工时，为其直接上级（主职的上级职位上的员工）；都没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetPrincipalId(Guid solutionId, Guid performerId)
        {
            Guid principal = SolutionPerformerDB.GetNamedEmployee(solutionId, performerId, 0);
            if (principal == Guid.Empty)
            {
                principal = ObjectiveListDB.GetDirectSuperior(performerId);
            }
            return principal;
        }

        /// <summary>
        /// 目标的考核对象在其周期所属方案中的负责人（见 GetPrincipalId(solutionId, performerId)）。
        /// </summary>
        public static Guid GetPrincipalId(Guid objectiveId)
        {
            Objective objective = GetObjective(objectiveId);
            if (objective == null)
            {
                return Guid.Empty;
            }
            return GetPrincipalId(Period.GetPeriod(objective.PeriodID).Solution.Id, objective.performerID);
        }

        /// <summary>
        /// 员工 employeeId 是否为方案 solutionId 为考核对象 performerId 指定的目标下达人（FType 1）。
        /// </summary>
        public static bool IsAssignSender(string performerId, string solutionId, string employeeId)
        {
            Guid employee = new Guid(employeeId);
            foreach (DataRow row in SolutionPerformerDB.GetSenders(new Guid(solutionId), new Guid(performerId), new Guid(performerId), false).Rows)
            {
                if (DbUtils.GetGuidValue(row["EM_ID"]) == employee)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 操作人与目标的关系：考核对象的负责人（直接上级）、指定的目标下达人，或其他人。
        /// </summary>
        public ObjectiveOperatorType CompareOperatorTypeNew(Employee actor)
        {
            if (actor == null)
            {
                return ObjectiveOperatorType.Other;
            }
            Guid solutionId = Period.GetPeriod(PeriodID).Solution.Id;
            if (GetPrincipalId(solutionId, performerID) == actor.ID)
            {
                return ObjectiveOperatorType.Principal;
            }
            if (IsAssignSender(performerID.ToString(), solutionId.ToString(), actor.ID.ToString()))
            {
                return ObjectiveOperatorType.Sender;
            }
            return ObjectiveOperatorType.Other;
        }

        /// <summary>
        /// 操作人是否为组织单元考核对象的负责人。
        /// </summary>
        public bool ActorIsPrincipalForUnit(Employee actor)
        {
            return actor != null && GetPrincipalId(Id) == actor.ID;
        }

        /// <summary>
        /// 目标的制定人类型：制定人是考核对象本人、其负责人或指定下达人时为 Manager，否则（HR 管理员代为制定）为 Admin。
        /// </summary>
        public ObjectiveCreatorType CreatorType
        {
            get
            {
                Guid creatorId = DbUtils.GetGuidValue(_row["CreatorID"]);
                if (creatorId == performerID)
                {
                    return ObjectiveCreatorType.Manager;
                }
                Guid solutionId = Period.GetPeriod(PeriodID).Solution.Id;
                if (GetPrincipalId(solutionId, performerID) == creatorId
                    || IsAssignSender(performerID.ToString(), solutionId.ToString(), creatorId.ToString()))
                {
                    return ObjectiveCreatorType.Manager;
                }
                return ObjectiveCreatorType.Admin;
            }
        }

        #endregion

        #region 制定与修改

        /// <summary>
        /// 以给定 ID 新建按必要程度设权重的目标（ObjectiveCreate；权重随后由 PeriodKPI.ReSetKpiWeightByObjectiveId 按必要程度算出）。
        /// </summary>
        public static void CreateObjectiveEssentiality(Guid objectiveId, string code, DateTime validFrom, DateTime validTo, Guid categoryId,
            decimal weight, string content, string comment, Guid creatorId, Guid performerId, bool sendDown, Guid periodId,
            Guid sendDownPerformerId, Guid dutyId, Guid kpiId, Guid competencyId, Guid ebbsObjectiveId, bool examed,
            Guid essentialityId, Guid refObjectiveId, int examType, string appraiser, string remark)
        {
            Create(objectiveId, code, validFrom, validTo, categoryId, weight, content, comment, creatorId, performerId, sendDown,
                periodId, sendDownPerformerId, dutyId, kpiId, competencyId, ebbsObjectiveId, examed, examType, refObjectiveId,
                Guid.Empty, 1, appraiser, remark, essentialityId);
        }

        /// <summary>
        /// 修改按必要程度设权重的目标（ObjectiveModify）：同 Update，并记下必要程度。
        /// </summary>
        public static void UpdateObjectiveEssentiality(Guid objectiveId, string code, DateTime validFrom, DateTime validTo, Guid categoryId,
            decimal weight, string content, string comment, bool sendDown, Guid essentialityId, Guid periodId, Guid sendDownPerformerId,
            Guid dutyId, Guid kpiId, Guid competencyId, Guid refObjectiveId, string appraiser, string remark)
        {
            Update(objectiveId, code, validFrom, validTo, categoryId, weight, content, comment, sendDown, periodId, sendDownPerformerId,
                dutyId, kpiId, competencyId, refObjectiveId, appraiser, remark);
            DataTable table = ObjectiveDB.Instance.GetEntityData(objectiveId.ToString());
            table.Rows[0]["EssentialityId"] = essentialityId;
            ObjectiveDB.Instance.Save(table);
        }

        /// <summary>
        /// 考核方案统一下达的周期指标生成目标（ClientGetData）：下达即生效（已下达，下达人为操作人），返回目标 ID。
        /// targetId 为指标或素质的 ID（记为 KPIID，BatchAppraiseIFrame 以它对应周期指标的 TargetId），isCanModify 为 false 时目标不能在执行中修改（IsRefSolution）。
        /// </summary>
        public static Guid Insert(DateTime validFrom, DateTime validTo, Guid categoryId, decimal weight, string content, string standard,
            DateTime createDate, Guid createBy, Guid performerId, bool isCanModify, bool isCanDelete, Guid periodId, Guid approver,
            Guid targetId, Guid showItemId, Guid formulaId, bool collectable, Guid essentialityId, string code, int examType,
            Guid parentId, int level)
        {
            DataTable table = ObjectiveDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row["ID"] = id;
            row["Code"] = code;
            row["ValidFrom"] = validFrom;
            row["ValidTo"] = validTo;
            row["ObjectiveCategoryID"] = categoryId;
            row["Weight"] = weight;
            row["Content"] = content;
            row["Comment"] = standard;
            row["CreateDataTime"] = createDate;
            row["CreatorID"] = createBy;
            row["PerformerID"] = performerId;
            row["IsCanModify"] = isCanModify;
            row["IsCanDelete"] = isCanDelete;
            row["PeriodID"] = periodId;
            row["ApproverID"] = approver;
            row["KPIID"] = targetId;
            row["ShowItemID"] = showItemId;
            row["FormulaID"] = formulaId;
            row["Collectable"] = collectable;
            row["EssentialityId"] = essentialityId;
            row["ExamType"] = examType;
            row["FParentID"] = parentId;
            row["FLevel"] = level;
            row["IsSendDown"] = true;
            row["SendDownPerformerID"] = createBy;
            row["IsAppraisal"] = false;
            table.Rows.Add(row);
            ObjectiveDB.Instance.Save(table);
            return id;
        }

        /// <summary>
        /// 目标由考核方案统一下达而不允许修改（Insert 时 isCanModify 为 false）。
        /// </summary>
        public bool IsRefSolution
        {
            get { return !DbUtils.GetBooleanValue(_row["IsCanModify"], true); }
        }

        /// <summary>
        /// 目标的必要程度；未设时为 Guid.Empty。
        /// </summary>
        public Guid EssentialityId
        {
            get { return DbUtils.GetGuidValue(_row["EssentialityId"]); }
        }

        /// <summary>
        /// 考核方案统一下达的指标是否已下达给考核对象（周期内有方案下达的目标）。
        /// </summary>
        public static bool HasCommonObjectiveSendDown(Guid performerId, Guid periodId)
        {
            return ObjectiveListDB.CountFromSolution(performerId, periodId) > 0;
        }

        /// <summary>
        /// 考核对象在周期内某指标类别下的目标数（页面据此编下一个目标编码）。
        /// </summary>
        public static int GetObjectiveCount(Guid periodId, Guid performerId, Guid categoryId)
        {
            return ObjectiveListDB.Count(periodId, performerId, categoryId);
        }

        /// <summary>
        /// 可为考核对象制定目标的考核方案（ObjectiveCreate）：考核对象（员工本人、其职位或组织单元）所在、未关闭的方案，按方案顺序。
        /// creatorId 为制定人（页面传入），不限定方案。
        /// </summary>
        public static ArrayList GetSolutionsList(Guid performerId, Guid creatorId)
        {
            return ToSolutions(ObjectiveListDB.GetSolutionsOfPerformers(new Guid[] { performerId }));
        }

        /// <summary>
        /// 组织单元考核对象所在、未关闭的考核方案（ObjectiveModify、ObjectiveList）；employeeId 为当前员工（页面传入），不限定方案。
        /// </summary>
        public static ArrayList GetSolutionByUnitID(string unitId, string employeeId)
        {
            return ToSolutions(ObjectiveListDB.GetSolutionsOfPerformers(new Guid[] { new Guid(unitId) }));
        }

        private static ArrayList ToSolutions(DataTable table)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                list.Add(Solution.GetSolution(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        /// <summary>
        /// 目标的考核对象在其周期所属方案中的负责人姓名（见 GetPrincipalName(periodId, performerId)）。
        /// </summary>
        public static string GetPrincipalName(Guid objectiveId)
        {
            Objective objective = GetObjective(objectiveId);
            return objective == null ? string.Empty : GetPrincipalName(objective.PeriodID, objective.performerID);
        }

        /// <summary>
        /// 周期内是否已有目标（有目标时不能再改评价分组的类型）。
        /// </summary>
        public static bool IsExistPeriod(Guid periodId)
        {
            return ObjectiveDB.Instance.Exist("PeriodID", periodId);
        }

        #endregion

        #region 方案与周期

        /// <summary>
        /// 目标的类别名称；未归类时为空串。
        /// </summary>
        public string ObjectiveCategoryName
        {
            get
            {
                ObjectiveCategory category = ObjectiveCategory;
                return category == null ? string.Empty : category.Name;
            }
        }

        /// <summary>
        /// 周期内的全部目标（Objective 的 ArrayList，按编码）。
        /// </summary>
        public static ArrayList GetObjectiveListByPeriod(Period period)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveListDB.GetByPeriod(period.Id).Rows)
            {
                list.Add(new Objective(row));
            }
            return list;
        }

        /// <summary>
        /// 周期内是否有不是由考核方案下达的（考核对象自建的）目标。
        /// </summary>
        public static bool IsExisNotRefSolution(Guid periodId)
        {
            foreach (DataRow row in ObjectiveListDB.GetByPeriod(periodId).Rows)
            {
                if (!new Objective(row).IsRefSolution)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 撤销考核方案对周期指标的下达：删除周期内由方案下达的目标（Insert 生成、不允许修改的）。
        /// </summary>
        public static void UnDoSender(Guid periodId)
        {
            foreach (DataRow row in ObjectiveListDB.GetByPeriod(periodId).Rows)
            {
                Objective objective = new Objective(row);
                if (objective.IsRefSolution)
                {
                    ObjectiveDB.Instance.Delete(objective.Id.ToString());
                }
            }
        }

        /// <summary>
        /// 评价分组的考核对象在周期内是否已有目标：默认分组（isDefault 为 "1"）的考核对象是不在其他分组中的，
        /// 其他分组为其成员（AP_GroupPerformer）；examType 为页面的考核级别。
        /// </summary>
        public static bool IsExistObjectiveInGroup(string isDefault, Guid groupId, Guid periodId, string examType)
        {
            return ObjectiveListDB.CountInGroup(isDefault == "1", groupId, periodId) > 0;
        }

        #endregion

        #region 目标列表与下达

        /// <summary>
        /// 是否下达的显示文字（是、否）。
        /// </summary>
        public string IsSendDownString
        {
            get { return IsSendDown ? HRResource.GetResource("是", "009004026723") : HRResource.GetResource("否", "009004025588"); }
        }

        /// <summary>
        /// 是否考核的显示文字（是、否）。
        /// </summary>
        public string IsAppraisalString
        {
            get { return IsAppraisal ? HRResource.GetResource("是", "009004026723") : HRResource.GetResource("否", "009004025588"); }
        }

        /// <summary>
        /// 权重的显示文字（ObjectiveList 的权重/目标分值列）：方案按权重考核时为“20.00%”，否则为分值“20.00”。
        /// </summary>
        public string NewWeightString
        {
            get
            {
                bool byWeight = Period.GetPeriod(PeriodID).Solution.ObjectiveWeightType == ObjectiveWeightEnum.Weight;
                return Weight.ToString("0.00") + (byWeight ? "%" : string.Empty);
            }
        }

        /// <summary>
        /// 下达目标，下达人为 sender。
        /// </summary>
        public void SendDownObjective(Employee sender)
        {
            _row["IsSendDown"] = true;
            _row["SendDownPerformerID"] = sender.ID;
            _row["SenderID"] = sender.ID;
            Update();
        }

        /// <summary>
        /// 撤销目标的下达。
        /// </summary>
        public static void CancelSendDownObjective(Guid objectiveId)
        {
            Objective objective = GetObjective(objectiveId);
            if (objective != null)
            {
                objective._row["IsSendDown"] = false;
                objective._row["SendDownPerformerID"] = DBNull.Value;
                objective.Update();
            }
        }

        /// <summary>
        /// 这些目标的考核对象在方案中指定的目标下达人（ObjectiveID、Sender_id）。
        /// </summary>
        public static DataTable GetSenderDataTable(string[] objectiveIds)
        {
            return ObjectiveListDB.GetSenders(ParseIds(string.Join(",", objectiveIds)).ToArray());
        }

        /// <summary>
        /// 员工的直接上级（emid）：任其主职的上级职位的员工。
        /// </summary>
        public static DataTable GetUpEmp(string performerId)
        {
            return ObjectiveListDB.GetSuperiors(new Guid(performerId));
        }

        /// <summary>
        /// 考核对象所在的考核方案中，managerId 为其负责人或指定下达人的方案。
        /// </summary>
        public static ArrayList GetSolutionsListAll(Guid performerId, Guid managerId)
        {
            ArrayList list = new ArrayList();
            foreach (Solution solution in GetSolutionsListAll(performerId))
            {
                if (IsManagerToPerformerInSolution(performerId, managerId, solution.Id, true))
                {
                    list.Add(solution);
                }
            }
            return list;
        }

        /// <summary>
        /// 考核对象在周期内某状态的目标（Objective 的 ArrayList，按编码）：status 为页面的状态文字
        /// “未下达”“已下达”“未考核”“已考核”，空串为全部。
        /// </summary>
        public static ArrayList GetObjectiveList(Guid performerId, Guid periodId, string status)
        {
            ArrayList list = new ArrayList();
            foreach (Objective objective in GetObjectiveList(performerId, periodId))
            {
                if (IsInStatus(objective, status))
                {
                    list.Add(objective);
                }
            }
            return list;
        }

        private static bool IsInStatus(Objective objective, string status)
        {
            if (string.IsNullOrEmpty(status))
                return true;
            if (status == HRResource.GetResource("未下达", "009036042700"))
                return !objective.IsSendDown;
            if (status == HRResource.GetResource("已下达", "009036042701"))
                return objective.IsSendDown;
            if (status == HRResource.GetResource("未考核", "009036042731"))
                return !objective.IsAppraisal;
            if (status == HRResource.GetResource("已考核", "009036042732"))
                return objective.IsAppraisal;
            return true;
        }

        /// <summary>
        /// 考核已结束的周期内考核对象某状态的目标（同 GetObjectiveList(performerId, periodId, status)）。
        /// </summary>
        public static ArrayList GetEmpObjectiveList(Guid performerId, Guid periodId, string status)
        {
            return GetObjectiveList(performerId, periodId, status);
        }

        /// <summary>
        /// 考核对象在多个周期（periodIds 以逗号分隔）内某状态的目标，按周期顺序。
        /// </summary>
        public static ArrayList GetEmpObjectiveList(Guid performerId, string status, string periodIds)
        {
            ArrayList list = new ArrayList();
            foreach (Guid periodId in ParseIds(periodIds))
            {
                list.AddRange(GetObjectiveList(performerId, periodId, status));
            }
            return list;
        }

        /// <summary>
        /// 已下达的下级目标是否分足了上级目标：每个已下达且有已下达下级目标的第一级目标，按权重考核时下级权重和须不小于 100，
        /// 按分值考核时下级分值和须不小于上级的分值。
        /// </summary>
        public static bool IsSubObjectCorrect(Guid periodId, Guid performerId)
        {
            bool byWeight = Period.GetPeriod(periodId).Solution.ObjectiveWeightType == ObjectiveWeightEnum.ByWeight;
            foreach (Objective parent in GetObjectiveList(performerId, periodId))
            {
                if (parent.Level != 1 || !parent.IsSendDown)
                {
                    continue;
                }
                decimal sum = 0;
                bool hasChild = false;
                foreach (DataRow row in GetChildObjectiveList(parent.Id).Rows)
                {
                    if (DbUtils.GetBooleanValue(row["IsSendDown"], false))
                    {
                        hasChild = true;
                        sum += DbUtils.GetDecimalValue(row["Weight"], 0);
                    }
                }
                if (hasChild && sum < (byWeight ? 100 : parent.Weight))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 其他页面的查询

        /// <summary>
        /// 这些目标（ids 以逗号分隔）的 ID、Code、Content、Comment，按编码。
        /// </summary>
        public static DataTable GetObjListByIds(string ids)
        {
            return ObjectiveListDB.GetByIds(ParseIds(ids).ToArray());
        }

        /// <summary>
        /// 考核对象在周期内第一级目标的权重（分值）合计。
        /// </summary>
        public static decimal GetObjectiveTotalWeightOfPerformer(Guid periodId, Guid performerId)
        {
            return GetTotailWeight(performerId, periodId);
        }

        /// <summary>
        /// 员工有目标的周期（PeriodID），使用中的方案在前。
        /// </summary>
        public static DataTable GetCurrentObjPeriods(Guid employeeId)
        {
            return ObjectiveListDB.GetPeriodsOfPerformer(employeeId);
        }

        /// <summary>
        /// 申诉页的目标：考核对象在方案 solutionId 的周期内的目标（ObjectiveID、Code、CategoryName、Content、Comment、Weight、Point）。
        /// </summary>
        public static DataTable GetObjectiveListForAppeal(Guid performerId, Guid solutionId, Guid periodId, int examType)
        {
            return ObjectiveListDB.GetForAppeal(performerId, solutionId, periodId);
        }

        /// <summary>
        /// 保存评分表中一行目标的小结：names 为列名（含 ID），values 为该行各列的值（页面为 SQL 文字双写了单引号）；
        /// 只写目标表中有的列。
        /// </summary>
        public static void SaveObjectSummary(System.Xml.XmlNodeList values, System.Xml.XmlNodeList names)
        {
            Guid id = Guid.Empty;
            for (int i = 0; i < names.Count && i < values.Count; i++)
            {
                if (names[i].InnerText.Equals("ID", StringComparison.OrdinalIgnoreCase))
                {
                    Guid.TryParse(values[i].InnerText, out id);
                }
            }
            DataTable table = ObjectiveDB.Instance.GetEntityData(id.ToString());
            if (table.Rows.Count == 0)
            {
                return;
            }
            for (int i = 0; i < names.Count && i < values.Count; i++)
            {
                string name = names[i].InnerText;
                if (table.Columns.Contains(name) && !name.Equals("ID", StringComparison.OrdinalIgnoreCase)
                    && table.Columns[name].DataType == typeof(string))
                {
                    table.Rows[0][name] = values[i].InnerText.Replace("''", "'");
                }
            }
            ObjectiveDB.Instance.Save(table);
        }

        #endregion

        #region 评分表

        /// <summary>
        /// 考核对象在周期内的目标（AP_Objective 的行），按编码。
        /// </summary>
        public static DataTable GetObjectives(Guid performerId, Guid periodId)
        {
            return ObjectiveDB.GetObjectives(performerId, periodId);
        }

        /// <summary>
        /// 可配置评分表的目标行（APObjectiveSummarize、AppraisalEvaluate）：A.* 与 ObjectiveCategoryName、EssentialityName，
        /// 按层次排列（上级后跟下级），并有 IsParent（第一级 1，下级 0）、Flag（层级）、rowkey（目标 ID）、num（行号）。
        /// </summary>
        public static DataTable GetObjectiveListForCustom(Guid performerId, Guid periodId)
        {
            DataTable table = GetObjectiveList(ObjectiveListDB.GetForCustom(performerId, periodId));
            table.Columns.Add("IsParent", typeof(int));
            table.Columns.Add("Flag", typeof(int));
            table.Columns.Add("rowkey", typeof(string));
            table.Columns.Add("num", typeof(int));
            int rowNo = 0;
            foreach (DataRow row in table.Rows)
            {
                int level = DbUtils.GetInt32Value(row["FLevel"], 1);
                row["IsParent"] = level == 1 ? 1 : 0;
                row["Flag"] = level;
                row["rowkey"] = row["ID"].ToString();
                row["num"] = ++rowNo;
            }
            return table;
        }


        /// <summary>
        /// 进行中的考核的目标，以历史目标（HistoryObjective 的 ArrayList）给出（ObjectiveAppraisalHistoryForm 的过程控制）。
        /// </summary>
        public static ArrayList GetProcessCtrolObjectiveList(Guid performerId, Guid periodId)
        {
            return HistoryObjective.FromObjectives(performerId, periodId);
        }

        /// <summary>
        /// 进行中的考核的评分节点，以历史评估活动（HistoryObjectiveActivity 的 ArrayList）给出，按节点先后。
        /// </summary>
        public static ArrayList GetProcessCtrolObjectiveActivityList(Guid performerId, Guid periodId)
        {
            return HistoryObjectiveActivity.FromActivities(performerId, periodId);
        }


        /// <summary>
        /// 批量评分的目标（BatchAppraiseIFrame）：周期内这些考核对象（empdt 的 id 列）的目标（AP_Objective 的行）。
        /// </summary>
        public static DataTable GetObjectiveDtByEmps(Guid periodId, DataTable employees)
        {
            return ObjectiveListDB.GetByPerformers(periodId, GuidsOf(employees, "id"));
        }

        /// <summary>
        /// 表中某列的 GUID（去重，空的不计）。
        /// </summary>
        internal static Guid[] GuidsOf(DataTable table, string column)
        {
            System.Collections.Generic.List<Guid> ids = new System.Collections.Generic.List<Guid>();
            foreach (DataRow row in table.Rows)
            {
                Guid id = DbUtils.GetGuidValue(row[column]);
                if (id != Guid.Empty && !ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
            return ids.ToArray();
        }

        #endregion
    }
}
