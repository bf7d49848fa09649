set client_min_messages = warning;

-- Tables of the desktop-client libraries (parts 016 Kingdee.K3.HR.DataAccess, 014
-- Kingdee.K3.HR.BusinessFacade), from the columns their SQL and readers name. Several tables are
-- shared with the web program, so each is created only when no earlier schema file made it, and
-- the columns these parts need are added to it when missing.
-- T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean, nvarchar = varchar,
-- ntext = text, image = bytea.

-- Organisation units (OrgnizationalUnitDB, F7UnitDB, F7EmployeeDB, HrmsPermissionDB).
create table if not exists ORG_Unit (ID uuid primary key);
alter table ORG_Unit
  add column if not exists Code varchar(400),
  add column if not exists Name varchar(200),
  add column if not exists FullName varchar(1600),
  add column if not exists SelfCode varchar(80),
  add column if not exists OrderCode varchar(400),
  add column if not exists K3UnitCode varchar(80),
  add column if not exists CategoryID int default 0,
  add column if not exists StatusID int default 1,
  add column if not exists UnitLevel uuid,
  add column if not exists FrameworkID uuid,
  add column if not exists JobSystemID uuid,
  add column if not exists CreateTime timestamp default getdate(),
  add column if not exists EndTime timestamp;

-- Jobs and job classes (F7EmployeeDB joins).
create table if not exists ORG_Job (ID uuid primary key);
alter table ORG_Job
  add column if not exists Name varchar(200),
  add column if not exists IsDelete int default 0;
create table if not exists Org_JobGrade (ID uuid primary key);
alter table Org_JobGrade add column if not exists IsDelete int default 0;
create table if not exists Org_JobClass (ID uuid primary key);
alter table Org_JobClass
  add column if not exists GradeID uuid,
  add column if not exists IsDeleted int default 0;

-- Positions and who holds them (PositionMaintainDB, UserDB.GetPosUnitInfobyAccount, EmployeeDB).
create table if not exists ORG_Position (ID uuid primary key);
alter table ORG_Position
  add column if not exists Code varchar(400),
  add column if not exists Name varchar(200),
  add column if not exists UnitID uuid,
  add column if not exists JobID uuid,
  add column if not exists ParentID uuid,
  add column if not exists Type uuid,
  add column if not exists Number_ int default 0,
  add column if not exists IsDelete int default 0;
create table if not exists ORG_Position_Employee (ID uuid primary key default newid());
alter table ORG_Position_Employee
  add column if not exists EmID uuid,
  add column if not exists PositionID uuid,
  add column if not exists IsPrimary int default 1;

-- Employees (EmployeeDB, F7EmployeeDB).
create table if not exists HM_Employees (EM_ID uuid primary key);
alter table HM_Employees
  add column if not exists Code varchar(80),
  add column if not exists Name varchar(50),
  add column if not exists Sex int default 0,
  add column if not exists Status int default 1,
  add column if not exists Birthday timestamp,
  add column if not exists EMail varchar(100),
  add column if not exists IDCardID varchar(50),
  add column if not exists PastportNum varchar(50),
  add column if not exists UniqueCertificateClass int default 1;
create table if not exists HM_EM_Sex_Code (ID int primary key);
alter table HM_EM_Sex_Code add column if not exists SexType varchar(20);
-- 性别代码 1 男、2 女：EmployeeCoding 与职员参数页的规则（男为M，女为F）所取之值（推断）
insert into HM_EM_Sex_Code (ID, SexType) values (1, '男'), (2, '女') on conflict (ID) do nothing;
create table if not exists HM_EM_WorkType (ID uuid primary key);
create table if not exists HM_Em_WorkInfo (EM_ID uuid primary key);
alter table HM_Em_WorkInfo
  add column if not exists Type_ uuid,
  add column if not exists GradeID uuid;
create table if not exists HR_ATS_BaseInfo (FEmpID uuid primary key);
alter table HR_ATS_BaseInfo
  add column if not exists FCardID varchar(50),
  add column if not exists FLeaderID uuid,
  add column if not exists FIsLeader int default 0;

