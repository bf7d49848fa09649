-- Report lists opened from the main menu (web/Default.aspx.cs, with the Type their callers pass): the views their SQL
-- reads, in their plainest form from the columns the pages and the report XML (FilterXmlDoc, BaseOutOfPosition,
-- VocationControlReport) read, the columns of the bills they join, the rights the lists ask for, and one system
-- default filter scheme (PUB_Filter_Schema, schemetype 1) per report type, which SchemaSessionFactory uses when the
-- user has no personal default scheme of the report. Employee status: 1 in service, 2 dimission, 3 retired.

-- Employees with their primary post, unit, job, grade and title (v_Report_StatInfo: every employee; v_Report_WorkInfo:
-- those in service); TopDiploma: the code of his main diploma, as V_HM_EM_TOPDiplomaDetail finds it.
create or replace view v_Report_StatInfo as
select e.EM_ID, e.Name as EmployeeName,
  (select d.Diploma from HM_EM_Diploma_Degree d join HM_EM_Diploma_Code c on c.ID = d.Diploma
     where d.EM_ID = e.EM_ID and d.IsDefaultSingletonValue limit 1) as TopDiploma,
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
-- and the retirement bill's type (Wf_biz_RetireType), reason and unit name.
alter table Wf_biz_DimissionInfo add column if not exists DimissionType varchar(100), add column if not exists UnitName varchar(200);
create or replace view HR_V_Wf_Dimission as
select d.ID, d.EM_ID, d.DimissionDate, d.Reason, d.DimissionType, d.UnitName, m.OutOfPositionType
from Wf_biz_DimissionInfo d
left join HM_EM_OutOfPositionManageUnit m on m.ProcessID = d.ID and m.IsCurStatus = 1;
create table if not exists Wf_biz_RetireType (ID uuid primary key, Name varchar(100));
alter table Wf_biz_RetireInfo add column if not exists typeid uuid, add column if not exists RetireReason uuid,
  add column if not exists Unit varchar(200);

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
-- the report's filter XML, with no condition): dimission and retirement lists (the six statistics fields and seven
-- advanced fields their statistics and advance pages read back, empty), attendance records ("status~dates~unit", all empty: every record; the first two fields are the
-- position and unit codes that the list hides), leave quotas ("period~unit": no period, which the list reports) and
-- the employees' appraisal solutions (12 fields "|": employee report, all periods, no position or employee chosen);
-- EmployeeSolutions: no caller gives that list's type (推断).
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-000000000001', null, '默认方案', 'DimissionEmployeeReport', true,
   '<Schema><Select><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="HR_V_Wf_Dimission" sysName="UnitName" showName="离职部门" refTable="" refField="" showField=""/><Field tableName="HR_V_Wf_Dimission" sysName="DimissionDate" showName="离职日期" refTable="" refField="" showField=""/><Field tableName="HECD" sysName="Name" showName="离职原因" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" sort="ASC"/></Order><Advance>~~~~~~</Advance><StatMode>~~~~~</StatMode><From><FromTable>HR_V_OutOfPosition_Relation</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000002', null, '默认方案', 'RetireEmployeeReport', true,
   '<Schema><Select><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="wfr" sysName="Unit" showName="离退休部门" refTable="" refField="" showField=""/><Field tableName="wfr" sysName="RetireDate" showName="离退休日期" refTable="" refField="" showField=""/><Field tableName="wbr" sysName="Name" showName="离退休类型" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" sort="ASC"/></Order><Advance>~~~~~~</Advance><StatMode>~~~~~</StatMode><From><FromTable>HR_V_OutOfPosition_Relation</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000003', null, '默认方案', 'YGKQ', true,
   '<Schema><Select><Field tableName="ORG_Position" sysName="Code" showName="职位编码" refTable="" refField="" showField=""/><Field tableName="ORG_Unit" sysName="Code" showName="组织编码" refTable="" refField="" showField=""/><Field tableName="HM_Employees" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="ORG_Unit" sysName="Name" showName="部门" refTable="" refField="" showField=""/><Field tableName="HM_EM_Attendance_Records" sysName="BeginDate" showName="开始日期" refTable="" refField="" showField=""/><Field tableName="HM_EM_Attendance_Records" sysName="EndDate" showName="结束日期" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="HM_Employees" sysName="Name" sort="ASC"/></Order><Advance>~~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000004', null, '默认方案', 'JQGL', true,
   '<Schema><Select><Field tableName="v_Report_WorkInfo" sysName="EmployeeName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_WorkInfo" sysName="UnitName" showName="部门" refTable="" refField="" showField=""/><Field tableName="v_Report_WorkInfo" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="v_Report_WorkInfo" sysName="EmployeeName" sort="ASC"/></Order><Advance>~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000005', null, '默认方案', 'EmployeeSolutions', true,
   '<Schema><Select></Select><Where/><Order></Order><Advance>employeeToSolution||||||all|employee||||</Advance><StatMode/></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The applicants of each recruitment phase (V_RECReport_Type1: RecruitReport renames the scheme's V_RECReport_Type to it
-- when its advanced filter counts by phase): the phases that senior applicants are put in on a post
-- (REC_TRM_PositionPhase), with the columns of V_RECReport_Type0; the phase's creation is its apply date.
create or replace view V_RECReport_Type1 as
select A.ApplicantID, A.FConnectDate, B.ID as PositionPhaseID, B.PhaseTypeID, T.Name as PhaseTypeName, B.Status, A.ApplicantName,
  A.CreateDate, A.IdentityTypeCode, A.IDCardID, A.PassportID, I.Description as MainDiploma,
  (extract(year from now()) - extract(year from cast(nullif(A.Birthday, '') as timestamp)))::int as Ages, F.Name as PositionName, F.ID as PositionID,
  F.Code as PositionCode, H.FullName as UnitFullName, H.ID as UnitID, H.Code as UnitCode, J.ID as JobID, J.Name as JobName,
  K.ID as JobCategoryID, B.CreateDate as ApplyDate, M.InPositionDate, A.TradeSimilarity, A.PositionSimilarity, A.AllInfor, A.UniqueNumber
from REC_BaseInfo A
join REC_TRM_PositionPhase B on A.ApplicantID = B.ApplicantID
join ORG_Position F on B.PositionID = F.ID
join ORG_Unit H on F.UnitID = H.ID and H.StatusID = 1
left join REC_TRM_PhaseType T on T.ID = B.PhaseTypeID
left join REC_Code_Diploma I on I.Code = A.MainDiplomaCode::varchar
left join ORG_Job J on F.JobID = J.ID
left join ORG_JobCategory K on J.JobCategoryID = K.ID
left join HM_Em_WorkInfo M on A.ApplicantID = M.EM_ID;

-- The senior applicants (PersonalCategory 1, as the phase pages read them) with each post and phase they are in, and
-- once without a phase when they are in none (TRMPhaseList, TRMPositionSet, TRM_PhasePush: v_Report_TRMInfo).
create or replace view v_Report_TRMInfo as
select A.ApplicantID, A.ApplicantName, A.CreateDate, I.Description as MainDiploma,
  (extract(year from now()) - extract(year from cast(nullif(A.Birthday, '') as timestamp)))::int as Ages,
  B.ID as PositionPhaseID, B.PhaseTypeID, T.Name as PhaseTypeName, F.ID as PositionID, F.Name as PositionName, F.Code as PositionCode,
  H.FullName as UnitFullName, H.Code as UnitCode
from REC_BaseInfo A
left join REC_TRM_PositionPhase B on B.ApplicantID = A.ApplicantID
left join REC_TRM_PhaseType T on T.ID = B.PhaseTypeID
left join ORG_Position F on F.ID = B.PositionID
left join ORG_Unit H on H.ID = F.UnitID
left join REC_Code_Diploma I on I.Code = A.MainDiplomaCode::varchar
where A.PersonalCategory = 1;

