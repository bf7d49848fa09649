<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewStep2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewStep2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="rptProcess" runat="server">
      <ItemTemplate>
        <div><%# Container.DataItem %>
          <asp:DropDownList id="ddlInterviewer" runat="server" />
          <asp:TextBox id="txtViewTime" runat="server" />
          <asp:TextBox id="txtViewPlace" runat="server" />
        </div>
      </ItemTemplate>
    </asp:Repeater>
    <erp:KDErpButton id="btnSave" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
