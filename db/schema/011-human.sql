-- Tables of the personnel, organisation, user-right and message subsystems of the business facade (part 011) and their
-- data access (DataAccess/: HumanSystemDB, UserSystemDB, MessageSystemDB, BaseSystemDB.TableDB, Security.UserRule), from the
-- columns the facade reads and writes and the given SQL. Several tables are shared with the desktop-client parts (k3hr.sql),
-- so each is created only where absent and its columns added where missing. T-SQL tinyint columns are the domain tinyint.
set client_min_messages = warning;

-- Organisation units: the code of a unit is its parent's code, ".", and its own code. CategoryID 1 group, 2 company,
-- 3 team, 4 department, 5 user-defined unit; StatusID 1 in use.
create table if not exists ORG_Unit (ID uuid primary key);
alter table ORG_Unit
  add column if not exists Code varchar(400), add column if not exists Name varchar(200),
  add column if not exists Name_CHT varchar(200), add column if not exists Name_En varchar(200),
  add column if not exists FullName varchar(1600), add column if not exists SelfCode varchar(80),
  add column if not exists OrderCode varchar(400), add column if not exists K3UnitCode varchar(80),
  add column if not exists CategoryID int default 0, add column if not exists StatusID int default 1,
  add column if not exists UnitLevel uuid, add column if not exists FrameworkID uuid,
  add column if not exists CreateTime timestamp, add column if not exists EndTime timestamp;
create table if not exists ORG_Framework (ID uuid primary key, Name varchar(100), Built_In int default 0, IsDelete int default 0);
insert into ORG_Framework (ID, Name, Built_In) values
  ('EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B', '行政组织', 1), ('0B03A697-36DC-4CE7-9508-C33531065E02', '工作小组', 1)
  on conflict (ID) do nothing;
create table if not exists ORG_BusinessGroup (UnitID uuid primary key, PrincipalID uuid, Corporator varchar(100),
  WorkScope varchar(500), Description varchar(500), TradeID uuid, EconomyCategoryID uuid, Telephone varchar(50), Fax varchar(50),
  Address varchar(255), PostCode varchar(20), Email varchar(100), Homepage varchar(255), PositionSytemKey uuid);
create table if not exists ORG_Company (UnitID uuid primary key, PrincipalID uuid, Corporator varchar(100),
  WorkScope varchar(500), Description varchar(500), TradeID uuid, EconomyCategoryID uuid, Telephone varchar(50), Fax varchar(50),
  Address varchar(255), PostCode varchar(20), Email varchar(100), Homepage varchar(255), PositionSystemKey uuid,
  IsReferrence_PS int default 1);
create table if not exists ORG_Department (UnitID uuid primary key, CompanyID uuid, PrincipalID uuid,
  Responsibility varchar(1000), Description varchar(1000), Telephone varchar(50), Fax varchar(50), Email varchar(100));
create table if not exists ORG_Team (UnitID uuid primary key, PrincipalID uuid, TaskUrl varchar(255), Schedule varchar(255),
  Description varchar(500));
create table if not exists ORG_UnknowUnit (UnitID uuid primary key, PrincipalID uuid, Description varchar(500));
create table if not exists ORG_Unit_Member (UnitID uuid not null, EmID uuid not null, primary key (UnitID, EmID));

-- Positions and who holds them (IsPrimary 1 primary post, 0 part-time; TempTransferType 1 seconded in, 2 seconded out).
create table if not exists ORG_Position (ID uuid primary key);
alter table ORG_Position
  add column if not exists Code varchar(400), add column if not exists Name varchar(200),
  add column if not exists Name_CHT varchar(200), add column if not exists Name_En varchar(200),
  add column if not exists UnitID uuid, add column if not exists JobID uuid, add column if not exists ParentID uuid,
  add column if not exists Number_ int default 0, add column if not exists PositionSelfCode varchar(80),
  add column if not exists PositionType varchar(50), add column if not exists IsPrincipal int default 0,
  add column if not exists IsAllowExceed int default 0, add column if not exists DescriptionID uuid,
  add column if not exists CreateTime timestamp, add column if not exists PositionEndTime timestamp,
  add column if not exists NumberEnableDate timestamp, add column if not exists IsDelete int default 0;
