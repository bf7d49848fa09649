// Points the name that part 014 uses for the K3 version at the enum that stands in part 010
// (Kingdee.ERP.HRMS.Data.K3Version).
global using K3Version = Kingdee.ERP.HRMS.Data.K3Version;
