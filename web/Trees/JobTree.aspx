<%@ Page Language="C#" %>
<%-- 职务树（JobID）：F7 页面的职务（job），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=job&" + Request.ServerVariables["QUERY_STRING"]); %>
