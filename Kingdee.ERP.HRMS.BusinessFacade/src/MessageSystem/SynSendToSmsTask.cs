/*
 * Sends SMS messages through KDMobileForNet on a pool thread and passes received ones on. A
 * SynSendToSmsTask holds one comma-joined list of mobile numbers and a message, taken from
 * arguments or from the Mobile column of a DataTable. SendSms reads the connection string and
 * language on the calling thread, from the HTTP session when there is one and otherwise from the
 * runtime settings, and hands them to Worker in a ThreadInfo. Worker sends only when SMS is
 * enabled in Message or the task asks for saving or a forced send. It may then record the returned
 * SMS id in the database.
 */
using System;
using System.Threading;
using System.Web;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// Carries what the pool thread needs, captured on the request thread because
    /// HttpContext.Current is not available on a pool thread. Worker sets Asyn when it finishes.
    /// </summary>
    public class ThreadInfo
    {
        public System.Threading.AutoResetEvent Asyn;
        public string ConnInfo;
        public string LanType;
        public bool NeedSave; //是否存储回复SmsID
        public ThreadInfo(System.Threading.AutoResetEvent asyn, string connInfo, string lanType)
        {
            this.Asyn = asyn;
            this.ConnInfo = connInfo;
            this.LanType = lanType;
            this.NeedSave = false;
        }
        public ThreadInfo(System.Threading.AutoResetEvent asyn, string connInfo, string lanType, bool needSave)
        {
            this.Asyn = asyn;
            this.ConnInfo = connInfo;
            this.LanType = lanType;
            this.NeedSave = needSave;
        }
    }

	public class SynSendToSmsTask
	{
		private System.Guid m_sMSID;
		/// <summary>
		/// Forces Worker to send even when Message.m_sendsms is off, and makes it store the
		/// returned id against m_sMSID.
		/// </summary>
		private bool m_needSave;
		private bool m_needReply;
		/// <summary>
		/// Forces Worker to send even when Message.m_sendsms is off.
		/// </summary>
		private bool m_winSend;
		private string m_mobilenumber="";//手机号码
		private string m_message="";//短信内容

		/// <summary>
		/// 发送的对象。
		/// </summary>
		/// <param name="MobileNumber"></param>
		/// <param name="Message"></param>
		public SynSendToSmsTask(string MobileNumber,string Message)
		{
			m_mobilenumber=MobileNumber;
			m_message=Message;
		}

		public SynSendToSmsTask(string MobileNumber,string Message,bool windSend)
		{
			m_mobilenumber=MobileNumber;
			m_message=Message;
			m_winSend = windSend;
		}

		public SynSendToSmsTask(string MobileNumber,string Message,System.Guid SmsID,bool NeedSave,bool NeedReply)
		{
			m_mobilenumber=MobileNumber;
			m_message=Message;
			m_sMSID = SmsID;
			m_needSave = NeedSave;
			m_needReply = NeedReply;
		}

        /// <summary>
        /// 供调查问卷使用
        /// </summary>
        /// <param name="m_mobile"></param>
        /// <param name="Message"></param>
        /// <param name="isSurvey"></param>
		public SynSendToSmsTask(object m_mobile, string Message, bool isSurvey)
        {
            // A DBNull number leaves both number and message empty, so Worker sends nothing.
            if (!Convert.IsDBNull(m_mobile))
            {
                m_mobilenumber = m_mobile.ToString();
                m_message = Message;
            }
        }

		/// <summary>
		/// 提供从传入数据集RecieverDt中获取创建消息对象的手机号码。
		/// </summary>
		/// <param name="RecieverDt">提供手机接收人信息列的表名Mobile，表列名索引必须显式指定，不能脱离此索引方式。</param>
		public void Initial(DataTable RecieverDt,string Message)
		{
			// Example: Mobile values A, DBNull and B give "A,B,"; the trailing comma stays because
			// Trim removes only whitespace. A table with no usable rows gives an empty number,
			// which Worker skips. The table needs a Mobile column, or the DataRow indexer throws.
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			object o;
			string m;
			foreach(DataRow r in RecieverDt.Rows)
			{
				o=r["Mobile"];
				if(!Convert.IsDBNull(o))
				{
					m = r["Mobile"].ToString();
					sb.Append(m+",");
				}
			}
			m_mobilenumber=sb.ToString().Trim();
			m_message=Message;
		}

		/// <param name="RecieverDt">表名Mobile，表列名索引必须显式指定，不能脱离此索引方式。</param>
		public SynSendToSmsTask(DataTable RecieverDt,string Message)
		{
			Initial(RecieverDt,Message);
		}

		public SynSendToSmsTask(DataTable RecieverDt,string Message,System.Guid SmsID,bool NeedSave,bool NeedReply)
		{
			Initial(RecieverDt,Message);
			m_needSave=NeedSave;
			m_needReply=NeedReply;
			m_sMSID=SmsID;
		}

		/// <summary>
		/// 发送短信，带回复选项
		/// </summary>
		public void SendSms()
		{
			// Read here on the caller's thread, and the session language is lower-cased. With an
			// HTTP context, the session must hold ConnectionString; without one, the runtime
			// database settings are used.
			ThreadInfo ti = new ThreadInfo(
				new AutoResetEvent(false),
				//20080612 这里经常会出现HTTPContext为null的情况。修正之。
				HttpContext.Current != null ? HttpContext.Current.Session.Contents["ConnectionString"].ToString() : HRMSRuntime.DbSetting.ConnectionString,
				HttpContext.Current != null && HttpContext.Current.Session["CurrentLanguage"] != null ? HttpContext.Current.Session["CurrentLanguage"].ToString().ToLower() : HRMSRuntime.DbSetting.Language);
			ThreadPool.QueueUserWorkItem(
				new WaitCallback(Worker),
				ti);
		}


		private void Worker(object state)
		{
			try
			{
				ThreadInfo cti = (ThreadInfo)state;
				string svMsg=string.Empty;

				// An empty number or an empty message skips the send even when one of these
				// switches is on.
				if (Message.m_sendsms || m_needSave || this.m_winSend)
				{
					if (m_mobilenumber != "" && m_message != "")
					{
						// The connection string is embedded in braces, and the library's language
						// code is appended after "Language=".
						string ConstrPara = @"ConnectString={" + cti.ConnInfo + "};UserName=Administrator;UserID=16394;DBMS Name=Microsoft SQL Server;DBMS Version=7.0/2000;SubID=super;AcctType=gy;Setuptype=rlzy;Language=";
						string lanType = "chs";

						// Example: zh-CHT maps to cht and en to en; anything else, including en-US
						// or zh-CHS, maps to chs.
						switch(cti.LanType.ToLower())
						{
							case "zh-cht": //繁体
								lanType = "cht";
								break;
							case "en":
								lanType = "en";
								break;
							default:
								lanType = "chs";
								break;
						}

						// svMsg is a copy because both arguments are passed by ref; the call may
						// also replace m_mobilenumber itself.
						svMsg = m_message;
						ConstrPara = ConstrPara + lanType;
						if (m_mobilenumber!="")
						{
							KDMobileForNet kdm = new KDMobileForNet();
							string smsid = kdm.SmsSendForDotNet(ref m_mobilenumber, ref svMsg, ConstrPara, m_needReply, "K3HR");
                            //存储回复SmsID
                            if (this.m_needSave && smsid != null && smsid != "")
                            {
                                // Runs only when saving is requested and an id came back. An id
                                // that is not in GUID format makes new Guid throw, and the catch
                                // below drops the save.
                                string strSql = "update HR_SMS_SMSReceiver set SendSMSID=? where SMSID=?";
						        DbUtils.RunCommand(strSql, cti.ConnInfo, 
                                    DbUtils.MakeGuidInParam("SendSMSID", new Guid(smsid)),
                                    DbUtils.MakeGuidInParam("SMSID", m_sMSID));

                            }
						}
					}
				}
			}
			catch (Exception)
			{
				// No caller can receive the exception on a pool thread.
			}
			// Signals completion even when nothing was sent or the send failed.
			((ThreadInfo)state).Asyn.Set();
		}

		/// <summary>
		/// Passes propStr straight to KDMobileForNet.ReceiveSms and returns its array unchanged.
		/// </summary>
		public static System.Array ReceiveSms(string propStr)
		{
			KDMobileForNet kdm = new KDMobileForNet();
			Array arrRec = kdm.ReceiveSms(propStr); //调用的手机部分外接口接收包一次最多10条 20080527
			return arrRec;
		}
	}
}
