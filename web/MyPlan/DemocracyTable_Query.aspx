<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.DemocracyTable_Query" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DemocracyTable_Query</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_new_a1" runat="server" />
    <erp:KDErpButton id="btn_dele_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <asp:LinkButton id="lbAddSort" runat="server" />
    <asp:LinkButton id="lbDelSort" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Label id="LabelCondition" runat="server" />
    <select id="sname1" runat="server"><option value="Mark">评分</option><option value="SundayInWeek">周（周日日期）</option></select>
    <select id="con1" runat="server"><option value="=">等于</option><option value="&lt;&gt;">不等于</option><option value="&gt;">大于</option><option value="&gt;=">大于等于</option><option value="&lt;">小于</option><option value="&lt;=">小于等于</option><option value="like">包含</option><option value="not like">不包含</option></select>
    <input type="text" id="keyword1" runat="server" />
    <select id="ItemSelect1" runat="server"><option value=""></option><option value="SundayInWeek">周（周日日期）</option><option value="Mark">评分</option></select>
    <select name="SortSelect1"><option value="asc">升序</option><option value="desc">降序</option></select>
    <input type="hidden" id="CategoryItem" runat="server" />
    <input type="hidden" id="ConditionNum" runat="server" value="1" /><%-- one condition row --%>
    <input type="hidden" id="SortNum" runat="server" value="1" /><%-- one sort row --%>
    <asp:TextBox id="tbText" runat="server" />
    <asp:Button id="OkBtn" runat="server" />
    <asp:Label id="Label1" runat="server" />
    <select id="Select1" runat="server"></select>
    <select id="Select2" runat="server"></select>
    <input type="text" id="Text1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" />
      // 确定: the condition (m_dictReturn) goes to the page that opened this one, which lists by it.
      if (typeof m_dictReturn == "string" && window.opener && opener.f_query) opener.f_query(m_dictReturn);</script>
  </form>
</body>
</html>
