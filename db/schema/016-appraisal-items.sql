-- Appraisal items (helper "items"): the columns and tables the statistic items, the items and objects of a business
-- type and the appraisal form scheme's items need, from the pages' calls and the report SQL of part 011.
set client_min_messages = warning;

-- The items of a business type: the report SQL (ActualDetailXmlDoc) filters E.IsForbid = 0; the page that adds
-- items (ClientGetData.AddSubiItem) keeps the table of the item's field.
alter table AP_BusiItem add column if not exists IsForbid int default 0, add column if not exists TableName varchar(100);

-- The employees (or units, when the business type's ObjType is 2) a business type applies to (BusiTypeObject).
create table if not exists AP_BusiTypeObject (
  ID uuid primary key,
  BusiTypeID uuid references AP_BusiType (ID),
  ObjID uuid not null,
  IsForbid int default 0
);

-- The business completion data table is registered, so that new items (ItemCreate) add their fields to it.
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select 'B3A1D0E2-6C4F-4E0B-9A57-1D2E3F405A61', '业务完成数据表', 0, 'AP_ActualDetail'
  where not exists (select 1 from HRMS_Tables where lower(Sys_Table_Name) = 'ap_actualdetail');

-- The setting type of a form scheme (APConfigureItemScheme.SettingType, SettingTypes).
alter table AP_ConfigureItemScheme add column if not exists FSettingType int default 0;

-- A form scheme's item types (APConfigureItemType; FCode as ConfigItemType: 0 content blocks, 1 personal information,
-- 2 appraisal content, 3 appraisal level, 4 appraisal guide, 5 display style) and items (APConfigureItemObjective),
-- with the columns the scheme pages read and ClientGetData.aspx writes when it copies a scheme.
create table if not exists AP_ConfigureItemType (
  FID uuid primary key,
  FSchemeID uuid not null references AP_ConfigureItemScheme (FID),
  FCode int default 0,
  FName varchar(100),
  FName_CHT varchar(100),
  FName_EN varchar(100)
);
create table if not exists AP_ConfigureItemObjective (
  FID uuid primary key,
  FItemTypeID uuid not null references AP_ConfigureItemType (FID),
  FRefTableName varchar(100),
  FRefFieldName varchar(100),
  FSequence int default 0,
  FName varchar(100),
  FName_CHT varchar(100),
  FName_EN varchar(100),
  FIsDisplay int default 1,
  FDefinedName varchar(200),
  FRemark varchar(500),
  FElementWidth int default 0,
  FIsEditable int default 0
);

-- Appraisal interview records (TalkingRecord, page APTalkRecord.aspx): one per performer and gather period.
create table if not exists AP_TalkingRecord (
  FID uuid primary key,
  FPerformerID uuid not null,
  FGatherPeriodID uuid not null,
  FShortcoming text,
  FMeasure text,
  FSupport text,
  FRemark text,
  FSelfSign varchar(200),
  FSelfSignDate timestamp,
  FSeniorSign varchar(200),
  FSeniorSignDate timestamp,
  FModifier uuid,
  FModifiedTime timestamp
);

-- The interview record's form (APTalkRecord.aspx reads scheme CCF767B0… and knows its parts and items by these IDs;
-- the names are those of the page's comments). The type codes only order the parts. -- 推断
insert into AP_ConfigureItemScheme (FID, FCode, FName, FDefault)
  select 'CCF767B0-13FE-4D9F-8992-FA08F4652748', 'TalkRecord', '绩效面谈记录', 0
  where not exists (select 1 from AP_ConfigureItemScheme where FID = 'CCF767B0-13FE-4D9F-8992-FA08F4652748');
