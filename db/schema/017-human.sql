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
