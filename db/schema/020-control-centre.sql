-- The control centre: the group's users that the control-centre account set offers its units (User.GetCCUser, which the
-- stand-in service stubs/ControlCenterService runs for 获取集团用户, SysManage/CCFindAccountList). The columns are those
-- the page reads (FID, FAccount, FName, FRemark); their types and lengths are 推断, as the group users this account keeps
-- (HRMS_CCAccount). No page writes it: the group's users are entered on the control centre.
create table if not exists HR_CC_Account (FID uuid primary key, FAccount varchar(50) not null, FName varchar(100),
  FRemark varchar(255));
