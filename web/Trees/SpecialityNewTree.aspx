<%@ Page Language="C#" %>
<%-- 职称树（SpecialityCode 为 HM_EM_Speciality 的 ID）：F7 页面的职称（speciality），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=speciality&" + Request.ServerVariables["QUERY_STRING"]); %>
