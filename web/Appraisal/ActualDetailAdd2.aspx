<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailAdd2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailAdd2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="btn_next_1" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSelectEmployee" runat="server" />
    <input type="hidden" id="hdSelectedEmloyee" runat="server" />
    <a href="EmployeeUnitSelect.aspx?examType=<%= examType.Value %>" target="_blank">选择考核对象</a>
    <script type="text/javascript">
      // 考核对象的选择页交回所选的 ID（";" 连接）：并入 hdSelectedEmloyee（逗号分隔），经 lbSelectEmployee 回发后列表列出他们
      function f_setEmployees(ids, names) {
        var hd = document.getElementById('hdSelectedEmloyee'), all = hd.value ? hd.value.split(',') : [];
        ids.split(';').forEach(function (id) { if (id && all.indexOf(id) < 0) all.push(id); });
        hd.value = all.join(',');
        setTimeout(function () { __doPostBack('lbSelectEmployee', ''); }, 0);
      }
    </script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# Eval(examType.Value.Trim() == "1" ? "FullName" : "PositionName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval(examType.Value.Trim() == "1" ? "PrincipalName" : "UnitName") %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="examType" runat="server" />
    <input type="hidden" id="busiType" runat="server" />
  </form>
</body>
</html>
