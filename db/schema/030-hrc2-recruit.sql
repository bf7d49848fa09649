-- An applicant's resume in single values (ApplicantDB.GetApplicantResumeInfo: SELECT * FROM rec_app_resume WHERE
-- ApplicantID = ?, read by ApplicantInfo.InitApplicantSingleInfo under the names below): one row per applicant, from
-- what ApplicantAdd's save and the import pages write (REC_BaseInfo) and the 求职意向 that ApplicantJobWillEdit
-- writes (REC_App_JobWill), codes shown by their names. The columns that no page of the tree writes are NULL
-- (CurrencyType, Pager, HomePage, DimissionTimeSpan, BaseYearlySalary, YearlyAllowance, YearlyBonus, StockInfo,
-- InterviewRemark, FinalRemark). 推断: a view, the sources of the names, ResumeRemark = REC_BaseInfo.Remark,
-- JobTitle = the 职称 (OriginCPTitle, an HM_EM_Speciality ID as CodeClass.GetJobTitleName reads it).
create or replace view rec_app_resume as
  select B.ApplicantID, B.ApplicantName, SX.Description as Sex,
    case when B.Birthday ~ '^\d{4}-\d{1,2}-\d{1,2}' then substring(B.Birthday from '^\d{4}-\d{1,2}-\d{1,2}')::timestamp end as Birthday,
    HP.Description as HomePlace, WP.Description as WorkPeriod, CS.Description as Census,
    YS.Description as CurrentYearSalary, cast(null as varchar(50)) as CurrencyType,
    B.ContactAddress, B.PostalCode, B.Email, B.HomeTel, B.Mobile, B.OfficeTel,
    cast(null as varchar(50)) as Pager, cast(null as varchar(255)) as HomePage, cast(null as varchar(50)) as DimissionTimeSpan,
    cast(null as varchar(50)) as BaseYearlySalary, cast(null as varchar(50)) as YearlyAllowance,
    cast(null as varchar(50)) as YearlyBonus, cast(null as varchar(255)) as StockInfo,
    J.SelfRemark, J.WorkKindName as WorkKind, J.Trades as TradeNames, J.Places as WorkPlaceNames,
    J.SalaryName as MonthSalary, J.Functions as FunctionNames, J.Kinds as CompanyKindNames,
    cast(null as text) as InterviewRemark, cast(null as text) as FinalRemark, B.Remark as ResumeRemark,
    B.FApplyDate, B.FGetCPTime, B.FStature, B.FWeight, B.FNowAbode, FT.FName as FFoodType, B.FFilePlace,
    T.Name as JobTitle, B.recommender as Recommender, B.FRecommenderPlace, B.FRecommenderRelation, B.FRecommenderPhone,
    B.FApplyReason, B.FMerit, B.FHobby
  from REC_BaseInfo B
    left join REC_App_JobWill J on J.ApplicantID = B.ApplicantID
    left join REC_Code_Sex SX on SX.Code = B.SexType
    left join REC_Code_HomePlace HP on HP.Code = B.HomePlaceCode
    left join REC_Code_WorkPeriod WP on WP.Code = B.WorkPeriodCode
    left join REC_Code_Census CS on CS.Code = B.CensusCode
    left join REC_Code_YearSalary YS on YS.Code = B.CurrentYearSalaryCode
    left join REC_Code_FoodTypeStatus FT on FT.FID = B.FFoodTypeID
    left join HM_EM_Speciality T on T.ID::text = lower(B.OriginCPTitle);
