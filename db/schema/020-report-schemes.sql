-- The résumé print (HumanManage/EmpResume frames EmpResumeData, whose lbnCreate reads ReportSystem CydaLixRpt for the chosen
-- employees): base details, work history beside the diplomas, and family members.

-- An employee's base details as the résumé shows them: the code tables' names, the main diploma (as V_HM_EM_TOPDiplomaDetail,
-- the latest graduation first) and the primary post's unit and job. 推断: Speciality is the employee's current speciality
-- (NowWorkSpeciality), Title his latest job title (HM_EM_Speciality through HM_EM_Speciality_Employee).
-- The sex codes as k3hr.sql declares them (that file comes after this one).
create table if not exists HM_EM_Sex_Code (ID int primary key);
alter table HM_EM_Sex_Code add column if not exists SexType varchar(20);
create or replace view v_Report_EmployeeDetailInfo as
select e.EM_ID, e.Name, sx.SexType, e.Birthday, ps.PoliticsStatus, ms.MarridStatus, e.BirthPlace, nc.NationName, e.StartWordTime,
  d.DiplomaType, d.GradauteSchool, e.NowWorkSpeciality as Speciality, u.Name as UnitName, j.Name as JobName,
  (select s.Name from HM_EM_Speciality_Employee se join HM_EM_Speciality s on s.ID = se.SpecialityID where se.EM_ID = e.EM_ID
    order by se.AwardDate desc nulls last limit 1) as Title
from HM_Employees e
left join HM_EM_Sex_Code sx on sx.ID = e.Sex
left join HM_EM_PoliticsStatus_Code ps on ps.ID = e.PoliticsStatus
left join HM_EM_MarriedStatus_Code ms on ms.ID = e.MarriedStatus
left join HM_EM_Nation_Code nc on nc.ID = e.Nationality
left join lateral (select c.DiplomaType, g.GradauteSchool from HM_EM_Diploma_Degree g left join HM_EM_Diploma_Code c on c.ID = g.Diploma
  where g.EM_ID = e.EM_ID and g.IsDefaultSingletonValue order by g.GraduateTime desc nulls last limit 1) d on true
left join ORG_Position_Employee pe on pe.EmID = e.EM_ID and pe.IsPrimary = 1
left join ORG_Position p on p.ID = pe.PositionID
left join ORG_Unit u on u.ID = p.UnitID
left join ORG_Job j on j.ID = p.JobID;

-- The work history (工作履历, the table 48B7DE06… whose start and end 014 DataTableSqlAccess checks): from, to, the company
-- and the work done.
create table if not exists HM_EM_Resumes (ID uuid primary key default newid(), EM_ID uuid, StartTime timestamp, EndTime timestamp,
  UbietyCorporation varchar(255), DoWork varchar(255));
-- Like every multi-row table, it has the default-row flag that EmployeeMultiBatchInsert sets on each row it adds.
alter table HM_EM_Resumes add column if not exists IsDefaultSingletonValue boolean default false;

-- Family members and their relation to the employee (a code of HM_EM_FamilyRelation_Code, which CodeTableDB lists: the résumé
-- names it HM_FamilyRelation_Code), with their company and duty.
create table if not exists HM_EM_Family_Society (ID uuid primary key default newid(), EM_ID uuid, Name varchar(100),
  Self_Relation varchar(50), Work_Corporation_Duty varchar(255));
create or replace view HM_FamilyRelation_Code as select ID, Name from HM_EM_FamilyRelation_Code;

-- The work history in the table catalogue (48B7DE06…, with the start and end fields 1F775BE4… and AC84316B… that 013's
-- multi-row input, EmployeeMultiBatchInsert and 014 DataTableSqlAccess name), a multi-row personnel table, so that InfoMain
-- enters its rows (推断: its name and the other fields' IDs).
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name, PrimaryKeyID)
  select '48B7DE06-6A19-4496-A089-94A067775B4D', '工作履历', 2, 'HM_EM_Resumes', md5('48B7DE06ID')::uuid
  where not exists (select 1 from HRMS_Tables where ID = '48B7DE06-6A19-4496-A089-94A067775B4D');
insert into HRMS_TableCategoryMembers (TableID, CategoryID)
  select '48B7DE06-6A19-4496-A089-94A067775B4D', c.id::uuid from (values ('6E1D1B8A-127D-4F92-AD56-3646A8CF0215'),
    ('3D8926E5-AF3E-4F51-82F8-8665FAA2488D')) c(id)
  where not exists (select 1 from HRMS_TableCategoryMembers M where M.TableID = '48B7DE06-6A19-4496-A089-94A067775B4D' and M.CategoryID = c.id::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_, InputType, IsLocked)
  select coalesce(f.id::uuid, md5('48B7DE06' || f.sys)::uuid), '48B7DE06-6A19-4496-A089-94A067775B4D', f.name, f.sys, f.typ, f.len, f.seq,
    f.input, case when f.sys in ('ID', 'EM_ID') then 1 else 0 end from (values
    (null, 'ID', 'ID', 'UniqueIdentifier', 16, 0, null),
    (null, '职员ID', 'EM_ID', 'UniqueIdentifier', 16, 0, null),
    ('1F775BE4-9083-486B-BB37-F3BAD423BBB3', '起始时间', 'StartTime', 'DateTime', 8, 1, null),
    ('AC84316B-56A9-4CC1-AB91-6A545F601048', '终止时间', 'EndTime', 'DateTime', 8, 2, null),
    (null, '所在单位', 'UbietyCorporation', 'NVarChar', 255, 3, 'TextBox'),
    (null, '工作内容', 'DoWork', 'NVarChar', 255, 4, 'TextBox')) f(id, name, sys, typ, len, seq, input)
  where not exists (select 1 from HRMS_Fields where ID = coalesce(f.id::uuid, md5('48B7DE06' || f.sys)::uuid));
