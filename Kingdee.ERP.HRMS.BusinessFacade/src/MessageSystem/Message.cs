using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Kingdee.K3.PUBLIC.COMMON.MessageCenter;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// Message 的摘要说明。
	/// </summary>
	/// 

	public class Message
	{
		protected DataRow RowCache;

		#region Properties
		private Guid m_id;

		public static string m_stmp;
		public static string m_account;
		public static string m_password;
		public static bool m_authenType;
		public static bool m_senderAuthen; 
		public static string m_adminEmail;
		public static bool m_sendemai;
		public static bool m_sendsms;
        public static bool m_isotitle;
		#endregion

		#region Constructors
		#region Constructor for ID 以记录ID为参数构造“消息”实例
		public Message(Guid ID)
		{
			//记录调用此构造函数时传入的记录ID
			m_id = ID;
			//根据记录ID装载整条记录，并存入RowCache中备用
			InitMessage();
		}

		/// <summary>
		/// 获取与邮件相关的参数
		/// </summary>
		public static void InitMessage()
		{
			if (m_stmp == null) {
				//边框服务器
				m_stmp = NoticeSettings.SMTPADDRESS; 
				//用户名
				m_account = NoticeSettings.SMTP_Account;
				//密码
				m_password = NoticeSettings.SMTP_Password;
				//认证
				m_authenType =NoticeSettings.SMTP_AuthenType;
				//是否发送邮件
				m_sendemai = NoticeSettings.IsSendEmail;
				//是否发送短信
				m_sendsms = NoticeSettings.IsSendSms;
				//管理员的电子邮件地址
				m_adminEmail = NoticeSettings.AdminEmail;
				//允许SMTP的服务器验证;
				m_senderAuthen = NoticeSettings.SMTP_SenderAuthen;
                //邀请标题
                m_isotitle = NoticeSettings.SMTP_ISOTitle;
			} else {
                m_isotitle = NoticeSettings.SMTP_ISOTitle;
			}
		}


		#endregion
		#region Constructor for DataRow 以记录的从缓冲（DataRow）构造“消息”实例
		public Message(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			//保存行到RowCache变量
			RowCache = row;
			//取行中的ID字段保存到此实例的m_id变量，用以更新时确定缩小范围
			m_id = DbUtils.GetGuidValue(RowCache["ID"]);
		}
		#endregion
		#endregion

		#region 属性
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}

		public Guid RecieverID
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetGuidValue(RowCache["RecieverID"]);
			}
		}

		public Guid SenderID
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetGuidValue(RowCache["SenderID"]);
			}
		}
		public string Name
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Name"]);
			}
		}
		public string Subject
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Subject"]);
			}
		}

		public string Body
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Body"]);
			}
		}

		public string UrlPath
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["UrlPath"]);
			}
		}

		public string IDAndUrl
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["IDAndUrl"]);
			}
		}

		public int MsgType
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetInt32Value(RowCache["MsgType"]);
			}
		}

		public DateTime RecDate
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetDateTimeValue(RowCache["RecDate"]);
			}
		}


		public DateTime HandleDate
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetDateTimeValue(RowCache["HandleDate"]);
			}
			set
			{
				string sqlText = "Update MS_Message Set HandleDate = ? Where ID = '"+m_id.ToString()+"'";
				DbUtils.RunCommand(sqlText,
					DbUtils.MakeDateTimeInParam("handledate",value));
			}
		}

		public DateTime ReadDate
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetDateTimeValue(RowCache["ReadDate"]);
			}
			set
			{
				string sqlText = "Update MS_Message Set ReadDate = ?  Where ID = '"+m_id.ToString()+"'";

				DbUtils.RunCommand(sqlText,
					DbUtils.MakeDateTimeInParam("ReadDate",value));
			}
		}

		public int DealType
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetInt32Value(RowCache["DealType"]);
			}
		}

		public Guid SourceID
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetGuidValue(RowCache["SourceID"]);
			}
		}

		public bool IsRead
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetBooleanValue(RowCache["IsRead"]);
			}
			set
			{
				string sqlText = "Update MS_Message Set IsRead = ? Where ID = '"+m_id.ToString()+"'";

				DbUtils.RunCommand(sqlText,
					DbUtils.MakeBitInParam("IsRead",value));
				//设置阅读日期
				ReadDate = System.DateTime.Now;
			}
		}

		public bool IsDeal
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetBooleanValue(RowCache["IsDeal"]);
			}
			set
			{
				string sqlText = "Update MS_Message Set IsDeal = ? Where ID = '"+m_id.ToString()+"'";

				DbUtils.RunCommand(sqlText,
					DbUtils.MakeBitInParam("IsDeal",value));

				//设置处理日期
				HandleDate = System.DateTime.Now;
			}
		}


		/// <summary>
		///  public boolean isMsgExist
		/// </summary>
		public bool isMsgExist
		{
			get
			{
				DataTable dt ;
				string query="Select 1 From MS_Message Where ID='"+ID.ToString()+"'";
				DbUtils.RunSelectCommand(query,out dt);		

				if (dt.Rows.Count==0)
				{
					return false;
				}
				return true;
			}
		}

		public bool IsAttach
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetBooleanValue(RowCache["IsAttach"]);
			}
		}

		public int Important
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetInt32Value(RowCache["Important"]);
			}
		}

		public string Attach
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Attach"]);
			}
		}

		public Guid AttachmentID
		{
			get
			{
				if(this.RowCache == null)
				{
					Load(m_id);
				}
				return DbUtils.GetGuidValue(RowCache["Attachment_id"]);
			}
		}
		#endregion
		#region Functions
		#region Load load record(use this.m_id) 加载消息
		protected void Load(Guid ID) //指定ID实现载入
		{
			DataTable dt;			
        
			string sqlText="Select A.*,C.Name As Name,CONVERT(char(36),A.ID)+'|'+A.UrlPath AS IDAndUrl From MS_Message A Left Outer Join HRMS_users B On A.SenderID = B.ID Left Outer Join HM_Employees C ON C.EM_ID = B.FEmpID Where A.ID='"+ID.ToString()+"'";

			DbUtils.RunSelectCommand(sqlText,out dt);		

			if(dt.Rows.Count == 0)
			{
				throw(new Exception(HRResource.GetResource("当前ID：","009004026752")+ID.ToString()+HRResource.GetResource("在表MS_Message中已不存在","009004027213")));
			}
			RowCache = dt.Rows[0];				//返回所取到的消息的那行记录
		}

		#endregion

		#region Drop 删除消息
		public void Drop()
		{
			string sqlText ="Delete MS_Message Where ID = '"+this.m_id.ToString()+"'";

			DbUtils.RunCommand(sqlText);
		}
		#endregion
		#endregion	//end of functions

		/// <summary>
		/// 取得消息
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="readstatus">0未读，1已读，9全部</param>
		/// <returns></returns>
		#region public static DataTable GetMessage(Guid userId,int readstatus)
		public static DataTable GetMessage(Guid userId,int readstatus,Kingdee.ERP.HRMS.Common.LoginSystemEnum loginSystem)
		{
			string strQuery = GetMessageQuery(userId,readstatus,loginSystem);
			DataTable dt;
			DbUtils.RunSelectCommand(strQuery,Isolation.ReadUncommitted,out dt);

			return dt;
		}
		#endregion	//end of GetMessage

		public static DataTable GetMessage(string account,int readstatus,string connectString)
		{
			ArrayList paramList = new ArrayList();

			DataTable dt = new DataTable();

            //采用参数化的方式绑定变量
            string query;
			if (readstatus == ((int)Kingdee.ERP.HRMS.Common.ReadStatus.All))// 全部消息
            {
				query = @"Select A.ID,A.UrlPath,Name = Case When C.Name is null Then '人力资源系统' Else C.Name End,A.Subject,A.RecDate
							From MS_Message A 
							Inner Join HRMS_users B On A.RecieverID = B.ID 
							Left Outer Join HM_Employees C On C.EM_ID = B.FEmpID 
							Where B.account=? And A.MsgType=0 Order By A.RecDate Desc";
				DbUtils.RunSelectCommand(query,Isolation.ReadUncommitted,connectString,out dt,DbUtils.MakeNVarCharInParam("",account,50));
            }
            else															 // 未读/已读消息
			{
				query=@"Select A.ID,A.UrlPath,Name = Case When C.Name is null Then '人力资源系统' Else C.Name End,A.Subject,A.RecDate
							From MS_Message A 
							Left Outer Join HRMS_users B On A.RecieverID = B.ID
							Left Outer Join HM_Employees C On C.EM_ID = B.FEmpID 
							Where B.account=? And A.MsgType=0 And A.IsRead=?
							Order By A.RecDate Desc";
				DbUtils.RunSelectCommand(query,Isolation.ReadUncommitted,connectString,out dt,DbUtils.MakeNVarCharInParam("",account,50),DbUtils.MakeInt32InParam("",readstatus));
            }

			return dt;
		}

		public static string GetMessageQuery(Guid userId,int readstatus,Kingdee.ERP.HRMS.Common.LoginSystemEnum loginSystem)
		{
			//在门户中消息提醒的显示与在HR系统中稍有不同
			System.Text.StringBuilder buildQuery = new System.Text.StringBuilder();
			buildQuery.AppendFormat(@"Select A.ID,Subject,RecDate,IsAttach,IsRead,Important,C.Name As Name From MS_Message A 
					Left Outer Join HRMS_users B On A.SenderID = B.ID
					Left Outer Join HM_Employees C On C.EM_ID = B.FEmpID
					Where A.RecieverID='{0}' ",userId.ToString());
			switch (loginSystem)
			{
				case Kingdee.ERP.HRMS.Common.LoginSystemEnum.MSS:
				case Kingdee.ERP.HRMS.Common.LoginSystemEnum.ESS:
					buildQuery.AppendLine(" AND SourceID = '4CAAA3C7-22DB-4F7A-ADA6-6F47AD065755' "); 
					break;
				default:
					buildQuery.AppendLine(" AND (SourceID <> '4CAAA3C7-22DB-4F7A-ADA6-6F47AD065755' OR SourceID IS NULL) "); 
					break;
			}

            if (readstatus == ((int)Kingdee.ERP.HRMS.Common.ReadStatus.All))	// 全部消息
            {
                buildQuery.AppendLine("And A.MsgType=0 Order By A.RecDate Desc");
            }
            else															// 未读/已读消息
            {
                buildQuery.AppendFormat("And A.MsgType=0 And A.IsRead={0} Order By A.RecDate Desc",readstatus);
            }
			
			return buildQuery.ToString();
		}

		//获取工作流事项
		public static DataTable GetTask(Guid userId,int dealStatus)
		{
    		string strQuery = GetTaskQuery(userId,dealStatus);
			DataTable dt;
			DbUtils.RunSelectCommand(strQuery,Isolation.ReadUncommitted,out dt);

			return dt;
		}

		public static DataTable GetTask(string account,int dealStatus,string connectString)
		{
			DataTable dt = new DataTable();

			//采用参数化的方式绑定变量
			string query;
			if (dealStatus == ((int)Kingdee.ERP.HRMS.Common.DenyDealStatus.All))	// 全部消息
			{
                query = @"Select A.ID,A.UrlPath,Name = Case When C.Name is null Then '人力资源系统' Else C.Name End,A.Subject,A.RecDate
							From MS_Message A 
							Inner Join HRMS_users B On A.RecieverID = B.ID 	
							Left Join HM_Employees C ON C.EM_ID = B.FEmpID				
							Where B.Account=? And A.MsgType=1
							Order By A.RecDate Desc";
				DbUtils.RunSelectCommand(query,Isolation.ReadUncommitted,connectString,out dt,DbUtils.MakeNVarCharInParam("",account,50));

			}
			else															// 未处理/已处理消息
			{
                query = @"Select A.ID,A.UrlPath,Name = Case When C.Name is null Then '人力资源系统' Else C.Name End,A.Subject,A.RecDate
							From MS_Message A 
							Inner Join HRMS_users B On A.RecieverID = B.ID 	
							Left Join HM_Employees C ON C.EM_ID = B.FEmpID				
							Where B.Account=? And A.MsgType=1 And A.IsDeal=?
							Order By A.RecDate Desc";
				DbUtils.RunSelectCommand(query,Isolation.ReadUncommitted,connectString,out dt,DbUtils.MakeNVarCharInParam("",account,50),DbUtils.MakeInt32InParam("",dealStatus));
			}

			return dt;
		}
	

   	 	public static DataTable GetTask(string strsql)
		{
			DataTable dt ;
			DbUtils.RunSelectCommand(strsql,out dt);
			return dt;
		}

		public static string GetTaskQuery(Guid userId,int dealStatus)
		{
			System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
			sqlBuilder.AppendFormat(@"Select  A.UrlPath,A.SenderID,A.RecieverID,A.Subject,A.RecDate,A.Important,A.IsRead,A.IsDeal,A.IsAttach,C.Name As Name,CONVERT(char(36),A.ID)+'|'+A.UrlPath AS IDAndUrl From MS_Message A 
								Left Outer Join HRMS_users B On A.SenderID = B.ID
								Left Outer Join HM_Employees C ON C.EM_ID = B.FEmpID
								Where A.RecieverID='{0}' And A.MsgType=1",userId.ToString());

			if(dealStatus != ((int)Kingdee.ERP.HRMS.Common.DenyDealStatus.All))
			{
				sqlBuilder.AppendFormat(" And A.IsDeal={0} ",dealStatus);
			}
			//不显示EBOS发起的审批
			sqlBuilder.Append(" and urlPath not like '%FClassTypeID%' Order By A.RecDate Desc");
			return sqlBuilder.ToString();
		}

		/// <summary>
		/// 生成代理任务查询语句
		/// </summary>
		/// <param name="empID">代理人员工ID</param>
		/// <param name="dealStatus">处理状态-0待办、1已办、9全部</param>
		/// <returns></returns>
		public static string GetProxyTaskQuery(Guid empID, int dealStatus)
		{
			return GetProxyTaskQuery(empID, dealStatus, null, "ORDER BY RecDate DESC");
		}

		/// <summary>
		/// 生成代理审批任务的查询语句
		/// </summary>
		/// <param name="empID">代理人员工ID</param>
		/// <param name="dealStatus">处理状态-0待办、1已办、9全部</param>
		/// <param name="filter">查询条件</param>
		/// <param name="order">排序条件</param>
		/// <returns></returns>
		public static string GetProxyTaskQuery(Guid empID, int dealStatus, string filter, string order)
		{
			string sql = @"
                SELECT UrlPath, SenderID, RecieverID, Subject, RecDate, Important, IsRead, IsDeal, IsAttach,
                     e.Name, po.Principal, po.PrincipalPosition,
                     CONVERT(char(36),ms.ID)+'|'+ UrlPath + '&ProxyID=' + po.ProxyID AS IDAndUrl
                FROM
                (
                    SELECT ID,UrlPath,SenderID,RecieverID,Subject,RecDate,Important,IsRead,IsDeal,IsAttach
                    FROM MS_Message
                    INNER JOIN
                    (
                        SELECT DISTINCT u.ID AS PrincipalUserID
                        FROM HR_WF_Proxy p
                            INNER JOIN HR_Base_User u On p.FPrincipalID = u.FEmpID
                        WHERE FAgentID = '{1}' AND FStatus = 1 --启用
                    ) t
                    ON RecieverID = t.PrincipalUserID AND MsgType=1 {0}
                ) ms
                INNER JOIN 
                (
                    SELECT CAST(p.FID AS NVARCHAR(50)) AS ProxyID,p.FStartDate,p.FEndDate,u.ID AS PrincipalID,r.FResourceId,
                        e.Name AS Principal, pos.Name AS PrincipalPosition,CAST(r.FID AS NVARCHAR(50)) AS AssignmentID
                    FROM
                    (
                        SELECT pt.FID,FAgentID, FPrincipalID,FStartDate,FEndDate,pt.FProcessID
                        FROM HR_WF_Proxy
                        INNER JOIN
                        (
                            --去除重复的代理(在符合WHERE条件下，FPrincipalID & FProcessID 均相同则为重复)
                            --当两个代理关联同一个流程时取FID最大的一个代理
                            SELECT MAX(CONVERT(char(36),pr.FID)) AS FID,pp.FProcessID
                            FROM HR_WF_Proxy pr
                                INNER JOIN HR_WF_ProxyProcess pp ON pp.FProxyID = pr.FID
                            WHERE pr.FAgentID = '{1}' AND pr.FStatus = 1 --启用                           
                            GROUP BY pr.FPrincipalID,pp.FProcessID
                        ) pt ON HR_WF_Proxy.FID = pt.FID                                       
                    ) P
                    INNER JOIN HR_Base_User u ON p.FPrincipalID = u.FEmpID
                    INNER JOIN HR_Base_Emp e ON u.FEmpID = e.EM_ID
                    INNER JOIN ORG_Position_Employee pe ON e.EM_ID = pe.EmID AND pe.IsPrimary = 1 
                    INNER JOIN ORG_Position pos ON pe.PositionID = pos.ID
                    INNER JOIN T_WF_RunAssignment r ON r.FProcessDefId = p.FProcessID
                        AND p.FPrincipalID = r.FResourceId
                        {4}
                        --AND r.FOperate = 'Approve'
                ) po
                ON ms.RecieverID = po.PrincipalID
                        AND ms.UrlPath LIKE '%assignmentId=' + po.AssignmentID + '%'
                    LEFT JOIN HR_Base_User u ON ms.SenderID = u.ID
                    LEFT JOIN HR_Base_Emp e ON e.EM_ID = u.FEmpID
                WHERE
                    --排除ebos任务
                    UrlPath NOT LIKE '%FClassTypeID%'
                    AND RecDate > po.FStartDate AND RecDate < po.FEndDate {2}
                {3}";
			//任务必须在代理权限有效时间

			if (!String.IsNullOrEmpty(filter) && !filter.StartsWith("and", StringComparison.CurrentCultureIgnoreCase))
				filter = "AND " + filter;

			sql = string.Format(sql, dealStatus == (int)Common.DenyDealStatus.All ? string.Empty : "AND IsDeal=" + dealStatus.ToString()
				, empID.ToString()
				, String.IsNullOrEmpty(filter) ? string.Empty : filter
				, String.IsNullOrEmpty(order) ? string.Empty : order
                , dealStatus == (int)Common.DenyDealStatus.NotDeal ? "AND r.FStatus = 0" : string.Empty);
			return sql;
		}

		/// <summary>
		/// 获取代理人待办/已办任务的总条数
		/// </summary>
		/// <param name="empID"></param>
		/// <param name="dealstatus"></param>
		/// <returns></returns>
		public static int GetProxyTaskNums(Guid empID, int dealstatus)
		{
			string strQuery = GetProxyTaskQuery(empID, dealstatus, null, null);
			strQuery = "SELECT COUNT(1) FROM(" + strQuery + ") t";
			object taskCount = DbUtils.RunScalarCommand(strQuery,Isolation.ReadUncommitted);
			return DbUtils.GetInt32Value(taskCount, 0);
		}

		public static ArrayList GetMessage(Guid msgID)
		{
			ArrayList alMessage = new ArrayList();
			DataTable dt = new DataTable();
			string query="Select A.*,C.Name As Name From MS_Message A "+
				"Left Outer Join HRMS_users B On A.SenderID = B.ID "+
				"Left Outer Join HM_Employees C On C.EM_ID = B.FEmpID  "+
				"Where A.ID=? ";

			DbUtils.RunSelectCommand(query, out dt, DbUtils.MakeGuidInParam("",msgID));

			foreach(DataRow dr in dt.Rows)
			{
				alMessage.Add(new Message(DbUtils.GetGuidValue(dr["ID"])));
			}
			
			return alMessage;
		}

		public static int GetMessageNums(Guid userID, int readstatus, Kingdee.ERP.HRMS.Common.LoginSystemEnum loginSystem)
		{
			string query;

			//根据登录系统确定是否显示员工自助平台提醒
            switch (loginSystem)
			{
				case Kingdee.ERP.HRMS.Common.LoginSystemEnum.MSS:
				case Kingdee.ERP.HRMS.Common.LoginSystemEnum.ESS:
					query = " AND SourceID = '4CAAA3C7-22DB-4F7A-ADA6-6F47AD065755' "; 
					break;
                case Kingdee.ERP.HRMS.Common.LoginSystemEnum.EmployeeComplain:
                    query = " AND (SourceID <> '4CAAA3C7-22DB-4F7A-ADA6-6F47AD065755' OR SourceID IS NULL) ";
                    break;

                default:
					query = " AND (SourceID <> '4CAAA3C7-22DB-4F7A-ADA6-6F47AD065755' OR SourceID IS NULL) ";
					break;
			}

            if (readstatus != ((int)Kingdee.ERP.HRMS.Common.ReadStatus.All))
                query = " Select count(MsgType) as Nums  from ms_message where RecieverID= '" + userID.ToString() + "'and MsgType=0 and IsRead=" + readstatus + query;
            else
            {
                query = " Select count(MsgType) as Nums  from ms_message where RecieverID= '" + userID.ToString() + "'and MsgType=0" + query;
            }

			object messageCount = DbUtils.RunScalarCommand(query);
			return DbUtils.GetInt32Value(messageCount, 0);
		}

		public static int GetTaskNums(Guid userid,int dealstatus)
		{
			System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
			sqlBuilder.AppendFormat("Select count(MsgType) as Nums  from ms_message where RecieverID= '{0}' and msgtype=1 ",userid.ToString());
            if (dealstatus != ((int)Kingdee.ERP.HRMS.Common.DenyDealStatus.All))
			{
				sqlBuilder.AppendFormat(" and isdeal={0}",dealstatus);
			}
			//不显示EBOS发起的任务
			sqlBuilder.Append(" and urlPath not like '%FClassTypeID%'");

			object taskCount = DbUtils.RunScalarCommand(sqlBuilder.ToString());
			return DbUtils.GetInt32Value(taskCount, 0);
		}

		public static int GetNotDealTaskMsgNums(Guid userid)
		{
			//采用参数化的方式绑定变量
			string sqlBuilder = @" Select count(MsgType) as Nums  from ms_message where RecieverID= ? and ((msgtype=1 and IsDeal=0)or (msgtype=0 and IsRead=0))";
			object messageCount = DbUtils.RunScalarCommand(sqlBuilder.ToString(), DbUtils.MakeGuidInParam("",userid));
			return DbUtils.GetInt32Value(messageCount, 0);
		}

		/// <summary>
		/// 插入 Ebos 门户消息
		/// </summary>
		/// <param name="recieverId">接收人Id</param>
		/// <param name="senderId">发送人Id</param>
		/// <param name="subject">提示</param>
		/// <param name="body">内容</param>
		/// <returns></returns>
		public static Guid OnlySendMessageForSingle(Guid recieverId, Guid senderId, string subject, string body)
		{
			return InsertMessage(Guid.NewGuid(), recieverId, senderId, subject, body, null, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert, 0, System.Guid.Empty, true, string.Empty);
		}

        /// <summary>
        /// 插入Alert消息
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="recieverId"></param>
        /// <param name="senderId"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="isSendToPortal"></param>
        /// <returns></returns>
        public static Guid InsertAlertMessage(Guid msgId,Guid recieverId, Guid senderId, string subject, string body, bool isSendToPortal)
        {
            return InsertMessage(msgId, recieverId, senderId, subject, body, "", Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert, 0, System.Guid.Empty, isSendToPortal, string.Empty);
        }


        /// <summary>
        /// 插入Alert消息
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="recieverId"></param>
        /// <param name="senderId"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="attachID"></param>
        /// <param name="isSendToPortal"></param>
        /// <returns></returns>
        public static Guid InsertAlertMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, Nullable<Guid> attachID, bool isSendToPortal)
        {
            return InsertMessage(msgId, recieverId, senderId, subject, body, "", Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert, 0, System.Guid.Empty, attachID, isSendToPortal, string.Empty);
        }
		
		/// <summary>
		/// 插入工作流通告消息
		/// </summary>
		/// <param name="msgId"></param>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="isSendToPortal"></param>
		/// <returns></returns>
		public static Guid InsertWorkflowCommonMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, bool isSendToPortal)
		{
			return InsertMessage(msgId, recieverId, senderId, subject, body, "", Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Message, 0, System.Guid.Empty, isSendToPortal, string.Empty);
		}

		/// <summary>
		/// 插入工作流任务消息
		/// </summary>
		/// <param name="msgId"></param>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="urlPath"></param>
		/// <param name="sourceID"></param>
		/// <param name="isSendToPortal"></param>
		/// <returns></returns>
		public static Guid InsertWorkflowTaskMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, string urlPath, Guid sourceID, bool isSendToPortal)
		{
			return InsertWorkflowTaskMessage(msgId, recieverId, senderId, subject, body, urlPath, sourceID, isSendToPortal, string.Empty);
		}

		public static Guid InsertWorkflowTaskMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, string urlPath, Guid sourceID, bool isSendToPortal, string portalURL)
		{
			return InsertMessage(msgId, recieverId, senderId, subject, body, urlPath, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Task, 1, sourceID, isSendToPortal, portalURL);
		}


		/// <summary>
		/// 插入自助平台使用的消息
		/// </summary>
		/// <param name="msgId"></param>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="urlPath"></param>
		/// <param name="mt"></param>
		/// <param name="dealType"></param>
		/// <param name="sourceID"></param>
		/// <param name="isSendToPortal"></param>
		/// <returns></returns>
		private static Guid InsertMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, string urlPath, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType mt, int dealType, Guid sourceID, bool isSendToPortal, string portalURL)
		{
			return InsertMessage(msgId, recieverId, senderId, subject, body, urlPath, mt, dealType, sourceID, null, isSendToPortal, portalURL);
		}

		/// <summary>
		/// 插入自助平台使用的消息
		/// </summary>
		/// <param name="msgId"></param>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="urlPath"></param>
		/// <param name="mt"></param>
		/// <param name="dealType"></param>
		/// <param name="sourceID"></param>
		/// <param name="attachID"></param>
		/// <param name="isSendToPortal"></param>
		/// <returns></returns>
		private static Guid InsertMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, string urlPath, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType mt, int dealType, Guid sourceID, Nullable<Guid> attachID, bool isSendToPortal, string portalURL)
		{        
            int m = 0;
			//将枚举转换成“人力资源系统”使用的数字
            if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert || mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Message)
            {
                m = 0;
            }
            else if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Task)
            {
                m = 1;
            }
            else
            {
                m = 0;
            }

			#region
			//将附件ID保存到 MS_Message 表中
			bool isAttach = false;
			string wName = null;
			Guid attach_id = System.Guid.Empty;
        
			if(attachID != null && attachID != System.Guid.Empty)
			{
				isAttach = true;
				wName = "../HumanManage/AsscessoryDownload.aspx?AccessoryID=" + attachID.ToString();
				attach_id = attachID.Value;

			}
			else
			{
				isAttach = false;
				wName = null;
				attach_id = System.Guid.Empty;
			}
			#endregion


            InitMessage();

			string sqlText="Insert Into MS_Message(ID,RecieverID,SenderID,Subject,Body,UrlPath,MsgType,RecDate,DealType,SourceID,IsAttach, Attach, Attachment_id) Values(?,?,?,?,?,?,?,?,?,?,?,?,?)";

			DbUtils.RunCommand(sqlText
				,DbUtils.MakeGuidInParam(string.Empty,msgId)
				,DbUtils.MakeGuidInParam(string.Empty,recieverId)
				,DbUtils.MakeGuidInParam(string.Empty,senderId)
				,DbUtils.MakeNVarCharInParam(string.Empty,subject,500)
				,DbUtils.MakeTextInParam(string.Empty,body)
				,DbUtils.MakeNVarCharInParam(string.Empty,urlPath,2000)
				,DbUtils.MakeInt32InParam(string.Empty,m)
				,DbUtils.MakeDateTimeInParam(string.Empty,System.DateTime.Now)
				,DbUtils.MakeInt32InParam(string.Empty,dealType)
				,DbUtils.MakeGuidInParam(string.Empty,sourceID)
				,DbUtils.MakeBitInParam(string.Empty,isAttach)
				,DbUtils.MakeNVarCharInParam(string.Empty,(String)wName,400)
				,DbUtils.MakeGuidInParam(string.Empty,attach_id)
				);

			//将消息同步发送至门户
			if (isSendToPortal)
			{
				try
				{
					PortalMessage wPortalMessage =new PortalMessage(portalURL);
					wPortalMessage.SendMessage(senderId,recieverId,subject,body,msgId,mt);
				}
				catch(Exception pe)
				{
					EventLogSystem.EventLogNew el = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogNew(EventLogSystem.LogType.Application);
					el.WriteEntry(pe.Message,HRResource.GetResource("系统向门户发送消息失败","009004027225"),EventLogSystem.EventLogEntryType.Information);		
				}
			}
			return msgId;
		}

		/// <summary>
		/// 插入Ebos消息
		/// </summary>
		/// <param name="msgId"></param>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="urlPath"></param>
		/// <param name="mt"></param>
		/// <param name="dealType"></param>
		/// <param name="sourceID"></param>
		/// <param name="isSendToPortal"></param>
		/// <returns></returns>
		private static Guid InsertMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, string urlPath, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType mt, int dealType, Guid sourceID, int importantType, bool isSendToPortal)
		{        
			int m = 0;
			//将枚举转换成“人力资源系统”使用的数字
			if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert || mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Message)
			{
				m = 0;
			}
			else if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Task)
			{
				m = 1;
			}
			else
			{
				m = 0;
			}
			
			string sqlText="Insert Into MS_Message(ID,RecieverID,SenderID,Subject,Body,UrlPath,MsgType,RecDate,DealType,SourceID,important) \r\n\t\t\t\t\tValues(?,?,?,?,?,?,?,?,?,?,?)";

			DbUtils.RunCommand(sqlText,
				DbUtils.MakeGuidInParam(string.Empty,msgId),
				DbUtils.MakeGuidInParam(string.Empty,recieverId),
				DbUtils.MakeGuidInParam(string.Empty,senderId),
				DbUtils.MakeNVarCharInParam(string.Empty,subject,500),
				DbUtils.MakeTextInParam(string.Empty,body),
				DbUtils.MakeNVarCharInParam(string.Empty,urlPath,2000),
				DbUtils.MakeInt32InParam(string.Empty,m),
				DbUtils.MakeDateTimeInParam(string.Empty,System.DateTime.Now),
				DbUtils.MakeInt32InParam(string.Empty,dealType),
				DbUtils.MakeGuidInParam(string.Empty,sourceID),
				DbUtils.MakeInt32InParam("important",importantType)
				);

			//将消息同步发送至门户
			if (isSendToPortal)
			{
				try
				{
					PortalMessage wPortalMessage =new PortalMessage();
					wPortalMessage.SendMessage(senderId,recieverId,subject,body,msgId,mt);
				}
				catch(Exception pe)
				{
					EventLogSystem.EventLogNew el = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogNew(EventLogSystem.LogType.Application);
					el.WriteEntry(pe.Message,HRResource.GetResource("系统向门户发送消息失败","009004027225"),EventLogSystem.EventLogEntryType.Information);		
				}
			}
			return msgId;
		}


		/// <summary>
		/// 插入Ebos消息
		/// </summary>
		/// <param name="msgId"></param>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="urlPath"></param>
		/// <param name="mt"></param>
		/// <param name="dealType"></param>
		/// <param name="sourceID"></param>
		/// <param name="isSendToPortal"></param>
		/// <returns></returns>
		private static Guid InsertMessage(Guid msgId, Guid recieverId, Guid senderId, string subject, string body, string urlPath, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType mt, int dealType, Guid sourceID, int importantType, bool isSendToPortal, Guid attachmentListID, string portalURL)
		{        
			int m = 0;
			//将枚举转换成“人力资源系统”使用的数字
			if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert || mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Message)
			{
				m = 0;
			}
			else if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Task)
			{
				m = 1;
			}
			else
			{
				m = 0;
			}
			
			string sqlText=
				@"Declare @isAttach bit
					If Exists (select 1 from HR_Pub_AttachmentFile where FSourceID=?)
						Select @isAttach=1
					Else
						Select @isAttach=0
					Insert Into MS_Message(ID,RecieverID,SenderID,Subject,Body,UrlPath,MsgType,RecDate,DealType,SourceID,important,IsAttach,Attach,Attachment_id)
					Values(?,?,?,?,?,?,?,?,?,?,?,@isAttach,'HR_Pub_AttachmentFile',?)";

			DbUtils.RunCommand(sqlText,
				DbUtils.MakeGuidInParam(string.Empty,attachmentListID),
				DbUtils.MakeGuidInParam(string.Empty,msgId),
				DbUtils.MakeGuidInParam(string.Empty,recieverId),
				DbUtils.MakeGuidInParam(string.Empty,senderId),
				DbUtils.MakeNVarCharInParam(string.Empty,subject,500),
				DbUtils.MakeTextInParam(string.Empty,body),
				DbUtils.MakeNVarCharInParam(string.Empty,urlPath,2000),
				DbUtils.MakeInt32InParam(string.Empty,m),
				DbUtils.MakeDateTimeInParam(string.Empty,System.DateTime.Now),
				DbUtils.MakeInt32InParam(string.Empty,dealType),
				DbUtils.MakeGuidInParam(string.Empty,sourceID),
				DbUtils.MakeInt32InParam("important",importantType),
                DbUtils.MakeGuidInParam(string.Empty, attachmentListID)
				);

			//将消息同步发送至门户
			if (isSendToPortal)
			{
				try
				{
                    PortalMessage wPortalMessage = new PortalMessage(portalURL);
					wPortalMessage.SendMessage(senderId,recieverId,subject,body,msgId,mt);
				}
				catch(Exception pe)
				{
					EventLogSystem.EventLogNew el = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogNew(EventLogSystem.LogType.Application);
					el.WriteEntry(pe.Message,HRResource.GetResource("系统向门户发送消息失败","009004027225"),EventLogSystem.EventLogEntryType.Information);		
				}
			}
			return msgId;
		}


		private static Guid InsertMessage(K3BOSMessageInfo k3BOSmessageInfo, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType mt, string portalURL)
		{
			int m = 0;
			//将枚举转换成“人力资源系统”使用的数字
			if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert || mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Message)
			{
				m = 0;
			}
			else if (mt == Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Task)
			{
				m = 1;
			}
			else
			{
				m = 0;
			}

			Kingdee.K3.K3ConnectString wAcctConnect = Kingdee.K3.MultiAcctInfoMgr.GetK3Connect(k3BOSmessageInfo.AcctId);

			Kingdee.K3.RemoteCommunication wRC = new Kingdee.K3.RemoteCommunication(Kingdee.K3.MMTS.ServerName);

			wRC.RemoteCall(
				"Kingdee.K3.BOS.UpdateService.BusinessDataUpdateService,Kingdee.K3.BOS.UpdateService",
				"InsertHRMessage",
				 wAcctConnect,
				 k3BOSmessageInfo.MessageID,
				 k3BOSmessageInfo.ReceiverID,
				 k3BOSmessageInfo.SenderID,
				 k3BOSmessageInfo.Subject,
				 k3BOSmessageInfo.Body,
				null,
				m,
				0,
				k3BOSmessageInfo.SourceID,
				k3BOSmessageInfo.ImportantType,
				k3BOSmessageInfo.IsSendToPortal,
				k3BOSmessageInfo.AttachmentListID,
                portalURL);

			//将消息同步发送至门户
			if (k3BOSmessageInfo.IsSendToPortal)
			{
				try
				{
					PortalMessage wPortalMessage = new PortalMessage(portalURL);
					wPortalMessage.SendMessage(k3BOSmessageInfo.SenderID, k3BOSmessageInfo.ReceiverID, k3BOSmessageInfo.Subject, k3BOSmessageInfo.Body, k3BOSmessageInfo.MessageID, mt);
				}
				catch(Exception pe)
				{
					EventLogSystem.EventLogNew el = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogNew(EventLogSystem.LogType.Application);
					el.WriteEntry(pe.Message,HRResource.GetResource("系统向门户发送消息失败","009004027225"),EventLogSystem.EventLogEntryType.Information);		
				}
			}
			return k3BOSmessageInfo.MessageID;
		}


		/// <summary>
		/// Ebos插入门户消息 (And Send Sms) 
		/// </summary>
		/// <param name="recievers">接收人</param>
		/// <param name="senderId">发送人ID</param>
		/// <param name="subject">提示</param>
		/// <param name="body">内容</param>
		public static void OnlySendMessages(UserCollection recievers, Guid senderId, string subject, string body)
		{
			foreach(User user in recievers)
			{
				OnlySendMessageForSingle(user.ID,senderId,subject,body);
			}
		}


		public static void InsertAlertMessages(UserCollection recievers, Guid senderId, string subject, string body, System.Nullable < Guid > attachID, bool isSendToPortal)
		{
			foreach (User user in recievers)
			{
				InsertAlertMessage(System.Guid.NewGuid(), user.ID, senderId, subject, body, attachID, isSendToPortal);
			}
		}

		/// <summary>
		/// 生成消息
		/// </summary>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <returns></returns>
		public static Guid SendMessageForSingle(Guid recieverId,Guid senderId,string subject,string body)
		{
			return SendMessageForSingle(recieverId, senderId, subject, body, System.Guid.Empty);
		}

		public static Guid SendMessageForSingle(Guid recieverId, Guid senderId, string subject, string body, Guid sourceId)
		{
			return SendMessageForSingle(recieverId, senderId, subject, body, HRMSRuntime.DbSetting.MachineName, sourceId);
		}

		/// <summary>
		/// 给单独一个人发送消息
		/// </summary>
		/// <param name="recieverId">接收人ID</param>
		/// <param name="senderId">发送人ID</param>
		/// <param name="subject">Message Subject</param>
		/// <param name="body">Message Body</param>
		/// <param name="machineName">Message MachineName</param>
		/// <param name="sourceId">消息类型ID</param>
		/// <returns></returns>
		public static Guid SendMessageForSingle(Guid recieverId, Guid senderId, string subject, string body, string machineName, Guid sourceId)
		{
			return SendMessageForSingle(recieverId, senderId, subject, body, machineName, sourceId, string.Empty);
		}

		public static Guid SendMessageForSingle(Guid recieverId, Guid senderId, string subject, string body, string machineName, Guid sourceId, string cultureName)
		{
			return ProcessMessage(new MessageInfo(Guid.NewGuid(), recieverId, senderId, subject, body, machineName, sourceId, cultureName, string.Empty, SynSendToEmailTask.resStyle.Style1), false);
		}

		// 发送通知公告
		public static Guid SendMessageForSingle(Guid recieverId, Guid senderId, string subject, string body, string msgTypeName)
		{
			return ProcessMessage(new MessageInfo(Guid.NewGuid(), recieverId, senderId, subject, body, HRMSRuntime.DbSetting.MachineName, System.Guid.Empty, string.Empty, msgTypeName, SynSendToEmailTask.resStyle.Style2), true);
		}

		public static Guid SendMessageForSingleForK3BOS(K3BOSMessageInfo k3BOSMessageInfo)
		{
			return ProcessMessage(k3BOSMessageInfo);
		}

		public static Guid SendMessageForAppAlert(Guid recieverId, Guid senderId, string subject, string body)
		{
			//添加Executive的信息

			Guid m = Message.InsertMessage(Guid.NewGuid(), recieverId, senderId, subject, body, null, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Alert, 0, System.Guid.Empty, true, string.Empty);

			//发送邮件消息
			try
			{
				if (NoticeSettings.IsSendEmail == true)
				{
					string emailBody = SynSendToEmailTask.GetBody(0, string.Empty, SynSendToEmailTask.resStyle.Style1, HRMSRuntime.DbSetting.MachineName, string.Empty);
					SynSendToEmailTask emailTask = new SynSendToEmailTask(senderId, recieverId, subject, emailBody, HRResource.GetResource("人力资源系统", "009004027216"));
					emailTask.SendEmail();
				}


				//发送短息
				if (NoticeSettings.IsSendSms & recieverId != System.Guid.Empty)
				{
					User user = User.GetUser(recieverId);
					if (user.Owner != null && user.Owner.Mobile != null && user.Owner.Mobile != "")
					{
						string tel = user.Owner.Mobile;
						SynSendToSmsTask smsTask = new SynSendToSmsTask(tel, subject);
						smsTask.SendSms();
					}
				}
			}
			catch
			{}
			return m;
		}

		private static Guid ProcessMessage(K3BOSMessageInfo k3BOSmessageInfo)
		{
            Guid m = Guid.Empty;

			//发送消息
			if (k3BOSmessageInfo.IsSendMessage)
			{
                Guid senderID = k3BOSmessageInfo.SenderID;

                if (senderID == System.Guid.Empty)
                {
                    senderID = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID;
                }

				m = InsertMessage(k3BOSmessageInfo, k3BOSmessageInfo.PortalMessageType, string.Empty);
			}
			try
			{
				if (k3BOSmessageInfo.IsSendMail)
				{
					m_sendemai = true;
					SynSendToEmailTask emailTask = new SynSendToEmailTask(k3BOSmessageInfo.SenderEmail, k3BOSmessageInfo.SenderName, k3BOSmessageInfo.SenderEmailSMTPAccount, k3BOSmessageInfo.SenderEmailSMTPPassword, k3BOSmessageInfo.ReceiverMail, k3BOSmessageInfo.Subject, k3BOSmessageInfo.Body);
					emailTask.FileFullName = k3BOSmessageInfo.FileFullName;
					emailTask.FilecontentType = k3BOSmessageInfo.FileContentType;
					emailTask.SendEmail();
				}

				if (k3BOSmessageInfo.IsSendSMS)
				{
					m_sendsms = true;
					SynSendToSmsTask smsTask = new SynSendToSmsTask(k3BOSmessageInfo.RecieverMobile, k3BOSmessageInfo.ShortMessage);
					smsTask.SendSms();
				}
			}
			catch{}
			return m;
		}


		public static Guid ProcessMessage(MessageInfo MInfo, bool isForceSendEMailAndSMS)
		{
			Guid m = Message.InsertMessage(MInfo.msgID, MInfo.recieverID, MInfo.senderID, MInfo.subject, MInfo.body, null, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Message, 0, MInfo.sourceID, true, string.Empty);

			//发送邮件消息
			try
			{
				//强制发送
				if (isForceSendEMailAndSMS || NoticeSettings.IsSendEmail == true)
				{
					string body = SynSendToEmailTask.GetBody(0, MInfo.msgTypeName, MInfo.style, MInfo.machineName, MInfo.cultureName);
					SynSendToEmailTask emailTask = new SynSendToEmailTask(MInfo.senderID, MInfo.recieverID, MInfo.subject, body, HRResource.GetResource("人力资源系统", "009004027216"));
					emailTask.SendEmail();
				}


				//发送短息
				if (isForceSendEMailAndSMS || NoticeSettings.IsSendSms & MInfo.recieverID != System.Guid.Empty)
				{
					User user = User.GetUser(MInfo.recieverID);
					if (user.Owner != null && user.Owner.Mobile != null && user.Owner.Mobile != "" )
					{
						string tel = user.Owner.Mobile;
						string subject = MInfo.subject;
						SynSendToSmsTask smsTask = new SynSendToSmsTask(tel, subject);
						smsTask.SendSms();
					}
				}
			}
			catch{}
			return m;

		}


		/// <summary>
		/// 生成消息
		/// </summary>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <returns></returns>
		public static Guid SendHaveBodyMessageForSingle(Guid recieverId,Guid senderId,string subject,string body)
		{
			//添加Executive的信息

			Guid m = Message.InsertMessage(Guid.NewGuid(),recieverId,senderId,subject,body,null,Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Message,0,System.Guid.Empty,true, string.Empty);

			//发送邮件消息
			try
			{
				if(NoticeSettings.IsSendEmail == true)
				{
					SynSendToEmailTask emailTask=new SynSendToEmailTask(senderId,recieverId,subject,body);
					emailTask.SendEmail();
				}


				//发送短息
				if (NoticeSettings.IsSendSms & recieverId!= System.Guid.Empty)
				{
					User user=User.GetUser(recieverId);
					if (user.Owner!=null && user.Owner.Mobile!=null && user.Owner.Mobile!="" )
					{
						string tel=user.Owner.Mobile;
						SynSendToSmsTask smsTask=new SynSendToSmsTask(tel,subject);
						smsTask.SendSms();
					}
				}
			}
			catch{}
			return m;
		}

		/// <summary>
		/// 群发消息
		/// </summary>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		public static void SendMessages(ArrayList recieverIds,Guid senderId,string subject,string body)
		{
			foreach(object id in recieverIds)
			{
				SendMessageForSingle(DbUtils.GetGuidValue(id),senderId,subject,body);
			}
		}

		/// <summary>
		/// 群发消息
		/// </summary>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		public static void SendMessages(UserCollection recievers,Guid senderId,string subject,string body)
		{
			foreach(User user in recievers)
			{
				SendMessageForSingle(user.ID,senderId,subject,body);
			}
		}

		/// <summary>
		/// 群发消息
		/// </summary>
		/// <param name="recievers"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="machineName"></param>
		public static void SendMessages(UserCollection recievers,Guid senderId,string subject,string body,string machineName,Guid sourceId)
		{
			foreach(User user in recievers)
			{
				SendMessageForSingle(user.ID,senderId,subject,body,machineName,sourceId);
			}
		}

		/// <summary>
		/// 群发消息
		/// </summary>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		public static void SendMessages(ArrayList recieverIds,Guid senderId,string subject,string body,Guid sourceId)
		{
			foreach(object id in recieverIds)
			{
				SendMessageForSingle(DbUtils.GetGuidValue(id),senderId,subject,body,sourceId);
			}
		}

		/// <summary>
		///   生成单独人工作流任务
		/// </summary>
		/// <param name="recieverId"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="url"></param>
		public static Guid SendTaskForSingle(Guid recieverId,Guid senderId,string subject,string body,string url,Guid sourceId)
		{
			//添加Executive的信息
            Guid m = Message.InsertMessage(Guid.NewGuid(), recieverId, senderId, subject, body, url, Kingdee.K3.PUBLIC.COMMON.MessageCenter.MsgType.Task, 1, sourceId, true, string.Empty);

			//发送邮件消息
			try
			{
				if (NoticeSettings.IsSendEmail == true)
				{
					SynSendToEmailTask emailTask=new SynSendToEmailTask(senderId,recieverId,subject,body,1);
					emailTask.SendEmail();
				}


				//发送短息
				if (NoticeSettings.IsSendSms&recieverId!= System.Guid.Empty)
				{
					User user=User.GetUser(recieverId);
					if (user.Owner!=null && user.Owner.Mobile!=null && user.Owner.Mobile!="" )
					{
						string tel=user.Owner.Mobile;
						SynSendToSmsTask smsTask=new SynSendToSmsTask(tel,subject);
						smsTask.SendSms();
					}
				}
			}
			catch{}
			return m;
		}

		/// <summary>
		/// 群发消息
		/// </summary>
		/// <param name="recieverIds"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="url"></param>
		public static void SendTasks(ArrayList recieverIds,Guid senderId,string subject,string body,string url,Guid sourceId)
		{
			foreach(object id in recieverIds)
			{
				SendTaskForSingle(DbUtils.GetGuidValue(id),senderId,subject,body,url,sourceId);
			}
		}

		/// <summary>
		/// 群发任务
		/// </summary>
		/// <param name="users"></param>
		/// <param name="senderId"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="url"></param>
		public static void SendTasks(UserCollection users,Guid senderId,string subject,string body,string url,Guid sourceId)
		{
			foreach(User user in users)
			{
				SendTaskForSingle(user.ID,senderId,subject,body,url,sourceId);
			}
		}

		#region MessageDrop 删除消息
		public static void MessageDrop(Guid sourceId)
		{
			string sqlText ="Delete MS_Message Where SourceID = '"+sourceId.ToString()+"'";

			DbUtils.RunCommand(sqlText);
		}

		/// <summary>
		/// 根据 SourceID与IsRead 删除消息
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="isRead"></param>
		public static void MessageDrop(Guid sourceId,string isRead)
		{
			string sqlText ="Delete MS_Message Where SourceID = '"+sourceId.ToString()+"' and IsRead = ?";

			DbUtils.RunCommand(sqlText, DbUtils.MakeNVarCharInParam(string.Empty,isRead,50));
		}
		/// <summary>
		/// 根据RecieverID与SourceID删除消息
		/// </summary>
		/// <param name="receiveId"></param>
		/// <param name="sourceID"></param>
		public static void MessageDrop(string receiveId,string sourceId)
		{
			string sqlText ="Delete MS_Message Where SourceID = ? and RecieverID = ?";

			DbUtils.RunCommand(sqlText,
				DbUtils.MakeNVarCharInParam(string.Empty,sourceId,100),
				DbUtils.MakeNVarCharInParam(string.Empty,receiveId,100));
		}

		/// <summary>
		/// Ebos 批量删SourceID的消息
		/// </summary>
		/// <param name="sourceIds">以“|”分隔的SourceID</param>
		public static void MessageDropBatch(string sourceIds)
		{
			string sqlText = "";
			string[] sourceIdList = sourceIds.Split('|');
			IDbDataParameter[] parameters = new IDbDataParameter[sourceIdList.Length];

			for (int i = 0; i < sourceIdList.Length; i++)
			{
				sqlText += " Delete MS_Message Where SourceID = ?";
				parameters[i] = DbUtils.MakeNVarCharInParam(string.Empty, sourceIdList[i], 100);
			}

			DbUtils.RunCommand(sqlText, parameters);

		}




		/// <summary>
		/// 根据RecieverID与SourceID与IsDeal删除工作流任务
		/// </summary>
		/// <param name="receiveId"></param>
		/// <param name="sourceID"></param>
		public static void TaskDrop(string receiveId,string sourceId, int isDeal)
		{
			string sqlText ="Delete MS_Message Where MsgType = 1 and SourceID = ? and RecieverID = ? and IsDeal = "+isDeal;

			DbUtils.RunCommand(sqlText,
				DbUtils.MakeNVarCharInParam(string.Empty,sourceId,100),
				DbUtils.MakeNVarCharInParam(string.Empty,receiveId,100));
		}


		/// <summary>
		/// 并发消息逻辑
		/// </summary>
		/// <param name="sourceId">节点Id</param>
		/// <param name="sendMessageIds">发送消息Ids(逗号分隔)</param>
		public static ArrayList ConcurrentMessageDrop(Guid sourceId, string sendMessageIds)
		{
			#region 以下是并发节点的逻辑处理
			/* 以下是并发节点的逻辑处理                                                 
					 1. 对人员clickerID匹配结点Id，创建表结构的暂存器
					 2. for 发送人Ids
							if(发送人Id == 审批人Id)
								{处理审批消息；执行后台判断是否满足会签条件（标识为固定类型、无未完成合会签）；发送代办已发消息；}
							else
								{将非审批人的代办消息置为"忽略"状态；发送代办已发消息；将信息保存到暂存器中}	
			*/
			string sendIDsIn = null;	//发送人Ids字符串
			DataTable dt;
			ArrayList msgIDAR = new ArrayList();
			ArrayList paramList = new ArrayList();
			paramList.Add(DbUtils.MakeGuidInParam("SourceID",sourceId));
		
			string[] strSendIds = sendMessageIds.Split(',');
			foreach(string strID in strSendIds)
			{
				if (sendIDsIn != null)
					sendIDsIn += ",";

				sendIDsIn += "?";
				paramList.Add(DbUtils.MakeNVarCharInParam(string.Empty,strID,100));
			}
		
			#region 将非审批人的代办消息置为"忽略"状态
			//接收人非发送人、未处理、且节点为当前会签节点的消息ID
			string sqlText = @"SELECT ID FROM MS_Message Where SourceID = ? and IsDeal=0 
						and ID NOT IN ({0})";
			sqlText = string.Format(sqlText, sendIDsIn);
			//保留本次审批的消息处理操作
			//避免静默死角( 只要下一节点到达任何一个扣负审批任务的跟会签/会签） 人都收到会签完成的消息,同时该任务转换为已办
			DbUtils.RunSelectCommand(sqlText, out dt,(IDbDataParameter[])paramList.ToArray(typeof(IDbDataParameter)));
			if (dt.Rows.Count == 0)
				return msgIDAR;

			for(int i=0;i<dt.Rows.Count;i++)
			{
				Guid msgIDToO = new Guid(dt.Rows[i]["ID"].ToString());
				//修改成删除并发消息
				MessageDropByID(msgIDToO);
				msgIDAR.Add(msgIDToO);
			}



			#endregion
			return msgIDAR;
			#endregion
		}

		/// <summary>
		/// 任意流转时: 修改流转时任务标题（审批状态：1-审批中，2-通过），用转换后的标题值替换已发送的消息标题。
		/// (修改任务标题，仅限于流转后已办人员的消息，且messageMode=0)
		/// </summary>
		/// <param name="receiverId">接受着ID</param>
		/// <param name="sourceId"></param>
		/// <param name="activityInstId"></param>
		public static void UpdateAppraiseSubject(Guid receiverId, Guid sourceId, Guid activityInstId)
		{
			DataTable dt;
			string sqlText = @"SELECT ID,UrlPath FROM MS_Message 
							Where recieverId = ? and SourceID = ? and IsDeal=1";
			DbUtils.RunSelectCommand(sqlText, out dt,
				DbUtils.MakeGuidInParam("receiverId",receiverId),
				DbUtils.MakeGuidInParam("SourceID",sourceId));

			if (dt.Rows.Count == 0)
				return;

			for (int i = 0; i < dt.Rows.Count; i++ )
			{
				Guid msgId = new Guid(dt.Rows[i]["ID"].ToString());
				string oldUrlPath = dt.Rows[i]["UrlPath"].ToString();
				System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(
					@"(.*activityInstId=)([^&]*)(.*)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				string newUrlPath = reg.Replace(oldUrlPath, "$1" + activityInstId.ToString() + "$3");

				sqlText = "Update MS_Message Set UrlPath=? Where ID = ?";

				DbUtils.RunCommand(sqlText, DbUtils.MakeNVarCharInParam("UrlPath",newUrlPath,2000),
					DbUtils.MakeGuidInParam("FMessageID",msgId));
			}
		}

		#region 根据 ID 删除消息
		public static void MessageDropByID(Guid msgId)
		{
			string sqlText="Delete MS_Message Where ID = '"+msgId.ToString()+"'";

			DbUtils.RunCommand(sqlText);
		}
		#endregion

		#region public static void UpdateReadStatus(Guid msgID) 修改消息的阅读状态
		public static void UpdateReadStatus(Guid msgID)
		{
			string sqlText ="Update MS_Message set IsRead=1 Where ID = '"+msgID.ToString()+"'";
			DbUtils.RunCommand(sqlText);
		}
		#endregion

		#region public static void UpdateDealStatus(Guid msgID,string connectString) 修改任务的处理状态
		public static void UpdateDealStatus(Guid msgID, string connectString)
		{
			string sqlText ="Update MS_Message set IsDeal=1 Where ID = '"+msgID.ToString()+"'";
			DbUtils.RunCommand(sqlText,connectString);
		}

		public static void UpdateDealStatus(Guid msgID)
		{
			string sqlText ="Update MS_Message set IsDeal=1 Where ID = '"+msgID.ToString()+"'";
			DbUtils.RunCommand(sqlText);
		}

		public static void UpdateDealStatusBySourceID(Guid sourceID)
		{
			string sqlText ="Update MS_Message set IsDeal=1 Where SourceID = '"+sourceID.ToString()+"'";
			DbUtils.RunCommand(sqlText);
		}
		#endregion
		#endregion
		
		/// <summary>
		/// 消息中是否已经存在该消息(消息中心根据sourceID匹配,而不是根据urlpath)
		/// </summary>
		/// <param name="sourceid"></param>
		/// <returns></returns>
		public static bool CheckMsgExistBySource(string sourceid)
		{
			DataTable dt;
			string query = "Select 1 From MS_Message Where SourceID = ?";
			DbUtils.RunSelectCommand(query, out dt, DbUtils.MakeNVarCharInParam(string.Empty, sourceid, 100));

			if (dt.Rows.Count == 0)
			{
				return false;
			}
			return true;
		}
	}
}

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <remarks/>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "MessageSoap", Namespace = "http://tempuri.org/")]
    public class PortalMessage : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        #region 局部常量

        private const string SYSTYPE = "WEBHR";                                         // 发送系统类型
        private const string SYSTEMNAME = "HR web";                                     // 系统名称    
        private const string INTERFACENAME = "Kingdee.K3.HR.HRPortal.HRMessage, Kingdee.K3.HR.HRPortal";       // 发送消息用的接口

        #endregion

        // PortalMessage 方法中用于控制 UseDefaultCredentials 的变量，有时候该值会被修改
        private bool useDefaultCredentialsSetExplicitly;

        public PortalMessage()
            : this(String.Empty)
        {
            
        }

        readonly string _portalURL = string.Empty;
        readonly string  _serviceURL = string.Empty;

        /// <remarks/>
        public PortalMessage(string portalURL)
        {
            if (string.IsNullOrEmpty(portalURL))
            {
                _portalURL = LoginLib.GetPortalAccess();    // 获得门户访问地址
            }
            else
            {
                _portalURL = portalURL;
            }

            _serviceURL = _portalURL + "/WebServices/Message.asmx";
            
            Url = _serviceURL;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public static bool TryGetPortalURL(out string portalURL)
        {
            try
            {
                portalURL = LoginLib.GetPortalAccess();
                return true;
            }
            catch (Exception)
            {
                portalURL = string.Empty;
                return false;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if (IsLocalFileSystemWebService(base.Url)
                            && !useDefaultCredentialsSetExplicitly
                            && !IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        private System.Collections.Generic.List<PartProfile> GetPortalMessageProfile(Guid msgID)
        {
            System.Collections.Generic.List<PartProfile> oPro = new System.Collections.Generic.List<PartProfile>();
            oPro.Add(new PartProfile("MsgID", msgID.ToString()));
            return oPro;
        }

        private MessageTask GetPortalMessageTaskFile(Guid senderID, Guid msgID, string sendUserCompanyName)
        {
            MessageTask messageTask = new MessageTask();
            #region 获取HR系统帐套号
            string hrDbID = string.Empty;
            if (System.Web.HttpContext.Current == null
                || System.Web.HttpContext.Current.Session["HrDbID"] == null)
            {
                //从门户访问HR
                string connetString = DbUtils.ConnectionString;
                LoginLib talb = new LoginLib();
                AccountCollection accounts = talb.GetAccts("", "");  //获取所有帐套

                for (int i = 0; i < accounts.Count; i++)
                {
                    if (connetString == accounts[i].ConnectString)
                    {
                        hrDbID = accounts[i].ID.ToString();
                        break;
                    }
                }
            }
            else
            {
                //web页面访问HR
                hrDbID = System.Web.HttpContext.Current.Session["HrDbID"].ToString();
            }
            #endregion

            messageTask.sAcctID = hrDbID;
            messageTask.sCompanyName = sendUserCompanyName;
            messageTask.sPortalAddr = this._portalURL;
            messageTask.sSysType = SYSTYPE;
            messageTask.sInterfaceName = INTERFACENAME;
            messageTask.sSettingInterfaceName = string.Empty;
            messageTask.oPartProfile = GetPortalMessageProfile(msgID);
            return messageTask;
        }


        private Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message GetPortalMessageSchema(Guid senderID, Guid recieverID, string subject, string body, Guid msgID, MsgType mt)
        {
            Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message Msg = new Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message();
            User sendUser = null;
            string name = string.Empty;
            string sendUserCompanyName = string.Empty;

            //发送的用户名称
            if (senderID == Guid.Empty || User.GetUser(senderID).Account.ToLower() == "system")
            {
                name = HRResource.GetResource("人力资源系统", "009004027231"); //传递账号system则从门户显示人力资源系统作为发送人名称
            }
            else
            {
                sendUser = User.GetUser(senderID);
                //获取门户同名用户
                string msgUserName = User.GetPortalUserNameByK3(sendUser.Name);
                if (msgUserName.Length == 0)
                {
                    name = sendUser.EmployeeName;
                }
                else
                {
                    name = msgUserName;
                }
            }

            Msg.sendUser = name;

            //门户系统使用门户id标识用户，将HR系统ID 转换为门户用户名
            string receiveName = User.GetPortalUserNameByK3(User.GetUser(recieverID).Name);
            if (receiveName.Length == 0)
            {
                //门户系统中找不到对应的用户，可能未同步。会影响门户系统的代办首页查询。
                return Msg; 
            }

            System.Collections.Generic.List<string> receiveUsers = new System.Collections.Generic.List<string>();
            receiveUsers.Add(receiveName);
            Msg.receiveUsers = receiveUsers;
            Msg.msgName = subject;
            //代办类型，body有值
            if (mt == MsgType.OfAffairs)
            {
                Msg.msgContent = body;
            }
            else
            {
                Msg.msgContent = String.Empty;
            }
            Msg.attachment = null;

            sendUserCompanyName = SystemVersion.GetAccountCompanyName();

            Msg.taskFile = GetPortalMessageTaskFile(senderID, msgID, sendUserCompanyName);
            Msg.important = Important.General;
            Msg.msgType = mt;
            Msg.sCompanyName = sendUserCompanyName;
            Msg.sSystemName = SYSTEMNAME;
            return Msg;
        }

        /// <remarks/>
        public void SendMessage(Guid senderID, Guid recieverID, string subject, string body, Guid msgID, MsgType mt)
        {
            Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message message = GetPortalMessageSchema(senderID, recieverID, subject, body, msgID, mt);
            if (message == null || message.receiveUsers == null || message.receiveUsers.Count == 0)
            {
                return;
            }
            this.Send(message);
        }

        /// <remarks/>
        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Send", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Send(Kingdee.K3.PUBLIC.COMMON.MessageCenter.Message message)
        {
            this.Invoke("Send", new object[1] { message });
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null || url.Length == 0)
            {
                return false;
            }
            Uri wsUri = new Uri(url);

            if (wsUri.Port >= 1024
                && String.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// MessageCollection 消息集合类
    /// <para>[工作流登记]</para>
    /// <para>Version:2.0.0</para>
    /// </summary>
    /// <remarks>
    /// 消息流传递类
    /// </remarks>
    public class MessageCollection : ICollection
    {
        private const int _MinimumGrow = 4;
        private Message[] _array;
        private Int32 _size;
        private Int32 _capacity;
        /// <summary>
        /// 消息初始化
        /// </summary>
        /// <remarks>
        /// 初始化新的消息实例
        /// </remarks>
        public MessageCollection()
        {
            _array = new Message[16];
            _capacity = 0;
            _size = 0;
        }
        /// <summary>
        ///消息初始化重载
        /// </summary>
        /// <remarks>
        /// 初始化新的消息实例
        /// </remarks>
        /// <param name="dt"></param>
        public MessageCollection(DataTable dt)
        {
            _array = new Message[16];
            _capacity = 0;
            _size=0;
            Guid Mid;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Mid = (Guid)dt.Rows[i]["ID"];
                Add(new Message(Mid));
            }
        }
        /// <summary>
        /// 返回包含当前全部消息的新集合
        /// </summary>
        /// <param name="importance">重要度</param>
        /// <returns>得到的集合</returns>
        /// <remarks>
        /// 复制集合中的全部消息
        /// </remarks>
        public MessageCollection Select(Importance importance)
        {
            MessageCollection collection = new MessageCollection();
            for (int i = 0; i < this.Count; i++)
            {
                collection.Add(this[i]);
            }
            return collection;
        }

        #region ICollection 成员
        /// <summary>
        /// 得到消息集合中消息条数
        /// </summary>
        /// <value>消息集合中消息条数</value>
        /// <remarks>
        /// 返回一个整形的值用于Message的统计
        /// </remarks>
        public int Count
        {
            get
            {
                return this._size;
            }
        }
        /// <summary>
        /// 得到消息集合和消息集合的同步
        /// </summary>
        /// <value>消息集合和消息集合的同步</value>
        /// <remarks>
        /// true[同步][false][异步]
        /// </remarks>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 取消息集合同步对象
        /// </summary>
        /// <remarks>
        /// 返回消息集合的对象
        /// </remarks>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// 将集合中的某条消息复制到数组的指定索引位置
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        /// <remarks></remarks>
        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }
        internal Message GetElement(int i)
        {
            return _array[i % _array.Length];
        }
        /// <summary>
        /// 枚举器
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 返回一个指定消息集合的枚举数对象
        /// </remarks>
        public IEnumerator GetEnumerator()
        {
            return new MessageEnumerator(this);
        }
        #region ItemEnumerator
        /// <summary>
        /// 消息集合枚举器
        /// </summary>
        /// <remarks>
        /// 构建枚举器类
        /// </remarks>
        public class MessageEnumerator : IEnumerator
        {
            private MessageCollection _lc;
            private int _index;
            private object _curentelement;
            internal MessageEnumerator(MessageCollection lc)
            {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                if (this._lc._size == 0)
                {
                    this._index = -1;
                }
            }
            /// <summary>
            /// 将计算器 向前移动至下一个对象，并返回true和false
            /// </summary>
            /// <returns></returns>
            /// <remarks>返回 枚举器是否已从集合中读取到最后的值</remarks>
            public virtual bool MoveNext()
            {
                if (this._index < 0)
                {
                    this._curentelement = this._lc._array;
                    return false;
                }
                else
                {
                    this._curentelement = this._lc.GetElement(_index);
                    this._index++;
                    if (this._index == this._lc._size)
                    {
                        this._index = -1;
                    }
                    return true;
                }
            }
            /// <summary>
            /// 循环对象开始位置
            /// </summary>
            /// <remarks></remarks>
            public virtual void Reset()
            {
                if (this._lc._size == 0)
                {
                    this._index = -1;
                }
                else
                {
                    this._index = 0;
                }
                this._curentelement = this._lc._array;
            }
            /// <summary>
            /// 枚举器
            /// </summary>
            /// <returns></returns>
            /// <remarks>
            /// 返回一个枚举数对象
            /// </remarks>
            public virtual object Current
            {
                get
                {
                    if (this._curentelement == this._lc._array)
                    {
                        if (this._index == 0)
                        {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        else
                        {
                            throw new InvalidOperationException("Invalid operation");
                        }
                    }
                    return this._curentelement;
                }

            }//property
        }//inner class
        #endregion
        #endregion
        #region IList 成员

        /// <summary>
        ///  取消息集合是否是具有固定大小的集合
        /// </summary>
        /// <value>false[大小固定的集合][true[非固定大小集合]</value>
        /// <remarks>
        /// 返回一个布尔值判断集合是否是固定的
        /// </remarks>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 取指定索引的值
        /// </summary>
        /// <value>判断值是否是只读的</value>
        /// <remarks>
        /// 返回一个布尔值判断集合是否只读
        /// </remarks>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 得到消息集合中消息的重载
        /// </summary>
        /// <param name="index">指定消息集合下标</param>
        /// <value>得到一个消息实例</value>
        /// <remarks>
        /// 根据消息的下标得到一条消息实例
        /// </remarks>
        public Message this[int index]
        {
            get
            {
                if (index < _size)
                {
                    return _array[index];
                }
                throw new Exception("数组越界");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }
        /// <summary>
        /// 取指定的key
        /// </summary>
        /// <value>得到的key值</value>
        /// <remarks></remarks>
        public Message this[string itemname]
        {
            get
            {
                throw new Exception("To be suplied");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }
        /// <summary>
        /// 在消息集合中添加消息
        /// </summary>
        /// <param name="value">需要添加的消息</param>
        /// <returns>返回消息集合是否是以消息重重</returns>
        /// <remarks>
        /// 返回一个整形判断添加是否成功
        /// </remarks>
        public int Add(Message value)
        {
            foreach (Message i in _array)
            {
                if (!(i == null))
                {
                    if (value == i)
                    {
                        return -1;
                    }
                }
            }
            if (_size == _array.Length)
            {
                int i = _array.Length * 2;
                if (i < _array.Length + _MinimumGrow)
                {
                    i = _array.Length + _MinimumGrow;
                }
                SetCapacity(i);
            }
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }
        private void SetCapacity(int capacity)
        {
            Message[] array = new Message[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, array, 0, _size);
                }
                else
                {
                    Array.Copy(_array, 0, array, 0, _array.Length);
                    Array.Copy(_array, 0, array, _array.Length, _capacity);
                }
            }
            _array = array;
            _capacity = _size;
        }
        /// <summary>
        /// 清空消息集合
        /// </summary>
        public void Clear()
        {
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);
            }
            else
            {
                Array.Clear(_array, 0, _array.Length);
                Array.Clear(_array, 0, _capacity);
            }
            _capacity = 0;
            _size = 0;
        }
        /// <summary>
        /// 检查消息集合是否有指定的此条消息
        /// </summary>
        /// <param name="value">消息类型的参数</param>
        /// <returns>true[消息在集合中查找成功][false[消息在集合中查找失败]</returns>
        /// <remarks>
        /// 根据需要查找的消息返回一个布尔值
        /// </remarks>
        public bool Contains(Message value)
        {
            foreach (Message i in _array)
            {
                if (!(i == null))
                {
                    if (value == i)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 检查消息集合中指定消息的索引
        /// </summary>
        /// <param name="value">指定消息集合中的key值</param>
        /// <returns>-1[所在索引为空]其他[满足指定条件的消息的索引]</returns>
        /// <remarks>
        /// 根据指定的key值得到消息的索引
        /// </remarks>
        public int IndexOf(Message value)
        {
            for (int i = 0; i < _array.Length; i++)
            {
                if (!((_array[i]) == null))
                {
                    if (value == _array[i])
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// 在消息查询中添加消息
        /// </summary>
        /// <param name="index">指定消息集合中的key值</param>
        /// <param name="value">指定的消息实例</param>
        /// <remarks>添加指定的消息到消息集合中</remarks>
        public void Insert(int index, Message value)
        {
            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            foreach (Message i in _array)
            {
                if (!(i == null))
                {
                    if (value == i)
                    {
                        throw new Exception("目标在集合中");
                    }
                }
            }
            if (_size == _array.Length)
            {
                int i = _array.Length * 2;
                if (i < _array.Length + _MinimumGrow)
                {
                    i = _array.Length + _MinimumGrow;
                }
                SetCapacity(i);
            }
            for (int i = _array.Length - 1; i >= index; i--)
            {
                if (i != index)
                {
                    _array[i] = _array[i - 1];
                }
                else
                {
                    _array[i] = value;
                }
            }
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }
        /// <summary>
        /// 删除消息集合中指定的消息
        /// </summary>
        /// <param name="value">需要删除的消息实例</param>
        /// <remarks>根据实例删除消息集合中指定的消息</remarks>
        public void Remove(Message value)
        {
            if (value == null)
            {
                return;
            }
            for (int i = 0; i < _array.Length; i++)
            {
                if (!(_array[i] == null))
                {
                    if (value == _array[i])
                    {
                        RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 删除消息集合中指定的消息
        /// </summary>
        /// <param name="index">需要删除的消息实例索引</param>
        /// <remarks>根据实例索引删除消息集合中指定的消息</remarks>
        public void RemoveAt(int index)
        {
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                {
                    _array[i] = _array[i + 1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;
            if (_size == _array.Length / 2)
            {
                int i = _array.Length / 2;
                if (i < _MinimumGrow)
                {
                    i = _MinimumGrow;
                }
                SetCapacity(i);
            }
        }

        #endregion
        #region Remain Functions
        /// <summary>
        /// 获取跟踪页面恢复状态的状态
        /// </summary>
        /// <returns>恢复到上次状态返回true</returns>
        /// <remarks>返回一个布尔值判断是否恢复到原来的状态</remarks>
        public bool IsTrackingViewState
        {
            get
            {
                throw new Exception("To be suplied");
            }
        }
        /// <summary>
        /// 消息集合恢复到原来的状态通过page页加载
        /// </summary>
        /// <param name="state"></param>
        public void LoadViewState(object state)
        {
            throw new Exception("To be suplied");
        }
        /// <summary>
        /// 页面失效时，状态集合通过此方式保存
        /// </summary>
        /// <returns></returns>
        public object SaveViewState()
        {
            throw new Exception("To be suplied");
        }
        /// <summary>
        /// 跟踪状态通过系统页面的常用提交方法实现
        /// </summary>
        public void TrackViewState()
        {
            throw new Exception("To be suplied");
        }
        #endregion
    }
}