-- The training requirements (TrainRequirementReport): a unit's requirement (部门申请, or 需求征集 when it answers a
-- training notice) and an employee's application (个人申请), with the unit whose code the list filters by (the
-- requirement's unit, the primary post's unit of the applicant, Sender) and their status as the list names it (推断: not submitted
-- 未审核, submitted 已审核; an application under approval 审批中).
create or replace view v_HR_RequirementReport as
select R.ID as ApplicationID, case when R.NoticeID is null then '部门申请' else '需求征集' end as Type, R.Name, R.ClassName,
  U.Name as UnitName, U.Code as UnitCode, O.Name as ApplicantName, R.ApplyDate, R.BeginDate, R.EndDate, R.PartNum,
  case when R.Status = 0 then '未审核' else '已审核' end as StatusShowed
from HR_TR_TrainRequirement R
left join ORG_Unit U on U.ID = R.ApplyOrgUnit
left join HM_Employees O on O.EM_ID = R.OperaterID
union all
select A.ID, '个人申请', A.Name, A.ClassName, U.Name, U.Code, O.Name, A.ApplyDate, A.StartDate, A.EndDate, 1,
  case A.Status when 0 then '未审核' when 1 then '审批中' else '已审核' end
from HR_TR_TrainApplication A
left join HM_Employees O on O.EM_ID = A.Sender
left join ORG_Position_Employee PE on PE.EmID = A.Sender and PE.IsPrimary = 1
left join ORG_Position P on P.ID = PE.PositionID
left join ORG_Unit U on U.ID = P.UnitID;

