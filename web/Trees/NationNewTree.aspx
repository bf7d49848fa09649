<%@ Page Language="C#" %>
<%-- 民族树（民族比较员工的 Nationality，即民族代码的 ID）：F7 页面列出民族代码表 HM_EM_Nation_Code（F7Item，推断），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=HM_EM_Nation_Code&displayField=NationName&" + Request.ServerVariables["QUERY_STRING"]); %>
