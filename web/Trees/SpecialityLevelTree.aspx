<%@ Page Language="C#" %>
<%-- 职称级别树：F7 页面的职称级别（specialitylevel），同定义中 F7 地址的职称级别，带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=specialitylevel&" + Request.ServerVariables["QUERY_STRING"]); %>
