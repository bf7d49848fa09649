-- Personnel pages (HumanManage, ReserveManage, HrPay; HumanSystem.Report, PAItem).
set client_min_messages = warning;

-- K3's notes (print templates of the employee's résumé: HumanSystem Report.GetNoteInfo lists the names of one type,
-- GetNoteBlobString reads a template's data; the first column is the name, as HumanManage/INoteSetting.aspx shows it).
create table if not exists t_Note (FName varchar(255) primary key, FType varchar(80), FData bytea);

-- The K3 payroll that the pay item pages and the personal pay history read (HumanSystemDB.PAItemDB; HumanSystem HRPay,
-- PAIFilterXml, EmployeeSalaryViewXmlDoc; 016 PACategoryDB, PARightDB), columns from their SQL. t_PAItem, t_PaItemRight and
-- t_Group are in k3hr.sql. The payroll adds a column to t_PANewData for each pay item, named by the item's FEmpField.
create table if not exists t_User (FUserID int primary key, FName varchar(80), FSID varchar(255), FDataVokeType int default 0);
create table if not exists t_AccessControl (FUserID int, FObjectType int, FObjectID int, FAccessMask int default 0);
-- Pay categories with their current year, period and pay run (FPutNo); FMulti 1 a multi-category.
create table if not exists t_PA_Pama (FClsID int primary key, FClsName varchar(80), FYear int, FPeriod int, FPutNo int default 1,
  FMulti int default 0);
create table if not exists t_PA_HrOrg (FClsID int, FOrgID uuid, FSchemaID uuid);
create table if not exists t_PAClassItem (FClsID int, FItemID int);
create table if not exists t_HSSchemeItem (FUserID int, FItemID int, FIndex int default 0);
-- Payroll base items (FItemClassID 3 employee, 81 bank) and references, the employees (FHrID: HM_Employees.EM_ID), the
-- departments, the employees of a category and the items an employee may query (FType 1).
create table if not exists t_PA_Item (FItemID int primary key, FItemClassID int, FNumber varchar(80), FName varchar(80));
create table if not exists t_PA_ItemRef (FItemRefID int, FType int, FName varchar(80));
create table if not exists t_PA_Personal (FItemID int primary key, FHrID uuid);
create table if not exists t_PA_DepartMent (FItemID int primary key);
create table if not exists t_PA_ItemClsV (FClsID int, FItemClassID int, FItemID int);
create table if not exists t_PA_HrQueryItem (FClsID int, FItemID int, FType int);
-- Pay data: one row per category, year, period, run and employee; with the organisation of each row.
create table if not exists t_PANewData (FClsID int, FYear int, FPeriod int, FPutNo int, FEmpID int, FItemDepID int, FBankID int,
  FEmpGroupID int, FPreparerID int, FCheckerID int, FReCheckerID int, FChecked int default 0, FReChecked int default 0);
create table if not exists t_PANewDataIDs (FClsID int, FYear int, FPeriod int, FPutNo int, FEmpID int, FCostCenterID uuid,
  FPositionID uuid, FJobID uuid, FJobGradeID uuid, FSpecialityID uuid, FUnitID uuid);

