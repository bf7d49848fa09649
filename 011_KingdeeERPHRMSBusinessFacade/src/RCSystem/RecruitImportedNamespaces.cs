// Namespaces that the recruitment subsystems' files import (`using ...;`) and from which these files use no type:
// they belonged to assemblies that are not in the tree. Declaring them here lets the given using lines
// stand as written. A namespace that a built project fills with types needs no line here.
namespace DataAccess { }
namespace Kingdee.ERP.HRMS.BusinessRules.Interface { }
namespace Kingdee.ERP.HRMS.Common.Configuration { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.RuleGroupHandle { }
