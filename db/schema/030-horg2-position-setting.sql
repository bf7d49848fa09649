-- The system parameter PositionSetting (HRMS) that SysManage/PositionSetting saves and 编制 (PositionPositionSettingProperty,
-- which reads its row 0 unchecked), PropPosition and BaseInfo.IsSystemSetPostionCanBeyond read: "1" allows the headcount to
-- exceed a post's quota, "0" forbids it. 推断: "0", what the page shows and what every reader takes while the row is absent.
insert into t_SystemProfile (FCategory, FKey, FValue) values ('HRMS', 'PositionSetting', '0')
  on conflict (FCategory, FKey) do nothing;
