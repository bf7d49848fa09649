<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmployeeSetting" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
