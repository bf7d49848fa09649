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
