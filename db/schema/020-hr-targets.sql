-- The HR statistics targets (HRStaticTarget) that 薪酬's 指标项设置 tree lists (WFrmLeftTree: TargetType.GetAllTargetType,
-- GetTargetsBelongTo), WebSalaryTargetInfo shows, saves and recalculates, and WebSalaryAddParamSetting binds schemes to.
set client_min_messages = warning;

-- The two target types, as WebSalaryAddParamSetting groups the targets' codes: 在职类 (the counts and rates, filtered by
-- the in-position type) and 非在职类 (the averages) (推断: the type codes and serial codes).
insert into HR_TS_TargetType (Type_ID, Code, SerialCode, TypeName) values
  ('A58D0000-0000-4000-8000-000000000001', 'InPosition', '01', '在职类'),
  ('A58D0000-0000-4000-8000-000000000002', 'NonInPosition', '02', '非在职类')
  on conflict (Type_ID) do nothing;

-- One target a calculator, by the codes that WebSalaryAddParamSetting and UserGrantManager name (Target.Calculator maps
-- each code to its class), named as UserGrantManager's comments name them; system targets (IsDefault 1), recalculated by
-- hand (ReCalculateType 0); NeedInPositionType 1 where the calculator's QueryResult reads In_Position_Type (推断: the name
-- of HR_TARGET_DimissionRate, the report names, the serial codes and order).
insert into HR_TS_Target (Target_ID, Name, Code, SerialCode, ReportName, ReCalculateType, NeedInPositionType, IsDefault, TargetTypeID, OrderNumber) values
  ('A58D0000-0000-4000-8000-000000000101', '在职人数', 'HR_TARGET_CurrentTotalPersons', '0101', '在职人数表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 1),
  ('A58D0000-0000-4000-8000-000000000102', '上月末总人数', 'HR_TARGET_LastMonthTotalPersons', '0102', '上月末总人数表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 2),
  ('A58D0000-0000-4000-8000-000000000103', '本月新入职人员', 'HR_TARGET_ThisMonthInPositionPersons', '0103', '本月新入职人员表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 3),
  ('A58D0000-0000-4000-8000-000000000104', '本月离职人员', 'HR_TARGET_ThisMonthDimissionPersons', '0104', '本月离职人员表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 4),
  ('A58D0000-0000-4000-8000-000000000105', '本月内部调配人数', 'HR_TARGET_InnerRedpolyPersons', '0105', '本月内部调配人数表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 5),
  ('A58D0000-0000-4000-8000-000000000106', '本月调入人数', 'HR_TARGET_RedployInPersons', '0106', '本月调入人数表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 6),
  ('A58D0000-0000-4000-8000-000000000107', '本月调出人数', 'HR_TARGET_RedployOutPersons', '0107', '本月调出人数表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 7),
  ('A58D0000-0000-4000-8000-000000000108', '本月净增减人数', 'HR_TARGET_NetIncreaseDecreasePersons', '0108', '本月净增减人数表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 8),
  ('A58D0000-0000-4000-8000-000000000109', '本月离职率', 'HR_TARGET_DimissionRate', '0109', '本月离职率表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 9),
  ('A58D0000-0000-4000-8000-000000000110', '本月新增内部组织比率', 'HR_TARGET_NewInnerRate', '0110', '本月新增内部组织比率表', 0, 1, 1, 'A58D0000-0000-4000-8000-000000000001', 10),
  ('A58D0000-0000-4000-8000-000000000201', '本月平均年龄', 'HR_TARGET_AverageAge', '0201', '本月平均年龄表', 0, 0, 1, 'A58D0000-0000-4000-8000-000000000002', 11),
  ('A58D0000-0000-4000-8000-000000000202', '本月平均服务年限', 'HR_TARGET_AverageServiceTime', '0202', '本月平均服务年限表', 0, 0, 1, 'A58D0000-0000-4000-8000-000000000002', 12),
  ('A58D0000-0000-4000-8000-000000000203', '本月平均工作年龄', 'HR_TARGET_AverageWorkTime', '0203', '本月平均工作年龄表', 0, 0, 1, 'A58D0000-0000-4000-8000-000000000002', 13),
  ('A58D0000-0000-4000-8000-000000000204', '本月平均培训时长', 'HR_TARGET_AverageTrainClassHours', '0204', '本月平均培训时长表', 0, 0, 1, 'A58D0000-0000-4000-8000-000000000002', 14),
  ('A58D0000-0000-4000-8000-000000000205', '本月平均培训费用', 'HR_TARGET_AverageTrainFee', '0205', '本月平均培训费用表', 0, 0, 1, 'A58D0000-0000-4000-8000-000000000002', 15)
  on conflict (Target_ID) do nothing;

-- Each target's parameters, the codes that WebSalaryAddParamSetting sets: ORG_UNIT (the unit's code) for all, and
-- In_Position_Type (0 全部, 1 在编, 2 不在编) for those that need it; named as the target page's grid heads them.
insert into HR_TS_ParameterInfo (ID, Target_ID, Code, Name)
  select ('A58D0001' || substr(T.Target_ID::text, 9))::uuid, T.Target_ID, 'ORG_UNIT', '组织单元名'
  from HR_TS_Target T where T.Target_ID::text like 'a58d0000-%'
  union all
  select ('A58D0002' || substr(T.Target_ID::text, 9))::uuid, T.Target_ID, 'In_Position_Type', '是否在编'
  from HR_TS_Target T where T.Target_ID::text like 'a58d0000-%' and T.NeedInPositionType = 1
  on conflict (ID) do nothing;

-- Each target's recalculation rule (推断): the month's figures of last month on the 1st of each month at 01:00, stored by
-- month (DimissionRate: "计算入下个计算月1号执行"); today's headcount every day at 01:00, stored by day.
insert into HR_TS_ReCalculateRegular (Regular_ID, Target_ID, ExecuteType, WhichDay, ExecuteTime, DataStoreType)
  select ('A58D0003' || substr(T.Target_ID::text, 9))::uuid, T.Target_ID,
    case when T.Code = 'HR_TARGET_CurrentTotalPersons' then 0 else 2 end, 1, timestamp '2026-01-01 01:00',
    case when T.Code = 'HR_TARGET_CurrentTotalPersons' then 0 else 2 end
  from HR_TS_Target T where T.Target_ID::text like 'a58d0000-%'
  on conflict (Regular_ID) do nothing;

-- The count targets recalculated by their calculators (Target.HandCalculate deletes the period's rows, then calls the
-- procedure with the period's first and last day, each in-position type 0, 1, 2 and the target ID; QueryResult reads
-- Result by unit code, in-position type, target and period; HR_TARGET_CurrentTotalPersons in HR_TS_TotalPersonsStaticData,
-- today as the period). For each unit in use, one row of the period built now, over the employees placed in the unit or
-- below it. 推断 (no file shows the procedure):
-- - an employee is placed by the unit of the primary post, or, out of service, of the last primary in-position record
--   (Wf_biz_InPositionInfo); the in-position type filters by the employee type (HM_Em_WorkInfo.Type_): 1 在编 the types
--   counted in the establishment (HM_EM_WorkType.InPositionNumber 1), 2 不在编 the others and none, 0 all;
-- - hired: HM_Em_WorkInfo.EnterDate in the period; left: out of service (Status not 1) with the leave date
--   (HM_Employees.DimissionTime, else HM_Em_WorkInfo.DimissionDate) in the period; the headcount at a day: hired by then
--   and in service or left after it; redeployed: the redeploy bills in force (Wf_biz_RedployInfo IsValidStatus 1) with
--   RedployDate in the period, in from a unit outside (B_OrgUnitID) to one inside (A_OrgUnitID), out the other way, inner
--   both inside;
-- - 在职人数 the employees in service now; 上月末总人数 the headcount at the period's end; 净增减 hired + in - left - out;
--   离职率 left x 100 / (the headcount at the period's end + left), 新增内部组织比率 hired x 100 / the headcount at the
--   period's end (0 without any), to two decimals; any other code is refused.
create or replace function SP_HR_TS_StaticCount(PeriodStart timestamp, PeriodEnd timestamp, InPositionType int, TargetID text) returns void
language plpgsql as $$
declare
  target_code text := (select T.Code from HR_TS_Target T where T.Target_ID = TargetID::uuid);
  period_end timestamp := PeriodEnd + interval '1 day' - interval '1 second';
begin
  if target_code is null or target_code not in ('HR_TARGET_CurrentTotalPersons', 'HR_TARGET_LastMonthTotalPersons',
      'HR_TARGET_ThisMonthInPositionPersons', 'HR_TARGET_ThisMonthDimissionPersons', 'HR_TARGET_InnerRedpolyPersons',
      'HR_TARGET_RedployInPersons', 'HR_TARGET_RedployOutPersons', 'HR_TARGET_NetIncreaseDecreasePersons',
      'HR_TARGET_DimissionRate', 'HR_TARGET_NewInnerRate') then
    raise exception 'SP_HR_TS_StaticCount: no count for the target %', coalesce(target_code, TargetID);
  end if;
  with Emp as (
    select E.EM_ID, E.Status, W.EnterDate, coalesce(E.DimissionTime, W.DimissionDate) as LeaveDate,
      coalesce((select U.Code from ORG_Position_Employee PE join ORG_Position P on P.ID = PE.PositionID join ORG_Unit U on U.ID = P.UnitID
          where PE.EmID = E.EM_ID and PE.IsPrimary = 1 and PE.TempTransferType is null limit 1),
        (select I.UnitCode from Wf_biz_InPositionInfo I where I.EM_ID = E.EM_ID and I.IsPrimary = 1
          order by I.InPositionDate desc nulls last limit 1)) as UnitCode
    from HM_Employees E
    left join HM_Em_WorkInfo W on W.EM_ID = E.EM_ID
    left join HM_EM_WorkType WT on WT.ID = W.Type_
    where SP_HR_TS_StaticCount.InPositionType not in (1, 2)
      or (SP_HR_TS_StaticCount.InPositionType = 1) = (coalesce(WT.InPositionNumber, 0) = 1)),
  Moves as (
    select BU.Code as FromCode, AU.Code as ToCode from Wf_biz_RedployInfo R
    join Emp on Emp.EM_ID = R.EM_ID
    left join ORG_Unit BU on BU.ID = R.B_OrgUnitID
    left join ORG_Unit AU on AU.ID = R.A_OrgUnitID
    where R.IsValidStatus = 1 and R.RedployDate between PeriodStart and period_end),
  Figures as (
    select U.ID,
      (select count(*) from Emp where Emp.Status = 1 and (Emp.UnitCode = U.Code or Emp.UnitCode like U.Code || '.%')) as Now_,
      (select count(*) from Emp where (Emp.UnitCode = U.Code or Emp.UnitCode like U.Code || '.%')
        and coalesce(Emp.EnterDate, '-infinity') <= period_end
        and (Emp.Status = 1 or Emp.LeaveDate > period_end)) as AtEnd,
      (select count(*) from Emp where (Emp.UnitCode = U.Code or Emp.UnitCode like U.Code || '.%')
        and Emp.EnterDate between PeriodStart and period_end) as Hired,
      (select count(*) from Emp where (Emp.UnitCode = U.Code or Emp.UnitCode like U.Code || '.%')
        and Emp.Status <> 1 and Emp.LeaveDate between PeriodStart and period_end) as Left_,
      (select count(*) filter (where coalesce(M.FromCode = U.Code or M.FromCode like U.Code || '.%', false)
          and coalesce(M.ToCode = U.Code or M.ToCode like U.Code || '.%', false)) from Moves M) as Inner_,
      (select count(*) filter (where not coalesce(M.FromCode = U.Code or M.FromCode like U.Code || '.%', false)
          and coalesce(M.ToCode = U.Code or M.ToCode like U.Code || '.%', false)) from Moves M) as In_,
      (select count(*) filter (where coalesce(M.FromCode = U.Code or M.FromCode like U.Code || '.%', false)
          and not coalesce(M.ToCode = U.Code or M.ToCode like U.Code || '.%', false)) from Moves M) as Out_
    from ORG_Unit U where U.StatusID = 1),
  Results as (select F.ID as Unit_ID, case target_code
      when 'HR_TARGET_CurrentTotalPersons' then F.Now_
      when 'HR_TARGET_LastMonthTotalPersons' then F.AtEnd
      when 'HR_TARGET_ThisMonthInPositionPersons' then F.Hired
      when 'HR_TARGET_ThisMonthDimissionPersons' then F.Left_
      when 'HR_TARGET_InnerRedpolyPersons' then F.Inner_
      when 'HR_TARGET_RedployInPersons' then F.In_
      when 'HR_TARGET_RedployOutPersons' then F.Out_
      when 'HR_TARGET_NetIncreaseDecreasePersons' then F.Hired + F.In_ - F.Left_ - F.Out_
      when 'HR_TARGET_DimissionRate' then coalesce(round(F.Left_ * 100.0 / nullif(F.AtEnd + F.Left_, 0), 2), 0)
      else coalesce(round(F.Hired * 100.0 / nullif(F.AtEnd, 0), 2), 0) end as Result
    from Figures F),
  Persons as (insert into HR_TS_TotalPersonsStaticData (Unit_ID, Target_ID, StaticStartTime, StaticEndTime, DataBuildTime, InPositionType, Result)
    select R.Unit_ID, TargetID::uuid, PeriodStart, PeriodEnd, localtimestamp, SP_HR_TS_StaticCount.InPositionType, R.Result from Results R
    where target_code = 'HR_TARGET_CurrentTotalPersons')
  insert into HR_TS_StaticData (Unit_ID, Target_ID, StaticStartTime, StaticEndTime, DataBuildTime, InPositionType, Result)
  select R.Unit_ID, TargetID::uuid, PeriodStart, PeriodEnd, localtimestamp, SP_HR_TS_StaticCount.InPositionType, R.Result from Results R
  where target_code <> 'HR_TARGET_CurrentTotalPersons';
end $$;
