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

-- Attendance items (HRMS_Fields of HM_EM_Attendance_Records) that are not to be displayed (AttendanceItemDisplayRecordDB);
-- the record report's fields (Table.AttendanceFields) leave out those whose NotDisplay is not 0 (推断: a row the item
-- setting page writes hides its item there too).
create table if not exists HM_EM_Attendance_ItemNotDisplay (FieldID uuid primary key, NotDisplay int default 1);

-- Leave types and each employee's leave quota per period (VocationType, VocationManagement).
create table if not exists HRMS_VocationTypes (ID uuid primary key);
alter table HRMS_VocationTypes
  add column if not exists VocationTypeID uuid,
  add column if not exists Name varchar(255),
  add column if not exists IsLimited int default 0,
  add column if not exists Index_ int;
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

-- Attendance workflow bills (ATSSystem: WfATSHolodayBF, WfATSTripsBF, WfATSOverTimesBF, WfATSEmpAttendBF, ATSSubjectInfo,
-- ATSFlowObjBF; DataAccess/src/ATSSystemDB). Service types: 1 leave, 2 business trip, 3 overtime, 4 card correction.
-- A bill (FBillID) groups one row per employee; its header is the subject row in HR_ATS_BillSubject.
-- FStatus of a row: 0 saved, 1 submitted, 2 in the workflow, 5 approved.
create table if not exists HR_ATS_Service (FServiceID uuid primary key, FServiceType int, FName varchar(100));
insert into HR_ATS_Service (FServiceID, FServiceType, FName) values
  ('51B0029C-391B-43C1-BAB9-141BA9EA9DB9', 1, '休假'), ('29C816CC-658A-4E89-B19D-2B212FA7280D', 2, '出差'),
  ('EFBC1D1D-8B93-494F-8D29-354D885996BC', 3, '加班'), ('D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F', 4, '补签卡')
  on conflict do nothing;
create table if not exists HR_ATS_BillSubject (
  FID serial primary key,
  FBillID uuid,
  FSubject varchar(500),
  FEmpID uuid,
  FCreateTime timestamp,
  FServiceID uuid,
  FProcessID uuid,
  FStatus int default 0,
  FSumOption int default 0
);
-- The sub-bill (workflow business object) of each bill row, by service type and row id.
create table if not exists HR_ATS_SubBill (FServiceType int, FMainID int, FSubBillID uuid, primary key (FServiceType, FMainID));
-- Workflow messages bound to the sub-bills they carry (ATSWfInfoDB.BindBizDataToMsg).
create table if not exists HR_ATS_MsgBizData (FMsgID uuid, FSubBillID uuid, primary key (FMsgID, FSubBillID));

-- Shifts and each employee's roster; FType marks rest days and legal holidays, FShiftID '1000' is the default shift.
create table if not exists HR_ATS_ShiftInfo (FShiftID varchar(50) primary key);
alter table HR_ATS_ShiftInfo
  add column if not exists FName varchar(100),
  add column if not exists FType varchar(36),
  add column if not exists FCheckIn1 timestamp, add column if not exists FCheckOut1 timestamp,
  add column if not exists FCheckIn2 timestamp, add column if not exists FCheckOut2 timestamp,
  add column if not exists FCheckIn3 timestamp, add column if not exists FCheckOut3 timestamp,
  add column if not exists FCheckIn4 timestamp, add column if not exists FCheckOut4 timestamp,
  add column if not exists FCheckIn5 timestamp, add column if not exists FCheckOut5 timestamp,
  add column if not exists FLaborHour numeric(18, 2) default 0,
  add column if not exists FCardTimeFrom timestamp,
  add column if not exists FCardTimeTo timestamp;
insert into HR_ATS_ShiftInfo (FShiftID, FName, FCheckIn1, FCheckOut1, FCheckIn2, FCheckOut2, FLaborHour)
  values ('1000', '默认班次', '1900-01-01 08:00', '1900-01-01 12:00', '1900-01-01 13:00', '1900-01-01 17:00', 8)
  on conflict do nothing;
