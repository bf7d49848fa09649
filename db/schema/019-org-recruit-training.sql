-- What the organisation, recruitment and training pages read and no other file defines.
set client_min_messages = warning;

-- The training class plan and cost report (TRManage/TrainClassPlanAndCostReport) groups, by unit, position and employee,
-- the real hours and cost of each employee's training records, filtered by the end date (推断: one row a training record
-- of HR_TR_EmpTrainNote, the employee placed by the primary post).
create or replace view HR_P_TR_TrainClassPlanAndCostReport as
select U.ID as UnitID, U.Code, U.Name as UnitName, P.Name as PositionName, E.Name, E.EM_ID,
       coalesce(N.ClassHours, 0) as EmpRealHours, coalesce(N.TrainCost, 0) as RealCost, N.EndDate as RealEndDate
  from HR_TR_EmpTrainNote N
  join HM_Employees E on E.EM_ID = N.EmployeeID
  join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
  join ORG_Position P on P.ID = PE.PositionID
  join ORG_Unit U on U.ID = P.UnitID;

-- The organisation rights whose unit ranges the OrganizationalManage pages read (WebUtils.GetUserPermissionRanges,
-- GetPermissionCode; the IDs are the pages', the names their comments'), given with the company 总公司 as range to the
-- HR position 人事专员 of the sign-in seed (推断, as the recruitment rights of 011-recruit.sql).
insert into HRMS_Permissions (ID, Name) values
  ('AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC', '组织插入/修改'), ('203D5E11-F06B-4EA2-8835-1638C341E534', '部门插入/修改'),
  ('CE990C5C-0939-4C44-9942-1BC7BFBC6F70', '组织结构（职位）'), ('55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A', '组织单元移动'),
  ('1037690E-E424-4017-8D19-B86876B31161', '年度人力规划'), ('8E4941BA-0346-4BBE-BDD6-50AA6539311B', '组织单位历史记录查看权限'),
  ('37FEF6C8-E846-4A06-8521-F8B7D537A8D1', '职员历史记录查看权限'), ('A3A13D3E-762A-4C0A-AFEE-AB71FEC8FC43', '职位历史记录查看权限')
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', ID from HRMS_Permissions
  where ID in ('AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC', '203D5E11-F06B-4EA2-8835-1638C341E534', 'CE990C5C-0939-4C44-9942-1BC7BFBC6F70',
    '55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A', '1037690E-E424-4017-8D19-B86876B31161', '8E4941BA-0346-4BBE-BDD6-50AA6539311B',
    '37FEF6C8-E846-4A06-8521-F8B7D537A8D1', 'A3A13D3E-762A-4C0A-AFEE-AB71FEC8FC43')
    and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = HRMS_Permissions.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select PositionID, RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and RightID in ('AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC',
    '203D5E11-F06B-4EA2-8835-1638C341E534', 'CE990C5C-0939-4C44-9942-1BC7BFBC6F70', '55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A',
    '1037690E-E424-4017-8D19-B86876B31161', '8E4941BA-0346-4BBE-BDD6-50AA6539311B', '37FEF6C8-E846-4A06-8521-F8B7D537A8D1',
    'A3A13D3E-762A-4C0A-AFEE-AB71FEC8FC43')
    and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);

