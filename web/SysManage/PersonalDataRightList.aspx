<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PersonalDataRightList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalDataRightList</title>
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
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtEmName" runat="server" />
    <asp:DropDownList id="ddlPosition" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <a href="#" onclick="window.open('EmployeeRightTableTree.aspx?Type=1&EmployeeID=' + EmployeeFID + '&userid=<%= Request["userid"] %>'); return false;">设置</a>
  </form>
</body>
</html>