create table if not exists ORG_PositionType (ID varchar(50) primary key, Name varchar(100));
create table if not exists ORG_Position_Employee (ID uuid primary key default newid());
alter table ORG_Position_Employee
  add column if not exists EmID uuid, add column if not exists PositionID uuid, add column if not exists IsPrimary int default 1,
  add column if not exists TempTransferType int, add column if not exists Index_ int default 0,
  add column if not exists JobGradeID uuid, add column if not exists IsInludedInPositionSetting int default 1,
  add column if not exists IsInUnitCount int default 1;
create table if not exists ORG_PositionPropertyHistory (ID uuid primary key, PositionID uuid, OldParentID uuid,
  NewParentID uuid, ChangeDate timestamp);
create table if not exists ORG_PositionDescription (ID uuid primary key, PositionID uuid, Purpose varchar(2000),
  Responsibility varchar(2000), Description varchar(2000), CreateTime timestamp, EndTime timestamp);
create table if not exists ORG_PositionDescription_Skill (PositionDescriptionID uuid, SkillID uuid, Importance smallint,
  Level_ smallint);
create table if not exists ORG_PositionDescDuty (ID uuid primary key, PositionDescriptionID uuid, SerialNo varchar(50),
  Description varchar(2000), Weight numeric(9, 2));
create table if not exists ORG_PositionDescExtraReq (ID uuid primary key, PositionDescriptionID uuid, Title varchar(200),
  Description varchar(2000), Importance int, ListOrder int default 0);
create table if not exists ORG_PositionDescEditor (ID uuid primary key, EditorID uuid, PositionID uuid);
-- The HR plan of a position, one row a month (BaseInfo.ImportDataForHrPlan: FMonth 0 the yearly plan, 1 to 12 the months).
create table if not exists Org_PositionPlan (PositionID uuid, FYear int, FMonth int, Qty int, CheckStatus int default 0,
  IsDeleted int default 0);

-- Position systems: jobs, job classes (levels), job categories, grades, skills.
create table if not exists ORG_Job (ID uuid primary key);
alter table ORG_Job
  add column if not exists Name varchar(200), add column if not exists Description varchar(1000),
  add column if not exists Index_ int default 0, add column if not exists JobCategoryID uuid, add column if not exists IsDelete int default 0;
create table if not exists Org_JobClass (ID uuid primary key);
alter table Org_JobClass
  add column if not exists Name varchar(200), add column if not exists Description varchar(1000), add column if not exists JobID uuid,
  add column if not exists GradeID uuid, add column if not exists IsDeleted int default 0;
create table if not exists ORG_JobCategory (ID uuid primary key, Name varchar(200), Index_ int default 0, PositionSystemKey uuid,
  IsDelete int default 0);
create table if not exists Org_JobGrade (ID uuid primary key);
alter table Org_JobGrade
  add column if not exists Name varchar(200), add column if not exists Index_ int default 0, add column if not exists GradeSystemID uuid,
  add column if not exists PositionSystemKey uuid, add column if not exists IsDelete int default 0;
create table if not exists ORG_JobGradeSystem (GradeSystemID uuid, PositionSystemKey uuid, IsReferrence_gs int default 0);
create table if not exists ORG_JobGradeControl (ID uuid primary key, CompanyID uuid, PositionSystemKey uuid, FirstGradeID uuid,
  LastGradeID uuid, Range uuid);
create table if not exists ORG_JobSystem (ID uuid primary key, Type int default 0);
create table if not exists ORG_JobSystemUnit (JobSystemID uuid, UnitID uuid, IsReferrence int default 0);
create table if not exists ORG_Skill (ID uuid primary key, Name varchar(200), CategoryID uuid, PositionSystemKey uuid,
  IsDelete int default 0);
create table if not exists ORG_SkillCategory (ID uuid primary key, Name varchar(200), PositionSystemKey uuid, IsDelete int default 0);

