-- The report filter page (Public/ReportFilter.aspx) offers the attendance record report (YGKQ, AttendanceControlReport)
-- from the table catalogue's attendance fields (Table.AttendanceFields: the fields of HM_EM_Attendance_Records, in the
-- catalogue by 011-attendance.sql, whose HM_EM_Attendance_ItemNotDisplay row, if any, has NotDisplay = 0). 推断: a row
-- that AttendanceItemDisplayRecordDB writes hides its item.
alter table HM_EM_Attendance_ItemNotDisplay add column if not exists NotDisplay int default 1;
