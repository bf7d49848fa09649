/*
 * A scheduled job that mails HTML statistics tables to the recipients of a mail scheme and then
 * schedules itself again. Execute finds the scheme whose servicejobid equals the running job's id
 * and passes it to StartCheck. StartCheck sends the mail through SentData, queues the next
 * JobEntry and saves that job's id back on the scheme, so the next run can find the scheme again.
 * SendType 1 schedules the next run for next month and 2 for seven days later. SendType 3
 * reschedules daily and sends only on the dates listed in the scheme's details. SentData builds
 * one HTML body per recipient and hands it to SynSendToEmailTask.
 */
using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 人力资源统计邮件发送作业
    /// </summary>
    public class HRIndexMailScheduleJob : IScheduledJob
    {
        #region  构造和析构函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public HRIndexMailScheduleJob()
        {
        }
        #endregion

        #region IScheduledJob 成员

        /// <summary>
        /// 根据作业查找邮件方案并执行
        /// </summary>
        public void Execute(JobEntry job)
        {
            //根据作业编号查询对应规则。
            string sql = "Select id From HRIndex_MailSettingScheme Where servicejobid = ?";
            string sql2 = sql;
            DataTable dtJobs;
            Guid ruleId;
            HRIndexMailSetting rule;
            // The '?' placeholder is positional and is bound by the single GUID parameter built
            // from job.JobID.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql2, out dtJobs, Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("servicejobid", job.JobID));
            // With no matching scheme, nothing is sent and no next job is queued, so the chain of
            // jobs for that scheme ends here.
            if (dtJobs.Rows.Count <= 0)
            {
                return;
            }
            // If several schemes share the job id, only the first row is used.
            ruleId = new Guid(dtJobs.Rows[0]["id"].ToString());
            rule = new HRIndexMailSetting(ruleId);

            //发送邮件并安排下次作业。
            StartCheck(rule, job);
        }

        /// <summary>
        /// 发送统计邮件并安排下次作业。
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="job"></param>
        private void StartCheck(HRIndexMailSetting rule, JobEntry job)
        {
            // dtNow is today at midnight, and every next send time below is counted from it.
            DateTime sendTime = DateTime.Now;
            /////获取目标基准时间////
            DateTime dtNow = sendTime.Date;
            // This is the default. For a SendType other than 1, 2 or 3 it stays today at midnight,
            // and the next job is queued for that time.
            DateTime dtSendTime = DateTime.Now.Date;
            /////判断当时间格式是月、周、自定义的时候的计算公式////

            if (rule.SendType != 3)
            {
                switch (rule.SendType)
                {
                    case 1: //月
                        //判断是否为月底
                        if (rule.SendTime == 31)
                        {
                            ///当时间为31天的时候计算结果为该月的最后一天///
                            TimeSpan ts = new TimeSpan(1);
                            // Builds the first day of next month by parsing a year-month-1 string.
                            // Adding a month and subtracting one tick (TimeSpan(1) is 100 ns) then
                            // gives the last instant of next month. For example, a run in March
                            // gives April 1, then May 1, and finally April 30 at 23:59:59.9999999.
                            DateTime tempnow = DateTime.Parse(dtNow.AddMonths(1).Year.ToString() + "-" + dtNow.AddMonths(1).Month.ToString() + "-1");
                            DateTime dt = tempnow.AddMonths(1).Subtract(ts);
                            dtSendTime = dt;
                        }
                        else
                        {
                            //使用特例判定t28天
                            if (rule.SendTime >= 28)
                            {
                                //天数大于等于28，二月需特殊处理
                                if (dtNow.Month == 1)
                                {
                                    // Today is in January, so next month is February, and a
                                    // configured day of 28 or more has to fit February's length.
                                    if (DateTime.IsLeapYear(dtNow.Year))
                                    {
                                        //闰年
                                        if (rule.SendTime > 29)
                                        {
                                            // In a leap year any configured day above 29 becomes
                                            // February 29. The year is taken from today, which
                                            // holds because January and February share a year.
                                            dtSendTime = DateTime.Parse(dtNow.Year + "-" + (dtNow.AddMonths(1).Month).ToString() + "-29");
                                        }
                                        else
                                        {
                                            // For a configured day of 28 or 29, the result is one
                                            // month after today and keeps today's day of month. A
                                            // run on January 29 gives February 29.
                                            dtSendTime = dtNow.AddMonths(1).Date;
                                        }

                                    }
                                    else
                                    {
                                        if (rule.SendTime > 28)
                                        {
                                            // In a common year any configured day above 28 becomes
                                            // February 28.
                                            dtSendTime = DateTime.Parse(dtNow.Year + "-" + (dtNow.AddMonths(1).Month).ToString() + "-28");
                                        }
                                        else
                                        {
                                            dtSendTime = dtNow.AddMonths(1).Date;
                                        }
                                    }
                                }
                                else
                                {
                                    // The configured SendTime, clamped to the month's length.
                                    DateTime nextMonth = dtNow.AddMonths(1);
                                    // Outside January, next month is never February, so every
                                    // configured day from 28 to 30 fits. A configured day of 30
                                    // run in March gives April 30.
                                    dtSendTime = new DateTime(nextMonth.Year, nextMonth.Month, Math.Min(rule.SendTime, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month)));
                                }
                            }
                            else
                            {
                                // Below 28, the day comes from today rather than SendTime. A run
                                // on the 15th gives the 15th of next month.
                                dtSendTime = dtNow.AddMonths(1).Date;
                            }
                        }
                        break;
                    case 2: //周
                        // Seven days after today's midnight.
                        dtSendTime = dtNow.AddDays(7).Date;
                        break;

                }
                //发送统计数据

                try
                {
                    // The finally block queues the next job even if sending throws. The exception
                    // then still leaves Execute.
                    SentData(rule);
                }
                finally
                {
                    //作业下次的启动时间
                    JobEntry nextJob = new JobEntry(
                        dtSendTime,
                        typeof(HRIndexMailScheduleJob),
                        rule.ID.ToString());

                    // The new job must be queued before its id is stored. Saving ServiceJobID is
                    // what lets Execute's query find this scheme on the next run.
                    SimpleSchedulerService.Instance.AddJob(nextJob);

                    rule.ServiceJobID = nextJob.JobID;
                    rule.Save();
                }
            }
            else
            {
                //查找当天方案需要发送企业与人事的统计数据//
                Guid ruid = rule.ID;
                // Rows carry a senddate column with the dates on which this scheme should send.
                DataTable group = HRIndexMailSetting.GetDetailSendTime(ruid.ToString());
                // A null or empty result means no mail and no next job, so the daily chain stops.
                if (group != null)
                {
                    if (group.Rows.Count > 0)
                    {
                        DateTime today = DateTime.Today;
                        for (int i = 0; i < group.Rows.Count; i++)
                        {
                            // The equality test below needs senddate to parse to midnight. A value
                            // with a time part never equals today.
                            DateTime recruiteTime = DateTime.Parse(group.Rows[i]["senddate"].ToString());
                            try
                            {
                                if (today == recruiteTime)
                                {
                                    // Each matching row sends once, so the same date listed twice
                                    // sends the mail twice.
                                    SentData(rule);
                                }
                            }
                            finally
                            {
                                // The finally block runs for each row. Every row queues a next-day
                                // job and saves its id, so with several rows the id saved by the
                                // last row is the one the scheme keeps.
                                dtSendTime = dtNow.AddDays(1);
                                JobEntry nextJob = new JobEntry(
                               dtSendTime,
                               typeof(HRIndexMailScheduleJob),
                               rule.ID.ToString());
                                SimpleSchedulerService.Instance.AddJob(nextJob);
                                rule.ServiceJobID = nextJob.JobID;
                                rule.Save();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获得基准日期服务函数
        /// </summary>
        /// <param name="targetid">Target_ID</param>
        /// <param name="dt">数据结果集</param>
        /// <returns></returns>
        private string GetDataTime(string targetid, DataTable dt)
        {
            // Returns an empty string when dt is null or no row has the target id.
            string dtTmp = "";
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Target_ID"].ToString() == targetid)
                    {
                        //获得一次期初静态值
                        DateTime dtTmp1 = DateTime.Parse(dt.Rows[i]["StaticStartTime"].ToString());
                        // The month is not zero-padded, so a March start gives "[yyyy-3]".
                        dtTmp = "[" + dtTmp1.Year.ToString() + "-" + dtTmp1.Month.ToString() + "]";
                        break;
                    }
                }
            }
            return dtTmp;
        }
        /// <summary>
        /// 统计数据服务函数
        /// </summary>
        /// <param name="rule">规则</param>
        private void SentData(HRIndexMailSetting rule)
        {
            // Yields one row per recipient, with userid, employeid and recid columns.
            DataTable distributirebiao = HRIndexMailSetting.GetSchemeRecipient(rule.ID.ToString());
            string sender = rule.Sender;
            string UserId;
            string EmployeId;
            string recipientID;
            string emailTitle = rule.MailTitle;
            string emailContents = rule.MailRemark;
            // Spaces become &nbsp; so runs of spaces survive HTML whitespace collapsing. Line
            // breaks are turned into <br> later, when the text is appended.
            emailContents = emailContents.Replace(" ", "&nbsp;");
            string emailContent1 = "";
            string newEmailContent = "";
            string emailContent2 = rule.SenderContact;
            // The contact text gets the same space handling as the remark.
            emailContent2 = emailContent2.Replace(" ", "&nbsp;");
            Employee emp;
            StringBuilder sb;

            // The builder and the greeting are reset for each recipient, so no text carries over
            // from one mail to the next.
            for (int a = 0; a < distributirebiao.Rows.Count; a++)
            {
                sb = new StringBuilder();
                emailContent1 = "";
                UserId = distributirebiao.Rows[a]["userid"].ToString();
                EmployeId = distributirebiao.Rows[a]["employeid"].ToString();
                recipientID = distributirebiao.Rows[a]["recid"].ToString();
                // Rows with an empty employee id are skipped, and no mail is sent for them.
                if (EmployeId != "")
                {
                    emp = new Employee(new Guid(EmployeId));
                    //获得收件人头
                    HRIndexRecipient rc = new HRIndexRecipient(new Guid(recipientID));
                    // Only the exact culture name "en" gets the English greeting. Every other
                    // name, including "en-us", gets the Chinese one.
                    switch (
                        Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower()
                        )
                    {

                        case "zh-chs":

                            emailContent1 += rc.Title + ",你好！";
                            break;

                        case "zh-cht":

                            emailContent1 += rc.Title + ",你好！";
                            break;

                        case "en":

                            emailContent1 += "Hello," + rc.Title;
                            break;
                        default:
                            emailContent1 += rc.Title + ",你好！";
                            break;
                    }
                    //统计数据集
                    DataTable dt;
                    // Returns the table to render. The out parameter dt holds the target rows that
                    // GetDataTime searches for each column's start period.
                    DataTable groupData = Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget.UserGrantManager.GetUserAllMailedSchemaDetailInfo(new Guid(EmployeId), out dt);
                    int colscount = 0;
                    //拼结HTML数据流
                    sb.Append("<html>");
                    sb.Append(emailContent1.ToString());
                    sb.Append("<br>");
                    sb.Append("<br>");
                    // Only "\r\n" pairs become <br>. A lone "\n" stays as it is.
                    sb.Append(emailContents.Replace("\r\n", "<br>"));
                    sb.Append("<br>");
                    sb.Append("<br>");
                    sb.Append("<br>");

                    switch (
                        Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower()
                        )
                    {

                        case "zh-chs":

                            sb.Append("<h5 align='center'>人力资源统计表</h5>");
                            break;

                        case "zh-cht":

                            sb.Append("<h5 align='center'>人力資源統計表</h5>");
                            break;

                        case "en":

                            sb.Append("<h5 align='center'>Human Resources Statistic</h5>");
                            break;
                        default:
                            sb.Append("<h5 align='center'>人力资源统计表</h5>");
                            break;
                    }




                    sb.Append(@"<div align=center;style='FONT-WEIGHT: bold; FONT-SIZE: 20px;OVERFLOW:auto' ><table  cellspacing='0' cellpadding='0' style='BORDER-COLLAPSE: collapse; width:100%;    
							height:19px;
							border-left-color:#6D6D6D;
							border-top-color:#6D6D6D;
							border-right-color:#6D6D6D;
							border-bottom-color:#6D6D6D;
							border-width:1px;     
							border-collapse:collapse; 
							background-color:#ffffff;     
							font-size:9pt;
							font-family:Arial;  ' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>");
                    // When groupData is null, the HTML built so far is dropped and no mail is sent
                    // to this recipient.
                    if (groupData != null)
                    {

                        //第一行记录头
                        colscount = groupData.Columns.Count;
                        sb.Append("<tr bgcolor='#a2b4b1'>");
                        for (int j = 0; j < groupData.Columns.Count; j++)
                        {
                            if (j == 0)
                            {
                                // The first column's name is written unchanged as the row-label
                                // header.
                                sb.Append("<td align=left>" + groupData.Columns[j].ColumnName + "</td>");
                                continue;
                            }
                            else
                            {
                                // Other column names have the form group name, a tab, then target
                                // id. For "Sales\tabc" the target id is "abc" and the group name
                                // is "Sales". With no tab, IndexOf returns -1, and the group name
                                // line below throws ArgumentOutOfRangeException.
                                string targetId = groupData.Columns[j].ColumnName.Substring(groupData.Columns[j].ColumnName.IndexOf("\t") + 1);
                                string groupName = groupData.Columns[j].ColumnName.Substring(0, groupData.Columns[j].ColumnName.IndexOf("\t"));
                                string dtime = GetDataTime(targetId, dt);
                                sb.Append("<td align=left>" + groupName + "<br>" + dtime + "</td>");
                                continue;
                            }

                        }
                        sb.Append("</tr>");
                        //第二行开始记录具体内容
                        for (int i = 0; i < groupData.Rows.Count; i++)
                        {
                            sb.Append("<tr>");
                            for (int j = 0; j < colscount; j++)
                            {
                                if (j == 0)
                                {
                                    // The first column is a left-aligned row label. The other
                                    // columns are right-aligned values.
                                    sb.Append("<td align=left>" + groupData.Rows[i][j].ToString() + "</td>");
                                }
                                else
                                {
                                    sb.Append("<td align=right>" + groupData.Rows[i][j].ToString() + "</td>");
                                }
                            }
                            sb.Append("</tr>");
                        }
                        //结束数据集
                        sb.Append("</table></div>");
                        sb.Append("<br><br>");
                        // The sender contact text follows the table, with line breaks turned into
                        // <br>.
                        sb.Append(emailContent2.Replace("\r\n", "<br>"));
                        sb.Append("</html>");
                        newEmailContent = sb.ToString();
                        //初始化SMTP//
                        Message.m_stmp = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTPADDRESS;
                        Message.m_account = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Account;
                        Message.m_password = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Password;
                        Message.m_authenType = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_AuthenType;
                        Message.m_sendemai = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.IsSendEmail;
                        Message.m_sendsms = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.IsSendSms;
                        Message.m_adminEmail = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.AdminEmail;
                        // UserId must be a GUID string, or new Guid throws and the remaining
                        // recipients are not processed.
                        SynSendToEmailTask SynSendToEmail = new SynSendToEmailTask(Guid.Empty, new Guid(UserId), emailTitle, newEmailContent, rule.Sender);
                        SynSendToEmail.SendEmail();
                    }
                }
            }
        }

        #endregion
    }
}
