/*
 * Represents one message folder by its Guid and keeps no other state. Name, DisplayName, the
 * message lists and the parent are read or written through MessageFolderDB on each access, so
 * nothing is cached. Parent is resolved by building a PersonalFolder from the stored parent id.
 * CreateFolder inserts the folder and wraps the new id, and Drop removes the folder's user
 * messages and then the folder in one command.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common; 
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.Data;

using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using DataAccessExcepiton = Kingdee.ERP.HRMS.DataAccess.DataAccessExcepiton;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	// 消息组类
	public class MessageFolder : IFolder
	{		
		private Guid m_id;

		// 构造函数
		public MessageFolder(Guid id)
		{
			m_id = id;
		}

		/// <summary>
		/// Leaves m_id as Guid.Empty, so any property read before an id is set queries with the
		/// empty Guid.
		/// </summary>
		public MessageFolder()
		{
		}
		// 属性 - ID
		#region Properties
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}

		// 属性 - 名称
		public string Name
		{
			get
			{
				return MessageFolderDB.GetName(m_id);
			}
			set
			{
				MessageFolderDB.SetName(m_id, value);
			}
		}

		// 属性 - 显示名
		public string DisplayName
		{
			get
			{
				return MessageFolderDB.GetDisplayName(m_id);
			}
			set
			{
				MessageFolderDB.SetDisplayName(m_id, value);
			}
		}        

		// 属性 - 消息组下所有消息集合
		public MessageCollection Messages
		{
			get
			{
				DataTable table =  MessageFolderDB.GetFolderMessages(m_id); 
				return new MessageCollection(table);
		        
			}
		}

		// 属性 - 消息组下所有未读消息集合
		public MessageCollection NewMessages
		{
			get
			{
				DataTable table =  MessageFolderDB.GetFolderNewMessages(m_id); 
				return new MessageCollection(table);
			}
		}

		// 属性 - 当前消息组的父消息组
		public IFolder Parent
		{
			get
			{				
				// The IFolder parent is always the PersonalFolder looked up below.
				return this.PersonalFolder;
			}
		}

		// 属性 - 当前消息组的父消息组(to personalfolder)
		public PersonalFolder PersonalFolder
		{
			get
			{				
				Guid id = MessageFolderDB.GetParentID(m_id);
				return new PersonalFolder(id);
			}
		}

		#endregion

		// 方法 - 清空消息组
		public void Clean()
		{
			MessageFolderDB.Clean(m_id);
		}

		// 方法 - 建立消息组
		public static MessageFolder CreateFolder(Guid pFolderID, string newfoldername, string displayname)
		{
			Guid id = MessageFolderDB.CreateFolder(pFolderID, newfoldername, displayname);	
			return new MessageFolder(id);
		}

		// 方法 - 删除消息组。将同时删除消息组下所有消息
		public void Drop()
		{
            string sqlStr;
            DatabaseUpdate database = new DatabaseUpdate();

            // The two DELETEs are joined into one batch that shares the @ID parameter; user
            // message rows for the folder are removed before the folder row.
            sqlStr = "DELETE FROM MS_User_Msgs WHERE FolderID = @ID \n";
            sqlStr = sqlStr + "DELETE FROM MS_MessageFolders WHERE ID = @ID";

            database.RunCommand(sqlStr, Database.MakeGuidInParam("@ID", this.ID));
		}
	}
}
