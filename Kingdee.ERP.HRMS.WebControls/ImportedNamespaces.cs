// The controls compare SysManager.GetAdminType with UserGroupType.None (OrganizationalSingletonInfoControl) and
// AdminTypeEnum.None (OrganizationalMultiInputShowControl): other names of UserSystem.SysManagerType.
global using UserGroupType = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
global using AdminTypeEnum = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
// Namespaces that the controls' files import (`using ...;`) and that no assembly in the tree declares.
// Declaring them here lets the given using lines stand as written (PositionSingletonInputControl).
namespace Kingdee.ERP.HRMS.BusinessFacade.PositionManage { }
namespace Kingdee.ERP.HRMS.BusinessFacade.SalaryManage { }
