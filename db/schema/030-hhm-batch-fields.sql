-- The two fields that the employee batch pages (EmployeeBatchModifySingle, EmployeeBatchCopy, NewEmployee) name by ID and
-- give a lookup each: 职称 C3DBC58C… (the title's name, HM_EM_Speciality.Name: EmployeeBatchXmlDoc maps the batch project's
-- "HM_EM_Speciality_Employee.Name" to it, and the project page offers it as 职称 of table B5ABBA59…) and 任职单位 1CC9063C…
-- (HM_Em_WorkInfo.EmploymentUnitName, whose unit ID EmploymentUnitID the pages keep beside it; ContractControlReport names
-- the column). 推断: their types and lengths, those of the columns.
insert into HRMS_Tables (ID, Name, TableType, Sys_Table_Name, FSequence)
  select 'B5ABBA59-0FDB-4DA3-9066-396A8CE5F6FC'::uuid, '职称', 1, 'HM_EM_Speciality', 0
  where not exists (select 1 from HRMS_Tables where ID = 'B5ABBA59-0FDB-4DA3-9066-396A8CE5F6FC'::uuid);
insert into HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, Sequence_)
  select f.id::uuid, f.tid::uuid, f.name, f.sys, 'NVarChar', 200, f.seq from (values
    ('C3DBC58C-2556-44B8-95F1-DF73E96981E1', 'B5ABBA59-0FDB-4DA3-9066-396A8CE5F6FC', '职称', 'Name', 1),
    ('1CC9063C-52D1-416D-AB69-F25A5F9F7E37', '261D3997-F993-4AA8-A349-6D79A5F8B0FD', '任职单位', 'EmploymentUnitName', 3))
    f(id, tid, name, sys, seq)
  where not exists (select 1 from HRMS_Fields where ID = f.id::uuid);
