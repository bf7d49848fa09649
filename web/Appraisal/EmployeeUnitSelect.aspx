<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmployeeUnitSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeUnitSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_ok(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="javascript:void(0)" onclick="alert(callService('ClientGetData.aspx?source=selectEmpUnit&amp;busiTypeId=<%= ViewState["BusiType"] %>', '<root><%# Eval("Id") %></root>'))">选择</a> <%# Eval("EmpName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval(ViewState["objType"].ToString() == "2" ? "FullName" : "PositionName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval(ViewState["objType"].ToString() == "2" ? "PrincipalName" : "UnitName") %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
    // 所点的行（行带 itemid 即职员或组织单元 ID、name 即姓名）再点取消；确定以 ";" 连接交给打开本页的页面的 f_setEmployees
    document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r && !e.target.closest("a")) r.classList.toggle("chosen"); };
    function f_ok() {
      var rows = [].slice.call(document.querySelectorAll("tr.chosen"));
      if (opener && opener.f_setEmployees) opener.f_setEmployees(rows.map(function (r) { return r.getAttribute("itemid"); }).join(";"), rows.map(function (r) { return r.getAttribute("name"); }).join(";"));
      window.close();
    }
    function callService(url, body) { var x = new XMLHttpRequest(); x.open("POST", url, false); x.send(body); return x.responseText; }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
  </form>
</body>
</html>
