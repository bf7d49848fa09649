// Namespaces that the evaluation, competency and statistics files import (`using ...;`) and from
// which they use no type (see areas/Evaluation.props).
namespace DataAccess { }
namespace Kingdee.ERP.HRMS.BusinessFacade.SystemService { }
namespace Kingdee.ERP.HRMS.BusinessRules.EvateSystem { }
namespace Kingdee.ERP.HRMS.DataAccess.HRTarget { }
namespace Kingdee.ERP.HRMS.DataAccess.HRTargetDB { }
