-- Scheme settings and lists that the appraisal pages read and write through Solution and
-- CollectSolution (SolutionModify, SolutionEmployeeEdit, the appraisal forms, APResultWizard3).

-- The scheme's view settings (1 = on): the appraised person does not see his level (ViewLevelSelf),
-- the appraisers do not (ViewLevelAssigner), the appraised person does not see the process data
-- (IsNotViewProcessData); superiors see subordinates' data (SubordinateView, as 011's F7 SQL reads
-- it); the days of warning before a period ends (Forewarn); self-marking of surveys (SurveySelfMark).
alter table AP_Solutions add column if not exists ViewLevelSelf int default 0;
alter table AP_Solutions add column if not exists ViewLevelAssigner int default 0;
alter table AP_Solutions add column if not exists IsNotViewProcessData int default 0;
alter table AP_Solutions add column if not exists SubordinateView int default 0;
alter table AP_Solutions add column if not exists Forewarn int default 0;
alter table AP_Solutions add column if not exists SurveySelfMark int default 0;

-- The appraisers named on SolutionModify who do not see the level (with ViewLevelAssigner).
create table if not exists AP_Solution_NotViewAssigner (
  FSolutionID uuid not null references AP_Solutions (ID),
  FAssignerID uuid not null,
  primary key (FSolutionID, FAssignerID)
);

-- A named person's row key (the grid key of SolutionEmployeeEdit) and the position he was named
-- in (AppraiseProcessService and PeriodStart read FPositionID).
alter table AP_Solution_Employee add column if not exists FID uuid default gen_random_uuid();
alter table AP_Solution_Employee add column if not exists FPositionID uuid;

