-- Tables of parts 010, 012 and 018 (assembly Kingdee.ERP.HRMS), from the columns their SQL and
-- readers name. T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean,
-- nvarchar = varchar, ntext = text.

-- Scheduled jobs (Common/Schedule: JobEntryFactory, JobSchedulerRuleService, JobEntry).
create table HRMS_JobSchedulers (
  ID uuid primary key,
  TaskName varchar(1000),
  StartAtTime timestamp,
  -- JobEntry keeps its run count here.
  ConnectionString varchar(200),
  Args text,
  FCreateTime timestamp default getdate(),
  FPriority int default 0
);

-- Table metadata (Common/HrDbHelp, HrTableMetaData).
create table hrms_tables (
  ID uuid primary key,
  Name varchar(100),
  IsView boolean not null default false,
  TableType int not null default 0,
  ViewStatus int not null default 0,
  Sys_Table_Name varchar(100),
  PrimaryKeyID uuid
);

-- Field metadata (Common/HrDbHelp, HrFieldMetaData).
create table hrms_fields (
  ID uuid primary key,
  TableID uuid not null,
  Name varchar(100),
  Name_Cht varchar(100),
  Name_En varchar(100),
  Sys_Field_Name_ varchar(100),
  DataType varchar(50),
  InputType varchar(50),
  AllowNull boolean not null default true,
  DataLength int not null default 0,
  RefFieldID uuid,
  RefShowFieldID uuid,
  FF7Parameter varchar(500),
  FRefTableName varchar(100),
  FRefTableNameAs varchar(100),
  FRefFieldName varchar(100),
  FRefShowFieldName varchar(100),
  FBusinessTypeID uuid,
  FWeiSu int
);

-- Request log (Web/Utils/CountingModule).
create table Requests (
  Url varchar(500),
  InBytes int,
  OutBytes int,
  BeginTime timestamp,
  EndTime timestamp,
  LastTime int,
  dsn varchar(500),
  server varchar(50),
  REMOTE_ADDR varchar(50),
  QUERY_STRING varchar(50)
);
