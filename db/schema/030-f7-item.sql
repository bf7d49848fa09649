-- The F7 page for a table name (Public/F7Select.aspx?SelectType=<table>&displayField=<field>): F7Item searches that table,
-- keyed by the field that HRMS_Tables.PrimaryKeyID names, and F7XMLDocForItem builds its fields from HRMS_Fields (all but the
-- key). The tables that the code's addresses name, with the key and the field each address shows (推断: the names and types);
-- the code tables that the report filters' Trees/ pages hand to it: diplomas, blood types, nations, unit levels and the
-- recruitment channel types (推断: the tables, from the keys their fields compare).
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name, PrimaryKeyID)
  select t.id::uuid, t.name, 0, t.sys, t.pk::uuid from (values
    ('8A87F700-0000-4000-8000-000000000001', '异动类型', 'Wf_biz_RedeployType', '8A87F700-0000-4000-8000-000000000101'),
    ('8A87F700-0000-4000-8000-000000000002', '员工类别', 'HM_EM_WorkType', '8A87F700-0000-4000-8000-000000000201'),
    ('8A87F700-0000-4000-8000-000000000003', '课程性质', 'HR_TR_Code_ClassType', '8A87F700-0000-4000-8000-000000000301'),
    ('8A87F700-0000-4000-8000-000000000004', '培训类型', 'HR_TR_Code_TrainType', '8A87F700-0000-4000-8000-000000000401'),
    ('8A87F700-0000-4000-8000-000000000005', '证件类型', 'HM_EM_CertificateClass', '8A87F700-0000-4000-8000-000000000501'),
    ('8A87F700-0000-4000-8000-000000000006', '学历', 'HM_EM_Diploma_Code', '8A87F700-0000-4000-8000-000000000601'),
    ('8A87F700-0000-4000-8000-000000000007', '血型', 'HM_EM_BloodType', '8A87F700-0000-4000-8000-000000000701'),
    ('8A87F700-0000-4000-8000-000000000008', '民族', 'HM_EM_Nation_Code', '8A87F700-0000-4000-8000-000000000801'),
    ('8A87F700-0000-4000-8000-000000000009', '组织级别', 'ORG_UnitLevel', '8A87F700-0000-4000-8000-000000000901'),
    ('8A87F700-0000-4000-8000-000000000010', '渠道类型', 'REC_RecruitChannelType', '8A87F700-0000-4000-8000-000000001001')) t(id, name, sys, pk)
  where not exists (select 1 from HRMS_Tables where ID = t.id::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength)
  select f.id::uuid, f.tid::uuid, f.name, f.sys, f.typ, f.len from (values
    ('8A87F700-0000-4000-8000-000000000101', '8A87F700-0000-4000-8000-000000000001', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000000102', '8A87F700-0000-4000-8000-000000000001', '名称', 'Name', 'NVarChar', 100),
    ('8A87F700-0000-4000-8000-000000000201', '8A87F700-0000-4000-8000-000000000002', 'ID', 'ID', 'SmallInt', 2),
    ('8A87F700-0000-4000-8000-000000000202', '8A87F700-0000-4000-8000-000000000002', '名称', 'Name', 'NVarChar', 50),
    ('8A87F700-0000-4000-8000-000000000301', '8A87F700-0000-4000-8000-000000000003', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000000302', '8A87F700-0000-4000-8000-000000000003', '代码', 'Code', 'NVarChar', 80),
    ('8A87F700-0000-4000-8000-000000000303', '8A87F700-0000-4000-8000-000000000003', '名称', 'Description', 'NVarChar', 200),
    ('8A87F700-0000-4000-8000-000000000401', '8A87F700-0000-4000-8000-000000000004', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000000402', '8A87F700-0000-4000-8000-000000000004', '代码', 'Code', 'NVarChar', 80),
    ('8A87F700-0000-4000-8000-000000000403', '8A87F700-0000-4000-8000-000000000004', '名称', 'Description', 'NVarChar', 200),
    ('8A87F700-0000-4000-8000-000000000501', '8A87F700-0000-4000-8000-000000000005', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000000502', '8A87F700-0000-4000-8000-000000000005', '名称', 'FName', 'NVarChar', 100),
    ('8A87F700-0000-4000-8000-000000000601', '8A87F700-0000-4000-8000-000000000006', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000000602', '8A87F700-0000-4000-8000-000000000006', '学历', 'DiplomaType', 'NVarChar', 100),
    ('8A87F700-0000-4000-8000-000000000701', '8A87F700-0000-4000-8000-000000000007', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000000702', '8A87F700-0000-4000-8000-000000000007', '血型', 'Name', 'NVarChar', 100),
    ('8A87F700-0000-4000-8000-000000000801', '8A87F700-0000-4000-8000-000000000008', 'ID', 'ID', 'NVarChar', 50),
    ('8A87F700-0000-4000-8000-000000000802', '8A87F700-0000-4000-8000-000000000008', '民族', 'NationName', 'NVarChar', 100),
    ('8A87F700-0000-4000-8000-000000000901', '8A87F700-0000-4000-8000-000000000009', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000000902', '8A87F700-0000-4000-8000-000000000009', '代码', 'Code', 'NVarChar', 400),
    ('8A87F700-0000-4000-8000-000000000903', '8A87F700-0000-4000-8000-000000000009', '名称', 'Name', 'NVarChar', 100),
    ('8A87F700-0000-4000-8000-000000001001', '8A87F700-0000-4000-8000-000000000010', 'ID', 'ID', 'UniqueIdentifier', 16),
    ('8A87F700-0000-4000-8000-000000001002', '8A87F700-0000-4000-8000-000000000010', '名称', 'Name', 'NVarChar', 100)) f(id, tid, name, sys, typ, len)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
