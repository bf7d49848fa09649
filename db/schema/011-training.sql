-- Tables of the training subsystem (part 011, TRSystem; data access DataAccess/src/TRSystemDB),
-- from the columns the facade reads and writes and the given SQL.
-- T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean, nvarchar = varchar,
-- ntext = text, image = bytea.

-- Course categories (TrainClassType), a tree under the fixed root that GetFullName stops at.
create table if not exists HR_TR_TrainClassType (
  ID uuid primary key,
  ParentID uuid,
  Code varchar(80),
  Name varchar(200),
  Description varchar(1000),
  CreateDate timestamp
);
insert into HR_TR_TrainClassType (ID, ParentID, Code, Name, Description, CreateDate)
  values ('3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7', null, '', '课程类别', '', now()) on conflict do nothing;

-- Course natures, training types, channel types, teacher levels, exam score grades (code tables).
create table if not exists HR_TR_Code_ClassType (ID uuid primary key, Code varchar(80), Description varchar(200), Index_ int default 0);
create table if not exists HR_TR_Code_TrainType (ID uuid primary key, Code varchar(80), Description varchar(200), Index_ int default 0);
create table if not exists HR_TR_Code_ChannelType (ID uuid primary key, Code varchar(80), Name varchar(200));

-- Teacher categories (TrainTeacherType) and the base-data items and classes that the teacher
-- category tree is kept in (HRBaseItem; F7Item joins HR_Base_ItemRef on the referenced row's ID).
create table if not exists HR_TR_TrainTeacherType (
  ID uuid primary key,
  ParentID uuid,
  Code varchar(80),
  Name varchar(200),
  Description varchar(1000),
  CreateDate timestamp
);
create table if not exists HR_Base_ItemClass (FItemClassID uuid primary key);
alter table HR_Base_ItemClass
  add column if not exists FBusinessTypeID uuid,
  add column if not exists FNumber varchar(80),
  add column if not exists FName varchar(200),
  add column if not exists FSQLTableName varchar(100);
create table if not exists HR_Base_Item (FItemID uuid primary key);
alter table HR_Base_Item
  add column if not exists FItemClassID uuid,
  add column if not exists FNumber varchar(200),
  add column if not exists FName varchar(200),
  add column if not exists FName_CHT varchar(200),
  add column if not exists FName_EN varchar(200),
  add column if not exists FParentID uuid,
  add column if not exists FLevel int default 1,
  add column if not exists FDetail int default 1,
  add column if not exists FDeleted int default 0,
  add column if not exists FRemark varchar(1000);
create table if not exists HR_Base_ItemRef (FItemID uuid, FRefID varchar(200));

-- Training channels (institutions) and their teachers.
create table if not exists HR_TR_TrainChannel (
  ID uuid primary key,
  Name varchar(200),
  ChannelType uuid,
  ContactWay varchar(500),
  Province varchar(100),
  City varchar(100),
  Cost numeric(18, 2),
  Describe varchar(2000),
  CreateDate timestamp
);
create table if not exists HR_TR_TrainTeacher (
  ID uuid primary key,
  Code varchar(80),
  Name varchar(200),
  Brief varchar(2000),
  ChannelID uuid,
  Type int default 0,
  TeacherLevelID uuid,
  Cost numeric(18, 2),
  CtgyID uuid,
  Scores numeric(18, 2),
  EmployeeID uuid
);
create table if not exists HR_TR_ChannelTeacher (ID uuid primary key, ChannelID uuid, TeacherID uuid);

-- Books, their categories and borrowings (a return deletes the borrowing).
create table if not exists HR_TR_BookCategory (ID uuid primary key, Name varchar(200), Index_ int default 0);
create table if not exists HR_TR_Book (
  ID uuid primary key,
  Number varchar(80),
  Name varchar(200),
  Author varchar(200),
  PublishHourse varchar(200),
  PublishDate timestamp,
  CategoryID uuid,
  UnitID uuid,
  TotalAmount int default 0,
  CurrentAmount int default 0,
  Price numeric(18, 2),
  Content text
);
create table if not exists HR_TR_BookBorrow (ID uuid primary key, BookID uuid, EmpID uuid, BorrowAmount int default 0, BorrowDate timestamp);

-- Training suggestions.
create table if not exists HR_TR_Suggestion (
  ID uuid primary key,
  SuggestiveEmpID uuid,
  Title varchar(200),
  Content text,
  CompanyCode varchar(400),
  SuggestiveTime timestamp
);

-- Courses, their channels, teachers, materials and participants.
create table if not exists HR_TR_TrainClass (
  ID uuid primary key,
  Code varchar(80),
  Name varchar(200),
  ClassTypeID uuid,
  UnitID uuid,
  UnitName varchar(200),
  CompetencyID uuid,
  Aim varchar(2000),
  SchemaCode varchar(80),
  Remark varchar(2000),
  PartCondition varchar(2000),
  Content text,
  IsPublic int default 0,
  MinNum int default 0,
  BaseTypeID uuid,
  BaseTrainClassID uuid,
  PlanHours numeric(18, 2),
  FixedCost numeric(18, 2),
  ValidBeginDate timestamp,
  ValidEndDate timestamp,
  CreateDate timestamp,
  HasContract int default 0,
  HasCertificate int default 0,
  FContentView text,
  FFileDownloadUrl varchar(1000)
);
-- TrainClass reads the course's UnitName with the row and saves only UnitID: the unit's name follows UnitID.
create or replace function hr_tr_trainclass_unit() returns trigger language plpgsql as $$
begin
    select Name into new.UnitName from ORG_Unit where ID = new.UnitID;
    return new;
end $$;
drop trigger if exists hr_tr_trainclass_unit on HR_TR_TrainClass;
create trigger hr_tr_trainclass_unit before insert or update on HR_TR_TrainClass
    for each row execute function hr_tr_trainclass_unit();
create table if not exists HR_TR_ClassChannel (ID uuid primary key, ClassID uuid, ChannelID uuid, Type int default 0);
create table if not exists HR_TR_ClassTeacher (ID uuid primary key, ClassID uuid, TeacherID uuid, Type int default 0);
create table if not exists HR_TR_ClassMaterial (ID uuid primary key, ClassID uuid, MaterialID uuid);
create table if not exists HR_TR_ClassParticipator (
  ID uuid primary key,
  SourceID uuid,
  SourceType int default 0,
  Participator uuid,
  ParticipatorType int default 0,
  IsRequired int default 0
);

-- Training materials and their attachments.
create table if not exists HR_TR_TrainMaterial (ID uuid primary key, Name varchar(200), Brief varchar(2000), PublicDate timestamp);
create table if not exists HR_TR_AttachmentFile (
  ID uuid primary key,
  MaterialID uuid,
  Name varchar(200),
  FileName varchar(500),
  ContentType varchar(200),
  FileSize int default 0,
  Content bytea,
  UploadDate timestamp
);

-- Classes a training requirement assigns (RequirementClass; ApplicantID is the requirement).
create table if not exists HR_TR_RequirementClass (
  ID uuid primary key,
  ClassID uuid,
  ApplicantID uuid,
  Type int default 0,
  PartNum int default 0,
  Status int default 0,
  AdviceDate timestamp,
  AdvicePlanDate varchar(200),
  Condition varchar(2000)
);

-- Teacher levels (code table).
create table if not exists HR_TR_Code_TeacherLevel (ID uuid primary key, Code varchar(80), Description varchar(200), Index_ int default 0);

-- Questionnaires and their items; a questionnaire instance's per-item score totals.
create table if not exists HR_TR_Questionnaire (
  ID uuid primary key,
  Name varchar(200),
  UnitID uuid,
  ItemAmount int default 0,
  TotalScore numeric(18, 2),
  IsUsed int default 0,
  Origin int default 0,
  CreateDate timestamp
);
create table if not exists HR_TR_QuestionnaireItem (
  ID uuid primary key,
  QnID uuid,
  Number int default 0,
  Name varchar(500),
  Content text,
  Score numeric(18, 2),
  QuestionPoint uuid,
  CodeName varchar(200)
);
create table if not exists HR_TR_QuestionnaireItemReply (ID uuid primary key, QInstanceID uuid, QnItemID uuid, TotalScore numeric(18, 2));

-- Exam papers, their items, online exam answers and exam results.
create table if not exists HR_TR_Paper (
  ID uuid primary key,
  Name varchar(200),
  UnitID uuid,
  ItemAmount int default 0,
  TotalScore numeric(18, 2),
  IsUsed int default 0,
  Origin int default 0,
  CreateDate timestamp
);
-- The papers under the name that the given check of a new paper's name and unit reads (Paper.IsHasExportToUnit).
create or replace view HR_TR_ExamPaper as select * from HR_TR_Paper;
create table if not exists HR_TR_PaperItem (
  ID uuid primary key,
  PaperID uuid,
  Number int default 0,
  Name varchar(500),
  Content text,
  Answer text,
  Score numeric(18, 2)
);
create table if not exists HR_TR_PaperExamReply (ID uuid primary key, ExamID uuid, PaperItemID uuid, Answer text, Score numeric(18, 2));
-- Exams sent for an activity's course (TRSystem.ActivityExam); HR_TR_ExamClass.ActivityExamID points here.
create table if not exists HR_TR_ActivityExam (ID uuid primary key, ActivityID uuid, ClassID uuid, ExamPaperID uuid, CreateDate timestamp, EndDate timestamp);
create table if not exists HR_TR_ExamClass (
  ID uuid primary key,
  ActivityExamID uuid,
  ClassID uuid,
  EmployeeID uuid,
  Mark numeric(18, 2),
  ExamDate timestamp,
  IsPass int default 0,
  GradeCode varchar(80)
);

-- Notices of a training activity and the classes they concern.
create table if not exists HR_TR_ActivityInfo (
  ID uuid primary key,
  ActivityID uuid,
  Subject varchar(500),
  Content text,
  ValidDate timestamp,
  CreatDate timestamp
);
create table if not exists HR_TR_ActivityInfoClass (ID uuid primary key, ActivityInfoID uuid, ClassID uuid);

-- Training plans (ApproveStatus 0 not submitted, 1 in approval, 2 passed, 3 not passed), their
-- courses (ExecuteTimes: how many activities carried the course out) and summaries.
create table if not exists HR_TR_TrainPlan (
  ID uuid primary key,
  UnitID uuid,
  Name varchar(200),
  CustomSpan varchar(200),
  StartDate timestamp,
  EndDate timestamp,
  Budget numeric(18, 2),
  Weight numeric(18, 2),
  ApproveStatus int default 0,
  ApproveDate timestamp,
  CreateDate timestamp
);
create table if not exists HR_TR_TrainPlanClass (
  ID uuid primary key,
  TrainPlanID uuid,
  ClassID uuid,
  ClassName varchar(200),
  ClassType varchar(200),
  PlanHours numeric(18, 2),
  PlanStartDate timestamp,
  PlanEndDate timestamp,
  AverageCost numeric(18, 2),
  Remark varchar(2000),
  IsObjSaved int default 0,
  ExecuteTimes int default 0,
  ExecuteStatus int default 0,
  CreateDate timestamp
);
-- TrainPlanClass and TrainActivityClass read ClassName (read-only) with the row and save only ClassID: the course's name
-- follows ClassID.
create or replace function hr_tr_class_name() returns trigger language plpgsql as $$
begin
    select Name into new.ClassName from HR_TR_TrainClass where ID = new.ClassID;
    return new;
end $$;
drop trigger if exists hr_tr_trainplanclass_class on HR_TR_TrainPlanClass;
create trigger hr_tr_trainplanclass_class before insert or update on HR_TR_TrainPlanClass
    for each row execute function hr_tr_class_name();
create table if not exists HR_TR_TrainPlanSummary (
  ID uuid primary key,
  TrainPlanID uuid,
  RealCost numeric(18, 2),
  ApproveStatus int default 0,
  ApproveDate timestamp,
  CreateDate timestamp
);

-- Training activities (RunStatus: 4 started ...), their classes, training and exam styles,
-- summaries, class summaries and withdrawn approvals.
create table if not exists HR_TR_TrainActivity (
  ID uuid primary key,
  UnitID uuid,
  Code varchar(80),
  Name varchar(200),
  RunStatus int default 0,
  Budget numeric(18, 2),
  StartDate timestamp,
  EndDate timestamp,
  Approver uuid,
  ApproveDate timestamp,
  ApprivalDate timestamp,
  ApprivalCode varchar(80),
  ExecuteCode varchar(80),
  Principal uuid,
  CustomSpan varchar(200),
  Content text,
  CreateDate timestamp
);
create table if not exists HR_TR_TrainActivityClass (
  ID uuid primary key,
  ActivityID uuid,
  ClassID uuid,
  PlanID uuid,
  ClassName varchar(200),
  ClassType varchar(200),
  TrainPlace varchar(500),
  Remark varchar(2000),
  PlanHours numeric(18, 2),
  BaseTrainClassID uuid,
  BaseTypeID uuid,
  Budget numeric(18, 2),
  PlanStartDate timestamp,
  PlanEndDate timestamp,
  OrganizingDeptId uuid,
  OrganizingPrincipalId uuid,
  HasCertificate boolean default false,
  HasContract boolean default false,
  IsSent boolean default false,
  CreateDate timestamp
);
drop trigger if exists hr_tr_trainactivityclass_class on HR_TR_TrainActivityClass;
create trigger hr_tr_trainactivityclass_class before insert or update on HR_TR_TrainActivityClass
    for each row execute function hr_tr_class_name();
create table if not exists HR_TR_Code_TrainStyle (FID uuid primary key, FName varchar(200), FIndex int default 0);
create table if not exists HR_TR_Code_ExamStyle (FID uuid primary key, FName varchar(200), FIndex int default 0);
create table if not exists HR_TR_ActivityTrainStyle (FActivityID uuid, FTrainStyle varchar(100));
create table if not exists HR_TR_ActivityExamStyle (FActivityID uuid, FExamStyle varchar(100));
create table if not exists HR_TR_ActivitySummary (
  ID uuid primary key,
  ActivityID uuid,
  RealStartDate timestamp,
  RealEndDate timestamp,
  RealCost numeric(18, 2),
  Remark varchar(2000),
  Status int default 0,
  CreateDate timestamp
);
create table if not exists HR_TR_ClassSummary (
  ID uuid primary key,
  ActivityClassID uuid,
  RealHours numeric(18, 2),
  RealCost numeric(18, 2),
  RealBeginDate timestamp,
  RealEndDate timestamp
);
create table if not exists HR_TR_TrainActivityAntiApprove (
  ID uuid primary key,
  TrainActivityID uuid,
  AntiApproverID uuid,
  AntiApproveDate timestamp,
  Reason varchar(2000)
);

-- Employees' training records.
create table if not exists HR_TR_EmpTrainNote (
  ID uuid primary key,
  EmployeeID uuid,
  ActivityID uuid,
  ClassID uuid,
  ChannelID uuid,
  TeacherID uuid,
  ExamClassID uuid,
  ContractID uuid,
  CertificateID uuid,
  BaseTrainClassID uuid,
  BaseTypeID uuid,
  NoteStatus int default 0,
  StartDate timestamp,
  EndDate timestamp,
  ClassHours numeric(18, 2),
  RequireTimes int default 0,
  RealTimes int default 0,
  HasAttended int default 0,
  OnBusiness int default 0,
  AttendRecord varchar(2000),
  AttendMemo varchar(2000),
  AbilityAppraisal varchar(2000),
  ExamCode varchar(80),
  ExamPaperName varchar(200),
  ExamPoint numeric(18, 2),
  FIsPass int default 0,
  FIsClassHasCertificate int default 0,
  FIsClassHasContract int default 0,
  TrainPlace varchar(500),
  TrainCost numeric(18, 2),
  TeacherCost numeric(18, 2),
  PlaceCost numeric(18, 2),
  MaterialCost numeric(18, 2),
  MachineCost numeric(18, 2),
  StationeryCost numeric(18, 2),
  EateryCost numeric(18, 2),
  BusinessCost numeric(18, 2),
  OtherCost numeric(18, 2),
  Note varchar(2000),
  Remark varchar(2000),
  NoteLogDate timestamp,
  WriteDate timestamp,
  CreateDate timestamp
);

-- Training requirements (answers to a training notice; Status 0 not submitted, 1 submitted) and
-- employees' training applications; the courses they ask for are in HR_TR_RequirementClass.
create table if not exists HR_TR_TrainRequirement (
  ID uuid primary key,
  NoticeID uuid,
  TrainNo varchar(80),
  Name varchar(200),
  ClassName varchar(200),
  ClassTypeID uuid,
  FTrainClassID uuid,
  ApplyOrgUnit uuid,
  ApplyUnitManagerID uuid,
  ActualizeUnitID uuid,
  ActualizeManagerID uuid,
  OperaterID uuid,
  ApplyDate timestamp,
  BeginDate timestamp,
  EndDate timestamp,
  TrainPlanTime varchar(200),
  PartNum int default 0,
  Aim varchar(2000),
  Content text,
  Condition varchar(2000),
  AdviceChannel varchar(500),
  AdviceTeacher varchar(500),
  ContactWay varchar(500),
  Remark varchar(2000),
  Status int default 0,
  IsClassBuilded int default 0
);
create table if not exists HR_TR_TrainApplication (
  ID uuid primary key,
  Name varchar(200),
  ClassName varchar(200),
  ClassType uuid,
  FTrainClassID uuid,
  OperaterID uuid,
  Sender uuid,
  ApplyDate timestamp,
  StartDate timestamp,
  EndDate timestamp,
  PlanHours numeric(18, 2),
  Cost numeric(18, 2),
  Address varchar(500),
  Aim varchar(2000),
  Content text,
  AdviceChannel varchar(500),
  AdviceTeacher varchar(500),
  ContactWay varchar(500),
  Remark varchar(2000),
  Status int default 0,
  IsClassBuilded int default 0
);

-- Custom fields of training records (their columns are added by the field setup) and the
-- record statuses.
create table if not exists HR_TR_TrainNoteEx (ID uuid primary key, TrainningNoteID uuid);
-- Their table definition FA535440…, which EmpTrainNoteEdit's extension control NoteEx reads (itemType 5, key TrainningNoteID;
-- TrainNoteImport/TrainNoteExport find the table by this name and take its fields with Built_in 0 as the custom ones):
-- 推断, the plainest one, as the field setup (not in the tree) would define it: a singleton table (TableType 1, one row a
-- record) with its built-in ID and TrainningNoteID and one custom text field 培训心得 (FExperience; its type in lower case, as
-- TrainNoteImport's check of a custom column compares it), in the training records' input field category F75774F2… that
-- the control shows for itemType 5 (推断: the category's name).
alter table HR_TR_TrainNoteEx add column if not exists FExperience varchar(500);
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select 'FA535440-4B90-47DD-A48F-CD66C060EF9C', '培训记录附加信息', 1, 'HR_TR_TrainNoteEx'
  where not exists (select 1 from HRMS_Tables where ID = 'FA535440-4B90-47DD-A48F-CD66C060EF9C');
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_, InputType, AllowNull, Built_in)
  select f.id::uuid, 'FA535440-4B90-47DD-A48F-CD66C060EF9C', f.name, f.sys, f.typ, f.len, f.seq, f.input, true, f.bi from (values
    ('FA535440-0000-4000-8000-000000000001', 'ID', 'ID', 'UniqueIdentifier', 16, 0, null, 1),
    ('FA535440-0000-4000-8000-000000000002', '培训记录ID', 'TrainningNoteID', 'UniqueIdentifier', 16, 1, null, 1),
    ('FA535440-0000-4000-8000-000000000003', '培训心得', 'FExperience', 'nvarchar', 500, 2, 'TextBox', 0)) f(id, name, sys, typ, len, seq, input, bi)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
insert into HRMS_FieldCategories (ID, Name) values ('F75774F2-DBF6-417E-AEAA-C259343E445C', '培训记录信息录入字段') on conflict (ID) do nothing;
insert into HRMS_FieldCategoryMembers (FieldID, CategoryID)
  select 'FA535440-0000-4000-8000-000000000003', 'F75774F2-DBF6-417E-AEAA-C259343E445C'
  where not exists (select 1 from HRMS_FieldCategoryMembers where FieldID = 'FA535440-0000-4000-8000-000000000003');
create table if not exists HR_TR_Code_NoteStatus (ID uuid primary key, Code varchar(80), Description varchar(200), Index_ int default 0);

-- Questionnaires given in an activity, combined questionnaires, employees' answer sheets and
-- their answers.
create table if not exists HR_TR_ActivityQuestionnaire (
  ID uuid primary key,
  ActivityID uuid,
  SourceID uuid,
  QuestionnaireID uuid,
  QnInstanceID uuid,
  SurveyType int default 0,
  SurveyResult numeric(18, 2),
  CreateDate timestamp,
  EndDate timestamp
);
create table if not exists HR_TR_CombinQuestionnaire (ID uuid primary key, QnID uuid, Sort int default 0, CreateDate timestamp);
create table if not exists HR_TR_QuestionnaireLog (ID uuid primary key, QInstanceID uuid, EmpID uuid, Status int default 0);
create table if not exists HR_TR_QuestionEmpReply (ID uuid primary key, QnLogID uuid, QnItemID uuid, Evalute varchar(2000), Score numeric(18, 2));

-- How each unit handles a training notice.
create table if not exists HR_TR_NoticeProcess (
  ID uuid primary key,
  NoticeID uuid,
  OrgUnitID uuid,
  DutyEmployee uuid,
  Status int default 0,
  Num int default 0,
  SubmitDate timestamp
);

-- Notices sent for training activities and their SMS receivers (an employee, position or unit).
create table if not exists HR_TR_ActivityMsg (ID uuid primary key, Subject varchar(500), Content text, SMSFlag int default 0, SendFlag boolean default false);
create table if not exists HR_TR_ActivityMsgReceiver (ID uuid primary key, MsgID uuid, ReceiverID uuid, Type int default 0);

-- ---------------------------------------------------------------------------------------------
-- TrainingSystem (data access DataAccess/src/TrainingSystemDB): each business object holds its ID
-- and reads/writes one column per property. The column order of TR_TrainingProgram,
-- TR_TrainingProgramActivity, TR_TrainingPlanActivity, TR_PersonalApply and
-- TR_TrainingRequirementActivity follows the given `Insert Into ... Select` copies of ActivityBase.

-- Training projects (ActivityBase) with the positions and employees they are meant for.
create table if not exists TR_ActivityBase (ID uuid primary key, Subject varchar(500), Category uuid, Content text, Purpose text, CompanyCode varchar(200));
create table if not exists TR_ProjectPosition (ID uuid primary key, ActivityBaseID uuid, PositionID uuid);
create table if not exists TR_ProjectEmployee (ID uuid primary key, ActivityBaseID uuid, EmployeeID uuid);
-- Project categories (Type 0) and book categories (Type 1).
create table if not exists TR_ProjectCategory (ID uuid primary key, Category varchar(200), CompanyCode varchar(200), Type smallint default 0);

-- Training programs (implementation plans) and their activities.
create table if not exists TR_TrainingProgram (ID uuid primary key, StartTime timestamp, EndTime timestamp, Status smallint default 0,
    AcceptTime timestamp, CompanyCode varchar(200), IsCopy int default 0);
create table if not exists TR_TrainingProgramActivity (ID uuid primary key, TrainingProgramID uuid, ActivityBaseID uuid, StartTime timestamp,
    PlanHours int default 0, AlertTime timestamp, Status smallint default 0, FromSource smallint default 0, Memo varchar(2000),
    UpdateLog int default 0, IsCopy int default 0);

-- Training plan activities, their attendees and feedback.
create table if not exists TR_TrainingPlanActivity (ID uuid primary key, ActivityBaseID uuid, StartTime timestamp, EndTime timestamp,
    Duration int default 0, budget numeric(18, 2) default 0, Cost numeric(18, 2) default 0, Address varchar(500), Organ varchar(500),
    Instructor varchar(500), HasCertificate smallint default 0, HasContract smallint default 0, FromSource smallint default 0,
    OrganizingDept uuid, OrganizingPrincipal uuid, Summarys text, SummarizedTime timestamp, UpPoint smallint default 0, UpMean varchar(2000),
    Memo varchar(2000), Status smallint default 0, CompanyCode varchar(200), HasSendEmp smallint default 0, UpdateLog int default 0,
    IsCopy int default 0);
create table if not exists TR_Attendee (ID uuid primary key, TrainingPlanActivityID uuid, EmpID uuid, HasLeave smallint default 0,
    AttendRecord varchar(2000), AttendMemo varchar(2000), Memo varchar(2000), Note text, NoteLogTime timestamp);
create table if not exists TR_Feedback (ID uuid primary key, TrainingPlanActivityID uuid, RationalityOpinion smallint default 0,
    TechingModeOpinion smallint default 0, TrainingTimeOpinion smallint default 0, InstructorUnderstandLevel smallint default 0,
    InstructorExpressLevel smallint default 0, InstructorControlLevel smallint default 0, InstructorResultOpinion smallint default 0,
    ContentForMe smallint default 0, OrganizedLevel smallint default 0, ResultOpinion smallint default 0, Suggestion varchar(2000));

-- Personal applications and requirement activities, requirement notices, the departments they go to and their feedback.
create table if not exists TR_PersonalApply (ID uuid primary key, ActivityBaseID uuid, StartTime timestamp, EndTime timestamp,
    PlanHours int default 0, Cost numeric(18, 2) default 0, Address varchar(500), Organ varchar(500), ContactMode varchar(500),
    Applicant uuid, ApplyTime timestamp, Memo varchar(2000), Status smallint default 0, UpdateLog int default 0, IsCopy int default 0);
create table if not exists TR_TrainingRequirementActivity (ID uuid primary key, ActivityBaseID uuid, InformID uuid,
    SuggestLecturer varchar(500), SuggestOrgan varchar(500), ContactMode varchar(500), ForDept uuid, StartTime timestamp,
    RequirementType smallint default 0, ApplyTime timestamp, Memo varchar(2000), Status smallint default 0, UpdateLog int default 0,
    IsCopy int default 0);
create table if not exists TR_RequirementInform (ID uuid primary key, Name varchar(500), Content text, StartTime timestamp, EndTime timestamp,
    StopTime timestamp, FromDept uuid, Sender uuid, Status smallint default 0, CompanyCode varchar(200), FromInformID uuid);
create table if not exists TR_RequirementInformDept (ID uuid primary key, InformID uuid, DeptID uuid);
create table if not exists TR_RequirementFeedback (ID uuid primary key, InformID uuid, DeptID uuid, SubmitTime timestamp,
    FeedbackStatus smallint default 0);

-- Training systems (a project recommended per company).
create table if not exists TR_TrainingSystem (ID uuid primary key, ActivityBaseID uuid, CompanyCode varchar(200), RecommendInfo text, Memo varchar(2000));

-- Papers (IsCheck 1: appraisal forms), their questions, and online exams taken on them.
create table if not exists TR_Paper (ID uuid primary key, Name varchar(500), CompanyCode varchar(200), CompanyCodeForCheck varchar(200),
    FromCompanyCode varchar(200), Types int default 0, IsCheck int default 0, LogTime timestamp);
create table if not exists TR_Question (ID uuid primary key, PaperID uuid, Number smallint default 0, Content text, Answer text, Point smallint default 0);
create table if not exists TR_OnlineExam (ID uuid primary key, PaperID uuid, EmployeeID uuid, AttendeeID uuid, ReadMode smallint default 0,
    ReadEmpID uuid, IssueTime timestamp, StopTime timestamp, TotalScore smallint default 0, Status smallint default 0);

-- Questionnaires handed to employees (on a paper) and their members.
create table if not exists TR_EmpQuestionnaire (ID uuid primary key, PaperID uuid, QName varchar(500), StartTime timestamp, EndTime timestamp);
create table if not exists TR_EmpMember (ID uuid primary key, EmpQuestionnaireID uuid, EmpID uuid, Type int default 0, SubmitStatus int default 0);

-- Appraisal checks and their details.
create table if not exists TR_Check (ID uuid primary key, ApplicantID uuid, AppTime timestamp, Location varchar(500), Status int default 0, ProcInstId uuid);
create table if not exists TR_CheckDetail (ID uuid primary key, CheckID uuid);

-- Books and their loans, channels, suggestions, training information and training institutions.
create table if not exists TR_Books (ID uuid primary key, BookName varchar(500), Code varchar(200), Content text, CategoryID uuid,
    PublishRoom varchar(500), PublishTime timestamp, Author varchar(200), Price numeric(18, 2) default 0, Quantity int default 0,
    CompanyCode varchar(200));
create table if not exists TR_BookLender (ID uuid primary key, BookID uuid, EmpID uuid, LendTime timestamp, Number int default 0);
create table if not exists TR_Channel (ID uuid primary key, Title varchar(500), Category uuid, Content text, UrlPath varchar(500),
    PublishTime timestamp, CompanyCode varchar(200));
create table if not exists TR_Suggestion (ID uuid primary key, Title varchar(500), Content text, SuggestiveEmpID uuid, SuggestiveTime timestamp,
    CompanyCode varchar(200));
create table if not exists TR_TrainingInfo (ID uuid primary key, Title varchar(500), Content text, PublishTime timestamp, Status smallint default 0,
    BarID uuid, CompanyCode varchar(200));
create table if not exists TR_TrainingInstrument (ID uuid primary key, Name varchar(500), Organization varchar(500), Province varchar(200),
    City varchar(200), ContactMode varchar(500), Introduction text, Memo varchar(2000), CompanyCode varchar(200));

-- ---------------------------------------------------------------------------------------------
-- TRSystem exams, notices and questionnaire instances (ExamPaperInstanceDB, OnLineExamDB, TrainNoticeDB,
-- QuestionnaireInstanceDB, ClassSummaryDB, TrainApprivalDB).

-- Exam paper instances (one exam on a paper), the employees' online exams (Status 0 not submitted,
-- 1 submitted, 2 appraised; ScoreSort the rank) and the grade bands of an instance (ID = the instance).
create table if not exists HR_TR_ExamPaperInstance (ID uuid primary key, Name varchar(200), PaperID uuid, EndDate timestamp,
    CreateDate timestamp, IsActivity int default 0);
