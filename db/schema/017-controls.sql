-- The employee's job history that the organisation input control (013 OrganizationalSingletonInputControl,
-- TableFactory.UpdateHireTypeInJobHistory) sets the hire type in; no given file shows this table, so it is the
-- plainest form: one row an employee with its hire type (推断).
create table if not exists HM_EM_JobHistory (
  ID uuid primary key,
  EmployeeID uuid not null,
  HireTypeID uuid
);
-- KDGrid's paging of a query (DataSourceExeSql; GetDataSourceByExeSql calls p_HR_SplitPage with the
-- query, the page from 1 and the page size, and reads the output PageCount and PageRowCount and the
-- last result set): two cursors, which the OLE DB replacement reads as two result sets, the counts
-- (the output parameters) and then the rows of the page.
create or replace function p_HR_SplitPage(ExecSql text, CurrentPage int, PageSize int) returns setof refcursor
language plpgsql as $$
declare
  counts refcursor := 'p_hr_splitpage_counts';
  page refcursor := 'p_hr_splitpage_page';
  n int;
begin
  execute 'select count(*) from (' || ExecSql || ') q' into n;
  open counts for select case when n = 0 or PageSize <= 0 then 0 else (n + PageSize - 1) / PageSize end as PageCount, n as PageRowCount;
  return next counts;
  open page for execute 'select * from (' || ExecSql || ') q offset ' || greatest(CurrentPage - 1, 0) * greatest(PageSize, 0)
    || ' limit ' || greatest(PageSize, 0);
  return next page;
end $$;
