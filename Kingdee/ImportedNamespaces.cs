// Namespaces that the pages of part 020 import (`using ...;`) and that no assembly in the tree declares.
// Declaring them here lets the given using lines stand as written; a page that uses a type from one of
// them still fails and stays out of the build (as HrWebUIV92/ImportedNamespaces.cs does for 006/007/009).
// Kingdee.ERP.HRMS.Service.* hides the type Kingdee.ERP.HRMS.Human.Service from code in Kingdee.ERP.HRMS.* namespaces,
// which names it by an alias (ServiceOperation). (An empty namespace is not in the assembly's metadata, so .Grid,
// declared here, reaches only this assembly's files.)
// The pages write SystemManager.K3Log for the class that part 018 holds in
// Kingdee.ERP.HRMS.SystemFrameworks.SystemManager: the name points there.
global using SystemManager = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
namespace Base.Workflow { }
namespace Base.CSharpShell { }
namespace Kingdee.BF.Base.Security { }
namespace Kingdee.BOS.Base { }
namespace Kingdee.BOS.DBCommon { }
namespace Kingdee.ERP.HRMS.Base.ESHelper { }
namespace Kingdee.ERP.HRMS.Base.FileManage { }
namespace Kingdee.ERP.HRMS.Base.SalarySystem { }
namespace Kingdee.ERP.HRMS.Base.Utils { }
namespace Kingdee.ERP.HRMS.Base.Web.UI { }
namespace Kingdee.ERP.HRMS.BaseManagement { }
namespace Kingdee.ERP.HRMS.BFDA.Workflow { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Attendance { }
namespace Kingdee.ERP.HRMS.BusinessFacade.HInter { }
namespace Kingdee.ERP.HRMS.BusinessFacade.KeySetting { }
namespace Kingdee.ERP.HRMS.BusinessFacade.ParameterSystem { }
namespace Kingdee.ERP.HRMS.BusinessFacade.SalarySystem { }
namespace Kingdee.ERP.HRMS.UIPageHelper { }
namespace Kingdee.ERP.HRMS.WebUI.ESHelper { }
namespace Microsoft.Data.Odbc { }
namespace Kingdee.ERP.HRMS.Service.HumanSystem { }
namespace Kingdee.ERP.HRMS.Service.Attendance { }
namespace Kingdee.ERP.HRMS.UILogic.Messages { }
namespace Kingdee.ERP.HRMS.WebUtils { }
namespace Base.Workflow.Client.UserControls { }
namespace Base.Workflow.Common { }
namespace Base.Workflow.Enactment { }
namespace Base.Workflow.Model { }
namespace Base.Workflow.WfAdapter { }
namespace Kingdee.Base.Workflow.Common { }
namespace Kingdee.ERP.Facade.Workflow { }
namespace Kingdee.ERP.HRMS.BusinessEntity { }
namespace Kingdee.ERP.HRMS.BusinessFacade.BasePara { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Common { }
namespace Kingdee.ERP.HRMS.BusinessFacade.HR { }
namespace Kingdee.ERP.HRMS.BusinessFacade.HR.Services { }
namespace Kingdee.ERP.HRMS.BusinessFacade.OrgInfo { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Organization { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Sys { }
namespace Kingdee.ERP.HRMS.BusinessFacade.SystemUtil { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Util.Caching { }
namespace Kingdee.ERP.HRMS.BusinessFacade.Workflow { }
namespace Kingdee.ERP.HRMS.Common.Generated { }
namespace Kingdee.ERP.HRMS.Grid { }
namespace Kingdee.ERP.HRMS.Model { }
namespace Kingdee.ERP.HRMS.UI { }
namespace Kingdee.ERP.BusinessEntity.Message { }
namespace Kingdee.ERP.HRMS.Common.Utility { }
namespace Kingdee.ERP.HRMS.CommonLibrary { }
namespace Kingdee.ERP.HRMS.Common.Configuration { }
namespace Kingdee.ERP.HRMS.SystemFrameworks.Generated { }
namespace Kingdee.ERP.HRMS.UIUtils { }
namespace Kingdee.ERP.HRMS.Web.components { }
namespace Kingdee.ERP.HRMS.WebUI.BasePara { }
namespace Kingdee.ERP.HRMS.WebUIHelper { }
namespace Kingdee.ERP.Web.DataApi.Util { }
namespace Kingdee.ERP.Web.DataApi.SqlE.Util { }
namespace Kingdee.Erp.Base.Workflow.Client.Lib { }
namespace Kingdee.Erp.Base.Workflow.Dal { }
namespace Kingdee.Erp.Base.Workflow.ServiceAPI { }
namespace Kingdee.HR.Base.Component { }
namespace Kingdee.HR.BusinessFacade { }
namespace Kingdee.Workflow.Base.ActivityDefine { }
namespace Kingdee.Workflow.Base.DataMapping { }
namespace Kingdee.Workflow.Base.ModelUtility { }
namespace Kingdee.Workflow.Base.ProcessDefine { }
namespace Kingdee.Workflow.Base.RelationControl { }
namespace Kingdee.Workflow.DAO { }
namespace Kingdee.Workflow.Engine { }
namespace Kingdee.Workflow.Engine.DataParticipantHandlers { }
namespace Kingdee.Workflow.Engine.Factory { }
namespace Kingdee.Workflow.Server.Engine { }
namespace Kingdee.Workflow.ServiceDAO { }
namespace Workflow.Engine { }
namespace WorkflowAPI { }
