<%@ Page Language="C#" %>
<%-- 辞退类别树：F7 页面的离退类别（retiretype，Wf_biz_RetireType，其中有辞退；推断），带上本页的参数（Callback 等）。 --%>
<% Response.Redirect("../Public/F7Select.aspx?SelectType=retiretype&" + Request.ServerVariables["QUERY_STRING"]); %>
