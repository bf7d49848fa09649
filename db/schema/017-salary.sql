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

-- The salary rights whose unit ranges the SLSystem pages read (WebUtils.ValidatePermission, GetUserPermissionRanges,
-- GetPermissionCode; the IDs are the pages', the names 推断), given with the company 总公司 as range to the HR position
-- 人事专员 of the sign-in seed (zz-login-data.sql), as the recruitment rights are (011-recruit.sql).
insert into HRMS_Permissions (ID, Name) values
  ('66DD54D9-7652-4B1D-A9B3-A417A2CDED80', '薪酬项目'), ('DDD5E41A-B006-4041-B940-93C5E77119F2', '薪点项目'),
  ('7CBE815C-18F7-46A7-A816-8BED363AC3B2', '修订薪酬定级数据'), ('20876032-8759-4CEB-BABB-32125309B776', '修订薪酬定薪数据'),
  ('6353972C-486F-4500-A608-6B2AE94E271F', '薪酬报表'), ('EE953841-F48B-4524-9A6E-B4988E029671', '薪酬申请报表'),
  ('A52E7AB9-4486-4971-8940-901DFD9F77C1', '定薪报表'), ('19E7F608-16B9-48FC-B10B-38852E97A96F', '薪酬数据转人事事务设置'),
  ('E97A3387-1560-4921-B986-98EB103B8144', '薪酬变更历史'), ('D6388136-CC5E-43D9-B5A2-393FF0D2D10C', '定薪申请'),
  ('B5784AD8-32E7-4A1B-9908-69470AECFF96', '定薪事务处理'), ('BE7CC328-5229-4468-9230-E7C4BBEC93D2', '调薪申请'),
  ('DAF474DB-0CC5-4D6A-ABAF-0F88B02AAB52', '调薪事务处理')
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', ID from HRMS_Permissions
  where ID in ('66DD54D9-7652-4B1D-A9B3-A417A2CDED80', 'DDD5E41A-B006-4041-B940-93C5E77119F2', '7CBE815C-18F7-46A7-A816-8BED363AC3B2',
    '20876032-8759-4CEB-BABB-32125309B776', '6353972C-486F-4500-A608-6B2AE94E271F', 'EE953841-F48B-4524-9A6E-B4988E029671',
    'A52E7AB9-4486-4971-8940-901DFD9F77C1', '19E7F608-16B9-48FC-B10B-38852E97A96F', 'E97A3387-1560-4921-B986-98EB103B8144',
    'D6388136-CC5E-43D9-B5A2-393FF0D2D10C', 'B5784AD8-32E7-4A1B-9908-69470AECFF96', 'BE7CC328-5229-4468-9230-E7C4BBEC93D2',
    'DAF474DB-0CC5-4D6A-ABAF-0F88B02AAB52')
    and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = HRMS_Permissions.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select PositionID, RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and RightID <> '9550955C-6E7D-47B7-8FBF-EA62570D5A3E'
    and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);

-- The system default filter scheme (PUB_Filter_Schema, schemetype 1) of each salary edit and report type, under the Type
-- their callers pass (SLFilterXml, FilterXmlDoc), which SchemaSessionFactory uses while no filter page has saved one in
-- the session (推断: the fixed columns that the filter XML checks, 姓名 and the grade and value states; the salary item
-- and property columns it also checks come from the items and properties taken in, so a seeded scheme cannot name them;
-- no condition; the advanced conditions of the advance pages empty: every version and unit of the user's range).
-- SLGradeEdit and SLSalaryEdit add the state columns themselves; the point standard detail lists the items and amounts of
-- every scheme, the payroll transfer settings add the items themselves.
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A17-000000000001', null, '默认方案', 'SLDefGradeEdit', true,
   '<Schema><Select><Field tableName="HR_V_SLDefGradeCalc_EmployeeInfo" sysName="Name" showName="姓名" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A17-000000000002', null, '默认方案', 'SLDefSalaryEdit', true,
   '<Schema><Select><Field tableName="HR_V_SLDefGradeCalc_EmployeeInfo" sysName="Name" showName="姓名" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A17-000000000003', null, '默认方案', 'SLRptDefGradeDetail', true,
   '<Schema><Select><Field tableName="HR_V_SLDefGradeCalc_EmployeeInfo" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="hr_pl_salarylayout_defprop" sysName="FDefGradeState" showName="定级状态" refTable="" refField="" showField=""/><Field tableName="hr_pl_salarylayout_defprop" sysName="FDefValueState" showName="定薪状态" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A17-000000000004', null, '默认方案', 'SLRptDefValueDetail', true,
   '<Schema><Select><Field tableName="HR_V_SLDefGradeCalc_EmployeeInfo" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="hr_pl_salarylayout_defprop" sysName="FDefGradeState" showName="定级状态" refTable="" refField="" showField=""/><Field tableName="hr_pl_salarylayout_defprop" sysName="FDefValueState" showName="定薪状态" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A17-000000000005', null, '默认方案', 'SLRptDefValueStatistic', true,
   '<Schema><Select><Field tableName="HR_V_SLDefGradeCalc_EmployeeInfo" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="hr_pl_salarylayout_defprop" sysName="FDefValueState" showName="定薪状态" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~~~~~~</Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A17-000000000006', null, '默认方案', 'SLPointSTDetail', true,
   '<Schema><Select></Select><Where/><Order/><Advance></Advance><StatMode/></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A17-000000000007', null, '默认方案', 'SLSalaryDataToPA', true,
   '<Schema><Select></Select><Where/><Order/><Advance></Advance><StatMode/></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The grade scheme (SalaryPointGradeFilter) that grade and salary calculation (GetDataForClient clculateGrade,
-- clculateSalary) and SLGradeSchemeList take: no built page saves one (the filter page that writes the advance page's
-- versions and rule into a scheme is not in the tree), so one system default scheme is seeded (推断) with what its
-- advanced conditions must name (SLGradeSchemeAdvance: 0 employee states, 1 update properties, 10 grade version, 11
-- salary standard, 12 grade rule, 13-15 their names), no condition (every employee of the user's range), no salary
-- property chosen (Projects "table,field,name,checked": the grade check reads at least one entry), and the three
-- it names, in planning: a grade version, a salary standard that the point standard pages fill and the version page
-- publishes, and an empty grade rule (formula type 66) that the formula editor writes.
insert into HR_PL_Version (FID, FCode, FName, FVerType, FState, FCreateDate) values
  ('B5D0A0E1-39A1-4C39-8A17-000000000011', 'MRDJ', '默认定级定薪版本', 2, 0, now()),
  ('B5D0A0E1-39A1-4C39-8A17-000000000012', 'MRBZ', '默认薪酬标准', 1, 0, now())
  on conflict (FID) do nothing;
insert into HR_PUB_Formula (ID, Name, Content, Type) values ('B5D0A0E1-39A1-4C39-8A17-000000000013', '默认定级规则', '', 66)
  on conflict (ID) do nothing;
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Projects, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A17-000000000010', null, '默认定级方案', 'SalaryPointGradeFilter', true, 'HR_V_SLDefGradeCalc_EmployeeInfo,Name,姓名,false',
   '<Schema><Select></Select><Where/><Order/><Advance>1~1~~~~~~~~~B5D0A0E1-39A1-4C39-8A17-000000000011~B5D0A0E1-39A1-4C39-8A17-000000000012~B5D0A0E1-39A1-4C39-8A17-000000000013~默认定级定薪版本~默认薪酬标准~默认定级规则</Advance><StatMode/></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;
