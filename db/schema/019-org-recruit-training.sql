-- What the organisation, recruitment and training pages of issue 37 read and no other file defines.
set client_min_messages = warning;

-- The training class plan and cost report (TRManage/TrainClassPlanAndCostReport) groups, by unit, position and employee,
-- the real hours and cost of each employee's training records, filtered by the end date (推断: one row a training record
-- of HR_TR_EmpTrainNote, the employee placed by the primary post).
create or replace view HR_P_TR_TrainClassPlanAndCostReport as
select U.ID as UnitID, U.Code, U.Name as UnitName, P.Name as PositionName, E.Name, E.EM_ID,
       coalesce(N.ClassHours, 0) as EmpRealHours, coalesce(N.TrainCost, 0) as RealCost, N.EndDate as RealEndDate
  from HR_TR_EmpTrainNote N
  join HM_Employees E on E.EM_ID = N.EmployeeID
  join ORG_Position_Employee PE on PE.EmID = E.EM_ID and PE.IsPrimary = 1
  join ORG_Position P on P.ID = PE.PositionID
  join ORG_Unit U on U.ID = P.UnitID;
