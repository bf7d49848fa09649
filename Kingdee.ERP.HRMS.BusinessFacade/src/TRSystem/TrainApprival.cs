/*
 * Offers two static pass-through calls to TrainApprivalDB: one reads the records for an activity
 * as a DataTable, the other saves XML-formatted data against an activity ID given as a string.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 培训认可类
    /// </summary>
    public class TrainApprival
    {
        /// <summary>
        /// 获取培训认可信息
        /// </summary>
        /// <param name="activityID">活动</param>
        /// <returns>返回培训认可信息</returns>
        public static DataTable GetTrainApprival(Guid activityID)
        {
            return TrainApprivalDB.GetTrainApprival(activityID);
        }

        /// <summary>
        /// 保存培训认可信息
        /// </summary>
        /// <param name="xmlData">XML格式数据</param>
        /// <param name="activityID">ActivityID</param>
        public static void SaveTrainApprival(string xmlData, string activityID)
        {
            // The XML string is handed on unchanged; nothing here parses or checks it.
            TrainApprivalDB.SaveTrainApprival(xmlData, activityID);
        }
    }
}