-- The employee's information tables in the table catalogue (BaseSystem TableFactory.GetRightTables/GetAdministratorRightTables,
-- HumanManage/InfoMain's menu, EditBaseInfo and EmployeeWorkInfo by their TableIDs, the batch pages' field lists), with
-- the fields the batch pages offer (推断: the IDs the pages name for the entry and arrival dates; the rest new; name, code and
-- ID card are the base-info page's own inputs).
-- Category 6E1D1B8A… holds the personnel information tables, A0BD2295… the one-row-per-employee tables.
create table if not exists HM_EmployeesAddInfo (ID uuid primary key, EM_ID uuid);
create table if not exists HM_Em_WorkAddInfo (ID uuid primary key, EM_ID uuid);
insert into HRMS_TableCategories (ID, Name) values ('6E1D1B8A-127D-4F92-AD56-3646A8CF0215', '人事信息表'),
  ('A0BD2295-E955-488E-AE6B-974918722F77', '一对一员工信息表'), ('3D8926E5-AF3E-4F51-82F8-8665FAA2488D', '一对多员工信息表')
  on conflict (ID) do nothing;
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name, FSequence)
  select t.id::uuid, t.name, 1, t.sys, t.seq from (values
    ('F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '职员基本信息', 'HM_Employees', 1),
    ('66BB2DD9-05EA-4E0D-9592-11FC78D99F77', '基本信息附加信息', 'HM_EmployeesAddInfo', 2),
    ('261D3997-F993-4AA8-A349-6D79A5F8B0FD', '任职信息', 'HM_Em_WorkInfo', 3),
    ('88D5C1CD-43AE-430E-B3A8-720F97D559E4', '任职附加信息', 'HM_Em_WorkAddInfo', 4)) t(id, name, sys, seq)
  where not exists (select 1 from HRMS_Tables where ID = t.id::uuid);
insert into HRMS_TableCategoryMembers (TableID, CategoryID)
  select t.id::uuid, c.id::uuid from (values ('F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F'), ('66BB2DD9-05EA-4E0D-9592-11FC78D99F77'),
    ('261D3997-F993-4AA8-A349-6D79A5F8B0FD'), ('88D5C1CD-43AE-430E-B3A8-720F97D559E4')) t(id),
    (values ('6E1D1B8A-127D-4F92-AD56-3646A8CF0215'), ('A0BD2295-E955-488E-AE6B-974918722F77')) c(id)
  where not exists (select 1 from HRMS_TableCategoryMembers M where M.TableID = t.id::uuid and M.CategoryID = c.id::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_, IsLocked)
  select f.id::uuid, f.tid::uuid, f.name, f.sys, f.typ, f.len, f.seq, case when f.sys = 'EM_ID' then 1 else 0 end from (values
    ('7A1C2E01-35A0-4C8B-9E1D-3B2F6A7C0010', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '职员ID', 'EM_ID', 'UniqueIdentifier', 16, 0),
    ('7A1C2E01-35A0-4C8B-9E1D-3B2F6A7C0011', '66BB2DD9-05EA-4E0D-9592-11FC78D99F77', '职员ID', 'EM_ID', 'UniqueIdentifier', 16, 0),
    ('7A1C2E01-35A0-4C8B-9E1D-3B2F6A7C0012', '261D3997-F993-4AA8-A349-6D79A5F8B0FD', '职员ID', 'EM_ID', 'UniqueIdentifier', 16, 0),
    ('7A1C2E01-35A0-4C8B-9E1D-3B2F6A7C0013', '88D5C1CD-43AE-430E-B3A8-720F97D559E4', '职员ID', 'EM_ID', 'UniqueIdentifier', 16, 0),
    ('7A1C2E01-35A0-4C8B-9E1D-3B2F6A7C0001', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '手机', 'Mobile', 'NVarChar', 50, 3),
    ('7A1C2E01-35A0-4C8B-9E1D-3B2F6A7C0002', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '电子邮件', 'EMail', 'NVarChar', 100, 4),
    ('7A1C2E01-35A0-4C8B-9E1D-3B2F6A7C0003', 'F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F', '住址', 'Address', 'NVarChar', 255, 5),
    ('8762B980-A695-4C87-8BF3-B21060D8C920', '261D3997-F993-4AA8-A349-6D79A5F8B0FD', '入职日期', 'EnterDate', 'DateTime', 8, 1),
    ('C5187708-EDE6-4130-94F1-558B980DC906', '261D3997-F993-4AA8-A349-6D79A5F8B0FD', '到岗日期', 'InPositionDate', 'DateTime', 8, 2))
    f(id, tid, name, sys, typ, len, seq)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);

-- The employees' certificates (附件: HM_EM_Accessories, whose name the batch query's training condition compares, joined on the
-- training note's certificate; 推断: the plainest table of an ID and a name).
create table if not exists HM_EM_Accessories (ID uuid primary key, Name varchar(200));

-- The employees the batch pages modify (ReportSystem EmployeeBatchXmlDoc: the columns its filter scheme and queries name):
-- employees in service with their primary position, unit, job, grade and job title.
create or replace view v_EmployeeBatch as
  select E.EM_ID, E.Name as EName, U.ID as UnitID, U.Name as UName, U.Code as UCode, P.ID as PositionID, P.Name as PName,
    J.ID as JobID, J.Name as JobName, JC.ID as JobCatergoryID, JC.Name as JobCatergoryName, G.ID as JobGradeID,
    G.Name as JobGradeName, G.Index_ as JobGradeOrderNum, S.ID as SpecialityCode, S.Name as SpecialityCodeName,
    SC.Name as SpecialityCatergory, SL.Name as SpecialityLevel, W.EnterDate, W.InDueDate, W.InPositionDate as InPosDate
  from HM_Employees E
    left join HM_Em_WorkInfo W on W.EM_ID = E.EM_ID
    left join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
    left join ORG_Position P on P.ID = PE.PositionID
    left join ORG_Unit U on U.ID = P.UnitID
    left join ORG_Job J on J.ID = P.JobID
    left join ORG_JobCategory JC on JC.ID = J.JobCategoryID
    left join Org_JobGrade G on G.ID = PE.JobGradeID
    left join HM_EM_Speciality_Employee SE on SE.EM_ID = E.EM_ID
    left join HM_EM_Speciality S on S.ID = SE.SpecialityID
    left join HM_EM_Speciality_Category SC on SC.ID = S.CategoryID
    left join HM_EM_Speciality_Level SL on SL.ID = S.LevelID
  where E.Status = 1;

-- Employees' diplomas (016 EmployeeDB, ReportSystem CydaLixRpt, WebReport) and the diploma codes; the main diploma
-- (Employee.GetEmpDiploma, EmpDiploma.MainDiploma) is the employee's default row (推断: IsDefaultSingletonValue).
create table if not exists HM_EM_Diploma_Code (ID uuid primary key, DiplomaType varchar(100), Index_ int default 0);
create table if not exists HM_EM_Diploma_Degree (ID uuid primary key, EM_ID uuid, EnrollmentTime timestamp, GraduateTime timestamp,
  DegreeTime timestamp, GradauteSchool varchar(255), Diploma uuid, IsDefaultSingletonValue boolean default true);
