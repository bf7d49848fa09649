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
			object obj = DbUtils.RunScalarCommand(strQuery,Isolation.ReadUncommitted);
			return DbUtils.GetInt32Value(obj, 0);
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

			object obj = DbUtils.RunScalarCommand(query);
			return DbUtils.GetInt32Value(obj, 0);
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

			object obj = DbUtils.RunScalarCommand(sqlBuilder.ToString());
			return DbUtils.GetInt32Value(obj, 0);
		}

		public static int GetNotDealTaskMsgNums(Guid userid)
		{
			//采用参数化的方式绑定变量
			string sqlBuilder = @" Select count(MsgType) as Nums  from ms_message where RecieverID= ? and ((msgtype=1 and IsDeal=0)or (msgtype=0 and IsRead=0))";
			object obj = DbUtils.RunScalarCommand(sqlBuilder.ToString(), DbUtils.MakeGuidInParam("",userid));
			return DbUtils.GetInt32Value(obj, 0);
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
					string body1 = SynSendToEmailTask.GetBody(0, string.Empty, SynSendToEmailTask.resStyle.Style1, HRMSRuntime.DbSetting.MachineName, string.Empty);
					SynSendToEmailTask s = new SynSendToEmailTask(senderId, recieverId, subject, body1, HRResource.GetResource("人力资源系统", "009004027216"));
					s.SendEmail();
				}


				//发送短息
				if (NoticeSettings.IsSendSms & recieverId != System.Guid.Empty)
				{
					User user = User.GetUser(recieverId);
					if (user.Owner != null && user.Owner.Mobile != null && user.Owner.Mobile != "")
					{
						string tel = user.Owner.Mobile;
						string subject2 = subject;
						SynSendToSmsTask m2 = new SynSendToSmsTask(tel, subject2);
						m2.SendSms();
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

				InsertMessage(k3BOSmessageInfo, k3BOSmessageInfo.PortalMessageType, string.Empty);
			}
			try
			{
				if (k3BOSmessageInfo.IsSendMail)
				{
					m_sendemai = true;
					SynSendToEmailTask s = new SynSendToEmailTask(k3BOSmessageInfo.SenderEmail, k3BOSmessageInfo.SenderName, k3BOSmessageInfo.SenderEmailSMTPAccount, k3BOSmessageInfo.SenderEmailSMTPPassword, k3BOSmessageInfo.ReceiverMail, k3BOSmessageInfo.Subject, k3BOSmessageInfo.Body);
					s.FileFullName = k3BOSmessageInfo.FileFullName;
					s.FilecontentType = k3BOSmessageInfo.FileContentType;
					s.SendEmail();
				}

				if (k3BOSmessageInfo.IsSendSMS)
				{
					m_sendsms = true;
					SynSendToSmsTask s1 = new SynSendToSmsTask(k3BOSmessageInfo.RecieverMobile, k3BOSmessageInfo.ShortMessage);
					s1.SendSms();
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
					SynSendToEmailTask s = new SynSendToEmailTask(MInfo.senderID, MInfo.recieverID, MInfo.subject, body, HRResource.GetResource("人力资源系统", "009004027216"));
					s.SendEmail();
				}


				//发送短息
				if (isForceSendEMailAndSMS || NoticeSettings.IsSendSms & MInfo.recieverID != System.Guid.Empty)
				{
					User user = User.GetUser(MInfo.recieverID);
					if (user.Owner != null && user.Owner.Mobile != null && user.Owner.Mobile != "" )
					{
						string tel = user.Owner.Mobile;
						string subject = MInfo.subject;
						SynSendToSmsTask m2 = new SynSendToSmsTask(tel, subject);
						m2.SendSms();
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
					string body1=body;
					SynSendToEmailTask s=new SynSendToEmailTask(senderId,recieverId,subject,body1);
					s.SendEmail();
				}


				//发送短息
				if (NoticeSettings.IsSendSms & recieverId!= System.Guid.Empty)
				{
					User user=User.GetUser(recieverId);
					if (user.Owner!=null && user.Owner.Mobile!=null && user.Owner.Mobile!="" )
					{
						string tel=user.Owner.Mobile;
						string subject1=subject;
						SynSendToSmsTask m2=new SynSendToSmsTask(tel,subject1);
						m2.SendSms();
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
					string body1=body;
					SynSendToEmailTask s=new SynSendToEmailTask(senderId,recieverId,subject,body1,1);
					s.SendEmail();
				}


				//发送短息
				if (NoticeSettings.IsSendSms&recieverId!= System.Guid.Empty)
				{
					User user=User.GetUser(recieverId);
					if (user.Owner!=null && user.Owner.Mobile!=null && user.Owner.Mobile!="" )
					{
						string tel=user.Owner.Mobile;
						string subject1=subject;
						SynSendToSmsTask m2=new SynSendToSmsTask(tel,subject1);
						m2.SendSms();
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
					@"(.*activityInstId=)(.*)(&.*)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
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