create table if not exists HR_ATS_EmpRoster (FEmpID uuid, FDate timestamp, FShiftID varchar(50), primary key (FEmpID, FDate));
-- What the roster detail list (ATSManage/RosterDetailRecord) reads: the shift's code and names, who set a roster day and from
-- where, and the employees' shift rules with their periods (HR_ATS_CapacityShift, as the desktop client's employee F7 joins it).
alter table HR_ATS_ShiftInfo add column if not exists FCode varchar(50), add column if not exists FName_EN varchar(100),
  add column if not exists FName_CHT varchar(100);
alter table HR_ATS_EmpRoster add column if not exists FOperateTime timestamp,
  add column if not exists FOperatorIP varchar(50), add column if not exists FOperatorHost varchar(100);
create table if not exists HR_ATS_CapacityShift (FEmpID uuid, FShiftRuleID uuid, FApplicationStartDate timestamp, FApplicationEndDate timestamp);

-- Leave types, leave quotas and leave bills with their per-day details.
create table if not exists HR_ATS_HolidayType (FID int primary key);
alter table HR_ATS_HolidayType
  add column if not exists FCode varchar(50),
  add column if not exists FName varchar(100),
  add column if not exists FUnit uuid,
  add column if not exists FIsFixed int default 0,
  add column if not exists FIsIncludeLegal boolean default false,
  add column if not exists FIsIncludeRest boolean default false,
  add column if not exists FIsFillHoliday boolean default false,
  add column if not exists FFillUnit uuid,
  add column if not exists FFillAmount int default 0,
  add column if not exists FIsOver boolean default false,
  add column if not exists FStatus int default 1;
create table if not exists HR_ATS_HolidayLimit (FID serial primary key);
alter table HR_ATS_HolidayLimit
  add column if not exists FEmpID uuid,
  add column if not exists FHolidayTypeID int,
  add column if not exists FStartDate timestamp,
  add column if not exists FEndDate timestamp,
  add column if not exists FDelayDate timestamp,
  add column if not exists FCanCount numeric(18, 2) default 0,
  add column if not exists FAddCount numeric(18, 2) default 0,
  add column if not exists FUsedCount numeric(18, 2) default 0,
  add column if not exists FCanTime int default 0,
  add column if not exists FAddTimes int default 0,
  add column if not exists FUsedTime int default 0,
  add column if not exists FStatus int default 1;
create table if not exists HR_ATS_Holiday (FHolidayID serial primary key);
alter table HR_ATS_Holiday
  add column if not exists FOperatorIP varchar(50), add column if not exists FEmpID uuid, add column if not exists FBillID uuid,
  add column if not exists FUnit uuid, add column if not exists FLeaveReason uuid, add column if not exists FCheckUser uuid,
  add column if not exists FOperator uuid, add column if not exists FSheetNo varchar(50), add column if not exists FAgreeUser varchar(255),
  add column if not exists FRemark varchar(500), add column if not exists FOperatorHost varchar(100),
  add column if not exists FHolidayTypeID int, add column if not exists FStatus int default 0,
  add column if not exists FLeaveLength numeric(18, 2) default 0, add column if not exists FRefLength numeric(18, 2) default 0,
  add column if not exists FContinueTime numeric(18, 2) default 0,
  add column if not exists FLeaveDate timestamp, add column if not exists FStartTime timestamp, add column if not exists FEndTime timestamp,
  add column if not exists FSubmitDate timestamp, add column if not exists FCheckTime timestamp, add column if not exists FOperateTime timestamp,
  add column if not exists FIsContinue boolean default false, add column if not exists FIsAgree boolean default false,
  add column if not exists FIsFullDay boolean default false, add column if not exists FIsHarfDay boolean default false,
  add column if not exists FSplit int default 0;
