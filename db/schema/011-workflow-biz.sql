-- Business forms under workflow (Kingdee.ERP.HRMS.Human: ProcessInstance, ProcessFormKeyData).
-- A form's process instance (its Id is the business object id handed to the workflow engine), with
-- the process data the form filled in, kept as XML; State 1 running, 4 terminated, 5 completed.
create table if not exists Wf_ProcessInstances (Id uuid primary key, DefinitionId uuid, State int default 1,
  InitiatorEmId uuid, ProcessData text, BizInfoID uuid, CreateTime timestamp);
alter table Wf_ProcessInstances add column if not exists ProcessData text,
  add column if not exists BizInfoID uuid, add column if not exists CreateTime timestamp;
-- The key data (variables) of a process that the forms fill in, e.g. 职员姓名.
create table if not exists Wf_ProcesseVariants (Id uuid primary key, ProcessId uuid, Name varchar(100), DataType int,
  DefaultValue varchar(255), Name_CHT varchar(100), Name_EN varchar(100));
create table if not exists Wf_ServiceVariants (Id uuid primary key, ServiceId uuid, Name varchar(100), DataType int,
  DefaultValue varchar(255), Name_CHT varchar(100), Name_EN varchar(100));
-- Who is told when a process ends (WfProcess.SendMsgToReceivers; ProcessUpdate.CopyWFReceiver).
create table if not exists Wf_ProcessOverReceivers (ID uuid primary key default newid(), ProcessID varchar(36),
  ReceiverID varchar(36), ReceiverType int, Condition varchar(4000), FIsCanViewBill int default 0);
-- The approvals of a bill (MultiApproveDAL), read when a process ends (WfProcess.SendMsgToReceivers).
create table if not exists T_WF_MultiApprove (FID varchar(36) primary key, FName varchar(255), FApprover varchar(100),
  FApproverId varchar(36), FUrl varchar(500), FIsRejected int default 0, FApproveDate timestamp, FApproveOpinion int,
  FCause varchar(4000), FBillId varchar(36), FActivityDefId varchar(36), FAgentID varchar(36));
