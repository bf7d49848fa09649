-- Attendance, salary and insurance subsystems of part 011 (AttendanceSystem, ATSSystem): the tables their
-- data-access classes (DataAccess/src/AttendanceSystemDB, ATSSystemDB) and facade files read and write.

-- Attendance business period types and their periods (AttBizPeriodTypeDB, AttBizPeriodDB, AttendanceRecord).
create table if not exists HM_EM_Attendance_BizPeriodType (
  ID uuid primary key,
  Number varchar(80),
  Name varchar(255),
  PeriodType int default 0,
  Step int default 0,
  StartDate timestamp,
  EndDate timestamp,
  Comment varchar(500)
);
create table if not exists HM_EM_Attendance_BizPeriod (
  ID uuid primary key,
  BizPeriodTypeID uuid,
  PeriodNo int default 0,
  FromDate timestamp,
  ToDate timestamp,
  Status int default 0
);

-- Attendance items (HRMS_Fields of HM_EM_Attendance_Records) that are not to be displayed (AttendanceItemDisplayRecordDB).
create table if not exists HM_EM_Attendance_ItemNotDisplay (FieldID uuid primary key);

-- Leave types and each employee's leave quota per period (VocationType, VocationManagement).
create table if not exists HRMS_VocationTypes (ID uuid primary key);
alter table HRMS_VocationTypes
  add column if not exists VocationTypeID uuid,
  add column if not exists Name varchar(255),
  add column if not exists IsLimited int default 0;
create table if not exists HRMS_VocationTypeQuota (ID uuid primary key);
alter table HRMS_VocationTypeQuota
  add column if not exists EM_ID uuid,
  add column if not exists VocationTypeID uuid,
  add column if not exists VocationTypeQuota numeric(18, 2) default 0,
  add column if not exists VocationTypeRemainDays numeric(18, 2) default 0,
  add column if not exists BeginDate timestamp,
  add column if not exists EndDate timestamp;

-- Uploaded attendance data staged between the import steps, as DataSet XML (DocumentLoader.Save/LoadFromID/Drop).
create table if not exists HM_EM_Attendance_TempInfo (
  ID uuid primary key,
  XmlData text,
  InputDate timestamp
);

-- Department pay distribution items offered as filter fields (DPAFilterXml); FVisibled = 0 is shown.
create table if not exists HR_DPA_Item (FID int primary key);
alter table HR_DPA_Item
  add column if not exists FCode varchar(80),
  add column if not exists FName varchar(255),
  add column if not exists FName_CHT varchar(255),
  add column if not exists FName_EN varchar(255),
  add column if not exists FSqlTableName varchar(255),
  add column if not exists FSqlFieldName varchar(255),
  add column if not exists FDataType int default 0,
  add column if not exists FVisibled int default 0;

-- Leave periods; a quota belongs to the period with the same begin and end dates (VocationPeriod, VocationManagement).
create table if not exists HRMS_VocationPeriod (
  ID uuid primary key,
  PeriodName varchar(255),
  BeginDate timestamp,
  EndDate timestamp,
  Content varchar(500)
);

-- The attendance item list orders the fields of HM_EM_Attendance_Records by their sequence (AttendanceItemDisplayRecord).
alter table hrms_fields add column if not exists Sequence_ int default 0;

-- Attendance records: one row per employee and period; the attendance items are further columns
-- described in hrms_fields (AttendanceRecord, DataLoader, AttendanceControlReport).
create table if not exists HM_EM_Attendance_Records (ID uuid primary key);
alter table HM_EM_Attendance_Records
  add column if not exists EM_ID uuid,
  add column if not exists PositionID uuid,
  add column if not exists UnitID uuid,
  add column if not exists BeginDate timestamp,
  add column if not exists EndDate timestamp,
  add column if not exists PeriodID uuid,
  add column if not exists AuditStatus int default 0,
  add column if not exists IsReference int default 0,
  add column if not exists RecorderID uuid,
  add column if not exists RecorderName varchar(255),
  add column if not exists AuditOperator uuid,
  add column if not exists AuditDate timestamp;

-- Confirmed leaves and their synchronisation into the attendance records (VocationToAttendanceDB, VocationManagement):
-- AttendanceStatus 0 not synchronised, 1 synchronised, 2 partly (AttendanceRemainTime hours still to apply).
create table if not exists Wf_biz_ConfirmVacationInfo (ID uuid primary key);
alter table Wf_biz_ConfirmVacationInfo
  add column if not exists EM_ID uuid,
  add column if not exists PositionID uuid,
  add column if not exists OrgUnitID uuid,
  add column if not exists VocationTypeID uuid,
  add column if not exists BeginTime timestamp,
  add column if not exists EndTime timestamp,
  add column if not exists VacationInterval numeric(18, 2) default 0,
  add column if not exists AttendanceStatus int default 0,
  add column if not exists AttendanceRemainTime numeric(18, 2);

-- System formulas run by the attendance subsystem (FormulaDB, FormulaSetting): FSysName names the database function that
-- implements the formula, called with its parameters in FSequence order; FStatus 1 = in use.
create table if not exists HR_Base_Formula (FFormulaID int primary key);
alter table HR_Base_Formula
  add column if not exists FName varchar(255),
  add column if not exists FSysName varchar(128),
  add column if not exists FStatus int default 1;
create table if not exists HR_Base_Parameter (FFormulaID int not null, FParameterID int not null, primary key (FFormulaID, FParameterID));
alter table HR_Base_Parameter
  add column if not exists FSequence int default 0,
  add column if not exists FSysName varchar(128),
  add column if not exists FName varchar(255),
  add column if not exists FDataType int default 0;
