-- Tables of the appraisal process steps that no given file shows (helper "activity"), made from the
-- columns their callers read and write.

-- What the appraisal form shows of each node of a scheme's process (ProcessActivitySet,
-- APObjectiveProcActivitySet.aspx): one row a scheme, process, node and item (FKey summary, point, result).
create table if not exists AP_ProcessActivitySet (
  FID uuid primary key,
  FSolutionId uuid not null,
  FProcessId uuid not null,
  FActivityID varchar(36) not null,
  FSequence int default 0,
  FKey varchar(20) not null,
  FIsShow int default 0,
  FCustomName varchar(100),
  FRemark varchar(500)
);

-- Who handles a node of an objective appraisal (ObjectiveActivityInstsActor; the pages' given SQL names
-- AP_Objective_ActivitiesActor.FProcInstID, FActivityInstID and FNodeDefineID): one row a process instance,
-- handler (employee) and node, with the workflow activity instance and the message sent for it.
create table if not exists AP_Objective_ActivitiesActor (
  FID uuid primary key,
  FProcInstID uuid not null,
  FActorID uuid not null,
  FNodeDefineID uuid not null,
  FMessageID uuid,
  FActivityInstID uuid
);

-- Role schemes of history appraisal records (HistoryObjectiveActivity; the pages' given SQL names
-- APD_Objective_RoleSchema (FID, FCode, FName, ExamType), APD_Objective_Role (FID, FRoleSchemaID, FName,
-- FWeight in percent, FNumber) and APD_ObjectiveActivities.FObjectiveRoleID): a scheme's roles become the
-- appraisers of a record, each with its weight.
create table if not exists APD_Objective_RoleSchema (
  FID uuid primary key,
  FCode varchar(50),
  FName varchar(100),
  ExamType int default 0
);
create table if not exists APD_Objective_Role (
  FID uuid primary key,
  FRoleSchemaID uuid not null,
  FName varchar(50),
  FWeight numeric(18, 4) default 0,
  FNumber int default 0
);
alter table APD_ObjectiveActivities add column if not exists FObjectiveRoleID uuid;

-- History appraisal records on the custom form (HistoryObjectiveActivity; ObjectiveAppraisalHistoryCustomForm):
-- each appraiser's summary of an objective, and what the form showed of each appraiser (the items of
-- AP_ProcessActivitySet, FKey summary, point, result, kept per history activity).
alter table APD_ObjectiveDetail add column if not exists FSummarize varchar(2000);
create table if not exists APD_ProcessActivitySet (
  FID uuid primary key,
  FObjectiveActivitieId uuid not null,
  FSequence int default 0,
  FKey varchar(20) not null,
  FIsShow int default 0,
  FCustomName varchar(100)
);

-- The service whose operation the appraisal process wizard (CreateEvateProcessWizard_confirm.GetServiceOperate)
-- gives its first-level activities: CC23E83E… (named 录用审批 in SystemSettingWorkFlow), its table (the objective
-- process instances, key ID), business object and operation (推断: no file shows them; names from the appraisal
-- form the process's messages open).
insert into HRMS_Fields (ID, TableID, Name, Name_CHT, Name_EN, sys_field_name_) values
  ('5E85F645-9921-4A72-816C-1D7C3C030EF5', 'CFCA9CA9-5E96-43AF-A21A-46BAE8B2B7A7', 'ID', 'ID', 'ID', 'ID') on conflict (ID) do nothing;
insert into HRMS_Tables (ID, Name, sys_table_name, PrimaryKeyID) values
  ('CFCA9CA9-5E96-43AF-A21A-46BAE8B2B7A7', '目标考核流程实例', 'AP_Objective_ProcInsts', '5E85F645-9921-4A72-816C-1D7C3C030EF5') on conflict (ID) do nothing;
insert into HRMS_Services (ID, Name, TableId, IsUseWorkflow) values
  ('CC23E83E-4E41-42B1-82BA-4C113949D92E', '录用审批', 'CFCA9CA9-5E96-43AF-A21A-46BAE8B2B7A7', 0) on conflict (ID) do nothing;
insert into t_wf_businessobject (FID, FName, FAlias, FRelativeTable) values
  ('9FD4B48E-A9FE-4884-832A-68152FEC02B8', 'ObjectiveProcInsts', '目标考核', 'cfca9ca9-5e96-43af-a21a-46bae8b2b7a7') on conflict (FID) do nothing;
insert into t_wf_operate (FID, FName, FAlias, FTargetUrl, FBusinessObjectID) values
  ('B5FE1F54-0A84-4245-A02A-E0AAC654C1BA', 'Appraise', '考核评估', 'Appraisal/ObjectiveAppraisalForm.aspx', '9FD4B48E-A9FE-4884-832A-68152FEC02B8')
  on conflict (FID) do nothing;