-- The system default schemes of the applicant list (RCManage/Applicant_List: 资料筛选, the applicants first screened,
-- report ApplicantInfoSelect; with the same fields the interview list InterViewMember_List: 面试管理, report
-- ApplicantInterviewSelect), the hire list (InterView_Result: 录用管理, report ApplicantHireSelect, which alone adds the
-- expected start date) and the class plan and cost report (TRManage/TrainClassPlanAndCostReport, no report name given:
-- the page's). 推断: the Type they open with (InterViewMain links the three lists) is the recruitment report name (FilterXmlDoc)
-- whose fields fit the list; the fields of the report XML without a condition; the cost report's advanced conditions in the
-- seven '~' fields its advance page saves (unit name, unit IDs, "from,to", averaging, display, unit codes, employees
-- included): the company 总公司 (the list takes only the units named and averages by one of the page's three ways), every
-- date, averaged over the records, the employees and unit totals shown, the units below included.
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-000000000037', null, '默认方案', 'ApplicantInfoSelect', true,
   '<Schema><Select><Field tableName="V_RECReport_Type" sysName="MainDiploma" showName="最高学历" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="Ages" showName="年龄" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="UnitFullName" showName="应聘公司部门" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="ApplyDate" showName="应聘日期" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="AppStatus" showName="应聘状态" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance/><StatMode/><From><FromTable>V_RECReport_Type</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000147', null, '默认方案', 'ApplicantInterviewSelect', true,
   '<Schema><Select><Field tableName="V_RECReport_Type" sysName="MainDiploma" showName="最高学历" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="Ages" showName="年龄" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="UnitFullName" showName="应聘公司部门" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="ApplyDate" showName="应聘日期" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="AppStatus" showName="应聘状态" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance/><StatMode/><From><FromTable>V_RECReport_Type</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000038', null, '默认方案', 'ApplicantHireSelect', true,
   '<Schema><Select><Field tableName="V_RECReport_Type" sysName="PositionName" showName="应聘职位名称" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="UnitFullName" showName="应聘公司部门" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="InterviewScore" showName="面试成绩" refTable="" refField="" showField=""/><Field tableName="V_RECReport_Type" sysName="ToPositionDate" showName="预计到职时间" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance/><StatMode/><From><FromTable>V_RECReport_Type</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000000039', null, '默认方案', 'TrainClassPlanAndCostReport', true,
   '<Schema><Select><Field tableName="HR_P_TR_TrainClassPlanAndCostReport" sysName="Name" showName="姓名" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>总公司~6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101~,~attendEmpNum~EmployeeDisplay,UnitDisplay,DisplayIncludAllSubUnit~KD01.0001~</Advance><StatMode/><From><FromTable>HR_P_TR_TrainClassPlanAndCostReport</FromTable></From></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The service whose workflow switch the hire list reads (InterView_Result: 4B472EDB…, named "DD 转正审批" by
-- SysManage/SystemSettingWorkFlow, which offers it only "enable" or "disable"): built in, without workflow (推断, as the
-- recruitment services of 011-recruit.sql).
insert into HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn) values ('4B472EDB-8AB3-4BFA-BA16-5CED7FAD41DA', '转正审批', 0, 1)
  on conflict (ID) do nothing;

-- The average statistics recalculated by their targets (HRStaticTarget AvgAge, AvgServiceTime, AvgWorkTime,
-- AvgTrainClassHours, AvgTrainFee, the targets coded by those names or as 020-hr-targets.sql ships them: Target.HandCalculate deletes the period's rows, then calls the procedure with the period's first and last
-- day and the target ID; QueryResult reads Result by unit code, target and period). For each unit in use, the result
-- row of the period built now: the employees in service (Status 1) whose primary post is in the unit or below it.
-- 推断 (no file shows the procedure): by the target's Code, the average age (years at the period's end, of those with
-- a birthday), the average length of service (years from HM_Em_WorkInfo.EnterDate to the period's end, of those with
-- one), the average working years (from HM_Employees.StartWordTime, 参加工作时间, likewise), and the training hours and costs per employee (HR_TR_EmpTrainNote ended in the period, over the unit's
-- employees); rounded to two decimals; a unit without such employees gets no row; any other code is refused.
create or replace function SP_HR_TS_StaticAvg(PeriodStart timestamp, PeriodEnd timestamp, TargetID text) returns void
language plpgsql as $$
declare
  target_code text := (select case T.Code when 'HR_TARGET_AverageAge' then 'AvgAge' when 'HR_TARGET_AverageServiceTime' then 'AvgServiceTime'
    when 'HR_TARGET_AverageWorkTime' then 'AvgWorkTime' when 'HR_TARGET_AverageTrainClassHours' then 'AvgTrainClassHours'
    when 'HR_TARGET_AverageTrainFee' then 'AvgTrainFee' else T.Code end from HR_TS_Target T where T.Target_ID = TargetID::uuid);
begin
  if target_code is null or target_code not in ('AvgAge', 'AvgServiceTime', 'AvgWorkTime', 'AvgTrainClassHours', 'AvgTrainFee') then
    raise exception 'SP_HR_TS_StaticAvg: no average for the target %', coalesce(target_code, TargetID);
  end if;
  insert into HR_TS_StaticData (Unit_ID, Target_ID, StaticStartTime, StaticEndTime, DataBuildTime, Result)
  select U.ID, TargetID::uuid, PeriodStart, PeriodEnd, localtimestamp, round(avg(S.Value)::numeric, 2)
  from ORG_Unit U
  join (select P.UnitID, E.EM_ID,
          case target_code
            when 'AvgAge' then extract(year from age(PeriodEnd, E.Birthday)) + extract(month from age(PeriodEnd, E.Birthday)) / 12.0
            when 'AvgServiceTime' then extract(year from age(PeriodEnd, W.EnterDate)) + extract(month from age(PeriodEnd, W.EnterDate)) / 12.0
            when 'AvgWorkTime' then extract(year from age(PeriodEnd, E.StartWordTime)) + extract(month from age(PeriodEnd, E.StartWordTime)) / 12.0
            when 'AvgTrainClassHours' then (select coalesce(sum(N.ClassHours), 0) from HR_TR_EmpTrainNote N
              where N.EmployeeID = E.EM_ID and N.EndDate between PeriodStart and PeriodEnd + interval '1 day' - interval '1 second')
            else (select coalesce(sum(N.TrainCost), 0) from HR_TR_EmpTrainNote N
              where N.EmployeeID = E.EM_ID and N.EndDate between PeriodStart and PeriodEnd + interval '1 day' - interval '1 second') end as Value
        from HM_Employees E
        join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
        join ORG_Position P on P.ID = PE.PositionID
        left join HM_Em_WorkInfo W on W.EM_ID = E.EM_ID
        where E.Status = 1) S on S.Value is not null
  join ORG_Unit SU on SU.ID = S.UnitID and (SU.Code = U.Code or SU.Code like U.Code || '.%')
  where U.StatusID = 1
  group by U.ID;
