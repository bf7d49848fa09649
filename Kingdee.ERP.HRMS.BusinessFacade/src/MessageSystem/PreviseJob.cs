/*
 * Runs a scheduled alert. Execute loads the alert rule tied to the job's ID, picks an engine from
 * the rule's project ID, and hands off to StartCheckCustom for the custom project or to
 * StartCheckBuildIn for all others. Each path first works out the next run date and start date
 * with GetPreviseDate and queues a new job through UpdatePreviveRule. It then queries the rows
 * that fall in a value or date window. When rows exist, it builds a subject in the job's language,
 * asks the engine for the body, and SendMail delivers in-system messages, SMS and e-mail to the
 * rule's recipients and, optionally, to each person in the result. The language read from the job
 * arguments is kept in the smsLang field for the later steps, so rescheduling must run before the
 * subject and body are built.
 */
#region 引用
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.Common.Auth;
using static Kingdee.ERP.HRMS.Common.HRMSRuntime;
using Kingdee.ERP.HRMS.Common.DBUtils;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemMgt;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Person;
#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    #region 预警作业类
    /// <summary>
    /// 预警作业类
    /// </summary>
    public class PreviseJob : IScheduledJob
    {
        /// <summary>
        /// 自定义预警类型名称字符串，形如：合同类型--合同到期
        /// </summary>
        private string customTypeName = string.Empty;

        /// <summary>
        /// Gates the body of Trace; it starts true and nothing in this class changes it.
        /// </summary>
        private static bool isExistPath = true;

        /// <summary>
        /// 短信、消息等语言
        /// </summary>
        private string smsLang = "zh-CHS";

        /// <summary>
        /// 构造函数
        /// </summary>
        public PreviseJob()
        {
            customTypeName = string.Empty;
        }

        #region Static Logger And ILogger Interface Implementation
        /// <summary>
        /// if debugg the pgm.
        /// </summary>
        /// <param name="input"></param>
        public static void Trace(string input)
        {
            if (isExistPath)
            {
            }
        }
        #endregion

        #region IScheduledJob 成员

        /// <summary>
        /// 执行预警作业
        /// </summary>
        /// <param name="job"></param>
        public void Execute(JobEntry job)
        {
            #region debug
            Trace(DateTime.Now.ToLongDateString());
            Trace("预警开始");
            #endregion
            // The "?" is a positional placeholder, filled by the unnamed GUID parameter built from
            // the running job's ID; the rule row whose Job_Id matches is the one this run serves.
            string sql = "Select * From MS_Previse Where Job_Id = ?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("", job.JobID));
            //预警规则不存在
            if (dt.Rows.Count <= 0)
            {
                // A job with no matching rule stops here without rescheduling, so no later run is
                // queued for it.
                Trace("规则不存在<<<<<<<预警结束");
                return;
            }
            // Only the first row is used if several rules share the job ID.
            PreviseRule rule = new PreviseRule(dt.Rows[0]);
            // GetProject returns null for any project ID its cases do not list.
            IPreviseJobBase jobBase = GetProject(rule);
            //如果是自定义预警则检查的时候走自定义的逻辑
            if (rule.ProjectID.ToString().ToUpper() == "D2F74236-22CD-4BEE-9F57-EB8EB7C1BC5C")
            {
                // For custom rules the custom type name is looked up and, when it is not empty,
                // followed by "--", so the subject reads as type--rule name.
                customTypeName = PreviseRuleCustom.GetCustomTypeNameByRuleID(rule.ID);
                if (customTypeName != string.Empty)
                {
                    customTypeName += "--";
                }

                StartCheckCustom(rule, job, jobBase);

            }
            else
            {
                StartCheckBuildIn(rule, job, jobBase);
            }
        }
        #region 自定义预警

        #region 预警检查时调用
        /// <summary>
        /// 自定义预警
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="job"></param>
        /// <param name="jobBase"></param>
        private void StartCheckCustom(PreviseRule rule, JobEntry job, IPreviseJobBase jobBase)
        {
            Trace("自定义预警：" + rule.Name);

            // minValue and maxValue hold the window as text for the subject; minTemp/maxTemp are
            // the numeric bounds and dtMinValue/dtMaxValue the date bounds, which the recipient
            // filter query reuses after the main query.
            string minValue = "";
            string maxValue = "";
            decimal minTemp = new decimal(0);
            decimal maxTemp = new decimal(0);

            DateTime dtMinValue = DateTime.Now.Date;
            DateTime dtMaxValue = DateTime.Now.Date;
            DateTime dtCurrentDate;
            DataTable dt = null;
            string sqlSearch = "";
            string sqlOrderby = "";

            DateTime nextPreviseDT = DateTime.Now;
            PreviseRuleCustom entityCustom = PreviseRuleCustom.GetRuleCustomByRuleID(rule.ID);
            // These comparison operators go into the engine's search SQL through its {0} and {1}
            // slots; the date path keeps these inclusive defaults.
            string minSql = ">=";
            string maxSql = "<=";
            //年度预警
            if (entityCustom.DataType == 0)
            {
                // Numeric rules move both the next run time and the stored start date forward by
                // the statistic frequency in the frequency unit; e.g. unit 2 with frequency 1
                // moves them one month on. Rescheduling comes before the query, so it happens even
                // when nothing matches.
                GetPreviseDate(rule.StartDateTime, rule.FreqPreviseUnit, out nextPreviseDT, rule.StatisticFrequency);
                smsLang = UpdatePreviveRule(rule, job.ArgsString, nextPreviseDT, nextPreviseDT);
                (jobBase as PreviseJobCustom).CultureName = smsLang;

                #region 获取查询语句和条件及排序规则
                sqlSearch = jobBase.GetSearchSql(rule);
                #region 比较条件

                // For ">" and ">=", the window runs from the field value minus AheadOfNum up to
                // the value plus Range; for "<" and "<=", from the value plus AheadOfNum down to
                // the value minus Range. Example: value 100, AheadOfNum 5, Range 10 with "<" gives
                // 105 and 90, which the swap below turns into 90..105 with strict operators. Any
                // other link type leaves both bounds at 0 with ">=" and "<=".
                switch (entityCustom.linkType)
                {
                    case ">":
                        minTemp = Convert.ToDecimal(entityCustom.FieldValue) - rule.AheadOfNum;
                        maxTemp = Convert.ToDecimal(entityCustom.FieldValue) + rule.Range;
                        minSql = ">";
                        maxSql = "<";
                        break;
                    case ">=":
                        minTemp = Convert.ToDecimal(entityCustom.FieldValue) - rule.AheadOfNum;
                        maxTemp = Convert.ToDecimal(entityCustom.FieldValue) + rule.Range;
                        minSql = ">=";
                        maxSql = "<=";
                        break;
                    case "<":
                        minTemp = Convert.ToDecimal(entityCustom.FieldValue) + rule.AheadOfNum;
                        maxTemp = Convert.ToDecimal(entityCustom.FieldValue) - rule.Range;
                        minSql = ">";
                        maxSql = "<";
                        break;
                    case "<=":
                        minTemp = Convert.ToDecimal(entityCustom.FieldValue) + rule.AheadOfNum;
                        maxTemp = Convert.ToDecimal(entityCustom.FieldValue) - rule.Range;
                        minSql = ">=";
                        maxSql = "<=";
                        break;
                }
                // The swap keeps minTemp as the lower bound; the "<" cases invert the bounds
                // whenever AheadOfNum plus Range is positive.
                if (minTemp > maxTemp)
                {
                    decimal dTemp = minTemp;
                    minTemp = maxTemp;
                    maxTemp = dTemp;
                }

                // The engine's SQL must carry {0} and {1} for the two operators, each followed by
                // a positional parameter: the lower bound first, then the upper bound.
                sqlSearch = string.Format(sqlSearch, minSql, maxSql);
                #endregion
                #region 排序

                sqlOrderby = (jobBase as PreviseJobCustom).GetOrderBy();
                #endregion
                DbUtils.RunSelectCommand(sqlSearch + sqlOrderby, Isolation.ReadCommitted, out dt, DbUtils.MakeDecimalInParam("", minTemp), DbUtils.MakeDecimalInParam("", maxTemp));
                // The bounds are turned into text after any swap, so the subject shows the lower
                // one first.
                minValue = minTemp.ToString();
                maxValue = maxTemp.ToString();
                #endregion
            }
            else if (entityCustom.DataType == 1)//日期预警
            {
                // Date rules: the next run is the start date moved back by AheadOfNum in the ahead
                // unit and then forward by the frequency, while the new start date is the old one
                // plus the frequency. Example: ahead unit 1 (weeks) with AheadOfNum 1 and
                // frequency unit 2 (months) with frequency 1 fires roughly one week before the new
                // start date, which is one month later.
                GetPreviseDate(rule.StartDateTime, rule.AheadPreviseUnit, out nextPreviseDT, -rule.AheadOfNum);
                DateTime nextPreviseDT2;
                GetPreviseDate(nextPreviseDT, rule.FreqPreviseUnit, out nextPreviseDT2, rule.StatisticFrequency);
                DateTime nextPreviseDT3;
                GetPreviseDate(rule.StartDateTime, rule.FreqPreviseUnit, out nextPreviseDT3, rule.StatisticFrequency);
                smsLang = UpdatePreviveRule(rule, job.ArgsString, nextPreviseDT2, nextPreviseDT3);
                (jobBase as PreviseJobCustom).CultureName = smsLang;
                #region 获取查询语句和条件及排序规则
                // The window starts at the stored start date and spans Range units less one day;
                // e.g. a one-month range from the 10th ends on the 9th of the next month.
                dtMinValue = rule.StartDateTime;
                GetPreviseDate(dtMinValue, rule.RangePreviseUnit, out dtMaxValue, rule.Range);
                dtMaxValue = dtMaxValue.AddDays(-1).Date;
                sqlSearch = jobBase.GetSearchSql(rule);
                sqlSearch = string.Format(sqlSearch, minSql, maxSql);
                sqlOrderby = (jobBase as PreviseJobCustom).GetOrderBy();
                // The bounds are widened to 00:00:00 and 23:59:59 so that rows with a time part on
                // the last day still match; the text is parsed back with DateTime.Parse under the
                // current culture.
                DbUtils.RunSelectCommand(sqlSearch + sqlOrderby, out dt, DbUtils.MakeDateTimeInParam("", DateTime.Parse(dtMinValue.ToString("yyyy-MM-dd") + " 00:00:00")), DbUtils.MakeDateTimeInParam("", DateTime.Parse(dtMaxValue.ToString("yyyy-MM-dd") + " 23:59:59")));
                minValue = dtMinValue.Date.ToString("yyyy-MM-dd");
                maxValue = dtMaxValue.Date.ToString("yyyy-MM-dd");
                #endregion

            }
            //没有符合条件的预警数据
            if (dt == null || (dt != null && dt.Rows.Count <= 0))
            {
                // A DataType other than 0 or 1 leaves dt null and ends here without rescheduling;
                // a DataType of 0 or 1 with no rows ends here after rescheduling.
                Trace("没有符合条件的预警数据<<<<<<<预警结束");
                return;
            }
            #region 对结果集进行邮件、信息等方式提醒
            string subject = "";
            string message = string.Empty;
            // smsLang is whatever UpdatePreviveRule read from the job arguments. "en" and
            // "zh-cht", in any case, get their own wording; any other value gets the simplified
            // Chinese subject.
            switch (smsLang.ToLower())
            {
                case "en":
                    subject = rule.GetProjectName(smsLang) + "[" + customTypeName + rule.Name + "]Prompt(From" + minValue + "to" + maxValue + ")";//标题
                    break;
                case "zh-cht":
                    subject = rule.GetProjectName(smsLang) + "[" + customTypeName + rule.Name + "]提示（從" + minValue + "至" + maxValue + "）";//標題
                    break;
                default:
                    subject = rule.GetProjectName(smsLang) + "[" + customTypeName + rule.Name + "]提示（从" + minValue + "至" + maxValue + "）";//标题
                    break;
            }
            // The body lists every row of the main query, while the party messages later go only
            // to rows of the filtered query.
            string strBody = jobBase.GetMessageBody(dt, smsLang, rule.IsWorkFlow);//内容
            Trace("语种：" + smsLang.ToLower());
            Trace("Body" + strBody);

            // The filter appends a condition to the unsorted search, so the engine's SQL must end
            // in a WHERE clause that can refer to v_report_relation; ORDER BY is left off because
            // the new condition has to come last. The filter runs with the same bound parameters
            // as the main query.
            string sqlSearchFilter = sqlSearch + " and v_report_relation.em_id in (" + (jobBase as PreviseJobCustom).GetSendMailEmployeesSQL(entityCustom.ID) + ")";

            DataTable dtFilter = null;
            if (entityCustom.DataType == 0)
            {

                DbUtils.RunSelectCommand(sqlSearchFilter, Isolation.ReadCommitted, out dtFilter, DbUtils.MakeDecimalInParam("", minTemp), DbUtils.MakeDecimalInParam("", maxTemp));
            }
            else if (entityCustom.DataType == 1)
            {
                DbUtils.RunSelectCommand(sqlSearchFilter, Isolation.ReadCommitted, out dtFilter, DbUtils.MakeDateTimeInParam("", DateTime.Parse(dtMinValue.ToString("yyyy-MM-dd") + " 00:00:00")), DbUtils.MakeDateTimeInParam("", DateTime.Parse(dtMaxValue.ToString("yyyy-MM-dd") + " 23:59:59")));
            }
            // dtFilter decides who gets the party message; SendMail reads its UserID column row by
            // row.
            SendMail(rule, subject, strBody, dtFilter);
            #endregion

        }
        #endregion

        #region 内置预警
        /// <summary>
        /// 内置预警
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="job"></param>
        /// <param name="jobBase"></param>
        private void StartCheckBuildIn(PreviseRule rule, JobEntry job, IPreviseJobBase jobBase)
        {
            Trace("内置预警：" + rule.Name);
            #region 对预警时间进行计算
            DateTime nextPreviseDT;
            // This uses the same date arithmetic as the custom date path: the run fires AheadOfNum
            // ahead-units before the next start date, and the new start date is the old one plus
            // one frequency step.
            GetPreviseDate(rule.StartDateTime, rule.AheadPreviseUnit, out nextPreviseDT, -rule.AheadOfNum);
            DateTime nextPreviseDT2;
            GetPreviseDate(nextPreviseDT, rule.FreqPreviseUnit, out nextPreviseDT2, rule.StatisticFrequency);
            DateTime nextPreviseDT3;
            GetPreviseDate(rule.StartDateTime, rule.FreqPreviseUnit, out nextPreviseDT3, rule.StatisticFrequency);
            // Unlike the custom path, the returned language is not set on the engine; it is only
            // passed to GetMessageBody and used for the subject.
            smsLang = UpdatePreviveRule(rule, job.ArgsString, nextPreviseDT2, nextPreviseDT3);
            #endregion

            DataTable dt;
            string sqlSearch = "";
            #region 获取查询语句和条件及排序规则
            sqlSearch = jobBase.GetSearchSql(rule);
            DateTime minValue = rule.StartDateTime;
            DateTime maxValue;
            // The window runs from the start date through the start plus Range units less one day,
            // with both bounds at midnight.
            GetPreviseDate(minValue, rule.RangePreviseUnit, out maxValue, rule.Range);
            maxValue = maxValue.AddDays(-1).Date;

            // 对不同的预警类型的日期的取值差异进行统一化，并且加上取值范围
            switch (rule.ProjectID.ToString().ToUpper())
            {
                // 生日 的符合临界条件的数据
                case "95E33B6B-8117-4067-B728-EC9546C84B56":
                // 离职人员生日
                case "0501D831-D105-44E2-A129-17C2693C2481":
                // 停薪留职人生日
                case "0F026F0D-704C-434E-B76C-1083362EA8F9":
                // The four birthday engines get the bounds as quoted text in place of @minDate and
                // @maxDate, formatted by ToShortDateString under the current culture. Every other
                // engine gets two positional date parameters, lower then upper, with the upper
                // bound at midnight of the last day rather than 23:59:59 as in the custom date
                // path.
                case "AF6453FD-5FD4-43B7-8047-DD39D2E23DC3":
                    sqlSearch = sqlSearch.Replace("@minDate", "'" + minValue.ToShortDateString() + "'");
                    sqlSearch = sqlSearch.Replace("@maxDate", "'" + maxValue.ToShortDateString() + "'");
                    DbUtils.RunSelectCommand(sqlSearch, out dt);//不带参数
                    break;
                default:
                    DbUtils.RunSelectCommand(sqlSearch, out dt, DbUtils.MakeDateTimeInParam("", minValue), DbUtils.MakeDateTimeInParam("", maxValue));
                    break;
            }

            #endregion

            //没有符合条件的预警数据
            if (dt.Rows.Count <= 0)
            {
                // Rescheduling has already happened, so an empty result only skips the sending.
                Trace("没有符合条件的预警数据<<<<<<<预警结束");
                return;
            }
            #region 对结果集进行邮件、信息等方式提醒

            //预警的到期日的区间
            string subject = "";
            // Dates in the subject use a fixed yyyy-MM-dd format whatever the culture.
            string minDate = minValue.Date.ToString("yyyy-MM-dd");
            string maxDate = maxValue.Date.ToString("yyyy-MM-dd");
            // 将根据语言发送相应的信息或邮件
            // 服务器默认使用中文简体
            // 邮件与信息标题和正文内容的生成
            switch (smsLang.ToLower())
            {
                case "en":
                    subject = rule.GetProjectName(smsLang) + "[" + rule.Name + "] Expiry Prompt(From" + minDate + "to" + maxDate + ")";//标题
                    break;
                case "zh-cht":
                    subject = rule.GetProjectName(smsLang) + "[" + rule.Name + "]到期提示（ 從" + minDate + "至" + maxDate + "）";//標題
                    break;
                default:
                    subject = rule.GetProjectName(smsLang) + "[" + rule.Name + "]到期提示（从" + minDate + "至" + maxDate + "）";//标题
                    break;
            }

            string strBody = jobBase.GetMessageBody(dt, smsLang, rule.IsWorkFlow);//内容

            // The unfiltered result goes to SendMail, so every returned row's UserID gets the
            // party message when the rule asks for it.
            SendMail(rule, subject, strBody, dt);
            #endregion

        }
        #endregion

        #endregion
        #region 发送邮件
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="subject"></param>
        /// <param name="strBody"></param>
        /// <param name="dt"></param>
        private void SendMail(PreviseRule rule, string subject, string strBody, DataTable dt)
        {

            #region 信息系统系统设置
            // The first row of the notice settings is copied into Message's static fields (SMTP
            // host, authentication, send switches, admin address) before any message is stored; an
            // empty settings table makes Rows[0] throw.
            DataTable dtWorkTypeSetting = NoticeSettings.GetNoticeSettingInfo();
            // 设置smtp邮件服务器
            Message.m_stmp = dtWorkTypeSetting.Rows[0]["SMTPAddress"].ToString();
            Message.m_account = dtWorkTypeSetting.Rows[0]["AuthenAccount"].ToString();
            Message.m_password = dtWorkTypeSetting.Rows[0]["AuthenPassword"].ToString();
            Message.m_authenType = DbUtils.GetBooleanValue(dtWorkTypeSetting.Rows[0]["IsAuthen"].ToString());
            Message.m_sendemai = DbUtils.GetBooleanValue(dtWorkTypeSetting.Rows[0]["IsSendEmail"].ToString());
            Message.m_sendsms = DbUtils.GetBooleanValue(dtWorkTypeSetting.Rows[0]["IsSendSms"].ToString());
            Message.m_adminEmail = dtWorkTypeSetting.Rows[0]["AdminEmail"].ToString();//系统管理员邮箱地址
            #endregion

            // 邮件收件人集合
            UserCollection usercol = rule.Recipients;
            // 组合短信内容
            string mobile = string.Empty;
            //邮件
            Message.InsertAlertMessages(usercol, Guid.Empty, subject, strBody, rule.AttachmentID, true);
            Trace("......发送消息给指定人");

            // Alert messages have already been stored for all recipients with the body as it is
            // now, without the portal link added further down. All SMS sends share one try block,
            // so the first failure skips SMS for the remaining recipients and is only traced.
            try
            {
                for (int j = 0; j < usercol.Count; j++)
                {
                    // Each recipient is loaded again with User.GetUser to reach the owner's mobile
                    // number; a null or empty number means no SMS, and the SMS text is the subject
                    // alone.
                    Guid userId = usercol[j].ID;
                    User otherUser = User.GetUser(userId);
                    mobile = otherUser.Owner.Mobile;
                    if (mobile != null && mobile != "")
                    {
                        SynSendToSmsTask task = new SynSendToSmsTask(mobile, subject, true);
                        task.SendSms();
                        Trace("......发送短信给指定的收件人" + userId);
                    }
                }
            }
            catch
            {
                Trace("......发送短信给指定的收件人失败！");
            }

            string logoUrl = "";
            if (NoticeSettings.IsSystemProfileSetTrue())//取出系统参数设置的公司门户地址
            {
                //公司门户的地址
                string portalUrl = NoticeSettings.GetSysParamValue();
                //如果公司门户地址为空
                if (string.IsNullOrEmpty(portalUrl))
                {
                    //门户地址为服务器名加login.aspx
                    portalUrl = HRMSRuntime.DbSetting.MachineName;
                    if (portalUrl.IndexOf("://") <= -1)
                    {
                        portalUrl = "http://" + portalUrl + "/calterex/login.aspx";
                    }
                }
                else if (portalUrl.IndexOf("://") > -1)
                {
                }
                else
                {
                    portalUrl = "http://" + portalUrl;
                }

                // The link text is a localized resource looked up with the lowercased job
                // language.
                logoUrl = "<a href='" + portalUrl + "'>" + HRResource.GetResource("请登录系统作相关处理！", "009004027235", smsLang.ToLower()) + "</a>";
            }
            else
            {
                logoUrl = "<a>" + HRResource.GetResource("请登录系统作相关处理！", "009004027235", smsLang.ToLower()) + "</a>";
            }
            strBody = logoUrl + "<br>" + strBody;
            // 发送邮件

            Guid empty = Guid.Empty;
            // Each e-mail is tried on its own and its failure is swallowed, so one failed send
            // does not stop the rest.
            for (int i = 0; i < usercol.Count; i++)
            {
                SynSendToEmailTask syncSendTask = new SynSendToEmailTask(Guid.Empty, usercol[i].ID, subject, strBody, empty);
                try
                {
                    syncSendTask.SendEmail();
                    Trace("......发送邮件给 " + usercol[i].Name);
                }
                catch
                {
                }
            }
            // 给当事人发送消息、邮件和短信
            if (rule.IsSendParty)
            {
                // The party text has each space turned into &nbsp; and, when its first newline
                // comes after position 0, each CRLF turned into <br>; a lone LF is left as it is.
                string partyBody = rule.PartyBody;
                partyBody = this.ConvertWithSpaceToNBSP(partyBody);
                int index;
                index = partyBody.IndexOf('\n');

                //将回车替换(行数统一,前台邮件与后台统一,都是2行一段.)
                if (index > 0)
                {
                    partyBody = partyBody.Replace("\r\n", "<br>");
                }
                partyBody = this.ConvertWithSpaceToNBSP(partyBody);

                // One message is sent per result row. UserID is parsed with new Guid outside any
                // try block, so a missing or malformed value throws and ends sending for the
                // remaining rows.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Guid to = new Guid(dt.Rows[i]["UserID"].ToString());
                    User otherUser = User.GetUser(to);
                    string body;
                    // When IsShowEngOrNickName is set, the greeting uses the English name, then
                    // the nickname, then the last two characters of a name longer than two (a
                    // three-character name keeps its final two); otherwise it uses the full name.
                    // An empty party text sends an empty body with no greeting.
                    if (partyBody != string.Empty)
                    {
                        if (rule.IsShowEngOrNickName)
                        {

                            if (otherUser.Owner.EnglishName != "")
                            {
                                body = otherUser.Owner.EnglishName + " :" + "<br>" + partyBody;
                            }
                            else if (otherUser.Owner.NickName != "")
                            {
                                body = otherUser.Owner.NickName + " :" + "<br>" + partyBody;
                            }
                            else
                            {
                                if (otherUser.Owner.Name.Length > 2)
                                {
                                    body = otherUser.Owner.Name.Substring(otherUser.Owner.Name.Length - 2, 2) + " :" + "<br>" + partyBody;
                                }
                                else
                                {
                                    body = otherUser.Owner.Name + " :" + "<br>" + partyBody;
                                }
                            }
                        }
                        else
                        {
                            body = otherUser.Owner.Name + " :" + "<br>" + partyBody;
                        }
                    }
                    else
                    {
                        body = String.Empty;
                    }
                    // Party messages come from the rule's sender user with the party subject and
                    // attachment. The SMS carries the subject only, and the SMS and the e-mail
                    // each have their own try, so a failure affects only that one send.
                    Message.InsertAlertMessage(Guid.NewGuid(), to, rule.SenderUserId, rule.PartySbject, body, rule.AttachmentID, true);
                    Trace("......发送消息给当事人" + to);
                    try
                    {
                        mobile = otherUser.Owner.Mobile;
                        if (mobile != null && mobile != "")
                        {
                            SynSendToSmsTask task = new SynSendToSmsTask(mobile, rule.PartySbject, true);
                            task.SendSms();
                            Trace("......发送手机短信给当事人" + to);
                        }
                    }
                    catch
                    {
                        Trace("......发送手机短信给当事人失败！");
                    }
                    SynSendToEmailTask syncSendTask = new SynSendToEmailTask(rule.SenderUserId, to, rule.PartySbject, body, rule.AttachmentID);
                    try
                    {
                        syncSendTask.SyncSendEmail();
                        Trace("......发送邮件给当事人" + to);
                    }
                    catch
                    {
                    }
                    #endregion
                }
            }
        }

        #endregion

        #region 辅助方法
        /// <summary>
        /// 将字符串中的空格转换为&amp;nbsp;
        /// </summary>
        /// <param name="s">带有空格的字符.</param>
        /// <returns></returns>
        private string ConvertWithSpaceToNBSP(string s)
        {
            // Each space becomes "&nbsp;" so runs of spaces survive HTML rendering. Any null input
            // throws.
            char[] values;
            // Only the ' ' character is replaced; tabs and other whitespace pass through
            // unchanged.
            values = s.ToCharArray();
            s = "";
            foreach (char c in values)
            {
                if (c == ' ')
                {
                    s += "&nbsp;";
                    continue;
                }
                s = s + c;
            }
            return s;
        }

        /// <summary>
        /// 通过规则获取分析引擎
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        private IPreviseJobBase GetProject(PreviseRule rule)
        {
            // Each known project ID, compared in upper case, maps to its engine; the custom ID
            // yields PreviseJobCustom, which the custom path casts the engine to.
            IPreviseJobBase result = null;
            string projectID = rule.ProjectID.ToString();
            switch (projectID.ToUpper())
            {
                case "8F4D44B2-BB14-4E5F-ABCC-CB0602F6C642":
                    result = new PreviseJobContract();
                    break;

                case "1B74F140-D628-4A0A-98D9-C7A880069797":
                    result = new PreviseJobIndue();
                    break;

                case "95E33B6B-8117-4067-B728-EC9546C84B56":
                    result = new PreviseJobBirthday();
                    break;
                case "71143166-EF02-4FB6-BC64-1BA913CE19EF":
                    result = new PreviseJobFire();
                    break;
                case "49147766-3FAA-4574-BFD7-43379E692E98":
                    result = new PreviseJobRetire();
                    break;
                case "72B8DBD7-3410-43C1-A177-E09EA3029EFE":
                    result = new PreviseJobResignation();
                    break;
                case "C5E30888-D1F0-4372-9688-7435598B7B11":
                    result = new PreviseJobCertificate();
                    break;
                // 离职人员生日预警
                case "0501D831-D105-44E2-A129-17C2693C2481":
                    result = new PreviseJobBirthdayOfRetireEmp();
                    break;
                // 停薪留职人员生日预警
                case "0F026F0D-704C-434E-B76C-1083362EA8F9":
                    result = new PreviseJobBirthdayOfDimission();
                    break;
                // 在关停并转岗人员生日预警
                 case "AF6453FD-5FD4-43B7-8047-DD39D2E23DC3":
                    result = new PreviseJobBirthdayOfOutOfPosition();
                    break;
                //挂职预警
                case "569EC1A6-647E-4CAC-9EA3-B11095DA1154":
                    result = new PreviseJobTempTransfer();
                    break;
                case "D2F74236-22CD-4BEE-9F57-EB8EB7C1BC5C":
                    result = new PreviseJobCustom();
                    break;
            }
            return result;
        }
       
       

        #region 获取下次预警日期
        /// <summary>
        /// 获取下次预警日期
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="previseUnit"></param>
        /// <param name="previseDate"></param>
        /// <param name="duration"></param>
        public void GetPreviseDate(DateTime startDate, int previseUnit, out DateTime previseDate, decimal duration)
        {
            // Convert.ToInt32 rounds the decimal duration half to even (2.5 becomes 2); a negative
            // duration moves the date backwards.
            int iDuration = Convert.ToInt32(duration);
            //1＝周；2＝月；3＝季；4＝年
            switch (previseUnit)
            {
                // Unit 1 adds weeks (duration 2 is 14 days), 2 adds months, 3 adds quarters as
                // three months each, and 4 adds years as twelve months. Any other unit, including
                // 0, counts days. Every result drops the time of day, and AddMonths clamps to the
                // last day of shorter months.
                case 1:
                    previseDate = startDate.Add(new TimeSpan((iDuration * 7), 0, 0, 0)).Date;
                    break;
                case 2:
                    previseDate = startDate.AddMonths((iDuration)).Date;
                    break;
                case 3:
                    previseDate = startDate.AddMonths((iDuration) * 3).Date;
                    break;
                case 4:
                    previseDate = startDate.AddMonths((iDuration) * 12).Date;
                    break;
                default:
                    previseDate = startDate.Add(new TimeSpan((iDuration), 0, 0, 0)).Date;
                    break;
            }

        }
        #endregion

        #region 更新预警定时执行规则
        /// <summary>
        ///  更新预警的定时时间
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private string UpdatePreviveRule(PreviseRule rule, string args, DateTime newdt)
        {
            // This overload uses one date for both the stored start date and the new job's run
            // time.
            rule.StartDateTime = newdt;
            string language = "";
            // The language is the text between the first and second '#' of the job arguments; e.g.
            // " #en" gives "en", while no '#', or "#" alone, gives an empty language.
            if (args.IndexOf('#') != -1)
            {
                language = args.Split('#')[1];
            }
            string sLanguage = "";
            if (language != "")
            {
                sLanguage = " #" + language;
            }
            // A language is passed on as " #" plus the language so the next run parses it the same
            // way; without one, the new job gets an empty argument string.
            JobEntry previseJob = new JobEntry(newdt, typeof(PreviseJob), sLanguage);
            SimpleSchedulerService.Instance.AddJob(previseJob);
            rule.JobId = previseJob.JobID;
            return language;
        }
        private string UpdatePreviveRule(PreviseRule rule, string args, DateTime nextPreviseDT, DateTime nextStartDT)
        {
            string language = "";
            if (args.IndexOf('#') != -1)
            {
                language = args.Split('#')[1];
            }
            string sLanguage = "";
            if (language != "")
            {
                sLanguage = " #" + language;
            }
            // The stored start date becomes the next window start, while the new job fires at
            // nextPreviseDT, which is earlier when the rule warns ahead.
            rule.StartDateTime = nextStartDT;
            JobEntry previseJob = new JobEntry(nextPreviseDT, typeof(PreviseJob), sLanguage);
            SimpleSchedulerService.Instance.AddJob(previseJob);
            // Only the in-memory rule object changes here; the next Execute finds its rule by
            // Job_Id, so the stored rule row must carry this new job ID for that run to find it.
            rule.JobId = previseJob.JobID;
            return language;
        }
        #endregion
        #endregion
    }
    #endregion
}
