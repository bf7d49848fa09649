-- The appraisal reports that 018-report.sql leaves aside, in the form of its report lists: their views, the rights they ask
-- for and a system default filter scheme per report type (the page's name, as no caller gives one).

-- The finish of each post's duties (PositionFinishDetailReport: v_Report_APD_PositionFinishDetail): each objective taken from a
-- duty (AP_Objective.DutyID, as V_Report_EmployeeDutyDetail) under the primary post of its performer; its finish degree is its
-- point in percent of the solution's top score, DutyFinishRate that degree weighed by the duty's weight, so that a post's rows
-- add up to the finish of the post, which the page sums; status is the post's IsDelete (推断: the page also lists deleted posts).
create or replace view v_Report_APD_PositionFinishDetail as
select O.PeriodID, PE.PositionID, round(O.Weight * X.Degree / 100, 2) as DutyFinishRate, PO.IsDelete as status,
  U.Name as UnitName, PO.Name as PositionName, E.Name as EmpName, P.Name as PeriodName, O.Content as DutyContent,
  round(O.Weight, 2) || '%' as DutyWeight, X.Degree || '%' as DutyFinishDegree,
  round(O.Weight * X.Degree / 100, 2) || '%' as DutyFinishRateString, U.Code as UCode
from AP_Objective O
join AP_Periods P on P.ID = O.PeriodID
join AP_Solutions S on S.ID = P.SolutionID
join (select O2.ID, case when S2.MaxScore > 0 then round(coalesce(
        (select sum(D.Point * A.ActivityWeight) / nullif(sum(A.ActivityWeight), 0) from AP_Objective_DetailData D
         join AP_Objective_Activities A on A.ID = D.ActivityInstID where D.ObjectiveID = O2.ID and D.Point is not null), 0) * 100 / S2.MaxScore, 2)
      else 0 end as Degree
      from AP_Objective O2 join AP_Periods P2 on P2.ID = O2.PeriodID join AP_Solutions S2 on S2.ID = P2.SolutionID) X on X.ID = O.ID
join HM_Employees E on E.EM_ID = O.PerformerID
join ORG_Position_Employee PE on PE.EmID = O.PerformerID and PE.IsPrimary = 1
join ORG_Position PO on PO.ID = PE.PositionID
left join ORG_Unit U on U.ID = PO.UnitID
where O.DutyID is not null;

-- The right of the org-unit results entered (AppraisalResultOrgUnitReport without status=menu, the result wizard's unit import
-- with status=menu1), as 018 seeds 录入考核结果 for the employees', held by 人事专员 over 总公司 (推断).
insert into HRMS_Permissions (ID, Name, RightType) values ('BCCB4126-C827-4CEC-8EE2-A0751DB35874', '录入组织考核结果', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', 'BCCB4126-C827-4CEC-8EE2-A0751DB35874'
  where not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
    and R.RightID = 'BCCB4126-C827-4CEC-8EE2-A0751DB35874');
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', 'BCCB4126-C827-4CEC-8EE2-A0751DB35874', '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101'
  where not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201'
    and G.RightID = 'BCCB4126-C827-4CEC-8EE2-A0751DB35874');

