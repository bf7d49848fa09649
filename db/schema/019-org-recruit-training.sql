-- What the organisation, recruitment and training pages of issue 37 read and no other file defines.
set client_min_messages = warning;

-- The training class plan and cost report (TRManage/TrainClassPlanAndCostReport) groups, by unit, position and employee,
-- the real hours and cost of each employee's training records, filtered by the end date (推断: one row a training record
-- of HR_TR_EmpTrainNote, the employee placed by the primary post).
create or replace view HR_P_TR_TrainClassPlanAndCostReport as
select U.ID as UnitID, U.Code, U.Name as UnitName, P.Name as PositionName, E.Name, E.EM_ID,
       coalesce(N.ClassHours, 0) as EmpRealHours, coalesce(N.TrainCost, 0) as RealCost, N.EndDate as RealEndDate
  from HR_TR_EmpTrainNote N
  join HM_Employees E on E.EM_ID = N.EmployeeID
  join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
  join ORG_Position P on P.ID = PE.PositionID
  join ORG_Unit U on U.ID = P.UnitID;

-- The organisation rights whose unit ranges the OrganizationalManage pages read (WebUtils.GetUserPermissionRanges,
-- GetPermissionCode; the IDs are the pages', the names their comments'), given with the company 总公司 as range to the
-- HR position 人事专员 of the sign-in seed (推断, as the recruitment rights of 011-recruit.sql).
insert into HRMS_Permissions (ID, Name) values
  ('AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC', '组织插入/修改'), ('203D5E11-F06B-4EA2-8835-1638C341E534', '部门插入/修改'),
  ('CE990C5C-0939-4C44-9942-1BC7BFBC6F70', '组织结构（职位）'), ('55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A', '组织单元移动'),
  ('1037690E-E424-4017-8D19-B86876B31161', '年度人力规划')
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', ID from HRMS_Permissions
  where ID in ('AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC', '203D5E11-F06B-4EA2-8835-1638C341E534', 'CE990C5C-0939-4C44-9942-1BC7BFBC6F70',
    '55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A', '1037690E-E424-4017-8D19-B86876B31161')
    and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = HRMS_Permissions.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select PositionID, RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and RightID in ('AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC',
    '203D5E11-F06B-4EA2-8835-1638C341E534', 'CE990C5C-0939-4C44-9942-1BC7BFBC6F70', '55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A',
    '1037690E-E424-4017-8D19-B86876B31161')
    and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);
