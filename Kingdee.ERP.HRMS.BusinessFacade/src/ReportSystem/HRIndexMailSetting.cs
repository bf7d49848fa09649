/*
 * Loads, edits, inserts, updates and deletes one HR-index mail setting row, and builds and sends a
 * per-recipient HTML statistics mail for it. An instance holds the row's values in fields plus the
 * DataRow they came from (_valueCache). Save picks insert or update from _isNullInstance, and
 * CopyTo writes the fields back into a row before HRIndexMailSettingDB saves it. Static helpers
 * read or delete the recipient, send-date and scheduler rows tied to a setting id, several of them
 * inside RunInTransaction. SentData reads the recipients, builds each mail from UserGrantManager
 * statistics, loads the shared MessageSystem.Message settings and sends through
 * SynSendToEmailTask; HRIndexMailSettingCollection loads one instance per key.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using System.Text;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// Summary description for HRIndexMailSetting.
    /// </summary>
    public class HRIndexMailSetting
    {
        /// <summary>
        /// Row the fields were read from, or the row DoInsert added. DoUpdate writes back into it
        /// and saves its Table, so it must be set before any update.
        /// </summary>
        private DataRow _valueCache = null;

        /// <summary>
        /// True from the parameterless constructor until DoInsert finishes. Save and SaveWithTrans
        /// use it to choose between inserting and updating.
        /// </summary>
        private bool _isNullInstance = false;


        #region Fields

        private string _mailremark;
        private string _schemename;
        private string _mailtitle;
        private string _sender;
        private string _sendercontact;
        private Guid _id;
        private int _sendtype;
        private int _sendtime;
        private DateTime _createdate;
        private int _sendertype;
        private Guid _servicejobid;
        private int _status;


        #endregion Fields

        #region Constructors

        /// <summary>
        /// Null instance constructor. Need to call SetValues to populate.
        /// </summary>
        public HRIndexMailSetting()
        {
            this._isNullInstance = true;
        }

        /// <summary>
        /// Initiailize this instance using a primary key.
        /// </summary>
        /// <param name="ID"></param>
        public HRIndexMailSetting(Guid ID)
        {
            this._isNullInstance = false;
            this.Initialize(ID);
        }

        /// <summary>
        /// Initiailize using an existing DataRow.
        /// </summary>
        /// <param name="row"></param>
        public HRIndexMailSetting(DataRow row)
        {
            this._isNullInstance = false;
            this._valueCache = row;
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// The id is passed as text. Zero rows raise an ArgumentNullException with no message, so
        /// "not found" surfaces as that type. If several rows come back, only the first is kept.
        /// </summary>
        private void Initialize(Guid ID)
        {
            DataTable table = HRIndexMailSettingDB.Instance.GetEntityData(ID.ToString());

            if (table.Rows.Count == 0)
            {
                throw new System.ArgumentNullException();
            }

            this._valueCache = table.Rows[0];
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Each column goes through a DbUtils converter, so the column types in the row must suit
        /// GetStringValue, GetGuidValue, GetInt32Value and GetDateTimeValue. A column missing from
        /// the row makes the indexer throw before any later field is set.
        /// </summary>
        private void Initialize(DataRow row)
        {
            this._mailremark = DbUtils.GetStringValue(row["MailRemark"]);
            this._schemename = DbUtils.GetStringValue(row["SchemeName"]);
            this._mailtitle = DbUtils.GetStringValue(row["MailTitle"]);
            this._sender = DbUtils.GetStringValue(row["Sender"]);
            this._sendercontact = DbUtils.GetStringValue(row["SenderContact"]);
            this._id = DbUtils.GetGuidValue(row["ID"]);
            this._sendtype = DbUtils.GetInt32Value(row["SendType"]);
            this._sendtime = DbUtils.GetInt32Value(row["SendTime"]);
            this._createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            this._sendertype = DbUtils.GetInt32Value(row["sendertype"]);
            this._servicejobid = DbUtils.GetGuidValue(row["servicejobid"]);
            this._status = DbUtils.GetInt32Value(row["Status"]);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// These setters change only the in-memory fields. Nothing reaches the database until Save,
        /// SaveWithTrans or a later CopyTo.
        /// </summary>
        public string MailRemark
        {
            get
            {
                return this._mailremark;
            }
            set
            {
                this._mailremark = value;
            }
        }

        public string SchemeName
        {
            get
            {
                return this._schemename;
            }
            set
            {
                this._schemename = value;
            }
        }

        public string MailTitle
        {
            get
            {
                return this._mailtitle;
            }
            set
            {
                this._mailtitle = value;
            }
        }

        public string Sender
        {
            get
            {
                return this._sender;
            }
            set
            {
                this._sender = value;
            }
        }

        public string SenderContact
        {
            get
            {
                return this._sendercontact;
            }
            set
            {
                this._sendercontact = value;
            }
        }

        /// <summary>
        /// CopyTo writes ID into the row as well, and DoDelete deletes by ID. Changing it on a
        /// loaded instance changes which key the next update writes and which rows Delete removes.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public int SendType
        {
            get
            {
                return this._sendtype;
            }
            set
            {
                this._sendtype = value;
            }
        }

        public int SendTime
        {
            get
            {
                return this._sendtime;
            }
            set
            {
                this._sendtime = value;
            }
        }

        public DateTime CreateDate
        {
            get
            {
                return this._createdate;
            }
            set
            {
                this._createdate = value;
            }
        }

        public int SenderType
        {
            get
            {
                return this._sendertype;
            }
            set
            {
                this._sendertype = value;
            }
        }

        public Guid ServiceJobID
        {
            get
            {
                return this._servicejobid;
            }
            set
            {
                this._servicejobid = value;
            }
        }

        public int Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Inserts when built with the parameterless constructor and not yet inserted, otherwise
        /// updates the cached row.
        /// Only SaveWithTrans and Delete wrap the work in RunInTransaction.
        /// </summary>
        public void Save()
        {
            if (this._isNullInstance == true)
            {
                this.DoInsert();
            }
            else
            {
                this.DoUpdate();
            }
        }


        /// <summary>
        /// Same insert-or-update choice as Save, but the chosen method is handed to
        /// RunInTransaction.Run as a delegate and the transaction object is disposed afterwards.
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction t = new RunInTransaction();

            RunInTransactionDelegate d;

            if (this._isNullInstance == true)
            {
                d = new RunInTransactionDelegate(this.DoInsert);
            }
            else
            {
                d = new RunInTransactionDelegate(this.DoUpdate);
            }

            t.Run(d);
            t.Dispose();
          
        }

        /// <summary>
        /// Both the child-row statement and the setting delete in DoDelete run within this one
        /// RunInTransaction.Run call.
        /// </summary>
        public void Delete()
        {
            RunInTransaction t = new RunInTransaction();
            RunInTransactionDelegate d = new RunInTransactionDelegate(this.DoDelete);
            t.Run(d);
            t.Dispose();
        }


        /// <summary>
        /// Whether a row matches, and how the names and values are compared, is decided by
        /// HRIndexMailSettingDB.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return HRIndexMailSettingDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return HRIndexMailSettingDB.Instance.Exist(fieldNames, fieldValues);
        }


        /// <summary>
        /// Starts from HRIndexMailSettingDB's EmptyTable so the new row has the table's columns.
        /// The cache and flag are set only after Save returns, so a failed save leaves the instance
        /// still marked for insert. A second Save on the same instance then updates instead of
        /// inserting another row.
        /// </summary>
        private void DoInsert()
        {
            DataTable table = HRIndexMailSettingDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            this.CopyTo(row);
            table.Rows.Add(row);
            HRIndexMailSettingDB.Instance.Save(table);
            this._valueCache = row;
            this._isNullInstance = false;
        }

        /// <summary>
        /// Needs _valueCache. An instance made with the parameterless constructor reaches here only
        /// after its first Save, which routes it to DoInsert and sets the cached row.
        /// </summary>
        private void DoUpdate()
        {
            this.CopyTo(this._valueCache);
            HRIndexMailSettingDB.Instance.Save(this._valueCache.Table);
        }

        /// <summary>
        /// Child rows in HRIndex_Recipient and HRIndex_SendDate are removed first, in one
        /// two-statement batch. The setting row itself is deleted last, by the same ID.
        /// </summary>
        private void DoDelete()
        {
            string sql = @"delete from HRIndex_Recipient where mailsettingid='" + ID.ToString() + @"' 
				         delete from HRIndex_SendDate where mailsettingid='" + ID.ToString() + "'";
            DbUtils.RunScalarCommand(sql);
            HRIndexMailSettingDB.Instance.Delete(this.ID.ToString());
        }

        /// <summary>
        /// Every field, ID included, is passed through DbUtils.GetNullValue before it is stored.
        /// The column names must match the target row's schema.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new System.ArgumentNullException();
            }

            row["MailRemark"] = DbUtils.GetNullValue(this.MailRemark);
            row["SchemeName"] = DbUtils.GetNullValue(this.SchemeName);
            row["MailTitle"] = DbUtils.GetNullValue(this.MailTitle);
            row["Sender"] = DbUtils.GetNullValue(this.Sender);
            row["SenderContact"] = DbUtils.GetNullValue(this.SenderContact);
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["SendType"] = DbUtils.GetNullValue(this.SendType);
            row["SendTime"] = DbUtils.GetNullValue(this.SendTime);
            row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);
            row["ServiceJobID"] = DbUtils.GetNullValue(this.ServiceJobID);
            row["Status"] = DbUtils.GetNullValue(this.Status);
            row["sendertype"] = DbUtils.GetNullValue(this.SenderType);
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL literal, for example O'Neil
        /// becomes O''Neil. Null stays null, and C# concatenation turns that into empty text, so a
        /// null schemeid yields mailsettingid=''.
        /// </summary>
        private static string QuoteSql(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 获得设定发送时间
        /// </summary>
        /// <param name="schemeid"></param>
        /// <returns></returns>
        public static DataTable GetDetailSendTime(string schemeid)
        {
            // Rows come back ordered by senddate, earliest first.
            string sql = @"select * from HRIndex_senddate where mailsettingid='" + QuoteSql(schemeid) + "' order by senddate asc";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }
        /// <summary>
        /// 获得相关方案的接收人
        /// </summary>
        /// <param name="schemeid"></param>
        /// <returns></returns>
        public static DataTable GetSchemeRecipient(string schemeid)
        {
            // Left joins keep a recipient even when no employee, primary position (isprimary=1),
            // unit or hrms_users row matches; those columns come back as DBNull. An employee with
            // more than one match in a joined table appears once per match. The single ?
            // placeholder is filled by the one Guid parameter, and new Guid throws FormatException
            // for text that is not a Guid.
            string sql = @"select a.id as recid,f.id as userid,a.indexschemeid as hrindexschemeid,b.em_id as employeid,b.name as employeename,e.id as unitid,e.name as unitname,d.id as positionid,
                         d.name as positionname,b.sex as sex ,a.title as title
                         from HRIndex_Recipient a
                         left join hm_employees b on a.RecipientID = b.em_id
                         left join org_position_employee c  on c.emid = b.em_id and c.isprimary=1
                         left join org_position d on d.id = c.positionid
						 left join org_unit e on e.id = d.unitid 
                         left join hrms_users f on f.FEmpID=b.EM_ID 
                         where a.MailSettingID =?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeGuidInParam("a.id", new Guid(schemeid)));
            return dt;
        }

        /// <summary>
        /// Returns every row of HRIndex_MailSettingScheme, with no filter.
        /// </summary>
        public static DataTable GetSchemeList()
        {
            string sql = @"select * from HRIndex_MailSettingScheme";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }

        /// <summary>
        /// LIKE 'id%' is a prefix match, so every HRMS_JobSchedulers row whose args begin with the
        /// scheme id is deleted.
        /// </summary>
        public static void StopService(string schemeid)
        {
            string sql = @"delete from HRMS_JobSchedulers where args like'" + QuoteSql(schemeid) + "%'";
            DbUtils.RunScalarCommand(sql);
        }

        /// <summary>
        /// Loads all matching recipient rows only to test whether the count is above zero.
        /// </summary>
        public static bool IsHasReciver(string schemeid)
        {
            string sql = @"select * from hrindex_recipient where mailsettingid='" + QuoteSql(schemeid) + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Guid.Empty returns without any database call. Otherwise the id reaches
        /// DoRemoveRecipients as list[0] through Run's params array.
        /// </summary>
        public static void RemoveRecipients(Guid schemeid)
        {
            if (schemeid.Equals(Guid.Empty) == true)
            {
                return;
            }

            RunInTransaction tran = new RunInTransaction();
            RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(DoRemoveRecipients);
            tran.Run(d, schemeid);
            tran.Dispose();
        }

        /// <summary>
        /// list[0] must be a boxed Guid, or the cast throws InvalidCastException.
        /// </summary>
        private static void DoRemoveRecipients(params object[] list)
        {

            Guid schemeid = (Guid)list[0];
            string sql = "delete from hrindex_recipient where mailsettingid='" + schemeid.ToString() + "'";
            DbUtils.RunScalarCommand(sql);
        }
        /// <summary>
        /// Filters only on recipientid, with no setting id, so the person is removed from the
        /// recipient lists of every mail setting. Guid.Empty is ignored.
        /// </summary>
        public static void DeleteRecipientByID(Guid emid)
        {
            if (emid.Equals(Guid.Empty) == true)
            {
                return;
            }

            RunInTransaction tran = new RunInTransaction();
            RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(DoDeleteRecipientByID);
            tran.Run(d, emid);
            tran.Dispose();
        }

        private static void DoDeleteRecipientByID(params object[] list)
        {

            Guid emid = (Guid)list[0];
            string sql = @"delete from hrindex_recipient where recipientid=?";
            DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("recipientid", emid));
        }


        /// <summary>
        /// Same guard and delegate pattern as RemoveRecipients, applied to HRIndex_SendDate.
        /// </summary>
        public static void RemoveSendDate(Guid schemeid)
        {
            if (schemeid.Equals(Guid.Empty) == true)
            {
                return;
            }

            RunInTransaction tran = new RunInTransaction();
            RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(DoRemoveSendDate);
            tran.Run(d, schemeid);
            tran.Dispose();
        }

        private static void DoRemoveSendDate(params object[] list)
        {

            Guid schemeid = (Guid)list[0];
            string sql = "delete from HRIndex_SendDate where mailsettingid='" + schemeid.ToString() + "'";
            DbUtils.RunScalarCommand(sql);
        }


        /// <summary>
        /// The rule object itself is passed as list[0]. DoSentData reads only its ID, MailTitle,
        /// MailRemark, SenderContact and Sender.
        /// </summary>
        public static void SentData(HRIndexMailSetting rule)
        {
            RunInTransaction tran = new RunInTransaction();
            RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(DoSentData);
            tran.Run(d, rule);
            tran.Dispose();
        }

        /// <summary>
        /// Scans dt for the first row whose Target_ID text equals targetid and formats its
        /// StaticStartTime as [year-month], with no zero padding: a March start gives a month part
        /// of 3. A null dt or no match gives "". DateTime.Parse follows the current culture.
        /// </summary>
        private static string GetDataTime(string targetid, DataTable dt)
        {
            string dtstr = "";
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Target_ID"].ToString() == targetid)
                    {
                        DateTime dtParamTime = DateTime.Parse(dt.Rows[i]["StaticStartTime"].ToString());
                        dtstr = "[" + dtParamTime.Year.ToString() + "-" + dtParamTime.Month.ToString() + "]";
                        break;
                    }
                }
            }
            return dtstr;
        }
        private static void DoSentData(params object[] list)
        {
            HRIndexMailSetting rule = (HRIndexMailSetting)list[0];

            // One row per recipient from GetSchemeRecipient. Each row gets its own mail, with its
            // own greeting and statistics table.
            DataTable dt = GetSchemeRecipient(rule.ID.ToString());

            StringBuilder strContent = new StringBuilder();
            // The mail title is passed to SynSendToEmailTask as its third argument. The HTML body
            // is the fourth.
            string hurl = rule.MailTitle;
            // Remark and contact are HTML-encoded before spaces become &nbsp; and line breaks
            // become <br>. In this order the added tags are not encoded. A null MailRemark or
            // SenderContact makes the Replace call throw.
            string mailremark = System.Net.WebUtility.HtmlEncode(rule.MailRemark);
            mailremark = mailremark.Replace(" ", "&nbsp;");
            string realname = "";
            string strContents = "";
            string sendercontact = System.Net.WebUtility.HtmlEncode(rule.SenderContact);
            sendercontact = sendercontact.Replace(" ", "&nbsp;");
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                // Reset for each recipient so no greeting or table rows carry over from the
                // previous one.
                strContent = new StringBuilder();
                realname = "";


                string strUserID = dt.Rows[j]["userid"].ToString();
                string employeid = dt.Rows[j]["employeid"].ToString();
                string recid = dt.Rows[j]["recid"].ToString();
                // DBNull.ToString() returns "", so a recipient whose employee did not join is
                // skipped and gets no mail.
                if (employeid != "")
                {
                    Employee emp = new Employee(new System.Guid(employeid));
                    HRIndexRecipient recipient = new HRIndexRecipient(new System.Guid(recid));
                    string title = System.Net.WebUtility.HtmlEncode(recipient.Title);
                    // The culture name is lower-cased before matching, so zh-CHS and zh-chs are
                    // treated alike. Only "en" changes the greeting; zh-chs, zh-cht and every
                    // other culture use the same Chinese form.
                    switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower())
                    {
                        case "zh-chs":
                            realname = realname + title + ",你好！";
                            break;
                        case "zh-cht":
                            realname = realname + title + ",你好！";
                            break;
                        case "en":
                            realname = realname +  "Hello," + title;
                            break;
                        default:
                            realname = realname + title + ",你好！";
                            break;
                    }

                    DataTable dtTable;
                    // The return value holds the statistics grid for this employee. dtTable
                    // carries the Target_ID and StaticStartTime rows that GetDataTime uses for
                    // each column header.
                    DataTable staticTartget = UserGrantManager.GetUserAllMailedSchemaDetailInfo(new System.Guid(employeid), out dtTable);
                    int columnscount = 0;
                    strContent.Append("<html>");
                    strContent.Append(realname.ToString());
                    strContent.Append("<br>");
                    strContent.Append("<br>");
                    strContent.Append(mailremark.Replace("\r\n", "<br>"));
                    strContent.Append("<br>");
                    strContent.Append("<br>");
                    strContent.Append("<br>");
                    switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower())
                    {
                        case "zh-chs":
                            strContent.Append("<h5 align='center'>人力资源统计表</h5>");
                            break;
                        case "zh-cht":
                            strContent.Append("<h5 align='center'>人力資源統計表</h5>");
                            break;
                        case "en":
                            strContent.Append("<h5 align='center'>Human Resources Statistic</h5>");
                            break;
                        default:
                            strContent.Append("<h5 align='center'>人力资源统计表</h5>");
                            break;
                    }
                    strContent.Append("<div align=center;style='FONT-WEIGHT: bold; FONT-SIZE: 20px;OVERFLOW:auto' >");
                    strContent.Append(@"<table  cellspacing='0' cellpadding='0' style='BORDER-COLLAPSE: collapse; width:100%;    
							height:19px;
							border-left-color:#6D6D6D;
							border-top-color:#6D6D6D;
							border-right-color:#6D6D6D;
							border-bottom-color:#6D6D6D;
							border-width:1px;     
							border-collapse:collapse; 
							background-color:#ffffff;     
							font-size:9pt;							
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>");
                    // When no statistics table comes back, the mail is still built and sent, with
                    // only the empty table wrapper.
                    if (staticTartget != null)
                    {
                        columnscount = staticTartget.Columns.Count;
                        strContent.Append("<tr bgcolor='#a2b4b1'>");
                        for (int m = 0; m < staticTartget.Columns.Count; m++)
                        {
                            if (m == 0)
                            {
                                strContent.Append("<td align=left>" + System.Net.WebUtility.HtmlEncode(staticTartget.Columns[m].ColumnName) + "</td>");
                            }
                            else
                            {
                                // Columns after the first are named "name\ttargetid". For
                                // "Staff\tT1", ThisName is "Staff" and targetid is "T1". A name
                                // with no tab gives IndexOf = -1, and Substring(0, -1) then throws
                                // ArgumentOutOfRangeException.
                                string targetid = staticTartget.Columns[m].ColumnName.Substring(staticTartget.Columns[m].ColumnName.IndexOf("\t") + 1);
                                string ThisName = staticTartget.Columns[m].ColumnName.Substring(0, staticTartget.Columns[m].ColumnName.IndexOf("\t"));
                                string datatime = GetDataTime(targetid, dtTable);
                                strContent.Append("<td align=left>" + System.Net.WebUtility.HtmlEncode(ThisName) + "<br>" + datatime + "</td>");
                            }
                        }
                        strContent.Append("</tr>");
                        for (int n = 0; n < staticTartget.Rows.Count; n++)
                        {
                            strContent.Append("<tr>");
                            // The first column is the row label, left-aligned. The rest are
                            // right-aligned values, and every cell is HTML-encoded.
                            for (int p = 0; p < columnscount; p++)
                            {
                                if (p == 0)
                                {
                                    strContent.Append("<td align=left>" + System.Net.WebUtility.HtmlEncode(staticTartget.Rows[n][p].ToString()) + "</td>");
                                }
                                else
                                {
                                    strContent.Append("<td align=right>" + System.Net.WebUtility.HtmlEncode(staticTartget.Rows[n][p].ToString()) + "</td>");
                                }
                            }
                            strContent.Append("</tr>");
                        }
                    }
                    strContent.Append("</table></div>");
                    strContent.Append("<br><br>");
                    strContent.Append(sendercontact.Replace("\r\n", "<br>"));
                    strContent.Append("</html>");
                    strContents = strContent.ToString();

                    //初始化邮箱、短信配置参数
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_stmp = NoticeSettings.SMTPADDRESS;

                    MessageSystem.Message.m_account = NoticeSettings.SMTP_Account;
                    MessageSystem.Message.m_password = NoticeSettings.SMTP_Password;
                    MessageSystem.Message.m_authenType = NoticeSettings.SMTP_AuthenType;
                    MessageSystem.Message.m_sendemai = NoticeSettings.IsSendEmail;
                    MessageSystem.Message.m_sendsms = NoticeSettings.IsSendSms;
                    //发送人Email
                    MessageSystem.Message.m_adminEmail = NoticeSettings.AdminEmail;

                    // Needs a userid. A recipient with an employee but no hrms_users row is
                    // skipped and gets no mail.
                    if (strUserID != "")
                    {
                        // The first argument is always Guid.Empty, the target user comes from
                        // hrms_users, and the setting's Sender is passed as the last argument.
                        SynSendToEmailTask sm = new SynSendToEmailTask(System.Guid.Empty, new Guid(strUserID), hurl, strContents, rule.Sender);
                        sm.SendEmail();
                    }
                }
            }
        }
        #endregion Methods
    }
    /// <summary>
    /// Summary description for HRIndexMailSettingCollection.
    /// </summary>
    public class HRIndexMailSettingCollection : System.Collections.ICollection
    {
        #region Fields

        /// <summary>
        /// Untyped list of HRIndexMailSetting instances. The indexer casts items back on the way
        /// out.
        /// </summary>
        System.Collections.ArrayList _arrayList;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Column 0 of each record must be a Guid. Each key loads its full row through
        /// HRIndexMailSetting(Guid), so there is one extra query per record while this reader is
        /// still open. The reader is closed after the loop.
        /// </summary>
        public HRIndexMailSettingCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null) throw new System.ArgumentNullException("datareader");
            _arrayList = new System.Collections.ArrayList();
            while (datareader.Read())
            {
                Guid key = (Guid)datareader[0];
                this.Add(new HRIndexMailSetting(key));
            }
            datareader.Close();
        }

        public HRIndexMailSettingCollection()
        {
            _arrayList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Same as the reader form, but keys come from column 0 of each row. A DBNull key makes the
        /// Guid cast throw InvalidCastException.
        /// </summary>
        public HRIndexMailSettingCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null) throw new System.ArgumentNullException("dataTable");
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                Guid key = (Guid)dataTable.Rows[i][0];
                this.Add(new HRIndexMailSetting(key));
            }
        }

        #endregion Constructors

        #region ICollection Implementation

        public int Count
        {
            get { return _arrayList.Count; }
        }

        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        #endregion ICollection Implementation

        /// <summary>
        /// An index outside 0..Count-1 makes ArrayList throw ArgumentOutOfRangeException.
        /// </summary>
        public HRIndexMailSetting this[int index]
        {
            get
            {
                return (HRIndexMailSetting)_arrayList[index];
            }
        }

        public int Add(HRIndexMailSetting item)
        {
            return _arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// HRIndexMailSetting defines no Equals, so an item is matched by reference. Only the first
        /// occurrence of that same instance is removed.
        /// </summary>
        public void Remove(HRIndexMailSetting item)
        {
            _arrayList.Remove(item);
        }

    }

}
