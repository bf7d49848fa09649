-- The headcount of posts (stored procedure HR_SP_PositionOwnerCount, which 016 PositionMaintainDB.GetPositionSettingsProperty
-- calls with @PositionIDs and @ReturnMessage, and which DataAccess PositionDB.GetPositionSettingsProperty calls for the facade
-- Position: 编制 PositionPositionSettingProperty, EmployeeList, NewEmployee, the 编制 checks). PositionIDs: post IDs separated by
-- commas, '' for every post not deleted; ReturnMessage is not read. One row per post, in order of its code.
-- The shape is the page's: columns 0-6 the post (it reads PositionID, FullName, PositionName), the 35 figures from column 7
-- on under its two header rows (职位编制; 目前人数情况 3; 应有人数情况 3; 即将离职人数 16; 即将到职人数 12), then IsAllowExceed
-- (the page reads up to the last column but one, and IsAllowExceed by name). The names that other callers read:
-- PositionNumber, PositionOwnerCount (EmployeeList's 人数), nextInPositionNumberOwnerCount (应有在编人数), nextExceedCount.
-- 推断 (no file gives the procedure's rules):
--   * columns 1, 2, 3 and 6 (PositionCode, UnitID, UnitCode, UnitName) and all names but those read above;
--   * 目前统计人数: the post's rows in ORG_Position_Employee of employees in service (HM_Employees.Status 1), but those
--     seconded out (TempTransferType 2); 目前在编: of them the primary posts not seconded (IsPrimary 1, TempTransferType
--     empty), the rule the data layer kept; 超编: 在编 over 职位编制 (0 when not over);
--   * 即将 (about to): the pending bills (IsValidStatus 0, 进行中) of each kind, on the post that the bill leaves or enters
--     (the posts that Position.GetRelatedTransation reads): 辞退 Wf_biz_FireInfo.PositionID, 辞职 Wf_biz_DimissionInfo.PositionID,
--     离退休 Wf_biz_RetireInfo (no post on the bill: the employee's primary post), 转不在职 Wf_biz_InActiveServiceInfo.A_PositionID,
--     异动调出 Wf_biz_RedployInfo.A_PositionID, 借调调出 Wf_biz_TransferOutInfo.A_PositionID, 被调回 Wf_biz_TransferInInfo
--     whose secondment (TransferOutID) went to the post (B_PositionID); 返聘 Wf_biz_ReEngageInfo.B_PositionID, 转在职
--     Wf_biz_InUnActivatedServiceInfo.PositionID, 异动调入 Wf_biz_RedployInfo.B_PositionID, 借调调入
--     Wf_biz_TransferOutInfo.B_PositionID, 借调调回 Wf_biz_TransferInInfo.C_PositionID;
--     "在编" of a bill: the employee's work type counts in the headcount (HM_EM_WorkType.InPositionNumber 1 for
--     HM_EM_WorkInfo.Type_, as NewEmployee and the 编制 checks count it); 在编统计人数 / 统计人数: the sums of the kinds;
--   * 应有 (what the post will have): 目前 less 即将离职 plus 即将到职, the 在编 figures likewise; 应有超编 as 超编.
create or replace function HR_SP_PositionOwnerCount(PositionIDs text, ReturnMessage text)
returns table ("PositionID" uuid, "PositionCode" varchar, "UnitID" uuid, "UnitCode" varchar, "FullName" varchar,
  "PositionName" varchar, "UnitName" varchar,
  "PositionNumber" int, "PositionOwnerCount" int, "InPositionNumberOwnerCount" int, "ExceedCount" int,
  "nextPositionOwnerCount" int, "nextInPositionNumberOwnerCount" int, "nextExceedCount" int,
  "FireInCount" int, "FireCount" int, "DimissionInCount" int, "DimissionCount" int, "RetireInCount" int, "RetireCount" int,
  "InActiveInCount" int, "InActiveCount" int, "RedeployOutInCount" int, "RedeployOutCount" int,
  "TransferOutInCount" int, "TransferOutCount" int, "RecalledInCount" int, "RecalledCount" int,
  "LeaveInCount" int, "LeaveCount" int,
  "ReEngageInCount" int, "ReEngageCount" int, "InUnActivatedInCount" int, "InUnActivatedCount" int,
  "RedeployInInCount" int, "RedeployInCount" int, "TransferInInCount" int, "TransferInCount" int,
  "TransferBackInCount" int, "TransferBackCount" int, "ComeInCount" int, "ComeCount" int,
  "IsAllowExceed" int)
language sql stable as $$
  with posts as (
    select P.ID, P.Code, P.UnitID, U.Code as UnitCode, U.FullName, P.Name, U.Name as UnitName, coalesce(P.Number_, 0) as Number_,
      P.IsAllowExceed
    from ORG_Position P left join ORG_Unit U on U.ID = P.UnitID
    where P.IsDelete = 0 and (coalesce(trim($1), '') = ''
      or P.ID in (select trim(s)::uuid from unnest(string_to_array($1, ',')) s where trim(s) <> ''))
  ),
  bills as (
    select PositionID, EM_ID, 1 as Kind from Wf_biz_FireInfo where IsValidStatus = 0
    union all select PositionID, EM_ID, 2 from Wf_biz_DimissionInfo where IsValidStatus = 0
    union all select PE.PositionID, R.EM_ID, 3 from Wf_biz_RetireInfo R
      join ORG_Position_Employee PE on PE.EmID = R.EM_ID and PE.IsPrimary = 1 where R.IsValidStatus = 0
    union all select A_PositionID, EM_ID, 4 from Wf_biz_InActiveServiceInfo where IsValidStatus = 0
    union all select A_PositionID, EM_ID, 5 from Wf_biz_RedployInfo where IsValidStatus = 0
    union all select A_PositionID, EM_ID, 6 from Wf_biz_TransferOutInfo where IsValidStatus = 0
    union all select O.B_PositionID, I.EM_ID, 7 from Wf_biz_TransferInInfo I
      join Wf_biz_TransferOutInfo O on O.ID = I.TransferOutID where I.IsValidStatus = 0
    union all select B_PositionID, EM_ID, 8 from Wf_biz_ReEngageInfo where IsValidStatus = 0
    union all select PositionID, EM_ID, 9 from Wf_biz_InUnActivatedServiceInfo where IsValidStatus = 0
    union all select B_PositionID, EM_ID, 10 from Wf_biz_RedployInfo where IsValidStatus = 0
    union all select B_PositionID, EM_ID, 11 from Wf_biz_TransferOutInfo where IsValidStatus = 0
    union all select C_PositionID, EM_ID, 12 from Wf_biz_TransferInInfo where IsValidStatus = 0
  ),
  k as (
    select B.PositionID, B.Kind, count(*)::int as N,
      count(*) filter (where exists (select 1 from HM_EM_WorkInfo W join HM_EM_WorkType T on T.ID = W.Type_
        where W.EM_ID = B.EM_ID and T.InPositionNumber = 1))::int as NIn
    from bills B where B.PositionID in (select ID from posts) group by B.PositionID, B.Kind
  ),
  f as (
    select P.*,
      (select count(*) from ORG_Position_Employee A join HM_Employees E on E.EM_ID = A.EmID
        where A.PositionID = P.ID and E.Status = 1 and coalesce(A.TempTransferType, 0) <> 2)::int as Own,
      (select count(*) from ORG_Position_Employee A join HM_Employees E on E.EM_ID = A.EmID
        where A.PositionID = P.ID and E.Status = 1 and A.IsPrimary = 1 and A.TempTransferType is null)::int as OwnIn,
      coalesce(sum(k.NIn) filter (where k.Kind = 1), 0)::int as i1, coalesce(sum(k.N) filter (where k.Kind = 1), 0)::int as n1,
      coalesce(sum(k.NIn) filter (where k.Kind = 2), 0)::int as i2, coalesce(sum(k.N) filter (where k.Kind = 2), 0)::int as n2,
      coalesce(sum(k.NIn) filter (where k.Kind = 3), 0)::int as i3, coalesce(sum(k.N) filter (where k.Kind = 3), 0)::int as n3,
      coalesce(sum(k.NIn) filter (where k.Kind = 4), 0)::int as i4, coalesce(sum(k.N) filter (where k.Kind = 4), 0)::int as n4,
      coalesce(sum(k.NIn) filter (where k.Kind = 5), 0)::int as i5, coalesce(sum(k.N) filter (where k.Kind = 5), 0)::int as n5,
      coalesce(sum(k.NIn) filter (where k.Kind = 6), 0)::int as i6, coalesce(sum(k.N) filter (where k.Kind = 6), 0)::int as n6,
      coalesce(sum(k.NIn) filter (where k.Kind = 7), 0)::int as i7, coalesce(sum(k.N) filter (where k.Kind = 7), 0)::int as n7,
      coalesce(sum(k.NIn) filter (where k.Kind = 8), 0)::int as i8, coalesce(sum(k.N) filter (where k.Kind = 8), 0)::int as n8,
      coalesce(sum(k.NIn) filter (where k.Kind = 9), 0)::int as i9, coalesce(sum(k.N) filter (where k.Kind = 9), 0)::int as n9,
      coalesce(sum(k.NIn) filter (where k.Kind = 10), 0)::int as i10, coalesce(sum(k.N) filter (where k.Kind = 10), 0)::int as n10,
      coalesce(sum(k.NIn) filter (where k.Kind = 11), 0)::int as i11, coalesce(sum(k.N) filter (where k.Kind = 11), 0)::int as n11,
      coalesce(sum(k.NIn) filter (where k.Kind = 12), 0)::int as i12, coalesce(sum(k.N) filter (where k.Kind = 12), 0)::int as n12,
      coalesce(sum(k.NIn) filter (where k.Kind <= 7), 0)::int as LeaveIn, coalesce(sum(k.N) filter (where k.Kind <= 7), 0)::int as Leave,
      coalesce(sum(k.NIn) filter (where k.Kind >= 8), 0)::int as ComeIn, coalesce(sum(k.N) filter (where k.Kind >= 8), 0)::int as Come
    from posts P left join k on k.PositionID = P.ID
    group by P.ID, P.Code, P.UnitID, P.UnitCode, P.FullName, P.Name, P.UnitName, P.Number_, P.IsAllowExceed
  )
  select ID, Code, UnitID, UnitCode, FullName, Name, UnitName,
    Number_, Own, OwnIn, greatest(OwnIn - Number_, 0),
    Own - Leave + Come, OwnIn - LeaveIn + ComeIn, greatest(OwnIn - LeaveIn + ComeIn - Number_, 0),
    i1, n1, i2, n2, i3, n3, i4, n4, i5, n5, i6, n6, i7, n7, LeaveIn, Leave,
    i8, n8, i9, n9, i10, n10, i11, n11, i12, n12, ComeIn, Come,
    IsAllowExceed
  from f order by Code
$$;

-- The posts' headcount as the position F7 (F7Position) and 016 F7PositionDB join it: v_HR_PositionOwnerCount.PositionID and
-- nextRequireNumber. 推断: nextRequireNumber is what the post still needs once the pending bills are done, 职位编制 less
-- 即将在编人数 (never below 0).
create or replace view v_HR_PositionOwnerCount as
  select "PositionID" as PositionID, greatest("PositionNumber" - "nextInPositionNumberOwnerCount", 0) as nextRequireNumber
  from HR_SP_PositionOwnerCount('', '');