-- HR users, their K3 data rights and K3 user groups (UserDB, UserMaintain.GetLoginUserInfo).
create table if not exists HRMS_Users (ID uuid primary key);
alter table HRMS_Users
  add column if not exists Account varchar(100),
  add column if not exists FUserID int,
  add column if not exists FEmpID uuid,
  add column if not exists IsAdmin int default 0,
  add column if not exists IsStop int default 1,
  add column if not exists FLockTime timestamp;
create table if not exists hrms_k3dataright (
  FUserID int not null,
  FUnitID uuid not null
);
create table if not exists t_Group (
  FGroupID int not null,
  FUserID int not null
);

-- Maintenance schemes and each user's default scheme (SchemeInfoDB, SchemeDefaultDB).
create table if not exists HR_Base_SchemeInfo (
  FID uuid primary key,
  FName varchar(100),
  FTypeID uuid,
  FIsInit int default 0,
  FIsPublic int default 0,
  FHasLayoutEdited int default 0,
  FCreatorID uuid,
  FCreateTime timestamp default getdate(),
  FSchemeXml text
);
create table if not exists HR_Base_SchemeDefault (
  FID uuid primary key,
  FUserID uuid,
  FSchemeID uuid,
  FTypeID uuid,
  FSource int
);

-- Control layouts a user saved per form, and the controls that keep no layout (CtrlLayoutDB).
create table if not exists HR_BASE_CtrlLayout (
  FID serial primary key,
  FUserID uuid,
  FNameSpaceName varchar(50),
  FFormName varchar(50),
  FCtrlID varchar(50),
  FLayout bytea
);
create table if not exists HR_BASE_WithOutLayout (
  FNameSpaceName varchar(50),
  FFormName varchar(50),
  FCtrlID varchar(50),
  -- 0: every form of the namespace, 1: the form, 2: any form.
  FType int not null default 0
);

-- Scheduled tasks (ScheduleDB, ScheduleSetting).
create table if not exists HR_Base_Schedule (
  FScheduleID serial primary key,
  FType uuid,
  FBusinessID int,
  FStatus int not null default 0,
  FExecuteType int default 1,
  FExecuteDay int default 1,
  FExecuteWeekDay int default 1,
  FExecuteTime timestamp,
  FBeginDate timestamp,
  FEndDate timestamp
);

-- Pay items and the users' rights on them (PAItemSchemeInitInfoDB, PARightDB).
create table if not exists t_PAItem (
  FItemID int primary key,
  FItemName varchar(80),
  FItemName_CHT varchar(80),
  FItemName_EN varchar(80),
  Fattrib int default 0,
  FSno int default 0,
  FCurrencyID int default 0,
  FEmpField varchar(80),
  FIsPayRollData int default 0,
  Fweisu int default 0,
  FDataType int default 0,
  FFieldType int default 1,
  FFieldSize int default 0,
  FIsEDit int default 0,
  FIsRedeployData int default 0,
  FIsManagerVisable int default 0
);
create table if not exists t_PaItemRight (
  FItemID int not null,
  FUserID int not null,
  -- 0: view, 3: view and change.
  FType int not null default 0
);

-- Pay item values of a batch of changes and the item layout the batch was made with
-- (PAItemAffairDB, PAItemHistoryDB).
create table if not exists HR_PA_ItemTempData (
  FID uuid primary key default newid(),
  FBatchID uuid,
  FAffairID uuid,
  FAffairType int,
  EM_ID uuid,
  FClsID int,
  FEmpField varchar(80),
  FItemValue varchar(4000)
);
create table if not exists HR_PA_ItemHistory (
  FID uuid primary key default newid(),
  FBatchID uuid,
  FItemID int,
  FEmpField varchar(80),
  FIsPayRollData int default 0,
  FDataType int default 0,
  FFieldType int default 0,
  FFiledSize int default 0,
  FWeisu int default 0,
  FIsEdit int default 0
);

