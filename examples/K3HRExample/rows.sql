-- Sample rows for the example: a company with two departments, four employees, the HR user
-- zhangwei whose data rights cover the R&D department only, and the user's default schemes for
-- new employees and for editing employees. Loaded by run.sh after scripts/db.sh has applied the schema.
insert into ORG_Unit (ID, Code, Name, FullName, StatusID) values
  ('6c0b6d3e-0d4c-4f43-9a5e-000000000001', 'KD01', '总公司', '总公司', 1),
  ('6c0b6d3e-0d4c-4f43-9a5e-000000000002', 'KD01.01', '研发部', '总公司_研发部', 1),
  ('6c0b6d3e-0d4c-4f43-9a5e-000000000003', 'KD01.02', '销售部', '总公司_销售部', 1);
insert into ORG_Job (ID, Name, IsDelete) values
  ('7d1c7e4f-1e5d-4054-8b6f-000000000001', '工程师', 0),
  ('7d1c7e4f-1e5d-4054-8b6f-000000000002', '销售代表', 0);
insert into ORG_Position (ID, Code, Name, UnitID, JobID, IsDelete) values
  ('8e2d8f50-2f6e-4165-9c70-000000000001', 'P01', '软件工程师', '6c0b6d3e-0d4c-4f43-9a5e-000000000002', '7d1c7e4f-1e5d-4054-8b6f-000000000001', 0),
  ('8e2d8f50-2f6e-4165-9c70-000000000002', 'P02', '销售经理', '6c0b6d3e-0d4c-4f43-9a5e-000000000003', '7d1c7e4f-1e5d-4054-8b6f-000000000002', 0);
insert into HM_EM_Sex_Code (ID, SexType) values (0, '未知'), (1, '男'), (2, '女')
  on conflict do nothing;
insert into HM_Employees (EM_ID, Code, Name, Sex, Status, IDCardID) values
  ('9f3e9061-3071-4276-8d81-000000000001', 'E001', '张伟', 1, 1, '110105198506120018'),
  ('9f3e9061-3071-4276-8d81-000000000002', 'E002', '张敏', 2, 1, '110105199008200028'),
  ('9f3e9061-3071-4276-8d81-000000000003', 'E003', '李娜', 2, 1, '110105199211030044'),
  ('9f3e9061-3071-4276-8d81-000000000004', 'E004', '张强', 1, 1, '110105198802150035');
insert into ORG_Position_Employee (EmID, PositionID, IsPrimary) values
  ('9f3e9061-3071-4276-8d81-000000000001', '8e2d8f50-2f6e-4165-9c70-000000000001', 1),
  ('9f3e9061-3071-4276-8d81-000000000002', '8e2d8f50-2f6e-4165-9c70-000000000001', 1),
  ('9f3e9061-3071-4276-8d81-000000000003', '8e2d8f50-2f6e-4165-9c70-000000000001', 1),
  ('9f3e9061-3071-4276-8d81-000000000004', '8e2d8f50-2f6e-4165-9c70-000000000002', 1);
insert into HRMS_Users (ID, Account, FUserID, FEmpID, IsAdmin) values
  ('a0403172-4182-4387-9e92-000000000001', 'zhangwei', 1001, '9f3e9061-3071-4276-8d81-000000000001', 0);
insert into hrms_k3dataright (FUserID, FUnitID) values
  (1001, '6c0b6d3e-0d4c-4f43-9a5e-000000000002');
insert into HR_Base_SchemeInfo (FID, FName, FTypeID, FIsInit, FIsPublic, FHasLayoutEdited, FCreatorID, FSchemeXml) values
  ('b1514283-5293-4498-afa3-000000000001', '研发部入职', 'F335F7DB-BBBC-42D3-B0F4-6296C039B63A', 0, 1, 0,
   'a0403172-4182-4387-9e92-000000000001',
   '<schemeConfig><singleGroups>'
   || '<singleGroup groupID="c2625394-63a4-45a9-b0b4-000000000001" groupName="基本信息"><groupMembers>'
   || '<groupMember fieldID="CB25FACB-5849-47AB-8142-CDD91F1FA3A3" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="1" allowNull="False" />'
   || '<groupMember fieldID="E4CF25D5-BE8E-44F5-B171-73E938735E8A" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="2" allowNull="False" />'
   || '<groupMember fieldID="9AF80184-3E19-4A05-AF69-37802AA6ADF0" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="3" allowNull="True" />'
   || '</groupMembers></singleGroup>'
   || '<singleGroup groupID="c2625394-63a4-45a9-b0b4-000000000002" groupName="其它常用信息"><groupMembers>'
   || '<groupMember fieldID="8BB8F360-7599-4768-B678-EDD447FA4B28" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="1" allowNull="True" />'
   || '</groupMembers></singleGroup>'
   || '</singleGroups></schemeConfig>');
