-- The rows the first sign-in needs (web/login.aspx through LoginInfo): the administrator account,
-- the database's version and the log of failed sign-ins. Applied after the other schema files; the user table's columns that the
-- sign-in reads (User.GetUser, LoginInfo) are added where another file has not made them.
set client_min_messages = warning;

create table if not exists HRMS_Users (ID uuid primary key);
alter table HRMS_Users
  add column if not exists Account varchar(100),
  add column if not exists FUserID int,
  add column if not exists FSID varchar(255),
  add column if not exists FEmpID uuid,
  add column if not exists Deleted boolean default false,
  add column if not exists NTAccount varchar(100),
  add column if not exists PasswordHashValue bytea,
  add column if not exists FIsSecurityCtrl int default 0,
  add column if not exists LastLoginDateTime timestamp,
  add column if not exists Built_In boolean default false,
  add column if not exists SysUser boolean default false,
  add column if not exists FSafeMode smallint default 0,
  add column if not exists FLoginMustEditPWD int default 0,
  add column if not exists FLockTime timestamp,
  add column if not exists Description varchar(255),
  add column if not exists IsUsePeriod int default 0,
  add column if not exists IsStop int default 0,
  add column if not exists IsEditPassword int default 0,
  add column if not exists Frequency int default 0,
  add column if not exists FrequencyValue int default 0,
  add column if not exists PasswordEditDate timestamp,
  add column if not exists PasswordDeadDate timestamp,
  add column if not exists MobileAuthen int default 0,
  add column if not exists IsAdmin int default 0,
  add column if not exists FUserName varchar(100),
  add column if not exists FisAllowLoginExpired int default 0;

-- The administrator (built in, administrator type IsAdmin = 1, not stopped, password sign-in
-- MobileAuthen = 0). Password admin123: PasswordHashValue is the MD5 digest of its UTF-16LE text.
insert into HRMS_Users (ID, Account, FUserID, Deleted, PasswordHashValue, Built_In, SysUser, IsAdmin,
  IsStop, MobileAuthen, FUserName, Description)
values ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0001', 'administrator', 16394, false,
  decode('c36725de6a71af4a302b55c0ab4fabcc', 'hex'), true, true, 1, 0, 0, 'administrator', 'Administrator')
on conflict (ID) do nothing;
-- The built-in user System, the sender of the program's own messages (User.SystemUser reads the account System: the new
-- employee's welcome, interview notices, reminders); 推断: built in, without a password and stopped, so it never signs in.
insert into HRMS_Users (ID, Account, Deleted, Built_In, SysUser, IsAdmin, IsStop, MobileAuthen, FUserName, Description)
values ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0003', 'System', false, true, true, 0, 1, 0, 'System', '系统')
on conflict (ID) do nothing;

-- The database's version (SystemVersion.IsCurrentVersion: parts 1, 2 and 4 against 3, 0, 09).
create table if not exists t_SystemProfile (
  FCategory varchar(30) not null,
  FKey varchar(30) not null,
  FValue varchar(255),
  FDescription varchar(255),
  primary key (FCategory, FKey)
);
insert into t_SystemProfile (FCategory, FKey, FValue, FDescription)
values ('Base', 'ServicePack', '3.0.0.09', 'database version')
on conflict (FCategory, FKey) do nothing;

-- The log of failed sign-ins (LogApp, LogType.LoginErrorLog), which a wrong password writes to.
insert into HRMS_EventLogs (ID, Name, LogType, Source)
values ('FF1FDC24-4B91-48BD-820D-411D82BDA783', 'LoginError', 0, '')
on conflict (ID) do nothing;

-- A common user tied to an employee who holds a position: the business group 集团 (the root of the administrative
-- organisation, code KD01, which the administrator manages: SysManager), its company 总公司, the department 人事部,
-- the position 人事专员 there, the employee 张三 (in service) holding it as primary post, and the user
-- employee (password employee123, the same digest as above) signing in as that employee.
insert into ORG_Unit (ID, Code, SelfCode, OrderCode, Name, FullName, CategoryID, StatusID, FrameworkID, CreateTime) values
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0100', 'KD01', 'KD01', '00001', '集团', '集团', 1, 1, 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B', '2024-01-01'),
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101', 'KD01.0001', '01', '0000100001', '总公司', '集团_总公司', 2, 1, 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B', '2024-01-01'),
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102', 'KD01.0001.0001', '01', '000010000100001', '人事部', '集团_总公司_人事部', 4, 1, 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B', '2024-01-01')
  on conflict (ID) do nothing;