-- Employees: base information (Employee reads every column below), work information, skills, leave and pay declarations.
-- Status 1 in service, 2 left, 3 retired, 4 suspended.
create table if not exists HM_Employees (EM_ID uuid primary key);
alter table HM_Employees
  add column if not exists Code varchar(80), add column if not exists Name varchar(50), add column if not exists EverName varchar(50),
  add column if not exists Sex tinyint default 0, add column if not exists IDCardID varchar(50),
  add column if not exists PastportNum varchar(50), add column if not exists Birthday timestamp,
  add column if not exists NativePlace varchar(100), add column if not exists BirthPlace varchar(100),
  add column if not exists Nationality varchar(50), add column if not exists Telphone varchar(50),
  add column if not exists Address varchar(255), add column if not exists Postalcode varchar(20),
  add column if not exists EMail varchar(100), add column if not exists FSmtpAccount varchar(100),
  add column if not exists FSmtpPassword varchar(255), add column if not exists Health varchar(50),
  add column if not exists MarriedStatus tinyint default 0, add column if not exists FamilyOrigin varchar(50),
  add column if not exists PersonalIngredient varchar(50), add column if not exists StartWordTime timestamp,
  add column if not exists ContinueWorkTime tinyint default 0, add column if not exists WorkTerm tinyint default 0,
  add column if not exists EngagerType tinyint default 0, add column if not exists ContractType tinyint default 0,
  add column if not exists EmploymentType varchar(50), add column if not exists NowWorkSpeciality varchar(100),
  add column if not exists IDCardAddress varchar(255), add column if not exists IDAddress varchar(255),
  add column if not exists PoliticsStatus varchar(50), add column if not exists Status tinyint default 1,
  add column if not exists UniqueCertificateClass int default 1, add column if not exists Mobile varchar(50),
  add column if not exists Height numeric(9, 2) default 0, add column if not exists BloodType varchar(10),
  add column if not exists BankName varchar(100), add column if not exists BankAccountNum varchar(100),
  add column if not exists SocialSecurityNum varchar(100), add column if not exists ApplicantID uuid,
  add column if not exists RetirementDate timestamp, add column if not exists ReInPosType int,
  add column if not exists ProcessStatus int default 0, add column if not exists FItemID int,
  add column if not exists FIsHREmp int default 1, add column if not exists FNumber varchar(80),
  add column if not exists PhotoName varchar(255), add column if not exists IsDataChange int default 0,
  add column if not exists ArchiveAuditStatus int default 0, add column if not exists ArchiveAuditor uuid,
  add column if not exists ArchiveAuditDate timestamp;
create table if not exists HM_EM_WorkType (ID smallint primary key, Name varchar(50), InPositionNumber int default 1,
  InPositionType int default 0);
insert into HM_EM_WorkType (ID, Name, InPositionNumber) values (1, '正式', 1), (2, '试用', 1), (3, '临时', 0)
  on conflict (ID) do nothing;
