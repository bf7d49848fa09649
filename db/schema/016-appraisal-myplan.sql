-- Plan items (MyPlan.WorkItem) of a process-management record (FPlanID = HM_EM_ProcessManage.RecordID).
-- Columns as the MyPlan pages' grids and the given report SQL of MyPlanProcessView name them.
-- FIssueStatus 1 = issued by FIssuerId (MyPlanProcessView: "= 1 then 已下达 else 未下达"), 0 = not issued.
-- ItemCategory and FWorkProgress hold the public code (HR_Base_PublicCode.FID) of the categories
-- 9CACED83-986B-46C0-BD1F-B804DE4AD7B4 (item category) and BC6D1B2E-BA7A-4752-ACC5-A343DA2AD4A8 (progress).
-- FParentId: a child item holding a further objective led in under the item (WorkItem.LeadinPlan).
-- FModifyTime / FHighUpModifyTime: last change by the executor / by someone else (his superior).
create table if not exists HM_EM_WorkItem (
  FID uuid primary key,
  FPlanID uuid not null,
  FExecutorID uuid,
  FRegisterID uuid,
  FRefObjId uuid,
  FIssuerId uuid,
  FParentId uuid,
  FIssueStatus int default 0,
  FIssueTime timestamp,
  FSequence int default 0,
  FDisabled int default 0,
  ItemCategory uuid,
  FItemName varchar(255),
  FObjectiveCode varchar(50),
  FObjectiveContent varchar(2000),
  FObjectiveComment varchar(2000),
  FWorkDesire varchar(2000),
  FCompleteCondition varchar(2000),
  FWorkProgress uuid,
  FWorkProgressPer numeric(18, 4),
  FMainProblem varchar(2000),
  FHighUpAdvice varchar(2000),
  FPlanStartTime timestamp,
  FPlanEndTime timestamp,
  FRealStartTime timestamp,
  FRealEndTime timestamp,
  FPlanUseHours numeric(18, 4),
  FRealUseHours numeric(18, 4),
  FRemark varchar(2000),
  FModifyTime timestamp,
  FHighUpModifyTime timestamp
);

-- Item settings of the plan forms (MyPlan.MyPlanItemSetting, AppraisalBase/PlanManagementSetting.aspx):
-- FSchemaID is the form (245DB038-… personal plan, CCF767B0-… team plan, 9FE093D6-… task management),
-- grouped by item type; FName is the system name, FDefinedName the name the administrator gives it,
-- FIsDisplay 1 shown, FIsEditable 0 = always shown (the administrator cannot hide it), FWidth the
-- grid column width (KDSpread ColsWidth). FRefTableName/FRefFieldName: the column a grid item shows.
create table if not exists HM_EM_MyPlanItemType (
  FID uuid primary key,
  FSchemaID uuid not null,
  FName varchar(100),
  FName_CHT varchar(100),
  FName_EN varchar(100),
  FSequence int default 0
);
create table if not exists HM_EM_MyPlanItem (
  FID uuid primary key,
  FSchemaID uuid not null,
  FItemTypeID uuid not null,
  FSequence int default 0,
  FName varchar(100),
  FName_CHT varchar(100),
  FName_EN varchar(100),
  FDefinedName varchar(100),
  FIsDisplay int default 1,
  FIsEditable int default 1,
  FRefTableName varchar(100),
  FRefFieldName varchar(100),
  FWidth int default 8,
  FRemark varchar(255)
);

