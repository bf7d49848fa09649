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