-- The training reports: the classes of each activity with what their summary records (TrainActivityClassReport:
-- v_HR_TrainActivityClass; UCode is the code of the activity's unit, the class's 课程性质 and 培训类别 codes and names
-- come from its course, with no translated names: the code tables hold one), the channels with their teachers
-- (TrainChannelTeacherReport: v_HR_TrainChannelTeacher, ID the channel's), and the employees' training records
-- (TrainNoteReport, EmpTrainNote: v_HR_EmpTrainNoteReport, with the employee's post and the columns of
-- v_Report_StatInfo; UCode is the code of his primary post's unit; NoteStatus is named by HR_TR_Code_NoteStatus, whose
-- Code is the number (推断); AttendanceRate is the real times in percent of the required times).
create or replace view v_HR_TrainActivityClass as
select AC.ActivityID, AC.ClassID, A.Code as ActivityCode, A.Name as ActivityName, A.RunStatus, U.Code as UCode, U.Name as UnitName,
  C.Code as ClassCode, coalesce(C.Name, AC.ClassName) as ClassName, CT.Code as ClassTypeCode, CT.Description as ClassTypeName,
  CT.Description as ClassTypeName_CHT, CT.Description as ClassTypeName_EN, TT.Code as TrainTypeCode, TT.Description as TrainTypeName,
  TT.Description as TrainTypeName_CHT, TT.Description as TrainTypeName_EN, AC.TrainPlace, AC.PlanStartDate, AC.PlanEndDate, AC.PlanHours,
  AC.Budget, S.RealBeginDate, S.RealEndDate, S.RealHours, S.RealCost,
  (select count(*) from HR_TR_EmpTrainNote N where N.ActivityID = AC.ActivityID and N.ClassID = AC.ClassID)::int as EmpCount
from HR_TR_TrainActivityClass AC
join HR_TR_TrainActivity A on A.ID = AC.ActivityID
left join ORG_Unit U on U.ID = A.UnitID
left join HR_TR_TrainClass C on C.ID = AC.ClassID
left join HR_TR_Code_ClassType CT on CT.ID = coalesce(C.BaseTypeID, AC.BaseTypeID)
left join HR_TR_Code_TrainType TT on TT.ID = coalesce(C.BaseTrainClassID, AC.BaseTrainClassID)
left join HR_TR_ClassSummary S on S.ActivityClassID = AC.ID;

create or replace view v_HR_TrainChannelTeacher as
select C.ID, C.Name, CT.Name as ChannelTypeName, C.ContactWay, C.Province, C.City, C.Cost, T.ID as TeacherID, T.Code as TeacherCode,
  T.Name as TeacherName, L.Description as TeacherLevel, T.Cost as TeacherCost, T.Scores
from HR_TR_TrainChannel C
left join HR_TR_Code_ChannelType CT on CT.ID = C.ChannelType
left join HR_TR_TrainTeacher T on T.ChannelID = C.ID
left join HR_TR_Code_TeacherLevel L on L.ID = T.TeacherLevelID;

create or replace view v_HR_EmpTrainNoteReport as
select N.ID as Id, N.EmployeeID, N.EmployeeID as EM_ID, E.Name as EmployeeName, E.Code as EmployeeCode, E.EmploymentType as EmpType,
  U.ID as UnitID, U.Code as UCode, U.Name as UnitName, U.FullName as FullUnitName, P.ID as PositionID, P.Name as PositionName,
  SI.JobName, SI.JobCatergory, SI.JobGrade, (select SP.Name from HM_EM_Speciality SP where SP.ID = SI.SpecialityCode) as Speciality, SI.Age,
  SI.SpecialityCatergory, SI.SpecialityLevel, SI.TopDiploma, N.ActivityID, A.Name as ActivityName, A.RunStatus as ActivityStatus,
  N.ClassID, C.Code as ClassCode, coalesce(C.Name, AC.ClassName) as ClassName, C.ClassTypeID as ClassCategoryID,
  K.Code as ClassCategoryCode, K.Name as ClassCategoryName, CT.Code as ClassTypeCode, CT.Description as ClassTypeName,
  CT.Description as ClassTypeName_CHT, CT.Description as ClassTypeName_EN, TT.Code as TrainTypeCode, TT.Description as TrainTypeName,
  TT.Description as TrainTypeName_CHT, TT.Description as TrainTypeName_EN, T.Code as TeacherCode, T.Name as TeacherName,
  CH.Name as ChannelName, CHT.Name as ChannelTypeName, coalesce(N.TrainPlace, AC.TrainPlace) as trainplace,
  coalesce(NS.Description, N.NoteStatus::varchar) as NoteStatus, AC.PlanStartDate, AC.PlanEndDate, N.StartDate, N.EndDate, N.ClassHours,
  N.ExamPaperName, N.FIsPass as IsPass, X.GradeCode as ExamDescription, coalesce(X.Mark, N.ExamPoint) as Mark, N.TrainCost, N.HasAttended,
  N.RequireTimes, N.RealTimes, case when N.RequireTimes > 0 then round(N.RealTimes * 100.0 / N.RequireTimes, 2) end as AttendanceRate,
  N.FIsClassHasContract as IsContract, N.FIsClassHasCertificate as IsCertificate,
  case when N.ContractID is null then 0 else 1 end as emphascontract, case when N.CertificateID is null then 0 else 1 end as emphascertificate,
  N.TeacherCost, N.MaterialCost, N.PlaceCost, N.MachineCost, N.StationeryCost, N.BusinessCost, N.EateryCost, N.OtherCost
from HR_TR_EmpTrainNote N
join HM_Employees E on E.EM_ID = N.EmployeeID
left join v_Report_StatInfo SI on SI.EM_ID = N.EmployeeID
left join ORG_Position_Employee PE on PE.EmID = N.EmployeeID and PE.IsPrimary = 1
left join ORG_Position P on P.ID = PE.PositionID
left join ORG_Unit U on U.ID = P.UnitID
left join HR_TR_TrainActivity A on A.ID = N.ActivityID
left join HR_TR_TrainActivityClass AC on AC.ActivityID = N.ActivityID and AC.ClassID = N.ClassID
left join HR_TR_TrainClass C on C.ID = N.ClassID
left join HR_TR_TrainClassType K on K.ID = C.ClassTypeID
left join HR_TR_Code_ClassType CT on CT.ID = coalesce(C.BaseTypeID, N.BaseTypeID)
left join HR_TR_Code_TrainType TT on TT.ID = coalesce(C.BaseTrainClassID, N.BaseTrainClassID)
left join HR_TR_TrainTeacher T on T.ID = N.TeacherID
left join HR_TR_TrainChannel CH on CH.ID = N.ChannelID
left join HR_TR_Code_ChannelType CHT on CHT.ID = CH.ChannelType
left join HR_TR_Code_NoteStatus NS on NS.Code = N.NoteStatus::varchar
left join HR_TR_ExamClass X on X.ID = N.ExamClassID;

-- The competency details (CMPManage/CompetencyDetailReport: v_HR_CompetencyDetailReport): each competency level of an
-- employee, with his primary post (PID, PCode) and unit (UCode), the level that post requires of the competency
-- (CompetencyPositionID is then the post) and the degree of match that the competency's rules give the two levels.
create or replace view v_HR_CompetencyDetailReport as
select EC.ID as Id, EC.EM_ID, E.Code as EmpCode, E.Name as EmpName, U.Code as UCode, U.Name as UnitName, P.ID as PID, P.Code as PCode,
  P.Name as PositionName, EC.CompetencyID, C.Code as CompetencyCode, C.Content as CompetencyName, RL.Name as RealLevelName,
  PC.PositionID as CompetencyPositionID, QL.Name as RequireLevelName, R.MatchID, M.Name as MatchName
from HR_CMP_EmployeeCompetency EC
join HM_Employees E on E.EM_ID = EC.EM_ID
join ORG_Position_Employee PE on PE.EmID = EC.EM_ID and PE.IsPrimary = 1
join ORG_Position P on P.ID = PE.PositionID
join ORG_Unit U on U.ID = P.UnitID
join HR_CMP_Competency C on C.ID = EC.CompetencyID
left join HR_CMP_CompetencyLevel RL on RL.ID = EC.LevelID
left join HR_CMP_PositionCompetency PC on PC.PositionID = P.ID and PC.CompetencyID = EC.CompetencyID
left join HR_CMP_CompetencyLevel QL on QL.ID = PC.LevelID
left join HR_CMP_CompetencyRule R on R.CompetencyID = EC.CompetencyID and R.CompetencyLevelID = PC.LevelID and R.RealLevelID = EC.LevelID
left join HR_CMP_Match M on M.ID = R.MatchID;

-- The system default scheme of each module report list (推断, as those above: the fields that the list's given SQL
-- and its totals row need, no condition, and advanced conditions of its advance page that choose nothing; RecruitReport
-- counts applicants of posts applied from 1900-01-01 to 2099-12-31 and TrainRequirementReport takes those applied from
-- 1900-01-01, as their lists fail or build a broken condition without a date), under the Type that its callers use (FilterXmlDoc:
-- RecruitReport, TRMReport for TRMPhaseList, TrainningNoteReport for TrainNoteReport) or, where no caller gives one, the
-- page's name.
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-000000000006', null, '默认方案', 'RecruitReport', true,
   '<Schema><Select><Field tableName="V_RECReport_Type" sysName="PositionName" showName="应聘职位名称" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="UnitFullName" showName="应聘公司部门" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="ApplyDate" showName="应聘日期" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>0|1900-01-01|2099-12-31|||||||||||||0|||||||||||||||||||</Advance><StatMode/><From><FromTable>V_RECReport_Type</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000007', null, '默认方案', 'TRMReport', true,
   '<Schema><Select><Field tableName="v_Report_TRMInfo" sysName="ApplicantName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_TRMInfo" sysName="MainDiploma" showName="最高学历" refTable="" refField="" showField=""/><Field tableName="v_Report_TRMInfo" sysName="PositionName" showName="应聘职位名称" refTable="" refField="" showField=""/><Field tableName="v_Report_TRMInfo" sysName="PhaseTypeName" showName="招聘阶段" refTable="" refField="" showField=""/><Field tableName="v_Report_TRMInfo" sysName="UnitFullName" showName="应聘公司部门" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>0~~~~~~~~~1</Advance><StatMode/><From><FromTable>v_Report_TRMInfo</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000008', null, '默认方案', 'TrainRequirementReport', true,
   '<Schema><Select><Field tableName="v_HR_RequirementReport" sysName="Name" showName="名称" refTable="" refField="" showField=""/><Field tableName="v_HR_RequirementReport" sysName="PartNum" showName="参加人数" refTable="" refField="" showField=""/><Field tableName="v_HR_RequirementReport" sysName="UnitName" showName="申请部门" refTable="" refField="" showField=""/><Field tableName="v_HR_RequirementReport" sysName="ApplyDate" showName="申请日期" refTable="" refField="" showField=""/><Field tableName="v_HR_RequirementReport" sysName="StatusShowed" showName="状态" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>||1900-01-01|||||</Advance><StatMode/><From><FromTable>v_HR_RequirementReport</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000009', null, '默认方案', 'TrainClassReport', true,
   '<Schema><Select><Field tableName="v_HR_TrainClassReport" sysName="Code" showName="课程编号" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainClassReport" sysName="Name" showName="课程名称" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainClassReport" sysName="ClassTypeName" showName="课程类别" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainClassReport" sysName="PlanHours" showName="计划学时" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainClassReport" sysName="FixedCost" showName="固定费用" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~</Advance><StatMode/><From><FromTable>v_HR_TrainClassReport</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000010', null, '默认方案', 'TrainActivityClassReport', true,
   '<Schema><Select><Field tableName="v_HR_TrainActivityClass" sysName="ActivityName" showName="培训活动" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainActivityClass" sysName="ClassName" showName="课程名称" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainActivityClass" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainActivityClass" sysName="PlanStartDate" showName="计划开课时间" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainActivityClass" sysName="PlanHours" showName="计划学时" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainActivityClass" sysName="RealHours" showName="实际学时" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainActivityClass" sysName="RealCost" showName="实际费用" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainActivityClass" sysName="EmpCount" showName="参训人数" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>activity~~~~</Advance><StatMode/><From><FromTable>v_HR_TrainActivityClass</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000011', null, '默认方案', 'TrainChannelTeacherReport', true,
   '<Schema><Select><Field tableName="v_HR_TrainChannelTeacher" sysName="Name" showName="渠道名称" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainChannelTeacher" sysName="ChannelTypeName" showName="渠道类型" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainChannelTeacher" sysName="TeacherName" showName="讲师姓名" refTable="" refField="" showField=""/><Field tableName="v_HR_TrainChannelTeacher" sysName="TeacherCost" showName="讲师费用" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>channel~;~;</Advance><StatMode/><From><FromTable>v_HR_TrainChannelTeacher</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000012', null, '默认方案', 'TrainningNoteReport', true,
   '<Schema><Select><Field tableName="v_HR_EmpTrainNoteReport" sysName="EmployeeName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_HR_EmpTrainNoteReport" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_HR_EmpTrainNoteReport" sysName="ClassName" showName="课程名称" refTable="" refField="" showField=""/><Field tableName="v_HR_EmpTrainNoteReport" sysName="ActivityName" showName="培训活动名称" refTable="" refField="" showField=""/><Field tableName="v_HR_EmpTrainNoteReport" sysName="StartDate" showName="实际开课时间" refTable="" refField="" showField=""/><Field tableName="v_HR_EmpTrainNoteReport" sysName="ClassHours" showName="课时" refTable="" refField="" showField=""/><Field tableName="v_HR_EmpTrainNoteReport" sysName="TrainCost" showName="培训费用合计" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>unit~~~~~~~~~</Advance><StatMode/><From><FromTable>v_HR_EmpTrainNoteReport</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000013', null, '默认方案', 'CompetencyDetailReport', true,
   '<Schema><Select><Field tableName="v_HR_CompetencyDetailReport" sysName="EmpName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyDetailReport" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyDetailReport" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyDetailReport" sysName="CompetencyName" showName="素质指标" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyDetailReport" sysName="RealLevelName" showName="实际级别" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyDetailReport" sysName="RequireLevelName" showName="要求级别" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyDetailReport" sysName="MatchName" showName="符合度" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~</Advance><StatMode/><From><FromTable>v_HR_CompetencyDetailReport</FromTable></From></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The appraisal report lists (007 Appraisal; AppraisalResultOrgUnitReport and PositionFinishDetailReport aside), from the
-- columns their given SQL reads. A performer is an employee (ExamType 0: his primary post, its unit and code) or a unit
-- (ExamType 1: EmpID is the unit, PCode its code). The results (v_Report_Appraisal) are the gathered results of a period
-- (AP_Gather) with their solution, ranking (AP_SortResult of a ranking AP_SortSolution: SortSolutionId, FSortSequence), appeals
-- and revision; IsUseKPICategory is the solution's KPICategoryAndSendType, as the result list of the facade reads it
-- (AppraisalResultReport lists the solutions of 4, 公式计算/直接录入: 推断); PrincipalName is the unit manager the solution names
-- for the performer (AP_Solution_Employee FType 0); IsAppraised 1 once the period is completed (推断), CurrentPeriod the period's
-- name and dates, EditRangeString the revision the solution allows (推断: 0 none, 1 free, 2 min~max, 3 ±range).
create or replace view v_Report_Appraisal as
select G.ID as Id, G.EmpID, G.PeriodID, P.FGatherPeriodID as FGatherPeriodId, coalesce(U.Name, OU.Name) as OrgName,
  coalesce(U.FullName, OU.FullName) as OrgFullName, PO.Name as PosName, coalesce(E.Name, OU.Name) as Name,
  (select ME.Name from AP_Solution_Performers SP join AP_Solution_Employee SE on SE.FPerformerID = SP.id and SE.FType = 0
     join HM_Employees ME on ME.EM_ID = SE.EM_ID where SP.solution_id = S.ID and SP.position_id = G.EmpID limit 1) as PrincipalName,
  S.Name as SolutionName, S.ID as SolutionID, S.ExamType, S.KPICategoryAndSendType as IsUseKPICategory,
  case when P.Status >= 3 then 1 else 0 end as IsAppraised,
  P.Name || ' [' || coalesce(to_char(P.ValidFrom, 'YYYY-MM-DD'), '') || ' - ' || coalesce(to_char(P.ValidTo, 'YYYY-MM-DD'), '') || ']' as CurrentPeriod,
  G.ObjectiveScore, round(G.ObjectiveWeight * 100, 2) || '%' as ObjectiveWeightString, G.SurveyScore,
  round(G.SurveyWeight * 100, 2) || '%' as SurveyWeightString, G.TotalScore, G.TotalEditScore, SR.FSortID as SortSolutionId,
  SS.FSortName, SR.FSortNo as FSortSequence, G.AppraiseLevel as ConvertResult, S.IsEditTotalScore,
  case S.EditTotalScoreType when 1 then '不限' when 2 then S.EditMin || '~' || S.EditMax when 3 then '±' || S.EditRange else '' end as EditRangeString,
  S.MaxScore, G.IsAuditing, case when G.FSortResultID is null then 0 else 1 end as IsReference, G.AuditDate as AuditingDate,
  G.Auditor as AuditorName, G.AuditorPosition, G.AuditorOrgUnit as AuditorOrgFullName, G.EditReason, G.Editor as FEditor,
  G.EditDate as FEditDate, P.Name as PeriodName, G.ObjectiveWeight, G.SurveyWeight, S.EditRange, coalesce(PO.Code, OU.Code) as PCode,
  (select count(*) from AP_Appeal A where A.FPerformerID = G.EmpID and A.FPeriodID = G.PeriodID)::int as AppealRecordCount,
  case when exists (select 1 from AP_Appeal A where A.FPerformerID = G.EmpID and A.FPeriodID = G.PeriodID) then '已申诉' else '' end as AppealStatus
from AP_Gather G
join AP_Periods P on P.ID = G.PeriodID
join AP_Solutions S on S.ID = P.SolutionID
left join HM_Employees E on E.EM_ID = G.EmpID
left join ORG_Position_Employee PE on PE.EmID = G.EmpID and PE.IsPrimary = 1
left join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID
left join ORG_Unit OU on OU.ID = G.EmpID
left join AP_SortResult SR on SR.FID = G.FSortResultID
left join AP_SortSolution SS on SS.FID = SR.FSortID;

-- The progress of each performer of a solution in each of its periods (ProcessControlReport: v_Report_Appraisal_Process): the
-- performers that the solution names (an employee, the holders of a post, a unit: FObjectType 0, 1, 2), the weight of their
-- objectives, the state of their objective appraisal (AP_Objective_ProcInsts, 未启动 without one) and of their 360° checks
-- (checks scored of checks sent: 推断), and what was gathered.
create or replace view v_Report_Appraisal_Process as
select md5(P.ID::text || X.EmpID::text)::uuid as ID, coalesce(U.Name, OU.Name) as OrgName, coalesce(U.FullName, OU.FullName) as OrgFullName,
  coalesce(U.ID, OU.ID) as OrgUnitID, PO.Name as PosName, coalesce(E.Name, OU.Name) as Name,
  (select ME.Name from AP_Solution_Employee SE join HM_Employees ME on ME.EM_ID = SE.EM_ID where SE.FPerformerID = X.PerformerID and SE.FType = 0 limit 1) as PrincipalName,
  case when P.Status >= 3 then 1 else 0 end as IsAppraised,
  P.Name || ' [' || coalesce(to_char(P.ValidFrom, 'YYYY-MM-DD'), '') || ' - ' || coalesce(to_char(P.ValidTo, 'YYYY-MM-DD'), '') || ']' as CurrentPeriod,
  (select coalesce(sum(O.Weight), 0) from AP_Objective O where O.PerformerID = X.EmpID and O.PeriodID = P.ID and O.FParentID is null) as ObjectiveWeightSum,
  case PI.Status when 0 then '打回' when 1 then '已提交' when 2 then '进行中' when 3 then '已完成' when 4 then '未完成' else '未启动' end as ObjectiveStatus,
  (select count(*) filter (where C.Status = 1) || '/' || count(*) from AP_Survey_EmpMain M join AP_Survey_EmpDetail D on D.MainID = M.ID
     join AP_Survey_EmpCheckMain C on C.EmpDetailID = D.ID where M.PeriodID = P.ID and M.EmpID = X.EmpID) as SurveyStatus,
  S.Name as SolutionName, G.ObjectiveScore as TargetScore, G.SurveyScore, G.TotalScore, X.EmpID, G.AppraiseLevel, P.ID as PeriodID,
  P.FGatherPeriodID, P.Name as PeriodName, S.ID as SolutionID, S.ExamType, coalesce(PO.Code, OU.Code) as PCode
from (select SP.id as PerformerID, SP.solution_id, coalesce(H.EmID, SP.position_id) as EmpID
      from AP_Solution_Performers SP
      left join ORG_Position_Employee H on SP.FObjectType = 1 and H.PositionID = SP.position_id and H.IsPrimary = 1) X
join AP_Solutions S on S.ID = X.solution_id
join AP_Periods P on P.SolutionID = S.ID
left join AP_Objective_ProcInsts PI on PI.EmpID = X.EmpID and PI.PeriodID = P.ID
left join AP_Gather G on G.EmpID = X.EmpID and G.PeriodID = P.ID
left join HM_Employees E on E.EM_ID = X.EmpID
left join ORG_Position_Employee PE on PE.EmID = X.EmpID and PE.IsPrimary = 1
left join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID
left join ORG_Unit OU on OU.ID = X.EmpID;

-- The business data of the performers (ActualDetailList): each detail row (AP_ActualDetail, its item values in its own
-- columns) with its business type and period; v_Report_ActualDetail the employees' (ExamType 0: unit, post and name of the
-- primary post, UCode its unit's code), HR_V_AP_Report_ActualUnitDetail the units' (ExamType 1: UnitName, PositionName the unit's
-- full name and EmpName its principal, as the filter's unit captions name them).
create or replace view v_Report_ActualDetail as
select D.ID as Id, D.EmpID as EM_ID, D.BusiTypeID, E.Name as EmpName, AP.Name as PeriodName, U.Name as UnitName, PO.Name as PositionName,
  B.Name as BusiTypeName, AP.ValidFrom, AP.ValidTo, D.PeriodID as ActualPeriodID, U.Code as UCode
from AP_ActualDetail D
join HM_Employees E on E.EM_ID = D.EmpID
left join AP_ActualPeriod AP on AP.ID = D.PeriodID
left join AP_BusiType B on B.ID = D.BusiTypeID
left join ORG_Position_Employee PE on PE.EmID = D.EmpID and PE.IsPrimary = 1
left join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID
where D.ExamType = 0;
create or replace view HR_V_AP_Report_ActualUnitDetail as
select D.ID as Id, D.EmpID as EM_ID, D.BusiTypeID,
  (select PE2.Name from ORG_Position PP join ORG_Position_Employee PPE on PPE.PositionID = PP.ID join HM_Employees PE2 on PE2.EM_ID = PPE.EmID
   where PP.UnitID = U.ID and PP.IsPrincipal = 1 and PP.IsDelete = 0 limit 1) as EmpName,
  AP.Name as PeriodName, U.Name as UnitName, U.FullName as PositionName, B.Name as BusiTypeName, AP.ValidFrom, AP.ValidTo,
  D.PeriodID as ActualPeriodID, U.Code as UCode
from AP_ActualDetail D
join ORG_Unit U on U.ID = D.EmpID
left join AP_ActualPeriod AP on AP.ID = D.PeriodID
left join AP_BusiType B on B.ID = D.BusiTypeID
where D.ExamType = 1;

-- The objectives of the performers (ObjectiveReport: v_Report_Objective of employees, HR_V_Report_Objective_Unit of units), with
-- their performer's unit (UName, UCode), post (PName, PCode), name and state, category, importance, sender (AP_Objective.SenderID),
-- the weight as the solution weighs objectives (a share in %, or a score: 推断), and their period's solution and gather period.
create or replace view v_Report_Objective as
select O.ID as Id, O.FParentID as FParentId, O.FLevel, O.Code, U.Name as UName, U.Code as UCode, PO.Name as PName, PO.Code as PCode,
  E.Name as EName, C.Name as ObjectiveCategoryName, O.Content, O.Comment, O.ValidFrom, O.ValidTo, O.Remark as FRemark,
  case when S.ObjectiveWeightType = 1 then round(O.Weight, 2)::varchar else round(O.Weight, 2) || '%' end as WeightString,
  ES.Name as EssentialityName, SE.Name as DoSenderName, O.Appraiser as FAppraiser,
  case when O.IsSendDown then '是' else '否' end as IsSendDownString, case when O.IsAppraisal then '是' else '否' end as IsAppraisalString,
  case E.Status when 1 then '在职' when 2 then '离职' when 3 then '离退休' else '' end as EmpStatus,
  O.PerformerID, S.ExamType, S.ID as SolutionID, O.PeriodID, P.FGatherPeriodID as GatherPeriodID
from AP_Objective O
join HM_Employees E on E.EM_ID = O.PerformerID
join AP_Periods P on P.ID = O.PeriodID
join AP_Solutions S on S.ID = P.SolutionID
left join ORG_Position_Employee PE on PE.EmID = O.PerformerID and PE.IsPrimary = 1
left join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID
left join AP_KPICategory C on C.ID = O.ObjectiveCategoryID
left join AP_Essentiality ES on ES.ID = O.EssentialityId
left join HM_Employees SE on SE.EM_ID = O.SenderID;
create or replace view HR_V_Report_Objective_Unit as
select O.ID as Id, O.FParentID as FParentId, O.FLevel, O.Code, U.Name as UName, U.Code as UCode, U.FullName as PName, U.Code as PCode,
  U.Name as EName, C.Name as ObjectiveCategoryName, O.Content, O.Comment, O.ValidFrom, O.ValidTo, O.Remark as FRemark,
  case when S.ObjectiveWeightType = 1 then round(O.Weight, 2)::varchar else round(O.Weight, 2) || '%' end as WeightString,
  ES.Name as EssentialityName, SE.Name as DoSenderName, O.Appraiser as FAppraiser,
  case when O.IsSendDown then '是' else '否' end as IsSendDownString, case when O.IsAppraisal then '是' else '否' end as IsAppraisalString,
  '' as EmpStatus, O.PerformerID, S.ExamType, S.ID as SolutionID, O.PeriodID, P.FGatherPeriodID as GatherPeriodID
from AP_Objective O
join ORG_Unit U on U.ID = O.PerformerID
join AP_Periods P on P.ID = O.PeriodID
join AP_Solutions S on S.ID = P.SolutionID
left join AP_KPICategory C on C.ID = O.ObjectiveCategoryID
left join AP_Essentiality ES on ES.ID = O.EssentialityId
left join HM_Employees SE on SE.EM_ID = O.SenderID;

-- The appraised objectives of the employees (ObjectiveDetailReport: V_Report_ObjectiveDetail; EmployeeDutyDetailReport:
-- V_Report_EmployeeDutyDetail, the objectives taken from the post's duties, AP_Objective.DutyID): an objective's point is the
-- average of what the scoring steps gave it, weighed by the steps' weights (推断), its finish degree that point in percent of the
-- solution's top score (SolutionScore), ObjectiveTotal the objective score gathered for the performer in the period.
create or replace view V_Report_ObjectiveDetail as
select O.PerformerID as EM_ID, O.PeriodID, S.MaxScore as SolutionScore, coalesce(G.ObjectiveScore, 0) as ObjectiveTotal, U.Code as UCode,
  O.ID as ObjectiveID, U.Name as UnitName, PO.Name as PositionName, E.Code as EmpCode, E.Name as EmpName, S.Name as SolutionName,
  P.Name as PeriodName, O.Code as ObjectiveCode, O.Content as ObjectiveContent, O.Weight as ObjectiveWeightValue, X.Point as ObjectivePoint,
  case when S.MaxScore > 0 then round(X.Point * 100 / S.MaxScore, 2) else 0 end as ObjectiveFinishDegree
from AP_Objective O
join (select D.ObjectiveID, round(sum(D.Point * A.ActivityWeight) / nullif(sum(A.ActivityWeight), 0), 2) as Point
      from AP_Objective_DetailData D join AP_Objective_Activities A on A.ID = D.ActivityInstID where D.Point is not null group by D.ObjectiveID) X
  on X.ObjectiveID = O.ID
join HM_Employees E on E.EM_ID = O.PerformerID
join AP_Periods P on P.ID = O.PeriodID
join AP_Solutions S on S.ID = P.SolutionID
left join AP_Gather G on G.EmpID = O.PerformerID and G.PeriodID = O.PeriodID
left join ORG_Position_Employee PE on PE.EmID = O.PerformerID and PE.IsPrimary = 1
left join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID;
create or replace view V_Report_EmployeeDutyDetail as
select O.PerformerID as EM_ID, O.PeriodID, U.Code as UCode, U.Name as UnitName, PO.Name as PositionName, E.Name as EmpName,
  P.Name as PeriodName, O.Content as DutyContent, round(O.Weight, 2) || '%' as DutyWeight,
  case when S.MaxScore > 0 then round(coalesce(X.Point, 0) * 100 / S.MaxScore, 2) else 0 end || '%' as DutyFinishDegree
from AP_Objective O
left join (select D.ObjectiveID, sum(D.Point * A.ActivityWeight) / nullif(sum(A.ActivityWeight), 0) as Point
      from AP_Objective_DetailData D join AP_Objective_Activities A on A.ID = D.ActivityInstID where D.Point is not null group by D.ObjectiveID) X
  on X.ObjectiveID = O.ID
join HM_Employees E on E.EM_ID = O.PerformerID
join AP_Periods P on P.ID = O.PeriodID
join AP_Solutions S on S.ID = P.SolutionID
left join ORG_Position_Employee PE on PE.EmID = O.PerformerID and PE.IsPrimary = 1
left join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID
where O.DutyID is not null;

-- The rights the appraisal lists ask for beyond 考核报表 (推断, as above): the employees' and units' business data
-- (ActualDetailList), the entered results (AppraisalResultReport) and the custom 360° progress (EmpCustomSurveyReport:
-- WebUtils.GetPermissionCode 697CF6D7…; its name from the list's title).
insert into HRMS_Permissions (ID, Name, RightType) values
  ('E789063F-073F-4E0C-9DC2-7EC9C1B7F940', '人员业务数据报表', 1), ('6612619C-60C2-42B3-B3D3-CB325D61D927', '组织业务数据报表', 1),
  ('2D2F9636-7A14-4DDB-BE18-9678B70D6364', '录入考核结果', 1), ('697CF6D7-E83A-4010-91F0-87C17001FD69', '360度自选评估进度跟踪', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', P.ID from HRMS_Permissions P where P.ID in ('E789063F-073F-4E0C-9DC2-7EC9C1B7F940',
    '6612619C-60C2-42B3-B3D3-CB325D61D927', '2D2F9636-7A14-4DDB-BE18-9678B70D6364', '697CF6D7-E83A-4010-91F0-87C17001FD69')
  and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = P.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select R.PositionID, R.RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID in ('E789063F-073F-4E0C-9DC2-7EC9C1B7F940',
    '6612619C-60C2-42B3-B3D3-CB325D61D927', '2D2F9636-7A14-4DDB-BE18-9678B70D6364', '697CF6D7-E83A-4010-91F0-87C17001FD69')
  and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);

-- The system default scheme of each appraisal report list (推断, as above: the fields of its view with the captions the page
-- reads, no condition, advanced conditions that choose nothing: AppraisalReport's in period mode, as its advanced page reads a
-- scheme of no mode as a date range), under the Type of FilterXmlDoc (PersonalActualReport,
-- UnitActualReport) or, where no caller gives one, the page's name (ObjectiveUnitReport: ObjectiveReport's unit list).
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-000000000014', null, '默认方案', 'AppraisalReport', true,
   '<Schema><Select><Field tableName="v_Report_Appraisal" sysName="OrgName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="PosName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="ObjectiveScore" showName="目标评估总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="SurveyScore" showName="360度反馈评价总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="TotalScore" showName="总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="TotalEditScore" showName="周期修订总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="ConvertResult" showName="绩效等级" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="FSortSequence" showName="绩效排名" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>period~~~~~~~~~</Advance><StatMode>~~~~</StatMode><From><FromTable>v_Report_Appraisal</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000015', null, '默认方案', 'AppraisalResultReport', true,
   '<Schema><Select><Field tableName="v_Report_Appraisal" sysName="OrgName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="PosName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="ObjectiveScore" showName="目标评估总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="TotalScore" showName="总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="ConvertResult" showName="绩效等级" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~</Advance><StatMode></StatMode><From><FromTable>v_Report_Appraisal</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000016', null, '默认方案', 'ProcessControlReport', true,
   '<Schema><Select><Field tableName="v_Report_Appraisal_Process" sysName="OrgName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="PosName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="ObjectiveWeightSum" showName="目标权重合计" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="ObjectiveStatus" showName="目标考核状态" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="SurveyStatus" showName="360度反馈评价" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="TargetScore" showName="目标评估总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal_Process" sysName="TotalScore" showName="总分" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~</Advance><StatMode>~~</StatMode><From><FromTable>v_Report_Appraisal_Process</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000017', null, '默认方案', 'PersonalActualReport', true,
   '<Schema><Select><Field tableName="v_Report_ActualDetail" sysName="UnitName" showName="部门" refTable="" refField="" showField=""/><Field tableName="v_Report_ActualDetail" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_Report_ActualDetail" sysName="EmpName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_ActualDetail" sysName="BusiTypeName" showName="业务类别名称" refTable="" refField="" showField=""/><Field tableName="v_Report_ActualDetail" sysName="PeriodName" showName="业务统计期间名称" refTable="" refField="" showField=""/><Field tableName="v_Report_ActualDetail" sysName="ValidFrom" showName="期间开始日期" refTable="" refField="" showField=""/><Field tableName="v_Report_ActualDetail" sysName="ValidTo" showName="期间截止日期" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~0</Advance><StatMode></StatMode><From><FromTable>v_Report_ActualDetail</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000018', null, '默认方案', 'UnitActualReport', true,
   '<Schema><Select><Field tableName="HR_V_AP_Report_ActualUnitDetail" sysName="UnitName" showName="组织单元名称" refTable="" refField="" showField=""/><Field tableName="HR_V_AP_Report_ActualUnitDetail" sysName="PositionName" showName="组织单元全名称" refTable="" refField="" showField=""/><Field tableName="HR_V_AP_Report_ActualUnitDetail" sysName="EmpName" showName="组织单元负责人" refTable="" refField="" showField=""/><Field tableName="HR_V_AP_Report_ActualUnitDetail" sysName="BusiTypeName" showName="业务类别名称" refTable="" refField="" showField=""/><Field tableName="HR_V_AP_Report_ActualUnitDetail" sysName="PeriodName" showName="业务统计期间名称" refTable="" refField="" showField=""/><Field tableName="HR_V_AP_Report_ActualUnitDetail" sysName="ValidFrom" showName="期间开始日期" refTable="" refField="" showField=""/><Field tableName="HR_V_AP_Report_ActualUnitDetail" sysName="ValidTo" showName="期间截止日期" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~1</Advance><StatMode></StatMode><From><FromTable>HR_V_AP_Report_ActualUnitDetail</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000019', null, '默认方案', 'ObjectiveReport', true,
   '<Schema><Select><Field tableName="v_Report_Objective" sysName="UName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="PName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="EName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="Code" showName="目标编号" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="ObjectiveCategoryName" showName="目标类型" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="Content" showName="目标内容" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="WeightString" showName="权重" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="DoSenderName" showName="下达人" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="IsSendDownString" showName="是否下达" refTable="" refField="" showField=""/><Field tableName="v_Report_Objective" sysName="IsAppraisalString" showName="是否考核" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~</Advance><StatMode></StatMode><From><FromTable>v_Report_Objective</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000020', null, '默认方案', 'ObjectiveUnitReport', true,
   '<Schema><Select><Field tableName="HR_V_Report_Objective_Unit" sysName="UName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="HR_V_Report_Objective_Unit" sysName="Code" showName="目标编号" refTable="" refField="" showField=""/><Field tableName="HR_V_Report_Objective_Unit" sysName="ObjectiveCategoryName" showName="目标类型" refTable="" refField="" showField=""/><Field tableName="HR_V_Report_Objective_Unit" sysName="Content" showName="目标内容" refTable="" refField="" showField=""/><Field tableName="HR_V_Report_Objective_Unit" sysName="WeightString" showName="权重" refTable="" refField="" showField=""/><Field tableName="HR_V_Report_Objective_Unit" sysName="DoSenderName" showName="下达人" refTable="" refField="" showField=""/><Field tableName="HR_V_Report_Objective_Unit" sysName="IsSendDownString" showName="是否下达" refTable="" refField="" showField=""/><Field tableName="HR_V_Report_Objective_Unit" sysName="IsAppraisalString" showName="是否考核" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~</Advance><StatMode></StatMode><From><FromTable>HR_V_Report_Objective_Unit</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000021', null, '默认方案', 'ObjectiveDetailReport', true,
   '<Schema><Select><Field tableName="V_Report_ObjectiveDetail" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="V_Report_ObjectiveDetail" sysName="EmpName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="V_Report_ObjectiveDetail" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="V_Report_ObjectiveDetail" sysName="ObjectiveContent" showName="目标内容" refTable="" refField="" showField=""/><Field tableName="V_Report_ObjectiveDetail" sysName="ObjectiveWeightValue" showName="目标权重" refTable="" refField="" showField=""/><Field tableName="V_Report_ObjectiveDetail" sysName="ObjectivePoint" showName="目标得分" refTable="" refField="" showField=""/><Field tableName="V_Report_ObjectiveDetail" sysName="ObjectiveFinishDegree" showName="目标完成度" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~</Advance><StatMode></StatMode><From><FromTable>V_Report_ObjectiveDetail</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000022', null, '默认方案', 'EmployeeDutyDetailReport', true,
   '<Schema><Select><Field tableName="V_Report_EmployeeDutyDetail" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="V_Report_EmployeeDutyDetail" sysName="EmpName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="V_Report_EmployeeDutyDetail" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="V_Report_EmployeeDutyDetail" sysName="DutyContent" showName="工作职责" refTable="" refField="" showField=""/><Field tableName="V_Report_EmployeeDutyDetail" sysName="DutyWeight" showName="工作职责的权重" refTable="" refField="" showField=""/><Field tableName="V_Report_EmployeeDutyDetail" sysName="DutyFinishDegree" showName="工作职责完成度" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~</Advance><StatMode></StatMode><From><FromTable>V_Report_EmployeeDutyDetail</FromTable></From></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The competency reports. CompetencyMatchReport: each competency that a post requires (HR_CMP_PositionCompetency, RequirePID the
-- post) beside the level that each employee in service has of it (none: value 0), by the levels' order (Index_: RealLevelValue,
-- RequireLevelValue, ValueDiff), with the employee's primary post (PCode) and unit (UCode); by the standards (its advanced type 1:
-- v_HR_CompetencyStandardMatchReport), each level that a competency's standards describe beside the employee's level.
create or replace view v_HR_CompetencyMatchReport as
select md5(E.EM_ID::text || PC.ID::text)::uuid as Id, E.EM_ID, E.Code as EmpCode, E.Name as Ename, U.Code as UCode, U.Name as UnitName,
  P.Code as PCode, P.Name as PositionName, PC.ID as PositionCompetencyID, PC.PositionID as RequirePID, RP.Name as RequirePositionName,
  PC.CompetencyID, CC.Code as CategoryCode, CC.Name as CategoryName, C.Code as CompetentcyCode, C.Content as CompetencyName,
  QL.Name as RequireLevelName, QL.Index_ as RequireLevelIndex, QL.Index_ as RequireLevelValue, RL.Name as RealLevelName,
  coalesce(RL.Index_, 0) as RealLevelValue, coalesce(RL.Index_, 0) - QL.Index_ as ValueDiff
