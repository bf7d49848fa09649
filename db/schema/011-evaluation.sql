-- Tables of the competency (CompetencySystem) and appraisal (EvateSystem, EvSystem) subsystems of
-- the business facade (part 011) and their data access (DataAccess/src/CompetencySystemDB,
-- EvateSystemDB, EvSystemDB), from the columns the facade reads and writes and the given SQL.
-- T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean, nvarchar = varchar,
-- ntext = text.

-- Competency categories: Code is the tree code, a sub-category's code starts with its parent's.
create table if not exists HR_CMP_CompetencyCategory (
  ID uuid primary key,
  ParentID uuid,
  FullName varchar(255),
  Code varchar(80) not null,
  Name varchar(100) not null,
  Comment varchar(255),
  FLevel int not null default 1,
  IsLeaf boolean not null default false
);
create table if not exists HR_CMP_Competency (
  ID uuid primary key,
  CategoryID uuid not null,
  Code varchar(80) not null,
  Content varchar(255),
  Remark varchar(255)
);
create table if not exists HR_CMP_CompetencyLevel (
  ID uuid primary key,
  Code varchar(80),
  Name varchar(100),
  Index_ int not null default 0
);
-- One level of one competency and what that level means.
create table if not exists HR_CMP_CompetencyStandard (
  ID uuid primary key,
  CompetencyID uuid not null,
  LevelID uuid not null,
  LevelDescription text,
  Comment varchar(255)
);
-- Degrees of match (the facade's CompetencyMatch) and the rules that give a degree to a
-- required level and a real level of one competency.
create table if not exists HR_CMP_Match (
  ID uuid primary key,
  Name varchar(100),
  Index_ int not null default 0,
  Value numeric(18, 2)
);
create table if not exists HR_CMP_CompetencyRule (
  ID uuid primary key,
  CompetencyID uuid,
  CompetencyLevelID uuid,
  RealLevelID uuid,
  MatchID uuid
);
create table if not exists HR_CMP_MatchingRuleScheme (
  ID uuid primary key,
  Name varchar(100) not null,
  Remark varchar(255),
  CreateDate timestamp
);
create table if not exists HR_CMP_MatchingRules (
  ID uuid primary key,
  SchemeID uuid not null,
  ReqLevelID uuid,
  RealLevelID uuid,
  MatchID uuid
);
create table if not exists HR_CMP_PositionCompetencyImport (
  ID uuid primary key,
  Name varchar(100)
);
create table if not exists HR_CMP_PositionCompetency (
  ID uuid primary key,
  PositionID uuid not null,
  CompetencyID uuid not null,
  LevelID uuid,
  ImportID uuid
);
create table if not exists HR_CMP_EmployeeCompetency (
  ID uuid primary key,
  EM_ID uuid not null,
  CompetencyID uuid not null,
  LevelID uuid
);
create table if not exists HR_CMP_ApplicantCompetency (
  ID uuid primary key,
  ApplicantID uuid not null,
  CompetencyID uuid not null,
  LevelID uuid
);
-- The personal competency list (CompetencySystem PersonCompetency/ApplicantCompetency) shows a comment and
-- whether the row is the default one of the info set.
alter table HR_CMP_EmployeeCompetency add column if not exists Comment varchar(255), add column if not exists IsDefaultSingletonValue int default 0;
alter table HR_CMP_ApplicantCompetency add column if not exists Comment varchar(255), add column if not exists IsDefaultSingletonValue int default 0;
create table if not exists HR_CMP_CompetencyExam (
  FID uuid primary key,
  FName varchar(100),
  FUrl varchar(255),
  FDesc varchar(255),
  FIsDefaultInsert int not null default 0
);

-- Check units, their members (InDate..OutDate; OutDate null while a member) and grades.
create table if not exists BM_CheckUnit (
  ID uuid primary key,
  Name varchar(100),
  Category varchar(100),
  OrgFrameworkID uuid,
  Code varchar(80),
  PrincipalID uuid
);
create table if not exists BM_CheckedEmp (
  ID uuid primary key,
  CheckUnitID uuid not null,
  EmpID uuid not null,
  InDate timestamp,
  OutDate timestamp
);
-- Columns in the order the facade's positional insert gives them.
create table if not exists BM_Ev_ScoreSet (
  ID uuid primary key,
  UnitID uuid not null,
  SelectName varchar(50),
  SelectPercent numeric(18, 2) not null default 0,
  SelectNum int not null default 0
);
-- Target and plan periods of a check unit, one after another from StartTime (the end is
-- computed from Period and PeriodType); each target period has one evaluation period.
create table if not exists BM_TargetPeriod (
  ID uuid primary key,
  CheckUnitID uuid not null,
  Period int not null default 1,
  PeriodType smallint not null default 0,
  StartTime timestamp,
  Mode smallint not null default 0,
  Status smallint not null default 0
);
create table if not exists BM_PlanPeriod (
  ID uuid primary key,
  CheckUnitID uuid not null,
  Period int not null default 1,
  PeriodType smallint not null default 0,
  StartTime timestamp,
  Mode smallint not null default 0,
  Status smallint not null default 0
);
create table if not exists BM_EvatePeriod (
  ID uuid primary key,
  TargetPeriodID uuid not null,
  FlowID uuid,
  StartTime timestamp,
  BaseLine int not null default 0,
  AlertLine int not null default 0,
  CheckMode smallint not null default 0,
  Status smallint not null default 0
);
create table if not exists BM_Target (
  ID uuid primary key,
  EmpID uuid not null,
  TargetPeriodID uuid not null,
  Content text,
  Weight int not null default 0,
  OrderNum int not null default 0
);
create table if not exists BM_Evaluation (
  ID uuid primary key,
  EmpID uuid not null,
  EvatePeriodID uuid not null,
  Score numeric(18, 2) not null default 0,
  Status smallint not null default 0,
  Location varchar(255),
  FlowInstanceID uuid
);
create table if not exists BM_EvDetail (
  ID uuid primary key,
  MainID uuid not null,
  HandlerID uuid,
  Idea text,
  NodeStatus int not null default 0,
  HandleTime timestamp
);
create table if not exists BM_Plan (
  ID uuid primary key,
  PlanPeriodID uuid not null,
  EmpID uuid not null,
  FillerID uuid,
  ContentSelf text,
  ContentTop text,
  WorkReal text,
  WorkSupply text,
  SuperiorMean text,
  LogTime timestamp
);
-- Team periods (EvSystem.Period).
create table if not exists BM_Period (
  ID uuid primary key,
  TeamID uuid not null,
  Index_ int not null default 0,
  BeginTime timestamp,
  EndTime timestamp,
  TargetType smallint not null default 0,
  Status smallint not null default 0
);

-- Democracy appraisal: the appraisal, its target periods, the appraisees (check objects), the
-- papers an appraisee is judged with (Weight 0-10), the feedback and who is to give it
-- (SubmitStatus 0/1, RightStatus -1 cancelled). The appraisal's weight is a whole number of
-- tenths (shown as "4：6").
create table if not exists BM_D_Appraised (
  ID uuid primary key,
  CompanyID uuid,
  CheckName varchar(100),
  CheckUnitID uuid,
  PaperID uuid,
  WeightPrecent numeric(18, 0) not null default 0,
  StartTime timestamp,
  StopTime timestamp,
  CreateDate timestamp
);
create table if not exists BM_D_CheckPeriod (
  ID uuid primary key,
  AppraisedID uuid not null,
  TargetPeriodID uuid not null
);
create table if not exists BM_D_CheckObject (
  ID uuid primary key,
  AppraisedID uuid not null,
  EmpID uuid not null,
  FeedbackStatus smallint not null default 0,
  Score numeric(18, 2) not null default 0
);
create table if not exists BM_D_ObjectPaper (
  ID uuid primary key,
  D_CheckObjectID uuid,
  PaperID uuid,
  Weight numeric(18, 2) not null default 0
);
create table if not exists BM_D_FeedbackLog (
  ID uuid primary key,
  D_CheckObjectID uuid not null,
  D_ObjectPaperID uuid,
  Score numeric(18, 2) not null default 0,
  Mean text
);
create table if not exists BM_D_FeedbackStatus (
  ID uuid primary key,
  D_CheckObjectID uuid not null,
  EmpID uuid not null,
  D_ObjectPaperID uuid,
  SubmitStatus smallint not null default 0,
  RightStatus int not null default 0
);

-- HR statistics targets (HRStaticTarget): targets and their types, the parameters a target takes
-- and the bound schemas that give them values, target categories citing schemas, who may see
-- them (HR_TS_User), grants (HR_TS_EmpGrant), each employee's chosen charts and units, the
-- recalculation rule of a target and the computed results.
create table if not exists HR_TS_TargetType (
  Type_ID uuid primary key,
  Code varchar(80),
  SerialCode varchar(80),
  TypeName varchar(100),
  TypeName_cht varchar(100),
  TypeName_en varchar(100)
);
create table if not exists HR_TS_Target (
  Target_ID uuid primary key,
  Name varchar(100),
  Name_en varchar(100),
  Name_cht varchar(100),
  Code varchar(80),
  SerialCode varchar(80),
  ReportName varchar(100),
  ReportName_en varchar(100),
  ReportName_cht varchar(100),
  ReportURL varchar(255),
  ReCalculateType int not null default 0,
  NeedInPositionType int not null default 0,
  IsDefault int not null default 0,
  TargetTypeID uuid,
  OrderNumber int not null default 0,
  Description varchar(255)
);
create table if not exists HR_TS_ParameterInfo (
  ID uuid primary key,
  Target_ID uuid not null,
  Code varchar(80) not null,
  Name varchar(100)
);
create table if not exists HR_TS_ParameterBindSchema (
  Schema_ID uuid primary key,
  SchemaName varchar(100),
  Target_ID uuid
);
create table if not exists HR_TS_ParameterValue (
  ID uuid primary key,
  BindSchema_ID uuid not null,
  ParameterInfo_ID uuid not null,
  Value varchar(255)
);
create table if not exists HR_TS_TargetCategorySchema (
  Category_ID uuid primary key,
  CategoryName varchar(100),
  SerialCode varchar(80),
  CreateTime timestamp,
  ReleaseStatus int not null default 0
);
create table if not exists HR_TS_CatyBindSchemaAssociate (
  Category_ID uuid not null,
  BindSchema_ID uuid not null
);
create table if not exists HR_TS_User (
  ID uuid primary key,
  EM_ID uuid not null
);
create table if not exists HR_TS_EmpGrant (
  ID uuid primary key,
  EM_ID uuid not null,
  Category_ID uuid not null,
  BindSchema_ID uuid not null,
  SendMail int not null default 0
);
create table if not exists HR_TS_TargetSetting (
  ID uuid primary key,
  EM_ID uuid not null,
  Target_ID uuid not null,
  Serial int not null default 0
);
create table if not exists HR_TS_UnitSetting (
  ID uuid primary key,
  EM_ID uuid not null,
  Unit_ID uuid not null
);
create table if not exists HR_TS_ReCalculateRegular (
  Regular_ID uuid primary key,
  Target_ID uuid,
  ExecuteType int not null default 0,
  WhichWeek int not null default 0,
  WhichWeekDay int not null default 0,
  WhichQuarter int not null default 0,
  WhichYear int not null default 0,
  WhichMonth int not null default 0,
  WhichDay int not null default 0,
  ExecuteTime timestamp,
  Job_ID uuid,
  StartExecuteTime timestamp,
  DataStoreType int not null default 0
);
create table if not exists HR_TS_StaticData (
  ID uuid primary key default gen_random_uuid(),
  Unit_ID uuid,
  Target_ID uuid not null,
  StaticStartTime timestamp,
  StaticEndTime timestamp,
  DataBuildTime timestamp,
  InPositionType int not null default 0,
  Result numeric(18, 4)
);
create table if not exists HR_TS_TotalPersonsStaticData (
  ID uuid primary key default gen_random_uuid(),
  Unit_ID uuid,
  Target_ID uuid not null,
  StaticStartTime timestamp,
  StaticEndTime timestamp,
  DataBuildTime timestamp,
  InPositionType int not null default 0,
  Result numeric(18, 4)
);
