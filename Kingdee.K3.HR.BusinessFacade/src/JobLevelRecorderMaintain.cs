/*
 * Builds and reads an employee's job-level change records, all of record type 4. StartJobLevel and
 * StopJobLevel fill xmlString and set IsNeedToRecord, and GetXml returns xmlString to the base
 * class. StopJobLevel also takes the open record's ID and points DoRecord at Update. A loaded
 * record exposes its XML elements through GetValue-backed properties, and the date properties turn
 * stored text into yyyy-MM-dd. GetJobLevelHistory flattens all of an employee's records into a
 * DataTable.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Model;
using System.Data;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>职级变更记录维护操作接口的实现</summary> 
    public class JobLevelRecorderMaintain : DefaultRecorderMaintain
    {

        /// <summary>
        /// 变更类型常量
        /// </summary>
        public static readonly int Recoder_Type = 4;

        /// <summary>
        /// Starts at the base class's minDate until TakeEffectDate is set.
        /// </summary>
        private DateTime validDate;


        /// <summary>
        /// Stays empty until StartJobLevel or StopJobLevel builds the record XML.
        /// </summary>
        private string xmlString = string.Empty;

        #region 构造函数
        /// <summary>
        /// constructor
        /// </summary>
        public JobLevelRecorderMaintain()
        {
            this.validDate = minDate;
        }

        #endregion


        #region 方法

        #region 公共类属性

        /// <summary>
        /// 变更有效日期
        /// </summary>
        public DateTime TakeEffectDate
        {
            set
            {
                // Formatting the value and parsing it again keeps only the date part, so any time
                // of day becomes midnight.
                this.validDate = DateTime.Parse(value.ToString("yyyy-MM-dd"));
            }
            get { return this.validDate; }
        }

        // <summary>变更类型</summary>
        public override int RecoderType { get { return Recoder_Type; } }

        /// <summary>变更描述</summary> 
        public override string Desc { get { return GetValue("desc"); } }

        /// <summary>职务</summary> 
        public string JobName { get { return GetValue("JobName"); } }

        /// <summary>职级</summary> 
        public string JobLevelName { get { return GetValue("JobLevelName"); } }

        /// <summary>开始日期</summary> 
        public string StartDate
        {
            get
            {
                // Empty text is returned unchanged, and parsable text is rewritten as yyyy-MM-dd.
                // Otherwise the localized date markers are replaced and the text is parsed again.
                // If that second parse also fails, the exception reaches the caller.
                string strstartdate = GetValue("StartDate");
                DateTime tmp = new DateTime();
                try
                {

                    if (strstartdate == string.Empty)
                    {
                        return strstartdate;
                    }

                    else
                    {
                        tmp = DateTime.Parse(strstartdate);
                        strstartdate = tmp.ToString("yyyy-MM-dd");

                    }

                }
                catch
                {
                    strstartdate = DateTime.Parse(ReplaceDateTime(strstartdate)).ToString("yyyy-MM-dd");
                }

                return strstartdate;

            }
        }

        /// <summary>结束日期</summary> 
        public string StopDate
        {
            get
            {
                // Follows the same rules as StartDate. StopJobLevel relies on an empty result here
                // to find the record that is still open.
                string strstopdate = GetValue("StopDate");
                DateTime tmp = new DateTime();
                try
                {
                    if (strstopdate == string.Empty)
                    {
                        return strstopdate;
                    }

                    tmp = DateTime.Parse(strstopdate);
                    strstopdate = tmp.ToString("yyyy-MM-dd");

                }
                catch
                {
                    strstopdate = DateTime.Parse(ReplaceDateTime(strstopdate)).ToString("yyyy-MM-dd");
                }
                return strstopdate;
            }
        }

        /// <summary>
        /// 将【XXXX年XX月XX日】分隔为：XXXX-XX-XX
        /// </summary>
        /// <param name="oldDateTime"></param>
        /// <returns></returns>
        private string ReplaceDateTime(string oldDateTime)
        {
            // The day marker is also replaced with '-', so 'Y年M月D日' becomes 'Y-M-D-'. The morning
            // and afternoon markers are removed entirely.
            string newDateTime = oldDateTime;
            newDateTime = newDateTime.Replace(ResManager.LoadKDString("年", "005036014831", Kingdee.K3.HR.Common.Resource.ResourceProxy.Language, SubSystemType.HR), "-");
            newDateTime = newDateTime.Replace(ResManager.LoadKDString("月", "005036014832", Kingdee.K3.HR.Common.Resource.ResourceProxy.Language, SubSystemType.HR), "-");
            newDateTime = newDateTime.Replace(ResManager.LoadKDString("日", "005036014833", Kingdee.K3.HR.Common.Resource.ResourceProxy.Language, SubSystemType.HR), "-");
            newDateTime = newDateTime.Replace(ResManager.LoadKDString("上午", "005036014835", Kingdee.K3.HR.Common.Resource.ResourceProxy.Language, SubSystemType.HR), "");
            newDateTime = newDateTime.Replace(ResManager.LoadKDString("下午", "005036014836", Kingdee.K3.HR.Common.Resource.ResourceProxy.Language, SubSystemType.HR), "");
            return newDateTime;
        }
        /// <summary>职类</summary> 
        public string JobCategory { get { return GetValue("JobCategory"); } }

        /// <summary>职系</summary> 
        public string JobSystem { get { return GetValue("JobSystem"); } }

        /// <summary>变更原因</summary> 
        public string Reason { get { return GetValue("reason"); } }

        #endregion

        #region 方法重载
        /// <summary>
        ///获得职级变更记录
        /// </summary>
        /// <param name="id">职员编码</param>
        /// <returns>变更记录列表</returns>
        public List<JobLevelRecorderMaintain> List(Guid id)
        {
            // Loads every stored record of type 4 for the employee, in the order RecorderDB.List
            // returns them, each into a new instance through Load.
            RecorderDB recorderDB = new RecorderDB();
            DataTable dt = recorderDB.List(Recoder_Type, id);
            List<JobLevelRecorderMaintain> jobLevelRecorderList = new List<JobLevelRecorderMaintain>(dt.Rows.Count);
            foreach (DataRow dr in dt.Rows)
            {
                JobLevelRecorderMaintain jobLevelRecorder = new JobLevelRecorderMaintain();
                jobLevelRecorder.Load(dr);
                jobLevelRecorderList.Add(jobLevelRecorder);
            }
            return jobLevelRecorderList;

        }
        /// <summary> 开始职级</summary>
        /// <param name="em">职员对象</param>
        /// <param name="jobName">职务</param>
        /// <param name="jobLevelName">职级</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="jobCategory">职类</param>
        /// <param name="jobSystem">职系</param>
        /// <param name="reason">变更原因</param>
        public void StartJobLevel(Employee em, string jobName, string jobLevelName,
            DateTime startDate, string jobCategory, string jobSystem, string reason)
        {
            // CreateDate takes the start date, and the event source is built from the employee's
            // org-unit chain.
            this.CreateDate = startDate;
            this.SetEventSource(em);
            string xml = "<log type=\"{0}\" >" +
                "   \t<desc>{1}</desc>" +

                "  <JobName>{2}</JobName>" +
                 "\t<JobLevelName>{3}</JobLevelName>" +
                 "\t<StartDate>{4}</StartDate>" +
                 "\t<StopDate>{5}</StopDate>" +
                "\t<JobCategory>{6}</JobCategory>" +
                "\t<JobSystem>{7}</JobSystem>" +
                "  <Reason>{8}</Reason>" +
            "</log>";


            // StopDate is always written empty here, which marks the record as open for
            // StopJobLevel. A start date of DateTime.MinValue is also written as an empty element.
            string strformatstartdate = "";
            if (startDate != DateTime.MinValue)
            {
                DateTime tmp = startDate.Date;
                strformatstartdate = tmp.ToString("yyyy-MM-dd");
            }
            // The values are escaped before they go in, so characters such as "<" or "&" in names
            // or the reason keep the XML readable.
            this.xmlString = string.Format(xml, RecoderType,
               System.Security.SecurityElement.Escape(em.Name + ResManager.LoadKDString("担任", "005036014839", Kingdee.K3.HR.Common.Resource.ResourceProxy.Language, SubSystemType.HR) + jobName),
               System.Security.SecurityElement.Escape(jobName), System.Security.SecurityElement.Escape(jobLevelName), strformatstartdate, string.Empty, System.Security.SecurityElement.Escape(jobCategory), System.Security.SecurityElement.Escape(jobSystem), System.Security.SecurityElement.Escape(reason));
            IsNeedToRecord = true;
        }

        /// <summary> 结束职级</summary>
        /// <param name="em">职员对象</param>
        /// <param name="stopDate">结束日期</param>
        /// <param name="reason">变更原因</param>
        public void StopJobLevel(
            Employee em, string reason, DateTime stopDate)
        {

            // Only the first record with an empty StopDate is closed. If no record is open,
            // nothing happens and IsNeedToRecord is left unchanged.
            List<JobLevelRecorderMaintain> recordList = this.List(em.EM_ID);

            foreach (JobLevelRecorderMaintain recorder in recordList)
            {
                if (recorder.StopDate == "")//不存在结束时间，才执行结束操作
                {
                    DoStopJobLevel(em, stopDate, reason, recorder);
                    break;
                }
            }
        }

        #endregion

        #region 取职级信息
        /// <summary>
        /// 取职级信息
        /// </summary>
        /// <param name="employeeID">职员ID</param>
        public static DataTable GetJobLevelHistory(Guid employeeID)
        {
            // The result holds ID, JobName, JobLevelName, StartDate, StopDate, JobCategory and
            // JobSystem. ID comes from the raw row's ID column; the other values come through the
            // loaded record's properties, so the dates are already normalized.
            RecorderDB recorder = new RecorderDB();
            DataTable dt = recorder.List(Recoder_Type, employeeID);

            DataTable JobLevelHistoryTable = new DataTable();
            DataColumn dc = new DataColumn();
            dc.DataType = Type.GetType("System.Guid");
            dc.ColumnName = "ID";
            JobLevelHistoryTable.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "JobName";
            JobLevelHistoryTable.Columns.Add(dc);


            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "JobLevelName";
            JobLevelHistoryTable.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "StartDate";
            JobLevelHistoryTable.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "StopDate";
            JobLevelHistoryTable.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "JobCategory";
            JobLevelHistoryTable.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "JobSystem";
            JobLevelHistoryTable.Columns.Add(dc);

            foreach (DataRow dr in dt.Rows)
            {
                JobLevelRecorderMaintain jobLevelRecorder = new JobLevelRecorderMaintain();
                jobLevelRecorder.Load(dr);

                DataRow jobLevelHistoryDR = JobLevelHistoryTable.NewRow();
                jobLevelHistoryDR["ID"] = new Guid(dr["ID"].ToString());
                jobLevelHistoryDR["JobName"] = jobLevelRecorder.JobName;
                jobLevelHistoryDR["JobLevelName"] = jobLevelRecorder.JobLevelName;
                jobLevelHistoryDR["StartDate"] = jobLevelRecorder.StartDate;
                jobLevelHistoryDR["StopDate"] = jobLevelRecorder.StopDate;
                jobLevelHistoryDR["JobCategory"] = jobLevelRecorder.JobCategory;
                jobLevelHistoryDR["JobSystem"] = jobLevelRecorder.JobSystem;
                JobLevelHistoryTable.Rows.Add(jobLevelHistoryDR);

            }
            return JobLevelHistoryTable;

        }
        #endregion

        /// <summary>获得变更全文</summary> 
        protected override string GetXml()
        {
            return this.xmlString;
        }


        /// <summary>
        /// 设置变更事件来源
        /// </summary>
        protected void SetEventSource(Employee em)
        {
            // Walks up the org-unit chain until a parent ID is empty, putting each unit name in
            // front. An employee E in unit B under unit A gives 'A->B->E'.
            SourceID = em.EM_ID;
            string unitName = em.Name;
            Guid orgUnitId = em.UnitID;
            OrgnizationalUnitMaintain orgUnitMaintain = new OrgnizationalUnitMaintain();

            while (orgUnitId != Guid.Empty)
            {
                unitName = orgUnitMaintain.GetOrgUnitName(orgUnitId) + "->" + unitName;
                orgUnitId = orgUnitMaintain.GetHigherUpID(orgUnitId);
            }
            this.EventSource = unitName;

        }

        private void DoStopJobLevel(
            Employee em, DateTime stopDate, string reason, JobLevelRecorderMaintain recorder)
        {

            // Rewrites the open record with its stored values plus the new stop date and reason.
            // Unlike StartJobLevel, it does not set CreateDate or the event source.
            string xml = "<log type=\"{0}\" >" +
                           "   \t<desc>{1}</desc>" +
                            "  <JobName>{2}</JobName>" +
                            "\t<JobLevelName>{3}</JobLevelName>" +
                            "\t<StartDate>{4}</StartDate>" +
                            "\t<StopDate>{5}</StopDate>" +
                            "\t<JobCategory>{6}</JobCategory>" +
                            "\t<JobSystem>{7}</JobSystem>" +
                            "  <Reason>{8}</Reason>" +
                      "</log>";
            this.xmlString = string.Format(
                xml,
                RecoderType,
                System.Security.SecurityElement.Escape(recorder.Desc),
                System.Security.SecurityElement.Escape(recorder.JobName),
                System.Security.SecurityElement.Escape(recorder.JobLevelName),
                recorder.StartDate,
                stopDate.Date.ToString("yyyy-MM-dd"),
                System.Security.SecurityElement.Escape(recorder.JobCategory),
                System.Security.SecurityElement.Escape(recorder.JobSystem),
                System.Security.SecurityElement.Escape(reason));

            // Takes the open record's ID and points DoRecord at Update, so this call acts on that
            // stored record instead of creating a new one.
            this.ID = recorder.ID;
            IsNeedToRecord = true;
            this.DoRecord = new DoRecordDelegate(this.Update);

        }

        #endregion
    }

}