create or replace view V_HM_EM_TOPDiplomaDetail as
  select D.EM_ID, C.DiplomaType from HM_EM_Diploma_Degree D inner join HM_EM_Diploma_Code C on C.ID = D.Diploma
  where D.IsDefaultSingletonValue;

-- The work information's review and salary-standard columns under the names the facade reads (HumanSystem
-- EmployeeWorkInfo, 016 EmployeeWorkInfoDB) and EmployeeWorkInfoDB.UpdateDB writes (FIsReview an int: the page sends "" for none, 0 as T-SQL stores it).
alter table HM_Em_WorkInfo add column if not exists FIsReview int, add column if not exists FReviewStartDate timestamp,
  add column if not exists FReviewEndDate timestamp, add column if not exists FSLStandardType uuid;

-- The in-position history (Wf_biz_InPositionInfo: the columns the contract and batch pages read) and the procedure that
-- keeps its current row (SP_HR_InPositionhistoryInfo: EmployeeWorkInfo's save, Employee, 013 ControlUtils, PositionPlan,
-- 016 EmployeeWorkInfoDB). 推断 from the callers' comments: OptType 11 adds a current row for the employee's primary
-- position ("增加现职"), 12 replaces the current row's position and dates ("替换原职"), 13 corrects a wrong position (as 12);
-- AppDate is when (MinValue: now), EnterType the employee type.
create table if not exists Wf_biz_InPositionInfo (ID uuid primary key default newid(), EM_ID uuid, PositionID uuid, UnitCode varchar(400),
  InPositionDate timestamp, DimissionDate timestamp, EnterCompanyDate timestamp, EnterGroupDate timestamp, EnterDeptDate timestamp,
  TempTransferType int, IsPrimary int default 1, EnterType uuid, AppDate timestamp);
create or replace function SP_HR_InPositionhistoryInfo(OptType int, EmpID uuid, AppDate timestamp, EnterType uuid) returns void
language plpgsql as $$
declare
  cur uuid;
begin
  if OptType not in (11, 12, 13) then return; end if;
  select I.ID into cur from Wf_biz_InPositionInfo I where I.EM_ID = EmpID and I.IsPrimary = 1 and I.DimissionDate is null
    and I.TempTransferType is null order by I.InPositionDate desc limit 1;
  if OptType = 11 or cur is null then
    cur := newid();
    insert into Wf_biz_InPositionInfo (ID, EM_ID, IsPrimary) values (cur, EmpID, 1);
  end if;
  update Wf_biz_InPositionInfo I set PositionID = PE.PositionID, UnitCode = U.Code, InPositionDate = W.InPositionDate,
    EnterCompanyDate = W.EnterCompDate, EnterGroupDate = W.EnterGroupDate, EnterDeptDate = W.EnterDeptDate,
    EnterType = coalesce(nullif(SP_HR_InPositionhistoryInfo.EnterType, '00000000-0000-0000-0000-000000000000'), I.EnterType),
    AppDate = case when SP_HR_InPositionhistoryInfo.AppDate < '1900-01-01' then localtimestamp else SP_HR_InPositionhistoryInfo.AppDate end
  from HM_Em_WorkInfo W
    left join ORG_Position_Employee PE on PE.EmID = W.EM_ID and PE.IsPrimary = 1 and PE.TempTransferType is null
    left join ORG_Position P on P.ID = PE.PositionID left join ORG_Unit U on U.ID = P.UnitID
  where I.ID = cur and W.EM_ID = EmpID;
end $$;

-- The contract table in the table catalogue (HumanManage/ContractForm and ContractOfEmployeesEdit read its fields by their
-- physical names through BaseSystem.Table 95526CA7…), with the contract's service, training, competition and earlier
-- contract columns that ContractForm writes (推断: the lengths of service and competition limits as the text the form gives).
alter table HM_EM_Contracts add column if not exists FWorkContractType uuid, add column if not exists FIsServiceTimeLimit boolean,
  add column if not exists FServiceTime varchar(50), add column if not exists FIsHasTrain boolean,
  add column if not exists FTrainFee numeric(18, 2), add column if not exists FTrainFellBackFee numeric(18, 2),
  add column if not exists FIsWorkLimit boolean, add column if not exists FWorkLimitTime varchar(50),
  add column if not exists FWorkFellBackFee numeric(18, 2), add column if not exists FIsBreakOtherContract boolean,
  add column if not exists FBreakPreContractTime timestamp;
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select '95526CA7-4FDB-4584-9138-BC7715938274', '劳动合同', 2, 'HM_EM_Contracts'
  where not exists (select 1 from HRMS_Tables where ID = '95526CA7-4FDB-4584-9138-BC7715938274');