create table if not exists HR_TR_OnLineExam (ID uuid primary key, PaperInstanceID uuid, PaperID uuid, ExamClassID uuid, EmpID uuid,
    AppriaserID uuid, AppriaserType int default 0, Mark numeric(18, 2), GradeCode varchar(10), ScoreSort int, Status int default 0,
    EndDate timestamp, CreateDate timestamp);
create table if not exists HR_TR_PaperExamGrade (ID uuid, UpScore numeric(18, 2), DownScore numeric(18, 2), GradeCode varchar(10));
-- Score grades (code table): 000 excellent, 001 good, 002 pass, 003 fail.
create table if not exists HR_TR_Code_ScoreGrade (ID uuid primary key, Code varchar(10), GradeCode varchar(10), Description varchar(200), Index_ int default 0);
insert into HR_TR_Code_ScoreGrade (ID, Code, GradeCode, Description, Index_)
select v.id::uuid, v.code, v.code, v.description, v.idx from (values
    ('5d1b7a00-0000-4000-8000-000000000000', '000', '优秀', 0), ('5d1b7a00-0000-4000-8000-000000000001', '001', '良好', 1),
    ('5d1b7a00-0000-4000-8000-000000000002', '002', '合格', 2), ('5d1b7a00-0000-4000-8000-000000000003', '003', '不合格', 3)) v(id, code, description, idx)
