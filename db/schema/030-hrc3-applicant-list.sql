-- 应聘人员信息's left list (ApplicantList: SELECT ID FROM vRC_Applicant WHERE CompanyCode = ? AND Status = ?, each row then
-- read by RecruitSystem.Applicant from RC_Applicant) and the 应聘信息 tab (ApplicantBase_Info?apid=..., RecruitSystem.Applicant
-- and vRC_Applicant's PositionName/EmpDept) read the applicants that ApplicantAdd's save and the import pages write to
-- REC_BaseInfo: the list's own 修改, 删除 and 转为高级人才 act on REC_BaseInfo IDs. So RC_Applicant is a view over REC_BaseInfo,
-- one row per applicant (it replaces the table of 011-recruit.sql).
-- Columns REC_BaseInfo has no place for (status, company, post and the few below) are kept in RC_ApplicantRecruit, written
-- through the view (RecruitSystemDB's writers: InsertBaseInfo, UpdateFields, Create, UpdateStatusDB, UpdateAppInfo, Drop).
-- 推断: the mapping below (Telphone = HomeTel, Nationality = Nation (民族, as ApplicantBase_Info lists it), EmploymentType =
-- OriginCPositionType (职业类型), Stature = FStature, CurrenPlace = FNowAbode, App* = the resume summaries LanguageInfo,
-- EducourseInfo, TrainingInfo, CertificateInfo, WorkCourseInfo); the post is the applicant's first application (REC_InterView)
-- unless RecruitSystem set one, Guid.Empty without any; Status 0 (新应聘) or 2 (已聘用) once the applicant became an employee
-- (REC_BaseInfo.EmployeeID) unless RecruitSystem set one; CompanyCode '' unless RecruitSystem set one (REC_BaseInfo keeps no
-- company, and the frameset gives the list none); ComeFrom, CurrentSalary 0.
-- Sex, MarriedStatus, ContinueWorkTime and Status are computed here, so they come back as smallint: the data access
-- (RecruitSystemDB.ApplicantDB.GetApplicantBaseInfo) gives them as byte, as T-SQL tinyint.
create table if not exists RC_ApplicantRecruit (
  ID uuid primary key, Status tinyint, CompanyCode varchar(80), DeptID uuid, PositionID uuid, IDCardAddress varchar(255),
  BloodType varchar(20), CurrentSalary int, Pager varchar(50), ComeFrom int, InnerEmployee varchar(10)
);

create or replace view RC_Applicant as
  select B.ApplicantID as ID, B.ApplicantName as name, B.EverName,
    (case when B.SexType ~ '^\d{1,3}$' then B.SexType::int else 0 end)::smallint as Sex,
    B.IDCardID,
    case when B.Birthday ~ '^\d{4}-\d{1,2}-\d{1,2}' then substring(B.Birthday from '^\d{4}-\d{1,2}-\d{1,2}')::timestamp end as Birthday,
    B.NativePlace, B.BirthPlace, B.Nation as Nationality, B.HomeTel as Telphone, B.ContactAddress as Address,
    B.PostalCode as Postalcode, B.Email as EMail, B.HealthStatusCode as Health,
    (case when B.MarriedStatusCode ~ '^\d{1,3}$' then B.MarriedStatusCode::int else 0 end)::smallint as MarriedStatus,
    B.FamilyOriginCode as FamilyOrigin, B.PersonalIngredientCode as PersonalIngredient, B.AttendWorkDate as StartWordTime,
    (case when B.ContinueWorkTime between 0 and 255 then B.ContinueWorkTime else 0 end)::smallint as ContinueWorkTime,
    B.OriginCPositionType as EmploymentType, B.NowWorkSpeciality, R.IDCardAddress, B.PoliticsStatusCode as PoliticsStatus,
    coalesce(R.Status, case when B.EmployeeID is not null then 2 else 0 end)::smallint as Status,
    case when B.FStature ~ '^\d{1,9}$' then B.FStature::int else 0 end as Stature,
    coalesce(R.BloodType, B.bloodtype::text) as BloodType, coalesce(R.CurrentSalary, 0) as CurrentSalary,
    B.FNowAbode as CurrenPlace, B.OfficeTel, B.Mobile as MobilePhone, R.Pager, coalesce(R.ComeFrom, 0) as ComeFrom,
    coalesce(R.PositionID, I.PositionID, '00000000-0000-0000-0000-000000000000') as PositionID,
    coalesce(B.LanguageInfo, '') as AppLanguage, coalesce(B.EducourseInfo, '') as AppEducation,
    coalesce(B.TrainingInfo, '') as AppTraining, coalesce(B.CertificateInfo, '') as AppCert, coalesce(B.WorkCourseInfo, '') as AppWork,
    R.InnerEmployee, coalesce(R.CompanyCode, '') as CompanyCode, coalesce(R.DeptID, P.UnitID) as DeptID, B.CreateDate
  from REC_BaseInfo B
    left join RC_ApplicantRecruit R on R.ID = B.ApplicantID
    left join lateral (select V.PositionID from REC_InterView V where V.ApplicantID = B.ApplicantID and V.PositionID is not null
      order by V.ApplicantDate, V.StartDate limit 1) I on true
    left join ORG_Position P on P.ID = coalesce(R.PositionID, I.PositionID);

-- The applicants with their post and its unit, as the applicant list and RecruitSystem.Applicant read them.
create or replace view vRC_Applicant as
  select A.ID, A.name as Name, A.Status, A.CompanyCode, A.CreateDate, P.Name as PositionName, U.Name as EmpDept
  from RC_Applicant A left join ORG_Position P on P.ID = A.PositionID left join ORG_Unit U on U.ID = P.UnitID;

-- Writes through RC_Applicant: the REC_BaseInfo columns above, the rest in RC_ApplicantRecruit; an update writes only what it
-- changes (so a value the view computes is not written back); a delete removes the applicant as the list's 删除 does.
create or replace function rc_applicant_write() returns trigger language plpgsql as $$
begin
  if tg_op = 'DELETE' then
    delete from RC_ApplicantRecruit where ID = old.ID;
    delete from REC_InterView where ApplicantID = old.ID;
    delete from REC_BaseInfo where ApplicantID = old.ID;
    return old;
  end if;
  if tg_op = 'INSERT' then
    new.ID := coalesce(new.ID, gen_random_uuid());
    insert into REC_BaseInfo (ApplicantID, ApplicantName, EverName, SexType, IDCardID, Birthday, NativePlace, BirthPlace, Nation,
      HomeTel, ContactAddress, PostalCode, Email, HealthStatusCode, MarriedStatusCode, FamilyOriginCode, PersonalIngredientCode,
      AttendWorkDate, ContinueWorkTime, OriginCPositionType, NowWorkSpeciality, PoliticsStatusCode, FStature, FNowAbode, OfficeTel,
      Mobile, LanguageInfo, EducourseInfo, TrainingInfo, CertificateInfo, WorkCourseInfo, CreateDate)
    values (new.ID, new.name, new.EverName, new.Sex::text, new.IDCardID, to_char(new.Birthday, 'YYYY-MM-DD'), new.NativePlace,
      new.BirthPlace, new.Nationality, new.Telphone, new.Address, new.Postalcode, new.EMail, new.Health, new.MarriedStatus::text,
      new.FamilyOrigin, new.PersonalIngredient, new.StartWordTime, new.ContinueWorkTime, new.EmploymentType, new.NowWorkSpeciality,
      new.PoliticsStatus, new.Stature::text, new.CurrenPlace, new.OfficeTel, new.MobilePhone, new.AppLanguage, new.AppEducation,
      new.AppTraining, new.AppCert, new.AppWork, coalesce(new.CreateDate, now()));
    insert into RC_ApplicantRecruit (ID, Status, CompanyCode, DeptID, PositionID, IDCardAddress, BloodType, CurrentSalary, Pager,
      ComeFrom, InnerEmployee)
    values (new.ID, new.Status, new.CompanyCode, new.DeptID, new.PositionID, new.IDCardAddress, new.BloodType, new.CurrentSalary,
      new.Pager, new.ComeFrom, new.InnerEmployee);
    return new;
  end if;
  update REC_BaseInfo set
    ApplicantName = case when new.name is distinct from old.name then new.name else ApplicantName end,
    EverName = case when new.EverName is distinct from old.EverName then new.EverName else EverName end,
    SexType = case when new.Sex is distinct from old.Sex then new.Sex::text else SexType end,
    IDCardID = case when new.IDCardID is distinct from old.IDCardID then new.IDCardID else IDCardID end,
    Birthday = case when new.Birthday is distinct from old.Birthday then to_char(new.Birthday, 'YYYY-MM-DD') else Birthday end,
    NativePlace = case when new.NativePlace is distinct from old.NativePlace then new.NativePlace else NativePlace end,
    BirthPlace = case when new.BirthPlace is distinct from old.BirthPlace then new.BirthPlace else BirthPlace end,
    Nation = case when new.Nationality is distinct from old.Nationality then new.Nationality else Nation end,
    HomeTel = case when new.Telphone is distinct from old.Telphone then new.Telphone else HomeTel end,
    ContactAddress = case when new.Address is distinct from old.Address then new.Address else ContactAddress end,
    PostalCode = case when new.Postalcode is distinct from old.Postalcode then new.Postalcode else PostalCode end,
    Email = case when new.EMail is distinct from old.EMail then new.EMail else Email end,
    HealthStatusCode = case when new.Health is distinct from old.Health then new.Health else HealthStatusCode end,
    MarriedStatusCode = case when new.MarriedStatus is distinct from old.MarriedStatus then new.MarriedStatus::text else MarriedStatusCode end,
    FamilyOriginCode = case when new.FamilyOrigin is distinct from old.FamilyOrigin then new.FamilyOrigin else FamilyOriginCode end,
    PersonalIngredientCode = case when new.PersonalIngredient is distinct from old.PersonalIngredient then new.PersonalIngredient else PersonalIngredientCode end,
    AttendWorkDate = case when new.StartWordTime is distinct from old.StartWordTime then new.StartWordTime else AttendWorkDate end,
    ContinueWorkTime = case when new.ContinueWorkTime is distinct from old.ContinueWorkTime then new.ContinueWorkTime else ContinueWorkTime end,
    OriginCPositionType = case when new.EmploymentType is distinct from old.EmploymentType then new.EmploymentType else OriginCPositionType end,
    NowWorkSpeciality = case when new.NowWorkSpeciality is distinct from old.NowWorkSpeciality then new.NowWorkSpeciality else NowWorkSpeciality end,
    PoliticsStatusCode = case when new.PoliticsStatus is distinct from old.PoliticsStatus then new.PoliticsStatus else PoliticsStatusCode end,
    FStature = case when new.Stature is distinct from old.Stature then new.Stature::text else FStature end,
    FNowAbode = case when new.CurrenPlace is distinct from old.CurrenPlace then new.CurrenPlace else FNowAbode end,
    OfficeTel = case when new.OfficeTel is distinct from old.OfficeTel then new.OfficeTel else OfficeTel end,
    Mobile = case when new.MobilePhone is distinct from old.MobilePhone then new.MobilePhone else Mobile end,
    LanguageInfo = case when new.AppLanguage is distinct from old.AppLanguage then new.AppLanguage else LanguageInfo end,
    EducourseInfo = case when new.AppEducation is distinct from old.AppEducation then new.AppEducation else EducourseInfo end,
    TrainingInfo = case when new.AppTraining is distinct from old.AppTraining then new.AppTraining else TrainingInfo end,
    CertificateInfo = case when new.AppCert is distinct from old.AppCert then new.AppCert else CertificateInfo end,
    WorkCourseInfo = case when new.AppWork is distinct from old.AppWork then new.AppWork else WorkCourseInfo end
  where ApplicantID = old.ID;
  insert into RC_ApplicantRecruit (ID) values (old.ID) on conflict (ID) do nothing;
  update RC_ApplicantRecruit set
    Status = case when new.Status is distinct from old.Status then new.Status else Status end,
    CompanyCode = case when new.CompanyCode is distinct from old.CompanyCode then new.CompanyCode else CompanyCode end,
    DeptID = case when new.DeptID is distinct from old.DeptID then new.DeptID else DeptID end,
    PositionID = case when new.PositionID is distinct from old.PositionID then new.PositionID else PositionID end,
    IDCardAddress = case when new.IDCardAddress is distinct from old.IDCardAddress then new.IDCardAddress else IDCardAddress end,
    BloodType = case when new.BloodType is distinct from old.BloodType then new.BloodType else BloodType end,
    CurrentSalary = case when new.CurrentSalary is distinct from old.CurrentSalary then new.CurrentSalary else CurrentSalary end,
    Pager = case when new.Pager is distinct from old.Pager then new.Pager else Pager end,
    ComeFrom = case when new.ComeFrom is distinct from old.ComeFrom then new.ComeFrom else ComeFrom end,
    InnerEmployee = case when new.InnerEmployee is distinct from old.InnerEmployee then new.InnerEmployee else InnerEmployee end
  where ID = old.ID;
  return new;
end $$;
drop trigger if exists rc_applicant_write on RC_Applicant;
create trigger rc_applicant_write instead of insert or update or delete on RC_Applicant
  for each row execute function rc_applicant_write();