-- The K3 client's menu: top class, subsystems, functions and detail functions (ModuleTreeDB's
-- GUI menu SQL; the HR menu is top class 40, a subsystem shows when FVisible = 0 and FIsEdit = 0).
create table if not exists t_DataFlowTopClass (
  FTopClassID int primary key,
  FTopClassName varchar(255),
  FTopClassName_CHT varchar(255),
  FTopClassName_EN varchar(255),
  FIndex int default 0
);
create table if not exists t_DataFlowSubSystem (
  FSubSysID int primary key,
  FTopClassID int,
  FSubID varchar(80) default '',
  FName varchar(255),
  FName_CHT varchar(255),
  FName_EN varchar(255),
  FIndex int default 0,
  FClassName varchar(255) default '',
  FVisible int default 0,
  FIsEdit int default 0
);
create table if not exists t_DataFlowSubFunc (
  FSubFuncID int primary key,
  FSubSysID int,
  FFuncName varchar(255),
  FFuncName_CHT varchar(255),
  FFuncName_EN varchar(255),
  FIndex int default 0,
  FClassName varchar(255) default '',
  FClassParam varchar(255) default ''
);
create table if not exists t_DataFlowDetailFunc (
  FDetailFuncID int primary key,
  FSubFuncID int,
  FFuncName varchar(255),
  FFuncName_CHT varchar(255),
  FFuncName_EN varchar(255),
  FIndex int default 0,
  FClassName varchar(255) default '',
  FClassParam varchar(255) default ''
);

-- Report filter schemes (ConditionOfSelectDB; PUB_Filter_Schema, PUB_Schema_Owners and
-- PUB_CategorySchemes are in 011-report.sql): whether a scheme is in use (FStatus, set by the
-- filter scheme form; a new scheme is taken as in use) and each user's default scheme of a report.
alter table PUB_Filter_Schema
  add column if not exists FStatus boolean not null default true;
create table if not exists HR_biz_SchemeDefault (
  FID uuid primary key default newid(),
  FUID uuid,
  FSchemeID uuid
);

-- The K/3 account's item numbers that the desktop facade reads when it adds an employee (016 EmployeeDB: a new
-- employee's K/3 item ID is icmaxnum's t_Item number plus one; a K/3 code's parent is a t_Item row of class 3).
create table if not exists icmaxnum (FTableName varchar(50) primary key, FMaxNum int);
insert into icmaxnum (FTableName, FMaxNum) values ('t_Item', 1000) on conflict do nothing;
create table if not exists t_Item (FItemID int primary key, FItemClassID int, FNumber varchar(80), FName varchar(255),
  FParentID int default 0, FLevel int default 1, FDetail int default 1);
-- An employee's K/3 item parent and level (016 EmployeeDB.CreateEmployeeBaseInfo).
alter table HM_Employees add column if not exists FParentID int default 0, add column if not exists FLevel int default 1;
-- The K/3 account's users: a new employee's HR user is given the next K/3 user ID (016 UserDB.CreateUser); the
-- account's built-in administrator (推断: the usual first K/3 user ID) starts the numbering.
create table if not exists t_Base_User (FUserID int primary key, FName varchar(80));
insert into t_Base_User (FUserID, FName) values (16394, 'administrator') on conflict do nothing;
-- A new employee's work information and post as the desktop facade writes them (016 EmployeeWorkInfoDB.Create, Update,
-- GetEmployeeWorkInfo).
alter table HM_Em_WorkInfo
  add column if not exists FReviewStartDate timestamp, add column if not exists FReviewEndDate timestamp,
  add column if not exists FPAEffectiveDate timestamp, add column if not exists FDisposeState int default 0,
  add column if not exists FIsReview int default 0, add column if not exists FSLStandardType uuid;
alter table ORG_Position_Employee add column if not exists IsInludedInUnitCount int default 1;

