/*
 * Wraps a training notice by its ID and reads or writes each field through new TrainingInfoDBInfo
 * or TrainingInfoDBUpdate objects, keeping no state but the ID. Every get is a fresh query and
 * every set is an immediate database write. The constructor is private, so instances come only
 * from GetTrainingInfo and AddInfo, both of which turn Guid.Empty into null. strPublishTime and
 * strStatus derive display text from PublishTime and Status.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 培训通知
    /// </summary>
    public class TrainingInfo
    {
        private Guid m_id;

        /// <summary>
        /// Private: callers go through GetTrainingInfo, which filters out Guid.Empty.
        /// </summary>
        private TrainingInfo(Guid id)
        {
            m_id = id;
        }

        /// <summary>
        /// 通知Id
        /// </summary>
        public Guid ID
        {
            get { return m_id; }
        }

        /// <summary>
        /// 通知标题
        /// </summary>
        public string Title
        {
            get
            {
                // Builds a fresh TrainingInfoDBInfo and queries by ID on every read, so reading
                // several properties costs several queries.
                TrainingInfoDBInfo dbInfo = new TrainingInfoDBInfo();
                return dbInfo.GetTitle(m_id);
            }
            set
            {
                // The setter writes to the database at once; there is no separate save step.
                TrainingInfoDBUpdate dbUpdate = new TrainingInfoDBUpdate();
                dbUpdate.SetTitle(m_id, value);
            }
        }

        /// <summary>
        /// 通知内容
        /// </summary>
        public string Content
        {
            get
            {
                TrainingInfoDBInfo dbInfo = new TrainingInfoDBInfo();
                return dbInfo.GetContent(m_id);
            }
            set
            {
                TrainingInfoDBUpdate dbUpdate = new TrainingInfoDBUpdate();
                dbUpdate.SetContent(m_id, value);
            }
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime PublishTime
        {
            get
            { 
                TrainingInfoDBInfo dbInfo = new TrainingInfoDBInfo();
                return dbInfo.GetPublishTime(m_id);
            }
            set 
            {
                TrainingInfoDBUpdate dbUpdate = new TrainingInfoDBUpdate();
                dbUpdate.SetPublishTime(m_id, value);
            }
        }
        /// <summary>
        /// 发布时间（字符串）
        /// </summary>
        public string strPublishTime
        {
            get
            {
                // PublishTime is read once here, so the check below and the formatting use the
                // same value from a single query.
                DateTime publishTime=this.PublishTime;
                // Only the date part is compared; a publish day equal to this parsed constant is
                // shown as empty text, and any other day is formatted as year, month and day with
                // Chinese unit characters.
                if (publishTime.Date == DateTime.Parse("1900-01-01"))
                {
                    return "";
                }
                return publishTime.Date.ToString("yyyy年MM月dd日");
            }
        }
        /// <summary>
        /// 通知状态
        /// </summary>
        public short Status
        {
            get
            {
                TrainingInfoDBInfo dbInfo = new TrainingInfoDBInfo();
                return dbInfo.GetStatus(m_id);
            }
            set
            {
                TrainingInfoDBUpdate dbUpdate = new TrainingInfoDBUpdate();
                dbUpdate.SetStatus(m_id, value);
            }
        }

        public string strStatus
        {
            get
            {
                // Status 1 is shown as sent; every other value, 0 included, is shown as not sent.
                if (this.Status == 1)
                {
                    return "已发送";
                }
                else
                { 
                    return "未发送";
                }
            }
        }

        /// <summary>
        /// 栏目Id
        /// </summary>
        public Guid BarID
        {
            get 
            {
                TrainingInfoDBInfo dbInfo = new TrainingInfoDBInfo();
                return dbInfo.GetBarID(m_id);            
            }
            set
            {
                TrainingInfoDBUpdate dbUpdate = new TrainingInfoDBUpdate();
                dbUpdate.SetBarID(m_id, value);
            }
        }

        public static TrainingInfo GetTrainingInfo(Guid id)
        {
            // An empty ID yields null, and any other ID is wrapped without checking that the
            // notice exists.
            if (id == Guid.Empty)
            {
                return null;
            }
            return new TrainingInfo(id);
        }

        public static TrainingInfoCollection GetTrainingInfos(string code)
        {
            TrainingInfoDBInfo dbInfo = new TrainingInfoDBInfo();
            return new TrainingInfoCollection(dbInfo.GetTrainingInfos(code));
        }

        public static TrainingInfoCollection GetTrainingInfos(string code, bool read)
        {
            TrainingInfoDBInfo dbInfo = new TrainingInfoDBInfo();
            return new TrainingInfoCollection(dbInfo.GetTrainingInfos(code ,true));
        }

        public static TrainingInfo AddInfo(string title ,string code)
        {
            TrainingInfoDBUpdate dbUpdate = new TrainingInfoDBUpdate();
            // The returned ID goes through GetTrainingInfo, so Guid.Empty comes back as null
            // instead of as an object.
            return GetTrainingInfo(dbUpdate.AddInfo(title, code));
        }
        public static void DeleteInfo(Guid id)
        { 
            TrainingInfoDBUpdate dbUpdate = new TrainingInfoDBUpdate();
            // Deletes immediately by ID; existing wrappers for that ID then read a missing row.
            dbUpdate.DeleteInfo(id);
        }
    }
}
