-- Tables of the workflow engine (parts 001-004 and 019: Kingdee.Erp.Base.Workflow.*), from the
-- columns their SQL and readers name. Ids are kept as text (the engine binds them as varchar);
-- process contexts and results are serialized objects (bytea).

-- Loaded definition documents (Enactment/DefinitionManager).
create table T_WF_RunXpdlDocument (
  FId varchar(36) not null unique,
  FHashCode int not null constraint PKWfDefDocs primary key,
  FPackageId varchar(36),
  FPackageName varchar(50),
  FContent text,
  FProcessCount int default 0,
  -- The new code that the upgrade page (ProcessUpgrade) gives a document before it renumbers it.
  FNewHashCode int
);
create index IX_WF_RunXpdlDocument_FHashCode on T_WF_RunXpdlDocument (FHashCode);

create table T_WF_RunPackageDef (
  FUniqueId varchar(36) primary key,
  FPackageId varchar(36),
  FPackageName varchar(50),
  FPackageDesc varchar(500),
  FPackageXml text,
  FCreationTime timestamp
);

create table T_WF_RunProcessDef (
  FUniqueId varchar(36) primary key,
  FDocumentId varchar(36),
  FDocumentHashCode int,
  FPackageId varchar(36),
  FPackageName varchar(50),
  FProcessId varchar(36),
  FProcessVersion int default 0,
  FProcessName varchar(50),
  FProcessDesc varchar(500),
  FActivityCount int default 0,
  FTransitionCount int default 0,
  FInstCount int default 0,
  FPubStatus int,
  FPublishStatus int,
  FCreationDate timestamp,
  FAuthor varchar(50),
  FValidFromDate timestamp,
  FValidToDate timestamp,
  FProcessType varchar(50),
  FProcessVerDesc varchar(50)
);

create table T_WF_RunActivityDef (
  FUniqueId varchar(36) primary key,
  FActivityDefId varchar(36),
  FActivityName varchar(50),
  FActivityDesc varchar(500),
  FProcDefUniqueId varchar(36),
  FDocumentId varchar(36),
  FDocumentHashCode int,
  FPackageId varchar(36),
  FPackageName varchar(50),
  FProcessId varchar(36),
  FProcessVersion int,
  FProcessName varchar(50),
  FSubProcessId varchar(36),
  FActivityDefType varchar(50)
);

-- Definitions saved by the designer (process id, document, automatic start rule).
create table t_Wf_DefProcess (
  FProcessID varchar(36) primary key,
  FPackageId varchar(36),
  FProcessXml text,
  BuiltIn int default 0,
  FIsAutoCreate int default 0,
  FAutoCreateRule varchar(50),
  FAutoCreateDate varchar(50),
  FServiceID varchar(36),
  FCode varchar(80),
  FName varchar(100),
  FPublishStatus int default 0,
  FUseStatus int default 1,
  -- the fields the designer and the wizards save (ProcessUpdate.Add / Update), the bound form
  FDescription varchar(500),
  FCreateDate timestamp,
  FAuthorID varchar(36),
  FVersion varchar(80),
  FValidFrom timestamp,
  FValidTo timestamp,
  FSystemVersion varchar(80),
  FormId varchar(36)
);

-- The managers of a process (ServiceDB, ProcessUpdate.Delete / CopyWFManager) and the ranges its owners
-- may act on (WorkflowRightRangeDB); a copied process takes its owners with their service
-- (ProcessUpdate.CopyWFHolder).
create table if not exists HRMS_ProcessManager (ProcessId varchar(36), ManagerId varchar(36), ManagerType int);
create table if not exists HR_WF_RightRange (FID uuid primary key default newid(), FProcessID uuid, FOwnerID uuid,
  FOwnerType int, FRange varchar(4000));
create table if not exists HRMS_ServiceProcesses (ProcessId varchar(36), OwnerId varchar(36), OwnerType int);
alter table HRMS_ServiceProcesses add column if not exists ServiceId varchar(36);