-- The group's position system (its skill categories, grades and job categories), with its grade system, as BusinessGroupDB.Create
-- makes them (推断: the key).
insert into ORG_BusinessGroup (UnitID, PositionSytemKey) values ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0100', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0110')
  on conflict (UnitID) do nothing;
insert into ORG_JobGradeSystem (GradeSystemID, PositionSystemKey, IsReferrence_gs)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0111', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0110', 0
  where not exists (select 1 from ORG_JobGradeSystem where PositionSystemKey = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0110');
insert into ORG_Company (UnitID) values ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101') on conflict (UnitID) do nothing;
insert into ORG_Department (UnitID, CompanyID) values ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101')
  on conflict (UnitID) do nothing;
insert into ORG_Position (ID, Code, PositionSelfCode, Name, UnitID, Number_, IsPrincipal, DescriptionID, CreateTime) values
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', 'KD01.0001.0001.001', '001', '人事专员', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102', 1, 0, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0211', '2024-01-01')
  on conflict (ID) do nothing;
-- The units' principal posts (IsPrincipal), each under the principal post of the unit above, and the posts' (empty)
-- descriptions, as CreateCompany/CreateDepartment/CreatePosition make them: ModifyCompany/ModifyDepartment read the
-- principal post and its higher-up, the description pages the description; a post's code begins with its unit's code, as
-- the history filters read it (ORG_Position.Code LIKE the unit's code) (推断: the names and codes).
insert into ORG_Position (ID, Code, PositionSelfCode, Name, UnitID, ParentID, Number_, IsPrincipal, DescriptionID, CreateTime, IsDelete) values
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0202', 'KD01.P01', 'P01', '总裁', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0100', null, 1, 1, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0212', '2024-01-01', 0),
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0203', 'KD01.0001.P02', 'P02', '总经理', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0202', 1, 1, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0213', '2024-01-01', 0),
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0204', 'KD01.0001.0001.P03', 'P03', '人事经理', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0203', 1, 1, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0214', '2024-01-01', 0)
  on conflict (ID) do nothing;
insert into ORG_PositionDescription (ID, PositionID, CreateTime) values
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0211', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', '2024-01-01'),
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0212', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0202', '2024-01-01'),
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0213', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0203', '2024-01-01'),
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0214', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0204', '2024-01-01')
  on conflict (ID) do nothing;
insert into HM_Employees (EM_ID, Code, Name, Sex, Status) values
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301', 'E0001', '张三', 1, 1)
  on conflict (EM_ID) do nothing;
insert into HM_Em_WorkInfo (EM_ID, Type_, EnterDate) values ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301', 1, '2024-01-01')
  on conflict (EM_ID) do nothing;
insert into ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) values
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0401', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', 1)
  on conflict (ID) do nothing;
insert into HRMS_Users (ID, Account, FEmpID, Deleted, PasswordHashValue, Built_In, SysUser, IsAdmin, IsStop, MobileAuthen,
  FUserName, Description)
values ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0002', 'employee', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301', false,
  decode('905416387b876ed74aed9ee556354fc0', 'hex'), false, false, 0, 0, 0, 'employee', '张三')
on conflict (ID) do nothing;

-- The built-in right groups that the sign-in reads (User.GetRights, Right.GetEmpRightRange): report base rights,
-- report center, my workbench (every employee) and unit principals; the employee report right, in the report
-- center and given to the position above.
insert into HRMS_RightGroup (ID, Name, GroupClass) values
  ('B17AE4A3-132E-440D-AB57-24104CBB6615', '报表基础权限', 0), ('371B2B86-53DE-41CA-B4AE-36D976EADDFC', '报表中心', 0),
  ('FD700B48-F4D7-4807-9EF0-1F1F80688410', '我的工作台', 0), ('FD700B48-F4D7-4807-9EF0-1F1F80688411', '组织单元负责人', 0)
  on conflict (ID) do nothing;
insert into HRMS_Permissions (ID, Name, RightType) values ('9550955C-6E7D-47B7-8FBF-EA62570D5A3E', '员工报表', 1)
  on conflict (ID) do nothing;
insert into HRMS_RightGroup_Right (GroupID, RightID) values
  ('371B2B86-53DE-41CA-B4AE-36D976EADDFC', '9550955C-6E7D-47B7-8FBF-EA62570D5A3E');
insert into HRMS_PositionRight (PositionID, RightID) values
  ('6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', '9550955C-6E7D-47B7-8FBF-EA62570D5A3E');
