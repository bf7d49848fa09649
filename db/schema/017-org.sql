-- Organisation jobs (move, quash): the human-resource pool that a quashed unit's employees go to
-- (PositionPlan inserts "employee, position" in this column order).
create table if not exists HM_EmployeePool (EM_ID uuid not null, PositionID uuid);
-- Organisation chart schemes (OrgViewSave/OrgViewList/SVGFrame/DropOrgView): columns from the pages (inferred, 推断);
-- FType 0 organisation chart, 1 management chart; FContent the chart's SVG; FSeq keeps the order of creation.
create table if not exists ORG_OrgView (FID varchar(50) primary key, FNumber varchar(50), FName varchar(200), FLevel int,
  FDescription varchar(1000), FColor int, FCreateDate timestamp, FCreatorID varchar(50), FType int default 0,
  FIsShowPrincipal int default 0, FContent text, FSeq serial);
-- The trades and economy categories that the company pages offer (OrgUnitTrade, OrgUnitEconomyCategory): ID, Name, Code.
create table if not exists Org_UnitTrade (ID uuid primary key, Name varchar(200), Code varchar(50));
create table if not exists Org_UnitEconomyCategory (ID uuid primary key, Name varchar(200), Code varchar(50));
-- The operation-log switch that HistoryControl reads before it records a unit's change and SysManage/LogSetting sets:
-- one row with a fixed FID; FStartup 1 on, else off (off, as the code takes a missing row).
create table if not exists HR_Pub_LogSetting (FID uuid primary key, FStartup int default 0);
insert into HR_Pub_LogSetting (FID, FStartup) values ('6305AD93-728B-466A-A2C3-3CF38B11014C', 0) on conflict do nothing;
-- The information tables that the unit pages show (PropBusinessGroup/PropCompany/PropDepartment, by the TableID their
-- links carry): singleton tables over ORG_Unit, keyed by the unit's ID (the info control takes a field named ID), with
-- the unit's name (inferred, 推断: no file names their physical table).
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select t.id::uuid, t.name, 1, 'ORG_Unit' from (values ('C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6', '集团信息'),
    ('F001F1DF-66BC-41B0-85D0-F49805E0F1CD', '公司信息'), ('2CAABC99-56F9-47FA-AA23-734C5A350044', '部门信息')) t(id, name)
  where not exists (select 1 from HRMS_Tables where ID = t.id::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, Sequence_)
  select f.id::uuid, f.tid::uuid, f.name, f.sys, f.typ, f.seq from (values
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0001', 'C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6', '组织单元ID', 'ID', 'UniqueIdentifier', 0),
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0002', 'C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6', '名称', 'Name', 'String', 1),
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0003', 'F001F1DF-66BC-41B0-85D0-F49805E0F1CD', '组织单元ID', 'ID', 'UniqueIdentifier', 0),
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0004', 'F001F1DF-66BC-41B0-85D0-F49805E0F1CD', '名称', 'Name', 'String', 1),
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0005', '2CAABC99-56F9-47FA-AA23-734C5A350044', '组织单元ID', 'ID', 'UniqueIdentifier', 0),
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0006', '2CAABC99-56F9-47FA-AA23-734C5A350044', '名称', 'Name', 'String', 1)) f(id, tid, name, sys, typ, seq)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
-- Position titles (CreatePositionTitle*/PositionTitleSetting: SpecialCategory, SpecialLevel, Speciality in HumanSystem)
-- (categories and titles in 017-human.sql) and the titles an employee holds; standard occupations (OccupationList: StandardOccupation), whose IDs are codes.
create table if not exists HM_EM_Speciality_Level (ID uuid primary key, Name varchar(200), Description varchar(500), Index_ int default 0);
create table if not exists HM_EM_Speciality_Employee (EM_ID uuid, SpecialityID uuid, AwardDate timestamp);
create table if not exists HM_EM_Occupation_Category (ID varchar(50) primary key, Name varchar(200));
create table if not exists HM_EM_Occupation_Code (ID varchar(50) primary key, Name varchar(200), CategoryID varchar(50));
-- The bills that DropPosition and DropPositionPlan look at as still touching a position (Position.GetRelatedTransation,
-- Position.isExistEmployeeInWorkflow): the columns their queries read from the redeploy, unactivated-service,
-- active-service, re-engage and transfer bills.
create table if not exists Wf_biz_RedployInfo (ID uuid primary key);
create table if not exists Wf_biz_InUnActivatedServiceInfo (ID uuid primary key);
create table if not exists Wf_biz_InActiveServiceInfo (ID uuid primary key);
create table if not exists Wf_biz_ReEngageInfo (ID uuid primary key);
create table if not exists Wf_biz_TransferOutInfo (ID uuid primary key);
create table if not exists Wf_biz_TransferInInfo (ID uuid primary key);
alter table Wf_biz_RedployInfo add column if not exists EmployeeName varchar(100), add column if not exists ApplicationDate timestamp,
  add column if not exists RedployDate timestamp, add column if not exists A_PositionID uuid, add column if not exists B_PositionID uuid,
  add column if not exists IsValidStatus int default 0;
alter table Wf_biz_InUnActivatedServiceInfo add column if not exists EmployeeName varchar(100), add column if not exists ApplicationDate timestamp,
  add column if not exists InUnActivatedServiceDate timestamp, add column if not exists PositionID uuid, add column if not exists IsValidStatus int default 0;
alter table Wf_biz_InActiveServiceInfo add column if not exists EmployeeName varchar(100), add column if not exists ApplicationDate timestamp,
  add column if not exists InActiveServiceDate timestamp, add column if not exists A_PositionID uuid, add column if not exists B_PositionID uuid,
  add column if not exists IsValidStatus int default 0;
alter table Wf_biz_ReEngageInfo add column if not exists EmployeeName varchar(100), add column if not exists ApplicationDate timestamp,
  add column if not exists ReEngageBeginDate timestamp, add column if not exists B_PositionID uuid, add column if not exists IsValidStatus int default 0;
alter table Wf_biz_TransferOutInfo add column if not exists EmployeeName varchar(100), add column if not exists ApplicationDate timestamp,
  add column if not exists TransferOutDate timestamp, add column if not exists A_PositionID uuid, add column if not exists B_PositionID uuid,
  add column if not exists IsValidStatus int default 0;
alter table Wf_biz_TransferInInfo add column if not exists EmployeeName varchar(100), add column if not exists ApplicationDate timestamp,
  add column if not exists TransferInDate timestamp, add column if not exists C_PositionID uuid, add column if not exists IsValidStatus int default 0;
alter table Wf_biz_InUnActivatedServiceInfo add column if not exists EM_ID uuid;
alter table Wf_biz_InActiveServiceInfo add column if not exists EM_ID uuid;
alter table Wf_biz_ReEngageInfo add column if not exists EM_ID uuid;
alter table Wf_biz_TransferOutInfo add column if not exists EM_ID uuid;
alter table Wf_biz_TransferInInfo add column if not exists EM_ID uuid;
-- The position's information table that ViewPosition shows (TableID 8E891A15…): a singleton table over ORG_Position keyed by
-- the position's ID, with its name (inferred, 推断, as the unit tables above).
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select '8E891A15-BA12-40E2-AF1D-DFC2D95B62D0', '职位信息', 1, 'ORG_Position'
  where not exists (select 1 from HRMS_Tables where ID = '8E891A15-BA12-40E2-AF1D-DFC2D95B62D0');
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, Sequence_)
  select f.id::uuid, '8E891A15-BA12-40E2-AF1D-DFC2D95B62D0', f.name, f.sys, f.typ, f.seq from (values
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0007', '职位ID', 'ID', 'UniqueIdentifier', 0),
    ('5E0C1A10-0001-4C55-9A51-0D8E2B6F0008', '名称', 'Name', 'String', 1)) f(id, name, sys, typ, seq)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