-- It is one of the personnel information tables, whose HM_EM_Contracts InfoMain's menu opens in ContractManage (推断).
insert into HRMS_TableCategoryMembers (TableID, CategoryID)
  select '95526CA7-4FDB-4584-9138-BC7715938274', '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
  where not exists (select 1 from HRMS_TableCategoryMembers M where M.TableID = '95526CA7-4FDB-4584-9138-BC7715938274'
    and M.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215');

-- A field keeps the ID that ContractControlReport and ContractBatchEdit name for it (推断: which column each ID is, from
-- their joins and captions); the others take a generated ID.
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, Sequence_)
  select coalesce(f.id::uuid, md5('95526CA7' || f.sys)::uuid), '95526CA7-4FDB-4584-9138-BC7715938274', f.sys, f.sys, f.typ, f.seq from (values
    ('ID', '3E635D3B-198C-4DEA-91BE-142D55541BFC', 'UniqueIdentifier', 0),
    ('EM_ID', '35D8FF97-3077-4D08-BBE6-F05926601F13', 'UniqueIdentifier', 1),
    ('ContractID', '81C24485-280F-4304-BF9A-57ED47A5DA8F', 'UniqueIdentifier', 2),
    ('ContractCategoryID', 'ECABC9C6-AB1B-4B7D-815F-46B2B4246C79', 'UniqueIdentifier', 3),
    ('ContractStatus', '57FB7299-8A0A-4FAA-ABDF-AC9801EFBAD0', 'UniqueIdentifier', 4),
    ('ContractFile', '24A93B03-1D03-4ADC-B2F5-F3AB9AC77AFB', 'UniqueIdentifier', 5),
    ('SourceID', 'A7B4CF39-AAAF-4FBA-B4AC-F5869B8D0FC5', 'UniqueIdentifier', 6),
    ('SerialNo', 'F17811E7-CB80-4633-A531-6BEADA0C45CA', 'NVarChar', 7),
    ('A_UnitID', 'C6E91480-1463-4D7E-A438-776DCE23D10D', 'UniqueIdentifier', 8),
    ('A_DelegatePerson', 'E5518941-CF5D-4010-BD14-9440C9C1D3D0', 'UniqueIdentifier', 9),
    ('A_Address', '712204BB-5E2E-4B7F-B2F3-BDFD9B2E3FA4', 'NVarChar', 10),
    ('B_Address', 'CE51F584-BFEB-4FC8-A18C-E30E37E76566', 'NVarChar', 11),
    ('B_CardID', 'EBA10E5C-FED8-49C1-959D-FDFF682034D4', 'NVarChar', 12),
    ('SignatureDate', '5F2BDE53-17D4-4B95-823A-F7BF21FC8503', 'DateTime', 13),
    ('BeginDate', 'F8AE7AE4-6CD1-4300-B7BE-3FAC0A26084F', 'DateTime', 14),
    ('EndDate', 'A9A85984-2C37-4222-B43E-7F2D63AFD086', 'DateTime', 15),
    ('TerminateDate', '325A470B-6E86-4BD2-930F-2E1881F3B284', 'DateTime', 16),
    ('Expiration', null, 'Int', 17),
    ('IsCurrentStatus', '07D77E6B-B77F-4B6C-A35C-F7D2B0AD115C', 'Int', 18),
    ('ChangeReason', '51FA5616-F264-4E4E-9145-2453356C6B48', 'NVarChar', 19),
    ('ContinueReason', '82FE2938-41FA-4221-B07F-C32B2C35ACE9', 'NVarChar', 20),
    ('EndReason', '90B2CD57-3F2F-4681-84F0-5ECF8ABCB301', 'NVarChar', 21),
    ('Remark', '373CF6D8-D005-4B22-A669-137B65E1957F', 'NVarChar', 22),
    ('IsDefaultSingletonValue', null, 'Bit', 23),
    ('FIsWorkContract', null, 'Int', 24),
    ('FIsEconomyRepair', null, 'Bit', 25),
    ('FEconomyRepairTime', null, 'DateTime', 26),
    ('FEconomyRepairFee', null, 'Decimal', 27),
    ('FEndWorkContractReason', '6182F893-946C-486F-BD1F-DE8D1225D213', 'UniqueIdentifier', 28),
    ('FIsReceiveEndCredence', null, 'Bit', 29),
    ('FWorkContractType', null, 'UniqueIdentifier', 30),
    ('FIsServiceTimeLimit', null, 'Bit', 31),
    ('FServiceTime', null, 'NVarChar', 32),
    ('FIsHasTrain', null, 'Bit', 33),
    ('FTrainFee', null, 'Decimal', 34),
    ('FTrainFellBackFee', null, 'Decimal', 35),
    ('FIsWorkLimit', null, 'Bit', 36),
    ('FWorkLimitTime', null, 'NVarChar', 37),
    ('FWorkFellBackFee', null, 'Decimal', 38),
    ('FIsBreakOtherContract', null, 'Bit', 39),
    ('FBreakPreContractTime', null, 'DateTime', 40)) f(sys, id, typ, seq)
  where not exists (select 1 from HRMS_Fields where TableID = '95526CA7-4FDB-4584-9138-BC7715938274' and sys_field_name_ = f.sys);

