<%@ WebService Language="C#" Class="HrWebUIV92.HumanManage.PrintDataService" %>
