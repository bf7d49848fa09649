<%@ Page Language="C#" %>
<%-- 职等树（JobGradeID）：F7 页面的职等（grade），带上本页的参数（permissionName、Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=grade&" + Request.ServerVariables["QUERY_STRING"]); %>
