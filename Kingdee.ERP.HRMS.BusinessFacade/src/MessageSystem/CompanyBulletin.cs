/***************************************************************
 * 公告栏公共业务类
 ***************************************************************/

using System;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// Holds only the bulletin id, and every property goes to CompanyBulletinDB on each access.
	/// Values are never cached, so two reads of the same property can differ.
	/// </summary>
	public class CompanyBulletin
	{		
		private Guid m_id;
		
		public CompanyBulletin(Guid id)
		{		
			m_id = id;
		}
		
		/// <summary>
		/// 公告的唯一标识(只读属性)
		/// </summary>
		public Guid ID
		{
			get{return m_id;}
		}
		
		/// <summary>
		/// 公告发布者(只读属性，获取)
		/// </summary>
		public User Sender
		{
			get
			{
				
				// Each access makes two lookups: first the sender id, then the User for that id.
				Guid senderid = CompanyBulletinDB.GetSenderID(ID);
				return User.GetUser(senderid);
			}
		}
		
		
		/// <summary>
		/// 公告主题(可读可写属性)
		/// </summary>
		public string Subject
		{
			get
			{
				//修改了访问时间
				CompanyBulletinDB.SetLastModificationTime(ID,DateTime.Now);
				// Reading the subject stamps the last modification time with now before returning,
				// so LastModificationTime moves on reads and not only on setter calls.
				return CompanyBulletinDB.GetSubject(ID);
			}
			set
			{
				CompanyBulletinDB.SetSubject(ID,value);
			}
		}
		
		
		/// <summary>
		/// 公告正文(可读写属性)
		/// </summary>
		public string Body
		{
			get
			{
                string sSrc = CompanyBulletinDB.GetBody(ID);
                // The stored body keeps the @@@ID placeholder, and each read replaces every
                // occurrence with this bulletin's id. For example, "a@@@ID" becomes "a" followed
                // by the Guid text. The read then stamps the modification time.
                sSrc = sSrc.Replace("@@@ID", this.ID.ToString());
				CompanyBulletinDB.SetLastModificationTime(ID,DateTime.Now);
				return sSrc;
			}
			set
			{
				CompanyBulletinDB.SetBody(ID,value);
			}
		}
		
		
		/// <summary>
		/// 发布公告的时间(可读属性)
		/// </summary>
		public DateTime SentOn
		{
			get{return CompanyBulletinDB.GetSentOnTime(ID);}
		}
		
		
		/// <summary>
		/// 公告重要性
		/// </summary>
		public Importance Importance
		{
			get
			{
				short sval = CompanyBulletinDB.GetImportance(ID);
				// Enum.ToObject does not check the value, so a stored number outside Importance
				// comes back as an undefined member instead of failing.
				Importance val = (Importance)Enum.ToObject(typeof(Importance),sval);
				return val;
			}
			set
			{
				CompanyBulletinDB.SetImportance(ID,(short)value);
			}
		}
		
		
		/// <summary>
		/// 公告是否已发布
		/// </summary>
		public IfSent Sent
		{
			get
			{
				short sval = CompanyBulletinDB.GetSent(ID);
				return (IfSent)Enum.ToObject(typeof(IfSent),sval);
			}
		}

		/// <summary>
		/// 公告（信息）的创建时间
		/// </summary>
		public DateTime CreateOn
		{
			get{return CompanyBulletinDB.GetCreationTime(ID);}
		}
		
		
        /// <summary>
        /// 公告最近一次的修改
        /// </summary>
        public DateTime LastModificationTime
        {
            get
            {
                return CompanyBulletinDB.GetLastModificationTime(ID);
            }
        }

		/// <summary>
		/// 创建新的公告(静态，工厂)
		/// </summary>
		/// <param name="sender">发表者</param>
		/// <param name="subject">主题</param>
		/// <param name="body">正文</param>
        /// <param name="expirytime">失效时间</param>
        /// <param name="importance">重要性</param>
		public static CompanyBulletin Create(User sender,string subject,string body,DateTime expirytime,Importance importance)
		{
			// Inserts the row first and then wraps the returned id. sender must be non-null
			// because its ID is read.
			Guid id = CompanyBulletinDB.CreateCompanyBulletin(sender.ID,subject,body,expirytime,(short)importance);
			return new CompanyBulletin(id);
		}		

		
		/// <summary>
		/// 将公告设为已发布
		/// </summary>
		public void Send()
		{
		
			// The sent flag and the sent time are written by two separate calls, with the flag
			// written first.
			CompanyBulletinDB.SetSent(ID,true);
			CompanyBulletinDB.SetSentOn(ID,DateTime.Now);
		}

		/// <summary>
		/// 删除公告
		/// </summary>
		public void Delete()
		{
            CompanyBulletinDB.Delete(ID);
		}

        public static void Delete(Guid id)
        {
            // Any exception from constructing or deleting is discarded, so callers get no signal
            // that nothing was deleted.
            try
            {
                CompanyBulletin cb = new CompanyBulletin(id);
                cb.Delete();
            }
            catch (Exception)
            {
            }
        }
	}
}