from HR_CMP_PositionCompetency PC
join HR_CMP_Competency C on C.ID = PC.CompetencyID
left join HR_CMP_CompetencyCategory CC on CC.ID = C.CategoryID
join HR_CMP_CompetencyLevel QL on QL.ID = PC.LevelID
join ORG_Position RP on RP.ID = PC.PositionID
cross join HM_Employees E
join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
join ORG_Position P on P.ID = PE.PositionID
join ORG_Unit U on U.ID = P.UnitID
left join HR_CMP_EmployeeCompetency EC on EC.EM_ID = E.EM_ID and EC.CompetencyID = PC.CompetencyID
left join HR_CMP_CompetencyLevel RL on RL.ID = EC.LevelID
where E.Status = 1;
create or replace view v_HR_CompetencyStandardMatchReport as
select md5(E.EM_ID::text || S.ID::text)::uuid as Id, E.EM_ID, E.Code as EmpCode, E.Name as Ename, U.Code as UCode, U.Name as UnitName,
  P.Code as PCode, P.Name as PositionName, S.ID as CompetencyStandardID, S.CompetencyID, CC.Code as CategoryCode, CC.Name as CategoryName,
  C.Code as CompetentcyCode, C.Content as CompetencyName, QL.Name as RequireLevelName, QL.Index_ as RequireLevelIndex,
  QL.Index_ as RequireLevelValue, RL.Name as RealLevelName, coalesce(RL.Index_, 0) as RealLevelValue, coalesce(RL.Index_, 0) - QL.Index_ as ValueDiff
