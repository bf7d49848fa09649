-- Tables of the recruitment subsystems (part 011: RCSystem, RecruitSystem) and their data access
-- (DataAccess/src/RCSystemDB, DataAccess/src/RecruitSystemDB), from the columns the facade reads and writes
-- and the given SQL. T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean,
-- tinyint = smallint (RecruitSystemDB.ApplicantDB hands those columns on as byte).

-- RCSystem: one table per business entity (RCSystemDB.XxxDB : EntityDB).
-- 应聘者的家庭成员（FamilyRelation, FamilyRelationDB）
create table if not exists REC_FamilyRelation (
  FID uuid primary key,
  FApplicantID uuid,
  FDegreeID uuid,
  FPhone varchar(255),
  FTitle varchar(255),
  FName varchar(255),
  FWorkPlace varchar(255),
  FAge int
);
-- 人力资源部面试意见所附证件（按面试意见 FReviewExamID 成组）（HRCertificate, HRCertificateDB）
create table if not exists REC_HRCertificate (
  FReviewExamID uuid,
  FCertificateID uuid,
  FID uuid
);
-- 人力资源初试评语（HRInitCmt, HRInitCmtDB）
create table if not exists REC_HRInitCmt (
  FID uuid primary key,
  FName varchar(255)
);
-- 总经理审批意见（IOCEOApprove, IOCEOApproveDB）
create table if not exists rec_interviewopinion_ceoapprove (
  FID uuid primary key,
  FApplicantID uuid,
  FInterviewID uuid,
  FOpinionID uuid,
  FAppraiserName varchar(255),
  FAppraiserID uuid,
  FOpinionReason text,
  FAppraiseUnitName varchar(255),
  FAppraiserPositionName varchar(255),
  FAppraiseDate timestamp
);
-- 人力资源部面试意见（IOHRDept, IOHRDeptDB）
create table if not exists REC_InterviewOpinion_HRDept (
  FID uuid primary key,
  FContractTypeID uuid,
  FAppraiserID uuid,
  FApplicantID uuid,
  FOpinionID uuid,
  FAppraiseUnitName varchar(255),
  FAppraiserName varchar(255),
  FAppraiserPositionName varchar(255),
  FOpinionReason text,
  FSurveyResult varchar(255),
  FOther text,
  FProbationPeriod int,
  FContractPeriod int,
  FPositionSalary decimal(18,4),
  FPerformanceSalary decimal(18,4),
  FTrafficFee decimal(18,4),
  FPlanRegisterDate timestamp,
  FAppraiseDate timestamp,
  FInterviewID uuid,
  FContractName varchar(255)
);
-- 人力资源初试意见（IOHRInit, IOHRInitDB）
create table if not exists REC_InterviewOpinion_HRInit (
  FID uuid primary key,
  FAppraiserID uuid,
  FApplicantID uuid,
  FOpinionID uuid,
  FAppraiserName varchar(255),
  FOpinionReason text,
  FAppraiseUnitName varchar(255),
  FAppraiserPositionName varchar(255),
  FAppraiseDate timestamp,
  FInterviewID uuid
);
-- 办公室主任意见（IOOfficeDrt, IOOfficeDrtDB）
create table if not exists REC_InterviewOpinion_OfficeDrt (
  FID uuid primary key,
  FAppraiserID uuid,
  FApplicantID uuid,
  FOpinionID uuid,
  FAppraiserName varchar(255),
  FOpinionReason text,
  FAppraiseUnitName varchar(255),
  FAppraiserPositionName varchar(255),
  FAppraiseDate timestamp,
  FInterviewID uuid
);
-- 报到意见（IORegister, IORegisterDB）
create table if not exists REC_InterviewOpinion_Register (
  FID uuid primary key,
  FContractTypeID uuid,
  FMentorID uuid,
  FAppraiserID uuid,
  FApplicantID uuid,
  FRegisterPositionID uuid,
  FAppraiseUnitName varchar(255),
  FAppraiserPositionName varchar(255),
  FAppraiserName varchar(255),
  FContractPeriod int,
  FHasMentorContract int,
  FRegisterDate timestamp,
  FInterviewID uuid,
  FAppraiseDate timestamp,
  FContractName varchar(255)
);
-- 相关部门意见（IORelateDept, IORelateDeptDB）
create table if not exists REC_InterviewOpinion_RelateDept (
  FID uuid primary key,
  FAppraiserID uuid,
  FApplicantID uuid,
  FOpinionID uuid,
  FAppraiserName varchar(255),
  FOpinionReason text,
  FAppraiseUnitName varchar(255),
  FAppraiserPositionName varchar(255),
  FAppraiseDate timestamp,
  FInterviewID uuid
);
-- 用人部门意见（RecruitActivityData, IOUserDeptDB）
create table if not exists REC_InterviewOpinion_UserDept (
  FID uuid primary key,
  FPlanPositionID uuid,
  FAppraiserID uuid,
  FApplicantID uuid,
  FOpinionID uuid,
  FAppraiserPositionName varchar(255),
  FAppraiserName varchar(255),
  FOpinionReason text,
  FOther text,
  FAppraiseUnitName varchar(255),
  FPlanRegisterDate timestamp,
  FAppraiseDate timestamp,
  FInterviewID uuid
);
-- 招聘总结（RecruitSummary, RecruitSummaryDB）
create table if not exists REC_RecruitSummary (
  ID uuid primary key,
  RecruitPlanID uuid,
  Remark text,
  Opinion text,
  PlanReqNumber int,
  RealReqNumber int,
  RealCost decimal(18,4),
  SuccessRate decimal(18,4),
  RealStartDate timestamp,
  RealEndDate timestamp,
  CreateDate timestamp
);
-- 录用审批表（ReviewExam, ReviewExamDB）
create table if not exists REC_ReviewExam (
  FID uuid primary key,
  FTeacher uuid,
  FRegisterDept uuid,
  FRegisterPos uuid,
  FRegisterContact uuid,
  FHRSigner uuid,
  FOfficeSigner uuid,
  FCEOSigner uuid,
  FRelaDeptSigner uuid,
  FHRExplor uuid,
  FHRContactType uuid,
  FHRInitReasonSigner uuid,
  FUseDeptPos uuid,
  FUseDeptSigner uuid,
  FApplicantID uuid,
  FHRInitComt uuid,
  FCEOComment text,
  FHRHireCommnet varchar(255),
  FHROther text,
  FOfficeComment text,
  FUseDeptOther text,
  FRelaDeptCmt text,
  FHRExplorResult text,
  FCode varchar(255),
  FHRInitReason text,
  FUseDeptComt text,
  FTeachProtocol int,
  FHRProbationPeriod int,
  FHRContactPeriod int,
  FRegContPeriod int,
  FHRPosSalary decimal(18,4),
  FHRExamSalary decimal(18,4),
  FHRTranStay decimal(18,4),
  FOfficeSignDate timestamp,
  FCEOSignDate timestamp,
  FRegisterDate timestamp,
  FRelaDeptSignDate timestamp,
  FHRDate timestamp,
  FHRSignDate timestamp,
  FHRInitReasonSignDate timestamp,
  FUseDeptDate timestamp,
  FUseDeptSignDate timestamp
);
-- 招聘需求申请（ReqApplication, ReqApplicationDB）
create table if not exists REC_ReqApplication (
  ID uuid primary key,
  UnitID uuid,
  NoticeID uuid,
  Name varchar(255),
  Remark text,
  AppType int,
  Status int,
  ApproveDate timestamp,
  CreateDate timestamp,
  SubmitDate timestamp,
  FCode varchar(255),
  FEnrollDate varchar(255),
  FAppReason text,
  FAppEmpID uuid,
  FAppEmpName varchar(255)
);
-- 人力资源计划（HRPlan, HRPlanDB）
create table if not exists REC_HRPlan (
  ID uuid primary key,
  UnitID uuid,
  Name varchar(255),
  Remark text,
  ApproveStatus int,
  ApproveDate timestamp,
  ExecutionDate timestamp,
  CreateDate timestamp,
  SubmitDate timestamp
);
-- 人力资源计划的岗位（HRPlanPosition, HRPlanPositionDB）
create table if not exists REC_HRPlanPosition (
  ID uuid primary key,
  PositionID uuid,
  HRPlanID uuid,
  UnitID uuid,
  PositionName varchar(255),
  Reason text,
  PositionDesc varchar(255),
  ApproveStatus int,
  UpdateStatus int,
  PlanOrigin int,
  PlanNumber int,
  PlanEmpNumber int,
  PlanTempEmpNumber int,
  EnableDate timestamp,
  CreateDate timestamp,
  PlanType int,
  ReqID uuid,
  IsPricipalPos int
);
-- 应聘者的面试（应聘职位）（InterView, InterViewDB）
create table if not exists REC_InterView (
  ID uuid primary key,
  ApplicantID uuid,
  PositionID uuid,
  HRID uuid,
  OrgUnitID uuid,
  Status int,
  StartDate timestamp,
  ViewTime timestamp,
  ViewPlace varchar(255),
  CloseDate timestamp,
  ToPositionDate timestamp,
  ApplicantName varchar(255),
  PositionName varchar(255),
  UnitName varchar(255),
  Sex varchar(255),
  Email varchar(255),
  UnitID uuid,
  Age int,
  SourceType int,
  ActivityID uuid,
  ApplicantDate timestamp,
  HireDate timestamp,
  IdentityTypeCode int,
  PersonalCategory int,
  PenScore decimal(18,4),
  InterviewScore decimal(18,4),
  InterviewAppraise uuid,
  synappraise varchar(255),
  FIsDelete boolean,
  FEmploymentWorkflowStatus int,
  Mobile varchar(255)
);
-- 招聘活动（RecruitActivity, RecruitActivityDB）
create table if not exists REC_RecruitActivity (
  ID uuid primary key,
  RecruitPlanID uuid,
  RecruitTargetID uuid,
  Name varchar(255),
  Place varchar(255),
  Remark text,
  RealCost decimal(18,4),
  RunStatus int,
  StartDate timestamp,
  EndDate timestamp,
  CreateDate timestamp
);
-- 招聘渠道（RecruitChannel, RecruitChannelDB）
create table if not exists REC_RecruitChannel (
  ID uuid primary key,
  Remark text,
  City varchar(255),
  Contact varchar(255),
  BaseInfo text,
  Name varchar(255),
  ViableMode varchar(255),
  Province varchar(255),
  CreateDate timestamp,
  ChannelTypeID uuid,
  ChannelTypeName varchar(255)
);
-- 招聘计划（RecruitPlan, RecruitPlanDB）
create table if not exists REC_RecruitPlan (
  ID uuid primary key,
  PrincipalUnit uuid,
  UnitID uuid,
  PrincipalID uuid,
  Name varchar(255),
  CoverArea varchar(255),
  Remark text,
  ApproveStatus int,
  Budget decimal(18,4),
  CreateDate timestamp,
  StartDate timestamp,
  EndDate timestamp,
  ApproveDate timestamp,
  SubmitDate timestamp
);
-- 招聘职位（RecruitPosition, RecruitPositionDB）
create table if not exists REC_RecruitPosition (
  ID uuid primary key,
  PositionID uuid,
  ActivityID uuid,
  UnitID uuid,
  WorkArea varchar(255),
  PositionDesc varchar(255),
  PositionDuty text,
  ReqTempNumber int,
  AnnouceStatus int,
  AnnouceType int,
  ReqNumber int,
  ValidDate timestamp,
  AnnouceDate timestamp,
  CreateDate timestamp,
  UnitName varchar(255),
  UnitCode varchar(255),
  PositionName varchar(255),
  AnnouceTypeDesc varchar(255),
  ActivityName varchar(255)
);
-- The names that RecruitPosition reads beside its own fields (unit, position, activity), which no caller
-- writes: filled from the rows its IDs name.
create or replace function rec_recruitposition_names() returns trigger language plpgsql as $$
begin
    select Name, Code into new.UnitName, new.UnitCode from ORG_Unit where ID = new.UnitID;
    select Name into new.PositionName from ORG_Position where ID = new.PositionID;
    select Name into new.ActivityName from REC_RecruitActivity where ID = new.ActivityID;
    return new;
