<%@ Page Language="C#" %>
<%-- 学历树（最高学历 TopDiploma、定级的 DiplomaType 比较学历代码的 ID）：F7 页面列出学历代码表 HM_EM_Diploma_Code（F7Item，推断），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=HM_EM_Diploma_Code&displayField=DiplomaType&" + Request.ServerVariables["QUERY_STRING"]); %>