-- The redeploy, fire and dimission bills as their withdraw pages show and undo them (011 src/Human: Redeploy, Fire, Dimission,
-- PersonnelWithdraw; 019 RedeployWithdrawDB, DimissionWithdrawDB): B_ before and A_ after the redeploy, the post left by a fire
-- or dimission, UndoReason when withdrawn (IsValidStatus 2); the in-position history's current flag and the transfer-out bill's
-- before (A_) and after (B_) posts that the transfer-in page reads, its type an HR_Base_Item (TransferInHandler, 推断).
alter table Wf_biz_RedployInfo add column if not exists RedployType varchar(100), add column if not exists B_OrgUnitID uuid,
  add column if not exists B_OrgUnitName varchar(400), add column if not exists B_PositionName varchar(200),
  add column if not exists B_JobName varchar(200), add column if not exists B_JobLevelID uuid, add column if not exists B_JobLevelName varchar(100),
  add column if not exists B_PositionProperty varchar(100), add column if not exists B_JobTitleID uuid,
  add column if not exists B_JobTitleName varchar(100), add column if not exists B_Salary numeric(18, 2), add column if not exists A_OrgUnitID uuid,
  add column if not exists A_OrgUnitName varchar(400), add column if not exists A_PositionName varchar(200),
  add column if not exists A_JobName varchar(200), add column if not exists A_JobLevelID uuid, add column if not exists A_JobLevelName varchar(100),
  add column if not exists A_PositionProperty varchar(100), add column if not exists A_JobTitleID uuid,
  add column if not exists A_JobTitleName varchar(100), add column if not exists A_Salary numeric(18, 2),
  add column if not exists EnterCompanyDate timestamp, add column if not exists EnterDeptDate timestamp,
  add column if not exists Reason varchar(500), add column if not exists UndoReason varchar(500);
alter table Wf_biz_FireInfo add column if not exists EmployeeName varchar(100), add column if not exists UnitID uuid,
  add column if not exists Unit varchar(400), add column if not exists PositionID uuid, add column if not exists Position varchar(200),
  add column if not exists JobTitle varchar(100), add column if not exists EnterCompanyDate timestamp, add column if not exists EnterDate timestamp,
  add column if not exists FireType varchar(100), add column if not exists Reason varchar(500), add column if not exists ManageUnit varchar(400),
  add column if not exists UndoReason varchar(500);
alter table Wf_biz_DimissionInfo add column if not exists EmployeeName varchar(100), add column if not exists DepartmentID uuid,
  add column if not exists DeptName varchar(400), add column if not exists PositionID uuid, add column if not exists PositionName varchar(200),
  add column if not exists JobTitle varchar(100), add column if not exists EnterCompanyDate timestamp, add column if not exists EnterDate timestamp,
  add column if not exists ManageUnit varchar(400), add column if not exists UndoReason varchar(500);
alter table Wf_biz_InPositionInfo add column if not exists IsCurStatus int default 1, add column if not exists LastServiceYears numeric(9, 2);
alter table HM_Employees add column if not exists DimissionTime timestamp;
alter table Wf_biz_TransferOutInfo add column if not exists TransferOutType uuid, add column if not exists A_UnitID uuid,
  add column if not exists A_JobName varchar(200), add column if not exists A_JobID uuid, add column if not exists A_JobLevelName varchar(100),
  add column if not exists A_JobLevelID uuid, add column if not exists A_Salary numeric(18, 2), add column if not exists A_JobTitleName varchar(100),
  add column if not exists A_JobTitleID uuid, add column if not exists B_UnitName varchar(400), add column if not exists B_UnitID uuid,
  add column if not exists B_PositionName varchar(200), add column if not exists B_JobName varchar(200), add column if not exists B_JobID uuid,
  add column if not exists B_JobLevelName varchar(100), add column if not exists B_JobLevelID uuid, add column if not exists B_Salary numeric(18, 2),
  add column if not exists B_JobTitleName varchar(100), add column if not exists B_JobTitleID uuid;
-- My team's members (DataAccess MyHRDB.MyTeamDB, 推断: no file shows the table): the member, his superior employee, the
-- superior's type as the caller passes it, whether his photo shows and his place in the list.
create table if not exists HR_MyTeam (ID uuid primary key, EM_ID uuid, SuperiorID uuid, HierarchyType varchar(50), IsShowPic int default 1,
  Sequence int default 0);
-- The employees' monthly history (EmployeesHistoryDB, 推断): the employees in service on the first of each month, with their unit and post.
create table if not exists HM_EmployeesHistory (HistoryMonth timestamp, EM_ID uuid, Code varchar(80), Name varchar(50), UnitID uuid,
  UnitName varchar(200), PositionID uuid, PositionName varchar(200));
-- The personnel services whose pages submit redeploys, fires and dimissions (HumanRedeploy B313C077…, ____HumanFire
-- E0C8A753…, HumanResignation 859816B9…): built in, IsUseWorkflow 0 (人事事务 HumanAffair lists 0, its head 0 and 2;
-- 工作流开关 switches it), their handlers (Service.BizInfoHandler) 4, 2 and 1
-- (推断: the withdraw pages' business types), and the variables that the pages fill in and the handlers write into the bills
-- (推断: the names the pages give; 13 employee, 14 position, 5 date, 2 number, 3 text).
insert into HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn, HandlerID, FTopClassID) values
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动', 0, 1, 4, 40), ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '辞退', 0, 1, 2, 40),
  ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '辞职', 0, 1, 1, 40) on conflict (ID) do nothing;