-- The desktop employee form (015 HrForm; 015 DBInfo reads the table and field catalogue with these columns). Its
-- employee table is the one the client builds (CE4B97EE…) over the employee maintenance view; the base fields its
-- schemes name stand in the employee base table (F391BB6E…): name (required), code, sex (a reference to the sex codes,
-- shown by their name) and birthday. The diploma rows are a multi-row employee table, with their "main" flag. 推断: the
-- view's columns (the employee, his work information, primary post, unit and account), the field lengths, the catalogue
-- IDs of the sex codes and the diploma table and fields.
alter table hrms_fields add column if not exists ImpPaDisPlay int default 0, add column if not exists FIsWorkFlowLock int default 0,
  add column if not exists FisNoTranToPa int default 0, add column if not exists FToteFieldName1 varchar(100),
  add column if not exists FToteFieldName2 varchar(100), add column if not exists FToteFieldName3 varchar(100),
  add column if not exists FRefViewFieldID uuid, add column if not exists FRefViewFieldName varchar(100),
  add column if not exists FRefViewName varchar(100), add column if not exists FRefViewNameAS varchar(100),
  add column if not exists FOperator uuid, add column if not exists FOperatorIP varchar(50), add column if not exists FOperateTime timestamp,
  add column if not exists FOperatorHost varchar(100), add column if not exists FDataTypeFormat int default 0,
  add column if not exists FRefShowFieldName_CHT varchar(100), add column if not exists FRefShowFieldName_EN varchar(100);
alter table hrms_tables add column if not exists IsAllowAddNew boolean default true, add column if not exists IsAllowEditField boolean default true,
  add column if not exists IsEditOption boolean default true, add column if not exists FIsSameStruct boolean default false,
  add column if not exists FIsFormulaUpdate boolean default false, add column if not exists FOperator uuid,
  add column if not exists FOperatorIP varchar(50), add column if not exists FOperateTime timestamp, add column if not exists FOperatorHost varchar(100);
-- The owners of a data-right scheme (an employee, a position or a unit and its sub-units, 016 SchemeInitInfoDB): the
-- fields a scheme's form shows are those the employee's own and his schemes' field rights give.
create table if not exists HRMS_DataRightSchema_Owner (SchemaID uuid, OwnerID uuid, OwnerType varchar(20));
create or replace view v_HR_EmployeeMaintainInfo as
  select E.EM_ID, E.Code, E.Name, E.Sex, E.Birthday, E.IDCardID, E.PastportNum, E.Email, E.UniqueCertificateClass,
    W.EnterDate, W.InDueDate, W.ReJoinGroupDate, W.FReviewStartDate, W.FReviewEndDate, W.FPAEffectiveDate, W.FInJobLevelDate,
    W.GradeID, PE.PositionID, P.Name as PositionName, U.Name as UnitName, U.FullName as UnitFullName, US.Account
  from HM_Employees E
    left join HM_Em_WorkInfo W on W.EM_ID = E.EM_ID
    left join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
    left join ORG_Position P on P.ID = PE.PositionID
    left join ORG_Unit U on U.ID = P.UnitID
    left join HRMS_Users US on US.FEmpID = E.EM_ID;
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name, PrimaryKeyID)
  select t.id::uuid, t.name, t.typ, t.sys, t.pk::uuid from (values
    ('52d6829e-5396-4564-8834-af09ba586bd6', '性别', 0, 'HM_EM_Sex_Code', 'cbbd916f-5272-443a-9659-ba5ff1aeeaf6'),
    ('0ed03292-f0f2-4a0b-b770-80bc047b26ec', '学历信息', 2, 'HM_EM_Diploma_Degree', '1275e8ed-6e63-4e67-87e1-b46d73903431')) t(id, name, typ, sys, pk)
  where not exists (select 1 from HRMS_Tables where ID = t.id::uuid);
