// Namespaces that the report subsystem's files import (`using ...;`) and from which these files use no type:
// they belonged to assemblies that are not in the tree. Declaring them here lets the given using lines
// stand as written. A namespace that a built project fills with types needs no line here.
namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.DataRuleSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.EmployeeSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportQueryFrame { }
namespace Kingdee.ERP.HRMS.BusinessFacade.TM { }
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainningSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.WorkFlowSystem { }
namespace Kingdee.ERP.HRMS.BusinessRules.AccessControl { }
namespace Kingdee.ERP.HRMS.BusinessRules.Interface { }
namespace Kingdee.ERP.HRMS.BusinessRules.JobSystem { }
namespace Kingdee.ERP.HRMS.BusinessRules.ReportSystem { }
namespace Kingdee.ERP.HRMS.Common.Cache { }
namespace Kingdee.ERP.HRMS.Common.CommonEntity { }
namespace Kingdee.ERP.HRMS.Common.Configuration { }
namespace Kingdee.ERP.HRMS.Common.MethodParamsChecker { }
namespace Kingdee.ERP.HRMS.Common.XmlUtils { }
namespace Kingdee.ERP.HRMS.Entity { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.Common { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.Data { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.ReportSystem { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.RuleGroupHandle { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.AccreditManager { }
namespace Kingdee.ERP.HRMS.Web.Utils.Common { }
namespace Kingdee.ERP.HRMS.WebUtils.ReportSystem { }
namespace Operator.KDEAS { }
// Namespaces of the data-access assembly that hold no class these files call.
namespace Kingdee.ERP.HRMS.DataAccess.ReportSystem { }
