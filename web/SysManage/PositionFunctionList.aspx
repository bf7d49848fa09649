<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PositionFunctionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionFunctionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAddMember" runat="server" />
    <input type="hidden" id="hdMemberList" runat="server" />
    <input type="hidden" id="hdRightID" runat="server" />
    <input type="hidden" id="hdShowEmpInputButton" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:TextBox id="txtEmName" runat="server" />
    <asp:DropDownList id="ddlPosition" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
  </form>
</body>
</html>
