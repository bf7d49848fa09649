using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核表中流程节点的显示项设置（APObjectiveProcActivitySet）：方案每个流程的每个节点有
    /// 期末评语（summary）、评分（point）、目标得分（result）三项，各有顺序、是否显示、自定义名称和备注；
    /// 没保存过的项取默认（与历史考核表 ObjectiveAppraisalHistoryCustomForm 的默认相同）。
    /// </summary>
    public class ProcessActivitySet
    {
        #region 字段

        private static readonly string[] Keys = { "summary", "point", "result" };
        private static readonly int[] DefaultIsShow = { 0, 1, 0 };
        private static readonly string[] DefaultNames = { "期末评语", "评分", "目标得分" };

        private readonly DataTable _table;
        private readonly DataRow _row;

        #endregion

        #region 构造

        /// <summary>
        /// 新的一项设置（ID 由调用者给）。
        /// </summary>
        public ProcessActivitySet()
        {
            _table = ProcessActivitySetDB.Instance.EmptyTable;
            _row = _table.NewRow();
            _table.Rows.Add(_row);
        }

        /// <summary>
        /// 已保存的一项设置。
        /// </summary>
        public ProcessActivitySet(Guid id)
        {
            _table = ProcessActivitySetDB.Instance.GetEntityData(id.ToString());
            if (_table.Rows.Count == 0)
            {
                throw new ArgumentException("No process activity setting " + id, "id");
            }
            _row = _table.Rows[0];
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(_row["FID"]); }
            set { _row["FID"] = value; }
        }

        /// <summary>
        /// 流程节点（活动定义）的 ID。
        /// </summary>
        public Guid ActivityID
        {
            get { return new Guid(DbUtils.GetStringValue(_row["FActivityID"])); }
            set { _row["FActivityID"] = value.ToString(); }
        }

        public Guid ProcessId
        {
            get { return DbUtils.GetGuidValue(_row["FProcessId"]); }
            set { _row["FProcessId"] = value; }
        }

        public Guid SolutionId
        {
            get { return DbUtils.GetGuidValue(_row["FSolutionId"]); }
            set { _row["FSolutionId"] = value; }
        }

        public int Sequence
        {
            get { return DbUtils.GetInt32Value(_row["FSequence"], 0); }
            set { _row["FSequence"] = value; }
        }

        /// <summary>
        /// 项：summary、point 或 result。
        /// </summary>
        public string Key
        {
            get { return DbUtils.GetStringValue(_row["FKey"]); }
            set { _row["FKey"] = value; }
        }

        public string CustomName
        {
            get { return DbUtils.GetStringValue(_row["FCustomName"]); }
            set { _row["FCustomName"] = value; }
        }

        /// <summary>
        /// 1 显示，0 不显示。
        /// </summary>
        public int IsShow
        {
            get { return DbUtils.GetInt32Value(_row["FIsShow"], 0); }
            set { _row["FIsShow"] = value; }
        }

        public string Remark
        {
            get { return DbUtils.GetStringValue(_row["FRemark"]); }
            set { _row["FRemark"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            ProcessActivitySetDB.Instance.Save(_table);
        }

        /// <summary>
        /// 方案各流程各节点的显示项：FID（未保存的为 Guid.Empty）、FActivityID、FProcessId、FSolutionId、
        /// FProcessName、FActivityName、FSequence、FKey、DefaltName、FIsShow、FCustomName、FRemark；
        /// 按流程、节点先后、FSequence。
        /// </summary>
        public DataTable GetFinalActivitySet(Guid solutionId)
        {
            DataTable result = new DataTable("ProcessActivitySet");
            result.Columns.Add("FID", typeof(Guid));
            result.Columns.Add("FActivityID", typeof(string));
            result.Columns.Add("FProcessId", typeof(Guid));
            result.Columns.Add("FSolutionId", typeof(Guid));
            result.Columns.Add("FProcessName", typeof(string));
            result.Columns.Add("FActivityName", typeof(string));
            result.Columns.Add("FSequence", typeof(int));
            result.Columns.Add("FKey", typeof(string));
            result.Columns.Add("DefaltName", typeof(string));
            result.Columns.Add("FIsShow", typeof(int));
            result.Columns.Add("FCustomName", typeof(string));
            result.Columns.Add("FRemark", typeof(string));

            DataTable saved = ProcessActivitySetDB.GetBySolution(solutionId);
            foreach (SolutionProcess process in SolutionProcess.GetProcessList(solutionId))
            {
                foreach (DataRow activity in GetProcessActivities(process.Id).Rows)
                {
                    string activityId = activity["FActivityDefId"].ToString();
                    for (int i = 0; i < Keys.Length; i++)
                    {
                        DataRow row = result.NewRow();
                        string defaultName = activity["FActivityName"] + DefaultNames[i];
                        row["FID"] = Guid.Empty;
                        row["FActivityID"] = activityId;
                        row["FProcessId"] = process.Id;
                        row["FSolutionId"] = solutionId;
                        row["FProcessName"] = process.Name;
                        row["FActivityName"] = activity["FActivityName"];
                        row["FSequence"] = i + 1;
                        row["FKey"] = Keys[i];
                        row["DefaltName"] = defaultName;
                        row["FIsShow"] = DefaultIsShow[i];
                        row["FCustomName"] = defaultName;
                        row["FRemark"] = "";
                        foreach (DataRow set in saved.Rows)
                        {
                            if (DbUtils.GetGuidValue(set["FProcessId"]) == process.Id
                                && new Guid(DbUtils.GetStringValue(set["FActivityID"])) == new Guid(activityId)
                                && DbUtils.GetStringValue(set["FKey"]) == Keys[i])
                            {
                                row["FID"] = set["FID"];
                                row["FSequence"] = DbUtils.GetInt32Value(set["FSequence"], i + 1);
                                row["FIsShow"] = DbUtils.GetInt32Value(set["FIsShow"], DefaultIsShow[i]);
                                row["FCustomName"] = DbUtils.GetStringValue(set["FCustomName"]);
                                row["FRemark"] = DbUtils.GetStringValue(set["FRemark"]);
                                break;
                            }
                        }
                        result.Rows.Add(row);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 流程定义（t_Wf_DefProcess 的 XPDL）中的人工节点，按定义中的先后：FActivityDefId（小写 Guid 串）、FActivityName。
        /// </summary>
        internal static DataTable GetProcessActivities(Guid processId)
        {
            DataTable table = new DataTable("Activities");
            table.Columns.Add("FActivityDefId", typeof(string));
            table.Columns.Add("FActivityName", typeof(string));
            string xml = DbUtils.GetStringValue(ProcessActivityDB.GetProcessXml(processId));
            if (xml.Length == 0)
            {
                return table;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            Kingdee.Erp.Base.Workflow.Model.Package package = new Kingdee.Erp.Base.Workflow.Model.Package(doc);
            if (package.Processes.Count == 0)
            {
                return table;
            }
            foreach (Kingdee.Erp.Base.Workflow.Model.Activity activity in package.Processes[0].Activities)
            {
                if (activity.Type == Kingdee.Erp.Base.Workflow.Model.ActivityType.AtomicActivity)
                {
                    table.Rows.Add(new Guid(activity.Id).ToString(), activity.Name);
                }
            }
            return table;
        }

        #endregion
    }
}
