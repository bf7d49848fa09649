/*
 * Keeps job and job-level appointment history for an employee as XML log records of type
 * Recoder_Type. StartJobLevel builds a new log whose stop date is left empty. StopJobLevel looks
 * up the employee's records, finds the first one with no stop date, and rebuilds that record's XML
 * with the stop date added. It then reuses the record's ID and points DoRecord at Update. Either
 * way, xmlString holds the text that GetXml hands back. The read-only getters pull values out of a
 * loaded record through GetValue, and GetJobLevelHistory flattens those values into a DataTable.
 */
#region using
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Data.Specialized;
using Recoder=Kingdee.ERP.HRMS.DataAccess.HistoryDB.RecoderDB;
using Kingdee.ERP.HRMS.DataAccess.HistoryDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
#endregion
namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
    /// <summary>
    /// 职务任命,撤销记录
    /// </summary>
    public class JobLevelRecorder :DefaultRecoder    
    {
        /// <summary>
        /// Passed to Recoder.List as the filter and written into the log's type attribute, so
        /// records written here are the ones List and GetJobLevelHistory read back.
        /// </summary>
        public static readonly int Recoder_Type =4;
       private DateTime validDate;
       /// <summary>
       /// Stays empty until StartJobLevel or DoStopJobLevel fills it, so GetXml returns an empty
       /// string for a recorder that has only been loaded.
       /// </summary>
       private string xmlString = string.Empty;
       public JobLevelRecorder()
        {
         // minDate comes from the base class and serves as the unset value for TakeEffectDate.
         validDate = minDate;
        }
        
       public DateTime TakeEffectDate
       {
           get { return validDate; }
           // Formatting to yyyy-MM-dd and parsing back drops the time of day, so a value set at
           // 15:30 is stored as midnight of the same day.
           set { validDate = DateTime.Parse(value.ToString("yyyy-MM-dd")); }
       }
		/// <summary>
		/// 记录类型
		/// </summary>
		public override int RecoderType{get {return Recoder_Type;}}

		/// <summary>
		/// 描述,以登录格式 \r\n 分行显示
		/// </summary>
		override public string Desc{get {return GetValue("desc");}}
        public  string JobName{ get{ return GetValue("JobName");}}
        public string JobLevelName { get { return GetValue("JobLevelName"); } }
        /// <summary>
        /// Returns an empty string as is, and otherwise normalises the stored text to yyyy-MM-dd.
        /// </summary>
        public string StartDate { get 
        { string startdate = GetValue("StartDate");
          try
          {
              if (startdate == string.Empty) return startdate;
              DateTime date = DateTime.Parse(startdate);
              startdate = date.ToString("yyyy-MM-dd");
          }
          catch 
          {
              // Fallback for text DateTime.Parse rejects; if the cleaned string still does not
              // parse, this second Parse throws out of the getter.
              startdate = DateTime.Parse(ReplaceDateTime(startdate)).ToString("yyyy-MM-dd");
          }
          return startdate;
        
        } }
        /// <summary>
        /// Same normalisation as StartDate; an empty result is what StopJobLevel treats as a
        /// still-open appointment.
        /// </summary>
        public string StopDate { get 
        {
            string stopDate = GetValue("StopDate");
            try
            {
                if (stopDate == string.Empty) return stopDate;
                DateTime date = DateTime.Parse(stopDate);
                stopDate = date.ToString("yyyy-MM-dd");
               
            }
            catch 
            {
                stopDate = DateTime.Parse(ReplaceDateTime(stopDate)).ToString("yyyy-MM-dd"); ;
            }
            return stopDate;
        
        } }

        /// <summary>
        /// Turns each of the year, month and day markers into '-' and removes the morning and
        /// afternoon markers, leaving other characters untouched.
        /// </summary>
        private string ReplaceDateTime(string oldDateTime)
        {
            string strReturn = oldDateTime;
            strReturn = strReturn.Replace("年", "-");
            strReturn = strReturn.Replace("月", "-");
            strReturn = strReturn.Replace("日", "-");
            strReturn = strReturn.Replace("上午", "");
            strReturn = strReturn.Replace("下午", "");
            return strReturn;
        }
        public string JobCategory { get { return GetValue("JobCategory");} }
        public string JobSystem { get { return GetValue("JobSystem"); } }
        public string Reason { get { return GetValue("reason"); } }

        //获取某人某种记录类型的记录集	
        public static ArrayList List(Guid id)
        {   
            // Each row is loaded into its own JobLevelRecorder so callers get the parsed getters
            // rather than raw rows; an empty table gives an empty list.
            DataTable datatable = Recoder.List(Recoder_Type,id);			
            ArrayList result=new ArrayList(datatable.Rows.Count);
            foreach (DataRow dr in datatable.Rows)
            {
                JobLevelRecorder rec= new JobLevelRecorder();
                rec.Load(dr);
                result.Add(rec);
            }
            return result;
		}

        /// <summary>
        /// 设置员工开始日期
        /// </summary>
        /// <param name="em">员工</param>
        /// <param name="jobName">职位名称</param>
        /// <param name="jobLevelName">职等名称</param>
        /// <param name="startDate">开始日期</param>
        public void StartJobLevel(Employee em, string jobName, string jobLevelName, DateTime startDate,string jobCategory,string jobSystem,string reason)
        {
            //记录创建日期
            CreateDate = startDate;
            // Sets SourceID and EventSource from the employee before the XML is built.
            SetEventSource(em);
            // Element names must match the keys the getters read back through GetValue, and
            // DoStopJobLevel repeats this template, so both must change together. Values are
            // escaped before they go in, so text holding < or & still yields readable XML.
            string descFormat = "<log type=\"{0}\" >   " +
                                "\t<desc>{1}</desc>  "+
                                "<JobName>{2}</JobName>"+
                                "\t<JobLevelName>{3}</JobLevelName>"+
                                "\t<StartDate>{4}</StartDate>"+
                                "\t<StopDate>{5}</StopDate>" +
                                "\t<JobCategory>{6}</JobCategory>" +
                                "\t<JobSystem>{7}</JobSystem>  "+
                                "<Reason>{8}</Reason></log>";
            // A startDate of DateTime.MinValue means no start date, so the StartDate element stays
            // empty and StartDate later returns "".
            string sdate ="";
            if(startDate!=System.DateTime.MinValue)
            {
                DateTime dt=startDate.Date;
               sdate= dt.ToString("yyyy-MM-dd");
            }
            xmlString = string.Format(	descFormat
                                    ,RecoderType
                                    ,System.Security.SecurityElement.Escape(em.Name +HRResource.GetResource("担任","009004027406" ,GetCurrentLanguage()) +jobName)
                                    ,System.Security.SecurityElement.Escape(jobName)
                                    ,System.Security.SecurityElement.Escape(jobLevelName)
                                    ,sdate
                                    ,string.Empty
                                    ,System.Security.SecurityElement.Escape(jobCategory)
                                    ,System.Security.SecurityElement.Escape(jobSystem)
                                    ,System.Security.SecurityElement.Escape(reason));
            // Marks this recorder as holding new XML for the base class's recording step; DoRecord
            // is left as it is here, unlike in DoStopJobLevel.
            IsNeedToRecord = true;
        }

        /// <summary>
        /// 将员工最后一次的职务职等结束
        /// </summary>
        /// <param name="em">员工</param>
        /// <param name="reason">异动原因</param>
        /// <param name="stopDate">结束日期</param>
        public void StopJobLevel(Employee em, string reason,DateTime stopDate)
        {
            // Reloads the employee's type-4 records and closes only the first open one in the
            // order Recoder.List returns. If no record has an empty stop date, nothing changes and
            // IsNeedToRecord keeps its current value.
            ArrayList myPositionHistory = JobLevelRecorder.List(em.ID);
            foreach (JobLevelRecorder recorder in myPositionHistory)
            {
                // Reading StopDate can throw if a stored stop date cannot be parsed even after
                // ReplaceDateTime.
                if (recorder.StopDate == "")
                {
                    DoStopJobLevel(em, stopDate, reason ,recorder);
                    break;
                }
            }
        }

        /// <summary>
        /// 取得任职历史记录
        /// </summary>
        /// <param name="employeeID">员工ID</param>
        /// <returns></returns>
        public static DataTable GetJobLevelHistory(Guid employeeID)
        {
            // The result has a fixed seven-column shape; Reason and Desc are not copied into it.
            DataTable dt = RecoderDB.List(Recoder_Type, employeeID);
            DataTable dtReturn = new DataTable();
 
            DataColumn col = new DataColumn();
            col.DataType = System.Type.GetType("System.Guid");
            col.ColumnName = "ID";
            dtReturn.Columns.Add(col);

            col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "JobName";
            dtReturn.Columns.Add(col);

            col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "JobLevelName";
            dtReturn.Columns.Add(col);

            col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "StartDate";
            dtReturn.Columns.Add(col);

            col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "StopDate";
            dtReturn.Columns.Add(col);

            col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "JobCategory";
            dtReturn.Columns.Add(col);

            col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "JobSystem";
            dtReturn.Columns.Add(col);
            foreach (DataRow row in dt.Rows)
            {
                JobLevelRecorder recorder = new JobLevelRecorder();
                recorder.Load(row);

                DataRow newRow = dtReturn.NewRow();
                // ID comes from the row's own ID column, while every other column comes from the
                // XML values parsed through Load.
                newRow["ID"] = DbUtils.GetGuidValue(row["ID"]);
                newRow["JobName"] = recorder.JobName;
                newRow["JobLevelName"] = recorder.JobLevelName;
                newRow["StartDate"] = recorder.StartDate;
                newRow["StopDate"] = recorder.StopDate;
                newRow["JobCategory"] = recorder.JobCategory;
                newRow["JobSystem"] = recorder.JobSystem;

                dtReturn.Rows.Add(newRow);
            }
            return dtReturn;
        }
        /// <summary>
        /// Supplies the XML built by StartJobLevel or DoStopJobLevel to the base class.
        /// </summary>
        protected override string GetXml()
        {
            return xmlString;
        }
       
        protected void SetEventSource(Employee em)
		{
			SourceID =em.ID;
			string esource =em.Name;
			// Walks from the employee's unit up through HigherUp until it reaches null, prefixing
			// each unit name. For top unit A, subunit B and employee E, the result is "A->B->E".
			for (OrganizationalUnit ou =em.OrganizationalUnit;ou!=null;ou=ou.HigherUp)
			{
				esource =ou.Name+"->"+esource;
			}
			EventSource =esource;
		}
        /// <summary>
        /// Copies the open record's description, job, level, start date, category and system
        /// unchanged, and replaces only the stop date and reason.
        /// </summary>
        private void DoStopJobLevel(Employee em,DateTime stopDate, string reason, JobLevelRecorder recorder)
        {
            string descFormat = "<log type=\"{0}\" >   " +
                 "\t<desc>{1}</desc>  " +
                 "<JobName>{2}</JobName>" +
                 "\t<JobLevelName>{3}</JobLevelName>" +
                 "\t<StartDate>{4}</StartDate>" +
                 "\t<StopDate>{5}</StopDate>" +
                 "\t<JobCategory>{6}</JobCategory>" +
                 "\t<JobSystem>{7}</JobSystem>  " +
                 "<Reason>{8}</Reason></log>";
            xmlString=string.Format(	descFormat
                                    ,RecoderType
                                    ,System.Security.SecurityElement.Escape(recorder.Desc)
                                    ,System.Security.SecurityElement.Escape(recorder.JobName)
                                    ,System.Security.SecurityElement.Escape(recorder.JobLevelName)
                                    ,recorder.StartDate
                                    ,stopDate.Date.ToString("yyyy-MM-dd")
                                    ,System.Security.SecurityElement.Escape(recorder.JobCategory)
                                    ,System.Security.SecurityElement.Escape(recorder.JobSystem)
                                    ,System.Security.SecurityElement.Escape(reason) );
            // Taking the open record's ID, together with DoRecord set to Update, aims the save at
            // that existing record rather than at a new one.
            ID = recorder.ID;
            IsNeedToRecord = true;
            DoRecord = new DoRecordDelegate(Update);
        }
    }
}