-- The system default schemes (推断, as 018's): the post finish report with no solution and period chosen (its advanced
-- conditions solution~period~unit; the page asks for both, so a user's own scheme names them), the org-unit results with no
-- period and unit chosen (period~unit~units below), the unit results' columns of v_Report_Appraisal.
insert into PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) values
  ('B5D0A0E1-39A1-4C39-8A11-000000036001', null, '默认方案', 'PositionFinishDetailReport', true,
   '<Schema><Select><Field tableName="v_Report_APD_PositionFinishDetail" sysName="PositionName" showName="职位" refTable="" refField="" showField=""/><Field tableName="v_Report_APD_PositionFinishDetail" sysName="UnitName" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_Report_APD_PositionFinishDetail" sysName="EmpName" showName="姓名" refTable="" refField="" showField=""/><Field tableName="v_Report_APD_PositionFinishDetail" sysName="DutyContent" showName="工作职责" refTable="" refField="" showField=""/><Field tableName="v_Report_APD_PositionFinishDetail" sysName="DutyWeight" showName="工作职责的权重" refTable="" refField="" showField=""/><Field tableName="v_Report_APD_PositionFinishDetail" sysName="DutyFinishDegree" showName="工作职责完成度" refTable="" refField="" showField=""/><Field tableName="v_Report_APD_PositionFinishDetail" sysName="DutyFinishRateString" showName="职位工作职责完成度" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~</Advance><StatMode/><From><FromTable>v_Report_APD_PositionFinishDetail</FromTable></From></Schema>', 1, 'zh-chs'),
  ('B5D0A0E1-39A1-4C39-8A11-000000036002', null, '默认方案', 'AppraisalResultOrgUnitReport', true,
   '<Schema><Select><Field tableName="v_Report_Appraisal" sysName="Name" showName="组织单元" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="OrgFullName" showName="组织单元全称" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="SolutionName" showName="考核方案" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="PeriodName" showName="考核周期" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="ObjectiveScore" showName="目标评估总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="TotalScore" showName="总分" refTable="" refField="" showField=""/><Field tableName="v_Report_Appraisal" sysName="ConvertResult" showName="绩效等级" refTable="" refField="" showField=""/></Select><Where/><Order/><Advance>~~</Advance><StatMode/><From><FromTable>v_Report_Appraisal</FromTable></From></Schema>', 1, 'zh-chs')
  on conflict (ID) do nothing;

-- The rights the appraisal reports ask for when the main menu opens them (status=menu: the results, the entered results of
-- persons and units, the progress of persons and units, the interview confirmations), held by 人事专员 over 总公司 as the
-- rights above (names 推断 from the reports' titles).
insert into HRMS_Permissions (ID, Name, RightType) values
  ('D949FB8D-9165-4BA8-88B5-F04AE738F5B0', '个人绩效考核结果报表', 1), ('7E2E511F-C25F-49FE-9365-3FD9A4151462', '组织绩效考核结果报表', 1),
  ('B45EFFB5-0C35-443A-87CE-044131886E8B', '录入个人考核结果（菜单）', 1), ('CBD97169-B16F-446D-B16B-DC711F9E8F53', '录入组织考核结果（菜单）', 1),
  ('5DC8AD71-4A43-42D6-8E94-228960D937EF', '个人绩效考核进度跟踪表', 1), ('8B1503D0-268A-4B52-813D-714FB2694E94', '组织绩效考核进度跟踪表', 1),
  ('EDFB04F6-03B4-4E33-9B5E-3E3F6ECCFDBC', '目标下达及面谈确认查询', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', P.ID from HRMS_Permissions P where P.ID in ('D949FB8D-9165-4BA8-88B5-F04AE738F5B0',
    '7E2E511F-C25F-49FE-9365-3FD9A4151462', 'B45EFFB5-0C35-443A-87CE-044131886E8B', 'CBD97169-B16F-446D-B16B-DC711F9E8F53',
    '5DC8AD71-4A43-42D6-8E94-228960D937EF', '8B1503D0-268A-4B52-813D-714FB2694E94', 'EDFB04F6-03B4-4E33-9B5E-3E3F6ECCFDBC')
  and not exists (select 1 from HRMS_PositionRight R where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID = P.ID);
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select R.PositionID, R.RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight R
  where R.PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and R.RightID in ('D949FB8D-9165-4BA8-88B5-F04AE738F5B0',
    '7E2E511F-C25F-49FE-9365-3FD9A4151462', 'B45EFFB5-0C35-443A-87CE-044131886E8B', 'CBD97169-B16F-446D-B16B-DC711F9E8F53',
    '5DC8AD71-4A43-42D6-8E94-228960D937EF', '8B1503D0-268A-4B52-813D-714FB2694E94', 'EDFB04F6-03B4-4E33-9B5E-3E3F6ECCFDBC')
  and not exists (select 1 from HRMS_PositionRight_Range G where G.PositionID = R.PositionID and G.RightID = R.RightID);
