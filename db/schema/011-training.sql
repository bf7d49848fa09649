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
