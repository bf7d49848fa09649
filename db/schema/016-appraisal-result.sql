-- Tables of the appraisal results that the result pages need and no other file shows
-- (AppraisalFacade: SortAttendSolution, SortResult, SortParameterSetting, AppraisalResultManage).

-- The appraisal schemes that take part in a result ranking (SortAttendSolution; FSortID = AP_SortSolution.FID).
create table if not exists AP_SortAttendSolution (
  FID uuid primary key,
  FSortID uuid not null,
  FSolutionID uuid not null
);

-- The ranked objects of a result ranking (SortResult): a performer's result of an appraisal period,
-- its place (FSortNo), its level (FLevelName) and whether the ranking is audited (FIsAuditing 1).
create table if not exists AP_SortResult (
  FID uuid primary key,
  FSortID uuid not null,
  FPeriodID uuid not null,
  FPerformerID uuid not null,
  ExamType int default 0,
  FSortNo int,
  FLevelName varchar(100),
  FIsAuditing int default 0
);

-- The level bands of a ranking (SortParameterSetting), in FSortNo order: each takes FStyleNumber
-- places, FLevelPercent of all, and gives them FLevelName.
create table if not exists AP_SortSetting (
  FID uuid primary key,
  FSortID uuid not null,
  FLevelPercent numeric(18, 4) default 0,
  FLevelName varchar(100),
  FStyleNumber int default 0,
  FSortNo int default 0
);
alter table AP_SortSolution add column if not exists FBigAdjust varchar(50);
alter table AP_SortSolution add column if not exists FSmallAdjust varchar(50);

-- The ranking result that an appraisal result refers to (AppraisalResultManage.IsReference).
alter table AP_Gather add column if not exists FSortResultID uuid;

-- The results whose performance level is entered in batch (AppraiseLevelBatchResult; the page's given
-- SQL selects Id, PerformerId, PeriodID, SolutionID, Name, CurrentPeriod, IsAuditing, AppraiseLevelId and
-- orders by PCode): one row per gathered result, with the performer's code, unit, position and
-- evaluation group.
create or replace view AppraiseLevelBatchResult as
select G.ID as Id, G.EmpID as PerformerId, G.PeriodID, P.SolutionID, S.Name as SolutionName,
  coalesce(E.Name, OU.Name) as Name, coalesce(E.Code, OU.Code) as PCode, P.Name as CurrentPeriod,
  coalesce(PU.Name, OU.Name) as UnitName, coalesce(PU.Code, OU.Code) as UnitCode, PO.Name as PositionName,
  (select max(KG.Name) from AP_GroupPerformer GP join AP_PeriodKPICategoryGroup KG on KG.ID = GP.FGroupID
    where KG.PeriodId = G.PeriodID and GP.FPerformerID = G.EmpID) as GroupName,
  G.ObjectiveScore, G.SurveyScore, G.TotalScore, G.AppraiseLevel, G.AppraiseLevelId, coalesce(G.IsAuditing, 0) as IsAuditing
from AP_Gather G
  join AP_Periods P on P.ID = G.PeriodID
  join AP_Solutions S on S.ID = P.SolutionID
  left join HM_Employees E on E.EM_ID = G.EmpID
  left join ORG_Position_Employee PE on PE.EmID = G.EmpID and PE.IsPrimary = 1
  left join ORG_Position PO on PO.ID = PE.PositionID
  left join ORG_Unit PU on PU.ID = PO.UnitID
  left join ORG_Unit OU on OU.ID = G.EmpID;

-- What each scoring step gave each objective of a performer (AppraisalScorePersonalReport; the page's
-- given SQL reads UnitCode, PeriodID, PerformerID, GatherPeriodName, SolutionName, PositionCode, EmpName,
-- LocationIndex, CategoryName, ParentContent, Content, Point): one row a step and objective, with the
-- step's score and weight (TargetScore, Weight) and the gathered survey and total scores.
create or replace view v_HR_AP_ActivityObjectiveScoreInfo as
select PI.EmpID as PerformerID, coalesce(E.Name, OU.Name) as EmpName, coalesce(E.Code, OU.Code) as EmpCode,
  coalesce(PU.Name, OU.Name) as UnitName, coalesce(PU.Code, OU.Code) as UnitCode, PO.Name as PositionName, PO.Code as PositionCode,
  PI.PeriodID, P.Name as PeriodName, GP.FName as GatherPeriodName, S.ID as SolutionID, S.Name as SolutionName,
  A.ID as ActivityInstID, A.LocationIndex, AE.Name as AppraiserName, A.ActivityWeight as Weight, A.Score as TargetScore,
  G.SurveyScore, G.TotalScore, C.Name as CategoryName, PO2.Content as ParentContent, O.Content, D.Point