end $$;
drop trigger if exists rec_recruitposition_names on REC_RecruitPosition;
create trigger rec_recruitposition_names before insert or update on REC_RecruitPosition
    for each row execute function rec_recruitposition_names();
-- 需求职位（ReqPosition, ReqPositionDB）
create table if not exists REC_ReqPosition (
  ID uuid primary key,
  PositionID uuid,
  PositionName varchar(255),
  ReqAppID uuid,
  UnitID uuid,
  Reason text,
  PositionDesc varchar(255),
  ApproveStatus int,
  UpdateStatus int,
  ReqType int,
  ReqNumber int,
  ReqEmpNumber int,
  ReqTempEmpNumber int,
  EnableDate timestamp,
  CreateDate timestamp,
  IsPricipalPos int
);
-- 招聘需求任务（ReqRecruit, ReqRecruitDB）
create table if not exists REC_ReqRecruit (
  ID uuid primary key,
  UnitID uuid,
  Name varchar(255),
  Content text,
  SendStatus int,
  CreateDate timestamp,
  StartDate timestamp,
  EndDate timestamp,
  SendDate timestamp
);

-- 招聘需求通知发到的单元（ReqRecruitNoticeDB）。
create table if not exists REC_ReqRecruitNotice (
  ReqRecruitID uuid not null,
  UnitID uuid not null,
  ReplyStatus int not null default 0,
  primary key (ReqRecruitID, UnitID)
);
-- 渠道类型、招聘对象、发布方式、录用设置（RecruitChannelDB, RecruitActivityDB, RecruitPositionDB, EmploySettingDB）。
create table if not exists REC_RecruitChannelType (ID uuid primary key, Name varchar(100), Index_ int default 0);
create table if not exists REC_Code_RecruitTarget (ID uuid primary key, Name varchar(100), Index_ int default 0);
create table if not exists REC_Code_AnnouceType (Code int primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_EmploySetting (FID uuid primary key, FName varchar(100), FIsShow int default 0, Index_ int default 0);
-- 录用审批意见的七个环节（录用设置页 EmploySetting.aspx 按这些 FID 保存是否启用；录用意见页按它们显示各环节），初始全部启用。
insert into REC_EmploySetting (FID, FName, FIsShow, Index_) values
  ('CDBBF96C-CFCF-4773-9C11-915240C1C1B8', '人力资源部初审', 1, 1),
  ('A4CFFC41-1F4E-4AF7-9884-0373577A33BA', '用人部门', 1, 2),
  ('878900EE-62BF-4DC7-BF6A-1A3979B565D4', '相关部门', 1, 3),
  ('F6F70887-24E6-4D86-8A81-A4D156B728F8', '人力资源部终审', 1, 4),
  ('3EA934E4-71B9-4FE4-B011-81A2F0A19D8A', '办公室主任', 1, 5),
  ('6E99C96B-93FB-4531-A5EE-01AB335FB43D', '总经理审批', 1, 6),
  ('911EA2F5-FBBB-48FA-A539-D3B1DA6DDAB3', '报到登记', 1, 7)
  on conflict do nothing;
-- 应聘者在职位上的阶段（高级人才，ApplicantDBUpdate.AddApplicantToHighType, PositionPhaseDBUpdate）。
create table if not exists REC_TRM_PositionPhase (
  ID uuid primary key,
  ApplicantID uuid,
  PositionID uuid,
  PhaseTypeID int,
  Status int default 0,
  FinishDate timestamp,
  CreateDate timestamp
);
-- 面试状态说明（InterViewStatus 的值）；11 为入职建员工后的已入职（录用管理的“已入职人员”，推断）。
create table if not exists REC_Code_InterviewStatus (Code int primary key, Description varchar(100));
insert into REC_Code_InterviewStatus (Code, Description) values
  (0, '初始化阶段'), (1, '筛选阶段'), (2, '笔试面试确认阶段'), (3, '淘汰'), (4, '不需面试'), (5, '阶段已经确认，无计划'),
  (6, '过程中'), (7, '未通过'), (8, '已通过不准备录用'), (9, '已经入职'), (10, '当即建员工'), (11, '已入职')
  on conflict do nothing;
alter table REC_InterView
  add column if not exists CanBeViewed int default 0;
-- What InterView reads of its applicant, position and unit beside its own fields (lists of a unit's
-- range filter on UnitID), which the pages that enter an applicant for a position don't write: taken from
-- the rows its IDs name where the caller left them empty.
create or replace function rec_interview_names() returns trigger language plpgsql as $$
declare r record;
begin
    select B.ApplicantName, S.Description as Sex, B.Age, B.Email, B.Mobile, B.PersonalCategory into r
      from REC_BaseInfo B left join REC_Code_Sex S on S.Code = B.SexType where B.ApplicantID = new.ApplicantID;
    if found then
        new.ApplicantName := coalesce(new.ApplicantName, r.ApplicantName); new.Sex := coalesce(new.Sex, r.Sex);
        new.Age := coalesce(new.Age, r.Age); new.Email := coalesce(new.Email, r.Email);
        new.Mobile := coalesce(new.Mobile, r.Mobile); new.PersonalCategory := coalesce(new.PersonalCategory, r.PersonalCategory);
    end if;
    select Name, UnitID into r from ORG_Position where ID = new.PositionID;
    if found then
        new.PositionName := coalesce(new.PositionName, r.Name); new.UnitID := coalesce(new.UnitID, r.UnitID);
    end if;
    select Name into r from ORG_Unit where ID = new.UnitID;
    if found then
        new.UnitName := coalesce(new.UnitName, r.Name);
    end if;
    return new;
end $$;
drop trigger if exists rec_interview_names on REC_InterView;
create trigger rec_interview_names before insert or update on REC_InterView
    for each row execute function rec_interview_names();
-- 人才库：应聘者基本信息（ApplicantDB，列的顺序见 ApplicantDB.BaseInfoFields）与简历各表。
create table if not exists REC_BaseInfo (
  ApplicantID uuid primary key,
  ApplicantName varchar(100), IDCardID varchar(50), Mobile varchar(50), ContactAddress varchar(255), Email varchar(100),
  SexType varchar(20), Birthday varchar(30), NationalityCode varchar(50), MarriedStatusCode varchar(50),
  CurrentYearSalaryCode varchar(50), HomePlaceCode varchar(50), WorkPeriodCode varchar(50), CensusCode varchar(50),
  HealthStatusCode varchar(50), ChannelID varchar(50), PersonalCategory int default 0, EverName varchar(100),
  NativePlace varchar(255), BirthPlace varchar(255), PostalCode varchar(20), PoliticsStatusCode varchar(50),
  FamilyOriginCode varchar(50), PersonalIngredientCode varchar(50), OriginCPositionType varchar(100), AttendWorkDate timestamp,
  ContinueWorkTime int, NowWorkSpeciality varchar(255), Nation varchar(50), OfficeTel varchar(50), HomeTel varchar(50),
  Age int, PassportID varchar(50), OriginCPTitle varchar(100), EnglishName varchar(100), TradeSimilarity uuid,
  PositionSimilarity uuid, Hobby varchar(255), recommender varchar(100), bloodtype uuid, Remark varchar(255),
  UniqueNumber varchar(50), remark1 varchar(255), remark2 uuid, ChannelTypeID varchar(50), FRecommenderPhone varchar(50),
  FRecommenderPlace varchar(255), FRecommenderRelation varchar(100), FNowAbode varchar(255), FStature varchar(20),
  FWeight varchar(20), FGetCPTime varchar(30), FFilePlace varchar(255), FMerit varchar(255), FHobby varchar(255),
  FApplyReason varchar(255), FFoodTypeID varchar(50), FPledge int, FOtherApplyPos varchar(255), FApplyDate varchar(30),
  FBDDate varchar(30), OriginPosition varchar(255), AllInfor text, CertificateInfo text, LanguageInfo text,
  ProjectInfo text, SkillInfo text, TrainingInfo text, EducourseInfo text, WorkCourseInfo text, FConnectDate timestamp,
  MainDiplomaCode int, GraduateSchool varchar(255), DiplomaCode varchar(50), SpecialityName varchar(255),
  EmployeeID uuid, CreateDate timestamp, IdentityTypeCode int default 0
);
-- rec_app_resume (an applicant's resume in single values, ApplicantInfo) is a view: 030-hrc2-recruit.sql.
create table if not exists rec_app_workcourse (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, StartDate timestamp, EndDate timestamp, Company varchar(255), Position varchar(255), Remark text);
create table if not exists rec_app_prjexperience (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, StartDate timestamp, EndDate timestamp, ProjectName varchar(255), Remark text);
create table if not exists rec_app_educourse (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, StartDate timestamp, EndDate timestamp, School varchar(255), DiplomaCode int, SpecialityCode varchar(50));
create table if not exists rec_app_trainingcourse (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, StartDate timestamp, EndDate timestamp, Course varchar(255), Remark text);
create table if not exists rec_app_certificate (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, Name varchar(255), GetDate timestamp);
create table if not exists rec_app_languageability (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, LanguageCode varchar(50), AbilityCode varchar(50));
create table if not exists rec_app_itskill (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, SkillCode varchar(50), GradeCode varchar(50));
create table if not exists rec_app_attach (ID uuid primary key default gen_random_uuid(), ApplicantID uuid, FileName varchar(255), Content bytea);
-- 求职意向（ApplicantDBUpdate.ApplicantSaveJobWill：ApplicantJobWillEdit 页的顺序）。
create table if not exists REC_App_JobWill (
  ApplicantID uuid primary key, WorkKindCode varchar(50), SalaryCode varchar(50), Trades text, TradeCodes text, Functions text,
  FunctionCodes text, Places text, PlaceCodes text, Kinds text, KindCodes text, SelfRemark text, WorkKindName varchar(100),
  SalaryName varchar(100), SalaryPay varchar(50)
);
-- 招聘阶段与结论（PhaseType, TRMConclusion：index_ 为排序）。
-- 高级人才各阶段的活动（RCSystem.PhaseActivity 的插入与提交，评价跟踪页读取）
create table if not exists REC_TRM_PhaseActivity (ID uuid primary key, PositionPhaseID uuid, PhaseTypeID int, Status int,
  ActorID uuid, ActorName varchar(50), ActorPosition varchar(50), ActorOrgFullName varchar(800), RecorderID uuid,
  RecorderName varchar(50), HappenDate timestamp, Remark text, ConclusionID int);
create table if not exists REC_TRM_PhaseType (ID int primary key, Name varchar(100), Description varchar(255), index_ int default 0);
create table if not exists REC_TRM_Conclusion (ID int primary key, Name varchar(100), Description varchar(255), index_ int default 0);
-- 证件（IOHRInit, IORegister 的 given SQL）。
create table if not exists REC_HRInitCertificate (FID uuid, FReviewExamID uuid, FCertificateID varchar(255));
create table if not exists REC_RegisterCertificate (FID uuid, FReviewExamID uuid, FCertificateID varchar(255));

-- RecruitSystem: one table per entity, read and written field by field (RecruitSystemDB.XxxDBInfo / XxxDBUpdate : ColumnDB).
create table if not exists RC_RecruitPlan (
  ID uuid primary key,
  Name varchar(255),
  CompanyCode varchar(255),
  RecruitTarget uuid,
  RecruitType uuid,
  Budget decimal(18,4),
  CoverArea varchar(255),
  ExecuteDepartment uuid,
  ExecutePerson uuid,
  StartDate timestamp,
  EndDate timestamp,
  Remark text,
  SubmitStatus int,
  PassDate timestamp,
  RealCost decimal(18,4),
  RealStartTime timestamp,
  RealEndTime timestamp,
  SummaryMemo text,
  UpMean varchar(255),
  IsCopy int,
  CreateDate timestamp
);
create table if not exists RC_RecruitActivity (
  ID uuid primary key,
  RecruitPlan_ID uuid,
  RecruitActivityName varchar(255),
  Place varchar(255),
  StartDate timestamp,
  EndDate timestamp,
  ActivityStatus int,
  RecruitTarget uuid,
  Remark text,
  IsCopy int,
  CreateDate timestamp
);
create table if not exists RC_RecruitUnit (
  ID uuid primary key,
  Dept_ID uuid,
  Position_ID uuid,
  WorkArea varchar(255),
  RecuitTarget uuid,
  ValidDate timestamp,
  PositionDescription text,
  PositionDuty text,
  AnnouceStatus boolean,
  EnableStatus int,
  AnnouceDate timestamp,
  RecruitUnitType int,
  NeedingNumber int,
  RecruitActivity_ID uuid,
  CompanyCode varchar(255),
  IsCopy int,
  CreateDate timestamp
);
create table if not exists RC_PositionRequirementUnit (
  ID uuid primary key,
  Position uuid,
  PositionName varchar(255),
  AppID uuid,
  Department uuid,
  Reason text,
  PositionDescription text,
  NeedingPersonNumber int,
  EnableDate timestamp,
  Status int,
  ConfirmStatus int,
  BelongApplication uuid,
  RequirementType int,
  UpdateLog int,
  CreateDate timestamp
);
create table if not exists RC_ComPositionRm (
  ID uuid primary key,
  Position uuid,
  PositionName varchar(255),
  Department uuid,
  Reason text,
  PositionDescription text,
  NeedingPersonNumber int,
  EnableDate timestamp,
  Status int,
  ConfirmStatus int,
  ComeFrom int,
  UpdateLog int,
  BelongApplication uuid,
  RequirementType int,
  CApp_ID uuid,
  CreateDate timestamp
);
create table if not exists RC_CompanyPersonelRequirement (
  ID uuid primary key,
  Name varchar(255),
  SubmitDate timestamp,
  PassDate timestamp,
  RemindDate timestamp,
  Remark text,
  Status int,
  CompanyCode varchar(255),
  CreateDate timestamp
);
create table if not exists RC_DeptPersonelRequirement (
  ID uuid primary key,
  DeptID uuid,
  PassDate timestamp,
  CreateDate timestamp
);
create table if not exists RC_DeptPersonelRequirementNotice (
  ID uuid primary key,
  Name varchar(255),
  Content text,
  Startdate timestamp,
  EndDate timestamp,
  SendDate timestamp,
  SubmitStatus boolean,
  DeptStatus int,
  Company_Code varchar(255),
  CreateDate timestamp
);
create table if not exists RC_RequirementApplication (
  ID uuid primary key,
  Name varchar(255),
  Notice uuid,
  Department uuid,
  ApplyDate timestamp,
  PassDate timestamp,
  Status int,
  AppType int,
  Remark text,
  CompanyCode varchar(255),
  CreateDate timestamp
);
create table if not exists RC_RecruitTarget (
  ID uuid primary key,
  Remark text,
  RecruitTargetName varchar(255),
  CreateDate timestamp
);
create table if not exists RC_RecruitType (
  ID uuid primary key,
  RecruitTypeName varchar(255),
  Remark text,
  CreateDate timestamp
);
create table if not exists RC_RecruitInstrument (
  ID uuid primary key,
  InstrumentName varchar(255),
  UsingAt varchar(255),
  Province varchar(255),
  City varchar(255),
  ContactMethod varchar(255),
  BaseInfo text,
  Remark text,
  CompanyCode varchar(255),
  CreateDate timestamp
);
create table if not exists RC_InterView (
  ID uuid primary key,
  InterViewTime timestamp,
  InterViewPlace varchar(255),
  ContactPerson varchar(255),
  ContactPhone varchar(255),
  ConfirmStatus int,
  ReplyDeadline timestamp,
  InterViewResult int,
  InterViewStatus int,
  ReplyResult varchar(255),
  LatestWorkDate timestamp,
  LowestSalary int,
  Applicant_ID uuid,
  CreateDate timestamp
);
create table if not exists RC_NoticeSettings (
  ID uuid primary key,
  Company_ID uuid,
  MailSMTP varchar(255),
  NoticeSubject varchar(255),
  NoticeContent text,
  NoticeFormat varchar(255),
  NoticeSender varchar(255),
  NoticeFooter varchar(255),
  ContactPerson varchar(255),
  ContactPhone varchar(255),
  CompanyCode varchar(255),
  CreateDate timestamp
);

-- 邮件服务器设置（NoticeSettingsDB, MailSetting：唯一一行）。
create table if not exists RC_MailSetting (
  ID uuid primary key,
  SMTPAddress varchar(255), AuthenAccount varchar(100), AuthenPassword varchar(100), AdminEmail varchar(100),
  IsAuthen boolean default false, IsSenderAuthen boolean default false, IsISOTitle boolean default false,
  IsSendEmail boolean default false, IsSendSms boolean default false, IsUseAdminMail boolean default false
);
-- 用人需求通知发到的部门（DeptPersonelRequirementNoticeDB*）。
create table if not exists RC_DPR_NoticeDept (
  Notice_ID uuid not null,
  Dept_ID uuid not null,
  DeptStatus int not null default 0,
  primary key (Notice_ID, Dept_ID)
);
-- 应聘者（RecruitSystemDB.ApplicantDB，列的顺序见 ApplicantDB.Fields）与简历各表。
-- RC_Applicant and vRC_Applicant (RecruitSystem.Applicant, 应聘人员信息's left list) are views over REC_BaseInfo, the
-- applicants that ApplicantAdd and the import pages store: 030-hrc3-applicant-list.sql.
create table if not exists RC_AppResume (ID uuid primary key, Applicant_ID uuid, StartTime timestamp, EndTime timestamp, Corp varchar(255), DoWork varchar(255), Prover varchar(100));
create table if not exists RC_AppFamilyRelation (ID uuid primary key, Applicant_ID uuid, Name varchar(100), Self_Relation varchar(50), BirthDay timestamp, WorkCompany varchar(255), PoliticsStatus varchar(50));
create table if not exists RC_AppDiploma (ID uuid primary key, Applicant_ID uuid, Diploma varchar(50), Speciality varchar(100), EnrollmentTime timestamp, StudyModality varchar(50), SchoolingLength int, GraduateTime timestamp, GraduateSchool varchar(255), Degree varchar(50), DegreeTime timestamp, DegreeState varchar(50), DegreeUnit varchar(255));
create table if not exists RC_AppLanguageAbility (ID uuid primary key, Applicant_ID uuid, LanguageType varchar(50), Skill varchar(50));
-- 面试流程数据与评分（InterView: given SQL on RC_InterviewDatas and v_Rc_InterView）。
create table if not exists RC_InterviewDatas (
  ID uuid primary key, ApplicantID uuid, HREmployeeID uuid, ProcInstID uuid, Result int default 0, Exam_Grade varchar(50), CreateDate timestamp
);
create table if not exists RC_InterviewScores (
  ID uuid primary key, DataID uuid, NodeID uuid, ExaminerID uuid, Comment varchar(1000), Score int, Sequence int
);
create or replace view v_Rc_InterView as
  select D.ApplicantID, D.ProcInstID, D.Result, D.Exam_Grade, S.ID as ScoreID, S.NodeID, S.ExaminerID, S.Comment, S.Score, S.Sequence
  from RC_InterviewDatas D inner join RC_InterviewScores S on S.DataID = D.ID;

-- 面试流程的各轮（RCSystem.InterViewProcess, RCSystemDB.InterViewProcessDB）与评价等级（CodeClass, InterViewProcess.GetGradeID）。
create table if not exists REC_InterViewProcess (
  ID uuid primary key,
  InterviewID uuid not null,
  Sequence int not null default 1,
  Interviewer uuid,
  InterviewDate timestamp,
  Score decimal(18,4) default 0,
  InterviewScore decimal(18,4) default 0,
  GradeID uuid,
  Grade int default 0,
  Remark text,
  Status int default 0,
  ViewPlace varchar(255)
);
create table if not exists rec_code_appraisegrade (ID uuid primary key, Name varchar(100), index_ int default 0);

-- The applicant's resume attachments: a multi-row info set registered under the fixed table and
-- field ids that ApplicantAccessoryEdit.aspx and RCSystem/Applicant.LoadResumeAccessory name
-- (table 9B262E37…, its applicant field 2A1AF9A3… named ApplicantID, the key the page gives the list).
create table if not exists RC_AppAccessory (ID uuid primary key, ApplicantID uuid, Name varchar(255), FileName varchar(255));
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select '9B262E37-B055-4C74-8665-BA570919B5A9', '简历附件', 2, 'RC_AppAccessory'
  where not exists (select 1 from HRMS_Tables where ID = '9B262E37-B055-4C74-8665-BA570919B5A9');
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, Sequence_)
  select '2A1AF9A3-A5FA-4485-894F-F2F222194222', '9B262E37-B055-4C74-8665-BA570919B5A9', '应聘者ID', 'ApplicantID', 'UniqueIdentifier', 1
  where not exists (select 1 from HRMS_Fields where ID = '2A1AF9A3-A5FA-4485-894F-F2F222194222');
-- Its Name (the attachment's name, which LoadResumeAccessory and the attachment list show; field ID 推断), an
-- applicant input field (the list's category F753C4F2…, itemType 4).
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_)
  select '9B262E37-0000-4000-8000-000000000002', '9B262E37-B055-4C74-8665-BA570919B5A9', '名称', 'Name', 'NVarChar', 255, 2
  where not exists (select 1 from HRMS_Fields where ID = '9B262E37-0000-4000-8000-000000000002');
insert into HRMS_FieldCategories (ID, Name) values ('F753C4F2-DBF6-417E-AEAA-C259343E445C', '应聘者信息录入字段') on conflict (ID) do nothing;
insert into HRMS_FieldCategoryMembers (FieldID, CategoryID)
  select '9B262E37-0000-4000-8000-000000000002', 'F753C4F2-DBF6-417E-AEAA-C259343E445C'
  where not exists (select 1 from HRMS_FieldCategoryMembers where FieldID = '9B262E37-0000-4000-8000-000000000002');

-- Applicants' photos (RCSystem.Photo): FEntryID is the applicant (REC_BaseInfo.ID), FType 1 an ID photo.
create table if not exists REC_Photo (FID uuid primary key, FEntryID uuid, FType int default 0, FData bytea, FFileName varchar(255), FPhotoType varchar(100), FCreateDate timestamp);

-- The recruitment rights whose unit ranges the RCManage pages read (WebUtils.GetPermissionCode,
-- GetUserPermissionRanges; the IDs are the pages'), given with the company 总公司 as range to the HR
-- position 人事专员 of the sign-in seed (zz-login-data.sql), whose user works in recruitment.
insert into HRMS_Permissions (ID, Name) values
  ('1958D588-2B10-4251-8029-D6D7B4663DB3', '部门用工申请'), ('73A6F418-1121-4756-A04F-FBAE8D854C4A', '用工征集管理'),
  ('0C927C6A-6FD9-43DC-B713-C235DA6AE15B', '人力规划管理'), ('E4A181D9-D2DB-4DFA-8534-82283725355C', '招聘计划管理'),
  ('DDA322C7-B6C7-4380-83E3-D14BAF310420', '招聘职位管理'), ('71D84A20-7A73-4907-9B9F-6241775C75D7', '招聘信息管理'),
  ('EA99F40C-A3D0-4442-AC4C-4ABF67D4E039', '应聘人员列表'), ('8AEDF25A-F9B2-4F3C-9D21-80CD5881D8F8', '简历初筛'),
  ('A6CB5B0A-6D08-47EA-88FB-A2C9724CE32D', '面试管理'), ('6DFA1A8F-A642-4F7F-A0B5-6CAB6847EA76', '用人部门筛选'),
  ('3F636713-EE3A-4C27-9A26-AAF350D65EA2', '甄选录用'), ('653685C0-D925-4241-A1D3-EA1BF678C8B4', '招聘总结'),
  ('EF919F24-BA62-4C8B-A0D6-1BC4C6C26216', '应聘人员综合报表'), ('31AA6E0A-1823-445E-9722-8331D77DD1CC', '高级人才列表')
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', ID from HRMS_Permissions
  where ID in ('1958D588-2B10-4251-8029-D6D7B4663DB3', '73A6F418-1121-4756-A04F-FBAE8D854C4A', '0C927C6A-6FD9-43DC-B713-C235DA6AE15B',
    'E4A181D9-D2DB-4DFA-8534-82283725355C', 'DDA322C7-B6C7-4380-83E3-D14BAF310420', '71D84A20-7A73-4907-9B9F-6241775C75D7',
    'EA99F40C-A3D0-4442-AC4C-4ABF67D4E039', '8AEDF25A-F9B2-4F3C-9D21-80CD5881D8F8', 'A6CB5B0A-6D08-47EA-88FB-A2C9724CE32D',
    '6DFA1A8F-A642-4F7F-A0B5-6CAB6847EA76', '3F636713-EE3A-4C27-9A26-AAF350D65EA2', '653685C0-D925-4241-A1D3-EA1BF678C8B4',
    'EF919F24-BA62-4C8B-A0D6-1BC4C6C26216', '31AA6E0A-1823-445E-9722-8331D77DD1CC')
    and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = HRMS_Permissions.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select PositionID, RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and RightID <> '9550955C-6E7D-47B7-8FBF-EA62570D5A3E'
    and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);

-- The resume's code lists (RCSystem.CodeClass: select * … order by index_, and the description of a code),
-- which the applicant pages fill their lists from; the sex list with the values the pages name
-- (Applicant.Sex: 1 男, 2 女, otherwise 未说明).
create table if not exists REC_Code_Sex (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
insert into REC_Code_Sex (Code, Description, Index_) values ('0', '未说明', 0), ('1', '男', 1), ('2', '女', 2)
  on conflict do nothing;
create table if not exists REC_Code_HomePlace (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_WorkPeriod (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_YearSalary (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_HealthStatus (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_MarriedStatus (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Census (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Nationality (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_WorkKind (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_MonthSalary (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Trade (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Function (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_WillWorkPlace (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_CompanyKind (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_PoliticsStatus (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_FamilyOrigin (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_PersonalIngredient (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Speciality (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Skill (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_SkillGrade (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Position (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_Diploma (Code varchar(20) primary key, Description varchar(100), Index_ int default 0);
create table if not exists REC_Code_FoodTypeStatus (FID varchar(50) primary key, FName varchar(100), FCode varchar(20));
create table if not exists rec_code_tradesimilarity (ID uuid primary key, Name varchar(100), index_ int default 0);
create table if not exists rec_code_positionsimilarity (ID uuid primary key, Name varchar(100), index_ int default 0);
create table if not exists rec_code_remark (ID uuid primary key, Name varchar(100), index_ int default 0);
create table if not exists HM_EM_BloodType (ID uuid primary key, Name varchar(100), index_ int default 0);

-- The recruitment business services whose workflow use the pages ask for (ServiceFactory.GetService: the
-- requisition 2260C7D0…, the HR plan B8EB5BF4…, the recruitment plan 063CC463…, the employment D08A65FE…),
-- built in and run without workflow until one is set up.
insert into HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn) values
  ('2260C7D0-9A6B-4905-A277-31DCAC29E4E1', '用工申请', 0, 1), ('B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48', '人力规划', 0, 1),
  ('063CC463-F5B4-4865-ADD7-963206A57EE8', '招聘计划', 0, 1), ('D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA', '录用', 0, 1)
  on conflict (ID) do nothing;
