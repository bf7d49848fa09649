-- Objectives (helper "objective"): columns and tables that the objective pages and their given SQL read.
-- The time an objective was made, by which the pages' given SQL orders objectives of one code (A.CreateDataTime).
alter table AP_Objective add column if not exists CreateDataTime timestamp default now();
-- What Objective.Insert records of an objective that the scheme's period indicators issue (ClientGetData): whether it may
-- be changed or dropped in the appraisal (IsCanModify false: Objective.IsRefSolution), its approver, its shown item and
-- whether its score counts (the indicator it stems from is KPIID).
alter table AP_Objective add column if not exists IsCanModify boolean;
alter table AP_Objective add column if not exists IsCanDelete boolean;
alter table AP_Objective add column if not exists ApproverID uuid;
alter table AP_Objective add column if not exists ShowItemID uuid;
alter table AP_Objective add column if not exists Collectable boolean;
-- The issuer that ObjectiveList's given SQL reads (A.SenderID AS OldSenderID; Objective.SendDownObjective sets it) and the
-- objective summary of the scoring form (Objective.SaveObjectSummary: the pages rename ProcessSummary, ProcessAppraise and
-- ProcessGrade to these columns).
alter table AP_Objective add column if not exists SenderID uuid;
alter table AP_Objective add column if not exists FProcessSummary varchar(2000);
alter table AP_Objective add column if not exists FProcessAppraise varchar(2000);
alter table AP_Objective add column if not exists FProcessGrade varchar(200);
-- The grade a scoring step chose for an objective (AP_LevelScore), as BatchAppraiseIFrame reads it with its name.
alter table AP_Objective_DetailData add column if not exists LevelScoreID uuid;
