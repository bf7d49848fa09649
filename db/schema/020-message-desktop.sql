-- The mail settings the desktop server reads (016 NoticeSettingDB, the admin mail of a new employee's password mail):
-- the one row that the mail settings page saves in RC_MailSetting.
create or replace view RC_SmtpAddress as
select SMTPAddress, AuthenAccount, AuthenPassword, AdminEmail from RC_MailSetting;

-- The processes of an appraisal solution as the proxy's process list reads them (019 ProcessInfo.GetProcessByAP_Solutions):
-- the solution's own process, AP_Solutions.process_id, is its level-1 process of AP_SolutionProcess, kept by a trigger; its
-- position processes are its level-2 processes there, each once (推断: the registered one, else the first position's).
alter table AP_Solutions add column if not exists process_id varchar(36);
create or replace function ap_solutions_process_id() returns trigger language plpgsql as $$
begin
  update AP_Solutions set process_id = (select cast(FProcessID as varchar(36)) from AP_SolutionProcess
    where FSolutionID = AP_Solutions.ID and FProcessType = 1 limit 1)
  where ID = case when tg_op = 'DELETE' then old.FSolutionID else new.FSolutionID end;
  return null;
end $$;
drop trigger if exists ap_solutions_process_id on AP_SolutionProcess;
create trigger ap_solutions_process_id after insert or update or delete on AP_SolutionProcess
  for each row execute function ap_solutions_process_id();
create or replace view AP_Solutions_Position_Process as
select distinct on (FSolutionID, FProcessID) FID as Id, FSolutionID as SolutionId, FProcessID as ProcessId, FPositionID as PositionId
from AP_SolutionProcess where FProcessType = 2
order by FSolutionID, FProcessID, FPositionID nulls first;
