<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailAdd1" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailAdd1</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="btn_next_1" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <a href="ActualPeriodSelect.aspx" target="_blank">选择业务统计期间</a>
    <a href="BusiTypeSelect.aspx?Permission=actual&amp;examType=<%= examType.Value %>" target="_blank">选择业务类别</a>
    <script type="text/javascript">
      // 期间与业务类别的选择页交回所选的 ID 与名称；选了业务类别即列出其统计项目（lbSearch）
      function f_setActualPeriod(id, name) { document.getElementById('hdPeriodId').value = id; document.getElementById('txtPeriodName').value = name; }
      function f_setBusiType(id, name) { document.getElementById('hdBusi').value = id; setTimeout(function () { __doPostBack('lbSearch', ''); }, 0); }
    </script>
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSearch" runat="server" />
    <input type="hidden" id="hdSelectedFields" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <input type="hidden" id="examType" runat="server" />
    <input type="hidden" id="hdBusi" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# DataTypeToCn(Convert.ToString(Eval("DataType"))) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="DataLength" />
        <asp:BoundColumn DataField="FWeiSu" />
        <asp:BoundColumn DataField="Remark" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
