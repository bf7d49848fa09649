// Namespaces that the pages built here import and that no assembly declares, declared empty in this assembly only
// (see the project file): Kingdee.ERP.HRMS.BusinessFacade.System would hide System in the 009 pages whose namespace
// lies under Kingdee.ERP.HRMS.BusinessFacade, Kingdee.Framework would hide the type Framework in pages of a Kingdee
// namespace, and SystemManager is the pages project's alias for Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.
namespace Kingdee.ERP.HRMS.BusinessFacade.System { }
namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSet { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.PerformanceAppraisal { }
namespace Kingdee.Framework.Login.HrBF.BusinessFacade { }
namespace SystemManager.ExceptionManager { }
namespace Kingdee.ERP.HRMS.Common.Util { }