end $$;

-- The yearly HR plan by position as PositionPlanManage and the plan reports read it (v_Report_HrPlan, Position.
-- GetPositionPlanInfo, WebReport: the months M0 (the year) to M12 of the position's plan rows in Org_PositionPlan, the
-- unit, its department and company, the position's job, purpose and creation) (推断: the company of a department is
-- ORG_Department.CompanyID, of any other unit the unit itself; the department is the unit when it is one).
create or replace view v_Report_HrPlan as
  select PP.*, P.Name as PositionName, P.Code as PositionCode, U.ID as UnitID, U.Code as UnitCode, J.Name as JobName,
    PD.Purpose, C.Name as CompanyName, C.Code as CompanyCode, DU.Name as DepartmentName, DU.Code as DepartmentCode,
    P.CreateTime as CreateDate
  from (select PositionID, FYear, max(Qty) filter (where FMonth = 0) as M0, max(Qty) filter (where FMonth = 1) as M1,
      max(Qty) filter (where FMonth = 2) as M2, max(Qty) filter (where FMonth = 3) as M3, max(Qty) filter (where FMonth = 4) as M4,
      max(Qty) filter (where FMonth = 5) as M5, max(Qty) filter (where FMonth = 6) as M6, max(Qty) filter (where FMonth = 7) as M7,
      max(Qty) filter (where FMonth = 8) as M8, max(Qty) filter (where FMonth = 9) as M9, max(Qty) filter (where FMonth = 10) as M10,
      max(Qty) filter (where FMonth = 11) as M11, max(Qty) filter (where FMonth = 12) as M12, max(CheckStatus) as CheckStatus
    from Org_PositionPlan where IsDeleted = 0 group by PositionID, FYear) PP
  join ORG_Position P on P.ID = PP.PositionID
  join ORG_Unit U on U.ID = P.UnitID
  left join ORG_Department D on D.UnitID = U.ID
  left join ORG_Unit DU on DU.ID = D.UnitID
  left join ORG_Unit C on C.ID = coalesce(D.CompanyID, U.ID)
  left join ORG_Job J on J.ID = P.JobID
  left join ORG_PositionDescription PD on PD.ID = P.DescriptionID;

-- The original plan that PositionPlan_Run imports (BaseInfo.ImportDataForHrPlan: SourceID, CurrentYear, NeedingNumber, a
-- string as ImportPositionPlan's position notes give it): each position in use with its headcount (Number_, as
-- WebReport.GetHRPlanInfo names it NeedingNumber), for the plan year of t_SystemProfile (HRMS CurrentYear, which the
-- import first sets to the ledger's year) (推断). The ledger's year (GL CurrentYear: the account set in use, which the
-- account set manager outside this program writes) is this year, the plan's not imported yet ('0000') (推断).
create or replace view v_Report_OriginalHrPlan as
  select P.ID as SourceID, (select cast(FValue as int) from t_SystemProfile where FCategory = 'HRMS' and FKey = 'CurrentYear') as CurrentYear,
    cast(P.Number_ as varchar(15)) as NeedingNumber
  from ORG_Position P where P.IsDelete = 0;
insert into t_SystemProfile (FCategory, FKey, FValue) values ('GL', 'CurrentYear', extract(year from current_date)::text),
  ('HRMS', 'CurrentYear', '0000') on conflict (FCategory, FKey) do nothing;

-- The service of the yearly HR plan's approval (PositionPlanManage starts the process that ProcessManage.CheckProcess
-- finds for 753AC3D9…; the process wizard and ProcessUpdate take the operations of the HR plan service B8EB5BF4… for
-- it): built in, through the workflow (推断: its name from the page).
insert into HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn) values ('753AC3D9-0190-4C87-8020-8933F78F62E9', '年度人力规划审批', 1, 1)
  on conflict (ID) do nothing;

