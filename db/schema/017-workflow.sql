-- Workflow proxies (审批代理): the tables that 019's ProxyDB and 011's Message.GetProxyTaskQuery read and write,
-- with the columns of their given SQL. FStatus: 0 not enabled, 1 enabled, 2 disabled, 3 failed (ProxyStatus).
create table if not exists HR_WF_Proxy (
  FID uuid primary key,
  FAgentID uuid,
  FPrincipalID uuid,
  FNote varchar(500),
  FStartDate timestamp,
  FEndDate timestamp,
  FCreateDate timestamp,
  FCreatorID uuid,
  FStatus int default 0,
  FPrincipalPositionFullName varchar(1600),
  FAgentPositionFullName varchar(1600)
);
create table if not exists HR_WF_ProxyProcess (FID uuid primary key, FProxyID uuid, FProcessID varchar(36));

-- The user and employee names that the workflow SQL joins (HR_Base_User, HR_Base_Emp) over the program's own tables.
create or replace view HR_Base_User as select ID, Account, FEmpID from HRMS_Users;
create or replace view HR_Base_Emp as select EM_ID, Code, Name, IDCardID, PastportNum, Status, FItemID, FIsHREmp from HM_Employees;

-- Service variants (ProcessServiceVariantFactory): a variant with IsAllowChange 0 may not be changed or dropped;
-- FIsNeedBinded as read by 019's ServiceDB.CheckForm.
alter table Wf_ServiceVariants add column if not exists IsAllowChange int default 1, add column if not exists FIsNeedBinded int default 0;

-- The employee who uploaded a bill's accessory (FormManage/AccessoryUpload: PubAttachmentFile.EM_ID).
alter table HR_Pub_AttachmentFile add column if not exists EM_ID uuid;

-- The methods of a business object's operations and the parameters of an operation or method (the task maintenance
-- page: Operate, Method, Parameter over 019's MethodUpdate / ParameterUpdate; the HR adapter's operate XML reads them).
create table if not exists T_WF_Method (FID varchar(36) primary key, FName varchar(100), FAlias varchar(100),
  FDescription varchar(500), FReturnType int default 0, FSequence int default 0, FIsStatic int default 0);
create table if not exists T_WF_Parameter (FID varchar(36) primary key, FName varchar(100), FAlias varchar(100),
  FDescription varchar(500), FDataType int default 0, FSequence int default 0, FParentID varchar(36),
  FInitialValue varchar(500), FMode int default 0, FIsComplicated int default 0, FSourceURL varchar(500));
