using System;


namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 描述： 信箱文件夹
    /// </summary>
    public interface IFolder
    {
        /// <summary>
        /// 文件夹编号属性
        /// </summary>
        Guid ID
        {
            // The folder is known by this ID. Name is only for display.
            get;
        }
        /// <summary>
        /// 文件夹名属性 
        /// </summary>
        string Name
        {
            get;
        }
    }
}