-- Business objects the workflow knows (BusinessObjectUpdate / BusinessObjectInfo; the HR adapter finds an
-- object's class and table by its name).
create table if not exists T_WF_BusinessObject (FID varchar(36) primary key, FNumber varchar(80), FName varchar(100),
  FAlias varchar(100), FBusinessTypeID varchar(36), FRelativeTable varchar(100), FAssemblyName varchar(255),
  FFullClassName varchar(255), FIsSysData int default 0);
-- The business types that group them (BusiTypeTree, the adapter's function list) and their operations
-- (WorkflowModelSvrUpdate writes them; ServiceDB.GetServiceOperate reads a service's).
create table if not exists T_WF_BusinessType (FID varchar(36) primary key, FName varchar(100));
create table if not exists T_WF_Operate (FID varchar(36) primary key, FName varchar(100), FOperateType int,
  FDescription varchar(500), FBusinessObjectID varchar(36), FAlias varchar(100), FTargetUrl varchar(500),
  FBOMethodID varchar(36), FSequence int);

-- Process and activity instances (FObjectType 'WfProcess' / 'WfActivity').
create table T_WF_RunObject (
  FKey varchar(36) primary key,
  FName varchar(500),
  FDescription varchar(500),
  FPriority int default 0,
  FObjectType varchar(50),
  FState varchar(500),
  FLastStateTime timestamp,
  FCreationTime timestamp,
  FCompleteDateTime timestamp,
  FContextData bytea,
  FResultData bytea,
  FPackageId varchar(36),
  FPackageName varchar(50),
  FProcessDefId varchar(36),
  FProcessDefName varchar(50),
  FProcessUniqueId varchar(36),
  FProcessDefType varchar(50),
  FDocHashCode int,
  FProcessInstId varchar(36),
  FProcessInstName varchar(100),
  FActivityDefId varchar(36),
  FActivityDefName varchar(50),
  FParentActivityKey varchar(36),
  FPageUrl varchar(500),
  FTransitionId varchar(720),
  FInitiatorId varchar(36),
  FInitiatorName varchar(50),
  FIsAutoCreate int default 0,
  FLimit int default 0,
  FDurationUnit varchar(10),
  FServiceID varchar(36),
  FTopClassID varchar(36)
);
create index IX_WF_RunObject_FProcessInstId on T_WF_RunObject (FProcessInstId);

-- Work items (Enactment/WfAssignment, WfAssignmentManager). FStatus: AssignmentStatus value.
create table T_WF_RunAssignment (
  FID varchar(36) primary key,
  FNodeInstID varchar(36),
  FProcessInstID varchar(36),
  FResourceId varchar(36),
  FResourceName varchar(50),
  FResourcePositionID varchar(36),
  FProcessDefId varchar(36),
  FProcessDefName varchar(50),
  FActivityDefId varchar(36),
  FActivityDefName varchar(50),
  FPackageId varchar(36),
  FPackageName varchar(50),
  FDocHashCode int,
  FCreationDateTime timestamp,
  FFromDateTime timestamp,
  FCompleteDateTime timestamp,
  FStatus int default 0,
  FSubject varchar(200),
  FUrl varchar(2000),
  FPriority int default 0,
  FSenderId varchar(36),
  FSenderName varchar(50),
  FReaded boolean default false,
  FOperate varchar(50),
  FBOName varchar(100),
  FDescription varchar(500),
  -- the agent (a proxy) who handles the work item for its resource: the participants list and the approval records join it
  FAgentID varchar(36)
);
create index IX_WF_RunAssignment_FNodeInstID on T_WF_RunAssignment (FNodeInstID);
create index IX_WF_RunAssignment_FResourceId on T_WF_RunAssignment (FResourceId);

-- Transitions that reached an AND join (Enactment/WfFactory).
create table T_WF_RunTransitionBox (
  FProcessInstId varchar(36),
  FToActivityDefId varchar(36),
  FTransitionDefId varchar(36),
  FTransiteDateTime timestamp
);

create table T_WF_RunResource (
  FKey varchar(36) primary key,
  FName varchar(50),
  FDescription varchar(500),
  FType varchar(50),
  FStatus varchar(50),
  FResourcePositionID varchar(36)
);

-- Event audit (Enactment/WfEventAuditManager).
create table T_WF_RunEventLog (
  FId varchar(36) primary key,
  FTimeStamp timestamp,
  FEventType varchar(50),
  FActivityKey varchar(36),
  FActivityName varchar(50),
  FProcessKey varchar(36),
  FProcessName varchar(50),
  FProcMgrName varchar(50),
  FProcMgrVersion varchar(50),
  FPActivityKey varchar(36),
  FPProcessKey varchar(36),
  FPProcessName varchar(50),
  FPProcMgrName varchar(50),
  FPProcMgrVersion varchar(50),
  FOldState varchar(500),
  FNewState varchar(500),
  FOldData bytea,
  FNewData bytea,
  FOldResourceKey varchar(36),
  FOldResourceName varchar(50),
  FNewResourceKey varchar(36),
  FNewResourceName varchar(50)
);

-- Registered event handlers (Enactment/WfEventHandlerRegister, WfEventHandlerLoader).
create table T_WF_RunEventHanlder (
  FId varchar(36) primary key,
  FFullName varchar(200),
  FAssemblyName varchar(100),
  FProcessDefHashCode int,
  FProcessDefId varchar(36),
  FActivityDefId varchar(36),
  FEventType varchar(50),
  FCreationTime timestamp
);

-- Business objects bound to processes and work items (Enactment/WfBusinessManager).
create table T_WF_RunBusinessInfo (
  FProcInstId varchar(36),
  FInitiatorId varchar(36),
  FInitiatorName varchar(50),
  FBOInstId varchar(36),
  FBOName varchar(50)
);

create table T_WF_RefBusinessObject (
  FID serial primary key,
  FBOId varchar(36),
  FBOName varchar(50),
  FAssignmentId varchar(36),
  FProcInstId varchar(36)
);

create table T_WF_RunBizObjProc (
  FPackageId varchar(36),
  FProcDefId varchar(36),
  FActDefId varchar(36),
  FBizObjName varchar(36),
  FOperation varchar(50),
  FPerformerID varchar(36),
  FPerformerType varchar(50)
);

-- Compiled condition scripts (Enactment/ConditionHost/CodeProvider).
create table t_WfRunScript (
  FContainerId varchar(36) primary key,
  FProjectName varchar(50),
  FProjectText text,
  FSourceName varchar(50),
  FConditionSource text,
  FDllName varchar(50),
  FDllBinary bytea,
  FPdbName varchar(50),
  FPdbBinary bytea,
  FIsDirty int default 0
);

-- The approval records as the business object "MultiApprove" (多级审批功能) that the process wizard's approval application
-- names (CreateProcessWizard_Step4: BusinessObjectName MultiApprove, out parameter fApproveOpinion → ApproveResult): the
-- HR adapter reads the approval's opinion from its table by its primary key. The IDs are fixed here (推断).
insert into HRMS_Tables (ID, Name, sys_table_name, Built_in, PrimaryKeyID) values
  ('5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a01', '多级审批功能', 'T_WF_MultiApprove', 1, '5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a02')
  on conflict (ID) do nothing;
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Built_in) values
  ('5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a02', '5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a01', 'FID', 'FID', 'VarChar', 36, 1),
  ('5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a03', '5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a01', '审批结果', 'FApproveOpinion', 'Int', 4, 1)
  on conflict (ID) do nothing;
insert into T_WF_BusinessObject (FID, FNumber, FName, FAlias, FBusinessTypeID, FRelativeTable, FAssemblyName, FFullClassName, FIsSysData) values
  ('5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a04', 'MultiApprove', 'MultiApprove', '多级审批功能', '083f00f6-8b2c-485c-a01e-cbbf74e807dd',
   '5d0e8c1a-7f43-4b6e-9a2c-3b1f6d2e9a01', 'Kingdee', 'Kingdee.Erp.Base.Workflow.MultiApprove', 1)
  on conflict (FID) do nothing;