from HR_CMP_CompetencyStandard S
join HR_CMP_Competency C on C.ID = S.CompetencyID
left join HR_CMP_CompetencyCategory CC on CC.ID = C.CategoryID
join HR_CMP_CompetencyLevel QL on QL.ID = S.LevelID
cross join HM_Employees E
join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
join ORG_Position P on P.ID = PE.PositionID
join ORG_Unit U on U.ID = P.UnitID
left join HR_CMP_EmployeeCompetency EC on EC.EM_ID = E.EM_ID and EC.CompetencyID = S.CompetencyID
left join HR_CMP_CompetencyLevel RL on RL.ID = EC.LevelID
where E.Status = 1;

-- The posts' required competencies (PositionCompetencyView: HR_V_PositonCompetencyResultView, with the unit, post, level and
-- importance its grid shows) and the competencies with their standards (HR_V_CompetencyInfo: Level, LevelDescription).
create or replace view HR_V_PositonCompetencyResultView as
select PC.ID, PC.CompetencyID, U.Code as UnitCode, U.Name as UnitName, P.Name as PositionName, L.Name as LevelName, I.Name as ImportName
from HR_CMP_PositionCompetency PC
join ORG_Position P on P.ID = PC.PositionID
join ORG_Unit U on U.ID = P.UnitID
left join HR_CMP_CompetencyLevel L on L.ID = PC.LevelID
left join HR_CMP_PositionCompetencyImport I on I.ID = PC.ImportID;
create or replace view HR_V_CompetencyInfo as
select C.ID as CompetencyID, CC.Name as CategoryName, C.Code as CompetencyCode, C.Content as CompetencyContent, L.Name as Level,
  S.LevelDescription
