<%@ Page Language="C#" %>
<%-- 组织级别树（UnitLevelID 比较组织单元的 UnitLevel）：F7 页面列出组织级别表 ORG_UnitLevel（F7Item，推断），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=ORG_UnitLevel&displayField=Name&" + Request.ServerVariables["QUERY_STRING"]); %>
