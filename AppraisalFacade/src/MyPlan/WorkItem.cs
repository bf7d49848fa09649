using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MyPlan
{
    /// <summary>
    /// 我的计划的工作项目（HM_EM_WorkItem）：属于一条过程管理记录（FPlanID），由执行人或其上级在表格中填写，
    /// 上级可下达（FIssueStatus 1）或撤销下达（0）；已下达的项目不能删除。
    /// </summary>
    public class WorkItem
    {
        /// <summary>
        /// 个人目标计划的表单（项目设置 HM_EM_MyPlanItem.FSchemaID）。
        /// </summary>
        private static readonly Guid PlanFormID = new Guid("245DB038-C567-49F4-9778-334003680F2F");

        /// <summary>
        /// 表格可以写入的字段（其余为 ID、名称或下达状态，由各操作写）。
        /// </summary>
        private static readonly string[] EditableFields = new string[] {
            "ItemCategory", "FItemName", "FObjectiveCode", "FObjectiveContent", "FObjectiveComment", "FWorkDesire",
            "FCompleteCondition", "FWorkProgress", "FWorkProgressPer", "FMainProblem", "FHighUpAdvice", "FPlanStartTime",
            "FPlanEndTime", "FRealStartTime", "FRealEndTime", "FPlanUseHours", "FRealUseHours", "FRemark" };

        /// <summary>
        /// 引用或引入到新计划时带过去的计划部分（完成情况、进度与上级建议不带）。
        /// </summary>
        private static readonly string[] PlanFields = new string[] {
            "ItemCategory", "FItemName", "FObjectiveCode", "FObjectiveContent", "FObjectiveComment", "FWorkDesire",
            "FPlanStartTime", "FPlanEndTime", "FPlanUseHours", "FRemark", "FRefObjId" };

        #region 查询

        /// <summary>
        /// 计划的工作项目，按顺序；另有 FExecutorName、FRegisterName、FIssuerName、FIssueStatusName、
        /// ItemCategoryName（_CHT、_EN）、ProcessName（进度状态，_CHT、_EN）与 FSelected（0）。
        /// </summary>
        public static DataTable GetWorkItemByPlanID(Guid planId)
        {
            return WithStatusName(WorkItemDB.GetByPlan(planId, Guid.Empty));
        }

        /// <summary>
        /// 计划中与某个目标（FRefObjId）相关的工作项目。
        /// </summary>
        public static DataTable GetWorkItemByPlanID(Guid planId, string objId)
        {
            return WithStatusName(WorkItemDB.GetByPlan(planId, new Guid(objId)));
        }

        /// <summary>
        /// 以逗号分隔的工作项目中是否有下达状态为 status 的。
        /// </summary>
        public static bool IsIssured(string itemIds, int status)
        {
            foreach (Guid id in SplitIds(itemIds))
            {
                DataTable item = WorkItemDB.Instance.GetEntityData(id.ToString());
                if (item.Rows.Count > 0 && DbUtils.GetInt32Value(item.Rows[0]["FIssueStatus"], 0) == status)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 以逗号分隔的工作项目是否都能删除（都未下达）。
        /// </summary>
        public static bool IsDeleteWorkItem(string itemIds)
        {
            return !IsIssured(itemIds, 1);
        }

        /// <summary>
        /// 执行人在上一期间的计划中是否有工作项目。
        /// </summary>
        public static bool HasLastPlan(Guid lastPeriodId, Guid executorId)
        {
            Guid lastPlan = WorkItemDB.GetPlanId(executorId, lastPeriodId);
            return lastPlan != Guid.Empty && WorkItemDB.GetItems(lastPlan).Rows.Count > 0;
        }

        #endregion

        #region 填写

        /// <summary>
        /// 保存表格中改动的行：otherParameter 为 { 执行人 ID, 当前操作的员工 ID, 行过滤条件 }，只保存满足过滤条件
        /// （项目名称等不为空）的行；没有 FID 的行是新项目。fieldText 为表格的字段（以 '|' 分隔），只写其中可编辑的字段。
        /// 执行人本人改动时记 FModifyTime，别人（上级）改动时记 FHighUpModifyTime。
        /// </summary>
        public static void ModifyWorkItemData(DataTable modifyTable, string fieldText, Guid planId, string[] otherParameter)
        {
            Guid executorId = new Guid(otherParameter[0]);
            Guid operatorId = new Guid(otherParameter[1]);
            string[] fields = ("|" + fieldText + "|").Split('|');
            DataTable items = WorkItemDB.GetItems(planId);
            int sequence = NextSequence(items);
            foreach (DataRow changed in modifyTable.Select(otherParameter[2]))
            {
                string id = DbUtils.GetStringValue(changed["FID"]).Trim();
                DataRow item = id == "" ? null : items.Rows.Find(new Guid(id));
                if (item == null)
                {
                    item = NewItem(items, id == "" ? Guid.NewGuid() : new Guid(id), planId, executorId, operatorId, sequence++);
                }
                foreach (string field in EditableFields)
                {
                    if (Array.IndexOf(fields, field) >= 0 && modifyTable.Columns.Contains(field))
                    {
                        SetValue(item, field, DbUtils.GetStringValue(changed[field]).Trim());
                    }
                }
                item[executorId == operatorId ? "FModifyTime" : "FHighUpModifyTime"] = DateTime.Now;
            }
            WorkItemDB.Instance.Save(items);
        }

        /// <summary>
        /// 删除以逗号分隔的工作项目中未下达的（连同其子项目）；已下达的保留。
        /// </summary>
        public static void DeleteWorkItemData(string itemIds)
        {
            foreach (Guid id in SplitIds(itemIds))
            {
                if (!IsIssured(id.ToString(), 1))
                {
                    WorkItemDB.DeleteChildren(id);
                    WorkItemDB.Instance.Delete(id.ToString());
                }
            }
        }

        /// <summary>
        /// 禁用以逗号分隔的工作项目（FDisabled 1）。
        /// </summary>
        public static void DeactivateObject(string itemIds)
        {
            foreach (Guid id in SplitIds(itemIds))
            {
                WorkItemDB.SetDisabled(id, 1);
            }
        }

        /// <summary>
        /// 在计划中为执行人新建空的工作项目，ID 以逗号分隔给出。
        /// </summary>
        public static void CreatePlanItem(string itemIds, Guid planId, Guid executorId)
        {
            DataTable items = WorkItemDB.GetItems(planId);
            int sequence = NextSequence(items);
            foreach (Guid id in SplitIds(itemIds))
            {
                NewItem(items, id, planId, executorId, executorId, sequence++);
            }
            WorkItemDB.Instance.Save(items);
        }

        /// <summary>
        /// 删除以逗号分隔的工作项目的子项目（以前引入的其他目标）。
        /// </summary>
        public static void DeleteChildItem(string itemIds)
        {
            foreach (Guid id in SplitIds(itemIds))
            {
                WorkItemDB.DeleteChildren(id);
            }
        }

        /// <summary>
        /// 把一个目标引入以逗号分隔的工作项目：flag 0 时写入项目本身（第一个目标），否则在每个项目下新建一个写有该目标的子项目。
        /// </summary>
        public static void LeadinPlan(string itemIds, Guid objectiveId, string code, string content, string comment, int flag)
        {
            foreach (Guid id in SplitIds(itemIds))
            {
                DataTable table = WorkItemDB.Instance.GetEntityData(id.ToString());
                if (table.Rows.Count == 0)
                {
                    continue;
                }
                DataRow item = table.Rows[0];
                if (flag != 0)
                {
                    DataRow parent = item;
                    item = NewItem(table, Guid.NewGuid(), DbUtils.GetGuidValue(parent["FPlanID"]), DbUtils.GetGuidValue(parent["FExecutorID"]),
                        DbUtils.GetGuidValue(parent["FRegisterID"]), DbUtils.GetInt32Value(parent["FSequence"], 0));
                    item["FParentId"] = id;
                    item["FItemName"] = parent["FItemName"];
                }
                item["FRefObjId"] = objectiveId;
                item["FObjectiveCode"] = code;
                item["FObjectiveContent"] = content;
                item["FObjectiveComment"] = comment;
                WorkItemDB.Instance.Save(table);
            }
        }

        #endregion

        #region 引用与引入

        /// <summary>
        /// 把上一期间计划的工作项目（计划部分）引入执行人本期间的计划；本期间还没有计划时新建。
        /// </summary>
        public static void ImportLastPlan(Guid periodId, Guid lastPeriodId, Guid executorId)
        {
            Guid lastPlan = WorkItemDB.GetPlanId(executorId, lastPeriodId);
            if (lastPlan == Guid.Empty)
            {
                return;
            }
            CopyInto(WorkItemDB.GetItems(lastPlan), PlanOf(executorId, periodId), executorId);
        }

        /// <summary>
        /// 把以逗号分隔的（别人的）工作项目（计划部分）引用到执行人本期间的计划；本期间还没有计划时新建。
        /// </summary>
        public static void ImportPlan(string itemIds, Guid periodId, Guid executorId)
        {
            DataTable sources = null;
            foreach (Guid id in SplitIds(itemIds))
            {
                DataTable item = WorkItemDB.Instance.GetEntityData(id.ToString());
                if (sources == null)
                {
                    sources = item;
                }
                else
                {
                    sources.Merge(item);
                }
            }
            if (sources != null)
            {
                CopyInto(sources, PlanOf(executorId, periodId), executorId);
            }
        }

        #endregion

        #region 下达

        /// <summary>
        /// 下达（issuerId 为下达人）或撤销下达（issuerId 为 Guid.Empty）以逗号分隔的工作项目。
        /// </summary>
        public static void IssurePlan(string itemIds, Guid issuerId)
        {
            foreach (Guid id in SplitIds(itemIds))
            {
                WorkItemDB.SetIssue(id, issuerId);
            }
        }

        /// <summary>
        /// 下达（issureType "1"）或撤销下达（"0"）通知的正文：计划中执行人处于该下达状态的工作项目，
        /// 列为表单中工作项目表格显示的项目。
        /// </summary>
        public static string BuildOutPutTableForMessage(Guid planId, Guid executorId, string issureType)
        {
            string names = "";
            string codes = "";
            string widths = "";
            MyPlanItemSetting.GetAllItemField(PlanFormID, "HM_EM_WorkItem", ref names, ref codes, ref widths);
            string[] fieldNames = names.Split('|');
            string[] fieldCodes = codes.Split('|');
            StringBuilder html = new StringBuilder("<table border='1' cellspacing='0' cellpadding='2'><tr>");
            foreach (string name in fieldNames)
            {
                html.Append("<td><b>").Append(Encode(name)).Append("</b></td>");
            }
            html.Append("</tr>");
            int status = issureType == "1" ? 1 : 0;
            foreach (DataRow item in GetWorkItemByPlanID(planId).Rows)
            {
                if (DbUtils.GetGuidValue(item["FExecutorID"]) != executorId || DbUtils.GetInt32Value(item["FIssueStatus"], 0) != status)
                {
                    continue;
                }
                html.Append("<tr>");
                foreach (string code in fieldCodes)
                {
                    html.Append("<td>").Append(Encode(DisplayValue(item, code))).Append("&nbsp;</td>");
                }
                html.Append("</tr>");
            }
            return html.Append("</table>").ToString();
        }

        /// <summary>
        /// 改写一条还未读的通知（主题与正文），并作为新的通知（今天收到、未读）。
        /// </summary>
        public static void updateMessage(Guid id, string subject, string body)
        {
            WorkItemDB.UpdateMessage(id, subject, body, DateTime.Now);
        }

        #endregion

        #region 私有

        private static DataTable WithStatusName(DataTable items)
        {
            items.Columns.Add("FIssueStatusName", typeof(string));
            items.Columns.Add("FSelected", typeof(int));
            foreach (DataRow item in items.Rows)
            {
                item["FIssueStatusName"] = DbUtils.GetInt32Value(item["FIssueStatus"], 0) == 1
                    ? HRResource.GetResource("已下达", "009036040085")
                    : HRResource.GetResource("未下达", "009036040086");
                item["FSelected"] = 0;
            }
            return items;
        }

        private static DataRow NewItem(DataTable items, Guid id, Guid planId, Guid executorId, Guid registerId, int sequence)
        {
            DataRow item = items.NewRow();
            item["FID"] = id;
            item["FPlanID"] = planId;
            item["FExecutorID"] = executorId;
            item["FRegisterID"] = registerId;
            item["FIssueStatus"] = 0;
            item["FDisabled"] = 0;
            item["FSequence"] = sequence;
            items.Rows.Add(item);
            return item;
        }

        private static int NextSequence(DataTable items)
        {
            int sequence = 0;
            foreach (DataRow item in items.Rows)
            {
                sequence = Math.Max(sequence, DbUtils.GetInt32Value(item["FSequence"], 0));
            }
            return sequence + 1;
        }

        /// <summary>
        /// 表格中的文本按列的类型写入；空文本为空值。
        /// </summary>
        private static void SetValue(DataRow item, string field, string text)
        {
            Type type = item.Table.Columns[field].DataType;
            if (text == "")
            {
                item[field] = DBNull.Value;
            }
            else if (type == typeof(Guid))
            {
                item[field] = new Guid(text);
            }
            else if (type == typeof(DateTime))
            {
                item[field] = DateTime.Parse(text);
            }
            else if (type == typeof(decimal))
            {
                item[field] = decimal.Parse(text);
            }
            else
            {
                item[field] = text;
            }
        }

        /// <summary>
        /// 执行人某期间的过程管理记录（计划）ID；没有时为执行人新建一条。
        /// </summary>
        private static Guid PlanOf(Guid executorId, Guid periodId)
        {
            Guid planId = WorkItemDB.GetPlanId(executorId, periodId);
            if (planId != Guid.Empty)
            {
                return planId;
            }
            Employee executor = Employee.GetEmployee(executorId);
            MyPlanPeriod period = new MyPlanPeriod(periodId);
            ProcessManager manager = new ProcessManager();
            manager.Initial(executor, executor.User);
            return manager.CreateRecord(period.FStartTime, period.FEndTime, periodId).RecordID;
        }

        /// <summary>
        /// 把工作项目的计划部分复制为执行人在 planId 中的新项目（未下达）。
        /// </summary>
        private static void CopyInto(DataTable sources, Guid planId, Guid executorId)
        {
            DataTable items = WorkItemDB.GetItems(planId);
            int sequence = NextSequence(items);
            foreach (DataRow source in sources.Rows)
            {
                DataRow item = NewItem(items, Guid.NewGuid(), planId, executorId, executorId, sequence++);
                foreach (string field in PlanFields)
                {
                    item[field] = source[field];
                }
            }
            WorkItemDB.Instance.Save(items);
        }

        private static string DisplayValue(DataRow item, string code)
        {
            switch (code.Trim().ToUpper())
            {
                case "FEXECUTORID":
                    return DbUtils.GetStringValue(item["FExecutorName"]);
                case "FREGISTERID":
                    return DbUtils.GetStringValue(item["FRegisterName"]);
                case "FISSUERID":
                    return DbUtils.GetStringValue(item["FIssuerName"]);
                case "FISSUESTATUS":
                    return DbUtils.GetStringValue(item["FIssueStatusName"]);
                case "ITEMCATEGORY":
                    return DbUtils.GetStringValue(item["ItemCategoryName"]);
                case "FWORKPROGRESS":
                    return DbUtils.GetStringValue(item["ProcessName"]);
                default:
                    return item.Table.Columns.Contains(code) ? Convert.ToString(item[code]) : "";
            }
        }

        private static string Encode(string text)
        {
            return System.Web.HttpUtility.HtmlEncode(text);
        }

        private static Guid[] SplitIds(string ids)
        {
            string[] parts = (ids ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Guid[] answer = new Guid[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                answer[i] = new Guid(parts[i].Trim());
            }
            return answer;
        }

        #endregion
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess;

    /// <summary>
    /// 我的计划的工作项目（HM_EM_WorkItem）。
    /// </summary>
    public class WorkItemDB : EntityDB
    {
        public static readonly WorkItemDB Instance = new WorkItemDB();

        private WorkItemDB() : base("HM_EM_WorkItem", "FID")
        {
        }

        /// <summary>
        /// 计划的工作项目（objectiveId 不为空时只取与该目标相关的），按顺序，带人员与代码的名称。
        /// </summary>
        public static DataTable GetByPlan(Guid planId, Guid objectiveId)
        {
            string sql = "SELECT W.*, E.Name AS FExecutorName, R.Name AS FRegisterName, I.Name AS FIssuerName, " +
                "C.FName AS ItemCategoryName, C.FName_CHT AS ItemCategoryName_CHT, C.FName_EN AS ItemCategoryName_EN, " +
                "P.FName AS ProcessName, P.FName_CHT AS ProcessName_CHT, P.FName_EN AS ProcessName_EN FROM HM_EM_WorkItem W " +
                "LEFT JOIN HM_Employees E ON E.EM_ID = W.FExecutorID LEFT JOIN HM_Employees R ON R.EM_ID = W.FRegisterID " +
                "LEFT JOIN HM_Employees I ON I.EM_ID = W.FIssuerId LEFT JOIN HR_Base_PublicCode C ON C.FID = W.ItemCategory " +
                "LEFT JOIN HR_Base_PublicCode P ON P.FID = W.FWorkProgress WHERE W.FPlanID = ?";
            DataTable dataTable;
            if (objectiveId == Guid.Empty)
            {
                DbUtils.RunSelectCommand(sql + " ORDER BY W.FSequence", out dataTable,
                    DbUtils.MakeGuidInParam("FPlanID", planId));
            }
            else
            {
                DbUtils.RunSelectCommand(sql + " AND W.FRefObjId = ? ORDER BY W.FSequence", out dataTable,
                    DbUtils.MakeGuidInParam("FPlanID", planId),
                    DbUtils.MakeGuidInParam("FRefObjId", objectiveId));
            }
            return dataTable;
        }

        /// <summary>
        /// 计划的工作项目（只有本表的列，可交给 Save），以 FID 为主键。
        /// </summary>
        public static DataTable GetItems(Guid planId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM HM_EM_WorkItem WHERE FPlanID = ? ORDER BY FSequence", out dataTable,
                DbUtils.MakeGuidInParam("FPlanID", planId));
            dataTable.TableName = "HM_EM_WorkItem";
            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["FID"] };
            return dataTable;
        }

        /// <summary>
        /// 执行人在某个过程管理期间的（未删除的）记录 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetPlanId(Guid executorId, Guid periodId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
                "SELECT RecordID FROM HM_EM_ProcessManage WHERE DeletedFlag = 0 AND ExecutorID = ? AND MyPeriodID = ?",
                DbUtils.MakeGuidInParam("ExecutorID", executorId),
                DbUtils.MakeGuidInParam("MyPeriodID", periodId)));
        }

        public static void DeleteChildren(Guid parentId)
        {
            DbUtils.RunCommand("DELETE FROM HM_EM_WorkItem WHERE FParentId = ?", DbUtils.MakeGuidInParam("FParentId", parentId));
        }

        public static void SetDisabled(Guid id, int disabled)
        {
            DbUtils.RunCommand("UPDATE HM_EM_WorkItem SET FDisabled = ? WHERE FID = ?",
                DbUtils.MakeInt32InParam("FDisabled", disabled),
                DbUtils.MakeGuidInParam("FID", id));
        }

        /// <summary>
        /// 下达（issuerId 不为空：状态 1，记下达人与时间）或撤销下达（状态 0，清除下达人与时间）。
        /// </summary>
        public static void SetIssue(Guid id, Guid issuerId)
        {
            if (issuerId == Guid.Empty)
            {
                DbUtils.RunCommand("UPDATE HM_EM_WorkItem SET FIssueStatus = 0, FIssuerId = NULL, FIssueTime = NULL WHERE FID = ?",
                    DbUtils.MakeGuidInParam("FID", id));
                return;
            }
            DbUtils.RunCommand("UPDATE HM_EM_WorkItem SET FIssueStatus = 1, FIssuerId = ?, FIssueTime = ? WHERE FID = ?",
                DbUtils.MakeGuidInParam("FIssuerId", issuerId),
                DbUtils.MakeDateTimeInParam("FIssueTime", DateTime.Now),
                DbUtils.MakeGuidInParam("FID", id));
        }

        public static void UpdateMessage(Guid id, string subject, string body, DateTime recDate)
        {
            DbUtils.RunCommand("UPDATE MS_Message SET Subject = ?, Body = ?, RecDate = ?, IsRead = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("Subject", subject, 500),
                DbUtils.MakeTextInParam("Body", body),
                DbUtils.MakeDateTimeInParam("RecDate", recDate),
                DbUtils.MakeBitInParam("IsRead", false),
                DbUtils.MakeGuidInParam("ID", id));
        }
    }
}
