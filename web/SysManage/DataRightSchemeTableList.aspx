<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.DataRightSchemeTableList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DataRightSchemeTableList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <a href="EmployeeRightTableTree.aspx?Type=2&amp;SchemeID=<%= Request["id"] %>" target="_blank">设置</a>
  </form>
</body>
</html>
