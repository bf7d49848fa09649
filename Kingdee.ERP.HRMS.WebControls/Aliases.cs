// 013 的控件按另一名称调用的门面类型（同一类型，另一名称）。
// AdminTypes：管理员类型，即 UserSystem.SysManagerType（SysManager.GetAdminType 的返回类型）。
global using AdminTypes = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