where not exists (select 1 from HR_TR_Code_ScoreGrade g where g.Code = v.code);

-- Training requirement notices (Status 0 not sent, 1 sent, 2 completed).
create table if not exists HR_TR_TrainNotice (ID uuid primary key, Content text, FromOrgUnit uuid, Sender uuid, Status int default 0,
    Startdate timestamp, EndDate timestamp, DeadLine timestamp, FParticularize text);

-- Questionnaire instances (one survey with a questionnaire; QnName and QnTotalScore follow QnID) and
-- the grades set for an instance.
create table if not exists HR_TR_QuestionnaireInstance (ID uuid primary key, Name varchar(200), QnID uuid, StartDate timestamp,
    EndDate timestamp, IsActivity int default 0, QnName varchar(200), QnTotalScore numeric(18, 2));
create or replace function hr_tr_questionnaireinstance_qn() returns trigger language plpgsql as $$
begin
    select Name, TotalScore into new.QnName, new.QnTotalScore from HR_TR_Questionnaire where ID = new.QnID;
    return new;
end $$;
drop trigger if exists hr_tr_questionnaireinstance_qn on HR_TR_QuestionnaireInstance;
create trigger hr_tr_questionnaireinstance_qn before insert or update on HR_TR_QuestionnaireInstance
    for each row execute function hr_tr_questionnaireinstance_qn();
