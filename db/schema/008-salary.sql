-- Salary facade (Kingdee.HR_SLBF, project Kingdee.HR_SLBF/) of the salary pages of part 008: the tables its classes and
-- the pages' given SQL read and write. Column names come from the pages (FID, FCode, FName, FState, ...).

-- Salary item categories; codes are levelled by "." (01.02 is a child of 01), FLevel is the number of levels (SalaryItem).
create table if not exists HR_PL_SLCategory (
  FID uuid primary key,
  FCode varchar(255),
  FName varchar(255),
  FRemark varchar(500),
  FLevel int default 1
);

-- Salary items: a payroll item (t_PAItem) placed in a category (SalaryItem, SLFilterXml).
create table if not exists HR_PL_SLItem (
  FID uuid primary key,
  FItemID int,
  FCategoryID uuid,
  FisValidation int default 1,
  FPutDateUnit int default 0,
  FisVisibled int default 1
);

-- Salary versions: schemes / salary point versions (FVerType 1) and grade versions (2);
-- FState 0 planning, 1 audited, 2 published (SalaryVersion).
create table if not exists HR_PL_Version (
  FID uuid primary key,
  FCode varchar(80),
  FName varchar(255),
  FVerType int default 1,
  FState int default 0,
  FCreateDate timestamp,
  FStartDate timestamp,
  FEndDate timestamp,
  FPublishDate timestamp,
  FUnitID uuid,
  FRemark varchar(500),
  FIsShow int default 0,
  FCheckUser uuid
);

-- The salary items of a version (SalaryPointstandard: FStandardSItemID is FID here).
create table if not exists HR_PL_StandardSItem (
  FID uuid primary key,
  FVersionID uuid,
  FSItemID uuid,
  FIsWage int default 1,
  FIsAdjust int default 1,
  FSequence int default 0
);

-- Salary point standard data of a version's salary item: the amount for a salary point item's value.
create table if not exists HR_PL_SPStandard (
  FID uuid primary key,
  FStandardSItemID uuid,
  FSPItemID uuid,
  FSPointDataID uuid,
  FAmount decimal(18,4)
);

-- Salary properties (entity properties) and the ones a version shows (SLFilterXml, SalaryPointstandard.GetSalaryProperty).
create table if not exists HR_PL_EntityProp (
  FID uuid primary key,
  FisVisibled int default 1,
  FIsFixed int default 0
);
-- A property's own SqlTF, length and precision, which SLEmpAtb shows and saves with it (EntityProp.GetEmpAtb).
alter table HR_PL_EntityProp
  add column if not exists FSqlTF varchar(255), add column if not exists FLength int default 0,
  add column if not exists FPrecision int default 0;
create table if not exists HR_V_PL_EntityPropPool (
  FID uuid primary key,
  FSqlTableName varchar(100),
  FFieldName varchar(100),
  FFieldName_CHT varchar(100),
  FFieldName_EN varchar(100),
  FSqlFieldName varchar(100),
  FDataType varchar(50),
  FRefSqlTableName varchar(100),
  FRefSqlFieldName varchar(100),
  FRefShowSqlFieldName varchar(100),
  FrefTableType int default 0,
  FLinkSqlFieldName varchar(100),
  FBusinessTypeID uuid,
  FInputType int default 0,
  FIndex int default 0
);
-- A pool property that is fixed (a grade statistic's property, SLGradeStatisticReportStatSet reads proppool.FisFixed).
alter table HR_V_PL_EntityPropPool add column if not exists FIsFixed int default 0;
create table if not exists HR_PL_VersionProperty (
  FID uuid primary key,
  FPropertyID uuid,
  FVersionID uuid,
  FSequence int default 0,
  Fselected int default 1
);

-- Salary point items and their values (SalaryPointItemData; the given SQL of 011 F7Salary_Point_Item / F7Salary_Dot_Data, SLFilterXml).
create table if not exists HR_PL_SalaryPointItem (
  FID uuid primary key,
  FCode varchar(80),
  FName varchar(255),
  FName_Cht varchar(255),
  FName_En varchar(255),
  FType int default 1,
  FCreateDate timestamp,
  FDefGradeSqlName varchar(100),
  FSPointFieldName varchar(100),
  FRemark varchar(500)
);
create table if not exists HR_PL_SPointItemData (
  FID uuid primary key,
  FSPItemID uuid,
  FCode varchar(80),
  FName varchar(255),
  FName_Cht varchar(255),
  FName_En varchar(255),
  FRemark varchar(500)
);

-- Salary workflow bills (WfSLBillInfo, WfSLBillManager): FServiceType 1 fixing (定薪), 2 adjustment (调薪);
-- FWorking 1 goes through the workflow, 2 takes effect without it; FState 1 new, 2 submitted, 4 effective.
create table if not exists HR_PL_WfSLBill (
  FID uuid primary key,
  FSubject varchar(255),
  FVersionID uuid,
  FServiceType int,
  FWorking int,
  FState int default 1,
  FUserID uuid,
  FCreateDate timestamp
);

-- Choices of the salary pages' combo boxes by kind (SLBFBase.GetPublicDataByCateType): FCateType "PutDateUnit" is a
-- salary item's time unit (HR_PL_SLItem.FPutDateUnit, an int). 推断: no file gives the units; month, quarter, year.
create table if not exists HR_PL_PublicData (
  FCateType varchar(50) not null,
  FValue int not null,
  FText varchar(100),
  FIndex int default 0,
  primary key (FCateType, FValue)
);
insert into HR_PL_PublicData (FCateType, FValue, FText, FIndex) values
  ('PutDateUnit', 0, '月', 0), ('PutDateUnit', 1, '季', 1), ('PutDateUnit', 2, '年', 2)
  on conflict do nothing;

-- The salary point items a version's salary item is graded by, in order (SalaryPointstandard.GetAllSPointBySLItem;
-- the dispatcher GetDataForClient adds and removes them by FStandardSItemID and FSPItemID).
create table if not exists HR_PL_StandardSPoint (
  FID uuid primary key,
  FStandardSItemID uuid not null,
  FSPItemID uuid not null,
  FSequence int default 0
);
