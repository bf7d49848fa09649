-- Tables of the report subsystem of the business facade (part 011, ReportSystem) and its data access
-- (DataAccess/src/ReportDB), from the columns the facade reads and writes and the given SQL.
-- T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean, nvarchar = varchar,
-- ntext = text, image = bytea.

-- Scheme categories (SchemeTypeTree, SchemeTypeTreeDB): Code is a dotted path, four digits a level;
-- Type 0 = scheme assignment categories, 1 = a user's favourites folder, 2 = a user's built-in folder.
create table if not exists PUB_SchemeCategory (
  ID uuid primary key,
  Code varchar(500) not null unique,
  Name varchar(200),
  ParentID uuid,
  Type int not null default 0,
  OwnerID uuid
);
-- The root of the scheme assignment tree (schemeTypedrop: the built-in category that is never deleted).
insert into PUB_SchemeCategory (ID, Code, Name, ParentID, Type, OwnerID) values
  ('BDC25650-8BDE-1698-BA8C-169888169888', '0001', '报表统一分类', '00000000-0000-0000-0000-000000000000', 0,
   '00000000-0000-0000-0000-000000000000')
  on conflict do nothing;

-- Schemes placed in categories (CategorySchemes, CategorySchemesDB).
create table if not exists PUB_CategorySchemes (
  ID uuid primary key,
  CategoryID uuid,
  SchemeID uuid,
  SortCode int
);

-- Filter schemes (FilterSchema, FilterSchemaDBUpdate); schemetype: 0 personal, 1 system default,
-- 2 personal default, 3 personal direct; languagetype: the culture name in lower case.
create table if not exists PUB_Filter_Schema (
  ID uuid primary key,
  UserId uuid,
  SchemaName varchar(100),
  ReportName varchar(50),
  Remark varchar(500),
  IsPublic boolean not null default false,
  RunOnTime boolean not null default false,
  SendResult boolean not null default false,
  Content text,
  Conditions text,
  Sorts text,
  Projects text,
  HighLevels text,
  FParseSQL text,
  schemetype int,
  languagetype varchar(50)
);

-- Owners of a scheme (SchemaOwnersManager).
create table if not exists PUB_Schema_Owners (
  SchemaID uuid not null,
  OwnerID uuid not null,
  Status int not null default 0,
  primary key (SchemaID, OwnerID)
);

-- Page set-up schemes of a report (PageSetSchema, PageSetSchemaDB); FIsAll = shared with every user.
create table if not exists HR_Rpt_PageSetSchema (
  FItemID serial primary key,
  FUserID varchar(50),
  FRptID varchar(255),
  FName varchar(255),
  FXmlMain text,
  FXmlElse text,
  FIsAll boolean not null default false
);

-- Ledger layouts a user keeps for a page (LedgerSetup, LedgerSetupDB).
create table if not exists HR_Rpt_LedgerSetup (
  FUserID varchar(50),
  FLedgerName varchar(255),
  FBlob text,
  FSettingName varchar(255)
);

-- Report history snapshots (CategorySchemes.GetRptHistoryList, CategorySchemesDB.GetHistoryRptFileByID).
create table if not exists hr_rpt_historyshot (
  FRptHistoryID uuid primary key,
  FRptID uuid,
  FHistoryCode varchar(50),
  FHistoryName varchar(255),
  FHistoryName_Cht varchar(255),
  FHistoryName_EN varchar(255),
  FCreateTime timestamp,
  FDescript varchar(500),
  FUserID uuid,
  FFileType int,
  FFile bytea
);

-- HR index mail schemes, their recipients and send dates (HRIndexMailSetting, HRIndexRecipient, HRIndexSendData).
create table if not exists HRIndex_MailSettingScheme (
  ID uuid primary key,
  SchemeName varchar(200),
  MailTitle varchar(200),
  MailRemark text,
  Sender varchar(100),
  SenderContact varchar(200),
  SendType int,
  SendTime int,
  CreateDate timestamp,
  ServiceJobID uuid,
  Status int,
  sendertype int
);

create table if not exists HRIndex_Recipient (
  ID uuid primary key,
  MailSettingID uuid,
  IndexSchemeID uuid,
  RecipientID uuid,
  title varchar(200)
);

create table if not exists HRIndex_SendDate (
  ID uuid primary key,
  MailSettingID uuid,
  SendDate timestamp
);

-- Administrator reports (ReportSystem: WebReport, DictReport). A published report is also a right
-- (HRMS_Permissions row with the same ID, IsReport = 1) under the menu it was published to.
create table if not exists HRMS_WebReport (
  ID uuid primary key,
  Name varchar(255),
  ReportType int default 0,
  ReportCode varchar(255),
  OwnerID uuid,
  Contents text,
  Category int default 0,
  IsDefault int default 0,
  LanguageType int default 0,
  IsSaved int default 1,
  IsIssued int default 0,
  CreateTime timestamp,
  IssueFailedInfo varchar(1000)
);

-- The fields a report offers (ReportRefData.GetFieldList, the F7 and message XML documents, BaseOutOfPosition):
-- Status is the use of the field, PubReportFieldStatus (1 shown, 2 filter condition, 4 sort).
create table if not exists PUB_ReportFieldMembers (
  ReportName varchar(100) not null,
  FieldID uuid not null,
  Status int default 1
);
-- A table category's place in a report's table list (ReportRefData.GetMultiTableInfo orders by it).
alter table HRMS_TableCategories add column if not exists ShowOrder int default 0;
