-- The evaluator pools of recruitment (RCManage/TRM_PhaseSendAppraise: FType 1, the evaluators a high-level candidate's
-- stage is sent to; RCManage/HireNoticeToOthers: FType 2, the people told of a hire): one row an employee and pool, added by
-- the pages' 添加 (no duplicate) and removed by their 删除.
create table if not exists REC_TRM_Jury (
  EM_ID uuid not null,
  FType int not null,
  primary key (EM_ID, FType)
);

-- The evaluation task that TRM_PhaseSendAppraise writes for each evaluator and TRMPhaseFeedback shows (PhaseActivity): its
-- brief, its deadline and whether the evaluators see each other's opinions.
alter table REC_TRM_PhaseActivity add column if not exists Description varchar(500), add column if not exists EndDate timestamp,
  add column if not exists IsPub int default 0;

-- The positions made after the yearly HR plan's import (BaseInfo.ImportDataForHrPlan) join the plan when
-- OrganizationalManage/PositionPlanManage opens (PositionPlan.AddNewPositionToHRPlan): each position of v_Report_OriginalHrPlan
-- that the plan's year lacks gets the rows the import gives it, month 0 (the original plan) and months 1 to 12, each with its
-- headcount; before any import (year 0000) the plan is left alone (推断).
create or replace function SP_HR_AddNewPositionToHRPlan() returns void language sql as $$
  insert into Org_PositionPlan (PositionID, FYear, FMonth, Qty, CheckStatus, IsDeleted)
  select V.SourceID, V.CurrentYear, M.FMonth, cast(trim(V.NeedingNumber) as int), 0, 0
  from v_Report_OriginalHrPlan V cross join generate_series(0, 12) as M(FMonth)
  where V.CurrentYear > 0
    and not exists (select 1 from Org_PositionPlan P where P.PositionID = V.SourceID and P.FYear = V.CurrentYear);
$$;
