// Namespaces that the attendance, salary and insurance subsystems' files import (`using ...;`) and from
// which these files use no type: they belonged to assemblies that are not in the tree. Declaring them
// here lets the given using lines stand as written. A namespace that a built project fills with types
// needs no line here.
namespace DataAccess.SqlHelper { }
namespace Kingdee.ERP.HRMS.BusinessFacade.CurrentYearSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.HRSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.PayRollSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.StructOtherSystem { }
namespace Kingdee.ERP.HRMS.BusinessRule.ATSSystem { }
namespace Kingdee.ERP.HRMS.BusinessRules.Common.UtilsClass { }
namespace Kingdee.ERP.HRMS.BusinessRules.XmlRules { }
namespace Kingdee.ERP.HRMS.Common.BusinessEntity.BaseSystem { }
namespace Kingdee.ERP.HRMS.Common.BusinessEntity.PRMFieldMapping { }
namespace Kingdee.ERP.HRMS.Common.Cache { }
namespace Kingdee.ERP.HRMS.Common.CommonEntity { }
namespace Kingdee.ERP.HRMS.Entity.ATSSystem { }
namespace Kingdee.ERP.HRMS.ExceptionManager { }
namespace Kingdee.ERP.HRMS.Performance { }
namespace Kingdee.ERP.HRMS.ReportSystems.Report.ParameterControl { }
namespace Kingdee.ERP.HRMS.Web.Utils.util { }
namespace Kingdee.K3.HR.Common.Utils { }
namespace Kingdee.K3.HR.Common.Const { }
namespace Kingdee.K3.HR.Common.BusinessEntity { }
namespace Kingdee.K3.ClientRunTime { }