create table if not exists HR_ATS_HolidayDetail (FID serial primary key);
alter table HR_ATS_HolidayDetail
  add column if not exists FHolidayID int, add column if not exists FLeaveDate timestamp,
  add column if not exists FStartTime timestamp, add column if not exists FEndTime timestamp,
  add column if not exists FLength numeric(18, 2) default 0, add column if not exists FDayLength numeric(18, 4) default 0,
  add column if not exists FIsFullDay boolean default false, add column if not exists FIsBalance boolean default false,
  add column if not exists FBalanceLength numeric(18, 2) default 0;

-- Business trip bills and their per-day details.
create table if not exists HR_ATS_Trip (FTripID serial primary key);
alter table HR_ATS_Trip
  add column if not exists FOperatorIP varchar(50), add column if not exists FEmpID uuid, add column if not exists FBillID uuid,
  add column if not exists FUnit uuid, add column if not exists FReason uuid, add column if not exists FCheckUser uuid,
  add column if not exists FOperator uuid, add column if not exists FSheetNo varchar(50), add column if not exists FAgreeUser varchar(255),
  add column if not exists FRemark varchar(500), add column if not exists FOperatorHost varchar(100),
  add column if not exists FStartAddress varchar(255), add column if not exists FEndAddress varchar(255),
  add column if not exists FStatus int default 0, add column if not exists FTripLength numeric(18, 2) default 0,
  add column if not exists FRefLength numeric(18, 2) default 0,
  add column if not exists FTripDate timestamp, add column if not exists FStartTime timestamp, add column if not exists FEndTime timestamp,
  add column if not exists FCheckDate timestamp, add column if not exists FOperateTime timestamp,
  add column if not exists FIsAgree boolean default false, add column if not exists FIsFullDay boolean default false,
  add column if not exists FIsHarfDay boolean default false,
  add column if not exists FIsIncludeLegal boolean default false, add column if not exists FIsIncludeRest boolean default false;
create table if not exists HR_ATS_TripDetail (FID serial primary key);
alter table HR_ATS_TripDetail
  add column if not exists FTripID int, add column if not exists FTripDate timestamp,
  add column if not exists FStartTime timestamp, add column if not exists FEndTime timestamp,
  add column if not exists FLength numeric(18, 2) default 0, add column if not exists FDayLength numeric(18, 4) default 0,
  add column if not exists FIsFullDay boolean default false, add column if not exists FIsBalance boolean default false,
  add column if not exists FBalanceLength numeric(18, 2) default 0;

-- Overtime bills.
create table if not exists HR_ATS_OverTimeInfo (FOverTimeID serial primary key);
alter table HR_ATS_OverTimeInfo
  add column if not exists FSheetNo varchar(50), add column if not exists FOperatorIP varchar(50), add column if not exists FEmpID uuid,
  add column if not exists FBillID uuid, add column if not exists FAuditUser uuid, add column if not exists FOperator uuid,
  add column if not exists FReason uuid, add column if not exists FAgreeUser varchar(255), add column if not exists FRemark varchar(500),
  add column if not exists FOperatorHost varchar(100), add column if not exists FStatus int default 0, add column if not exists FRestTime int default 0,
  add column if not exists FHours numeric(18, 2) default 0, add column if not exists FFactHours numeric(18, 2) default 0,
  add column if not exists FDateTime timestamp, add column if not exists FStartTime timestamp, add column if not exists FEndTime timestamp,
  add column if not exists FAuditTime timestamp, add column if not exists FOperateTime timestamp, add column if not exists FSubmitDate timestamp,
  add column if not exists FIsAgree boolean default false, add column if not exists FType uuid;

