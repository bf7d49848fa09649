-- The out-of-service list (OutOfPositionManage/InUnactivatedServiceEmployeeManagement, 不在职人员, report type
-- InUnactivatedServiceEmployeeReport) as the dimission and retirement lists (018-report.sql): the bill's type
-- (Wf_biz_InUnActivatedServiceType), reason (HM_EM_Code_InUnActServReason) and unit name that it joins, filters and shows.
create table if not exists Wf_biz_InUnActivatedServiceType (ID uuid primary key, Name varchar(100));
create table if not exists HM_EM_Code_InUnActServReason (ID uuid primary key, Code varchar(50), Name varchar(200));
alter table Wf_biz_InUnActivatedServiceInfo add column if not exists InUnActivatedServiceType uuid,
  add column if not exists InUnActivatedServiceReason uuid, add column if not exists UnitName varchar(200);

-- The right the list, its advanced and its statistics page ask for (不在职职员管理, as the page's banner), given to the
-- common user's position over 总公司 (推断, as the other two lists' rights).
insert into HRMS_Permissions (ID, Name, RightType) values ('36428A67-FB66-418D-8BC4-69BBC3DF0A63', '不在职职员管理', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', '36428A67-FB66-418D-8BC4-69BBC3DF0A63' where not exists (select 1 from HRMS_PositionRight
    where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and RightID = '36428A67-FB66-418D-8BC4-69BBC3DF0A63');
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', '36428A67-FB66-418D-8BC4-69BBC3DF0A63', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101'
  where not exists (select 1 from HRMS_PositionRight_Range where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
    and RightID = '36428A67-FB66-418D-8BC4-69BBC3DF0A63');

-- Its system default scheme (推断, as the other two lists'): name, unit, date, type and reason, by name, with no
-- condition; the statistics in the six fields its statistics page reads back ("table~name~type ids~types~reason ids~
-- reasons") and the advanced condition in the seven its advanced page reads back, as the list joins them.
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-00000000059C', null, '默认方案', 'InUnactivatedServiceEmployeeReport', true,
   '<Schema><Select><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" showName="姓名" refTable="" refField="" showField=""/><Field tableName="WBI" sysName="UnitName" showName="不在职部门" refTable="" refField="" showField=""/><Field tableName="WBI" sysName="InUnActivatedServiceDate" showName="不在职日期" refTable="" refField="" showField=""/><Field tableName="WBIT" sysName="Name" showName="不在职类别" refTable="" refField="" showField=""/><Field tableName="HECI" sysName="Name" showName="不在职原因" refTable="" refField="" showField=""/></Select><Where/><Order><Field tableName="HR_V_OutOfPosition_Relation" sysName="Name" sort="ASC"/></Order><Advance>~~~~~~</Advance><StatMode>~~~~~</StatMode><From><FromTable>HR_V_OutOfPosition_Relation</FromTable></From></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;