from AP_Objective_DetailData D
  join AP_Objective_Activities A on A.ID = D.ActivityInstID
  join AP_Objective_ProcInsts PI on PI.ID = A.ProcInstID
  join AP_Objective O on O.ID = D.ObjectiveID
  left join AP_Objective PO2 on PO2.ID = O.FParentID
  left join AP_KPICategory C on C.ID = O.ObjectiveCategoryID
  join AP_Periods P on P.ID = PI.PeriodID
  join AP_Solutions S on S.ID = P.SolutionID
  left join AP_GatherPeriods GP on GP.FID = P.FGatherPeriodID
  left join AP_Gather G on G.PeriodID = PI.PeriodID and G.EmpID = PI.EmpID
  left join HM_Employees AE on AE.EM_ID = A.ActorID
  left join HM_Employees E on E.EM_ID = PI.EmpID
  left join ORG_Position_Employee PE on PE.EmID = PI.EmpID and PE.IsPrimary = 1
  left join ORG_Position PO on PO.ID = PE.PositionID
  left join ORG_Unit PU on PU.ID = PO.UnitID
  left join ORG_Unit OU on OU.ID = PI.EmpID;

-- The level block of an appraisal form (AppraiseGather.SaveAppraiseLevelBlock: "level$levelId|self|superior|date"):
-- the performer's and the superior's affirmation and the confirm date, as the form shows them
-- (FSelfAffirm, FSuperiorAffirm, the confirm date).
alter table AP_Gather add column if not exists FSelfAffirm varchar(2000);
alter table AP_Gather add column if not exists FSuperiorAffirm varchar(2000);
alter table AP_Gather add column if not exists FConfirmDate varchar(50);

-- The performers a gathering scheme gathers (CollectActor: EM_ID an employee, or a unit when
-- ExamType 1), the scheme's items with the formula that gathers each (CollectFormula: the left-value
-- items of the formula editor's appraisal gathering, FItemID as that editor names them) and the
-- gathered values (AP_CollectResult, dropped with the actor).
create table if not exists AP_CollectActor (
  ID uuid primary key,
  FCollectSolutionID uuid not null,
  EM_ID uuid not null,
  ExamType int default 0
);
create table if not exists AP_CollectFormula (
  ID uuid primary key,
  FCollectSolutionID uuid not null,
  FItemID uuid not null,
  FItemName varchar(100),
  FSequence int default 0,
  FormulaID uuid
);
create table if not exists AP_CollectResult (
  ID uuid primary key,
  FCollectSolutionID uuid not null,
  EM_ID uuid not null,
  FItemID uuid not null,
  FValue numeric(18, 4)
);

-- The level a conversion gives a gathered performer or an archived result (CollectResultConvert.StartCalculate)
-- and whether that result is audited (CollectResult.List: audited results are not converted).
alter table AP_CollectActor add column if not exists AppraiseLevel varchar(50);
alter table AP_CollectActor add column if not exists IsAuditing int default 0;
alter table APD_Gather add column if not exists IsAuditing int default 0;

-- The result sheet the result import wizard maps an Excel sheet onto (APResultWizard3, table E6B2981C…): its fields
-- carry the IDs the wizard filters (objective score, 360° score, level 推断, period total, revised total) and name
-- the AP_Gather columns APResultImport writes.
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name)
  select 'E6B2981C-DB05-4AD9-8BAE-BDCA620B6EA7', '员工评价结果单表', 0, 'AP_Gather'
  where not exists (select 1 from HRMS_Tables where ID = 'E6B2981C-DB05-4AD9-8BAE-BDCA620B6EA7');
insert into HRMS_Fields (ID, TableID, Name, Sys_Field_Name_, DataType, InputType, DataLength, Sequence_)
  select F.ID::uuid, 'E6B2981C-DB05-4AD9-8BAE-BDCA620B6EA7', F.Name, F.Col, F.DataType, 'TextBox', F.Len, F.Seq
  from (values ('B9B20928-5B0C-4A95-8AA6-3C1EDFDE6D18', '目标得分', 'ObjectiveScore', 'Decimal', 18, 1),
               ('02E2BBA7-27A5-477C-A7F5-5BE5D2E4238D', '360度考核得分', 'SurveyScore', 'Decimal', 18, 2),
               ('2E8089B1-5B48-4138-A814-BC701C11079D', '绩效等级', 'AppraiseLevel', 'NVarChar', 50, 3),
               ('06A9F0A0-D24B-41A8-B0C6-73340D3EE692', '周期总分', 'TotalScore', 'Decimal', 18, 4),
               ('688F37FB-9CF3-49A7-A06A-B234AF0A4701', '修订总分', 'TotalEditScore', 'Decimal', 18, 5)) as F (ID, Name, Col, DataType, Len, Seq)
  where not exists (select 1 from HRMS_Fields H where H.ID = F.ID::uuid);

-- The rights of the appraisal work centre (the solutions and periods SendMsgForAppraiseNotFinish lists, and whom it may
-- remind), given like the other appraisal rights to the common user's position over 总公司 (推断).
insert into HRMS_Permissions (ID, Name, RightType) values
  ('D0E064CF-7FA7-4C72-8AF0-CC9F38B8A71F', '绩效考核工作中心', 1), ('5DC8AD71-4A43-42D6-8E94-228960D937EF', '绩效考核工作中心授权', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', ID from HRMS_Permissions P
  where ID in ('D0E064CF-7FA7-4C72-8AF0-CC9F38B8A71F', '5DC8AD71-4A43-42D6-8E94-228960D937EF')
    and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = P.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select PositionID, RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and RightID in ('D0E064CF-7FA7-4C72-8AF0-CC9F38B8A71F', '5DC8AD71-4A43-42D6-8E94-228960D937EF')
    and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);