-- Card corrections (补签卡); reasons are public codes.
create table if not exists HR_ATS_EmpEditAttend (FID serial primary key);
alter table HR_ATS_EmpEditAttend
  add column if not exists FEmpID uuid, add column if not exists FSheetNo varchar(50), add column if not exists FReason uuid,
  add column if not exists FAttendDay timestamp,
  add column if not exists FTempFrom1 timestamp, add column if not exists FTempTo1 timestamp,
  add column if not exists FTempFrom2 timestamp, add column if not exists FTempTo2 timestamp,
  add column if not exists FDutyFrom1 timestamp, add column if not exists FDutyTo1 timestamp,
  add column if not exists FDutyFrom2 timestamp, add column if not exists FDutyTo2 timestamp,
  add column if not exists FDutyFrom3 timestamp, add column if not exists FDutyTo3 timestamp,
  add column if not exists FDutyFrom4 timestamp, add column if not exists FDutyTo4 timestamp,
  add column if not exists FDutyFrom5 timestamp, add column if not exists FDutyTo5 timestamp,
  add column if not exists FCheckUser uuid, add column if not exists FCheckTime timestamp, add column if not exists FStatus int default 0,
  add column if not exists FIsBalance boolean default false, add column if not exists FRemark varchar(500), add column if not exists FBillID uuid,
  add column if not exists FIsAgree boolean default false, add column if not exists FOperator uuid, add column if not exists FOperatorIP varchar(50),
  add column if not exists FOperateTime timestamp, add column if not exists FOperatorHost varchar(100);

-- Daily attendance totals and the period leave quotas read by the attendance statistics (ATSCollect).
create table if not exists HR_ATS_EmpAttendTotal (FID serial primary key);
alter table HR_ATS_EmpAttendTotal
  add column if not exists FEmpID uuid, add column if not exists FAttendDay timestamp, add column if not exists FStatus int default 0,
  add column if not exists FWorkHours numeric(18, 2) default 0, add column if not exists FLateTimes int default 0;
create table if not exists HR_ATS_EmpCalcAttend (FID serial primary key);
alter table HR_ATS_EmpCalcAttend
  add column if not exists FEmpID uuid, add column if not exists FAttendDay timestamp,
  add column if not exists FOT1 numeric(18, 2) default 0, add column if not exists FOT2 numeric(18, 2) default 0,
  add column if not exists FOT3 numeric(18, 2) default 0, add column if not exists FOT4 numeric(18, 2) default 0;
create table if not exists HR_ATS_PeriodHolidayLimit (FID serial primary key);
alter table HR_ATS_PeriodHolidayLimit
  add column if not exists FEmpID uuid, add column if not exists FPeriodYear int, add column if not exists FPeriod int,
  add column if not exists FStartTime timestamp, add column if not exists FEndTime timestamp,
  add column if not exists FBeginCount numeric(18, 2) default 0, add column if not exists FCount numeric(18, 2) default 0,
  add column if not exists FAddCount numeric(18, 2) default 0, add column if not exists FUsedCount numeric(18, 2) default 0,
  add column if not exists FCanTimes int default 0, add column if not exists FUsedTimes int default 0,
  add column if not exists FNextMinusCount numeric(18, 2) default 0, add column if not exists FStatus int default 0,
  add column if not exists FOperatorHost varchar(100), add column if not exists FOperatorIP varchar(50),
  add column if not exists FOperateTime timestamp, add column if not exists FOperator uuid,
  add column if not exists FHolidayType int;
-- A confirmed leave also carries its leave type's name, which the leave quota page (VocationSet, through
-- VocationManagement.GetVocationDays) matches against the type it sets a quota for.
alter table Wf_biz_ConfirmVacationInfo add column if not exists VacationType varchar(255);

