/*
 * Gives a user a personal document folder under a "Documents and Settings" folder beneath the
 * file-system root, creating it on first use. It exposes that folder's subdirectories and a
 * message-attachment subfolder that is also created when first asked for.
 */
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.FileSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    /// <summary>
    /// 用户文档功能
    /// </summary>
    public class DocumentFolder
    {
        private Directory m_dir;

        /// <summary>
        /// 用户文档夹
        /// </summary>
        public DocumentFolder(User user)
        {
            //加载“我的文档”
            Directory myDocumentRoot = DocumentFolder.Root;

            // The folder is named after the user's account, so each account maps to one folder.
            string userName = user.Account;
            //是否存在“我的文档”目录，不存在时创建
            if (Directory.Exists(myDocumentRoot, userName))
            {
                m_dir = myDocumentRoot.GetDirectory(userName);
            }
            else
            {
                m_dir = myDocumentRoot.CreateDirectory(userName);
            }
        }

        /// <summary>
        /// 下级目录
        /// </summary>
        public DirectoryCollection SubDirectorys
        {
            get { return m_dir.SubDirectorys; }
        }

        /// <summary>
        /// 消息附件文件夹
        /// </summary>
        public Directory MessageAttachmentFolder
        {
            get
            {
                // Created on first access; later calls find it and return the existing folder.
                if (Directory.Exists(m_dir, "MessageAttachmentFolder"))
                    return m_dir.GetDirectory("MessageAttachmentFolder");
                return m_dir.CreateDirectory("MessageAttachmentFolder");
            }
        }


        /// <summary>
        /// “我的文档”目录
        /// </summary>
        public static Directory Root
        {
            get
            {
                Directory myDoc = Directory.GetRootDirectory();

                // Each access builds a new Directory object for this folder rather than returning
                // a shared one.
                return new Directory(myDoc, "Documents and Settings");
            }
        }
    }
}
