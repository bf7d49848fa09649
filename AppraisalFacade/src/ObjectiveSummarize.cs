using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评估人对一个目标完成情况的总结（AP_ObjectiveSummarize）：FAppraiserId 为评估人的一次总结（AP_ObjectiveAppraiser.FID）。
    /// </summary>
    public class ObjectiveSummarize
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的总结（设好 FID 与属性后 Save）。
        /// </summary>
        public ObjectiveSummarize()
        {
            _entity = EntityRow.New(ObjectiveSummarizeDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public ObjectiveSummarize(Guid id)
        {
            _entity = EntityRow.Load(ObjectiveSummarizeDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid FID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid FObjectiveID
        {
            get { return DbUtils.GetGuidValue(Row["FObjectiveID"]); }
            set { Row["FObjectiveID"] = value; }
        }

        public string FSummarize
        {
            get { return DbUtils.GetStringValue(Row["FSummarize"]); }
            set { Row["FSummarize"] = value; }
        }

        public Guid FAppraiserId
        {
            get { return DbUtils.GetGuidValue(Row["FAppraiserId"]); }
            set { Row["FAppraiserId"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 改一条总结的内容。
        /// </summary>
        public static void Save(Guid id, string summarize)
        {
            ObjectiveSummarizeDB.UpdateSummarize(id, summarize);
        }

        /// <summary>
        /// 以逗号分隔的目标的总结：FID、FObjectiveID、FSummarize、FAppraiserId 及评估人 EM_ID、FSummarizeDate，按评估人、日期。
        /// </summary>
        public static DataTable GetObjectiveSummarize(string objectiveIds)
        {
            return ObjectiveSummarizeDB.GetByObjectives(objectiveIds);
        }

        #endregion
    }
}