-- The personal plan form: the six header item types the MyPlan pages pass (their twelve items in the
-- order the pages index them) and the work-item grid. Type names and widths are inferred (推断).
insert into HM_EM_MyPlanItemType (FID, FSchemaID, FName, FName_CHT, FName_EN, FSequence) values
  ('BACE0C09-769E-4355-AE3F-6A321F7265AB', '245DB038-C567-49F4-9778-334003680F2F', '执行人', '執行人', 'Executor', 1),
  ('47207556-AECD-4F28-A04B-073FCC0D0E55', '245DB038-C567-49F4-9778-334003680F2F', '上级', '上級', 'Superior', 2),
  ('1C21EBB5-6B85-423E-800B-AE80BAB12CA8', '245DB038-C567-49F4-9778-334003680F2F', '计划', '計劃', 'Plan', 3),
  ('236ABC99-4439-4E78-990C-A6E711BB7A15', '245DB038-C567-49F4-9778-334003680F2F', '完成情况', '完成情況', 'Completion', 4),
  ('3A0B0F56-111C-40DD-BF51-73353C7320E6', '245DB038-C567-49F4-9778-334003680F2F', '上级评价', '上級評價', 'Review', 5),
  ('9C73F2DF-5113-4025-B3C8-628DB400DEC4', '245DB038-C567-49F4-9778-334003680F2F', '签字', '簽字', 'Signature', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', '245DB038-C567-49F4-9778-334003680F2F', '工作项目', '工作項目', 'Work items', 7);
insert into HM_EM_MyPlanItem (FID, FSchemaID, FItemTypeID, FSequence, FName, FIsEditable, FRefTableName, FRefFieldName, FWidth) values
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000101', '245DB038-C567-49F4-9778-334003680F2F', 'BACE0C09-769E-4355-AE3F-6A321F7265AB', 1, '执行人姓名', 0, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000102', '245DB038-C567-49F4-9778-334003680F2F', 'BACE0C09-769E-4355-AE3F-6A321F7265AB', 2, '执行人职员代码', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000103', '245DB038-C567-49F4-9778-334003680F2F', 'BACE0C09-769E-4355-AE3F-6A321F7265AB', 3, '执行人职位', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000104', '245DB038-C567-49F4-9778-334003680F2F', 'BACE0C09-769E-4355-AE3F-6A321F7265AB', 4, '执行人部门', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000105', '245DB038-C567-49F4-9778-334003680F2F', '47207556-AECD-4F28-A04B-073FCC0D0E55', 1, '上级姓名', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000106', '245DB038-C567-49F4-9778-334003680F2F', '47207556-AECD-4F28-A04B-073FCC0D0E55', 2, '上级职位', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000107', '245DB038-C567-49F4-9778-334003680F2F', '1C21EBB5-6B85-423E-800B-AE80BAB12CA8', 1, '计划备注说明', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000108', '245DB038-C567-49F4-9778-334003680F2F', '236ABC99-4439-4E78-990C-A6E711BB7A15', 1, '本人完成情况', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000109', '245DB038-C567-49F4-9778-334003680F2F', '3A0B0F56-111C-40DD-BF51-73353C7320E6', 1, '上级建议', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000110', '245DB038-C567-49F4-9778-334003680F2F', '3A0B0F56-111C-40DD-BF51-73353C7320E6', 2, '上级评分', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000111', '245DB038-C567-49F4-9778-334003680F2F', '9C73F2DF-5113-4025-B3C8-628DB400DEC4', 1, '本人签字', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000112', '245DB038-C567-49F4-9778-334003680F2F', '9C73F2DF-5113-4025-B3C8-628DB400DEC4', 2, '上级签字', 1, null, null, 0),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000201', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 1, '项目类别', 1, 'HM_EM_WorkItem', 'ItemCategory', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000202', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 2, '工作项目', 0, 'HM_EM_WorkItem', 'FItemName', 12),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000203', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 3, '工作要求（进度、质量）', 1, 'HM_EM_WorkItem', 'FWorkDesire', 12),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000204', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 4, '任务执行人', 1, 'HM_EM_WorkItem', 'FExecutorID', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000205', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 5, '计划开始日期', 1, 'HM_EM_WorkItem', 'FPlanStartTime', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000206', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 6, '计划结束日期', 1, 'HM_EM_WorkItem', 'FPlanEndTime', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000207', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 7, '预计耗时（小时）', 1, 'HM_EM_WorkItem', 'FPlanUseHours', 4),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000208', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 8, '进度状态', 1, 'HM_EM_WorkItem', 'FWorkProgress', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000209', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 9, '进度（％）', 1, 'HM_EM_WorkItem', 'FWorkProgressPer', 4),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000210', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 10, '实际开始日期', 1, 'HM_EM_WorkItem', 'FRealStartTime', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000211', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 11, '实际结束日期', 1, 'HM_EM_WorkItem', 'FRealEndTime', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000212', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 12, '实际耗时（小时）', 1, 'HM_EM_WorkItem', 'FRealUseHours', 4),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000213', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 13, '分项完成情况说明', 1, 'HM_EM_WorkItem', 'FCompleteCondition', 12),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000214', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 14, '存在主要问题', 1, 'HM_EM_WorkItem', 'FMainProblem', 12),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000215', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 15, '上级建议', 1, 'HM_EM_WorkItem', 'FHighUpAdvice', 12),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000216', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 16, '建立者', 1, 'HM_EM_WorkItem', 'FRegisterID', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000217', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 17, '下达人', 1, 'HM_EM_WorkItem', 'FIssuerId', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000218', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 18, '下达状态', 1, 'HM_EM_WorkItem', 'FIssueStatus', 5),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000219', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 19, '备注', 1, 'HM_EM_WorkItem', 'FRemark', 10),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000220', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 20, '目标编码', 1, 'HM_EM_WorkItem', 'FObjectiveCode', 6),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000221', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 21, '目标内容', 1, 'HM_EM_WorkItem', 'FObjectiveContent', 12),
  ('5D1E7A30-2B6C-4F0E-9C3A-7E1F00000222', '245DB038-C567-49F4-9778-334003680F2F', '5D1E7A30-2B6C-4F0E-9C3A-7E1F00000001', 22, '目标说明', 1, 'HM_EM_WorkItem', 'FObjectiveComment', 12);

