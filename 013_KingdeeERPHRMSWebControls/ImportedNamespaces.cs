// Namespaces that the controls' files import (`using ...;`) and that no assembly in the tree declares.
// Declaring them here lets the given using lines stand as written (PositionSingletonInputControl).
namespace Kingdee.ERP.HRMS.BusinessFacade.PositionManage { }
namespace Kingdee.ERP.HRMS.BusinessFacade.SalaryManage { }
