<%@ Page Language="C#" %>
<%-- 职称类别树：F7 页面的职称类别（specialitycategory），同定义中 F7 地址的职称类别，带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=specialitycategory&" + Request.ServerVariables["QUERY_STRING"]); %>