-- The two public-code categories of the work-item grid's drop-downs (codes are added by the administrator).
insert into HR_Base_PublicCodeCategory (FID, FName) select '9CACED83-986B-46C0-BD1F-B804DE4AD7B4', '项目类别'
  where not exists (select 1 from HR_Base_PublicCodeCategory where FID = '9CACED83-986B-46C0-BD1F-B804DE4AD7B4');
insert into HR_Base_PublicCodeCategory (FID, FName) select 'BC6D1B2E-BA7A-4752-ACC5-A343DA2AD4A8', '进度状态'
  where not exists (select 1 from HR_Base_PublicCodeCategory where FID = 'BC6D1B2E-BA7A-4752-ACC5-A343DA2AD4A8');

-- The plan report that MyPlanProcessView reads (its given SQL selects these names): one row a plan item
-- (HM_EM_WorkItem) of a process-management record (HM_EM_ProcessManage), with the executor (EM_ID) and his primary
-- position, its unit (DepartmentName) and that unit's company; PeriodId is the record's plan period, FGroup the item's
-- order (推断).
create or replace view HR_P_MP_Report_MyPlan as
select M.RecordID as Id, M.ExecutorID as EM_ID, CU.Name as CompanyName, PU.Name as DepartmentName, PO.Name as PositionName,
  PO.Code as PositionCode, E.Name as EmployeeName, M.StartTime, M.StopTime, M.StartTime as FStartTime, M.MyPeriodID as PeriodId,
  M.TaskContent, W.FObjectiveContent as SelfPlanContent, M.Report, M.Remark, M.Mark, W.ItemCategory, W.FItemName, W.FWorkDesire,
  W.FCompleteCondition, W.FExecutorID, W.FWorkProgress, W.FMainProblem, W.FHighUpAdvice, W.FPlanStartTime, W.FPlanEndTime,
  W.FRealStartTime, W.FRealEndTime, W.FWorkProgressPer as FWorkPlan, W.FPlanUseHours, W.FRealUseHours, W.FRegisterID, W.FModifyTime,
  W.FHighUpModifyTime, W.FRemark, W.FObjectiveContent, W.FObjectiveComment, W.FSequence as FGroup
from HM_EM_ProcessManage M
  left join HM_EM_WorkItem W on W.FPlanID = M.RecordID and coalesce(W.FDisabled, 0) = 0
  left join HM_Employees E on E.EM_ID = M.ExecutorID
  left join ORG_Position_Employee PE on PE.EmID = M.ExecutorID and PE.IsPrimary = 1
  left join ORG_Position PO on PO.ID = PE.PositionID
  left join ORG_Unit PU on PU.ID = PO.UnitID
  left join ORG_Department D on D.UnitID = PU.ID
  left join ORG_Unit CU on CU.ID = D.CompanyID
where coalesce(M.DeletedFlag, 0) = 0;
