using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核对象在汇总周期内的基本职责（AP_ObjectiveBaseFunction）：每人每个汇总周期一份，评估表显示它。
    /// </summary>
    public class ObjectiveBaseFunction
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
        /// 新的基本职责（设好 ID 与属性后 Save）。
        /// </summary>
        public ObjectiveBaseFunction()
        {
            _entity = EntityRow.New(ObjectiveBaseFunctionDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public ObjectiveBaseFunction(Guid id)
        {
            _entity = EntityRow.Load(ObjectiveBaseFunctionDB.Instance, id);
        }

        /// <summary>
        /// 考核对象在汇总周期内的基本职责；没有时为 null。
        /// </summary>
        public static ObjectiveBaseFunction GetBaseFunction(Guid performerId, Guid gatherPeriodId)
        {
            Guid id = ObjectiveBaseFunctionDB.GetId(performerId, gatherPeriodId);
            return id == Guid.Empty ? null : new ObjectiveBaseFunction(id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid PerformerID
        {
            get { return DbUtils.GetGuidValue(Row["FPerformerID"]); }
            set { Row["FPerformerID"] = value; }
        }

        public Guid GatherPeriodId
        {
            get { return DbUtils.GetGuidValue(Row["FGatherPeriodID"]); }
            set { Row["FGatherPeriodID"] = value; }
        }

        public string Contents
        {
            get { return DbUtils.GetStringValue(Row["FContents"]); }
            set { Row["FContents"] = value; }
        }

        public DateTime SaveTime
        {
            get { return DbUtils.GetDateTimeValue(Row["FSaveTime"], DateTime.MinValue); }
            set { Row["FSaveTime"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        #endregion
    }
}
