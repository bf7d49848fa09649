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