from HR_CMP_Competency C
left join HR_CMP_CompetencyCategory CC on CC.ID = C.CategoryID
left join HR_CMP_CompetencyStandard S on S.CompetencyID = C.ID
left join HR_CMP_CompetencyLevel L on L.ID = S.LevelID;

-- The competency that the default schemes of the competency reports choose, as their filter pages choose one (推断: a category
-- 通用素质 with its competency 沟通能力; the lists need one chosen), and those schemes: statistics over 总公司, the match with the
-- post 人事专员's requirement of it (at least the required level), the posts requiring it.
insert into HR_CMP_CompetencyCategory (ID, FullName, Code, Name, FLevel, IsLeaf) values
  ('B5D0A0E1-39A1-4C39-8A11-100000000001', '通用素质', '01', '通用素质', 1, true) on conflict (ID) do nothing;
insert into HR_CMP_Competency (ID, CategoryID, Code, Content) values
  ('B5D0A0E1-39A1-4C39-8A11-100000000002', 'B5D0A0E1-39A1-4C39-8A11-100000000001', '0101', '沟通能力') on conflict (ID) do nothing;
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-000000000023', null, '默认方案', 'CompetencyStatisticReport', true,
   '<Schema><Select/><Where/><Order/><Advance>总公司;6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101~沟通能力;B5D0A0E1-39A1-4C39-8A11-100000000002</Advance><StatMode/><From><FromTable>v_HR_CompetencyStatistic</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000024', null, '默认方案', 'CompetencyMatchReport', true,
   '<Schema><Select><Field tableName="v_HR_CompetencyMatchReport" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyMatchReport" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyMatchReport" sysName="Ename" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyMatchReport" sysName="CompetencyName" showName="素质指标" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyMatchReport" sysName="RequireLevelName" showName="要求级别" refTable="" refField="" showField=""/><Field tableName="v_HR_CompetencyMatchReport" sysName="RealLevelName" showName="实际级别" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>0~0~0~B5D0A0E1-39A1-4C39-8A11-100000000002|0|B5D0A0E1-39A1-4C39-8A11-100000000002~人事专员;6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201~;~;</Advance><StatMode/><From><FromTable>v_HR_CompetencyMatchReport</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000025', null, '默认方案', 'PositionCompetencyView', true,
   '<Schema><Select/><Where/><Order/><Advance>~~B5D0A0E1-39A1-4C39-8A11-100000000002~沟通能力</Advance><StatMode/><From><FromTable>HR_V_PositonCompetencyResultView</FromTable></From></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The issued objectives and interview confirmations of each employee that a staff solution names, or that holds a post it