-- The order that the employee-type F7 (F7EmployeeType: order by index_) lists them in (推断: the ID's order).
alter table HM_EM_WorkType add column if not exists Index_ int;
update HM_EM_WorkType set Index_ = ID where Index_ is null;
create table if not exists HM_Em_WorkInfo (EM_ID uuid primary key);
alter table HM_Em_WorkInfo
  add column if not exists Type_ tinyint, add column if not exists EmpTypeID uuid, add column if not exists ProbationTerm tinyint,
  add column if not exists EnterDate timestamp, add column if not exists InDueDate timestamp,
  add column if not exists InPositionDate timestamp, add column if not exists GradeID uuid,
  add column if not exists EnterGroupDate timestamp, add column if not exists EnterCompDate timestamp,
  add column if not exists EnterDeptDate timestamp, add column if not exists ReJoinGroupDate timestamp,
  add column if not exists InJobDate timestamp, add column if not exists FInJobLevelDate timestamp,
  add column if not exists PAEffectiveDate timestamp, add column if not exists DimissionDate timestamp,
  add column if not exists EmploymentUnitID uuid, add column if not exists EmploymentUnitName varchar(200),
  add column if not exists IsReview varchar(10), add column if not exists ReviewStartDate timestamp,
  add column if not exists ReviewEndDate timestamp, add column if not exists SalaryStandardType uuid,
  add column if not exists ReInPosType int, add column if not exists ProcessStatus int default 0,
  add column if not exists FIsReserved int default 0;
create table if not exists HM_EM_Skill (EM_ID uuid, SkillID uuid, Level_ tinyint);
create table if not exists HM_EM_Furlough (ID uuid primary key, EM_ID uuid, FromDate timestamp, ToDate timestamp,
  Reason varchar(500));
create table if not exists HM_EM_PositionHistory (ID uuid primary key, EM_ID uuid, PositionID uuid, BeginDate timestamp,
  EndDate timestamp, ChangeType varchar(50), Reason varchar(500));
create table if not exists HM_EM_ChangeInfo (ID uuid primary key, EM_ID uuid, ChangeDate timestamp, ChangeType varchar(50));
create table if not exists HM_EM_PayDeclare (ID uuid primary key, EM_ID uuid, Amount numeric(18, 2), Remark varchar(500),
  CheckStatus int default 0, CheckDesc varchar(500), CheckDate timestamp);
create table if not exists HM_Relations (ID uuid primary key, Name varchar(100), Built_In int default 0);
create table if not exists HM_RelationInstances (ID uuid primary key, RelationID uuid, EM_ID uuid);
create table if not exists HM_RelationInstanceTargets (InstanceID uuid, EM_ID uuid);
create table if not exists HM_Accessories (ID uuid primary key, Name varchar(255), CategoryID uuid, EM_ID uuid,
  ContentType varchar(100), Content bytea, Filename varchar(255), CreateDate timestamp);
-- Employees' photos (HumanSystem: Accessory.GetPhotoContent/GetPhotoContentType, AccessoryDB.CreatePhoto; 016 EmployeeDB.SavePhoto).
create table if not exists HM_EM_Photos (ID uuid primary key, EM_ID uuid, ContentType varchar(100), Content bytea, FileName varchar(255),
  CreateDate timestamp);
create table if not exists HM_AccessoryCategories (ID uuid primary key, Name varchar(100), ParentID uuid);
-- Personnel workflows (IsValidStatus 0: still in the flow).
create table if not exists Wf_biz_DimissionInfo (ID uuid primary key default newid());
alter table Wf_biz_DimissionInfo add column if not exists EM_ID uuid, add column if not exists IsValidStatus int default 0,
  add column if not exists Reason varchar(500), add column if not exists DimissionDate timestamp;
create table if not exists Wf_biz_RetireInfo (ID uuid primary key default newid());
alter table Wf_biz_RetireInfo add column if not exists EM_ID uuid, add column if not exists IsValidStatus int default 0;
create table if not exists Wf_biz_RedployInfo (ID uuid primary key default newid());
alter table Wf_biz_RedployInfo add column if not exists EM_ID uuid, add column if not exists IsValidStatus int default 0;
create table if not exists Wf_biz_EmployeeIndueInfo (ID uuid primary key default newid());
alter table Wf_biz_EmployeeIndueInfo add column if not exists EM_ID uuid, add column if not exists IsValidStatus int default 0;
create table if not exists HR_Redeploy (ID uuid primary key default newid(), EmID uuid, NewPositionID uuid, Status int default 0);
create table if not exists HR_RC_InsideApply (ID uuid primary key, EM_ID uuid, PositionID uuid, CompanyCode varchar(400),
  UnitID uuid, ActivityID uuid, ApplyDate timestamp, Status int default 0);

-- Users, groups and rights (Security.UserRule, RightManageDB, FieldRightDB).
create table if not exists HRMS_Users (ID uuid primary key);
alter table HRMS_Users add column if not exists PayUserID int, add column if not exists MobileQueryPassword bytea;
create table if not exists HRMS_UserGroups (ID uuid primary key, Name varchar(50), Description varchar(500), Built_in boolean default false);
create table if not exists HRMS_UserGroup_Members (GroupID uuid, UserID uuid);
create table if not exists HRMS_UserGroupPositionMembers (GroupID uuid, PositionID uuid);
create table if not exists HRMS_Permissions (ID uuid primary key);
alter table HRMS_Permissions add column if not exists Name varchar(200), add column if not exists ParentID uuid,
  add column if not exists RightCode varchar(100), add column if not exists IsCCRight int default 0,
  add column if not exists IsReport int default 0, add column if not exists RightType int default 1,
  add column if not exists Updated int default 0;
create table if not exists HRMS_PositionRight (PositionID uuid, RightID uuid, FEnableDefaultRange int default 1);
create table if not exists HRMS_PositionAgent (ID uuid primary key, PositionID uuid, Agentor uuid, BeginTime timestamp,
  EndTime timestamp);
create table if not exists HRMS_PositionRight_Range (ID uuid default newid(), PositionID uuid, RightID uuid, Range uuid);
create table if not exists HRMS_RightGroup (ID uuid primary key, Name varchar(100), Description varchar(500), GroupClass int default 0);
create table if not exists HRMS_RightGroup_Right (GroupID uuid, RightID uuid);
create table if not exists HRMS_RightGroup_Position (GroupID uuid, PositionID uuid);
create table if not exists HRMS_SysManage (UserID uuid, UnitID uuid);
create table if not exists HRMS_EmployeeRight_Field (ID uuid primary key, EM_ID uuid, FieldID uuid, rightType int);
create table if not exists HRMS_EmployeeRight_Table (ID uuid primary key, EM_ID uuid, TableID uuid, rightType int);

-- Registered tables and fields of the ledgers (BaseSystem Table, TableField; BaseSystemDB.TableDB).
create table if not exists HRMS_Tables (ID uuid primary key, Name varchar(200), Name_CHT varchar(200), Name_En varchar(200),
  sys_table_name varchar(128), Built_in int default 0, Category varchar(100), Description varchar(500));
create table if not exists HRMS_Fields (ID uuid primary key, TableID uuid, Name varchar(200), Name_CHT varchar(200),
  Name_En varchar(200), sys_field_name_ varchar(128), DataType varchar(50), DataLength int, RefFieldID uuid, RefShowFieldID uuid,
  AllowNull int default 1, DefaultExpress varchar(255), InputType int default 0, Remark varchar(500), Status int default 1,
  Built_in int default 0, Category varchar(100), Alias varchar(200), Sequence_ int default 0, FWeisu int default 0,
  IsLocked int default 0);
create table if not exists HRMS_TableCategories (ID uuid primary key, Name varchar(100));
create table if not exists HRMS_TableCategoryMembers (TableID uuid, CategoryID uuid);
create table if not exists HRMS_FieldCategoryMembers (FieldID uuid, CategoryID uuid);

-- Messages and folders (MessageSystem: Message, MessageFolder, PersonalFolder).
create table if not exists MS_Message (ID uuid primary key);
alter table MS_Message
  add column if not exists RecieverID uuid, add column if not exists SenderID uuid, add column if not exists Subject varchar(500),
  add column if not exists Body text, add column if not exists UrlPath varchar(1000), add column if not exists MsgType int default 0,
  add column if not exists RecDate timestamp, add column if not exists DealType int default 0, add column if not exists SourceID uuid,
  add column if not exists IsRead int default 0, add column if not exists IsDeal int default 0,
  add column if not exists IsAttach boolean default false, add column if not exists Attach bytea, add column if not exists Attachment_id uuid,
  add column if not exists important int default 0;
create table if not exists MS_PersonalFolders (ID uuid primary key, UserID uuid);
create table if not exists MS_MessageFolders (ID uuid primary key, ParentID uuid, Name varchar(100), DisplayName varchar(100));
create table if not exists MS_User_Msgs (ID uuid primary key default newid(), FolderID uuid, MsgID uuid, IsRead int default 0);
create table if not exists MS_Msg_Recipients (ID uuid primary key default newid(), MsgID uuid, RecipientID uuid);

-- How a user signs in (User.GetLoginType): 1 with the K3 password (only a K3 password kept), 0 with the program's own.
create or replace function SP_HR_User_GetLoginType(account varchar, logintype int) returns int language sql stable as $$
  select coalesce((select case when PasswordHashValue is null and FSID is not null then 1 else 0 end
    from HRMS_Users where HRMS_Users.Account = $1 limit 1), 0)
$$;

-- Archives (HistorySystem: HistoryData) and the users working in one.
create table if not exists HR_HistoryData (ID uuid primary key, Name varchar(100), DbName varchar(128), BackupDate timestamp,
  Operator uuid, Remark varchar(500));
create table if not exists HR_HistoryLogin (UserID uuid, DataID uuid);

-- Input options of a field, reserve staff and the managing unit of staff out of post.
create table if not exists HRMS_FieldInputOptions (ID uuid primary key default newid(), FieldID uuid, FieldValue varchar(200),
  Text_ varchar(200), Sequence_ int default 0);
create table if not exists HR_MothballManpower (ID uuid primary key);
alter table HR_MothballManpower add column if not exists EM_ID uuid, add column if not exists FTypeID uuid,
  add column if not exists FRelayPositionID uuid, add column if not exists FRelayJobID uuid,
  add column if not exists FPositionOrder int, add column if not exists FJobOrder int,
  add column if not exists FCredenceDate timestamp, add column if not exists FRemark varchar(500),
  add column if not exists IsDefaultSingletonValue boolean default true;
create table if not exists HM_EM_OutOfPositionManageUnit (ID uuid primary key, EM_ID uuid, UnitID uuid,
  OutOfPositionType varchar(50), BeginDate timestamp, EndDate timestamp, IsCurStatus int default 1, ProcessID uuid,
  Description varchar(500));

-- Workflow business services (Kingdee.ERP.HRMS.Human: Service, ServiceFactory). IsUseWorkflow 0 without workflow, 1 only
-- through the workflow, 2 both; HandlerID > 0 personnel services, 0 built-in or custom form, < 0 outside handler.
-- HRMS_ServiceProcesses: who owns a process (OwnerType 13 employee, 14 position, 15 unit, 16 job).
create table if not exists HRMS_Services (ID uuid primary key, Name varchar(100), Description varchar(500), TableID uuid,
  IsUseWorkflow int default 0, IsBuildIn int default 0, HandlerID int default 0, FTopClassID int default 0);
create table if not exists HRMS_ServiceProcesses (ProcessId varchar(36), OwnerId varchar(36), OwnerType int);

-- History records (HistorySystem: DefaultRecoder and its recorders; RecoderDB). Type 1 employee, 2 position, 3 organisation
-- unit, 4 job level; Description holds the record's XML (or "@@@n" for a headcount change); PlanStatus the HR planning status.
create table if not exists ORG_Record_Info (ID uuid primary key, Type int, SourceID uuid, SourceName varchar(1000),
  Description text, CreateDate timestamp, Operator uuid, PlanStatus int default 0);
alter table HM_EM_PositionHistory add column if not exists EmployeeName varchar(50),
  add column if not exists PositionName varchar(800), add column if not exists PlanEnableStatus int default 0;

-- Part-time posts, position property history, yearly headcount per position, organisation levels (HumanSystem:
-- PositionParttime, PositionPropertyHistory, PositionSettingHistory, OrganizationalUnitLevel).
create table if not exists HM_EM_PartTime (ID uuid primary key default newid(), EM_ID uuid, UnitID uuid, PositionID uuid,
  JobID varchar(50), JobGradeID timestamp, BeginDate timestamp, EndDate timestamp, IsIncludedInPositionSetting int default 1,
  IsIncludedInUnitCount int default 1, IsDefaultSingletonValue boolean default true);
create table if not exists HR_EM_PositionPropertyHistory (ID uuid primary key default newid(), EM_ID uuid, FPositionID uuid,
  FPositionName varchar(800), FPositionPropertyID uuid, FUnitID uuid, FUnitFullName varchar(1600), FRemark varchar(500),
  FBeginDate timestamp, FEndDate timestamp, FRecordSource uuid, IsDefaultSingletonValue boolean default true);
create table if not exists ORG_PositionSettingHistory (ID uuid primary key default newid(), PositionID uuid, Year int,
  Jan int, Feb int, Mar int, Apr int, May int, Jun int, Jul int, Aug int, Sep int, Oct int, Nov int, Dec int);
create table if not exists ORG_UnitLevel (ID uuid primary key, Code varchar(400), Name varchar(100));
insert into ORG_UnitLevel (ID, Code, Name) values ('6C1C5D5A-0F52-4D6B-9E1A-1B4E0B0D2A01', '00001', '机构级次')
  on conflict (ID) do nothing;

-- Contracts (templates) an employee's contract is made from (HumanSystem: ContractInfo; ContractNameDB); CategoryID is the
-- contract type (HR_Base_Item.FItemID).
create table if not exists HM_EM_ContractInfo (ContractID uuid primary key, CategoryID uuid, Name varchar(200),
  Expiration int default 0, ContentType varchar(100), Template bytea, Remark varchar(500), IsEmploymentContract boolean default false);

-- The record order of a ledger table (BaseSystem TableFactory.GetSequenceField, F7Item): Order_ 1 ascending, else descending.
create table if not exists HRMS_TableRecordSequence (ID uuid primary key default newid(), TableID uuid, FieldID uuid, Order_ int default 1,
  Index_ int default 0);

-- Employees' contracts (HumanSystem: Contract; ContractDB): the end/break details and the attachments.
alter table HM_EM_Contracts add column if not exists FIsWorkContract int default 0, add column if not exists FIsEconomyRepair boolean,
  add column if not exists FEconomyRepairTime timestamp, add column if not exists FEconomyRepairFee numeric(18, 2),
  add column if not exists FEndWorkContractReason uuid, add column if not exists FIsReceiveEndCredence boolean;
create table if not exists hm_em_contractaccessory (id uuid primary key, contractid uuid, content bytea, contenttype varchar(100),
  createdate timestamp, filename varchar(100));

-- User-defined specialities (HumanSystem: CustomSpeciality): a child's code starts with its parent's.
create table if not exists HM_EM_Custom_Speciality (Code varchar(50) primary key, Title varchar(200), Description varchar(500));

-- Saved personnel queries and tree query schemes (HumanSystem: Query; QueryDB, QueryDBUpdate).
create table if not exists HM_Query (ID uuid primary key, Name varchar(100), UserID uuid, SelectedTableIDs text, ShowTableIDs text,
  Conditions text, CreateTime timestamp);
create table if not exists HM_TreeQueryScheme (ID uuid primary key, UserID uuid, Name varchar(100), SchemeType varchar(50),
  IsDefault varchar(1) default '0', Tables text, Fields text, CreateTime timestamp);

-- Code tables of the employee's base information (HumanSystem: CodeConverter; HumanSystemDB.CodeTableDB): HM_Employees keeps
-- the code's ID (Nationality, Health, FamilyOrigin, PersonalIngredient, PoliticsStatus; MarriedStatus and Sex as numbers).
create table if not exists HM_EM_Nation_Code (ID varchar(50) primary key, NationName varchar(100));
create table if not exists HM_EM_Health_Code (ID varchar(50) primary key, Health varchar(100));
create table if not exists HM_EM_FamilyOrigin_Code (ID varchar(50) primary key, FamilyOrigin varchar(100));
create table if not exists HM_EM_PersonIngredient_Code (ID varchar(50) primary key, PersonalIngredient varchar(100));
create table if not exists HM_EM_PoliticsStatus_Code (ID varchar(50) primary key, PoliticsStatus varchar(100));
create table if not exists HM_EM_Speciality_Code (ID varchar(50) primary key, Name varchar(200));
create table if not exists HM_EM_MarriedStatus_Code (ID int primary key, MarridStatus varchar(50));
create table if not exists HM_EM_FamilyRelation_Code (ID varchar(50) primary key, Name varchar(100));
create table if not exists REC_App_Language (Code varchar(50) primary key, Description varchar(100));

-- Dimission reasons (SearchSelect, F7DimissionReason; DimissionReason: the settings page marks a reason never used).
create table if not exists HM_EM_Code_DimmissionReason (ID uuid primary key, Code varchar(50), Name varchar(200),
  Index_ int default 0, IsNeverUse boolean default false);
