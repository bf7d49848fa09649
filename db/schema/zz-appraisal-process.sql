-- The service whose operation the appraisal process wizard (CreateEvateProcessWizard_confirm.GetServiceOperate)
-- gives its first-level activities: CC23E83E… (named 录用审批 in SystemSettingWorkFlow), its table (the objective
-- process instances, key ID), business object and operation (推断: no file shows them; names from the appraisal
-- form the process's messages open).
insert into HRMS_Fields (ID, TableID, Name, Name_CHT, Name_EN, sys_field_name_) values
  ('5E85F645-9921-4A72-816C-1D7C3C030EF5', 'CFCA9CA9-5E96-43AF-A21A-46BAE8B2B7A7', 'ID', 'ID', 'ID', 'ID') on conflict (ID) do nothing;
insert into HRMS_Tables (ID, Name, sys_table_name, PrimaryKeyID) values
  ('CFCA9CA9-5E96-43AF-A21A-46BAE8B2B7A7', '目标考核流程实例', 'AP_Objective_ProcInsts', '5E85F645-9921-4A72-816C-1D7C3C030EF5') on conflict (ID) do nothing;
insert into HRMS_Services (ID, Name, TableId, IsUseWorkflow) values
  ('CC23E83E-4E41-42B1-82BA-4C113949D92E', '录用审批', 'CFCA9CA9-5E96-43AF-A21A-46BAE8B2B7A7', 0) on conflict (ID) do nothing;
insert into t_wf_businessobject (FID, FName, FAlias, FRelativeTable) values
  ('9FD4B48E-A9FE-4884-832A-68152FEC02B8', 'ObjectiveProcInsts', '目标考核', 'cfca9ca9-5e96-43af-a21a-46bae8b2b7a7') on conflict (FID) do nothing;
insert into t_wf_operate (FID, FName, FAlias, FTargetUrl, FBusinessObjectID) values
  ('B5FE1F54-0A84-4245-A02A-E0AAC654C1BA', 'Appraise', '考核评估', 'Appraisal/ObjectiveAppraisalForm.aspx', '9FD4B48E-A9FE-4884-832A-68152FEC02B8')
  on conflict (FID) do nothing;
