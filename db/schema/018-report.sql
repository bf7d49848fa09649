-- Report lists opened from the main menu (web/Default.aspx.cs, with the Type their callers pass): the views their SQL
-- reads, in their plainest form from the columns the pages and the report XML (FilterXmlDoc, BaseOutOfPosition,
-- VocationControlReport) read, the columns of the bills they join, the rights the lists ask for, and one system
-- default filter scheme (PUB_Filter_Schema, schemetype 1) per report type, which SchemaSessionFactory uses when the
-- user has no personal default scheme of the report. Employee status: 1 in service, 2 dimission, 3 retired.

-- Employees with their primary post, unit, job, grade and title (v_Report_StatInfo: every employee; v_Report_WorkInfo:
-- those in service); TopDiploma: no file shows where an employee's education is kept.
create or replace view v_Report_StatInfo as
select e.EM_ID, e.Name as EmployeeName, null::uuid as TopDiploma,
  (extract(year from age(now(), e.Birthday)))::int as Age,
  j.ID as JobID, j.Name as JobName, jc.ID as JobCatergoryID, jc.Name as JobCatergory,
  (select c.Name from Org_JobClass c where c.JobID = j.ID and c.GradeID = pe.JobGradeID limit 1) as JobLevelName,
  g.ID as JobGradeID, g.Name as JobGrade,
  (select s.ID from HM_EM_Speciality_Employee se join HM_EM_Speciality s on s.ID = se.SpecialityID where se.EM_ID = e.EM_ID limit 1) as SpecialityCode,
  (select sc.Name from HM_EM_Speciality_Employee se join HM_EM_Speciality s on s.ID = se.SpecialityID
     join HM_EM_Speciality_Category sc on sc.ID = s.CategoryID where se.EM_ID = e.EM_ID limit 1) as SpecialityCatergory,
  (select sl.Name from HM_EM_Speciality_Employee se join HM_EM_Speciality s on s.ID = se.SpecialityID
     join HM_EM_Speciality_Level sl on sl.ID = s.LevelID where se.EM_ID = e.EM_ID limit 1) as SpecialityLevel
from HM_Employees e
left join ORG_Position_Employee pe on pe.EmID = e.EM_ID and pe.IsPrimary = 1
left join ORG_Position p on p.ID = pe.PositionID
left join ORG_Job j on j.ID = p.JobID
left join ORG_JobCategory jc on jc.ID = j.JobCategoryID
left join Org_JobGrade g on g.ID = pe.JobGradeID;

create or replace view v_Report_WorkInfo as
select s.EM_ID, s.EmployeeName, p.ID as PositionID, p.Name as PositionName, p.Code as PositionCode,
  u.ID as UnitID, u.Name as UnitName, u.Code as UnitCode, s.JobID, s.JobName, s.JobCatergoryID as JobCategoryID,
  s.JobCatergory as JobCategoryName, s.JobGradeID, s.JobGrade, s.SpecialityCode,
  (select sp.Name from HM_EM_Speciality sp where sp.ID = s.SpecialityCode) as Speciality, s.SpecialityCatergory, s.SpecialityLevel,
  w.EnterDate, w.InDueDate
from v_Report_StatInfo s
join HM_Employees e on e.EM_ID = s.EM_ID and e.Status = 1
join ORG_Position_Employee pe on pe.EmID = s.EM_ID and pe.IsPrimary = 1
join ORG_Position p on p.ID = pe.PositionID
join ORG_Unit u on u.ID = p.UnitID
left join HM_Em_WorkInfo w on w.EM_ID = s.EM_ID;

-- Employees out of post (status other than 1) with the post they held, its unit (department) and the unit's company.
create or replace view HR_V_OutOfPosition_Relation as
select e.EM_ID, e.Name, e.Status, u.ID as UnitID, c.Code as CompanyCode, u.Code as DepartmentCode,
  c.OrderCode as CompanyOrderCode, u.OrderCode as DepartmentOrderCode, p.Code as PositionCode, p.Name as PositionName,
  pe.IsPrimary
