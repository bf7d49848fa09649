<%@ WebService Language="C#" Class="HrWebUIV92.Appraisal.AppraiseProcessService" %>
