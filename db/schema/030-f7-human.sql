-- The F7 picks of the personnel affairs (HumanManage): the types and reasons that no page of the tree writes.
-- 离职/离退休/辞退 pages' 类别 (F7RetireType over Wf_biz_RetireType, ordered by its index_) and 原因 (F7DimissionReason over
-- HM_EM_Code_DimmissionReason); the retirement bill keeps both IDs, the dimission and fire bills their names.
-- 推断: the rows, their codes and order.
alter table Wf_biz_RetireType add column if not exists Index_ int default 0;
insert into Wf_biz_RetireType (ID, Name, Index_) values
  ('3616D477-7B7D-44AD-BFC3-9BCAB8B388A0', '退休', 1), ('E247232F-7316-49F4-B032-BE326ACF8805', '离休', 2),
  ('040522F1-A6DB-488F-B2DA-28B9AA95B795', '辞职', 3), ('DA79EE36-36EA-4077-AF6C-C66E266A041D', '辞退', 4)
  on conflict (ID) do nothing;
insert into HM_EM_Code_DimmissionReason (ID, Code, Name, Index_) values
  ('58020AF6-07D9-4657-9A1B-162E3F97661E', '01', '个人原因', 1), ('1000C8AF-4611-4407-9667-4E60F404C10A', '02', '家庭原因', 2),
  ('D3CF2F3C-EB0A-47F3-AB28-02B9E8A04B3B', '03', '身体原因', 3), ('2CC1D108-919E-47F3-90F6-2480B428EA33', '04', '其他', 4)
  on conflict (ID) do nothing;
-- 借调类型, 返聘类型 and 不在职转在职类型 (HumanTransferOut, HumanReEngage, HumanUnToIn hdTypeId): base-data items
-- (F7HRBaseItem, the class given as the pick's parameter), as the transfer-in page names the transfer type
-- (TransferInHandler.GetTransferTypeName reads HR_Base_Item). 推断: the three classes and their items.
insert into HR_Base_ItemClass (FItemClassID, FNumber, FName) values
  ('93067158-0114-4C5F-A3AF-50E86A167A08', 'TransferOutType', '借调类型'),
  ('D534BB79-E60D-467A-A293-D5CE141A4EBD', 'ReEngageType', '返聘类型'),
  ('F1E1683D-6913-47C9-979A-275BE4296870', 'UnToInType', '不在职转在职类型')
  on conflict (FItemClassID) do nothing;
insert into HR_Base_Item (FItemID, FItemClassID, FNumber, FName) values
  ('05387230-33FF-4B84-9EE9-90A1EE591A10', '93067158-0114-4C5F-A3AF-50E86A167A08', '01', '项目借调'),
  ('FF89ADB9-A2CE-4FA7-8E9D-B8266C65D570', '93067158-0114-4C5F-A3AF-50E86A167A08', '02', '挂职锻炼'),
  ('E3C2CC2F-B818-478B-A994-16E7EED394FA', 'D534BB79-E60D-467A-A293-D5CE141A4EBD', '01', '退休返聘'),
  ('673E5457-43E1-47EC-9229-94D3E79AAA46', 'F1E1683D-6913-47C9-979A-275BE4296870', '01', '转在职')
  on conflict (FItemID) do nothing;
