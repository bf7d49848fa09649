<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Report.DataRightSchemeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DataRightSchemeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FNumber" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FNote" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
