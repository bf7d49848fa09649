-- Personnel pages of issue 35 (HumanManage, ReserveManage, HrPay; HumanSystem.Report, PAItem).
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
