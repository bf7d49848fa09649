-- The appraisal pages' F7 choices (issue 82).
-- 推断: AP_Solutions.Score_max, the solution's score maximum under the name the given SQL reads (SearchNotSendDown's lists
-- of people whose objectives are not all issued, the F7 searches F7EmployeeObjective and F7UnitObjective, ObjectiveCopy):
-- the value the facade keeps as MaxScore (SearchNotSendDown compares the same sum with Solution.MaxScore), copied on each
-- write as company_id is (018-report.sql).
alter table AP_Solutions add column if not exists Score_max numeric(18,4);
create or replace function ap_solutions_score_max() returns trigger language plpgsql as $$
begin new.Score_max := new.MaxScore; return new; end $$;
drop trigger if exists ap_solutions_score_max on AP_Solutions;
create trigger ap_solutions_score_max before insert or update on AP_Solutions for each row execute function ap_solutions_score_max();
