using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 菜单结构服务(客户端 MenuManager 经 Remoting 调用)：K3客户端菜单树、记录菜单打开
    /// </summary>
    public class ModuleTree : MarshalByRefObject, IModuleTree
    {
        /// <summary>
        /// 记录菜单打开事件时日志的类型(信息)；调用方未给出，按事件日志的信息类型取值
        /// </summary>
        private const int MenuEventEntryType = 4;

        /// <summary>
        /// 获取所有的GUI菜单(FID、FParentID、FName、FSequence、FFuncType、FClassName、FClassParam)
        /// </summary>
        public DataTable GetGUIModuleList()
        {
            return new ModuleTreeDB().GetGUIModuleList();
        }

        /// <summary>
        /// 在事件日志(HRMS_EventLogEntries)中记录菜单 menuID 被打开；客户端调用时只传菜单编号
        /// </summary>
        public void LogMenuEvent(string menuID)
        {
            new UserDB().InsertAccountLogInfo(string.Empty, Guid.Empty, MenuEventEntryType, menuID, "Menu");
        }
    }
}
