-- Survey (360-degree) tables that no given file shows, in the plainest form the pages need.
set client_min_messages = warning;

-- The checkers a survey method (AP_SurveyGroup) offers (SurveyGroupChecker): the people from whom
-- the checkers of its performers are chosen (SurveyGroupCheckerManager, ProcessCheckerManager).
-- FType is the value the page passes (0).
create table if not exists AP_SurveyGroupChecker (
  ID uuid primary key,
  GroupID uuid not null references AP_SurveyGroup (ID),
  CheckerID uuid not null,
  FType int default 0
);

-- Archived survey answers (HistorySurveyEmployee; columns as EmpSurveyStatisticReport's given SQL
-- reads them): one row per appraised performer (EM_ID), period, checker (AppraiserID, its pending
-- record CheckMainID, checker kind FAppraiserType as AP_Survey_EmpDetail.CheckType and the survey's
-- sequence FSurveySequence and weight FAppraiserTypeWeight) and question, with the checker's total
-- (QuestionariesScore) and comment (Remark).
create table if not exists APD_360Questions (
  ID uuid primary key,
  EM_ID uuid not null,
  PeriodID uuid not null,
  EmpName varchar(100),
  FAppraiserType int,
  FSurveySequence int,
  FAppraiserTypeWeight numeric(18, 4) default 0,
  AppraiserID uuid,
  AppraiserName varchar(100),
  CheckMainID uuid,
  QuestionariesID uuid,
  QuestionariesName varchar(100),
  QuestionariesScore numeric(18, 4) default 0,
  QuestionID uuid,
  QuestionNumber int,
  QuestionContent varchar(2000),
  QuestionDesc varchar(2000),
  QuestionScore numeric(18, 4) default 0,
  Remark varchar(4000)
);
