// Namespaces that the pages' files import (`using ...;`) and that no assembly in the tree declares.
// Declaring them here lets the given using lines stand as written; a page that uses a type from one of
// them still fails and stays out of the build. A namespace that a built project fills needs no line here.
// The pages write SystemManager.K3Log and SystemManager.LoginLib for the classes that part 018 holds in
// Kingdee.ERP.HRMS.SystemFrameworks.SystemManager: the name points there.
global using SystemManager = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
namespace Kingdee.ERP.HRMS.BusinessFacade.BudgetSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.BMSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Employ { }
namespace Kingdee.ERP.HRMS.BusinessFacade.HrSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.OperationSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.SystemSetting { }
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem { }
namespace Kingdee.ERP.HRMS.Common.Services { }
namespace Kingdee.ERP.HRMS.Common.Utils { }
namespace Kingdee.ERP.HRMS.HrModel { }
namespace Kingdee.ERP.HRMS.HrModel.Library { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.Encrypt { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.Web { }
namespace Kingdee.ERP.HRMS.Web.UI { }
namespace Kingdee.ERP.HRMS.WebUI.UserControls.Tree { }
namespace Kingdee.ERP.HRMS.WebUI.WebUI { }
namespace Kingdee.ERP.HRMS.Entity { }
