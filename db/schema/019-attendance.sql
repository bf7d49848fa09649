-- The attendance services (ATSSubjectInfo.IsExistSubject's IDs, the service of the leave, trip, overtime and card-correction
-- bills' headers): built in, through the workflow, so that a process is designed and owned for each and
-- EmployeeAssistant offers its bills (推断: their names are the titles WfATSSubjectFrame gives them).
insert into HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn) values
  ('51B0029C-391B-43C1-BAB9-141BA9EA9DB9', '考勤职员假期申请审批', 1, 1), ('29C816CC-658A-4E89-B19D-2B212FA7280D', '考勤职员出差申请审批', 1, 1),
  ('EFBC1D1D-8B93-494F-8D29-354D885996BC', '考勤职员加班申请审批', 1, 1), ('D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F', '考勤职员补签卡申请审批', 1, 1)
  on conflict (ID) do nothing;