-- The attendance record table in the table catalogue (推断: the attendance pages name its ID 60213196 and its fixed
-- fields' IDs, SetAttendanceItemNotToDisplay; the other fields' IDs and the two attendance items, 出勤天数 and 迟到次数,
-- which the table designer, not in the tree, would add): the record import maps a workbook's columns to these fields
-- (the begin and end dates required), the record pages show the items and their calculator offers the numeric ones;
-- the fixed fields that the item setting page keeps out of its list are not displayed as items (the record queries add
-- the employee and the dates themselves), but stay in the record report's fields (NotDisplay 0), whose employee, position
-- and auditor fields the report turns into the employee's columns.
alter table HM_EM_Attendance_Records
  add column if not exists AttendDays numeric(18, 2), add column if not exists LateTimes int;
insert into HRMS_Tables (ID, Name, sys_table_name) values ('60213196-D56F-45D6-AA1D-74BDD595977F', '考勤记录', 'HM_EM_Attendance_Records')
  on conflict (ID) do nothing;
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_, AllowNull)
  select f.id::uuid, '60213196-D56F-45D6-AA1D-74BDD595977F', f.name, f.sys, f.typ, f.len, f.seq, f.nul from (values
    ('6469C59C-5BF4-4080-8097-69976C7CD2E9', 'ID', 'ID', 'uniqueidentifier', 16, 0, false),
    ('B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C', '职员', 'EM_ID', 'uniqueidentifier', 16, 1, false),
    ('7F8D4A2A-8CEF-41E5-9D5F-8049A6993AFB', '职位', 'PositionID', 'uniqueidentifier', 16, 2, true),
    ('B26467EC-23C5-4447-BF6F-FBDCA705FDC7', '组织单元', 'UnitID', 'uniqueidentifier', 16, 3, true),
    ('3A354BD0-3062-4967-8383-7FEB1D3E6E39', '开始日期', 'BeginDate', 'datetime', 8, 4, false),
    ('57408AC3-C9B8-4558-A83B-7AF2E58BFAEE', '结束日期', 'EndDate', 'datetime', 8, 5, false),
    ('E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9', '考勤周期', 'PeriodID', 'uniqueidentifier', 16, 6, true),
    ('484EB1B6-F686-4D66-91D1-A07A99038836', '录入人', 'RecorderID', 'uniqueidentifier', 16, 7, true),
    ('60213196-D56F-45D6-AA1D-74BDD5950101', '录入人姓名', 'RecorderName', 'nvarchar', 255, 8, true),
    ('60213196-D56F-45D6-AA1D-74BDD5950102', '审核状态', 'AuditStatus', 'int', 4, 9, true),
    ('60213196-D56F-45D6-AA1D-74BDD5950103', '审核人', 'AuditOperator', 'uniqueidentifier', 16, 10, true),
    ('60213196-D56F-45D6-AA1D-74BDD5950104', '审核日期', 'AuditDate', 'datetime', 8, 11, true),
    ('60213196-D56F-45D6-AA1D-74BDD5950105', '已引用', 'IsReference', 'int', 4, 12, true),
    ('60213196-D56F-45D6-AA1D-74BDD5950106', '出勤天数', 'AttendDays', 'decimal', 9, 13, true),
    ('60213196-D56F-45D6-AA1D-74BDD5950107', '迟到次数', 'LateTimes', 'int', 4, 14, true)) f(id, name, sys, typ, len, seq, nul)
  on conflict (ID) do nothing;
insert into HM_EM_Attendance_ItemNotDisplay (FieldID, NotDisplay) values ('6469C59C-5BF4-4080-8097-69976C7CD2E9', 0),
  ('B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C', 0), ('7F8D4A2A-8CEF-41E5-9D5F-8049A6993AFB', 0), ('B26467EC-23C5-4447-BF6F-FBDCA705FDC7', 0),
  ('3A354BD0-3062-4967-8383-7FEB1D3E6E39', 0), ('57408AC3-C9B8-4558-A83B-7AF2E58BFAEE', 0), ('E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9', 0),
  ('484EB1B6-F686-4D66-91D1-A07A99038836', 0)
  on conflict (FieldID) do nothing;