insert into Wf_ServiceVariants (Id, ServiceId, Name, DataType)
select md5(v.service || v.name)::uuid, v.service::uuid, v.name, v.type from (values
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象', 13), ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动类型', 3),
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动前的职位', 14), ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动后的职位', 14),
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动前的职级', 3), ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动后的职级', 3),
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动前的职称', 3), ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动后的职称', 3),
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动前的薪资', 2), ('B313C077-9F2E-4229-A385-88F26E8A8383', '异动对象异动后的薪资', 2),
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '拟生效日期', 5), ('B313C077-9F2E-4229-A385-88F26E8A8383', '入司日期', 5),
  ('B313C077-9F2E-4229-A385-88F26E8A8383', '入部门日期', 5), ('B313C077-9F2E-4229-A385-88F26E8A8383', '具体原因', 3),
  ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '辞退对象', 13), ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '职位', 14),
  ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '部门', 15), ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '职称', 3),
  ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '辞退日期', 5), ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '辞退类别', 3),
  ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '辞退原因', 3), ('E0C8A753-D8E6-4224-AF80-9751D09A2120', '辞退后管理部门', 15),
  ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '姓名', 13), ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '职位', 14),
  ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '部门', 15), ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '职称', 3),
  ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '拟离职日期', 5), ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '辞职类别', 3),
  ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '离职原因', 3), ('859816B9-5CB7-4B6D-9D06-63E61AF0F06D', '辞职后管理部门', 15)) v(service, name, type)
where not exists (select 1 from Wf_ServiceVariants S where S.ServiceId = v.service::uuid and S.Name = v.name);
-- The employees' skills that the contract lists join (ContractOfEmployees, ContractOfEmployeesManage: the current row) and
-- the system default scheme of the contract management list (HTGL, printed through HRPrint; 推断 as the report lists' schemes:
-- a few fields of the tables its FROM names, no condition, no contract type chosen: the user's contract types).
create table if not exists HM_EM_SkillInfo (ID uuid primary key default newid(), EM_ID uuid, Skill varchar(200), Level_ int,
  IsDefaultSingletonValue int default 1);
alter table HM_EmployeesAddInfo add column if not exists FCostCenterID uuid, add column if not exists WorkAddress uuid,
  add column if not exists OtherUnit uuid;
-- The rights of the new-employee page (NewEmployee: positions it may fill) and of the contract management list (539FA153…),
-- given to the common user's position over 总公司 (推断, as the lists' rights in 018-report.sql).
insert into HRMS_Permissions (ID, Name, RightType) values ('D6388136-CC5E-43D9-B5A2-393FF0D2D10C', '新建职员', 1),
  ('539FA153-B9FD-4270-9939-E9E13F5E347A', '职员合同管理', 1) on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', P.ID from HRMS_Permissions P
  where P.ID in ('D6388136-CC5E-43D9-B5A2-393FF0D2D10C', '539FA153-B9FD-4270-9939-E9E13F5E347A')
  and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = P.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select R.PositionID, R.RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
  and R.RightID in ('D6388136-CC5E-43D9-B5A2-393FF0D2D10C', '539FA153-B9FD-4270-9939-E9E13F5E347A')
  and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-0000000035C1', null, '默认方案', 'HTGL', true,
   '<Schema><Select><Field tableName="s__HM_Employees" sysName="Code" showName="职员代码" refTable="" refField="" showField=""/><Field tableName="s__HM_Employees" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="s__ORG_Unit" sysName="Name" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="s__HM_EM_Contracts" sysName="SerialNo" showName="合同编号" refTable="" refField="" showField=""/><Field tableName="s__HM_EM_Contracts" sysName="BeginDate" showName="合同开始日期" refTable="" refField="" showField=""/><Field tableName="s__HM_EM_Contracts" sysName="EndDate" showName="合同结束日期" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~false</Advance><StatMode/></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;
