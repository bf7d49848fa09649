/*
 * Represents one user's personal mail root, identified by a GUID, and resolves its standard child
 * folders (inbox, task, outbox, sent, deleted, drafts) through PersonalFolderDB lookups. Several
 * getters create a missing standard folder on first access with MessageFolderDB.CreateFolder, so
 * reading a property can write to the database. GetPersonalFolder does the same for the root
 * itself. Folder listings fall back to the four standard folders when fewer than four child rows
 * are stored. Drop and BuildDropSql remove the root together with its child folders, messages and
 * recipient rows.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    public class PersonalFolder : IFolder
    {
        /// <summary>
        /// Row ID of this personal root, used as the parent ID when child folders are looked up or
        /// created.
        /// </summary>
        private Guid _id;
        public PersonalFolder(Guid id)
        {
            _id = id;
        }

        public Guid ID
        {
            get{return _id;}
        }

        public string Name
        {
            get
            {
                return "个人文件夹";
            }
        }

        public User Owner
        {
            get{throw new Exception("To be suplied");}
        }

        /// <summary>
        /// 接收的文件夹
        /// </summary>
        public MessageFolder InBox
        {
            get
            {
                // When the lookup yields Guid.Empty, an "InBox" folder is created under this root,
                // so later calls find and reuse it instead of creating another.
                Guid foldId = PersonalFolderDB.GetInbox(_id);
                
                // 这里是为了兼容性的考虑
                if (foldId==Guid.Empty)
                {
                    foldId = MessageFolderDB.CreateFolder(ID, "InBox", "收件箱");
                }

                return new MessageFolder(foldId);
            }
        }
        
        /// <summary>
        /// 任务文件夹
        /// </summary>
        public MessageFolder TaskFolder
        {
            get
            {
                // Same pattern as InBox: a missing task folder is created as "Task" under this
                // root on first read.
                Guid foldId = PersonalFolderDB.GetTaskFolderID(_id);

                // 这里是为了兼容性的考虑
                if (foldId==Guid.Empty)
                {
                    foldId = MessageFolderDB.CreateFolder(ID, "Task", "任务");
                }

                return new MessageFolder(foldId);
            }
        }

        /// <summary>
        /// 发件箱
        /// </summary>
        public MessageFolder OutBox
        {
            get
            {
                // Outbox and sent items are not created on demand; whatever ID the lookup returns
                // is wrapped directly.
                Guid foldId = PersonalFolderDB.GetOutbox(_id);
                return new MessageFolder(foldId);
            }
        }

        /// <summary>
        /// 已经发送文件夹
        /// </summary>
        public MessageFolder SentItems
        {
            get
            {
                Guid foldId = PersonalFolderDB.GetSentItems(_id);
                return new MessageFolder(foldId);
            }
        }

        /// <summary>
        /// 已经删除的文件夹
        /// </summary>
        public MessageFolder DeletedItems
        {
            get
            {
                Guid foldId = PersonalFolderDB.GetDeletedItems(_id);
                // 这里是为了兼容性的考虑
                if (foldId==Guid.Empty)
                {
                    foldId = MessageFolderDB.CreateFolder(_id, "DeletedItems", "已删除邮件");
                }
                return new MessageFolder(foldId);
            }
        }

        /// <summary>
        /// 草稿箱
        /// </summary>
        public MessageFolder Drafts
        {
            get
            {
                Guid foldId = PersonalFolderDB.GetDrafts(_id);
                // 这里是为了兼容性的考虑
                if (foldId==Guid.Empty)
                {
                    foldId = MessageFolderDB.CreateFolder(_id, "Drafts", "草稿箱");
                }
                // Every read of Drafts runs MessageFolderDB.Clean on the folder before returning
                // it, so this getter changes data on each access, not only on first use.
                MessageFolderDB.Clean(foldId);
                return new MessageFolder(foldId);
            }
        }

        /// <summary>
        /// 第一级别的子文件夹
        /// </summary>
        public MessageFolderCollection SubFolders
        {
            get
            {
                System.Data.DataTable dt = PersonalFolderDB.GetSubFolders(_id);
                // Four or more child rows are taken as the complete stored list. With fewer, e.g.
                // two rows, those rows are ignored and the four standard folders are built
                // instead; reading InBox, DeletedItems and Drafts may create them, and Drafts also
                // runs Clean.
                if (dt.Rows.Count >= 4)
                {
                    return new MessageFolderCollection(dt);
                }
                else
                {
                    MessageFolderCollection folders = new MessageFolderCollection();
                    folders.Add(InBox);
                    folders.Add(SentItems);
                    folders.Add(DeletedItems);
                    folders.Add(Drafts);
                    return folders;
                }
            }
        }

        /// <summary>
        /// 用户自己建立的文件夹
        /// </summary>
        public MessageFolderCollection UserFolders
        {
            get
            {
                System.Data.DataTable dt = PersonalFolderDB.GetSubFolders(_id);
                if (dt.Rows.Count >= 4)
                {
                    MessageFolderCollection folders = new MessageFolderCollection(dt);
                    MessageFolderCollection result = new MessageFolderCollection();
                    // Keeps every stored child whose Name is not one of the four standard names,
                    // compared exactly and case-sensitively, leaving the folders the user made. It
                    // reads and fills the collections' _array directly.
                    for(int i=0; i<folders._array.Count; i++)
                    {
                        if (folders[i].Name != "InBox" 
                            && folders[i].Name != "SentItems" 
                            && folders[i].Name != "DeletedItems" 
                            && folders[i].Name != "Drafts")
                        {
                            result._array.Add(folders[i]);
                        }
                    }
                    return result;
                }
                else
                {
                    // Below four rows only standard folders are assumed, so the result is empty.
                    return new MessageFolderCollection();
                }
            }
        }

        /// <summary>
        /// 今天发送的信件
        /// </summary>
        public MessageCollection TodayMessages
        {
            get
            {
                // Messages are selected by the owner's user ID and the current local time from
                // DateTime.Now.
                System.Data.DataTable dt = MessageDB.GetUserOneDayMessages(Owner.ID, DateTime.Now);
                return new MessageCollection(dt);
            }
        }

        /// <summary>
        /// Callers get a PersonalFolder even for a user with no stored root, because one is created
        /// on demand.
        /// </summary>
        public static PersonalFolder GetPersonalFolder(User user)
        {
            Guid folderid = PersonalFolderDB.GetPersonalFolder(user.ID);

            // 这里是为了兼容性的考虑
            if (folderid == Guid.Empty)
            {
                folderid = PersonalFolderDB.CreatePersonalFolder(user.ID);
            }
            return new PersonalFolder(folderid);
        }

        public string BuildDropSql()
        {
            // Deletes run child-first: recipients, then messages, then child folders, then the
            // root. Each subquery finds its rows through the folders and messages that the later
            // steps remove, so reordering would leave rows the subqueries can no longer reach.
            string sql = @"DELETE FROM MS_Msg_Recipients 
						WHERE MsgID IN
							(
							SELECT ID FROM MS_User_Msgs 
								WHERE FolderID IN
									(
									SELECT ID FROM MS_MessageFolders 
										WHERE ParentID = @ID
									)
							)
					";
			sql += @"DELETE FROM MS_User_Msgs 
							WHERE FolderID  IN
									(
									SELECT ID FROM MS_MessageFolders 
										WHERE ParentID = @ID
									)
						";
			sql += "DELETE FROM MS_MessageFolders WHERE ParentID = @ID \n";
			sql += "DELETE FROM MS_PersonalFolders WHERE ID = @ID \n";

			// Returns the batch as text without running it, with each @ID replaced by this
			// folder's GUID in single quotes.
			return sql.Replace("@ID", "'" + ID.ToString() + "'");
        }

        public void Drop()
        {
            string sql = @"DELETE FROM MS_Msg_Recipients 
						WHERE MsgID IN
							(
							SELECT ID FROM MS_User_Msgs 
								WHERE FolderID IN
									(
									SELECT ID FROM MS_MessageFolders 
										WHERE ParentID = @ID
									)
							)
					";
			sql += @"DELETE FROM MS_User_Msgs 
							WHERE FolderID  IN
									(
									SELECT ID FROM MS_MessageFolders 
										WHERE ParentID = @ID
									)
						";
			sql += "DELETE FROM MS_MessageFolders WHERE ParentID = @ID \n";
			sql += "DELETE FROM MS_PersonalFolders WHERE ID = @ID \n";

			DatabaseUpdate update = new DatabaseUpdate();
			// Unlike BuildDropSql, the ID is bound as a GUID parameter, and the whole
			// four-statement batch is sent in one command.
			update.RunCommand(sql, Database.MakeGuidInParam("@ID", ID));

        }
    }
}
