<%@ Page Language="C#" %>
<%-- 合同类别树（合同的 ContractCategoryID 为 HR_Base_Item 的 FItemID）：F7 页面的基础资料项目（hrbaseitem），类别为合同类别（推断），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=hrbaseitem&Parameter=14BA6361-D49E-48DB-9468-996922AC36CB&" + Request.ServerVariables["QUERY_STRING"]); %>
