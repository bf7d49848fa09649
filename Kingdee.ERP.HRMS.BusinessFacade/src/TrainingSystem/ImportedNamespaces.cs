// Namespaces that the training files import (`using ...;`) and from which they use no type:
// they belonged to assemblies that are not in the tree. Declaring them here lets the given using
// lines stand as written.
namespace Kingdee.ERP.HRMS.BusinessFacade.CommonSystem { }
namespace Kingdee.ERP.HRMS.Common.Function { }
namespace Kingdee.ERP.HRMS.Common.Struct { }
namespace SystemFrameworks { }
