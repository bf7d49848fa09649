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
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="javascript:void(0)" onclick="alert(callService('ClientGetData.aspx?source=selectEmpUnit&amp;busiTypeId=<%= ViewState["BusiType"] %>', '<root><%# Eval("Id") %></root>'))">选择</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
    function callService(url, body) { var x = new XMLHttpRequest(); x.open("POST", url, false); x.send(body); return x.responseText; }
    </script>
  </form>
</body>
</html>