-- names, in each of its periods (AppraisalInterviewTrackReport: v_HR_ReportAppraisalInterviewTrack, from the columns its given
-- SQL reads): his primary post and unit, the period's dates as text (the SQL joins them into a string), his top objectives of
-- the period and those issued (ObjCount, SentCount, SentWeight: their weights), the solution's weight type and WeightOver
-- (fweightover), and the interview confirmation he filled (FSummary: his AP_PeriodSummary of type 1, 面谈确认).
create or replace view v_HR_ReportAppraisalInterviewTrack as
select U.ID as OrgID, U.Code as OrgCode, U.Name as OrgName, U.FullName as OrgFullName, PO.Name as PosName, E.EM_ID, E.Name as EM_Name,
  E.Code as EmpCode, S.Name as SolutionName, P.ID as PeriodsID, to_char(P.ValidFrom, 'YYYY-MM-DD') as Period_From,
  to_char(P.ValidTo, 'YYYY-MM-DD') as Period_To,
  (select count(*) from AP_Objective O where O.PerformerID = E.EM_ID and O.PeriodID = P.ID and O.FParentID is null)::int as ObjCount,
  (select count(*) from AP_Objective O where O.PerformerID = E.EM_ID and O.PeriodID = P.ID and O.FParentID is null and O.IsSendDown)::int as SentCount,
  (select coalesce(sum(O.Weight), 0) from AP_Objective O where O.PerformerID = E.EM_ID and O.PeriodID = P.ID and O.FParentID is null
     and O.IsSendDown) as SentWeight,
  S.ObjectiveWeightType, S.WeightOver as fweightover,
  (select PS.FSummary from AP_PeriodSummary PS where PS.FPerformerID = E.EM_ID and PS.FPeriodID = P.ID and PS.FType = 1 limit 1) as FSummary
