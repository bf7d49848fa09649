<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.FormManage.ShowProcessInsStatus" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ShowProcessInsStatus</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" Visible="false" />
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="Participant" />
        <asp:BoundColumn DataField="Status" />
        <asp:BoundColumn DataField="OperationDate" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
