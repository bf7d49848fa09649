-- The F7 page for a table name (Public/F7Select.aspx?SelectType=<table>&displayField=<field>): F7Item searches that table,
-- keyed by the field that HRMS_Tables.PrimaryKeyID names, and F7XMLDocForItem builds its fields from HRMS_Fields (all but the
-- key). The tables that the code's addresses name, with the key and the field each address shows (推断: the names and types).
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name, PrimaryKeyID)
  select t.id::uuid, t.name, 0, t.sys, t.pk::uuid from (values
    ('8A87F700-0000-4000-8000-000000000001', '异动类型', 'Wf_biz_RedeployType', '8A87F700-0000-4000-8000-000000000101'),
    ('8A87F700-0000-4000-8000-000000000002', '员工类别', 'HM_EM_WorkType', '8A87F700-0000-4000-8000-000000000201'),
    ('8A87F700-0000-4000-8000-000000000003', '课程性质', 'HR_TR_Code_ClassType', '8A87F700-0000-4000-8000-000000000301'),
    ('8A87F700-0000-4000-8000-000000000004', '培训类型', 'HR_TR_Code_TrainType', '8A87F700-0000-4000-8000-000000000401'),
    ('8A87F700-0000-4000-8000-000000000005', '证件类型', 'HM_EM_CertificateClass', '8A87F700-0000-4000-8000-000000000501')) t(id, name, sys, pk)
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
    ('8A87F700-0000-4000-8000-000000000502', '8A87F700-0000-4000-8000-000000000005', '名称', 'FName', 'NVarChar', 100)) f(id, tid, name, sys, typ, len)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
