<%@ WebService Language="C#" Class="Kingdee.Erp.Base.Workflow.K3WFWebService" %>