create table if not exists HR_TR_QuestionnaireGradeSet (ID uuid primary key default gen_random_uuid(), Name varchar(200),
    UpScore numeric(18, 2), DownScore numeric(18, 2), QnInstanceID uuid);

-- The training rights that the pages ask for by ID (WebUtils.GetUserPermissionRanges / GetPermissionCode), held
-- by the position 人事专员 of zz-login-data.sql over the company 总公司, so that its employee (user employee)
-- manages training there; the administrator, who is no employee, has no unit range for them.
insert into HRMS_Permissions (ID, Name, RightType) values
  ('0edccb9e-6c0e-49ba-80d6-da8a660c617f', '借还书管理', 1), ('163afc07-cd19-40ba-bd9f-0742ae089c82', '培训问卷', 1),
  ('18354776-77fc-4250-bdcd-dde82f5de5fd', '考试汇总', 1), ('1b254a16-90d0-480a-9bbd-d4a1f1bcf5a7', '培训考试', 1),
  ('2687810d-381a-42d6-80b1-bc4857aabe20', '培训活动评估', 1), ('269b7f30-e42a-41a1-859c-0b37df37c230', '培训需求', 1),
  ('290588d3-fb3c-45b4-bf1d-43ad79387cec', '培训信息', 1), ('2a316be0-bf0a-4e92-a3ce-84cc6d0e5b27', '试卷管理', 1),
  ('2abdbdb6-5188-45a4-868b-8420b215d0bb', '培训活动编辑', 1), ('2c607b54-391a-414c-aeac-6cc3202501ff', '培训记录', 1),
  ('36bae236-d7d5-4b5e-b8da-fd61735944ff', '问卷发送', 1), ('5599f241-c523-451a-8775-a17330cae84c', '问卷汇总', 1),
  ('59793907-9cfa-431e-8359-b4246693525b', '培训建议', 1), ('7d4a06f5-0e99-4fc1-87b0-f8ca88532238', '问卷管理', 1),
  ('8615616c-1401-4648-b416-9edf43cc5481', '培训申请单', 1), ('87caf59a-4cf7-4408-8bc4-18c593cb077a', '培训报表', 1),
  ('8a2c18f2-13a6-4c05-a39f-fc672a6c5a73', '图书管理', 1), ('ab9001a8-9911-4224-b148-0057906b36a1', '试卷发送', 1),
  ('b6cf1804-7d55-4139-835b-2e8142e062a0', '培训规划', 1), ('c0a198cb-12b0-43e3-b628-f0872d4bf41c', '培训讲师', 1),
  ('f01f82cf-6abb-4a9e-8ed2-e53d45d37c30', '培训活动', 1), ('ffc89eac-7c94-49ee-bbdf-b23c1e6489cc', '培训通知', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', P.ID from HRMS_Permissions P where P.Name in ('借还书管理', '培训问卷', '考试汇总',
    '培训考试', '培训活动评估', '培训需求', '培训信息', '试卷管理', '培训活动编辑', '培训记录', '问卷发送', '问卷汇总', '培训建议',
    '问卷管理', '培训申请单', '培训报表', '图书管理', '试卷发送', '培训规划', '培训讲师', '培训活动', '培训通知')
  and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = P.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select R.PositionID, R.RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID <> '9550955C-6E7D-47B7-8FBF-EA62570D5A3E'
  and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);
-- Training institution types (no page of the tree edits them; the institution page needs one to save): inferred.
insert into HR_TR_Code_ChannelType (ID, Code, Name) values
  ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0001', '01', '内部机构'), ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0002', '02', '外部机构')
  on conflict (ID) do nothing;
-- The questionnaire items' points of view (public code category QUESTIONPOINT, QuestionnaireItemEdit): inferred.
insert into HR_Base_PublicCodeCategory (FID, FName) values ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0100', 'QUESTIONPOINT') on conflict (FID) do nothing;
insert into HR_Base_PublicCode (FID, FCategoryTypeID, FNumber, FName, FIndex) values
  ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0101', '5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0100', '01', '课程内容', 1),
  ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0102', '5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0100', '02', '讲师授课', 2)
  on conflict (FID) do nothing;
-- The service whose workflow switch the activity summary page reads (TrainActivitySumarryEdit; the 转正 service of
-- SystemSettingWorkFlow), without a workflow.
insert into HRMS_Services (ID, Name, IsUseWorkflow) values ('847AE1BB-F261-4C74-B2DB-766812011B2C', '转正', 0) on conflict (ID) do nothing;
