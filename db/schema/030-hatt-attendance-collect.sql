-- The table catalogue's table names compare as on the given SQL Server (case-insensitive): given SQL names catalogue tables
-- in lower case (AttendanceCollectXmlDoc's 'hm_employees', 'org_unit', 'hr_ats_empattendtotal', …) where the catalogue
-- holds them as HM_Employees, ORG_Unit; PostgreSQL compares text case-sensitively (a fix to the given table HRMS_Tables:
-- citext compares a name with a literal regardless of case, and keeps lower(…) LIKE working).
create extension if not exists citext;
alter table HRMS_Tables alter column Sys_Table_Name type citext;

-- 我的考勤汇总记录 (ATSManage/AttendanceCollectRecord): the daily attendance totals in the table catalogue, which the report's
-- definition (ATSCollectQuery, AttendanceCollectXmlDoc) reads for its condition, sort and column fields, so that the report
-- filter page offers them and hands the list its columns with the date range of its advanced page (AttendanceCollectQuery).
-- The IDs and the captions of 工作小时 and 迟到次数 推断 (the table's columns in 011-attendance.sql; FAttendDay shows 日汇总日期).
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select '3D1B7C52-6E0A-4F8B-9C21-5A7E4D2B8F10', '考勤汇总', 0, 'HR_ATS_EmpAttendTotal'
  where not exists (select 1 from HRMS_Tables where ID = '3D1B7C52-6E0A-4F8B-9C21-5A7E4D2B8F10');
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, Sequence_)
  select f.id::uuid, '3D1B7C52-6E0A-4F8B-9C21-5A7E4D2B8F10', f.name, f.sys, f.typ, f.seq from (values
    ('3D1B7C52-6E0A-4F8B-9C21-5A7E4D2B8F11', '出勤日期', 'FAttendDay', 'DATETIME', 1),
    ('3D1B7C52-6E0A-4F8B-9C21-5A7E4D2B8F12', '工作小时', 'FWorkHours', 'DECIMAL', 2),
    ('3D1B7C52-6E0A-4F8B-9C21-5A7E4D2B8F13', '迟到次数', 'FLateTimes', 'INT', 3)) f(id, name, sys, typ, seq)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
