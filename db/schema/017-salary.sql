-- Salary layouts of the salary facade (Kingdee.HR_SLBF): an employee's salary record in a version, its grades and
-- amounts, the bill rows, the payroll transfer settings and the views the salary filters name (SLFilterXml,
-- SLHistoryTitleAndSql). Loaded after 011-human.sql, whose employees, positions and units the views read.
-- A salary item's columns (t_PAItem.FEmpField) and a salary property's column ("table!field") are added to these
-- tables when the item or property is taken into the salary (SLBFBase.EnsureColumn), as the filters name them.

-- An employee's salary record (A): in a grade version (FBillID null) or on a bill (FBillID); the grade and value
-- audit states 0 not audited, 1 audited (Select_GradeStatus); FDataSource as GetDataForClient's GetSalaryDataSource.
create table if not exists HR_PL_SalaryLayout_DefProp (
  FID uuid primary key,
  EM_ID uuid,
  FVersionID uuid,
  FBillID uuid,
  FDefGradeState int default 0,
  FDefValueState int default 0,
  FCreateUser uuid,
  FCreateDate timestamp
);

-- The record's grade on each salary item: the salary point standard row (HR_PL_SPStandard.FID) it is graded at.
create table if not exists HR_PL_DefGrade (FID uuid primary key);

-- The record's amounts (B): each item's amount and, in column item_, the amount before the change; FStatus 1 plan,
-- 2 in approval, 3 ended, 4 not enabled, 5 enabled, 6 disabled (SLHistoryTitleAndSql); FIsAgree 1 agreed.
create table if not exists HR_PL_SalaryLayout_DefAmount (
  FID uuid primary key,
  FStatus int default 1,
  FDataSource int,
  FValidDate timestamp,
  FEnabled int default 0,
  FEnabledDate timestamp,
  FIsAgree int default 1,
  FRecordType uuid,
  FReason uuid,
  FCheckUser varchar(100),
  FRemark varchar(500)
);

-- The salary items (FType 1, HR_PL_SLItem.FID) and properties (FType 2, pool property FID) a bill was made with.
create table if not exists HR_PL_WfSLBillSchema (
  FBillID uuid not null,
  FType int not null,
  FRefID uuid not null,
  FSequence int default 0
);

-- The payroll's base settings (SLDataToPA): an employee's amount of a payroll item.
create table if not exists HR_PL_SLDataToPA (
  EM_ID uuid not null,
  FItemID int not null,
  FValue numeric(18, 4),
  primary key (EM_ID, FItemID)
);

-- A salary point value taken from a reference (SaveMultiSalaryPointDataInfo's RefID).
alter table HR_PL_SPointItemData add column if not exists FRefID varchar(100);

-- Employees as the salary filters name them: primary position, its unit (K3UnitCode is the unit's code) and job.
create or replace view HR_V_SLDefGradeCalc_EmployeeInfo as
select E.EM_ID, E.Code, E.Name, E.Status, E.Birthday, E.IDAddress, E.Health, E.Height, E.BloodType,
  E.SocialSecurityNum, E.BankName, E.BankAccountNum, E.MarriedStatus as MarridStatus,
  case E.Sex when 1 then '男' when 2 then '女' else '' end as SexType,
  cast(date_part('year', age(E.Birthday)) as int) as Ages,
  P.ID as PositionID, P.Name as PositionName, P.JobID, U.ID as UnitID, U.Name as UnitName, U.FullName as UnitFullName,
  U.Code as K3UnitCode, U.UnitLevel as UnitLevelID
from HM_Employees E
  left join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
  left join ORG_Position P on P.ID = PE.PositionID
  left join ORG_Unit U on U.ID = P.UnitID;

-- The history report's employees (SLHisRpt joins it by EM_ID, filters by the unit Code).
create or replace view v_HR_SLHisReport as
select EM_ID, Name as EmployeeName, K3UnitCode as Code, UnitName, PositionName from HR_V_SLDefGradeCalc_EmployeeInfo;

-- The salary point standard version (scheme) a grade version was graded against (DefSLItemGrade.DefGradeCalculate).
alter table HR_PL_Version add column if not exists FStandardVerID uuid;

-- The payroll's pay classes that the payroll transfer offers (SLDataToPA.GetPaCls; 推断: the payroll's own table, the
-- columns the tree shows: an ID and a name).
create table if not exists t_PAClass (
  FClassID int primary key,
  FName varchar(80)
);
