-- Tables of the business facade (part 011) and its data access (DataAccess/, assembly
-- Kingdee.ERP.HRMS.DataAccess), from the columns the facade reads and writes and the given SQL.
-- T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean, nvarchar = varchar,
-- ntext = text, image = bytea.

-- Event logs (EventLogSystem: EventLog, EventLogNew, EventLogEntry, EventLogFactory).
create table HRMS_EventLogs (
  ID uuid primary key,
  Name varchar(50) not null unique,
  LogType int not null default 0,
  Source varchar(255)
);
-- The facade's three standard logs (EventLogNew: LogType Application, Permission, System).
insert into HRMS_EventLogs (ID, Name, LogType, Source) values
  ('A1BABAC3-DE14-4883-85F8-DF4C98CF8F79', 'Application', 0, ''),
  ('B71744FD-C504-4040-9783-3399BEBD6876', 'Permission', 0, ''),
  ('4DDB15E8-580F-491C-8D1B-A09A2C460E27', 'System', 0, '');

-- Entries; readers take the columns in this order.
create table HRMS_EventLogEntries (
  ID uuid primary key,
  UserAccount varchar(50),
  EventLogID uuid not null references HRMS_EventLogs (ID),
  Category varchar(50),
  EntryType int not null default 0,
  Message text,
  Source varchar(255),
  TimeGenerated timestamp,
  TimeWritten timestamp
);

-- Group users and query sites (UserSystem: CCAccount, CCWebSite, CCAccoutRight).
create table HRMS_CCAccount (
  FID uuid primary key,
  FAccount varchar(50) not null,
  FName varchar(100),
  FRemark varchar(255)
);
create table HRMS_CCWebSite (
  FID uuid primary key,
  FCode varchar(50) not null,
  FName varchar(100),
  FURL varchar(255),
  FAccountCode varchar(50),
  FAccountName varchar(100),
  FRemark varchar(255)
);
create table HRMS_CCAccountRight (
  FID uuid primary key,
  FAccountID uuid not null references HRMS_CCAccount (FID),
  FWebSiteID uuid not null references HRMS_CCWebSite (FID)
);

-- Password history (UserSystem: PasswordLog).
create table HRMS_PasswordLog (
  FID uuid primary key,
  FUserID uuid,
  FActorId uuid,
  FPWDUpdateTime timestamp,
  FPasswordHashValue bytea
);

-- System parameters (BaseSystem: BaseInfo); shared with the K3 parts, so only where absent.
create table if not exists t_SystemProfile (
  FCategory varchar(30) not null,
  FKey varchar(30) not null,
  FValue varchar(255),
  FDescription varchar(255),
  primary key (FCategory, FKey)
);
create table if not exists t_UserDataFlowProfile (
  FUserID int,
  FName varchar(50),
  FValue varchar(255)
);
create table HRMS_MenuHelpUrl (
  FMenuID varchar(50) primary key,
  FHelpUrl varchar(500)
);

-- Public codes and their categories (BaseSystem: BasePublicCode).
create table HR_Base_PublicCodeCategory (
  FID uuid primary key,
  FName varchar(100) not null
);
create table HR_Base_PublicCode (
  FID uuid primary key,
  FCategoryTypeID uuid,
  FNumber varchar(50),
  FName varchar(100),
  FName_EN varchar(100),
  FName_CHT varchar(100),
  FRemark varchar(255),
  FIndex int,
  FEnum int,
  FIsFixed int
);

-- Attachments of any bill (BaseSystem: PubAttachmentFile); MS_Message.Attach names this table.
create table if not exists HR_Pub_AttachmentFile (
  FID uuid primary key,
  FName varchar(255),
  FFileName varchar(255),
  FContent bytea,
  FContentType varchar(100),
  FFileSize int default 0,
  FUploadDate timestamp,
  FSourceID uuid,
  FType varchar(100)
);

