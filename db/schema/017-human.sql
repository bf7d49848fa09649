-- Human affairs bills under workflow (Kingdee.ERP.HRMS.Base.Workflow, 011 src/Human).
-- The rank change bill (RankChangeHandler, RankChangeWithdrawDB, Employee.GetStatusOfWorkflowByEmpId):
-- the job level (Org_JobClass) before and after, the change type as the form names it,
-- FIsValidStatus 0 waiting for its valid date, 1 in force, 2 withdrawn (推断: 0 is "in the flow" for
-- GetStatusOfWorkflowByEmpId, 2 is what RankChangeWithdrawDB.UndoRankChange sets).
create table if not exists HR_Wf_biz_RankChangeInfo (ID uuid primary key, EM_ID uuid, FUnitID uuid, FPositionID uuid,
  FJobID uuid, FOldJobLevelID uuid, FNewJobLevelID uuid, FRankChangeTypeID uuid, FRankChangeTypeName varchar(200),
  FApplicationDate timestamp, FValidDate timestamp, FReason varchar(1000), FIsValidStatus int default 0);

-- Contract types and other base items (BaseSystem: HRBaseItem reads the full name and the fixed mark of each row).
alter table HR_Base_Item add column if not exists FFullName varchar(1000), add column if not exists FIsFixed int default 0;
-- The class of the contract types (HumanSystem: ContractCategory, ContractCategoryForm; the contract-type lists join their
-- rows to it). 推断: its number and name.
insert into HR_Base_ItemClass (FItemClassID, FNumber, FName) values ('14BA6361-D49E-48DB-9468-996922AC36CB', 'ContractType', '合同类别')
  on conflict (FItemClassID) do nothing;
-- An attendee's training cost, which the employee's training history lists (HumanManage/EmployeeTrainingChangingHistory.aspx).
alter table TR_Attendee add column if not exists Cost numeric(18, 2);
-- Job-title specialities and their categories (HumanSystem: SpecialCategory, Speciality; F7PositionTitle; the title selector
-- HumanManage/PositionTitleSelect.aspx).
create table if not exists HM_EM_Speciality_Category (ID uuid primary key, Name varchar(200), Description varchar(500), Index_ int default 0);
create table if not exists HM_EM_Speciality (ID uuid primary key, Name varchar(200), CategoryID uuid, LevelID uuid, Description varchar(500),
  Index_ int default 0);
-- The contract statuses (public codes of category 1888163F-…), with the IDs ContractForm.aspx gives them for add, continue,
-- change, end and break; an employee's contract list (Contract.ListFromEmployee) shows a contract by its status's name.
insert into HR_BASE_PublicCode (FID, FCategoryTypeID, FNumber, FName, FIndex) values
  ('2A25A63D-51BD-410F-BE19-7189A29FDB09', '1888163F-3B70-4DFE-A1C4-E0545E5991FC', '01', '新签', 1),
  ('6AFAD56D-1A85-4656-913B-A6FFE352870F', '1888163F-3B70-4DFE-A1C4-E0545E5991FC', '02', '续签', 2),
  ('34868D8C-25CF-486F-9F2A-A1FDBB0F3306', '1888163F-3B70-4DFE-A1C4-E0545E5991FC', '03', '变更', 3),
  ('53E9D1C7-B37C-477B-8526-39EA0EF31666', '1888163F-3B70-4DFE-A1C4-E0545E5991FC', '04', '终止', 4),
  ('19249139-ADB8-457F-9790-ADED8FB75042', '1888163F-3B70-4DFE-A1C4-E0545E5991FC', '05', '解除', 5)
  on conflict (FID) do nothing;
