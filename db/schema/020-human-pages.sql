-- The employee list's print (HumanManage/EmployeeListPrintSelectUnit): the values it keeps until 确定 saves them, a row per
-- source (an employee's unit, FType EmUnitRelation, FName UnitID; a unit's figures, FType UnitIndex), and the right it asks
-- for (职员资料打印菜单号), given to the common user's position over 总公司 (推断, as the lists' rights in 018-report.sql).
create table if not exists HR_PubTmpDataStore (FID uuid primary key, FSourceID varchar(40), FName varchar(255), FValue varchar(255),
  FType varchar(64));
insert into HRMS_Permissions (ID, Name, RightType) values ('8E786925-EC61-46ED-A4E4-532394E9C558', '职员资料打印', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', '8E786925-EC61-46ED-A4E4-532394E9C558'
  where not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
    and R.RightID = '8E786925-EC61-46ED-A4E4-532394E9C558');
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', '8E786925-EC61-46ED-A4E4-532394E9C558', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101'
  where not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
    and G.RightID = '8E786925-EC61-46ED-A4E4-532394E9C558');
-- A unit's headcount of a month (unit code, year, month → FHeadCount): the employees whose primary post is in the unit or
-- under it, entered by the month's end and not left by then (推断: in service, or left after the month; no entry date counts
-- as entered).
create or replace function HR_P_HM_CountEmployeeOfMonth(UnitCode varchar, Year_ varchar, Month_ varchar)
  returns table (FHeadCount int) language sql stable as $$
  select count(distinct E.EM_ID)::int from HM_Employees E
    join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
    join ORG_Position P on P.ID = PE.PositionID join ORG_Unit U on U.ID = P.UnitID
    left join HM_Em_WorkInfo W on W.EM_ID = E.EM_ID
  where (U.Code = $1 or U.Code like $1 || '.%')
    and coalesce(W.EnterDate, '1900-01-01') < make_date($2::int, $3::int, 1) + interval '1 month'
    and (E.Status = 1 or W.DimissionDate >= make_date($2::int, $3::int, 1) + interval '1 month') $$;

-- The title list of 返聘, 异动 and 借调调出 (HumanReEngage, HumanRedeploy, HumanTransferOut: an employee's title by the speciality
-- he holds): the job-title specialities (HM_EM_Speciality) under the names those pages read.
create or replace view v_HM_EM_TitleCode as select ID as Code, Name as Title from HM_EM_Speciality;

-- The job-level change types (转正's HumanIndue, the F7 职级变动类型树 of EmployeeIndueCalculatorXmlDoc): no table holds them
-- under another name (the 转正 service's variable 职级变动类型 carries the chosen type's ID and name). 在职转岗 and 离职返聘
-- are the two that F7Item and HumanIndue hide; 晋升 and 降级 the ones offered (推断).
create table if not exists Wf_biz_RedeployType (ID uuid primary key, Name varchar(100), Index_ int default 0, FEnum int);
insert into Wf_biz_RedeployType (ID, Name, Index_, FEnum) values ('A4CBE662-16B9-4137-9FB5-55A24D63BCC0', '在职转岗', 1, 1),
  ('F0C37EF2-52E8-43F8-91D9-6628F3BD05EC', '离职返聘', 2, 2), ('5E0F6C1A-7A55-4C43-9B1D-3C2A0F9D7101', '晋升', 3, 3),
  ('5E0F6C1A-7A55-4C43-9B1D-3C2A0F9D7102', '降级', 4, 4) on conflict (ID) do nothing;

-- Rights by user (SysManage/ShowRightByUsers, opened from the user list's 权限查看): a row per user tied to an employee, with his
-- primary post and its unit, and the two columns the page fills from the post's rights (功能菜单权限, 组织单元查看范围权限).
create or replace view v_HR_UserRight as
  select U.ID as HRMS_Users_ID, U.Account as HRMS_Users_Account, E.EM_ID as HM_Employees_EM_ID, E.Name as HM_EMPLOYEES_Name,
    P.ID as ORG_POSITION_ID, P.Name as ORG_POSITION_Name, O.ID as ORG_Unit_ID, cast(null as varchar(400)) as MenuRight,
    cast(null as varchar(1600)) as RightScope
  from HRMS_Users U join HM_Employees E on E.EM_ID = U.FEmpID
    left join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
    left join ORG_Position P on P.ID = PE.PositionID left join ORG_Unit O on O.ID = P.UnitID
  where U.Deleted = false;

-- The leave-to-attendance sync solutions (Attendance/SynchronizeConfirm): a solution of its owner, its conditions
-- ("field@compare@value@join~…") and the leave types mapped to attendance items.
create table if not exists HRMS_SyncAttendanceSolution (ID uuid primary key, Name varchar(100), SqlCondition varchar(4000),
  CreateDate timestamp, Owner uuid);
create table if not exists HRMS_SyncAttendanceMapping (SolutionID uuid, MapAttendanceID uuid, MapWorkflowID uuid);