from HM_Employees e
left join ORG_Position_Employee pe on pe.EmID = e.EM_ID and pe.IsPrimary = 1
left join ORG_Position p on p.ID = pe.PositionID
left join ORG_Unit u on u.ID = p.UnitID
left join ORG_Department d on d.UnitID = u.ID
left join ORG_Unit c on c.ID = coalesce(d.CompanyID, u.ID)
where e.Status <> 1;

-- The managing unit of staff out of post carries the employee's name and the unit's name and code, as the facade
-- (OutOfPositionManageUnit) writes them and the out-of-post lists filter by them.
alter table HM_EM_OutOfPositionManageUnit add column if not exists EmployeeName varchar(50),
  add column if not exists UnitName varchar(200), add column if not exists UnitCode varchar(400);

-- The dimission bill as the dimission list reads it (its type and unit name, its reason from HM_EM_Code_DimmissionReason),
-- and the retirement bill's type (Wf_biz_RetireType), reason, unit name and date.
alter table Wf_biz_DimissionInfo add column if not exists DimissionType varchar(100), add column if not exists UnitName varchar(200);
create or replace view HR_V_Wf_Dimission as
select d.ID, d.EM_ID, d.DimissionDate, d.Reason, d.DimissionType, d.UnitName, m.OutOfPositionType
from Wf_biz_DimissionInfo d
left join HM_EM_OutOfPositionManageUnit m on m.ProcessID = d.ID and m.IsCurStatus = 1;
create table if not exists Wf_biz_RetireType (ID uuid primary key, Name varchar(100));
alter table Wf_biz_RetireInfo add column if not exists typeid uuid, add column if not exists RetireReason uuid,
  add column if not exists Unit varchar(200), add column if not exists RetireDate timestamp;

-- The employees of the staff appraisal solutions (Report/EmployeeSolutions): a performer is an employee (FObjectType 0)
-- or the holders of a position (1); one row for each period of the solution (Period: its name, or its description when
-- it belongs to no gathering period (推断); status: its status).
create or replace view v_HM_EM_Solution as
select e.EM_ID, e.Name as EmpName, u.Name as UnitName, u.Code as UnitCode, p.ID as PositionId, p.Name as PositionName,
  s.ID as SolutionId, s.Name as SolutionName, s.OrgUnitID as SolutionUnitID, coalesce(nullif(pr.Name, ''), pr.Description) as Period,
  pr.Status as status
from AP_Solution_Performers sp
join AP_Solutions s on s.ID = sp.solution_id and s.ExamType = 0
join ORG_Position_Employee pe on pe.IsPrimary = 1
  and ((sp.FObjectType = 0 and pe.EmID = sp.position_id) or (sp.FObjectType = 1 and pe.PositionID = sp.position_id))
join HM_Employees e on e.EM_ID = pe.EmID and e.Status = 1
join ORG_Position p on p.ID = pe.PositionID
join ORG_Unit u on u.ID = p.UnitID
left join AP_Periods pr on pr.SolutionID = s.ID;

