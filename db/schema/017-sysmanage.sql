-- System management (009 SysManage pages): the password-control parameters that the user pages
-- (UserChangePassword, PersonalInfoChange, SystemAdminAccountCreate, NormalUserList's password
-- generation) and SystemSettingPwdCtrl read with BaseInfo.GetSysParamValue (row 0 of t_SystemProfile,
-- category HRMS), and that SystemSettingPwdCtrl saves. Inferred first values, each the page's "off"
-- or first choice: no safe-password rule (minimum length 6), the password typed by the administrator
-- (GenPWDMethod 0, no appointed password), no password mail, no expiry (unit 1, day), no reuse
-- period, no lock (0 errors, unit 0 minutes).
insert into t_SystemProfile (FCategory, FKey, FValue) values
  ('HRMS', 'UseSafePasswordMinLength', '6'), ('HRMS', 'GenPWDMethod', '0'), ('HRMS', 'AppointedPWD', ''),
  ('HRMS', 'MailPWD', '0'), ('HRMS', 'PWDExpiryNum', '0'), ('HRMS', 'PWDExpiryPeriodUnit', '1'),
  ('HRMS', 'PWDExpiryAlertNum', '0'), ('HRMS', 'PsdNotRepetitionPeriodNum', '0'),
  ('HRMS', 'PsdNotRepetitionPeriodUnit', '1'), ('HRMS', 'LockErrorCount', '0'), ('HRMS', 'LockTestTime', '0'),
  ('HRMS', 'LockTestSymbol', '0'), ('HRMS', 'ResumeTestTime', '0'), ('HRMS', 'ResumeTestSymbol', '0')
  on conflict (FCategory, FKey) do nothing;
-- The fields of the new-employee form (HumanSystemSite, EmployeeCoding.IsCodeMustFill: "MustFill=1").
create table if not exists HRMS_NewEmpSetting (ID uuid primary key, SysTableName varchar(50), SysFieldName varchar(50),
  FieldName varchar(50), Display int default 0, MustFill int default 0, Sequence int, FieldID uuid);
-- A right group's fixed mark (RightGroup.Type, GetFixedType; SetGroup writes 0 for a group made on
-- the page), by which RightGroup.List sorts.
alter table HRMS_RightGroup add column if not exists GroupType int default 0;
-- The employee-code switches of EmployeeCodingSetting.aspx (EmployeeCoding: the generator, 0 off,
-- 1 system rule, 2 user rule; the re-entry rule, 1 on), two rows of fixed IDs, first value off.
create table if not exists HRMS_IsUseSysGen (ID uuid primary key, IsUseSysGen int default 0);
insert into HRMS_IsUseSysGen (ID, IsUseSysGen) values ('368DF83E-97EF-4538-B9CD-F9E82445BA54', 0),
  ('C6026659-0491-44BC-BFDD-B50CB9846FD0', 0) on conflict (ID) do nothing;
-- The rights tree of the right-group pages (Right.GetPermissionListData, RightGroup.Rights/GetRights,
-- PermissionTree.aspx): level, parent order, the names in the other two languages, the menu group
-- (FGroupType 1: rights offered to right groups), category and description.
alter table HRMS_Permissions add column if not exists Name_CHT varchar(200), add column if not exists Name_EN varchar(200),
  add column if not exists TreeLevel int default 1, add column if not exists Sequence int default 0,
  add column if not exists FGroupType int default 1, add column if not exists Category varchar(100),
  add column if not exists Description varchar(500);
-- The one mail-server row that SystemSettingEmail.aspx opens (NoticeSettings.GetMailSettingInfo reads
-- row 0) and saves: at first no server and no mail sent.
insert into RC_MailSetting (ID) select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0F01' where not exists (select 1 from RC_MailSetting);
-- The serial number of the system employee-code rule (EmployeeCoding: MaxValue as text, one row of a
-- fixed ID, from 0).
create table if not exists HM_AutoCodingBase (ID uuid primary key, MaxValue varchar(20));
insert into HM_AutoCodingBase (ID, MaxValue) values ('015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2', '0') on conflict (ID) do nothing;
-- The group-query settings of CCSetting.aspx (category HRControlCenter, read as row 0): at first this
-- account set is no control center (AccountType 0), with no site address, number or name.
insert into t_SystemProfile (FCategory, FKey, FValue) values ('HRControlCenter', 'AccountType', '0'),
  ('HRControlCenter', 'WebSiteAddress', ''), ('HRControlCenter', 'AccountNumber', ''), ('HRControlCenter', 'AccountName', '')
  on conflict (FCategory, FKey) do nothing;
-- The user list of NormalUserList.aspx (its query filters and sorts on these names): a user with the
-- employee it is tied to, that employee's primary position and the position's unit (Code the unit
-- code, by which a unit's users are found).
create or replace view v_HR_HRUsersList as
  select U.ID, U.Account, U.Description, U.IsStop, U.IsAdmin, U.LastLoginDateTime, E.EM_ID, E.Code as EmpCode, E.Name,
    W.EnterDate, P.ID as PositionID, P.Code as PositionCode, O.Code, O.FullName as FullUnitName,
    O.FullName || '_' || P.Name as FullPositionName
  from HRMS_Users U left join HM_Employees E on E.EM_ID = U.FEmpID
    left join HM_Em_WorkInfo W on W.EM_ID = E.EM_ID
    left join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
    left join ORG_Position P on P.ID = PE.PositionID left join ORG_Unit O on O.ID = P.UnitID
  where U.Deleted = false;
-- The K3 platform's list of the tables that refer to its objects, which user deletion reads
-- (User.IsExistBusinessDataByUser, ...InHR: a user, FObjectType -1, FItemClassID 0, is in use when a
-- listed table's column holds his K3 user ID). Inferred: no table of this program is listed, so a user
-- with no employee is deleted unless the list names a table.
create table if not exists t_Base_ObjectInUsed (FObjectType int, FItemClassID int, FSystemType int, FOrder int,
  FTable varchar(100), FColumn varchar(100), FDescription varchar(255));
-- A position's rights (V_PositionRight: PositionID, RightID; Position.GetPermissions, Employee.GetPermissions,
-- Right.IsUserHasRight): its own (HRMS_PositionRight) and those of the right groups it is a member of, the two
-- that Right's position-right count unites (inferred).
create or replace view V_PositionRight as
  select PositionID, RightID from HRMS_PositionRight
  union select A.PositionID, B.RightID from HRMS_RightGroup_Position A inner join HRMS_RightGroup_Right B on A.GroupID = B.GroupID;
