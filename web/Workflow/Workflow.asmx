<%@ WebService Language="C#" Class="Kingdee.Erp.Base.Workflow.Utility" %>