insert into AP_ConfigureItemType (FID, FSchemeID, FCode, FName) values
  ('5C1E7A39-0B5D-4F6E-9D0A-3B8F1C2E4D60', 'CCF767B0-13FE-4D9F-8992-FA08F4652748', 0, '标题'),
  ('1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 'CCF767B0-13FE-4D9F-8992-FA08F4652748', 1, '员工信息'),
  ('BE24B833-4BDA-4D75-934D-4C910BF4C116', 'CCF767B0-13FE-4D9F-8992-FA08F4652748', 2, '面谈记录'),
  ('A3441D3B-1B7B-4A8A-A5F0-C27DD780CC49', 'CCF767B0-13FE-4D9F-8992-FA08F4652748', 3, '确认')
  on conflict (FID) do nothing;
insert into AP_ConfigureItemObjective (FID, FItemTypeID, FSequence, FName, FDefinedName, FIsDisplay) values
  ('AFCD8ECB-5DAA-4AC9-AA65-A9BC90110758', '5C1E7A39-0B5D-4F6E-9D0A-3B8F1C2E4D60', 1, '标题', '绩效面谈记录', 1),
  ('C07012F0-994A-48DB-84C6-1769740FCFEA', '1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 1, '姓名', '姓名', 1),
  ('8A89BCB0-FBF8-4B2D-BE11-2FB83353394D', '1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 2, '员工编码', '员工编码', 1),
  ('F5AA3B47-419E-40CF-B469-FD4588F2B648', '1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 3, '部门', '部门', 1),
  ('5341B499-9064-4F8C-B00E-B7EF91684A3C', '1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 4, '职位', '职位', 1),
  ('AA34A79F-2235-43F1-A0C9-FE1835A5E10A', '1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 5, '职务', '职务', 1),
  ('CED3C041-1587-4054-8633-1CE56DD8521E', '1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 6, '上级姓名', '上级姓名', 1),
  ('D3CD0544-C27A-4B9C-829A-83636A8FE8B2', '1E00DC1C-CF93-47C8-9485-9C3CEDF6E9DC', 7, '上级职位', '上级职位', 1),
  ('521F14CF-5156-43CF-AAE5-0DA0462F1423', 'BE24B833-4BDA-4D75-934D-4C910BF4C116', 1, '缺点', '缺点', 1),
  ('0803A5E7-8E1C-41DD-8A61-85025E4F2ABD', 'BE24B833-4BDA-4D75-934D-4C910BF4C116', 2, '措施', '措施', 1),
  ('86E2EAFB-71E1-42A8-AFC0-4A7636B9DD5A', 'BE24B833-4BDA-4D75-934D-4C910BF4C116', 3, '帮助', '帮助', 1),
  ('E85F972E-EAD3-4C52-81E4-DD9D38428EB8', 'BE24B833-4BDA-4D75-934D-4C910BF4C116', 4, '备注', '备注', 1),
  ('871945C6-CE9C-4252-9994-9B6B7855F288', 'A3441D3B-1B7B-4A8A-A5F0-C27DD780CC49', 1, '被考核人签字', '被考核人签字', 1),
  ('65F57457-279D-4D94-AD93-4FB7691C7F2F', 'A3441D3B-1B7B-4A8A-A5F0-C27DD780CC49', 2, '考核人签字', '考核人签字', 1)
  on conflict (FID) do nothing;

-- The objective list's own form scheme (ObjectiveList, ObjectiveChildCreate/Modify/View and ObjectiveReport read
-- scheme 9FE093D6… by this ID): one content type whose items are the objective columns those pages switch on, with
-- the headers of the objective report's given column list. -- 推断
insert into AP_ConfigureItemScheme (FID, FCode, FName, FDefault)
  select '9FE093D6-94A3-493A-8C95-64EFD9ADC607', 'Objective', '目标列表', 0
  where not exists (select 1 from AP_ConfigureItemScheme where FID = '9FE093D6-94A3-493A-8C95-64EFD9ADC607');
insert into AP_ConfigureItemType (FID, FSchemeID, FCode, FName) values
  ('2D6B1F70-8E3A-4C59-A1D4-7F0E9B3C5A12', '9FE093D6-94A3-493A-8C95-64EFD9ADC607', 2, '考核内容')
  on conflict (FID) do nothing;
insert into AP_ConfigureItemObjective (FID, FItemTypeID, FRefTableName, FRefFieldName, FSequence, FName, FDefinedName, FIsDisplay, FElementWidth, FIsEditable)
  select md5('9FE093D6' || v.f)::uuid, '2D6B1F70-8E3A-4C59-A1D4-7F0E9B3C5A12', 'AP_Objective', v.f, v.s, v.n, v.n, 1, v.w, 1
  from (values ('FSequence', 1, '序号', 4), ('FDecompose', 2, '分解', 6), ('Code', 3, '目标编号', 10),
    ('ObjectiveCategoryName', 4, '目标类型', 10), ('Content', 5, '目标内容', 15), ('Comment', 6, '目标描述', 15),
    ('ValidFrom', 7, '开始日期', 10), ('ValidTo', 8, '达成期限', 10), ('Remark', 9, '备注', 10),
    ('ObjectiveWeight', 10, '权重', 8), ('ObjectiveMaxScore', 11, '目标分值', 8), ('EssentialityName', 12, '重要性等级', 10),
    ('Appraiser', 13, '评价者', 10), ('IsSendDownString', 14, '是否下达', 8)) as v(f, s, n, w)
  where not exists (select 1 from AP_ConfigureItemObjective where FItemTypeID = '2D6B1F70-8E3A-4C59-A1D4-7F0E9B3C5A12');