-- The reserve talents' table in the table catalogue (AD248BA8…: SysSetting/EmployeeTableInfoMultiEdit enters its rows through the
-- singleton input control, ReserveManage lists it through TableFactory.GetReservedRightTables' category 7E3E6B30…; 推断 from
-- the columns MothballManpowerDB reads: the relay position (an F7 on the position table), its order, the date the talent was
-- confirmed, the remark and the current-row flag (an F7's parameter is "type~range~shown field"; the relay position must be given); the reserve type and relay job have no table in the catalogue to refer to).
insert into HRMS_TableCategories (ID, Name) values ('7E3E6B30-4064-45D7-BD2A-A644D01E4781', '后备人才信息表') on conflict (ID) do nothing;
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select 'AD248BA8-2428-435C-A966-DDA67B3CEF11', '后备人才信息', 2, 'HR_MothballManpower'
  where not exists (select 1 from HRMS_Tables where ID = 'AD248BA8-2428-435C-A966-DDA67B3CEF11');
insert into HRMS_TableCategoryMembers (TableID, CategoryID)
  select 'AD248BA8-2428-435C-A966-DDA67B3CEF11', c.id::uuid from (values ('7E3E6B30-4064-45D7-BD2A-A644D01E4781'),
    ('3D8926E5-AF3E-4F51-82F8-8665FAA2488D')) c(id)
  where not exists (select 1 from HRMS_TableCategoryMembers M where M.TableID = 'AD248BA8-2428-435C-A966-DDA67B3CEF11' and M.CategoryID = c.id::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_, InputType, RefFieldID, RefShowFieldID, IsLocked,
    FF7Parameter, AllowNull)
  select md5('AD248BA8' || f.sys)::uuid, 'AD248BA8-2428-435C-A966-DDA67B3CEF11', f.name, f.sys, f.typ, f.len, f.seq, f.input, f.ref::uuid,
    f.show::uuid, case when f.sys = 'EM_ID' then 1 else 0 end, case when f.input = 'F7' then 'position~~' end, f.input is distinct from 'F7' from (values
    ('ID', 'ID', 'UniqueIdentifier', 16, 0, null, null, null),
    ('职员ID', 'EM_ID', 'UniqueIdentifier', 16, 0, null, null, null),
    ('接替职位', 'FRelayPositionID', 'UniqueIdentifier', 16, 1, 'F7', '5E0C1A10-0001-4C55-9A51-0D8E2B6F0007', '5E0C1A10-0001-4C55-9A51-0D8E2B6F0008'),
    ('接替顺序', 'FPositionOrder', 'Int', 4, 2, 'TextBox', null, null),
    ('认定日期', 'FCredenceDate', 'DateTime', 8, 3, null, null, null),
    ('备注', 'FRemark', 'NVarChar', 500, 4, 'TextBox', null, null),
    ('当前记录', 'IsDefaultSingletonValue', 'Bit', 1, 5, 'CheckBox', null, null)) f(name, sys, typ, len, seq, input, ref, show)
  where not exists (select 1 from HRMS_Fields where ID = md5('AD248BA8' || f.sys)::uuid);
-- The rank-change service (HumanRankChange FA952CF9…), seeded as the three above: its handler 8 (推断: the withdraw side's
-- business type, PersonnelWithdraw) and the variables that the page fills in (推断: 15 unit; the job, job levels and change type
-- as text carrying their IDs, as the redeploy's job levels).
insert into HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn, HandlerID, FTopClassID) values
  ('FA952CF9-604D-4B24-9702-3D9E1D8174EF', '职级变动', 0, 1, 8, 40) on conflict (ID) do nothing;
insert into Wf_ServiceVariants (Id, ServiceId, Name, DataType)
select md5('FA952CF9-604D-4B24-9702-3D9E1D8174EF' || v.name)::uuid, 'FA952CF9-604D-4B24-9702-3D9E1D8174EF'::uuid, v.name, v.type from (values
  ('职员', 13), ('组织单元', 15), ('组织单元全称', 3), ('职位', 14), ('职务', 3), ('变动前职级', 3), ('变动后职级', 3), ('变动类型', 3),
  ('申请日期', 5), ('生效日期', 5), ('原因', 3), ('同步工资生效日期', 5)) v(name, type)
where not exists (select 1 from Wf_ServiceVariants S where S.ServiceId = 'FA952CF9-604D-4B24-9702-3D9E1D8174EF'::uuid and S.Name = v.name);
-- The other personnel affairs that HumanAffairHead opens (HumanInToUn has no page), seeded as the four above: named as the
-- withdraw side's business types, their handlers 5 离退休, 6 借调调回, 7 借调调出, 9 不在职转在职, 10 返聘 (推断, PersonnelWithdraw)
-- and 12 转正 (the workflow adapter's InDutyHandler), 请假 11 and 销假 13 (推断: no withdraw side names them), and the
-- variables that each page fills in (推断: 转正's 职员姓名 is the key the adapter reads, 转正日期 its grid's date, and its new job
-- level and change type the two that a form binds together, whose IDs ServiceDB.CheckForm names; 借调调出ID 16 a bill's ID).
insert into HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn, HandlerID, FTopClassID) values
  ('F0BE0253-9325-49BD-810F-7D81A5FAFD55', '请假', 0, 1, 11, 40), ('E868EBFA-3527-46DD-90E3-1B19B05F4BEA', '销假', 0, 1, 13, 40),
  ('01BE7EE3-81FA-4542-BB1C-82C2477F428C', '离退休', 0, 1, 5, 40), ('0FD0D226-6C6C-47DF-83E0-CC138203C18B', '转正', 0, 1, 12, 40),
  ('F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD', '不在职转在职', 0, 1, 9, 40), ('9921E892-A3D2-4876-A899-4BEF52F469E3', '借调调出', 0, 1, 7, 40),
  ('3DA11C5D-F378-45DA-B27A-7FD587DFA266', '借调调回', 0, 1, 6, 40), ('ED63DF0B-AF91-4AE2-8A4C-0C3852DEF212', '返聘', 0, 1, 10, 40)
  on conflict (ID) do nothing;
insert into Wf_ServiceVariants (Id, ServiceId, Name, DataType)
select md5(v.service || n.name)::uuid, v.service::uuid, n.name, n.type from (values
  ('F0BE0253-9325-49BD-810F-7D81A5FAFD55', 'L'), ('E868EBFA-3527-46DD-90E3-1B19B05F4BEA', 'L'), ('01BE7EE3-81FA-4542-BB1C-82C2477F428C', 'R'),
  ('0FD0D226-6C6C-47DF-83E0-CC138203C18B', 'I'), ('F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD', 'U'), ('9921E892-A3D2-4876-A899-4BEF52F469E3', 'O'),
  ('3DA11C5D-F378-45DA-B27A-7FD587DFA266', 'T'), ('ED63DF0B-AF91-4AE2-8A4C-0C3852DEF212', 'E')) v(service, page)
join (values ('L', '姓名', 13), ('L', '部门', 15), ('L', '职位', 14), ('L', '请假类型', 3), ('L', '请假开始时间', 5), ('L', '请假结束时间', 5),
  ('L', '请假时间长度', 2),
  ('R', '离退休人员', 13), ('R', '职位', 14), ('R', '部门', 15), ('R', '职称', 3), ('R', '离退类别', 3), ('R', '离退日期', 5),
  ('R', '同步工资生效日期', 5), ('R', '离退原因', 3), ('R', '离退休后管理部门', 15), ('R', '备注', 3),
  ('I', '职员姓名', 13), ('I', '转正日期', 5),
  ('U', '不在职转在职对象', 13), ('U', '不在职转在职类型', 3), ('U', '不在职转在职前的职位', 14), ('U', '不在职转在职后的职位', 14),
  ('U', '职员类型', 3), ('U', '不在职转在职前的职级', 3), ('U', '不在职转在职后的职级', 3), ('U', '不在职转在职前的职称', 3),
  ('U', '不在职转在职后的职称', 3), ('U', '不在职转在职前的薪资', 2), ('U', '不在职转在职后的薪资', 2), ('U', '拟生效日期', 5),
  ('U', '同步工资生效日期', 5), ('U', '不在职转在职原因', 3),
  ('O', '借调对象', 13), ('O', '借调类型', 3), ('O', '借调前的职位', 14), ('O', '借调后的职位', 14), ('O', '借调前的职级', 3),
  ('O', '借调后的职级', 3), ('O', '借调前的职称', 3), ('O', '借调后的职称', 3), ('O', '借调前的薪资', 2), ('O', '借调后的薪资', 2),
  ('O', '拟生效日期', 5), ('O', '拟报到日期', 5), ('O', '拟借调结束日期', 5), ('O', '同步工资生效日期', 5), ('O', '借调原因', 3),
  ('O', '主管领导意见', 3), ('O', '借调后从属组织单元', 3), ('O', '是否占非所属组织单元人数', 3), ('O', '是否占非所属组织单元职位编制', 3),
  ('T', '借调调出ID', 16), ('T', '借调对象', 13), ('T', '借调后调回的职位', 14), ('T', '借调调回类型', 3), ('T', '借调后调回的职级', 3),
  ('T', '借调后调回的职称', 3), ('T', '借调后调回的薪资', 2), ('T', '拟生效日期', 5), ('T', '同步工资生效日期', 5), ('T', '拟报到日期', 5),
  ('T', '借调期工作总结', 3), ('T', '备注', 3),
  ('E', '返聘对象', 13), ('E', '返聘类型', 3), ('E', '离退休前的职位', 14), ('E', '返聘后的职位', 14), ('E', '返聘后职员类型', 3),
  ('E', '离退休前的职级', 3), ('E', '返聘后的职级', 3), ('E', '离退休前的职称', 3), ('E', '返聘后的职称', 3), ('E', '离退休前的薪资', 2),
  ('E', '返聘后的薪资', 2), ('E', '申请日期', 5), ('E', '离退休日期', 5), ('E', '返聘开始日期', 5), ('E', '返聘结束日期', 5),
  ('E', '同步工资生效日期', 5), ('E', '返聘原因', 3), ('E', '返聘续聘', 3)) n(page, name, type) on n.page = v.page
where not exists (select 1 from Wf_ServiceVariants S where S.ServiceId = v.service::uuid and S.Name = n.name);
insert into Wf_ServiceVariants (Id, ServiceId, Name, DataType) values
  ('7D68A59C-D603-437e-905B-A4A44ACF6057', '0FD0D226-6C6C-47DF-83E0-CC138203C18B', '转正后职级', 3),
  ('588121DF-41A7-4602-8BE4-2957012C2269', '0FD0D226-6C6C-47DF-83E0-CC138203C18B', '职级变动类型', 3) on conflict (Id) do nothing;
-- The transfer-in bill names the transfer-out bill it brings back (TransferInHandler, 推断).
alter table Wf_biz_TransferInInfo add column if not exists TransferOutID uuid;
