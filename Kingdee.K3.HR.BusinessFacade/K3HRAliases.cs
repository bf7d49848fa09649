// Points the name that part 014 uses for the K3 version at the enum that stands in part 010
// (Kingdee.ERP.HRMS.Data.K3Version).
global using K3Version = Kingdee.ERP.HRMS.Data.K3Version;
// The client form model that DataTableSqlAccess saves stands in part 010 (Kingdee.ERP.HRMS.Common); EmployeeProvider
// names ResManager and SubSystemType, which stand in Kingdee.K3.HR.Common.Resource, without importing it.
global using HrTable = Kingdee.ERP.HRMS.Common.HrTable;
global using HrField = Kingdee.ERP.HRMS.Common.HrField;
global using TableMetaDataType = Kingdee.ERP.HRMS.Common.TableMetaDataType;
global using ResManager = Kingdee.K3.HR.Common.Resource.ResManager;
global using SubSystemType = Kingdee.K3.HR.Common.Resource.SubSystemType;
// DataTableSqlAccess opens its own SqlClient connection and adapter to save a form's rows: the stand-ins over the OLE DB
// replacement (stubs/OleDb/SqlClient.cs); its SqlParameters stay the framework's.
global using SqlConnection = Stubs.SqlClient.SqlConnection;
global using SqlCommand = Stubs.SqlClient.SqlCommand;
global using SqlDataAdapter = Stubs.SqlClient.SqlDataAdapter;
global using SqlTransaction = Stubs.SqlClient.SqlTransaction;
// Namespaces that DataTableSqlAccess, EmployeeProvider and HRFormProvider import and that hold no type here (no member
// of them is used).
namespace Kingdee.K3.HR.BusinessFacade.Public { }
namespace Kingdee.K3.HR.BusinessFacade.ERPService { }
namespace Kingdee.K3.HR.EMWebService { }
namespace Kingdee.K3.BizService.Sql { }
namespace Kingdee.K3.Sql.ORMap { }
