// Namespaces that the built pages of this folder import (`using ...;`) and that no assembly in the tree
// declares: declared here, empty, so the given using lines stand as written (as in
// 006_HrWebUIV92/ImportedNamespaces.cs). Only namespaces that a built page of this folder names.
namespace Kingdee.ERP.HRMS.BaseData { }
namespace Kingdee.ERP.HRMS.WebUI.Controls { }
namespace Kingdee.ERP.HRMS.WebUI.KDWebControls { }
namespace Kingdee.ERP.HRMS.BusinessFacade.DataDisposes { }
namespace Kingdee.ERP.HRMS.BusinessFacade.SystemUnitivity { }
namespace Kingdee.ERP.HRMS.BusinessFacade.HR { }
namespace Kingdee.ERP.HRMS.BusinessModel { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Preference { }
namespace Kingdee.ERP.HRMS.DataRule { }
namespace Kingdee.ERP.HRMS.HRWebControls { }
namespace Kingdee.HR.Workflow.ClientProxy { }
namespace Kingdee.ERP.HRMS.BusinessFacade.WorkflowUI { }
