-- Human affairs bills under workflow (Kingdee.ERP.HRMS.Base.Workflow, 011 src/Human).
-- The rank change bill (RankChangeHandler, RankChangeWithdrawDB, Employee.GetStatusOfWorkflowByEmpId):
-- the job level (Org_JobClass) before and after, the change type as the form names it,
-- FIsValidStatus 0 waiting for its valid date, 1 in force, 2 withdrawn (推断: 0 is "in the flow" for
-- GetStatusOfWorkflowByEmpId, 2 is what RankChangeWithdrawDB.UndoRankChange sets).
create table if not exists HR_Wf_biz_RankChangeInfo (ID uuid primary key, EM_ID uuid, FUnitID uuid, FPositionID uuid,
  FJobID uuid, FOldJobLevelID uuid, FNewJobLevelID uuid, FRankChangeTypeID uuid, FRankChangeTypeName varchar(200),
  FApplicationDate timestamp, FValidDate timestamp, FReason varchar(1000), FIsValidStatus int default 0);
