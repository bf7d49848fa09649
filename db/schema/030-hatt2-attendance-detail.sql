-- 我的考勤明细记录 (ATSManage/AttendanceDetailRecord, 我的工作台): the employee's calculated attendance days
-- (EmpCalcAttendManage.GetMyEmpCalcAttend) and the definition of its query page (PersinalCalcAttendQuery,
-- PersonalCalcAttendFilterXmlDoc). Written from their callers: the columns they select, filter and sort by
-- (BuildChkConditionString, InitDefaultFields, InitHHMiConditionFormat, the filter's excluded fields, ConditionOfSelectDB's
-- select of the same table) and the joins (FOffSetID = HR_ATS_EmpEditAttend.FID). Types 推断 from their use: the
-- duty and temporary times are times of day (formatted with style 108), the minutes and hours are summed with
-- isnull(…, 0), FExcpType is compared with a quoted text (the list's comment: imported as '' rather than null).
alter table HR_ATS_EmpCalcAttend
  add column if not exists FShiftID varchar(50), add column if not exists FOffSetID int,
  add column if not exists FDutyFrom1 timestamp, add column if not exists FDutyTo1 timestamp,
  add column if not exists FDutyFrom2 timestamp, add column if not exists FDutyTo2 timestamp,
  add column if not exists FDutyFrom3 timestamp, add column if not exists FDutyTo3 timestamp,
  add column if not exists FDutyFrom4 timestamp, add column if not exists FDutyTo4 timestamp,
  add column if not exists FDutyFrom5 timestamp, add column if not exists FDutyTo5 timestamp,
  add column if not exists FTempFrom1 timestamp, add column if not exists FTempTo1 timestamp,
  add column if not exists FTempFrom2 timestamp, add column if not exists FTempTo2 timestamp,
  add column if not exists FLateMinute1 int, add column if not exists FLateMinute2 int, add column if not exists FLateMinute3 int,
  add column if not exists FLateMinute4 int, add column if not exists FLateMinute5 int,
  add column if not exists FEarlyMinute1 int, add column if not exists FEarlyMinute2 int, add column if not exists FEarlyMinute3 int,
  add column if not exists FEarlyMinute4 int, add column if not exists FEarlyMinute5 int,
  add column if not exists FAbsentHour1 numeric(18, 2), add column if not exists FAbsentHour2 numeric(18, 2),
  add column if not exists FAbsentHour3 numeric(18, 2), add column if not exists FAbsentHour4 numeric(18, 2),
  add column if not exists FAbsentHour5 numeric(18, 2),
  add column if not exists FFactLabor numeric(18, 2), add column if not exists FExcpType varchar(50),
  add column if not exists FLeaveType1 int, add column if not exists FOffSetTime1 numeric(18, 2),
  add column if not exists FLeaveType2 int, add column if not exists FOffSetTime2 numeric(18, 2),
  add column if not exists FLeaveType3 int, add column if not exists FOffSetTime3 numeric(18, 2),
  add column if not exists FStatus int default 0, add column if not exists FCheckUser uuid,
  add column if not exists FOperator uuid, add column if not exists FOperateTime timestamp,
  add column if not exists FOperatorIP varchar(50), add column if not exists FOperatorHost varchar(100);

-- The table catalogue that both read: GetTableFields gives each chosen "table.field" its caption (and a reference's join),
-- the query page lists the same fields. Table and field names are spelled as InitDefaultFields writes them (the catalogue's
-- field names compare case-sensitively here). IDs, captions, FDataTypeFormat (4 yyyy-MM-dd, 6 HH:mm) and Sequence_ 推断.
-- The leave types refer to HR_ATS_HolidayType (FID, shown by FName), which the query page limits with FStatus=1.
-- 9750D31C-… is the field whose caption the list and the query page give the card-correction sheet number
-- (异常冲销单号, "设置补签卡单号的名称为异常冲销单号"): here HR_ATS_EmpEditAttend.FSheetNo itself (推断).
-- FDataTypeFormat as k3hr.sql adds it (that file runs after this one).
alter table HRMS_Fields add column if not exists FDataTypeFormat int default 0;
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select t.id::uuid, t.name, 0, t.sys from (values
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '计算考勤记录', 'HR_ATS_EmpCalcAttend'),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C61', '考勤基础资料', 'HR_ATS_BaseInfo'),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C62', '班次', 'HR_ATS_ShiftInfo'),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C63', '补签卡', 'HR_ATS_EmpEditAttend')) t(id, name, sys)
  where not exists (select 1 from HRMS_Tables where ID = t.id::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, FDataTypeFormat, Sequence_,
    FRefTableName, FRefTableNameAs, FRefFieldName, FRefShowFieldName)
  select f.id::uuid, f.tab::uuid, f.name, f.sys, f.typ, f.fmt, f.seq, f.rt, f.ra, f.rf, f.rs from (values
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D01', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '考勤日期', 'FAttendDay', 'DATETIME', 4, 1, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D02', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '上班时间1', 'FDutyFrom1', 'DATETIME', 6, 2, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D03', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '下班时间1', 'FDutyTo1', 'DATETIME', 6, 3, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D04', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '上班时间2', 'FDutyFrom2', 'DATETIME', 6, 4, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D05', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '下班时间2', 'FDutyTo2', 'DATETIME', 6, 5, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D06', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '上班时间3', 'FDutyFrom3', 'DATETIME', 6, 6, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D07', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '下班时间3', 'FDutyTo3', 'DATETIME', 6, 7, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D08', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '上班时间4', 'FDutyFrom4', 'DATETIME', 6, 8, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D09', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '下班时间4', 'FDutyTo4', 'DATETIME', 6, 9, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D10', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '上班时间5', 'FDutyFrom5', 'DATETIME', 6, 10, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D11', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '下班时间5', 'FDutyTo5', 'DATETIME', 6, 11, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D12', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '迟到分钟1', 'FLateMinute1', 'INT', 0, 12, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D13', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '迟到分钟2', 'FLateMinute2', 'INT', 0, 13, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D14', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '迟到分钟3', 'FLateMinute3', 'INT', 0, 14, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D15', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '迟到分钟4', 'FLateMinute4', 'INT', 0, 15, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D16', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '迟到分钟5', 'FLateMinute5', 'INT', 0, 16, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D17', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '早退分钟1', 'FEarlyMinute1', 'INT', 0, 17, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D18', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '早退分钟2', 'FEarlyMinute2', 'INT', 0, 18, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D19', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '早退分钟3', 'FEarlyMinute3', 'INT', 0, 19, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D20', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '早退分钟4', 'FEarlyMinute4', 'INT', 0, 20, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D21', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '早退分钟5', 'FEarlyMinute5', 'INT', 0, 21, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D22', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '旷工小时1', 'FAbsentHour1', 'DECIMAL', 0, 22, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D23', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '旷工小时2', 'FAbsentHour2', 'DECIMAL', 0, 23, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D24', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '旷工小时3', 'FAbsentHour3', 'DECIMAL', 0, 24, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D25', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '旷工小时4', 'FAbsentHour4', 'DECIMAL', 0, 25, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D26', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '旷工小时5', 'FAbsentHour5', 'DECIMAL', 0, 26, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D27', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '加班1', 'FOT1', 'DECIMAL', 0, 27, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D28', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '加班2', 'FOT2', 'DECIMAL', 0, 28, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D29', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '加班3', 'FOT3', 'DECIMAL', 0, 29, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D30', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '加班4', 'FOT4', 'DECIMAL', 0, 30, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D31', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '实际工时', 'FFactLabor', 'DECIMAL', 0, 31, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D32', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '异常类型', 'FExcpType', 'VARCHAR', 0, 32, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D33', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '临时上班时间1', 'FTempFrom1', 'DATETIME', 6, 33, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D34', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '临时下班时间1', 'FTempTo1', 'DATETIME', 6, 34, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D35', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '临时上班时间2', 'FTempFrom2', 'DATETIME', 6, 35, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D36', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '临时下班时间2', 'FTempTo2', 'DATETIME', 6, 36, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D37', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '请假类型1', 'FLeaveType1', 'INT', 0, 37, 'HR_ATS_HolidayType', '1', 'FID', 'FName'),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D38', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '请假类型1小时数', 'FOffSetTime1', 'DECIMAL', 0, 38, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D39', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '请假类型2', 'FLeaveType2', 'INT', 0, 39, 'HR_ATS_HolidayType', '2', 'FID', 'FName'),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D40', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '请假类型2小时数', 'FOffSetTime2', 'DECIMAL', 0, 40, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D41', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '请假类型3', 'FLeaveType3', 'INT', 0, 41, 'HR_ATS_HolidayType', '3', 'FID', 'FName'),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D42', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C60', '请假类型3小时数', 'FOffSetTime3', 'DECIMAL', 0, 42, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D43', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C61', '考勤卡号', 'FCardID', 'VARCHAR', 0, 1, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D44', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C62', '班次代码', 'FCode', 'VARCHAR', 0, 1, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D45', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C62', '班次名称', 'FName', 'VARCHAR', 0, 2, null, null, null, null),
    ('9750D31C-659B-4685-80FB-3B88A8C924C5', 'A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5C63', '异常冲销单号', 'FSheetNo', 'VARCHAR', 0, 1, null, null, null, null),
    -- 组织单元全称 and 组织单元架构码 of ORG_Unit (the list's and the query page's unit columns), on the catalogue's 部门信息 table.
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D46', '2CAABC99-56F9-47FA-AA23-734C5A350044', '组织单元全称', 'FullName', 'NVarChar', 0, 50, null, null, null, null),
    ('A7C3E5D1-2B4F-4A6E-8C0D-1E2F3A4B5D47', '2CAABC99-56F9-47FA-AA23-734C5A350044', '组织单元架构码', 'K3UnitCode', 'NVarChar', 0, 51, null, null, null, null))
    f(id, tab, name, sys, typ, fmt, seq, rt, ra, rf, rs)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