-- Long parameters (BaseSystem: HugeParam) and temporary values (BaseSystem: PubTmpDataStore).
create table HR_Base_HugeParam (
  FID uuid primary key,
  FCategory varchar(50),
  FKey varchar(100),
  FDescription varchar(255),
  FValue text,
  FValue_CHT text,
  FValue_EN text
);
create table HR_Base_PubTmpDataStore (
  FID uuid primary key,
  FType varchar(50),
  FSourceID varchar(50),
  FName varchar(100),
  FValue text
);

-- Folders and files (FileSystem: Directory, File); the root folder has no parent.
create table HRMS_Directories (
  ID uuid primary key,
  Name varchar(255) not null,
  ParentID uuid references HRMS_Directories (ID)
);
insert into HRMS_Directories (ID, Name, ParentID) values ('5E0C3F0C-2D7B-4C3E-9B6A-7A0E3B1C9D01', 'Root', null);
create table HRMS_Files (
  ID uuid primary key,
  Name varchar(255) not null,
  DirectoryID uuid references HRMS_Directories (ID),
  RealPath varchar(500)
);

-- Module flow charts (FlowChart: ModuleFlowChart); FStatus 1 = released.
create table if not exists t_Base_ModuleChart (
  FID serial primary key,
  FChartID uuid not null,
  FCode varchar(50),
  FMenuID uuid,
  FName varchar(100),
  FChartContent text,
  FModuleCategory int default 0,
  FStatus int default 0,
  FChartType int default 0,
  FDescription varchar(255),
  FCreatorID uuid,
  FCreateTime timestamp,
  FUserID int,
  FSysLanguage int default 0
);

-- Formulas (Library: Formula).
create table HR_PUB_Formula (
  ID uuid primary key,
  Name varchar(100) not null,
  Content text,
  Type int not null default 0,
  FRefObjectNameIDXml text,
  FDesc varchar(500)
);

-- How a business change is written to history (HistorySystem: HistoryRelation, HistoryRelationDetail).
create table if not exists HR_HIS_Relation (
  FID uuid primary key,
  FHisTypeID uuid,
  FBusiTypeID uuid,
  FHisTableID uuid,
  FBusiTableID uuid,
  FHisWhere varchar(1000),
  FBusiWhere varchar(1000),
  FOperType int,
  FIsUsed int,
  FRemark varchar(255)
);
create table if not exists HR_HIS_RelationDetail (
  FID uuid primary key,
  FRelationID uuid,
  FHisFieldID uuid,
  FBusiFieldID uuid,
  FRemark varchar(255)
);

-- Users (UserSystem: User, LoginInfo, PasswordLog; WebUtils); the columns that the facade's rows
-- and SQL name. Built_In, SysUser and Deleted are bits; the other flags are ints.
create table if not exists HRMS_Users (
  ID uuid primary key,
  Account varchar(50) not null,
  FUserID int,
  FSID varchar(255),
  FUserName varchar(100),
  FEmpID uuid,
  Deleted boolean not null default false,
  NTAccount varchar(100),
  PasswordHashValue bytea,
  FOpenPwd varchar(255),
  FinfoPwd varchar(255),
  LastLoginDateTime timestamp,
  Built_In boolean not null default false,
  SysUser boolean not null default false,
  Description varchar(255),
  FIsSecurityCtrl int default 0,
  IsUsePeriod int default 0,
  IsStop int default 0,
  IsEditPassword int default 0,
  Frequency int default 0,
  FrequencyValue int default 0,
  PasswordEditDate timestamp,
  PasswordDeadDate timestamp,
  IsAdmin int default 0,
  MobileAuthen int default 0,
  FLoginMustEditPWD int default 0,
  FLockTime timestamp,
  FSafeMode smallint default 0,
  FisAllowLoginExpired int default 0
);

