-- The report filter page (Public/ReportFilter.aspx) offers the attendance record report (YGKQ, AttendanceControlReport)
-- from the table catalogue's attendance fields (Table.AttendanceFields: the fields of HM_EM_Attendance_Records whose
-- HM_EM_Attendance_ItemNotDisplay row, if any, has NotDisplay = 0). 推断: the table's catalogue row and the fields of
-- its columns in 011-attendance.sql, named as the report names them; the employee, position and auditor fields carry
-- the IDs that AttendanceControlReport picks by; a row that AttendanceItemDisplayRecordDB writes hides its item.
alter table HM_EM_Attendance_ItemNotDisplay add column if not exists NotDisplay int default 1;
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select '4200A77E-0001-4C39-8A11-0000000000A0', '考勤记录', 1, 'HM_EM_Attendance_Records'
  where not exists (select 1 from HRMS_Tables where lower(Sys_Table_Name) = 'hm_em_attendance_records');
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, Sequence_)
  select f.id::uuid, (select ID from HRMS_Tables where lower(Sys_Table_Name) = 'hm_em_attendance_records'), f.name, f.sys, f.typ, f.seq
  from (values
    ('4200A77E-0001-4C39-8A11-000000000001', 'ID', 'ID', 'UniqueIdentifier', 0),
    ('B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C', '职员', 'EM_ID', 'UniqueIdentifier', 1),
    ('7F8D4A2A-8CEF-41E5-9D5F-8049A6993AFB', '职位', 'PositionID', 'UniqueIdentifier', 2),
    ('4200A77E-0001-4C39-8A11-000000000004', '组织单元', 'UnitID', 'UniqueIdentifier', 3),
    ('4200A77E-0001-4C39-8A11-000000000005', '开始日期', 'BeginDate', 'DateTime', 4),
    ('4200A77E-0001-4C39-8A11-000000000006', '截止日期', 'EndDate', 'DateTime', 5),
    ('4200A77E-0001-4C39-8A11-000000000007', '审核状态', 'AuditStatus', 'Int', 6),
    ('B8FE0E09-F63A-40E0-B33E-3073A4FAE2F6', '审核人', 'AuditOperator', 'UniqueIdentifier', 7),
    ('4200A77E-0001-4C39-8A11-000000000009', '审核日期', 'AuditDate', 'DateTime', 8)) f(id, name, sys, typ, seq)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
