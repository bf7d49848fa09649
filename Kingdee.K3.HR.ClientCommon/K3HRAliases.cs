// Points the name that part 015 uses for the K3 version at the enum that stands in part 010
// (Kingdee.ERP.HRMS.Data.K3Version).
global using K3Version = Kingdee.ERP.HRMS.Data.K3Version;
// Part 015 names the resource text helpers from Kingdee.K3.HR.Common; they stand in
// Kingdee.K3.HR.Common.Resource, where parts 014 and 016 name them.
global using ResManager = Kingdee.K3.HR.Common.Resource.ResManager;
global using SubSystemType = Kingdee.K3.HR.Common.Resource.SubSystemType;
global using ResourceProxy = Kingdee.K3.HR.Common.Resource.ResourceProxy;
// The form model (tables, fields and their metadata) stands in part 010 as
// Kingdee.ERP.HRMS.Common; part 015 names it from Kingdee.K3.HR.Common.Model.
global using HrTable = Kingdee.ERP.HRMS.Common.HrTable;
global using HrField = Kingdee.ERP.HRMS.Common.HrField;
global using HrTableMetaData = Kingdee.ERP.HRMS.Common.HrTableMetaData;
global using HrFieldMetaData = Kingdee.ERP.HRMS.Common.HrFieldMetaData;
global using HrControlShowType = Kingdee.ERP.HRMS.Common.HrControlShowType;
global using TableMetaDataType = Kingdee.ERP.HRMS.Common.TableMetaDataType;
global using TableShowStyle = Kingdee.ERP.HRMS.Common.TableShowStyle;
// SchemaBaseSelector names the tree list column without importing DevExpress.XtraTreeList.Columns.
global using TreeListColumn = DevExpress.XtraTreeList.Columns.TreeListColumn;