-- Employees' contracts (HumanSystem: ContractProcess) and who a contract type applies to
-- (HumanSystem: ContractTypeOwners).
create table if not exists HM_EM_Contracts (
  ID uuid primary key,
  EM_ID uuid,
  ContractID uuid,
  ContractCategoryID uuid,
  ContractStatus uuid,
  ContractFile uuid,
  SourceID uuid,
  SerialNo varchar(100),
  A_UnitID uuid,
  A_DelegatePerson uuid,
  A_Address varchar(255),
  B_Address varchar(255),
  B_CardID varchar(50),
  SignatureDate timestamp,
  BeginDate timestamp,
  EndDate timestamp,
  TerminateDate timestamp,
  Expiration int,
  IsCurrentStatus int,
  ChangeReason varchar(500),
  ContinueReason varchar(500),
  EndReason varchar(500),
  Remark varchar(500),
  IsDefaultSingletonValue boolean default false
);
create table if not exists HM_EM_ContractsType_Owners (
  ID uuid primary key,
  ItemID uuid,
  OwnerID uuid,
  OwnerType varchar(50)
);

-- Employee guides per company (HumanSystem: EmployeeGuide).
create table HM_EmployeeGuide (
  ID uuid primary key,
  HRCompanyID uuid,
  Title varchar(200),
  FileName varchar(255),
  CreateTime timestamp
);

-- Alert rules: the units a rule covers (MessageSystem: PreviseRuleOwner) and the tables a custom
-- rule relates (MessageSystem: PresiveCustomTables).
create table if not exists MS_Previse_OwnerUnitCode (
  ID uuid primary key,
  PreviseID uuid,
  OwnerUnitCode varchar(255)
);
create table MS_Previse_CustomTables (
  ID uuid primary key,
  RelationTableID uuid,
  RelationFieldID uuid,
  RelationType int
);

-- F7 custom data dictionary (BaseSystem: FItem, FItemClass; F7Search: F7Item).
create table if not exists HR_F7_ItemClass (
  FItemClassID uuid primary key,
  FItemClassKey varchar(80),
  FNumber varchar(80),
  FName varchar(255),
  FName_Cht varchar(255),
  FName_en varchar(255),
  FSQLTableName varchar(80),
  FTableID uuid,
  FIndex int,
  FIsSystem int default 0,
  FRemark varchar(500)
);
-- An entry's links to the filter schemas it groups (FItem's delete, F7Tables.GetSchemaList).
create table if not exists HR_F7_ItemRef (
  FItemID uuid,
  FRefID uuid
);
create table if not exists HR_F7_Item (
  FItemID uuid primary key,
  FItemClassID uuid,
  FItemOwnerID uuid,
  FNumber varchar(80),
  FName varchar(255),
  FFullName varchar(1000),
  FParentID varchar(50),
  FLevel int default 1,
  FDetail int default 1,
  FDeleted int default 0,
  FRemark varchar(500)
);

-- Integrated functions on a user's desktop (Library: MyK3Function, MyK3FunctionFactory, MyK3FunctionRuleService).
create table if not exists PUB_MyK3_FunctionsInfo (
  FFunctionID int primary key,
  FSubSystem int,
  FName varchar(255),
  FName_Cht varchar(255),
  FName_En varchar(255),
  FCode varchar(255),
  FLevel int,
  FParentID int,
  FDefaultIcon varchar(255),
  FUrl varchar(500),
  FDesc varchar(500)
);
create table if not exists PUB_MyK3_FunctionsInfo_Child (
  FItemID uuid primary key,
  FUserID uuid,
  FFunctionID int,
  FName varchar(255),
  FCode varchar(255),
  FIcon varchar(255),
  FUrl varchar(500),
  FUserDefined int default 0,
  FRow int,
  FCol int
);
create table if not exists HR_Base_MenuModuleMapping (
  FID uuid primary key,
  FMenuID varchar(100),
  FModuleID varchar(100)
);

-- Objects assigned to a scheme (Library: ObjectAssign): FBusinessType 1 applies to, 2 owner;
-- FObjectType 0 employee, 1 position, 2 organizational unit.
create table if not exists HR_PUB_ObjectAssign (
  FID uuid primary key,
  FBusinessType int,
  FBusinessID uuid,
  FObjectType int,
  FObjectID uuid
);