insert into HRMS_TableCategoryMembers (TableID, CategoryID)
  select '0ed03292-f0f2-4a0b-b770-80bc047b26ec', c.id::uuid from (values ('6E1D1B8A-127D-4F92-AD56-3646A8CF0215'),
    ('3D8926E5-AF3E-4F51-82F8-8665FAA2488D')) c(id)
  where not exists (select 1 from HRMS_TableCategoryMembers M where M.TableID = '0ed03292-f0f2-4a0b-b770-80bc047b26ec' and M.CategoryID = c.id::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_, AllowNull, RefFieldID, RefShowFieldID,
    FRefTableName, FRefShowFieldName, IsLocked)
  select f.id::uuid, f.tid::uuid, f.name, f.sys, f.typ, f.len, f.seq, f.nullable, f.ref::uuid, f.show::uuid, f.reftable, f.showname,
    case when f.sys in ('ID', 'EM_ID') then 1 else 0 end from (values
    ('CB25FACB-5849-47AB-8142-CDD91F1FA3A3', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '姓名', 'Name', 'NVarChar', 50, 1, false, null, null, null, null),
    ('E4CF25D5-BE8E-44F5-B171-73E938735E8A', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '职员代码', 'Code', 'NVarChar', 80, 2, true, null, null, null, null),
    ('9AF80184-3E19-4A05-AF69-37802AA6ADF0', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '性别', 'Sex', 'TinyInt', 1, 6, true,
     'cbbd916f-5272-443a-9659-ba5ff1aeeaf6', '6d078970-ee76-4226-af5d-1e4c3cc8e524', 'HM_EM_Sex_Code', 'SexType'),
    ('8BB8F360-7599-4768-B678-EDD447FA4B28', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '出生日期', 'Birthday', 'DateTime', 8, 7, true, null, null, null, null),
    ('cbbd916f-5272-443a-9659-ba5ff1aeeaf6', '52d6829e-5396-4564-8834-af09ba586bd6', '性别代码', 'ID', 'Int', 4, 0, false, null, null, null, null),
    ('6d078970-ee76-4226-af5d-1e4c3cc8e524', '52d6829e-5396-4564-8834-af09ba586bd6', '性别', 'SexType', 'NVarChar', 20, 1, true, null, null, null, null),
    ('1275e8ed-6e63-4e67-87e1-b46d73903431', '0ed03292-f0f2-4a0b-b770-80bc047b26ec', 'ID', 'ID', 'UniqueIdentifier', 16, 0, false, null, null, null, null),
    ('06970988-e05c-4fe4-8fda-e14d20980b0a', '0ed03292-f0f2-4a0b-b770-80bc047b26ec', '职员ID', 'EM_ID', 'UniqueIdentifier', 16, 0, false, null, null, null, null),
    ('b1633ec2-bbb6-4a90-86ec-cf4c76543f18', '0ed03292-f0f2-4a0b-b770-80bc047b26ec', '毕业学校', 'GradauteSchool', 'NVarChar', 255, 1, true, null, null, null, null),
    ('3c057c4d-3d5c-4425-9439-aa409591fc40', '0ed03292-f0f2-4a0b-b770-80bc047b26ec', '毕业时间', 'GraduateTime', 'DateTime', 8, 2, true, null, null, null, null),
    ('cf58e0a6-9f56-47d6-9757-0bf4f497552a', '0ed03292-f0f2-4a0b-b770-80bc047b26ec', '主要学历', 'IsDefaultSingletonValue', 'Bit', 1, 3, true, null, null, null, null))
    f(id, tid, name, sys, typ, len, seq, nullable, ref, show, reftable, showname)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);

-- The fields that the employee batch query (员工批查询 YGPCX: EmployeeBatchXmlDoc's conditions and sorts) offers: category
-- 3FC99AC2… over the one-row employee tables (推断: its name, and that it holds those tables' fields but the employee ID).
insert into HRMS_FieldCategories (ID, Name) values ('3FC99AC2-5938-4FD2-B559-D4C4562B25E4', '员工批查询字段') on conflict (ID) do nothing;
insert into HRMS_FieldCategoryMembers (FieldID, CategoryID)
  select F.ID, '3FC99AC2-5938-4FD2-B559-D4C4562B25E4' from HRMS_Fields F
    join HRMS_TableCategoryMembers T on T.TableID = F.TableID and T.CategoryID = 'A0BD2295-E955-488E-AE6B-974918722F77'
  where F.sys_field_name_ <> 'EM_ID'
    and not exists (select 1 from HRMS_FieldCategoryMembers M where M.FieldID = F.ID and M.CategoryID = '3FC99AC2-5938-4FD2-B559-D4C4562B25E4');
