-- The phases of a senior applicant's recruitment (REC_TRM_PhaseType: RCSystem.PhaseType, CodeClass.GetPhaseList for
-- ApplicantAdd's 阶段, the phase lists and filters of TRMPositionSet, TRM_PhasePush, TRMPhaseActivityList, the evaluator's
-- TRMPhaseFeedback): a fixed code set that no page writes, ordered by index_. ID 1 is the first phase (ApplicantAdd and
-- ApplicantImport put an applicant in phase 1 when none is chosen); the names and the other phases are 推断, the steps of
-- the ordinary applicants' recruitment (简历初筛, 面试管理, 甄选录用).
insert into REC_TRM_PhaseType (ID, Name, index_) values (1, '初筛', 1), (2, '面试', 2), (3, '录用', 3)
  on conflict (ID) do nothing;

-- The conclusions an evaluation gives (REC_TRM_Conclusion: RCSystem.TRMConclusion, the lists of TRMPhaseFeedback,
-- TRMPhaseActivityCreate and …Modify, TRMPhaseActivityList's filter): 推断, the pass texts of an interview round (通过, 暂定, 未通过).
insert into REC_TRM_Conclusion (ID, Name, index_) values (1, '通过', 1), (2, '暂定', 2), (3, '未通过', 3)
  on conflict (ID) do nothing;