from (select distinct SP.solution_id, coalesce(H.EmID, SP.position_id) as EmpID
      from AP_Solution_Performers SP
      left join ORG_Position_Employee H on SP.FObjectType = 1 and H.PositionID = SP.position_id and H.IsPrimary = 1
      where SP.FObjectType in (0, 1)) X
join AP_Solutions S on S.ID = X.solution_id and S.ExamType = 0
join AP_Periods P on P.SolutionID = S.ID
join HM_Employees E on E.EM_ID = X.EmpID
left join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
left join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID;

-- The names that the given SQL of the appraisal level statistics (Report_AppraisalLevelStatisticsReport) and of the custom 360°
-- progress (EmpCustomSurveyReport) read beside the tables' own, kept equal to them: a period's solution_id, a solution's company_id
-- (its OrgUnitID), an archived result's ConvertResult (its AppraiseLevel); an archived period's company; and the post, unit, job
-- and grade an archived performer had in the period (HR_AP_PerformerHistoryInfo), which the period archive job writes (it is not
-- in the tree: nothing fills this table or the other APD_ tables).
alter table AP_Periods add column if not exists solution_id uuid;
alter table AP_Solutions add column if not exists company_id uuid;
alter table APD_Gather add column if not exists ConvertResult varchar(50);
alter table APD_SolutionPeriod add column if not exists company_id uuid;
create or replace function ap_periods_solution_id() returns trigger language plpgsql as $$
begin new.solution_id := new.SolutionID; return new; end $$;
create or replace function ap_solutions_company_id() returns trigger language plpgsql as $$
begin new.company_id := new.OrgUnitID; return new; end $$;
create or replace function apd_gather_convert_result() returns trigger language plpgsql as $$
begin new.ConvertResult := new.AppraiseLevel; return new; end $$;
drop trigger if exists ap_periods_solution_id on AP_Periods;
create trigger ap_periods_solution_id before insert or update on AP_Periods for each row execute function ap_periods_solution_id();
drop trigger if exists ap_solutions_company_id on AP_Solutions;
create trigger ap_solutions_company_id before insert or update on AP_Solutions for each row execute function ap_solutions_company_id();
drop trigger if exists apd_gather_convert_result on APD_Gather;
create trigger apd_gather_convert_result before insert or update on APD_Gather for each row execute function apd_gather_convert_result();
create table if not exists HR_AP_PerformerHistoryInfo (
  FID uuid primary key,
  FPeriodID uuid not null,
  FPerformerEM_ID uuid not null,
  FPerformerName varchar(100),
  FPerformerPositionName varchar(200),
  FPerformerUnitID uuid,
  FPerformerUnitCode varchar(400),
  FPerformerUnitName varchar(200),
  FPerformerPositionTypeID uuid,
  FPerformerPositionTypeName varchar(100),
  FPerformerPositionCategoryTypeName varchar(200),
  FPerformerJobID uuid,
  FPerformerJobName varchar(200),
  FPerformerJobCategoryID uuid,
  FPerformerJobCategoryName varchar(200),
  FPerformerJobClassID uuid,
  FPerformerJobClassName varchar(200)
);

-- System default schemes of the other appraisal lists, under the Type of FilterXmlDoc (AppraisalInterviewTrackReport,
-- AppraisalLevelStatistics) or, where no caller gives one, the page's name (推断): AppraisalScorePersonalReport,
-- AppraiseLevelBatchEdit, EmpCustomSurveyReport (its total rows fill the columns 职员姓名, 考核周期名称, 考核方案名称, 评价人姓名, 评价总分),
-- EmpSurveyStatisticReport (ordered by name and relation, as its SQL needs an order; its advanced condition names no period and
-- questionary, which the list needs: a scheme saved with them lists). Their advanced conditions choose nothing.
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-00000039D001', null, '默认方案', 'AppraisalInterviewTrackReport', true,
   '<Schema><Select><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="CurrentPeriod" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="OrgName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="PosName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="EM_Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="EmpCode" showName="职员代码" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="ObjCount" showName="目标总数" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="IsSentDown" showName="目标下达是否完成" refTable="" refField="" showField=""/><Field tableName="v_HR_ReportAppraisalInterviewTrack" sysName="SentCount" showName="已下达目标数" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~~</Advance><StatMode/><From><FromTable>v_HR_ReportAppraisalInterviewTrack</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-00000039D002', null, '默认方案', 'AppraisalScorePersonalReport', true,
   '<Schema><Select><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="EmpName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="AppraiserName" showName="评分人" refTable="" refField="" showField=""/><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="Weight" showName="权重" refTable="" refField="" showField=""/><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="TargetScore" showName="目标评估得分" refTable="" refField="" showField=""/><Field tableName="v_HR_AP_ActivityObjectiveScoreInfo" sysName="TotalScore" showName="总分" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~</Advance><StatMode/><From><FromTable>v_HR_AP_ActivityObjectiveScoreInfo</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-00000039D003', null, '默认方案', 'AppraiseLevelBatchEdit', true,
   '<Schema><Select><Field tableName="AppraiseLevelBatchResult" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="AppraiseLevelBatchResult" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/><Field tableName="AppraiseLevelBatchResult" sysName="PCode" showName="代码" refTable="" refField="" showField=""/><Field tableName="AppraiseLevelBatchResult" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="AppraiseLevelBatchResult" sysName="TotalScore" showName="总分" refTable="" refField="" showField=""/><Field tableName="AppraiseLevelBatchResult" sysName="AppraiseLevel" showName="绩效等级" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~</Advance><StatMode/><From><FromTable>AppraiseLevelBatchResult</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-00000039D004', null, '默认方案', 'EmpCustomSurveyReport', true,
   '<Schema><Select><Field tableName="V" sysName="EMPNAME" showName="职员姓名" refTable="" refField="" showField=""/><Field tableName="V" sysName="PeriodName" showName="考核周期名称" refTable="" refField="" showField=""/><Field tableName="V" sysName="SOLUTIONNAME" showName="考核方案名称" refTable="" refField="" showField=""/><Field tableName="V" sysName="CheckSequence" showName="评价关系" refTable="" refField="" showField=""/><Field tableName="V" sysName="CheckerName" showName="评价人姓名" refTable="" refField="" showField=""/><Field tableName="V" sysName="CheckStatus" showName="评价状态" refTable="" refField="" showField=""/><Field tableName="V" sysName="CheckTotalScore" showName="评价总分" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~</Advance><StatMode>~~~</StatMode><From><FromTable>V</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-00000039D005', null, '默认方案', 'EmpSurveyStatisticReport', true,
   '<Schema><Select><Field tableName="AP_RESULT" sysName="OrgFullName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="AP_RESULT" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/><Field tableName="AP_RESULT" sysName="PersonName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="AP_RESULT" sysName="Description" showName="评价关系" refTable="" refField="" showField=""/><Field tableName="AP_RESULT" sysName="QuestionariesScore" showName="总分" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="AP_RESULT" sysName="PersonName" sort="ASC"/><Field tableName="AP_RESULT" sysName="Description" sort="ASC"/></Order><Advance>|||||||</Advance><StatMode/><From><FromTable>AP_RESULT</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-00000039D006', null, '默认方案', 'AppraisalLevelStatistics', true,
   '<Schema><Select><Field tableName="#result" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="#result" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="#result" sysName="OrgName" showName="所属组织单元" refTable="" refField="" showField=""/><Field tableName="#result" sysName="JOBCLASSNAME" showName="职级" refTable="" refField="" showField=""/><Field tableName="#result" sysName="PERJOBCLASSNUM" showName="参与考核人数" refTable="" refField="" showField=""/><Field tableName="#result" sysName="ObjectiveStatus" showName="考核状态" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>;~;</Advance><StatMode>false~</StatMode><From><FromTable>#result</FromTable></From></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;
