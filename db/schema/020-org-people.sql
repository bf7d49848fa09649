-- Organisation and people: the operation log, the employee code by the user rule; users and rights: the positions' rights.

-- The operation log (HistoryControl, 016 HistoryControlDB) that LogSetting.aspx switches on (HR_Pub_LogSetting):
-- organisation units created, modified, moved and deleted (RecordOrgunit: the unit, for a move its parent before and
-- after), employees recorded (RecordEmp: the employee, his ID card) and bills withdrawn (RecordWithdrawLog: the bill,
-- the reason in FRemark); the operation type is one of HistoryControl's type IDs, the operator the user's ID.
create table if not exists HR_OrganizationLog (FID uuid primary key, FUnitID uuid, FParentUnitID uuid, FTargetParentUnitID uuid,
  FOperateType uuid, FOperateTime timestamp, FOperator uuid);
create table if not exists HR_EmployeeLog (FID uuid primary key, FSourceID uuid, FIDCARD varchar(50), FOperateType uuid,
  FOperateTime timestamp, FOperator uuid, FRemark varchar(1000));

-- The employee code by the user rule (EmployeeCoding.GenerateCodingByUserRule / GenerateAllCodingByUserRule, the switch
-- value 2 of EmployeeCodingSetting.aspx): one row, 1 when done. 推断: no file gives the user's rule, so a code is the
-- next number of the code serial HM_AutoCodingBase, six digits (as the desktop's EmployeeCodingMaintain), a number that
-- another employee holds passed over. IsChangeAll 0 codes the employee EmpID afresh (0 when there is no such employee);
-- IsChangeAll 1 ("是否更新所有的") codes every employee afresh in order of entry date, as GenerateAllCoding does by the
-- system rule, after clearing all codes and the serial when OptType (the page's clear flag) is 1, as ClearAllCoding.
create or replace function SP_HR_GenerateCodingByUserRule(OptType int, IsChangeAll int, EmpID uuid) returns table (Result int)
language plpgsql as $$
declare
  emp uuid;
  next_no int;
  done int := case when IsChangeAll = 1 then 1 else 0 end;
begin
  if IsChangeAll = 1 and OptType = 1 then
    update HM_Employees set Code = null;
    update HM_AutoCodingBase set MaxValue = '0' where ID = '015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2';
  end if;
  for emp in select E.EM_ID from HM_Employees E left join HM_EM_WorkInfo W on W.EM_ID = E.EM_ID
      where IsChangeAll = 1 or E.EM_ID = EmpID
      order by W.EnterDate nulls last, E.Name loop
    select coalesce(nullif(MaxValue, '')::int, 0) into next_no from HM_AutoCodingBase where ID = '015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2';
    loop
      next_no := coalesce(next_no, 0) + 1;
      exit when not exists (select 1 from HM_Employees where Code = lpad(next_no::text, 6, '0') and EM_ID <> emp);
    end loop;
    update HM_AutoCodingBase set MaxValue = next_no::text where ID = '015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2';
    update HM_Employees set Code = lpad(next_no::text, 6, '0') where EM_ID = emp;
    done := 1;
  end loop;
  return query select done;
end $$;

-- The rights of positions with their ranges (Right.GetPositionRight, for ShowRightByUsers.aspx: the rights of the users'
-- positions): V_PositionRight's rights of a position (its own and its right groups'), a row for each range of it
-- (HRMS_PositionRight_Range), with the right's name, menu names, level and order, range type (RightType) and Updated;
-- the range unit (u…); the position's code, unit, whether it is the unit's principal post and deleted; the company of a
-- department's position (ORG_Department.CompanyID; none for a position of another unit).
create or replace view v_HR_PositionPermissions as
select R.PositionID, R.RightID, A.FEnableDefaultRange, P.Code as pCode, P.IsPrincipal, P.IsDelete as isdelete,
  D.Name as rName, D.Name_CHT as MenuNameCht, D.Name_EN as MenuNameEn, D.TreeLevel as MenuLevel, D.Sequence as MenuSequence,
  D.RightType as Type, D.Updated, U.ID as uID, U.Code as uCode, U.FullName as uFullName, U.OrderCode as uOrderCode,
  PU.ID as PositionUnitID, PU.Code as PositionUnitCode, PU.FullName as PositionUnit, PU.OrderCode as PositionUnitOrderCode,
  C.ID as CompanyID, C.Code as CompanyCode, C.FullName as CompanyName, C.OrderCode as CompanyOrderCode
from V_PositionRight R
join ORG_Position P on P.ID = R.PositionID
left join HRMS_PositionRight A on A.PositionID = R.PositionID and A.RightID = R.RightID
left join HRMS_PositionRight_Range B on B.PositionID = R.PositionID and B.RightID = R.RightID
left join HRMS_Permissions D on D.ID = R.RightID
left join ORG_Unit U on U.ID = B.Range
left join ORG_Unit PU on PU.ID = P.UnitID
left join ORG_Department DP on DP.UnitID = P.UnitID
left join ORG_Unit C on C.ID = DP.CompanyID;