-- The module reports that read the same scheme session: the courses (TRManage/TrainClassReport: a course with its
-- category's name) and the employees' competency levels by unit (CMPManage/CompetencyStatisticReport: Code is the code
-- of the unit of the employee's primary post).
create or replace view v_HR_TrainClassReport as
select c.ID, c.Code, c.Name, c.ClassTypeID, t.Name as ClassTypeName, c.CompetencyID, c.UnitName, c.PlanHours, c.FixedCost,
  c.MinNum, c.ValidBeginDate, c.ValidEndDate
from HR_TR_TrainClass c
left join HR_TR_TrainClassType t on t.ID = c.ClassTypeID;
create or replace view v_HR_CompetencyStatistic as
select ec.EM_ID, ec.CompetencyID, ec.LevelID, u.ID as UnitID, u.Code
from HR_CMP_EmployeeCompetency ec
join ORG_Position_Employee pe on pe.EmID = ec.EM_ID and pe.IsPrimary = 1
join ORG_Position p on p.ID = pe.PositionID
join ORG_Unit u on u.ID = p.UnitID;

-- The applicants of each applied post (V_RECReport_Type0: the interview lists and the applicant report rename the scheme's
-- V_RECReport_Type to it), as InterViewMember_List builds it for the mothball list; the applicant's main diploma is
-- REC_BaseInfo.MainDiplomaCode, the name the recruitment tables give it.
create or replace view V_RECReport_Type0 as
select A.ApplicantID, A.FConnectDate, B.ID as InterviewID, P.Description as AppStatus, B.Status, A.ApplicantName, A.CreateDate,
  A.IdentityTypeCode, A.IDCardID, A.PassportID, I.Description as MainDiploma, D.ID as ActivityID, E.ID as PlanID,
  (extract(year from now()) - extract(year from cast(nullif(A.Birthday, '') as timestamp)))::int as Ages, F.Name as PositionName, F.ID as PositionID,
  F.Code as PositionCode, H.FullName as UnitFullName, H.ID as UnitID, H.Code as UnitCode, J.ID as JobID, J.Name as JobName,
  K.ID as JobCategoryID, B.ApplicantDate as ApplyDate, M.InPositionDate, B.ToPositionDate, B.StartDate, B.CloseDate,
  A.TradeSimilarity, A.PositionSimilarity, B.PenScore as Score, B.InterviewScore, B.ViewTime, B.ViewPlace, A.AllInfor,
  B.FIsDelete, A.UniqueNumber
from REC_BaseInfo A
join REC_InterView B on A.ApplicantID = B.ApplicantID
join ORG_Position F on B.PositionID = F.ID
left join REC_RecruitActivity D on D.ID = B.ActivityID
left join REC_RecruitPlan E on E.ID = D.RecruitPlanID
join ORG_Unit H on F.UnitID = H.ID and H.StatusID = 1
left join REC_Code_Diploma I on I.Code = A.MainDiplomaCode::varchar
left join ORG_Job J on F.JobID = J.ID
left join ORG_JobCategory K on J.JobCategoryID = K.ID
left join HM_Em_WorkInfo M on A.ApplicantID = M.EM_ID
join REC_Code_InterviewStatus P on B.Status = P.Code;

-- The rights the lists ask for (WebUtils.GetPermissionCode), given to the common user's position over 总公司 (推断, as
-- the other areas' rights): dimission and retirement lists, attendance records, leave quotas, competency statistics.
insert into HRMS_Permissions (ID, Name, RightType) values
  ('736FC811-3103-4A42-9392-4A7205DA60A6', '离职职员管理', 1), ('4B4EF567-B65B-4C24-8AD9-D8755DC05558', '离退休职员管理', 1),
  ('F8957A2D-5645-4DFA-96F3-DD16B94125D9', '考勤记录', 1), ('94F5ACA4-3496-4633-B606-37AAA7210BFC', '假期管理', 1),
  ('F24FD5DB-E5E2-43B3-B263-CFA5F802918A', '能力素质统计', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', P.ID from HRMS_Permissions P where P.ID in ('736FC811-3103-4A42-9392-4A7205DA60A6',
    '4B4EF567-B65B-4C24-8AD9-D8755DC05558', 'F8957A2D-5645-4DFA-96F3-DD16B94125D9', '94F5ACA4-3496-4633-B606-37AAA7210BFC',
    'F24FD5DB-E5E2-43B3-B263-CFA5F802918A')
  and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = P.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select R.PositionID, R.RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID in ('736FC811-3103-4A42-9392-4A7205DA60A6',
    '4B4EF567-B65B-4C24-8AD9-D8755DC05558', 'F8957A2D-5645-4DFA-96F3-DD16B94125D9', '94F5ACA4-3496-4633-B606-37AAA7210BFC',
    'F24FD5DB-E5E2-43B3-B263-CFA5F802918A')
  and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);

-- The system default scheme of each report type the menu opens (推断: the fields, order and advanced conditions of
-- the report's filter XML, with no condition): dimission and retirement lists (12 empty advanced fields of their
-- advance pages), attendance records ("status~dates~unit", all empty: every record; the first two fields are the
-- position and unit codes that the list hides), leave quotas ("period~unit": no period, which the list reports) and
-- the employees' appraisal solutions (12 fields "|": employee report, all periods, no position or employee chosen);
-- EmployeeSolutions: no caller gives that list's type (推断).
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-000000000001', null, '默认方案', 'DimissionEmployeeReport', true,
   '<Schema><Select><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="HR_V_Wf_Dimission" sysName="UnitName" showName="离职部门" refTable="" refField="" showField=""/><Field tableName="HR_V_Wf_Dimission" sysName="DimissionDate" showName="离职日期" refTable="" refField="" showField=""/><Field tableName="HECD" sysName="Name" showName="离职原因" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" sort="ASC"/></Order><Advance>~~~~~~~~~~~</Advance><StatMode/><From><FromTable>HR_V_OutOfPosition_Relation</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000002', null, '默认方案', 'RetireEmployeeReport', true,
   '<Schema><Select><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="wfr" sysName="Unit" showName="离退休部门" refTable="" refField="" showField=""/><Field tableName="wfr" sysName="RetireDate" showName="离退休日期" refTable="" refField="" showField=""/><Field tableName="wbr" sysName="Name" showName="离退休类型" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" sort="ASC"/></Order><Advance>~~~~~~~~~~~</Advance><StatMode/><From><FromTable>HR_V_OutOfPosition_Relation</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000003', null, '默认方案', 'YGKQ', true,
   '<Schema><Select><Field tableName="ORG_Position" sysName="Code" showName="职位编码" refTable="" refField="" showField=""/><Field tableName="ORG_Unit" sysName="Code" showName="组织编码" refTable="" refField="" showField=""/><Field tableName="HM_Employees" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="ORG_Unit" sysName="Name" showName="部门" refTable="" refField="" showField=""/><Field tableName="HM_EM_Attendance_Records" sysName="BeginDate" showName="开始日期" refTable="" refField="" showField=""/><Field tableName="HM_EM_Attendance_Records" sysName="EndDate" showName="结束日期" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="HM_Employees" sysName="Name" sort="ASC"/></Order><Advance>~~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000004', null, '默认方案', 'JQGL', true,
   '<Schema><Select><Field tableName="v_Report_WorkInfo" sysName="EmployeeName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_WorkInfo" sysName="UnitName" showName="部门" refTable="" refField="" showField=""/><Field tableName="v_Report_WorkInfo" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="v_Report_WorkInfo" sysName="EmployeeName" sort="ASC"/></Order><Advance>~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000005', null, '默认方案', 'EmployeeSolutions', true,
   '<Schema><Select></Select><Where/><Order></Order><Advance>employeeToSolution||||||all|employee||||</Advance><StatMode/></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The right of the new-employee page (NewEmployee: positions it may fill), given to the common user's position over 总公司
-- (推断, as the lists' rights in 018-report.sql).
insert into HRMS_Permissions (ID, Name, RightType) values ('D6388136-CC5E-43D9-B5A2-393FF0D2D10C', '新建职员', 1) on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID) select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', 'D6388136-CC5E-43D9-B5A2-393FF0D2D10C'
  where not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
    and R.RightID = 'D6388136-CC5E-43D9-B5A2-393FF0D2D10C');
insert into HRMS_PositionRight_Range (PositionID, RightID, Range) select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201',
  'D6388136-CC5E-43D9-B5A2-393FF0D2D10C', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101'
  where not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
    and G.RightID = 'D6388136-CC5E-43D9-B5A2-393FF0D2D10C');
