<%@ Page Language="C#" %>
<%-- 职务类型树（JobCatergoryID、JobCategoryID）：F7 页面的职务类型（jobcategory），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=jobcategory&" + Request.ServerVariables["QUERY_STRING"]); %>
