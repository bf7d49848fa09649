using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.BusinessFacade.Interface
{
    /// <summary>基础设置服务</summary>
    public interface IBaseSetting
    {
        void TestConnect();
        DateTime GetServerDateTime();
        LoginSession AddDog(LoginSession session);
        bool RemoveDog(LoginSession session);
        void RegisterClient(Client client);
        void UnRegisterClient(Guid identity);
        bool IsCurrentVersion(string connString, Kingdee.ERP.HRMS.Data.K3Version k3Version);
        DataSet GetCompanyList(string language);
        DataSet GetAccountList(string language, string company, string password);
        string GetLicenseCompany(string language);
        bool DBHasBeenUsed();
        Hashtable GetFontSet();
        int Verify(string passport);
        User GetK3User(string connString, string userName);
        string GetPortServerAddress(string language);
        string ShowHELP(string language, string projectid, int curHwnd, string key, int lngMode, string strSub, int lngType);
        CtrlLayouts GetFormCtrlLayout(string nameSpaceName, string formName, Guid userID);
        void SaveCtrlLayout(CtrlLayouts layouts);
        void GetCtrlWithoutLayout(string nameSpace, string formName, out bool isFormHasLayout, out Hashtable noLayoutCtrlIDs);
        event ServerTerminatedEventHandler OnServerTerminated;
    }
    /// <summary>基础数据服务：按SQL取数、分页取数</summary>
    public interface IBaseProvider
    {
        DataTable GetInfoBySQL(string sql);
        PageData GetPageDataByStringBuilder(Kingdee.K3.HR.Common.SqlBuilder.SqlBuildFacotry sqlBuild);
    }
    /// <summary>基础代码服务</summary>
    public interface IBaseCodeProvider { }
    /// <summary>职员信息服务</summary>
    public interface IEmployeeProvider
    {
        /// <summary>菜单权限范围内的组织条件(SQL片段)</summary>
        string GetUnitCodeSQL(object[] args);
        /// <summary>保存职员（新增、修改、删除的行；每行的结果写在其 RowError）</summary>
        string SaveEmployeeInfo(ref DataTable empList);
    }
    /// <summary>F7查询服务</summary>
    public interface IF7Search
    {
        F7Parameter GetF7Parameter(string f7Type, params object[] businessCondition);
        DataTable GetDetailData(string f7Type, List<F7FieldCondition> conditionList, params object[] businessCondition);
        DataTable GetDetailData(string f7Type, List<F7FieldCondition> conditionList, string rangeCondition, params object[] businessCondition);
    }
    /// <summary>HR表单服务</summary>
    public interface IHrFormProvider
    {
        /// <summary>保存表单（各表改动的行；每行的结果写在其 RowError）</summary>
        void SaveForm(ref DataSet ds, HrFormModule hrform, bool isSynPaForbided);
    }
    /// <summary>HR系统参数服务</summary>
    public interface IHrSystemProfile { }
    /// <summary>面试信息服务</summary>
    public interface IInterViewMaintain { }
    /// <summary>模块流程图服务</summary>
    public interface IModuleFlowChart { }
    /// <summary>菜单结构服务：客户端菜单树、菜单打开日志</summary>
    public interface IModuleTree
    {
        DataTable GetGUIModuleList();
        void LogMenuEvent(string menuID);
    }
    /// <summary>组织单元服务</summary>
    public interface IOrgnizationalUnitMaintain { }
    /// <summary>档案浮动项目权限服务</summary>
    public interface IPARight { }
    /// <summary>计划任务服务</summary>
    public interface IScheduleSetting { }
    /// <summary>维护方案服务</summary>
    public interface ISchemeInfoMaintain { }
    /// <summary>系统设置服务</summary>
    public interface ISystemSetting
    {
        DataTable GetSystemSettings(int adminID, string keyValue);
        void InsertSystemSettings(int adminID, string keyName, string setting);
        void UpdateSystemSettings(int adminID, string keyName, string setting);
    }
    /// <summary>表信息服务</summary>
    public interface ITableInfo
    {
        DataTable GetHRMSFieldInfo(Guid tableID);
        DataTable GetHRMSFieldInfo(string tableName);
        DataTable GetHRMSFieldInfo(List<Guid> tableID, List<Guid> excludeField, List<Guid> includeField);
        DataTable GetReportFieldInfo(string reportName);
        DataTable GetFieldInfoByID(string ids);
        string GetFieldNameByID(string ids);
    }
    /// <summary>安全(权限)服务</summary>
    public interface ISecurityService
    {
        bool IsAdmin();
        bool IsAdmin(int userID);
        bool AccessCheck(Kingdee.K3.HR.Common.ObjectType objectType, int objectID, int accessMask);
        bool AccessCheck(int objectType, int objectID, int accessMask);
        bool HasWebPermission(Guid permissionMenuID);
        /// <summary>用户在菜单下的组织范围(SQL子查询)</summary>
        string GetUserPermissionRangesAsSubSql(Guid permissionMenuID);
    }
    /// <summary>报表过滤方案服务</summary>
    public interface IConditionOfSelect
    {
        /// <summary>报表的过滤方案(MyDefaultID 非空的是用户的默认方案)</summary>
        DataTable GetPUBFilterSchemaDT(string reportName, Guid userID);
        /// <summary>一个过滤方案</summary>
        DataTable GetPuBFilterSchema(Guid schemaID);
        /// <summary>假期类型下拉数据(Value、Text)</summary>
        DataTable GetHolidayType(string valueField, string textField);
        /// <summary>参照表下拉数据(Value、Text)</summary>
        DataTable GetFiltrateCtrlSource(string tableName, string valueField, string textField, string where);
        /// <summary>组织单元的长代码</summary>
        string GetGroupKeyValue(string unitID);
        /// <summary>报表的全部过滤方案(status 小于0时不按启用状态过滤)</summary>
        DataTable GetPUBFilterSchemaDT(string reportName, int status);
        void CreateSchema(Guid id, Guid creatorId, string name, string reportName, bool isPublic, bool runOnTime,
            bool sendResult, string content, string conditions, string sorts, string projects);
        void UpdateSchema(Guid id, bool isPublic, bool runOnTime, bool sendResult, string content,
            string conditions, string sorts, string projects);
        void Drop(Guid id);
        void SetAsDefault(Guid schemeID, Guid userID, string reportName, bool isDefualt);
        void SetAsPublic(Guid schemeID);
        bool ExistUserScheme(string schemeName, Guid userID, string reportName);
        bool ExistUserSchemeToPublic(string schemeName, Guid userID, string reportName);
        void RenameUserScheme(string schemeName, Guid userID, string reportName, string newSchemeName, bool isPublic);
        void SetFilterFlag(List<Guid> schemeID, List<int> flag);
        /// <summary>报表数据：执行客户端按方案生成的查询</summary>
        DataTable GetReportDT(string sql);
    }
    /// <summary>用户服务</summary>
    public interface IUserMaintain
    {
        void CheckUserPwdAvailabled(string userAccount, string userPassword);
        void CheckUserPwdAvailabled(string userAccount, string userPassword, bool isNormalLogin, string actPassword, bool fromOtherSystem);
        Employee GetLoginUserInfo(string userAccount, string userPassword);
        int GetFUserIDByTUser(Guid userID);
        int[] CheckPwdExpiryStatus(string userAccount, string userPassword);
    }
}

namespace Kingdee.K3.HR.BusinessFacade.Interface
{
    /// <summary>服务器终止时通知客户端</summary>
    public delegate void ServerTerminatedEventHandler(object sender, EventArgs e);

    /// <summary>定时向客户端发送服务器时间</summary>
    public delegate void ServerDateTimedEventHandler(DateTime serverDateTime);
}
