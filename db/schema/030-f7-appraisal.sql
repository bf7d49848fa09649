-- The appraisal pages' F7 choices.
-- 推断: AP_Solutions.Score_max, the solution's score maximum under the name the given SQL reads (SearchNotSendDown's lists
-- of people whose objectives are not all issued, the F7 searches F7EmployeeObjective and F7UnitObjective, ObjectiveCopy):
-- the value the facade keeps as MaxScore (SearchNotSendDown compares the same sum with Solution.MaxScore), copied on each
-- write as company_id is (018-report.sql). 推断 likewise: AP_Solutions.valid_from, the solution's ValidFrom under the name that
-- F7Solution (the solution periods 个人绩效等级分布表 chooses) reads, and an archived period's SubordinateView, the
-- solution's setting that F7Solution and F7Period_Solution read beside it (no file archives it: 0 as the solution's default).
alter table AP_Solutions add column if not exists Score_max numeric(18,4);
alter table AP_Solutions add column if not exists valid_from timestamp;
alter table APD_SolutionPeriod add column if not exists SubordinateView int default 0;
create or replace function ap_solutions_score_max() returns trigger language plpgsql as $$
begin new.Score_max := new.MaxScore; new.valid_from := new.ValidFrom; return new; end $$;
drop trigger if exists ap_solutions_score_max on AP_Solutions;
create trigger ap_solutions_score_max before insert or update on AP_Solutions for each row execute function ap_solutions_score_max();
