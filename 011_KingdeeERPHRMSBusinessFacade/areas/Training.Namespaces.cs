// Namespaces that the training subsystem's files import (`using ...;`) and from which they use no
// type: they belonged to assemblies that are not in the tree. Declaring them here lets the given
// using lines stand as written.
namespace Kingdee.ERP.HRMS.Data.SqlServerDA { }
namespace Kingdee.ERP.HRMS.Common.Enum { }
namespace Kingdee.ERP.HRMS.Common.Controls { }