-- Input options of a field (BaseSystem: TableField.InputOptions, TableFactory.GetOptions; the given SQL of
-- Table, DataRightScheme and BaseOutOfPosition joins this table).
create table if not exists HRMS_Fields_InputOptions (
  ID uuid primary key,
  FieldID uuid,
  FieldValue varchar(200),
  Text_ varchar(200),
  Sequence_ int default 0
);

-- Table and field metadata (BaseSystem: Table, TableField, TableDB; ReportSystem: ReportXmlDoc, DictReport):
-- hrms_tables/hrms_fields are created by 010-core.sql; the columns the facade reads are added here.
alter table HRMS_Tables
  add column if not exists Name_CHT varchar(200), add column if not exists Name_En varchar(200),
  add column if not exists Built_in int default 0, add column if not exists Category varchar(100),
  add column if not exists Description varchar(500), add column if not exists FSequence int default 0,
  add column if not exists IsLocked int default 0;
alter table HRMS_Fields
  add column if not exists DefaultExpress varchar(255), add column if not exists Remark varchar(500),
  add column if not exists Status int default 1, add column if not exists Built_in int default 0,
  add column if not exists Category varchar(100), add column if not exists Alias varchar(200),
  add column if not exists IsLocked int default 0;
create table if not exists HRMS_TableCategories (ID uuid primary key, Name varchar(100));
alter table HRMS_TableCategories
  add column if not exists Name_CHT varchar(100), add column if not exists Name_EN varchar(100);
create table if not exists HRMS_TableCategoryMembers (TableID uuid, CategoryID uuid);

-- The data dictionary of the dictionary reports (ReportSystem: DictReport): the whole XML per language
-- (one row), each table's XML, and the K3 data dictionary the tables are synchronised to.
create table if not exists HRMS_WebReportXml (
  HrdbXml text,
  HrdbXml_CHT text,
  HrdbXml_EN text,
  Changed boolean default false,
  FMakeXmlTime timestamp
);
create table if not exists HRMS_WebReportTableXml (
  FTableID uuid primary key,
  FHrdbXml text,
  FHrdbXml_CHT text,
  FHrdbXml_EN text,
  FChanged int default 0
);
create table if not exists t_TableDescription (
  FTableID int primary key,
  FTableName varchar(128),
  FDescription varchar(255),
  FDescription_CHT varchar(255),
  FDescription_EN varchar(255),
  FSubSystemID int,
  FHRTableID uuid
);
create table if not exists t_FieldDescription (
  FTableID int,
  FFieldName varchar(128),
  FDescription varchar(255),
  FDescription_CHT varchar(255),
  FDescription_EN varchar(255),
  FDataType varchar(50)
);

-- Field categories by name (TableFieldCategory.GetTableFieldCategory: the 013 position controls ask for
-- "个人信息查看字段"); members in HRMS_FieldCategoryMembers.
create table if not exists HRMS_FieldCategories (ID uuid primary key, Name varchar(100));
-- The F7 name field of a field (TableFactory field lists: FF7NameFieldID, the column that keeps an F7 field's shown text).
alter table HRMS_Fields add column if not exists FF7NameFieldID uuid;
-- Data-right schemes as UserSystem.DataRightScheme reads and writes them; TableFactory.GetEmployeeFieldList
-- reads the field rights of an employee's schemes.
create table if not exists HRMS_DataRightScheme (FID uuid primary key, FNumber varchar(50), FName varchar(200),
  FNote varchar(500), FIsDeleted int default 0);
create table if not exists HRMS_DataRightScheme_Employee (FID uuid, FDataRightSchemeID uuid, FEmployeeID uuid);
create table if not exists HRMS_DataRightScheme_Field (FID uuid primary key, FSchemeID uuid, FFieldID uuid, FRightType int);
create table if not exists HRMS_DataRightScheme_Table (FID uuid primary key, FSchemeID uuid, FTableID uuid, FRightType int);