insert into HR_Base_SchemeDefault (FID, FUserID, FSchemeID, FTypeID, FSource) values
  ('d3736405-74b5-46ba-81c5-000000000001', 'a0403172-4182-4387-9e92-000000000001',
   'b1514283-5293-4498-afa3-000000000001', 'F335F7DB-BBBC-42D3-B0F4-6296C039B63A', 0);
-- The user's default scheme for editing employees: the base fields and the diploma rows; and the field rights of the
-- user's employee on them (the scheme shows the fields its user may see and write).
insert into HR_Base_SchemeInfo (FID, FName, FTypeID, FIsInit, FIsPublic, FHasLayoutEdited, FCreatorID, FSchemeXml) values
  ('b1514283-5293-4498-afa3-000000000002', '员工维护', '66E9B02C-7C69-4D0A-B776-2566210B79BE', 0, 1, 0,
   'a0403172-4182-4387-9e92-000000000001',
   '<schemeConfig><singleGroups>'
   || '<singleGroup groupID="c2625394-63a4-45a9-b0b4-000000000003" groupName="基本信息"><groupMembers>'
   || '<groupMember fieldID="E4CF25D5-BE8E-44F5-B171-73E938735E8A" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="1" allowNull="True" />'
   || '<groupMember fieldID="CB25FACB-5849-47AB-8142-CDD91F1FA3A3" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="2" allowNull="False" />'
   || '<groupMember fieldID="9AF80184-3E19-4A05-AF69-37802AA6ADF0" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="3" allowNull="True" />'
   || '<groupMember fieldID="8BB8F360-7599-4768-B678-EDD447FA4B28" tableID="CE4B97EE-3898-4B2B-820B-7D4DA02C07FB" sequence="4" allowNull="True" />'
   || '</groupMembers></singleGroup></singleGroups>'
   || '<multiGroups><multiGroup tableID="0ed03292-f0f2-4a0b-b770-80bc047b26ec" tableName="学历信息" sequence="1"><groupMembers>'
   || '<groupMember fieldID="b1633ec2-bbb6-4a90-86ec-cf4c76543f18" tableID="0ed03292-f0f2-4a0b-b770-80bc047b26ec" sequence="1" allowNull="True" />'
   || '<groupMember fieldID="3c057c4d-3d5c-4425-9439-aa409591fc40" tableID="0ed03292-f0f2-4a0b-b770-80bc047b26ec" sequence="2" allowNull="True" />'
   || '<groupMember fieldID="cf58e0a6-9f56-47d6-9757-0bf4f497552a" tableID="0ed03292-f0f2-4a0b-b770-80bc047b26ec" sequence="3" allowNull="True" />'
   || '</groupMembers></multiGroup></multiGroups></schemeConfig>');
insert into HR_Base_SchemeDefault (FID, FUserID, FSchemeID, FTypeID, FSource) values
  ('d3736405-74b5-46ba-81c5-000000000002', 'a0403172-4182-4387-9e92-000000000001',
   'b1514283-5293-4498-afa3-000000000002', '66E9B02C-7C69-4D0A-B776-2566210B79BE', 0);
insert into HRMS_EmployeeRight_Field (ID, EM_ID, FieldID, rightType)
  select gen_random_uuid(), '9f3e9061-3071-4276-8d81-000000000001', f.id::uuid, 2 from (values
    ('E4CF25D5-BE8E-44F5-B171-73E938735E8A'), ('CB25FACB-5849-47AB-8142-CDD91F1FA3A3'), ('9AF80184-3E19-4A05-AF69-37802AA6ADF0'),
    ('8BB8F360-7599-4768-B678-EDD447FA4B28'), ('b1633ec2-bbb6-4a90-86ec-cf4c76543f18'), ('3c057c4d-3d5c-4425-9439-aa409591fc40'),
    ('cf58e0a6-9f56-47d6-9757-0bf4f497552a')) f(id);
