/*
 * Builds a read-only audit record of a data change from one database row. The base class reads the
 * row first, then the FOldData and FNewData binary columns are deserialized into Hashtables and
 * exposed unchanged through OldData and NewData.
 */
using System.Collections;
using System.Data;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    /// <summary>
    /// 数据(包括流程和活动)变化的审计信息。
    /// </summary>
    public class WfDataEventAudit : WfEventAudit //wf:DataEventAudit
    {
        Hashtable _oldData = null;
        Hashtable _newData = null;

        /// <summary>
        /// 初始化一个数据(包括流程和活动)变化的审计信息实例。
        /// </summary>
        /// <param name="data">查询结果(对应的表为 DB2_X_WfAuditOnData)。</param>
        public WfDataEventAudit(DataRow data)
            : base(data)
        {
            byte[] byte1 = DbUtils.GetBinaryValue(data["FOldData"]);
            byte[] byte2 = DbUtils.GetBinaryValue(data["FNewData"]);

            // Each column must hold BinaryFormatter output of a Hashtable; any other content makes
            // the cast in DeserializedData throw, so construction fails instead of leaving a
            // half-filled record.
            WfRelevantDataManager.DeserializedData(byte1, out this._oldData);
            WfRelevantDataManager.DeserializedData(byte2, out this._newData);
        }

		/// <summary>
		/// 数据的旧值。
		/// </summary>
        public Hashtable OldData
        {
            get { return _oldData; }
        }

		/// <summary>
		/// 数据的新值。
		/// </summary>
        public Hashtable NewData
        {
            get { return _newData; }
        }
    }
}
