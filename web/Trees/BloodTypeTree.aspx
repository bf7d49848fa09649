<%@ Page Language="C#" %>
<%-- 血型树（血型比较血型表的 ID，如应聘者的 bloodtype）：F7 页面列出血型表 HM_EM_BloodType（F7Item，推断），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=HM_EM_BloodType&displayField=Name&" + Request.ServerVariables["QUERY_STRING"]); %>
