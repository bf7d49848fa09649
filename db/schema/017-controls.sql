-- The employee's job history that the organisation input control (013 OrganizationalSingletonInputControl,
-- TableFactory.UpdateHireTypeInJobHistory) sets the hire type in; no given file shows this table, so it is the
-- plainest form: one row an employee with its hire type (推断).
create table if not exists HM_EM_JobHistory (
  ID uuid primary key,
  EmployeeID uuid not null,
  HireTypeID uuid
);
