<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.ObjectiveEvaluateList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveEvaluateList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FStatus" />
        <asp:BoundColumn DataField="FRemark" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSchemeID" runat="server" />
  </form>
</body>
</html>
