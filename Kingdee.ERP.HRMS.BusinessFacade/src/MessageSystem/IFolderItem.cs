using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 描述： 文件夹中的一个条目 
    /// </summary>
    public interface IFolderItem
    {
        /// <summary>
        /// 属性--获取实体的编号映射记录属性ID
        /// </summary>
        Guid ID
        {
            // An item can be moved by assigning a different folder to Parent. Subject can also be
            // rewritten.
            get;
        }
        /// <summary>
        /// 属性--获取实体对象到文件夹中的主题信息
        /// </summary>
        string Subject
        {
            get;
            set;
        }

        /// <summary>
        /// 属性--获取实体对象到文件夹中的父指针
        /// </summary>
        IFolder Parent
        {
            get;
            // Once set, Parent should refer to the folder that lists this item.
            set;
        }
    }
}