-- The code lists of the training records (TRManage/EmpTrainNoteAdd, TrainNoteImport, TrainClassEdit, EmpTrainNoteBatchEdit),
-- which no page of the tree writes (推断): the record statuses by the numbers the activities set (0 not started, as a leave
-- sets it, 1 when the activity starts, 2 when it ends; named as the filters' Select_NoteStatus), the course natures
-- (课程性质) and the training types (培训类别).
insert into HR_TR_Code_NoteStatus (ID, Code, Description, Index_) values
  ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0200', '0', '未进行', 0), ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0201', '1', '进行中', 1),
  ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0202', '2', '已完成', 2) on conflict (ID) do nothing;
insert into HR_TR_Code_ClassType (ID, Code, Description, Index_) values
  ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0211', '01', '必修', 1), ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0212', '02', '选修', 2)
  on conflict (ID) do nothing;
insert into HR_TR_Code_TrainType (ID, Code, Description, Index_) values
  ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0221', '01', '内部培训', 1), ('5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0222', '02', '外部培训', 2)
  on conflict (ID) do nothing;

-- A unit's attached table (OrganizationalManage/PropOrganizationalAttach?UnitID=…&TableID=5E0C1A10-0037…), as the table
-- designer (not in the tree) would define it (推断: the plainest one): a singleton table (TableType 1, one row a unit) keyed by
-- UnitID, with the unit's office address (required text), its staff number (a whole number) and its founding date (required,
-- a date picker); its fields are in the units' input field category 21315438… that 013's organisation input controls show
-- for a unit (itemType 2; 推断: the category's name), and 张三, who holds the position 人事专员 in the sign-in seed, may change
-- them, as FieldRightDB.SetEmployeeRightForField gives a position's holders (read when the employee data right EmpDataRight is on).
create table if not exists ORG_UnitAttachInfo (ID uuid primary key, UnitID uuid not null, FAddress varchar(200),
  FStaffNumber int, FFoundDate timestamp);
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select '5E0C1A10-0037-4C55-9A51-0D8E2B6F0100', '组织单元附加信息', 1, 'ORG_UnitAttachInfo'
  where not exists (select 1 from HRMS_Tables where ID = '5E0C1A10-0037-4C55-9A51-0D8E2B6F0100');
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_, InputType, AllowNull)
  select f.id::uuid, '5E0C1A10-0037-4C55-9A51-0D8E2B6F0100', f.name, f.sys, f.typ, f.len, f.seq, f.input, f.nul from (values
    ('5E0C1A10-0037-4C55-9A51-0D8E2B6F0101', 'ID', 'ID', 'UniqueIdentifier', 16, 0, null, false),
    ('5E0C1A10-0037-4C55-9A51-0D8E2B6F0102', '组织单元ID', 'UnitID', 'UniqueIdentifier', 16, 1, null, false),
    ('5E0C1A10-0037-4C55-9A51-0D8E2B6F0103', '办公地址', 'FAddress', 'NVarChar', 200, 2, 'TextBox', false),
    ('5E0C1A10-0037-4C55-9A51-0D8E2B6F0104', '编制人数', 'FStaffNumber', 'Int', 4, 3, 'TextBox', true),
    ('5E0C1A10-0037-4C55-9A51-0D8E2B6F0105', '成立日期', 'FFoundDate', 'DateTime', 8, 4, null, false)) f(id, name, sys, typ, len, seq, input, nul)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
insert into HRMS_FieldCategories (ID, Name) values ('21315438-0125-4BC9-86B5-0CB77BC0385F', '组织单元信息录入字段') on conflict (ID) do nothing;
insert into HRMS_FieldCategoryMembers (FieldID, CategoryID)
  select F.ID, '21315438-0125-4BC9-86B5-0CB77BC0385F' from HRMS_Fields F
  where F.TableID = '5E0C1A10-0037-4C55-9A51-0D8E2B6F0100' and F.sys_field_name_ not in ('ID', 'UnitID')
    and not exists (select 1 from HRMS_FieldCategoryMembers M where M.FieldID = F.ID and M.CategoryID = '21315438-0125-4BC9-86B5-0CB77BC0385F');
insert into HRMS_EmployeeRight_Field (ID, EM_ID, FieldID, rightType)
  select md5('6C1E4A53-0301' || F.ID::text)::uuid, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301', F.ID, 2 from HRMS_Fields F
  where F.TableID = '5E0C1A10-0037-4C55-9A51-0D8E2B6F0100'
    and not exists (select 1 from HRMS_EmployeeRight_Field R where R.EM_ID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301' and R.FieldID = F.ID);
